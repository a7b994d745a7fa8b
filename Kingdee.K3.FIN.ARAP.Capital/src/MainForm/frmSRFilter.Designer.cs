namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    partial class frmSRFilter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSRFilter));
            this.btnF7Dept = new System.Windows.Forms.Button();
            this.btnF7Emp = new System.Windows.Forms.Button();
            this.btnF7Item = new System.Windows.Forms.Button();
            this.cboAccountDiff = new System.Windows.Forms.ComboBox();
            this.lblAccountDiff = new System.Windows.Forms.Label();
            this.txtOrderBill = new System.Windows.Forms.TextBox();
            this.lblOrderBill = new System.Windows.Forms.Label();
            this.txtContract = new System.Windows.Forms.TextBox();
            this.lblContract = new System.Windows.Forms.Label();
            this.txtEmp = new System.Windows.Forms.TextBox();
            this.lblSalesMan = new System.Windows.Forms.Label();
            this.txtDept = new System.Windows.Forms.TextBox();
            this.lblDept = new System.Windows.Forms.Label();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblRangeDate = new System.Windows.Forms.Label();
            this.rbnBillDate = new System.Windows.Forms.RadioButton();
            this.rbnARDate = new System.Windows.Forms.RadioButton();
            this.ctlKDFilter = new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter();
            this.lblDateError = new System.Windows.Forms.Label();
            this.cboRBBill = new System.Windows.Forms.ComboBox();
            this.lblRBBill = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnF7Dept
            // 
            this.btnF7Dept.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Dept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Dept.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Dept.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Dept.Image")));
            this.btnF7Dept.Location = new System.Drawing.Point(360, 170);
            this.btnF7Dept.Name = "btnF7Dept";
            this.btnF7Dept.Size = new System.Drawing.Size(17, 16);
            this.btnF7Dept.TabIndex = 61;
            this.btnF7Dept.UseVisualStyleBackColor = false;
            this.btnF7Dept.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // btnF7Emp
            // 
            this.btnF7Emp.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Emp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Emp.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Emp.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Emp.Image")));
            this.btnF7Emp.Location = new System.Drawing.Point(578, 133);
            this.btnF7Emp.Name = "btnF7Emp";
            this.btnF7Emp.Size = new System.Drawing.Size(17, 16);
            this.btnF7Emp.TabIndex = 60;
            this.btnF7Emp.UseVisualStyleBackColor = false;
            this.btnF7Emp.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // btnF7Item
            // 
            this.btnF7Item.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Item.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Item.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Item.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Item.Image")));
            this.btnF7Item.Location = new System.Drawing.Point(360, 133);
            this.btnF7Item.Name = "btnF7Item";
            this.btnF7Item.Size = new System.Drawing.Size(17, 16);
            this.btnF7Item.TabIndex = 59;
            this.btnF7Item.UseVisualStyleBackColor = false;
            this.btnF7Item.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // cboAccountDiff
            // 
            this.cboAccountDiff.FormattingEnabled = true;
            this.cboAccountDiff.Location = new System.Drawing.Point(488, 204);
            this.cboAccountDiff.Name = "cboAccountDiff";
            this.cboAccountDiff.Size = new System.Drawing.Size(111, 20);
            this.cboAccountDiff.TabIndex = 56;
            // 
            // lblAccountDiff
            // 
            this.lblAccountDiff.AccessibleName = "n";
            this.lblAccountDiff.Location = new System.Drawing.Point(393, 208);
            this.lblAccountDiff.Name = "lblAccountDiff";
            this.lblAccountDiff.Size = new System.Drawing.Size(89, 12);
            this.lblAccountDiff.TabIndex = 55;
            this.lblAccountDiff.Text = "是否对账差异：";
            this.lblAccountDiff.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtOrderBill
            // 
            this.txtOrderBill.Location = new System.Drawing.Point(488, 167);
            this.txtOrderBill.Name = "txtOrderBill";
            this.txtOrderBill.Size = new System.Drawing.Size(111, 21);
            this.txtOrderBill.TabIndex = 54;
            // 
            // lblOrderBill
            // 
            this.lblOrderBill.AccessibleName = "n";
            this.lblOrderBill.Location = new System.Drawing.Point(395, 171);
            this.lblOrderBill.Name = "lblOrderBill";
            this.lblOrderBill.Size = new System.Drawing.Size(87, 12);
            this.lblOrderBill.TabIndex = 53;
            this.lblOrderBill.Text = "订单号：";
            this.lblOrderBill.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtContract
            // 
            this.txtContract.Location = new System.Drawing.Point(270, 203);
            this.txtContract.Name = "txtContract";
            this.txtContract.Size = new System.Drawing.Size(111, 21);
            this.txtContract.TabIndex = 52;
            // 
            // lblContract
            // 
            this.lblContract.AccessibleName = "n";
            this.lblContract.Location = new System.Drawing.Point(173, 207);
            this.lblContract.Name = "lblContract";
            this.lblContract.Size = new System.Drawing.Size(91, 12);
            this.lblContract.TabIndex = 51;
            this.lblContract.Text = "合同号：";
            this.lblContract.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEmp
            // 
            this.txtEmp.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtEmp.Location = new System.Drawing.Point(488, 130);
            this.txtEmp.Name = "txtEmp";
            this.txtEmp.ReadOnly = true;
            this.txtEmp.Size = new System.Drawing.Size(111, 21);
            this.txtEmp.TabIndex = 50;
            this.txtEmp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            this.txtEmp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSalesMan_KeyPress);
            // 
            // lblSalesMan
            // 
            this.lblSalesMan.AccessibleName = "n";
            this.lblSalesMan.Location = new System.Drawing.Point(395, 134);
            this.lblSalesMan.Name = "lblSalesMan";
            this.lblSalesMan.Size = new System.Drawing.Size(87, 12);
            this.lblSalesMan.TabIndex = 49;
            this.lblSalesMan.Text = "业务员：";
            this.lblSalesMan.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtDept
            // 
            this.txtDept.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtDept.Location = new System.Drawing.Point(270, 166);
            this.txtDept.Name = "txtDept";
            this.txtDept.ReadOnly = true;
            this.txtDept.Size = new System.Drawing.Size(111, 21);
            this.txtDept.TabIndex = 48;
            this.txtDept.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            this.txtDept.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDept_KeyPress);
            // 
            // lblDept
            // 
            this.lblDept.AccessibleName = "n";
            this.lblDept.Location = new System.Drawing.Point(173, 170);
            this.lblDept.Name = "lblDept";
            this.lblDept.Size = new System.Drawing.Size(91, 12);
            this.lblDept.TabIndex = 47;
            this.lblDept.Text = "部门：";
            this.lblDept.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboCurrency
            // 
            this.cboCurrency.FormattingEnabled = true;
            this.cboCurrency.Location = new System.Drawing.Point(249, 300);
            this.cboCurrency.Name = "cboCurrency";
            this.cboCurrency.Size = new System.Drawing.Size(105, 20);
            this.cboCurrency.TabIndex = 46;
            this.cboCurrency.Visible = false;
            // 
            // lblCurrency
            // 
            this.lblCurrency.AccessibleName = "n";
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(212, 303);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(41, 12);
            this.lblCurrency.TabIndex = 45;
            this.lblCurrency.Text = "币别：";
            this.lblCurrency.Visible = false;
            // 
            // txtCustomer
            // 
            this.txtCustomer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtCustomer.Location = new System.Drawing.Point(270, 129);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.ReadOnly = true;
            this.txtCustomer.Size = new System.Drawing.Size(111, 21);
            this.txtCustomer.TabIndex = 44;
            this.txtCustomer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            this.txtCustomer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCustomer_KeyPress);
            // 
            // lblCustomer
            // 
            this.lblCustomer.AccessibleName = "n";
            this.lblCustomer.Location = new System.Drawing.Point(173, 133);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(91, 12);
            this.lblCustomer.TabIndex = 43;
            this.lblCustomer.Text = "购货单位：";
            this.lblCustomer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(488, 92);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(111, 21);
            this.dtpEndDate.TabIndex = 42;
            this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpEndDate_ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(441, 96);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(17, 12);
            this.lblTo.TabIndex = 41;
            this.lblTo.Text = "至";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(270, 92);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(111, 21);
            this.dtpStartDate.TabIndex = 40;
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // lblRangeDate
            // 
            this.lblRangeDate.AccessibleName = "n";
            this.lblRangeDate.Location = new System.Drawing.Point(173, 96);
            this.lblRangeDate.Name = "lblRangeDate";
            this.lblRangeDate.Size = new System.Drawing.Size(91, 12);
            this.lblRangeDate.TabIndex = 39;
            this.lblRangeDate.Text = "日期范围：";
            this.lblRangeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // rbnBillDate
            // 
            this.rbnBillDate.AutoSize = true;
            this.rbnBillDate.Checked = true;
            this.rbnBillDate.Location = new System.Drawing.Point(193, 64);
            this.rbnBillDate.Name = "rbnBillDate";
            this.rbnBillDate.Size = new System.Drawing.Size(71, 16);
            this.rbnBillDate.TabIndex = 38;
            this.rbnBillDate.TabStop = true;
            this.rbnBillDate.Text = "单据日期";
            this.rbnBillDate.UseVisualStyleBackColor = true;
            // 
            // rbnARDate
            // 
            this.rbnARDate.AutoSize = true;
            this.rbnARDate.Location = new System.Drawing.Point(299, 64);
            this.rbnARDate.Name = "rbnARDate";
            this.rbnARDate.Size = new System.Drawing.Size(71, 16);
            this.rbnARDate.TabIndex = 37;
            this.rbnARDate.Text = "收款日期";
            this.rbnARDate.UseVisualStyleBackColor = true;
            // 
            // ctlKDFilter
            // 
            this.ctlKDFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlKDFilter.Location = new System.Drawing.Point(0, 0);
            this.ctlKDFilter.Name = "ctlKDFilter";
            this.ctlKDFilter.Size = new System.Drawing.Size(627, 321);
            this.ctlKDFilter.TabIndex = 0;
            // 
            // lblDateError
            // 
            this.lblDateError.AccessibleName = "n";
            this.lblDateError.AutoSize = true;
            this.lblDateError.ForeColor = System.Drawing.Color.Red;
            this.lblDateError.Location = new System.Drawing.Point(510, 68);
            this.lblDateError.Name = "lblDateError";
            this.lblDateError.Size = new System.Drawing.Size(89, 12);
            this.lblDateError.TabIndex = 62;
            this.lblDateError.Text = "日期范围错误！";
            this.lblDateError.Visible = false;
            // 
            // cboRBBill
            // 
            this.cboRBBill.DropDownWidth = 111;
            this.cboRBBill.FormattingEnabled = true;
            this.cboRBBill.Location = new System.Drawing.Point(270, 238);
            this.cboRBBill.Name = "cboRBBill";
            this.cboRBBill.Size = new System.Drawing.Size(111, 20);
            this.cboRBBill.TabIndex = 66;
            // 
            // lblRBBill
            // 
            this.lblRBBill.Location = new System.Drawing.Point(173, 241);
            this.lblRBBill.Name = "lblRBBill";
            this.lblRBBill.Size = new System.Drawing.Size(91, 12);
            this.lblRBBill.TabIndex = 65;
            this.lblRBBill.Text = "红蓝字：";
            this.lblRBBill.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmSRFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 321);
            this.Controls.Add(this.cboRBBill);
            this.Controls.Add(this.lblRBBill);
            this.Controls.Add(this.lblDateError);
            this.Controls.Add(this.btnF7Dept);
            this.Controls.Add(this.btnF7Emp);
            this.Controls.Add(this.btnF7Item);
            this.Controls.Add(this.cboAccountDiff);
            this.Controls.Add(this.lblAccountDiff);
            this.Controls.Add(this.txtOrderBill);
            this.Controls.Add(this.lblOrderBill);
            this.Controls.Add(this.txtContract);
            this.Controls.Add(this.lblContract);
            this.Controls.Add(this.txtEmp);
            this.Controls.Add(this.lblSalesMan);
            this.Controls.Add(this.txtDept);
            this.Controls.Add(this.lblDept);
            this.Controls.Add(this.cboCurrency);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.dtpEndDate);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.lblRangeDate);
            this.Controls.Add(this.rbnBillDate);
            this.Controls.Add(this.rbnARDate);
            this.Controls.Add(this.ctlKDFilter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmSRFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "过滤条件";
            this.Load += new System.EventHandler(this.frmSRFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter ctlKDFilter;
        private System.Windows.Forms.Button btnF7Dept;
        private System.Windows.Forms.Button btnF7Emp;
        private System.Windows.Forms.Button btnF7Item;
        private System.Windows.Forms.ComboBox cboAccountDiff;
        private System.Windows.Forms.Label lblAccountDiff;
        private System.Windows.Forms.TextBox txtOrderBill;
        private System.Windows.Forms.Label lblOrderBill;
        private System.Windows.Forms.TextBox txtContract;
        private System.Windows.Forms.Label lblContract;
        private System.Windows.Forms.TextBox txtEmp;
        private System.Windows.Forms.Label lblSalesMan;
        private System.Windows.Forms.TextBox txtDept;
        private System.Windows.Forms.Label lblDept;
        private System.Windows.Forms.ComboBox cboCurrency;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.TextBox txtCustomer;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label lblRangeDate;
        private System.Windows.Forms.RadioButton rbnBillDate;
        private System.Windows.Forms.RadioButton rbnARDate;
        private System.Windows.Forms.Label lblDateError;
        private System.Windows.Forms.ComboBox cboRBBill;
        private System.Windows.Forms.Label lblRBBill;
    }
}
