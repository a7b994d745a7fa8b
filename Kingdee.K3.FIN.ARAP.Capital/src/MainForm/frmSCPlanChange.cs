/*
 * A dialog for reshaping one bill's open collection or payment plan. Load fetches the plan rows
 * and records the exchange rate, the foreign-currency scale and the sum of the open foreign
 * amounts. Editing an open amount recomputes the home-currency open amount and both planned
 * amounts from the hidden paid columns. OK collects every row and saves only when the new open
 * total equals the loaded one. Added rows start with today's date and zero paid amounts, which is
 * how a plan line is split.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.Models;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// 收付款计划调整：一张单据未结清的计划行，改日期、拆分或合并余额，合计不变时保存
    /// </summary>
    public class frmSCPlanChange : Form
    {
        /// <summary>
        /// The bill's class type, id and currency id, as strings, are set by the caller before the
        /// dialog is shown; the class type also decides whether the bill is receivable or payable.
        /// </summary>
        public string strClassTypeID = "";
        public string strInterID = "";
        public string strCurrencyID = "";
        /// <summary>
        /// 本位币内码
        /// </summary>
        public string strBWBID = "1";
        /// <summary>
        /// 本位币精度
        /// </summary>
        public string strScale = "2";

        /// <summary>
        /// 应收的单据类型；其余为应付
        /// </summary>
        private static readonly string[] ReceivableTypes = { "1000000", "1000002", "1000021", "1000500", "1000501", "1000520" };

        private Label lblBill;
        private DataGridView dgvPlan;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The rate and the foreign scale come from the first plan row. decRemainForTotal sums the
        /// open foreign amount of every loaded row and is the target that OK checks against.
        /// </summary>
        private decimal decRate = 1;
        private int intScaleFor = 2;
        private decimal decRemainForTotal = 0;

        public frmSCPlanChange()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblBill = new Label();
            this.dgvPlan = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlan)).BeginInit();
            this.SuspendLayout();
            this.lblBill.Location = new System.Drawing.Point(12, 12);
            this.lblBill.Name = "lblBill";
            this.lblBill.Size = new System.Drawing.Size(560, 20);
            this.dgvPlan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvPlan.Location = new System.Drawing.Point(12, 38);
            this.dgvPlan.Name = "dgvPlan";
            this.dgvPlan.RowHeadersWidth = 25;
            this.dgvPlan.Size = new System.Drawing.Size(560, 250);
            this.dgvPlan.Columns.Add("colARDate", "");
            this.dgvPlan.Columns.Add("colRemainFor", "");
            this.dgvPlan.Columns.Add("colRemain", "");
            this.dgvPlan.Columns.Add("colAmountFor", "");
            this.dgvPlan.Columns.Add("colAmount", "");
            this.dgvPlan.Columns.Add("colPaidFor", "");
            this.dgvPlan.Columns.Add("colPaid", "");
            this.dgvPlan.Columns["colRemain"].ReadOnly = true;
            this.dgvPlan.Columns["colAmountFor"].ReadOnly = true;
            this.dgvPlan.Columns["colAmount"].ReadOnly = true;
            this.dgvPlan.Columns["colPaidFor"].Visible = false;
            this.dgvPlan.Columns["colPaid"].Visible = false;
            this.dgvPlan.CellEndEdit += new DataGridViewCellEventHandler(this.dgvPlan_CellEndEdit);
            this.dgvPlan.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.dgvPlan_DefaultValuesNeeded);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(416, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(497, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 337);
            this.Controls.AddRange(new Control[] { this.lblBill, this.dgvPlan, this.btnOK, this.btnCancel });
            this.MinimizeBox = false;
            this.Name = "frmSCPlanChange";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmSCPlanChange_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlan)).EndInit();
            this.ResumeLayout(false);
        }

        private string strRP
        {
            // A class type in the receivable list gives R; every other class type, including an
            // empty one, is treated as payable.
            get { return ReceivableTypes.Contains(strClassTypeID) ? "R" : "P"; }
        }

        private void frmSCPlanChange_Load(object sender, EventArgs e)
        {
            this.Text = strRP == "R" ? MultiLanguage.LoadKDString("收款计划调整") : MultiLanguage.LoadKDString("付款计划调整");
            this.dgvPlan.Columns["colARDate"].HeaderText = MultiLanguage.LoadKDString("计划日期");
            this.dgvPlan.Columns["colRemainFor"].HeaderText = MultiLanguage.LoadKDString("未结金额");
            this.dgvPlan.Columns["colRemain"].HeaderText = MultiLanguage.LoadKDString("未结金额本位币");
            this.dgvPlan.Columns["colAmountFor"].HeaderText = MultiLanguage.LoadKDString("计划金额");
            this.dgvPlan.Columns["colAmount"].HeaderText = MultiLanguage.LoadKDString("计划金额本位币");
            this.btnOK.Text = MultiLanguage.LoadKDString("确定");
            this.btnCancel.Text = MultiLanguage.LoadKDString("取消");

            DataTable dtPlan = null;
            // A negative result or a missing table shows an error and leaves the grid empty, in
            // which case OK compares against a total of zero.
            if (new CSCPlanChangeModel().lngGetSCPlanData(strInterID, strClassTypeID, strCurrencyID, ref dtPlan) < 0 || dtPlan == null)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询计划出错！"), true, MessageBoxIcon.Exclamation);
                return;
            }
            if (dtPlan.Rows.Count > 0)
            {
                DataRow first = dtPlan.Rows[0];
                decRate = Util.DbDecimal(first["FExchangeRate"], 1);
                intScaleFor = (int)Util.DbDecimal(first["FScale"], 2);
                this.lblBill.Text = first["FBillNo"] + "  " + first["FCustID_DSPName"] + "  " + first["FCurrencyName"];
            }
            foreach (DataRow dr in dtPlan.Rows)
            {
                decimal remainFor = Util.DbDecimal(dr["FRemainAmountFor"], 0);
                decimal remain = Util.DbDecimal(dr["FRemainAmount"], 0);
                decRemainForTotal += remainFor;
                // The hidden paid columns hold the planned amount minus the open amount. For
                // example, planned 1000 and open 300 store 700 as paid, so later edits rebuild the
                // planned amount as paid plus the new open amount.
                this.dgvPlan.Rows.Add(Util.DbDateTime(dr["FARDate"]).ToString("yyyy-MM-dd"), remainFor, remain,
                    Util.DbDecimal(dr["FAmountFor"], 0), Util.DbDecimal(dr["FAmount"], 0),
                    Util.DbDecimal(dr["FAmountFor"], 0) - remainFor, Util.DbDecimal(dr["FAmount"], 0) - remain);
            }
        }

        private void dgvPlan_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["colARDate"].Value = DateTime.Today.ToString("yyyy-MM-dd");
            e.Row.Cells["colPaidFor"].Value = 0m;
            e.Row.Cells["colPaid"].Value = 0m;
        }

        /// <summary>
        /// 改了未结金额，重算本位币和计划金额
        /// </summary>
        private void dgvPlan_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvPlan.Columns[e.ColumnIndex].Name != "colRemainFor")
            {
                return;
            }
            DataGridViewRow row = this.dgvPlan.Rows[e.RowIndex];
            decimal remainFor;
            // An entry that does not parse leaves remainFor at 0, so the row becomes zero open and
            // its planned amount equals its paid amount.
            decimal.TryParse(Convert.ToString(row.Cells["colRemainFor"].Value), out remainFor);
            remainFor = Math.Round(remainFor, intScaleFor);
            // In home currency the foreign amount is reused as is. Otherwise it is converted at
            // the bill's rate and rounded to strScale; for example, 100.00 at rate 6.5 gives
            // 650.00.
            decimal remain = strCurrencyID == strBWBID ? remainFor : Math.Round(remainFor * decRate, int.Parse(strScale));
            row.Cells["colRemainFor"].Value = remainFor;
            row.Cells["colRemain"].Value = remain;
            row.Cells["colAmountFor"].Value = Util.DbDecimal(row.Cells["colPaidFor"].Value, 0) + remainFor;
            row.Cells["colAmount"].Value = Util.DbDecimal(row.Cells["colPaid"].Value, 0) + remain;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This commits the cell being edited, which raises CellEndEdit, so that value is
            // recomputed and counted in the total.
            this.dgvPlan.EndEdit();
            List<Dictionary<string, string>> lstPlan = new List<Dictionary<string, string>>();
            decimal total = 0;
            foreach (DataGridViewRow row in this.dgvPlan.Rows)
            {
                // The blank placeholder row is skipped; an added row is counted once it holds
                // values.
                if (row.IsNewRow)
                {
                    continue;
                }
                DateTime date;
                if (!DateTime.TryParse(Convert.ToString(row.Cells["colARDate"].Value), out date))
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("计划日期不正确！"), true, MessageBoxIcon.Exclamation);
                    return;
                }
                // Only foreign amounts are summed; home-currency amounts are not checked against
                // anything.
                total += Util.DbDecimal(row.Cells["colRemainFor"].Value, 0);
                Dictionary<string, string> plan = new Dictionary<string, string>();
                plan.Add("strClassTypeID", strClassTypeID);
                plan.Add("strInterID", strInterID);
                plan.Add("colARDate", date.ToString("yyyy-MM-dd"));
                plan.Add("colAmount", Util.DbDecimal(row.Cells["colAmount"].Value, 0).ToString());
                plan.Add("colAmountFor", Util.DbDecimal(row.Cells["colAmountFor"].Value, 0).ToString());
                plan.Add("colRemain", Util.DbDecimal(row.Cells["colRemain"].Value, 0).ToString());
                plan.Add("colRemainFor", Util.DbDecimal(row.Cells["colRemainFor"].Value, 0).ToString());
                lstPlan.Add(plan);
            }
            // For example, loaded rows of 300 and 200 give 500. Splitting the 300 into 100 and 150
            // gives 450, so the save is refused and both totals are shown.
            if (total != decRemainForTotal)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("调整后的未结金额合计%1必须等于调整前的%2！", total, decRemainForTotal), true, MessageBoxIcon.Exclamation);
                return;
            }
            // The list holds every kept row, each tagged with the bill's class type and id,
            // including rows the user did not touch.
            if (new CSCPlanChangeModel().lngUpdateSCPlanData(strRP, lstPlan) < 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("保存计划出错！"), true, MessageBoxIcon.Exclamation);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
