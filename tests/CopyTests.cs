/*
 * Runs the COPYID and COPYBOM commands through Nx.Run on small XML sessions and checks the
 * clipboard text and console output. In each test the work part's components point at other parts.
 * The expected quantities follow from counting components per part number. The expected screw rows
 * follow from the cylindrical faces and hole counts of the parts those components use.
 */
using Xunit;
using static Nx;

public class CopyIdTests
{
    /// <summary>
    /// C1 and C2 share 720A001 and C3 uses 720A002. The select text becomes the session's select
    /// attribute, which the Selection stub reads as component paths.
    /// </summary>
    static string Assembly(string select) => Session("870A001",
        Part("870A001", "机身", Comp("C1", "720A001") + Comp("C2", "720A001") + Comp("C3", "720A002")) +
        Part("720A001", "垫板") + Part("720A002", "压板"), $"select='{select}'");

    [Fact]
    public void SelectedComponentsGiveEachPartNumberOnce()
    {
        // Three selected components give two lines joined by CRLF, with the shared 720A001 listed
        // once.
        Assert.Equal("720A001\r\n720A002", Run(Assembly("C1;C2;C3"), "COPYID").Clipboard);
    }

    [Fact]
    public void NoSelectionGivesWorkPartNumber()
    {
        // With an empty select, the work part's own number is expected. The command is given in
        // lower case here and is still expected to run.
        Assert.Equal("870A001", Run(Assembly(""), "copyid").Clipboard);
    }
}

public class CopyBomTests
{
    const string Header = "\r\n子物料编码\t子物料名称\t数量\t图号/规格\r\n";
    static string Cyl(int edges) => $"<face type='cylindrical' radius='3' edges='{edges}'/>";

    [Fact]
    public void MultiLevelBomWithScrewRules()
    {
        string xml = Session("870A001",
            Part("870A001", "机身",
                Comp("C1", "720A001") + Comp("C2", "720A001") + Comp("C3", "751A238") + Comp("C4", "751A238") +
                Comp("C5", "584B248") + Comp("C6", "JS1A100001") + Comp("C7", "720B001", "blanked='1'")) +
            Part("720A001", "垫板", "", "<attr title='HT7_GRA' value='JS-01'/>") +
            Part("751A238", "活络角铁") + Part("584B248", "配电箱支架") + Part("720B001", "隐藏板") +
            Part("JS1A100001", "油箱组件", Comp("D1", "730A001")) +
            Part("730A001", "油框", "<body>" + Cyl(2) + Cyl(2) + Cyl(4) + "<face type='planar' edges='2'/></body><body>" + Cyl(2) + "</body>"));
        // 720A001 and 751A238 are each expected twice, and the blanked C7 is left out. JS1A100001
        // gets its own section for 730A001. The 3 oil-cover screws match the three two-edge
        // cylinders across both bodies of 730A001; the four-edge cylinder and the planar face are
        // not counted.
        var r = Run(xml, "COPYBOM");
        Assert.Equal("870A001" + Header +
            "584B248\t配电箱支架\t1\t\r\n720A001\t垫板\t2\tJS-01\r\n751A238\t活络角铁\t2\t\r\nJS1A100001\t油箱组件\t1\t\r\n" +
            "\nJS1A100001" + Header + "730A001\t油框\t1\t\r\n" +
            "\r\n200012\t球头内六角螺钉\t3\tM6×16\t用于油箱盖板" +
            "\r\n202A003\t内六角沉头螺钉\t2\tM6×16\t用于活络角铁" +
            "\r\n200246\t内六角螺钉(10.9)\t2\tM16×40-10.9\t配电箱支架\r\n210007\t平垫圈\t2\t16（φ30×φ17×3）\t配电箱支架\r\n211005\t弹簧垫圈\t2\t16\t配电箱支架",
            r.Clipboard);
        Assert.Contains("C7被隐藏或抑制,不会被计算在内!", r.Output);
        Assert.Contains("复制成功", r.Output);
    }

    [Fact]
    public void OilFrameWithoutHolesIsReportedAndGetsTheFixedCount()
    {
        string xml = Session("870A001", Part("870A001", "机身", Comp("C1", "730A001")) + Part("730A001", "框架", "<body>" + Cyl(4) + "</body>"));
        var r = Run(xml, "COPYBOM");
        // The frame's only cylinder has four edges, so no two-edge hole exists and the count is
        // expected to fall back to 42 with a warning.
        Assert.EndsWith("\r\n200012\t球头内六角螺钉\t42\tM6×16\t用于油箱盖板", r.Clipboard);
        Assert.Contains("油箱盖板螺钉数量自己数！", r.Output);
    }

    static string Holes(int r16) => "<body>" + string.Concat(System.Linq.Enumerable.Repeat("<face type='cylindrical' radius='16' edges='2'/>", r16)) + "</body>";

    [Fact]
    public void Base872CountsM30BoltsFromTheTwoLargestHoleCountsAndCoverBolts()
    {
        string xml = Session("872A001",
            Part("872A001", "注塑机身底座", Comp("C1", "700A001") + Comp("C2", "700A002") + Comp("C3", "700A003") + Comp("C4", "700A004")) +
            Part("700A001", "底板", Holes(4)) + Part("700A002", "侧板", Holes(6)) + Part("700A003", "筋板", Holes(2)) +
            Part("700A004", "盖板", "<body>" + Cyl(2) + Cyl(2) + "</body>"));
        // The hole counts per part are 4, 6 and 2, and the expected 10 M30 bolts equal 6 + 4, the
        // two largest. The cover's two two-edge cylinders give 2 bolts.
        var r = Run(xml, "COPYBOM");
        Assert.Contains("\r\n200543\t内六角螺钉\t10\tM30×75-10.9\r\n211010\t弹簧垫圈\t10\t30\r\n210011\t平垫圈\t10\t30", r.Clipboard);
        Assert.EndsWith("\r\n205003\t六角头螺栓\t2\tM8×20-8.8\t盖板", r.Clipboard);
        Assert.Contains("机身底座M30螺栓数量：10", r.Output);
    }

    [Fact]
    public void Base871WithTooFewBoltedPartsReportsTheError()
    {
        string xml = Session("871A001", Part("871A001", "机身底座", Comp("C1", "700A001")) + Part("700A001", "底板", Holes(4)));
        var r = Run(xml, "COPYBOM");
        Assert.Contains("底座数螺钉错误", r.Output);
        // With a single bolted part, no bolt rows are expected, only the part line after the
        // header.
        Assert.Equal("871A001" + Header + "700A001\t底板\t1\t\r\n", r.Clipboard);
    }
}

