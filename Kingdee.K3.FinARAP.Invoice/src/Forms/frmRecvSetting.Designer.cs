namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmRecvSetting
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
            this.lb_clientId = new System.Windows.Forms.Label();
            this.tb_clientId = new System.Windows.Forms.TextBox();
            this.lb_clientSecrect = new System.Windows.Forms.Label();
            this.tb_clientSecrect = new System.Windows.Forms.TextBox();
            this.lb_caPass = new System.Windows.Forms.Label();
            this.tb_caPass = new System.Windows.Forms.TextBox();
            this.lb_ptPass = new System.Windows.Forms.Label();
            this.tb_ptPass = new System.Windows.Forms.TextBox();
            this.lb_recvDomain = new System.Windows.Forms.Label();
            this.tb_recvDomain = new System.Windows.Forms.TextBox();
            this.lb_piaoZoneDomain = new System.Windows.Forms.Label();
            this.tb_piaoZoneDomain = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_clientId
            // 
            this.lb_clientId.AutoSize = true;
            this.lb_clientId.Location = new System.Drawing.Point(24, 28);
            this.lb_clientId.Name = "lb_clientId";
            this.lb_clientId.Size = new System.Drawing.Size(89, 12);
            this.lb_clientId.TabIndex = 0;
            this.lb_clientId.Text = "应用ID：";
            // 
            // tb_clientId
            // 
            this.tb_clientId.Location = new System.Drawing.Point(130, 24);
            this.tb_clientId.Name = "tb_clientId";
            this.tb_clientId.Size = new System.Drawing.Size(260, 21);
            this.tb_clientId.TabIndex = 1;
            // 
            // lb_clientSecrect
            // 
            this.lb_clientSecrect.AutoSize = true;
            this.lb_clientSecrect.Location = new System.Drawing.Point(24, 62);
            this.lb_clientSecrect.Name = "lb_clientSecrect";
            this.lb_clientSecrect.Size = new System.Drawing.Size(89, 12);
            this.lb_clientSecrect.TabIndex = 2;
            this.lb_clientSecrect.Text = "应用密钥：";
            // 
            // tb_clientSecrect
            // 
            this.tb_clientSecrect.Location = new System.Drawing.Point(130, 58);
            this.tb_clientSecrect.Name = "tb_clientSecrect";
            this.tb_clientSecrect.PasswordChar = '*';
            this.tb_clientSecrect.Size = new System.Drawing.Size(260, 21);
            this.tb_clientSecrect.TabIndex = 3;
            // 
            // lb_caPass
            // 
            this.lb_caPass.AutoSize = true;
            this.lb_caPass.Location = new System.Drawing.Point(24, 96);
            this.lb_caPass.Name = "lb_caPass";
            this.lb_caPass.Size = new System.Drawing.Size(89, 12);
            this.lb_caPass.TabIndex = 4;
            this.lb_caPass.Text = "证书密码：";
            // 
            // tb_caPass
            // 
            this.tb_caPass.Location = new System.Drawing.Point(130, 92);
            this.tb_caPass.Name = "tb_caPass";
            this.tb_caPass.PasswordChar = '*';
            this.tb_caPass.Size = new System.Drawing.Size(260, 21);
            this.tb_caPass.TabIndex = 5;
            // 
            // lb_ptPass
            // 
            this.lb_ptPass.AutoSize = true;
            this.lb_ptPass.Location = new System.Drawing.Point(24, 130);
            this.lb_ptPass.Name = "lb_ptPass";
            this.lb_ptPass.Size = new System.Drawing.Size(89, 12);
            this.lb_ptPass.TabIndex = 6;
            this.lb_ptPass.Text = "平台密码：";
            // 
            // tb_ptPass
            // 
            this.tb_ptPass.Location = new System.Drawing.Point(130, 126);
            this.tb_ptPass.Name = "tb_ptPass";
            this.tb_ptPass.PasswordChar = '*';
            this.tb_ptPass.Size = new System.Drawing.Size(260, 21);
            this.tb_ptPass.TabIndex = 7;
            // 
            // lb_recvDomain
            // 
            this.lb_recvDomain.AutoSize = true;
            this.lb_recvDomain.Location = new System.Drawing.Point(24, 164);
            this.lb_recvDomain.Name = "lb_recvDomain";
            this.lb_recvDomain.Size = new System.Drawing.Size(89, 12);
            this.lb_recvDomain.TabIndex = 8;
            this.lb_recvDomain.Text = "收票服务地址：";
            // 
            // tb_recvDomain
            // 
            this.tb_recvDomain.Location = new System.Drawing.Point(130, 160);
            this.tb_recvDomain.Name = "tb_recvDomain";
            this.tb_recvDomain.Size = new System.Drawing.Size(260, 21);
            this.tb_recvDomain.TabIndex = 9;
            // 
            // lb_piaoZoneDomain
            // 
            this.lb_piaoZoneDomain.AutoSize = true;
            this.lb_piaoZoneDomain.Location = new System.Drawing.Point(24, 198);
            this.lb_piaoZoneDomain.Name = "lb_piaoZoneDomain";
            this.lb_piaoZoneDomain.Size = new System.Drawing.Size(89, 12);
            this.lb_piaoZoneDomain.TabIndex = 10;
            this.lb_piaoZoneDomain.Text = "查验服务地址：";
            // 
            // tb_piaoZoneDomain
            // 
            this.tb_piaoZoneDomain.Location = new System.Drawing.Point(130, 194);
            this.tb_piaoZoneDomain.Name = "tb_piaoZoneDomain";
            this.tb_piaoZoneDomain.Size = new System.Drawing.Size(260, 21);
            this.tb_piaoZoneDomain.TabIndex = 11;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(110, 238);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(85, 30);
            this.btn_ok.TabIndex = 12;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(230, 238);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 30);
            this.btn_cancel.TabIndex = 13;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmRecvSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 288);
            this.Controls.Add(this.lb_clientId);
            this.Controls.Add(this.tb_clientId);
            this.Controls.Add(this.lb_clientSecrect);
            this.Controls.Add(this.tb_clientSecrect);
            this.Controls.Add(this.lb_caPass);
            this.Controls.Add(this.tb_caPass);
            this.Controls.Add(this.lb_ptPass);
            this.Controls.Add(this.tb_ptPass);
            this.Controls.Add(this.lb_recvDomain);
            this.Controls.Add(this.tb_recvDomain);
            this.Controls.Add(this.lb_piaoZoneDomain);
            this.Controls.Add(this.tb_piaoZoneDomain);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecvSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收票设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_clientId;
        private System.Windows.Forms.TextBox tb_clientId;
        private System.Windows.Forms.Label lb_clientSecrect;
        private System.Windows.Forms.TextBox tb_clientSecrect;
        private System.Windows.Forms.Label lb_caPass;
        private System.Windows.Forms.TextBox tb_caPass;
        private System.Windows.Forms.Label lb_ptPass;
        private System.Windows.Forms.TextBox tb_ptPass;
        private System.Windows.Forms.Label lb_recvDomain;
        private System.Windows.Forms.TextBox tb_recvDomain;
        private System.Windows.Forms.Label lb_piaoZoneDomain;
        private System.Windows.Forms.TextBox tb_piaoZoneDomain;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
