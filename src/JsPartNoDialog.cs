/*
 * Shows up to three labelled text boxes prefilled from the caller's values. Once the modal form
 * closes, the edited texts are copied back into the caller's ref variables.
 */
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 输入编码参数：每个非空标签一行，关闭后只写回显示的行
	/// </summary>
	public class JsPartNoDialog : Form
	{
		private TextBox[] boxes = new TextBox[3];

		private JsPartNoDialog(string title, string[] labels, string[] values)
		{
			int y = 12;
			for (int i = 0; i < 3; i++)
			{
				// A null label leaves both its row and boxes[i] empty. The write-back below tests
				// the same labels, so it never reads a missing box.
				if (labels[i] == null)
					continue;
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(12, y + 3, 140, 20);
				boxes[i] = new TextBox();
				boxes[i].Text = values[i];
				boxes[i].SetBounds(160, y, 120, 21);
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
				y += 28;
			}
			Button ok = new Button();
			ok.Text = "确定";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(205, y + 4, 75, 23);
			this.Controls.Add(ok);
			this.AcceptButton = ok;
			// With all three labels y ends at 96, giving a 132-pixel client height with the button
			// at 100.
			this.ClientSize = new System.Drawing.Size(292, y + 36);
			this.Text = title;
		}

		public static void getPartNoProps(string title, string label1, ref string v1, string label2, ref string v2, string label3, ref string v3)
		{
			JsPartNoDialog dlg = new JsPartNoDialog(title, new string[] { label1, label2, label3 }, new string[] { v1, v2, v3 });
			// 调用者直接Trim返回值，所以无论如何关闭都写回文本框内容
			dlg.ShowDialog();
			if (label1 != null)
				v1 = dlg.boxes[0].Text;
			if (label2 != null)
				v2 = dlg.boxes[1].Text;
			if (label3 != null)
				v3 = dlg.boxes[2].Text;
		}
	}
}
