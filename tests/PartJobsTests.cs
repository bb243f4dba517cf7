/*
 * Runs single command words against small session XML and checks what they leave behind. ATTR
 * rewrites a part attribute, LAN hides drawing layers in the views of the current sheet, and TAG
 * prints plate lengths measured from component boxes or reports a missing plate. Each test builds
 * its input with Session, Part and Comp, then reads the Result's attributes, part XML, output or
 * messages.
 */
using System.Linq;
using Xunit;
using static Nx;

public class AttrTests
{
    [Fact]
    public void WorkPartBecomesHt7Part()
    {
        // The part's DB_PART_TYPE starts as Item, and after ATTR it is read back through its
        // @DB/720A001/A address.
        var r = Run(Session("720A001", Part("720A001", "垫板", "", "<attr title='DB_PART_TYPE' value='Item'/>")), "ATTR");
        Assert.Equal("Ht7_Part", r.Attr("@DB/720A001/A", "DB_PART_TYPE"));
    }
}

public class LanTests
{
    static string Drawing(string sheet) => Session("720A001", Part("720A001", "垫板", "<workview hidden='7'/>" + sheet));

    /// <summary>
    /// Collects the hidden attribute of the work view and of each drafting view in document order,
    /// with null for any view that has none.
    /// </summary>
    static string[] Hidden(Result r) => r.Part("@DB/720A001/A").Descendants().Where(e => e.Name == "workview" || e.Name == "view").Select(e => (string)e.Attribute("hidden")).ToArray();

    [Fact]
    public void SwapsLayers106And107InWorkAndDraftingViews()
    {
        var r = Run(Drawing("<sheet length='420' current='1'><view scale='1'/><view scale='0.5' hidden='106'/></sheet>"), "LAN");
        // After the first run, 106 is hidden everywhere: the work view keeps its 7 and adds 106,
        // and both sheet views end at 106.
        Assert.Equal(new[] { "7 106", "106", "106" }, Hidden(r));
        // Running LAN again on the result's session switches every view from 106 to 107, so
        // repeated runs toggle between the two layers.
        r = Run(r.Session.ToString(), "LAN");
        Assert.Equal(new[] { "7 107", "107", "107" }, Hidden(r));
    }

    [Fact]
    public void WithoutCurrentSheetNothingChanges()
    {
        var r = Run(Drawing("<sheet length='420'><view scale='1'/></sheet>"), "LAN");
        // Without current='1' on the sheet, the work view keeps only 7 and the sheet view still
        // has no hidden attribute.
        Assert.Equal(new[] { "7", null }, Hidden(r));
    }
}

public class TagTests
{
    // The 对接板 is turned 90 degrees about Z; the plates are boxes placed by their components.
    static string Machine(string plateNo, string root = "871A001") => Session(root,
        Part(root, "机身", Comp("P1", plateNo, "origin='500 200 0' matrix='0 1 0 -1 0 0 0 0 1'") +
            Comp("P2", "740A001") + Comp("P3", "740A002", "origin='2000 0 0'") + Comp("P4", "740A003", "origin='2500 50 50'")) +
        Part(plateNo, "对接板", "<body box='0 0 0 10 10 10'/>") +
        Part("740A001", "后端板", "<body box='0 0 0 20 1000 800'/>") +
        Part("740A002", "前端板", "<body box='0 0 0 30 1000 800'/>") +
        Part("740A003", "对接端板", "<body box='0 0 0 25 900 700'/>"));

    [Fact]
    public void PrintsLengthsFromThePlatesBoxes()
    {
        // In the plate's frame (x, -y, -z) moved so the rear plate starts at 0: rear 0..20,
        // front 2000..2030, end plate 2500..2525; the rear plate is 1000 wide.
        var r = Run(Machine("760A621XA"), "TAG");
        // JSL 2030 runs from the rear plate's start at 0 to the front plate's end at 2030, and DJL
        // 495 equals 2525 minus 2030. Carriage returns are stripped so the match works with either
        // line ending.
        Assert.Contains("JSL:2030\nJSW:1000\nDJL:495\n", r.Output.Replace("\r", ""));
    }

    [Fact]
    public void WithoutThe760A621PlateSaysSoAndOtherRootsDoNothing()
    {
        // With the plate numbered 760A622 the only result is the not-found message. A root other
        // than 871A001 prints no lengths and gives no messages.
        Assert.Equal(new[] { "未找到对接板760A621XA" }, Run(Machine("760A622"), "TAG").Messages);
        var r = Run(Machine("760A621XA", "872A001"), "TAG");
        Assert.Empty(r.Messages);
        Assert.DoesNotContain("JSL", r.Output);
    }
}
