/*
 * Checks the HIST, COPYDETAILS and FANYI commands through Nx.Run. HIST should list each history
 * record as program, user and version, remove every history element and set modified on the part.
 * COPYDETAILS builds a tab-separated parts list on the clipboard. FANYI rewrites known note and
 * label lines in place and reports the lines it cannot translate.
 */
using System.Linq;
using Xunit;
using static Nx;

public class HistTests
{
    [Fact]
    public void DeletesEveryRecordAndMarksThePartModified()
    {
        string history = "<history program='NX 12'><record user='zhang' time='1600000000' version='3' machine='1'/><record user='li' time='1600000100' version='4' machine='2'/></history>" +
            "<history program='NX 10'><record user='wang' time='1500000000' version='1' machine='1'/></history>";
        var r = Run(Session("720A001", Part("720A001", "垫板", history)), "HIST");
        Assert.Contains("NX 12\tzhang\t3\nNX 12\tli\t4\nNX 10\twang\t1\n", r.Output.Replace("\r", ""));
        Assert.Empty(r.Part("@DB/720A001/A").Elements("history"));
        Assert.Equal("1", (string)r.Part("@DB/720A001/A").Attribute("modified"));
    }

    [Fact]
    public void PartWithoutHistoryIsLeftAlone()
    {
        var r = Run(Session("720A001", Part("720A001", "垫板")), "HIST");
        // A part without history is expected to get no modified attribute.
        Assert.Null(r.Part("@DB/720A001/A").Attribute("modified"));
    }
}

public class CopyDetailsTests
{
    /// <summary>
    /// An empty extra leaves out HT7_GRA entirely, while the material attribute uses a lower-case
    /// title.
    /// </summary>
    static string Details(string extra) => (extra == "" ? "" : $"<attr title='HT7_GRA' value='{extra}'/>") + "<attr title='ht7_material' value='Q235A'/><attr title='HT7_WEI' value='1.5'/>";

    [Fact]
    public void CopiesPartsListOrderedByDrawingIndex()
    {
        string xml = Session("870A001",
            Part("870A001", "机身", Comp("C1", "720A001") + Comp("C2", "720A002") + Comp("C3", "720A001") + Comp("C4", "720A003", "suppressed='1'") +
                "<component name='C5' part='@DB/720A004/A'><attr title='Z_INDEX' type='integer' value='1'/></component>") +
            Part("720A001", "垫板", "", Details("ZS-03")) + Part("720A002", "压板", "", Details("ZS-02")) +
            Part("720A003", "隐藏板", "", Details("ZS-04")) + Part("720A004", "盖板", "", Details("")));
        var r = Run(xml, "COPYDETAILS");
        // The columns are HT7_GRA, name, count, material, weight and part number. The two 720A001
        // components merge into count 2, the suppressed C4 is left out, and 720A004, which has no
        // HT7_GRA, comes first.
        Assert.Equal("\t盖板\t1\tQ235A\t1.5\t720A004\r\nZS-02\t压板\t1\tQ235A\t1.5\t720A002\r\nZS-03\t垫板\t2\tQ235A\t1.5\t720A001\r\n", r.Clipboard);
        Assert.Contains("C4被隐藏或抑制,不会被计算在内!", r.Output);
        Assert.DoesNotContain("获取属性错误", r.Output);
        Assert.Contains("明细已复制到剪贴板！", r.Output);
    }

    [Fact]
    public void PartWithoutComponentsLeavesTheClipboard()
    {
        var r = Run(Session("720A001", Part("720A001", "垫板")), "COPYDETAILS");
        // Nx.Run clears the clipboard before running, so empty text means nothing was copied.
        Assert.Equal("", r.Clipboard);
        Assert.Contains("没有可复制的组件！", r.Output);
    }
}

public class FanyiTests
{
    [Fact]
    public void TranslatesKnownLinesAndListsUnknownOnes()
    {
        string sheet = "<sheet length='420'><note origin='10 10'><line>技术要求</line><line>表面发黑</line></note><label origin='20 20'><line>材料</line></label></sheet>";
        var r = Run(Session("720A001", Part("720A001", "垫板", sheet)), "FANYI");
        var texts = r.Part("@DB/720A001/A").Descendants("line").Select(l => l.Value);
        // Only lines inside notes and labels are expected to change, and the untranslated 表面发黑
        // stays as it was.
        Assert.Equal(new[] { "TECHNICAL REQUIREMENTS", "表面发黑", "MATERIAL" }, texts);
        Assert.Contains("未找到翻译：表面发黑", r.Output);
        Assert.DoesNotContain("技术要求", r.Output);
    }
}
