/*
 * A dialog that writes one invoice number and an optional date onto a set of invoices and
 * opening-balance bills. The caller fills the public fields before showing it. Load copies the
 * previous number and date into the controls. OK writes them with one UPDATE per table and then
 * closes with DialogResult.OK. If an exception is raised, its message is shown and the dialog
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// 税控发票：录入选中单据的税控发票号码和日期（销售发票或采购发票，以及期初数据）
    /// </summary>
    public class frmEnsureInvoice : Form
    {
        /// <summary>
        /// 发票内码，带引号逗号分隔，如 '7','9'（R 为 ICSale，P 为 ICPurchase）
        /// </summary>
        public string strInterID = "";

        /// <summary>
        /// 期初数据内码，带引号逗号分隔（t_rp_BegData）
        /// </summary>
        public string strBegInterID = "";

        /// <summary>
        /// 上次录入的发票号码
        /// </summary>
        public string strInvNo = "";

        /// <summary>
        /// 上次录入的发票日期
        /// </summary>
        public string strInvDate = "";

        /// <summary>
        /// R 应收，P 应付
        /// </summary>
        public string strRP = "R";

        private Label lblInvNo;
        private TextBox txtInvNo;
        private Label lblInvDate;
        private DateTimePicker dtpInvDate;
        private Button btnOK;
        private Button btnCancel;

        public frmEnsureInvoice()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInvNo = new Label();
            this.txtInvNo = new TextBox();
            this.lblInvDate = new Label();
            this.dtpInvDate = new DateTimePicker();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblInvNo.Location = new System.Drawing.Point(20, 23);
            this.lblInvNo.Size = new System.Drawing.Size(90, 20);
            this.txtInvNo.Location = new System.Drawing.Point(115, 20);
            this.txtInvNo.Name = "txtInvNo";
            this.txtInvNo.Size = new System.Drawing.Size(180, 21);
            this.lblInvDate.Location = new System.Drawing.Point(20, 58);
            this.lblInvDate.Size = new System.Drawing.Size(90, 20);
            this.dtpInvDate.Format = DateTimePickerFormat.Custom;
            this.dtpInvDate.CustomFormat = "yyyy-MM-dd";
            this.dtpInvDate.ShowCheckBox = true;
            this.dtpInvDate.Location = new System.Drawing.Point(115, 55);
            this.dtpInvDate.Name = "dtpInvDate";
            this.dtpInvDate.Size = new System.Drawing.Size(180, 21);
            this.btnOK.Location = new System.Drawing.Point(130, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(220, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 145);
            this.Controls.AddRange(new Control[] { this.lblInvNo, this.txtInvNo, this.lblInvDate, this.dtpInvDate, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnsureInvoice";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmEnsureInvoice_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmEnsureInvoice_Load(object sender, EventArgs e)
        {
            this.Text = MultiLanguage.LoadKDString("税控发票");
            this.lblInvNo.Text = MultiLanguage.LoadKDString("发票号码");
            this.lblInvDate.Text = MultiLanguage.LoadKDString("发票日期");
            this.btnOK.Text = MultiLanguage.LoadKDString("确定");
            this.btnCancel.Text = MultiLanguage.LoadKDString("取消");
            this.txtInvNo.Text = strInvNo;
            DateTime invDate;
            // 没有上次的日期时，日期不勾选，保存为空
            this.dtpInvDate.Checked = DateTime.TryParse(strInvDate, out invDate);
            // When the box is unchecked, today is only a display value; the parsed date is shown
            // only when parsing succeeded.
            this.dtpInvDate.Value = this.dtpInvDate.Checked ? invDate : DateTime.Today;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                object invNo = this.txtInvNo.Text.Trim();
                // Only the date part is kept, so the time of day is dropped; an unchecked box
                // passes null as the date value.
                object invDate = this.dtpInvDate.Checked ? (object)this.dtpInvDate.Value.Date : null;
                AccessFromCom access = new AccessFromCom();
                // Either id list may be empty. Each non-empty list gets its own update, invoices
                // first, and both updates receive the same number and date.
                if (!string.IsNullOrEmpty(strInterID))
                {
                    // Only "P" selects the purchase invoice table; any other strRP value,
                    // including an empty one, writes to sales invoices.
                    SaveInvoice(access, strRP == "P" ? "ICPurchase" : "ICSale", strInterID, invNo, invDate);
                }
                if (!string.IsNullOrEmpty(strBegInterID))
                {
                    SaveInvoice(access, "t_rp_BegData", strBegInterID, invNo, invDate);
                }
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 写一张表里这些单据的 FJSBillNo、FJSDate
        /// </summary>
        private static void SaveInvoice(AccessFromCom access, string table, string quotedIds, object invNo, object invDate)
        {
            // The number and date take marks {0} and {1}, so the ids are numbered from {2} upward.
            List<object> values = new List<object> { invNo, invDate };
            List<string> marks = new List<string>();
            foreach (string id in quotedIds.Split(','))
            {
                // Each id is trimmed of spaces and single quotes before parsing; for example,
                // "'7','9'" becomes 7 and 9 at marks {2} and {3}. A piece that is not numeric
                // throws FormatException, which the caller's catch shows.
                values.Add(long.Parse(id.Trim().Trim('\'')));
                marks.Add("{" + (values.Count - 1) + "}");
            }
            // Only the table name is spliced into the text, giving for example "... WHERE FInterID
            // IN ({2},{3})"; the ids, number and date travel as values.
            access.UpdateExecute("UPDATE " + table + " SET FJSBillNo = {0}, FJSDate = {1} WHERE FInterID IN (" + string.Join(",", marks.ToArray()) + ")", values.ToArray());
        }
    }
}
