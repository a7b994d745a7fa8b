/*
 * Runs a settings dialog that chooses which document types count toward the expected cash inflow
 * and outflow, and keeps a safe-funds amount for each currency. On load, captions are localised,
 * the stored settings are read into the shared fsm field, and the currency list is filled. Filling
 * the list fires the currency handler, which shows the stored amount for the selected currency.
 * Amounts live in fsm's dictionary keyed by currency ID. Leaving the amount box or pressing
 * Confirm merges the typed text into that dictionary and writes a new model built from the
 * checkboxes. Confirm also passes the selected currency ID and amount text to the monitor control
 * and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public class frmFetchSettings : Form
    {
        public frmFetchSettings()
        {
            // Wires the Load, Click, KeyPress, Leave and SelectedIndexChanged handlers, so no
            // settings are read until Load fires.
            InitializeComponent();
        }

        private void frmFetchSettings_Load(object sender, EventArgs e)
        {
            // Captions are set before data so the localised text is in place before any message
            // can appear.
            PageInit();
            DataInit();
        }

        /// <summary>
        /// Replaces each designer caption with the text LoadKDString returns, including the
        /// captions of the hidden checkboxes.
        /// </summary>
        private void PageInit()
        {
            this.Text = MultiLanguage.LoadKDString("设置");
            gpbFlowIn.Text = MultiLanguage.LoadKDString("预计流入");//预计流入
            chkbSalesStockOut.Text = MultiLanguage.LoadKDString("销售出库");
            chkbSalesInvoice.Text = MultiLanguage.LoadKDString("销售发票");
            chkbSalesExpenceInvoice.Text = MultiLanguage.LoadKDString("销售费用发票");
            chkbOtherReceivableOrder.Text = MultiLanguage.LoadKDString("其他应收单");
            chkbReceivableBill.Text = MultiLanguage.LoadKDString("应收票据");
            gpbFlowOut.Text = MultiLanguage.LoadKDString("预计流出");
            chkbPurchaseStockIn.Text = MultiLanguage.LoadKDString("外购入库");
            chkbPurchaseInvoice.Text = MultiLanguage.LoadKDString("采购发票");
            chkbExpenceInvoice.Text = MultiLanguage.LoadKDString("费用发票");
            chkbSalesExInvoiceOut.Text = MultiLanguage.LoadKDString("销售费用发票");
            chkbOtherDueOrder.Text = MultiLanguage.LoadKDString("其他应付单");
            chkbDueBill.Text = MultiLanguage.LoadKDString("应付票据");
            lblCurrency.Text = MultiLanguage.LoadKDString("币别");
            lblAmount.Text = MultiLanguage.LoadKDString("金额");
            btnConfirm.Text = MultiLanguage.LoadKDString("确定");
            btnCancel.Text = MultiLanguage.LoadKDString("取消");
            lblNotes2.Text = MultiLanguage.LoadKDString("*建议对发票进行勾稽，以提高预测准确性");
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only on explicit disposal; the base call then handles
        /// the form and its child controls.
        /// </summary>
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
            this.gpbFlowIn = new System.Windows.Forms.GroupBox();
            this.chkbSalesInvoice = new System.Windows.Forms.CheckBox();
            this.chkbOtherReceivableOrder = new System.Windows.Forms.CheckBox();
            this.chkbSalesStockOut = new System.Windows.Forms.CheckBox();
            this.chkbReceivableBill = new System.Windows.Forms.CheckBox();
            this.chkbSalesExpenceInvoice = new System.Windows.Forms.CheckBox();
            this.gpbFlowOut = new System.Windows.Forms.GroupBox();
            this.chkbPurchaseStockIn = new System.Windows.Forms.CheckBox();
            this.chkbPurchaseInvoice = new System.Windows.Forms.CheckBox();
            this.chkbOtherDueOrder = new System.Windows.Forms.CheckBox();
            this.chkbDueBill = new System.Windows.Forms.CheckBox();
            this.chkbExpenceInvoice = new System.Windows.Forms.CheckBox();
            this.chkbSalesExInvoiceOut = new System.Windows.Forms.CheckBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblNotes2 = new System.Windows.Forms.Label();
            this.gpbOther = new System.Windows.Forms.GroupBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.txtSafeAmounts = new System.Windows.Forms.TextBox();
            this.lblAmount = new System.Windows.Forms.Label();
            this.gpbFlowIn.SuspendLayout();
            this.gpbFlowOut.SuspendLayout();
            this.gpbOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbFlowIn
            // 
            this.gpbFlowIn.Controls.Add(this.chkbSalesInvoice);
            this.gpbFlowIn.Controls.Add(this.chkbOtherReceivableOrder);
            this.gpbFlowIn.Controls.Add(this.chkbSalesStockOut);
            this.gpbFlowIn.Enabled = false;
            this.gpbFlowIn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gpbFlowIn.Location = new System.Drawing.Point(3, 6);
            this.gpbFlowIn.Name = "gpbFlowIn";
            this.gpbFlowIn.Size = new System.Drawing.Size(137, 146);
            this.gpbFlowIn.TabIndex = 2;
            this.gpbFlowIn.TabStop = false;
            this.gpbFlowIn.Text = "预计流入";
          
            // 
            // chkbSalesInvoice
            // 
            this.chkbSalesInvoice.AutoSize = true;
            this.chkbSalesInvoice.Checked = true;
            this.chkbSalesInvoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbSalesInvoice.Location = new System.Drawing.Point(36, 46);
            this.chkbSalesInvoice.Name = "chkbSalesInvoice";
            this.chkbSalesInvoice.Size = new System.Drawing.Size(72, 16);
            this.chkbSalesInvoice.TabIndex = 4;
            this.chkbSalesInvoice.Text = "销售发票";
            this.chkbSalesInvoice.UseVisualStyleBackColor = true;
            // 
            // chkbOtherReceivableOrder
            // 
            this.chkbOtherReceivableOrder.AutoSize = true;
            this.chkbOtherReceivableOrder.Checked = true;
            this.chkbOtherReceivableOrder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbOtherReceivableOrder.Location = new System.Drawing.Point(36, 71);
            this.chkbOtherReceivableOrder.Name = "chkbOtherReceivableOrder";
            this.chkbOtherReceivableOrder.Size = new System.Drawing.Size(84, 16);
            this.chkbOtherReceivableOrder.TabIndex = 2;
            this.chkbOtherReceivableOrder.Text = "其他应收单";
            this.chkbOtherReceivableOrder.UseVisualStyleBackColor = true;
            // 
            // chkbSalesStockOut
            // 
            this.chkbSalesStockOut.AutoSize = true;
            this.chkbSalesStockOut.Checked = true;
            this.chkbSalesStockOut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbSalesStockOut.Location = new System.Drawing.Point(36, 20);
            this.chkbSalesStockOut.Name = "chkbSalesStockOut";
            this.chkbSalesStockOut.Size = new System.Drawing.Size(72, 16);
            this.chkbSalesStockOut.TabIndex = 0;
            this.chkbSalesStockOut.Text = "销售出库";
            this.chkbSalesStockOut.UseVisualStyleBackColor = true;
            // 
            // chkbReceivableBill
            // 
            this.chkbReceivableBill.AutoSize = true;
            this.chkbReceivableBill.Location = new System.Drawing.Point(12, 182);
            this.chkbReceivableBill.Name = "chkbReceivableBill";
            this.chkbReceivableBill.Size = new System.Drawing.Size(72, 16);
            this.chkbReceivableBill.TabIndex = 1;
            this.chkbReceivableBill.Text = "应收票据";
            this.chkbReceivableBill.UseVisualStyleBackColor = true;
            this.chkbReceivableBill.Visible = false;
            // 
            // chkbSalesExpenceInvoice
            // 
            this.chkbSalesExpenceInvoice.AutoSize = true;
            this.chkbSalesExpenceInvoice.Location = new System.Drawing.Point(12, 167);
            this.chkbSalesExpenceInvoice.Name = "chkbSalesExpenceInvoice";
            this.chkbSalesExpenceInvoice.Size = new System.Drawing.Size(96, 16);
            this.chkbSalesExpenceInvoice.TabIndex = 3;
            this.chkbSalesExpenceInvoice.Text = "销售费用发票";
            this.chkbSalesExpenceInvoice.UseVisualStyleBackColor = true;
            this.chkbSalesExpenceInvoice.Visible = false;
            // 
            // gpbFlowOut
            // 
            this.gpbFlowOut.Controls.Add(this.chkbPurchaseStockIn);
            this.gpbFlowOut.Controls.Add(this.chkbPurchaseInvoice);
            this.gpbFlowOut.Controls.Add(this.chkbOtherDueOrder);
            this.gpbFlowOut.Enabled = false;
            this.gpbFlowOut.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gpbFlowOut.Location = new System.Drawing.Point(146, 6);
            this.gpbFlowOut.Name = "gpbFlowOut";
            this.gpbFlowOut.Size = new System.Drawing.Size(125, 146);
            this.gpbFlowOut.TabIndex = 3;
            this.gpbFlowOut.TabStop = false;
            this.gpbFlowOut.Text = "预计流出";
            // 
            // chkbPurchaseStockIn
            // 
            this.chkbPurchaseStockIn.AutoSize = true;
            this.chkbPurchaseStockIn.Checked = true;
            this.chkbPurchaseStockIn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbPurchaseStockIn.Location = new System.Drawing.Point(27, 19);
            this.chkbPurchaseStockIn.Name = "chkbPurchaseStockIn";
            this.chkbPurchaseStockIn.Size = new System.Drawing.Size(72, 16);
            this.chkbPurchaseStockIn.TabIndex = 10;
            this.chkbPurchaseStockIn.Text = "外购入库";
            this.chkbPurchaseStockIn.UseVisualStyleBackColor = true;
            // 
            // chkbPurchaseInvoice
            // 
            this.chkbPurchaseInvoice.AutoSize = true;
            this.chkbPurchaseInvoice.Checked = true;
            this.chkbPurchaseInvoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbPurchaseInvoice.Location = new System.Drawing.Point(27, 45);
            this.chkbPurchaseInvoice.Name = "chkbPurchaseInvoice";
            this.chkbPurchaseInvoice.Size = new System.Drawing.Size(72, 16);
            this.chkbPurchaseInvoice.TabIndex = 5;
            this.chkbPurchaseInvoice.Text = "采购发票";
            this.chkbPurchaseInvoice.UseVisualStyleBackColor = true;
            // 
            // chkbOtherDueOrder
            // 
            this.chkbOtherDueOrder.AutoSize = true;
            this.chkbOtherDueOrder.Checked = true;
            this.chkbOtherDueOrder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbOtherDueOrder.Location = new System.Drawing.Point(27, 71);
            this.chkbOtherDueOrder.Name = "chkbOtherDueOrder";
            this.chkbOtherDueOrder.Size = new System.Drawing.Size(84, 16);
            this.chkbOtherDueOrder.TabIndex = 7;
            this.chkbOtherDueOrder.Text = "其他应付单";
            this.chkbOtherDueOrder.UseVisualStyleBackColor = true;
            // 
            // chkbDueBill
            // 
            this.chkbDueBill.AutoSize = true;
            this.chkbDueBill.Location = new System.Drawing.Point(105, 182);
            this.chkbDueBill.Name = "chkbDueBill";
            this.chkbDueBill.Size = new System.Drawing.Size(72, 16);
            this.chkbDueBill.TabIndex = 6;
            this.chkbDueBill.Text = "应付票据";
            this.chkbDueBill.UseVisualStyleBackColor = true;
            this.chkbDueBill.Visible = false;
            // 
            // chkbExpenceInvoice
            // 
            this.chkbExpenceInvoice.AutoSize = true;
            this.chkbExpenceInvoice.Location = new System.Drawing.Point(114, 167);
            this.chkbExpenceInvoice.Name = "chkbExpenceInvoice";
            this.chkbExpenceInvoice.Size = new System.Drawing.Size(72, 16);
            this.chkbExpenceInvoice.TabIndex = 9;
            this.chkbExpenceInvoice.Text = "费用发票";
            this.chkbExpenceInvoice.UseVisualStyleBackColor = true;
            this.chkbExpenceInvoice.Visible = false;
            // 
            // chkbSalesExInvoiceOut
            // 
            this.chkbSalesExInvoiceOut.AutoSize = true;
            this.chkbSalesExInvoiceOut.Location = new System.Drawing.Point(192, 167);
            this.chkbSalesExInvoiceOut.Name = "chkbSalesExInvoiceOut";
            this.chkbSalesExInvoiceOut.Size = new System.Drawing.Size(96, 16);
            this.chkbSalesExInvoiceOut.TabIndex = 8;
            this.chkbSalesExInvoiceOut.Text = "销售费用发票";
            this.chkbSalesExInvoiceOut.UseVisualStyleBackColor = true;
            this.chkbSalesExInvoiceOut.Visible = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConfirm.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnConfirm.Location = new System.Drawing.Point(304, 150);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(65, 33);
            this.btnConfirm.TabIndex = 7;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnCancel.Location = new System.Drawing.Point(387, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 33);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblNotes2
            // 
            this.lblNotes2.AutoSize = true;
            this.lblNotes2.ForeColor = System.Drawing.Color.Red;
            this.lblNotes2.Location = new System.Drawing.Point(4, 201);
            this.lblNotes2.Name = "lblNotes2";
            this.lblNotes2.Size = new System.Drawing.Size(227, 12);
            this.lblNotes2.TabIndex = 9;
            this.lblNotes2.Text = "*建议对发票进行勾稽，以提高预测准确性";
            // 
            // gpbOther
            // 
            this.gpbOther.Controls.Add(this.lblCurrency);
            this.gpbOther.Controls.Add(this.cboCurrency);
            this.gpbOther.Controls.Add(this.txtSafeAmounts);
            this.gpbOther.Controls.Add(this.lblAmount);
            this.gpbOther.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gpbOther.Location = new System.Drawing.Point(282, 6);
            this.gpbOther.Name = "gpbOther";
            this.gpbOther.Size = new System.Drawing.Size(172, 78);
            this.gpbOther.TabIndex = 2;
            this.gpbOther.TabStop = false;
            this.gpbOther.Text = "安全资金";
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(30, 23);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(29, 12);
            this.lblCurrency.TabIndex = 13;
            this.lblCurrency.Text = "币别";
            // 
            // cboCurrency
            // 
            this.cboCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCurrency.FormattingEnabled = true;
            this.cboCurrency.Location = new System.Drawing.Point(66, 20);
            this.cboCurrency.Name = "cboCurrency";
            this.cboCurrency.Size = new System.Drawing.Size(100, 20);
            this.cboCurrency.TabIndex = 12;
            this.cboCurrency.SelectedIndexChanged += new System.EventHandler(this.cboCurrency_SelectedIndexChanged);
            // 
            // txtSafeAmounts
            // 
            this.txtSafeAmounts.Location = new System.Drawing.Point(66, 50);
            this.txtSafeAmounts.Name = "txtSafeAmounts";
            this.txtSafeAmounts.Size = new System.Drawing.Size(100, 21);
            this.txtSafeAmounts.TabIndex = 1;
            this.txtSafeAmounts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSafeAmount_KeyPress);
            this.txtSafeAmounts.Leave += new System.EventHandler(this.txtSafeAmounts_Leave);
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Location = new System.Drawing.Point(30, 53);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(29, 12);
            this.lblAmount.TabIndex = 0;
            this.lblAmount.Text = "金额";
            // 
            // frmFetchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 223);
            this.Controls.Add(this.gpbOther);
            this.Controls.Add(this.chkbExpenceInvoice);
            this.Controls.Add(this.chkbDueBill);
            this.Controls.Add(this.chkbReceivableBill);
            this.Controls.Add(this.chkbSalesExInvoiceOut);
            this.Controls.Add(this.chkbSalesExpenceInvoice);
            this.Controls.Add(this.lblNotes2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.gpbFlowOut);
            this.Controls.Add(this.gpbFlowIn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFetchSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置";
            this.Load += new System.EventHandler(this.frmFetchSettings_Load);
            this.gpbFlowIn.ResumeLayout(false);
            this.gpbFlowIn.PerformLayout();
            this.gpbFlowOut.ResumeLayout(false);
            this.gpbFlowOut.PerformLayout();
            this.gpbOther.ResumeLayout(false);
            this.gpbOther.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gpbFlowIn;
        private System.Windows.Forms.GroupBox gpbFlowOut;
        private System.Windows.Forms.CheckBox chkbSalesStockOut;
        private System.Windows.Forms.CheckBox chkbSalesInvoice;
        private System.Windows.Forms.CheckBox chkbSalesExpenceInvoice;
        private System.Windows.Forms.CheckBox chkbOtherReceivableOrder;
        private System.Windows.Forms.CheckBox chkbReceivableBill;
        private System.Windows.Forms.CheckBox chkbExpenceInvoice;
        private System.Windows.Forms.CheckBox chkbPurchaseInvoice;
        private System.Windows.Forms.CheckBox chkbSalesExInvoiceOut;
        private System.Windows.Forms.CheckBox chkbDueBill;
        private System.Windows.Forms.CheckBox chkbOtherDueOrder;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblNotes2;
        private System.Windows.Forms.GroupBox gpbOther;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.TextBox txtSafeAmounts;
        private System.Windows.Forms.Label lblCurrency;		//币别
        private System.Windows.Forms.ComboBox cboCurrency;
        private System.Windows.Forms.CheckBox chkbPurchaseStockIn;
        /// <summary>
        /// Public so the opener can assign it; btnConfirm_Click writes the chosen currency ID and
        /// amount text into it.
        /// </summary>
        public ctlCapMonitor m_ctlCapMonitor=null;
        /// <summary>
        /// Null until DataInit runs, which is what cboCurrency_SelectedIndexChanged tests. Its
        /// dicSafeAmount maps currency ID to amount text and is the in-memory store that
        /// SetSafeAmount edits and SaveSettings writes back.
        /// </summary>
        private FetchSettingsModel fsm;

        private void DataInit()
        {
            ///设置参数
            fsm = FetchSettingsModel.GetFetchSettings();
            // Document types without a visible checkbox are reset to false rather than loaded,
            // matching what SaveSettings writes.
            chkbSalesStockOut.Checked = fsm.bSalesStockOut;
            chkbSalesInvoice.Checked = fsm.bSalesInvoice;
            chkbSalesExpenceInvoice.Checked = false;
            chkbOtherReceivableOrder.Checked = fsm.bOtherReceivableOrder;
            chkbReceivableBill.Checked = false;
            chkbPurchaseStockIn.Checked = fsm.bPurchaseStockIn;
            chkbPurchaseInvoice.Checked = fsm.bPurchaseInvoice;
            // Unlike the other hidden types, this one takes the stored value, but SaveSettings
            // still writes false for it, so the stored value is not kept.
            chkbExpenceInvoice.Checked = fsm.bExpenceInvoice;
            chkbSalesExInvoiceOut.Checked = false;
            chkbOtherDueOrder.Checked = fsm.bOtherDueOrder;
            chkbDueBill.Checked = false;
            // Must run after fsm is assigned, since filling the currency list triggers the handler
            // that reads fsm.
            initCurrency();
        }

        /// <summary>
        /// Only delegates to GetBiBie, which must run after fsm is assigned.
        /// </summary>
        private void initCurrency()
        {
            GetBiBie();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            //保存
            if (SaveSettings())
            {
                // Passes the chosen currency ID and the raw amount text to the monitor only after
                // a successful save; m_ctlCapMonitor must be set by the caller before the dialog
                // is shown.
                m_ctlCapMonitor.strFetchCurrencyID = ((ComboBoxItem)cboCurrency.SelectedItem).Value;
                // Passes the raw box text, not the value SetSafeAmount stored. A blank box
                // therefore gives the monitor an empty string while the dictionary holds "0".
                m_ctlCapMonitor.strFetchSafeAmounts = txtSafeAmounts.Text;

                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No save happens here, but an amount already written when the amount box lost focus
            // stays saved.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The three checks run in order; each can only set Handled to true, and none sets it back,
        /// so any one of them refusing a key is final.
        /// </summary>
        private void txtSafeAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, backspace and '.' pass; every other key is swallowed by setting
            // Handled.
            if ((e.KeyChar < '0' || e.KeyChar > '9')
                && e.KeyChar != 8 //退格
                && (e.KeyChar != '.'))
                e.Handled = true;

            // Blocks a second decimal point, so "12.5" can be typed but "12.5." cannot; the check
            // reads the whole text, not the caret position.
            if (this.txtSafeAmounts.Text.IndexOf('.') >= 0
                && e.KeyChar == '.')
                e.Handled = true;

            // Caps the trimmed text at 51 characters: a key is refused once text plus one more
            // character would exceed 51, so at 51 characters only backspace gets through. Pasted
            // text bypasses this and the digit filter above, since only KeyPress is checked.
            if ((txtSafeAmounts.Text.Trim() + "1").Length > 51
                && e.KeyChar != 8)
                e.Handled = true;
        }

        private void cboCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (fsm != null)
            {
                ComboBoxItem cbi = cboCurrency.SelectedItem as ComboBoxItem;
                // Shows the stored amount for the newly chosen currency, or clears the box when
                // none is stored or settings are not loaded yet; this handler runs while GetBiBie
                // fills the list, before fsm may be usable.
                if (fsm.dicSafeAmount.ContainsKey(cbi.Value))
                {
                    // Copies the value whose key matches the selected ID. For example, a stored
                    // pair "1" to "5000" puts 5000 in the box when currency "1" is chosen.
                    foreach (KeyValuePair<string, string> kvp in fsm.dicSafeAmount)
                    {
                        if (cbi.Value.Equals(kvp.Key) )
                        {
                            txtSafeAmounts.Text = kvp.Value;
                        }
                    }
                }
                else
                {
                    txtSafeAmounts.Text = string.Empty;
                }
            }
            else
            {
                txtSafeAmounts.Text = string.Empty;
            }
        }

        /// <summary>
        /// Leaving the amount box saves straight away, so switching currency after typing keeps the
        /// typed amount under the previous currency.
        /// </summary>
        private void txtSafeAmounts_Leave(object sender, EventArgs e)
        {
            // The result is ignored. A failed validation shows its warning and focus still moves
            // on, and an exception during storage is dropped without a message.
            SaveSettings();
        }

        /// <summary>
        /// Checks only the model passed in, not the controls. For example, with all three visible
        /// inflow boxes unchecked, the inflow warning shows and false returns before outflow is
        /// checked.
        /// </summary>
        bool validateInput(FetchSettingsModel fsModel)
        {
            bool retValue = true;
            // At least one inflow type and, below, at least one outflow type must stay checked;
            // both groups are disabled on the form, so these fire only if the loaded settings had
            // all of them off.
            if (!fsModel.bSalesStockOut && !fsModel.bSalesInvoice
                && !fsModel.bSalesExpenceInvoice && !fsModel.bOtherReceivableOrder
                && !fsModel.bReceivableBill)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("可根据实际情况设置，但必须选择至少一种流入单据类型！"), true, MessageBoxIcon.Warning);
                return false;
            }

            if (!fsModel.bPurchaseInvoice && !fsModel.bPurchaseStockIn
                && !fsModel.bExpenceInvoice && !fsModel.bSalesExpInvoiceOut
                && !fsModel.bOtherDueOrder && !fsModel.bDueBill)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("可根据实际情况设置，但必须选择至少一种流出单据类型！"), true, MessageBoxIcon.Warning);
                return false;
            }

            return retValue;
        }

        //取币别
        public void GetBiBie()
        {
            // Receives the lookup result through ref and is cleared in finally whatever path the
            // method takes.
            DataTable dtResult = null;
            try
            {
                cboCurrency.Items.Clear();
                // Entry "0" is always first and is selected by default, so a combined
                // base-currency choice exists even when the lookup returns no rows.
                cboCurrency.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("综合本位币"), "0"));
                // Setting the index fires cboCurrency_SelectedIndexChanged, so the amount box is
                // filled for entry "0" before any other currency is added.
                cboCurrency.SelectedIndex = 0;
                // A negative return code means the lookup failed.
                long fRetCode = PublicFunction.GetCurrency("0", "", ref dtResult);
                // On a lookup error or an empty result the method returns early, leaving entry
                // "0" selected.
                if (fRetCode < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Warning);
                    return;
                }

                if (dtResult == null || dtResult.Rows.Count == 0) return;

                foreach (DataRow dr in dtResult.Rows)
                {
                    // Each row supplies the display name from FName and the key from FCurrencyID.
                    // Added rows are not selected, so entry "0" stays current after loading.
                    cboCurrency.Items.Add(new ComboBoxItem(dr["FName"].ToString(), dr["FCurrencyID"].ToString()));
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as a warning, and whatever entries were added before it
                // stay in the list.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtResult = null;
            }
        }

        /// <summary>
        /// Merges the amount box into fsm.dicSafeAmount under the selected currency ID. For
        /// example, text " 1200 " stores "1200", and whitespace-only text stores "0".
        /// </summary>
        private void SetSafeAmount()
        {
            // Assumes a currency is selected; with no selection cbi is null and the lookup below
            // throws.
            ComboBoxItem cbi = cboCurrency.SelectedItem as ComboBoxItem;
            // A blank amount is stored as "0", so a currency the user has visited always gets an
            // entry rather than an empty string.
            string strAmount = "".Equals(txtSafeAmounts.Text.Trim()) ? "0" : txtSafeAmounts.Text.Trim();

            // Updates the entry for the selected currency if present, otherwise adds it; the key
            // list is copied first because a Dictionary cannot be assigned to while it is being
            // enumerated.
            if (fsm.dicSafeAmount.ContainsKey(cbi.Value))
            {
                List<string> list = new List<string>();

                foreach (KeyValuePair<string, string> kvp in fsm.dicSafeAmount)
                { 
                    list.Add(kvp.Key);
                }
                foreach (string key in list)
                {
                    if (key.Equals(cbi.Value))
                    {
                        fsm.dicSafeAmount[key] = strAmount;
                    }
                }
            }
            else
            {
                // Add cannot hit a duplicate key here, since ContainsKey has just returned false.
                fsm.dicSafeAmount.Add(cbi.Value, strAmount);
            }
        }

        private bool SaveSettings()
        {
            // A fresh model is built from the controls each time; the hidden document types are
            // forced to false here, so only the six visible checkboxes decide what is saved.
            FetchSettingsModel fsModel = new FetchSettingsModel();
            // Set to true on every save made from this dialog; what it controls is up to the
            // model.
            fsModel.bFromXJGL = true;
            fsModel.bSalesStockOut = chkbSalesStockOut.Checked;
            fsModel.bSalesInvoice = chkbSalesInvoice.Checked;
            fsModel.bSalesExpenceInvoice = false;
            fsModel.bOtherReceivableOrder = chkbOtherReceivableOrder.Checked;
            fsModel.bReceivableBill = false;
            fsModel.bPurchaseStockIn = chkbPurchaseStockIn.Checked;
            fsModel.bPurchaseInvoice = chkbPurchaseInvoice.Checked;
            fsModel.bExpenceInvoice = false;
            fsModel.bSalesExpInvoiceOut = false;
            fsModel.bOtherDueOrder = chkbOtherDueOrder.Checked;
            fsModel.bDueBill = false;

            // SetSafeAmount writes into fsm's dictionary, and fsModel then shares that same
            // dictionary, so the amount is kept in memory even when validation or saving fails
            // below.
            SetSafeAmount();
            // Both models now share one dictionary instance, so saving fsModel writes the amounts
            // of every currency entered in this session, not just the selected one.
            fsModel.dicSafeAmount = fsm.dicSafeAmount;

            // Validation runs only after the amount is merged, and any exception from
            // SaveFetchSettings is swallowed and reported as false, which keeps the dialog open on
            // confirm.
            if (validateInput(fsModel))
            {
                try
                {
                    // Writes the whole model at once: the checkbox flags and every entry in the
                    // shared amount dictionary.
                    FetchSettingsModel.SaveFetchSettings(fsModel);

                    return true;
                }
                catch (Exception)
                {
                    // The exception is dropped without a message, so the user sees the dialog stay
                    // open with no reason given.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
