namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmRebate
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
            this.lb_amount = new System.Windows.Forms.Label();
            this.tb_amount = new System.Windows.Forms.TextBox();
            this.lb_tax = new System.Windows.Forms.Label();
            this.tb_tax = new System.Windows.Forms.TextBox();
            this.rb_includeTax = new System.Windows.Forms.RadioButton();
            this.rb_excludeTax = new System.Windows.Forms.RadioButton();
            this.lb_rebate = new System.Windows.Forms.Label();
            this.tb_rebate = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_amount
            // 
            this.lb_amount.AutoSize = true;
            this.lb_amount.Location = new System.Drawing.Point(24, 24);
            this.lb_amount.Name = "lb_amount";
            this.lb_amount.Size = new System.Drawing.Size(101, 12);
            this.lb_amount.TabIndex = 0;
            this.lb_amount.Text = "金额（不含税）：";
            // 
            // tb_amount
            // 
            this.tb_amount.Location = new System.Drawing.Point(136, 20);
            this.tb_amount.Name = "tb_amount";
            this.tb_amount.ReadOnly = true;
            this.tb_amount.Size = new System.Drawing.Size(150, 21);
            this.tb_amount.TabIndex = 1;
            // 
            // lb_tax
            // 
            this.lb_tax.AutoSize = true;
            this.lb_tax.Location = new System.Drawing.Point(24, 56);
            this.lb_tax.Name = "lb_tax";
            this.lb_tax.Size = new System.Drawing.Size(41, 12);
            this.lb_tax.TabIndex = 2;
            this.lb_tax.Text = "税额：";
            // 
            // tb_tax
            // 
            this.tb_tax.Location = new System.Drawing.Point(136, 52);
            this.tb_tax.Name = "tb_tax";
            this.tb_tax.ReadOnly = true;
            this.tb_tax.Size = new System.Drawing.Size(150, 21);
            this.tb_tax.TabIndex = 3;
            // 
            // rb_includeTax
            // 
            this.rb_includeTax.AutoSize = true;
            this.rb_includeTax.Checked = true;
            this.rb_includeTax.Location = new System.Drawing.Point(136, 86);
            this.rb_includeTax.Name = "rb_includeTax";
            this.rb_includeTax.Size = new System.Drawing.Size(47, 16);
            this.rb_includeTax.TabIndex = 4;
            this.rb_includeTax.TabStop = true;
            this.rb_includeTax.Text = "含税";
            this.rb_includeTax.UseVisualStyleBackColor = true;
            // 
            // rb_excludeTax
            // 
            this.rb_excludeTax.AutoSize = true;
            this.rb_excludeTax.Location = new System.Drawing.Point(206, 86);
            this.rb_excludeTax.Name = "rb_excludeTax";
            this.rb_excludeTax.Size = new System.Drawing.Size(59, 16);
            this.rb_excludeTax.TabIndex = 5;
            this.rb_excludeTax.Text = "不含税";
            this.rb_excludeTax.UseVisualStyleBackColor = true;
            // 
            // lb_rebate
            // 
            this.lb_rebate.AutoSize = true;
            this.lb_rebate.Location = new System.Drawing.Point(24, 120);
            this.lb_rebate.Name = "lb_rebate";
            this.lb_rebate.Size = new System.Drawing.Size(65, 12);
            this.lb_rebate.TabIndex = 6;
            this.lb_rebate.Text = "返利金额：";
            // 
            // tb_rebate
            // 
            this.tb_rebate.Location = new System.Drawing.Point(136, 116);
            this.tb_rebate.Name = "tb_rebate";
            this.tb_rebate.Size = new System.Drawing.Size(150, 21);
            this.tb_rebate.TabIndex = 7;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(64, 160);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(85, 30);
            this.btn_ok.TabIndex = 8;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(170, 160);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 30);
            this.btn_cancel.TabIndex = 9;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmRebate
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 210);
            this.Controls.Add(this.lb_amount);
            this.Controls.Add(this.tb_amount);
            this.Controls.Add(this.lb_tax);
            this.Controls.Add(this.tb_tax);
            this.Controls.Add(this.rb_includeTax);
            this.Controls.Add(this.rb_excludeTax);
            this.Controls.Add(this.lb_rebate);
            this.Controls.Add(this.tb_rebate);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRebate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "返利";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_amount;
        private System.Windows.Forms.TextBox tb_amount;
        private System.Windows.Forms.Label lb_tax;
        private System.Windows.Forms.TextBox tb_tax;
        private System.Windows.Forms.RadioButton rb_includeTax;
        private System.Windows.Forms.RadioButton rb_excludeTax;
        private System.Windows.Forms.Label lb_rebate;
        private System.Windows.Forms.TextBox tb_rebate;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
