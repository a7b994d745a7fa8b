namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    partial class frmInvRolSel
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
            this.dgv_roll = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLeft = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_roll)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_roll
            // 
            this.dgv_roll.AllowUserToAddRows = false;
            this.dgv_roll.AllowUserToDeleteRows = false;
            this.dgv_roll.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colCode,
            this.colNo,
            this.colLeft,
            this.colDate});
            this.dgv_roll.Location = new System.Drawing.Point(12, 12);
            this.dgv_roll.MultiSelect = false;
            this.dgv_roll.Name = "dgv_roll";
            this.dgv_roll.ReadOnly = true;
            this.dgv_roll.RowHeadersVisible = false;
            this.dgv_roll.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_roll.Size = new System.Drawing.Size(540, 220);
            this.dgv_roll.TabIndex = 0;
            // 
            // colType
            // 
            this.colType.HeaderText = "发票种类";
            this.colType.Name = "colType";
            this.colType.Width = 110;
            // 
            // colCode
            // 
            this.colCode.HeaderText = "发票代码";
            this.colCode.Name = "colCode";
            this.colCode.Width = 110;
            // 
            // colNo
            // 
            this.colNo.HeaderText = "当前号码";
            this.colNo.Name = "colNo";
            // 
            // colLeft
            // 
            this.colLeft.HeaderText = "剩余份数";
            this.colLeft.Name = "colLeft";
            this.colLeft.Width = 80;
            // 
            // colDate
            // 
            this.colDate.HeaderText = "领购日期";
            this.colDate.Name = "colDate";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(170, 246);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(85, 30);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(300, 246);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(85, 30);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmInvRolSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 290);
            this.Controls.Add(this.dgv_roll);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInvRolSel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "切换发票卷";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_roll)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_roll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLeft;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
