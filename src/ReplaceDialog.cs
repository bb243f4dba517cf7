/*
 * Asks for find, replace, prefix and suffix strings in a modal form and hands them to a
 * caller-supplied replaceProc. The form only gathers text and does no replacing itself.
 */
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 替换图号：查找、替换为、前缀、后缀
	/// </summary>
	public class ReplaceDialog : Form
	{
		public delegate void replaceProc(string oldStr, string newStr, string prefix, string suffix);

		private TextBox[] boxes = new TextBox[4];

		private ReplaceDialog()
		{
			string[] labels = { "查找", "替换为", "前缀", "后缀" };
			for (int i = 0; i < 4; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(12, 15 + i * 28, 60, 20);
				boxes[i] = new TextBox();
				boxes[i].SetBounds(80, 12 + i * 28, 200, 21);
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
			}
			Button ok = new Button();
			ok.Text = "替换";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(205, 124, 75, 23);
			this.Controls.Add(ok);
			this.AcceptButton = ok;
			this.ClientSize = new System.Drawing.Size(292, 156);
			this.Text = "替换图号";
		}

		public static void showReplace(replaceProc proc)
		{
			ReplaceDialog dlg = new ReplaceDialog();
			// Closing without pressing Replace skips proc. The four texts are passed in label
			// order, with empty boxes as empty strings.
			if (dlg.ShowDialog() == DialogResult.OK)
				proc(dlg.boxes[0].Text, dlg.boxes[1].Text, dlg.boxes[2].Text, dlg.boxes[3].Text);
		}
	}
}
