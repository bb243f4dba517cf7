/*
 * Edits part properties in a list view where each row mirrors the PdiPart kept in its Tag, and the
 * row's icon index holds its state: 0 unchanged, 1 read-only, 2 modified. Edit boxes below the
 * list are filled from the row just selected and write back to every selected row that is not
 * read-only, setting icon 2 where text changes; the selecting flag blocks those writes while the
 * boxes are being filled. After graph-number edits the list is re-sorted so rows sharing a number
 * turn red. Apply hands a snapshot of the rows to the background worker, which writes only icon-2
 * rows to their parts and reports each one back so its icon returns to 0. Closing warns about
 * unapplied rows, then calls refreshAttrs on every part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 物料清单(属性)对话框选项卡
	/// </summary>
	public class PropsDialog : System.Windows.Forms.Form
	{
		#region 自动生成代码
		/// <summary>
		/// Methods address columns by subitem index: 0 code, 1 name, 2 graph number, 3 weight, 4
		/// density, 5 material, 6 surface, 7 xushi, 8 getcode, so addPart's order must match the
		/// column list.
		/// </summary>
		private System.Windows.Forms.ListView propList;
		private System.Windows.Forms.ColumnHeader partNo;
		private System.Windows.Forms.ColumnHeader partName;
		private System.Windows.Forms.ColumnHeader graphno;
		private System.Windows.Forms.ColumnHeader weight;
		private System.Windows.Forms.TextBox graphnoText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_cz;
		private System.Windows.Forms.ColumnHeader density;
		private System.Windows.Forms.ColumnHeader material;
		private System.Windows.Forms.ColumnHeader surface;
		private System.Windows.Forms.ColumnHeader Xushi;
		private System.Windows.Forms.ColumnHeader getCode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox densityBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox xushiBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox getCodeBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox surfaceBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox materialBox;

        private Button btn_add;
        /// <summary>
        /// Static, so one InsertItemDialog instance is shared by every PropsDialog and reused on
        /// each add click.
        /// </summary>
        private static InsertItemDialog addItemDia = new InsertItemDialog();
        private Button btn_del;
		private ProgressBar progressBar;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		private Button removeReadonly_bnt;

		private ImageList icons;
		private Button saveDensity_btn;

		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem 复制编码ToolStripMenuItem;
		private ToolStripMenuItem 复制图号ToolStripMenuItem;
		private ToolStripMenuItem 复制编码图号ToolStripMenuItem;
		private Button replaceBtn;
		private Button clearWeightBtn;
		private TextBox NameText;
		private Label label7;
		private System.ComponentModel.IContainer components;
		#endregion

		public PropsDialog()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		//添加部件到属性表
		public void addPart(PdiPart p)
		{
			//检查是否已经存在
			if (propList.Items.Count > 0 && propList.FindItemWithText(p.partNo, false, 0, false) != null) return;

			// The check above matches the row text, the part code, exactly, so a part whose code
			// is already listed is ignored.
			ListViewItem item = new ListViewItem(p.partNo);
			item.SubItems.Add(p.partName);	//名称
			item.SubItems.Add(p.graphNo);	//图号
			item.SubItems.Add(p.weight);
			// The density column starts empty and is filled only when setWeight runs for the row.
			item.SubItems.Add("");
			item.SubItems.Add(p.material);
			item.SubItems.Add(p.surface);	//表面处理
			item.SubItems.Add(p.xushi);		//虚实
			item.SubItems.Add(p.getcode);	//获得码
			// Every handler casts Tag back to PdiPart, so rows must be created here.
			item.Tag = p;

			//标记只读对象
			if (p.isModifiable)
			{
				//标记已修改对象
				if (p.ISMODIFIED)
					item.ImageIndex = 2;
				else
					item.ImageIndex = 0;
			}
			else item.ImageIndex = 1;

			// A read-only part always gets icon 1 whatever ISMODIFIED says; a modifiable one gets
			// 2 if already modified, else 0.
			propList.Items.Add(item);
		}

		//按图号排序并将重复图号标记为红色
		public void sortByNo()
		{
			// With fewer than two rows nothing is sorted or recoloured.
			if (propList.Items.Count < 2) return;
			//创建一个列表项排序实例
			propList.ListViewItemSorter = new ListViewItemComparer(2);
			// Sorting on column 2 puts equal graph numbers next to each other, so one pass
			// comparing neighbours finds every duplicate: for A, B, B row 0 stays black and rows 1
			// and 2 turn red.
			propList.Sort();
			// Colours are reset on every pass, so a row red from an earlier sort turns black once
			// its duplicate is gone; a row set black here turns red again if the next row matches
			// it.
			propList.Items[0].ForeColor = System.Drawing.Color.Black;
			for (int i = 1; i < propList.Items.Count; i++)
			{
				//图号无重复
				if (propList.Items[i].SubItems[2].Text != propList.Items[i - 1].SubItems[2].Text)
				{
					propList.Items[i].ForeColor = System.Drawing.Color.Black;
					continue;
				}
				//重复图号标记为红色
				propList.Items[i - 1].ForeColor = System.Drawing.Color.Red;
				propList.Items[i].ForeColor = System.Drawing.Color.Red;
			}
			// After colouring, the list is sorted again with the comparer for column 0; the
			// colours stay on their items.
			propList.ListViewItemSorter = new ListViewItemComparer(0);
			propList.Sort();
		}

		//选择所有项
		public void selectAll()
		{
			foreach (ListViewItem item in propList.Items)
			{
				item.Selected = true;
			}
		}

		private void PropsDialog_Shown(object sender, EventArgs e)
		{
		}

		//设置项的图号
		private void setItemGraphno(string s, ListViewItem item)
		{
			// The old text is kept so the icon is changed only when the final text differs, and
			// read-only rows are left as they are.
			string oldValue = item.SubItems[2].Text;
			if (item.ImageIndex == 1) return;

			// A double question mark, ASCII or full-width, becomes the part's graphnoIndex padded
			// to two digits: "ZS-??" with index 3 gives "ZS-03", with index 12 gives "ZS-12".
			if (s.Contains("??") || s.Contains("？？"))
			{
				int sameLevelIndex = ((PdiPart)item.Tag).graphnoIndex;
				item.SubItems[2].Text = s.Replace("??", sameLevelIndex.ToString("00")).Replace("？？", sameLevelIndex.ToString("00"));
			}
			else item.SubItems[2].Text = s;

			string partNo = item.SubItems[0].Text;
			// When a code ends in 'X' plus a capital letter, that letter is appended to the
			// drawing number unless the typed text is empty or already ends with it. For example,
			// code "…XB" and input "ZS-03" give "ZS-03B".
			if (partNo[partNo.Length - 2] == 'X')
			{
				char last = partNo[partNo.Length - 1];
				if ('A' <= last && last <= 'Z')
				{
					if (s != "" && s[s.Length - 1] != last)
					{
						item.SubItems[2].Text += last;
					}
				}
			}

			//标记已修改对象
			if (item.SubItems[2].Text != oldValue) item.ImageIndex = 2;
		}

		//图号改变后按回车键保存
		private void graphnoText_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter applies the box text to each selected non-read-only row, then re-sorts so the
			// duplicate colouring follows the new numbers.
			if (e.KeyChar == '\r')
			{
				if (propList.SelectedItems.Count > 0)
				{
					foreach (ListViewItem it in propList.SelectedItems)
					{
						if (it.ImageIndex == 1) continue;
						setItemGraphno(graphnoText.Text, it);
					}
					sortByNo();
				}
			}
		}

		//应用更改按钮
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			//在这里执行表更
			// The rows are taken and the progress bar is shown here, on the UI thread. The worker
			// only reads the rows' texts and reports each written row back.
			ListViewItem[] rows = new ListViewItem[propList.Items.Count];
			propList.Items.CopyTo(rows, 0);
			progressBar.Visible = true;
			progressBar.Value = 0;
			// btn_ok stays disabled until RunWorkerCompleted, so a second run cannot start while
			// the worker is busy.
			backgroundWorker.RunWorkerAsync(rows);
			btn_ok.Enabled = false;
		}

		//取消按钮
		private void btn_cancel_Click(object sender, System.EventArgs e)
		{
			// While the worker runs, cancel only requests a stop and the form stays open;
			// otherwise Close raises FormClosing with its unapplied-changes check.
			if (backgroundWorker.IsBusy)
			{
				backgroundWorker.CancelAsync();
			}
			else
				Close();
		}

		//选择项的图号变为图号编辑框的内容
		private void propList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Set so the combo boxes' change handlers ignore the values written below instead of
			// copying them onto the selected rows.
			selecting = true;
			//重置背景色
			foreach(ListViewItem item in propList.Items)
			{
				// All rows go back to white, then the current selection is painted in the
				// Highlight colour.
				if (item.BackColor != System.Drawing.Color.White)
					item.BackColor = System.Drawing.Color.White;
			}
			//编辑区内容由选中项填充
			if (e.IsSelected)
			{
				// Filled only for the row becoming selected; deselection leaves the boxes alone,
				// so with several rows selected they show the last one clicked.
				NameText.Text = e.Item.SubItems[1].Text;
				graphnoText.Text = e.Item.SubItems[2].Text;	//图号
				densityBox.Text = e.Item.SubItems[4].Text;
				materialBox.Text = e.Item.SubItems[5].Text;
				surfaceBox.Text = e.Item.SubItems[6].Text;
				xushiBox.Text = e.Item.SubItems[7].Text;
				getCodeBox.Text = e.Item.SubItems[8].Text;
			}
			//设置高亮选项
			foreach(ListViewItem item in propList.SelectedItems)
			{
				item.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);
			}
			selecting = false;
		}

		//选择项鼠标按键释放后将光标置于编辑框末尾
		private void propList_MouseUp(object sender, MouseEventArgs e)
		{
			// Puts the caret at the end of the graph number and focuses the box, so typing after a
			// click extends the existing number.
			graphnoText.Select(graphnoText.TextLength, 0);
			graphnoText.Focus();
		}

		//设置一个属性项的重量
		private void setWeight(ListViewItem item)
		{
			PdiPart pp = (PdiPart)item.Tag;
			//设置重量
			string oldValue = item.SubItems[3].Text;
			// Weight is density times volume, or newWeight() when volume is 0; the format depends
			// on size: 7850 × 0.002 gives "15.7", 250.4 gives "250", 0.05 gives "0.05".
			double weight = pp.DENSITY * pp.VOLUME;
			if (pp.VOLUME == 0) weight = pp.newWeight();
			if (weight > 100)
				item.SubItems[3].Text = weight.ToString("#0");
			else if (weight > 0.1)
				item.SubItems[3].Text = weight.ToString("#0.#");
			else
				item.SubItems[3].Text = weight.ToString("#0.##");

			// Only the weight text decides whether the row is marked; read-only rows keep icon 1.
			item.SubItems[4].Text = pp.DENSITY.ToString("#0.#");
			//标记已修改对象，只读对象不改
			if (item.SubItems[3].Text != oldValue && item.ImageIndex != 1) item.ImageIndex = 2;
		}

		//称重按钮
		private void btn_cz_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in propList.SelectedItems)
			{
				setWeight(item);
			}
		}

		/// <summary>
		/// Copies the material text to each selected non-read-only row that differs and marks it;
		/// the other combo handlers below follow the same pattern for subitems 5, 7, 8 and 6.
		/// </summary>
		private void materialBox_TextUpdate(object sender, System.EventArgs e)
		{
			if (selecting) return;
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;

				if (item.SubItems[5].Text != materialBox.Text)
				{
					item.SubItems[5].Text = materialBox.Text;
					item.ImageIndex = 2;
				}
			}
		}

		private void materialBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (selecting) return;
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;

				if (item.SubItems[5].Text != materialBox.Text)
				{
					item.SubItems[5].Text = materialBox.Text;
					item.ImageIndex = 2;
				}
			}
		}

		private void xushiBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (selecting) return;
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;

				if (item.SubItems[7].Text != xushiBox.Text)
				{
					item.SubItems[7].Text = xushiBox.Text;
					item.ImageIndex = 2;
				}
			}
		}

		private void getCodeBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (selecting) return;
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;

				if (item.SubItems[8].Text != getCodeBox.Text)
				{
					item.SubItems[8].Text = getCodeBox.Text;
					item.ImageIndex = 2;
				}
			}
		}

		private void surfaceBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (selecting) return;
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;

				if (item.SubItems[6].Text != surfaceBox.Text)
				{
					item.SubItems[6].Text = surfaceBox.Text;
					//标记已修改对象
					item.ImageIndex = 2;
				}
			}
		}

		private void materialBox_Leave(object sender, System.EventArgs e)
		{
			// Leaving the box applies its text as typing does, changed rows marked.
			materialBox_TextUpdate(sender, e);
		}

		private void PropsDialog_Load(object sender, EventArgs e)
		{
			// Load clears the list, so rows added before the form is first shown are dropped.
			propList.Items.Clear();
		}

		//重设重量
		private void changeDensity(double density)
		{
			// Only selected rows change; each is re-weighed through setWeight, which also marks
			// it.
			foreach (ListViewItem item in propList.SelectedItems)
			{
				PdiPart pp = (PdiPart)item.Tag;
				// newWeight() is called for its effect on the part and its return value dropped,
				// so the comparison below sees DENSITY after that call.
				if (pp.DENSITY == 0) pp.newWeight();
				// A row whose density is within 0.01 of the new value is skipped and neither
				// re-weighed nor marked.
				if (Math.Abs(pp.DENSITY - density) < 0.01) continue;
				pp.DENSITY = density;
				setWeight(item);
			}
		}

		//密度框按回车键时改变密度
		private void densityBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				double density = 0;
				try
				{
					// List entries are a number, a tab and a label, so only the part before the
					// tab is parsed: "7850\t 钢件" gives 7850; text that fails to parse leaves 0,
					// which fails the range check below.
					density = Convert.ToDouble(densityBox.Text.Split('\t')[0]);
				}
				catch { }
				if (density > 2 && density < 23000)
				{
					changeDensity(density);
				}
				else return;

			}
		}

		//密度框选择项改变时改变密度
		private void densityBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			double density = 0;
			try
			{
				density = Convert.ToDouble(densityBox.Text.Split('\t')[0]);
				// After a pick the box is rewritten to the number alone, dropping the label.
				densityBox.Text = density.ToString();
			}
			catch { }
			if (density > 2 && density < 23000)
			{
				changeDensity(density);
				return;
			}
			else return;
		}


		//保存密度修改
		private void saveDensity_btn_Click(object sender, EventArgs e)
		{
			// Yes calls saveDensity(true) on every row, read-only ones included; No calls
			// saveDensity(false) on modifiable rows only; Cancel does nothing. No icons change.
			DialogResult r = MessageBox.Show("是否同时更改子零件密度", "更改密度", MessageBoxButtons.YesNoCancel);
			if (r == DialogResult.Yes)
			{
				foreach (ListViewItem item in propList.Items)
				{
					PdiPart pp = (PdiPart)item.Tag;
					pp.saveDensity(true);
				}
			}
			else if (r == DialogResult.No)
			{
				foreach (ListViewItem item in propList.Items)
				{
					PdiPart pp = (PdiPart)item.Tag;
					if (!pp.isModifiable) continue;
					pp.saveDensity(false);

				}
			}
		}

		//添加删除部件
		private void btn_del_Click(object sender, EventArgs e)
		{
            foreach (ListViewItem item in propList.SelectedItems)
            {
                propList.Items.Remove(item);
            }

        }

        private void btn_add_Click(object sender, EventArgs e)
        {
			// ShowDialog blocks until the add dialog closes; a null parts list means nothing is
			// added.
			addItemDia.ShowDialog();
			List<PdiPart> parts = addItemDia.getParts();
			if (parts == null) return;
			foreach (PdiPart pp in parts)
			{
				addPart(pp);
				sortByNo();
			}
        }

		//进度条应用属性
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
			ListViewItem[] rows = (ListViewItem[])e.Argument;
			// Progress steps by 100 divided by all rows but advances only for written rows: with 4
			// rows of which 2 are modified, it reports 25 and 50.
			double step = 100.0 / rows.Length, count = 0;
			foreach (ListViewItem item in rows)
			{
				// Unmodified rows are skipped before the cancellation check, so a stop request is
				// seen only at the next modified row.
				if (item.ImageIndex != 2) continue;	//跳过未修改对象
				// Perform a time consuming operation and report progress.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
					break;
				}

				PdiPart p = (PdiPart)item.Tag;
				//保存图号
				p.setGraphno(item.SubItems[2].Text);	//保存图号
				// Weight text is passed as shown, so a weight cleared with clearWeightBtn is sent
				// as an empty string.
				p.setWeight(item.SubItems[3].Text);	//保存重量
				p.setMaterial(item.SubItems[5].Text);
				p.setSurface(item.SubItems[6].Text);
				p.setXushi(item.SubItems[7].Text);
				p.setGetcode(item.SubItems[8].Text);
				p.setName(item.SubItems[1].Text);

				//更新计数
				count += step;

				//报告进度
				worker.ReportProgress((int)count, item);
			}
		}

		//更新进度条进度
		private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			progressBar.Value = e.ProgressPercentage;
			// Only a row that was written returns to unchanged, so rows left by a cancel stay
			// marked.
			ListViewItem item = (ListViewItem)e.UserState;
			//更改属性项状态为未修改
			item.ImageIndex = 0;
		}

		//进度条结束处理
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Runs after completion, cancellation or error alike; rows already written keep icon 0
			// even when an error stops the run.
			btn_ok.Enabled = true;
			progressBar.Visible = false;
			progressBar.Value = 0;
			if (e.Error != null)
				MessageBox.Show("属性应用失败！\n" + e.Error.Message, "提示");
		}

		//关闭对话框
		private void PropsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			//提示处理
			bool haveChanged = false;
			// Any row still carrying icon 2 triggers the prompt; Cancel there keeps the form open.
			foreach (ListViewItem item in propList.Items)
			{
				if (item.ImageIndex == 2)
				{
					haveChanged = true;
					break;
				}
			}
			if (haveChanged)
				if (MessageBox.Show("属性更改未应用，是否直接退出？", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
					e.Cancel = true;

			//恢复设置
			if (!e.Cancel)
			{
				// Once closing goes ahead, refreshAttrs runs on every listed part, whether or not
				// its changes were applied.
				foreach (ListViewItem item in propList.Items)
				{
					PdiPart p = (PdiPart)item.Tag;
					p.refreshAttrs();
				}
			}
		}

		private void removeReadonly_bnt_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in propList.Items)
			{
				PdiPart p = (PdiPart)item.Tag;
				if (!p.isModifiable)
				{
					propList.Items.Remove(item);
				}
			}
		}

        private void 复制编码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each code is prefixed with CRLF and Substring(2) drops the first one: rows A and B
            // give "A\r\nB". With nothing selected it returns before the clipboard is cleared.
            string partNos = "";
            foreach (ListViewItem item in propList.SelectedItems)
            {
                partNos += "\r\n" + item.SubItems[0].Text;
            }
            if (partNos.Length == 0) return;
            Clipboard.Clear();
			Clipboard.SetText(partNos.Substring(2));
        }

        private void 复制图号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string partNos = "";
            foreach (ListViewItem item in propList.SelectedItems)
            {
                partNos += "\r\n" + item.SubItems[2].Text;
            }
            if (partNos.Length == 0) return;
            Clipboard.Clear();
			Clipboard.SetText(partNos.Substring(2));
		}

        private void 复制编码图号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string partNos = "";
            foreach (ListViewItem item in propList.SelectedItems)
            {
                // Each line holds code, name and graph number separated by tabs.
                partNos += "\r\n" + item.SubItems[0].Text+'\t'+ item.SubItems[1].Text + '\t' +item.SubItems[2].Text;
            }
            if (partNos.Length == 0) return;
            Clipboard.Clear();
            Clipboard.SetText(partNos.Substring(2));
        }

        private void PropsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
			
		}

		//图号替换处理
		private void replaceProc(string oldStr, string newStr, string prefix, string suffix)
		{
			// Read-only rows and empty graph numbers are skipped; with oldStr set, rows not
			// containing it are skipped whole, prefix and suffix included, while an empty oldStr
			// adds prefix and suffix to every remaining row. Example: "ZS-01", old "ZS", new "ZT",
			// suffix "A" gives "ZT-01A".
			foreach (ListViewItem item in propList.SelectedItems)
			{
				string itemGraphNo = item.SubItems[2].Text;
				if (item.ImageIndex == 1) continue;	//跳过不可修改对象

				if (string.IsNullOrEmpty(itemGraphNo)) continue;
				if (!string.IsNullOrEmpty(oldStr))
				{
					if (itemGraphNo.IndexOf(oldStr) == -1) continue;
					itemGraphNo = itemGraphNo.Replace(oldStr, newStr);
				}

				if (!string.IsNullOrEmpty(prefix))
					itemGraphNo = prefix + itemGraphNo;
				if (!string.IsNullOrEmpty(suffix))
					itemGraphNo += suffix;

				// A row is marked only when the result differs, so replacing a string with itself
				// leaves it unchanged.
				if (item.SubItems[2].Text != itemGraphNo)
				{
					item.SubItems[2].Text = itemGraphNo;
					item.ImageIndex = 2;
				}
			}
			sortByNo();
		}

		private void replaceBtn_Click(object sender, EventArgs e)
		{
			// replaceProc is handed to ReplaceDialog as a delegate, which supplies the old text,
			// new text, prefix and suffix.
			ReplaceDialog.showReplace(new ReplaceDialog
				.replaceProc(replaceProc));
		}

		private void clearWeightBtn_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in propList.SelectedItems)
			{
				if (item.ImageIndex == 1) continue;	//跳过不可修改对象
				// Rows whose weight is already empty are skipped so they are not marked.
				if (string.IsNullOrEmpty(item.SubItems[3].Text)) continue;	//跳过重量为空
				item.SubItems[3].Text = "";

				//标记已修改对象
				item.ImageIndex = 2;
			}
		}

		private void NameText_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter writes the name to each selected non-read-only row that differs; no re-sort
			// follows because duplicate colouring uses only the graph number.
			if (e.KeyChar == '\r')
			{
				if (propList.SelectedItems.Count > 0)
				{
					foreach (ListViewItem it in propList.SelectedItems)
					{
						if (it.ImageIndex == 1) continue;   //跳过只读
 						if (it.SubItems[1].Text == NameText.Text) continue;	//跳过相同

                        it.SubItems[1].Text = NameText.Text;
						it.ImageIndex = 2;
					}
				}
			}
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropsDialog));
			this.propList = new System.Windows.Forms.ListView();
			this.partNo = new System.Windows.Forms.ColumnHeader();
			this.partName = new System.Windows.Forms.ColumnHeader();
			this.graphno = new System.Windows.Forms.ColumnHeader();
			this.weight = new System.Windows.Forms.ColumnHeader();
			this.density = new System.Windows.Forms.ColumnHeader();
			this.material = new System.Windows.Forms.ColumnHeader();
			this.surface = new System.Windows.Forms.ColumnHeader();
			this.Xushi = new System.Windows.Forms.ColumnHeader();
			this.getCode = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.复制编码ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.复制图号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.复制编码图号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.icons = new System.Windows.Forms.ImageList(this.components);
			this.graphnoText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.btn_cz = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.densityBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.xushiBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.getCodeBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.surfaceBox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.materialBox = new System.Windows.Forms.ComboBox();
			this.btn_add = new System.Windows.Forms.Button();
			this.btn_del = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.removeReadonly_bnt = new System.Windows.Forms.Button();
			this.saveDensity_btn = new System.Windows.Forms.Button();
			this.replaceBtn = new System.Windows.Forms.Button();
			this.clearWeightBtn = new System.Windows.Forms.Button();
			this.NameText = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// propList
			// 
			this.propList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.propList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.partNo,
            this.partName,
            this.graphno,
            this.weight,
            this.density,
            this.material,
            this.surface,
            this.Xushi,
            this.getCode});
			this.propList.ContextMenuStrip = this.contextMenuStrip1;
			this.propList.FullRowSelect = true;
			this.propList.Location = new System.Drawing.Point(10, 10);
			this.propList.Margin = new System.Windows.Forms.Padding(0);
			this.propList.Name = "propList";
			this.propList.Size = new System.Drawing.Size(845, 223);
			this.propList.SmallImageList = this.icons;
			this.propList.TabIndex = 0;
			this.propList.UseCompatibleStateImageBehavior = false;
			this.propList.View = System.Windows.Forms.View.Details;
			this.propList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.propList_ItemSelectionChanged);
			this.propList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.propList_MouseUp);
			// 
			// partNo
			// 
			this.partNo.Text = "编码";
			this.partNo.Width = 100;
			// 
			// partName
			// 
			this.partName.Text = "名称";
			this.partName.Width = 100;
			// 
			// graphno
			// 
			this.graphno.Text = "图号";
			this.graphno.Width = 180;
			// 
			// weight
			// 
			this.weight.Text = "重量";
			// 
			// density
			// 
			this.density.Text = "密度";
			// 
			// material
			// 
			this.material.Text = "材料";
			this.material.Width = 83;
			// 
			// surface
			// 
			this.surface.Text = "表面处理";
			this.surface.Width = 77;
			// 
			// Xushi
			// 
			this.Xushi.Text = "虚实";
			this.Xushi.Width = 41;
			// 
			// getCode
			// 
			this.getCode.Text = "获得码";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制编码ToolStripMenuItem,
            this.复制图号ToolStripMenuItem,
            this.复制编码图号ToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(158, 70);
			// 
			// 复制编码ToolStripMenuItem
			// 
			this.复制编码ToolStripMenuItem.Name = "复制编码ToolStripMenuItem";
			this.复制编码ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.复制编码ToolStripMenuItem.Text = "复制编码";
			this.复制编码ToolStripMenuItem.Click += new System.EventHandler(this.复制编码ToolStripMenuItem_Click);
			// 
			// 复制图号ToolStripMenuItem
			// 
			this.复制图号ToolStripMenuItem.Name = "复制图号ToolStripMenuItem";
			this.复制图号ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.复制图号ToolStripMenuItem.Text = "复制图号";
			this.复制图号ToolStripMenuItem.Click += new System.EventHandler(this.复制图号ToolStripMenuItem_Click);
			// 
			// 复制编码图号ToolStripMenuItem
			// 
			this.复制编码图号ToolStripMenuItem.Name = "复制编码图号ToolStripMenuItem";
			this.复制编码图号ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.复制编码图号ToolStripMenuItem.Text = "复制编码+图号";
			this.复制编码图号ToolStripMenuItem.Click += new System.EventHandler(this.复制编码图号ToolStripMenuItem_Click);
			// 
			// icons
			// 
			this.icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons.ImageStream")));
			this.icons.TransparentColor = System.Drawing.Color.Transparent;
			this.icons.Images.SetKeyName(0, "note_16.png");
			this.icons.Images.SetKeyName(1, "criterialock_16.png");
			this.icons.Images.SetKeyName(2, "markup_dataset_16.png");
			// 
			// graphnoText
			// 
			this.graphnoText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.graphnoText.Font = new System.Drawing.Font("宋体", 11F);
			this.graphnoText.Location = new System.Drawing.Point(57, 236);
			this.graphnoText.Name = "graphnoText";
			this.graphnoText.Size = new System.Drawing.Size(182, 24);
			this.graphnoText.TabIndex = 1;
			this.graphnoText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.graphnoText_KeyPress);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("宋体", 12F);
			this.label1.Location = new System.Drawing.Point(9, 240);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "图号：";
			// 
			// btn_ok
			// 
			this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ok.Location = new System.Drawing.Point(740, 267);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(55, 26);
			this.btn_ok.TabIndex = 3;
			this.btn_ok.Text = "应用";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_cancel.Location = new System.Drawing.Point(801, 267);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(54, 26);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "取消";
			this.btn_cancel.UseVisualStyleBackColor = true;
			this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			// 
			// btn_cz
			// 
			this.btn_cz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_cz.Location = new System.Drawing.Point(544, 267);
			this.btn_cz.Name = "btn_cz";
			this.btn_cz.Size = new System.Drawing.Size(42, 26);
			this.btn_cz.TabIndex = 3;
			this.btn_cz.Text = "称重";
			this.btn_cz.UseVisualStyleBackColor = true;
			this.btn_cz.Click += new System.EventHandler(this.btn_cz_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("宋体", 12F);
			this.label2.Location = new System.Drawing.Point(463, 240);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "密度：";
			// 
			// densityBox
			// 
			this.densityBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.densityBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.densityBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.densityBox.Font = new System.Drawing.Font("宋体", 11F);
			this.densityBox.FormattingEnabled = true;
			this.densityBox.Items.AddRange(new object[] {
            "7850\t 钢件",
            "8100\t 铁花纹板",
            "2860\t 铝花纹板",
            "6750\t Q235A鳄鱼嘴",
            "7200\t 铸件",
            "7930\t 不锈钢",
            "8900\t 紫铜",
            "8500\t 黄铜白铜",
            "1500\t 纯橡胶制品",
            "8830\t 5－5－5锡青铜（无石墨）",
            "4930\t 锌基合金",
            "8100\t Q235A花纹板δ4",
            "8860\t 铸件铜棒φ130×200",
            "7750\t 1Cr13δ2",
            "7750\t 1Cr13δ3",
            "7750\t 1Cr13δ4",
            "8000\t KDAIS圆钢",
            "7750\t 2CR13圆钢",
            "7700\t 17-4PH圆钢",
            "7660\t 9CR18MOV圆钢",
            "7740\t SKD61圆钢",
            "1450\t 层压绝缘板δ20",
            "1450\t 绝缘板δ20",
            "1450\t 绝缘板δ25",
            "1220\t 尼龙φ105",
            "3200\t 水泥石棉板δ8",
            "3200\t 水泥石棉板δ10",
            "3200\t 水泥石棉板δ14",
            "300\t 毛毡",
            "3100\t 云母片δ0.4",
            "1080\t 塑料ABS",
            "1350\t 胶木δ10",
            "1350\t 石棉板δ3",
            "2000\t 日本隔热板δ5",
            "2860\t L3/AL99.5铝合金板",
            "2860\t L3/AL99.5铝合金板",
            "2000\t 德国隔热板δ5",
            "2150\t 聚四氟乙烯(PTFE)",
            "1400\t 聚氯乙烯（PVC）",
            "2700\t 铸铝",
            "1640\t 隔热板（日光化成）",
            "940\t 超高分子量聚乙烯",
            "589\t 松木"});
			this.densityBox.Location = new System.Drawing.Point(508, 237);
			this.densityBox.MaxLength = 7;
			this.densityBox.Name = "densityBox";
			this.densityBox.Size = new System.Drawing.Size(105, 23);
			this.densityBox.TabIndex = 4;
			this.densityBox.SelectedIndexChanged += new System.EventHandler(this.densityBox_SelectedIndexChanged);
			this.densityBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.densityBox_KeyUp);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("宋体", 12F);
			this.label3.Location = new System.Drawing.Point(10, 272);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "虚实：";
			// 
			// xushiBox
			// 
			this.xushiBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.xushiBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.xushiBox.Font = new System.Drawing.Font("宋体", 11F);
			this.xushiBox.Items.AddRange(new object[] {
            "",
            "虚项",
            "普通",
            "普通零件",
            "普通组件",
            "参考"});
			this.xushiBox.Location = new System.Drawing.Point(56, 269);
			this.xushiBox.Name = "xushiBox";
			this.xushiBox.Size = new System.Drawing.Size(60, 23);
			this.xushiBox.TabIndex = 4;
			this.xushiBox.SelectedIndexChanged += new System.EventHandler(this.xushiBox_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("宋体", 12F);
			this.label4.Location = new System.Drawing.Point(122, 272);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "获得码：";
			// 
			// getCodeBox
			// 
			this.getCodeBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.getCodeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.getCodeBox.Font = new System.Drawing.Font("宋体", 11F);
			this.getCodeBox.Items.AddRange(new object[] {
            "",
            "自制",
            "外购"});
			this.getCodeBox.Location = new System.Drawing.Point(188, 269);
			this.getCodeBox.Name = "getCodeBox";
			this.getCodeBox.Size = new System.Drawing.Size(60, 23);
			this.getCodeBox.TabIndex = 4;
			this.getCodeBox.SelectedIndexChanged += new System.EventHandler(this.getCodeBox_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("宋体", 12F);
			this.label5.Location = new System.Drawing.Point(254, 272);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 2;
			this.label5.Text = "表面处理：";
			// 
			// surfaceBox
			// 
			this.surfaceBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.surfaceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.surfaceBox.Font = new System.Drawing.Font("宋体", 11F);
			this.surfaceBox.Items.AddRange(new object[] {
            "",
            "|BJ01-注射座|",
            "|BJ02-注射防护罩|",
            "|BJ03-料斗|",
            "|BJ04-按钮箱|",
            "|BJ05-前后移动门|",
            "|BJ06-模板及关节|",
            "|BJ07-前后固定门|",
            "|BJ08-配电箱|",
            "|BJ09-加料平台|",
            "|BJ10-料嘴防护罩|",
            "|BJ11-机身|",
            "||",
            "TSS01",
            "TSS02",
            "TSS03",
            "TSS04",
            "TSS20",
            "TSS21",
            "TSS22",
            "TSS23",
            "TSS24",
            "TSS25",
            "TSS26",
            "TSS27",
            "TSS28",
            "TSS29",
            "TSS30",
            "TSS31",
            "镀锌",
            "镀铬",
            "镀彩锌",
            "磷化",
            "皮膜处理",
            "滚压",
            "抛光",
            "抛丸",
            "喷粉",
            "喷漆",
            "喷涂",
            "发黑",
            "发蓝",
            "下料",
            "按图下料",
            "按图气割",
            "气割",
            "气割回火",
            "按图气割回火",
            "模锻",
            "锻件",
            "按图锻件",
            "按图数控火炎切割",
            "|M01-连轴节|",
            "|M02-整移连接杆|",
            "|M03-射台前板|",
            "|M04-射台二板|",
            "surface56",
            "|M06推力座|",
            "|M07头板|",
            "|M08二板|",
            "|M09尾板|",
            "|M10机筒座|",
            "|M11导向板|",
            "|M12顶出导板|",
            "|M13射台前支座|",
            "|M14射台后支座|",
            "|M15整移导向板|",
            "|M16整移电机座|"});
			this.surfaceBox.Location = new System.Drawing.Point(337, 269);
			this.surfaceBox.Name = "surfaceBox";
			this.surfaceBox.Size = new System.Drawing.Size(130, 23);
			this.surfaceBox.TabIndex = 4;
			this.surfaceBox.SelectedIndexChanged += new System.EventHandler(this.surfaceBox_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("宋体", 12F);
			this.label6.Location = new System.Drawing.Point(619, 241);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "材料：";
			// 
			// materialBox
			// 
			this.materialBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.materialBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.materialBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.materialBox.Font = new System.Drawing.Font("宋体", 11F);
			this.materialBox.Items.AddRange(new object[] {
            "0Cr17Ni7Al",
            "15CrMo",
            "15CrMoV5-9",
            "15CrMoV5-9圆钢",
            "17-4PH",
            "1.2379",
            "20",
            "20Cr",
            "20CrMo",
            "20CrNiMo",
            "20Cr圆钢",
            "20Cr无缝管",
            "20六角钢",
            "20圆钢",
            "20拉光圆",
            "20方钢",
            "20无缝管",
            "20精密内径无缝管",
            "2Cr13",
            "20精密冷轧无缝管",
            "34CrAlNi7",
            "35",
            "35CrMo",
            "35六角钢",
            "35圆钢",
            "35拉光圆",
            "35方钢",
            "38CrMoAlA",
            "38CrMoAlA圆钢",
            "3CY2W8V",
            "3CY2W8V圆钢",
            "3Cr13",
            "40Cr",
            "40CrNiMo",
            "40Cr圆钢",
            "42CrMo",
            "42CrMoA",
            "42CrMoA圆钢",
            "45",
            "45六角钢",
            "45圆钢",
            "45拉光圆",
            "45方钢",
            "45无缝管",
            "45精锻",
            "45精铸件",
            "4Cr5MoV1Si",
            "40CrNiMoA",
            "50GrVA",
            "60Si2Mn",
            "65Mn",
            "65Mn钢带",
            "9Cr10MoV",
            "9Cr18Mo",
            "9Cr18MoV",
            "Al6061",
            "ASSAB23",
            "COB050+C303T",
            "Cr12",
            "Cr12MoV",
            "Cr12Mo1V1",
            "Cr12MoV圆钢",
            "Cr12圆钢",
            "Cr5MoV",
            "D2",
            "D410",
            "DC53",
            "GCr15",
            "GCr15SiMn",
            "GCr15圆钢",
            "H4+C303T",
            "H62",
            "H68（黄铜）",
            "高力黄铜",
            "HMX-日本隔热板",
            "HPT1",
            "HPT2",
            "HPT3",
            "HT150",
            "HT200",
            "HT250",
            "HT300",
            "KD11S",
            "KDA1S",
            "L3",
            "L4",
            "MAC24V",
            "N695",
            "PC",
            "PP",
            "PSU",
            "PTFE",
            "PVC",
            "Q215A",
            "Q215A冷轧板",
            "Q215A热轧板",
            "Q235A",
            "Q235A t1.5",
            "Q235A t10",
            "Q235A t2",
            "Q235A t3",
            "Q235A t4",
            "Q235A t6",
            "Q235A六角钢",
            "Q235A冷轧无缝管",
            "Q235A冷轧板",
            "Q235A圆钢",
            "Q235A扁钢",
            "Q235A拉光圆",
            "Q235A方钢",
            "Q235A无缝管",
            "Q235A热轧板",
            "Q235A精铸件",
            "Q235A花纹板",
            "Q235A角铁",
            "Q235A（酸洗） t10",
            "Q235A（酸洗） t6",
            "Q275",
            "Q345",
            "QT400-15",
            "QT450-10",
            "QT500-7",
            "QT600-3",
            "RuT300",
            "SACM645",
            "SCM440",
            "SKD11",
            "SKD61",
            "ST14冷轧板",
            "TGS2",
            "TGS3",
            "TGS5",
            "TGV2",
            "TGV3",
            "TGV5",
            "V-4E",
            "V4",
            "X1515CrVMo12.1",
            "X1515CrVMo12.1圆钢",
            "X155CrVMo12-1",
            "X35CrMo17",
            "XW-42",
            "YL102",
            "ZA30-C",
            "ZCuZn25Al6Fe3Mn3",
            "ZCuSn5Pb5Zn5",
            "ZG1Cr18Ni9Ti",
            "ZG270-500",
            "ZG310-570",
            "ZG310-570精铸件",
            "ZL101",
            "ZL102",
            "ZQSn5-5-5",
            "ZQSn6-6-3",
            "ZZnAl4Cu1Y",
            "不等边角铁",
            "不锈圆钢",
            "不锈钢",
            "不锈钢管",
            "不锈钢镜面板304",
            "云母片",
            "松木",
            "六角铜棒",
            "塑料ABS",
            "塑料PP",
            "增强尼龙6-6",
            "尼龙",
            "层压绝缘板",
            "工字钢",
            "带锯条",
            "扁豆形花纹钢板",
            "方钢管",
            "日本隔热板",
            "有机玻璃",
            "槽钢",
            "毛毡",
            "水泥石棉板",
            "焊接件",
            "煤气管",
            "空调滤网",
            "紫铜块",
            "紫铜带",
            "紫铜棒",
            "紫铜片",
            "紫铜管",
            "绝缘板",
            "耐油橡皮",
            "聚碳酸脂",
            "腰形钢管",
            "装配件",
            "角铁",
            "胶-波-25",
            "轻轨",
            "钢丝网",
            "铜带",
            "铜排",
            "铜棒",
            "Al-101",
            "铝型材",
            "铝花纹板",
            "铸件铜棒",
            "锡青铜",
            "镀锌板",
            "镀锌管",
            "雷丝",
            "黄铜板",
            "聚氨酯",
            "聚四氟乙烯",
            "希悦尔泡沫",
            "希悦尔薄膜",
            "阻燃ABS",
            "DX51D+AS150+T0.5",
            "DX51D+AS150+T0.8",
            "HPS(R)+T0.4",
            "ED11",
            "31CrMoV9",
            "1.8519",
            "德国隔热板",
            "Q345B",
            "焊接件(Q235A,t1.5)",
            "焊接件(Q235A,t2)",
            "焊接件(Q235A,t3)",
            "41CrAlMo7-10",
            "Q235A鳄鱼嘴防滑板",
            "铝合金鳄鱼嘴防滑板",
            "CSB650",
            "CSB850BM1P",
            "不锈钢304",
            "45精密内径无缝管",
            "R121",
            "R216",
            "4145H",
            "LZQT450-12",
            "SFCD450"});
			this.materialBox.Location = new System.Drawing.Point(681, 237);
			this.materialBox.Name = "materialBox";
			this.materialBox.Size = new System.Drawing.Size(114, 23);
			this.materialBox.TabIndex = 4;
			this.materialBox.SelectedIndexChanged += new System.EventHandler(this.materialBox_SelectedIndexChanged);
			this.materialBox.Leave += new System.EventHandler(this.materialBox_Leave);
			// 
			// btn_add
			// 
			this.btn_add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_add.Location = new System.Drawing.Point(473, 267);
			this.btn_add.Name = "btn_add";
			this.btn_add.Size = new System.Drawing.Size(30, 26);
			this.btn_add.TabIndex = 3;
			this.btn_add.Text = "+";
			this.btn_add.UseVisualStyleBackColor = true;
			this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
			// 
			// btn_del
			// 
			this.btn_del.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_del.Location = new System.Drawing.Point(509, 267);
			this.btn_del.Name = "btn_del";
			this.btn_del.Size = new System.Drawing.Size(29, 26);
			this.btn_del.TabIndex = 3;
			this.btn_del.Text = "-";
			this.btn_del.UseVisualStyleBackColor = true;
			this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(10, 294);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(845, 11);
			this.progressBar.TabIndex = 5;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// removeReadonly_bnt
			// 
			this.removeReadonly_bnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.removeReadonly_bnt.Location = new System.Drawing.Point(801, 237);
			this.removeReadonly_bnt.Name = "removeReadonly_bnt";
			this.removeReadonly_bnt.Size = new System.Drawing.Size(53, 26);
			this.removeReadonly_bnt.TabIndex = 6;
			this.removeReadonly_bnt.Text = "去只读";
			this.removeReadonly_bnt.UseVisualStyleBackColor = true;
			this.removeReadonly_bnt.Click += new System.EventHandler(this.removeReadonly_bnt_Click);
			// 
			// saveDensity_btn
			// 
			this.saveDensity_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveDensity_btn.Font = new System.Drawing.Font("宋体", 9F);
			this.saveDensity_btn.Location = new System.Drawing.Point(592, 267);
			this.saveDensity_btn.Name = "saveDensity_btn";
			this.saveDensity_btn.Size = new System.Drawing.Size(65, 26);
			this.saveDensity_btn.TabIndex = 7;
			this.saveDensity_btn.Text = "保存密度";
			this.saveDensity_btn.UseVisualStyleBackColor = true;
			this.saveDensity_btn.Click += new System.EventHandler(this.saveDensity_btn_Click);
			// 
			// replaceBtn
			// 
			this.replaceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.replaceBtn.Location = new System.Drawing.Point(242, 235);
			this.replaceBtn.Name = "replaceBtn";
			this.replaceBtn.Size = new System.Drawing.Size(43, 26);
			this.replaceBtn.TabIndex = 8;
			this.replaceBtn.Text = "替换";
			this.replaceBtn.UseVisualStyleBackColor = true;
			this.replaceBtn.Click += new System.EventHandler(this.replaceBtn_Click);
			// 
			// clearWeightBtn
			// 
			this.clearWeightBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.clearWeightBtn.Location = new System.Drawing.Point(663, 267);
			this.clearWeightBtn.Name = "clearWeightBtn";
			this.clearWeightBtn.Size = new System.Drawing.Size(71, 26);
			this.clearWeightBtn.TabIndex = 9;
			this.clearWeightBtn.Text = "删除重量";
			this.clearWeightBtn.UseVisualStyleBackColor = true;
			this.clearWeightBtn.Click += new System.EventHandler(this.clearWeightBtn_Click);
			// 
			// NameText
			// 
			this.NameText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.NameText.Font = new System.Drawing.Font("宋体", 11F);
			this.NameText.Location = new System.Drawing.Point(333, 238);
			this.NameText.Name = "NameText";
			this.NameText.Size = new System.Drawing.Size(122, 24);
			this.NameText.TabIndex = 1;
			this.NameText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameText_KeyPress);
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("宋体", 12F);
			this.label7.Location = new System.Drawing.Point(287, 241);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "名称：";
			// 
			// PropsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(864, 303);
			this.Controls.Add(this.clearWeightBtn);
			this.Controls.Add(this.replaceBtn);
			this.Controls.Add(this.saveDensity_btn);
			this.Controls.Add(this.removeReadonly_bnt);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.surfaceBox);
			this.Controls.Add(this.getCodeBox);
			this.Controls.Add(this.materialBox);
			this.Controls.Add(this.xushiBox);
			this.Controls.Add(this.densityBox);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_del);
			this.Controls.Add(this.btn_add);
			this.Controls.Add(this.btn_cz);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.NameText);
			this.Controls.Add(this.graphnoText);
			this.Controls.Add(this.propList);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label1);
			this.MinimumSize = new System.Drawing.Size(880, 38);
            this.Name = "PropsDialog";
			this.ShowIcon = false;
			this.Text = "属性（示例用户00000）1.3版";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropsDialog_FormClosing);
			this.Load += new System.EventHandler(this.PropsDialog_Load);
			this.Shown += new System.EventHandler(this.PropsDialog_Shown);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// True only while propList_ItemSelectionChanged fills the edit boxes.
		/// </summary>
		private bool selecting = false;
       
    }
}
