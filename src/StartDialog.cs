/*
 * A launcher form whose buttons either rerun Program.Main with a single command word or call a
 * Program.theProgram method directly, so each tool can be started by a click.
 */
using System;
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 启动面板：每个功能一个按钮，与命令字的作用相同
	/// </summary>
	public class StartDialog : Form
	{
		private FlowLayoutPanel panel;

		public StartDialog()
		{
			panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			addButton("复制编码", "COPYID");
			addButton("复制BOM", "COPYBOM");
			addButton("复制明细", "COPYDETAILS");
			addButton("另存", "SAVEAS");
			addButton("取新码", "NEWID");
			addButton("属性", "PROP");
			addButton("插入图框", "TUKUANG");
			addButton("删除版次标记", "DELIDS");
			addButton("翻译", "FANYI");
			addButton("切换图层", "LAN");
			addButton("设置零件类型", "ATTR");
			addButton("机身尺寸", "TAG");
			addButton("删除历史", "HIST");
			addButton("发布", "ADMIN");
			addButton("替换约束", delegate { Program.theProgram.replaceYs(); });
			addButton("零件尺寸", delegate { Program.theProgram.getSize(); });
			// With 100-pixel buttons and default 3-pixel margins, three buttons fit in each
			// 340-pixel row, so the sixteen buttons take six rows of 29 pixels, 174 of the 180.
			this.ClientSize = new System.Drawing.Size(340, 180);
			this.Controls.Add(panel);
			this.ShowIcon = false;
			this.Text = "UG工具";
		}

		private void addButton(string text, string command)
		{
			addButton(text, delegate { Program.Main(new string[] { command }); });
		}

		private void addButton(string text, EventHandler job)
		{
			Button btn = new Button();
			btn.Text = text;
			btn.Width = 100;
			btn.Click += job;
			panel.Controls.Add(btn);
		}
	}
}
