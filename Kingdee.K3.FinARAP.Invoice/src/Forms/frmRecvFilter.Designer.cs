namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmRecvFilter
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
            this.lb_jsph = new System.Windows.Forms.Label();
            this.tb_jsph = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_enddate = new System.Windows.Forms.Label();
            this.dtp_enddate = new System.Windows.Forms.DateTimePicker();
            this.lb_startdate = new System.Windows.Forms.Label();
            this.dtp_startdate = new System.Windows.Forms.DateTimePicker();
            this.lb_xfsbh = new System.Windows.Forms.Label();
            this.tb_xfsbh = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_rzzt = new System.Windows.Forms.Label();
            this.cb_rzzt = new System.Windows.Forms.ComboBox();
            this.lb_xzfw = new System.Windows.Forms.Label();
            this.cb_fplx = new System.Windows.Forms.ComboBox();
            this.lb_fpdm = new System.Windows.Forms.Label();
            this.tb_fpdm = new System.Windows.Forms.TextBox();
            this.lb_fphm = new System.Windows.Forms.Label();
            this.tb_fphm = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_fpzt = new System.Windows.Forms.Label();
            this.cb_fpzt = new System.Windows.Forms.ComboBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_jsph
            // 
            this.lb_jsph.AutoSize = true;
            this.lb_jsph.Location = new System.Drawing.Point(24, 45);
            this.lb_jsph.Name = "lb_jsph";
            this.lb_jsph.Size = new System.Drawing.Size(77, 12);
            this.lb_jsph.TabIndex = 29;
            this.lb_jsph.Text = "税盘设备编号";
            // 
            // tb_jsph
            // 
            this.tb_jsph.Location = new System.Drawing.Point(113, 41);
            this.tb_jsph.Name = "tb_jsph";
            this.tb_jsph.ReadOnly = true;
            this.tb_jsph.Size = new System.Drawing.Size(200, 21);
            this.tb_jsph.TabIndex = 28;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.SystemColors.Control;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(636, 159);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 38;
            this.label5.Text = "*";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(636, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 37;
            this.label1.Text = "*";
            // 
            // lb_enddate
            // 
            this.lb_enddate.AutoSize = true;
            this.lb_enddate.Location = new System.Drawing.Point(361, 162);
            this.lb_enddate.Name = "lb_enddate";
            this.lb_enddate.Size = new System.Drawing.Size(17, 12);
            this.lb_enddate.TabIndex = 36;
            this.lb_enddate.Text = "至";
            // 
            // dtp_enddate
            // 
            this.dtp_enddate.Location = new System.Drawing.Point(430, 156);
            this.dtp_enddate.Name = "dtp_enddate";
            this.dtp_enddate.Size = new System.Drawing.Size(200, 21);
            this.dtp_enddate.TabIndex = 35;
            this.dtp_enddate.Value = new System.DateTime(2018, 8, 13, 15, 16, 20, 0);
            // 
            // lb_startdate
            // 
            this.lb_startdate.AutoSize = true;
            this.lb_startdate.Location = new System.Drawing.Point(24, 162);
            this.lb_startdate.Name = "lb_startdate";
            this.lb_startdate.Size = new System.Drawing.Size(53, 12);
            this.lb_startdate.TabIndex = 34;
            this.lb_startdate.Text = "开票日期";
            // 
            // dtp_startdate
            // 
            this.dtp_startdate.Location = new System.Drawing.Point(113, 156);
            this.dtp_startdate.Name = "dtp_startdate";
            this.dtp_startdate.Size = new System.Drawing.Size(200, 21);
            this.dtp_startdate.TabIndex = 33;
            this.dtp_startdate.Value = new System.DateTime(2018, 8, 16, 19, 30, 56, 0);
            // 
            // lb_xfsbh
            // 
            this.lb_xfsbh.AutoSize = true;
            this.lb_xfsbh.Location = new System.Drawing.Point(24, 84);
            this.lb_xfsbh.Name = "lb_xfsbh";
            this.lb_xfsbh.Size = new System.Drawing.Size(65, 12);
            this.lb_xfsbh.TabIndex = 32;
            this.lb_xfsbh.Text = "销售方税号";
            // 
            // tb_xfsbh
            // 
            this.tb_xfsbh.Location = new System.Drawing.Point(113, 81);
            this.tb_xfsbh.Name = "tb_xfsbh";
            this.tb_xfsbh.Size = new System.Drawing.Size(200, 21);
            this.tb_xfsbh.TabIndex = 31;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(636, 203);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 49;
            this.label6.Text = "*";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(320, 162);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 47;
            this.label2.Text = "*";
            // 
            // lb_rzzt
            // 
            this.lb_rzzt.AutoSize = true;
            this.lb_rzzt.Location = new System.Drawing.Point(361, 200);
            this.lb_rzzt.Name = "lb_rzzt";
            this.lb_rzzt.Size = new System.Drawing.Size(53, 12);
            this.lb_rzzt.TabIndex = 42;
            this.lb_rzzt.Text = "认证状态";
            // 
            // cb_rzzt
            // 
            this.cb_rzzt.FormattingEnabled = true;
            this.cb_rzzt.Location = new System.Drawing.Point(430, 197);
            this.cb_rzzt.Name = "cb_rzzt";
            this.cb_rzzt.Size = new System.Drawing.Size(200, 20);
            this.cb_rzzt.TabIndex = 41;
            // 
            // lb_xzfw
            // 
            this.lb_xzfw.AutoSize = true;
            this.lb_xzfw.Location = new System.Drawing.Point(359, 88);
            this.lb_xzfw.Name = "lb_xzfw";
            this.lb_xzfw.Size = new System.Drawing.Size(53, 12);
            this.lb_xzfw.TabIndex = 40;
            this.lb_xzfw.Text = "发票类型";
            // 
            // cb_fplx
            // 
            this.cb_fplx.FormattingEnabled = true;
            this.cb_fplx.Location = new System.Drawing.Point(430, 82);
            this.cb_fplx.Name = "cb_fplx";
            this.cb_fplx.Size = new System.Drawing.Size(200, 20);
            this.cb_fplx.TabIndex = 39;
            // 
            // lb_fpdm
            // 
            this.lb_fpdm.AutoSize = true;
            this.lb_fpdm.Location = new System.Drawing.Point(24, 127);
            this.lb_fpdm.Name = "lb_fpdm";
            this.lb_fpdm.Size = new System.Drawing.Size(53, 12);
            this.lb_fpdm.TabIndex = 50;
            this.lb_fpdm.Text = "发票代码";
            // 
            // tb_fpdm
            // 
            this.tb_fpdm.Location = new System.Drawing.Point(113, 118);
            this.tb_fpdm.Name = "tb_fpdm";
            this.tb_fpdm.Size = new System.Drawing.Size(200, 21);
            this.tb_fpdm.TabIndex = 51;
            // 
            // lb_fphm
            // 
            this.lb_fphm.AutoSize = true;
            this.lb_fphm.Location = new System.Drawing.Point(361, 127);
            this.lb_fphm.Name = "lb_fphm";
            this.lb_fphm.Size = new System.Drawing.Size(53, 12);
            this.lb_fphm.TabIndex = 52;
            this.lb_fphm.Text = "发票号码";
            // 
            // tb_fphm
            // 
            this.tb_fphm.Location = new System.Drawing.Point(430, 117);
            this.tb_fphm.Name = "tb_fphm";
            this.tb_fphm.Size = new System.Drawing.Size(200, 21);
            this.tb_fphm.TabIndex = 53;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(319, 201);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 56;
            this.label3.Text = "*";
            // 
            // lb_fpzt
            // 
            this.lb_fpzt.AutoSize = true;
            this.lb_fpzt.Location = new System.Drawing.Point(25, 198);
            this.lb_fpzt.Name = "lb_fpzt";
            this.lb_fpzt.Size = new System.Drawing.Size(53, 12);
            this.lb_fpzt.TabIndex = 55;
            this.lb_fpzt.Text = "发票状态";
            // 
            // cb_fpzt
            // 
            this.cb_fpzt.FormattingEnabled = true;
            this.cb_fpzt.Location = new System.Drawing.Point(113, 195);
            this.cb_fpzt.Name = "cb_fpzt";
            this.cb_fpzt.Size = new System.Drawing.Size(200, 20);
            this.cb_fpzt.TabIndex = 54;
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(357, 242);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 34);
            this.btn_cancel.TabIndex = 58;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(232, 242);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(88, 34);
            this.btn_ok.TabIndex = 57;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // frmRecvFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 317);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_fpzt);
            this.Controls.Add(this.cb_fpzt);
            this.Controls.Add(this.tb_fphm);
            this.Controls.Add(this.lb_fphm);
            this.Controls.Add(this.tb_fpdm);
            this.Controls.Add(this.lb_fpdm);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_rzzt);
            this.Controls.Add(this.cb_rzzt);
            this.Controls.Add(this.lb_xzfw);
            this.Controls.Add(this.cb_fplx);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_enddate);
            this.Controls.Add(this.dtp_enddate);
            this.Controls.Add(this.lb_startdate);
            this.Controls.Add(this.dtp_startdate);
            this.Controls.Add(this.lb_xfsbh);
            this.Controls.Add(this.tb_xfsbh);
            this.Controls.Add(this.lb_jsph);
            this.Controls.Add(this.tb_jsph);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecvFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收票条件";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lb_jsph;
        private System.Windows.Forms.TextBox tb_jsph;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_enddate;
        private System.Windows.Forms.DateTimePicker dtp_enddate;
        private System.Windows.Forms.Label lb_startdate;
        private System.Windows.Forms.DateTimePicker dtp_startdate;
        private System.Windows.Forms.Label lb_xfsbh;
        private System.Windows.Forms.TextBox tb_xfsbh;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_rzzt;
        private System.Windows.Forms.ComboBox cb_rzzt;
        private System.Windows.Forms.Label lb_xzfw;
        private System.Windows.Forms.ComboBox cb_fplx;
        private System.Windows.Forms.Label lb_fpdm;
        private System.Windows.Forms.TextBox tb_fpdm;
        private System.Windows.Forms.Label lb_fphm;
        private System.Windows.Forms.TextBox tb_fphm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_fpzt;
        private System.Windows.Forms.ComboBox cb_fpzt;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
    }
}
