using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CopyBom
{
    partial class saveasDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it also stops and releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.partList = new System.Windows.Forms.ListView();
            this.index = new System.Windows.Forms.ColumnHeader();
            this.prePartNo = new System.Windows.Forms.ColumnHeader();
            this.prePartName = new System.Windows.Forms.ColumnHeader();
            this.partNo = new System.Windows.Forms.ColumnHeader();
            this.partName = new System.Windows.Forms.ColumnHeader();
            this.partDesc = new System.Windows.Forms.ColumnHeader();
            this.editTextBox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.IdText = new System.Windows.Forms.TextBox();
            this.NameText = new System.Windows.Forms.TextBox();
            this.LpartnoBTN = new System.Windows.Forms.Button();
			this.StandpartnoBTN = new System.Windows.Forms.Button();
			this.jsId_btn = new System.Windows.Forms.Button();
			this.PriratorBtn = new System.Windows.Forms.Button();
			this.XApartnoBTN = new System.Windows.Forms.Button();
			this.preEndFixBtn = new System.Windows.Forms.Button();
			this.oldName_btn = new System.Windows.Forms.Button();
			this.clearDesc_btn = new System.Windows.Forms.Button();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.replaceAllPart_chk = new System.Windows.Forms.CheckBox();
			this.saveSubPart_chk = new System.Windows.Forms.CheckBox();
			this.save_btn = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.DirBox = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// partList
			// 
			this.partList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.partList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.index,
            this.prePartNo,
            this.prePartName,
            this.partNo,
            this.partName,
            this.partDesc});
			this.partList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.partList.Font = new System.Drawing.Font("宋体", 9F);
			this.partList.FullRowSelect = true;
			this.partList.GridLines = true;
			this.partList.LabelWrap = false;
			this.partList.Location = new System.Drawing.Point(0, 0);
			this.partList.Name = "partList";
			this.partList.Size = new System.Drawing.Size(775, 154);
			this.partList.TabIndex = 0;
			this.partList.UseCompatibleStateImageBehavior = false;
			this.partList.View = System.Windows.Forms.View.Details;
			this.partList.SelectedIndexChanged += new System.EventHandler(this.partList_SelectedIndexChanged);
			this.partList.DoubleClick += new System.EventHandler(this.partList_DoubleClick);
			this.partList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.partList_MouseDown);
			// 
			// index
			// 
			this.index.Text = "序号";
			this.index.Width = 37;
			// 
			// prePartNo
			// 
			this.prePartNo.Text = "原编码";
			this.prePartNo.Width = 100;
			// 
			// prePartName
			// 
			this.prePartName.Text = "原名称";
			this.prePartName.Width = 120;
			// 
			// partNo
			// 
			this.partNo.Text = "另存编码";
			this.partNo.Width = 100;
			// 
			// partName
			// 
			this.partName.Text = "另存名称";
			this.partName.Width = 120;
			// 
			// partDesc
			// 
			this.partDesc.Text = "描述";
			this.partDesc.Width = 193;
			// 
			// editTextBox
			// 
			this.editTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.editTextBox.Location = new System.Drawing.Point(339, 28);
			this.editTextBox.Name = "editTextBox";
			this.editTextBox.Size = new System.Drawing.Size(100, 14);
			this.editTextBox.TabIndex = 1;
			this.editTextBox.Visible = false;
			this.editTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editTextBox_KeyPress);
			this.editTextBox.Leave += new System.EventHandler(this.editTextBox_Leave);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 154);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33233F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33533F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33233F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 101);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(3, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 33);
			this.label3.TabIndex = 4;
			this.label3.Text = "保存文件夹";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 33);
			this.label1.TabIndex = 0;
			this.label1.Text = "快捷取码";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.IdText);
			this.flowLayoutPanel1.Controls.Add(this.NameText);
			this.flowLayoutPanel1.Controls.Add(this.LpartnoBTN);
			this.flowLayoutPanel1.Controls.Add(this.StandpartnoBTN);
			this.flowLayoutPanel1.Controls.Add(this.jsId_btn);
			this.flowLayoutPanel1.Controls.Add(this.PriratorBtn);
			this.flowLayoutPanel1.Controls.Add(this.XApartnoBTN);
			this.flowLayoutPanel1.Controls.Add(this.preEndFixBtn);
			this.flowLayoutPanel1.Controls.Add(this.oldName_btn);
			this.flowLayoutPanel1.Controls.Add(this.clearDesc_btn);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(81, 3);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(691, 27);
			this.flowLayoutPanel1.TabIndex = 6;
			// 
			// IdText
			// 
			this.IdText.AutoCompleteCustomSource.AddRange(new string[] {
            "720????",
            "L720????",
            "744????",
            "L744????",
            "730????",
            "L730????",
            "740????",
            "L740????",
            "871????",
            "L871????",
            "JS",
            "JSL"});
			this.IdText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.IdText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.IdText.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.IdText.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.IdText.Location = new System.Drawing.Point(3, 3);
			this.IdText.MaxLength = 20;
			this.IdText.Name = "IdText";
			this.IdText.Size = new System.Drawing.Size(114, 21);
			this.IdText.TabIndex = 1;
			this.IdText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IdText_KeyUp);
			// 
			// NameText
			// 
			this.NameText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
			this.NameText.Location = new System.Drawing.Point(123, 3);
			this.NameText.Name = "NameText";
			this.NameText.Size = new System.Drawing.Size(139, 21);
			this.NameText.TabIndex = 2;
			this.NameText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameText_KeyPress);
			// 
			// LpartnoBTN
			// 
			this.LpartnoBTN.Location = new System.Drawing.Point(268, 3);
			this.LpartnoBTN.Name = "LpartnoBTN";
			this.LpartnoBTN.Size = new System.Drawing.Size(58, 23);
			this.LpartnoBTN.TabIndex = 0;
			this.LpartnoBTN.Text = "合同码L";
			this.LpartnoBTN.UseVisualStyleBackColor = true;
			this.LpartnoBTN.Click += new System.EventHandler(this.LpartnoBTN_Click);
			// 
			// StandpartnoBTN
			// 
			this.StandpartnoBTN.Location = new System.Drawing.Point(332, 3);
			this.StandpartnoBTN.Name = "StandpartnoBTN";
			this.StandpartnoBTN.Size = new System.Drawing.Size(52, 23);
			this.StandpartnoBTN.TabIndex = 0;
			this.StandpartnoBTN.Text = "标准码";
			this.StandpartnoBTN.UseVisualStyleBackColor = true;
			this.StandpartnoBTN.Click += new System.EventHandler(this.StandpartnoBTN_Click);
			// 
			// jsId_btn
			// 
			this.jsId_btn.Location = new System.Drawing.Point(390, 3);
			this.jsId_btn.Name = "jsId_btn";
			this.jsId_btn.Size = new System.Drawing.Size(52, 23);
			this.jsId_btn.TabIndex = 5;
			this.jsId_btn.Text = "机身码";
			this.jsId_btn.UseVisualStyleBackColor = true;
			this.jsId_btn.Visible = false;
			this.jsId_btn.Click += new System.EventHandler(this.jsId_btn_Click);
			// 
			// PriratorBtn
			// 
			this.PriratorBtn.Location = new System.Drawing.Point(448, 3);
			this.PriratorBtn.Name = "PriratorBtn";
			this.PriratorBtn.Size = new System.Drawing.Size(52, 23);
			this.PriratorBtn.TabIndex = 7;
			this.PriratorBtn.Text = "恒远";
			this.PriratorBtn.UseVisualStyleBackColor = true;
			this.PriratorBtn.Click += new System.EventHandler(this.PriratorBtn_Click);
			// 
			// XApartnoBTN
			// 
			this.XApartnoBTN.Location = new System.Drawing.Point(506, 3);
			this.XApartnoBTN.Name = "XApartnoBTN";
			this.XApartnoBTN.Size = new System.Drawing.Size(35, 23);
			this.XApartnoBTN.TabIndex = 0;
			this.XApartnoBTN.Text = "XA";
			this.XApartnoBTN.UseVisualStyleBackColor = true;
			this.XApartnoBTN.Click += new System.EventHandler(this.XApartnoBTN_Click);
			// 
			// preEndFixBtn
			// 
			this.preEndFixBtn.Location = new System.Drawing.Point(547, 3);
			this.preEndFixBtn.Name = "preEndFixBtn";
			this.preEndFixBtn.Size = new System.Drawing.Size(68, 23);
			this.preEndFixBtn.TabIndex = 6;
			this.preEndFixBtn.Text = "前/后缀";
			this.preEndFixBtn.UseVisualStyleBackColor = true;
			this.preEndFixBtn.Click += new System.EventHandler(this.preEndFixBtn_Click);
			// 
			// oldName_btn
			// 
			this.oldName_btn.Location = new System.Drawing.Point(621, 3);
			this.oldName_btn.Name = "oldName_btn";
			this.oldName_btn.Size = new System.Drawing.Size(66, 23);
			this.oldName_btn.TabIndex = 3;
			this.oldName_btn.Text = "还原名称";
			this.oldName_btn.UseVisualStyleBackColor = true;
			this.oldName_btn.Click += new System.EventHandler(this.oldName_btn_Click);
			// 
			// clearDesc_btn
			// 
			this.clearDesc_btn.Location = new System.Drawing.Point(3, 32);
			this.clearDesc_btn.Name = "clearDesc_btn";
			this.clearDesc_btn.Size = new System.Drawing.Size(68, 23);
			this.clearDesc_btn.TabIndex = 4;
			this.clearDesc_btn.Text = "清空描述";
			this.clearDesc_btn.UseVisualStyleBackColor = true;
			this.clearDesc_btn.Click += new System.EventHandler(this.clearDesc_btn_Click);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.replaceAllPart_chk);
			this.flowLayoutPanel2.Controls.Add(this.saveSubPart_chk);
			this.flowLayoutPanel2.Controls.Add(this.save_btn);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(81, 69);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(691, 29);
			this.flowLayoutPanel2.TabIndex = 8;
			// 
			// replaceAllPart_chk
			// 
			this.replaceAllPart_chk.AutoSize = true;
			this.replaceAllPart_chk.Checked = true;
			this.replaceAllPart_chk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.replaceAllPart_chk.Dock = System.Windows.Forms.DockStyle.Fill;
			this.replaceAllPart_chk.Location = new System.Drawing.Point(3, 3);
			this.replaceAllPart_chk.Name = "replaceAllPart_chk";
			this.replaceAllPart_chk.Size = new System.Drawing.Size(72, 26);
			this.replaceAllPart_chk.TabIndex = 1;
			this.replaceAllPart_chk.Text = "替换所有";
			this.replaceAllPart_chk.UseVisualStyleBackColor = true;
			// 
			// saveSubPart_chk
			// 
			this.saveSubPart_chk.AutoSize = true;
			this.saveSubPart_chk.Checked = true;
			this.saveSubPart_chk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.saveSubPart_chk.Dock = System.Windows.Forms.DockStyle.Fill;
			this.saveSubPart_chk.Location = new System.Drawing.Point(81, 3);
			this.saveSubPart_chk.Name = "saveSubPart_chk";
			this.saveSubPart_chk.Size = new System.Drawing.Size(84, 26);
			this.saveSubPart_chk.TabIndex = 2;
			this.saveSubPart_chk.Text = "保存子零件";
			this.saveSubPart_chk.UseVisualStyleBackColor = true;
			// 
			// save_btn
			// 
			this.save_btn.Location = new System.Drawing.Point(171, 3);
			this.save_btn.Name = "save_btn";
			this.save_btn.Size = new System.Drawing.Size(65, 26);
			this.save_btn.TabIndex = 0;
			this.save_btn.Text = "另存";
			this.save_btn.UseVisualStyleBackColor = true;
			this.save_btn.Click += new System.EventHandler(this.save_btn_Click_1);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.DirBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(81, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(691, 27);
			this.panel1.TabIndex = 10;
			// 
			// DirBox
			// 
			this.DirBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DirBox.Font = new System.Drawing.Font("宋体", 11F);
			this.DirBox.Location = new System.Drawing.Point(0, 0);
			this.DirBox.Name = "DirBox";
			this.DirBox.ReadOnly = true;
			this.DirBox.Size = new System.Drawing.Size(691, 24);
			this.DirBox.TabIndex = 9;
			this.DirBox.Text = "root";
			this.DirBox.Click += new System.EventHandler(this.DirBox_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// saveasDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(775, 255);
			this.Controls.Add(this.editTextBox);
			this.Controls.Add(this.partList);
			this.Controls.Add(this.tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "saveasDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "另存";
			this.Load += new System.EventHandler(this.saveasDialog_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
