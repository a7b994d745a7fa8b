/*
 * Dialog for entering a rebate amount against one row or a whole invoice. The caller must call
 * SetData first to supply the row index, the rebatable amount excluding tax, its tax and the
 * rebate type. btn_ok_Click checks the entered figure against those values. It then raises
 * AddRebateRowEvent or AddEntireRebateEvent depending on the stored type.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 返利：输入单行或整单的返利金额（含税或不含税），不超过可返利的金额
    /// </summary>
    public partial class frmRebate : Form
    {
        /// <summary>
        /// 单行返利：行号、返利金额、金额是否含税
        /// </summary>
        public event Action<int, string, ConstInfo.RebateAmtType> AddRebateRowEvent;

        /// <summary>
        /// 整单返利：返利金额、金额是否含税
        /// </summary>
        public event Action<string, ConstInfo.RebateAmtType> AddEntireRebateEvent;

        private int m_iIndex;
        /// <summary>
        /// The double arguments of SetData are cast to decimal here, so the limit check in
        /// btn_ok_Click compares decimals.
        /// </summary>
        private decimal m_dAmount;
        private decimal m_dTax;
        private ConstInfo.RebateType m_type;

        public frmRebate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 返利的行（整单为0）、可返利的不含税金额与税额、返利方式
        /// </summary>
        public void SetData(int index, double amount, double tax, ConstInfo.RebateType type)
        {
            m_iIndex = index;
            m_dAmount = (decimal)amount;
            m_dTax = (decimal)tax;
            m_type = type;
            // The window title follows the rebate type: RowRebate gives the single-row title, and
            // any other type gives the whole-invoice title.
            Text = MultiLanguage.LoadKDString(type == ConstInfo.RebateType.RowRebate ? "单行返利" : "整单返利", "EBO");
            tb_amount.Text = m_dAmount.ToString("0.00", CultureInfo.InvariantCulture);
            tb_tax.Text = m_dTax.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            ConstInfo.RebateAmtType amtType = rb_includeTax.Checked ? ConstInfo.RebateAmtType.IncludeTax : ConstInfo.RebateAmtType.ExcludeTax;
            // The cap depends on the selected basis. With amount 100.00 and tax 13.00, including
            // tax allows up to 113.00, and excluding tax allows up to 100.00.
            decimal max = amtType == ConstInfo.RebateAmtType.IncludeTax ? m_dAmount + m_dTax : m_dAmount;
            decimal rebate;
            // Invariant culture with NumberStyles.Number reads a dot as the decimal separator and
            // a comma as a group separator. Unparsable, zero, negative or over-cap input shows the
            // warning and keeps the dialog open.
            if (!decimal.TryParse(tb_rebate.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out rebate) || rebate <= 0 || rebate > max)
            {
                PublicFunction.ShowMessage(string.Format(MultiLanguage.LoadKDString("返利金额须大于0且不大于{0}！", "EBO"), max.ToString("0.00", CultureInfo.InvariantCulture)),
                    true, MessageBoxIcon.Warning);
                return;
            }
            // The amount is passed on as an invariant-culture string without rounding to two
            // places.
            string sRebate = rebate.ToString(CultureInfo.InvariantCulture);
            if (m_type == ConstInfo.RebateType.RowRebate)
            {
                AddRebateRowEvent?.Invoke(m_iIndex, sRebate, amtType);
            }
            else
            {
                AddEntireRebateEvent?.Invoke(sRebate, amtType);
            }
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
