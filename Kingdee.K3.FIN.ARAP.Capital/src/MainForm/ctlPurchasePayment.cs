/*
 * Shows a purchase-payment planning grid with one row per payment-plan line from
 * CPurchasePaymentModel, treating consecutive rows with the same bill number as one bill. The menu
 * handler turns the selected bills into payment requests, payments, notes, write-offs, plan
 * changes, freezes or linked views, handing them to PublicFunction, and most actions reload the
 * grid afterwards. ShowData rebuilds the rows from the toolbar values plus the filter dialog's
 * dictionary. Selection lives in each row's hidden SelectedHide cell, which GetSelectedRows copies
 * into lstSelRows for the menu branches, and FisrtLoadData must run first to create the column
 * style object and the select-all checkbox.
 */
#pragma warning disable 108

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
	using System;
	using System.Collections.Generic;
	using System.Data;
    using System.Windows.Forms;
    using System.Drawing;
    using KFO;
    using K3TreeGridView;
    using Kingdee.K3.COMMON.Utils;
    using Kingdee.K3.COMMON.Excel;
    using Kingdee.K3.COMMON.Const;
    using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
    using Kingdee.K3.FIN.ARAP.Capital.UserStyles;
    using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
    using Kingdee.K3.FIN.ARAP.Capital.Models;

	/// <summary>
	/// A ctlCapitalPlatform page that supplies its own menu through MenuLists and handles every
	/// click in MenuClick. The filter chosen in the filter dialog is kept in dicFilterTmp and
	/// reused on each reload, while the toolbar controls (item class, item, currency, end date) are
	/// read afresh inside ShowData each time. Lists of customers, departments, employees and
	/// suppliers are cached once in the constructor, so the F7 handlers can turn the numbers a
	/// lookup returns into display names and internal IDs without another query.
	/// </summary>
	public class ctlPurchasePayment : ctlCapitalPlatform
	{

        #region 变量

        /// <summary>
        /// 列控件
        /// </summary>
        private CGridColControl m_GridColControl = new CGridColControl();

        /// <summary>
        /// 定义Grid样式
        /// </summary>
        private CPurchasePaymentStyle m_CPurchasePaymentStyle = null;

        /// <summary>
        /// //预算列开始列
        /// </summary>
        private int DateColStartIndex = 255;

        /// <summary>
        /// 服务器时间
        /// </summary>
        private DateTime m_ServerDate = DateTime.Now.Date;

        /// <summary>
        /// 可视化窗体
        /// </summary>
        private frmVisableColumn frmVisble;

        /// <summary>
        /// 菜单栏
        /// </summary>
        public MenuStrip menustrip = null;

        /// <summary>
        /// 记录过滤条件
        /// </summary>
        private Dictionary<string, string> dicFilterTmp = null;

        /// <summary>
        /// 单据类型（应付或现金）
        /// </summary>
        private string strPaymentType = "APPayment";

        /// <summary>
        /// 本位币ID
        /// </summary>
        private string strBWBID = "1";

        /// <summary>
        /// 本位币精度
        /// </summary>
        private string strScale = "2";

        /// <summary>
        /// 点击行颜色设置
        /// </summary>
        private Color colorDefaultSelected = Color.FromArgb(198, 231, 255);

        /// <summary>
        /// 超付控制参数
        /// </summary>
        private bool blnLinkUnpaidAmount = false;

        /// <summary>
        /// 汇率精度
        /// </summary>
        private List<Dictionary<string, string>> lstScale = null;

        /// <summary>
        /// 列表入选行集合
        /// </summary>
        private List<Int32> lstSelRows = new List<int>();

        /// <summary>
        /// 添加Check全选
        /// </summary>
        private CAddCheckBoxToDataGridView addCheckBox = null;

        /// <summary>
        /// 选中单据编号，以逗号分隔
        /// </summary>
        private string strSelectedBillNo = "";

        /// <summary>
        /// 供应商
        /// </summary>
        private List<string[]> lstSupplier = new List<string[]>();

        /// <summary>
        /// 部门
        /// </summary>
        private List<string[]> lstDepartment = new List<string[]>();

        /// <summary>
        /// 职员
        /// </summary>
        private List<string[]> lstEmployee = new List<string[]>();

        /// <summary>
        /// 客户
        /// </summary>
        private List<string[]> lstCustomer = new List<string[]>();

        /// <summary>
        /// 输入支付金额的最大与最小值
        /// </summary>
        private decimal decMax = 999999999999.9999999999M;
        /// <summary>
        /// Lower limit paired with decMax: twelve integer digits and ten decimals either way.
        /// ItemGrid_CellValueChanged puts back the value saved by ItemGrid_CellBeginEdit when a
        /// parsed entry falls outside these limits, so 1000000000000 is replaced while 999999999999
        /// is kept. No message is shown for an out-of-range entry.
        /// </summary>
        private decimal decMin = -999999999999.9999999999M;

        /// <summary>
        /// 支付金额保留支付更改前的值
        /// </summary>
        private decimal decAmountForOld = 0;
        //扣减前的支持金额（）
        private decimal decAmountForHide = 0;

        /// <summary>
        /// Menu and toolbar definition built once by CreateMenuList and returned by MenuLists.
        /// GetSetting and the APPayment and CashPayment branches look up entries by name through
        /// dicMenuObj, so those names must stay exactly as CreateMenuList spells them.
        /// </summary>
        private CMenuCollection mMenuList;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Tree grid with one row per payment-plan line. ShowData gives only the first row of each
        /// bill the visible BillNo, the editable amounts and the select checkbox; hidden columns
        /// such as BillNoHide, ClassTypeID, CurrencyID and DetailID are filled on every row and
        /// drive selection, validation and the menu actions.
        /// </summary>
        private K3TreeGridView.K3TreeGrid ItemGrid;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblItem;
        /// <summary>
        /// Item filter box. Text holds the comma-joined names picked through F7, Tag the matching
        /// comma-joined internal IDs, and ShowData sends only Tag as the CustomID filter, so the
        /// two must change together.
        /// </summary>
        private System.Windows.Forms.TextBox txtCustom;
        /// <summary>
        /// End-date filter. ShowData adds it only while its checkbox is ticked, and both
        /// FisrtLoadData and btnEmpty leave the box unticked, so by default no date limit applies.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Currency filter holding ComboBoxItem entries filled by GetCurrency; the leading blank
        /// entry carries the value "0", which ShowData sends as CurrencyID when it is chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCurrency;
        private System.Windows.Forms.Label lblItemType;
        /// <summary>
        /// Item class filter filled by SetItemClassType. Its selected value ("0", "1", "2", "3" or
        /// "8") picks the cached list in the F7 handlers, is sent by ShowData as ItemClassID, and
        /// index 0 disables the item box and F7 button.
        /// </summary>
        private System.Windows.Forms.ComboBox cboItemClassID;
        private System.Windows.Forms.Button btnEmpty;
        private System.Windows.Forms.Button btnF7;
        /// <summary>
        /// Timer passed by reference to PublicFunction.SetFormFocus around printing and the linked
        /// query; MenuClick disables it as soon as the called window returns.
        /// </summary>
        private System.Windows.Forms.Timer timerFocus;

        #endregion 变量

        #region 重载方法
        /// <summary>
        /// Returns the collection built by CreateMenuList in the constructor. mMenuList is assigned
        /// only there, so the check states set on its entries by GetSetting and MenuClick persist
        /// for the life of the control.
        /// </summary>
        public override CMenuCollection MenuLists
        {
            get { return mMenuList; }
        }

        #endregion

		/// <summary>
		/// InitializeComponent must run first, since every later step touches its controls. The
		/// main control is kept for the Exit branch. The lookups below fill the currency and item
		/// class combos, the base currency and its scale, the exchange-rate scales and the four
		/// cached item lists used by the F7 handlers. The grid itself stays empty until
		/// FisrtLoadData runs.
		/// </summary>
		public ctlPurchasePayment(ctlCapitalMain ctlCapitalMain)
		{
			InitializeComponent();
			this.m_ctlCapitalMain = ctlCapitalMain;
            SetControlMultiLanguage();
            CreateMenuList();

            this.ItemGrid.CellValueChanged += new DataGridViewCellEventHandler(ItemGrid_CellValueChanged);
            this.ItemGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(ItemGrid_CellBeginEdit);
            this.ItemGrid.CellClick += new DataGridViewCellEventHandler(ItemGrid_CellClick);
            // Full-row selection with light-green highlight only marks the row under the cursor;
            // the rows actually chosen for an action are tracked in SelectedHide and painted light
            // gray by the click and select-all handlers.
            this.ItemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ItemGrid.EnableHeadersVisualStyles = false;
            this.ItemGrid.RowsDefaultCellStyle.SelectionBackColor = Color.LightGreen;
            this.ItemGrid.RowsDefaultCellStyle.SelectionForeColor = Color.Black; // 修改选中行字体颜色
            this.ItemGrid.AllowUserToOrderColumns = true;
            this.txtCustom.KeyUp += new KeyEventHandler(TextBox_KeyUp);

            // The query methods called here catch their own exceptions and show a message, so the
            // constructor still finishes when one fails; their targets then stay empty or keep the
            // field defaults.
            GetCurrency();
            GetLocalCurrency();
            SetItemClassType();
            GetExchangeRateScale();
            SetSupplier();
            SetDepartment();
            SetEmployee();
            SetCustomer();
            // Overpayment-control flag for the current user; ShowData reads it again on every
            // reload.
            blnLinkUnpaidAmount = GetblnLinkUnpaidAmount();
            // Must be non-null before FisrtLoadData, because ShowData and the filter dialog
            // receive this dictionary directly and btnSearch, refresh and the menu actions all
            // reuse it.
            dicFilterTmp = new Dictionary<string, string>();
		}

        /// <summary>
        /// 点击Grid选中行触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header arrive with RowIndex -1 and are ignored before any row
            // is indexed.
            if (e.RowIndex < 0)
            {
                return;
            }

            int intRowCnt = this.ItemGrid.Rows.Count;
            int intIdx, intCnt;
            bool blnFirst;

            // Shift-click replaces the whole selection. Every row is first cleared and given back
            // the colour stored in its node Tag (white, or an alarm colour from ShowData); then
            // the bills of the grid's selected rows are marked. The visible Selected tick is
            // written only on rows that show a BillNo, because later rows of a bill hold a blank
            // text cell in that column instead of a checkbox.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                for (intIdx = 0; intIdx < intRowCnt; intIdx++)
                {
                    if (ItemGrid.Rows[intIdx].Cells["BillNo"].Value != null && !string.IsNullOrEmpty(ItemGrid.Rows[intIdx].Cells["BillNo"].Value.ToString()))
                    {
                        ItemGrid.Rows[intIdx].Cells["Selected"].Value = false;
                    }
                    ItemGrid.Rows[intIdx].Cells["SelectedHide"].Value = false;
                    ItemGrid.Rows[intIdx].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(ItemGrid.Nodes[intIdx].Tag.ToString()));
                }

                // With MultiSelect set to false in InitializeComponent, SelectedRows here holds at
                // most the clicked row, so in practice one bill is marked.
                intCnt = this.ItemGrid.SelectedRows.Count;
                if (intCnt > 0)
                {
                    for (intIdx = 0; intIdx < intCnt; intIdx++)
                    {
                        if (ItemGrid.SelectedRows[intIdx].Cells["BillNo"].Value != null && !string.IsNullOrEmpty(ItemGrid.SelectedRows[intIdx].Cells["BillNo"].Value.ToString()))
                        {
                            ItemGrid.SelectedRows[intIdx].Cells["Selected"].Value = true;
                        }
                        ItemGrid.SelectedRows[intIdx].Cells["SelectedHide"].Value = true;
                        ItemGrid.SelectedRows[intIdx].DefaultCellStyle.BackColor = Color.LightGray;
                        // blnFirst lets only the first row found for the bill receive the Selected
                        // tick; rows are scanned top to bottom, so that is the bill's first row,
                        // the only one that keeps a checkbox after HideCheckBoxCol.
                        blnFirst = true;
                        for (int i = 0; i < intRowCnt; i++)
                        {
                            // Rows are matched by BillNoHide, which ShowData fills on every row,
                            // rather than BillNo, which exists only on a bill's first row. A bill
                            // spread over rows 4, 5 and 6 is therefore marked as a whole whichever
                            // of them was clicked.
                            if (ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString()
                                    == ItemGrid.Rows[this.ItemGrid.SelectedRows[intIdx].Cells["BillNo"].RowIndex].Cells["BillNoHide"].Value.ToString())
                            {
                                if (blnFirst)
                                {
                                    ItemGrid.Rows[i].Cells["Selected"].Value = true;
                                    blnFirst = false;
                                }
                                ItemGrid.Rows[i].Cells["SelectedHide"].Value = true;
                                ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.LightGray;
                            }
                        }
                    }
                }
            }
            else
            {
                // A plain click toggles the bill: the new state is the opposite of the clicked
                // row's SelectedHide, read through Util.DBBool with false as the fallback. The
                // first click on an unselected row selects every row of its bill, and the next
                // click on any of them clears it again.
                bool blnSelected = !Util.DBBool(ItemGrid.Rows[e.RowIndex].Cells["SelectedHide"].Value, false);
                blnFirst = true;
                for (intIdx = 0; intIdx < intRowCnt; intIdx++)
                {
                    if (ItemGrid.Rows[intIdx].Cells["BillNoHide"].Value.ToString()
                            == ItemGrid.Rows[e.RowIndex].Cells["BillNoHide"].Value.ToString())
                    {
                        if (blnFirst)
                        {
                            ItemGrid.Rows[intIdx].Cells["Selected"].Value = blnSelected;
                            blnFirst = false;
                        }
                        ItemGrid.Rows[intIdx].Cells["SelectedHide"].Value = blnSelected;
                        // Deselected rows get back the colour saved in their node Tag, so an
                        // overdue row keeps its alarm colour instead of turning white.
                        ItemGrid.Rows[intIdx].DefaultCellStyle.BackColor = blnSelected ? Color.LightGray : System.Drawing.Color.FromArgb(int.Parse(ItemGrid.Nodes[intIdx].Tag.ToString()));
                    }
                }

                // 重置当前单元格
                if (this.ItemGrid.Columns["PlanAPAmountFor"].Visible
                    && this.ItemGrid.Columns[e.ColumnIndex].Name != "PlanAPApplyAmountFor")
                {
                    // The current cell moves so that, with EditMode EditOnEnter, a click leads to
                    // the editable payment amount unless the apply amount column itself was
                    // clicked; when neither amount column applies it goes to the read-only
                    // row-number column. Example: clicking the BillNo cell while PlanAPAmountFor
                    // is visible puts that row's PlanAPAmountFor cell in focus.
                    this.ItemGrid.CurrentCell = ItemGrid["PlanAPAmountFor", e.RowIndex];
                }
                else if (this.ItemGrid.Columns["PlanAPApplyAmountFor"].Visible
                    && this.ItemGrid.Columns[e.ColumnIndex].Name == "PlanAPApplyAmountFor")
                {
                    this.ItemGrid.CurrentCell = ItemGrid["PlanAPApplyAmountFor", e.RowIndex];
                }
                else
                {
                    this.ItemGrid.CurrentCell = ItemGrid["FRowIndex", e.RowIndex];
                }
            }
        }

        /// <summary>
        /// 设置可编辑单元格时,保留原来的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Saves the value shown before the user edits either amount column in decAmountForOld,
            // which ItemGrid_CellValueChanged writes back when the new entry is rejected. One
            // field serves both columns because only one cell is edited at a time.
            DataGridViewRow row = ItemGrid.Rows[e.RowIndex];

            if (this.ItemGrid.Columns[e.ColumnIndex].Name == "PlanAPAmountFor")
            {
                if (row.Cells["PlanAPAmountFor"].Value != null)
                {
                    // Cell values are formatted text such as "1,234.50"; decimal.TryParse accepts
                    // the current culture's group separators, and on failure its out parameter
                    // becomes 0, so an unreadable old value is later restored as 0.
                    decimal.TryParse(row.Cells["PlanAPAmountFor"].Value.ToString(), out decAmountForOld);
                }
                else
                {
                    decAmountForOld = 0;
                }
            }
            else if (this.ItemGrid.Columns[e.ColumnIndex].Name == "PlanAPApplyAmountFor")
            {
                if (row.Cells["PlanAPApplyAmountFor"].Value != null)
                {
                    decimal.TryParse(row.Cells["PlanAPApplyAmountFor"].Value.ToString(), out decAmountForOld);
                }
                else
                {
                    decAmountForOld = 0;
                }
            }
        }

        /// <summary>
        /// 单元格修改后，判断修改是否有效及数据的自动计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs for every change to the two amount columns, including the writes this handler
            // makes itself: each write-back of decAmountForOld or of the cap can raise the event
            // again, sending the written value through the same checks. Other columns fall through
            // both blocks untouched.
            DataGridViewRow row = ItemGrid.Rows[e.RowIndex];
            DataGridViewColumn col = ItemGrid.Columns[e.ColumnIndex];

            // Check order for the payment amount: both the cell and its hidden cap must hold a
            // value, CommonInvalid.IVNormalAmount must accept the text, only digits, dots, commas
            // and minus signs may appear, the parsed number must lie within decMin and decMax, and
            // a non-negative cap may not be exceeded. The base amount is recalculated before the
            // cap test.
            if (col.Name == "PlanAPAmountFor")
            {
                // Either cell can still be empty while a row is being filled, since ShowData
                // writes PlanAPAmountFor before PlanAPAmountForHide; nothing is checked or
                // recalculated then.
                if (row.Cells["PlanAPAmountFor"].Value == null || row.Cells["PlanAPAmountForHide"].Value == null)
                {
                    return;
                }

                // When IVNormalAmount rejects the text the old value is put back but the handler
                // does not return, so the checks below run on the restored value.
                if (!CommonInvalid.IVNormalAmount(row.Cells["PlanAPAmountFor"].Value.ToString(), true, true))
                {
                    row.Cells["PlanAPAmountFor"].Value = decAmountForOld;
                }

                // The pattern accepts an empty string and any mix of digits, '.', ',' and '-',
                // such as "1,200.50" or "-300"; text such as "1e3" or "12a" is refused with a
                // message and the previous value is restored.
                System.Text.RegularExpressions.Regex regexNumber = new System.Text.RegularExpressions.Regex("^[0-9.,-]*$");
                if (!regexNumber.Match(row.Cells["PlanAPAmountFor"].Value.ToString()).Success)
                {
                    row.Cells["PlanAPAmountFor"].Value = decAmountForOld;
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Exclamation);
                    return;
                }

                // decimal.Parse can still throw on text the pattern lets through, such as "1-2" or
                // "..", and the catch then restores the previous value and stops.
                decimal decAmount = 0;
                try
                {
                    decAmount = decimal.Parse(row.Cells["PlanAPAmountFor"].Value.ToString());
                    // Out-of-range values are replaced silently; the code then reparses the cell,
                    // which now holds decAmountForOld, and continues with that.
                    if (decAmount > decMax)
                    {
                        row.Cells["PlanAPAmountFor"].Value = decAmountForOld;
                    }
                    else if (decAmount < decMin)
                    {
                        row.Cells["PlanAPAmountFor"].Value = decAmountForOld;
                    }
                }
                catch (Exception)
                {
                    row.Cells["PlanAPAmountFor"].Value = decAmountForOld;
                    return;
                }


                // Parsed again because the checks above may have replaced the cell's value.
                decAmount = decimal.Parse(row.Cells["PlanAPAmountFor"].Value.ToString());

                if (row.Cells["PlanAPAmountFor"].Value != null && row.Cells["PlanAPAmountFor"].Value.ToString() != "")
                {
                    // Base-currency amount on the same row is the typed amount times the visible
                    // ExchangeRate: 100 at a rate of 6.5 gives 650. Only a bill's first row has an
                    // editable amount, and that row also carries ExchangeRate.
                    row.Cells["PlanAPAmount"].Value = decAmount * decimal.Parse(row.Cells["ExchangeRate"].Value.ToString());

                    decimal.TryParse(row.Cells["PlanAPAmountForHide"].Value.ToString(), out decAmountForHide);

                    //如果修改时超过最大值，不能进行保存
                    if (decAmountForHide >= 0 && decAmount > decAmountForHide)
                    {
                        // Only a non-negative cap limits the entry here; below-zero caps are left
                        // to lngInvalidAmount. Example: with a cap of 500, typing 600 shows the
                        // message with 500 and resets the cell to 500; that write can raise the
                        // event again, and 500 then passes every check.
                        PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("本期付款金额不能大于%1，请重新录入本期付款金额。", decAmountForHide), true, MessageBoxIcon.Exclamation);
                        row.Cells["PlanAPAmountFor"].Value = decAmountForHide;
                        return;
                    }
                }

            }
            // The apply amount runs the same sequence of checks, but its base amount is taken from
            // ExchangeRateHide, and after resetting to the cap it simply ends instead of returning
            // early.
            if (col.Name == "PlanAPApplyAmountFor")
            {
                if (row.Cells["PlanAPApplyAmountFor"].Value == null || row.Cells["PlanAPApplyAmountForHide"].Value == null)
                {
                    return;
                }

                if (!CommonInvalid.IVNormalAmount(row.Cells["PlanAPApplyAmountFor"].Value.ToString(), true, true))
                {
                    row.Cells["PlanAPApplyAmountFor"].Value = decAmountForOld;
                }

                System.Text.RegularExpressions.Regex regexNumber = new System.Text.RegularExpressions.Regex("^[0-9.,-]*$");
                if (!regexNumber.Match(row.Cells["PlanAPApplyAmountFor"].Value.ToString()).Success)
                {
                    row.Cells["PlanAPApplyAmountFor"].Value = decAmountForOld;
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Exclamation);
                    return;
                }

                decimal decAmount = 0;
                try
                {
                    decAmount = decimal.Parse(row.Cells["PlanAPApplyAmountFor"].Value.ToString());
                    if (decAmount > decMax)
                    {
                        row.Cells["PlanAPApplyAmountFor"].Value = decAmountForOld;
                    }
                    else if (decAmount < decMin)
                    {
                        row.Cells["PlanAPApplyAmountFor"].Value = decAmountForOld;
                    }
                }
                catch (Exception)
                {
                    row.Cells["PlanAPApplyAmountFor"].Value = decAmountForOld;
                    return;
                }

                decAmount = decimal.Parse(row.Cells["PlanAPApplyAmountFor"].Value.ToString());

                //付款申请的金额的获取方式
                row.Cells["PlanAPApplyAmount"].Value = decAmount * decimal.Parse(row.Cells["ExchangeRateHide"].Value.ToString());

                // The apply cap comes from PlanAPApplyAmountForHide, which ShowData may have
                // overwritten on a bill's first row from the linked unpaid-amount table.
                decimal.TryParse(row.Cells["PlanAPApplyAmountForHide"].Value.ToString(), out decAmountForHide);
                //如果修改时超过最大值，不能进行保存
                //可申请金额可能为负
                if (decAmountForHide >= 0 && decAmount > decAmountForHide)
                {
                    // Example: a cap of 200 and an entry of 250 shows the message with 200 and
                    // resets the cell to 200.
                    PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("本期付款申请金额不能大于%1，请重新录入本期付款申请金额。", decAmountForHide), true, MessageBoxIcon.Exclamation);
                    row.Cells["PlanAPApplyAmountFor"].Value = decAmountForHide;
                }
            }
        }

        /// <summary>
        /// 设置控件多语言显示
        /// </summary>
        private void SetControlMultiLanguage()
        {
            // Captions are replaced by what MultiLanguage.LoadKDString returns for each Chinese
            // key, overriding the literal texts assigned in InitializeComponent.
            lblItemType.Text = MultiLanguage.LoadKDString("核算项目类别:");
            lblItem.Text = MultiLanguage.LoadKDString("核算项目:");
            lblDate.Text = MultiLanguage.LoadKDString("应付截止日期:");
            btnSearch.Text = MultiLanguage.LoadKDString("查询");
            btnEmpty.Text = MultiLanguage.LoadKDString("清除");
            lblCurrency.Text = MultiLanguage.LoadKDString("币别:");
        }

		#region 事件
        /// <summary>
        /// 供应商选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnF7_Click(object sender, EventArgs e)
        {
            // F7 button handler: opens the base-data lookup for the chosen item class and turns
            // the numbers it returns into names for txtCustom.Text and internal IDs for
            // txtCustom.Tag, using the lists cached in the constructor. TextBox_KeyUp repeats the
            // same steps for the F7 key.
            List<string[]> lst = new List<string[]>();
            TextBox cboCustom;
            Button button = sender as Button;

            int intClassID = 1;
            // The class ID is the selected ComboBoxItem value from SetItemClassType: 1 customers,
            // 2 departments, 3 employees, 8 suppliers. Any other value leaves lst empty, so no
            // returned number can match; the button itself is disabled for the blank entry by
            // cboItemClassID_SelectedIndexChanged.
            intClassID = Convert.ToInt32(((ComboBoxItem)cboItemClassID.SelectedItem).Value);
            string strFilter = string.Empty;
            cboCustom = txtCustom;
            switch (intClassID)
            {
                case 1:
                    lst = lstCustomer;
                    break;
                case 2:
                    lst = lstDepartment;
                    break;
                case 3:
                    lst = lstEmployee;
                    break;
                case 8:
                    lst = lstSupplier;
                    break;
                default:
                    break;
            }

            // The lookup is built with the class ID, 210, an empty filter and 1 as the last
            // argument, where txtCustom_DoubleClick passes 0. An empty result leaves the current
            // Text and Tag untouched.
            BaseInfoLookUp baseInfo = new BaseInfoLookUp(intClassID, 210, strFilter, 1);
            string strValues = baseInfo.InvokeF7();

            if (!string.IsNullOrEmpty(strValues))
            {
                cboCustom.Text = string.Empty;
                cboCustom.Tag = null;
                // Each returned value is compared with the number at index 1 of every cached
                // entry; a match appends the name at index 0 to Text and the internal ID at index
                // 2 to Tag. Example: "01,03" against {"A","01","11"} and {"C","03","13"} gives
                // Text "A,C" and Tag "11,13" once trailing commas are cut. Appending to the null
                // Tag starts from an empty string.
                string[] Values = strValues.Split(',');
                foreach (string V in Values)
                {
                    foreach (string[] S in lst)
                    {
                        if (V.Equals(S[1]))
                        {
                            cboCustom.Text = cboCustom.Text + S[0] + ",";
                            cboCustom.Tag = cboCustom.Tag + S[2] + ",";
                        }
                    }
                }

                // Drops the single trailing comma the loop leaves; when nothing matched, Text
                // stays empty and Tag stays null.
                if (Util.DbString(cboCustom.Text, "").Length > 0 && Util.DbString(cboCustom.Text, "").LastIndexOf(',') == Util.DbString(cboCustom.Text, "").Length - 1)
                {
                    cboCustom.Text = cboCustom.Text.Remove(cboCustom.Text.Length - 1);
                }

                if (Util.DbString(cboCustom.Tag, "").Length > 0 && Util.DbString(cboCustom.Tag, "").LastIndexOf(',') == Util.DbString(cboCustom.Tag, "").Length - 1)
                {
                    cboCustom.Tag = Util.DbString(cboCustom.Tag, "").Remove(Util.DbString(cboCustom.Tag, "").Length - 1);
                }
            }
        }
            
        /// <summary>
        /// 设置快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Same lookup as btnF7_Click, started by releasing F7 in the text box. KeyData must
            // equal F7 alone, so Shift+F7 or Ctrl+F7 do nothing.
            if (e.KeyData == Keys.F7)
            {
                List<string[]> lst = new List<string[]>();
                TextBox cboCustom = sender as TextBox;

                int intClassID = 1;
                intClassID = Convert.ToInt32(((ComboBoxItem)this.cboItemClassID.SelectedItem).Value);
                string strFilter = string.Empty;
                // The cached list is chosen only when the sender is named txtCustom, the one box
                // this handler is attached to in the constructor.
                if (cboCustom.Name == "txtCustom")
                {
                    switch (intClassID)
                    {
                        case 1:
                            lst = lstCustomer;
                            break;
                        case 2:
                            lst = lstDepartment;
                            break;
                        case 3:
                            lst = lstEmployee;
                            break;
                        case 8:
                            lst = lstSupplier;
                            break;
                        default:
                            break;
                    }
                }

                BaseInfoLookUp baseInfo = new BaseInfoLookUp(intClassID, 210, strFilter, 1);
                string strValues = baseInfo.InvokeF7();
                if (!string.IsNullOrEmpty(strValues))
                {
                    cboCustom.Text = string.Empty;
                    cboCustom.Tag = null;
                    string[] Values = strValues.Split(',');
                    foreach (string V in Values)
                    {
                        foreach (string[] S in lst)
                        {
                            if (V.Equals(S[1]))
                            {
                                cboCustom.Text = cboCustom.Text + S[0] + ",";
                                cboCustom.Tag = cboCustom.Tag + S[2] + ",";
                            }
                        }
                    }

                    if (Util.DbString(cboCustom.Text, "").Length > 0 && Util.DbString(cboCustom.Text, "").LastIndexOf(',') == Util.DbString(cboCustom.Text, "").Length - 1)
                    {
                        cboCustom.Text = cboCustom.Text.Remove(cboCustom.Text.Length - 1);
                    }

                    if (Util.DbString(cboCustom.Tag, "").Length > 0 && Util.DbString(cboCustom.Tag, "").LastIndexOf(',') == Util.DbString(cboCustom.Tag, "").Length - 1)
                    {
                        cboCustom.Tag = Util.DbString(cboCustom.Tag, "").Remove(Util.DbString(cboCustom.Tag, "").Length - 1);
                    }
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 创建菜单
        /// </summary>
        private void CreateMenuList()
        {
            // Each CMenuButton gets an ID, the Name MenuClick switches on, localized text, a type
            // and a parent ID. Top-level menus use parent -1 and their items point at the parent's
            // ID, e.g. Preview (14) under File (1). Toolbar buttons are also parented to -1 with
            // the ToolButton type, and several reuse a menu item's Name, such as Writeoff,
            // PlanChange and toolFilter, so one MenuClick branch serves both. Print on the menu
            // and toolPrint on the toolbar differ in name but share a branch.
            this.mMenuList = new CMenuCollection();

            // 文件(S)
            this.mMenuList.Add(new CMenuButton(1, "File", MultiLanguage.LoadKDString("文件"), EnumMenuType.MenuButton, -1));

            this.mMenuList.Add(new CMenuButton(14, "Preview", MultiLanguage.LoadKDString("预览"), EnumMenuType.MenuButton, 1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            this.mMenuList.Add(new CMenuButton(15, "Print", MultiLanguage.LoadKDString("打印"), EnumMenuType.MenuButton, 1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            this.mMenuList.Add(new CMenuButton(16, "Export", MultiLanguage.LoadKDString("引出内部数据"), EnumMenuType.MenuButton, 1));
            this.mMenuList.Add(new CMenuButton(111, "Exit", MultiLanguage.LoadKDString("退出"), EnumMenuType.MenuButton, 1) { ImageKey = "Exit.ico" });

            // 编辑(E)
            this.mMenuList.Add(new CMenuButton(2, "Edit", MultiLanguage.LoadKDString("编辑"), EnumMenuType.MenuButton, -1));
            this.mMenuList.Add(new CMenuButton(21, "Freeze", MultiLanguage.LoadKDString("付款冻结"), EnumMenuType.MenuButton, 2));
            this.mMenuList.Add(new CMenuButton(22, "Unfreeze", MultiLanguage.LoadKDString("解冻"), EnumMenuType.MenuButton, 2));
            this.mMenuList.Add(new CMenuButton(23, "Ensureinvoice", MultiLanguage.LoadKDString("税控发票"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_dengjipinguanli.ico" });
            this.mMenuList.Add(new CMenuButton(24, "PaymentApply", MultiLanguage.LoadKDString("付款申请"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_ye_mian.ico" });
            this.mMenuList.Add(new CMenuButton(25, "Payment", MultiLanguage.LoadKDString("付款"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_mianzhidingyi.ico" });
            this.mMenuList.Add(new CMenuButton(26, "Bill", MultiLanguage.LoadKDString("票据"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_dan_ju.ico" });
            this.mMenuList.Add(new CMenuButton(27, "Writeoff", MultiLanguage.LoadKDString("核销"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_hexiao.ico" });
            this.mMenuList.Add(new CMenuButton(28, "PlanChange", MultiLanguage.LoadKDString("计划调整"), EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico" });
            this.mMenuList.Add(new CMenuButton(29, "CapMonitor", MultiLanguage.LoadKDString("资金预测"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_yuce.ico" });
            this.mMenuList.Add(new CMenuButton(30, "AlarmSetting", MultiLanguage.LoadKDString("预警设置"), EnumMenuType.MenuButton, 2));

            // 查看(V)
            this.mMenuList.Add(new CMenuButton(3, "View", MultiLanguage.LoadKDString("查看"), EnumMenuType.MenuButton, -1));
            this.mMenuList.Add(new CMenuButton(32, "mnuViewBill", MultiLanguage.LoadKDString("单据查看"), EnumMenuType.MenuButton, 3));
            this.mMenuList.Add(new CMenuButton(33, "PaymentView", MultiLanguage.LoadKDString("付款查看"), EnumMenuType.MenuButton, 3));
            this.mMenuList.Add(new CMenuButton(34, "BillView", MultiLanguage.LoadKDString("票据查看"), EnumMenuType.MenuButton, 3));
            this.mMenuList.Add(new CMenuButton(35, "CheckRecordView", MultiLanguage.LoadKDString("核销记录查看"), EnumMenuType.MenuButton, 3));
            this.mMenuList.Add(new CMenuButton(36, "APSumReportView", MultiLanguage.LoadKDString("应付汇总表查看"), EnumMenuType.MenuButton, 3));
            this.mMenuList.Add(new CMenuButton(38, "toolRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.MenuButton, 3) { ImageKey = "Refresh.ico" });
            this.mMenuList.Add(new CMenuButton(39, "toolFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.MenuButton, 3) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            this.mMenuList.Add(new CMenuButton(316, "ShowHideCol", MultiLanguage.LoadKDString("显示/隐藏列"), EnumMenuType.MenuButton, 3));

            // 选项(O)
            this.mMenuList.Add(new CMenuButton(4, "Option", MultiLanguage.LoadKDString("选项"), EnumMenuType.MenuButton, -1));
            // The two payment-mode entries are checkbox items under the payment option (41); only
            // APPayment is given the extra true argument. MenuClick and GetSetting keep exactly
            // one of them checked and mirror the choice in strPaymentType, which the Payment
            // branch reads.
            this.mMenuList.Add(new CMenuButton(41, "PurchasePayments", MultiLanguage.LoadKDString("付款"), EnumMenuType.MenuButton, 4));
            this.mMenuList.Add(new CMenuButton(411, "APPayment", MultiLanguage.LoadKDString("应付系统付款"), EnumMenuType.MenuCheckBox, 41, true));
            this.mMenuList.Add(new CMenuButton(412, "CashPayment", MultiLanguage.LoadKDString("现金系统付款"), EnumMenuType.MenuCheckBox, 41));

            // 帮助(H)
            this.mMenuList.Add(new CMenuButton(5, "Help", MultiLanguage.LoadKDString("帮助"), EnumMenuType.MenuButton, -1));
            this.mMenuList.Add(new CMenuButton(51, "HelpDoc", MultiLanguage.LoadKDString("帮助手册"), EnumMenuType.MenuButton, 5) { ShortKey = Keys.F1, ImageKey = "bangzhumulu.ico" });

            // ToolBar
            this.mMenuList.Add(new CMenuButton(91, "toolFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            this.mMenuList.Add(new CMenuButton(92, "PaymentApply", MultiLanguage.LoadKDString("付款申请"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_ye_mian.ico" });
            this.mMenuList.Add(new CMenuButton(93, "Payment", MultiLanguage.LoadKDString("付款"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_mianzhidingyi.ico" });
            this.mMenuList.Add(new CMenuButton(94, "Bill", MultiLanguage.LoadKDString("票据"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_dan_ju.ico" });
            this.mMenuList.Add(new CMenuButton(-24, "Writeoff", MultiLanguage.LoadKDString("核销"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_hexiao.ico" });
            this.mMenuList.Add(new CMenuButton(-26, "PlanChange", MultiLanguage.LoadKDString("计划调整"), EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico" });
            this.mMenuList.Add(new CMenuButton(-21, "Ensureinvoice", MultiLanguage.LoadKDString("税控发票"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_dengjipinguanli.ico" });
            this.mMenuList.Add(new CMenuButton(-211, "CapMonitor", MultiLanguage.LoadKDString("资金预测"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_yuce.ico" });
            this.mMenuList.Add(new CMenuButton(-311, "toolLianCha", MultiLanguage.LoadKDString("联查"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_lian_cha.ico" });
            this.mMenuList.Add(new CMenuButton(95, "Preview", MultiLanguage.LoadKDString("预览"), EnumMenuType.ToolButton, -1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            this.mMenuList.Add(new CMenuButton(96, "toolPrint", MultiLanguage.LoadKDString("打印"), EnumMenuType.ToolButton, -1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            this.mMenuList.Add(new CMenuButton(-38, "toolRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.ToolButton, -1) { ImageKey = "Refresh.ico" });
            this.mMenuList.Add(new CMenuButton(-111, "Exit", MultiLanguage.LoadKDString("退出"), EnumMenuType.ToolButton, -1) { ImageKey = "Exit.ico" });
            
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // 关闭窗体要保存格式
            if (m.Msg == 2)
            {
                // Before the base handler processes message 2, which the existing comment ties to
                // closing, each column's name, width, visibility and display position is queued in
                // m_CPurchasePaymentStyle. That object is created by InitialItemGridStyle during
                // FisrtLoadData, so that call must already have happened.
                foreach (DataGridViewColumn dataGridColumn in this.ItemGrid.Columns)
                {
                    m_CPurchasePaymentStyle.UpdateOneColSet(
                                                            dataGridColumn.Name,
                                                            dataGridColumn.Width,
                                                            dataGridColumn.Visible,
                                                            dataGridColumn.DisplayIndex + 10 //是考虑AccountingRecord列
                                                            );
                }

                // The queued column updates reach storage only here, in one batch; ShowHideCol
                // uses the same pair of calls after its dialog.
                m_CPurchasePaymentStyle.ExeBatchUpdateSQL();

                PublicFunction.WriteLog("AP2000", 3, MultiLanguage.LoadKDString("退出采购付款平台"));
            }

            // The base handler runs for every message after the layout save, so closing itself
            // proceeds normally.
            base.WndProc(ref m);
        }

        /// <summary>
        /// 查询按钮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Search reuses the dialog filter in dicFilterTmp; the toolbar values are read inside
            // ShowData, so any change to them takes effect here.
            ShowData(dicFilterTmp);
        }

        /// <summary>
        /// 菜单事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MenuClick(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the clicked item's Name, so a menu item and a toolbar button with the
            // same name run the same branch. mutexIdList collects every handle returned by
            // PublicFunction.BeginMutex, and each branch that takes locks passes them to
            // PublicFunction.CommitTask in its finally, so locks obtained before an early return
            // are still handed back. lstMutex records DetailIDs that could not be locked.
            long lngReturn = -1;
            // Row count taken before the switch; most branches return at once when the grid is
            // empty.
            int intRowCnt = this.ItemGrid.Rows.Count;

            //集合
            List<long> mutexIdList = new List<long>();
            List<string> lstMutex = new List<string>();

            switch (e.ClickedItem.Name)
            {
                case "Preview":
                    // Preview and Print share Print(bool): false opens a preview, true prints.
                    Print(false);
                    break;
                case "Print":
                case "toolPrint":
                    PublicFunction pf = new PublicFunction();
                    // SetFormFocus is given timerFocus and the localized caption for printing
                    // before Print runs; the timer is disabled and focus returned to this control
                    // as soon as Print returns.
                    pf.SetFormFocus(ref timerFocus, MultiLanguage.LoadKDString("打印"), null);
                    Print(true);
                    timerFocus.Enabled = false;
                    this.Focus();
                    break;
                case "Export":
                    // Export is refused with a message when PublicFunction reports no Excel
                    // installation; otherwise the grid itself is passed to ExcelExport with an
                    // empty second argument.
                    if (!PublicFunction.blnisExcelInstalled())
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("当前系统没有发现可执行的Excel文件, 如需使用Excel功能请先安装Office"), true, MessageBoxIcon.Exclamation);
                        return;
                    }

                    ExcelExport excelExport = new ExcelExport();
                    excelExport.Export(this.ItemGrid, "");
                    excelExport = null;
                    break;
                case "Freeze":  //冻结 1-冻结 0-解冻
                    // Freeze and Unfreeze need the same right (AP_SYSTEM, AP_INVOICE, MASK_FREEZE)
                    // and differ only in the flag passed to Freeze: 1 freezes, 0 unfreezes.
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_INVOICE, CRightsAccessMask.MASK_FREEZE))
                    {
                        PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                        return;
                    }
                    Freeze(1);
                    break;
                case "Unfreeze"://解冻
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_INVOICE, CRightsAccessMask.MASK_FREEZE))
                    {
                        PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                        return;
                    }

                    Freeze(0);
                    break;
                case "Ensureinvoice"://税控发票
                    // Tax-invoice entry. The whole action is refused if any selected row has class
                    // type 1000022 or 1000521, the two types ShowData labels as other payables;
                    // otherwise the internal IDs of each bill's first row are gathered into two
                    // quoted lists for frmEnsureInvoice.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }

                    // GetSelectedRows also refreshes strSelectedBillNo for the log lines below; it
                    // lists each selected row, so a bill with three plan lines appears three
                    // times.
                    int intCount = GetSelectedRows();
                    if (intCount <= 0)
                    {
                        return;
                    }

                    PublicFunction.WriteLog("AP2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", this.strSelectedBillNo));

                    int intRow = 0;
                    string strBillsID = "";
                    string strBegInterID = "";
                    for (int idx = 0; idx < intCount; idx++)
                    {
                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022"
                            || ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000521")
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("其他应付单不能录入税控发票信息，请重新选择。"), true, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // Only rows showing a BillNo, the first row of each bill, add an ID, so
                        // each bill is listed once. intRow ends at the last such row, whose
                        // existing invoice number and date prefill the dialog.
                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["BillNo"].Value != null)
                        {
                            intRow = lstSelRows[idx];

                            // Types 1000003, 1000004 and 1007140 go to strBillsID; any other
                            // accepted type, such as 1000502 and 1000503, which ShowData labels as
                            // initialization invoices, goes to strBegInterID.
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000003"
                                || ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000004"
                                || ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1007140")
                            {
                                // Each ID is appended as ,'id' and the leading comma is cut off
                                // below: IDs 101 and 102 give "'101','102'".
                                strBillsID = strBillsID + ",'" + ItemGrid.Rows[intRow].Cells["InterID"].Value.ToString() + "'";
                            }
                            else
                            {
                                strBegInterID = strBegInterID + ",'" + ItemGrid.Rows[intRow].Cells["InterID"].Value.ToString() + "'";
                            }
                        }
                    }//多选

                    frmEnsureInvoice ensureInvoice = new frmEnsureInvoice();
                    if (!string.IsNullOrEmpty(strBillsID))
                    {
                        ensureInvoice.strInterID = strBillsID.Substring(1);
                    }

                    if (!string.IsNullOrEmpty(strBegInterID))
                    {
                        ensureInvoice.strBegInterID = strBegInterID.Substring(1);
                    }

                    object objEnsureInvoiceNo = ItemGrid.Rows[intRow].Cells["EnsureInvoiceNo"].Value;
                    object objEnsureInvoiceDate = ItemGrid.Rows[intRow].Cells["EnsureInvoiceDate"].Value;
                    ensureInvoice.strInvNo = objEnsureInvoiceNo == null ? "" : objEnsureInvoiceNo.ToString();
                    ensureInvoice.strInvDate = objEnsureInvoiceDate == null ? "" : objEnsureInvoiceDate.ToString();
                    ensureInvoice.strRP = "P";
                    // On OK the grid is reloaded and a MODIFY entry is logged; any other result
                    // logs UNMODIFY and leaves the grid as it is.
                    if (ensureInvoice.ShowDialog() == DialogResult.OK)
                    {
                        ShowData(dicFilterTmp);
                        PublicFunction.WriteLog("AP2000", (int)LogType.MODIFY, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", this.strSelectedBillNo));
                    }
                    else
                    {
                        PublicFunction.WriteLog("AP2000", (int)LogType.UNMODIFY, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", this.strSelectedBillNo));
                    }
                    break;
                case "CapMonitor":  //资金预测
                    frmCapitalPlatform frmCapMonitor;
                    // Cash forecast. With nothing selected the forecast page opens without
                    // arguments; otherwise it receives this page's name, a currency ID and an end
                    // date derived from the selection.
                    int inRowCount = GetSelectedRows();

                    if (inRowCount <= 0)
                    {
                        frmCapMonitor = null;
                        if (frmCapMonitor == null || frmCapMonitor.IsDisposed)
                        {
                            frmCapMonitor = new frmCapitalPlatform("ctlCapMonitor");
                            frmCapMonitor.ShowDialog();
                        }
                        return;
                    }

                    // Currency and end date start from the first selected row. Any change of
                    // CurrencyID between neighbouring selected rows sets the currency to "0" for
                    // good, and the end date becomes the latest APDate, with unreadable dates read
                    // as now. Example: rows in currencies 1, 1, 2 send "0"; rows with APDates D1
                    // before D2 send D2.
                    string strCurrency = ItemGrid.Rows[lstSelRows[0]].Cells["CurrencyID"].Value.ToString();
                    DateTime dtEndDate = Util.DbDateTime(ItemGrid.Rows[lstSelRows[0]].Cells["APDate"].Value, System.DateTime.Now);
                    for (int idx = 0; idx < inRowCount; idx++)
                    {
                        if (idx > 0)
                        {
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstSelRows[idx - 1]].Cells["CurrencyID"].Value.ToString())
                            {
                                strCurrency = "0"; //币别多选视为本位币进行查看
                            }

                            if (Util.DbDateTime(ItemGrid.Rows[lstSelRows[idx]].Cells["APDate"].Value, System.DateTime.Now) > dtEndDate)
                            {
                                dtEndDate = Util.DbDateTime(ItemGrid.Rows[lstSelRows[idx]].Cells["APDate"].Value, System.DateTime.Now);
                            }
                        }
                    }

                    frmCapMonitor = null;
                    if (frmCapMonitor == null || frmCapMonitor.IsDisposed)
                    {
                        // The end date is passed as yyyy-MM-dd text in the settings array.
                        string[] CapSetting = { "ctlPurchasePayment", strCurrency, dtEndDate.ToString("yyyy-MM-dd") };
                        frmCapMonitor = new frmCapitalPlatform("ctlCapMonitor", CapSetting);
                    }
                    frmCapMonitor.ShowDialog();
                    break;
                case "PaymentApply":    //付款申请
                    // Payment request. Order of checks: rows present, the new right on
                    // AP_PAYAPPLY, valid apply amounts through lngInvalidApplyAmount (which also
                    // fills lstSelRows), a selection, and one item and currency across all bills;
                    // then a lock per plan line and the request models.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_PAYAPPLY, CRightsAccessMask.MASK_NEW))
                    {
                        PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (lngInvalidApplyAmount() < 0)
                    {
                        return;
                    }
                    int intRowCount = GetSelectedRows();
                    if (intRowCount <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", 5, MultiLanguage.LoadResFormat("付款申请-单据号码：%1", this.strSelectedBillNo));

                    // Each bill's first row is compared with every selected row after it on
                    // CustNumberHide and CurrencyID. The outer loop stops one short of the end
                    // because the last row has nothing after it to compare, and since the first
                    // row is compared with all others, any mismatch is already found at index 0.
                    for (int idx = 0; idx < intRowCount - 1; idx++)
                    {
                        // Skip rule used throughout: a bill's rows are consecutive in lstSelRows
                        // and share ClassTypeID and BillNoHide, so a row equal on both to its
                        // predecessor is not the bill's first row. Example: selected rows P1/a,
                        // P1/b, P2/a are handled as P1/a and P2/a.
                        if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                       && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                        {
                            continue;
                        }

                        for (int i = idx + 1; i < intRowCount; i++)
                        {
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["CustNumberHide"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CustNumberHide"].Value.ToString()
                                || ItemGrid.Rows[lstSelRows[idx]].Cells["CurrencyID"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款申请不成功。必须相同核算项目相同币别才能进行付款申请。"), true, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }

                    try
                    {
                        KFO.Dictionary dicModel = null;
                        KFO.Vector vecModel = new KFO.VectorClass();

                        decimal decAmountFor = 0;

                        //核扣计划行
                        KFO.Dictionary dicModelDe = null;
                        KFO.Vector vecModelDe = new KFO.VectorClass();
                        DataTable dtbArAP = null;
                        decimal decCommitAmount = 0;
                        string bilID = "";

                        List<string> lstTemp = new List<string>(); //记录已扣减款为零的单据  

                        CPurchasePaymentModel cpurchasepaymentModel = new CPurchasePaymentModel();
                        for (int idx = 0; idx < intRowCount; idx++)
                        {
                            // A lock is requested for every selected row, not only bill first
                            // rows, keyed by its DetailID under "AP1001". The first failure stops
                            // the whole request with a message; the locks already obtained are
                            // released in finally.
                            lngReturn = PublicFunction.BeginMutex(6, "AP1001", ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            if (lngReturn > 0)
                            {
                                mutexIdList.Add(lngReturn);
                            }
                            else
                            {
                                lstMutex.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstMutex.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款计划存在网络控制！"), true, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // EditedFormattedValue is read so that an edit still in progress
                            // counts. A zero amount records the bill number and skips the row;
                            // later rows of a bill get no apply value from ShowData, and an empty
                            // value parses as zero, so they land here too.
                            decimal.TryParse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPApplyAmountFor"].EditedFormattedValue.ToString(), out decAmountFor);
                            if (decAmountFor == 0)
                            {
                                lstTemp.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString());
                                continue;
                            }

                            dicModel = new KFO.DictionaryClass();

                            object ClassID_FClassTypeID = ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString();
                            dicModel.let_Value("ClassID|FClassTypeID", ref ClassID_FClassTypeID);
                            // Bills of class 1000022 are identified by BillID, all others by
                            // InterID, and bilID keeps that same ID for the plan-line query below.
                            // The entry's base Amount is the typed amount times ExchangeRateHide.
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                            {
                                object ID_FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                                dicModel.let_Value("ID|FBillID", ref ID_FBillID);
                                bilID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                            }
                            else
                            {
                                object ID_FInterID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                                dicModel.let_Value("ID|FInterID", ref ID_FInterID);
                                bilID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                            }
                            object EntryID_FDetailID = ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString();
                            dicModel.let_Value("EntryID|FDetailID", ref EntryID_FDetailID);
                            object dicModel_AmountFor = decAmountFor;
                            dicModel.let_Value("AmountFor|FAmountFor", ref dicModel_AmountFor);
                            object dicModel_Amount = decAmountFor * decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["ExchangeRateHide"].Value.ToString());
                            dicModel.let_Value("Amount|FAmount", ref dicModel_Amount);

                            //核扣计划行
                            lngReturn = cpurchasepaymentModel.m_lngGetSelEntryApplyAmount(bilID, ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString(), out dtbArAP);
                            if (lngReturn > 0 && dtbArAP != null)
                            {
                                for (int i = 0; i < dtbArAP.Rows.Count; i++)
                                {
                                    if (decAmountFor == 0)
                                    {
                                        break;
                                    }

                                    dicModelDe = new KFO.DictionaryClass();
                                    object FClassTypeID = dtbArAP.Rows[i]["FClassTypeID"].ToString();
                                    dicModelDe.let_Value("FClassTypeID", ref FClassTypeID);
                                    object FInterID = dtbArAP.Rows[i]["FInterID"].ToString();
                                    dicModelDe.let_Value("FInterID", ref FInterID);
                                    object FDetailID = dtbArAP.Rows[i]["FDetailID"].ToString();
                                    dicModelDe.let_Value("FDetailID", ref FDetailID);

                                    decimal.TryParse(dtbArAP.Rows[i]["FPayApplyAmountFor"].ToString(), out decCommitAmount);
                                    if (System.Math.Abs(decAmountFor) > System.Math.Abs(decCommitAmount))
                                    {
                                        object FPayApplyAmountFor = decCommitAmount;
                                        dicModelDe.let_Value("FCommitAmountFor", ref FPayApplyAmountFor);
                                        decAmountFor = decAmountFor - decCommitAmount;
                                    }
                                    else
                                    {
                                        object FPayApplyAmountFor = decAmountFor;
                                        dicModelDe.let_Value("FCommitAmountFor", ref FPayApplyAmountFor);
                                        decAmountFor = 0;
                                    }

                                    vecModelDe.Add(dicModelDe);
                                }
                            }

                            vecModel.Add(dicModel);
                        }

                        // The bills are handed to DoSelSpecificBills only if at least one plan
                        // line received an amount, and the grid then reloads. When none did and
                        // some bills had a zero amount, the first recorded bill number is named in
                        // the message; otherwise nothing is shown.
                        if (vecModelDe.Size > 0)
                        {
                            object[] objSelSpecificBills = { 1000040, vecModel, vecModelDe };
                            PublicFunction.DoSelSpecificBills(objSelSpecificBills);
                            ShowData(dicFilterTmp);
                        }
                        else
                        {
                            if (lstTemp.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("该单据%1的付款申请金额已扣减完毕，不能生成新的单据。", lstTemp[0]), true, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        // Errors from the model calls and the bill window are shown as a message;
                        // the locks are released in finally either way.
                        PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        foreach (long item in mutexIdList)
                        {
                            PublicFunction.CommitTask(item);
                        }
                    }

                    break;
                case "Payment":         //付款
                    // Payment. Amounts are validated through lngInvalidAmount, then each bill's
                    // first row must have a non-empty amount, the same item and currency as every
                    // later selected row, and no freeze flag "Y". A blank amount ends the action
                    // without any message.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    if (lngInvalidAmount() < 0)
                    {
                        return;
                    }
                    int intSelCnt = GetSelectedRows();
                    if (intSelCnt <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", 5, MultiLanguage.LoadResFormat("付款-单据号码：%1", this.strSelectedBillNo));
                    for (int idx = 0; idx < intSelCnt; idx++)
                    {
                        if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                       && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                        {
                            continue;
                        }

                        // Both null and empty text end the payment here, so no partial payment is
                        // built.
                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue == null
                            || ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString() == "")
                        {
                            return;
                        }

                        for (int i = idx + 1; i < intSelCnt; i++)
                        {
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["CustNumberHide"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CustNumberHide"].Value.ToString()
                                || ItemGrid.Rows[lstSelRows[idx]].Cells["CurrencyID"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款不成功。必须相同核算项目相同币别才能进行付款。"), true, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }

                        // FreezeFlag is set by ShowData only on a bill's first row, which is the
                        // row checked here; the message names the frozen bill.
                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value != null
                            && ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value.ToString() != ""
                            && ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value.ToString() == "Y")
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("付款不成功。已冻结的应付单据%1不能付款。", ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()), true, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    // Declared outside the try so that finally can clear them; the Bill branch
                    // reuses these same variables.
                    CPurchasePaymentModel cpurchasepaymentModel2 = null;
                    DataTable dtbAPApply = null;
                    List<Dictionary<string, string>> lstPayApply = new List<Dictionary<string, string>>();
                    Dictionary<string, string> dicPAC = null;
                    try
                    {
                        string strCustNumber = string.Empty;
                        string strDetailID = string.Empty;
                       
                        // Every selected row takes a lock under "AR1001", and any failure aborts
                        // before the payment mode is looked at. lstPayApply receives one BillID
                        // and ClassTypeID pair per bill for the payment-request query.
                        for (int idx = 0; idx < intSelCnt; idx++)
                        {
                            dicPAC = new Dictionary<string, string>();
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                            {
                                dicPAC.Add("BillID", ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString());
                            }
                            else
                            {
                                dicPAC.Add("BillID", ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString());
                            }
                            dicPAC.Add("ClassTypeID", ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString());
                            // A pair is added for the first selected row and whenever BillNoHide
                            // changes from the previous row; this test compares bill numbers only,
                            // not class types.
                            if (idx == 0 ||
                                (idx > 0 && ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString() != ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()))
                            {
                                lstPayApply.Add(dicPAC);
                            }

                            lngReturn = PublicFunction.BeginMutex(6, "AR1001", ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            if (lngReturn > 0)
                            {
                                mutexIdList.Add(lngReturn);
                            }
                            else
                            {
                                lstMutex.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstMutex.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款计划存在网络控制！"), true, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        // strPaymentType, set by the Option menu and GetSetting, picks the route:
                        // "APPayment" goes through payment requests or plan lines here, any other
                        // value through the cash-payment confirmation further down.
                        if (strPaymentType == "APPayment")
                        {
                            if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_PAYMENT, CRightsAccessMask.MASK_NEW))
                            {
                                PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                                return;
                            }

                            cpurchasepaymentModel2 = new CPurchasePaymentModel();
                            // Existing payment requests for the selected bills decide the path.
                            // When any exist, the user picks requests in frmPayApplyBill, given
                            // the summed payment amount and the base-currency scale, and the
                            // chosen vector goes to DoSelSpecificBills with 1000016. A negative
                            // return from the query ends the action.
                            lngReturn = cpurchasepaymentModel2.lngGetPayApplyBillData(lstPayApply, out dtbAPApply);
                            cpurchasepaymentModel2 = null;
                            if (lngReturn < 0)
                            {
                                return;
                            }
                            //有付款申请单
                            if (dtbAPApply != null && dtbAPApply.Rows.Count > 0)
                            {
                                // Picking payment requests needs the VIEW2 right on AP_PAYAPPLY;
                                // without it the payment stops here.
                                if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_PAYAPPLY, CRightsAccessMask.MASK_VIEW2))
                                {
                                    PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                decimal decPlanAPApplyAmountFor = 0;
                                for (int idx = 0; idx < intSelCnt; idx++)
                                {
                                    if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                                   && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                    {
                                        continue;
                                    }

                                    // Sums PlanAPAmountFor over bill first rows, with blank text
                                    // counted as 0. Example: bills of 300.00 and 200.00 give
                                    // 500.00 as the amount passed to frmPayApplyBill.
                                    decPlanAPApplyAmountFor = decPlanAPApplyAmountFor + (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue == null
                                            || ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString() == "" ? 0 : decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString()));
                                }

                                frmPayApplyBill fpayApplyBill = new frmPayApplyBill(dtbAPApply, decPlanAPApplyAmountFor, strScale, false);
                                dtbAPApply = null;
                                if (fpayApplyBill.ShowDialog() == DialogResult.OK)
                                {
                                    if (fpayApplyBill.vctApply != null && fpayApplyBill.vctApply.Size > 0)
                                    {
                                        object[] objSelSpecificBills = { 1000016, fpayApplyBill.vctApply };
                                        PublicFunction.DoSelSpecificBills(objSelSpecificBills);
                                    }
                                }
                            }
                            else
                            {
                                // Without payment requests the payment is built straight from the
                                // plan lines, like the request branch, but from PlanAPAmountFor,
                                // against the FCommitAmountFor column from
                                // CSalesCollectionModel.m_lngGetSelEntryAmount, and with repeated
                                // bill rows skipped. Both vectors are passed on even when empty.
                                decimal decAmountFor = 0;
                                //核扣计划行
                                KFO.Dictionary dicModel = null;
                                KFO.Vector vecModel = new KFO.VectorClass();
                                KFO.Dictionary dicModelDe = null;
                                KFO.Vector vecModelDe = new KFO.VectorClass();
                                DataTable dtbArAP = null;
                                decimal decCommitAmount = 0;
                                string bilID = "";

                                CSalesCollectionModel csalescollectionModel = new CSalesCollectionModel();
                                for (int idx = 0; idx < intSelCnt; idx++)
                                {
                                    if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                                   && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                    {
                                        continue;
                                    }

                                    dicModel = new KFO.DictionaryClass();
                                    object ClassID_FClassTypeID = ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString();
                                    dicModel.let_Value("ClassID|FClassTypeID", ref ClassID_FClassTypeID);
                                    if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                                    {
                                        object ID_FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                                        dicModel.let_Value("ID|FBillID", ref ID_FBillID);
                                        bilID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                                    }
                                    else
                                    {
                                        object ID_FInterID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                                        dicModel.let_Value("ID|FInterID", ref ID_FInterID);
                                        bilID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                                    }



                                    object EntryID_FDetailID = ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString();
                                    dicModel.let_Value("EntryID|FDetailID", ref EntryID_FDetailID);
                                    decimal.TryParse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString(), out decAmountFor);
                                    object dicModel_AmountFor = decAmountFor;
                                    dicModel.let_Value("AmountFor|FAmountFor", ref dicModel_AmountFor);
                                    object dicModel_Amount = decAmountFor * decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["ExchangeRateHide"].Value.ToString());
                                    dicModel.let_Value("Amount|FAmount", ref dicModel_Amount);

                                    //核扣计划行
                                    lngReturn = csalescollectionModel.m_lngGetSelEntryAmount(bilID, ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString(), out dtbArAP);
                                    if (lngReturn > 0 && dtbArAP != null)
                                    {
                                        for (int i = 0; i < dtbArAP.Rows.Count; i++)
                                        {
                                            if (decAmountFor == 0)
                                            {
                                                break;
                                            }

                                            dicModelDe = new KFO.DictionaryClass();
                                            object FClassTypeID = dtbArAP.Rows[i]["FClassTypeID"].ToString();
                                            dicModelDe.let_Value("FClassTypeID", ref FClassTypeID);
                                            object FInterID = dtbArAP.Rows[i]["FInterID"].ToString();
                                            dicModelDe.let_Value("FInterID", ref FInterID);
                                            object FDetailID = dtbArAP.Rows[i]["FDetailID"].ToString();
                                            dicModelDe.let_Value("FDetailID", ref FDetailID);

                                            // Same spreading as in the request branch: 250 over
                                            // lines of 100 and 400 commits 100 and 150, after
                                            // which the remainder is zero and the loop stops.
                                            decimal.TryParse(dtbArAP.Rows[i]["FCommitAmountFor"].ToString(), out decCommitAmount);
                                            if (System.Math.Abs(decAmountFor) > System.Math.Abs(decCommitAmount))
                                            {
                                                object FCommitAmountFor = decCommitAmount;
                                                dicModelDe.let_Value("FCommitAmountFor", ref FCommitAmountFor);
                                                decAmountFor = decAmountFor - decCommitAmount;
                                            }
                                            else
                                            {
                                                object FCommitAmountFor = decAmountFor;
                                                dicModelDe.let_Value("FCommitAmountFor", ref FCommitAmountFor);
                                                decAmountFor = 0;
                                            }

                                            vecModelDe.Add(dicModelDe);
                                        }
                                    }

                                    vecModel.Add(dicModel);
                                }

                                object[] objSelSpecificBills = { 1000016, vecModel, vecModelDe };
                                PublicFunction.DoSelSpecificBills(objSelSpecificBills);
                            }
                        }
                        else
                        {
                            // Cash payment needs the VIEW2 right on CASH_PAYMENT in the CN_SYSTEM
                            // group and builds one confirmation from all selected bills.
                            if (!PublicFunction.CheckRight(CRightsGroupID.CN_SYSTEM, CRightsObjectID.CASH_PAYMENT, CRightsAccessMask.MASK_VIEW2))
                            {
                                PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                                return;
                            }

                            KFO.Dictionary dicModel = null;
                            KFO.Vector vecModel = new KFO.VectorClass();

                            decimal decAmountForAll = 0;
                            decimal decAmountFor = 0;
                            decimal decAmountAll = 0;
                            decimal decAmount = 0;
                            decimal decAmountForDis = 0;
                            decimal decAmountDis = 0;
                            decimal decPlanAPAmountFor = 0;

                            // First pass: totals of the positive bill amounts only, in the bill
                            // currency and converted with ExchangeRateHide. These totals are then
                            // written unchanged into every bill's entry as FAmountForDis and
                            // FAmountDis.
                            for (int idx = 0; idx < intSelCnt; idx++)
                            {
                                if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                               == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                               && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                               == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                {
                                    continue;
                                }

                                if (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue != null)
                                {
                                    decimal.TryParse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString(), out decPlanAPAmountFor);

                                }
                                else
                                {
                                    decPlanAPAmountFor = 0;
                                }
                                if (decPlanAPAmountFor > 0)
                                {
                                    decAmountForDis = decAmountForDis + decPlanAPAmountFor;
                                    decAmountDis = decAmountDis + (decPlanAPAmountFor * decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["ExchangeRateHide"].Value.ToString()));
                                }
                            }

                            // Second pass builds one entry per bill and totals all amounts,
                            // negative ones included. Example at rate 1 with bills of 500 and
                            // -200: both entries carry FAmountForDis 500, while AmountForAll is
                            // 300.
                            for (int idx = 0; idx < intSelCnt; idx++)
                            {
                                if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                               == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                               && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                               == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                {
                                    continue;
                                }

                                dicModel = new KFO.DictionaryClass();
                                object FClassTypeID = ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString();
                                dicModel.let_Value("FClassTypeID", ref FClassTypeID);
                                if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                                {
                                    object FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                                    dicModel.let_Value("FBillID", ref FBillID);
                                }
                                else
                                {
                                    object FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                                    dicModel.let_Value("FBillID", ref FBillID);
                                }


                                if (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue != null)
                                {
                                    decimal.TryParse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString(), out decAmountFor);

                                }
                                else
                                {
                                    decAmountFor = 0;
                                }
                                decAmount = decAmountFor * decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["ExchangeRateHide"].Value.ToString());

                                decAmountAll = decAmountAll + decAmount;
                                decAmountForAll = decAmountForAll + decAmountFor;

                                object APamount = decAmount;
                                dicModel.let_Value("FAmount", ref APamount);
                                object APamountfor = decAmountFor;
                                dicModel.let_Value("FAmountFor", ref APamountfor);


                                //折扣金额
                                object APAmountDis = decAmountDis;
                                dicModel.let_Value("FAmountDis", ref APAmountDis);
                                object APAmountForDis = decAmountForDis;
                                dicModel.let_Value("FAmountForDis", ref APAmountForDis);



                                //红蓝单据调整
                                if (decAmountFor < 0)
                                {
                                    // Entries with a negative amount are inserted at position 1 of
                                    // the vector instead of appended at its end.
                                    vecModel.Insert(1, dicModel);
                                }
                                else
                                {
                                    vecModel.Add(dicModel);
                                }
                            }

                            KFO.Dictionary dicMoneyList = new KFO.DictionaryClass();

                            object FAmountAll = decAmountAll;
                            dicMoneyList.let_Value("AmountAll", ref FAmountAll);
                            object FAmountForAll = decAmountForAll;
                            dicMoneyList.let_Value("AmountForAll", ref FAmountForAll);

                            // Item class, item number and currency of the confirmation come from
                            // the first selected row; the earlier checks have already made item
                            // and currency equal across all bills.
                            object ItemClassType = ItemGrid.Rows[lstSelRows[0]].Cells["ItemClassID"].Value.ToString();
                            dicMoneyList.let_Value("ItemClassType", ref ItemClassType);
                            object ItemNumber = ItemGrid.Rows[lstSelRows[0]].Cells["CustNumberHide"].Value.ToString();
                            dicMoneyList.let_Value("ItemNumber", ref ItemNumber);

                            object Currency = ItemGrid.Rows[lstSelRows[0]].Cells["Currency"].Value.ToString();
                            dicMoneyList.let_Value("Currency", ref Currency);

                            object[] objBillConfirm = { 1, 1000016, dicMoneyList, vecModel };

                            PublicFunction.DoBillConfirm(objBillConfirm);
                        }// end 付款
                        // Both payment routes reload the grid afterwards; the early returns above
                        // skip the reload.
                        ShowData(dicFilterTmp);
                    }
                    catch (Exception ee)
                    {
                        PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        cpurchasepaymentModel2 = null;
                        dtbAPApply = null;
                        foreach(long item in mutexIdList)
                        {
                            PublicFunction.CommitTask(item);
                        }
                    }
                   
                    break;
                case "Bill": //票据
                    // Bill (note). Checks match the payment branch, except that only a null amount
                    // ends it and the mismatch message differs; locks use "AP1002". The user then
                    // picks an option in frmPaymentNoteOption, and cancelling ends the action with
                    // the locks released in finally.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    if (lngInvalidAmount() < 0)
                    {
                        return;
                    }
                    int intCnt = GetSelectedRows();
                    if (intCnt <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("票据-单据号码：%1", this.strSelectedBillNo));

                    for (int idx = 0; idx < intCnt; idx++)
                    {
                        if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                       && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                       == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                        {
                            continue;
                        }

                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue == null)
                        {
                            return;
                        }

                        for (int i = idx + 1; i < intCnt; i++)
                        {
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["CustNumberHide"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CustNumberHide"].Value.ToString()
                                || ItemGrid.Rows[lstSelRows[idx]].Cells["CurrencyID"].Value.ToString()
                                    != ItemGrid.Rows[lstSelRows[i]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款不成功。必须相同核算项目相同币别。"), true, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        if (ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value != null
                            && ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value.ToString() != ""
                            && ItemGrid.Rows[lstSelRows[idx]].Cells["FreezeFlag"].Value.ToString() == "Y")
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("付款不成功。已冻结的应付单据%1不能付款。", ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()), true, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }

                    List<Dictionary<string, string>> lstPayApplyBill = new List<Dictionary<string, string>>();
                    Dictionary<string, string> dicPAC2 = null;

                    string strOption = "1";
                    KFO.Vector vct = new KFO.VectorClass();
                    try
                    {
                        for (int idx = 0; idx < intCnt; idx++)
                        {
                            dicPAC2 = new Dictionary<string, string>();
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                            {
                                dicPAC2.Add("BillID", ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString());
                            }
                            else
                            {
                                dicPAC2.Add("BillID", ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString());
                            }
                            dicPAC2.Add("ClassTypeID", ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString());
                            if (idx == 0 ||
                                (idx > 0 && ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString() != ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()))
                            {
                                lstPayApplyBill.Add(dicPAC2);
                            }

                            lngReturn = PublicFunction.BeginMutex(6, "AP1002", ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            if (lngReturn > 0)
                            {
                                mutexIdList.Add(lngReturn);
                            }
                            else
                            {
                                lstMutex.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstMutex.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("付款计划存在网络控制！"), true, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }

                        frmPaymentNoteOption frmOption = new frmPaymentNoteOption();
                        if (frmOption.ShowDialog() == DialogResult.OK)
                        {
                            strOption = frmOption.strOption;
                        }
                        else
                        {
                            return;
                        }

                        bool blnIsHavePayApply = false;
                        cpurchasepaymentModel2 = new CPurchasePaymentModel();
                        // Existing payment requests send either option to the request dialog, but
                        // only when the user also has the VIEW2 right on AP_PAYAPPLY; without it
                        // the note is built from the selected plan rows instead.
                        lngReturn = cpurchasepaymentModel2.lngGetPayApplyBillData(lstPayApplyBill, out dtbAPApply);
                        cpurchasepaymentModel2 = null;
                        if (lngReturn < 0)
                        {
                            return;
                        }
                        if (dtbAPApply != null && dtbAPApply.Rows.Count > 0)
                        {
                            blnIsHavePayApply = true;
                        }

                        KFO.Vector vecModel = null;

                        // Option "1": with requests, frmPayApplyBill is shown with false as its
                        // last argument and its vector goes to DoSelSpecificBills with 1000028;
                        // without them the new right on AP_BILL is required and the vector from
                        // CreateNoteVectNoApply goes to SCPlanNewBill.
                        if (strOption == "1")
                        {
                            if (blnIsHavePayApply && PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_PAYAPPLY, CRightsAccessMask.MASK_VIEW2))
                            {
                                decimal decPlanAPApplyAmountFor = 0;
                                for (int idx = 0; idx < intCnt; idx++)
                                {
                                    if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                                   && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                    {
                                        continue;
                                    }

                                    decPlanAPApplyAmountFor = decPlanAPApplyAmountFor + (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue == null
                                           || ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString() == "" ? 0 : decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString()));
                                }


                                frmPayApplyBill fpayApplyBill = new frmPayApplyBill(dtbAPApply, decPlanAPApplyAmountFor, strScale, false);
                                dtbAPApply = null;
                                if (fpayApplyBill.ShowDialog() == DialogResult.OK)
                                {
                                    if (fpayApplyBill.vctApply != null && fpayApplyBill.vctApply.Size > 0)
                                    {
                                        object[] objSelSpecificBills = { 1000028, fpayApplyBill.vctApply };
                                        PublicFunction.DoSelSpecificBills(objSelSpecificBills);
                                    }
                                }
                            }
                            else
                            {
                                if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_BILL, CRightsAccessMask.MASK_NEW))
                                {
                                    PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                CreateNoteVectNoApply(out vecModel);

                                object[] objSelSpecificBills = { 1000028, vecModel };
                                PublicFunction.SCPlanNewBill(objSelSpecificBills);
                            }
                        }
                        else if (strOption == "2")
                        {
                            // Option "2" first needs the ENDORSE right on AP_BILL in the AR_SYSTEM
                            // group. Either path then opens list 1000554 with a fixed class-type
                            // and status condition plus the CurrencyID of the first selected row,
                            // converted to an integer with 0 as fallback.
                            if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.AP_BILL, CRightsAccessMask.MASK_ENDORSE))
                            {
                                PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                                return;
                            }

                            if (blnIsHavePayApply && PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.AP_PAYAPPLY, CRightsAccessMask.MASK_VIEW2))
                            {
                                decimal decPlanAPApplyAmountFor = 0;
                                for (int idx = 0; idx < intCnt; idx++)
                                {
                                    if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                                   && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                                   == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                                    {
                                        continue;
                                    }

                                    decPlanAPApplyAmountFor = decPlanAPApplyAmountFor + (ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue == null
                                            || ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString() == "" ? 0 : decimal.Parse(ItemGrid.Rows[lstSelRows[idx]].Cells["PlanAPAmountFor"].EditedFormattedValue.ToString()));
                                }


                                // The last argument true is the only difference from the option
                                // "1" call; the chosen requests are shown in the list only when
                                // the dialog returns OK with a non-empty vector.
                                frmPayApplyBill fpayApplyBill = new frmPayApplyBill(dtbAPApply, decPlanAPApplyAmountFor, strScale, true);
                                dtbAPApply = null;
                                if (fpayApplyBill.ShowDialog() == DialogResult.OK)
                                {
                                    if (fpayApplyBill.vctApply != null && fpayApplyBill.vctApply.Size > 0)
                                    {
                                        KFO.Dictionary dicFilter1 = new KFO.DictionaryClass();
                                        object FilterString = " t_RP_Bill.FClassTypeID in (1000027,1000530) AND t_RP_Bill.FStatus in (1,9) AND t_RP_Bill.FCurrencyID=" + Util.DbInt32(ItemGrid.Rows[lstSelRows[0]].Cells["CurrencyID"].Value, 0).ToString();

                                        dicFilter1.let_Value("FilterString", ref FilterString);

                                        object[] arrObj = { 1000554, dicFilter1, fpayApplyBill.vctApply };
                                        PublicFunction.ShowBosList(arrObj);
                                    }
                                }
                            }
                            else
                            {
                                CreateNoteVectNoApply(out vecModel);

                                // CreateNoteVectNoApply adds one entry per selected row without
                                // conditions, so with a selection the list opens.
                                if (vecModel != null && vecModel.Size > 0)
                                {
                                    KFO.Dictionary dicFilter1 = new KFO.DictionaryClass();
                                    object FilterString = " t_RP_Bill.FClassTypeID in (1000027,1000530) AND t_RP_Bill.FStatus in (1,9) AND t_RP_Bill.FCurrencyID=" + Util.DbInt32(ItemGrid.Rows[lstSelRows[0]].Cells["CurrencyID"].Value, 0).ToString();

                                    dicFilter1.let_Value("FilterString", ref FilterString);

                                    object[] arrObj = { 1000554, dicFilter1, vecModel };
                                    PublicFunction.ShowBosList(arrObj);
                                }
                            }
                        }

                        // Option values other than "1" and "2" lead straight to this reload.
                        ShowData(dicFilterTmp);
                    }
                    catch (Exception ee)
                    {
                        PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        foreach (long item in mutexIdList)
                        {
                            PublicFunction.CommitTask(item);
                        }
                    }

                    break;
                case "Writeoff"://核销
                    // Write-off. No amount check is made here. Selected rows must share CurrencyID
                    // and ItemClassIDHide, while the item itself may differ; each row is locked
                    // under "AP1003", and one entry per bill carries its class type, bill ID, item
                    // class and CustID.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    int intCnt2 = GetSelectedRows();
                    if (intCnt2 <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("核销-单据号码：%1", this.strSelectedBillNo));

                    KFO.Dictionary dicWOModel = null;
                    KFO.Vector vecWOModel = new KFO.VectorClass();

                    try
                    {
                        for (int idx = 0; idx < intCnt2; idx++)
                        {
                            // The first row is compared with every later row, so any currency or
                            // item-class mismatch is found before any lock is taken.
                            for (int i = idx + 1; i < intCnt2; i++)
                            {
                                if (ItemGrid.Rows[lstSelRows[idx]].Cells["CurrencyID"].Value.ToString()
                                        != ItemGrid.Rows[lstSelRows[i]].Cells["CurrencyID"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择相同币别的单据进行核销。"), true, MessageBoxIcon.Exclamation);
                                    return;
                                }
                                else if (ItemGrid.Rows[lstSelRows[idx]].Cells["ItemClassIDHide"].Value.ToString()
                                        != ItemGrid.Rows[lstSelRows[i]].Cells["ItemClassIDHide"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择相同核算项目类别的单据进行核销。"), true, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }

                            lngReturn = PublicFunction.BeginMutex(6, "AP1003", ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            if (lngReturn > 0)
                            {
                                mutexIdList.Add(lngReturn);
                            }
                            else
                            {
                                lstMutex.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstMutex.Count > 0)
                            {
                                PublicFunction.ShowMessage("付款计划存在网络控制！", true, MessageBoxIcon.Exclamation);
                                return;
                            }

                            if (idx > 0 && ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString()
                                        == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["ClassTypeID"].Value.ToString()
                                        && ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString()
                                        == ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString())
                            {
                                continue;
                            }

                            dicWOModel = new KFO.DictionaryClass();
                            object FClassTypeID = ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString();
                            dicWOModel.let_Value("FClassTypeID", ref FClassTypeID);
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["ClassTypeID"].Value.ToString() == "1000022")
                            {
                                object FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["BillID"].Value.ToString();
                                dicWOModel.let_Value("FBillID", ref FBillID);
                            }
                            else
                            {
                                object FBillID = ItemGrid.Rows[lstSelRows[idx]].Cells["InterID"].Value.ToString();
                                dicWOModel.let_Value("FBillID", ref FBillID);
                            }

                            object FItemClassID = ItemGrid.Rows[lstSelRows[idx]].Cells["ItemClassIDHide"].Value.ToString();
                            dicWOModel.let_Value("FItemClassID", ref FItemClassID);

                            // The variable holds the CustID cell, which ShowData fills from
                            // FItemID, and it is sent as FCustID.
                            object dicModel_AmountFor = ItemGrid.Rows[lstSelRows[idx]].Cells["CustID"].Value.ToString();
                            dicWOModel.let_Value("FCustID", ref dicModel_AmountFor);

                            vecWOModel.Add(dicWOModel);
                        }

                        // Header values for the write-off window come from the first selected row:
                        // currency name, item number and item class name.
                        KFO.Dictionary dicCheckAccount = new KFO.DictionaryClass();

                        object FCurrency = ItemGrid.Rows[lstSelRows[0]].Cells["Currency"].Value.ToString();
                        dicCheckAccount.let_Value("Currency", ref FCurrency);
                        object FItemNumber = ItemGrid.Rows[lstSelRows[0]].Cells["CustNumberHide"].Value.ToString();
                        dicCheckAccount.let_Value("ItemNumber", ref FItemNumber);
                        object FItemClassTypeName = ItemGrid.Rows[lstSelRows[0]].Cells["ItemClassNameHide"].Value.ToString();
                        dicCheckAccount.let_Value("ItemClassTypeName", ref FItemClassTypeName);

                        object[] objCheckFrm = { "ARContactCheck.ARCheck", MultiLanguage.LoadKDString("核销（应付）"), "", true, dicCheckAccount, vecWOModel };
                        PublicFunction.LoadARContactCheck("P", objCheckFrm);
                        ShowData(dicFilterTmp);
                    }
                    catch (Exception ee)
                    {
                        PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        foreach (long item in mutexIdList)
                        {
                            PublicFunction.CommitTask(item);
                        }
                    }
                    break;
                case "PlanChange"://计划调整
                    // Plan adjustment. Needs the ADJUST right on PURCHASE_PAYMENT and rows of a
                    // single bill: each selected row's BillNoHide must equal the previous one's,
                    // which across an ascending selection means all rows share one bill. Every row
                    // is locked under "AP1004".
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.PURCHASE_PAYMENT, CRightsAccessMask.MASK_ADJUST))
                    {
                        PublicFunction.ShowMessage("没有权限！", true, MessageBoxIcon.Exclamation);
                        return;
                    }
                    int intcurRowIndex = 0;
                    intCnt = GetSelectedRows();
                    if (intCnt <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", this.strSelectedBillNo));
                    try
                    {
                        for (int idx = 0; idx < intCnt; idx++)
                        {
                            if (idx > 0)
                            {
                                if (ItemGrid.Rows[lstSelRows[idx - 1]].Cells["BillNoHide"].Value.ToString()
                                       != ItemGrid.Rows[lstSelRows[idx]].Cells["BillNoHide"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择同一单据上的付款计划明细进行调整！"), true, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }

                            lngReturn = PublicFunction.BeginMutex(6, "AP1004", ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            if (lngReturn > 0)
                            {
                                mutexIdList.Add(lngReturn);
                            }
                            else
                            {
                                lstMutex.Add(ItemGrid.Rows[lstSelRows[idx]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstMutex.Count > 0)
                            {
                                PublicFunction.ShowMessage("付款计划存在网络控制！", true, MessageBoxIcon.Exclamation);
                                return;
                            }


                            // intcurRowIndex ends at the last selected row showing a BillNo; for a
                            // single bill that is its first row, which holds the class type, IDs
                            // and currency passed to frmSCPlanChange. It starts at 0.
                            if (ItemGrid.Rows[lstSelRows[idx]].Cells["BillNo"].Value != null)
                            {
                                intcurRowIndex = lstSelRows[idx];
                            }
                        }

                        // The dialog also gets the base currency ID and scale from
                        // GetLocalCurrency; for class 1000022 the ID is BillID, otherwise InterID.
                        // OK reloads and logs MODIFY, any other result logs UNMODIFY.
                        if (new frmSCPlanChange
                        {
                            strClassTypeID = ItemGrid.Rows[intcurRowIndex].Cells["ClassTypeID"].Value.ToString(),
                            strInterID = (ItemGrid.Rows[intcurRowIndex].Cells["ClassTypeID"].Value.ToString() == "1000022" ? ItemGrid.Rows[intcurRowIndex].Cells["BillID"].Value.ToString() : ItemGrid.Rows[intcurRowIndex].Cells["InterID"].Value.ToString()),
                            strCurrencyID = ItemGrid.Rows[intcurRowIndex].Cells["CurrencyID"].Value.ToString(),
                            strBWBID = strBWBID,
                            strScale = strScale
                        }.ShowDialog() == DialogResult.OK)
                        {
                            ShowData(dicFilterTmp);
                            PublicFunction.WriteLog("AP2000", (int)LogType.MODIFY, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", this.strSelectedBillNo));
                        }
                        else
                        {
                            PublicFunction.WriteLog("AP2000", (int)LogType.UNMODIFY, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", this.strSelectedBillNo));
                        }
                    }
                    catch (Exception)
                    {
                        // The exception is rethrown unchanged; finally still releases the locks
                        // first.
                        throw;
                    }
                    finally
                    {
                        foreach (long item in mutexIdList)
                        {
                            PublicFunction.CommitTask(item);
                        }
                    }

                    break;
                case "AlarmSetting"://预警设置
                    // Alarm settings for the payable side ("P"); ShowData reads them on the next
                    // reload to colour rows by days.
                    new FrmSCAlarmSetting { strRP = "P" }.ShowDialog();
                    break;
                case "ShowHideCol":
                    // The column dialog starts from m_GridColControl.CurrentHead, and its
                    // ChangeVisible event applies choices through frmVisble_ChangeVisible; the
                    // handler is removed before being added so it is attached only once.
                    frmVisble = new frmVisableColumn(m_GridColControl.CurrentHead);
                    //改变ItemGrid中指定列的可见性
                    frmVisble.ChangeVisible -= new ChangeVisibleHandler(frmVisble_ChangeVisible);
                    frmVisble.ChangeVisible += new ChangeVisibleHandler(frmVisble_ChangeVisible);

                    // On OK the resulting layout is saved exactly as on close.
                    if (frmVisble.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        foreach (DataGridViewColumn dataGridColumn in this.ItemGrid.Columns)
                        {
                            m_CPurchasePaymentStyle.UpdateOneColSet(
                                                                    dataGridColumn.Name,
                                                                    dataGridColumn.Width,
                                                                    dataGridColumn.Visible,
                                                                    dataGridColumn.DisplayIndex + 10 //是考虑AccountingRecord列
                                                                    );
                        }

                        m_CPurchasePaymentStyle.ExeBatchUpdateSQL();
                    }
                    break;
                case "toolLianCha":
                    // Linked query for the first selected row only; class 1000022 is identified by
                    // BillID, other types by InterID. The list of localized document names goes to
                    // SetFormFocus with timerFocus before ConnectViewext, and the timer is stopped
                    // when that call returns.
                    if (intRowCnt <= 0)
                    {
                        return;
                    }
                    int intCount2 = GetSelectedRows();
                    if (intCount2 <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AP2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("联查-单据号码：%1", this.strSelectedBillNo));
                    try
                    {
                        string strType = ItemGrid.Rows[lstSelRows[0]].Cells["ClassTypeID"].Value.ToString();
                        string strBillId = "";
                        if (strType == "1000022")
                        {
                            strBillId = ItemGrid.Rows[lstSelRows[0]].Cells["BillID"].Value.ToString();
                        }
                        else
                        {
                            strBillId = ItemGrid.Rows[lstSelRows[0]].Cells["InterID"].Value.ToString();
                        }
                        object[] arrObj = { "P", strType, strBillId };
                        List<string> lst = new List<string>
                                               {
                                                    MultiLanguage.LoadKDString("付款申请单"),
                                                    MultiLanguage.LoadKDString("付款单"),
                                                    MultiLanguage.LoadKDString("退款单"),
                                                    MultiLanguage.LoadKDString("合同(应付)"),
                                                    MultiLanguage.LoadKDString("初始化_合同(应付)"),
                                                    MultiLanguage.LoadKDString("采购订单"),
                                                    MultiLanguage.LoadKDString("进口订单"),
                                                    MultiLanguage.LoadKDString("委外订单"),
                                                    MultiLanguage.LoadKDString("外购入库"),
                                                    MultiLanguage.LoadKDString("委外加工入库单")
                                               };
                        PublicFunction pf2 = new PublicFunction();
                        pf2.SetFormFocus(ref timerFocus, MultiLanguage.LoadKDString("打印"), lst);
                        PublicFunction.ConnectViewext(arrObj);
                        timerFocus.Enabled = false;
                        this.Focus();
                    }
                    catch (Exception ee)
                    {
                        PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
                    }
                    break;
                case "HelpDoc":
                    PublicFunction.ShowHelp(this, "APHelp", "_231.htm");
                    break;
                case "toolRefresh":
                    // Refresh keeps both the dialog filter and the current toolbar values.
                    ShowData(dicFilterTmp);
                    break;
                case "toolFilter":
                    // The dialog edits the stored filter; only on OK is its result kept in
                    // dicFilterTmp and shown, so cancelling leaves both the grid and the filter as
                    // they were.
                    frmSCFilter frm = new frmSCFilter("P");
                    frm.dicFilter = dicFilterTmp;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        dicFilterTmp = frm.dicFilter;
                        ShowData(frm.dicFilter);
                    }
                    break;
                case "APPayment":
                    // Choosing a payment mode checks its item, unchecks the other and saves the
                    // mode at once; the grid is not reloaded, since the mode only affects the next
                    // Payment action.
                    this.strPaymentType = "APPayment";
                    MenuLists.dicMenuObj["APPayment"].CheckState = CheckState.Checked;
                    MenuLists.dicMenuObj["CashPayment"].CheckState = CheckState.Unchecked;
                    SaveSetting();
                    break;
                case "CashPayment":
                    this.strPaymentType = "CashPayment";
                    MenuLists.dicMenuObj["APPayment"].CheckState = CheckState.Unchecked;
                    MenuLists.dicMenuObj["CashPayment"].CheckState = CheckState.Checked;
                    SaveSetting();
                    break;
                case "mnuViewBill": //单据查看
                    // Opens only the first selected row in grid order; see CallBosBill.
                    CallBosBill();
                    this.Focus();
                    break;
                case "PaymentView": //付款查看
                    // These views open with a fixed list ID and do not depend on the selection.
                    object[] objShowArgs4 = new object[] { 1000036 };
                    PublicFunction.ShowBosListEx(objShowArgs4);
                    this.Focus();
                    break;
                case "BillView":    //票据查看
                    object[] objShowArgs3 = new object[] { 1000555 };
                    PublicFunction.ShowBosListEx(objShowArgs3);
                    this.Focus();
                    break;
                case "CheckRecordView": //核销记录查看
                    object[] objLoadFrm = new object[] { "ARContactCheck.ArNewCheck", MultiLanguage.LoadKDString("核销日志（应付）"), "", true };
                    PublicFunction.LoadARContactCheck("P", objLoadFrm);
                    this.Focus();
                    break;
                case "APSumReportView": //应付汇总查询
                    // The report is opened with a fixed argument array passed unchanged to
                    // CallRptbyID.
                    object[] objRpt = new object[] { 50204, 114, 2, 1048576, "ApRpt-50204", 2, false };
                    PublicFunction.CallRptbyID(objRpt);
                    this.Focus();
                    break;
                case "Exit":
                    SaveSetting();
                    // The setting is saved first. Without a main control the parent form is closed,
                    // else WM_CLOSE is sent to the host panel's handle.
                    if (m_ctlCapitalMain == null)
                        this.ParentForm.Close();
                    else
                        SendMessage(new IntPtr((int)m_ctlCapitalMain.ucP), Win32.WM_CLOSE, 0, IntPtr.Zero);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Grid的选择列可见性
        /// </summary>
        /// <param name="colSetting"></param>
        void frmVisble_ChangeVisible(Dictionary<string, bool> colSetting)
        {
            // Applies the dialog's map of column name to visibility, restyles the tree grid
            // through NativeMethods.SetupTreeStyle, then reloads the rows with the stored filter.
            bool isVisible;
            string strKey;
            foreach (KeyValuePair<string, bool> kvpOneItem in colSetting)
            {
                strKey = kvpOneItem.Key;
                isVisible = kvpOneItem.Value;
                this.ItemGrid.Columns[strKey].Visible = isVisible;
           }
            NativeMethods.SetupTreeStyle(this.ItemGrid);
            ShowData(dicFilterTmp);
        }

	    /// <summary>
        /// 页面初始化
        /// </summary>
        public override void FisrtLoadData()
        {
            // Start-up sequence: log entry, grid columns and saved style, reset of the toolbar
            // filter, restore of the payment mode, first load, and only then the select-all
            // checkbox, which needs the Selected column and the loaded rows.
            PublicFunction.WriteLog("AP2000", (int)LogType.START, MultiLanguage.LoadKDString("进入采购付款平台"));
            InitialItemGridStyle();
            NativeMethods.SetupTreeStyle(this.ItemGrid);

            // m_ServerDate is the local date taken when the control was created. With the end-date
            // box unticked, that date is shown but not used as a filter.
            this.dtEnd.Value = m_ServerDate;
            txtCustom.Text = "";
            // Selecting the blank item class replaces index 3 chosen in SetItemClassType and
            // raises cboItemClassID_SelectedIndexChanged, which disables the item box and the F7
            // button.
            cboItemClassID.SelectedIndex = 0;
            dtEnd.ShowCheckBox = true;
            dtEnd.Checked = false;

            // GetSetting rethrows any failure to read the saved payment mode, which stops the rest
            // of this start-up, including the first load.
            GetSetting();
            ShowData(dicFilterTmp);

            // 添加Checkbox
            addCheckBox = new CAddCheckBoxToDataGridView();
            // The select-all box is tied to the Selected column's index and forwards its
            // CheckedChanged to ckBox_CheckedChanged; because it is created after the first
            // ShowData, that call skips the uncheck at its end.
            addCheckBox.dgv = this.ItemGrid;
            addCheckBox.ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
            addCheckBox.iColumnIndex = this.ItemGrid.Columns["Selected"].Index;
            addCheckBox.AddFullSelect();
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowData(Dictionary<string, string> dicFilter)
        {
            //行号列 列头固定
            this.ItemGrid.Columns.Remove("FRowIndex");
            // The row-number column is rebuilt on each call as a frozen, read-only, centred,
            // 40-pixel column inserted at index 2, so it stays at the left when the grid scrolls
            // sideways and cannot be resized.
            K3TreeGridIntColumn OrderNoCol = new K3TreeGridIntColumn();
            OrderNoCol.Name = "FRowIndex";
            OrderNoCol.HeaderText = MultiLanguage.LoadKDString("序号");
            OrderNoCol.Width = 40;
            OrderNoCol.ReadOnly = true;
            OrderNoCol.Frozen = true;
            OrderNoCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.ItemGrid.Columns.Insert(2, OrderNoCol);
            this.ItemGrid.Columns["FRowIndex"].Resizable = DataGridViewTriState.False;

            blnLinkUnpaidAmount = GetblnLinkUnpaidAmount();//超付控制换人登录重新读取参数
            // Toolbar filter built fresh on each call: ItemClassID and CurrencyID from the combo
            // values ("0" for the blank entries) and CustomID from txtCustom.Tag, the comma-joined
            // internal IDs or an empty string. It is sent to the model alongside the dialog filter
            // passed in.
            Dictionary<string, string> dicFilterTmp1 = new Dictionary<string, string>();
            dicFilterTmp1.Add("ItemClassID", ((ComboBoxItem)cboItemClassID.SelectedItem).Value);   //核算类型ID
            dicFilterTmp1.Add("CustomID", txtCustom.Tag == null ? "" : txtCustom.Tag.ToString());
            dicFilterTmp1.Add("CurrencyID", ((ComboBoxItem)cboCurrency.SelectedItem).Value);
            
            // 如果截止日期没有打钩就不加入该过滤条件, 显示全部数据
            if (dtEnd.Checked)
            {
                dicFilterTmp1.Add("EndDate", this.dtEnd.Value.ToString("yyyy-MM-dd"));
            }

            long lngReturn = -1;
            CPurchasePaymentModel cpurchasepaymentmodel = null;
            CSCAlarmSettingModel cscalarmsetting = null;
            DataTable dtbPay = null, dtbAlarmSetting = null, dtbLinkUnpaidAmount = null;
            int intAlarmSetting1, intLineCount, intDiffTemp = 1, intDiffTemp2 = 999999, iWarnDays;

            try
            {
                // Nodes are cleared before the query, so a failed query or an empty result leaves
                // an empty grid.
                this.ItemGrid.Nodes.Clear();

                // 清空扩展列
                while (this.ItemGrid.Columns.Count > DateColStartIndex)
                {
                    // Columns from index DateColStartIndex (255) on are removed one by one, so a
                    // grid of 258 columns is cut back to 255; this method adds none back.
                    this.ItemGrid.Columns.RemoveAt(DateColStartIndex);
                }

                cpurchasepaymentmodel = new CPurchasePaymentModel();
                cscalarmsetting = new CSCAlarmSettingModel();

                // A negative return means the payment-plan query failed. The alarm and
                // unpaid-amount queries below are not checked; a null table from either is treated
                // as zero rows by the counts further down.
                lngReturn = cpurchasepaymentmodel.lngGetPurchasePaymentDataByFilter(dicFilter, dicFilterTmp1, out dtbPay);
                if (lngReturn < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询付款计划出错！"), true, MessageBoxIcon.Exclamation);
                    return;
                }

                lngReturn = cscalarmsetting.lngGetAlarmSettingData("P", ref dtbAlarmSetting);
                cpurchasepaymentmodel.GetLinkUnpaidAmount(ref dtbLinkUnpaidAmount);

                cpurchasepaymentmodel = null;
                if (dtbPay == null || dtbPay.Rows.Count == 0)
                {
                    return;
                }

                intAlarmSetting1 = 0; //预警设置1
                if (dtbAlarmSetting != null)
                {
                    intAlarmSetting1 = dtbAlarmSetting.Rows.Count;
                }

                intLineCount = 0; //超付控制记录行数
                if (dtbLinkUnpaidAmount != null)
                {
                    intLineCount = dtbLinkUnpaidAmount.Rows.Count;
                }
                // intRow is the 1-based row number, so dtbPay.Rows[intRow - 2] is the previous
                // data row: for i = 3, intRow is 4 and row 2 is compared.
                int intRow = 1;

                int intRowCount = dtbPay.Rows.Count;
                DataRow pr = null;
                for (int i = 0; i < intRowCount; i++)
                {
                    pr = dtbPay.Rows[i];

                    #region 主层
                    K3TreeGridNode node = this.ItemGrid.Nodes.Add();
                    // Tag holds the row's base colour as an ARGB value: white unless an alarm
                    // setting matches below. CellClick and ckBox_CheckedChanged parse it back to
                    // restore the colour when a row is deselected.
                    node.Tag = System.Drawing.Color.White.ToArgb();
                    node.Cells["FRowIndex"].Value = intRow; //行号
                    // A row starts a new bill when it is the first row or its FBillNo differs from
                    // the previous row's. Only such rows get the header values, bill type text and
                    // editable amounts; the other rows of the bill get read-only payment cells and
                    // only the hidden columns set after this block.
                    if (intRow == 1 || dtbPay.Rows[intRow - 2]["FBillNo"].ToString() != pr["FBillNo"].ToString())
                    {
                        node.Cells["ItemClassID"].Value = pr["ItemClassType"]; //FItemClassID
                        node.Cells["CustNumber"].Value = pr["FCustID_FNDName"];
                        node.Cells["CustName"].Value = pr["FCustID_DSPName"];
                        node.Cells["CurrencyID"].Value = pr["FCurrencyID"];
                        node.Cells["Currency"].Value = pr["FCurrencyName"];
                        node.Cells["ExchangeRateType"].Value = pr["FExchangeRateType"];
                        node.Cells["ExchangeRate"].Value = pr["FExchangeRate"];
                        node.Cells["BillNo"].Value = pr["FBillNo"];
                        node.Cells["ClassTypeID"].Value = pr["FClassTypeID"];
                        if (pr["FClassTypeID"] != null)
                        {
                            // Class type IDs are shown as localized bill type names; an unlisted
                            // type leaves BillType empty.
                            switch (pr["FClassTypeID"].ToString())
                            {
                                case "1000003":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("采购普通发票");
                                    break;
                                case "1000004":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("采购增值税发票");
                                    break;
                                case "1000022":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("其他应付单");
                                    break;
                                case "1000502":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_采购普通发票");
                                    break;
                                case "1000503":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_采购增值税发票");
                                    break;
                                case "1000521":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_其他应付单");
                                    break;
                                case "1007140":
                                    node.Cells["BillType"].Value = MultiLanguage.LoadKDString("进口单证");
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Dates are rewritten as yyyy-MM-dd and blanks stay empty; the tax-invoice
                        // date is left empty for class 1000022.
                        node.Cells["BillDate"].Value = pr["FBillDate"] != null && pr["FBillDate"].ToString() != "" ? DateTime.Parse(pr["FBillDate"].ToString()).ToString("yyyy-MM-dd") : "";
                        node.Cells["FinancialDate"].Value = pr["FFincDate"] != null && pr["FFincDate"].ToString() != "" ? DateTime.Parse(pr["FFincDate"].ToString()).ToString("yyyy-MM-dd") : "";
                        node.Cells["EnsureInvoiceDate"].Value = (pr["FClassTypeID"].ToString() != "1000022" && pr["FEnsureInvoiceDate"] != null && pr["FEnsureInvoiceDate"].ToString() != "") ? DateTime.Parse(pr["FEnsureInvoiceDate"].ToString()).ToString("yyyy-MM-dd") : "";
                        node.Cells["EnsureInvoiceNo"].Value = pr["FEnsureInvoiceNo"];
                        node.Cells["AccountID"].Value = pr["FAccountID"];
                        node.Cells["AccountName"].Value = pr["FAcctID_DSPName"];
                        node.Cells["BeiZhu"].Value = pr["FBeiZhu"];
                        node.Cells["Condition"].Value = pr["FCondition"];
                        node.Cells["ZhiDan"].Value = pr["ZhiDan"]; //制单员
                        // Reviewer and poster values of "0" are shown blank, the same as missing
                        // ones.
                        node.Cells["ShenHe"].Value = (pr["ShenHe"] != null && pr["ShenHe"].ToString() != "" && pr["ShenHe"].ToString() != "0") ? pr["ShenHe"] : ""; //审核员
                        node.Cells["JiZhang"].Value = (pr["JiZhang"] != null && pr["JiZhang"].ToString() != "" && pr["JiZhang"].ToString() != "0") ? pr["JiZhang"] : ""; //过帐员
                        node.Cells["Digest"].Value = pr["FNote"];
                        node.Cells["DeptID"].Value = pr["FDeptID"];
                        node.Cells["Dept"].Value = pr["FDeptName"];
                        node.Cells["OperaID"].Value = pr["FOperID"];
                        node.Cells["Operator"].Value = pr["FOperator"];
                        // FreezeFlag becomes "Y" only when FLockBill is "1"; the Payment and Bill
                        // branches refuse bills carrying it.
                        if (pr["FLockBill"] != null && pr["FLockBill"].ToString() == "1")
                        {
                            node.Cells["FreezeFlag"].Value = "Y"; //冻结标志
                        }
                        node.Cells["PaymentStyle"].Value = pr["FPOStyle"] != null && pr["FPOStyle"].ToString() != "0" ? pr["FPOStyle"] : "";
                        node.Cells["PaymentStyleName"].Value = pr["FPOStyleName"];
                        // Amounts are stored as text formatted with "N" plus the row's FScale, so
                        // FScale 2 turns 1234.5 into "1,234.50" in a culture using those
                        // separators; the same format is set on the cell style.
                        node.Cells["PlanAPAmountFor"].Value = decimal.Parse(pr["FPlanAPAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                        node.Cells["PlanAPAmount"].Value = decimal.Parse(pr["FPlanAPAmount"].ToString()).ToString("N" + pr["FScale"].ToString());
                        node.Cells["PlanAPAmountFor"].Style.Format = "N" + pr["FScale"].ToString();
                        node.Cells["PlanAPAmount"].Style.Format = "N" + pr["FScale"].ToString();
                        node.Cells["PlanAPApplyAmountFor"].Value = decimal.Parse(pr["FPayApplyAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                        node.Cells["PlanAPApplyAmount"].Value = decimal.Parse(pr["FPayApplyAmount"].ToString()).ToString("N" + pr["FScale"].ToString());
                    }
                    else
                    {
                        // Later rows of a bill keep an empty, read-only payment amount, so only
                        // the bill's first row can be edited.
                        node.Cells["PlanAPAmountFor"].ReadOnly = true;
                        node.Cells["PlanAPAmount"].ReadOnly = true;
                    }

                    // Hidden caps and keys are written on every row. PlanAPAmountForHide and
                    // PlanAPApplyAmountForHide are the limits ItemGrid_CellValueChanged and the
                    // lngInvalid checks compare against; BillNoHide, CustNumberHide, CurrencyID
                    // and ClassTypeID drive selection and the menu checks.
                    node.Cells["PlanAPAmountForHide"].Value = decimal.Parse(pr["FPlanAPAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                    node.Cells["PlanAPAmountForHide"].Style.Format = "N" + pr["FScale"].ToString();
                    node.Cells["PlanAPApplyAmountForHide"].Value = decimal.Parse(pr["FPayApplyAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                    node.Cells["PlanAPApplyAmountForHide"].Style.Format = "N" + pr["FScale"].ToString();
                    // ExchangeRateHide holds the raw rate on every row; payment requests, payments
                    // and notes convert with it, while the visible ExchangeRate exists only on
                    // first rows.
                    node.Cells["ExchangeRateHide"].Value = pr["FExchangeRate"];
                    node.Cells["CurrencyNumber"].Value = pr["CurrencyNumber"];
                    node.Cells["ItemClassIDHide"].Value = pr["FItemClassID"];
                    node.Cells["BillNoHide"].Value = pr["FBillNo"]; //单据号码
                    node.Cells["CustNumberHide"].Value = pr["FCustID_FNDName"]; //核算项目代码
                    node.Cells["CurrencyID"].Value = pr["FCurrencyID"];
                    node.Cells["ClassTypeID"].Value = pr["FClassTypeID"]; //FClassTypeID
                    node.Cells["APDate"].Value = pr["FAPDate"] != null && pr["FAPDate"].ToString() != "" ? DateTime.Parse(pr["FAPDate"].ToString()).ToString("yyyy-MM-dd") : "";
                    node.Cells["AmountFor"].Value = decimal.Parse(pr["FAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                    // Base-currency Amount and RemainAmount use the base scale strScale from
                    // GetLocalCurrency instead of the row's FScale.
                    node.Cells["Amount"].Value = decimal.Parse(pr["FAmount"].ToString()).ToString("N" + this.strScale);
                    node.Cells["RemainAmountFor"].Value = decimal.Parse(pr["FRemainAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                    node.Cells["RemainAmount"].Value = decimal.Parse(pr["FRemainAmount"].ToString()).ToString("N" + this.strScale);

                    // Positive FExpiresDays go to ExpiresDays; zero and negative values go to
                    // NotExpiresDays.
                    if (int.Parse(pr["FExpiresDays"].ToString()) > 0)
                    {
                        node.Cells["ExpiresDays"].Value = pr["FExpiresDays"];
                    }
                    else
                    {
                        node.Cells["NotExpiresDays"].Value = pr["FExpiresDays"];
                    }
                    node.Cells["DetailID"].Value = pr["FDetailID"]; //分录Id
                    node.Cells["EntryID"].Value = pr["FEntryID"];
                    node.Cells["InterID"].Value = pr["FInterID"];
                    node.Cells["BillID"].Value = pr["FBillID"];
                    // CustID holds FItemID, the item's internal ID used by the write-off entries
                    // and the notes built in CreateNoteVectNoApply.
                    node.Cells["CustID"].Value = pr["FItemID"];
                    node.Cells["CustNameHide"].Value = pr["FCustID_DSPName"];
                    node.Cells["ItemClassNameHide"].Value = pr["ItemClassType"];


                    // Alarm colouring: positive days are matched against settings with FExpire
                    // "1", negative days by absolute value against FExpire "0", and zero matches
                    // none. The first matching setting in table order colours the row and stores
                    // its FColor in Tag.
                    iWarnDays = int.Parse(pr["FExpiresDays"].ToString());
                    if (intAlarmSetting1 > 0)
                    {
                        int m;
                        for (m = 0; m < intAlarmSetting1; m++)
                        {
                            if ((iWarnDays > 0) && (dtbAlarmSetting.Rows[m]["FExpire"].ToString() == "1"))
                            {
                                // A group name containing "以上" gives only a lower bound, read
                                // after removing "天以上": a name "30天以上" colours rows of 30 days or
                                // more.
                                if (dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Contains("以上"))
                                {
                                    intDiffTemp = int.Parse(dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Replace("天以上", ""));
                                    if (iWarnDays >= intDiffTemp)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtbAlarmSetting.Rows[m]["FColor"].ToString()));
                                        node.Tag = dtbAlarmSetting.Rows[m]["FColor"].ToString();
                                        break;
                                    }
                                }
                                else
                                {
                                    // Otherwise the lower bound is the number before "-" in
                                    // FGroupName and the upper bound is FDays. Example: a group
                                    // starting "11-" with FDays 20 colours rows of 11 to 20 days,
                                    // so 15 matches and 21 does not.
                                    intDiffTemp = int.Parse(dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Substring(0, dtbAlarmSetting.Rows[m]["FGroupName"].ToString().IndexOf("-")));
                                    intDiffTemp2 = int.Parse(dtbAlarmSetting.Rows[m]["FDays"].ToString());
                                    if (iWarnDays >= intDiffTemp && iWarnDays <= intDiffTemp2)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtbAlarmSetting.Rows[m]["FColor"].ToString()));
                                        node.Tag = dtbAlarmSetting.Rows[m]["FColor"].ToString();
                                        break;
                                    }
                                }
                            }

                            // Overdue side, tested on the absolute value: -15 days is compared as
                            // 15.
                            if ((iWarnDays < 0) && (dtbAlarmSetting.Rows[m]["FExpire"].ToString() == "0"))
                            {
                                if (dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Contains("以上"))
                                {
                                    intDiffTemp = int.Parse(dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Replace("天以上", ""));
                                    if (System.Math.Abs(iWarnDays) >= intDiffTemp)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtbAlarmSetting.Rows[m]["FColor"].ToString()));
                                        node.Tag = dtbAlarmSetting.Rows[m]["FColor"].ToString();
                                        break;
                                    }
                                }
                                else
                                {
                                    intDiffTemp = int.Parse(dtbAlarmSetting.Rows[m]["FGroupName"].ToString().Substring(0, dtbAlarmSetting.Rows[m]["FGroupName"].ToString().IndexOf("-")));
                                    intDiffTemp2 = int.Parse(dtbAlarmSetting.Rows[m]["FDays"].ToString());
                                    if (System.Math.Abs(iWarnDays) >= intDiffTemp && System.Math.Abs(iWarnDays) <= intDiffTemp2)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtbAlarmSetting.Rows[m]["FColor"].ToString()));
                                        node.Tag = dtbAlarmSetting.Rows[m]["FColor"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The exchange-rate display scale comes from the first lstScale dictionary
                    // that has the row's class type as a key; its value is the number of decimals,
                    // so "4" gives format N4.
                    if (lstScale != null && lstScale.Count > 0)
                    {
                        for (int m = 0; m < lstScale.Count; m++)
                        {
                            if (lstScale[m].ContainsKey(pr["FClassTypeID"].ToString()))
                            {
                                node.Cells["ExchangeRate"].Style.Format = "N" + lstScale[m][pr["FClassTypeID"].ToString()];
                                break;
                            }
                        }
                    }

                    //获取申请金额
                    if (intLineCount > 0)
                    {
                        // Unpaid-amount rows are matched by FBillNo. On a bill's first row they
                        // replace the apply cap, apply amount and its base amount; on later rows
                        // they make the apply cells read-only. Every match is applied in order, so
                        // with several matches the last one's values remain.
                        int m;
                        for (m = 0; m < intLineCount; m++)
                        {
                            if (pr["FBillNo"].ToString() == dtbLinkUnpaidAmount.Rows[m]["FBillNo"].ToString())
                            {
                                if (intRow == 1 || dtbPay.Rows[intRow - 2]["FBillNo"].ToString() != pr["FBillNo"].ToString())
                                {
                                    node.Cells["PlanAPApplyAmountForHide"].Value = decimal.Parse(dtbLinkUnpaidAmount.Rows[m]["FPayApplyAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                                    node.Cells["PlanAPApplyAmountForHide"].Style.Format = "N" + pr["FScale"].ToString();
                                    node.Cells["PlanAPApplyAmountFor"].Value = decimal.Parse(dtbLinkUnpaidAmount.Rows[m]["FPayApplyAmountFor"].ToString()).ToString("N" + pr["FScale"].ToString());
                                    node.Cells["PlanAPApplyAmount"].Value = decimal.Parse(dtbLinkUnpaidAmount.Rows[m]["FPayApplyAmount"].ToString()).ToString("N" + pr["FScale"].ToString());
                                    node.Cells["PlanAPApplyAmountFor"].Style.Format = "N" + pr["FScale"].ToString();
                                    node.Cells["PlanAPApplyAmount"].Style.Format = "N" + pr["FScale"].ToString();
                                }
                                else
                                {
                                    node.Cells["PlanAPApplyAmountFor"].ReadOnly = true;
                                    node.Cells["PlanAPApplyAmount"].ReadOnly = true;
                                }
                            }
                        }
                    }

                    #endregion

                    intRow = intRow + 1;
                }// end 循环显示数据

                // Replaces the checkbox on every non-first row of a bill with a blank read-only
                // cell, leaving one checkbox per bill.
                HideCheckBoxCol();
                this.ItemGrid.Columns["Selected"].Resizable = DataGridViewTriState.False;
            }
            catch (Exception ee)
            {
                // Any exception while filling is shown as a message; rows added before it stay in
                // the grid.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ee.Message), true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                cpurchasepaymentmodel = null;
                cscalarmsetting = null;
                dtbPay = null;
            }

            // Unchecking the select-all box raises CheckedChanged only if it was ticked, and
            // ckBox_CheckedChanged then clears the selection on the new rows. On the first call
            // from FisrtLoadData the box does not exist yet.
            if (addCheckBox != null)
            {
                addCheckBox.ckBox.Checked = false;
            }
        }

        /// <summary>
        /// 取得币别
        /// </summary>
        public void GetCurrency()
        {
            DataTable dtbCurrency = null;
            try
            {
                // Items are cleared first, so when the query fails or returns nothing the combo
                // stays empty.
                this.cboCurrency.Items.Clear();
                //取同名值（0非同名值，1同名值，2全部）
                long lngReturn = PublicFunction.GetCurrency("0",APCommonTypes.BillHeader.ToString(), ref dtbCurrency);
                if (lngReturn < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Exclamation);
                    return;
                }
                if (dtbCurrency == null || dtbCurrency.Rows.Count == 0)
                {
                    return;
                }
                // The blank first entry carries "0" and is the one selected here and by btnEmpty.
                this.cboCurrency.Items.Add(new ComboBoxItem("", "0"));
                //添加动态币别
                foreach (DataRow dr in dtbCurrency.Rows)
                {
                    // Each currency is shown by FName and carries FCurrencyID as its value, which
                    // ShowData sends.
                    this.cboCurrency.Items.Add(new ComboBoxItem(dr["FName"].ToString(), dr["FCurrencyID"].ToString()));
                }

                this.cboCurrency.SelectedIndex = 0;
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtbCurrency = null;
            }
        }

        /// <summary>
        /// 取得本位币及其精度
        /// </summary>
        public void GetLocalCurrency()
        {
            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
                // GetFBWB returns the base currency ID and writes its scale into strScale through
                // ref; if the call throws, strBWBID keeps its default "1".
                this.strBWBID = cpublicmodel.GetFBWB(ref strScale);
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                cpublicmodel = null;
            }
        }

        /// <summary>
        /// 超付控制参数
        /// </summary>
        /// <returns></returns>
        public bool GetblnLinkUnpaidAmount()
        {
            // Reads the parameter for the logged-in user; it returns false after a message when
            // the read throws.
            bool IsLinkUnpaidAmount = false;
            CPurchasePaymentModel cpurchasepaymentmodel = null;
            try
            {
                cpurchasepaymentmodel = new CPurchasePaymentModel();
                IsLinkUnpaidAmount = cpurchasepaymentmodel.blnLinkUnpaidAmount(CurrLoginInfo.UserID);
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                cpurchasepaymentmodel = null;
            }
            return IsLinkUnpaidAmount;
        }

        /// <summary>
        /// 设置核算项目类别
        /// </summary>
        public void SetItemClassType()
        {
            // Values match the cases in the F7 handlers: "1" customer, "2" department, "3"
            // employee, "8" supplier, and "0" for the blank entry that disables the item box.
            // Index 3 is the employee entry; FisrtLoadData later switches to index 0.
            cboItemClassID.Items.Clear();
            cboItemClassID.Items.Add(new ComboBoxItem("", "0"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("客户"), "1"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("部门"), "2"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("职员"), "3"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("供应商"), "8"));

            this.cboItemClassID.SelectedIndex = 3;
        }

        /// <summary>
        /// 汇率精度
        /// </summary>
        public void GetExchangeRateScale()
        {
            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
                // The same seven class types that ShowData names in its bill type switch. lstScale
                // stays null if the call throws, and ShowData checks for that before use.
                string strClassID = "1000003,1000004,1000022,1000502,1000503,1000521,1007140"; 
                cpublicmodel.GetExchangeRateScale(strClassID, ref this.lstScale);
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ee.Message), true, MessageBoxIcon.Exclamation);
            }
        }  

        /// <summary>
        /// 加载或初始化列控件
        /// </summary>
        private void InitialItemGridStyle()
        {
            // The columns returned by NativeMethods.MakeIndexColAndInvisibleNodeCol are frozen,
            // then a per-user CPurchasePaymentStyle is created and applied through
            // m_GridColControl. WndProc and ShowHideCol later write the layout back into this same
            // object.
            DataGridViewColumn[] arrayReturn = NativeMethods.MakeIndexColAndInvisibleNodeCol(this.ItemGrid);
            DataGridViewColumn dataGridColumn;

            #region 第二步: 加载或初始化控件

            for (int i = 0; i < arrayReturn.Length; i++)
            {
                dataGridColumn = arrayReturn[i];
                dataGridColumn.Frozen = true;
            }

            m_CPurchasePaymentStyle = new CPurchasePaymentStyle(CurrLoginInfo.UserID);
            m_GridColControl.SetGrid(this.ItemGrid, m_CPurchasePaymentStyle);
            #endregion
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="isPrint"></param>
        private void Print(bool isPrint)
        {
            string head = string.Empty;
            DataTable dtTable = null;
            // Header and table are built from the grid as it stands, one heading and one table per
            // call.
            BuildPrintData(ref head, ref dtTable);

            List<string> lstHead = new List<string>
            {
                head
            };
            List<DataTable> lstTable = new List<DataTable>
            {
              dtTable
            };
            if (isPrint)
            {
                PrintHelper.Print(new Form() { Name = "abc" }, lstHead, lstTable);
            }
            else
            {
                PrintHelper.Preview(new Form(), lstHead, lstTable);
            }
        }

        /// <summary>
        /// 构建打印数据
        /// </summary>
        /// <param name="head">表头</param>
        /// <param name="dt">打印数据</param>
        private void BuildPrintData(ref string head, ref DataTable dt)
        {
            head = MultiLanguage.LoadKDString("付款计划表") + "\r\n";
            DataColumn dtColumn = null;
            dt = new DataTable();
            int iCol = this.ItemGrid.Columns.Count;
            // Column 0 is skipped; every other visible column except Selected becomes a table
            // column named like the grid column and captioned with its header text.
            for (int i = 1; i < iCol; i++)
            {
                if (this.ItemGrid.Columns[i].Visible && (!this.ItemGrid.Columns[i].Name.Equals("Selected")))  //不显示checkbox
                {
                    dtColumn = new DataColumn(this.ItemGrid.Columns[i].Name);
                    dtColumn.Caption = this.ItemGrid.Columns[i].HeaderText;
                    dt.Columns.Add(dtColumn);
                }
            }
            DataRow newRow;
            // Every grid row is copied, selected or not, using each cell's formatted display text,
            // so amounts print as shown, e.g. "1,234.50".
            foreach (DataGridViewRow dr in ItemGrid.Rows)
            {
                newRow = dt.NewRow();
                foreach (DataColumn dc in dt.Columns)
                {
                    newRow[dc] = dr.Cells[dc.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            // Resets the toolbar filter without reloading and keeps dicFilterTmp. Moving the item
            // class to index 0 also disables the item box through its SelectedIndexChanged handler
            // when the index changes.
            this.txtCustom.Tag = null;
            txtCustom.Text = "";
            this.cboCurrency.SelectedIndex = 0;
            this.cboItemClassID.SelectedIndex = 0;
            dtEnd.ShowCheckBox = true;
            dtEnd.Checked = false;
        }

        /// <summary>
        /// 隐藏部分行的CheckboxColumn
        /// </summary>
        private void HideCheckBoxCol()
        {
            // Walks neighbouring row pairs; when two rows share BillNoHide, the second's Selected
            // cell is replaced by an empty read-only text cell whose fore and back colours copy
            // the BillNo cell's style back colour. Example: rows P1, P1, P2 keep checkboxes on
            // rows 0 and 2 only.
            for (int i = 0; i < this.ItemGrid.Rows.Count - 1; i++)
            {
                if (this.ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString() == this.ItemGrid.Rows[i + 1].Cells["BillNoHide"].Value.ToString())
                {
                    DataGridViewTextBoxCell dtgvCheckBoxCell = new DataGridViewTextBoxCell();
                    dtgvCheckBoxCell.Value = "";
                    this.ItemGrid.Rows[i + 1].Cells["Selected"] = dtgvCheckBoxCell;

                    // 隐藏CheckBox列
                    this.ItemGrid.Rows[i + 1].Cells["Selected"].ReadOnly = true;
                    this.ItemGrid.Rows[i + 1].Cells["Selected"].Style.ForeColor =
                            this.ItemGrid.Rows[i + 1].Cells["BillNo"].Style.BackColor;
                    this.ItemGrid.Rows[i + 1].Cells["Selected"].Style.BackColor =
                            this.ItemGrid.Rows[i + 1].Cells["BillNo"].Style.BackColor;
                }
            }
        }

        /// <summary>
        /// 冻结
        /// </summary>
        /// <param name="intFreezeFlag">1-冻结 0-解冻</param>
        private void Freeze(int intFreezeFlag)
        {
            string strInterID = "", strBillNoHide = "", strRtn = "";
            // Works on the current selection. lngFreeze is called once per distinct InterID,
            // skipping rows of class 1000022, and each result becomes one line of the message.
            // When at least one bill was sent the grid reloads before the message; otherwise
            // nothing is shown.
            int intSelCnt = GetSelectedRows();
            if (intSelCnt <= 0)
            {
                return;
            }

            if (intFreezeFlag == 1)
            {
                PublicFunction.WriteLog("AP2000", 5, MultiLanguage.LoadResFormat("付款冻结-单据号码：%1", this.strSelectedBillNo));
            }
            else
            {
                PublicFunction.WriteLog("AP2000", 5, MultiLanguage.LoadResFormat("付款解冻-单据号码：%1", this.strSelectedBillNo));
            }

            List<string> arlId = new List<string>();
            CPurchasePaymentModel cpurchasepaymentmodel = new CPurchasePaymentModel();
            for (int i = 0; i < intSelCnt; i++)
            {
                if (ItemGrid.Rows[lstSelRows[i]].Cells["ClassTypeID"].Value.ToString() != "1000022")
                {
                    // arlId prevents repeated calls for the several plan rows of one bill.
                    if (!arlId.Contains(ItemGrid.Rows[lstSelRows[i]].Cells["InterID"].Value.ToString()))
                    {
                        arlId.Add(ItemGrid.Rows[lstSelRows[i]].Cells["InterID"].Value.ToString());
                        strInterID = ItemGrid.Rows[lstSelRows[i]].Cells["InterID"].Value.ToString();
                        strBillNoHide = ItemGrid.Rows[lstSelRows[i]].Cells["BillNoHide"].Value.ToString();
                        strRtn = strRtn + cpurchasepaymentmodel.lngFreeze(strInterID, strBillNoHide, intFreezeFlag) + "\r\n";
                    }
                }
            }
            if (strRtn.Length > 0)
            {
                ShowData(dicFilterTmp);
                PublicFunction.ShowMessage(strRtn, true, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 获取已选择单据
        /// </summary>
        /// <returns></returns>
        private int GetSelectedRows()
        {
            //获取选中行
            strSelectedBillNo = "";
            // Rebuilds the selection from SelectedHide cells whose text is "True" and fills
            // lstSelRows with grid row indexes in ascending order. strSelectedBillNo lists
            // BillNoHide per selected row: a two-line bill P1 and a bill P2 give "P1,P1,P2". The
            // menu actions call this before reading lstSelRows.
            lstSelRows.Clear();

            for (int i = 0; i < this.ItemGrid.Rows.Count; i++)
            {
                if ((this.ItemGrid.Rows[i].Cells["SelectedHide"].Value != null) && (this.ItemGrid.Rows[i].Cells["SelectedHide"].Value.ToString() == "True"))
                {
                    lstSelRows.Add(i);
                    strSelectedBillNo = strSelectedBillNo + "," + this.ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString();
                }
            }

            if (!string.IsNullOrEmpty(strSelectedBillNo))
            {
                strSelectedBillNo = strSelectedBillNo.Substring(1);
            }

            return lstSelRows.Count;
        }

        /// <summary>
        /// 核算项目类型改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboItemClassID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any class change drops the chosen items, since their IDs belong to the previous
            // class. The text box and F7 button are usable only for a real class, not the blank
            // index 0.
            this.txtCustom.Text = "";
            this.txtCustom.Tag = null;
            this.txtCustom.Enabled = !(0 == this.cboItemClassID.SelectedIndex);
            btnF7.Enabled = this.txtCustom.Enabled;
            btnF7.Visible = this.txtCustom.Enabled;
        }

        /// <summary>
        /// 查看单据详情
        /// </summary>
        private void CallBosBill()
        {
            // Opens only the first selected row found. For class 1000022 the bill is identified by
            // BillID, otherwise by InterID, each converted to an integer with 0 as fallback.
            foreach (DataGridViewRow dr in ItemGrid.Rows)
            {
                if (Util.DBBool(dr.Cells["SelectedHide"].Value, false))
                {
                    PublicFunction.CallBosBill(
                        Util.DbInt32(dr.Cells["ClassTypeID"].Value, 0),
                        (Util.DbInt32(dr.Cells["ClassTypeID"].Value, 0) == 1000022 ? Util.DbInt32(dr.Cells["BillID"].Value, 0) : Util.DbInt32(dr.Cells["InterID"].Value, 0))
                        );
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one entry per row in lstSelRows, so GetSelectedRows must have run first.
        /// FNowValueFor is the typed payment amount and FYuEFor the hidden cap, each also converted
        /// with ExchangeRateHide; later rows of a bill have no typed amount and give 0 for
        /// FNowValueFor. BillID and InterID are both sent, with item and currency data from hidden
        /// columns.
        /// </summary>
        private void CreateNoteVectNoApply(out KFO.Vector vct)
        {
            KFO.Dictionary dicModel = null;
            vct = new KFO.VectorClass();
            decimal decAmountFor = 0;
            DataGridViewRow dgvr = null;
            for (int i = 0; i < lstSelRows.Count; i++)
            {
                dgvr = ItemGrid.Rows[lstSelRows[i]];
                dicModel = new KFO.DictionaryClass();
                object FSUBCLASSID = dgvr.Cells["ClassTypeID"].Value.ToString();
                dicModel.let_Value("FClassTypeID", ref FSUBCLASSID);
                object FBILLID = dgvr.Cells["BillID"].Value.ToString();
                dicModel.let_Value("FBillID", ref FBILLID);
                object Inter = dgvr.Cells["InterID"].Value.ToString();
                dicModel.let_Value("FInterID", ref Inter);
                decimal.TryParse(dgvr.Cells["PlanAPAmountFor"].EditedFormattedValue.ToString(), out decAmountFor);
                object Number2 = decAmountFor;
                dicModel.let_Value("FNowValueFor", ref Number2);
                // Example: an amount of 100 at rate 6.5 gives FNowValue 650, and a cap of 300
                // gives FYuE 1950.
                object Number = decAmountFor * decimal.Parse(dgvr.Cells["ExchangeRateHide"].Value.ToString());
                dicModel.let_Value("FNowValue", ref Number);

                decimal.TryParse(dgvr.Cells["PlanAPAmountForHide"].Value.ToString(), out decAmountFor);
                object XianYu2 = decAmountFor;
                dicModel.let_Value("FYuEFor", ref XianYu2);
                object XianYu = decAmountFor * decimal.Parse(dgvr.Cells["ExchangeRateHide"].Value.ToString());
                dicModel.let_Value("FYuE", ref XianYu);

                object custNumber = dgvr.Cells["CustNumberHide"].Value.ToString();
                dicModel.let_Value("FAnaItem", ref custNumber);
                object FAnaItemID = dgvr.Cells["CustID"].Value.ToString();
                dicModel.let_Value("FAnaItemID", ref FAnaItemID);
                object Name = dgvr.Cells["CustNameHide"].Value.ToString();
                dicModel.let_Value("FAnaItemName", ref Name);
                object Currency = dgvr.Cells["CurrencyNumber"].Value.ToString();
                dicModel.let_Value("FCurrencyID", ref Currency);
                object CurrencyID = dgvr.Cells["CurrencyID"].Value.ToString();
                dicModel.let_Value("FCurrencyIDID", ref CurrencyID);
                object ItemClassID = dgvr.Cells["ItemClassIDHide"].Value.ToString();
                dicModel.let_Value("FItemClassID", ref ItemClassID);
                object ItemClassName = dgvr.Cells["ItemClassNameHide"].Value.ToString();
                dicModel.let_Value("FItemClassName", ref ItemClassName);
                vct.Add(dicModel);
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        private void SaveSetting()
        {
            // Stores strPaymentType under the current user, section PurchasePayment_01 and key
            // Default; GetSetting reads the same section. Exceptions are rethrown to the caller.
            Dictionary<string, string> dicFilter = new Dictionary<string, string>();
            dicFilter["FUserID"] = CurrLoginInfo.UserID.ToString();
            dicFilter["FSection"] = "PurchasePayment_01";
            dicFilter["FKey"] = "Default";
            dicFilter["FValue"] = strPaymentType;

            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
                cpublicmodel.lngSaveSettingData(dicFilter);
                cpublicmodel = null;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 获取设置
        /// </summary>
        private void GetSetting()
        {
            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
                // An empty stored value falls back to "APPayment". Any other non-empty value
                // checks CashPayment and stays in strPaymentType, so the Payment branch takes the
                // cash route.
                strPaymentType = cpublicmodel.strGetSettingData(CurrLoginInfo.UserID.ToString(), "PurchasePayment_01");

                cpublicmodel = null;
                if (string.IsNullOrEmpty(strPaymentType))
                {
                    strPaymentType = "APPayment";
                }

                if (strPaymentType == "APPayment")
                {
                    MenuLists.dicMenuObj["APPayment"].CheckState = CheckState.Checked;
                    MenuLists.dicMenuObj["CashPayment"].CheckState = CheckState.Unchecked;
                }
                else
                {
                    MenuLists.dicMenuObj["APPayment"].CheckState = CheckState.Unchecked;
                    MenuLists.dicMenuObj["CashPayment"].CheckState = CheckState.Checked;
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 查询核算项目编码，名称或助记码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCustom_DoubleClick(object sender, EventArgs e)
        {
            // The double-click lookup passes 0 as the last argument and writes the returned string
            // straight into Text. Tag is not changed here, so the CustomID filter keeps whatever
            // IDs were last set. With the blank class (0) nothing opens.
            int intClassID = 0;
            string strFilter = string.Empty;
            intClassID = Convert.ToInt32(((ComboBoxItem)cboItemClassID.SelectedItem).Value);
            if (intClassID != 0)
            {
                BaseInfoLookUp baseInfo = new BaseInfoLookUp(intClassID, 210, strFilter, 0);
                string strValues = baseInfo.InvokeF7();
                if (!string.IsNullOrEmpty(strValues))
                {
                    this.txtCustom.Text = strValues;
                }
            }
        }

        /// <summary>
        /// 非法金额验证
        /// </summary>
        /// <returns></returns>
        private long lngInvalidAmount()
        {
            // Checks each selected bill's first-row payment amount against its cap in
            // PlanAPAmountForHide. A positive cap allows 0 up to the cap, a negative cap allows
            // the cap up to 0, and a zero cap allows any amount. Example: cap 500 rejects 600 and
            // -1; cap -300 rejects -400 and 50. Returns 1 when all pass and -1 otherwise, silently
            // when nothing is selected or a value is null.
            decimal decAmount = 0, decOriginalAmount = 0;
            GetSelectedRows();

            int intRowCnt = lstSelRows.Count;
            if (intRowCnt <= 0)
            {
                return -1;
            }

            try
            {
                DataGridViewRow dgvr = null;
                for (int n = 0; n < intRowCnt; n++)
                {
                    dgvr = ItemGrid.Rows[lstSelRows[n]];
                    if (n > 0 && dgvr.Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSelRows[n - 1]].Cells["ClassTypeID"].Value.ToString()
                        && dgvr.Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSelRows[n - 1]].Cells["BillNoHide"].Value.ToString())
                    {
                        continue;
                    }

                    if (dgvr.Cells["PlanAPAmountFor"].EditedFormattedValue == null)
                    {
                        return -1;
                    }

                    // Formatted text such as "1,234.50" parses with the current culture's
                    // separators; a parse failure lands in the catch, which shows the same
                    // message.
                    decAmount = decimal.Parse(dgvr.Cells["PlanAPAmountFor"].EditedFormattedValue.ToString());
                    decOriginalAmount = decimal.Parse(dgvr.Cells["PlanAPAmountForHide"].EditedFormattedValue.ToString());
                    if (decOriginalAmount > 0)
                    {
                        if (decAmount < 0 || decAmount > decOriginalAmount)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                    }
                    else if (decOriginalAmount < 0)
                    {
                        if (decAmount > 0 || decAmount < decOriginalAmount)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                    }
                }
            }
            catch (Exception)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// 非法申请金额验证
        /// </summary>
        /// <returns></returns>
        private long lngInvalidApplyAmount()
        {
            // Same rules as lngInvalidAmount applied to PlanAPApplyAmountFor and its cap
            // PlanAPApplyAmountForHide; the PaymentApply branch runs it before building requests.
            decimal decAmount = 0, decOriginalAmount = 0;
            GetSelectedRows();

            int intRowCnt = lstSelRows.Count;
            if (intRowCnt <= 0)
            {
                return -1;
            }

            DataGridViewRow dgvr = null;
            try
            {
                for (int n = 0; n < intRowCnt; n++)
                {
                    dgvr = ItemGrid.Rows[lstSelRows[n]];
                    if (n > 0 && dgvr.Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSelRows[n - 1]].Cells["ClassTypeID"].Value.ToString()
                        && dgvr.Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSelRows[n - 1]].Cells["BillNoHide"].Value.ToString())
                    {
                        continue;
                    }

                    if (dgvr.Cells["PlanAPApplyAmountFor"].EditedFormattedValue == null)
                    {
                        return -1;
                    }

                    decAmount = decimal.Parse(dgvr.Cells["PlanAPApplyAmountFor"].EditedFormattedValue.ToString());
                    decOriginalAmount = decimal.Parse(dgvr.Cells["PlanAPApplyAmountForHide"].EditedFormattedValue.ToString());
                    if (decOriginalAmount > 0)
                    {
                        if (decAmount < 0 || decAmount > decOriginalAmount)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                    }
                    else if (decOriginalAmount < 0)
                    {
                        if (decAmount > 0 || decAmount < decOriginalAmount)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                    }

                }
            }
            catch (Exception)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Exclamation);
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// 全选和全消事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Select-all: sets SelectedHide and the row colour on every row and the visible
            // Selected tick on rows that show a BillNo. EndEdit commits a pending edit, then the
            // current cell moves to row 0 of the first visible amount column, or to the row-number
            // column.
            if (ItemGrid.Rows.Count <= 0)
            {
                return;
            }

            bool blnSelect = ((CheckBox)sender).Checked;

            // Grid数据行的遍历
            for (int i = 0; i < this.ItemGrid.Rows.Count; i++)
            {
                if (this.ItemGrid.Rows[i].Cells["BillNo"].Value != null &&
                    this.ItemGrid.Rows[i].Cells["BillNo"].Value.ToString() != "")
                {
                    // 将状态更改
                    this.ItemGrid.Rows[i].Cells["Selected"].Value = blnSelect;
                }

                // 将状态更改
                this.ItemGrid.Rows[i].Cells["SelectedHide"].Value = blnSelect;
                // Unselected rows regain the colour stored in their node Tag, keeping alarm
                // colours.
                this.ItemGrid.Rows[i].DefaultCellStyle.BackColor
                    = blnSelect ? Color.LightGray : System.Drawing.Color.FromArgb(int.Parse(ItemGrid.Nodes[i].Tag.ToString()));
            }

            this.ItemGrid.EndEdit();

            // 重置当前单元格
            if (this.ItemGrid.Columns["PlanAPAmountFor"].Visible)
            {
                this.ItemGrid.CurrentCell = ItemGrid["PlanAPAmountFor", 0];
            }
            else if (this.ItemGrid.Columns["PlanAPApplyAmountFor"].Visible)
            {
                this.ItemGrid.CurrentCell = ItemGrid["PlanAPApplyAmountFor", 0];
            }
            else
            {
                this.ItemGrid.CurrentCell = ItemGrid["FRowIndex", 0];
            }
        }

        #region 冻结列禁止拖动排序

        /// <summary>
        /// Frozen visible columns are collected on every mouse-down. Pressing on one of them turns
        /// column reordering off so it cannot be dragged; pressing anywhere else turns it back on.
        /// </summary>
        private void ItemGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            List<string> lst = new List<string>();
            foreach (DataGridViewColumn dataGridColumn in this.ItemGrid.Columns)
            {
                if (dataGridColumn.Frozen && dataGridColumn.Visible)
                {
                    lst.Add(dataGridColumn.Name);
                }
            }
            
            // A click on the row-header area gives ColumnIndex -1, which names no column.
            if (e.ColumnIndex >= 0 && lst.Contains(this.ItemGrid.Columns[e.ColumnIndex].Name))
            {
                this.ItemGrid.AllowUserToOrderColumns = false;
            }
            else
            {
                this.ItemGrid.AllowUserToOrderColumns = true;
            }
            lst = null;
        }

        #endregion

        /// <summary>
        /// 供应商
        /// </summary>
        public void SetSupplier()
        {
            // Fills lstSupplier with [FName, FNumber, FItemID] per supplier; the F7 handlers rely
            // on this order, matching on index 1, showing index 0 and keeping index 2. On failure
            // the list stays empty after a message.
            DataTable dtb = null;
            lstSupplier.Clear();

            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
               
                cpublicmodel.GetSupplier(ref dtb);
                if (dtb != null && dtb.Rows.Count > 0)
                {
                    string[] strSupplier;
                    foreach (DataRow dr in dtb.Rows)
                    {
                        strSupplier = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstSupplier.Add(strSupplier);
                    }
                }
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtb = null;
            }
        }

        /// <summary>
        /// 部门
        /// </summary>
        public void SetDepartment()
        {
            // Same three-field layout for departments, used when the item class is "2".
            DataTable dtb = null;
            lstDepartment.Clear();

            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();

                cpublicmodel.GetDepartment(ref dtb);
                if (dtb != null && dtb.Rows.Count > 0)
                {
                    string[] strDepartment;
                    foreach (DataRow dr in dtb.Rows)
                    {
                        strDepartment = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstDepartment.Add(strDepartment);
                    }
                }
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtb = null;
            }
        }

        /// <summary>
        /// 职员
        /// </summary>
        public void SetEmployee()
        {
            // Same three-field layout for employees, used when the item class is "3".
            DataTable dtb = null;
            lstEmployee.Clear();

            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();

                cpublicmodel.GetEmployee(ref dtb);
                if (dtb != null && dtb.Rows.Count > 0)
                {
                    string[] strEmployee;
                    foreach (DataRow dr in dtb.Rows)
                    {
                        strEmployee = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstEmployee.Add(strEmployee);
                    }
                }
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtb = null;
            }
        }

        /// <summary>
        /// 客户
        /// </summary>
        public void SetCustomer()
        {
            // Customers for item class "1" come from CPublicModel.GetOrganization, in the same
            // three-field layout.
            DataTable dtb = null;
            lstCustomer.Clear();

            CPublicModel cpublicmodel = null;
            try
            {
                cpublicmodel = new CPublicModel();
                cpublicmodel.GetOrganization(ref dtb);
                if (dtb != null && dtb.Rows.Count > 0)
                {
                    string[] strOrganization;
                    foreach (DataRow dr in dtb.Rows)
                    {
                        strOrganization = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstCustomer.Add(strOrganization);
                    }
                }
            }
            catch (Exception ee)
            {
                PublicFunction.ShowMessage(ee.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtb = null;
            }
        }

        /// <summary>
        /// 清空供应商、部门、职员、客户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCustom_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (character 8) clears the whole choice, Text and Tag together, keeping the
            // names and the IDs sent as CustomID in step.
            if (e.KeyChar == (char)8)
            {
                this.txtCustom.Text = string.Empty;
                txtCustom.Tag = null;
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns timerFocus, so disposing it stops the timer before the
            // base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top filter panel and a docked panel holding the grid. The grid allows
        /// no added or deleted rows, uses EditOnEnter with single selection and gets its
        /// CellMouseDown handler here, while the click, begin-edit and value-changed handlers are
        /// attached in the constructor. Button, combo and text box events are also wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlPurchasePayment));
            this.ItemGrid = new K3TreeGridView.K3TreeGrid();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnF7 = new System.Windows.Forms.Button();
            this.btnEmpty = new System.Windows.Forms.Button();
            this.cboItemClassID = new System.Windows.Forms.ComboBox();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.txtCustom = new System.Windows.Forms.TextBox();
            this.lblItemType = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblItem = new System.Windows.Forms.Label();
            this.timerFocus = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ItemGrid
            // 
            this.ItemGrid.AllowUserToAddRows = false;
            this.ItemGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ItemGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ItemGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ItemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.ItemGrid.ImageList = null;
            this.ItemGrid.InExpandCollapseMouseCapture = false;
            this.ItemGrid.IsFullExpandCollapse = true;
            this.ItemGrid.Location = new System.Drawing.Point(0, 0);
            this.ItemGrid.MultiSelect = false;
            this.ItemGrid.Name = "ItemGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ItemGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ItemGrid.Size = new System.Drawing.Size(1076, 524);
            this.ItemGrid.TabIndex = 0;
            this.ItemGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ItemGrid_CellMouseDown);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Column4";
            this.Column4.Name = "Column4";
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Column5";
            this.Column5.Name = "Column5";
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Column6";
            this.Column6.Name = "Column6";
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "Column7";
            this.Column7.Name = "Column7";
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "Column8";
            this.Column8.Name = "Column8";
            this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "Column9";
            this.Column9.Name = "Column9";
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "Column10";
            this.Column10.Name = "Column10";
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ItemGrid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 54);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1076, 524);
            this.panel2.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(245)))), ((int)(((byte)(247)))));
            this.panel1.Controls.Add(this.btnF7);
            this.panel1.Controls.Add(this.btnEmpty);
            this.panel1.Controls.Add(this.cboItemClassID);
            this.panel1.Controls.Add(this.cboCurrency);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.dtEnd);
            this.panel1.Controls.Add(this.txtCustom);
            this.panel1.Controls.Add(this.lblItemType);
            this.panel1.Controls.Add(this.lblCurrency);
            this.panel1.Controls.Add(this.lblDate);
            this.panel1.Controls.Add(this.lblItem);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1076, 54);
            this.panel1.TabIndex = 9;
            // 
            // btnF7
            // 
            this.btnF7.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7.Image = ((System.Drawing.Image)(resources.GetObject("btnF7.Image")));
            this.btnF7.Location = new System.Drawing.Point(419, 21);
            this.btnF7.Name = "btnF7";
            this.btnF7.Size = new System.Drawing.Size(17, 16);
            this.btnF7.TabIndex = 14;
            this.btnF7.UseVisualStyleBackColor = false;
            this.btnF7.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // btnEmpty
            // 
            this.btnEmpty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnEmpty.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEmpty.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnEmpty.Location = new System.Drawing.Point(983, 16);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new System.Drawing.Size(75, 30);
            this.btnEmpty.TabIndex = 13;
            this.btnEmpty.Text = "清除";
            this.btnEmpty.UseVisualStyleBackColor = false;
            this.btnEmpty.Click += new System.EventHandler(this.btnEmpty_Click);
            // 
            // cboItemClassID
            // 
            this.cboItemClassID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboItemClassID.FormattingEnabled = true;
            this.cboItemClassID.Location = new System.Drawing.Point(121, 18);
            this.cboItemClassID.Name = "cboItemClassID";
            this.cboItemClassID.Size = new System.Drawing.Size(95, 20);
            this.cboItemClassID.TabIndex = 12;
            this.cboItemClassID.SelectedIndexChanged += new System.EventHandler(this.cboItemClassID_SelectedIndexChanged);
            // 
            // cboCurrency
            // 
            this.cboCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCurrency.FormattingEnabled = true;
            this.cboCurrency.Location = new System.Drawing.Point(524, 18);
            this.cboCurrency.Name = "cboCurrency";
            this.cboCurrency.Size = new System.Drawing.Size(95, 20);
            this.cboCurrency.TabIndex = 9;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSearch.Location = new System.Drawing.Point(895, 16);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 30);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dtEnd
            // 
            this.dtEnd.Location = new System.Drawing.Point(756, 18);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(119, 21);
            this.dtEnd.TabIndex = 6;
            // 
            // txtCustom
            // 
            this.txtCustom.Location = new System.Drawing.Point(339, 18);
            this.txtCustom.Name = "txtCustom";
            this.txtCustom.Size = new System.Drawing.Size(101, 21);
            this.txtCustom.TabIndex = 1;
            this.txtCustom.DoubleClick += new System.EventHandler(this.txtCustom_DoubleClick);
            this.txtCustom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCustom_KeyPress);
            // 
            // lblItemType
            // 
            this.lblItemType.Location = new System.Drawing.Point(2, 22);
            this.lblItemType.Name = "lblItemType";
            this.lblItemType.Size = new System.Drawing.Size(119, 12);
            this.lblItemType.TabIndex = 10;
            this.lblItemType.Text = "核算项目类别:";
            this.lblItemType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Location = new System.Drawing.Point(450, 22);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(74, 12);
            this.lblCurrency.TabIndex = 0;
            this.lblCurrency.Text = "币别:";
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(627, 22);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(128, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "应付截止日期:";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblItem
            // 
            this.lblItem.Location = new System.Drawing.Point(221, 22);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(118, 12);
            this.lblItem.TabIndex = 0;
            this.lblItem.Text = "核算项目:";
            this.lblItem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ctlPurchasePayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ctlPurchasePayment";
            this.Size = new System.Drawing.Size(1076, 578);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
	}
}
