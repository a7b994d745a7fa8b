/*
 * Edits a copy of the invoice entry table in a grid built from m_cols, after DisplayEdit copies
 * and binds it. Each edit, delete or bulk fill ends in Changed, which validates quantities, raises
 * DgvEvent, and has InstanceManager.getInstance() recompute totals via OnDtgNumChanged. A quantity
 * edit first rescales the row's amounts by its ratio to the original quantity.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 开票界面的编辑表格：编辑待开票分录的*_Edit列（名称、规格型号、单位、数量、税收分类编码），
    /// 改数量时金额、税额、折扣额按原分录同比例变动（单价不变）。编辑的是分录表的副本，确定后由GetEditedTable取回。
    /// </summary>
    public class DataGridViewEx2 : DataGridView
    {
        /// <summary>
        /// 校验结果：空串为通过，否则为提示
        /// </summary>
        public event Action<string> DgvEvent;

        /// <summary>
        /// Null until DisplayEdit; a copy, so the caller's table is left as passed.
        /// </summary>
        private DataTable m_dt;

        /// <summary>
        /// 列：字段、标题、可编辑、含税显示时可见（null为两种都显示）
        /// </summary>
        private static readonly object[,] m_cols = new object[,]
        {
            { "FMaterialName_Edit", "货物或应税劳务、服务名称", true, null },
            { "FSpecModelName_Edit", "规格型号", true, null },
            { "FUnitName_Edit", "单位", true, null },
            { "FOPInvQty_Edit", "数量", true, null },
            { "FAuxPrice_Edit", "单价（不含税）", false, false },
            { "FOPInvStdAmount_Edit", "金额（不含税）", false, false },
            { "FPrice_Edit", "单价（含税）", false, true },
            { "FOPInvStdAmountInTax_Edit", "金额（含税）", false, true },
            { "FTaxRate", "税率%", false, null },
            { "FOPInvStdTaxAmount_Edit", "税额", false, null },
            { "FOPInvStdAmtDiscount_Edit", "折扣额", false, null },
            { "FTaxCode_Edit", "税收分类编码", true, null }
        };

        public DataGridViewEx2()
        {
            // Columns come only from m_cols; otherwise binding would add one per table field.
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersWidth = 24;
            for (int i = 0; i < m_cols.GetLength(0); i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = col.DataPropertyName = (string)m_cols[i, 0];
                col.HeaderText = MultiLanguage.LoadKDString((string)m_cols[i, 1], "EBO");
                col.ReadOnly = !(bool)m_cols[i, 2];
                // Shown unless the fourth cell is true, so the tax-inclusive price and amount
                // start hidden.
                col.Visible = !true.Equals(m_cols[i, 3]);
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                Columns.Add(col);
            }
            CellValueChanged += OnCellValueChanged;
        }

        /// <summary>
        /// 显示待开票分录。客户、折扣是否含税已体现在分录的金额中；批次合入规格型号（合并方式32）时规格型号不可改。
        /// </summary>
        public void DisplayEdit(DataTable dtInvEntry, string sCustomerId, bool bAmtDiscountInTax, bool bSpecWithBatch)
        {
            m_dt = dtInvEntry.Copy();
            // Set on every display, so a later call without batch merge makes the column editable
            // again.
            Columns["FSpecModelName_Edit"].ReadOnly = bSpecWithBatch;
            DataSource = m_dt;
        }

        /// <summary>
        /// 单价、金额在不含税与含税之间切换显示
        /// </summary>
        public void SwitchPrice()
        {
            foreach (string name in new[] { "FAuxPrice_Edit", "FOPInvStdAmount_Edit", "FPrice_Edit", "FOPInvStdAmountInTax_Edit" })
            {
                // Exactly one pair starts visible, so flipping all four swaps the pairs; calling
                // twice restores the view.
                Columns[name].Visible = !Columns[name].Visible;
            }
        }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        public void DeleteLine()
        {
            // Commits an open cell edit so m_dt holds it before rows are removed.
            EndEdit();
            // Distinct keeps a row with several selected cells from being removed twice.
            foreach (DataRow dr in SelectedCells.Cast<DataGridViewCell>().Select(c => ((DataRowView)Rows[c.RowIndex].DataBoundItem).Row).Distinct().ToList())
            {
                m_dt.Rows.Remove(dr);
            }
            Changed();
        }

        /// <summary>
        /// 批量填充：当前单元格的值填到该列的所有行（名称、规格型号、单位、税收分类编码）
        /// </summary>
        public void MultiChange()
        {
            EndEdit();
            // No current cell, a read-only column or the quantity column leaves everything
            // unchanged.
            if (CurrentCell == null || CurrentCell.ReadOnly || Columns[CurrentCell.ColumnIndex].Name == "FOPInvQty_Edit")
            {
                return;
            }
            string name = Columns[CurrentCell.ColumnIndex].Name;
            object value = ((DataRowView)CurrentRow.DataBoundItem).Row[name];
            foreach (DataRow dr in m_dt.Rows)
            {
                dr[name] = value;
            }
            Changed();
        }

        /// <summary>
        /// 编辑后的分录表
        /// </summary>
        public DataTable GetEditedTable()
        {
            EndEdit();
            if (m_dt == null)
            {
                return new DataTable();
            }
            // When a BindingContext exists, EndCurrentEdit commits the current row's pending edit
            // to m_dt.
            BindingContext?[m_dt].EndCurrentEdit();
            return m_dt;
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header rows and other columns only revalidate; a quantity change rescales the row
            // first.
            if (e.RowIndex < 0 || Columns[e.ColumnIndex].Name != "FOPInvQty_Edit")
            {
                Changed();
                return;
            }
            DataRow dr = ((DataRowView)Rows[e.RowIndex].DataBoundItem).Row;
            decimal qty = Convert.ToDecimal(dr["FOPInvQty_Edit"]);
            // rate is the new quantity over FOPInvQty, or 0 when that is 0: 3 of 4 gives 0.75,
            // scaling 200 untaxed and 226 with tax to 150 and 169.5.
            decimal rate = Convert.ToDecimal(dr["FOPInvQty"]) == 0 ? 0 : qty / Convert.ToDecimal(dr["FOPInvQty"]);
            decimal amount = DecimalHelper.CutDecimalWithNZero(Convert.ToDecimal(dr["FOPInvStdAmount"]) * rate, 2);
            decimal amountInTax = DecimalHelper.CutDecimalWithNZero(Convert.ToDecimal(dr["FOPInvStdAmountInTax"]) * rate, 2);
            dr["FOPInvStdAmount_Edit"] = amount;
            dr["FOPInvStdAmountInTax_Edit"] = amountInTax;
            // Tax is the difference of the scaled amounts, so amount plus tax matches the
            // tax-inclusive amount.
            dr["FOPInvStdTaxAmount_Edit"] = amountInTax - amount;
            dr["FOPInvStdAmtDiscount_Edit"] = DecimalHelper.CutDecimalWithNZero(Convert.ToDecimal(dr["FOPInvStdAmtDiscount"]) * rate, 2);
            dr.EndEdit();
            Changed();
        }

        /// <summary>
        /// 校验各行并重算合计：数量须与可开票数量同号且不超过它
        /// </summary>
        private void Changed()
        {
            string sMsg = "";
            foreach (DataRow dr in m_dt.Rows)
            {
                decimal qty = Convert.ToDecimal(dr["FOPInvQty_Edit"]);
                decimal max = Convert.ToDecimal(dr["FOPInvQty"]);
                // Fails on 0, on the opposite sign to FOPInvQty, or on a larger magnitude: with
                // FOPInvQty -5, -3 passes while 3 and -6 fail.
                if (qty == 0 || Math.Sign(qty) != Math.Sign(max) || Math.Abs(qty) > Math.Abs(max))
                {
                    sMsg = string.Format(MultiLanguage.LoadKDString("第{0}行数量须在0与可开票数量{1}之间！", "EBO"), m_dt.Rows.IndexOf(dr) + 1, max);
                    // Only the first failing row, numbered from 1, is reported.
                    break;
                }
            }
            // Raised even with an empty message, and totals are recomputed whether or not
            // validation passed.
            DgvEvent?.Invoke(sMsg);
            InstanceManager.getInstance().OnDtgNumChanged();
        }
    }
}
