/*
 * Drives the PROP attribute editor form through its handlers and checks both the list it shows and
 * what it writes back to the item properties and part attributes. Props builds a session whose
 * work part has one selected component per spec string, each matched by an item revision, plus an
 * extra item 720A009. Handlers are reached by name through Find, Call and Click. Each test reads
 * the form's state inside its lambda and asserts on it only after Run returns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using static Nx;

public class PropTests
{
    /// <summary>
    /// The modifiable flag becomes the is_modifiable property. The surface, get-code and type
    /// values are the same for every generated row.
    /// </summary>
    static string Rev(string modifiable, string surface = "surface30") =>
        $"<rev id='A'><prop name='is_modifiable' value='{modifiable}'/><prop name='ht7_surface' value='{surface}'/><prop name='ht7_getcode' value='自制'/><prop name='ht7_type' value='普通'/></rev>";

    /// <summary>Parts no:graphNo:volume:modifiable, the first the work part's first component and so on.</summary>
    static string Props(params string[] parts)
    {
        // A spec such as "720A001:A-07:2000000:1" gives component C0 on part 720A001, graph number
        // A-07, body volume 2000000 and is_modifiable 1.
        var p = parts.Select(s => s.Split(':')).ToArray();
        string comps = string.Concat(p.Select((x, i) => Comp("C" + i, x[0])));
        string partsXml = string.Concat(p.Select(x => Part(x[0], "零件" + x[0], $"<body volume='{x[2]}' density='7000' box='0 0 0 10 10 10'/>",
            $"<attr title='HT7_GRA' value='{x[1]}'/><attr title='ht7_material' value='ht_material3'/><attr title='HT7_WEI' value='1'/><attr title='DB_PART_TYPE' value='Ht7_Part'/>")));
        // 720A009 is not a component of the work part. It exists only as an item, with its own
        // graph number B-01, so rows added by number can find it.
        string items = string.Concat(p.Select(x => $"<item id='{x[0]}' name='零件{x[0]}'>{Rev(x[3])}</item>")) + "<item id='720A009' name='新板' type='Ht7_Part'>" +
            Rev("1").Replace("</rev>", "<prop name='ht7_graphno' value='B-01'/><prop name='ht7_material' value='45'/><prop name='ht7_weight' value='2'/></rev>") + "</item>";
        // Every generated component is listed in select, so the form opens with one row per spec.
        return Session("870A001", Part("870A001", "机身", comps) + partsXml, "select='" + string.Join(";", p.Select((x, i) => "C" + i)) + "'", items);
    }

    static ListView List(Form f) => Find<ListView>(f);
    static ListViewItem Row(Form f, string no) => List(f).Items.Cast<ListViewItem>().Single(i => i.Text == no);
    static string[] Cells(ListViewItem i) => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
    static void Select(Form f, params string[] nos) { foreach (ListViewItem i in List(f).Items) i.Selected = nos.Contains(i.Text); }
    static void Enter(Form f, string box, string text)
    {
        var c = Find<Control>(f, x => x.Name == box);
        c.Text = text;
        // Combo boxes commit on KeyUp of Return and text boxes on KeyPress of a carriage return,
        // so each kind gets the event its handler listens to.
        if (c is ComboBox) Call(f, box + "_KeyUp", c, new KeyEventArgs(Keys.Return));
        else Call(f, box + "_KeyPress", c, new KeyPressEventArgs('\r'));
    }
    /// <summary>
    /// Returns null when the revision has no property of that name, which lets a test check that
    /// nothing was written.
    /// </summary>
    static XElement Prop(Result r, string item, string name) =>
        r.Session.Descendants("item").Single(i => (string)i.Attribute("id") == item).Descendants("prop").SingleOrDefault(p => (string)p.Attribute("name") == name);

    [Fact]
    public void EditsApplyToTeamcenterAndRefreshTheAttributesOnClose()
    {
        string[] before = null, after = null;
        int[] icons = null;
        int typedMaterialIcon = -1;
        Color[] colors = null;
        // Setting this makes any control access from a worker thread throw, so the wait for 应用
        // below would fail if the apply work touched the form off the UI thread.
        Control.CheckForIllegalCrossThreadCalls = true;
        var r = Run(Props("720A001:A-07:2000000:1", "720A002:A-07:2000000:0"), "PROP", f =>
        {
            before = Cells(Row(f, "720A001"));
            icons = List(f).Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray();
            colors = List(f).Items.Cast<ListViewItem>().Select(i => i.ForeColor).ToArray();
            Select(f, "720A001");
            // The two question marks keep the digits of the existing A-07, which gives ZS-07.
            Enter(f, "graphnoText", "ZS-??");
            Enter(f, "NameText", "新垫板");
            // Volume 2000000 at density 7850, scaled by 1e-9, gives the 15.7 shown in the weight
            // column.
            Enter(f, "densityBox", "7850");
            after = Cells(Row(f, "720A001"));
            Click(f, "应用");
            while (!Find<Button>(f, b => b.Text == "应用").Enabled) Pump(50);
            Find<ComboBox>(f, c => c.Name == "materialBox").Text = "X99";
            // Typing an unknown material and leaving the box should mark the row as changed, which
            // is seen as icon 2.
            Call(f, "materialBox_Leave", f, EventArgs.Empty);
            typedMaterialIcon = Row(f, "720A001").ImageIndex;
            Click(f, "保存密度");
            f.Close();
        }, Answer(DialogResult.No));
        Assert.Equal(new[] { "720A001", "零件720A001", "A-07", "1", "", "15CrMoV5-9", "镀铬", "普通", "自制" }, before);
        // A decoded material index marks the row changed, so it is written again.
        Assert.Equal(new[] { 2, 1 }, icons);
        Assert.Equal(2, typedMaterialIcon);
        // Both rows show red from the start.
        Assert.Equal(new[] { Color.Red, Color.Red }, colors);
        Assert.Equal(new[] { "720A001", "新垫板", "ZS-07", "15.7", "7850", "15CrMoV5-9", "镀铬", "普通", "自制" }, after);
        Assert.Equal("ZS-07", (string)Prop(r, "720A001", "ht7_graphno").Attribute("value"));
        Assert.Equal("15.7", (string)Prop(r, "720A001", "ht7_weight").Attribute("value"));
        Assert.Equal("15CrMoV5-9", (string)Prop(r, "720A001", "ht7_material").Attribute("value"));
        // 720A002 was not selected and is read-only, so no material property is ever written for
        // it.
        Assert.Null(Prop(r, "720A002", "ht7_material"));
        // Closing the form copies the applied values into the part attributes. The unselected
        // 720A002 keeps its A-07 below.
        Assert.Equal(new[] { "ZS-07", "15.7", "15CrMoV5-9", "新垫板" }, new[] { "HT7_GRA", "HT7_WEI", "ht7_material", "DB_PART_NAME" }.Select(a => r.Attr("@DB/720A001/A", a)));
        Assert.Equal("A-07", r.Attr("@DB/720A002/A", "HT7_GRA"));
        Assert.Equal("7850", (string)r.Part("@DB/720A001/A").Element("body").Attribute("density"));
        // 保存密度 changes the density only on the selected part's body.
        Assert.Equal("7000", (string)r.Part("@DB/720A002/A").Element("body").Attribute("density"));
    }

    [Fact]
    public void GraphNumbersTakeIndexAndLetterAndReplaceMarksDuplicates()
    {
        string[] graphs = null;
        string cleared = null;
        Color[] colors = null;
        Run(Props("720A001XB:A-03:1:1", "720A002:A-05:1:1", "720A003:ZS-09:1:0"), "PROP", f =>
        {
            // An empty graph number clears the cell instead of being rejected.
            Call(f, "setItemGraphno", "", Row(f, "720A001XB"));
            cleared = Row(f, "720A001XB").SubItems[2].Text;
            // Full-width question marks work like ASCII ones. Here they take the index 03 from
            // A-03 and the letter B from the XB suffix, which gives ZS-03B.
            Call(f, "setItemGraphno", "ZS-？？", Row(f, "720A001XB"));
            // 720A003 is read-only, so this graph number does not stick and the row keeps ZS-09.
            Call(f, "setItemGraphno", "ZS-01", Row(f, "720A003"));
            Select(f, "720A001XB", "720A002", "720A003");
            Click(f, "替换");
            Call(f, "setItemGraphno", "PJS-03B", Row(f, "720A002"));
            Call(f, "sortByNo");
            graphs = List(f).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
            colors = List(f).Items.Cast<ListViewItem>().Select(i => i.ForeColor).ToArray();
            f.Close();
        }, f =>
        {
            // The replace dialog's first three text boxes hold the text to find, the replacement
            // and a prefix, so ZS-03B becomes PJS-03B.
            var boxes = f.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = "ZS";
            boxes[1].Text = "JS";
            boxes[2].Text = "P";
            Click(f, "替换");
        }, Answer(DialogResult.OK));
        Assert.Equal("", cleared);
        // The read-only row is skipped by the replace as well. Setting 720A002 to PJS-03B by hand
        // duplicates the first row.
        Assert.Equal(new[] { "PJS-03B", "PJS-03B", "ZS-09" }, graphs);
        // The two rows sharing PJS-03B are shown in red, while the distinct ZS-09 stays black.
        Assert.Equal(new[] { Color.Red, Color.Red, Color.Black }, colors);
    }

    [Fact]
    public void WeighingAndDensityFormatWeightsByTheirSize()
    {
        string[] weighed = null, weights = null;
        int readOnlyIcon = -1;
        Run(Props("720A001:A-01:20000000:1", "720A002:A-02:2000000:1", "720A003:A-03:10000:0"), "PROP", f =>
        {
            Select(f, "720A002");
            Click(f, "称重");
            weighed = Cells(Row(f, "720A002")).Skip(3).Take(2).ToArray();
            Select(f, "720A001", "720A002", "720A003");
            // Text after the tab is ignored and only 7850 is used as the density for all three
            // selected rows.
            Enter(f, "densityBox", "7850\t 钢件");
            weights = List(f).Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text).ToArray();
            readOnlyIcon = Row(f, "720A003").ImageIndex;
            Click(f, "删除重量");
            f.Close();
        }, Answer(DialogResult.OK));
        // 称重 uses the part's own density of 7000, so 2000000 × 7000 × 1e-9 gives 14.
        Assert.Equal(new[] { "14", "7000" }, weighed);
        // At 7850 the volumes 20000000, 2000000 and 10000 give 157, 15.7 and 0.0785. The last is
        // shown rounded to 0.08.
        Assert.Equal(new[] { "157", "15.7", "0.08" }, weights);
        // Icon 1 marks the read-only row even after a density was typed for it.
        Assert.Equal(1, readOnlyIcon);
    }

    [Fact]
    public void RowsAreAddedRemovedAndCopied()
    {
        string[] rows = null;
        string copied = null;
        var r = Run(Props("720A001:720A009-01:1:1", "720A002:A-02:1:0", "720A003:A-03:1:1"), "PROP", f =>
        {
            // The second lambda answers the add dialog: 720A009 is found as an item, while 999X999
            // is reported in the output.
            Click(f, "+");
            // 去只读 drops the read-only 720A002, so it is missing from the final rows.
            Click(f, "去只读");
            Select(f, "720A003");
            Click(f, "-");
            Select(f, "720A001", "720A009");
            Call(f, "复制编码图号ToolStripMenuItem_Click", f, EventArgs.Empty);
            copied = Clipboard.GetText();
            rows = List(f).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            f.Close();
        }, f =>
        {
            Find<TextBox>(f).Text = "720A009\r\n999X999";
            Click(f, "确定");
        });
        Assert.Equal(new[] { "720A001", "720A009" }, rows);
        // Each copied line is number, name and graph number separated by tabs, with CRLF between
        // rows.
        Assert.Equal("720A001\t零件720A001\t720A009-01\r\n720A009\t新板\tB-01", copied);
        Assert.Contains("未找到零件：999X999", r.Output);
    }
}
