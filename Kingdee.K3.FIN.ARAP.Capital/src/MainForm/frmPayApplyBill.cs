/*
 * Shows the payment application rows passed in a DataTable, spreads a given total payment across
 * them in table order, lets the user tick rows and edit each row's payment amount, and on confirm
 * packs the ticked rows into KFO dictionaries in the public vctApply vector and sets DialogResult
 * to OK. The parameterized constructor supplies the table, the total, the decimal scale and the
 * mode flag, and the Load handler localizes captions before calling initData. The total text box
 * txtPayAmountForAll is shared state: initData sets it, colPayAmountForChange recomputes it from
 * ticked rows, and the checkbox mouse-up handler adjusts it by one row at a time. GetSelectedRows
 * fills lstSelRows, which btnOK_Click indexes into, and blnBei decides which dictionary key layout
 * is written.
 */
using Kingdee.K3.COMMON.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class frmPayApplyBill : Form
    {
        /// <summary>
        /// Source rows; when null or empty, initData leaves the grid and header boxes untouched.
        /// Cancel sets it back to null.
        /// </summary>
        private DataTable dtApply = null;
        /// <summary>
        /// Total still to distribute. initData subtracts each row's share from it, so after filling
        /// the grid it holds whatever could not be allocated.
        /// </summary>
        private decimal decAmountForAll = 0;
        /// <summary>
        /// Digit count appended to "N" for every amount format. initData overwrites it from each
        /// row's FScale, so afterwards it holds the last row's scale.
        /// </summary>
        private string strScale = "2";
        /// <summary>
        /// Output read by the caller after OK; btnOK_Click replaces it with a new vector on every
        /// confirm.
        /// </summary>
        public KFO.Vector vctApply = new KFO.VectorClass();
        /// <summary>
        /// Grid row indices of ticked rows, rebuilt by GetSelectedRows on each call.
        /// </summary>
        private List<int> lstSelRows = new List<int>();
        /// <summary>
        /// True selects the flat key layout in btnOK_Click. The field starts true, but the
        /// parameterized constructor's default argument sets it to false.
        /// </summary>
        private bool blnBei = true;
        public string strAnaItem = "";
        public string strCurrencyNum = "";
        public string strItemClassID = "";


        /// <summary>
        /// With this constructor dtApply stays null, so initData fills nothing.
        /// </summary>
        public frmPayApplyBill()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the arguments; the grid is filled later, when Load calls initData.
        /// </summary>
        public frmPayApplyBill(DataTable p_dtApply, decimal p_decAmountForAll, string p_strScale, bool p_blnBei = false)
        {
            InitializeComponent();
            this.dtApply = p_dtApply;
            this.decAmountForAll = p_decAmountForAll;
            this.strScale = p_strScale;
            this.blnBei = p_blnBei;
        }

        /// <summary>
        /// Captions are replaced with localized strings first, so the designer texts only show if
        /// the lookup returns them unchanged.
        /// </summary>
        private void frmPayApplyBill_Load(object sender, EventArgs e)
        {
            this.Text = MultiLanguage.LoadKDString("付款申请单");
            this.lblType.Text = MultiLanguage.LoadKDString("核算项目类别");
            this.lblItem.Text = MultiLanguage.LoadKDString("核算项目");
            this.lblCurrency.Text = MultiLanguage.LoadKDString("币别");
            this.label4.Text = MultiLanguage.LoadKDString("本次付款金额");
            this.btnOK.Text = MultiLanguage.LoadKDString("确定");
            this.btnExit.Text = MultiLanguage.LoadKDString("取消");
            this.txtHeJi.Text = MultiLanguage.LoadKDString("合计");

            this.dgvApplyBill.Columns["colSelect"].HeaderText = MultiLanguage.LoadKDString("选择");
            this.dgvApplyBill.Columns["colApplyBillNo"].HeaderText = MultiLanguage.LoadKDString("付款申请单号");
            this.dgvApplyBill.Columns["colApplyDate"].HeaderText = MultiLanguage.LoadKDString("申请日期");
            this.dgvApplyBill.Columns["colAmountFor"].HeaderText = MultiLanguage.LoadKDString("金额");
            this.dgvApplyBill.Columns["colRemainAmountFor"].HeaderText = MultiLanguage.LoadKDString("余额");
            this.dgvApplyBill.Columns["colPayAmountFor"].HeaderText = MultiLanguage.LoadKDString("本次付款金额");
            this.dgvApplyBill.Columns["colPayType"].HeaderText = MultiLanguage.LoadKDString("付款类型");
            this.dgvApplyBill.Columns["colBankName"].HeaderText = MultiLanguage.LoadKDString("核算项目开户银行");
            this.dgvApplyBill.Columns["colBackAcct"].HeaderText = MultiLanguage.LoadKDString("核算项目银行账号");
            this.dgvApplyBill.Columns["colBankAcctName"].HeaderText = MultiLanguage.LoadKDString("核算项目户名");
            this.dgvApplyBill.Columns["colExplanation"].HeaderText = MultiLanguage.LoadKDString("付款理由");

            this.initData();
        }

        /// <summary>
        /// Header boxes come from the first row only, and their Tag values are read later by
        /// btnOK_Click. Each row then gets the smaller of its remaining amount and what is left of
        /// the total. For example, a total of 150 over remaining amounts 100, 80 and 60 gives
        /// payments of 100 and 50, both ticked, and 0 unticked for the last row, with a summed
        /// payment of 150.
        /// </summary>
        public void initData()
        {
            if (this.dtApply != null)
            {
                if (this.dtApply.Rows.Count > 0)
                {
                    // Clearing first keeps grid index i aligned with table row i, which the
                    // Rows[i] assignments below depend on.
                    this.dgvApplyBill.Rows.Clear();
                    int iRow = this.dtApply.Rows.Count;
                    this.txtType.Text = this.dtApply.Rows[0]["ItemClassTypeName"].ToString();
                    this.txtType.Tag = this.dtApply.Rows[0]["FItemClassID"].ToString();
                    this.txtItem.Text = this.dtApply.Rows[0]["CustomName"].ToString();
                    this.txtItem.Tag = this.dtApply.Rows[0]["FItemID"].ToString();
                    this.txtCurrency.Text = this.dtApply.Rows[0]["CurrencyName"].ToString();
                    DataRow dr = null;
                    decimal decAllRemainAmount = 0;
                    decimal decAllAmount = 0;
                    decimal decAllPayAmount = 0;
                    for (int i = 0; i < iRow; i++)
                    {
                        this.dgvApplyBill.Rows.Add();
                        dr = this.dtApply.Rows[i];
                        // Per-row scale, used for this row's formats and left in the field for
                        // later formatting.
                        strScale = dr["FScale"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colBillID"].Value = dr["FBillID"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["FID_SRC"].Value = dr["FID_SRC"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["FClassID_SRC"].Value = dr["FClassID_SRC"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colApplyBillNo"].Value = dr["FNumber"].ToString();
                        // DateTime.Parse throws FormatException if FDate's text cannot be parsed,
                        // which stops the fill partway.
                        this.dgvApplyBill.Rows[i].Cells["colApplyDate"].Value = DateTime.Parse(dr["FDate"].ToString()).ToString("yyyy-MM-dd");
                        this.dgvApplyBill.Rows[i].Cells["colFExchangerate"].Value = dr["FExchangerate"].ToString();
                        // decimal.Parse throws on empty or non-numeric text, such as a DBNull
                        // value turned into "".
                        this.dgvApplyBill.Rows[i].Cells["colAmountFor"].Value = decimal.Parse(dr["famountFor"].ToString()).ToString("N" + strScale);                        
                        this.dgvApplyBill.Rows[i].Cells["colRemainAmountFor"].Value = decimal.Parse(dr["FReadyPayAmountFor"].ToString()).ToString("N" + strScale); //余额

                        decAllRemainAmount = decAllRemainAmount + decimal.Parse(dr["FReadyPayAmountFor"].ToString());
                        decAllAmount = decAllAmount + decimal.Parse(dr["famountFor"].ToString());
                        this.dgvApplyBill.Rows[i].Cells["colAmount"].Value = decimal.Parse(dr["famount"].ToString()).ToString("N" + strScale);
                        if (decAmountForAll > decimal.Parse(dr["FReadyPayAmountFor"].ToString())) //若总付款金额>付款申请单的余额，则付款金额=付款申请单的余额，并表示该行付款申请单全部钱都已经支付了,继续做最小的付款申请单的付款
                        {
                            // Only this branch fills the hidden base-currency column, from
                            // FReadyPayAmount. Rows taking the else branch leave it empty.
                            this.dgvApplyBill.Rows[i].Cells["colPayAmount"].Value = decimal.Parse(dr["FReadyPayAmount"].ToString()).ToString("N" + strScale);
                            this.dgvApplyBill.Rows[i].Cells["colPayAmountFor"].Value = decimal.Parse(dr["FReadyPayAmountFor"].ToString()).ToString("N" + strScale);

                            decAmountForAll = decAmountForAll - decimal.Parse(dr["FReadyPayAmountFor"].ToString());
                            decAllPayAmount = decAllPayAmount + decimal.Parse(dr["FReadyPayAmountFor"].ToString());
                            this.dgvApplyBill.Rows[i].Cells["colSelect"].Value = "True";
                        }
                        else
                        {
                            // When the total equals the remaining amount exactly, this branch
                            // still pays the full remainder.
                            this.dgvApplyBill.Rows[i].Cells["colPayAmountFor"].Value = decAmountForAll.ToString("N" + strScale);
                            decAllPayAmount = decAllPayAmount + decAmountForAll;
                            // A row that receives 0 is shown but not ticked, so GetSelectedRows
                            // skips it.
                            if (decAmountForAll > 0)
                            {
                                this.dgvApplyBill.Rows[i].Cells["colSelect"].Value = "True";
                            }
                            // Once a row takes the last part of the total, every later row gets 0.
                            decAmountForAll = 0;
                        }
                        this.dgvApplyBill.Rows[i].Cells["colPayType"].Value = dr["FPayType"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colBankName"].Value = dr["FRPBank"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colBackAcct"].Value = dr["FBankAcct"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colBankAcctName"].Value = dr["FBankAcctName"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colExplanation"].Value = dr["FExplanation"].ToString();
                        this.dgvApplyBill.Rows[i].Cells["colCurrencyID"].Value = dr["FCurrencyID"].ToString();
                    }
                    // The footer shows sums over all rows, ticked or not, with the payment total
                    // only counting allocated amounts.
                    this.txtAmountForAll.Text = decAllAmount.ToString("N" + strScale);
                    this.txtPayAmountForAll.Text = decAllPayAmount.ToString("N" + strScale);
                    this.txtRemainForAll.Text = decAllRemainAmount.ToString("N" + strScale);
                }
            }
        }

        /// <summary>
        /// DialogResult is not set to OK here, so the caller should not read vctApply as a
        /// confirmed result.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.dtApply = null;
            this.Close();
        }

        /// <summary>
        /// Only warns; the hidden box's text is left as typed. The pattern also matches an empty
        /// string.
        /// </summary>
        private void txtPayAmountFor_TextChanged(object sender, EventArgs e)
        {
            Regex myreg = new Regex(@"^[0-9.,-]*$");
            if (!myreg.Match(this.txtPayAmountForHide.Text.Trim()).Success)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        /// GetSelectedRows runs again at every loop test, rescanning the grid and refilling
        /// lstSelRows. With no ticked rows the loop is skipped and OK is returned with an empty
        /// vector.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            KFO.Dictionary dic = null;
            decimal decAmountFor = 0;
            decimal decRate = 1;
            this.vctApply = new KFO.VectorClass();
            for (int i = 0; i < GetSelectedRows(); i++) // 可能有多行
            {
                // Each selected row is compared only with the previous selected row. Since
                // equality chains, this makes all selected pay types equal. On a mismatch it
                // returns before DialogResult is set, and dictionaries already added to vctApply
                // for earlier rows remain there until the next confirm starts a new vector.
                if (i > 0)
                {
                    if (this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colPayType"].Value.ToString() !=
                        this.dgvApplyBill.Rows[this.lstSelRows[i - 1]].Cells["colPayType"].Value.ToString())
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("所选付款申请单的付款类型必须一致！"), true, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                // Keys here use the "Name|Field" form. AmountFor and NowValueFor both come from
                // the row's payment amount, and Amount and NowValue are that amount times the
                // row's rate, for example 50.00 × 6.5 = 325.
                if (!this.blnBei)
                {
                    dic = new KFO.DictionaryClass();
                    object objClassID = 1000040;
                    dic.let_Value("ClassID|FClassTypeID", ref objClassID);
                    object objBillID = this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colBillID"].Value.ToString();
                    dic.let_Value("ID|FBillID", ref objBillID);
                    // The cell holds "N"-formatted text such as "1,000.00"; decimal.TryParse
                    // accepts the group separators.
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colPayAmountFor"].Value.ToString(), out decAmountFor);
                    object objDecAmountFor = decAmountFor;
                    dic.let_Value("AmountFor|FAmountFor", ref objDecAmountFor);
                    // If the rate cell is empty or unparseable, TryParse sets decRate to 0, so the
                    // base-currency amounts become 0.
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colFExchangerate"].Value.ToString(), out decRate);
                    object objNowAmount = decAmountFor * decRate;
                    dic.let_Value("Amount|FAmount", ref objNowAmount);

                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colPayAmountFor"].Value.ToString(), out decAmountFor);
                    object objDecNowValueFor = decAmountFor;
                    dic.let_Value("NowValueFor|FNowValueFor", ref objDecNowValueFor);
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colFExchangerate"].Value.ToString(), out decRate);
                    object objDecNowValue = decAmountFor * decRate;
                    dic.let_Value("NowValue|FNowValue", ref objDecNowValue);
                    this.vctApply.Add(dic);
                }
                else
                {
                    // Flat keys: payment amounts, remaining amounts, currency ID, and the item and
                    // item-class IDs and names from the header boxes. Those Tags are only set by
                    // initData when the table had rows.
                    dic = new KFO.DictionaryClass();
                    object objFClassTypeID = 1000040;
                    dic.let_Value("FClassTypeID", ref objFClassTypeID);
                    object objFBillID = this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colBillID"].Value.ToString();
                    dic.let_Value("FBillID", ref objFBillID);
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colPayAmountFor"].Value.ToString(), out decAmountFor);
                    object objFDecAmountFor = decAmountFor;
                    dic.let_Value("FNowValueFor", ref objFDecAmountFor);
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colFExchangerate"].Value.ToString(), out decRate);

                    object objFNowValue = decAmountFor * decRate;
                    dic.let_Value("FNowValue", ref objFNowValue);

                    // decAmountFor is reused for the remaining amount, and decRate still holds the
                    // rate parsed for this row just above.
                    decimal.TryParse(this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colRemainAmountFor"].Value.ToString(), out decAmountFor);
                    object objFYuEFor = decAmountFor;
                    dic.let_Value("FYuEFor", ref objFYuEFor);
                    object objFYuE = decAmountFor * decRate;
                    dic.let_Value("FYuE", ref objFYuE);
                    object objFCurrencyIDID = this.dgvApplyBill.Rows[this.lstSelRows[i]].Cells["colCurrencyID"].Value.ToString();
                    dic.let_Value("FCurrencyIDID", ref objFCurrencyIDID);
                    object objFAnaItemID = this.txtItem.Tag.ToString();
                    dic.let_Value("FAnaItemID", ref objFAnaItemID);

                    object objFAnaItemName = this.txtItem.Text.Trim();
                    dic.let_Value("FAnaItemName", ref objFAnaItemName);
                    object objFItemClassID = this.txtType.Tag.ToString();
                    dic.let_Value("FItemClassID", ref objFItemClassID);
                    object objFItemClassName = this.txtType.Text.Trim();
                    dic.let_Value("FItemClassName", ref objFItemClassName);
                    this.vctApply.Add(dic);
                }
            }
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Compares the cell text with "True". This matches both the string initData writes and the
        /// bool true the checkbox stores after a user click.
        /// </summary>
        private int GetSelectedRows()
        {
            this.lstSelRows.Clear();
            for (int i = 0; i < this.dgvApplyBill.Rows.Count; i++)
            {
                if (this.dgvApplyBill.Rows[i].Cells["colSelect"].Value != null && this.dgvApplyBill.Rows[i].Cells["colSelect"].Value.ToString() == "True")
                {
                    this.lstSelRows.Add(i);
                }
            }
            return this.lstSelRows.Count;
        }

        /// <summary>
        /// Only edits to the payment column trigger validation and a recomputed total.
        /// </summary>
        private void dgvApplyBill_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvApplyBill.Columns[e.ColumnIndex].Name == "colPayAmountFor")
            {
                this.colPayAmountForChange(e.RowIndex);
            }
        }

        /// <summary>
        /// Rejects text with anything other than digits, '.', ',' or '-', and blanks the cell.
        /// A grouped value such as "1,000.00" is accepted. Otherwise the total is recomputed from
        /// every selected row and each one is reformatted.
        /// </summary>
        private void colPayAmountForChange(int intRow)
        {
            // Rejected text blanks the cell and returns before the total is recomputed, so the
            // footer keeps its earlier value.
            Regex myreg = new Regex(@"^[0-9.,-]*$");
            if (!myreg.Match(this.dgvApplyBill.Rows[intRow].Cells["colPayAmountFor"].Value.ToString()).Success)
            {
                this.dgvApplyBill.Rows[intRow].Cells["colPayAmountFor"].Value = "";
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // This local hides the field of the same name, so the field's leftover amount is
                // not touched.
                decimal decAmountForAll = 0;
                decimal decAmountFor = 0;
                for (int i = 0; i < this.dgvApplyBill.Rows.Count; i++)
                {
                    if (this.dgvApplyBill.Rows[i].Cells["colSelect"].Value != null &&
                        this.dgvApplyBill.Rows[i].Cells["colSelect"].Value.ToString() == "True")
                    {
                        // Text that passes the pattern but is not a number, such as "1-2", parses
                        // to 0, adds nothing and is rewritten as "0.00".
                        decimal.TryParse(this.dgvApplyBill.Rows[i].Cells["colPayAmountFor"].Value.ToString(), out decAmountFor);
                        decAmountForAll = decAmountForAll + decAmountFor;
                        this.dgvApplyBill.Rows[i].Cells["colPayAmountFor"].Value = decAmountFor.ToString("N" + strScale);
                    }
                }
                this.txtPayAmountForAll.Text = decAmountForAll.ToString("N" + strScale);
            }
        }

        /// <summary>
        /// Keeps the footer total in step when a checkbox is clicked, without rescanning all rows.
        /// </summary>
        private void dgvApplyBill_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && this.dgvApplyBill.Columns[e.ColumnIndex].Name == "colSelect")
            {
                bool blnIsSel = false;
                decimal decPayAmountForAll = 0;
                decimal decAmountFor = 0;

                // If the footer text cannot be parsed, the running total starts from 0.
                decimal.TryParse(this.txtPayAmountForAll.Text.Trim(), out decPayAmountForAll);
                // EditedFormattedValue is read because the click has not yet been committed to
                // Value when the mouse comes up.
                bool.TryParse(this.dgvApplyBill.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(), out blnIsSel);
                decimal.TryParse(this.dgvApplyBill.Rows[e.RowIndex].Cells["colPayAmountFor"].Value.ToString(), out decAmountFor);

                // Ticking adds the row's payment and unticking subtracts it, for example 150.00
                // minus an unticked 50.00 gives 100.00.
                if (blnIsSel)
                {
                    decPayAmountForAll = decPayAmountForAll + decAmountFor;
                }
                else
                {
                    decPayAmountForAll = decPayAmountForAll - decAmountFor;
                }
                this.txtPayAmountForAll.Text = decPayAmountForAll.ToString("N" + strScale);
            }
        }
    }
}
