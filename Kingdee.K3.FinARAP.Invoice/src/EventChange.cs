/*
 * Recomputes invoice totals after detail lines change; setControl must run first, since every
 * other method uses the controls it binds. OnNumChanged sums list rows and OnDtgNumChanged sums
 * the edit table, and both hand three sums to SetSum, which fills label Tag and Text with
 * two-decimal invariant-culture strings and spells the total in Chinese capital figures via
 * ToUpper.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Forms;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 开票界面明细与合计的联动：明细（列表或编辑表格）变动后重算合计行与价税合计。
    /// 合计标签的Tag存数值供开票取用：label_sum1.Tag 不含税金额合计，label1_sum2.Tag 税额合计，label_sum_tax2.Tag 价税合计；
    /// label_sum_tax1.Text 为价税合计大写，label1_sum2.Text 为“¥ ”加税额合计（开票时从“¥”后第二个字符取数）。
    /// </summary>
    public class EventChange
    {
        private ListViewEx m_list;
        private DataGridViewEx2 m_grid;
        private Label m_lbAmount;
        private Label m_lbTax;
        private Label m_lbTotalUpper;
        private Label m_lbTotal;

        /// <summary>
        /// 绑定当前开票界面的明细列表、编辑表格与合计标签
        /// </summary>
        public void setControl(ListViewEx list, DataGridViewEx2 grid, Label lbAmount, Label lbTax, Label lbTotalUpper, Label lbTotal)
        {
            m_list = list;
            m_grid = grid;
            m_lbAmount = lbAmount;
            m_lbTax = lbTax;
            m_lbTotalUpper = lbTotalUpper;
            m_lbTotal = lbTotal;
        }

        /// <summary>
        /// 明细列表变动：不含税金额取各行数据（Tag），金额列按当前显示（含税或不含税）合计，税额取税额列
        /// </summary>
        public void OnNumChanged()
        {
            decimal amount = 0, shown = 0, tax = 0;
            foreach (ListViewItem item in m_list.Items)
            {
                // Tag must hold Model_ItemsTag JSON text; an item without a Tag fails here.
                amount += ToDecimal(JsonHelper.JsonToObject<Model_ItemsTag>(item.Tag.ToString()).FAmount);
                shown += ToDecimal(item.SubItems[5].Text);
                tax += ToDecimal(item.SubItems[7].Text);
            }
            SetSum(amount, shown, tax);
        }

        /// <summary>
        /// 红字发票明细绑定后：合计同蓝字，金额为负
        /// </summary>
        public void OnRedBillNumChanged()
        {
            OnNumChanged();
        }

        /// <summary>
        /// 编辑表格变动：按编辑列合计
        /// </summary>
        public void OnDtgNumChanged()
        {
            decimal amount = 0, tax = 0;
            foreach (DataRow dr in m_grid.GetEditedTable().Rows)
            {
                amount += ToDecimal(dr["FOPInvStdAmount_Edit"].ToString());
                tax += ToDecimal(dr["FOPInvStdTaxAmount_Edit"].ToString());
            }
            // The grid has no separate shown amount, so the untaxed sum fills both the Tag and the
            // text.
            SetSum(amount, amount, tax);
        }

        /// <summary>
        /// 插入或删除行后重排隔行底色
        /// </summary>
        public void ListViewColorChange()
        {
            foreach (ListViewItem item in m_list.Items)
            {
                item.BackColor = item.Index % 2 == 0 ? Color.FromArgb(220, 230, 240) : m_list.BackColor;
            }
        }

        private void SetSum(decimal amount, decimal shown, decimal tax)
        {
            // Tax is added to the untaxed amount, never the shown one: 100.00 and 13.00 give
            // 113.00.
            decimal total = amount + tax;
            m_lbAmount.Tag = amount.ToString("0.00", CultureInfo.InvariantCulture);
            m_lbAmount.Text = "¥ " + shown.ToString("0.00", CultureInfo.InvariantCulture);
            m_lbTax.Tag = tax.ToString("0.00", CultureInfo.InvariantCulture);
            m_lbTax.Text = "¥ " + m_lbTax.Tag;
            m_lbTotal.Tag = total.ToString("0.00", CultureInfo.InvariantCulture);
            m_lbTotal.Text = "¥ " + m_lbTotal.Tag;
            m_lbTotalUpper.Text = ToUpper(total);
        }

        private static decimal ToDecimal(string sNum)
        {
            decimal d;
            // NumberStyles.Number takes a sign, a dot and comma separators but not ¥; null or
            // unparseable text counts as 0.
            return decimal.TryParse(sNum, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>
        /// 金额大写，如 1200.50 为“壹仟贰佰元零伍角”，负数前加“(负数)”
        /// </summary>
        private static string ToUpper(decimal amount)
        {
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            const string units = "分角元拾佰仟万拾佰仟亿拾佰仟";
            // Absolute value in whole fen, rounded half away from zero (12.345 gives "1235");
            // units covers 14 positions, so amounts must stay below one trillion yuan.
            string fen = ((long)Math.Round(Math.Abs(amount) * 100, MidpointRounding.AwayFromZero)).ToString();
            // Anything rounding to zero fen, e.g. -0.004, gives 零元整 with no sign prefix.
            if (fen == "0")
            {
                return "零元整";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            bool zero = false;
            for (int i = 0; i < fen.Length; i++)
            {
                int d = fen[i] - '0';
                int u = fen.Length - 1 - i;
                if (d != 0)
                {
                    sb.Append(zero ? "零" : "").Append(digits[d]).Append(units[u]);
                    zero = false;
                    continue;
                }
                // 元、万、亿位为0时，该段有数才写段名
                if ((u == 2 && sb.Length > 0) || ((u == 6 || u == 10) && fen.Substring(Math.Max(0, i - 3), Math.Min(4, i + 1)).Trim('0').Length > 0))
                {
                    // For 万 and 亿 the check covers the four digits ending here, this one and the
                    // three above it, so the unit is dropped only when that whole group is zero.
                    sb.Append(units[u]);
                }
                // A zero run after written text becomes one 零 before the next non-zero digit.
                zero = sb.Length > 0;
            }
            // 整 follows a zero 分 digit: 1005.00 gives 壹仟零伍元整, but 10.05 gives 壹拾元零伍分.
            if (fen.EndsWith("0"))
            {
                sb.Append("整");
            }
            return (amount < 0 ? "(负数)" : "") + sb;
        }
    }
}
