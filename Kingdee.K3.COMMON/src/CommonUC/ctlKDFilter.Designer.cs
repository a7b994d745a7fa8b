namespace Kingdee.K3.COMMON.CommonUC
{
    partial class ctlKDFilter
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
            // components owns only non-control components such as imlPic, so it is disposed only
            // when disposing is true; child controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlKDFilter));
            this.lblSchemaName = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tpCondition = new System.Windows.Forms.TabPage();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lvSchemeList = new System.Windows.Forms.ListView();
            this.imlPic = new System.Windows.Forms.ImageList(this.components);
            this.tlsBar = new System.Windows.Forms.ToolStrip();
            this.tlsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlsBtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.chkSave = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.tbcMain.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.tlsBar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSchemaName
            // 
            this.lblSchemaName.AutoSize = true;
            this.lblSchemaName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSchemaName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSchemaName.Location = new System.Drawing.Point(0, 0);
            this.lblSchemaName.Name = "lblSchemaName";
            this.lblSchemaName.Padding = new System.Windows.Forms.Padding(2, 8, 0, 5);
            this.lblSchemaName.Size = new System.Drawing.Size(34, 30);
            this.lblSchemaName.TabIndex = 0;
            this.lblSchemaName.Text = "方案";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Controls.Add(this.pnlLeft);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 30);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 0, 0, 50);
            this.pnlMain.Size = new System.Drawing.Size(705, 470);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.tbcMain);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(162, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pnlRight.Size = new System.Drawing.Size(543, 420);
            this.pnlRight.TabIndex = 1;
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.tpCondition);
            this.tbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMain.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbcMain.Location = new System.Drawing.Point(5, 0);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.Padding = new System.Drawing.Point(10, 3);
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(538, 420);
            this.tbcMain.TabIndex = 0;
            // 
            // tpCondition
            // 
            this.tpCondition.Location = new System.Drawing.Point(4, 26);
            this.tpCondition.Name = "tpCondition";
            this.tpCondition.Padding = new System.Windows.Forms.Padding(3);
            this.tpCondition.Size = new System.Drawing.Size(530, 390);
            this.tpCondition.TabIndex = 0;
            this.tpCondition.Text = "条件";
            this.tpCondition.UseVisualStyleBackColor = true;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.lvSchemeList);
            this.pnlLeft.Controls.Add(this.tlsBar);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(162, 420);
            this.pnlLeft.TabIndex = 0;
            // 
            // lvSchemeList
            // 
            this.lvSchemeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSchemeList.LargeImageList = this.imlPic;
            this.lvSchemeList.Location = new System.Drawing.Point(0, 25);
            this.lvSchemeList.MultiSelect = false;
            this.lvSchemeList.Name = "lvSchemeList";
            this.lvSchemeList.Size = new System.Drawing.Size(162, 395);
            this.lvSchemeList.TabIndex = 1;
            this.lvSchemeList.UseCompatibleStateImageBehavior = false;
            this.lvSchemeList.SelectedIndexChanged += new System.EventHandler(this.lvSchemeList_SelectedIndexChanged);
            // 
            // imlPic
            // 
            this.imlPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPic.ImageStream")));
            this.imlPic.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPic.Images.SetKeyName(0, "baocun.ico");
            this.imlPic.Images.SetKeyName(1, "lingcunwei.ico");
            this.imlPic.Images.SetKeyName(2, "shanchu.ico");
            this.imlPic.Images.SetKeyName(3, "ye_mian.ico");
            // 
            // tlsBar
            // 
            this.tlsBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsBtnSave,
            this.toolStripSeparator1,
            this.tlsBtnDelete,
            this.toolStripSeparator2,
            this.tlsBtnSaveAs});
            this.tlsBar.Location = new System.Drawing.Point(0, 0);
            this.tlsBar.Name = "tlsBar";
            this.tlsBar.Size = new System.Drawing.Size(162, 25);
            this.tlsBar.TabIndex = 0;
            this.tlsBar.Text = "toolStrip1";
            // 
            // tlsBtnSave
            // 
            this.tlsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlsBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tlsBtnSave.Image")));
            this.tlsBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsBtnSave.Name = "tlsBtnSave";
            this.tlsBtnSave.Size = new System.Drawing.Size(23, 22);
            this.tlsBtnSave.Text = "保存";
            this.tlsBtnSave.Click += new System.EventHandler(this.tlsBtnSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlsBtnDelete
            // 
            this.tlsBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlsBtnDelete.Image = ((System.Drawing.Image)(resources.GetObject("tlsBtnDelete.Image")));
            this.tlsBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsBtnDelete.Name = "tlsBtnDelete";
            this.tlsBtnDelete.Size = new System.Drawing.Size(23, 22);
            this.tlsBtnDelete.Text = "删除";
            this.tlsBtnDelete.Click += new System.EventHandler(this.tlsBtnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlsBtnSaveAs
            // 
            this.tlsBtnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlsBtnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("tlsBtnSaveAs.Image")));
            this.tlsBtnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlsBtnSaveAs.Name = "tlsBtnSaveAs";
            this.tlsBtnSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tlsBtnSaveAs.Text = "另存为";
            this.tlsBtnSaveAs.Click += new System.EventHandler(this.tlsBtnSaveAs_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkAuto);
            this.panel1.Controls.Add(this.chkSave);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 430);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(705, 70);
            this.panel1.TabIndex = 2;
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkAuto.Location = new System.Drawing.Point(303, 10);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(147, 21);
            this.chkAuto.TabIndex = 38;
            this.chkAuto.Text = "下次以本方案自动进入";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            // 
            // chkSave
            // 
            this.chkSave.AutoSize = true;
            this.chkSave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkSave.Location = new System.Drawing.Point(14, 10);
            this.chkSave.Name = "chkSave";
            this.chkSave.Size = new System.Drawing.Size(183, 21);
            this.chkSave.TabIndex = 37;
            this.chkSave.Text = "选择“确定”时自动保存方案";
            this.chkSave.UseVisualStyleBackColor = true;
            this.chkSave.CheckedChanged += new System.EventHandler(this.chkSave_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(610, 33);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 30);
            this.btnCancel.TabIndex = 36;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(138)))), ((int)(((byte)(248)))));
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOK.Location = new System.Drawing.Point(513, 33);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 30);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ctlKDFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblSchemaName);
            this.Name = "ctlKDFilter";
            this.Size = new System.Drawing.Size(705, 500);
            this.Load += new System.EventHandler(this.ctlKDFilter_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.tbcMain.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.tlsBar.ResumeLayout(false);
            this.tlsBar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion

        /// <summary>
        /// These controls are created in InitializeComponent. PageInit replaces their designer text
        /// with localized strings when the control loads. imlPic index 3 is the icon given to every
        /// scheme list item.
        /// </summary>
        private System.Windows.Forms.Label lblSchemaName;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.ToolStrip tlsBar;
        private System.Windows.Forms.ToolStripButton tlsBtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tlsBtnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tlsBtnSaveAs;
        private System.Windows.Forms.ListView lvSchemeList;
        private System.Windows.Forms.ImageList imlPic;
        private System.Windows.Forms.TabControl tbcMain;
        private System.Windows.Forms.TabPage tpCondition;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.CheckBox chkSave;
    }
}
