/*
 * A details-view ListView that shows invoice entry rows from a DataTable and lets the user edit
 * some cells in place, through a hidden TextBox laid over the double-clicked cell. LoadData keeps
 * each source DataRow in its item's Tag and names the subitems. The text handler finds the row by
 * selection, and finds quantity, price, amount, tax rate and tax by fixed subitem indexes.
 * Quantity and amount edits are checked against the original DataRow and may recompute the unit
 * price after a confirmation prompt; the handler then calls InstanceManager's OnNumChanged. A
 * ComboBox editor copies its text straight into its tagged subitem.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// ListViewEditEx
    /// </summary>
    public class ListViewEditEx : ListView
    {
        /// <summary>
        /// The one shared cell editor. Its Tag holds the subitem being edited, and it is hidden
        /// when the selection changes or the list scrolls.
        /// </summary>
        private TextBox m_tb;
        /// <summary>
        /// Combo editor; like m_tb, it keeps its target subitem in Tag.
        /// </summary>
        private ComboBox m_cb;
        /// <summary>
        /// Backing field for ReadOnly. When true, double-click opens no editor and typing in the
        /// textbox is ignored.
        /// </summary>
        private bool mReadOnly;

        private Pen linePens = new Pen(Color.FromArgb(28, 103, 209));
        Color colorLine = Color.FromArgb(28, 103, 209);
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 构造函数 
        /// </summary>
        public ListViewEditEx()
        {
            this.m_tb = new TextBox();
            this.m_cb = new ComboBox();
            this.m_tb.Multiline = false;
            this.m_tb.Visible = false;
            this.m_cb.Visible = false;
            this.m_cb.FlatStyle = FlatStyle.Flat;
            this.FullRowSelect = false;
            this.GridLines = true;
            this.Scrollable = true;
            this.MultiSelect = false;
            this.Scrollable = true;

            // The editors are child controls of the list, so Bounds taken from subitem bounds line
            // up with the list's client coordinates.
            this.Controls.Add(this.m_tb);
            this.Controls.Add(this.m_cb);
            // Details view is needed for subitems to show as columns and for HitTest to return
            // per-cell subitems.
            this.View = View.Details;
        }

        public bool ReadOnly
        {
            get { return this.mReadOnly; }
            set { this.mReadOnly = value; }
        }

        /// <summary>
        /// Appends one item per row without clearing existing items. Subitem 0 is the item's empty
        /// text, so the named subitems sit at indexes 1 to 10 (chQty 6, chUnitPrice 7, chAmount 8,
        /// chTaxRate 9, chRate 10), and the edit handler depends on that order.
        /// </summary>
        public void LoadData(DataTable dtInvEntry)
        {
            foreach (DataRow dr in dtInvEntry.Rows)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = dr;
                string taxCode = DataOperator.GetItemTaxCode(dr["FItemID36422"].ToString());
                // chOrgName and chShowName start from the same column. Only chShowName can be
                // edited, so chOrgName keeps the loaded name.
                item.SubItems.Add(dr["FItemID36436_DSPName"].ToString()).Name = "chOrgName";
                item.SubItems.Add(dr["FItemID36436_DSPName"].ToString()).Name = "chShowName";
                item.SubItems.Add(taxCode).Name = "chTaxCode";
                item.SubItems.Add(dr["FItemSpec"].ToString()).Name = "chSpec";
                item.SubItems.Add(dr["FUnitName"].ToString()).Name = "chUnit";
                item.SubItems.Add(dr["FAuxQty"].ToString()).Name = "chQty";
                item.SubItems.Add(dr["FAuxPrice"].ToString()).Name = "chUnitPrice";
                item.SubItems.Add(dr["FAmount"].ToString()).Name = "chAmount";
                item.SubItems.Add(dr["FTaxRate"].ToString()).Name = "chTaxRate";
                item.SubItems.Add(dr["FTaxAmount"].ToString()).Name = "chRate";
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// Loads only while the list is empty, so repeated calls add no duplicate rows, and a
        /// different table passed later is ignored.
        /// </summary>
        public void DisplayEdit(DataTable dtInvEntry)
        {
            if (this.Items.Count == 0)
            {
                LoadData(dtInvEntry);
            }
        }

        /// <summary>
        /// Returns when nothing is selected. Otherwise it insets the borderless textbox a few
        /// pixels inside the cell so the grid lines stay visible, remembers the subitem in Tag and
        /// focuses the box.
        /// </summary>
        private void EditItem(ListViewItem.ListViewSubItem subItem)
        {
            if (this.SelectedItems.Count <= 0)
                return;

            Rectangle rt = subItem.Bounds;
            this.m_tb.Bounds = new Rectangle(rt.Left + 2, rt.Top + 1, rt.Width - 3, rt.Height - 3);
            this.m_tb.BorderStyle = BorderStyle.None;
            this.m_tb.BringToFront();
            // Text is set before TextChanged is subscribed, and tb_Leave unsubscribes it, so
            // filling the box with the cell's text is not handled as an edit.
            this.m_tb.Text = subItem.Text;
            this.m_tb.Leave += new EventHandler(tb_Leave);
            this.m_tb.TextChanged += new EventHandler(m_tb_TextChanged);
            this.m_tb.Visible = true;
            this.m_tb.Tag = subItem;
            this.m_tb.Select();
        }

        /// <summary>
        /// Combo variant, placed at the caller's rectangle; it also requires a selection.
        /// </summary>
        private void EditItem(ListViewItem.ListViewSubItem subItem, Rectangle rt)
        {
            if (this.SelectedItems.Count <= 0)
                return;

            this.m_cb.Bounds = rt;
            this.m_cb.BringToFront();
            this.m_cb.Items.Add(subItem.Text);
            this.m_cb.Text = subItem.Text;
            this.m_cb.Leave += new EventHandler(lstb_Leave);
            this.m_cb.TextChanged += new EventHandler(m_lstb_TextChanged);
            this.m_cb.Visible = true;
            this.m_cb.Tag = subItem;
            this.m_cb.Select();
        }

        /// <summary>
        /// Hides both editors so none stays over a row that is no longer selected.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            this.m_tb.Visible = false;
            this.m_cb.Visible = false;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Uses the cursor position converted to client coordinates, because OnDoubleClick gets
            // no mouse location.
            Point p1 = this.PointToClient(Cursor.Position);
            ListViewItem.ListViewSubItem subItem = this.HitTest(p1).SubItem;
            if (subItem != null)
            {
                // Only these six columns are editable. Org name, unit price, tax rate and tax are
                // never opened for editing here.
                if (subItem.Name == "chShowName" || subItem.Name == "chSpec" || subItem.Name == "chTaxCode" || subItem.Name == "chUnit" || subItem.Name == "chQty" || subItem.Name == "chAmount")
                {
                    if (!ReadOnly)
                        EditItem(subItem);
                }
            }
            base.OnDoubleClick(e);
        }

        //滚动条滚动事件
        protected override void WndProc(ref Message m)
        {
            // Only the textbox is hidden on scroll, because its fixed Bounds would no longer match
            // the moved cell.
            if (m.Msg == 0x115 || m.Msg == 0x114)
            {
                this.m_tb.Visible = false;
            }
            base.WndProc(ref m);
        }

        #region TextBox Event

        void tb_Leave(object sender, EventArgs e)
        {
            // Unsubscribes so that the next EditItem can set Text without firing the handler; the
            // Leave subscription stays.
            m_tb.TextChanged -= new EventHandler(m_tb_TextChanged);
            ((TextBox)sender).Visible = false;
        }

        void m_tb_TextChanged(object sender, EventArgs e)
        {
            // Typing is ignored while ReadOnly is set.
            if (this.ReadOnly)
                return;

            // Acts only once EditItem has stored a subitem in Tag.
            if ((sender as TextBox).Tag is ListViewItem.ListViewSubItem)
            {
                ListViewItem.ListViewSubItem subItem = this.m_tb.Tag as ListViewItem.ListViewSubItem;
                string sOldData = "";
                double nQty = 0;
                if (subItem != null)
                {
                    // Quantity and amount text reaches the cell only when it parses as a double.
                    // Input such as a lone "-" or an empty box leaves the cell as it was and ends
                    // the handler. sOldData keeps the previous text so later checks can roll back.
                    if (subItem.Name == "chQty" || subItem.Name == "chAmount")
                    {
                        if (double.TryParse(m_tb.Text, out nQty))
                        {
                            sOldData = subItem.Text;
                            subItem.Text = this.m_tb.Text;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                        subItem.Text = this.m_tb.Text;
                }

                // The edited row is the first selected item. EditItem requires a selection, and
                // changing the selection hides the editor.
                ListView.SelectedListViewItemCollection items = this.SelectedItems;
                if (items.Count <= 0)
                    return;

                ListViewItem item = items[0];
                if (subItem != null && subItem.Name == "chQty")
                {
                    // Index 6 is the quantity column in the order LoadData builds, so this parse reads
                    // the edited quantity.
                    nQty = double.Parse(item.SubItems[6].Text);  //明细分录数量
                    // The shown price goes through double before the cast to decimal.
                    decimal price = (decimal)double.Parse(item.SubItems[7].Text);//获取系统单价
                    decimal priceNew = 1;   //修改后的单价
                    // The limit comes from the original DataRow in Tag, not from the cell, so
                    // earlier edits cannot raise it.
                    double nOrigQty = double.Parse((item.Tag as DataRow)["FAuxQty"].ToString());
                    // A quantity larger in magnitude than the original, or zero, restores the
                    // previous cell text. The textbox still shows what was typed.
                    if (Math.Abs(nQty) > Math.Abs(nOrigQty))
                    {
                        subItem.Text = sOldData;
                        return;
                    }
                    else if (nQty == 0)
                    {
                        subItem.Text = sOldData;
                        return;
                    }
                    else
                    {
                        // The amount stays fixed and the price becomes amount / quantity, rounded
                        // to 8 places. Example: amount 100 at quantity 10 and price 10, edited to
                        // quantity 4, gives 25.00000000.
                        priceNew = DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(item.SubItems[8].Text) / nQty), 8);
                    }
                    // Decimal equality ignores scale, so 10 and 10.00000000 compare equal and no
                    // prompt appears.
                    if (priceNew != price)
                    {
                        // OK writes the new price with the invariant culture; Cancel restores the
                        // old quantity. Both paths go on to OnNumChanged.
                        if (System.Windows.Forms.MessageBox.Show("单价发生了改变确定要更改吗?", "金蝶提示", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            item.SubItems[7].Text = priceNew.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            subItem.Text = sOldData;
                        }
                    }
                }
                else if (subItem != null && subItem.Name == "chAmount")
                {
                    nQty = double.Parse(item.SubItems[6].Text);  //明细分录数量
                    DataRow drEntry = (item.Tag as DataRow);
                    // The newly typed amount is compared with the row's original FAmount, not with
                    // the previous cell text.
                    double nEntryAmount = double.Parse(subItem.Text);
                    double nAmount = double.Parse(drEntry["FAmount"].ToString());
                    decimal price = (decimal)double.Parse(item.SubItems[7].Text);//获取系统单价
                    decimal priceNew = 1;   //修改后的单价
                    // An amount larger in magnitude than the original is restored silently; zero
                    // is restored with a message box.
                    if (Math.Abs(nEntryAmount) > Math.Abs(nAmount))//大于原来金额
                    {
                        subItem.Text = sOldData;
                        return;
                    }
                    else if (nEntryAmount == 0)
                    {
                        subItem.Text = sOldData;//恢复原来值
                        System.Windows.Forms.MessageBox.Show("修改金额不可为0，若需修改为0，请进行删除", "金蝶提示");
                        return;
                    }
                    // When the quantity is 0, priceNew stays 1. Math.Round here uses the default
                    // to-even rounding, not AwayFromZero. Example: quantity 10, amount 80 gives 8.
                    if (nQty != 0)
                    {
                        priceNew = Math.Round((decimal)(double.Parse(item.SubItems[8].Text) / nQty), 8);
                    }
                    // Both answers return here, so for an amount edit, tax recalculation and
                    // OnNumChanged run only when the price is unchanged.
                    if (priceNew != price)
                    {
                        if (System.Windows.Forms.MessageBox.Show("单价发生了改变确定要更改吗?", "金蝶提示", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            item.SubItems[7].Text = priceNew.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            return;
                        }
                        else
                        {
                            subItem.Text = sOldData;
                            return;
                        }
                    }
                    else
                    {
                        // Tax = amount × rate / 100, rounded to 2 places. Example: amount 80 at
                        // rate 13 gives 10.40 in chRate.
                        item.SubItems[10].Text = Math.Round((decimal)(double.Parse(item.SubItems[8].Text) * (double.Parse(item.SubItems[9].Text) / 100)), 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                // Reached after quantity edits, after other text columns, and after amount edits
                // whose price did not change.
                InstanceManager.getInstance().OnNumChanged();
            }
        }
        #endregion

        #region ListBox Event
        void lstb_Leave(object sender, EventArgs e)
        {
            // Unlike tb_Leave, this does not hide the combo; OnSelectedIndexChanged does.
            m_cb.TextChanged -= new EventHandler(m_lstb_TextChanged);

        }
        /// <summary>
        /// Copies the text straight to the subitem, with no ReadOnly check or number validation.
        /// </summary>
        void m_lstb_TextChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox) && ((sender as ComboBox).Tag is ListViewItem.ListViewSubItem))
            {
                (m_cb.Tag as ListViewItem.ListViewSubItem).Text = m_cb.Text;
            }
        }
        #endregion
        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
