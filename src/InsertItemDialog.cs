/*
 * Collects part numbers typed one per line in a modal form. After the form closes, each number is
 * opened from the database through Program.openPart, and the parts that are found are wrapped as
 * PdiPart objects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 输入零件编码（每行一个，"编码" 或 "编码/版本"，无版本为A）
	/// </summary>
	public class InsertItemDialog : Form
	{
		private TextBox idsText;

		public InsertItemDialog()
		{
			idsText = new TextBox();
			idsText.Multiline = true;
			idsText.ScrollBars = ScrollBars.Vertical;
			idsText.SetBounds(12, 12, 300, 160);
			Button ok = new Button();
			ok.Text = "确定";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(150, 180, 75, 23);
			Button cancel = new Button();
			cancel.Text = "取消";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(237, 180, 75, 23);
			this.Controls.AddRange(new Control[] { idsText, ok, cancel });
			this.CancelButton = cancel;
			this.ClientSize = new System.Drawing.Size(324, 212);
			this.Text = "输入零件编码";
			// Clearing on every Shown makes a reused dialog start empty, while getParts still
			// reads the text left after closing.
			this.Shown += delegate { idsText.Text = ""; };
		}

		/// <summary>
		/// 打开输入的零件，找不到的零件报告后跳过；取消或没有输入时为null
		/// </summary>
		public List<PdiPart> getParts()
		{
			if (DialogResult != DialogResult.OK || idsText.Text.Trim() == "")
				return null;
			List<PdiPart> parts = new List<PdiPart>();
			foreach (string line in idsText.Lines)
			{
				string id = line.Trim();
				if (id == "")
					continue;
				// So "1234" becomes "@DB/1234/A", and "1234/B" stays at revision B.
				if (!id.Contains("/"))
					id += "/A";
				NXOpen.Part part = Program.openPart("@DB/" + id);
				if (part == null)
					Bom2.BomMessage.printMessage("未找到零件：" + line.Trim());
				else
					parts.Add(new PdiPart(part));
			}
			// Can be an empty list, not null, when every entered number was missing.
			return parts;
		}
	}
}
