/*
 * Runs START, which opens a launcher form whose buttons start other jobs, then checks those jobs'
 * effects. The jobs covered are copying a selected component's number, moving assembly constraints
 * from one selected component to another, and printing box sizes of typed parts. Press clicks one
 * launcher button and closes the launcher. A further lambda answers any confirm or input dialog
 * the job opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Nx;

public class StartDialogTests
{
    static Action<Form> Press(string button) => f => { Click(f, button); f.Close(); };

    [Fact]
    public void UnknownWordOpensLauncherWhoseButtonsRunTheJobs()
    {
        string xml = Session("870A001", Part("870A001", "机身", Comp("C1", "720A001")) + Part("720A001", "垫板"), "select='C1'");
        // With C1 selected, 复制编码 puts the part number 720A001 on the clipboard.
        Assert.Equal("720A001", Run(xml, "START", Press("复制编码")).Clipboard);
    }

    static string Faces => "<face type='planar' edges='4'/><face type='cylindrical' radius='5' edges='2'/>";

    /// <summary>
    /// C1 and C2 are both 800A001, placed 500 apart. The three constraints reference C1's own face,
    /// a face of its child D1, and C1 with no geometry.
    /// </summary>
    static string Constraints(string select) => Session("870A001",
        Part("870A001", "机身", Comp("C1", "800A001") + Comp("C2", "800A001", "origin='500 0 0'") + Comp("C3", "720A009") +
            "<constraint><ref movable='C1' component='C1' body='0' face='0'/><ref movable='C3' component='C3' body='0' face='0'/></constraint>" +
            "<constraint><ref movable='C1' component='C1/D1' body='0' face='1'/></constraint>" +
            "<constraint><ref movable='C1' component='C1'/></constraint>") +
        Part("800A001", "支架组件", $"<body>{Faces}</body>" + Comp("D1", "720A001")) +
        Part("720A001", "垫板", $"<body>{Faces}</body>") + Part("720A009", "底板", $"<body>{Faces}</body>"), $"select='{select}'");

    /// <summary>
    /// Flattens each constraint reference into its attribute values joined by commas, in document
    /// order.
    /// </summary>
    static string[] Refs(Result r) => r.Part("@DB/870A001/A").Descendants("ref")
        .Select(e => string.Join(",", e.Attributes().Select(a => a.Value))).ToArray();

    [Fact]
    public void ReplaceYsMovesTheFirstComponentsConstraintsOntoTheSecond()
    {
        var r = Run(Constraints("C1;C2"), "START", f => { Click(f, "替换约束"); f.Close(); }, f => Click(f, "确定"));
        // Every C1 reference, including the one on C1/D1 geometry and the one with no face, is
        // moved to C2. The C3 reference stays, which gives three replacements.
        Assert.Equal(new[] { "C2,C2,0,0", "C3,C3,0,0", "C2,C2/D1,0,1", "C2,C2" }, Refs(r));
        Assert.Contains("共替换约束3次", r.Output);
    }

    [Fact]
    public void ReplaceYsCountsGeometryOutsideTheSelectedComponentAsNotReplaced()
    {
        var r = Run(Constraints("C1/D1;C2/D1"), "START", f => { Click(f, "替换约束"); f.Close(); }, f => Click(f, "确定"));
        // With C1/D1 and C2/D1 selected, only the reference on D1 geometry moves. The two on C1's
        // own face or none stay, and the output reports them as not replaced.
        Assert.Equal(new[] { "C1,C1,0,0", "C3,C3,0,0", "C2,C2/D1,0,1", "C1,C1" }, Refs(r));
        Assert.Contains("2处约束没替换！！！", r.Output);
    }

    [Fact]
    public void ReplaceYsWantsTwoComponents()
    {
        var r = Run(Constraints("C1"), "START", Press("替换约束"));
        Assert.Contains("请选择两个组件", r.Output);
        // The first reference is left untouched when only one component is selected.
        Assert.Equal("C1,C1,0,0", Refs(r)[0]);
    }

    [Fact]
    public void GetSizePrintsSortedBoxSizesOfTypedParts()
    {
        // Blanked bodies and the body with solid='0' are left out. The other two span x -10..100,
        // y 0..12.7 and z 0..20.
        string bodies = "<body box='0 0 0 100 12.7 20'/><body box='-10 0 0 0 5 5'/><body blanked='1' box='0 0 0 900 900 900'/><body solid='0' box='0 0 0 800 1 1'/>";
        string xml = Session("720A001", Part("720A001", "垫板", bodies) + Part("720A002", "压板", "<body blanked='1' box='0 0 0 9 9 9'/>"));
        var r = Run(xml, "START", f => { Click(f, "零件尺寸"); f.Close(); }, f =>
        {
            Find<TextBox>(f).Text = "720A001\r\n720A002\r\n999X999/B";
            Click(f, "确定");
        });
        // The 110, 20 and 12.7 extents are printed largest first.
        Assert.Contains("720A001\t110*20*12.7", r.Output);
        // 720A002 has only a blanked body, so its line has an empty size after the tab.
        Assert.Contains("720A002\t\n", r.Output.Replace("\r", ""));
        Assert.Contains("未找到零件：999X999/B", r.Output);
    }
}
