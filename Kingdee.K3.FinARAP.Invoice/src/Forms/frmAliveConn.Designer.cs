namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmAliveConn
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
            this.cb_enableAlive = new System.Windows.Forms.CheckBox();
            this.lb_wssDomain = new System.Windows.Forms.Label();
            this.tb_wssDomain = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cb_enableAlive
            // 
            this.cb_enableAlive.AutoSize = true;
            this.cb_enableAlive.Location = new System.Drawing.Point(24, 24);
            this.cb_enableAlive.Name = "cb_enableAlive";
            this.cb_enableAlive.Size = new System.Drawing.Size(150, 16);
            this.cb_enableAlive.TabIndex = 0;
            this.cb_enableAlive.Text = "启用长连接（托管模式）";
            this.cb_enableAlive.UseVisualStyleBackColor = true;
            // 
            // lb_wssDomain
            // 
            this.lb_wssDomain.AutoSize = true;
            this.lb_wssDomain.Location = new System.Drawing.Point(24, 62);
            this.lb_wssDomain.Name = "lb_wssDomain";
            this.lb_wssDomain.Size = new System.Drawing.Size(77, 12);
            this.lb_wssDomain.TabIndex = 1;
            this.lb_wssDomain.Text = "长连接地址：";
            // 
            // tb_wssDomain
            // 
            this.tb_wssDomain.Location = new System.Drawing.Point(110, 58);
            this.tb_wssDomain.Name = "tb_wssDomain";
            this.tb_wssDomain.Size = new System.Drawing.Size(280, 21);
            this.tb_wssDomain.TabIndex = 2;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(110, 104);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(85, 30);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(230, 104);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 30);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmAliveConn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 154);
            this.Controls.Add(this.cb_enableAlive);
            this.Controls.Add(this.lb_wssDomain);
            this.Controls.Add(this.tb_wssDomain);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAliveConn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "长连接设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cb_enableAlive;
        private System.Windows.Forms.Label lb_wssDomain;
        private System.Windows.Forms.TextBox tb_wssDomain;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
