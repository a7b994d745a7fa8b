namespace Kingdee.K3.COMMON.Utils
{
    partial class K3AlertForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3AlertForm));
            this.labInfo = new System.Windows.Forms.Label();
            this.bntOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.BackColor = System.Drawing.Color.Transparent;
            this.labInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.labInfo.Location = new System.Drawing.Point(20, 36);
            this.labInfo.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(53, 12);
            this.labInfo.TabIndex = 0;
            this.labInfo.Text = "警告信息";
            // 
            // bntOk
            // 
            this.bntOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bntOk.BackColor = System.Drawing.Color.LightSkyBlue;
            this.bntOk.Location = new System.Drawing.Point(285, 127);
            this.bntOk.Name = "bntOk";
            this.bntOk.Size = new System.Drawing.Size(67, 24);
            this.bntOk.TabIndex = 1;
            this.bntOk.Text = "确定";
            this.bntOk.UseVisualStyleBackColor = false;
            this.bntOk.Click += new System.EventHandler(this.bntOk_Click);
            // 
            // K3AlertForm
            // 
            this.AcceptButton = this.bntOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(248)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(376, 164);
            this.Controls.Add(this.bntOk);
            this.Controls.Add(this.labInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "K3AlertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "K3AlertForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.Button bntOk;
    }
}
