/*
 * Runs TUKUANG, which imports a title-block pattern and writes a scale note on the current drawing
 * sheet. Also runs DELIDS, which removes revision ID symbols outside a window around the part's
 * revision and closes up the ones that remain. Results are read back from the saved session XML.
 * Console output and Windows Forms message texts are checked for the error cases.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static Nx;

public class TukuangTests
{
    const string Patterns = "<item id='PSmall-A3'><rev id='A'/></item><item id='PSmall-A4'><rev id='A'/></item>";

    /// <summary>
    /// Patterns gives the Teamcenter items PSmall-A3 and PSmall-A4, each with revision A. Passing
    /// an empty tc leaves the pattern import with nothing to find.
    /// </summary>
    static Result Insert(string sheet, string tc = Patterns) => Run(Session("720A001", Part("720A001", "垫板", sheet), "", tc), "TUKUANG");

    static XElement Sheet(Result r) => r.Part("@DB/720A001/A").Element("sheet");

    [Theory]
    [InlineData(420, "0.5", "PSmall-A3", "1:2", "348.5 14 0")]
    [InlineData(210, "0.3333333333333333", "PSmall-A4", "1:3", "147.8 18.5 0")]
    public void ImportsTitleBlockAndPlacesScaleNote(int length, string scale, string pattern, string text, string origin)
    {
        // A 420 sheet takes the A3 pattern and a 210 sheet the A4 one. Scale 0.5 becomes 1:2 and
        // 1/3 becomes 1:3, and each note gets its own origin.
        var sheet = Sheet(Insert($"<sheet length='{length}' current='1'><view scale='{scale}'/></sheet>"));
        Assert.Equal(pattern, (string)sheet.Element("pattern").Attribute("part"));
        var note = sheet.Element("note");
        Assert.Equal(text, note.Value);
        Assert.Equal(origin, (string)note.Attribute("origin"));
        Assert.Equal("0.5", (string)note.Attribute("aspect"));
    }

    [Fact]
    public void MissingPatternIsShownAndTheNoteStillPlaced()
    {
        var r = Insert("<sheet length='420' current='1'><view scale='1.5'/></sheet>", "");
        Assert.Contains("Pattern part not found", r.Output);
        Assert.Null(Sheet(r).Element("pattern"));
        // The import error reaches the output, yet scale 1.5 is still written as 3:2.
        Assert.Equal("3:2", Sheet(r).Element("note").Value);
    }

    [Fact]
    public void BadSheetsAndScalesAreReported()
    {
        Assert.Contains("图纸尺寸有误", Insert("<sheet length='300' current='1'><view/></sheet>").Output);
        Assert.Contains("请切换到图纸", Insert("<sheet length='420'/>").Output);
        // Scale 150 lies beyond 100:1, so the range message is expected in a Windows Forms box.
        Assert.Equal(new[] { "比例应在100:1~1:100之间，请自行输入" }, Insert("<sheet length='420' current='1'><view scale='150'/></sheet>").Messages);
        // 0.0155 lies inside 1:100 but is still expected to be rejected as a ratio, and no note is
        // written.
        var r = Insert("<sheet length='420' current='1'><view scale='0.0155'/></sheet>");
        Assert.Equal(new[] { "比例有问题，请自行输入" }, r.Messages);
        Assert.Null(Sheet(r).Element("note"));
    }
}

public class DelIdsTests
{
    static string Sym(string upper, double x, double y) => $"<idsymbol type='DividedSquare' upper='{upper}' origin='{x} {y}'/>";
    static string Note(string text, double x, double y, string extra = "") => $"<note origin='{x} {y}' {extra}><line>{text}</line></note>";

    static Result Delete(string rev, string sheetContent) => Run(Session("720A001",
        Part("720A001", "垫板", $"<sheet length='420' current='1'>{sheetContent}</sheet>", $"<attr title='DB_PART_REV' value='{rev}'/>")), "DELIDS");

    static string[] Symbols(Result r) => r.Part("@DB/720A001/A").Descendants("idsymbol").Select(s => s.Attribute("upper").Value + "@" + s.Attribute("origin").Value).ToArray();

    [Fact]
    public void DeletesMarksOutsideRevisionWindowAndMovesTheRest()
    {
        // A3 revision block: x 226..236, rows of 7 below y 56.5. A sits in row 2 and D in row 1.
        var r = Delete("C", Sym("A", 231, 45) + Sym("D", 231, 38) + Sym("A", 50, 50) + Sym("B", 231, 52) + Sym("C", 100, 100) +
            Note("批号1", 260, 53) + Note("批号2", 260, 40) + Note("技术要求", 100, 100) + Note("隐藏", 260, 40, "blanked='1'"));
        // Revision C keeps B and C. The B mark moves from y 52 to 38, 14 lower, while C at 100
        // 100, outside the block, keeps its origin text unchanged.
        Assert.Equal(new[] { "B@231 38 0", "C@100 100" }, Symbols(r));
        var notes = r.Part("@DB/720A001/A").Descendants("note").Select(n => n.Value + "@" + n.Attribute("origin").Value);
        // 批号1 also moves 14 lower and 批号2 at y 40 is removed. Notes outside the block, and blanked
        // notes, keep their origins.
        Assert.Equal(new[] { "批号1@260 39 0", "技术要求@100 100", "隐藏@260 40" }, notes);
        Assert.Contains("A共有2个（已删除）\nB共有1个\nC共有1个\nD共有1个（已删除）\n", r.Output.Replace("\r", ""));
    }

    [Fact]
    public void RevisionWindowKeepsTheCurrentAndTwoBeforeButNeverA()
    {
        var r = Delete("E", Sym("B", 10, 10) + Sym("C", 10, 20) + Sym("E", 10, 30) + Sym("F", 10, 40));
        // Revision E keeps C through E: B is too old and F is newer than the current revision.
        Assert.Equal(new[] { "C@10 20", "E@10 30" }, Symbols(r));
        r = Delete("B", Sym("A", 10, 10) + Sym("B", 10, 20));
        // For revision B the window would reach A, which is never kept.
        Assert.Equal(new[] { "B@10 20" }, Symbols(r));
    }

    [Fact]
    public void NoCurrentSheetSaysSo()
    {
        var r = Run(Session("720A001", Part("720A001", "垫板", "<sheet length='420'/>")), "DELIDS");
        Assert.Contains("请切换到图纸", r.Output);
    }
}
