namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmInfoAppFilter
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
            if (disposing && (components != null))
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
            this.lb_start = new System.Windows.Forms.Label();
            this.dtp_start = new System.Windows.Forms.DateTimePicker();
            this.lb_end = new System.Windows.Forms.Label();
            this.dtp_end = new System.Windows.Forms.DateTimePicker();
            this.lb_xxbbh = new System.Windows.Forms.Label();
            this.tb_xxbbh = new System.Windows.Forms.TextBox();
            this.lb_ghfsh = new System.Windows.Forms.Label();
            this.tb_ghfsh = new System.Windows.Forms.TextBox();
            this.cb_current = new System.Windows.Forms.CheckBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_start
            // 
            this.lb_start.AutoSize = true;
            this.lb_start.Location = new System.Drawing.Point(24, 28);
            this.lb_start.Name = "lb_start";
            this.lb_start.Size = new System.Drawing.Size(89, 12);
            this.lb_start.TabIndex = 0;
            this.lb_start.Text = "填开日期从：";
            // 
            // dtp_start
            // 
            this.dtp_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_start.Location = new System.Drawing.Point(130, 24);
            this.dtp_start.Name = "dtp_start";
            this.dtp_start.Size = new System.Drawing.Size(120, 21);
            this.dtp_start.TabIndex = 1;
            // 
            // lb_end
            // 
            this.lb_end.AutoSize = true;
            this.lb_end.Location = new System.Drawing.Point(262, 28);
            this.lb_end.Name = "lb_end";
            this.lb_end.Size = new System.Drawing.Size(17, 12);
            this.lb_end.TabIndex = 2;
            this.lb_end.Text = "至";
            // 
            // dtp_end
            // 
            this.dtp_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_end.Location = new System.Drawing.Point(290, 24);
            this.dtp_end.Name = "dtp_end";
            this.dtp_end.Size = new System.Drawing.Size(120, 21);
            this.dtp_end.TabIndex = 3;
            // 
            // lb_xxbbh
            // 
            this.lb_xxbbh.AutoSize = true;
            this.lb_xxbbh.Location = new System.Drawing.Point(24, 62);
            this.lb_xxbbh.Name = "lb_xxbbh";
            this.lb_xxbbh.Size = new System.Drawing.Size(89, 12);
            this.lb_xxbbh.TabIndex = 4;
            this.lb_xxbbh.Text = "信息表编号：";
            // 
            // tb_xxbbh
            // 
            this.tb_xxbbh.Location = new System.Drawing.Point(130, 58);
            this.tb_xxbbh.Name = "tb_xxbbh";
            this.tb_xxbbh.Size = new System.Drawing.Size(280, 21);
            this.tb_xxbbh.TabIndex = 5;
            // 
            // lb_ghfsh
            // 
            this.lb_ghfsh.AutoSize = true;
            this.lb_ghfsh.Location = new System.Drawing.Point(24, 96);
            this.lb_ghfsh.Name = "lb_ghfsh";
            this.lb_ghfsh.Size = new System.Drawing.Size(89, 12);
            this.lb_ghfsh.TabIndex = 6;
            this.lb_ghfsh.Text = "购方税号：";
            // 
            // tb_ghfsh
            // 
            this.tb_ghfsh.Location = new System.Drawing.Point(130, 92);
            this.tb_ghfsh.Name = "tb_ghfsh";
            this.tb_ghfsh.Size = new System.Drawing.Size(280, 21);
            this.tb_ghfsh.TabIndex = 7;
            // 
            // cb_current
            // 
            this.cb_current.AutoSize = true;
            this.cb_current.Location = new System.Drawing.Point(24, 128);
            this.cb_current.Name = "cb_current";
            this.cb_current.Size = new System.Drawing.Size(180, 16);
            this.cb_current.TabIndex = 8;
            this.cb_current.Text = "只下载所选申请表的结果：";
            this.cb_current.UseVisualStyleBackColor = true;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(120, 164);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(85, 30);
            this.btn_ok.TabIndex = 9;
            this.btn_ok.Text = "下载";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(240, 164);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 30);
            this.btn_cancel.TabIndex = 10;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmInfoAppFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 214);
            this.Controls.Add(this.lb_start);
            this.Controls.Add(this.dtp_start);
            this.Controls.Add(this.lb_end);
            this.Controls.Add(this.dtp_end);
            this.Controls.Add(this.lb_xxbbh);
            this.Controls.Add(this.tb_xxbbh);
            this.Controls.Add(this.lb_ghfsh);
            this.Controls.Add(this.tb_ghfsh);
            this.Controls.Add(this.cb_current);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInfoAppFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载红字信息表";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_start;
        private System.Windows.Forms.DateTimePicker dtp_start;
        private System.Windows.Forms.Label lb_end;
        private System.Windows.Forms.DateTimePicker dtp_end;
        private System.Windows.Forms.Label lb_xxbbh;
        private System.Windows.Forms.TextBox tb_xxbbh;
        private System.Windows.Forms.Label lb_ghfsh;
        private System.Windows.Forms.TextBox tb_ghfsh;
        private System.Windows.Forms.CheckBox cb_current;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
