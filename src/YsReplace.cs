/*
 * Builds its controls inside selectReplaceType, shows itself modally and turns the two direction
 * check boxes into a bit mask for the caller.
 */
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 选择约束替换方向：位1 第一个组件的约束换到第二个，位2 第二个换到第一个，取消为0
	/// </summary>
	public class YsReplace : Form
	{
		private CheckBox firstToSecond = new CheckBox();
		private CheckBox secondToFirst = new CheckBox();

		public int selectReplaceType(string name1, string name2)
		{
			firstToSecond.Text = name1 + " → " + name2;
			secondToFirst.Text = name2 + " → " + name1;
			// Preselects the first-to-second direction, so a plain OK returns 1.
			firstToSecond.Checked = true;
			firstToSecond.SetBounds(12, 12, 300, 24);
			secondToFirst.SetBounds(12, 40, 300, 24);
			Button ok = new Button();
			ok.Text = "确定";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(150, 72, 75, 23);
			Button cancel = new Button();
			cancel.Text = "取消";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(237, 72, 75, 23);
			this.Controls.AddRange(new Control[] { firstToSecond, secondToFirst, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new System.Drawing.Size(324, 104);
			this.Text = "替换约束方向";
			if (ShowDialog() != DialogResult.OK)
				return 0;
			// Both boxes checked gives 3. Pressing OK with neither box checked gives 0, the same
			// as cancelling.
			return (firstToSecond.Checked ? 1 : 0) | (secondToFirst.Checked ? 2 : 0);
		}
	}
}
