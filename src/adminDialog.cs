/*
 * A publish dialog whose click handler copies the running assembly and an update script into the
 * export directory of a database part, then records the version and the note on that part.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 发布新版本：把当前插件和update.txt放到ZJFUGTOOL的导出目录，并把版本号和更新说明写入ZJFUGTOOL的名称和描述
	/// </summary>
	public class adminDialog : Form
	{
		private Label versionLabel;
		private TextBox noteText;
		private Button BtnOk;

		public adminDialog()
		{
			InitializeComponent();
			versionLabel.Text = "当前版本：" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void BtnOk_Click(object sender, EventArgs e)
		{
			// A blank or whitespace-only note stops publishing before anything is written.
			if (String.IsNullOrWhiteSpace(noteText.Text))
			{
				MessageBox.Show("请输入更新说明！");
				return;
			}
			// Any failure, including a part that does not open, shows the message and keeps the
			// dialog open. Steps already done, such as copied files, stay done.
			try
			{
				NXOpen.Part dc = Program.openPart("@DB/ZJFUGTOOL/A");
				string dir;
				Program.theUfSession.Ugmgr.AskExportDirectory(dc.Tag, out dir);
				File.Copy(Assembly.GetExecutingAssembly().Location, Path.Combine(dir, "LibPdiZ.dll"), true);
				// 以插件所在目录为工作目录运行，把导出目录中的插件复制过来
				File.WriteAllText(Path.Combine(dir, "update.txt"), "@echo off\r\ntimeout /t 5 /nobreak >nul\r\ncopy /y \"%~dp0LibPdiZ.dll\" \"LibPdiZ.dll\"\r\n");
				NXOpen.Tag tool;
				Program.theUfSession.Ugmgr.AskPartTag("ZJFUGTOOL", out tool);
				Program.theUfSession.Ugmgr.SetPartNameDesc(tool, Assembly.GetExecutingAssembly().GetName().Version.ToString(), noteText.Text);
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show("发布失败！" + ex.Message);
			}
		}

		private void InitializeComponent()
		{
			this.versionLabel = new System.Windows.Forms.Label();
			this.noteText = new System.Windows.Forms.TextBox();
			this.BtnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// versionLabel
			// 
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(13, 14);
			this.versionLabel.Name = "versionLabel";
			// 
			// noteText
			// 
			this.noteText.Location = new System.Drawing.Point(13, 38);
			this.noteText.Multiline = true;
			this.noteText.Name = "noteText";
			this.noteText.Size = new System.Drawing.Size(300, 96);
			this.noteText.TabIndex = 0;
			// 
			// BtnOk
			// 
			this.BtnOk.Location = new System.Drawing.Point(233, 140);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 23);
			this.BtnOk.TabIndex = 1;
			this.BtnOk.Text = "发布";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// adminDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 170);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.noteText);
			this.Controls.Add(this.versionLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "adminDialog";
			this.ShowIcon = false;
			this.Text = "发布UG工具";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
