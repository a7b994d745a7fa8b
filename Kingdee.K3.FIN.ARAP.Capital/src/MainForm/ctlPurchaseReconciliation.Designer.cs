using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using K3TreeGridView;
using Kingdee.K3.COMMON.Const;
using Kingdee.K3.COMMON.Excel;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.FIN.ARAP.Capital.UserStyles;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// 采购对账平台
    /// </summary>
    public class ctlPurchaseReconciliation : ctlCapitalPlatform
    {
        //--------------------------------------------------------------------
        #region 变量定义
        CPurchaseReconciliationStyle m_CPurchaseReconciliationStyle = null;
        CGridColControl m_GridColControl = new CGridColControl();

        /// <summary>
        /// 用于保存查询条件值
        /// </summary>
        Dictionary<string, string> dicFilterTmp = null;

        /// <summary>
        /// 供应商列表
        /// </summary>
        List<string[]> lstSupplier = new List<string[]>();
        string strPreCellValue = string.Empty;
        List<string> lstHeaderCol = new List<string>();
        CAddCheckBoxToDataGridView addCheckBox = null;

        List<string> lstQtyField = new List<string>();
        List<string> lstPriceField = new List<string>();

        /// <summary>
        /// 是否显示提示信息
        /// </summary>
        bool bShowHint = false;

        /// <summary>
        /// 是否有金额权限
        /// </summary>
        bool bHasRightAmtView = false;

        /// <summary>
        /// 确认数量、确认含税单价、确认含税金额存在控制空
        /// </summary>
        StringBuilder sbOrderNoWithNullValue = new StringBuilder();

        /// <summary>
        /// 更新确认数据提示
        /// </summary>
        string strHint = MultiLanguage.LoadKDString("存在确认数据为空的分录，点击“确定”，将外购入库单的数量、含税单价、含税金额更新到确认数量、确认含税单价、确认含税金额。");

        /// <summary>
        /// 开票类型：1：采购发票；5：加工费发票；1002523：受托加工费发票
        /// </summary>
        int intRCType = 1;
        EnumReconType enumRecType = EnumReconType.Purchase;
        #endregion
        //--------------------------------------------------------------------
        #region 构造函数

        /// <summary>
        /// 采购对账平台
        /// </summary>
        public ctlPurchaseReconciliation(ctlCapitalMain ctlCapitalMain)
        {
            InitializeComponent();
            m_ctlCapitalMain = ctlCapitalMain;
        }
        #endregion

        //--------------------------------------------------------------------
        #region 方法

        /// <summary>
        /// 界面加载
        /// </summary>
        void ctlPurchaseReconciliation_Load(object sender, EventArgs e)
        {
            CreateMenuList();
            PageInit();
            DataInit();
        }

        void ctlPurchaseReconciliation_Enter(object sender, EventArgs e)
        {
            initBillingType();
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void PageInit()
        {
            this.Text = MultiLanguage.LoadKDString("采购对账平台");
            //查询条件标题
            lblSupply.Text = MultiLanguage.LoadKDString("供应商:");
            lblStatus.Text = MultiLanguage.LoadKDString("对账状态:");
            lblBillingStatus.Text = MultiLanguage.LoadKDString("开票状态:");
            btnSearch.Text = MultiLanguage.LoadKDString("查询");
            btnClean.Text = MultiLanguage.LoadKDString("清除");

            ItemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;//按整行选择
            ItemGrid.EnableHeadersVisualStyles = false;                      //自定义标题栏样式

            //行背景色
            ItemGrid.RowsDefaultCellStyle.SelectionBackColor = Color.LightGreen;//默认样式
            ItemGrid.RowsDefaultCellStyle.SelectionForeColor = Color.Black;//默认样式

            cDefaultBackColor = ItemGrid.RowsDefaultCellStyle.BackColor; //默认row的背景色
            cDefaultForeColor = ItemGrid.RowsDefaultCellStyle.ForeColor; //默认row的前景色

            //筛选条件临时变量
            dicFilterTmp = new Dictionary<string, string>();
        }

        /// <summary>
        /// 加载元素值
        /// </summary>
        private void DataInit()
        {
            initAccuracyCol();
            initHeaderCol();
            initSupply();
            initReconciliationStatus();
            initBillingStatus();
            dtResult = new DataTable();
        }

        private void initAccuracyCol()
        {
            lstQtyField.Clear();
            lstQtyField.Add("Fauxqty");
            lstQtyField.Add("FConfirmQty");
            lstQtyField.Add("FAuxQtyInvoice");
            lstQtyField.Add("FQtyInvoice");
            lstQtyField.Add("StdUnit");
            lstQtyField.Add("FAuxQtyMust");
            lstQtyField.Add("FSecQty");
            lstQtyField.Add("FNoBillingQty");
            lstQtyField.Add("FPassQty");

            //单价
            lstPriceField.Clear();
            lstPriceField.Add("FPurchasePrice");
            lstPriceField.Add("FPurchaseAmount");
            lstPriceField.Add("FConfirmPrice");
            lstPriceField.Add("FConfirmAmount");
            lstPriceField.Add("FProcessCost");
            lstPriceField.Add("FTaxAmount");
            lstPriceField.Add("FProcessPrice");
        }

        /// <summary>
        /// 初始化表头列
        /// </summary>
        private void initHeaderCol()
        {
            lstHeaderCol.Clear();
            lstHeaderCol.Add("Date");
            lstHeaderCol.Add("SettleDate");
            lstHeaderCol.Add("FBillNo");
            lstHeaderCol.Add("FSupplyIDName");
            lstHeaderCol.Add("POStyleName");
            lstHeaderCol.Add("POModeName");
            lstHeaderCol.Add("PayCondition");
        }

        /// <summary>
        /// 供应商
        /// </summary>
        private void initSupply()
        {
            SetSupplier();
        }

        /// <summary>
        /// 对账状态
        /// </summary>
        private void initReconciliationStatus()
        {
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未对账"), "0"));
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("已对账"), "1"));
            cboStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "2"));
            cboStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// 开票状态
        /// </summary>
        private void initBillingStatus()
        {
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("完全开票"), "1"));
            cboBillingStatus.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("未完全开票"), "2"));
            cboBillingStatus.SelectedIndex = 0;
        }

        private void initBillingType()
        {
            if ("0".Equals(CPSReconciliationModel.GetBillingSettings(enumRecType,
                CurrLoginInfo.UserID)))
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

        #endregion

        //--------------------------------------------------------------------
        #region 创建菜单列表
        private void CreateMenuList()
        {
            mMenuList = new CMenuCollection();
            mMenuList.Add(new CMenuButton(1, "File", MultiLanguage.LoadKDString("文件"), EnumMenuType.MenuButton, -1));
            mMenuList.Add(new CMenuButton(11, "mnuPreview", MultiLanguage.LoadKDString("预览"), EnumMenuType.MenuButton, 1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new CMenuButton(12, "mnuPrint", MultiLanguage.LoadKDString("打印"), EnumMenuType.MenuButton, 1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            mMenuList.Add(new CMenuButton(13, "mnuExport", MultiLanguage.LoadKDString("引出内部数据"), EnumMenuType.MenuButton, 1));
            mMenuList.Add(new CMenuButton(14, "mnuExit", MultiLanguage.LoadKDString("退出"), EnumMenuType.MenuButton, 1) { ImageKey = "Exit.ico", ToolTip = MultiLanguage.LoadKDString("退出") });

            mMenuList.Add(new CMenuButton(2, "Edit", MultiLanguage.LoadKDString("编辑"), EnumMenuType.MenuButton, -1));
            mMenuList.Add(new CMenuButton(21, "mnuConfirm", MultiLanguage.LoadKDString("确认"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_queren.ico", ToolTip = MultiLanguage.LoadKDString("确认") });
            mMenuList.Add(new CMenuButton(22, "mnuUnConfirm", MultiLanguage.LoadKDString("反确认"), EnumMenuType.MenuButton, 2) { ImageKey = "OrderRefuse.ico", ToolTip = MultiLanguage.LoadKDString("反确认") });
            mMenuList.Add(new CMenuButton(23, "mnuBilling", MultiLanguage.LoadKDString("开票"), EnumMenuType.MenuButton, 2) { ImageKey = "New.ico", ToolTip = MultiLanguage.LoadKDString("开票") });
            mMenuList.Add(new CMenuButton(24, "mnuInAdjust", MultiLanguage.LoadKDString("入库调整"), EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("入库调整") });
            mMenuList.Add(new CMenuButton(25, "mnuUpdateNullData", MultiLanguage.LoadKDString("更新为空的确认数据"), EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("更新") });

            mMenuList.Add(new CMenuButton(3, "View", MultiLanguage.LoadKDString("查看"), EnumMenuType.MenuButton, -1));
            mMenuList.Add(new CMenuButton(31, "mnuViewBill", MultiLanguage.LoadKDString("单据查看"), EnumMenuType.MenuButton, 3));
            mMenuList.Add(new CMenuButton(32, "mnuFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.MenuButton, 3) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            mMenuList.Add(new CMenuButton(33, "mnuRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.MenuButton, 3) { ImageKey = "Refresh.ico", ToolTip = MultiLanguage.LoadKDString("刷新") });
            mMenuList.Add(new CMenuButton(34, "mnuShowHideCol", MultiLanguage.LoadKDString("显示/隐藏列"), EnumMenuType.MenuButton, 3));

            mMenuList.Add(new CMenuButton(4, "Option", MultiLanguage.LoadKDString("选项"), EnumMenuType.MenuButton, -1));
            mMenuList.Add(new CMenuButton(41, "mnuBillingType", MultiLanguage.LoadKDString("开票类型"), EnumMenuType.MenuButton, 4));
            mMenuList.Add(new CMenuButton(410, "mnuBillingVAT", MultiLanguage.LoadKDString("采购增值税发票"), EnumMenuType.MenuCheckBox, 41, true));
            mMenuList.Add(new CMenuButton(411, "mnuBillingNormal", MultiLanguage.LoadKDString("采购普通发票"), EnumMenuType.MenuCheckBox, 41));

            mMenuList.Add(new CMenuButton(5, "Help", MultiLanguage.LoadKDString("帮助"), EnumMenuType.MenuButton, -1));
            mMenuList.Add(new CMenuButton(51, "mnuHelpDoc", MultiLanguage.LoadKDString("帮助手册"), EnumMenuType.MenuButton, 5) { ShortKey = Keys.F1, ImageKey = "bangzhumulu.ico" });

            mMenuList.Add(new CMenuButton(1000, "mnuFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            mMenuList.Add(new CMenuButton(1001, "mnuConfirm", MultiLanguage.LoadKDString("确认"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_queren.ico", ToolTip = MultiLanguage.LoadKDString("确认") });
            mMenuList.Add(new CMenuButton(1002, "mnuUnConfirm", MultiLanguage.LoadKDString("反确认"), EnumMenuType.ToolButton, -1) { ImageKey = "OrderRefuse.ico", ToolTip = MultiLanguage.LoadKDString("反确认") });
            mMenuList.Add(new CMenuButton(1003, "mnuBilling", MultiLanguage.LoadKDString("开票"), EnumMenuType.ToolButton, -1) { ImageKey = "New.ico", ToolTip = MultiLanguage.LoadKDString("开票") });
            mMenuList.Add(new CMenuButton(1004, "mnuInAdjust", MultiLanguage.LoadKDString("入库调整"), EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("入库调整") });
            mMenuList.Add(new CMenuButton(1005, "mnuUpdateNullData", MultiLanguage.LoadKDString("更新"), EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico", ToolTip = MultiLanguage.LoadKDString("更新") });
            mMenuList.Add(new CMenuButton(1006, "mnuPreview", MultiLanguage.LoadKDString("预览"), EnumMenuType.ToolButton, -1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new CMenuButton(1007, "mnuPrint", MultiLanguage.LoadKDString("打印"), EnumMenuType.ToolButton, -1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            mMenuList.Add(new CMenuButton(1008, "mnuRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.ToolButton, -1) { ImageKey = "Refresh.ico", ToolTip = MultiLanguage.LoadKDString("刷新") });
            mMenuList.Add(new CMenuButton(1009, "mnuExit", MultiLanguage.LoadKDString("退出"), EnumMenuType.ToolButton, -1) { ImageKey = "Exit.ico", ToolTip = MultiLanguage.LoadKDString("退出") });

        }
        #endregion

        //--------------------------------------------------------------------
        #region 顶部按钮与控件

        /// <summary>
        /// 查询对账信息
        /// </summary>
        void btnSearch_Click(object sender, EventArgs e)
        {
            ShowData(true, dicFilterTmp);
        }

        /// <summary>
        /// 清理筛选条件
        /// </summary>
        void btnClean_Click(object sender, EventArgs e)
        {
            txtSupplier.Text = string.Empty;
            txtSupplier.Tag = null;
            cboStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// 弹出F7  KeyUp
        /// </summary>
        void F7_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F7)
            {
                int i = 8;
                string strs = string.Empty;
                BaseInfoLookUp F7Dialog = new BaseInfoLookUp(i, 210, strs, 1);
                string RetStr = F7Dialog.InvokeF7();
                if (!string.IsNullOrEmpty(RetStr))
                {
                    txtSupplier.Text = string.Empty;
                    txtSupplier.Tag = null;
                    string[] arrRetStr = RetStr.Split(',');
                    foreach (string _str in arrRetStr)
                    {
                        foreach (string[] _str2 in lstSupplier)
                        {
                            if (_str.Equals(_str2[1]))
                            {
                                txtSupplier.Text += _str2[0] + ",";
                                txtSupplier.Tag += _str2[2] + ",";//供应商内码
                            }
                        }
                    }
                    if (Util.DbString(txtSupplier.Text, "").Length > 0 && Util.DbString(txtSupplier.Text, "").LastIndexOf(',') == Util.DbString(txtSupplier.Text, "").Length - 1)
                    {
                        txtSupplier.Text = txtSupplier.Text.Remove(txtSupplier.Text.Length - 1);
                    }
                    if (Util.DbString(txtSupplier.Tag, "").Length > 0 && Util.DbString(txtSupplier.Tag, "").LastIndexOf(',') == Util.DbString(txtSupplier.Tag, "").Length - 1)
                    {
                        txtSupplier.Tag = Util.DbString(txtSupplier.Tag, "").Remove(Util.DbString(txtSupplier.Tag, "").Length - 1);
                    }
                }
            }
        }

        void btnF7_Click(object sender, EventArgs e)
        {
            int i = 8;
            string strs = string.Empty;
            BaseInfoLookUp F7Dialog = new BaseInfoLookUp(i, 210, strs, 1);
            string RetStr = F7Dialog.InvokeF7();
            if (!string.IsNullOrEmpty(RetStr))
            {
                txtSupplier.Text = string.Empty;
                txtSupplier.Tag = null;
                string[] arrRetStr = RetStr.Split(',');
                foreach (string _str in arrRetStr)
                {
                    foreach (string[] _str2 in lstSupplier)
                    {
                        if (_str.Equals(_str2[1]))
                        {
                            txtSupplier.Text += _str2[0] + ",";
                            txtSupplier.Tag += _str2[2] + ",";//供应商内码
                        }
                    }
                }
                if (Util.DbString(txtSupplier.Text, "").Length > 0 && Util.DbString(txtSupplier.Text, "").LastIndexOf(',') == Util.DbString(txtSupplier.Text, "").Length - 1)
                {
                    txtSupplier.Text = txtSupplier.Text.Remove(txtSupplier.Text.Length - 1);
                }
                if (Util.DbString(txtSupplier.Tag, "").Length > 0 && Util.DbString(txtSupplier.Tag, "").LastIndexOf(',') == Util.DbString(txtSupplier.Tag, "").Length - 1)
                {
                    txtSupplier.Tag = Util.DbString(txtSupplier.Tag, "").Remove(Util.DbString(txtSupplier.Tag, "").Length - 1);
                }
            }
        }
        #endregion

        //--------------------------------------------------------------------
        #region Grid前台事件

        #region CellEndEdit
        private void ItemGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CPSReconciliationModel.Cell_EndEdit(enumRecType, ref ItemGrid,
                e.RowIndex, e.ColumnIndex, strPreCellValue, cDefaultBackColor);
        }
        #endregion

        #region CellBeginEdit
        private void ItemGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            CPSReconciliationModel.Cell_BeginEdit(enumRecType, ref ItemGrid,
                e.RowIndex, e.ColumnIndex, ref strPreCellValue);
        }
        #endregion

        private void ItemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            CPSReconciliationModel.Cell_Click(enumRecType, ref ItemGrid, e.RowIndex, e.ColumnIndex, cDefaultBackColor);
        }

        #region 展示数据
        /// <summary>
        /// 刷新指定单据的显示
        /// </summary>
        private void ShowData(bool blnFirstFlag, Dictionary<string, string> dicFilter)
        {
            CPurchaseReconciliationModel reconciliationModel = new CPurchaseReconciliationModel();
            reconciliationModel.strSupplyID = Util.DbString(txtSupplier.Tag, "").Trim();
            reconciliationModel.strReconciliationStatus = ((ComboBoxItem)cboStatus.SelectedItem).Value;
            reconciliationModel.strBillingStatus = ((ComboBoxItem)cboBillingStatus.SelectedItem).Value;
            if (dicFilter.Count == 0)
            {
                frmPRFilter.GetInitFilter(ref dicFilter);
            }
            reconciliationModel.dicFilter = dicFilter;
            dtResult.Clear();
            try
            {
                //序号列
                ItemGrid.Columns.Remove("FRowIndex");
                K3TreeGridIntColumn col0 = new K3TreeGridIntColumn();
                col0.Name = "FRowIndex";
                col0.HeaderText = MultiLanguage.LoadKDString("序号");
                col0.Width = 40;
                col0.ReadOnly = true;
                col0.Frozen = true;
                col0.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ItemGrid.Columns.Insert(4, col0);

                ItemGrid.Nodes.Clear();
                ItemGrid.Rows.Clear();
                dtResult = reconciliationModel.GetPurchaseReconciliationInfo();
                if (dtResult == null || dtResult.Rows.Count == 0)
                {
                    return;
                }
                int iRowIndex = 1;
                string strInterID = string.Empty;
                bool blnIsSingleRow = false;
                foreach (DataRow ItemRow in dtResult.Rows)
                {
                    K3TreeGridNode node1 = ItemGrid.Nodes.Add();
                    node1.Tag = ItemRow;
                    //只显示第一行的单据日期单据编号供应商
                    if (string.IsNullOrEmpty(strInterID) || !strInterID.Equals(ItemRow["FInterID"].ToString()))
                    {
                        strInterID = ItemRow["FInterID"].ToString();
                        blnIsSingleRow = false;
                    }
                    else if (strInterID.Equals(ItemRow["FInterID"].ToString()))
                    {
                        blnIsSingleRow = true;
                    }
                    if (intRCType == 1 || intRCType == 5)
                    {
                        node1.Cells["Date"].Value = blnIsSingleRow ? "" : ItemRow["Fdate"];
                        node1.Cells["Date"].Tag = ItemRow["Fdate"];
                        node1.Cells["SettleDate"].Value = blnIsSingleRow ? "" : ItemRow["FSettleDate"];
                        node1.Cells["SettleDate"].Tag = ItemRow["FSettleDate"];
                        node1.Cells["FBillNo"].Value = blnIsSingleRow ? "" : ItemRow["FBillNo"];
                        node1.Cells["FBillNo"].Tag = ItemRow["FBillNo"];
                        node1.Cells["FSupplyIDName"].Value = blnIsSingleRow ? "" : ItemRow["FSupplyIDName"];
                        node1.Cells["FSupplyIDName"].Tag = ItemRow["FSupplyIDName"];
                        node1.Cells["FInterID"].Value = ItemRow["FInterID"];
                        node1.Cells["FEntryID"].Value = ItemRow["FEntryID"];
                        node1.Cells["FRowIndex"].Value = iRowIndex;
                        node1.Cells["ItemNumber"].Value = ItemRow["FNumber"];
                        node1.Cells["ItemName"].Value = ItemRow["FName"];
                        node1.Cells["ItemModel"].Value = ItemRow["FModel"];
                        node1.Cells["Unit"].Value = ItemRow["muFName"];
                        node1.Cells["Fauxqty"].Value = ItemRow["Fauxqty"];
                        node1.Cells["DCStockID"].Value = ItemRow["FDCStockID"];
                        node1.Cells["DCStock"].Value = ItemRow["stFName"];
                        node1.Cells["FQtyDecimal"].Value = ItemRow["FQtyDecimal"];
                        node1.Cells["FPriceDecimal"].Value = ItemRow["FPriceDecimal"];
                        node1.Cells["OrderBillNo"].Value = ItemRow["FOrderBillNo"];
                        node1.Cells["FAuxQtyMust"].Value = ItemRow["FAuxQtyMust"];
                        node1.Cells["SourceBillNo"].Value = ItemRow["FSourceBillNo"];
                        node1.Cells["SourceTranType"].Value = ItemRow["ictranFName"];
                        node1.Cells["Explanation"].Value = ItemRow["FExplanation"];
                        node1.Cells["ItemID"].Value = ItemRow["FItemID"];
                        node1.Cells["BatchNo"].Value = ItemRow["FBatchNo"];
                        node1.Cells["FAuxPropName"].Value = ItemRow["auxFName"];
                        node1.Cells["FAuxPropID"].Value = ItemRow["FAuxPropID"];
                        node1.Cells["FReconUserName"].Value = ItemRow["FReconUserName"];
                        node1.Cells["FReconDate"].Value = ItemRow["FReconDate"];
                        node1.Cells["FReconStatus"].Value = "0".Equals(Util.DbString(ItemRow["FReconStatus"], "0")) ? MultiLanguage.LoadKDString("未对账") : MultiLanguage.LoadKDString("已对账");
                        node1.Cells["FNoBillingQty"].Value = Util.DbDecimal(ItemRow["FConfirmQty"], 0) - Util.DbDecimal(ItemRow["FAuxQtyInvoice"], 0);
                        node1.Cells["FRemark"].Value = ItemRow["FRemark"];
                        node1.Cells["FQtyInvoice"].Value = ItemRow["FQtyInvoice"];
                        node1.Cells["StdUnit"].Value = ItemRow["fname1"];//标准单位
                        node1.Cells["StdUnitQtyMust"].Value = ItemRow["FQtyMust"];//标准应收
                        node1.Cells["StdUnitQtyReal"].Value = ItemRow["FQty"];//实收数量
                        node1.Cells["CommonUnit"].Value = ItemRow["fname2"];//辅助单位
                        node1.Cells["CommonUnitQtyMust"].Value = "-";
                        node1.Cells["CommonUnitQtyReal"].Value = "-";
                        //显示其它字段
                        node1.Cells["DCSPName"].Value = ItemRow["stpFName"];//仓位
                        node1.Cells["KFPeriod"].Value = ItemRow["FKFPeriod"];//保质期
                        node1.Cells["KFDate"].Value = ItemRow["FKFDate"];//有效期至
                        node1.Cells["PeriodDate"].Value = ItemRow["FPeriodDate"];//截止日期
                        node1.Cells["MapName"].Value = ItemRow["FMapName"];//图号
                        node1.Cells["MapNumber"].Value = ItemRow["FMapNumber"];
                        node1.Cells["SecUnitID"].Value = ItemRow["fname3"];//辅助单位
                        node1.Cells["SecCoefficient"].Value = ItemRow["FSecCoefficient"];//换算率
                        node1.Cells["FSecQty"].Value = ItemRow["FSecQty"];//实收数量
                        node1.Cells["SecInvoiceQty"].Value = ItemRow["FSecQty"];//开票数量
                        node1.Cells["ChkPassItem"].Value = ItemRow["FChkPassItem"];//检验合格数量
                        node1.Cells["FROB"].Value = ItemRow["FROB"];
                        node1.Cells["FSupplyID"].Value = ItemRow["FSupplyID"];
                        node1.Cells["FOrgBillInterID"].Value = ItemRow["FOrgBillInterID"];
                        node1.Cells["FTaxRate"].Value = ItemRow["FTaxRate"];
                        node1.Cells["FAuxQtyInvoice"].Value = ItemRow["FAuxQtyInvoice"];

                        node1.Cells["FPurchasePrice"].Value = ItemRow["FPurchasePrice"];
                        node1.Cells["FPurchaseAmount"].Value = ItemRow["FPurchaseAmount"];

                        node1.Cells["FPurchasePrice"].Tag = ItemRow["FPurchasePrice"];
                        node1.Cells["FPurchaseAmount"].Tag = ItemRow["FPurchaseAmount"];
                        node1.Cells["FConfirmQty"].Value = Util.DbDecimal(ItemRow["FConfirmQty"], 0);
                        node1.Cells["FConfirmPrice"].Value = Util.DbDecimal(ItemRow["FConfirmPrice"], 0);
                        node1.Cells["FConfirmAmount"].Value = Util.DbDecimal(ItemRow["FConfirmAmount"], 0);

                        if (intRCType == 1)//采购
                        {
                            node1.Cells["POStyleName"].Value = blnIsSingleRow ? "" : ItemRow["subm1FName"];
                            node1.Cells["POStyleName"].Tag = ItemRow["subm1FName"];
                            node1.Cells["POModeName"].Value = blnIsSingleRow ? "" : ItemRow["sbum2FName"];
                            node1.Cells["POModeName"].Tag = ItemRow["sbum2FName"];
                            node1.Cells["PayCondition"].Value = blnIsSingleRow ? "" : ItemRow["pccFName"];
                            node1.Cells["PayCondition"].Tag = ItemRow["pccFName"];
                            node1.Cells["ContractBillNo"].Value = ItemRow["FContractBillNo"];//合同编号
                            node1.Cells["POOrdBillNo"].Value = ItemRow["FPOOrdBillNo"];//采购订单
                            node1.Cells["DeptID"].Value = ItemRow["FDeptID"];//部门ID
                            node1.Cells["Dept"].Value = ItemRow["deptFName"];//部门
                            node1.Cells["OperaID"].Value = ItemRow["FEmpID"];//业务员ID
                            node1.Cells["Operator"].Value = ItemRow["empFName"];//业务员
                            //----------------
                            //显示其它字段
                            node1.Cells["ZPBillNo"].Value = "-";//增票质押单号
                            node1.Cells["FValueAddRate"].Value = ItemRow["FValueAddRate"];//增值税率
                        }
                        else if (intRCType == 5)
                        {
                            node1.Cells["FPurposeID"].Value = ItemRow["FPurposeID"];
                            node1.Cells["FShortNumber"].Value = ItemRow["FShortNumber"];
                            node1.Cells["FProcessCost"].Value = ItemRow["FProcessCost"];
                            node1.Cells["FProcessPrice"].Value = ItemRow["FProcessPrice"];
                            node1.Cells["FTaxAmount"].Value = ItemRow["FTaxAmount"];
                        }
                    }
                    else if (intRCType == 1002523)//受托加工费发票
                    {
                        node1.Cells["Date"].Value = blnIsSingleRow ? "" : ItemRow["Fdate"];
                        node1.Cells["Date"].Tag = ItemRow["Fdate"];
                        node1.Cells["SettleDate"].Value = blnIsSingleRow ? "" : ItemRow["FSettleDate"];
                        node1.Cells["SettleDate"].Tag = ItemRow["FSettleDate"];
                        node1.Cells["FBillNo"].Value = blnIsSingleRow ? "" : ItemRow["FBillNo"];
                        node1.Cells["FBillNo"].Tag = ItemRow["FBillNo"];
                        node1.Cells["FInterID"].Value = ItemRow["FInterID"];
                        node1.Cells["FEntryID"].Value = ItemRow["FEntryID"];
                        node1.Cells["FIndex"].Value = ItemRow["FIndex"];
                        node1.Cells["FRowIndex"].Value = iRowIndex;
                        node1.Cells["FSupplyIDName"].Value = blnIsSingleRow ? "" : ItemRow["FSupplyIDName"];
                        node1.Cells["FSupplyIDName"].Tag = ItemRow["FSupplyIDName"];
                        node1.Cells["Fauxqty"].Value = ItemRow["Fauxqty"];
                        node1.Cells["FPassQty"].Value = ItemRow["FPassQty"];
                        node1.Cells["Unit"].Value = ItemRow["muFName"];
                        node1.Cells["FPurchasePrice"].Value = ItemRow["FPurchasePrice"];
                        node1.Cells["FPurchasePrice"].Tag = ItemRow["FPurchasePrice"];
                        node1.Cells["FPurchaseAmount"].Value = ItemRow["FPurchaseAmount"];
                        node1.Cells["FPurchaseAmount"].Tag = ItemRow["FPurchaseAmount"];
                        node1.Cells["FConfirmQty"].Value = Util.DbDecimal(ItemRow["FConfirmQty"], 0);
                        node1.Cells["FConfirmPrice"].Value = Util.DbDecimal(ItemRow["FConfirmPrice"], 0);
                        node1.Cells["FConfirmAmount"].Value = Util.DbDecimal(ItemRow["FConfirmAmount"], 0);
                        node1.Cells["FNoBillingQty"].Value = Util.DbDecimal(ItemRow["FConfirmQty"], 0) - Util.DbDecimal(ItemRow["FAuxQtyInvoice"], 0);
                        node1.Cells["FReconUserName"].Value = ItemRow["FReconUserName"];
                        node1.Cells["FReconDate"].Value = ItemRow["FReconDate"];
                        node1.Cells["FReconStatus"].Value = "0".Equals(Util.DbString(ItemRow["FReconStatus"], "0")) ? MultiLanguage.LoadKDString("未对账") : MultiLanguage.LoadKDString("已对账");
                        node1.Cells["FRemark"].Value = ItemRow["FRemark"];
                        node1.Cells["FOperSN"].Value = ItemRow["FOperSN"];
                        node1.Cells["FOperIDDSPName"].Value = ItemRow["FOperIDDSPName"];
                        node1.Cells["FICMOBillNo"].Value = ItemRow["FICMOBillNo"];
                        node1.Cells["FItemIDDSPName"].Value = ItemRow["FItemIDDSPName"];
                        node1.Cells["FSubcOutNo"].Value = ItemRow["FSubcOutNo"];
                        node1.Cells["OrderBillNo"].Value = ItemRow["FOrderBillNo"];
                        node1.Cells["SourceBillNo"].Value = ItemRow["FSourceBillNo"];
                        node1.Cells["SourceTranType"].Value = ItemRow["ictranFName"];
                        node1.Cells["FItemNameDSPName"].Value = ItemRow["FItemNameDSPName"];
                        node1.Cells["FScrapQty"].Value = ItemRow["FScrapQty"];
                        node1.Cells["FScrapItemQty"].Value = ItemRow["FScrapItemQty"];
                        node1.Cells["FUnitPrice"].Value = ItemRow["FUnitPrice"];
                        node1.Cells["FAmount"].Value = ItemRow["FAmount"];
                        node1.Cells["FTaxRate"].Value = ItemRow["FTaxRate"];
                        node1.Cells["FTaxAmount"].Value = ItemRow["FTaxAmount"];
                        node1.Cells["FAuxPropName"].Value = ItemRow["auxFName"];
                        node1.Cells["FAuxPropID"].Value = ItemRow["FAuxPropID"];
                        node1.Cells["BatchNo"].Value = ItemRow["FBatchNo"];
                        node1.Cells["FWorkShopIDDSPName"].Value = ItemRow["FWorkShopIDDSPName"];
                        node1.Cells["FFlowCardNo"].Value = ItemRow["FFlowCardNo"];
                        node1.Cells["FWBBillNo"].Value = ItemRow["FWBBillNo"];

                        node1.Cells["ItemModel"].Value = ItemRow["FModel"];
                        node1.Cells["FAuxQtyInvoice"].Value = ItemRow["FAuxQtyInvoice"];
                        node1.Cells["FQtyInvoice"].Value = ItemRow["FQtyInvoice"];
                        node1.Cells["ItemID"].Value = ItemRow["FItemID"];
                        node1.Cells["FQtyDecimal"].Value = ItemRow["FQtyDecimal"];
                        node1.Cells["FPriceDecimal"].Value = ItemRow["FPriceDecimal"];
                        node1.Cells["FOrgBillInterID"].Value = "";//原单id,被红冲时使用
                        node1.Cells["FSupplyID"].Value = ItemRow["FSupplyID"];
                        node1.Cells["FROB"].Value = ItemRow["FROB"];
                    }

                    #region 显示开票状态
                    decimal dcConfirmQty = 0;
                    if (Util.DbDecimal(ItemRow["FConfirmQty"], 0) == 0)
                    {
                        dcConfirmQty = Math.Abs(Util.DbDecimal(ItemRow["Fauxqty"], 0));
                    }
                    else
                    {
                        if (Math.Abs(Util.DbDecimal(ItemRow["Fauxqty"], 0))
                            - Math.Abs(Util.DbDecimal(ItemRow["FConfirmQty"], 0)) >= 0)
                        {
                            dcConfirmQty = Math.Abs(Util.DbDecimal(ItemRow["FConfirmQty"], 0));
                        }
                        else
                        {
                            dcConfirmQty = Math.Abs(Util.DbDecimal(ItemRow["Fauxqty"], 0));
                        }
                    }
                    if (dcConfirmQty - Math.Abs(Util.DbDecimal(ItemRow["FAuxQtyInvoice"], 0)) <= 0)
                    {
                        node1.Cells["FBillingStatus"].Value = MultiLanguage.LoadKDString("完全开票");
                    }
                    else
                    {
                        node1.Cells["FBillingStatus"].Value = MultiLanguage.LoadKDString("未完全开票"); ;
                    }
                    #endregion

                    #region 显示差异及背景色
                    //未差异或确认数量為零及为第二行时为空，其他显示是否
                    if ("".Equals(ItemRow["FIsDiff"].ToString())
                        || ((Util.DbDecimal(ItemRow["FConfirmQty"], 0) == 0
                        && Util.DbString(ItemRow["FReconUserName"], "").Equals(""))))
                    {
                        node1.Cells["FIsDiff"].Value = "";
                        node1.DefaultCellStyle.BackColor = cDefaultBackColor;
                    }
                    else
                    {
                        node1.Cells["FIsDiff"].Value = Util.DBBool(ItemRow["FIsDiff"], false) ? MultiLanguage.LoadKDString("是") : MultiLanguage.LoadKDString("否");//差异 t_Item
                        node1.DefaultCellStyle.BackColor = Util.DBBool(ItemRow["FIsDiff"], false) ? Color.Yellow : cDefaultBackColor;
                    }
                    node1.Cells["FIsDiff"].Tag = ItemRow["FIsDiff"];
                    #endregion

                    #region 数量精度
                    int iQtyDecimal, iPriceDecimal;
                    iQtyDecimal = Util.DbInt32(ItemRow["FQtyDecimal"], 0);
                    iPriceDecimal = Util.DbInt32(ItemRow["FPriceDecimal"], 0);

                    foreach (DataGridViewColumn col in ItemGrid.Columns)
                    {
                        if (lstQtyField.Contains(col.Name))
                        {
                            decimal dcTmpValue = Util.DbDecimal(node1.Cells[col.Name].Value, 0);
                            if (dcTmpValue == 0)
                            {
                                node1.Cells[col.Name].Value = "";
                            }
                            else
                            {
                                node1.Cells[col.Name].Value = TextUtil.DecimalFormat(Math.Round(dcTmpValue, iQtyDecimal, MidpointRounding.AwayFromZero), iQtyDecimal);
                            }
                        }
                        else if (lstPriceField.Contains(col.Name))
                        {
                            decimal dcTmpValue = Util.DbDecimal(node1.Cells[col.Name].Value, 0);
                            if (dcTmpValue == 0)
                            {
                                if ("FPurchasePrice".Equals(col.Name) || "FPurchaseAmount".Equals(col.Name)
                                    || "FProcessCost".Equals(col.Name) || "FTaxAmount".Equals(col.Name) || "FProcessPrice".Equals(col.Name))
                                {
                                    node1.Cells[col.Name].Value = "0.00";
                                }
                                else
                                {
                                    node1.Cells[col.Name].Value = "";
                                }
                            }
                            else
                            {
                                node1.Cells[col.Name].Value = TextUtil.DecimalFormat(Math.Round(dcTmpValue, iPriceDecimal, MidpointRounding.AwayFromZero), iPriceDecimal);
                            }
                        }
                    }
                    #endregion

                    #region 设置可输入的状态
                    foreach (DataGridViewCell cell in node1.Cells)
                    {
                        cell.ReadOnly = true;
                    }
                    bool blnTmp = true;
                    //未对账状态
                    if ("0".Equals(Util.DbString(ItemRow["FReconStatus"], "0")))
                    {
                        blnTmp = false;
                    }
                    else
                    {
                        blnTmp = true;
                    }
                    node1.Cells["FConfirmQty"].ReadOnly = blnTmp;
                    node1.Cells["FConfirmPrice"].ReadOnly = blnTmp;
                    node1.Cells["FConfirmAmount"].ReadOnly = blnTmp;
                    node1.Cells["FRemark"].ReadOnly = blnTmp;
                    #endregion

                    iRowIndex++;
                }
                CPSReconciliationModel.AppendSupplierSumRow(enumRecType, ref ItemGrid);

                DisplayAmtCol();
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true);
            }
            finally
            {
                reconciliationModel = null;
            }
            if (addCheckBox != null)
            {
                addCheckBox.ckBox.Checked = false;
            }
        }



        void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            for (int r = 0; r < ItemGrid.Rows.Count; r++)
            {
                if (!Util.DbString(ItemGrid.Rows[r].Cells["FRowIndex"].Value, "").Equals(MultiLanguage.LoadKDString("小计")))
                {
                    ItemGrid.Rows[r].Cells["FSel"].Value = ((CheckBox)sender).Checked;
                    if (((CheckBox)sender).Checked)
                    {
                        ItemGrid.Rows[r].DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        ItemGrid.Rows[r].DefaultCellStyle.BackColor = cDefaultBackColor;
                    }
                }
            }
            ItemGrid.EndEdit();
            if (ItemGrid.CurrentCell != null && ItemGrid.CurrentCell.RowIndex == 0 && ItemGrid.Rows.Count > 1)
            {//以解决不用修改值第一行是未选状态
                ItemGrid.CurrentCell = ItemGrid[3, 1];
                ItemGrid.CurrentCell = ItemGrid[3, 0];
            }
        }
        #endregion

        //--------------------------------------------------------------------
        #region 列权限及相关列
        #region CellMouseDown
        void ItemGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //冻结列不允许拖动
            List<string> frozenColList = new List<string>();
            foreach (DataGridViewColumn col in ItemGrid.Columns)
            {
                if (col.Frozen && col.Visible)
                {
                    frozenColList.Add(col.Name);
                }
            }
            if (e.ColumnIndex >= 0 && frozenColList.Contains(ItemGrid.Columns[e.ColumnIndex].Name))
            {
                ItemGrid.AllowUserToOrderColumns = false;
            }
            else
            {
                ItemGrid.AllowUserToOrderColumns = true;
            }

            frozenColList = null;
            CPSReconciliationModel.Cell_MouseDown(enumRecType, ref ItemGrid, e, cDefaultBackColor);
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitialItemGridStyle()
        {
            //初始化时，列设为冻结（固定）
            DataGridViewColumn[] TopColArray = NativeMethods.MakeIndexColAndInvisibleNodeCol(this.ItemGrid);//整理显示树形结构
            foreach (DataGridViewColumn TopCol in TopColArray)
            {
                TopCol.Frozen = true;
            }

            CPurchaseReconciliationStyle.intRCType = intRCType;
            m_CPurchaseReconciliationStyle = new CPurchaseReconciliationStyle(CurrLoginInfo.UserID);
            m_GridColControl.SetGrid(this.ItemGrid, m_CPurchaseReconciliationStyle);
        }
        #endregion

        //--------------------------------------------------------------------
        #region 构建打印数据

        private void Print(bool isPrint)
        {
            if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.PURCHASE_RECONCILIATION,
                CRightsAccessMask.MASK_PRINT))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true);
                return;
            }
            string strHead = string.Empty;
            DataTable dt = null;
            BuildPrintData(ref strHead, ref dt);
            List<string> lstHead = new List<string>() { strHead };
            List<DataTable> lstInfo = new List<DataTable>() { dt };

            if (dt.Rows.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有可打印的数据！"), true);
                return;
            }
            else
            {
                if (isPrint)
                {
                    PrintHelper.Print(new Form(), lstHead, lstInfo);
                }
                else
                {
                    PrintHelper.Preview(new Form(), lstHead, lstInfo);
                }
            }
        }

        /// <summary>
        /// 构造打印数据
        /// </summary>
        /// <param name="head"></param>
        /// <param name="dt"></param>
        private void BuildPrintData(ref string head, ref DataTable dt)
        {
            head = MultiLanguage.LoadKDString("采购对账") + "\r\n";

            DataColumn dataColumn = null;
            dt = new DataTable();

            int iColumns = this.ItemGrid.Columns.Count;
            //标题栏
            for (int j = 1; j < iColumns; j++)
            {
                if (this.ItemGrid.Columns[j].Visible && !this.ItemGrid.Columns[j].Name.Equals("FSel"))
                {
                    dataColumn = new DataColumn(this.ItemGrid.Columns[j].Name);
                    dataColumn.Caption = this.ItemGrid.Columns[j].HeaderText;
                    dt.Columns.Add(dataColumn);
                }
            }

            DataRow dr;
            foreach (DataGridViewRow gridRow in ItemGrid.Rows)
            {
                dr = dt.NewRow();
                foreach (DataColumn dataColumn1 in dt.Columns)
                {
                    dr[dataColumn1] = gridRow.Cells[dataColumn1.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(dr);
            }
        }
        #endregion

        //--------------------------------------------------------------------
        #region mnu菜单事件
        public void SetSupplier()
        {
            DataTable dtInfo = null;
            lstSupplier.Clear();
            CPublicModel PublicM = null;
            try
            {
                PublicM = new CPublicModel();
                PublicM.GetSupplier(ref dtInfo);

                if (dtInfo != null && dtInfo.Rows.Count > 0)
                {
                    foreach (DataRow drTemp in dtInfo.Rows)
                    {
                        string[] strTemp = { drTemp["FName"].ToString(), drTemp["FNumber"].ToString(), drTemp["FItemID"].ToString() };
                        lstSupplier.Add(strTemp);
                    }
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true);
            }
            finally
            {
                dtInfo = null;
            }
        }
        #endregion

        public override CMenuCollection MenuLists { get { return mMenuList; } }


        protected override void WndProc(ref Message m)
        {
            // 看看是否是Windows消息
            switch (m.Msg)
            {
                case 0x2:// Destroy Message
                    {
                        #region 保存移动、隐藏、宽度设置
                        foreach (DataGridViewColumn col in ItemGrid.Columns)
                        {
                            m_CPurchaseReconciliationStyle.UpdateOneColSet(col.Name, col.Width, col.Visible, col.DisplayIndex + 10);
                        }
                        m_CPurchaseReconciliationStyle.ExeBatchUpdateSQL();
                        #endregion

                        #region 增加日志 退出  AP2001 采购对账
                        PublicFunction.WriteLog("AP2001", 3, MultiLanguage.LoadKDString("退出采购对账平台"));
                        #endregion
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        private void txtSupplier_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
                txtSupplier.Text = string.Empty;
                txtSupplier.Tag = null;
            }
        }
        #endregion

        //--------------------------------------------------------------------
        #region 菜单-功能
        public override void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
            btnSearch.Focus();
            switch (e.ClickedItem.Name)
            {
                case "mnuHelpDoc":
                    PublicFunction.ShowHelp(this, "APHelp", "_225.htm");
                    break;
                case "mnuViewBill":
                    CPSReconciliationModel.ViewK3Bill(ItemGrid, enumRecType);
                    this.Focus();
                    break;
                case "mnuView":
                    MessageBox.Show("mnuView");
                    break;
                case "mnuPreview":     //预览
                    Print(false);
                    break;
                case "mnuPrint":       //打印
                    PublicFunction common = new PublicFunction();
                    common.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("打印"), null);
                    Print(true);
                    timer1.Enabled = false;
                    break;
                case "mnuExport":      //引出内部数据
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.PURCHASE_RECONCILIATION, CRightsAccessMask.MASK_EXPORT))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true);
                        return;
                    }
                    if (PublicFunction.blnisExcelInstalled() == false)
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("当前系统没有发现可执行的Excel文件, 如需使用Excel功能请先安装Office"), true);
                        return;
                    }
                    ExcelExport Exp = new ExcelExport();
                    Exp.Export(ItemGrid, "");
                    Exp = null;
                    break;
                case "mnuConfirm":     //确认
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.PURCHASE_RECONCILIATION, CRightsAccessMask.MASK_CONFIRM))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true);
                        return;
                    }
                    btnSearch.Focus();
                    bool blnConfirmSuccess = true;
                    CPSReconciliationModel.ConfirmRecInfo(ItemGrid, enumRecType, ref blnConfirmSuccess);
                    if (blnConfirmSuccess)
                    {
                        ShowData(false, dicFilterTmp);
                    }
                    break;
                case "mnuUnConfirm":   //反确认
                    if (!PublicFunction.CheckRight(CRightsGroupID.AP_SYSTEM, CRightsObjectID.PURCHASE_RECONCILIATION, CRightsAccessMask.MASK_UNCONFIRM))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true);
                        return;
                    }
                    CPSReconciliationModel.CancelConfirmRecInfo(ItemGrid, enumRecType, ref bShowHint);
                    ShowData(false, dicFilterTmp);
                    break;
                case "mnuInAdjust":     //入库调整
                    PublicFunction common1 = new PublicFunction();
                    common1.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("外购入库单"), null);
                    CPSReconciliationModel.AdjustStockInOrOut(enumRecType, ItemGrid);
                    timer1.Enabled = false;
                    this.Focus();
                    break;
                case "mnuUpdateNullData":     //更新确认数据
                    CPSReconciliationModel.UpdateNullData(ItemGrid, enumRecType, cDefaultBackColor);
                    break;
                case "mnuBilling":     //开票
                    PublicFunction common2 = new PublicFunction();
                    common2.SetFormFocus(ref timer1, MultiLanguage.LoadKDString("购货发票"), null);
                    CPSReconciliationModel.Billing(enumRecType, ItemGrid);
                    timer1.Enabled = false;
                    this.Focus();
                    break;
                case "mnuFilter":      //过滤
                    frmPRFilter frm = new frmPRFilter();
                    frm.dicFilter = dicFilterTmp;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        dicFilterTmp = frm.dicFilter;
                        intRCType = frm.intRCType;
                        enumRecType = EnumReconType.Purchase;
                        if (intRCType == 1)
                        {
                            enumRecType = EnumReconType.Purchase;
                        }
                        else
                        {
                            if (intRCType == 5)
                            {//委外加工
                                enumRecType = EnumReconType.WW;
                            }
                            else
                            {//受托加工
                                enumRecType = EnumReconType.WWJG;
                            }
                        }
                        this.ItemGrid.Nodes.Clear();
                        this.ItemGrid.Rows.Clear();
                        this.ItemGrid.Columns.Clear();
                        InitialItemGridStyle();
                        NativeMethods.SetupTreeStyle(this.ItemGrid);
                        ItemGrid.AllowUserToOrderColumns = true;
                        ShowData(false, frm.dicFilter);
                    }
                    break;
                case "mnuShowHideCol":
                    frmVisble = new frmVisableColumn(m_GridColControl.CurrentHead);
                    frmVisble.ChangeVisible -= new ChangeVisibleHandler(frmVisble_ChangeVisible);
                    frmVisble.ChangeVisible += new ChangeVisibleHandler(frmVisble_ChangeVisible);
                    if (frmVisble.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        foreach (DataGridViewColumn col in ItemGrid.Columns)
                        {
                            m_CPurchaseReconciliationStyle.UpdateOneColSet(col.Name, col.Width, col.Visible, col.DisplayIndex + 10);
                        }
                        m_CPurchaseReconciliationStyle.ExeBatchUpdateSQL();
                    }
                    break;
                case "mnuBillingVAT":
                    //还原状态
                    MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Checked;
                    MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Unchecked;
                    CPSReconciliationModel.SaveBillingSettings(enumRecType,
                        CurrLoginInfo.UserID, "1");
                    break;
                case "mnuBillingNormal":
                    //还原状态
                    MenuLists.dicMenuObj["mnuBillingVAT"].CheckState = CheckState.Unchecked;
                    MenuLists.dicMenuObj["mnuBillingNormal"].CheckState = CheckState.Checked;

                    CPSReconciliationModel.SaveBillingSettings(enumRecType,
                        CurrLoginInfo.UserID, "0");
                    break;
                case "mnuRefresh":     //刷新
                    ShowData(false, dicFilterTmp);
                    break;
                case "mnuExit":        //退出
                    if (m_ctlCapitalMain == null)
                        this.ParentForm.Close();
                    else
                        SendMessage(new IntPtr((int)m_ctlCapitalMain.ucP), Win32.WM_CLOSE, 0, new IntPtr(0));
                    break;
            }
        }
        #endregion

        //--------------------------------------------------------------------
        #region 菜单-显示隐藏列
        private void frmVisble_ChangeVisible(Dictionary<string, bool> colSetting)
        {
            foreach (KeyValuePair<string, bool> pair in colSetting)
            {
                string key = pair.Key;
                bool Value = pair.Value;
                ItemGrid.Columns[key].Visible = Value;
            }
            DisplayAmtCol();
        }
        #endregion

        //--------------------------------------------------------------------
        #region 第一次加载数据
        /// <summary>
        /// 第一次加载数据
        /// </summary>
        public override void FisrtLoadData()
        {
            #region 增加日志 进入  AP2001 采购对账
            PublicFunction.WriteLog("AP2001", 1, MultiLanguage.LoadKDString("进入采购对账平台"));
            #endregion

            InitialItemGridStyle();
            NativeMethods.SetupTreeStyle(this.ItemGrid);
            ItemGrid.AllowUserToOrderColumns = true;
            ShowData(true, dicFilterTmp);
            //添加全选框
            addCheckBox = new CAddCheckBoxToDataGridView();
            addCheckBox.dgv = ItemGrid;
            addCheckBox.ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
            addCheckBox.iColumnIndex = ItemGrid.Columns["FSel"].Index;
            addCheckBox.AddFullSelect();
        }

        private void DisplayAmtCol()
        {
            if (!PublicFunction.CheckRight(CRightsGroupID.SCRM_STOCK_IN, CRightsObjectID.PURCHASE_RECEIPT,
                CRightsAccessMask.MASK_AMOUNT_VIEW))
            {
                bHasRightAmtView = false;
            }
            else
            {
                bHasRightAmtView = true;
            }
            foreach (DataGridViewColumn col in ItemGrid.Columns)
            {
                if ("FPurchasePrice".Equals(col.Name) || "FPurchaseAmount".Equals(col.Name)
                    || "FConfirmAmount".Equals(col.Name) || "FConfirmPrice".Equals(col.Name))
                {
                    if (bHasRightAmtView && col.Visible)
                    {
                        //用户有权限并且列设置中的可见为TRUE
                        col.Visible = true;
                    }
                    else
                    {
                        col.Visible = false;
                    }
                }
                if ("FConfirmQty".Equals(col.Name) || "FConfirmPrice".Equals(col.Name)
                    || "FConfirmAmount".Equals(col.Name))
                {
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                }
                if ("FSel".Equals(col.Name))
                {
                    col.Visible = true;
                }
            }
        }
        #endregion

        #region Designer生成的代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Kingdee.K3.FIN.ARAP.Capital.MainForm.ctlPurchaseReconciliation));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnF7 = new System.Windows.Forms.Button();
            this.cboBillingStatus = new System.Windows.Forms.ComboBox();
            this.lblBillingStatus = new System.Windows.Forms.Label();
            this.txtSupplier = new System.Windows.Forms.TextBox();
            this.btnClean = new System.Windows.Forms.Button();
            this.cboStatus = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblSupply = new System.Windows.Forms.Label();
            this.ItemGrid = new K3TreeGridView.K3TreeGrid();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(245)))), ((int)(((byte)(247)))));
            this.panel1.Controls.Add(this.btnF7);
            this.panel1.Controls.Add(this.cboBillingStatus);
            this.panel1.Controls.Add(this.lblBillingStatus);
            this.panel1.Controls.Add(this.txtSupplier);
            this.panel1.Controls.Add(this.btnClean);
            this.panel1.Controls.Add(this.cboStatus);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.lblSupply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1073, 54);
            this.panel1.TabIndex = 10;
            // 
            // btnF7
            // 
            this.btnF7.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7.Image = ((System.Drawing.Image)(resources.GetObject("btnF7.Image")));
            this.btnF7.Location = new System.Drawing.Point(153, 19);
            this.btnF7.Name = "btnF7";
            this.btnF7.Size = new System.Drawing.Size(17, 16);
            this.btnF7.TabIndex = 17;
            this.btnF7.UseVisualStyleBackColor = false;
            this.btnF7.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // cboBillingStatus
            // 
            this.cboBillingStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBillingStatus.FormattingEnabled = true;
            this.cboBillingStatus.Location = new System.Drawing.Point(529, 16);
            this.cboBillingStatus.Name = "cboBillingStatus";
            this.cboBillingStatus.Size = new System.Drawing.Size(95, 20);
            this.cboBillingStatus.TabIndex = 14;
            // 
            // lblBillingStatus
            // 
            this.lblBillingStatus.AutoSize = true;
            this.lblBillingStatus.Location = new System.Drawing.Point(464, 20);
            this.lblBillingStatus.Name = "lblBillingStatus";
            this.lblBillingStatus.Size = new System.Drawing.Size(59, 12);
            this.lblBillingStatus.TabIndex = 13;
            this.lblBillingStatus.Text = "开票状态:";
            // 
            // txtSupplier
            // 
            this.txtSupplier.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtSupplier.Location = new System.Drawing.Point(63, 16);
            this.txtSupplier.Name = "txtSupplier";
            this.txtSupplier.ReadOnly = true;
            this.txtSupplier.Size = new System.Drawing.Size(110, 21);
            this.txtSupplier.TabIndex = 12;
            this.txtSupplier.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSupplier_KeyPress);
            this.txtSupplier.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            // 
            // btnClean
            // 
            this.btnClean.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnClean.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClean.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnClean.Location = new System.Drawing.Point(791, 14);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(75, 30);
            this.btnClean.TabIndex = 11;
            this.btnClean.Text = "清除";
            this.btnClean.UseVisualStyleBackColor = false;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.FormattingEnabled = true;
            this.cboStatus.Location = new System.Drawing.Point(306, 16);
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(95, 20);
            this.cboStatus.TabIndex = 9;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSearch.Location = new System.Drawing.Point(710, 14);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 30);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(241, 20);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(59, 12);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "对账状态:";
            // 
            // lblSupply
            // 
            this.lblSupply.AutoSize = true;
            this.lblSupply.Location = new System.Drawing.Point(16, 20);
            this.lblSupply.Name = "lblSupply";
            this.lblSupply.Size = new System.Drawing.Size(41, 12);
            this.lblSupply.TabIndex = 0;
            this.lblSupply.Text = "供应商";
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
            this.ItemGrid.Location = new System.Drawing.Point(0, 54);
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
            this.ItemGrid.Size = new System.Drawing.Size(1073, 464);
            this.ItemGrid.TabIndex = 11;
            this.ItemGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.ItemGrid_CellBeginEdit);
            this.ItemGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ItemGrid_CellClick);
            this.ItemGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ItemGrid_CellEndEdit);
            this.ItemGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ItemGrid_CellMouseDown);
            // 
            // ctlPurchaseReconciliation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ItemGrid);
            this.Controls.Add(this.panel1);
            this.Name = "ctlPurchaseReconciliation";
            this.Size = new System.Drawing.Size(1073, 518);
            this.Load += new System.EventHandler(this.ctlPurchaseReconciliation_Load);
            this.Enter += new System.EventHandler(this.ctlPurchaseReconciliation_Enter);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cboStatus;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblSupply;
        private K3TreeGridView.K3TreeGrid ItemGrid;
        private Button btnClean;
        private TextBox txtSupplier;
        private ComboBox cboBillingStatus;
        private Label lblBillingStatus;
        private Button btnF7;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 返回信息
        /// </summary>
        DataTable dtResult;
        /// <summary>
        /// 菜单列表
        /// </summary>
        CMenuCollection mMenuList;
        /// <summary>
        /// 列显示筛选窗口
        /// </summary>
        frmVisableColumn frmVisble;
        /// <summary>
        /// 默认背景色
        /// </summary>
        Color cDefaultBackColor = new Color();
        /// <summary>
        /// 默认前景色
        /// </summary>
        Color cDefaultForeColor = new Color();
        #endregion
    }
}
