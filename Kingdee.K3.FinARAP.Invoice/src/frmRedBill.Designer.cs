namespace Kingdee.K3.FinARAP.Invoice
{
    partial class frmRedBill
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRedBill));
            this.lb_fpdm = new System.Windows.Forms.Label();
            this.tb_fpdm = new System.Windows.Forms.TextBox();
            this.lb_fphm = new System.Windows.Forms.Label();
            this.tb_fphm = new System.Windows.Forms.TextBox();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lb_fpdm
            // 
            this.lb_fpdm.AutoSize = true;
            this.lb_fpdm.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_fpdm.Location = new System.Drawing.Point(43, 58);
            this.lb_fpdm.Name = "lb_fpdm";
            this.lb_fpdm.Size = new System.Drawing.Size(109, 12);
            this.lb_fpdm.TabIndex = 0;
            this.lb_fpdm.Text = "原蓝字发票代码：";
            // 
            // tb_fpdm
            // 
            this.tb_fpdm.Location = new System.Drawing.Point(158, 49);
            this.tb_fpdm.Name = "tb_fpdm";
            this.tb_fpdm.Size = new System.Drawing.Size(140, 21);
            this.tb_fpdm.TabIndex = 1;
            // 
            // lb_fphm
            // 
            this.lb_fphm.AutoSize = true;
            this.lb_fphm.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_fphm.Location = new System.Drawing.Point(43, 116);
            this.lb_fphm.Name = "lb_fphm";
            this.lb_fphm.Size = new System.Drawing.Size(109, 12);
            this.lb_fphm.TabIndex = 2;
            this.lb_fphm.Text = "原蓝字发票号码：";
            // 
            // tb_fphm
            // 
            this.tb_fphm.Location = new System.Drawing.Point(158, 107);
            this.tb_fphm.Name = "tb_fphm";
            this.tb_fphm.Size = new System.Drawing.Size(140, 21);
            this.tb_fphm.TabIndex = 3;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(76, 183);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(79, 32);
            this.bt_ok.TabIndex = 4;
            this.bt_ok.Text = "确定(&O)";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.Location = new System.Drawing.Point(193, 183);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 32);
            this.bt_cancel.TabIndex = 5;
            this.bt_cancel.Text = "取消(&C)";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgoundValidate);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundCompelte);
            // 
            // frmRedBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(341, 259);
            this.Controls.Add(this.lb_fphm);
            this.Controls.Add(this.lb_fpdm);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.tb_fphm);
            this.Controls.Add(this.tb_fpdm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRedBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "开具红字普通发票信息填写";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRedBill_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lb_fpdm;
        private System.Windows.Forms.TextBox tb_fpdm;
        private System.Windows.Forms.Label lb_fphm;
        private System.Windows.Forms.TextBox tb_fphm;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_cancel;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
