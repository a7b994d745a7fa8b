/*
 * Runs a sales reconciliation screen that lists delivery rows in a tree grid, lets the user edit
 * the confirmation columns and acts on selected rows. On Load the menu and toolbar collection is
 * built, default row colours and an empty filter dictionary are captured, and the customer lookup
 * list and the two status combos are filled. FisrtLoadData prepares the grid style and the
 * select-all checkbox and runs the first query. ShowData turns the customer Tag, both combo values
 * and dicFilterTmp into a CSalesReconciliationModel query, then binds each DataRow to a node with
 * per-row decimal formatting. MenuClick hands confirm, unconfirm, billing, adjustment, send and
 * view actions to CPSReconciliationModel and calls ShowData again when the grid must be reloaded.
 * Column width, visibility and order are written through m_CSalesReconciliationStyle when the
 * column dialog is confirmed or the window is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Const;
using Kingdee.K3.COMMON.Excel;
using Kingdee.K3.FIN.ARAP;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.FIN.ARAP.Capital.UserStyles;
using KFO;
using K3TreeGridView;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class ctlSalesReconciliation : ctlCapitalPlatform
    {
        #region " Define "
        /// <summary>
        /// 菜单集合
        /// </summary>
        private MenuSetting.CMenuCollection mMenuList;
        /// <summary>
        /// 显示/隐藏列窗体
        /// </summary>
        private frmVisableColumn frmVisble;
        /// <summary>
        /// 默认行背景色
        /// </summary>
        private Color cDefaultBackColor;
        /// <summary>
        /// 默认行前景色
        /// </summary>
        private Color cDefaultForeColor;
        /// <summary>
        /// 搜索后的数据源
        /// </summary>
        private DataTable m_dtResult = new DataTable();
        /// <summary>
        /// 列显示调整封装
        /// </summary>
        private CGridColControl m_GridColControl = new CGridColControl();
        /// <summary>
        /// 过滤条件字典
        /// </summary>
        private Dictionary<string, string> dicFilterTmp = null;
        /// <summary>
        /// 购货单位信息
        /// </summary>
        private List<string[]> lstCustomer = new List<string[]>();
        /// <summary>
        /// 单元格修改前的值
        /// </summary>
        private string strPreCellValue = string.Empty;
        /// <summary>
        /// 用户样式
        /// </summary>
        private CSalesReconciliationStyle m_CSalesReconciliationStyle = null;
        /// <summary>
        ///DataGridView单选、全选单选框封装类
        /// </summary>
        private CAddCheckBoxToDataGridView addCheckBox = null;
        /// <summary>
        /// 数量精度字段列表
        /// </summary>
        private List<string> lstQtyField = new List<string>();
        /// <summary>
        /// 价格精度字段列表
        /// </summary>
        private List<string> lstPriceField = new List<string>();
        /// <summary>
        /// 状态提示标志
        /// </summary>
        private bool bShowHint = false;
        /// <summary>
        /// 查看金额权限 (推迟绘制时如果不加这个权限，取消反审核等操作会无法还原查看金额的权限)
        /// </summary>
        private bool bHasRightAmtView = false;
        /// <summary>
        /// 存放确认信息为空的销售出库单编号
        /// </summary>
        private StringBuilder sbOrderNoWithNullValue = new StringBuilder();
        /// <summary>
        /// 提示语
        /// </summary>
        private string strHint = MultiLanguage.LoadKDString("存在确认信息为空的分录，点击“确定”，将销售出库单的数量、销售单价、销售金额更新到确认数量、确认销售单价、确认销售金额。");
        #endregion


        /// <summary>
        /// The host control kept here is read by mnuExit. When it is null the parent form is closed
        /// directly; otherwise a close message goes to the host panel's handle.
        /// </summary>
        public ctlSalesReconciliation(ctlCapitalMain ctlCapitalMain)
        {
            InitializeComponent();

            m_ctlCapitalMain = ctlCapitalMain;
        }

        /// <summary>
        /// The order matters. CreateMenuList must run first so that MenuLists returns a collection.
        /// PageInit records the default row colours and creates the empty filter dictionary that
        /// every later ShowData call receives. DataInit then fills the lookup list and the combos
        /// that ShowData reads. No rows are loaded here; FisrtLoadData does that.
        /// </summary>
        private void ctlSalesReconciliation_Load(object sender, EventArgs e)
        {
            CreateMenuList();

            PageInit();

            DataInit();
        }


        /// <summary>
        /// The saved billing type is read again each time the control gains focus, so the two check
        /// items stay in step with the stored setting even if it was changed elsewhere while the
        /// control was inactive.
        /// </summary>
        private void ctlSalesReconciliation_Enter(object sender, EventArgs e)
        {
            initBillingType();
        }

        #region " 初始化窗体及数据 "

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void PageInit()
        {
            Text = MultiLanguage.LoadKDString("销售对账平台");
            lblCustomer.Text = MultiLanguage.LoadKDString("购货单位:");
            lblStatus.Text = MultiLanguage.LoadKDString("对账状态:");
            lblBillingStatus.Text = MultiLanguage.LoadKDString("开票状态:");
            btnSearch.Text = MultiLanguage.LoadKDString("查询");
            btnClean.Text = MultiLanguage.LoadKDString("清除");
            // Full-row selection with a light green highlight. EnableHeadersVisualStyles is turned
            // off so the header styles from the designer are actually used.
            ItemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ItemGrid.EnableHeadersVisualStyles = false;
            ItemGrid.RowsDefaultCellStyle.SelectionBackColor = Color.LightGreen;
            ItemGrid.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            // These two colours are read after the selection colours are set. They are the colours
            // that rows go back to in ShowData and ckBox_CheckedChanged, and that are passed to
            // every CPSReconciliationModel cell handler.
            cDefaultBackColor = ItemGrid.RowsDefaultCellStyle.BackColor;
            cDefaultForeColor = ItemGrid.RowsDefaultCellStyle.ForeColor;
            // The dictionary starts empty. The first ShowData call sees Count == 0 and asks
            // frmSRFilter.GetInitFilter for the default conditions. The filter dialog later
            // replaces this reference.
            dicFilterTmp = new Dictionary<string, string>();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void DataInit()
        {
            // The precision lists must be filled before any ShowData call, because the binding
            // loop uses them to decide how each column is formatted.
            initAccuracyCol();
            SetCustomer(); //往lstCustomer中赋值
            initReconciliationStatus();
            initBillingStatus();
            // Starts with an empty result table, so ShowData's Clear call has an object to work on
            // before the first query.
            m_dtResult = new DataTable();
        }

        /// <summary>
        /// 初始化需设置精度的列
        /// </summary>
        private void initAccuracyCol()
        {
            #region " 数量 "
            // A grid column whose name appears here is shown through SetValueQtyDecimal with the
            // row's FQtyDecimal places. ShowData tests named columns such as FNoBillingQty first,
            // so list membership only matters for columns that have no branch of their own.
            lstQtyField.Add("Fauxqty");
            lstQtyField.Add("FConfirmQty");
            lstQtyField.Add("FAuxQtyInvoice");
            lstQtyField.Add("FQtyInvoice");
            lstQtyField.Add("FBaseQty");
            lstQtyField.Add("FAuxQtyMust");
            lstQtyField.Add("FBaseQtyMust");
            lstQtyField.Add("FCUUnitQty");
            lstQtyField.Add("FSecQty");
            lstQtyField.Add("FSecInvoiceQty");
            lstQtyField.Add("FNoBillingQty");
            #endregion
            #region " 价格 "
            // A column listed here is formatted with the row's FPriceDecimal places, and a zero
            // becomes an empty cell. FConsignPrice has its own earlier branch in ShowData, where
            // zero is shown as "0.00" instead.
            lstPriceField.Add("FConsignPrice");
            lstPriceField.Add("FConfirmPrice");
            lstPriceField.Add("FConfirmAmount");
            #endregion
        }

        /// <summary>
        /// The item values go straight into strReconciliationStatus: "0" means not reconciled, "1"
        /// reconciled, "2" all. Index 0 is selected so that SelectedItem is never null when
        /// ShowData casts it, and btnClean_Click returns to this same default.
        /// </summary>
        private void initReconciliationStatus()
        {
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未对账"), "0"));
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("已对账"), "1"));
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "2"));
            cboStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// In this combo "0" means all, "1" fully invoiced and "2" not fully invoiced. That is the
        /// reverse of the reconciliation combo, where "2" means all, so the two values must not be
        /// mixed up in the model.
        /// </summary>
        private void initBillingStatus()
        {
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("完全开票"), "1"));
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未完全开票"), "2"));
            cboBillingStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化开票类型
        /// </summary>
        private void initBillingType()
        {
            // The stored value "0" selects ordinary invoices. Any other result, including null or
            // an empty string, checks the VAT item. This matches MenuClick, which saves "0" for
            // the ordinary item and "1" for the VAT item.
            if ("0".Equals(CPSReconciliationModel.GetBillingSettings(EnumReconType.Sales, CurrLoginInfo.UserID)))
            {
                MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Unchecked;
                MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Checked;
            }
            else
            {
                MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Checked;
                MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// 菜单列表
        /// </summary>
        private void CreateMenuList()
        {
            #region 菜单定义

            // Each entry takes an id, a name, a caption, a kind and the id of its parent.
            // Top-level menus have -1, their items point at 1 through 5, and the two billing-type
            // check items point at 41 to form a submenu.
            mMenuList = new MenuSetting.CMenuCollection();
            //菜单
            mMenuList.Add(new MenuSetting.CMenuButton(1, "File", MultiLanguage.LoadKDString("文件"), MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(11, "mnuPreview", MultiLanguage.LoadKDString("预览"), MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new MenuSetting.CMenuButton(12, "mnuPrint", MultiLanguage.LoadKDString("打印"), MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            mMenuList.Add(new MenuSetting.CMenuButton(13, "mnuExport", MultiLanguage.LoadKDString("引出内部数据"), MenuSetting.EnumMenuType.MenuButton, 1));
            mMenuList.Add(new MenuSetting.CMenuButton(14, "mnuExit", MultiLanguage.LoadKDString("退出"), MenuSetting.EnumMenuType.MenuButton, 1) { ImageKey = "Exit.ico", ToolTip = MultiLanguage.LoadKDString("退出") });
            mMenuList.Add(new MenuSetting.CMenuButton(2, "Edit", MultiLanguage.LoadKDString("编辑"), MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(21, "mnuConfirm", MultiLanguage.LoadKDString("确认"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "cs_queren.ico", ToolTip = MultiLanguage.LoadKDString("确认") });
            mMenuList.Add(new MenuSetting.CMenuButton(22, "mnuUnConfirm", MultiLanguage.LoadKDString("反确认"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "OrderRefuse.ico", ToolTip = MultiLanguage.LoadKDString("反确认") });
            mMenuList.Add(new MenuSetting.CMenuButton(23, "mnuBilling", MultiLanguage.LoadKDString("开票"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "New.ico", ToolTip = MultiLanguage.LoadKDString("开票") });
            mMenuList.Add(new MenuSetting.CMenuButton(24, "mnuOutAdjust", MultiLanguage.LoadKDString("出库调整"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("出库调整") });
            mMenuList.Add(new MenuSetting.CMenuButton(25, "mnuUpdateNullData", MultiLanguage.LoadKDString("更新为空的确认数据"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("更新") });
            mMenuList.Add(new MenuSetting.CMenuButton(26, "mnuSend", MultiLanguage.LoadKDString("发送"), MenuSetting.EnumMenuType.MenuButton, 2) { ImageKey = "SendEmail.ico", ToolTip = MultiLanguage.LoadKDString("发送") });
            mMenuList.Add(new MenuSetting.CMenuButton(3, "View", MultiLanguage.LoadKDString("查看"), MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(31, "mnuViewBill", MultiLanguage.LoadKDString("单据查看"), MenuSetting.EnumMenuType.MenuButton, 3));
            mMenuList.Add(new MenuSetting.CMenuButton(32, "mnuFilter", MultiLanguage.LoadKDString("过滤"), MenuSetting.EnumMenuType.MenuButton, 3) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            mMenuList.Add(new MenuSetting.CMenuButton(33, "mnuRefresh", MultiLanguage.LoadKDString("刷新"), MenuSetting.EnumMenuType.MenuButton, 3) { ImageKey = "Refresh.ico", ToolTip = MultiLanguage.LoadKDString("刷新") });
            mMenuList.Add(new MenuSetting.CMenuButton(34, "mnuShowHideCol", MultiLanguage.LoadKDString("显示/隐藏列"), MenuSetting.EnumMenuType.MenuButton, 3));
            mMenuList.Add(new MenuSetting.CMenuButton(35, "mnuSendReport", MultiLanguage.LoadKDString("发送报告"), MenuSetting.EnumMenuType.MenuButton, 3));
            mMenuList.Add(new MenuSetting.CMenuButton(4, "Option", MultiLanguage.LoadKDString("选项"), MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(41, "mnuBillingType", MultiLanguage.LoadKDString("开票类型"), MenuSetting.EnumMenuType.MenuButton, 4));
            // Only the VAT item is given an extra true argument. initBillingType overwrites the
            // check state of both items from the saved setting anyway, each time the control is
            // entered.
            mMenuList.Add(new MenuSetting.CMenuButton(410, "mnuBillingVAT", MultiLanguage.LoadKDString("销售增值税发票"), MenuSetting.EnumMenuType.MenuCheckBox, 41, true));
            mMenuList.Add(new MenuSetting.CMenuButton(411, "mnuBillingNormal", MultiLanguage.LoadKDString("销售普通发票"), MenuSetting.EnumMenuType.MenuCheckBox, 41));
            mMenuList.Add(new MenuSetting.CMenuButton(42, "mnuServiceCofig", MultiLanguage.LoadKDString("销售对账自动发送设置"), MenuSetting.EnumMenuType.MenuButton, 4));
            mMenuList.Add(new MenuSetting.CMenuButton(5, "Help", MultiLanguage.LoadKDString("帮助"), MenuSetting.EnumMenuType.MenuButton, -1));
            mMenuList.Add(new MenuSetting.CMenuButton(51, "mnuHelpDoc", MultiLanguage.LoadKDString("帮助手册"), MenuSetting.EnumMenuType.MenuButton, 5) { ShortKey = Keys.F1, ImageKey = "bangzhumulu.ico" });

            // The toolbar buttons reuse the names of the menu items. MenuClick switches on
            // ClickedItem.Name, so a toolbar click and a menu click run the same case. Their ids
            // start at 1000 so they don't clash with the menu ids.
            mMenuList.Add(new MenuSetting.CMenuButton(1000, "mnuFilter", MultiLanguage.LoadKDString("过滤"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            mMenuList.Add(new MenuSetting.CMenuButton(1001, "mnuSend", MultiLanguage.LoadKDString("发送"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "SendEmail.ico", ToolTip = MultiLanguage.LoadKDString("发送") });
            mMenuList.Add(new MenuSetting.CMenuButton(1002, "mnuConfirm", MultiLanguage.LoadKDString("确认"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "cs_queren.ico", ToolTip = MultiLanguage.LoadKDString("确认") });
            mMenuList.Add(new MenuSetting.CMenuButton(1003, "mnuUnConfirm", MultiLanguage.LoadKDString("反确认"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "OrderRefuse.ico", ToolTip = MultiLanguage.LoadKDString("反确认") });
            mMenuList.Add(new MenuSetting.CMenuButton(1004, "mnuBilling", MultiLanguage.LoadKDString("开票"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "New.ico", ToolTip = MultiLanguage.LoadKDString("开票") });
            mMenuList.Add(new MenuSetting.CMenuButton(1005, "mnuOutAdjust", MultiLanguage.LoadKDString("出库调整"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("出库调整") });
            mMenuList.Add(new MenuSetting.CMenuButton(1006, "mnuUpdateNullData", MultiLanguage.LoadKDString("更新"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("更新") });
            mMenuList.Add(new MenuSetting.CMenuButton(1007, "mnuPreview", MultiLanguage.LoadKDString("预览"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new MenuSetting.CMenuButton(1008, "mnuPrint", MultiLanguage.LoadKDString("打印"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            mMenuList.Add(new MenuSetting.CMenuButton(1009, "mnuRefresh", MultiLanguage.LoadKDString("刷新"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Refresh.ico", ToolTip = MultiLanguage.LoadKDString("刷新") });
            mMenuList.Add(new MenuSetting.CMenuButton(1010, "mnuExit", MultiLanguage.LoadKDString("退出"), MenuSetting.EnumMenuType.ToolButton, -1) { ImageKey = "Exit.ico", ToolTip = MultiLanguage.LoadKDString("退出") });

            #endregion
        }
        #endregion

        #region " 事件 "

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A search uses the customer Tag, both combos and the stored filter dictionary as they
            // are now. It is the same query that Refresh runs.
            ShowData(true, dicFilterTmp);
        }

        private void btnClean_Click(object sender, EventArgs e)
        {
            // Only the customer and the reconciliation status are reset. The billing status combo
            // and the advanced filter dictionary keep their values until they are changed.
            txtCustomer.Text = string.Empty;
            txtCustomer.Tag = null;
            cboStatus.SelectedIndex = 0;
        }

        private void F7_KeyUp(object sender, KeyEventArgs e)
        {
            // txtCustomer is read-only, so choices can only be made through this F7 lookup or the
            // button, and cleared only by Backspace.
            if (e.KeyData == Keys.F7)
            {
                // 对购货单位开启F7
                int itemClass = 1;
                string Filter = string.Empty;
                // The lookup returns a comma-separated list of codes, and each code is compared
                // with the second element (FNumber) of the lstCustomer entries.
                BaseInfoLookUp lookUp = new BaseInfoLookUp(itemClass, 210, Filter, 1);
                string strResult = lookUp.InvokeF7();
                if (!String.IsNullOrEmpty(strResult))
                {
                    txtCustomer.Text = string.Empty;
                    txtCustomer.Tag = null;
                    // Each match adds the name to Text and the FItemID to Tag. The null Tag set
                    // above joins as an empty string on the first +=. Example: a result of "01,03"
                    // with entries {A,01,5} and {B,03,9} gives Text "A,B," and Tag "5,9,". Codes
                    // with no entry in lstCustomer are skipped.
                    string[] result = strResult.Split(new char[] { ',' });
                    foreach (string str in result)
                    {
                        foreach (string[] array in lstCustomer)
                        {
                            if (str.Equals(array[1]))
                            {
                                txtCustomer.Text += array[0] + ",";
                                txtCustomer.Tag += array[2] + ",";
                            }
                        }
                    }
                    // The loop leaves a trailing comma on both strings, so "A,B," becomes "A,B"
                    // here and "5,9," becomes "5,9" below. ShowData later sends the Tag as
                    // strCustomerID.
                    if (Util.DbString(txtCustomer.Text, "").Length > 0 && Util.DbString(txtCustomer.Text, "").LastIndexOf(',') == Util.DbString(txtCustomer.Text, "").Length - 1)
                    {
                        txtCustomer.Text = txtCustomer.Text.Remove(txtCustomer.Text.Length - 1);
                    }

                    if (Util.DbString(txtCustomer.Tag, "").Length > 0 && Util.DbString(txtCustomer.Tag, "").LastIndexOf(',') == Util.DbString(txtCustomer.Tag, "").Length - 1)
                    {
                        txtCustomer.Tag = Util.DbString(txtCustomer.Tag, "").Remove(Util.DbString(txtCustomer.Tag, "").Length - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same lookup as the F7 key in F7_KeyUp, so the text and Tag end up in the same
        /// form whichever way the lookup is opened.
        /// </summary>
        private void btnF7_Click(object sender, EventArgs e)
        {
            // 对购货单位开启F7
            int itemClass = 1;
            string Filter = string.Empty;
            BaseInfoLookUp lookUp = new BaseInfoLookUp(itemClass, 210, Filter, 1);
            string strResult = lookUp.InvokeF7();
            if (!String.IsNullOrEmpty(strResult))
            {
                txtCustomer.Text = string.Empty;
                txtCustomer.Tag = null;
                string[] result = strResult.Split(new char[] { ',' });
                foreach (string str in result)
                {
                    foreach (string[] array in lstCustomer)
                    {
                        if (str.Equals(array[1]))
                        {
                            txtCustomer.Text += array[0] + ",";
                            txtCustomer.Tag += array[2] + ",";
                        }
                    }
                }
                if (Util.DbString(txtCustomer.Text, "").Length > 0 && Util.DbString(txtCustomer.Text, "").LastIndexOf(',') == Util.DbString(txtCustomer.Text, "").Length - 1)
                {
                    txtCustomer.Text = txtCustomer.Text.Remove(txtCustomer.Text.Length - 1);
                }

                if (Util.DbString(txtCustomer.Tag, "").Length > 0 && Util.DbString(txtCustomer.Tag, "").LastIndexOf(',') == Util.DbString(txtCustomer.Tag, "").Length - 1)
                {
                    txtCustomer.Tag = Util.DbString(txtCustomer.Tag, "").Remove(Util.DbString(txtCustomer.Tag, "").Length - 1);
                }
            }
        }
        private void ItemGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Receives the value stored by ItemGrid_CellBeginEdit, so the model gets both the old
            // and the new content of the edited cell, along with the default colour to restore.
            CPSReconciliationModel.Cell_EndEdit(EnumReconType.Sales, ref ItemGrid, e.RowIndex, e.ColumnIndex, strPreCellValue, cDefaultBackColor);
        }

        private void ItemGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // strPreCellValue is passed by reference and filled here. It is the only link between
            // the begin-edit and end-edit handlers, so it must not be changed in between.
            CPSReconciliationModel.Cell_BeginEdit(EnumReconType.Sales, ref ItemGrid, e.RowIndex, e.ColumnIndex, ref strPreCellValue);
        }

        /// <summary>
        /// 实现行背景颜色统一(因为在导航树上定位的时候，只有当前行的背景色，其他行是级联选择，为了避免用户混淆，最好还是用户选择什么颜色就是什么颜色，防止级联选择颜色错误)
        /// </summary>
        private void ItemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            CPSReconciliationModel.Cell_Click(EnumReconType.Sales, ref ItemGrid, e.RowIndex, e.ColumnIndex, cDefaultBackColor);
        }

        private void ItemGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Collects the names of columns that are both frozen and visible. Column dragging is
            // switched off whenever the mouse goes down on one of them, so the frozen block on the
            // left can't be reordered.
            List<string> lstTmp = new List<string>();
            foreach (DataGridViewColumn dgvTmp in this.ItemGrid.Columns)
            {
                if (dgvTmp.Frozen && dgvTmp.Visible)
                {
                    lstTmp.Add(dgvTmp.Name);
                }
            }
            // e.ColumnIndex is -1 on the row header, and that case falls through to allow
            // reordering.
            if (e.ColumnIndex >= 0 && lstTmp.Contains(this.ItemGrid.Columns[e.ColumnIndex].Name))
            {
                this.ItemGrid.AllowUserToOrderColumns = false;
            }
            else
            {
                this.ItemGrid.AllowUserToOrderColumns = true;
            }
            lstTmp = null;

            // Runs after the reorder flag is set, so the model's mouse handling sees the final
            // AllowUserToOrderColumns value.
            CPSReconciliationModel.Cell_MouseDown(EnumReconType.Sales, ref ItemGrid, e, cDefaultBackColor);
        }
        #endregion

        #region " 属性 "
        public override MenuSetting.CMenuCollection MenuLists
        {
            get
            {
                // Returns the collection built by CreateMenuList. It is null until Load has run.
                return mMenuList;
            }
        }
        #endregion

        #region " 方法 "

        protected override void WndProc(ref Message m)
        {
            ///当前窗体关闭
            if (m.Msg == 0x0002)
            {
                // 0x0002 is WM_DESTROY. Before the base handles it, each column's name, width,
                // visibility and display index (plus 10, as in the column dialog) is queued and
                // written as a single batch.
                foreach (DataGridViewColumn dgvTmp in this.ItemGrid.Columns)
                {
                    m_CSalesReconciliationStyle.UpdateOneColSet(dgvTmp.Name, dgvTmp.Width, dgvTmp.Visible, dgvTmp.DisplayIndex + 10);
                }

                m_CSalesReconciliationStyle.ExeBatchUpdateSQL();

                // The exit log uses the same form id as the entry log written in FisrtLoadData.
                PublicFunction.WriteLog("AR2001", 3, MultiLanguage.LoadKDString("退出销售对账平台"));
            }
            base.WndProc(ref m);
        }

        private void txtCustomer_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace removes the whole selection, both the names and the ids in Tag, because
            // the read-only box has no partial editing.
            if (e.KeyChar == (int)Keys.Back)
            {
                txtCustomer.Text = string.Empty;
                txtCustomer.Tag = null;
            }
        }

        /// <summary>
        /// 菜单事件
        /// </summary>
        public override void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Focus leaves the grid before any menu action runs.
            btnSearch.Focus();
            switch (e.ClickedItem.Name)
            {
                case "mnuViewBill":
                    // Focus is given back to this control once the model call returns.
                    CPSReconciliationModel.ViewK3Bill(ItemGrid, EnumReconType.Sales);
                    this.Focus();
                    break;
                case "mnuBilling":
                    // timer1 is passed by reference to SetFormFocus along with a window caption.
                    // It is switched off as soon as Billing returns, so whatever it drives lasts
                    // only as long as the operation.
                    PublicFunction oPublicTmp2 = new PublicFunction();
                    oPublicTmp2.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("销售发票"));
                    CPSReconciliationModel.Billing(EnumReconType.Sales, ItemGrid);
                    timer1.Enabled = false;
                    this.Focus();
                    break;
                case "mnuOutAdjust":
                    PublicFunction oPublicTmp3 = new PublicFunction();
                    oPublicTmp3.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("销售出库单"));
                    CPSReconciliationModel.AdjustStockInOrOut(EnumReconType.Sales, ItemGrid);
                    timer1.Enabled = false;
                    this.Focus();
                    break;
                case "mnuUpdateNullData":
                    // No rights check and no reload here; the grid and the default colour are
                    // handed to the model as they are.
                    CPSReconciliationModel.UpdateNullData(ItemGrid, EnumReconType.Sales, cDefaultBackColor);
                    break;
                case "mnuConfirm":
                    // A missing right shows the warning and breaks out of the switch, so nothing
                    // else runs.
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_CONFIRM))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    btnSearch.Focus();

                    // The flag starts true and the model may clear it through the ref parameter.
                    // The grid is reloaded with the stored filter only while the flag is still
                    // true.
                    bool blnIsNeedRefreshData = true;
                    CPSReconciliationModel.ConfirmRecInfo(ItemGrid, EnumReconType.Sales, ref blnIsNeedRefreshData);
                    if (blnIsNeedRefreshData)
                    {
                        ShowData(false, dicFilterTmp);
                    }
                    break;
                case "mnuUnConfirm":
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_UNCONFIRM))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    btnSearch.Focus();
                    // bShowHint is passed by reference to the model. Unlike confirm, the grid is
                    // always reloaded afterwards.
                    CPSReconciliationModel.CancelConfirmRecInfo(ItemGrid, EnumReconType.Sales, ref bShowHint);
                    ShowData(false, dicFilterTmp);
                    break;
                case "mnuSend":
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_POST))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    SendEmail();
                    this.Focus();
                    break;
                case "mnuFilter":
                    // The dialog starts from the current conditions. Only OK stores its dictionary
                    // and reloads the grid; Cancel leaves both the filter and the grid unchanged.
                    frmSRFilter frmSRFilterTmp = new frmSRFilter();
                    frmSRFilterTmp.dicFilter = dicFilterTmp;
                    if (frmSRFilterTmp.ShowDialog() == DialogResult.OK)
                    {
                        dicFilterTmp = frmSRFilterTmp.dicFilter;
                        ShowData(false, frmSRFilterTmp.dicFilter);
                    }
                    break;
                case "mnuPreview":
                    // Preview runs without the timer step that direct printing uses. Print checks
                    // the print right itself.
                    Print(false);
                    break;
                case "mnuPrint":
                    PublicFunction oPublicTmp1 = new PublicFunction();
                    oPublicTmp1.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("打印"));

                    Print(true);
                    timer1.Enabled = false;
                    break;
                case "mnuExport":
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_EXPORT))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    // The return here has the same effect as break, because nothing follows the
                    // switch.
                    if (!PublicFunction.blnisExcelInstalled())
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("当前系统没有发现可执行的Excel文件, 如需使用Excel功能请先安装Office"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    ExcelExport oExcelExportTmp = new ExcelExport();
                    oExcelExportTmp.Export(ItemGrid, "");
                    oExcelExportTmp = null;
                    break;
                case "mnuShowHideCol":
                    // A new dialog is built from the current header layout. The handler is removed
                    // and then added so it is attached only once. Visibility is applied live
                    // through frmVisble_ChangeVisible, and on OK the layout is saved the same way
                    // WndProc saves it.
                    frmVisble = new frmVisableColumn(m_GridColControl.CurrentHead);
                    frmVisble.ChangeVisible -= new ChangeVisibleHandler(frmVisble_ChangeVisible);
                    frmVisble.ChangeVisible += new ChangeVisibleHandler(frmVisble_ChangeVisible);
                    if (frmVisble.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        foreach (DataGridViewColumn dgvTmp in this.ItemGrid.Columns)
                        {
                            m_CSalesReconciliationStyle.UpdateOneColSet(dgvTmp.Name, dgvTmp.Width, dgvTmp.Visible, dgvTmp.DisplayIndex + 10);
                        }
                        m_CSalesReconciliationStyle.ExeBatchUpdateSQL();
                    }
                    break;
                case "mnuBillingVAT":
                    // The VAT choice is stored as "1" and the ordinary choice as "0". These are
                    // the values initBillingType reads back.
                    MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Checked;
                    MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Unchecked;
                    CPSReconciliationModel.SaveBillingSettings(EnumReconType.Sales, CurrLoginInfo.UserID, "1");
                    break;
                case "mnuBillingNormal":
                    MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Unchecked;
                    MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Checked;
                    CPSReconciliationModel.SaveBillingSettings(EnumReconType.Sales, CurrLoginInfo.UserID, "0");
                    break;
                case "mnuHelpDoc":
                    PublicFunction.ShowHelp(this, "ARHelp", "_278.htm");
                    break;
                case "mnuRefresh":
                    // Reloads with the stored filter dictionary and the current combo and customer
                    // values.
                    ShowData(false, dicFilterTmp);
                    break;
                case "mnuExit":
                    // Without a main control the parent form is closed. Otherwise WM_CLOSE is sent
                    // to the host panel's handle, which leads to the WM_DESTROY handling above.
                    if (m_ctlCapitalMain == null)
                        this.ParentForm.Close();
                    else
                        SendMessage(new IntPtr((int)m_ctlCapitalMain.ucP), Win32.WM_CLOSE, 0, new IntPtr(0));
                    break;
                case "mnuSendReport":
                    // Viewing the send log needs the same post right as sending.
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_POST))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    ShowSendEmailLogs();
                    this.Focus();
                    break;
                case "mnuServiceCofig":
                    // This check uses a different rights group from the other menu items.
                    if (!PublicFunction.CheckRight(CRightsGroupID.BASE_SERVICE, CRightsObjectID.BASE_SERVICEOBJECT, CRightsAccessMask.MASK_SERVICE))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                        break;
                    }
                    DataTable dt = null;
                    AccessFromCom orgDataAccessObj = null;
                    // Looks up the service row for code ARRECON and type 1. If no row comes back,
                    // Rows[0] throws, and the catch shows that message instead of opening the
                    // settings dialog.
                    string sqlForOrg = "SELECT FServiceID FROM t_SmsServices where FServiceCode='ARRECON' and FServiceType=1";

                    try
                    {
                        orgDataAccessObj = new AccessFromCom();
                        dt = orgDataAccessObj.GetDataTable(sqlForOrg);
                        PublicFunction.ShowServiceCofig(true, true, 1, Convert.ToInt32(dt.Rows[0]["FServiceID"]));
                    }
                    catch (Exception ex)
                    {
                        PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        orgDataAccessObj = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// frm_ChangeVisible 该方法中包含DataGridView中不显示列控制的实现，调用每个列的Visible属性
        /// </summary>
        private void frmVisble_ChangeVisible(Dictionary<string, bool> colSetting)
        {
            // Each pair sets the visibility of the column with that name, as chosen in the dialog.
            foreach (KeyValuePair<string, bool> kv in colSetting)
            {
                string colName = kv.Key;
                bool colValue = kv.Value;
                this.ItemGrid.Columns[colName].Visible = colValue;
            }

            // Runs after the dialog's choices are applied, so amount columns stay hidden for a
            // user without the amount-view right even if the dialog ticked them.
            DisplayAmtCol();
        }

        /// <summary>
        /// 首次加载
        /// </summary>
        public override void FisrtLoadData()
        {
            // The steps run in order. The style object must exist before the grid is shown or
            // saved, and the tree style and column reordering are set before the first query fills
            // the grid.
            PublicFunction.WriteLog("AR2001", 1, MultiLanguage.LoadKDString("进入销售对账平台"));
            InitialItemGridStyle();

            NativeMethods.SetupTreeStyle(ItemGrid);
            this.ItemGrid.AllowUserToOrderColumns = true;
            // At this point addCheckBox is still null, so the select-all reset at the end of
            // ShowData is skipped on this first load.
            ShowData(true, dicFilterTmp);

            addCheckBox = new CAddCheckBoxToDataGridView();
            addCheckBox.dgv = ItemGrid;
            addCheckBox.ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
            // The select-all box is tied to the FSel column by its index and is created after the
            // columns exist. Its CheckedChanged handler sets every non-subtotal row.
            addCheckBox.iColumnIndex = ItemGrid.Columns["FSel"].Index;
            addCheckBox.AddFullSelect();
        }

        /// <summary>
        /// 设置数量单元格值（显示时考虑精度问题）
        /// </summary>
        /// <param name="nd">单元格所在行对象</param>
        /// <param name="dr">单元格所在行数据源</param>
        /// <param name="strFieldName">单元格字段名</param>
        private void SetValueQtyDecimal(K3TreeGridNode nd, DataRow dr, string strFieldName)
        {
            // A value that reads as 0 is shown as an empty cell. Other values are rounded away
            // from zero to FQtyDecimal places and then formatted. Example: 2.345 with 2 places
            // becomes 2.35, and 2.5 with 0 places becomes 3 where banker's rounding would give 2.
            int iQtyDecimal = Util.DbInt32(dr["FQtyDecimal"], 0);
            nd.Cells[strFieldName].Value = Util.DbDecimal(dr[strFieldName], 0);
            if (Convert.ToDecimal(nd.Cells[strFieldName].Value) == 0)
            {
                nd.Cells[strFieldName].Value = "";
            }
            else
            {
                nd.Cells[strFieldName].Value = TextUtil.DecimalFormat(Math.Round(Convert.ToDecimal(nd.Cells[strFieldName].Value), iQtyDecimal, MidpointRounding.AwayFromZero), iQtyDecimal);
            }
        }

        /// <summary>
        /// 设置价格单元格值（显示时考虑精度问题）
        /// </summary>
        /// <param name="nd">单元格所在行对象</param>
        /// <param name="dr">单元格所在行数据源</param>
        /// <param name="strFieldName">单元格字段名</param>
        private void SetValuePriceDecimal(K3TreeGridNode nd, DataRow dr, string strFieldName)
        {
            // Uses the same steps as SetValueQtyDecimal but with the row's FPriceDecimal, so
            // quantities and prices on one row can show different numbers of places.
            int iPriceDecimal = Util.DbInt32(dr["FPriceDecimal"], 0);
            nd.Cells[strFieldName].Value = Util.DbDecimal(dr[strFieldName], 0);
            if (Convert.ToDecimal(nd.Cells[strFieldName].Value) == 0)
            {
                nd.Cells[strFieldName].Value = "";
            }
            else
            {
                nd.Cells[strFieldName].Value = TextUtil.DecimalFormat(Math.Round(Convert.ToDecimal(nd.Cells[strFieldName].Value), iPriceDecimal, MidpointRounding.AwayFromZero), iPriceDecimal);
            }
        }

        /// <summary>
        /// 检索数据
        /// </summary>
        /// <param name="dicFilter">过滤条件字典</param>
        private void ShowData(bool blnFirstFlag, Dictionary<string, string> dicFilter)
        {
            // The amount-view right is checked again on every query, so a change in rights takes
            // effect on the next search or refresh.
            if (!PublicFunction.CheckRight(CRightsGroupID.SCM_STOCK_OUT, CRightsObjectID.SALES_STOCK_OUT, CRightsAccessMask.MASK_AMOUNT_VIEW))
            {
                bHasRightAmtView = false;
            }
            else
            {
                bHasRightAmtView = true;
            }

            CSalesReconciliationModel m_CSalesReconciliationModel = new CSalesReconciliationModel();
            // The Tag holds comma-joined FItemID values from the lookup, for example "5,9". It is
            // empty when no customer is chosen.
            m_CSalesReconciliationModel.strCustomerID = Util.DbString(txtCustomer.Tag, "").Trim();
            m_CSalesReconciliationModel.strReconciliationStatus = ((ComboBoxItem)cboStatus.SelectedItem).Value;
            m_CSalesReconciliationModel.strBillingStatus = ((ComboBoxItem)cboBillingStatus.SelectedItem).Value;
            // An empty dictionary is filled with the default conditions by
            // frmSRFilter.GetInitFilter before the model receives it.
            if (dicFilter.Count == 0) frmSRFilter.GetInitFilter(ref dicFilter);
            m_CSalesReconciliationModel.dicFilter = dicFilter;

            m_dtResult.Clear();
            try
            {
                //每次检索时重绘列
                ItemGrid.Columns.Remove("FRowIndex");
                // The row-number column is removed and built again for each query: read-only, 40
                // wide, frozen and placed at index 5. In a DataGridView, freezing a column also
                // freezes every column to its left.
                K3TreeGridIntColumn col = new K3TreeGridIntColumn();
                col.Name = "FRowIndex";
                col.HeaderText = MultiLanguage.LoadKDString("序号");
                col.Width = 40;
                col.ReadOnly = true;
                col.Frozen = true;
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ItemGrid.Columns.Insert(5, col);

                #region " 遍历数据进行绑定 "

                // The old nodes and rows are cleared before GetData. An empty result then leaves
                // an empty grid, and the early return skips DisplayAmtCol and the select-all reset
                // below.
                ItemGrid.Nodes.Clear();
                ItemGrid.Rows.Clear();
                m_dtResult = m_CSalesReconciliationModel.GetData();

                if (m_dtResult == null || m_dtResult.Rows.Count == 0) return;

                // iCount numbers data rows from 1. strSupplyID holds the FInterID of the previous
                // row, which is used for grouping further down.
                int iCount = 1;
                string strSupplyID = string.Empty;
                bool isSameSupply = false;
                foreach (DataRow dr in m_dtResult.Rows)
                {
                    K3TreeGridNode oNode;

                    oNode = ItemGrid.Nodes.Add();
                    // The node keeps its source DataRow in Tag.
                    oNode.Tag = (object)dr;

                    int iQtyDecimal = Util.DbInt32(dr["FQtyDecimal"], 0);
                    int iPriceDecimal = Util.DbInt32(dr["FPriceDecimal"], 0);
                    // Named columns are handled first. Every column with no branch of its own is
                    // copied by name at the end of the chain, so each such grid column needs a
                    // column of the same name in the result table.
                    foreach (DataGridViewColumn dgvcTmp in this.ItemGrid.Columns)
                    {
                        if ("FRowIndex".Equals(dgvcTmp.Name))
                        {
                            oNode.Cells["FRowIndex"].Value = iCount;
                        }
                        else if ("FIsDiff".Equals(dgvcTmp.Name))
                        {
                            // The diff flag is left blank with the default colour when FIsDiff is
                            // empty, or when the confirmed quantity is 0 and no reconciling user
                            // is set. Otherwise it shows yes or no, and a true value turns the
                            // whole row yellow.
                            if ("".Equals(dr["FIsDiff"].ToString()) || (Util.DbDecimal(dr["FConfirmQty"], 0) == 0 && Util.DbString(dr["FReconUserName"], "").Equals("")))
                            {
                                oNode.Cells["FIsDiff"].Value = "";
                                oNode.DefaultCellStyle.BackColor = cDefaultBackColor;
                            }
                            else
                            {
                                oNode.Cells["FIsDiff"].Value = Util.DBBool(dr["FIsDiff"], false) ? MultiLanguage.LoadKDString("是") : MultiLanguage.LoadKDString("否");
                                oNode.DefaultCellStyle.BackColor = Util.DBBool(dr["FIsDiff"], false) ? Color.Yellow : cDefaultBackColor; 
                            }
                        }
                        else if ("FReconStatus".Equals(dgvcTmp.Name))
                        {
                            // A row counts as reconciled exactly when FReconUserName has text.
                            oNode.Cells["FReconStatus"].Value = String.IsNullOrEmpty(Util.DbString(dr["FReconUserName"], null)) ? MultiLanguage.LoadKDString("未对账") : MultiLanguage.LoadKDString("已对账");
                        }
                        else if ("FNoBillingQty".Equals(dgvcTmp.Name))
                        {
                            // The uninvoiced quantity is the confirmed quantity minus the invoiced
                            // quantity, formatted to FQtyDecimal places. For example, 10 confirmed
                            // and 4 invoiced gives 6. It is computed here, not taken from the
                            // result table.
                            oNode.Cells["FNoBillingQty"].Value = TextUtil.DecimalFormat((Util.DbDecimal(dr["FConfirmQty"], 0) - Util.DbDecimal(dr["FAuxQtyInvoice"], 0)), iQtyDecimal);
                        }
                        else if ("FBillingStatus".Equals(dgvcTmp.Name))
                        {
                            // The base quantity is |Fauxqty| when nothing is confirmed. Otherwise
                            // it is the smaller of |Fauxqty| and |FConfirmQty|. Example: Fauxqty
                            // -10 and FConfirmQty 8 give 10 - 8 = 2 >= 0, so the base is 8.
                            decimal qty = 0;
                            if (Util.DbDecimal(dr["FConfirmQty"], 0) == 0)
                            {
                                qty = Math.Abs(Util.DbDecimal(dr["Fauxqty"], 0));
                            }
                            else
                            {
                                if (Math.Abs(Util.DbDecimal(dr["Fauxqty"], 0)) - Math.Abs(Util.DbDecimal(dr["FConfirmQty"], 0)) >= 0)
                                {
                                    qty = Math.Abs(Util.DbDecimal(dr["FConfirmQty"], 0));
                                }
                                else
                                {
                                    qty = Math.Abs(Util.DbDecimal(dr["Fauxqty"], 0));
                                }
                            }

                            // A row is fully invoiced when the base quantity minus
                            // |FAuxQtyInvoice| is zero or less. Example: base 8 with invoiced -8
                            // gives 0, so fully invoiced. Base 10 with 6 invoiced leaves 4, so not
                            // fully invoiced.
                            if ((qty - Math.Abs(Util.DbDecimal(dr["FAuxQtyInvoice"], 0))) <= 0)
                            {
                                oNode.Cells["FBillingStatus"].Value = MultiLanguage.LoadKDString("完全开票");
                            }
                            else
                            {
                                oNode.Cells["FBillingStatus"].Value = MultiLanguage.LoadKDString("未完全开票");
                            }
                        }
                        else if ("FNothing".Equals(dgvcTmp.Name))
                        {
                            // FNothing is left with no value.
                            continue;
                        }
                        else if ("FConsignPrice".Equals(dgvcTmp.Name))
                        {
                            //精度处理
                            oNode.Cells["FConsignPrice"].Value = TextUtil.DecimalFormat(Math.Round(Util.DbDecimal(dr["FConsignPrice"], 0), iPriceDecimal, MidpointRounding.AwayFromZero), iPriceDecimal);
                            // Tag keeps the rounded decimal while Value holds the formatted text.
                            // A zero price is always shown as "0.00" whatever the row's precision,
                            // unlike the lstPriceField columns, where zero becomes blank.
                            oNode.Cells["FConsignPrice"].Tag = Math.Round(Util.DbDecimal(dr["FConsignPrice"], 0), iPriceDecimal, MidpointRounding.AwayFromZero);
                            if (Util.DbDecimal(dr["FConsignPrice"], 0) == 0)
                            {
                                oNode.Cells["FConsignPrice"].Value = "0.00";
                            }
                        }
                        else if ("FConsignAmount".Equals(dgvcTmp.Name))
                        {
                            //精度处理
                            oNode.Cells["FConsignAmount"].Value = TextUtil.DecimalFormat(Math.Round(Util.DbDecimal(dr["FConsignAmount"], 0), iPriceDecimal, MidpointRounding.AwayFromZero), iPriceDecimal);
                            // The amount is rounded with the row's FPriceDecimal, the same
                            // precision used for the price.
                            oNode.Cells["FConsignAmount"].Tag = Math.Round(Util.DbDecimal(dr["FConsignAmount"], 0), iPriceDecimal, MidpointRounding.AwayFromZero);
                            if (Util.DbDecimal(dr["FConsignAmount"], 0) == 0)
                            {
                                oNode.Cells["FConsignAmount"].Value = "0.00";
                            }
                        }
                        else if (lstQtyField.Contains(dgvcTmp.Name))
                        {
                            // Goes through SetValueQtyDecimal, which reads FQtyDecimal from the
                            // row again.
                            SetValueQtyDecimal(oNode, dr, dgvcTmp.Name);//精度处理
                        }
                        else if (lstPriceField.Contains(dgvcTmp.Name))
                        {
                            SetValuePriceDecimal(oNode, dr, dgvcTmp.Name);//精度处理
                        }
                        else
                        {
                            // Copies the raw value. A missing source column throws here, and the
                            // catch below shows the error.
                            oNode.Cells[dgvcTmp.Name].Value = dr[dgvcTmp.Name];
                        }
                    }

                    // Consecutive rows that share an FInterID are grouped. Only the first row of
                    // each run shows the header fields. Example: FInterID 7, 7, 9 shows them on
                    // the first and third rows and blanks them on the second. GetData's row order
                    // therefore decides the grouping.
                    if (String.IsNullOrEmpty(strSupplyID) || !strSupplyID.Equals(dr["FInterID"].ToString()))
                    {
                        strSupplyID = dr["FInterID"].ToString();
                        isSameSupply = false;
                    }
                    else if (strSupplyID.Equals(dr["FInterID"].ToString()))
                    {
                        isSameSupply = true;
                    }
                    // These lines overwrite what the column loop wrote. Value is blanked on
                    // repeated rows, but Tag always keeps the real value, so code that reads these
                    // fields should read Tag.
                    oNode.Cells["Fdate"].Value = isSameSupply ? "" : dr["Fdate"];
                    oNode.Cells["Fdate"].Tag = dr["Fdate"];
                    oNode.Cells["FSettleDate"].Value = isSameSupply ? "" : dr["FSettleDate"];
                    oNode.Cells["FSettleDate"].Tag = dr["FSettleDate"];
                    oNode.Cells["FBillNo"].Value = isSameSupply ? "" : dr["FBillNo"];
                    oNode.Cells["FBillNo"].Tag = dr["FBillNo"];
                    oNode.Cells["FSupplyIDName"].Value = isSameSupply ? "" : dr["FSupplyIDName"];
                    oNode.Cells["FSupplyIDName"].Tag = dr["FSupplyIDName"];
                    oNode.Cells["FSaleStyleName"].Value = isSameSupply ? "" : dr["FSaleStyleName"];
                    oNode.Cells["FSaleStyleName"].Tag = dr["FSaleStyleName"];
                    oNode.Cells["FMarketingStyleName"].Value = isSameSupply ? "" : dr["FMarketingStyleName"];
                    oNode.Cells["FMarketingStyleName"].Tag = dr["FMarketingStyleName"];
                    oNode.Cells["FPayCondition"].Value = isSameSupply ? "" : dr["FPayCondition"];
                    oNode.Cells["FPayCondition"].Tag = dr["FPayCondition"];

                    // Every cell is locked first. Then FSel is opened, and the four confirmation
                    // cells are opened only while the row has no reconciling user. Example:
                    // FReconUserName null makes blnConfirmRecData false, so those cells can be
                    // edited.
                    foreach (DataGridViewCell dgvc in oNode.Cells)
                    {
                        dgvc.ReadOnly = true;
                    }
                    oNode.Cells["FSel"].ReadOnly = false;
                    bool blnConfirmRecData = true;
                    if (Util.DbString(dr["FReconUserName"], null) == null)
                    {
                        blnConfirmRecData = false;
                    }
                    else
                    {
                        blnConfirmRecData = true;
                    }
                    oNode.Cells["FConfirmQty"].ReadOnly = blnConfirmRecData;
                    oNode.Cells["FConfirmPrice"].ReadOnly = blnConfirmRecData;
                    oNode.Cells["FConfirmAmount"].ReadOnly = blnConfirmRecData;
                    oNode.Cells["FRemark"].ReadOnly = blnConfirmRecData;

                    iCount++;
                }
                // Subtotal rows are added after all data rows. ckBox_CheckedChanged recognises
                // them by the subtotal text in FRowIndex.
                CPSReconciliationModel.AppendSupplierSumRow(EnumReconType.Sales, ref ItemGrid);

                // Moving the current cell to column 4 of row 1 and back to row 0 makes the grid
                // treat the first row as newly selected. It needs at least two rows, and column
                // index 4 is hard-coded.
                if (ItemGrid.CurrentCell.RowIndex == 0 && ItemGrid.Rows.Count>1)
                {
                    ItemGrid.CurrentCell = ItemGrid[4, 1];
                    ItemGrid.CurrentCell = ItemGrid[4, 0]; 
                }
                // Runs after binding so the amount columns follow the right checked at the start
                // of this method.
                DisplayAmtCol();

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while querying or binding shows a warning. Nodes added before the
                // failure stay in the grid.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                m_CSalesReconciliationModel = null;
            }

            // Unchecking the select-all box after a reload raises its CheckedChanged handler only
            // if it was checked. That handler then clears FSel and restores the default colour on
            // every non-subtotal row.
            if (addCheckBox != null)
            {
                addCheckBox.ckBox.Checked = false;
            }
        }

        /// <summary>
        /// 单击全选或全部选择时，进行相关单元格的编辑性以及背景色的设置
        /// </summary>
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ItemGrid.Rows.Count; i++)
            {
                // Subtotal rows are skipped, so they never get a check mark or the gray selection
                // colour.
                if (!Util.DbString(ItemGrid.Rows[i].Cells["FRowIndex"].Value, "").Equals(MultiLanguage.LoadKDString("小计")))
                {
                    ItemGrid.Rows[i].Cells["FSel"].Value = ((CheckBox)sender).Checked;
                    if (((CheckBox)sender).Checked)
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = cDefaultBackColor;
                    }
                }
            }
            // Commits the FSel values written in the loop before the current-cell step below.
            ItemGrid.EndEdit();

            //下面的代码是为了解决数据校验并不是每选择一行数据校验一次的问题（datagridview要每选择一行进行数据校验）
            if (ItemGrid.CurrentCell != null && ItemGrid.CurrentCell.RowIndex == 0 && ItemGrid.Rows.Count > 1)
            {
                // Same row-switch step as in ShowData. Here it is guarded against a null current
                // cell.
                ItemGrid.CurrentCell = ItemGrid[4, 1];
                ItemGrid.CurrentCell = ItemGrid[4, 0];
            }
        }

        /// <summary>
        /// 初始化样式
        /// </summary>
        private void InitialItemGridStyle()
        {
            // The columns returned for the index and hidden node columns are frozen, which keeps
            // them on the left while the grid scrolls sideways.
            DataGridViewColumn[] columnArray = NativeMethods.MakeIndexColAndInvisibleNodeCol(ItemGrid);
            #region 冻结列设置
            foreach (DataGridViewColumn column in columnArray)
            {
                column.Frozen = true;
            }
            #endregion
            // The style object is tied to the logged-in user. WndProc and the column dialog write
            // the layout back through it.
            m_CSalesReconciliationStyle = new CSalesReconciliationStyle(CurrLoginInfo.UserID);

            m_GridColControl.SetGrid(ItemGrid, m_CSalesReconciliationStyle);
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="isPrint">true：直接打印，false：打印预览</param>
        private void Print(bool isPrint)
        {
            // The print right is checked before any data is built, both for preview and for direct
            // printing.
            if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_RECONCILIATION, CRightsAccessMask.MASK_PRINT))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true, MessageBoxIcon.Warning);
                return;
            }
            string head = string.Empty;
            DataTable dt = null;
            BuildPrintData(ref head, ref dt);
            List<string> lstHead = new List<string>() { head };
            List<DataTable> lstDt = new List<DataTable>() { dt };
            // An empty table is caught here, before either helper is called. A grid with no rows
            // gives zero data rows.
            if (dt.Rows.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有可打印的数据！"), true, MessageBoxIcon.Warning);
                return;
            }
            if (isPrint)//直接打印
            {
                // A new Form is passed as the owner for both printing and preview.
                PrintHelper.Print(new Form(), lstHead, lstDt);
            }
            else//打印预览
            {
                PrintHelper.Preview(new Form(), lstHead, lstDt);
            }
        }

        /// <summary>
        /// 创建打印数据
        /// </summary>
        private void BuildPrintData(ref string head, ref DataTable dt)
        {
            // The heading text ends with a line break.
            head = MultiLanguage.LoadKDString("销售对账") + "\r\n";
            DataColumn dataColumn = null;
            dt = new DataTable();
            int iColCount = this.ItemGrid.Columns.Count;
            // The loop starts at index 1, so the first grid column is never printed, and FSel and
            // hidden columns are skipped too. Example: columns [A, FSel, FRowIndex, hidden X] give
            // a table with only FRowIndex, captioned with its header text.
            for (int i = 1; i < iColCount; i++)
            {
                if (this.ItemGrid.Columns[i].Visible && !this.ItemGrid.Columns[i].Name.Equals("FSel"))
                {
                    dataColumn = new DataColumn(this.ItemGrid.Columns[i].Name);
                    dataColumn.Caption = this.ItemGrid.Columns[i].HeaderText;
                    dt.Columns.Add(dataColumn);
                }
            }

            DataRow drTmp;
            // Every grid row, including subtotal rows, is copied as the cell's formatted text.
            // Printed numbers therefore match the screen precision.
            foreach (DataGridViewRow gridRow in ItemGrid.Rows)
            {
                drTmp = dt.NewRow();
                foreach (DataColumn dc in dt.Columns)
                {
                    drTmp[dc] = gridRow.Cells[dc.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(drTmp);
            }

        }

        /// <summary>
        /// 获取购货单位信息
        /// </summary>
        public void SetCustomer()
        {
            DataTable dt = null;
            // The list is cleared first, so calling this again rebuilds it instead of adding
            // duplicates.
            lstCustomer.Clear();
            CPublicModel oModelTmp = null;
            try
            {
                oModelTmp = new CPublicModel();
                oModelTmp.GetOrganization(ref dt);

                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The element order is fixed: [0] FName is shown in the text box, [1]
                        // FNumber is compared with the lookup result, and [2] FItemID goes into
                        // the Tag sent as the customer filter.
                        string[] str = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstCustomer.Add(str);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure shows a warning and leaves the list with whatever rows were added
                // before it.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dt = null;
            }
        }

        /// <summary>
        /// 发送销售对账邮件
        /// </summary>
        public void SendEmail()
        {
            #region 参数
            string strFormID = "AR2001";
            string strReportUuid = String.Empty;
            long lngScenesID = 1000556;
            #endregion

            // At least one selected row is required; otherwise a warning is shown and nothing is
            // sent.
            List<DataGridViewRow> lstSelectedRow = CPSReconciliationModel.GetSelectedRows(ItemGrid);
            if (lstSelectedRow.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一个单据！"), true, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // The grouped per-customer vector and the per-row vector are both built from the
                // same selected rows and passed to the send call with the fixed scene id.
                bool flag = PublicFunction.SendEmailInBill(strReportUuid, lngScenesID, (long)CurrLoginInfo.UserID, GetBillInfo(lstSelectedRow), GetOriginBillInfo(lstSelectedRow));
                PublicFunction.WriteLog(strFormID, 1, MultiLanguage.LoadKDString("发送销售对账信息完成。"));
            }
            catch (Exception ex)
            {
                // A failure is written to the log with the exception text and also shown to the
                // user.
                PublicFunction.WriteLog(strFormID, 1, MultiLanguage.LoadResFormat("发送销售对账信息失败：%1", ex.Message));
                PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("调用发送失败：%1", ex.Message), true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 获取销售对账单信息
        /// </summary>
        /// <param name="lstSelectedRow">已选中的列表行</param>
        /// <returns></returns>
        private KFO.Vector GetBillInfo(List<DataGridViewRow> lstSelectedRow)
        {
            try
            {
                // Builds one dictionary per distinct FSupplyID. InterID collects the FListEntryID
                // values of that customer's rows, joined by commas. Example: rows (S1,11),
                // (S2,12), (S1,13) give S1 with "11,13" and S2 with "12". ItemClassID is always
                // "1".
                KFO.Vector kv = new KFO.VectorClass();
                string strSupplyID = string.Empty;
                string strItemClassID = "1";
                List<string> lstSupplyID = new List<string>();


                foreach (DataGridViewRow row in lstSelectedRow)
                {
                    strSupplyID = Util.DbString(row.Cells["FSupplyID"].Value, "");
                    KFO.Dictionary dict = new KFO.DictionaryClass();
                    if (lstSupplyID != null && lstSupplyID.Count > 0)
                    {
                        int iIndex = lstSupplyID.IndexOf(strSupplyID);
                        if (iIndex > -1)
                        {
                            // The vector is walked from index 1 through UBound to find the
                            // dictionary whose SupplyID matches, and the new entry id is added to
                            // its InterID.
                            for (int i = 1; i <= kv.UBound; i++)
                            {
                                dict = (KFO.Dictionary)kv[i];
                                if (dict.GetValue("SupplyID", System.Reflection.Missing.Value).Equals(strSupplyID))
                                {
                                    string strValue = dict.GetValue("InterID", System.Reflection.Missing.Value).ToString() + "," + Util.DbString(row.Cells["FListEntryID"].Value, "");
                                    object InterIDObj = strValue;

                                    dict.let_Value("InterID", ref InterIDObj);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A customer not yet seen starts a new dictionary with the same four
                            // keys as the first-row branch below.
                            lstSupplyID.Add(strSupplyID);
                            object itemClassObj = strItemClassID;
                            dict.let_Value("ItemClassID", ref itemClassObj);
                            object supplyIDObj = strSupplyID;
                            dict.let_Value("SupplyID", ref supplyIDObj);
                            object supplyNameObj = Util.DbString(row.Cells["FSupplyIDName"].Value, "");
                            dict.let_Value("SupplyName", ref supplyNameObj);
                            object interIDObj = Util.DbString(row.Cells["FListEntryID"].Value, "");
                            dict.let_Value("InterID", ref interIDObj);
                            kv.Add(dict);
                        }
                    }
                    else
                    {
                        // The first selected row always starts the vector. The steps match the
                        // new-customer branch above.
                        lstSupplyID.Add(strSupplyID);
                        object itemClassObj = strItemClassID;
                        dict.let_Value("ItemClassID", ref itemClassObj);
                        object supplyIDObj = strSupplyID;
                        dict.let_Value("SupplyID", ref supplyIDObj);
                        object supplyNameObj = Util.DbString(row.Cells["FSupplyIDName"].Value, "");
                        dict.let_Value("SupplyName", ref supplyNameObj);
                        object interIDObj = Util.DbString(row.Cells["FListEntryID"].Value, "");
                        dict.let_Value("InterID", ref interIDObj);
                        kv.Add(dict);
                    }

                }
                return kv;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取销售对账单信息(原始单据)
        /// </summary>
        /// <param name="lstSelectedRow">已选中的列表行</param>
        /// <returns></returns>
        private KFO.Vector GetOriginBillInfo(List<DataGridViewRow> lstSelectedRow)
        {
            try
            {
                // Builds one dictionary per selected row with no grouping. The key names here
                // start with F, unlike GetBillInfo.
                KFO.Vector kv = new KFO.VectorClass();
                foreach (DataGridViewRow row in lstSelectedRow)
                {
                    KFO.Dictionary dict = new KFO.DictionaryClass();

                    object itemClassObj = "1";
                    dict.let_Value("FItemClassID", ref itemClassObj);
                    object supplyIDObj = Util.DbString(row.Cells["FSupplyID"].Value, "");
                    dict.let_Value("FSupplyID", ref supplyIDObj);
                    object tranTypeObj = Util.DbString(row.Cells["FTranType"].Value, "");
                    dict.let_Value("FTranType", ref tranTypeObj);
                    // The bill number comes from FBillNoHide. ShowData blanks FBillNo's Value on
                    // repeated rows of one FInterID, so reading FBillNo would give an empty string
                    // for those rows.
                    object billNoObj = Util.DbString(row.Cells["FBillNoHide"].Value, "");
                    dict.let_Value("FBillNo", ref billNoObj);
                    object interIDObj = Util.DbString(row.Cells["FInterID"].Value, "");
                    dict.let_Value("FInterID", ref interIDObj);
                    object entryIDObj = Util.DbString(row.Cells["FEntryID"].Value, "");
                    dict.let_Value("FEntryID", ref entryIDObj);
                    object listEntryIDObj = Util.DbString(row.Cells["FListEntryID"].Value, "");
                    dict.let_Value("FListEntryID", ref listEntryIDObj);
                    kv.Add(dict);
                }
                return kv;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 控制金额列的显示/隐藏
        /// </summary>
        private void DisplayAmtCol()
        {
            // The same right check as in ShowData. It is repeated here because this method is also
            // called from the column dialog handler.
            if (!PublicFunction.CheckRight(CRightsGroupID.SCM_STOCK_OUT, CRightsObjectID.SALES_STOCK_OUT, CRightsAccessMask.MASK_AMOUNT_VIEW))
            {
                bHasRightAmtView = false;
            }
            else
            {
                bHasRightAmtView = true;
            }
            foreach (DataGridViewColumn dcTmp in this.ItemGrid.Columns)
            {
                if ("FConsignPrice".Equals(dcTmp.Name) ||
                    "FConsignAmount".Equals(dcTmp.Name) ||
                    "FConfirmAmount".Equals(dcTmp.Name) ||
                    "FConfirmPrice".Equals(dcTmp.Name))
                {
                    // A price or amount column stays visible only when the user has the right and
                    // the column was already visible. This method can hide those columns but never
                    // shows them again.
                    if (bHasRightAmtView && dcTmp.Visible)
                    {
                        dcTmp.Visible = true;
                    }
                    else
                    {
                        dcTmp.Visible = false;
                    }
                }
                if ("FConfirmQty".Equals(dcTmp.Name) ||
                    "FConfirmPrice".Equals(dcTmp.Name) ||
                    "FConfirmAmount".Equals(dcTmp.Name))
                {
                    dcTmp.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                }
                // FSel is forced visible after every change, so the dialog can't hide the
                // selection column.
                if ("FSel".Equals(dcTmp.Name))
                {
                    dcTmp.Visible = true;
                }
            }
        }

        /// <summary>
        /// 显示发送邮件记录
        /// </summary>
        private void ShowSendEmailLogs()
        {
            try
            {
                StringBuilder strSqlTmp1 = new StringBuilder();
                //组织单据类型传入到我的发送中的过滤器中
                KFO.Dictionary dicTmp = new KFO.DictionaryClass();
                KFO.Vector vecTmp = new KFO.VectorClass();
                long lngPos = 0;
                string strAnd = "";

                // This fixed clause limits the list to send reports that have an entry of class
                // 21. It applies whether or not any rows are selected.
                object FilterStringExObj = " Exists(Select 1 From t_AR_SendReportEntry v where v.FSendClassID=21 and v.FID=t_AR_SendReport.FID) ";
                dicTmp.let_Value("FilterStringEx", ref FilterStringExObj);
                List<DataGridViewRow> lstSelectedRow = CPSReconciliationModel.GetSelectedRows(ItemGrid);
                // With selected rows, the filter becomes an OR list of FSendEntryID values.
                // Example: entries 11 and 13 give " (t_AR_SendReportEntry.FSendEntryID=11 OR
                // t_AR_SendReportEntry.FSendEntryID=13) ". With no selection the filter is an
                // empty string.
                if (lstSelectedRow.Count > 0)
                {
                    strSqlTmp1.Append(" (");
                    foreach (DataGridViewRow row in lstSelectedRow)
                    {
                        lngPos += 1;
                        if (lngPos != 1) strAnd = " OR ";
                        long lngEntryID = 0;
                        // TryParse leaves 0 for an entry id it can't read, so only numbers are
                        // written into the filter text.
                        long.TryParse(Util.DbString(row.Cells["FListEntryID"].Value, ""), out lngEntryID);
                        strSqlTmp1.AppendFormat("{0}t_AR_SendReportEntry.FSendEntryID={1}",
                                strAnd,
                                lngEntryID);
                    }

                    strSqlTmp1.Append(") ");
                }
                object FilterStringObj = strSqlTmp1.ToString();

                dicTmp.let_Value("FilterString", ref FilterStringObj);
                // The list is opened with a fixed id, the filter dictionary and an empty vector.
                object[] strArrTmp1 = { 1000558, dicTmp, vecTmp };
                PublicFunction.ShowBosList(strArrTmp1);
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
        }

        #endregion
    }
}
