/*
 * Shows a list of BOM parts and saves each as a copy under a new number and name. Each row keeps
 * its BomPart in Tag, and the new number is set by in-place editing, the quick-code box or the
 * buttons. A number typed as an optional "L", three digits and question marks becomes only a
 * header on the part, and the real number comes from a NewID counter per header. The timer, or the
 * save button, fills those numbers in row order. Saving first checks that every number is set and
 * unique, then runs a PDM save-as for each row, removes the rows that saved and closes once none
 * are left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NXOpen;
using NXOpenUI;
using NXOpen.PDM;

namespace CopyBom
{
    public partial class saveasDialog : Form
    {
        /// <summary>
        /// Cell now being edited, or null when no edit is open; hideEditBoxAndSave writes back only
        /// when this is set.
        /// </summary>
        private System.Windows.Forms.ListViewItem.ListViewSubItem editSubItem = null;

        /// <summary>
        /// Cell and row under the last mouse-down, recorded so the following double-click knows
        /// which cell to edit.
        /// </summary>
        private System.Windows.Forms.ListViewItem.ListViewSubItem mouseDownSubItem = null;

        private System.Windows.Forms.ListViewItem mouseDownItem = null;

        /// <summary>
        /// Number head built by setJSid; jsId_btn_Click and PriratorBtn_Click do nothing while it
        /// is null or empty.
        /// </summary>
        private string JSid = null;

        /// <summary>
        /// Running row counter for column 0; it is not lowered when saved rows are removed, so the
        /// remaining rows keep their first numbers.
        /// </summary>
        private int partNum = 0;

        /// <summary>
        /// One counter per header string, for example "L720" from typed "L720????". Entries are
        /// added on first use in timer1_Tick, kept for the life of the form and reset before each
        /// recalculation.
        /// </summary>
        private Dictionary<string, NewID> newIds = new Dictionary<string, NewID>();

        /// <summary>
        /// Set by reCalIds; when true, timer1_Tick calls getNewID on any counter whose nextind is
        /// still 0 before taking numbers from it.
        /// </summary>
        private bool reFind = false;

        /// <summary>
        /// Two characters taken from near the end of the id passed to setJSid.
        /// </summary>
        private string JSidEnd = null;

        /// <summary>
        /// Set to true by setJSid when the id it gets already starts with "JS".
        /// </summary>
        private bool isSubJsid = false;

        /// <summary>
        /// Static, so every dialog shares one folder dialog and the folder chosen last.
        /// </summary>
        private static TcFoldersDialog tcDialog = new TcFoldersDialog();

        [DllImport("libugmr.dll", EntryPoint = "?UGMGR__set_read_only_part_attr@@YAXIPEBD0@Z", CallingConvention = CallingConvention.StdCall)]
        private static extern NXOpen.Tag UGMGR__set_read_only_part_attr(NXOpen.Tag tag, string attrName, string value);

        /// <summary>
        /// DirBox is overwritten only after InitializeComponent, because the control does not exist
        /// before it runs.
        /// </summary>
        public saveasDialog()
        {
            InitializeComponent();
            DirBox.Text = tcDialog.getDefaultContainer();
        }

        /// <summary>
        /// Commits the open edit and writes back only when the text has changed.
        /// </summary>
        private void hideEditBoxAndSave()
        {
            if (editSubItem != null && editSubItem.Text != editTextBox.Text)
            {
                // New-number edits go through setItemId so that header patterns are handled and
                // numbers are recomputed; the other columns take the text as typed.
                if (this.mouseDownItem.SubItems.IndexOf(editSubItem) == 3)
                    setItemId(editTextBox.Text, mouseDownItem);
                else
                    editSubItem.Text = editTextBox.Text;
            }
            // Cleared as in hideEditBoxWithoutSave, so a Leave that comes after the hide saves nothing.
            this.editSubItem = null;
            this.editTextBox.Visible = false;
            this.editTextBox.Text = "";
        }

        /// <summary>
        /// Discards the edit and leaves the cell unchanged.
        /// </summary>
        private void hideEditBoxWithoutSave()
        {
            this.editSubItem = null;
            this.editTextBox.Visible = false;
            this.editTextBox.Text = "";
        }

        /// <summary>
        /// The text box belongs to the form, not the list, so the cell bounds are shifted by the
        /// list's position. It is also inset 7 pixels; for a cell at X 257 and 100 wide in a list
        /// at Left 0, the box goes at X 264 and is 93 wide.
        /// </summary>
        private void beginEdit(System.Windows.Forms.ListViewItem.ListViewSubItem subitem)
        {
            this.editSubItem = subitem;
            this.editTextBox.Text = subitem.Text;
            this.editTextBox.SelectAll();
            this.editTextBox.SetBounds(subitem.Bounds.X + this.partList.Left + 7, subitem.Bounds.Y + this.partList.Top, subitem.Bounds.Width - 7, subitem.Bounds.Height);
            this.editTextBox.Visible = true;
            this.editTextBox.Focus();
        }

        /// <summary>
        /// Escape cancels the edit and Enter commits it; other keys are left to the text box.
        /// </summary>
        private void editTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)Keys.Escape:
                    this.hideEditBoxWithoutSave();
                    break;
                case (char)Keys.Enter:
                    this.hideEditBoxAndSave();
                    break;
            }
        }

        /// <summary>
        /// Leaving the box, for example by clicking another row, commits the edit as Enter does.
        /// </summary>
        private void editTextBox_Leave(object sender, EventArgs e)
        {
            this.hideEditBoxAndSave();
        }

        private void resetNewIDs()
        {
            foreach (NewID newid in newIds.Values)
            {
                newid.reSet();
            }
        }

        /// <summary>
        /// When true, recalculates at once so that save sees final numbers. When false, turning the
        /// timer off and on restarts its 200 ms wait, so a run of quick edits leads to one
        /// recalculation.
        /// </summary>
        private void reCalIds(bool _reFind)
        {
            reFind = _reFind;
            if (reFind)
            {
                timer1_Tick(null, null);
            }
            else
            {
                timer1.Enabled = false;
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Sorts one number into three cases. "L720??" stores header "L720" and shows a placeholder
        /// until the timer assigns a number. "JS1??" shows "JS1" plus graphnoIndex in three digits,
        /// so index 5 gives "JS1005". Anything else is used as typed. Text outside printable ASCII
        /// is rejected with a message and the row is left unchanged, but a recalculation is still
        /// scheduled.
        /// </summary>
        private void setItemId(string id, System.Windows.Forms.ListViewItem item)
        {
            BomPart part = (BomPart)item.Tag;
            if (Regex.IsMatch(id, @"[^\x20-\x7F]"))
                MessageBox.Show("编码不能包含除数字、字母、基本符号以外字符！", "错误", MessageBoxButtons.OK);
            else if (Regex.IsMatch(id, @"^L?\d{3}\?*$"))
            {
                part.newIdHeader = id.Replace("?", "");
                item.SubItems[3].Text = "<自动生成>";
            }
            else if (Regex.IsMatch(id, @"^JSL?\d{1}\?*$"))
            {
                part.newIdHeader = null;
                item.SubItems[3].Text = id.Replace("?", "") + part.graphnoIndex.ToString("000");
            }
            else
            {
                part.newIdHeader = null;
                item.SubItems[3].Text = id;
            }

            reCalIds(false);
        }

        /// <summary>
        /// On Enter, applies the same sorting to every selected row. The JS case here needs a
        /// fuller head such as "JS1A234", which becomes "JS1A234007" for graphnoIndex 7.
        /// </summary>
        private void IdText_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                String id = IdText.Text;
                if (Regex.IsMatch(id, @"[^\x20-\x7F]"))
                    MessageBox.Show("编码不能包含除数字、字母、基本符号以外字符！", "错误", MessageBoxButtons.OK);
                else if (Regex.IsMatch(id, @"^L?\d{3}\?*$"))
                {
                    id = id.Replace("?", "");
                    foreach (System.Windows.Forms.ListViewItem item in this.partList.SelectedItems)
                    {
                        BomPart part = (BomPart)item.Tag;
                        part.newIdHeader = id;
                        item.SubItems[3].Text = "<自动生成>";
                    }
                }
                else if (Regex.IsMatch(id, @"^JSL?\d{1}\w\d{3}\?*$"))
                {
                    id = id.Replace("?", "");
                    foreach (System.Windows.Forms.ListViewItem item in this.partList.SelectedItems)
                    {
                        BomPart part = (BomPart)item.Tag;
                        part.newIdHeader = null;
                        item.SubItems[3].Text = id + part.graphnoIndex.ToString("000");
                    }
                }
                else
                {
                    foreach (System.Windows.Forms.ListViewItem item in this.partList.SelectedItems)
                    {
                        BomPart part = (BomPart)item.Tag;
                        part.newIdHeader = null;
                        item.SubItems[3].Text = id;
                    }
                }
                reCalIds(false);
            }
        }

        private void partList_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Turns a number into a JS head: "8712345AB" gives "JS12345", and "L87..." gives "JSL"
        /// plus the next five characters. The id must be long enough for these substrings, at least
        /// 7 characters on the "87" and "JS" paths. The JSidEnd branches read the characters 2 and
        /// 4 from the end. Any non-null id makes jsId_btn visible.
        /// </summary>
        public void setJSid(string jsid)
        {
            if (jsid != null)
            {
                if (jsid.StartsWith("L87"))
                    JSid = "JSL" + jsid.Substring(3, 5);
                else if (jsid.StartsWith("87"))
                    JSid = "JS" + jsid.Substring(2, 5);
                else if (jsid.StartsWith("JSL"))
                {
                    JSid = jsid.Substring(0, 8);
                    isSubJsid = true;
                }
                else if (jsid.StartsWith("JS"))
                {
                    JSid = jsid.Substring(0, 7);
                    isSubJsid = true;
                }

                if (char.IsLetter(jsid[jsid.Length - 2]) && jsid[jsid.Length - 2] != 'X')
                {
                    JSidEnd = jsid.Substring(jsid.Length - 2);
                }
                else if (char.IsLetter(jsid[jsid.Length - 4]) && jsid[jsid.Length - 2] == 'X')
                {
                    JSidEnd = jsid.Substring(jsid.Length - 4, 2);
                }
                jsId_btn.Visible = true;
            }
        }

        /// <summary>
        /// Adds a row with the new number empty and the new name preset to the original name. The
        /// description is shown blank when it is null or only repeats the part number. The form
        /// grows by one row height per part until it is taller than 650.
        /// </summary>
        public void addPart(BomPart part)
        {
            int index = ++partNum;
            ListViewItem item = new ListViewItem(index.ToString());
            item.SubItems.Add(part.partNo);
            item.SubItems.Add(part.partName);
            item.SubItems.Add("");
            item.SubItems.Add(part.partName);
            if (part.description == part.partNo || part.description == null)
                item.SubItems.Add("");
            else
                item.SubItems.Add(part.description);
            item.Tag = part;
            this.partList.Items.Add(item);
            if (this.Height > 650)
                return;
            this.Height += item.Bounds.Height;
        }

        /// <summary>
        /// Returns the three digits after an optional leading "L", so "L7201234" gives "720".
        /// Match.Result throws when the match fails, and the catch turns that into null.
        /// </summary>
        private String getIdHeader(String id)
        {
            try
            {
                Regex r = new Regex(@"^L?(\d{3})");
                return r.Match(id).Result("$1");
            }
            catch { return null; }
        }
        /// <summary>
        /// Builds an "L" header from the original number, so "7201234" gives "L720????" and header
        /// "L720"; rows whose number does not start with three digits are skipped.
        /// </summary>
        private void LpartnoBTN_Click(object sender, EventArgs e)
        {
            
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                String id = getIdHeader(item.SubItems[1].Text);
                if (id != null)
                    setItemId("L" + id + "????", item);
            }
        }
        private void saveasDialog_Load(object sender, EventArgs e)
        {

        }

        private void partList_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = this.partList.HitTest(e.X, e.Y);
            this.mouseDownItem = info.Item;
            this.mouseDownSubItem = info.SubItem;
        }

        /// <summary>
        /// Column 0 cannot be edited, and columns 1 and 2 open read-only so they can be copied. The
        /// number column turns the input method off so that plain ASCII is typed.
        /// </summary>
        private void partList_DoubleClick(object sender, EventArgs e)
        {
            int index = this.mouseDownItem.SubItems.IndexOf(this.mouseDownSubItem);
            if (index == 0)
                return;
            if (index <= 2)
                this.editTextBox.ReadOnly = true;
            else
                this.editTextBox.ReadOnly = false;
            if (index == 3)
                this.editTextBox.ImeMode = ImeMode.Off;
            else
                this.editTextBox.ImeMode = ImeMode.NoControl;
            this.beginEdit(this.mouseDownSubItem);
        }

        private void DirBox_Click(object sender, EventArgs e)
        {
            DirBox.Text = tcDialog.selectDefaultFolder();
        }

        /// <summary>
        /// Same as LpartnoBTN_Click but without the "L", so "L7201234" gives header "720".
        /// </summary>
        private void StandpartnoBTN_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                String id = getIdHeader(item.SubItems[1].Text);
                if (id != null)
                    setItemId(id + "????", item);
            }
        }

        /// <summary>
        /// Whatever NewID.getNewXaID returns for the original number is passed through setItemId,
        /// so it is sorted like typed input.
        /// </summary>
        private void XApartnoBTN_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                setItemId(NewID.getNewXaID(item.SubItems[1].Text), item);
            }
        }

        /// <summary>
        /// Enter sets the new name of every selected row; names do not affect numbering, so nothing
        /// is recomputed.
        /// </summary>
        private void NameText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                foreach (ListViewItem item in this.partList.SelectedItems)
                {
                    item.SubItems[4].Text = NameText.Text;
                }
            }
        }

        /// <summary>
        /// Clears every row to white, then paints the selected rows in the system highlight colour.
        /// </summary>
        private void partList_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.partList.Items)
            {
                if (item.BackColor != Color.White)
                    item.BackColor = Color.White;
            }
            
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                item.BackColor = Color.FromKnownColor(KnownColor.Highlight);
            }
        }

        /// <summary>
        /// Copies the original name back into the new-name column.
        /// </summary>
        private void oldName_btn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                item.SubItems[4].Text = item.SubItems[2].Text;
            }
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Stops the timer first, so each restart gives one run. After the reset, each header's
        /// counter gives out numbers in list order, so two rows with header "720" get two numbers
        /// one after the other from getNextID. Rows without a header keep their text.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            resetNewIDs();
            foreach (ListViewItem item in this.partList.Items)
            {
                BomPart part = (BomPart)item.Tag;
                string id = part.newIdHeader;
                if (id != null && id != "")
                {
                    if (!newIds.ContainsKey(id))
                        newIds.Add(id, new NewID(id));
                    NewID newid = newIds[id];
                    if (reFind && newid.nextind == 0)
                    {
                        newid.getNewID();
                    }
                    item.SubItems[3].Text = newid.getNextID();
                }
            }
        }

        private void setStringAttribute(NXObject obj, string title, string value)
        {
           
        }

        /// <summary>
        /// Saves one part as a copy, with revision "A" and the given number and name. It returns
        /// false without saving when the selection brings in non-master parts, or when validation
        /// or commit reports failures or commit throws.
        /// </summary>
        private bool savePart(Part part, string partNo, string partName, string partDesc)
        {
            PDMSession pdmSession = NXOpen.Session.GetSession().PdmSession;
            PartOperationBuilder builder = pdmSession.CreateOperationBuilder(PartOperationBuilder.OperationType.SaveAs);
            // The two check boxes choose whether all uses of the part are replaced and whether
            // component parts are copied or stay linked to the originals.
            builder.ReplaceAllComponents = this.replaceAllPart_chk.Checked;
            if (this.saveSubPart_chk.Checked)
                builder.DependentFileSaveAsOption = PartOperationBuilder.DependentFileSaveAs.CopyOfComponentParts;
            else
                builder.DependentFileSaveAsOption = PartOperationBuilder.DependentFileSaveAs.LinkToOriginalComponentParts;
            Part[] partArr = new Part[1];
            partArr[0] = part;
            BasePart[] nonMasterParts;
            builder.SetSelectedParts(partArr, out nonMasterParts);

            // Only one part is passed, so any non-master part reported here stops the save.
            if (nonMasterParts.Length != 0)
            {
                builder.Destroy();
                return false;
            }

            LogicalObject[] logObjs;
            builder.CreateLogicalObjects(out logObjs);
            // The single selected part gives one logical object, and its first attribute source
            // gets the new number, revision, name and description (index -1 marks a plain,
            // non-array value).
            NXObject[] logObj = logObjs[0].GetUserAttributeSourceObjects();
            logObj[0].SetUserAttribute("DB_PART_NO", -1, partNo, NXOpen.Update.Option.Now);
            logObj[0].SetUserAttribute("DB_PART_REV", -1, "A", NXOpen.Update.Option.Now);
            logObj[0].SetUserAttribute("DB_PART_NAME", -1, partName, NXOpen.Update.Option.Now);
            // A blank description is not written, so the copy gets no description from this step.
            if (!string.IsNullOrWhiteSpace(partDesc))
                logObj[0].SetUserAttribute("DB_PART_DESC", -1, partDesc, NXOpen.Update.Option.Now);
            // Failures are collected and shown as one message, one line each, before anything is
            // committed.
            builder.ValidateLogicalObjectsToCommit();
            ErrorList errors = builder.GetOperationFailures();
            if (errors.Length > 0)
            {
                string msg = "";
                for (int j = 0; j < errors.Length; j++)
                {
                    msg += errors.GetErrorInfo(j).Description + "\r\n";
                }
                MessageBox.Show(msg, "错误");
                builder.Destroy();
                return false;
            }
            try
            {
                builder.Commit();
                // Commit can report failures without throwing, so the failure list is checked
                // again.
                errors = builder.GetOperationFailures();
                if (errors.Length > 0)
                {
                    string msg = "";
                    for (int j = 0; j < errors.Length; j++)
                    {
                        msg += errors.GetErrorInfo(j).Description + "\r\n";
                    }
                    MessageBox.Show(msg, "错误");
                    builder.Destroy();
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误");
                builder.Destroy();
                return false;
            }
            builder.Destroy();
            return true;
        }

        private void save_btn_Click_1(object sender, EventArgs e)
        {
            // Recalculates at once, so placeholder cells hold real numbers before they are
            // checked.
            reCalIds(true);
            HashSet<String> names = new HashSet<string>();
            // Checks all rows before any save; the first empty or repeated number shows a message
            // and nothing is saved.
            foreach (ListViewItem item in this.partList.Items)
            {
                if (item.SubItems[3].Text == "" || item.SubItems[3].Text == null)
                {
                    MessageBox.Show("有零件未编号");
                    return;
                }
                if (names.Contains(item.SubItems[3].Text))
                {
                    MessageBox.Show(item.SubItems[3].Text + "重复编号");
                    return;
                }
                names.Add(item.SubItems[3].Text);
            }
            names.Clear();
            
            // Rows that saved are removed and i is stepped back so the next row is not skipped.
            // Rows that failed stay in the list for another try, and the form closes only when all
            // rows have saved.
            for (int i = 0; i < this.partList.Items.Count; i++)
            {
                ListViewItem item = this.partList.Items[i];
                BomPart part = (BomPart)item.Tag;
                bool saved = savePart(part.thePart, item.SubItems[3].Text, item.SubItems[4].Text, item.SubItems[5].Text);
                if (saved)
                {
                    this.partList.Items.RemoveAt(i--);
                }
            }
            if (this.partList.Items.Count == 0)
                this.Close();
        }

        private void clearDesc_btn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                item.SubItems[5].Text = "";
            }
        }

        /// <summary>
        /// Gives each selected row the JS head plus its graphnoIndex in three digits, passed
        /// through NewID.getNewXaID, and drops any header so the timer leaves the row alone.
        /// </summary>
        private void jsId_btn_Click(object sender, EventArgs e)
        {
            if (JSid == null || JSid == "")
                return;
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                BomPart part = (BomPart)item.Tag;
                part.newIdHeader = null;
                item.SubItems[3].Text = NewID.getNewXaID(JSid + part.graphnoIndex.ToString("000"));
            }
            reCalIds(false);
        }

        /// <summary>
        /// Asks for a prefix and suffix and wraps each selected row's original number in them
        /// before passing it to NewID.getNewXaID.
        /// </summary>
        private void preEndFixBtn_Click(object sender, EventArgs e)
        {
            string pre = null, end = null;
            JsPartNoDialog.getPartNoProps("机身编码参数", "编码前缀", ref pre, null, ref end, "编码后缀", ref end);
            pre = pre.Trim();
            end = end.Trim();
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                BomPart part = (BomPart)item.Tag;
                part.newIdHeader = null;
                item.SubItems[3].Text = NewID.getNewXaID(pre + part.partNo + end);
            }
        }

        /// <summary>
        /// Asks for a head (JSid by default), a digit m and a suffix. Each selected row gets head
        /// plus graphnoIndex + m × 100 in three digits plus suffix; for index 7 and m 2 that is
        /// "207". An empty head or a non-numeric m shows a message and changes nothing.
        /// </summary>
        private void PriratorBtn_Click(object sender, EventArgs e)
        {
            if (JSid == null || JSid == "")
                return;
            string pre = JSid, m, end = null;
            m = "0";
            JsPartNoDialog.getPartNoProps("机身编码参数", "机身编码头", ref pre, "编码倒数第三位(0-9)", ref m, "编码后缀", ref end);
            pre = pre.Trim();
            m = m.Trim();
            end = end.Trim();
            if (string.IsNullOrWhiteSpace(pre))
            {
                MessageBox.Show("机身编码头不能为空！");
                return;
            }
            int mn = 0;
            try{ mn = Convert.ToInt32(m); } catch(Exception) { MessageBox.Show("编码倒数第三位必须为(0-9)！"); return;}
            foreach (ListViewItem item in this.partList.SelectedItems)
            {
                BomPart part = (BomPart)item.Tag;
                part.newIdHeader = null;
                item.SubItems[3].Text = NewID.getNewXaID(pre + (part.graphnoIndex + mn * 100).ToString("000") + end);
            }
            reCalIds(false);
        }
    }
}
