/*
 * A modal form that creates a child folder under the folder held by a tree node. showNewFolder
 * stores the node and shows the dialog. Apply or OK then calls creatNewFolder, which creates a
 * container through the native library and adds it to that folder. It then lists the folder to
 * confirm the add and, on success, adds and selects a matching child node.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CopyBom
{
	public class NewFolderDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Parent node whose Tag holds the target folder's tag; set by showNewFolder and read by
		/// creatNewFolder.
		/// </summary>
		private TreeNode node;

		private TextBox NameText;
		private TextBox descText;
		private Button BtnApply;
		private Label label1;
		private Label label2;
		private Button BtnOk;

		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_create_container@@YAHPEBD0PEAI@Z")]
		static extern void PDI_create_container(string name, string desc, ref NXOpen.Tag tag);

		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_delete_container@@YAHI@Z")]
		static extern void PDI_delete_container(NXOpen.Tag tag);

		public NewFolderDialog()
		{
			InitializeComponent();
		}

		public void showNewFolder(TreeNode _node)
		{
			// A null node returns without showing the dialog, so creatNewFolder never runs with
			// node unset.
			if (_node == null) return;
			node = _node;

			this.ShowDialog();
		}

		private void creatNewFolder()
		{
			// An empty name creates nothing; OK still closes the dialog.
			if (String.IsNullOrEmpty(NameText.Text)) return;

			NXOpen.Tag tag = NXOpen.Tag.Null;
			PDI_create_container(NameText.Text, descText.Text, ref tag);

			// A tag still Null after the native call means no container was made.
			if (tag == NXOpen.Tag.Null) return;

			NXOpen.UF.UFSession theUFSession = NXOpen.UF.UFSession.GetUFSession();
			theUFSession.Ugmgr.AddToFolder(tag, (NXOpen.Tag)node.Tag);
			int count = 0;
			NXOpen.Tag[] objs = null;
			theUFSession.Ugmgr.ListFolderContents((NXOpen.Tag)node.Tag, out count, out objs);

			// If the folder listing lacks the new tag, the add did not take effect, so the orphan
			// container is deleted and the user is asked to check permissions on the current
			// folder.
			if(!objs.Contains(tag))
			{
				PDI_delete_container(tag);
				MessageBox.Show("创建文件夹失败，请确认是否拥有当前文件夹的权限！");
				return;
			}

			TreeNode newNode = node.Nodes.Add(NameText.Text);
			// The child node stores its folder tag the same way node.Tag is read above, so the new
			// node can itself be a parent.
			newNode.Tag = tag;
			node.TreeView.SelectedNode = newNode;

			// Clearing both boxes lets Apply create further folders while the dialog stays open.
			NameText.Text = "";
			descText.Text = "";
		}

		private void BtnApply_Click(object sender, EventArgs e)
		{
			creatNewFolder();
		}

		private void BtnOk_Click(object sender, EventArgs e)
		{
			// Closes whether or not creation succeeded.
			creatNewFolder();
			this.Close();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.NameText = new System.Windows.Forms.TextBox();
			this.descText = new System.Windows.Forms.TextBox();
			this.BtnApply = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.BtnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameText
			// 
			this.NameText.Location = new System.Drawing.Point(13, 14);
			this.NameText.Name = "NameText";
			this.NameText.Size = new System.Drawing.Size(300, 21);
			this.NameText.TabIndex = 0;
			// 
			// descText
			// 
			this.descText.Location = new System.Drawing.Point(13, 50);
			this.descText.Multiline = true;
			this.descText.Name = "descText";
			this.descText.Size = new System.Drawing.Size(300, 84);
			this.descText.TabIndex = 1;
			// 
			// BtnApply
			// 
			this.BtnApply.Location = new System.Drawing.Point(232, 140);
			this.BtnApply.Name = "BtnApply";
			this.BtnApply.Size = new System.Drawing.Size(80, 23);
			this.BtnApply.TabIndex = 2;
			this.BtnApply.Text = "应用";
			this.BtnApply.UseVisualStyleBackColor = true;
			this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Gray;
			this.label1.Location = new System.Drawing.Point(281, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "名称";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.Gray;
			this.label2.Location = new System.Drawing.Point(280, 118);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "描述";
			// 
			// BtnOk
			// 
			this.BtnOk.Location = new System.Drawing.Point(146, 140);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 23);
			this.BtnOk.TabIndex = 5;
			this.BtnOk.Text = "确认";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// NewFolderDialog
			// 
			this.AcceptButton = this.BtnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 165);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.BtnApply);
			this.Controls.Add(this.descText);
			this.Controls.Add(this.NameText);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFolderDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "NewFolderDialog";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
