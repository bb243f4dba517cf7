/*
 * Tests two number jobs. NEWID prints the next free item number for a typed prefix. SAVEAS lists
 * the selected components and saves their parts as new items, under numbers typed, pattern-filled
 * or built by helper buttons. Assembly provides two selected components plus a folder tree whose
 * default target is user:Old. Tests drive the save-as form, and the extra lambdas answer the
 * folder, name, prefix and confirm dialogs it opens. Messages and the resulting session show which
 * saves were refused and where new items and itemrefs landed.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using static Nx;

public class NewIdTests
{
    static string Items(params string[] ids) => string.Concat(ids.Select(i => $"<item id='{i}'><rev id='A'/></item>"));

    [Theory]
    [InlineData("720", "720B047")]
    [InlineData("721", "721A000")]
    [InlineData("", "")]
    public void PrintsTheFirstFreeNumber(string answer, string expected)
    {
        // Uses 720A999 plus the B numbers 009, 019, 029, 039 and 040 through 046.
        string tc = Items("720A999", "720B009", "720B019", "720B029", "720B039") + Items(Enumerable.Range(40, 7).Select(n => "720B0" + n).ToArray());
        var r = Run(Session("720A001", Part("720A001", "垫板"), $"input='{answer}'", tc), "NEWID");
        // The answer 720 gives 720B047, one past the highest taken B number, even though lower B
        // numbers such as 720B000 are free. 721 has no items and starts at 721A000, and an empty
        // answer prints nothing.
        Assert.Equal(expected, r.Output.Trim());
    }
}

public class SaveAsTests
{
    const string Folders = "<folder name='user'><folder name='Old'/><folder name='Proj'><itemref id='870A001'/></folder></folder>";

    /// <summary>
    /// 720A001 and 720A002 already exist as items, so pattern numbers under 720 must skip them.
    /// </summary>
    static string Assembly(string tcItems = "") => Session("870A001",
        Part("870A001", "机身", Comp("C1", "720A001") + Comp("C2", "720A002")) +
        Part("720A001", "垫板", "", "<attr title='HT7_GRA' value='ZS-03'/>") + Part("720A002", "压板", "", "<attr title='HT7_GRA' value='ZS-05'/>"),
        "select='C1;C2'",
        "<tc default='user:Old'>" + Folders + "<item id='870A001' name='机身'><rev id='A'/></item><item id='720A001' name='垫板' type='Ht7_Part'><rev id='A'/></item><item id='720A002' name='压板'><rev id='A'/></item>" + tcItems + "</tc>");

    static ListView List(Form f) => Find<ListView>(f);
    static string[] Column(Form f, int i) => List(f).Items.Cast<ListViewItem>().Select(it => it.SubItems[i].Text).ToArray();

    /// <summary>
    /// Every row is selected first, so the pattern typed into IdText numbers all of them when Enter
    /// is handled.
    /// </summary>
    static void QuickId(Form f, string text)
    {
        foreach (ListViewItem it in List(f).Items) it.Selected = true;
        Find<TextBox>(f, t => t.Name == "IdText").Text = text;
        Call(f, "IdText_KeyUp", f, new KeyEventArgs(Keys.Enter));
        Pump();
    }

    static XElement Item(Result r, string id) => r.Session.Descendants("item").SingleOrDefault(i => (string)i.Attribute("id") == id);

    [Fact]
    public void SavesSelectedPartsAsNewItemsWithConsecutiveNumbersInTheChosenFolder()
    {
        string dirBefore = null, dirAfter = null;
        string[] numbers = null;
        var r = Run(Assembly(), "SAVEAS", f =>
        {
            dirBefore = Find<TextBox>(f, t => t.Name == "DirBox").Text;
            // Opens the folder chooser answered by the second lambda, which creates New under Proj
            // and is then named by the third lambda.
            Call(f, "DirBox_Click", f, System.EventArgs.Empty);
            dirAfter = Find<TextBox>(f, t => t.Name == "DirBox").Text;
            // Each question mark stands for one character. Since 720A001 and 720A002 are taken,
            // the two rows get 720A003 and 720A004 in order.
            QuickId(f, "720????");
            numbers = Column(f, 3);
            Click(f, "另存");
        }, f =>
        {
            var tree = Find<TreeView>(f);
            tree.Nodes[0].Expand();
            // Expanding the root may fill its children asynchronously, so messages are pumped
            // before Proj is looked up.
            Pump(200);
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Proj");
            Click(f, "新建");
            Click(f, "确定");
        }, f =>
        {
            Find<TextBox>(f, t => t.Name == "NameText").Text = "New";
            Click(f, "确认");
        });
        Assert.Equal("user/Old", dirBefore);
        Assert.Equal("user/Proj/New", dirAfter);
        Assert.Equal(new[] { "720A003", "720A004" }, numbers);
        Assert.Equal("垫板", (string)Item(r, "720A003").Attribute("name"));
        Assert.Equal("A", (string)Item(r, "720A004").Element("rev").Attribute("id"));
        var proj = r.Session.Descendants("folder").Single(e => (string)e.Attribute("name") == "Proj");
        // Proj keeps only its original itemref, and the new items are filed in the New subfolder.
        Assert.Equal(new[] { "870A001" }, proj.Elements("itemref").Select(e => (string)e.Attribute("id")));
        Assert.Equal(new[] { "720A003", "720A004" }, proj.Element("folder").Elements("itemref").Select(e => (string)e.Attribute("id")));
        Assert.Equal("720A003", r.Attr("@DB/720A003/A", "DB_PART_NO"));
        // No form may still be open after the save completes.
        Assert.Empty(Application.OpenForms.Cast<Form>());
    }

    [Fact]
    public void SaveRefusesMissingDuplicateAndExistingNumbersAndReplacesComponents()
    {
        string[] left = null;
        var r = Run(Assembly(), "SAVEAS", f =>
        {
            // Saving with blank numbers gives the first message.
            Click(f, "另存");
            var rows = List(f).Items;
            rows[0].SubItems[3].Text = "720A100";
            rows[1].SubItems[3].Text = "720A100";
            // Two rows with the same number 720A100 give the duplicate message.
            Click(f, "另存");
            rows[1].SubItems[3].Text = "720A001";
            Find<CheckBox>(f, c => c.Text == "替换所有").Checked = true;
            // 720A001 already exists, so that row fails with the raised error text. With 替换所有
            // checked, the 720A100 row is saved and its component replaced.
            Click(f, "另存");
            left = Column(f, 1);
            f.Close();
        });
        Assert.Equal(new[] { "有零件未编号", "720A100重复编号", "Item ID 720A001 already exists\r\n" }, r.Messages);
        // Only the row that failed stays in the list, and column 1 still holds its old number
        // 720A002.
        Assert.Equal(new[] { "720A002" }, left);
        Assert.NotNull(Item(r, "720A100"));
        // Only C1 now points at the new 720A100 revision, while C2 keeps 720A002.
        Assert.Equal(new[] { "@DB/720A100/A", "@DB/720A002/A" }, r.Part("@DB/870A001/A").Elements("component").Select(c => (string)c.Attribute("part")));
    }

    /// <summary>Double-clicks a cell and types into its edit box; Enter, then (as on Mono) the box's Leave once focus moves.</summary>
    static void Type(Form f, ListViewItem row, int column, string text)
    {
        var cell = row.SubItems[column].Bounds;
        // The click lands 10 pixels into the cell at half its height, so the hit test picks that
        // column for editing.
        Call(f, "partList_MouseDown", f, new MouseEventArgs(MouseButtons.Left, 2, cell.X + 10, cell.Y + cell.Height / 2, 0));
        Call(f, "partList_DoubleClick", f, System.EventArgs.Empty);
        Find<TextBox>(f, t => t.Name == "editTextBox").Text = text;
        Call(f, "editTextBox_KeyPress", f, new KeyPressEventArgs((char)Keys.Enter));
        Call(f, "editTextBox_Leave", f, System.EventArgs.Empty);
    }

    [Fact]
    public void TypedNumberAndNameStayAndAreSaved()
    {
        string[] oldNames = null;
        var r = Run(Assembly(), "SAVEAS", f =>
        {
            var rows = List(f).Items;
            Type(f, rows[0], 3, "720A100");
            rows[0].Selected = true;
            // 还原名称 between the two edits must not undo the typed number, and column 2 keeps the
            // original names.
            Click(f, "还原名称");
            Type(f, rows[0], 4, "新垫板");
            oldNames = Column(f, 2);
            rows[1].SubItems[3].Text = "720A101";
            Click(f, "另存");
            if (f.Visible) f.Close();
        });
        Assert.Empty(r.Messages);
        Assert.Equal(new[] { "垫板", "压板" }, oldNames);
        // The typed name 新垫板 is carried onto the new item.
        Assert.Equal("新垫板", (string)Item(r, "720A100").Attribute("name"));
    }

    [Fact]
    public void PrefixDialogClosedFromItsFrameLeavesSaveAsWorking()
    {
        string number = null;
        Run(Assembly(), "SAVEAS", f =>
        {
            List(f).Items[1].Selected = true;
            Click(f, "前/后缀");
            number = List(f).Items[1].SubItems[3].Text;
            f.Close();
        }, f => f.Close());
        // After that dialog closes, row 1 shows 720A002XA.
        Assert.Equal("720A002XA", number);
    }

    [Fact]
    public void NumberHelpersFollowTheirRules()
    {
        string[] seen = null;
        var r = Run(Assembly("<item id='JS0A001003'><rev id='A'/></item><item id='JS0A001003XA'><rev id='A'/></item>"), "SAVEAS", f =>
        {
            var rows = List(f).Items;
            var seenList = new System.Collections.Generic.List<string>();
            // 编码 contains characters other than digits, letters and basic symbols, so it produces
            // the first message.
            Call(f, "setItemId", "编码", rows[0]);
            // JSL5?? ends up as JSL5003 in the list.
            Call(f, "setItemId", "JSL5??", rows[0]);
            seenList.Add(rows[0].SubItems[3].Text);
            Call(f, "setItemId", "720A100", rows[0]);
            seenList.Add(rows[0].SubItems[3].Text);
            // L720?? becomes L720A000 only after pending messages are pumped.
            Call(f, "setItemId", "L720??", rows[0]);
            Pump();
            seenList.Add(rows[0].SubItems[3].Text);
            rows[0].Selected = true;
            // 机身码 is confirmed by the OK answer. JS0A001003 and JS0A001003XA already exist as
            // items, so the row gets JS0A001003XB.
            Click(f, "机身码");
            seenList.Add(rows[0].SubItems[3].Text);
            rows[0].Selected = false;
            rows[1].Selected = true;
            // XA appends the suffix to the row's own number, which gives 720A002XA.
            Click(f, "XA");
            Pump();
            seenList.Add(rows[1].SubItems[3].Text);
            Click(f, "前/后缀");
            seenList.Add(rows[1].SubItems[3].Text);
            seen = seenList.ToArray();
            f.Close();
        }, Answer(DialogResult.OK), f =>
        {
            // The prefix dialog is given " P", which turns row 1 into P720A002.
            Find<TextBox>(f).Text = " P";
            Click(f, "确定");
        });
        Assert.Equal("编码不能包含除数字、字母、基本符号以外字符！", r.Messages[0]);
        Assert.Equal(new[] { "JSL5003", "720A100", "L720A000", "JS0A001003XB", "720A002XA", "P720A002" }, seen);
    }
}
