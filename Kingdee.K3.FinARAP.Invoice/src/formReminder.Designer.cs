namespace Kingdee.K3.FinARAP.Invoice
{
    public partial class formReminder : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbReminder;

        public formReminder(string strReminder)
        {
            InitializeComponent();

            this.lbReminder.Text = strReminder;
        }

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
            this.lbReminder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbReminder
            // 
            this.lbReminder.AutoSize = true;
            this.lbReminder.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbReminder.Location = new System.Drawing.Point(120, 9);
            this.lbReminder.Name = "lbReminder";
            this.lbReminder.Size = new System.Drawing.Size(43, 17);
            this.lbReminder.TabIndex = 0;
            this.lbReminder.Text = "label1";
            // 
            // formReminder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(297, 33);
            this.Controls.Add(this.lbReminder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formReminder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "formReminder";
            this.Resize += new System.EventHandler(this.formReminder_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void formReminder_Resize(object sender, System.EventArgs e)
        {
            lbReminder.Top = (this.Height - lbReminder.Height) / 2;

            lbReminder.Left = (this.Width - lbReminder.Width) / 2;
        }
    }
}
