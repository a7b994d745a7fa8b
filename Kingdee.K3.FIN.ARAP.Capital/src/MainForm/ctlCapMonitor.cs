/*
 * Shows a cash forecast grid for a chosen currency, date range and period length, and lets the
 * user adjust projected inflows and outflows by hand. On load the control builds its menu,
 * localizes labels and fills the currency, range and period lists. A query, started by the search
 * button, refresh, settings OK or entry from the payment or collection workbench, writes the
 * chosen conditions into the CapitalMonitorModel and copies its result table into tree-grid nodes.
 * Precision, colors and a hint are then applied to the grid. Editing an adjustment cell writes the
 * value back into the shared result table and has the model recompute the grid. Double-clicking a
 * linked amount opens a detail dialog fed with one of four partitioned tables, and the hint's
 * links open an address fetched from a web service.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class ctlCapMonitor : Kingdee.K3.FIN.ARAP.Capital.MainForm.ctlCapitalPlatform
    {
        /// <summary>
        /// Query model shared by every step: AppendCondition writes the conditions into it,
        /// ShowData reads the result from it, and CellEndEdit hands it the edited table to
        /// recompute. Its dSafeAmounts also drives balance coloring and the hint.
        /// </summary>
        protected CapitalMonitorModel cmm = new CapitalMonitorModel();

        /// <summary>
        /// Result table whose rows map one to one, in order, to the grid rows. CellEndEdit writes
        /// grid column i into its column i - 1, and SetDataGridViewStyle reads FBalance from it by
        /// grid row index.
        /// </summary>
        private DataTable dtMonitor;
        /// <summary>
        /// 币别表
        /// </summary>
        public DataTable dtCurrency;
        /// <summary>
        /// Cell value when editing began, as a decimal, so CellEndEdit can put it back when the new
        /// text does not parse.
        /// </summary>
        private decimal dPreCellValue = 0;

        //用户在设置中更改的值
        public string strFetchCurrencyID = string.Empty;
        /// <summary>
        /// Both are read after the settings dialog, which receives this control, returns OK; they
        /// reselect the currency and refill the safe amount.
        /// </summary>
        public string strFetchSafeAmounts = string.Empty;

        /// <summary>
        /// Default row colors, captured in PageInit before SetDataGridViewStyle replaces the row
        /// background.
        /// </summary>
        private Color cDefaultBackColor;
        private Color cDefaultForeColor;
        /// <summary>
        /// 右侧显示内容默认的样式
        /// </summary>
        private UserStyles.CCapitalMonitorStyle m_CCapitalMonitorStyle = null;
        /// <summary>
        /// 右侧列处理
        /// </summary>
        private CGridColControl m_GridColControl = new CGridColControl();

        /// <summary>
        /// Launch arguments. When there are at least three, index 0 names the calling page, 1 the
        /// currency ID and 2 the end date, as SetConditionForPS reads them.
        /// </summary>
        private string[] arrArgs;

        protected bool bIsBusy = false;

        /* 需求
         * 1.支持预览、打印功能。
         */

        public ctlCapMonitor(ctlCapitalMain ctlCapitalMain, string[] args = null)
        {
            InitializeComponent();
            // The hosting main control is kept for Exit, which closes through it by a window
            // message; the arguments later decide whether the screen pre-fills its conditions.
            m_ctlCapitalMain = ctlCapitalMain;
            arrArgs = args;
        }

        #region ctlCapitalPlatform 成员

        private MenuSetting.CMenuCollection mMenuList;

        /// <summary>
        /// 菜单列表
        /// </summary>
        public override Kingdee.K3.FIN.ARAP.Capital.MenuSetting.CMenuCollection MenuLists
        {
            get
            {
                // Null until CreateMenuList runs in the Load handler.
                return this.mMenuList;
            }
        }

        public override void BeforeCloseing()
        {
            // Same log code as the open entry in the Load handler, with 3 here instead of 1.
            Kingdee.K3.COMMON.Utils.PublicFunction.WriteLog("I00241", 3, Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("退出资金预测"));
        }

        /// <summary>
        /// 菜单点击事件的响应函数
        /// </summary>
        /// <param name="sender">事件响应对象</param>
        /// <param name="e">事件参数</param>
        public override void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Menu and toolbar buttons share names in CreateMenuList, so each case serves both a
            // menu item and its toolbar twin.
            switch (e.ClickedItem.Name)
            {
                case "HelpDoc":                     //帮助手册
                    {
                        Kingdee.K3.COMMON.Utils.PublicFunction.ShowHelp(this);
                        break;
                    }
                case "FetchSettings":         //设置
                    {
                        // The dialog receives this control; only after OK do strFetchCurrencyID
                        // and strFetchSafeAmounts reselect the currency and refill the safe amount
                        // before the query reruns.
                        frmFetchSettings frm = new frmFetchSettings();
                        frm.m_ctlCapMonitor = this;
                        System.Windows.Forms.DialogResult result = frm.ShowDialog();
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            //  获取用户设置的之后重新填充安全资金和 币别
                            cboCurrency.SelectedItem = ComboBoxItem.FindByValue(cboCurrency, strFetchCurrencyID);
                            txtSafeAmounts.Text = strFetchSafeAmounts;
                            //  重新查询数据
                            ShowData();
                        }
                        break;
                    }
                case "Export":
                    {
                        Kingdee.K3.COMMON.Excel.ExcelExport excel = new Kingdee.K3.COMMON.Excel.ExcelExport();
                        // Exports the grid as it is shown, with an empty second argument.
                        excel.Export(this.ItemGrid, "");
                        excel = null;
                        break;
                    }
                case "Print":
                    {
                        PublicFunction pf = new PublicFunction();
                        // The timer is handed to SetFormFocus before printing and disabled
                        // afterwards, then focus returns to this control.
                        pf.SetFormFocus(ref this.timer1, MultiLanguage.LoadKDString("打印"), null);
                        this.Print(true);
                        this.timer1.Enabled = false;
                        this.Focus();
                        break;
                    }
                case "Preview":
                    {
                        this.Print(false);
                        break;
                    }
                case "toolRefresh":             //刷新
                    {
                        this.ShowData();
                        break;
                    }
                case "Exit":                        //退出    
                    {
                        // Used standalone, the parent form is closed; inside the main control a
                        // WM_CLOSE is sent to its ucP handle so the host does the closing.
                        if (m_ctlCapitalMain == null)
                            this.ParentForm.Close();
                        else
                            SendMessage(new IntPtr((int)m_ctlCapitalMain.ucP), Win32.WM_CLOSE, 0, new IntPtr(0));
                        break;
                    }
            }
        }

        public override void FisrtLoadData()
        {
            //初始化右侧显示内容的样式
            InitialItemGridStyle();
            NativeMethods.SetupTreeStyle(ItemGrid);
            // The loop only flags an FRowIndex column, and removal happens after it, because
            // changing Columns while a foreach enumerates it would throw.
            bool bColExist = false;
            foreach (DataGridViewColumn col in this.ItemGrid.Columns)
            {
                if ("FRowIndex".Equals(col.Name))
                {
                    bColExist = true;
                }
            }
            if (bColExist)
            {
                this.ItemGrid.Columns.Remove("FRowIndex");
            }
            //在收款工作台和付款工作台明细表点击直接查看，显示此界面
            if (arrArgs != null && arrArgs.Length >= 3)
            {
                //arrArgs为空，表示单据类型为现金流入流出表（序时簿）或者资金预测表（资金管理菜单）；如果不为空表示单据是收款工作台或者付款工作台
                if ("ctlPurchasePayment".Equals(arrArgs[0]) || "ctlSalesCollection".Equals(arrArgs[0]))
                {
                    // Entry from the payment or collection workbench queries at once, with the
                    // conditions SetConditionForPS sets from the same arguments.
                    this.ShowData();
                }
            }
        }

        private void ctlCapMonitor_Load(object sender, EventArgs e)
        {
            Kingdee.K3.COMMON.Utils.PublicFunction.WriteLog("I00241", 1, Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("打开资金预测"));

            // The menu list is built first so MenuLists is not null; DataInit fills the combo
            // boxes, whose change handlers read fsm and dtCurrency.
            this.CreateMenuList();
            this.PageInit();
            this.DataInit();
        }
        #endregion

        private void PageInit()
        {
            this.Text = MultiLanguage.LoadKDString("资金预测");
            lblDate.Text = MultiLanguage.LoadKDString("时间范围：");
            lblPeriod.Text = MultiLanguage.LoadKDString("单位周期：");
            lblSafeAmounts.Text = MultiLanguage.LoadKDString("安全资金：");
            btnSearch.Text = MultiLanguage.LoadKDString("查询");
            txtHint.Text = "";

            // Full-row selection with a light green highlight; the default row colors are read
            // afterwards.
            ItemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ItemGrid.EnableHeadersVisualStyles = false;
            this.ItemGrid.RowsDefaultCellStyle.SelectionBackColor = Color.LightGreen;
            this.ItemGrid.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            cDefaultBackColor = ItemGrid.RowsDefaultCellStyle.BackColor;
            cDefaultForeColor = ItemGrid.RowsDefaultCellStyle.ForeColor;
        }
        /// <summary>
        /// Order is required. fsm must be loaded before initCurrency selects the first currency,
        /// because that selection runs cboCurrency_SelectedIndexChanged, which reads fsm and
        /// dtCurrency. initAccuracy needs dtCurrency filled, and SetConditionForPS runs last
        /// because it selects items in the lists filled above.
        /// </summary>
        private void DataInit()
        {
            //初始化取数设置
            this.initFetchSettings();
            //初始化币种
            this.initCurrency();
            //初始化查询时间
            this.initDate();
            //初始化周期
            this.initPeriod();
            //初始化提示
            this.initHint();

            this.initAccuracy();
            // Empty table, so code that reads dtMonitor before the first query finds a table
            // rather than null.
            this.dtMonitor = new System.Data.DataTable();
            this.SetConditionForPS();
        }

        /// <summary>
        /// Amount columns that SetAccuracy rounds and formats to the currency precision.
        /// </summary>
        private List<string> lstPriceField = new List<string>();
        /// <summary>
        /// 当前币别精度
        /// </summary>
        public int iCurCurrencyAccuracy = 0;

        /// <summary>
        /// Raises iCurCurrencyAccuracy to the largest FScale among all currencies, keeping any
        /// larger value already set. Example: scales 2, 4, 0 give 2 on the first row (the value was
        /// 0), 4 on the second (4 &gt; 2), and stay 4 on the third.
        /// </summary>
        private void initAccuracy()
        {
            lstPriceField.Add("FCurCapAmounts");
            lstPriceField.Add("FUnPost");
            lstPriceField.Add("FFlowIn");
            lstPriceField.Add("FAdjustFlowIn");
            lstPriceField.Add("FFlowOut");
            lstPriceField.Add("FAdjustFlowOut");
            lstPriceField.Add("FBalance");

            foreach (DataRow row in dtCurrency.Rows)
            {
                if (iCurCurrencyAccuracy == 0)
                {
                    iCurCurrencyAccuracy = Kingdee.K3.COMMON.Utils.Util.DbInt32(row["FScale"], 0);
                }
                else
                {
                    if (Kingdee.K3.COMMON.Utils.Util.DbInt32(row["FScale"], 0) > iCurCurrencyAccuracy)
                    {
                        iCurCurrencyAccuracy = Kingdee.K3.COMMON.Utils.Util.DbInt32(row["FScale"], 0);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化币别
        /// </summary>
        private void initCurrency()
        {
            // GetCurrency also selects the first list item, which runs the currency change
            // handler.
            GetCurrency();
        }
        /// <summary>
        /// Fetch settings: dicSafeAmount maps a currency ID to its safe amount, and bFromXJGL gates
        /// the unposted drill-down. ShowData reloads it on every query.
        /// </summary>
        private FetchSettingsModel fsm;
        /// <summary>
        /// 缓存用户取数设置
        /// </summary>
        private void initFetchSettings()
        {
            fsm = FetchSettingsModel.GetFetchSettings();
        }
        /// <summary>
        /// Item values 0 to 4 become 7, 15, 30 and 60 days or a custom end date in AppendCondition.
        /// The custom item must stay at index 4 because cboDate_SelectedIndexChanged tests the
        /// index, not the value. The default is index 2, 30 days.
        /// </summary>
        private void initDate()
        {
            cboDate.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未来7天"), "0"));
            cboDate.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未来15天"), "1"));
            cboDate.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未来30天"), "2"));
            cboDate.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未来60天"), "3"));
            cboDate.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("自定义"), "4"));
            cboDate.SelectedIndex = 2;
        }
        /// <summary>
        /// Values 0 to 3 become period lengths of 1, 7, 10 and 30 days in AppendCondition; the
        /// default is index 0, one day.
        /// </summary>
        private void initPeriod()
        {
            cboPeriod.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("天"), "0"));
            cboPeriod.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("周"), "1"));
            cboPeriod.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("旬"), "2"));
            cboPeriod.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("月"), "3"));
            cboPeriod.SelectedIndex = 0;
        }
        /// <summary>
        /// The hint box and both links stay hidden until ShowHint finds a balance below the safe
        /// amount.
        /// </summary>
        private void initHint()
        {
            txtHint.Visible = false;
            lblApplyNow.Visible = false;
            lblKingdeeHD.Visible = false;
            lblKingdeeHD.Text = MultiLanguage.LoadKDString("了解企业贷款");
            lblApplyNow.Text = MultiLanguage.LoadKDString("立即申请");
        }
        /// <summary>
        /// 创建菜单列表
        /// </summary>
        private void CreateMenuList()
        {
            // Each entry has an ID, a name matched in MenuClick, a label, a type and a parent ID.
            // Parent -1 marks a top-level menu or a toolbar button, while 1, 2 and 3 place items
            // under the menus with those IDs.
            mMenuList = new MenuSetting.CMenuCollection();
            mMenuList.Add(new MenuSetting.CMenuButton(1, "File", MultiLanguage.LoadKDString("文件"),
                MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(11, "Print", MultiLanguage.LoadKDString("打印"),
                MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "Print.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(12, "Preview", MultiLanguage.LoadKDString("预览"),
                    MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });

            mMenuList.Add(new MenuSetting.CMenuButton(13, "Export", MultiLanguage.LoadKDString("引出"),
                MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "cs_yinchu.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(14, "Exit", MultiLanguage.LoadKDString("退出"),
                MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "Exit.ico" });

            mMenuList.Add(new MenuSetting.CMenuButton(2, "View", MultiLanguage.LoadKDString("查看"),
            MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(21, "FetchSettings", MultiLanguage.LoadKDString("设置"),
                MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "cs_shezhi.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(22, "toolRefresh", MultiLanguage.LoadKDString("刷新"),
                    MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "Refresh.ico" });


            mMenuList.Add(new MenuSetting.CMenuButton(3, "Help", MultiLanguage.LoadKDString("帮助"),
                MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(31, "HelpDoc", MultiLanguage.LoadKDString("帮助手册"),
                MenuSetting.EnumMenuType.MenuButton, 3) { ShortKey = Keys.F1, ImageKey = "bangzhumulu.ico" });

            // Toolbar buttons reuse the menu names, so MenuClick treats a toolbar button and its
            // menu item alike.
            mMenuList.Add(new MenuSetting.CMenuButton(92, "Export", MultiLanguage.LoadKDString("引出"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "cs_yinchu.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(-25, "Preview", MultiLanguage.LoadKDString("预览"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new MenuSetting.CMenuButton(-24, "Print", MultiLanguage.LoadKDString("打印"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Print.ico" });

            mMenuList.Add(new MenuSetting.CMenuButton(-38, "toolRefresh", MultiLanguage.LoadKDString("刷新"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Refresh.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(91, "FetchSettings", MultiLanguage.LoadKDString("设置"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "cs_shezhi.ico" });
            mMenuList.Add(new MenuSetting.CMenuButton(-111, "Exit", MultiLanguage.LoadKDString("退出"),
                MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Exit.ico" });

        }

        /// <summary>
        /// 如果是由付款工作台或者收款工作台点击单据号进入则需要设置一些界面条件
        /// </summary>
        private void SetConditionForPS()
        {
            //arrArgs为空，表示单据类型为现金流入流出表（序时簿）或者资金预测表（资金管理菜单）；
            //如果不为空表示单据是收款工作台或者付款工作台
            //arrArgs[0]:当前页面名称
            //arrArgs[1]:币别
            //arrArgs[2]:时间范围
            if (arrArgs != null && arrArgs.Length >= 3)
            {
                // Selects the custom range, sets the end date and currency from the arguments, and
                // calls both change handlers directly so picker visibility, safe amount and
                // precision follow the new selections. The period is then set to index 3, month.
                if ("ctlPurchasePayment".Equals(arrArgs[0]) || "ctlSalesCollection".Equals(arrArgs[0]))
                {
                    this.cboDate.SelectedItem = ComboBoxItem.FindByValue(cboDate, "4");
                    this.cboDate_SelectedIndexChanged(null, null);
                    this.dtpDateEnd.Value = Kingdee.K3.COMMON.Utils.Util.DbDateTime(arrArgs[2]);
                    this.cboCurrency.SelectedItem = ComboBoxItem.FindByValue(cboCurrency, arrArgs[1]);
                    this.cboCurrency_SelectedIndexChanged(null, null);
                    //进入资金预测时，按月预测
                    this.cboPeriod.SelectedIndex = 3;
                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Same query path as the refresh menu item.
            ShowData();
        }

        /// <summary>
        /// These four tables are filled by GetQueryResult on each query and passed to the detail
        /// dialog by the drill-down.
        /// </summary>
        DataTable dtCurrentCapitalAmounts = new DataTable();            //  期初余额、期末余额
        DataTable dtUnPost = new DataTable();                           //  未过账数据
        DataTable dtFlowIn = new DataTable();                           //  流入
        DataTable dtFlowOut = new DataTable();                          //  流出
        private void dgvResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header and row-header clicks give index -1 and are ignored.
            if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
            {
                return;
            }
            string strColumnName = this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.Name;
            // && binds tighter than ||. The opening amount and unposted columns open details only
            // from the first row. The adjustment, balance and index columns never do, and neither
            // does the last row. Flow in and flow out open from any other row.
            if ("FCurCapAmounts".Equals(strColumnName) && e.RowIndex != 0
                || "FUnPost".Equals(strColumnName) && e.RowIndex != 0
                || "FAdjustFlowIn".Equals(strColumnName)
                || "FAdjustFlowOut".Equals(strColumnName)
                || "FBalance".Equals(strColumnName)
                || "FIndexOne".Equals(strColumnName)
                || e.RowIndex == ItemGrid.Rows.Count - 1)
            {
                return;
            }
            // The detail dialog gets five arguments: period start, period end, period length in
            // days, detail type and currency ID. This local arrArgs hides the launch-argument
            // field.
            string strValue = this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            string strDateStart = this.ItemGrid.Rows[e.RowIndex].Cells["FDateStart"].Value.ToString();
            string strDateEnd = this.ItemGrid.Rows[e.RowIndex].Cells["FDateEnd"].Value.ToString();
            DataTable dtArgs = new DataTable();
            string[] arrArgs = new string[5];
            arrArgs[0] = strDateStart;
            arrArgs[1] = strDateEnd;
            arrArgs[2] = this.cmm.iPeriod.ToString();
            if ("FCurCapAmounts".Equals(strColumnName))
            {
                arrArgs[3] = enumCapMonDetailType.CurrentAmounts.ToString();
                dtArgs = dtCurrentCapitalAmounts;
            }
            // Unposted details are picked only when fsm.bFromXJGL is set; otherwise arrArgs[3]
            // stays null and the empty table created above is passed.
            if ("FUnPost".Equals(strColumnName) && fsm.bFromXJGL)
            {
                arrArgs[3] = enumCapMonDetailType.UnPostXJ.ToString();
                dtArgs = dtUnPost;
            }
            if ("FFlowIn".Equals(strColumnName))
            {
                arrArgs[3] = enumCapMonDetailType.FlowIn.ToString();
                dtArgs = dtFlowIn;
            }
            if ("FFlowOut".Equals(strColumnName))
            {
                arrArgs[3] = enumCapMonDetailType.FlowOut.ToString();
                dtArgs = dtFlowOut;
            }
            arrArgs[4] = this.cmm.strCurrencyID;

            // Opens modally; the grid is not requeried afterwards.
            frmCapitalPlatform frmCapPlatForm = new frmCapitalPlatform("ctlCapMonitorDetail", arrArgs, dtArgs);
            frmCapPlatForm.ShowDialog();
        }

        private void cboDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 4 is the custom item, and only then is the end-date picker shown.
            if (cboDate.SelectedIndex == 4)
            {
                dtpDateEnd.Visible = true;
            }
            else
            {
                dtpDateEnd.Visible = false;
            }
        }

        private void dgvResult_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Stored so CellEndEdit can restore it when the new input does not parse.
            dPreCellValue = Kingdee.K3.COMMON.Utils.Util.DbDecimal(this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }

        private void dgvResult_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string strCellValue = string.Empty;
            // An emptied cell counts as 0.
            if (null == this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
            {
                strCellValue = "0";
            }
            else
            {
                strCellValue = this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            decimal decValue = new decimal(0);

            if (decimal.TryParse(strCellValue, out decValue))
            {
                //保留当前币别的精度
                decValue = Math.Round(decValue, iCurCurrencyAccuracy, MidpointRounding.AwayFromZero);
                // Display and table get two decimals here, and SetAccuracy below reformats the
                // display to the currency precision. Example with precision 2: 12.345 rounds away
                // from zero to 12.35, and an entry of 0 shows blank.
                this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = decValue == 0 ? "" : Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(decValue, 2);
                // Grid column i is written to table column i - 1. The model then recomputes from
                // the edited table and refreshes the grid, which is why styles are reapplied after
                // it.
                dtMonitor.Rows[e.RowIndex][e.ColumnIndex - 1] = Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(decValue, 2);
                this.cmm.dtMonitor = this.dtMonitor;            //  为下面的计算做准备
                this.cmm.RefreshModel(ref this.ItemGrid);
                this.SetDataGridViewStyle();
            }
            else
            {
                // Unparseable text reverts to the value captured in CellBeginEdit, or to blank
                // when that value was 0.
                this.ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dPreCellValue == 0 ? "" : dPreCellValue.ToString();
            }

            //根据当前币别对精度进行控制
            this.SetAccuracy();
            // Hint is rebuilt from the edited balances.
            this.ShowHint();
        }

        /// <summary>
        /// Fills the safe amount for the chosen currency ID from the fetch settings, or clears it
        /// when no setting exists. It then takes that currency's FScale as the precision, passing
        /// the current precision as DbInt32's fallback. The aggregate item, value 0, changes the
        /// precision only if a currency row has ID 0.
        /// </summary>
        private void cboCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem cbItem = cboCurrency.SelectedItem as ComboBoxItem;
            if (fsm != null)
            {
                if (fsm.dicSafeAmount.ContainsKey(cbItem.Value))
                {
                    // The loop finds the key already confirmed above and copies only the matching
                    // entry.
                    foreach (KeyValuePair<string, string> item in fsm.dicSafeAmount)
                    {
                        if (cbItem.Value.Equals(item.Key))
                        {
                            txtSafeAmounts.Text = item.Value;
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
            //获取当前币种
            foreach (DataRow row in dtCurrency.Rows)
            {
                if (Kingdee.K3.COMMON.Utils.Util.DbString(row["FCurrencyID"]).Equals(cbItem.Value))
                {
                    this.iCurCurrencyAccuracy = Kingdee.K3.COMMON.Utils.Util.DbInt32(row["FScale"], this.iCurCurrencyAccuracy);
                }
            }
        }

        private void ItemGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Hint follows the newly selected row.
            this.ShowHint();
        }
        private void lblKingdeeHD_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Type 0 asks for this link's address and type 1 for the apply link's; both go through
            // GetInternetFinProductURL.
            Kingdee.K3.COMMON.Utils.PublicFunction.OpenInternetBrowser(this.GetInternetFinProductURL("0"), false);
        }
        private void lblApplyNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Kingdee.K3.COMMON.Utils.PublicFunction.OpenInternetBrowser(this.GetInternetFinProductURL("1"), false);
        }

        private bool InputValidate()
        {
            bool bResult = true;
            // An empty selection in any of the three lists stops the query with a warning.
            if (cboCurrency.SelectedItem == null || cboDate.SelectedItem == null || null == cboPeriod.SelectedItem)
            {
                Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(
                    MultiLanguage.LoadKDString("请选择查询条件！"), true, MessageBoxIcon.Warning);
                return false;
            }
            string strCurrency = cboCurrency.SelectedItem.ToString();
            string strDate = cboDate.SelectedItem.ToString();
            string strPeriod = cboPeriod.SelectedItem.ToString();
            string strSafeAmounts = txtSafeAmounts.Text;

            // For the custom range, an end date at least one whole day before now makes the method
            // return false, with no message. Example: at 10:00, an end at 09:00 the day before is
            // 25 hours back, so Days is 1 and the check fails; 11:00 the day before is 23 hours
            // back, Days 0, and passes.
            if (MultiLanguage.LoadKDString("自定义").Equals(strDate))
            {
                if ((DateTime.Now - Util.DbDateTime(dtpDateEnd.Value)).Days > 0)
                {
                    bResult = false;
                }
            }
            return bResult;
        }

        private void AppendCondition(ref Models.CapitalMonitorModel cmm)
        {
            // Writes the selected item values into the model; the range always starts now.
            string strCurrency = ((ComboBoxItem)cboCurrency.SelectedItem).Value;
            string strDate = ((ComboBoxItem)cboDate.SelectedItem).Value;
            string strPeriod = ((ComboBoxItem)cboPeriod.SelectedItem).Value;
            string strSafeAmounts = txtSafeAmounts.Text;
            cmm.strCurrencyID = strCurrency;
            cmm.dtDateBegin = DateTime.Now;
            // Example: value 2 gives an end 30 days after now, and value 4 takes the picker's
            // date.
            switch (strDate)
            {
                case "4":
                    cmm.dtDateEnd = this.dtpDateEnd.Value; break;
                case "0": cmm.dtDateEnd = cmm.dtDateBegin.AddDays(7); break;
                case "1": cmm.dtDateEnd = cmm.dtDateBegin.AddDays(15); break;
                case "2": cmm.dtDateEnd = cmm.dtDateBegin.AddDays(30); break;
                case "3": cmm.dtDateEnd = cmm.dtDateBegin.AddDays(60); break;
                default: break;
            }
            // Period length in days: 1, 7, 10 or 30 for item values 0 to 3.
            switch (strPeriod)
            {
                case "0": cmm.iPeriod = 1; break;
                case "1": cmm.iPeriod = 7; break;
                case "2": cmm.iPeriod = 10; break;
                case "3": cmm.iPeriod = 30; break;
                default: break;
            }
            decimal tempSafeAmounts = 0;
            // When the text does not parse, empty text included, dSafeAmounts keeps what the model
            // held before, since cmm lives across queries.
            if (decimal.TryParse(strSafeAmounts, out tempSafeAmounts))
            {
                cmm.dSafeAmounts = Convert.ToDecimal(strSafeAmounts);
            }
        }

        /// <summary>
        /// 设置DataGridView的格式
        /// </summary>

        private void SetDataGridViewStyle()
        {
            for (int iindex = 0; iindex < this.ItemGrid.Columns.Count; iindex++)
            {
                this.ItemGrid.Columns[iindex].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Columns are looked up by name, so FIndexOne, FCurCapAmounts, FUnPost, FFlowIn,
            // FFlowOut and FBalance must exist in the grid.
            this.ItemGrid.Columns["FIndexOne"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.ItemGrid.EnableHeadersVisualStyles = false;
            this.ItemGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
            this.ItemGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.ItemGrid.Columns["FCurCapAmounts"].HeaderCell.Style.ForeColor = System.Drawing.ColorTranslator.FromHtml("#252429");
            this.ItemGrid.Columns["FUnPost"].HeaderCell.Style.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4d8bfa");
            this.ItemGrid.Columns["FFlowIn"].HeaderCell.Style.ForeColor = System.Drawing.ColorTranslator.FromHtml("#252429");
            this.ItemGrid.Columns["FFlowOut"].HeaderCell.Style.ForeColor = System.Drawing.ColorTranslator.FromHtml("#252429");
            this.ItemGrid.RowsDefaultCellStyle.BackColor = Color.FromArgb(241, 242, 244);
            this.ItemGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            // The last row is shaded gray, and the loop below also leaves it out of balance colors
            // and link styling.
            if (this.ItemGrid.Rows.Count > 0)
                this.ItemGrid.Rows[ItemGrid.Rows.Count - 1].DefaultCellStyle.BackColor = Color.LightGray;
            this.ItemGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            for (int iindex = 0; iindex < this.ItemGrid.Rows.Count; iindex++)
            {
                // Balance is read from dtMonitor by grid row index, so grid and table rows must
                // keep the same order and count.
                decimal decBalance = Util.DbDecimal(this.dtMonitor.Rows[iindex]["FBalance"]);
                if (!(iindex == this.ItemGrid.Rows.Count - 1))
                {
                    // Colors are set against the safe amount: negative is red, above zero but
                    // below it orange, anything else green. Example with a safe amount of 10000:
                    // -5 is red, 3000 orange, 0 green and 12000 green.
                    if (decBalance < 0)
                    {
                        this.ItemGrid.Rows[iindex].Cells["FBalance"].Style.BackColor = ColorTranslator.FromHtml("#f1565a");
                    }
                    else if (decBalance > 0 && decBalance < this.cmm.dSafeAmounts)
                    {
                        this.ItemGrid.Rows[iindex].Cells["FBalance"].Style.BackColor = ColorTranslator.FromHtml("#feae67");
                    }
                    else
                    {
                        this.ItemGrid.Rows[iindex].Cells["FBalance"].Style.BackColor = ColorTranslator.FromHtml("#9de9c3");
                    }
                }

                this.ItemGrid.Columns["FBalance"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                string strFontName = this.ItemGrid.DefaultCellStyle.Font.Name;
                float strFontSize = this.ItemGrid.DefaultCellStyle.Font.Size;
                //期末余额处理
                if (iindex == 0)
                {
                    //FCurCapAmounts
                    this.ItemGrid.Rows[iindex].Cells["FCurCapAmounts"].Style.Font = new System.Drawing.Font(strFontName, strFontSize, FontStyle.Underline);
                    this.ItemGrid.Rows[iindex].Cells["FCurCapAmounts"].Style.ForeColor = System.Drawing.Color.Blue;
                    this.ItemGrid.Columns["FCurCapAmounts"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                // Underlined blue marks cells that a double-click opens, matching the rules in
                // dgvResult_CellDoubleClick: the opening amount only in the first row, and
                // unposted and flows in every row but the last.
                if (iindex != ItemGrid.Rows.Count - 1)
                {
                    //未过账
                    this.ItemGrid.Rows[iindex].Cells["FUnPost"].Style.Font = new System.Drawing.Font(strFontName, strFontSize, FontStyle.Underline);
                    this.ItemGrid.Rows[iindex].Cells["FUnPost"].Style.ForeColor = System.Drawing.Color.Blue;
                    this.ItemGrid.Columns["FUnPost"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    //流入
                    this.ItemGrid.Rows[iindex].Cells["FFlowIn"].Style.Font = new System.Drawing.Font(strFontName, strFontSize, FontStyle.Underline);
                    this.ItemGrid.Rows[iindex].Cells["FFlowIn"].Style.ForeColor = System.Drawing.Color.Blue;
                    this.ItemGrid.Columns["FFlowIn"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    //流出
                    this.ItemGrid.Rows[iindex].Cells["FFlowOut"].Style.Font = new System.Drawing.Font(strFontName, strFontSize, FontStyle.Underline);
                    this.ItemGrid.Rows[iindex].Cells["FFlowOut"].Style.ForeColor = System.Drawing.Color.Blue;
                    this.ItemGrid.Columns["FFlowOut"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        /// <summary>
        /// 查询主体方法
        /// </summary>
        private void ShowData()
        {
            // Nodes and rows are cleared before validation, so a failed check leaves the grid
            // empty.
            btnSearch.Focus();
            this.ItemGrid.Nodes.Clear();
            this.ItemGrid.Rows.Clear();

            //  查询之前获取取数控制数据
            this.fsm = FetchSettingsModel.GetFetchSettings();

            if (!this.InputValidate())
            {
                return;
            }
            // Passed by ref, cmm is this field itself, so the conditions stay on it for later
            // edits and drill-downs.
            this.AppendCondition(ref cmm);
            //获取查询主体数据列列数  各区域列数
            if (!cmm.CalculateResultColumnsCount())
            {
                // Stops without querying when the model's column-count step fails.
                return;
            }
            try
            {
                //增加折叠
                ItemGrid.Nodes.Clear();
                ItemGrid.Rows.Clear();
                // Partitioning runs before the empty check, so the drill-down tables are refreshed
                // even when there is no result.
                dtMonitor = cmm.GetCapitalMonitorInfo();
                //  将查询结果分区
                cmm.GetQueryResult(ref dtCurrentCapitalAmounts, ref dtUnPost, ref dtFlowIn, ref dtFlowOut);
                if (dtMonitor == null || dtMonitor.Rows.Count == 0)
                {
                    // Returning inside try skips the styling and hint steps below.
                    return;
                }
                int intAccNo = 1;                   //账号编号
                K3TreeGridView.K3TreeGridNode rows;
                foreach (DataRow dr in dtMonitor.Rows)
                {
                    //本位币金额     
                    rows = ItemGrid.Nodes.Add();
                    // Each node keeps its source DataRow in Tag.
                    rows.Tag = dr;
                    rows.Cells["FIndexOne"].Value = dr["FIndexOne"];
                    rows.Cells["FCurCapAmounts"].Value = dr["FCurCapAmounts"];
                    rows.Cells["FUnPost"].Value = dr["FUnPost"];
                    rows.Cells["FFlowIn"].Value = dr["FFlowIn"];
                    rows.Cells["FAdjustFlowIn"].Value = dr["FAdjustFlowIn"];
                    rows.Cells["FFlowOut"].Value = dr["FFlowOut"];
                    rows.Cells["FAdjustFlowOut"].Value = dr["FAdjustFlowOut"];
                    rows.Cells["FBalance"].Value = dr["FBalance"];
                    rows.Cells["FDateStart"].Value = dr["FDateStart"];
                    rows.Cells["FDateEnd"].Value = dr["FDateEnd"];
                    // The opening row, matched by its localized label in FIndexOne, shows no flow
                    // in or out.
                    if (MultiLanguage.LoadKDString("期初").Equals(Util.DbString(dr["FIndexOne"])))
                    {
                        rows.Cells["FFlowIn"].Value = null;
                        rows.Cells["FFlowOut"].Value = null;
                    }

                    // Every cell is read-only except the two adjustment cells, the only edits
                    // CellEndEdit handles.
                    foreach (DataGridViewCell cell in rows.Cells)
                    {
                        cell.ReadOnly = true;
                    }
                    rows.Cells["FAdjustFlowIn"].ReadOnly = false;
                    rows.Cells["FAdjustFlowOut"].ReadOnly = false;
                    intAccNo++;
                }
                this.SetAccuracy();
            }
            catch (Exception ex)
            {
                // An error anywhere in the block is shown as a message, and styling and the hint
                // still run after it.
                Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(ex.Message);
            }
            this.SetDataGridViewStyle();
            this.ShowHint();
        }

        /// <summary>
        /// 根据当前币别对精度进行控制
        /// </summary>
        private void SetAccuracy()
        {
            // Precision is resolved again from the selected currency, in the same way as the
            // currency change handler, before formatting.
            ComboBoxItem cbItem = cboCurrency.SelectedItem as ComboBoxItem;
            //获取当前币种
            foreach (DataRow row in dtCurrency.Rows)
            {
                if (Kingdee.K3.COMMON.Utils.Util.DbString(row["FCurrencyID"]).Equals(cbItem.Value))
                {
                    this.iCurCurrencyAccuracy = Kingdee.K3.COMMON.Utils.Util.DbInt32(row["FScale"], this.iCurCurrencyAccuracy);
                }
            }
            //根据当前精度控制显示格式
            foreach (DataGridViewRow row in this.ItemGrid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Only the lstPriceField columns are touched: zero becomes blank, and any
                    // other value is rounded away from zero and shown with exactly that many
                    // decimals. Example with precision 2: 1234.565 becomes 1234.57.
                    if (this.lstPriceField.Contains(cell.OwningColumn.Name))
                    {
                        if (Kingdee.K3.COMMON.Utils.Util.DbDecimal(cell.Value) == 0)
                        {
                            cell.Value = "";
                        }
                        else
                        {
                            cell.Value = Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(Math.Round(Kingdee.K3.COMMON.Utils.Util.DbDecimal(cell.Value), this.iCurCurrencyAccuracy, MidpointRounding.AwayFromZero), this.iCurCurrencyAccuracy);
                        }
                    }
                }
            }
        }

        private void Print(bool isPrint)
        {
            string head = string.Empty;
            DataTable dt = null;
            // PrintHelper takes parallel lists of headers and tables, here with one each. An empty
            // table stops with a warning before any print or preview.
            this.BuildPrintData(ref head, ref dt);
            List<string> temphead = new List<string>() { head };
            List<DataTable> tempbody = new List<DataTable>() { dt };
            if (dt.Rows.Count == 0)
            {
                Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有可打印的数据！"), true, MessageBoxIcon.Warning);
                return;
            }
            if (isPrint)
            {
                // A new Form instance is passed as the owner argument.
                Kingdee.K3.COMMON.Utils.PrintHelper.Print(new System.Windows.Forms.Form(), temphead, tempbody);
            }
            else
            {
                Kingdee.K3.COMMON.Utils.PrintHelper.Preview(new System.Windows.Forms.Form(), temphead, tempbody);
            }
        }

        private void BuildPrintData(ref string head, ref DataTable dt)
        {
            head = MultiLanguage.LoadKDString("资金预测表") + "\r\n";
            DataColumn dtColumn = null;
            dt = new DataTable();
            //第一列不显示，因为是加减号
            int colCount = this.ItemGrid.Columns.Count;
            // Column 0 and hidden columns are left out. Each kept column is keyed by the grid
            // column name and captioned with its header text.
            for (int i = 1; i < colCount; i++)
            {
                if (this.ItemGrid.Columns[i].Visible)
                {
                    dtColumn = new DataColumn(this.ItemGrid.Columns[i].Name);
                    dtColumn.Caption = this.ItemGrid.Columns[i].HeaderText;
                    dt.Columns.Add(dtColumn);
                }
            }
            DataRow dtRow;

            foreach (DataGridViewRow row in this.ItemGrid.Rows)
            {
                dtRow = dt.NewRow();
                foreach (DataColumn col in dt.Columns)
                {
                    // FormattedValue keeps the on-screen text, so printed amounts match the grid's
                    // precision and blanks.
                    dtRow[col] = row.Cells[col.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(dtRow);
            }
        }

        /// <summary>
        /// 初始化右侧列显示和默认样式
        /// </summary>
        private void InitialItemGridStyle()
        {
            // The index columns are frozen so they stay in view when scrolling sideways, and the
            // column style is loaded for the logged-in user ID.
            DataGridViewColumn[] arrIndexCol = NativeMethods.MakeIndexColAndInvisibleNodeCol(this.ItemGrid);
            foreach (DataGridViewColumn col in arrIndexCol)
            {
                col.Frozen = true;
            }
            m_CCapitalMonitorStyle = new UserStyles.CCapitalMonitorStyle(Kingdee.K3.COMMON.Utils.CurrLoginInfo.UserID);
            m_GridColControl.SetGrid(this.ItemGrid, m_CCapitalMonitorStyle);
        }

        private void ShowHint()
        {
            // Nothing changes when no cell is current, so the previous hint stays as it was.
            if (ItemGrid.CurrentCell != null)
            {
                decimal decCurBalance = Util.DbDecimal(this.ItemGrid.Rows[this.ItemGrid.CurrentCell.RowIndex].Cells["FBalance"].Value, 0);
                // The hint appears only when the current row's balance is below the safe amount,
                // for example a balance of 3000 with a safe amount of 10000.
                if (decCurBalance < cmm.dSafeAmounts)
                {
                    string strDateEnd = Convert.ToString(this.ItemGrid.Rows[this.ItemGrid.CurrentCell.RowIndex].Cells["FDateEnd"].Value);
                    decimal decCurFlowIn = 0;
                    decimal decCurFlowOut = 0;
                    // Totals add up from the first row through the current one, each row's flow
                    // plus its adjustment. Example: flow in 100 and 200 with adjustments 0 and 50
                    // over two rows gives 350. The opening row's flows were cleared in ShowData,
                    // so only its adjustments count.
                    for (int i = 0; i <= this.ItemGrid.CurrentCell.RowIndex; i++)
                    {
                        decCurFlowIn += Util.DbDecimal(this.ItemGrid.Rows[i].Cells["FFlowIn"].Value, 0) + Util.DbDecimal(this.ItemGrid.Rows[i].Cells["FAdjustFlowIn"].Value, 0);
                        decCurFlowOut += Util.DbDecimal(this.ItemGrid.Rows[i].Cells["FFlowOut"].Value, 0) + Util.DbDecimal(this.ItemGrid.Rows[i].Cells["FAdjustFlowOut"].Value, 0);
                    }
                    // Totals and balance are formatted to the current currency precision; the text
                    // ends with a financing offer, and the two links are shown beside it.
                    string strCurFlowIn = Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(decCurFlowIn, iCurCurrencyAccuracy);
                    string strCurFlowOut = Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(decCurFlowOut, iCurCurrencyAccuracy);
                    StringBuilder sbHint = new StringBuilder();
                    sbHint.Append(MultiLanguage.LoadKDString("提示：截至"));
                    sbHint.Append(strDateEnd);
                    sbHint.Append(MultiLanguage.LoadKDString(",预计流入"));
                    sbHint.Append(strCurFlowIn);
                    sbHint.Append(MultiLanguage.LoadKDString("元,预计流出"));
                    sbHint.Append(strCurFlowOut);
                    sbHint.Append(MultiLanguage.LoadKDString("元,预计资金余额"));
                    sbHint.Append(Kingdee.K3.COMMON.Utils.TextUtil.DecimalFormat(decCurBalance, iCurCurrencyAccuracy));
                    sbHint.Append(MultiLanguage.LoadKDString("元,低于安全资金,建议做好资金规划。金蝶互联网金融以打造中小微企业互联网金融服务生态为导向，以数据创造财富为使命，全力做最优质的服务桥梁，为您提供无抵押、低利率贷款，以支持您的企业发展，您可以："));
                    txtHint.Text = sbHint.ToString();
                    txtHint.Visible = true;
                    lblApplyNow.Visible = true;
                    lblKingdeeHD.Visible = true;
                }
                else
                {
                    txtHint.Text = string.Empty;
                    txtHint.Visible = false;
                    lblApplyNow.Visible = false;
                    lblKingdeeHD.Visible = false;
                }
            }
        }

        public void GetCurrency()
        {
            // A new table replaces the old one before the fetch fills it by ref.
            dtCurrency = new DataTable();
            try
            {
                cboCurrency.Items.Clear();
                // The aggregate entry, value 0, always comes first, so index 0 selects it.
                cboCurrency.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("综合本位币"), "0"));
                long lRes = Kingdee.K3.COMMON.Utils.PublicFunction.GetCurrency("0", "", ref dtCurrency);
                // A negative result warns and leaves only the aggregate entry, with nothing
                // selected.
                if (lRes < 0)
                {
                    Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Warning);
                    return;
                }
                if (dtCurrency == null || dtCurrency.Rows.Count == 0)
                {
                    // With no currencies the method also ends with nothing selected, but without a
                    // warning.
                    return;
                }
                foreach (DataRow row in dtCurrency.Rows)
                {
                    cboCurrency.Items.Add(new ComboBoxItem(row["FName"].ToString(), row["FCurrencyID"].ToString()));
                }
                // Selecting index 0 runs cboCurrency_SelectedIndexChanged.
                cboCurrency.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 获取金融产品的URL
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public string GetInternetFinProductURL(string strType)
        {
            // Fallback address, returned when the request or parsing throws or when the reply's
            // state is not 1.
            string strURL="http://finance.example/";
            try
            {
                //POST方式获取链接地址
                string url = "http://finance.example/api/v1/product/url";
                string method = "POST";
                string strTocken = "<api-token>";
                // The token is sent Base64-encoded from its UTF-8 bytes.
                byte[] bytestr = UTF8Encoding.UTF8.GetBytes(strTocken);
                string base64TockenString = string.Empty;
                try
                {
                    base64TockenString = Convert.ToBase64String(bytestr);
                }
                catch
                {
                    base64TockenString = strTocken;
                }
                

                // The request body is JSON with type, client and token, sent by POST.
                JSONHelp jh = new JSONHelp();
                jh.addItem("type", strType);
                jh.addItem("client", "K3");
                jh.addItem("token", base64TockenString);
                string strData = jh.ToString();
                string strResult = Kingdee.K3.COMMON.Utils.Util.SubmitRequest(url, strData, method, UTF8Encoding.ASCII);

                //获取返回的文字中返回结果
                int iPos_prefix = strResult.IndexOf("url\":");
                int iPos_Start = strResult.IndexOf('\"', iPos_prefix + 5) + 1;
                int iPos_End = strResult.IndexOf('\"', iPos_Start);
                string strCondition = strResult.Substring(iPos_Start, iPos_End - iPos_Start);

                iPos_prefix = strResult.IndexOf("code\"");
                iPos_Start = strResult.IndexOf(':', iPos_prefix + 5) + 1;
                iPos_End = strResult.IndexOf(',', iPos_Start);
                string strCode = strResult.Substring(iPos_Start, iPos_End - iPos_Start);

                iPos_prefix = strResult.IndexOf("state\"");
                iPos_Start = strResult.IndexOf(':', iPos_prefix + 6) + 1;
                iPos_End = strResult.IndexOf('}', iPos_Start);
                string strResultCode = strResult.Substring(iPos_Start, iPos_End - iPos_Start);

                // Only state 1 replaces the fallback with the returned address.
                if ("1".Equals(strResultCode))
                {
                    strURL = strCondition;
                }
                return strURL;
            }
            catch
            {
                // Any exception during the request or scanning returns the fallback.
                return strURL;
            }
        }
    }
}
