/*
 * Shows receivable collection plans in a tree grid and runs collection actions on the selected
 * bills. ShowData adds one node per plan detail. Only a bill's first row gets the visible bill
 * cells, an editable amount and a real checkbox, while hidden cells such as BillNoHide,
 * SelectedHide and ExchangeRateHide are filled on every row. The click and header-checkbox
 * handlers select whole bills, and the edit handlers keep amounts within the planned limit. The
 * collection, refund, bill, write-off and plan-change actions lock plan details with BeginMutex,
 * release the granted locks with CommitTask in finally and then reload. FisrtLoadData must run
 * after the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.FIN.ARAP.Capital.UserStyles;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
using Kingdee.K3.COMMON.Utils;
using System.Reflection;
using Kingdee.K3.COMMON.Const;
using Kingdee.K3.COMMON.Excel;
using Kingdee.K3.FinARAP.Invoice;
using System.Text.RegularExpressions;
using KFO;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// 销售收款平台
    /// </summary>
    public class ctlSalesCollection : ctlCapitalPlatform
    {
        #region "字段定义"
        /// <summary>
        /// 统一的Grid样式
        /// </summary>
        private CGridColControl m_GridColControl = new CGridColControl();
        /// <summary>
        /// GRID样式
        /// </summary>
        private CSalesCollectionStyle m_CSalesCollectionStyle = null;
        /// <summary>
        /// 单据动态列开始为 255
        /// </summary>
        private int DateColStartIndex = 255;
        /// <summary>
        /// 服务器时间
        /// </summary>
        private DateTime m_ServerDate = DateTime.Now.Date;
        /// <summary>
        /// 列显示隐藏窗体
        /// </summary>
        private frmVisableColumn frmVisble;
        /// <summary>
        /// 菜单工具栏
        /// </summary>
        public MenuStrip menustrip=null;
        /// <summary>
        /// 首次进入时，加载过滤方案
        /// </summary>
        private Dictionary<string, string> dicFilterTmp = null;
        /// <summary>
        /// 默认选中的收款类型
        /// </summary>
        private string strCollectionType = "ARCollection";
        /// <summary>
        /// 帐套本位币ID 
        /// </summary>
        private string strBWBID = "1";
        /// <summary>
        /// 帐套本位币小数位数
        /// </summary>
        private string strScale = "2";
        /// <summary>
        /// 默认单据背景色
        /// </summary>
        private Color colorDefaultSelected = Color.FromArgb(198, 231, 255);
        /// <summary>
        /// Grid行数
        /// </summary>
        private int Counts = 0;
        /// <summary>
        /// Helper for the header select-all checkbox. It is created only at the end of
        /// FisrtLoadData, after the first ShowData call, so ShowData tests it for null before
        /// clearing the box. Its CheckedChanged event is handled by ckBox_CheckedChanged, which
        /// applies the box state to every row.
        /// </summary>
        private CAddCheckBoxToDataGridView addCheckBox = null;
        /// <summary>
        /// 精度表
        /// </summary>
        private List<Dictionary<string, string>> lstScale = null;
        /// <summary>
        /// 选择行数组
        /// </summary>
        public List<int> lstSelRows = new List<int>();
        /// <summary>
        /// 金税接口
        /// </summary>
        private ARInvInterface invoiceCom = null;
        /// <summary>
        /// 选中的单据号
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
        /// 最大值
        /// </summary>
        private decimal decMax = 999999999999.9999999999m;
        /// <summary>
        /// 最小值
        /// </summary>
        private decimal decMin = -999999999999.9999999999m;
        /// <summary>
        /// 修改前的金额
        /// </summary>
        private decimal decAmountForOld = 0m;
        /// <summary>
        /// 编辑前的金额
        /// </summary>
        private decimal decAmountForHide = 0m;
        /// <summary>
        /// 菜单集合
        /// </summary>
        private CMenuCollection mMenuList = null;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ctlCapitalMain"></param>
        public ctlSalesCollection(ctlCapitalMain ctlCapitalMain)
        {
            // InitializeComponent runs first because every later step in the constructor reads or
            // wires designer controls such as ItemGrid, txtCustom and the two combo boxes.
            InitializeComponent();
            // The host control is kept for the Exit action. Exit posts a close message to the
            // host's panel handle, or closes the parent form when this field is null.
            this.m_ctlCapitalMain = ctlCapitalMain;
            // Each caption is passed through MultiLanguage.LoadKDString once, replacing the
            // literal text set in InitializeComponent.
            SetControlMultiLanguage();            
            // The names given in CreateMenuList are the names that MenuClick switches on and the
            // keys that GetSetting, getMerType and MenuClick later look up in
            // MenuLists.dicMenuObj. Renaming an item there means renaming it in all of those
            // places.
            CreateMenuList();
            //由于窗体上的Grid是K3TreeGridView控件，所以不能直接在Locaitonchaned事件中做网格移动设置，每次Location变化开始重排，直接替换为点击事件
            //由原来的CellClick替换为CellValueChanged
            this.ItemGrid.CellValueChanged += ItemGrid_CellValueChanged;
            // CellBeginEdit stores the pre-edit amount in decAmountForOld, and CellValueChanged
            // writes that value back whenever an entry fails a check. The two handlers work as a
            // pair and must stay registered together.
            this.ItemGrid.CellBeginEdit += ItemGrid_CellBeginEdit;

            //重定义Grid的CellClick事件，主要针对是否选中
            this.ItemGrid.CellClick += ItemGrid_CellClick;
            //K3TreeGrid的一些默认属性设置
            ItemGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ItemGrid.EnableHeadersVisualStyles = false; //使用自定义的Grid样式
            ItemGrid.RowsDefaultCellStyle.SelectionBackColor = Color.LightGreen;  //设置选中数据的颜色
            ItemGrid.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            // Column reordering starts enabled, and ItemGrid_CellMouseDown turns it off while a
            // frozen column is pressed. The calls that follow fill the currency and item-class
            // combos and the four cached item lists. ShowData reads the selected combo items and
            // the F7 handlers read the cached lists, so these calls must finish before the first
            // load.
            ItemGrid.AllowUserToOrderColumns = true;            
            //注册K3TreeGrid的文本框的按键事件
            txtCustom.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            //获取币别
            GetCurrency();
            //获取本位币
            GetLocalCurrency();
            //设置核算项目类型
            SetItemClassType();
            //获取精度信息表
            GetExchangeRateScale();
            //获取供应商核算项目信息
            SetSupplier();
            //获取部门核算项目信息
            SetDepartment();
            //获取职员核算项目信息
            SetEmployee();
            //获取客户核算项目信息
            SetCustomer();
            //实例化过滤方案集合
            dicFilterTmp = new Dictionary<string, string>();
        }
        /// <summary>
        /// Handles row clicks for selection. SelectedHide is the flag every action reads, and it is
        /// set on all rows of a bill. The visible Selected checkbox is set only on the bill's first
        /// row. Selected rows turn light grey, and deselected rows return to the colour stored in
        /// their node Tag.
        /// </summary>
        private void ItemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row come with a row index of -1 and change nothing.
            if (e.RowIndex < 0)
                return;
            // iRows is read once. The loops below walk every grid row, so a click costs time in
            // proportion to the grid size. The Shift path also makes an extra full pass for each
            // selected row.
            int iRows = ItemGrid.Rows.Count;
            // With Shift held, the selection is rebuilt from ItemGrid.SelectedRows rather than
            // toggled. Bills that were ticked earlier but are not among the grid's selected rows
            // end up cleared.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                //shift加选模式
                //将原来点击的选中都清除
                for (int i = 0; i < iRows; i++)
                {
                    // Only the first row of a bill has a BillNo and a real checkbox. Continuation
                    // rows had their Selected cell turned into a blank text cell, so only the
                    // hidden flag is set on them.
                    if (ItemGrid.Rows[i].Cells["BillNo"].Value != null && !string.IsNullOrEmpty(ItemGrid.Rows[i].Cells["BillNo"].Value.ToString()))
                    {
                        ItemGrid.Rows[i].Cells["Selected"].Value = false;
                    }
                    ItemGrid.Rows[i].Cells["SelectedHide"].Value = false;
                    // Every row is reset to its alarm colour from the node Tag before the current
                    // selection is applied again. Rows and Nodes are indexed the same way here.
                    ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(ItemGrid.Nodes[i].Tag.ToString()));

                }
                //获取选中行数
                int rowcount = ItemGrid.SelectedRows.Count;
                // When SelectedRows is empty, the Shift path ends after the reset above and every
                // bill is left unselected.
                if (rowcount > 0)
                {
                    for (int i = 0; i < rowcount; i++)
                    {
                        if (ItemGrid.SelectedRows[i].Cells["BillNo"].Value != null && !string.IsNullOrEmpty(ItemGrid.SelectedRows[i].Cells["BillNo"].Value.ToString()))
                        {
                            ItemGrid.SelectedRows[i].Cells["Selected"].Value = true;
                        }
                        ItemGrid.SelectedRows[i].Cells["SelectedHide"].Value = true;
                        // Light grey marks a selected row. The normal click path and the header
                        // checkbox use the same colour, so all three paths look alike.
                        ItemGrid.SelectedRows[i].DefaultCellStyle.BackColor = Color.LightGray;
                        //取出单据的全部行，进行同单据变色
                        bool blnFirst = true;
                        // Every row whose hidden bill number matches the selected row is marked as
                        // well, so selecting any row of a bill selects the whole bill. blnFirst
                        // limits the Selected write to the first match.
                        for (int prow = 0; prow < iRows; prow ++)
                        {
                            // Rows are matched by the hidden bill number, which is filled on every
                            // row. The visible BillNo is filled only on a bill's first row.
                            if (ItemGrid.Rows[prow].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[ItemGrid.SelectedRows[i].Cells["BillNo"].RowIndex].Cells["BillNoHide"].Value.ToString())
                            {
                                if (blnFirst)
                                {
                                    ItemGrid.Rows[prow].Cells["Selected"].Value = true;
                                    blnFirst = false;
                                }
                                ItemGrid.Rows[prow].Cells["SelectedHide"].Value = true;
                                ItemGrid.Rows[prow].DefaultCellStyle.BackColor = Color.LightGray;
                            }
                        }
                    }
                }
            }
            else
            {
                //正常点击,当前点击行的CheckBox置为选中,并改变显示，后续行改变为相同
                bool blnSelect = !Util.DBBool(ItemGrid.Rows[e.RowIndex].Cells["SelectedHide"].Value, false);
                // blnSelect inverts the clicked row's hidden flag, with false as the fallback for
                // a null value, so a first click selects and a second click deselects. blnFirst
                // below gives the Selected value only to the first matching row, which is the one
                // that kept a checkbox.
                bool blnFirst = true;
                for (int i = 0; i < iRows; i++)
                {
                    // Every row that shares the clicked row's BillNoHide takes the same state.
                    // Rows are matched on the bill number alone.
                    if (ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[e.RowIndex].Cells["BillNoHide"].Value.ToString())
                    {
                        if (blnFirst)
                        {
                            ItemGrid.Rows[i].Cells["Selected"].Value = blnSelect;
                            blnFirst = false;
                        }
                        ItemGrid.Rows[i].Cells["SelectedHide"].Value = blnSelect;
                        // Deselection parses the node Tag with int.Parse. This works because
                        // ShowData stores either the white ARGB value or the alarm FColor text
                        // there. Rows and Nodes are indexed the same way here.
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = blnSelect ? Color.LightGray : Color.FromArgb(int.Parse(ItemGrid.Nodes[i].Tag.ToString())); ;
                    }
                }
                // The current cell is moved after the toggle so that the clicked row's colour is
                // drawn. It goes to the amount column when that column is visible and to the row
                // number otherwise.
                if (ItemGrid.Columns["PlanSCAmountFor"].Visible)
                {
                    ItemGrid.CurrentCell = ItemGrid["PlanSCAmountFor", e.RowIndex];
                }
                else
                {
                    // FRowIndex always exists at this point because ShowData recreates it on every
                    // load, so it is used when the amount column is hidden.
                    ItemGrid.CurrentCell = ItemGrid["FRowIndex", e.RowIndex];
                }
            }
        }
        /// <summary>
        /// Remembers the amount before an edit, so an entry that is invalid or out of range can be
        /// rolled back to it. A null cell counts as 0.
        /// </summary>
        private void ItemGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            //获取选择前的金额信息
            if (ItemGrid.Columns[e.ColumnIndex].Name == "PlanSCAmountFor")
            {
                // Only the amount column's starting value is recorded. Edits to other columns
                // leave decAmountForOld unchanged.
                if (ItemGrid.Rows[e.RowIndex].Cells["PlanSCAmountFor"].Value != null)
                {
                    // decimal.TryParse with its default number style accepts group separators, so
                    // an N-formatted value such as 1,234.50 is stored as 1234.50. Text it cannot
                    // read leaves 0.
                    decimal.TryParse(ItemGrid.Rows[e.RowIndex].Cells["PlanSCAmountFor"].Value.ToString(), out  decAmountForOld);
                }
                else
                {
                    decAmountForOld = 0;
                }
            }
        }
        /// <summary>
        /// Checks an edited amount in this order: allowed characters, then the decimal range, then
        /// the sign and limit taken from PlanSCAmountForHide. It also recalculates PlanSCAmount.
        /// Setting a cell's Value raises CellValueChanged again, so each rolled-back or reset value
        /// goes through this same handler once more.
        /// </summary>
        private void ItemGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The row is looked up before the column test, so this line runs for every changed
            // cell in the grid, not only for amount edits.
            DataGridViewRow row = ItemGrid.Rows[e.RowIndex];
            if (ItemGrid.Columns[e.ColumnIndex].Name == "PlanSCAmountFor")
            {
                // An edit is checked only when both the new value and the planned limit are
                // present. The hidden limit is empty on no row that the load filled.
                if (row.Cells["PlanSCAmountFor"].Value == null || row.Cells["PlanSCAmountForHide"].Value == null)
                    return;
                //金额正则判断
                if (!CommonInvalid.IVNormalAmount(row.Cells["PlanSCAmountFor"].Value.ToString(), true, true))
                {
                    // A failed amount check restores the old value but does not return. The
                    // character check below then runs on the restored value, which is plain
                    // decimal text without group separators.
                    row.Cells["PlanSCAmountFor"].Value = decAmountForOld;
                }

                // After the amount check, only digits, "." and "-" may remain. Formatted values
                // with group separators, such as "1,000.00", fail here and are rolled back.
                Regex regex = new Regex("^[0-9.-]*$");
                // Example: "12a" fails here and is rolled back with a message. "1.2.3" passes this
                // pattern but fails decimal.Parse below and is rolled back silently in the catch.
                if (!regex.Match(row.Cells["PlanSCAmountFor"].Value.ToString()).Success)
                {
                    row.Cells["PlanSCAmountFor"].Value = decAmountForOld;
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Warning);
                    return;
                }
                decimal dcm = 0m;
                try
                {
                    // decimal.Parse with the default style also accepts a trailing minus, so "5-"
                    // passes the pattern above and is read as -5. A value beyond the decimal
                    // type's own range throws and lands in the catch.
                    dcm = decimal.Parse(row.Cells["PlanSCAmountFor"].Value.ToString());

                    // Values outside ±999999999999.9999999999 are rolled back to the pre-edit
                    // amount but do not return. The code below then works on the restored value.
                    if (dcm > decMax)
                    {
                        row.Cells["PlanSCAmountFor"].Value = decAmountForOld;
                    }
                    if (dcm < decMin)
                    {
                        row.Cells["PlanSCAmountFor"].Value = decAmountForOld;
                    }
                }
                catch (Exception)
                {
                    // A value that cannot be parsed is rolled back silently, and the rest of the
                    // handler is skipped.
                    row.Cells["PlanSCAmountFor"].Value = decAmountForOld;
                    return;
                }
                // The amount is parsed again because the steps above may have replaced the cell
                // value.
                dcm = decimal.Parse(row.Cells["PlanSCAmountFor"].Value.ToString());
                // The local amount is written before the limit checks. When a check below resets
                // the amount, the change event is raised again and this step runs once more with
                // the reset value.
                if (row.Cells["PlanSCAmountFor"].Value != null && row.Cells["PlanSCAmountFor"].Value.ToString() != "")
                {
                    // The local amount is the entered amount times the visible exchange rate. For
                    // example, 100 at a rate of 6.5 gives 650.
                    row.Cells["PlanSCAmount"].Value = dcm * decimal.Parse(row.Cells["ExchangeRate"].Value.ToString());
                    // The hidden plan amount is N-formatted text such as 1,500.00. TryParse's
                    // default style accepts the separator and gives 1500.
                    decimal.TryParse(row.Cells["PlanSCAmountForHide"].Value.ToString(), out decAmountForHide);
                    // The sign of the planned amount sets the allowed range. For a positive plan
                    // P, the entry must be between 0 and P. For a negative plan, it must be
                    // between the plan and 0. An entry with the wrong sign is reset to the plan
                    // amount without a message, and an entry past the plan is reset to the plan
                    // amount with a warning.
                    if (decAmountForHide >= 0)
                    {
                        // Example with a plan of 500: an entry of -20 becomes 500 without a
                        // message, an entry of 600 becomes 500 with a warning, and 300 is kept. A
                        // plan of exactly 0 also takes this branch, so any positive entry there is
                        // over the limit.
                        if (dcm < 0m)
                        {
                            row.Cells["PlanSCAmountFor"].Value = decAmountForHide;
                            return;
                        }
                        if (dcm > decAmountForHide)
                        {
                            // The plan amount fills the %1 placeholder through LoadResFormat, so
                            // the warning names the limit.
                            PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("本期收款金额不能大于%1，请重新录入本期收款金额。", decAmountForHide), true, MessageBoxIcon.Warning);
                            row.Cells["PlanSCAmountFor"].Value = decAmountForHide;
                        }
                    }
                    else
                    {
                        // Example with a plan of -500: an entry of 20 becomes -500 without a
                        // message, an entry of -600 becomes -500 with a warning, and -300 is kept.
                        if (dcm > 0m)
                        {
                            row.Cells["PlanSCAmountFor"].Value = decAmountForHide;
                            return;
                        }
                        if (dcm < decAmountForHide)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("本期收款金额不能小于%1，请重新录入本期收款金额。", decAmountForHide), true, MessageBoxIcon.Warning);
                            row.Cells["PlanSCAmountFor"].Value = decAmountForHide;
                        }
                    }
                }
            }
        }
        #region "方法定义"
        /// <summary>
        /// 设置界面语言
        /// </summary>
        private void SetControlMultiLanguage()
        {
            // The six captions are set here, once, from the constructor, before any data is
            // loaded.
            lblItemType.Text = MultiLanguage.LoadKDString("核算项目类别:");
            lblItem.Text = MultiLanguage.LoadKDString("核算项目:");
            lblDate.Text = MultiLanguage.LoadKDString("应收截止日期:");
            btnSearch.Text = MultiLanguage.LoadKDString("查询");
            btnEmpty.Text = MultiLanguage.LoadKDString("清除");
            lblCurrency.Text = MultiLanguage.LoadKDString("币别:");
        }
        #region "核算项目按钮"
        /// <summary>
        /// The F7 button and the F7 key both open the base-data picker for the chosen item class.
        /// The returned numbers are mapped through the cached lists into display names (Text) and
        /// item IDs (Tag). The IDs in Tag become the CustomID filter in ShowData.
        /// </summary>
        private void btnF7_Click(object sender, EventArgs e)
        {
            // lstList starts empty and is replaced below by one of the cached lists. The picker
            // still opens for a class code that has no list, but then no returned number can be
            // mapped.
            List<string[]> lstList = new List<string[]>();
            TextBox txtbox = sender as TextBox;
            Button btnF7 = sender as Button;
            int icboItemClassID = 1;
            // The selected combo item's Value is the class code added by SetItemClassType. Index 0
            // has the value "0", but cboItemClassID_SelectedIndexChanged disables and hides the F7
            // button while it is selected.
            icboItemClassID = Convert.ToInt32(((ComboBoxItem)cboItemClassID.SelectedItem).Value);
            string temp = string.Empty;
            // Whatever control raised the click, the results always go to txtCustom.
            txtbox = txtCustom;
            // Item class values 1, 2, 3 and 8 match the entries that SetItemClassType adds. Any
            // other value leaves lstList empty, so nothing is mapped.
            switch (icboItemClassID)
            {
                case 1:
                    lstList = lstCustomer;
                    break;
                case 2:
                    lstList = lstDepartment;
                    break;
                case 3:
                    lstList = lstEmployee;
                    break;
                case 8:
                    lstList = lstSupplier;
                    break;
            }
            // The picker is built for the selected class code, and its other three arguments are
            // fixed. A null or empty result leaves the text box and its Tag unchanged, so
            // cancelling the picker keeps the previous choice.
            BaseInfoLookUp lookUp = new BaseInfoLookUp(icboItemClassID, 210, string.Empty, 1);
            var reStr = lookUp.InvokeF7();
            if (!string.IsNullOrEmpty(reStr))
            {
                // A new pick replaces the previous names and IDs instead of adding to them.
                txtbox.Text = string.Empty;
                txtbox.Tag = null;
                // The picker returns comma-separated numbers. Each number is matched against
                // column 1 of the cached entries (FNumber). Column 0 is the name and column 2 is
                // the item ID.
                string[] reStrArray = reStr.Split(new char[] { ',' });
                foreach (string number in reStrArray)
                {
                    foreach (string[] lst in lstList)
                    {
                        // Numbers are compared with string Equals, exactly and case-sensitively. A
                        // returned number with no cached entry adds nothing, and a number that
                        // appears twice in the cache is added twice.
                        if (number.Equals(lst[1]))
                        {
                            txtbox.Text = txtbox.Text + lst[0] + ",";
                            // Tag starts as null, and concatenating a null object with a string
                            // gives just the string, so the first ID gets no prefix. Example: item
                            // IDs 7 and 9 build "7,9," before the trim below.
                            txtbox.Tag = txtbox.Tag + lst[2] + ",";
                        }
                    }
                }
                // The trailing comma left by the concatenation loop is removed from both the text
                // and the tag.
                if (Util.DbString(txtbox.Text, "").Length > 0 && Util.DbString(txtbox.Text, "").LastIndexOf(',') == Util.DbString(txtbox.Text, "").Length - 1)
                {
                    // Example: "Alpha,Beta," becomes "Alpha,Beta". The Tag is trimmed the same way
                    // next.
                    txtbox.Text = txtbox.Text.Remove(txtbox.Text.Length - 1);
                }
                if (Util.DbString(txtbox.Tag, "").Length > 0 && Util.DbString(txtbox.Tag, "").LastIndexOf(',') == Util.DbString(txtbox.Tag, "").Length - 1)
                {
                    txtbox.Tag = Util.DbString(txtbox.Tag, "").Remove(Util.DbString(txtbox.Tag, "").Length - 1);
                }
            }
        }
        /// <summary>
        /// Does the same lookup as btnF7_Click, started by releasing F7 in a text box. The
        /// constructor registers it only on txtCustom. For any other text box lstList stays empty
        /// and nothing is mapped.
        /// </summary>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData includes the modifier keys, so Shift+F7 or Ctrl+F7 does not open the picker.
            if (e.KeyData == Keys.F7)
            {
                List<string[]> lstList = new List<string[]>();
                TextBox txtbox = sender as TextBox;
                int icboItemClassID = 1;
                // The class code is read when the key is released, so a class changed just before
                // pressing F7 takes effect.
                icboItemClassID = Convert.ToInt32(((ComboBoxItem)cboItemClassID.SelectedItem).Value);
                string temp = string.Empty;
                if (txtbox.Name == "txtCustom")
                {
                    switch (icboItemClassID)
                    {
                        case 1:
                            lstList = lstCustomer;
                            break;
                        case 2:
                            lstList = lstDepartment;
                            break;
                        case 3:
                            lstList = lstEmployee;
                            break;
                        case 8:
                            lstList = lstSupplier;
                            break;
                    }
                }
                // The picker gets the same arguments as in btnF7_Click, so both paths return the
                // same kind of comma-separated numbers.
                BaseInfoLookUp lookUp = new BaseInfoLookUp(icboItemClassID, 210, string.Empty, 1);
                var reStr = lookUp.InvokeF7();
                if (!string.IsNullOrEmpty(reStr))
                {
                    // As with the button, a new pick replaces the previous text and IDs in the
                    // text box that raised the key.
                    txtbox.Text = string.Empty;
                    txtbox.Tag = null;
                    string[] reStrArray = reStr.Split(new char[] { ',' });
                    foreach (string number in reStrArray)
                    {
                        foreach (string[] lst in lstList)
                        {
                            // Each returned number is matched against column 1 of the cached
                            // entries. Column 0 supplies the name shown, and column 2 supplies the
                            // item ID kept in Tag.
                            if (number.Equals(lst[1]))
                            {
                                txtbox.Text = txtbox.Text + lst[0] + ",";
                                txtbox.Tag = txtbox.Tag + lst[2] + ",";
                            }
                        }
                    }
                    // The trailing comma left by the loop is trimmed from the text and then from
                    // the Tag, as in btnF7_Click.
                    if (Util.DbString(txtbox.Text, "").Length > 0 && Util.DbString(txtbox.Text, "").LastIndexOf(',') == Util.DbString(txtbox.Text, "").Length - 1)
                    {
                        txtbox.Text = txtbox.Text.Remove(txtbox.Text.Length - 1);
                    }
                    if (Util.DbString(txtbox.Tag, "").Length > 0 && Util.DbString(txtbox.Tag, "").LastIndexOf(',') == Util.DbString(txtbox.Tag, "").Length - 1)
                    {
                        txtbox.Tag = Util.DbString(txtbox.Tag, "").Remove(Util.DbString(txtbox.Tag, "").Length - 1);
                    }
                }
            }
        }
        #endregion 

        #region "菜单设置"
        /// <summary>
        /// 创建菜单对象。
        /// </summary>
        private void CreateMenuList()
        {
            // Builds the menu and toolbar definitions as one flat collection. Each CMenuButton
            // gets an ID, the item name that MenuClick switches on, a localized caption, an item
            // type and, last, the ID of the entry it is nested under in this list, with -1 for
            // top-level entries. The indentation below mirrors that nesting.
            mMenuList = new CMenuCollection();
            #region 菜单定义
            // File menu, ID 1: preview, print, export and exit.
            mMenuList.Add(new CMenuButton(1, "File", MultiLanguage.LoadKDString("文件"), EnumMenuType.MenuButton, -1));
                mMenuList.Add(new CMenuButton(14, "Preview", MultiLanguage.LoadKDString("预览"), EnumMenuType.MenuButton, 1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
                mMenuList.Add(new CMenuButton(15, "Print", MultiLanguage.LoadKDString("打印"), EnumMenuType.MenuButton, 1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
                mMenuList.Add(new CMenuButton(16, "Export", MultiLanguage.LoadKDString("引出内部数据"), EnumMenuType.MenuButton, 1));
                mMenuList.Add(new CMenuButton(111, "Exit", MultiLanguage.LoadKDString("退出"), EnumMenuType.MenuButton, 1) { ImageKey = "Exit.ico" });
            // Edit menu, ID 2: the actions that work on the selected bills, plus the invoice and
            // alarm settings.
            mMenuList.Add(new CMenuButton(2, "Edit", MultiLanguage.LoadKDString("编辑"), EnumMenuType.MenuButton, -1));
                mMenuList.Add(new CMenuButton(22, "Collect", MultiLanguage.LoadKDString("收款"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_mianzhidingyi.ico" });
                mMenuList.Add(new CMenuButton(23, "Refund", MultiLanguage.LoadKDString("退款"), EnumMenuType.MenuButton, 2));
                mMenuList.Add(new CMenuButton(24, "Bill", MultiLanguage.LoadKDString("票据"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_dan_ju.ico" });
                mMenuList.Add(new CMenuButton(25, "Writeoff", MultiLanguage.LoadKDString("核销"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_hexiao.ico" });
                mMenuList.Add(new CMenuButton(26, "CuiShou", MultiLanguage.LoadKDString("催收"), EnumMenuType.MenuButton, 2) { ImageKey = "SendEmail.ico", ToolTip = MultiLanguage.LoadKDString("催收") });
                mMenuList.Add(new CMenuButton(27, "PlanChange", MultiLanguage.LoadKDString("计划调整"), EnumMenuType.MenuButton, 2) { ImageKey = "Modify.ico" });
                mMenuList.Add(new CMenuButton(21, "Ensureinvoice", MultiLanguage.LoadKDString("税控发票"), EnumMenuType.MenuButton, 2) { ImageKey = "cs_dengjipinguanli.ico" });
                mMenuList.Add(new CMenuButton(29, "invoiceSetting", MultiLanguage.LoadKDString("开票设置"), EnumMenuType.MenuButton, 2));
                    // The two check items under ID 29 hold the invoice merge choices. getMerType
                    // reads them, MenuClick flips and saves them, and GetSetting restores them
                    // under the keys invoicePrice and invoiceModel.
                    mMenuList.Add(new CMenuButton(291, "invoicePrice", MultiLanguage.LoadKDString("单价不一致允许合并"), EnumMenuType.MenuCheckBox, 29));
                    mMenuList.Add(new CMenuButton(292, "invoiceModel", MultiLanguage.LoadKDString("规格不一致允许合并"), EnumMenuType.MenuCheckBox, 29));
                mMenuList.Add(new CMenuButton(28, "AlarmSetting", MultiLanguage.LoadKDString("预警设置"), EnumMenuType.MenuButton, 2));
            // View menu, ID 3: list, log and report viewers, refresh, filter and column
            // visibility.
            mMenuList.Add(new CMenuButton(3, "View", MultiLanguage.LoadKDString("查看"), EnumMenuType.MenuButton, -1));
                mMenuList.Add(new CMenuButton(32, "mnuViewBill", MultiLanguage.LoadKDString("单据查看"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(33, "SaleCollView", MultiLanguage.LoadKDString("收款查看"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(34, "BillView", MultiLanguage.LoadKDString("票据查看"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(35, "CheckRecordView", MultiLanguage.LoadKDString("核销记录查看"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(36, "ARSumReportView", MultiLanguage.LoadKDString("应收汇总表查看"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(37, "mnuSendReport", MultiLanguage.LoadKDString("发送报告"), EnumMenuType.MenuButton, 3));
                mMenuList.Add(new CMenuButton(38, "toolRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.MenuButton, 3) { ImageKey = "Refresh.ico" });
                mMenuList.Add(new CMenuButton(39, "toolFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.MenuButton, 3) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
                mMenuList.Add(new CMenuButton(316, "ShowHideCol", MultiLanguage.LoadKDString("显示/隐藏列"), EnumMenuType.MenuButton, 3));
            // Option menu, ID 4. ARCollection and CashCollection work as a pair: MenuClick and
            // GetSetting always check one and uncheck the other.
            mMenuList.Add(new CMenuButton(4, "Option", MultiLanguage.LoadKDString("选项"), EnumMenuType.MenuButton, -1));
                mMenuList.Add(new CMenuButton(41, "SalesCollections", MultiLanguage.LoadKDString("收款"), EnumMenuType.MenuButton, 4));
                    // Only ARCollection gets the extra true argument, which matches the field
                    // default strCollectionType = "ARCollection".
                    mMenuList.Add(new CMenuButton(411, "ARCollection", MultiLanguage.LoadKDString("应收系统收款"), EnumMenuType.MenuCheckBox, 41, true));
                    mMenuList.Add(new CMenuButton(412, "CashCollection", MultiLanguage.LoadKDString("现金系统收款"), EnumMenuType.MenuCheckBox, 41));
            mMenuList.Add(new CMenuButton(5, "Help", MultiLanguage.LoadKDString("帮助"), EnumMenuType.MenuButton, -1));
                // F1 is attached to the help entry as its shortcut key.
                mMenuList.Add(new CMenuButton(51, "HelpDoc", MultiLanguage.LoadKDString("帮助手册"), EnumMenuType.MenuButton, 5) { ShortKey = Keys.F1, ImageKey = "bangzhumulu.ico" });

            //工具栏按钮定义
            mMenuList.Add(new CMenuButton(91, "toolFilter", MultiLanguage.LoadKDString("过滤"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_guolv.ico", ToolTip = MultiLanguage.LoadKDString("过滤") });
            mMenuList.Add(new CMenuButton(92, "Collect", MultiLanguage.LoadKDString("收款"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_mianzhidingyi.ico" });
            mMenuList.Add(new CMenuButton(93, "Bill", MultiLanguage.LoadKDString("票据"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_dan_ju.ico" });
            mMenuList.Add(new CMenuButton(-24, "Writeoff", MultiLanguage.LoadKDString("核销"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_hexiao.ico" });
            mMenuList.Add(new CMenuButton(-26, "PlanChange", MultiLanguage.LoadKDString("计划调整"), EnumMenuType.ToolButton, -1) { ImageKey = "Modify.ico" });
            mMenuList.Add(new CMenuButton(-25, "CuiShou", MultiLanguage.LoadKDString("催收"), EnumMenuType.ToolButton, -1) { ImageKey = "SendEmail.ico", ToolTip = MultiLanguage.LoadKDString("催收") });
            mMenuList.Add(new CMenuButton(-21, "Ensureinvoice", MultiLanguage.LoadKDString("税控发票"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_dengjipinguanli.ico" });
            // EleInvoice and PaperInvoice exist only as toolbar buttons. Each branch checks its
            // own right before calling makeoutInvoice.
            mMenuList.Add(new CMenuButton(-2101, "EleInvoice", MultiLanguage.LoadKDString("电子发票"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_dan_ju.ico" });
            mMenuList.Add(new CMenuButton(-210, "PaperInvoice", MultiLanguage.LoadKDString("纸质发票"), EnumMenuType.ToolButton, -1) { ImageKey = "cs_ye_mian.ico" });
            // CapMonitor and toolLianCha are also toolbar-only entries.
            mMenuList.Add(new CMenuButton(-211, "CapMonitor", MultiLanguage.LoadKDString("资金预测"), EnumMenuType.ToolButton, -1) { ImageKey="cs_yuce.ico"});
            mMenuList.Add(new CMenuButton(-311, "toolLianCha", MultiLanguage.LoadKDString("联查"), EnumMenuType.ToolButton, -1) { ImageKey="cs_lian_cha.ico"});
            mMenuList.Add(new CMenuButton(94, "Preview", MultiLanguage.LoadKDString("预览"), EnumMenuType.ToolButton, -1) { ImageKey = "PrintPreview.ico", ToolTip = MultiLanguage.LoadKDString("预览") });
            mMenuList.Add(new CMenuButton(95, "Print", MultiLanguage.LoadKDString("打印"), EnumMenuType.ToolButton, -1) { ImageKey = "Print.ico", ToolTip = MultiLanguage.LoadKDString("打印") });
            mMenuList.Add(new CMenuButton(-38, "toolRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.ToolButton, -1) { ImageKey = "Refresh.ico" });
            mMenuList.Add(new CMenuButton(-111, "Exit", MultiLanguage.LoadKDString("退出"), EnumMenuType.ToolButton, -1) { ImageKey = "Exit.ico" });
            #endregion
        }

        /// <summary>
        /// 重写基类菜单属性
        /// </summary>
        public override CMenuCollection MenuLists
        {
            // Returns the collection built by CreateMenuList, which the constructor runs before
            // anything else reads this property.
            get { return mMenuList; }
        }
        #endregion

        /// <summary>
        /// 监听消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The grid layout is saved when the window handle is destroyed. Display indexes are
            // stored with an offset of 10, and the tax-disk interface is closed only if it was
            // ever opened.
            if (m.Msg == 2) // WM_DESTROY
            {
                //退出前将网格设置存储至DB
                foreach (DataGridViewColumn col in ItemGrid.Columns)
                {
                    // The DisplayIndex + 10 offset must match what the style class expects when it
                    // restores the layout. The same offset is used when visible columns change.
                    m_CSalesCollectionStyle.UpdateOneColSet(col.Name, col.Width, col.Visible, col.DisplayIndex + 10);
                }
                // Settings are gathered column by column through UpdateOneColSet and written by
                // one ExeBatchUpdateSQL call. The ShowHideCol action uses the same pair. This
                // needs m_CSalesCollectionStyle, which InitialItemGridStyle creates during
                // FisrtLoadData.
                m_CSalesCollectionStyle.ExeBatchUpdateSQL();
                // invoiceCom exists only after makeoutInvoice has created it, so the tax disk is
                // closed only when an invoice was started in this session.
                if (invoiceCom != null)
                    invoiceCom.closeTaxDisk();

                // Leaving the platform is logged to pair with the start entry written in
                // FisrtLoadData.
                PublicFunction.WriteLog("AR2000", 3, MultiLanguage.LoadKDString("退出销售收款平台"));
            }
            // base.WndProc runs for every message. For the destroy message it runs after the
            // saving above.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Reloads with the last filter scheme confirmed in the filter dialog. Before any filter is
        /// chosen, this is the empty dictionary made in the constructor. ShowData adds the panel
        /// conditions itself.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            ShowData(this.dicFilterTmp);            
        }

        /// <summary>
        /// 菜单处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // retCode receives results from lngInvalidSCAmount and the model calls, and a negative
            // value stops an action.
            long retCode = -1;
            // SelectedCount is reused. In CapMonitor it is the selected-row count. In the locking
            // actions it is the handle returned by BeginMutex, where a value above 0 means the
            // lock was granted.
            int SelectedCount = -1;
            // lstNetCtrl collects granted lock handles, which each action's finally block
            // releases. lstLockBillNo collects the DetailIDs whose lock was refused, and a single
            // entry there ends the action.
            List<long> lstNetCtrl = new List<long>();
            List<string> lstLockBillNo = new List<string>();
            PublicFunction publicFun;
            // Cases are picked by the clicked item's Name, so menu and toolbar items with the same
            // name run the same code. All cases share one scope, so a variable declared in one
            // case is visible in later cases.
            switch (e.ClickedItem.Name)
            {
              //文件菜单And 工具栏
                case "Preview":
                    // Preview and Print build the same table from the visible grid columns. Only
                    // the final PrintHelper call differs.
                    Print(false);
                    break;
                //打印
                case "Print":
                    publicFun = new PublicFunction();
                    // timerFocus is armed with the print caption before printing and disabled once
                    // Print returns.
                    publicFun.SetFormFocus(ref timerFocus, MultiLanguage.LoadKDString("打印"), null);
                    Print(true);
                   this.timerFocus.Enabled = false;
                    break;
                //引出内部数据
                case "Export":
                    // Export needs an installed spreadsheet application and stops with a warning
                    // when none is found.
                    if (!PublicFunction.blnisExcelInstalled())
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("当前系统没有发现可执行的Excel文件, 如需使用Excel功能请先安装Office"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    Kingdee.K3.COMMON.Excel.ExcelExport excelExport = new Kingdee.K3.COMMON.Excel.ExcelExport();
                    // The grid is exported as it stands, with an empty second argument.
                    excelExport.Export(ItemGrid, "");
                    excelExport = null;
                    break;

                //税控发票
                case "Ensureinvoice"://税控发票
                    // Ensureinvoice: every selected row is first checked for the two
                    // other-receivable bill types, which are refused. The rest are split by bill
                    // type into two lists of quoted InterIDs that are passed to the tax-invoice
                    // form. The invoice number and date shown come from the last selected row that
                    // has a BillNo.
                    if (Counts == 0)
                        return;
                    // strInterID and strBegInterID collect quoted InterIDs, each with a leading
                    // comma that is cut off before the lists go to the form.
                    string strInterID = "";
                    string strBegInterID = "";
                    //选中的单据行数组
                    List<int> lstSaleInvoice = new List<int>();
                    // strSelectedBillNo is a shared field that each action rebuilds for its log
                    // lines. Every selected row adds its bill number, so rows A, A and B give
                    // "A,A,B".
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstSaleInvoice.Add(j);
                            //用于记录发票都保存有哪些单据号
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        // Substring(1) drops the leading comma added by the loop.
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    //选中的单据数
                    int iInvSum = lstSaleInvoice.Count;
                    // With no selected rows the action ends without a message.
                    if (iInvSum <= 0)
                    {
                        return;
                    }
                    //添加日志
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", strSelectedBillNo));
                    
                    // iNowRow stays 0 when no selected row has a BillNo, and then row 0 supplies
                    // the invoice number and date shown.
                    int iNowRow = 0;
                    
                    //根据选中的单据编辑发票
                    for (int i = 0; i < iInvSum; i++)
                    {
                        //其他应收单不能录入税控发票信息
                        if ((ItemGrid.Rows[lstSaleInvoice[i]].Cells["ClassTypeID"].Value.ToString() == "1000021"
                            || ItemGrid.Rows[lstSaleInvoice[i]].Cells["ClassTypeID"].Value.ToString() == "1000520"))
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("其他应收单不能录入税控发票信息，请重新选择。"), true, MessageBoxIcon.Warning);
                            return;
                        }
                        // Only a bill's first row has a BillNo, so each bill adds one InterID.
                        // Later rows of the bill only take part in the type check above.
                        if (ItemGrid.Rows[lstSaleInvoice[i]].Cells["BillNo"].Value != null)
                        {
                            iNowRow = lstSaleInvoice[i];
                            //以单据org顺序标示 \已排序 \上一次录入的发票信息
                            if (ItemGrid.Rows[lstSaleInvoice[i]].Cells["ClassTypeID"].Value.ToString() == "1000000" || ItemGrid.Rows[lstSaleInvoice[i]].Cells["ClassTypeID"].Value.ToString() == "1000002")
                            {
                                // Example: InterIDs 5 and 8 build ",'5','8'", which Substring(1)
                                // turns into "'5','8'".
                                strInterID += ",'" + ItemGrid.Rows[iNowRow].Cells["InterID"].Value.ToString() + "'";
                            }
                            else
                            {
                                strBegInterID += ",'" + ItemGrid.Rows[iNowRow].Cells["InterID"].Value.ToString() + "'";
                            }
                        }
                    }
                    // The form gets both lists. Either one is left unset when it is empty.
                    frmEnsureInvoice frmEnsure = new frmEnsureInvoice();
                    if (!string.IsNullOrEmpty(strInterID))
                    {
                        frmEnsure.strInterID = strInterID.Substring(1);
                    }
                    if (!string.IsNullOrEmpty(strBegInterID))
                    {
                        frmEnsure.strBegInterID = strBegInterID.Substring(1);
                    }
                    // The invoice number and date are read from the last bill's first row. A null
                    // cell becomes an empty string.
                    frmEnsure.strInvNo = ItemGrid.Rows[iNowRow].Cells["EnsureInvoiceNo"].Value == null ? ""
                        : ItemGrid.Rows[iNowRow].Cells["EnsureInvoiceNo"].Value.ToString();
                    frmEnsure.strInvDate = ItemGrid.Rows[iNowRow].Cells["EnsureInvoiceDate"].Value == null ? ""
                        : ItemGrid.Rows[iNowRow].Cells["EnsureInvoiceDate"].Value.ToString();
                    // The same "R" value is passed to the alarm-setting form, the filter dialog,
                    // the write-off call and the alarm query in ShowData.
                    frmEnsure.strRP = "R";
                    //编辑税控发票，返回结果
                  
                    if (frmEnsure.ShowDialog() == DialogResult.OK)
                    {
                        // Only a confirmed dialog reloads the grid. Both outcomes are logged, as
                        // MODIFY or UNMODIFY.
                        ShowData(this.dicFilterTmp);
                        PublicFunction.WriteLog("AR2000", (int)LogType.MODIFY, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", strSelectedBillNo));
                    }
                    else
                    {
                        PublicFunction.WriteLog("AR2000", (int)LogType.UNMODIFY, MultiLanguage.LoadResFormat("税控发票-单据号码：%1", strSelectedBillNo));
                    }
                    break;
                //--对单据进行操作
                //电子发票
                case "EleInvoice":
                    // Electronic and paper invoices check different rights before both call
                    // makeoutInvoice. Only the type code passed in differs: "2" or "1".
                    if (!PublicFunction.CheckRight(101, 1205, 4194304))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有电子发票开票权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    // makeoutInvoice receives "2" here and "1" from the paper-invoice branch.
                    makeoutInvoice("2");
                    break;
                //纸质发票
                case "PaperInvoice":
                    if(!PublicFunction.CheckRight(101, 1205, 2870303))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有纸质发票开票权限！"), true, MessageBoxIcon.Warning);	
                        return;
                    }
                    makeoutInvoice("1");
                    break;
                #region 开票设置
	            case "invoicePrice":
		            // The menu object is fetched by name from dicMenuObj, so the name must match
		            // the one added in CreateMenuList.
		            ToolStripMenuItem invoicePriceMenu=this.MenuLists.dicMenuObj["invoicePrice"];
		            // The check state is flipped first and then read back for saving, so the saved
		            // value is the new state: "1" for checked and "0" for unchecked.
		            invoicePriceMenu.CheckState=(this.MenuLists.dicMenuObj["invoicePrice"].CheckState==CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked);
            		
		            // Example: an unchecked item becomes checked and "1" is saved under
		            // invoicePrice. GetSetting restores it on the next load.
		            SaveSetting("invoicePrice", this.MenuLists.dicMenuObj["invoicePrice"].CheckState == CheckState.Unchecked ? "0" : "1");
		            break;
	            case "invoiceModel":
		            ToolStripMenuItem invoicemodelMenu=this.MenuLists.dicMenuObj["invoiceModel"];
		            // Same flip-then-save as invoicePrice, stored under invoiceModel.
		            invoicemodelMenu.CheckState=(this.MenuLists.dicMenuObj["invoiceModel"].CheckState==CheckState.Unchecked?CheckState.Checked : CheckState.Unchecked);
		            SaveSetting("invoiceModel", this.MenuLists.dicMenuObj["invoiceModel"].CheckState == CheckState.Unchecked ? "0" : "1");
		            break;
	            #endregion

                //--进行资金预测分析
                //资金预测
                case "CapMonitor":
                    // Forecasting with nothing selected opens the monitor without arguments. With
                    // a selection it passes a currency and the latest AR date. The currency
                    // becomes "0" when the selected rows do not all share one.
                    SelectedCount = GetSelectedRows();
                    // frmCSMonitor is a new local variable on each click, so the null tests below
                    // always build a new monitor form.
                    frmCapitalPlatform frmCSMonitor = null;
                    if (SelectedCount <= 0)
                    {
                        if (frmCSMonitor == null || frmCSMonitor.IsDisposed)
                        {
                            // Without a selection, the monitor is opened with no context
                            // arguments.
                            frmCSMonitor = new frmCapitalPlatform("ctlCapMonitor", null, null);
                        }
                        frmCSMonitor.ShowDialog();
                    }
                    else
                    {
                        //判断单据是否同一币别 
                        string strCurrencyID = ItemGrid.Rows[lstSelRows[0]].Cells["CurrencyID"].Value.ToString();

                        // An AR date that is missing or cannot be read counts as the current time.
                        // Such a row can therefore become the latest date.
                        DateTime dtmpLastDate = Util.DbDateTime(ItemGrid.Rows[lstSelRows[0]].Cells["ARDate"].Value, DateTime.Now);
                        // Each row is compared only with the row selected before it. One mismatch
                        // sets "0", and later rows cannot undo it. Example: currencies 1, 1 and 2
                        // give "0". lstSelRows, filled by GetSelectedRows, includes every row of
                        // each selected bill.
                        for (int i = 0; i < SelectedCount; i++)
                        {
                            // Row 0 has already seeded both the currency and the date, so
                            // comparison starts at row 1.
                            if (i > 0)
                            {
                                //同一币别
                                if (ItemGrid.Rows[lstSelRows[i]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstSelRows[i - 1]].Cells["CurrencyID"].Value.ToString())
                                {
                                    strCurrencyID = "0";
                                }
                                //应收截止日期
                                if (Util.DbDateTime(ItemGrid.Rows[lstSelRows[i]].Cells["ARDate"].Value, DateTime.Now) > dtmpLastDate)
                                {
                                    dtmpLastDate = Util.DbDateTime(ItemGrid.Rows[lstSelRows[i]].Cells["ARDate"].Value, DateTime.Now);
                                }
                            }
                        }
                        if (frmCSMonitor == null || frmCSMonitor.IsDisposed)
                        {
                            // The monitor gets this platform's name, the currency ID or "0", and
                            // the latest AR date as yyyy-MM-dd text.
                            string[] strCMArray ={ "ctlSalesCollection", strCurrencyID, dtmpLastDate.ToString("yyyy-MM-dd") };
                            frmCSMonitor = new frmCapitalPlatform("ctlCapMonitor", strCMArray, null);
                        }
                        frmCSMonitor.ShowDialog();
                    }
                    break;
                case "Collect":
                    // Collection needs loaded rows, the new-receipt right, valid amounts, and one
                    // customer and one currency across the selection.
                    if (Counts == 0)
                        return;
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.AR_RECEIVEBILL, CRightsAccessMask.MASK_NEW))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    // Collection first checks each selected bill's amount against its planned
                    // limit. A negative result cancels the action; lngInvalidSCAmount has already
                    // shown a message in every case except an empty selection.
                    retCode = lngInvalidSCAmount();
                    if (retCode < 0)
                    {
                        return;
                    }
                    // lstSaleArray holds the grid indexes of all rows with SelectedHide set, in
                    // grid order. This includes the continuation rows of each selected bill.
                    List<int> lstSaleArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstSaleArray.Add(j);
                            //用于记录收款都保存有哪些单据号
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    int iSaleSum = lstSaleArray.Count;
                    if (iSaleSum <= 0)
                    {
                        return;
                    }
                    // The log entry is written before the customer and currency check, so refused
                    // attempts are logged as well.
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("收款-单据号码：%1", strSelectedBillNo));
                    //销售普通发票，销售增值税发票，其他应收单，初始化_销售普通发票，初始化_销售增值税发票，初始化_其他应收单
                    //客户相同 货币相同 原币合计金额 本位币合计金额
                    //多个单据合并处理的话，其合计金额只在第一行中显示
                    for (int i = 0; i < iSaleSum - 1; i++)
                    {
                        // Every selected pair is compared by CustNumberHide and CurrencyID.
                        // Example: two customers, or one customer in two currencies, stop the
                        // action with a single warning.
                        int j = i + 1;
                        for (; j < iSaleSum; j++)
                        {
                            if (ItemGrid.Rows[lstSaleArray[i]].Cells["CustNumberHide"].Value.ToString() != ItemGrid.Rows[lstSaleArray[j]].Cells["CustNumberHide"].Value.ToString() ||
                                ItemGrid.Rows[lstSaleArray[i]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstSaleArray[j]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款不成功。必须相同核算项目相同币别才能进行收款！"), true, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    try
                    {
                        //销售收款
                        if (strCollectionType == "ARCollection")
                        {
                            // BillInfo is rebuilt for each bill. ItemInfo collects every bill, and
                            // selLinesInfo collects the detail lines of all bills together.
                            Dictionary BillInfo = null;
                            Vector ItemInfo = new VectorClass();
                            // decAmountFor starts as the bill's entered amount and shrinks as it
                            // is spread over the detail lines.
                            decimal decAmountFor = 0;
                            Dictionary dictEntry = null;
                            Vector selLinesInfo = new VectorClass();
                            DataTable dtSelEntry = null;
                            decimal decNetCtrlAmountFor = 0;
                            string strKey = "";
                            // The model is used only to read each bill's selected detail lines.
                            CSalesCollectionModel model = new CSalesCollectionModel();
                            for (int i = 0; i < iSaleSum; i++)
                            {
                                //一个单据只能选择一张发票录入系统
                                if (i > 0 && (ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["ClassTypeID"].Value.ToString()
                                    && ItemGrid.Rows[lstSaleArray[i]].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["BillNoHide"].Value.ToString()))
                                {
                                    // Repeat rows of the same bill are skipped before any lock is
                                    // taken, so this branch locks only each bill's first row. Each
                                    // row is compared only with the selected row before it.
                                    continue;
                                }

                                // A network lock is taken on each plan detail before any data is
                                // built. Task handles that are granted are collected and released
                                // in finally. The first refused lock ends the action, and the
                                // locks already granted are still released.
                                SelectedCount = PublicFunction.BeginMutex(5, "AR1001", ItemGrid.Rows[lstSaleArray[i]].Cells["DetailID"].Value.ToString());
                                if (SelectedCount > 0)
                                {
                                    lstNetCtrl.Add(SelectedCount);
                                }
                                else
                                {
                                    lstLockBillNo.Add(ItemGrid.Rows[lstSaleArray[i]].Cells["DetailID"].Value.ToString());
                                }
                                if (lstLockBillNo.Count > 0)
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                    return;
                                }

                                BillInfo = new DictionaryClass();
                                object objClassID = ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString();
                                // Keys in the "Name|FName" form are what DoSelSpecificBills reads.
                                // Bill type 1000021 is identified by BillID and all other types by
                                // InterID.
                                BillInfo.let_Value("ClassID|FClassTypeID", ref objClassID);
                                //因为其他应收单的EntityKey不同
                                if (ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString() == "1000021")
                                {
                                    object objID = ItemGrid.Rows[lstSaleArray[i]].Cells["BillID"].Value.ToString();
                                    BillInfo.let_Value("ID|FBillID", ref objID);
                                    strKey = ItemGrid.Rows[lstSaleArray[i]].Cells["BillID"].Value.ToString();
                                }
                                else
                                {
                                    object objID = ItemGrid.Rows[lstSaleArray[i]].Cells["InterID"].Value.ToString();
                                    BillInfo.let_Value("ID|FInterID", ref objID);
                                    strKey = ItemGrid.Rows[lstSaleArray[i]].Cells["InterID"].Value.ToString();
                                }
                                // EditedFormattedValue returns the editor's text while the cell is
                                // still being edited, so an amount typed but not yet committed is
                                // used. Text that TryParse cannot read gives 0.
                                decimal.TryParse(ItemGrid.Rows[lstSaleArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue.ToString(), out decAmountFor);
                                object objAmountFor = decAmountFor;
                                BillInfo.let_Value("AmountFor|FAmountFor", ref objAmountFor);
                                // The local amount uses the hidden exchange rate, which is filled
                                // on every row. The visible rate is filled only on a bill's first
                                // row.
                                object objAmount = decAmountFor * decimal.Parse(ItemGrid.Rows[lstSaleArray[i]].Cells["ExchangeRateHide"].Value.ToString());
                                BillInfo.let_Value("Amount|FAmount", ref objAmount);

                                // The bill's selected detail lines are read by its key and type.
                                // If the result is 0 or less, or no table comes back, the bill is
                                // sent without detail lines.
                                retCode = model.m_lngGetSelEntryAmount(strKey, ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString(), out dtSelEntry);
                                //如果没有选择明细，则selectedlines传空值
                                if (retCode > 0 && dtSelEntry != null)
                                {
                                    // The entered amount is spread over the selected detail lines
                                    // in the order they are returned. Each line takes its full
                                    // FCommitAmountFor until the remainder is smaller, and then
                                    // takes the remainder. For example, 150 over lines of 100 and
                                    // 80 commits 100 and then 50. Lines after the remainder
                                    // reaches 0 are skipped.
                                    for (int j = 0; j < dtSelEntry.Rows.Count; j++)
                                    {
                                        // Once the amount is fully spread, the remaining lines are
                                        // not sent.
                                        if (decAmountFor == 0)
                                        {
                                            break;
                                        }
                                        // Each line dictionary carries its type, InterID and
                                        // DetailID, plus the amount committed to it.
                                        dictEntry = new DictionaryClass();
                                        object objEntryClassID = dtSelEntry.Rows[j]["FClassTypeID"].ToString();
                                        dictEntry.let_Value("FClassTypeID", ref  objEntryClassID);
                                        object objEntryID = dtSelEntry.Rows[j]["FInterID"].ToString();
                                        dictEntry.let_Value("FInterID", ref  objEntryID);
                                        object objDetailID = dtSelEntry.Rows[j]["FDetailID"].ToString();
                                        dictEntry.let_Value("FDetailID", ref  objDetailID);
                                        decimal.TryParse(dtSelEntry.Rows[j]["FCommitAmountFor"].ToString(), out decNetCtrlAmountFor);
                                        //如果绝对值部分对冲金额小于未对冲金额，则将该部分当作对冲金额 else的话，整行对冲, 出错的话只是精度问题

                                        if (Math.Abs(decAmountFor) > Math.Abs(decNetCtrlAmountFor))
                                        {
                                            object objCommitAmountFor = decNetCtrlAmountFor;
                                            dictEntry.let_Value("FCommitAmountFor", ref objCommitAmountFor);
                                            decAmountFor = decAmountFor - decNetCtrlAmountFor;
                                        }
                                        else
                                        {
                                            object objCommitAmountFor = decAmountFor;
                                            dictEntry.let_Value("FCommitAmountFor", ref objCommitAmountFor);
                                            decAmountFor = 0;
                                        }
                                        selLinesInfo.Add(dictEntry);
                                    }
                                }
                                // The bill is added after its lines. Lines are not grouped by bill
                                // inside selLinesInfo.
                                ItemInfo.Add(BillInfo);
                            }
                            // One call carries every bill and every line. The same 1000005 is
                            // passed to DoBillConfirm in the cash branch.
                            object[] arrCollectArgs_Sales = { 1000005, ItemInfo, selLinesInfo };
                            PublicFunction.DoSelSpecificBills(arrCollectArgs_Sales);
                        }
                        //现金系统收款
                        else
                        {
                            Dictionary mainInfo = null;
                            Vector items = new VectorClass();
                            // AmountAll and AmountForAll become the receipt totals. AmountDiscount
                            // and AmountForDiscount are summed in the first pass below and copied
                            // onto every item.
                            decimal AmountAll = 0;	//合计金额
                            decimal AmountForAll = 0;	//合计金额外币
                            decimal AmountFor = 0;
                            decimal net = 0;
                            decimal AmountDiscount = 0;
                            decimal AmountForDiscount = 0;
                            decimal decPlanSCAmountFor = 0;
                            
                            // Cash collection also needs a cash-system right. It is checked inside
                            // the try before any lock is taken, so the finally block has nothing
                            // to release if it fails.
                            if (!PublicFunction.CheckRight(CRightsGroupID.CN_SYSTEM, CRightsObjectID.CASH_RECEIPT, CRightsAccessMask.MASK_VIEW2))
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                                return;
                            }

                            // First pass: sums only the positive entered amounts for the discount
                            // totals, once per bill.
                            for (int i = 0; i < iSaleSum; i++)
                            {
                                //一个单据只能选择一张发票录入系统
                                if (i > 0 && (ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["ClassTypeID"].Value.ToString()
                                    && ItemGrid.Rows[lstSaleArray[i]].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["BillNoHide"].Value.ToString()))
                                {
                                    continue;
                                }
                                if (ItemGrid.Rows[lstSaleArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue != null)
                                {
                                    // Example: bills of 100 at a rate of 1 and 50 at a rate of 6.5
                                    // give AmountForDiscount 150 and AmountDiscount 425.
                                    decimal.TryParse(ItemGrid.Rows[lstSaleArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue.ToString(), out decPlanSCAmountFor);
                                }
                                else
                                {
                                    decPlanSCAmountFor = 0;
                                }
                                // Only positive entered amounts count towards the two discount
                                // totals. Every bill's entry below carries the same totals, not
                                // its own share.
                                if (decPlanSCAmountFor > 0)
                                {
                                    AmountForDiscount += decPlanSCAmountFor;
                                    AmountDiscount += decPlanSCAmountFor * decimal.Parse(ItemGrid.Rows[lstSaleArray[i]].Cells["ExchangeRateHide"].Value.ToString());
                                }
                            }

                            for (int i = 0; i < iSaleSum; i++)
                            {
                                // Second pass: locks with key AR1001, the same key the AR branch
                                // uses.
                                SelectedCount = PublicFunction.BeginMutex(5, "AR1001", ItemGrid.Rows[lstSaleArray[i]].Cells["DetailID"].Value.ToString());
                                if (SelectedCount > 0)
                                {
                                    lstNetCtrl.Add(SelectedCount);
                                }
                                else
                                {
                                    lstLockBillNo.Add(ItemGrid.Rows[lstSaleArray[i]].Cells["DetailID"].Value.ToString());
                                }
                                if (lstLockBillNo.Count > 0)
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                    return;
                                }

                                // In cash collection the lock is taken for every selected row,
                                // including repeat rows of a bill. The duplicate check comes after
                                // the lock, so only the first row of each bill becomes an item.
                                if (i > 0 && (ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["ClassTypeID"].Value.ToString()
                                    && ItemGrid.Rows[lstSaleArray[i]].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSaleArray[i - 1]].Cells["BillNoHide"].Value.ToString()))
                                {
                                    continue;
                                }

                                mainInfo = new DictionaryClass();
                                object objClassID = ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString();
                                mainInfo.let_Value("FClassTypeID", ref objClassID);
                                //因为其他应收单的EntityKey不同
                                if (ItemGrid.Rows[lstSaleArray[i]].Cells["ClassTypeID"].Value.ToString() == "1000021")
                                {
                                    object objID = ItemGrid.Rows[lstSaleArray[i]].Cells["BillID"].Value.ToString();
                                    mainInfo.let_Value("FBillID", ref objID);
                                }
                                else
                                {
                                    object objID = ItemGrid.Rows[lstSaleArray[i]].Cells["InterID"].Value.ToString();
                                    mainInfo.let_Value("FBillID", ref objID);
                                }
                                //金额 币别 汇率 精度 借贷方向 扣率（校正金额）
                                if (ItemGrid.Rows[lstSaleArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue != null)
                                {
                                    // Each bill's amount is read again from the editor text, as in
                                    // the first pass.
                                    decimal.TryParse(ItemGrid.Rows[lstSaleArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue.ToString(), out AmountFor);
                                }
                                else
                                {
                                    AmountFor = 0;
                                }
                                // Example: 200 at a hidden rate of 6.5 gives a local amount of
                                // 1300.
                                net = AmountFor * decimal.Parse(ItemGrid.Rows[lstSaleArray[i]].Cells["ExchangeRateHide"].Value.ToString());
                                // Unlike the discount totals, these totals include negative
                                // amounts.
                                AmountAll += net;
                                AmountForAll += AmountFor;

                                object objAmount = net;
                                mainInfo.let_Value("FAmount", ref objAmount);
                                object objAmountFor = AmountFor;
                                mainInfo.let_Value("FAmountFor", ref objAmountFor);
                                object objAmountDis = AmountDiscount;
                                mainInfo.let_Value("FAmountDis", ref objAmountDis);
                                object objAmountForDis = AmountForDiscount;
                                mainInfo.let_Value("FAmountForDis", ref objAmountForDis);
                                //仅退款情况下,退款金额是负数,需要修改收款方向
                                if (AmountFor < 0)
                                {
                                    // Negative amounts are inserted at position 1 of the vector.
                                    // Positive amounts are appended at the end.
                                    items.Insert(1, mainInfo);
                                }
                                else
                                {
                                    items.Add(mainInfo);
                                }
                            }
                            // maintotalInfo carries the totals and the shared customer, item class
                            // and currency for the whole receipt.
                            Dictionary maintotalInfo = new DictionaryClass();
                            object objAmountAll = AmountAll;
                            maintotalInfo.let_Value("AmountAll", ref objAmountAll);
                            object objAmountForAll = AmountForAll;
                            maintotalInfo.let_Value("AmountForAll", ref objAmountForAll);
                            // The customer, item class and currency for the whole receipt are
                            // taken from the first selected row. The pair check above makes them
                            // the same for every selected row.
                            object objItemClassType = ItemGrid.Rows[lstSaleArray[0]].Cells["ItemClassID"].Value.ToString();
                            maintotalInfo.let_Value("ItemClassType", ref objItemClassType);
                            object objFNumber = ItemGrid.Rows[lstSaleArray[0]].Cells["CustNumberHide"].Value.ToString();
                            maintotalInfo.let_Value("ItemNumber", ref objFNumber);
                            object objCurrency = ItemGrid.Rows[lstSaleArray[0]].Cells["Currency"].Value.ToString();
                            maintotalInfo.let_Value("Currency", ref  objCurrency);
                            // DoBillConfirm gets 1, the type 1000005, the totals and the items.
                            object[] arrCollectArgs_Sales = { 1, 1000005, maintotalInfo, items };
                            PublicFunction.DoBillConfirm(arrCollectArgs_Sales);
                        }                        
                        // The grid reloads after either branch. An exception skips the reload and
                        // shows its message instead.
                        ShowData(this.dicFilterTmp);
                    }
                    catch (Exception exp)
                    {
                        PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        // This finally block also runs when a refused lock or a missing right
                        // returns from inside the try, so every granted lock is committed.
                        foreach (long lngGetNetCtrl in lstNetCtrl)
                        {
                            PublicFunction.CommitTask(lngGetNetCtrl);
                        }
                    }
                    break;
                case "Refund":
                    // Refund needs loaded rows and the refund right.
                    if (Counts == 0)
                        return;
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.AR_REFUND, CRightsAccessMask.MASK_NEW))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    //退款
                    List<int> lstRefundArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstRefundArray.Add(j);
                            //用于记录退款都保存有哪些单据号
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    int iRefundSum = lstRefundArray.Count;
                    if (iRefundSum <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("退款-单据号码：%1", strSelectedBillNo));
                    // Refund takes bills whose RemainAmount is zero or negative, all for one
                    // customer and one currency. RemainAmount is N-formatted text, and the default
                    // style of decimal.Parse reads its group separators.
                    for (int i = 0; i < iRefundSum - 1; i++)
                    {
                        //退款仅限于退款和负数退款！
                        if (decimal.Parse(ItemGrid.Rows[lstRefundArray[i]].Cells["RemainAmount"].Value.ToString()) > 0)
                        {
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择负数应收单据进行退款。"), true, MessageBoxIcon.Warning);
                            return;
                        }
                        int j = i + 1;
                        for (; j < iRefundSum; j++)
                        {
                            if (ItemGrid.Rows[lstRefundArray[i]].Cells["CustNumberHide"].Value.ToString() != ItemGrid.Rows[lstRefundArray[j]].Cells["CustNumberHide"].Value.ToString() ||
                                ItemGrid.Rows[lstRefundArray[i]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstRefundArray[j]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("退款不成功。必须相同核算项目相同币别才能进行收退。"), true, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    try
                    {
                        Dictionary BillInfo = null;
                        Vector ItemInfo = new VectorClass();
                        for (int i = 0; i < iRefundSum; i++)
                        {
                            // Each action uses its own lock key: AR1001 for collection, AR1002 for
                            // bills, AR1003 for write-off, AR1004 for refund and AR1005 for plan
                            // change. Refund locks and sends every selected row, continuation rows
                            // included.
                            SelectedCount = PublicFunction.BeginMutex(5, "AR1004", ItemGrid.Rows[lstRefundArray[i]].Cells["DetailID"].Value.ToString());
                            if (SelectedCount > 0)
                            {
                                lstNetCtrl.Add(SelectedCount);
                            }
                            else
                            {
                                lstLockBillNo.Add(ItemGrid.Rows[lstRefundArray[i]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstLockBillNo.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                return;
                            }
                            BillInfo = new DictionaryClass();
                            object objClassID = ItemGrid.Rows[lstRefundArray[i]].Cells["ClassTypeID"].Value.ToString();
                            BillInfo.let_Value("ClassID|FClassTypeID", ref objClassID);//classTypeID显示
                            //因为其他应收单的EntityKey不同
                            if (ItemGrid.SelectedRows[i].Cells["ClassTypeID"].Value.ToString() == "1000021")
                            {
                                object objID = ItemGrid.Rows[lstRefundArray[i]].Cells["BillID"].Value.ToString();
                                BillInfo.let_Value("ID|FBillID", ref objID);//billID显示
                            }
                            else
                            {
                                object objID = ItemGrid.Rows[lstRefundArray[i]].Cells["InterID"].Value.ToString();
                                BillInfo.let_Value("ID|FInterID", ref objID);//InterID显示
                            }
                            // Unlike collection, refund sends the row's DetailID as the entry key.
                            object objEntryID = ItemGrid.Rows[lstRefundArray[i]].Cells["DetailID"].Value.ToString();
                            BillInfo.let_Value("EntryID|FDetailID", ref objEntryID); //DetailID显示

                            // The refund sends the amount cells as their formatted text, not as
                            // decimals.
                            object objAmountFor = ItemGrid.Rows[lstRefundArray[i]].Cells["PlanSCAmountFor"].Value.ToString();
                            BillInfo.let_Value("AmountFor|FAmountFor", ref objAmountFor);
                            object objAmount = ItemGrid.Rows[lstRefundArray[i]].Cells["PlanSCAmount"].Value.ToString();
                            BillInfo.let_Value("Amount|FAmount", ref objAmount);
                            ItemInfo.Add(BillInfo);
                        }
                        // Refund passes 1000015 and the bill vector, with no separate detail-line
                        // vector.
                        object[] arrCollectArgs_Refund = { 1000015, ItemInfo };
                        PublicFunction.DoSelSpecificBills(arrCollectArgs_Refund);
                        ShowData(this.dicFilterTmp);
                    }
                    catch (Exception exp)
                    {
                        PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        foreach (long lngGetNetCtrl in lstNetCtrl)
                        {
                            PublicFunction.CommitTask(lngGetNetCtrl);
                        }
                    }
                    break;
                case "Bill":
                    // Bill needs loaded rows, the new-bill right and valid amounts.
                    if (Counts == 0)
                        return;
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.AR_BILL, CRightsAccessMask.MASK_NEW))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    retCode = lngInvalidSCAmount();
                    if (retCode < 0)
                    {
                        return;
                    }
                    List<int> lstBillArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstBillArray.Add(j);
                            //用于记录票据都保存有哪些单据号
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    int iBillSum = lstBillArray.Count;
                    if (iBillSum <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("票据-单据号码：%1", strSelectedBillNo));
                    //客户相同 货币相同 是否启用网络控制
                    
                    for (int i = 0; i < iBillSum; i++)
                    {
                        // A bill row without an edited amount value stops the whole action without
                        // a message.
                        if (ItemGrid.Rows[lstBillArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue == null)
                        {                           
                            return;
                        }
                        int j = i + 1;
                        for (; j < iBillSum; j++)
                        {
                            if (ItemGrid.Rows[lstBillArray[i]].Cells["CustNumberHide"].Value.ToString() != ItemGrid.Rows[lstBillArray[j]].Cells["CustNumberHide"].Value.ToString() ||
                                ItemGrid.Rows[lstBillArray[i]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstBillArray[j]].Cells["CurrencyID"].Value.ToString())
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款不成功。必须相同核算项目相同币别！"), true, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    // vect collects one dictionary per bill for SCPlanNewBill.
                    Vector vect = new VectorClass();
                    Dictionary dict = null;
                    decimal decValue = 0;
                    try
                    {
                        for (int i = 0; i < iBillSum; i++)
                        {
                            // Every selected row is locked, first rows and continuation rows
                            // alike.
                            SelectedCount = PublicFunction.BeginMutex(5, "AR1002", ItemGrid.Rows[lstBillArray[i]].Cells["DetailID"].Value.ToString());
                            if (SelectedCount > 0)
                            {
                                lstNetCtrl.Add(SelectedCount);
                            }
                            else
                            {
                                lstLockBillNo.Add(ItemGrid.Rows[lstBillArray[i]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstLockBillNo.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                return;

                            }
                            // Only a bill's first row, the one with a BillNo, becomes a
                            // dictionary. Continuation rows are locked but not sent.
                            if (ItemGrid.Rows[lstBillArray[i]].Cells["BillNo"].Value != null)
                            {
                                dict = new DictionaryClass();
                                //收款计划与源单的类型 源单ID 收款单ID 收款计划ID 本期收款金额（原币） 本期收款金额（本位币） 余额（原币） 
                                //余额（本位币）  客户 币别  核算项目 核算项目类型
                                object objClassID = ItemGrid.Rows[lstBillArray[i]].Cells["ClassTypeID"].Value.ToString();
                                dict.let_Value("FClassTypeID", ref objClassID);
                                object objBillID = ItemGrid.Rows[lstBillArray[i]].Cells["BillID"].Value.ToString();
                                dict.let_Value("FBillID", ref objBillID);
                                object objInterID = ItemGrid.Rows[lstBillArray[i]].Cells["InterID"].Value.ToString();
                                dict.let_Value("FInterID", ref objInterID);
                                // FNowValueFor is the entered amount, and FNowValue is that amount
                                // times the hidden exchange rate. Example: 100 at 6.5 gives 650.
                                decimal.TryParse(ItemGrid.Rows[lstBillArray[i]].Cells["PlanSCAmountFor"].EditedFormattedValue.ToString(), out decValue);
                                object objAmount = decValue;
                                dict.let_Value("FNowValueFor", ref objAmount);
                                object objAmountFor = decValue * decimal.Parse(ItemGrid.Rows[lstBillArray[i]].Cells["ExchangeRateHide"].Value.ToString());
                                dict.let_Value("FNowValue", ref objAmountFor);
                                // The balance sent for each bill is the planned amount, not what
                                // remains after this entry. It may be positive or negative.
                                decimal.TryParse(ItemGrid.Rows[lstBillArray[i]].Cells["PlanSCAmountForHide"].Value.ToString(), out decValue);//原来的老金额 有可能大于0 可以小于0
                                object objAmount2 = decValue;
                                dict.let_Value("FYuEFor", ref objAmount2);
                                object objAmountFor2 = decValue * decimal.Parse(ItemGrid.Rows[lstBillArray[i]].Cells["ExchangeRateHide"].Value.ToString());
                                dict.let_Value("FYuE", ref objAmountFor2);
                                object objCust = ItemGrid.Rows[lstBillArray[i]].Cells["CustNumberHide"].Value.ToString();
                                dict.let_Value("FAnaItem", ref objCust);
                                // The currency is sent as its CurrencyNumber code, not its ID, and
                                // the item class comes from the hidden cell.
                                object objCurrency = ItemGrid.Rows[lstBillArray[i]].Cells["CurrencyNumber"].Value.ToString();
                                dict.let_Value("FCurrencyID", ref objCurrency);
                                object objItemClass = ItemGrid.Rows[lstBillArray[i]].Cells["ItemClassIDHide"].Value.ToString();
                                dict.let_Value("FItemClassID", ref objItemClass);
                                //负数 退款也要调用
                                vect.Add(dict);
                            }
                        }
                        object[] arrCollectArgs_Bill = { 1000027, vect };
                        // SCPlanNewBill receives 1000027 and the vector, and the grid reloads
                        // after it returns.
                        PublicFunction.SCPlanNewBill(arrCollectArgs_Bill);
                        ShowData(this.dicFilterTmp);
                    }
                    catch (Exception exp)
                    {
                        PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        foreach (long lngGetNetCtrl in lstNetCtrl)
                        {
                            PublicFunction.CommitTask(lngGetNetCtrl);
                        }
                    }
                    break;
                //收款-核销
                case "Writeoff":
                    // Write-off needs loaded rows and at least one selected row.
                    if (Counts == 0)
                        return;
                    List<int> lstCheckArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstCheckArray.Add(j);
                            //用于记录核销都保存有哪些单据号
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    int iCheckSum = lstCheckArray.Count;
                    if (iCheckSum <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("核销-单据号码：%1", strSelectedBillNo));
                    Dictionary dictItemInfo = null;
                    Vector linesInfo = new VectorClass();
                    try
                    {
                        // Each row is compared with every later row before its own lock is taken.
                        // If a mismatch turns up for a later row, earlier locks have already been
                        // granted, and the finally block releases them.
                        for (int i = 0; i < iCheckSum; i++)
                        {
                            int j = i + 1;
                            for (; j < iCheckSum; j++)
                            {
                                // Write-off needs the same currency and the same item class across
                                // all selected rows. Unlike collection, customers may differ.
                                if (ItemGrid.Rows[lstCheckArray[i]].Cells["CurrencyID"].Value.ToString() != ItemGrid.Rows[lstCheckArray[j]].Cells["CurrencyID"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择相同币别的单据进行核销。"), true, MessageBoxIcon.Warning);
                                    return;
                                }
                                if (ItemGrid.Rows[lstCheckArray[i]].Cells["ItemClassIDHide"].Value.ToString() != ItemGrid.Rows[lstCheckArray[j]].Cells["ItemClassIDHide"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择相同核算项目类别的单据进行核销。"), true, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            SelectedCount = PublicFunction.BeginMutex(5, "AR1003", ItemGrid.Rows[lstCheckArray[i]].Cells["DetailID"].Value.ToString());
                            if (SelectedCount > 0)
                            {
                                lstNetCtrl.Add(SelectedCount);
                            }
                            else
                            {
                                lstLockBillNo.Add(ItemGrid.Rows[lstCheckArray[i]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstLockBillNo.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                return;
                            }
                            // The repeat-row skip comes after the lock, so continuation rows are
                            // locked but only first rows become line dictionaries.
                            if (i > 0 && (ItemGrid.Rows[lstCheckArray[i]].Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstCheckArray[i - 1]].Cells["ClassTypeID"].Value.ToString()
                                && ItemGrid.Rows[lstCheckArray[i]].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstCheckArray[i - 1]].Cells["BillNoHide"].Value.ToString()))
                            {
                                continue;
                            }
                            dictItemInfo = new DictionaryClass();
                            object objClassID = ItemGrid.Rows[lstCheckArray[i]].Cells["ClassTypeID"].Value.ToString();
                            dictItemInfo.let_Value("FClassTypeID", ref objClassID);
                            //因为其他应收单的EntityKey不同
                            if (ItemGrid.Rows[lstCheckArray[i]].Cells["ClassTypeID"].Value.ToString() == "1000021")
                            {
                                object objID = ItemGrid.Rows[lstCheckArray[i]].Cells["BillID"].Value.ToString();
                                dictItemInfo.let_Value("FBillID", ref objID);
                            }
                            else
                            {
                                object objID = ItemGrid.Rows[lstCheckArray[i]].Cells["InterID"].Value.ToString();
                                dictItemInfo.let_Value("FBillID", ref objID);
                            }
                            //币别 源单收款明细ID
                            object objEntryID = ItemGrid.Rows[lstCheckArray[i]].Cells["ItemClassIDHide"].Value.ToString();
                            dictItemInfo.let_Value("FItemClassID", ref objEntryID);
                            //核算项目类型 核算项目ID
                            object objCust = ItemGrid.Rows[lstCheckArray[i]].Cells["FItemID"].Value.ToString();
                            dictItemInfo.let_Value("FCustID", ref objCust);
                            linesInfo.Add(dictItemInfo);
                        }
                        Dictionary arCheckInfo = new DictionaryClass();

                        // The currency and ItemNumber for the whole write-off come from the first
                        // selected row.
                        object objCurrency = ItemGrid.Rows[lstCheckArray[0]].Cells["Currency"].Value.ToString();
                        arCheckInfo.let_Value("Currency", ref  objCurrency);
                        //核算项目ID
                        object objItemNumber = ItemGrid.Rows[lstCheckArray[0]].Cells["CustNumberHide"].Value.ToString();
                        arCheckInfo.let_Value("ItemNumber", ref  objItemNumber);
                        
                        // The item class name is passed only when the first row's ItemClassID cell
                        // carries a Tag. ShowData sets that Tag on every row it loads.
                        if (ItemGrid.Rows[lstCheckArray[0]].Cells["ItemClassID"].Tag != null)
                        {
                            object objItemClassTypeName = ItemGrid.Rows[lstCheckArray[0]].Cells["ItemClassID"].Tag.ToString();
                            arCheckInfo.let_Value("ItemClassTypeName", ref objItemClassTypeName);
                        }
                        // The first argument names the check form and the second gives its title.
                        // The fourth is true, and the last two carry the header and the lines.
                        object[] arrCheck_Args = { "ARContactCheck.ARCheck", MultiLanguage.LoadKDString("核销（应收）"), "", true, arCheckInfo, linesInfo };
                        PublicFunction.LoadARContactCheck("R", arrCheck_Args);
                        // The grid reloads after LoadARContactCheck returns.
                        ShowData(this.dicFilterTmp);
                    }
                    catch (Exception exp)
                    {
                        PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        foreach (long lngGetNetCtrl in lstNetCtrl)
                        {
                            PublicFunction.CommitTask(lngGetNetCtrl);
                        }
                    }
                    break;
                //催收
                case "CuiShou":
                    // Dunning mail needs the CuiShou right. SendMail then makes its own selection
                    // checks.
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_COLLECTION, CRightsAccessMask.MASK_CUISHOU))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    SendMail();
                    break;
                //收款计划调整
                case "PlanChange":
                    // Plan change needs loaded rows and the adjust right, and it works on the plan
                    // details of one bill.
                    if (Counts == 0)
                        return;
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_COLLECTION, CRightsAccessMask.MASK_ADJUST))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    List<int> lstAdjustArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstAdjustArray.Add(j);
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    // iAdjustRowNumber stays 0 when no selected row has a BillNo.
                    int iAdjustRowNumber = 0;
                    int iAdjustSum = lstAdjustArray.Count;
                    if (iAdjustSum <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", strSelectedBillNo));
                    try
                    {

                        for (int i = 0; i < iAdjustSum; i++)
                        {
                            // A plan adjustment must involve one bill. Each selected row is
                            // compared with the one before it, and a different bill number stops
                            // the action.
                            if (i > 0)
                            {
                                if (ItemGrid.Rows[lstAdjustArray[i - 1]].Cells["BillNoHide"].Value.ToString() != ItemGrid.Rows[lstAdjustArray[i]].Cells["BillNoHide"].Value.ToString())
                                {
                                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择同一单据上的收款计划明细进行调整！"), true, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // Each selected detail of the bill is locked with key AR1005.
                            SelectedCount = PublicFunction.BeginMutex(5, "AR1005", ItemGrid.Rows[lstAdjustArray[i]].Cells["DetailID"].Value.ToString());
                            if (SelectedCount > 0)
                            {
                                lstNetCtrl.Add(SelectedCount);
                            }
                            else
                            {
                                lstLockBillNo.Add(ItemGrid.Rows[lstAdjustArray[i]].Cells["DetailID"].Value.ToString());
                            }
                            if (lstLockBillNo.Count > 0)
                            {
                                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("收款计划存在网络控制！"), true, MessageBoxIcon.Warning);
                                return;
                            }
                            // The form opens for the last selected row that has a BillNo, which is
                            // the bill's first row. If none has a BillNo, row 0 is used.
                            if (ItemGrid.Rows[lstAdjustArray[i]].Cells["BillNo"].Value != null)
                            {
                                iAdjustRowNumber = lstAdjustArray[i];
                            }
                        }
                        // The form opens for the chosen row's bill type, bill key and currency,
                        // plus the local currency and its scale.
                        frmSCPlanChange frmSPCh = new frmSCPlanChange();
                        frmSPCh.strClassTypeID = ItemGrid.Rows[iAdjustRowNumber].Cells["ClassTypeID"].Value.ToString();
                        // Type 1000021 passes BillID as strInterID, and the other types pass
                        // InterID.
                        frmSPCh.strInterID = ItemGrid.Rows[iAdjustRowNumber].Cells["ClassTypeID"].Value.ToString() == "1000021" ? ItemGrid.Rows[iAdjustRowNumber].Cells["BillID"].Value.ToString() : ItemGrid.Rows[iAdjustRowNumber].Cells["InterID"].Value.ToString();
                        frmSPCh.strCurrencyID = ItemGrid.Rows[iAdjustRowNumber].Cells["CurrencyID"].Value.ToString();
                        // strBWBID and strScale come from GetLocalCurrency, or keep "1" and "2" if
                        // that call failed.
                        frmSPCh.strBWBID = strBWBID;
                        frmSPCh.strScale = strScale;
                        // Only OK reloads the grid. Both results are logged.
                        if (frmSPCh.ShowDialog() == DialogResult.OK)
                        {
                            ShowData(this.dicFilterTmp);
                            PublicFunction.WriteLog("AR2000", (int)LogType.MODIFY, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", strSelectedBillNo));
                        }
                        else
                        {
                            PublicFunction.WriteLog("AR2000", (int)LogType.UNMODIFY, MultiLanguage.LoadResFormat("计划调整-单据号码：%1", strSelectedBillNo));
                        }

                    }
                    catch (Exception)
                    {
                        // Exceptions are rethrown, so the caller sees them, but the finally block
                        // still releases every lock taken.
                        throw;
                    }
                    finally
                    {
                        foreach (long lngGetNetCtrl in lstNetCtrl)
                        {
                            PublicFunction.CommitTask(lngGetNetCtrl);
                        }
                    }                    
                    break;
                //预警设置
                case "AlarmSetting":
                    // Alarm settings are read by ShowData, so changes show at the next reload.
                    // This branch does not reload.
                    FrmSCAlarmSetting frmAlarmSetting = new FrmSCAlarmSetting();
                    frmAlarmSetting.strRP = "R";
                    frmAlarmSetting.ShowDialog();
                    break;
                //显示、隐藏列
                case "ShowHideCol":
                    // A new dialog is built on each click from the current column header list in
                    // m_GridColControl.
                    frmVisble = new frmVisableColumn(m_GridColControl.CurrentHead);
                    // Removing the handler before adding it keeps a single subscription.
                    frmVisble.ChangeVisible -= frmVisble_ChangeVisible;
                    frmVisble.ChangeVisible += frmVisble_ChangeVisible;
                    // frmVisble_ChangeVisible applies visibility whenever the dialog raises
                    // ChangeVisible. The column layout is saved only when the dialog returns OK,
                    // with the same +10 offset used on exit.
                    if (frmVisble.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        //将网格设置存储至DB
                        foreach (DataGridViewColumn col in ItemGrid.Columns)
                        {
                            m_CSalesCollectionStyle.UpdateOneColSet(col.Name, col.Width, col.Visible, col.DisplayIndex + 10);
                        }
                        m_CSalesCollectionStyle.ExeBatchUpdateSQL();
                    }
                    break;
                #region "联查"
                //联查
                case "toolLianCha":
                    // Linked viewing uses only the first selected row's bill.
                    if (Counts == 0)
                        return;
                    List<int> lstViewArray = new List<int>();
                    strSelectedBillNo = "";
                    //遍历选中单据
                    for (int j = 0; j < Counts; j++)
                    {
                        if (ItemGrid.Rows[j].Cells["SelectedHide"].Value != null && ItemGrid.Rows[j].Cells["SelectedHide"].Value.ToString() == "True")
                        {
                            lstViewArray.Add(j);
                            strSelectedBillNo += "," + ItemGrid.Rows[j].Cells["BillNoHide"].Value.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(strSelectedBillNo))
                    {
                        strSelectedBillNo = strSelectedBillNo.Substring(1);
                    }
                    int iViewSum = lstViewArray.Count;
                    if (iViewSum <= 0)
                    {
                        return;
                    }
                    PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("联查-单据号码：%1", strSelectedBillNo));
                    try
                    {
                        string strClassTypeID = ItemGrid.Rows[lstViewArray[0]].Cells["ClassTypeID"].Value.ToString();
                        // This reuses the strInterID declared in the Ensureinvoice case, because
                        // all switch cases share one scope.
                        strInterID = "";
                        if (strClassTypeID == "1000021")
                        {
                            strInterID = ItemGrid.Rows[lstViewArray[0]].Cells["BillID"].Value.ToString();
                        }
                        else
                        {
                            strInterID = ItemGrid.Rows[lstViewArray[0]].Cells["InterID"].Value.ToString();
                        }
                        // The view call receives "R", the bill type and the bill key.
                        object[] objViews ={ "R", strClassTypeID, strInterID };
                        //添加右键菜单查看单据，调用超级连接窗体
                        List<string> lstView = new List<string>();
                        
                        // These six localized names are handed to SetFormFocus together with the
                        // caption.
                        lstView.Add(MultiLanguage.LoadKDString("收款单"));
                        lstView.Add(MultiLanguage.LoadKDString("合同(应收)"));
                        lstView.Add(MultiLanguage.LoadKDString("初始化_合同(应收)"));
                        lstView.Add(MultiLanguage.LoadKDString("销售订单"));
                        lstView.Add(MultiLanguage.LoadKDString("外销订单"));
                        lstView.Add(MultiLanguage.LoadKDString("销售出库"));
                        publicFun = new PublicFunction();
                        // The focus timer is started around the call that opens the view and then
                        // stopped, so the form opened for viewing can take focus.
                        publicFun.SetFormFocus(ref timerFocus, MultiLanguage.LoadKDString("打印"), lstView);
                        PublicFunction.ConnectViewext(objViews);
                        this.timerFocus.Enabled = false;
                        //如果单据都有联查报表的话，这边要去掉设置焦点
                        this.Focus();
                    }
                    catch (Exception exp)
                    {
                        PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
                    }
                    break;
                #endregion
                //帮助手册
                case "HelpDoc":
                    // Opens topic _285.htm from the ARHelp file for this control.
                    PublicFunction.ShowHelp(this, "ARHelp", "_285.htm");
                    break;
                //刷新
                case "toolRefresh":
                    // Refresh reloads with the saved filter scheme and the current panel
                    // conditions.
                    ShowData(this.dicFilterTmp);
                    break;
                //过滤
                case "toolFilter":
                    // The dialog starts from the current scheme. On OK, the returned scheme is
                    // kept for later refreshes and actions, and the grid reloads with it. On
                    // cancel nothing changes.
                    frmSCFilter frmSCFilter = new frmSCFilter("R");
                    frmSCFilter.dicFilter = dicFilterTmp;
                    if (frmSCFilter.ShowDialog() == DialogResult.OK)
                    {
                        this.dicFilterTmp = frmSCFilter.dicFilter;
                        ShowData(frmSCFilter.dicFilter);
                    }
                    break;
                #region "选项设置"
                //应收系统收款
                case "ARCollection":
                    // Choosing a collection type checks its own item, unchecks the other and saves
                    // the choice at once under CollectionSetting.
                    strCollectionType = "ARCollection";
                    MenuLists.dicMenuObj["ARCollection"].CheckState = CheckState.Checked;
                    MenuLists.dicMenuObj["CashCollection"].CheckState = CheckState.Unchecked;
                    SaveSetting("CollectionSetting", strCollectionType);
                    break;
                //现金系统收款
                case "CashCollection":
                    strCollectionType = "CashCollection";
                    MenuLists.dicMenuObj["ARCollection"].CheckState = CheckState.Unchecked;
                    MenuLists.dicMenuObj["CashCollection"].CheckState = CheckState.Checked;
                    SaveSetting("CollectionSetting", strCollectionType);
                    break;
                //退出
                case "Exit":
                    // The current collection type is saved again before leaving.
                    SaveSetting("CollectionSetting", strCollectionType);
                    // Without a main control (frmCapitalPlatform) the parent form is closed, else the exit
                    // request is posted to the host panel's handle. The collection setting is saved first.
                    if (m_ctlCapitalMain == null)
                        this.ParentForm.Close();
                    else
                        SendMessage(new IntPtr((int)this.m_ctlCapitalMain.ucP), Win32.WM_CLOSE, 0, IntPtr.Zero);
                    break;
                #endregion
                //查看菜单  单据查看/收款查看/票据查看/核销日志/发送报告查看/应收汇总表
                #region "查看菜单"
                //单据查看
                case "mnuViewBill":
                    //呼叫BOS单据显示界面
                     CallBosBill();
                    // Focus returns to this control after the bill window opens.
                    this.Focus(); 
                    break;
                //收款查看
                case "SaleCollView":
                    // The list for 1000034 is opened through ShowBosListEx, and 1000554 below is
                    // opened the same way.
                    object[] objArgsXMJK = { 1000034 };
                    PublicFunction.ShowBosListEx(objArgsXMJK);

                    this.Focus(); 
                    break;
                //票据查看
                case "BillView":
                    object[] objArgsFPJK = { 1000554 };
                    PublicFunction.ShowBosListEx(objArgsFPJK);
                    this.Focus(); 
                    break;
                //核销记录查看
                case "CheckRecordView":
                    // The log view uses the same LoadARContactCheck entry as write-off, with a
                    // different form name and title and without header or line data.
                    object[] objContact_Args = { "ARContactCheck.ArNewCheck", MultiLanguage.LoadKDString("核销日志（应收）"), "", true };
                    PublicFunction.LoadARContactCheck("R", objContact_Args);
                    this.Focus(); 
                    break;
                case "ARSumReportView":
                    // Report 50200 is opened with fixed arguments.
                    object[] objArSumRptArgs ={ 50200, 105, 2, 1048576, "ArRpt-50200", 2, true };
                    PublicFunction.CallRptbyID(objArSumRptArgs);
                    this.Focus(); 
                    break;
                //发送报告
                case "mnuSendReport":
                    // Sending reports needs the same right as dunning mail.
                    if (!PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.SALES_COLLECTION, CRightsAccessMask.MASK_CUISHOU))
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限！"), true, MessageBoxIcon.Warning);
                        return;
                    }
                    ShowSendEmailLogs();
                    this.Focus();
                    break;
                #endregion
                // Names without a case, such as the parent menu entries, are ignored.
                default:
                    break;
            }
        }

        /// <summary>
        /// 开票方法
        /// </summary>
        private void makeoutInvoice(string invoiceType)
        {
            // With no rows loaded this returns quietly. With rows loaded but nothing selected, it
            // warns below.
            if (Counts <= 0)
                return;
            string strInterID = "";
            string selectedBillNo = "";
            string type = "";
            int iNowRow = 0;
            List<int> lstSelect = new List<int>();
            // makeoutInvoice: all selected rows must share one bill type. The InterIDs of the rows
            // that have a BillNo (the first row of each bill) are joined with commas for the
            // invoice interface.
            for (int i = 0; i < Counts; i++)
            {
                if (ItemGrid.Rows[i].Cells["SelectedHide"].Value != null && ItemGrid.Rows[i].Cells["SelectedHide"].Value.ToString() == "True")
                {
                    lstSelect.Add(i);
                    // selectedBillNo is built without a leading comma: rows A, A and B give
                    // "A,A,B".
                    if (selectedBillNo == "")
                        selectedBillNo = ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString();
                    else
                        selectedBillNo = selectedBillNo + "," + ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString();
                }
            }
            int count = lstSelect.Count;

            if (count <= 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择开票单据"), true, MessageBoxIcon.Warning);
                return;
            }
            PublicFunction.WriteLog("AR2000", (int)LogType.EDIT, MultiLanguage.LoadResFormat("发票开具-单据号码：%1", selectedBillNo));
            for (int i = 0; i < count; i++)
            {
                // The first selected row sets the bill type, and a later row of another type stops
                // the whole action. Example: 1000000 and 1000002 together are refused.
                if (type == "")
                    type = ItemGrid.Rows[lstSelect[i]].Cells["ClassTypeID"].Value.ToString();
                if (type != ItemGrid.Rows[lstSelect[i]].Cells["ClassTypeID"].Value.ToString())
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("单据类型不一致！"), true, MessageBoxIcon.Warning);
                    return;
                }
                //以单据org顺序标示 \已排序 \上一次录入的发票信息
                if (ItemGrid.Rows[lstSelect[i]].Cells["BillNo"].Value != null)
                {
                    // Example: first rows with InterIDs 5 and 8 give "5,8". Unlike Ensureinvoice,
                    // no quotes are added.
                    iNowRow = lstSelect[i];
                    if (strInterID == "")
                        strInterID = ItemGrid.Rows[iNowRow].Cells["InterID"].Value.ToString();
                    else
                        strInterID = strInterID + "," + ItemGrid.Rows[iNowRow].Cells["InterID"].Value.ToString();
                }
            }
            // If no selected row has a BillNo, strInterID stays empty and nothing is sent.
            if (strInterID.Length > 0)
            {
                // The invoice interface is created only once and reused. Its tax disk is closed
                // when the window is destroyed.
                if (invoiceCom == null)
                {
                    invoiceCom = new ARInvInterface();
                }
                // The interface gets the InterID list, the bill type, the user ID, the fixed code
                // "05064", the invoice kind "1" or "2", and the merge code from getMerType.
                invoiceCom.showInvoiceForm(strInterID, type, CurrLoginInfo.UserID.ToString(), "05064", invoiceType, getMerType());
                // The grid reloads as soon as showInvoiceForm returns.
                ShowData(this.dicFilterTmp);
            }
        }

        private string getMerType()
        {
            // Merge type: "0" means no merging, "1" allows a price difference, "2" allows a model
            // difference and "3" allows both. Both settings are read from the invoice-setting menu
            // check states.
            string merType = "0";
            // This clears the check mark on the current collection-type menu item before the merge
            // settings are read. strCollectionType itself is not changed.
            MenuLists.dicMenuObj[strCollectionType].CheckState = CheckState.Unchecked;
            // When both settings are checked, "3" is returned at once.
            if (MenuLists.dicMenuObj["invoicePrice"].CheckState == CheckState.Checked && MenuLists.dicMenuObj["invoiceModel"].CheckState == CheckState.Checked)
            {
                merType = "3";
                return merType;
            }
            if (MenuLists.dicMenuObj["invoicePrice"].CheckState == CheckState.Checked)
            {
                merType = "1";
            }
            // Past the early return only one of the two can be checked, so this test never
            // overwrites "1".
            if (MenuLists.dicMenuObj["invoiceModel"].CheckState == CheckState.Checked)
            {
                merType = "2";
            }

            return merType;
        }

        /// <summary>
        /// 调用列显示设置管理窗体
        /// </summary>
        /// <param name="colSetting"></param>
        private void frmVisble_ChangeVisible(Dictionary<string, bool> colSetting)
        {
            // Each entry pairs a column name with its new visibility.
            string strCode;
            bool bVisible;
            foreach (KeyValuePair<string, bool> ss in colSetting)
            {
                strCode = ss.Key;
                bVisible = ss.Value;
                // A column name that is missing from the grid throws here, because the indexer
                // returns null.
                ItemGrid.Columns[strCode].Visible = bVisible;
            }
            //设置之后，需要调用下面的方法进一步设置表格样式，否则会很难看
            NativeMethods.SetupTreeStyle(ItemGrid);
            // The grid reloads after every visibility change, which also clears the current
            // selection.
            this.ShowData(this.dicFilterTmp);
        }

        /// <summary>
        /// 加载数据调用的方法
        /// </summary>
        public override void FisrtLoadData() 
        {
            // Order matters. InitialItemGridStyle creates the style object that WndProc and
            // ShowHideCol later save with. GetSetting restores the collection type and the invoice
            // merge checks before data loads. The header checkbox is attached only after ShowData
            // has built the rows. The first load passes a null filter scheme.
            PublicFunction.WriteLog("AR2000", (int)LogType.START, MultiLanguage.LoadKDString("进入销售收款平台"));
            //初始化网格设置
            InitialItemGridStyle();
            //调用设置后的界面格式
            NativeMethods.SetupTreeStyle(ItemGrid);
            //初始化TextBox控件信息窗
            dtEnd.Value = m_ServerDate;
            // The item and date conditions start cleared, so the first load is narrowed only by
            // the currency combo, which GetCurrency left at its first entry.
            txtCustom.Text = "";
            this.cboItemClassID.SelectedIndex = 0;
            dtEnd.ShowCheckBox = true;
            // With the date box unchecked, ShowData sends no EndDate condition.
            this.dtEnd.Checked = false;
            ItemGrid.AllowUserToOrderColumns = true;
            ItemGrid.EnableHeadersVisualStyles = false;//使网格列标题具有自身属性不受主题影响，
            //获取设置
            GetSetting();
            //显示收款计划
            this.ShowData(null);
            //加载表头的复选框
            addCheckBox = new CAddCheckBoxToDataGridView();
            // The helper needs the grid and the index of the Selected column before AddFullSelect
            // places the header box.
            addCheckBox.dgv = ItemGrid;
            addCheckBox.ckBox.CheckedChanged += ckBox_CheckedChanged;
            addCheckBox.iColumnIndex = ItemGrid.Columns["Selected"].Index;
            addCheckBox.AddFullSelect();
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="dicFilter"></param>
        private void ShowData(Dictionary<string, string> dicFilter)
        {
            //重建序号列
            ItemGrid.Columns.Remove("FRowIndex");
            // FRowIndex is removed by name, created again and inserted at index 2 as a frozen,
            // read-only number column. Remove by name throws when the column is missing, and these
            // lines run before the try block.
            K3TreeGridView.K3TreeGridIntColumn FRowIndex = new K3TreeGridView.K3TreeGridIntColumn();
            FRowIndex.Name = "FRowIndex";
            FRowIndex.HeaderText = MultiLanguage.LoadKDString("序号");
            FRowIndex.Width = 40;
            FRowIndex.ReadOnly = true;
            FRowIndex.Frozen = true;
            FRowIndex.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ItemGrid.Columns.Insert(2, FRowIndex);
            // Resizing is turned off for the number column, as it is for Selected after the load.
            ItemGrid.Columns["FRowIndex"].Resizable = DataGridViewTriState.False;
            Dictionary<string, string> CondDict = new Dictionary<string, string>();
            // The panel conditions are always sent together with the filter scheme. The item class
            // and currency default to "0", and the end date is sent only when its box is ticked.
            CondDict.Add("ItemClassID", ((ComboBoxItem)cboItemClassID.SelectedItem).Value);
            // CustomID is the comma list of item IDs that the F7 lookup keeps in txtCustom.Tag, or
            // an empty string.
            CondDict.Add("CustomID", txtCustom.Tag == null ? "" : txtCustom.Tag.ToString());
            // The currency value "0" is the empty first entry added by GetCurrency.
            CondDict.Add("CurrencyID", ((ComboBoxItem)cboCurrency.SelectedItem).Value);
            if (dtEnd.Checked)
            {
                // The end date is sent as yyyy-MM-dd text.
                CondDict.Add("EndDate", dtEnd.Value.ToString("yyyy-MM-dd"));
            }
            long lngResult = -1;
            CSalesCollectionModel model = null;
            CSCAlarmSettingModel model1 = null;
            DataTable dtTSCPlan = null;
            DataTable dtTemp = null;
            try
            {
                // The tree is cleared inside the try, so a failure below leaves an empty or partly
                // filled grid.
                ItemGrid.Nodes.Clear();
                // Columns from index 255 onward are dynamic per-load columns. They are removed
                // before the reload so that they do not pile up across refreshes.
                while (ItemGrid.Columns.Count > DateColStartIndex)
                {
                    ItemGrid.Columns.RemoveAt(DateColStartIndex);
                }
                model = new CSalesCollectionModel();
                model1 = new CSCAlarmSettingModel();
                // dicFilter is null on the first load, and the model receives it together with the
                // panel conditions.
                lngResult = model.m_lngGetSalesCollectionDataByFilter(dicFilter, CondDict, out dtTSCPlan);
                // If the query fails, the method returns before the grid is filled. Nodes were
                // already cleared above, so the grid is left empty and Counts keeps its old value.
                if (lngResult < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询收款计划出错！"), true, MessageBoxIcon.Warning);
                    return;
                }
                model = null;
                // The alarm colour bands for "R" are read once per load. A null table leaves every
                // row white.
                lngResult = model1.lngGetAlarmSettingData("R", ref dtTemp);
                int iNorRows = 0;
                if (dtTemp != null)
                {
                    iNorRows = dtTemp.Rows.Count;
                }
                // iRow counts data rows from 1. It is shown in FRowIndex and used to look back at
                // the previous row. minday and maxday are overwritten for each band tested.
                int iRow = 1;
                int irowYue = 0;
                int minday = 1;
                int maxday = 999999;

                foreach (DataRow dr in dtTSCPlan.Rows)
                {
                    // Each plan row becomes one node in grid order, so node i and grid row i stay
                    // aligned.
                    K3TreeGridView.K3TreeGridNode node = ItemGrid.Nodes.Add();
                    // This default Tag is the white ARGB value. Every row must carry a parseable
                    // Tag, because deselecting a row calls int.Parse on it.
                    node.Tag = Color.White.ToArgb();
                    //将单号相同的隔行变色
                    node.Cells["FRowIndex"].Value = iRow;
                    // Rows are assumed to come back grouped by bill number. Only the first row of
                    // each bill gets the visible header cells and an editable amount. Later rows
                    // of the same bill are made read-only and carry only the hidden cells. iRow is
                    // 1-based, so the previous data row is at index iRow - 2.
                    if (iRow == 1 || dtTSCPlan.Rows[iRow - 2]["FBillNo"].ToString() != dr["FBillNo"].ToString())
                    {
                        // Header cells are filled only on a bill's first row. Later rows leave
                        // them empty, and the handlers recognise first rows by a non-null BillNo.
                        node.Cells["ItemClassID"].Value = dr["ItemClassType"];
                        node.Cells["CustNumber"].Value = dr["FCustID_FNDName"];
                        node.Cells["CustName"].Value = dr["FCustID_DSPName"];
                        node.Cells["Currency"].Value = dr["FCurrencyName"];
                        node.Cells["ExchangeRateType"].Value = dr["FExchangeRateType"];
                        node.Cells["ExchangeRate"].Value = dr["FExchangeRate"];
                        node.Cells["BillNo"].Value = dr["FBillNo"];
                        //单据类型
                        if (dr["FClassTypeID"] != null)
                        {
                            // Six bill type codes get a localized name. Any other code leaves
                            // BillType empty.
                            if (dr["FClassTypeID"].ToString() == "1000000")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("销售普通发票");
                            }
                            else if (dr["FClassTypeID"].ToString() == "1000002")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("销售增值税发票");
                            }
                            else if (dr["FClassTypeID"].ToString() == "1000021")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("其他应收单");
                            }
                            else if (dr["FClassTypeID"].ToString() == "1000500")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_销售普通发票");
                            }
                            else if (dr["FClassTypeID"].ToString() == "1000501")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_销售增值税发票");
                            }
                            else if (dr["FClassTypeID"].ToString() == "1000520")
                            {
                                node.Cells["BillType"].Value = MultiLanguage.LoadKDString("初始化_其他应收单");
                            }
                        }
                        // Dates are parsed again and stored as yyyy-MM-dd text. An empty database
                        // value gives an empty cell.
                        node.Cells["BillDate"].Value = (dr["FBillDate"] != null && dr["FBillDate"].ToString() != "" ? DateTime.Parse(dr["FBillDate"].ToString()).ToString("yyyy-MM-dd") : "");
                        node.Cells["FinancialDate"].Value = (dr["FFincDate"] != null && dr["FFincDate"].ToString() != "" ? DateTime.Parse(dr["FFincDate"].ToString()).ToString("yyyy-MM-dd") : "");
                        // Type 1000021 never shows an invoice date.
                        node.Cells["EnsureInvoiceDate"].Value = (dr["FClassTypeID"].ToString() != "1000021" && dr["FEnsureInvoiceDate"] != null && dr["FEnsureInvoiceDate"].ToString() != "" ? DateTime.Parse(dr["FEnsureInvoiceDate"].ToString()).ToString("yyyy-MM-dd") : "");
                        node.Cells["EnsureInvoiceNo"].Value = dr["FEnsureInvoiceNo"];
                        node.Cells["AccountID"].Value = dr["FAccountID"];
                        node.Cells["AccountName"].Value = dr["FAcctID_DSPName"];
                        node.Cells["BeiZhu"].Value = dr["FBeiZhu"];
                        node.Cells["Condition"].Value = dr["FCondition"];
                        node.Cells["ZhiDan"].Value = dr["ZhiDan"];
                        //审核人 已审核才有审核人
                        node.Cells["ShenHe"].Value = (dr["ShenHe"] != null && dr["ShenHe"].ToString() != "" && dr["ShenHe"].ToString() != "0") ? dr["ShenHe"] : "";
                        //审核、记账、总帐
                        node.Cells["JiZhang"].Value = (dr["JiZhang"] != null && dr["JiZhang"].ToString() != "" && dr["JiZhang"].ToString() != "0") ? dr["JiZhang"] : ""; ;                        
                        node.Cells["Digest"].Value = dr["FNote"];
                        node.Cells["DeptID"].Value = dr["FDeptID"];
                        node.Cells["Dept"].Value = dr["FDeptName"];
                        node.Cells["OperaID"].Value = dr["FOperID"];
                        node.Cells["Operator"].Value = dr["FOperator"];
                        //结算方式
                        node.Cells["SettleID"].Value = (dr["FSettleID"] != null && dr["FSettleID"].ToString() != "0") ? dr["FSettleID"] : "";
                        node.Cells["SettleName"].Value = dr["FSettleName"];
                        node.Cells["SaleStyle"].Value = (dr["FSaleStyle"] != null && dr["FSaleStyle"].ToString() != "0") ? dr["FSaleStyle"] : "";
                        node.Cells["SaleStyleName"].Value = dr["FSaleStyleName"];
                        // Amounts are stored as text already formatted with the bill's own scale,
                        // for example "N2" for FScale 2. Code that reads them back parses that
                        // formatted text, so a change of culture or group separators affects
                        // parsing as well as display.
                        node.Cells["PlanSCAmountFor"].Value = decimal.Parse(dr["FPlanSCAmountFor"].ToString()).ToString("N" + dr["FScale"].ToString());
                        node.Cells["PlanSCAmount"].Value = decimal.Parse(dr["FPlanSCAmount"].ToString()).ToString("N" + dr["FScale"].ToString());
                        node.Cells["PlanSCAmountFor"].Style.Format = "N" + dr["FScale"].ToString(); ;
                        node.Cells["PlanSCAmount"].Style.Format = "N" + dr["FScale"].ToString(); ;
                        node.Cells["FSendDate"].Value = dr["FSendDate"];
                    }
                    else
                    {
                        // Continuation rows cannot be edited and show no amount, but their plan
                        // limit is still kept in the hidden cell.
                        node.Cells["PlanSCAmountFor"].ReadOnly = true;
                        node.Cells["PlanSCAmount"].ReadOnly = true;
                    }
                    // PlanSCAmountForHide keeps the planned amount from the query for every row,
                    // including repeat rows. The cell-edit check and lngInvalidSCAmount use it as
                    // the limit for what the user may enter.
                    node.Cells["PlanSCAmountForHide"].Value = decimal.Parse(dr["FPlanSCAmountFor"].ToString()).ToString("N" + dr["FScale"].ToString());
                    node.Cells["PlanSCAmountForHide"].Style.Format = "N" + dr["FScale"].ToString();
                    // The hidden exchange rate is kept on every row, which is why the actions read
                    // it instead of the visible rate.
                    node.Cells["ExchangeRateHide"].Value = dr["FExchangeRate"];
                    //币别 人民币
                    node.Cells["CurrencyNumber"].Value = dr["CurrencyNumber"];
                    //核算项目类型
                    node.Cells["ItemClassIDHide"].Value = dr["FItemClassID"];
                    //隐藏单据列 选中列 对应客户列 币别ID 单据类型 单据日期

                    node.Cells["BillNoHide"].Value = dr["FBillNo"];
                    // CustNumberHide and CurrencyID are the values the actions compare to require
                    // one customer and one currency.
                    node.Cells["CustNumberHide"].Value = dr["FCustID_FNDName"];
                    node.Cells["CurrencyID"].Value = dr["FCurrencyID"];
                    node.Cells["ClassTypeID"].Value = dr["FClassTypeID"];
                    // ARDate is stored as yyyy-MM-dd text, and CapMonitor reads it back with
                    // Util.DbDateTime.
                    node.Cells["ARDate"].Value = (dr["FARDate"] != null && dr["FARDate"].ToString() != "" ? DateTime.Parse(dr["FARDate"].ToString()).ToString("yyyy-MM-dd") : "");

                    // Example: FAmountFor 1234.5 with FScale 2 is shown as 1,234.50 under a
                    // culture that groups digits with commas.
                    node.Cells["AmountFor"].Value = decimal.Parse(dr["FAmountFor"].ToString()).ToString("N" + dr["FScale"].ToString());
                    // Local-currency columns use the account-set scale in strScale.
                    // Original-currency columns use the per-row FScale.
                    node.Cells["Amount"].Value = decimal.Parse(dr["FAmount"].ToString()).ToString("N" + strScale);
                    // The collected amount is the total minus the remaining amount. When that
                    // difference is zero the cell is left blank instead of showing 0.00.
                    node.Cells["YiShouFor"].Value = (decimal.Parse(dr["FAmountFor"].ToString()) - decimal.Parse(dr["FRemainAmountFor"].ToString()) != 0 ?
                        (decimal.Parse(dr["FAmountFor"].ToString()) - decimal.Parse(dr["FRemainAmountFor"].ToString())).ToString("N" + dr["FScale"].ToString()) : "");
                    // Example: FAmount 1000 and FRemainAmount 400 give 600.00 when strScale is 2.
                    node.Cells["YiShou"].Value = (decimal.Parse(dr["FAmount"].ToString()) - decimal.Parse(dr["FRemainAmount"].ToString()) != 0 ?
                        (decimal.Parse(dr["FAmount"].ToString()) - decimal.Parse(dr["FRemainAmount"].ToString())).ToString("N" + strScale) : "");
                    node.Cells["RemainAmountFor"].Value = decimal.Parse(dr["FRemainAmountFor"].ToString()).ToString("N" + dr["FScale"].ToString());
                    node.Cells["RemainAmount"].Value = decimal.Parse(dr["FRemainAmount"].ToString()).ToString("N" + strScale);
                    // A row's overdue-day count picks its warning colour from the alarm settings
                    // loaded above. A positive count lands in the "ExpiresDays" column and a zero
                    // or negative count in "NotExpiresDays". Only a row that matches an alarm band
                    // has its node Tag replaced. Other rows keep the white ARGB value set when the
                    // node was created.
                    if (int.Parse(dr["FExpiresDays"].ToString()) > 0)
                    {
                        // FExpiresDays must be an integer string. int.Parse throws otherwise, and
                        // the catch ends the load.
                        node.Cells["ExpiresDays"].Value = dr["FExpiresDays"];
                    }
                    else
                    {
                        node.Cells["NotExpiresDays"].Value = dr["FExpiresDays"];
                    }
                    // These hidden IDs key the actions: DetailID for locks, InterID or BillID for
                    // the bill, and EntryID and FItemID for mail and write-off.
                    node.Cells["DetailID"].Value = dr["FDetailID"];
                    node.Cells["EntryID"].Value = dr["FEntryID"];
                    node.Cells["InterID"].Value = dr["FInterID"];
                    node.Cells["BillID"].Value = dr["FBillID"];
                    node.Cells["FItemID"].Value = dr["FItemID"];
                    // The item class name is also kept in this cell's Tag. The visible cell is
                    // filled only on first rows, but the Tag is present on every row.
                    node.Cells["ItemClassID"].Tag = dr["ItemClassType"];
                    //精度处理
                    if (lstScale != null && lstScale.Count > 0)
                    {
                        for (int x = 0; x < lstScale.Count; x++)
                        {
                            // The exchange-rate display scale is looked up by bill type in the
                            // first scale dictionary that contains that type. If no dictionary
                            // contains it, the column keeps its default format.
                            if (lstScale[x].ContainsKey(dr["FClassTypeID"].ToString()))
                            {
                                // Example: a stored scale of "4" formats the rate as N4.
                                node.Cells["ExchangeRate"].Style.Format = "N" + lstScale[x][dr["FClassTypeID"].ToString()];
                                break;
                            }
                        }
                    }
                    // The sign of irowYue chooses which set of alarm rows can apply. A positive
                    // count is compared only with rows whose FExpire is "1", and a negative count
                    // only with rows whose FExpire is "0". A count of exactly zero matches neither
                    // set, so the row stays white.
                    irowYue = int.Parse(dr["FExpiresDays"].ToString());
                    //根据事先设置的预警颜色、天数 修改单行的颜色设置
                    //未逾期单据，按以上预警设置的方式进行设置。
                    //先设定 不处理表格中的空行
                    if (iNorRows > 0)
                    {
                        for (int i = 0; i < iNorRows; i++)
                        {
                            // Alarm rows are tried in the order the table returned them, and the
                            // first match wins because of the break. If two bands overlap, the
                            // band listed earlier decides the colour.
                            if (irowYue > 0 && dtTemp.Rows[i]["FExpire"].ToString() == "1")
                            {
                                if (dtTemp.Rows[i]["FGroupName"].ToString().Contains("以上"))
                                {
                                    // A group name containing "以上" is read as an open band. The
                                    // text "天以上" is removed and the rest is parsed as the lower
                                    // bound. For example, "30天以上" gives minday 30, so a count of
                                    // 45 matches. A name that still has other text after the
                                    // removal throws, and the catch in this method ends the whole
                                    // load.
                                    minday = int.Parse(dtTemp.Rows[i]["FGroupName"].ToString().Replace("天以上", ""));
                                    if (irowYue >= minday)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtTemp.Rows[i]["FColor"].ToString()));
                                        // The chosen colour is also kept in node.Tag as an ARGB
                                        // integer string. The click and header-checkbox handlers
                                        // read this Tag to restore the row colour after
                                        // deselection, so Tag must always hold something int.Parse
                                        // accepts.
                                        node.Tag = dtTemp.Rows[i]["FColor"].ToString();
                                        break;
                                    }
                                }
                                else
                                {
                                    // A closed band takes its lower bound from the text before the
                                    // first "-" in the group name, and its upper bound from FDays.
                                    // For example, "1-30" with FDays 30 matches counts 1 to 30
                                    // inclusive. A name without "-" makes IndexOf return -1, and
                                    // Substring then throws.
                                    minday = int.Parse(dtTemp.Rows[i]["FGroupName"].ToString().Substring(0, dtTemp.Rows[i]["FGroupName"].ToString().IndexOf("-")));
                                    maxday = int.Parse(dtTemp.Rows[i]["FDays"].ToString());
                                    if (irowYue >= minday && irowYue <= maxday)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtTemp.Rows[i]["FColor"].ToString()));
                                        node.Tag = dtTemp.Rows[i]["FColor"].ToString();
                                        break;
                                    }
                                }
                            }
                            //逾期按以下方式设置（逾期设置中不设置天以上一说）
                            if (irowYue < 0 && dtTemp.Rows[i]["FExpire"].ToString() == "0")
                            {
                                if (dtTemp.Rows[i]["FGroupName"].ToString().Contains("以上"))
                                {
                                    minday = int.Parse(dtTemp.Rows[i]["FGroupName"].ToString().Replace("天以上", ""));
                                    // In this branch irowYue is negative, so the bands are
                                    // compared with its absolute value. A count of -45 is tested
                                    // as 45 against the same kind of bounds used for the positive
                                    // branch.
                                    if (Math.Abs(irowYue) >= minday)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtTemp.Rows[i]["FColor"].ToString()));
                                        node.Tag = dtTemp.Rows[i]["FColor"].ToString();
                                        break;
                                    }
                                }
                                else
                                {
                                    minday = int.Parse(dtTemp.Rows[i]["FGroupName"].ToString().Substring(0, dtTemp.Rows[i]["FGroupName"].ToString().IndexOf("-")));
                                    maxday = int.Parse(dtTemp.Rows[i]["FDays"].ToString());
                                    if (Math.Abs(irowYue) >= minday && Math.Abs(irowYue) <= maxday)
                                    {
                                        node.DefaultCellStyle.BackColor = Color.FromArgb(int.Parse(dtTemp.Rows[i]["FColor"].ToString()));
                                        node.Tag = dtTemp.Rows[i]["FColor"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    //下一单据
                    iRow++;
                } // for循环结束
                // HideCheckBoxCol compares neighbouring rows, so it runs only after every row has
                // been added.
                HideCheckBoxCol();
                //获取行数
                Counts = ItemGrid.Rows.Count;
                ItemGrid.Columns["Selected"].Resizable = DataGridViewTriState.False;
            }
            catch (Exception exp)
            {
                // An exception in the row loop skips HideCheckBoxCol and the Counts update. The
                // rows added so far stay on screen while Counts keeps its old value.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(exp.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null; model1 = null; dtTSCPlan = null;
            }
            //表头全选打钩
            if (addCheckBox != null)
            {
                // Any reload clears the header "select all" box, because the new rows start
                // unselected.
                addCheckBox.ckBox.Checked = false;
            }
        }
        /// <summary>
        /// 获取币别
        /// </summary>
        public void GetCurrency()
        {
            // Fills cboCurrency from the currency query. On a query error or an empty result the
            // combo stays empty.
            DataTable dtCurrency = null;
            try
            {
                cboCurrency.Items.Clear();
                // The arguments "0" and "" are passed to the query unchanged.
                long lngResult = PublicFunction.GetCurrency("0", "", ref dtCurrency);
                if (lngResult < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Warning);
                    return;
                }
                if (dtCurrency == null || dtCurrency.Rows.Count == 0)
                {
                    return;
                }
                // The first entry, with value "0", stands for all currencies. The combo keeps no
                // entries when the query returns no rows.
                cboCurrency.Items.Add(new ComboBoxItem("", "0"));
                foreach (DataRow drRow in dtCurrency.Rows)
                {
                    // Each entry shows FName and carries FCurrencyID as its value, which ShowData
                    // sends as CurrencyID.
                    cboCurrency.Items.Add(new ComboBoxItem(drRow["FName"].ToString(), drRow["FCurrencyID"].ToString()));
                }
                cboCurrency.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurrency = null;
            }
        }
        /// <summary>
        /// 获取本位币小数位数
        /// </summary>
        public void GetLocalCurrency()
        {
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // GetFBWB returns the local currency ID and writes its decimal places into
                // strScale. Both keep their defaults, "1" and "2", if the call throws.
                strBWBID = model.GetFBWB(ref  strScale);
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
        }
        /// <summary>
        /// 设置核算项目类型
        /// </summary>
        public void SetItemClassType()
        {
            cboItemClassID.Items.Clear();
            // Index 0, with value "0", means all item classes. Selecting it disables the item text
            // box and the F7 button.
            cboItemClassID.Items.Add(new ComboBoxItem("", "0"));
            // Codes 1, 2, 3 and 8 select the customer, department, employee and supplier lists in
            // the F7 handlers.
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("客户"), "1"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("部门"), "2"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("职员"), "3"));
            cboItemClassID.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("供应商"), "8"));
            cboItemClassID.SelectedIndex = 0;
        }
        /// <summary>
        /// 获取精度设置值
        /// </summary>
        public void GetExchangeRateScale()
        {
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // The scale list is requested only for these six bill types, the same types
                // ShowData names in the bill-type column.
                string strTranType = "1000000,1000002,1000021,1000500,1000501,1000520";
                // ShowData reads lstScale as dictionaries keyed by bill type code, with values
                // that follow "N" in the exchange-rate format.
                model.GetExchangeRateScale(strTranType, ref lstScale);
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(exp.Message), true, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 初始化表格样式
        /// </summary>
        private void InitialItemGridStyle()
        {
            //冻结列
            DataGridViewColumn[] dgvFrozenCol = NativeMethods.MakeIndexColAndInvisibleNodeCol(ItemGrid);
            // The columns returned by MakeIndexColAndInvisibleNodeCol are frozen so that they stay
            // in place while scrolling.
            foreach (DataGridViewColumn dgvOneCol in dgvFrozenCol)
            {
                dgvOneCol.Frozen = true;
            }
            // The style object is built per user and bound to the grid through m_GridColControl.
            // WndProc and the ShowHideCol action later save the layout through it.
            m_CSalesCollectionStyle = new CSalesCollectionStyle(CurrLoginInfo.UserID);
            m_GridColControl.SetGrid(ItemGrid, m_CSalesCollectionStyle);
        }
        /// <summary>
        /// 打印、预览操作
        /// </summary>
        /// <param name="isPrint">isprint = false 预览</param>
        private void Print(bool isPrint)
        {
            List<string> lstHeader = new List<string>();
            List<DataTable> lstDt = new List<DataTable>();

            string strHead = string.Empty;
            DataTable dt = null;

            // Print and preview both use a single header and a single table.
            BuildPrintData(ref strHead, ref dt);

            lstHeader.Add(strHead);
            lstDt.Add(dt);

            if (isPrint)
            {
                // A new blank Form is passed to PrintHelper in both cases.
                PrintHelper.Print(new Form(), lstHeader, lstDt);
            }
            else
            {
                PrintHelper.Preview(new Form(), lstHeader, lstDt);
            }
        }

        /// <summary>
        /// 构建Print数据
        /// </summary>
        /// <param name="head"></param>
        /// <param name="dt"></param>
        private void BuildPrintData(ref string head, ref DataTable dt)
        {
            head = MultiLanguage.LoadKDString("收款计划表") + "\r\n";

            DataColumn dcRelation = null;
            dt = new DataTable();

            int columns = this.ItemGrid.Columns.Count;
            // Column 0 is always left out, and so is the checkbox column. Only visible columns are
            // printed, and each one takes its name and header text from the grid.
            for (int i = 1; i < columns; i++)
            {
                if (this.ItemGrid.Columns[i].Visible && !this.ItemGrid.Columns[i].Name.Equals("Selected"))
                {
                    dcRelation = new DataColumn(this.ItemGrid.Columns[i].Name);
                    dcRelation.Caption = this.ItemGrid.Columns[i].HeaderText;

                    dt.Columns.Add(dcRelation);
                }
            }

            // Every grid row is printed, including continuation rows whose header cells are blank.
            foreach (DataGridViewRow row in this.ItemGrid.Rows)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn dc in dt.Columns) 
                {
                    // Each cell is printed as it is shown on screen, using its formatted value.
                    dr[dc] =  row.Cells[dc.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// 清空按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            // Resets the panel conditions without reloading. The next search or refresh uses the
            // cleared values.
            txtCustom.Text = "";
            txtCustom.Tag = null;
            cboCurrency.SelectedIndex = 0;
            this.cboItemClassID.SelectedIndex = 0;
            dtEnd.ShowCheckBox = true;
            this.dtEnd.Checked = false;
        }
        /// <summary>
        /// 隐藏单号重复的列的选中列
        /// </summary>
        private void HideCheckBoxCol()
        {
            // A row whose bill number equals the one before it gets a blank read-only text cell in
            // place of a checkbox. Its colours are set to the BillNo cell's colours so that the
            // cell looks empty. Only the first row of each bill can be ticked.
            for (int i = 0; i < ItemGrid.Rows.Count - 1; i++)
            {
                // Example: bill numbers A, A and B leave a checkbox only on rows 0 and 2.
                if (ItemGrid.Rows[i].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[i + 1].Cells["BillNoHide"].Value.ToString())
                {
                    DataGridViewTextBoxCell chkCell = new DataGridViewTextBoxCell();
                    chkCell.Value = "";
                    // Replacing the cell object removes the checkbox from that row.
                    ItemGrid.Rows[i + 1].Cells["Selected"] = chkCell;
                    ItemGrid.Rows[i + 1].Cells["Selected"].ReadOnly = true;
                    ItemGrid.Rows[i + 1].Cells["Selected"].Style.ForeColor = ItemGrid.Rows[i + 1].Cells["BillNo"].Style.BackColor;
                    ItemGrid.Rows[i + 1].Cells["Selected"].Style.BackColor = ItemGrid.Rows[i + 1].Cells["BillNo"].Style.BackColor;
                }
            }
        }
        private void txtCustom_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        private void SendMail()
        {
            // Builds a table of the selected rows, groups it by partner and sends dunning mail
            // through SendEmailInBill.
            string strProductName = "AR2000";
            // Scheme 1000557 and an empty template ID are passed to SendEmailInBill unchanged.
            long lngSchemeID = 1000557;
            string strTempID = string.Empty;
            int iHasQZClassTypeCount = 0;
            // The table columns hold the values that the two Vector builders read.
            System.Data.DataTable selectedBillOrg = new System.Data.DataTable();
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("ClassTypeID"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("InterID"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("BillNo"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("DetailID"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("EntryID"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("SupplyID"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("SupplyName"));
            selectedBillOrg.Columns.Add(new System.Data.DataColumn("ItemClassID"));
            List<int> lstArray = new List<int>();
            for (int i = 0; i < Counts; i++)
            {
                // Rows whose item class is "2" are counted and excluded. If any are found, sending
                // stops with a warning even when other rows qualify.
                if (ItemGrid.Rows[i].Cells["ItemClassIDHide"].Value != null && ItemGrid.Rows[i].Cells["ItemClassIDHide"].Value.ToString() == "2")
                {
                    iHasQZClassTypeCount++;
                }
                else if (ItemGrid.Rows[i].Cells["SelectedHide"].Value != null && ItemGrid.Rows[i].Cells["SelectedHide"].Value.ToString() == "True")
                {
                    DataGridViewRow drItem = ItemGrid.Rows[i];
                    // SupplyID is taken from FItemID and SupplyName from CustName. CustName is set
                    // only on first rows, so continuation rows give an empty name.
                    selectedBillOrg.Rows.Add(
                     Util.DbString(drItem.Cells["ClassTypeID"].Value, ""),
                     Util.DbString(drItem.Cells["InterID"].Value, ""),
                     Util.DbString(drItem.Cells["BillNoHide"].Value, ""),
                     Util.DbString(drItem.Cells["DetailID"].Value, ""),
                     Util.DbString(drItem.Cells["EntryID"].Value, ""),
                     Util.DbString(drItem.Cells["FItemID"].Value, ""),
                     Util.DbString(drItem.Cells["CustName"].Value, ""),
                     Util.DbString(drItem.Cells["ItemClassIDHide"].Value, ""));
                }
            }
            try
            {
                // At least one selected row of another item class is required before anything is
                // sent.
                if (selectedBillOrg.Rows.Count < 1)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一个核算项目类别非部门的单据！"), true, MessageBoxIcon.Warning);
                    return;
                }
                if (iHasQZClassTypeCount > 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("核算项目类别为部门的单据不会发送！"), true, MessageBoxIcon.Warning);
                    return;
                }
                // Bills are grouped by partner with DetailID as the ID column, and the source
                // details are passed row by row.
                bool bRez = PublicFunction.SendEmailInBill(strTempID, lngSchemeID, CurrLoginInfo.UserID, GetBillInfo(selectedBillOrg, "DetailID"), GetOriginBillInfo(selectedBillOrg));
                // The completion entry is logged once the send call returns without an exception.
                PublicFunction.WriteLog(strProductName, (int)LogType.EDIT, MultiLanguage.LoadKDString("发送销售收款信息完成。"));
            }
            catch (Exception exp)
            {
                PublicFunction.WriteLog(strProductName, (int)LogType.EDIT, MultiLanguage.LoadResFormat("发送销售收款信息失败：%1", exp.Message));
                PublicFunction.ShowMessage(MultiLanguage.LoadResFormat("调用发送失败：%1", exp.Message), true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 发送邮件获取单据Vector信息
        /// </summary>
        /// <param name="dtBills"></param>
        /// <param name="strIDName"></param>
        /// <returns></returns>
        private Vector GetBillInfo(System.Data.DataTable dtBills, string strIDName)
        {
            // Rows are grouped by SupplyID, so each partner gets one dictionary. The IDs from the
            // given column are appended to its "InterID" value with commas. For example, two rows
            // for one partner give "11,12".
            try
            {
                Vector vResult = new VectorClass();
                Dictionary dictOneSupplierBills = new DictionaryClass();
                string strSupplyID = string.Empty;
                List<string> lstTempSupplyID = new List<string>();

                if (dtBills != null && dtBills.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow drBill in dtBills.Rows)
                    {
                        strSupplyID = drBill["SupplyID"].ToString();
                        dictOneSupplierBills = new DictionaryClass();
                        if (lstTempSupplyID != null && lstTempSupplyID.Count > 0)
                        {
                            // lstTempSupplyID records which partners already have a dictionary in
                            // vResult, in the order they were added.
                            int x = lstTempSupplyID.IndexOf(strSupplyID);
                            if (x > -1)
                            {
                                // The vector here is searched from index 1 to UBound, so its
                                // indexes start at 1.
                                for (int i = 1; i <= ((Vector)vResult).UBound; i++)
                                {
                                    dictOneSupplierBills = (Dictionary)vResult[i];
                                    // The partner's dictionary is found by comparing its stored
                                    // SupplyID.
                                    if (dictOneSupplierBills.GetValue("SupplyID", System.Reflection.Missing.Value).Equals(strSupplyID))
                                    {

                                        string strInterIDValue = dictOneSupplierBills.GetValue("InterID", System.Reflection.Missing.Value).ToString();
                                        string strNewInterValue = strInterIDValue + "," + drBill[strIDName].ToString();
                                        object objinter = strNewInterValue;
                                        dictOneSupplierBills.let_Value("InterID", ref objinter);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                lstTempSupplyID.Add(strSupplyID);
                                //给Vector中的一行Dictionary赋值
                                object objItemClassID = drBill["ItemClassID"].ToString();
                                dictOneSupplierBills.let_Value("ItemClassID", ref objItemClassID);
                                object objSupplyID = strSupplyID;
                                dictOneSupplierBills.let_Value("SupplyID", ref objSupplyID);
                                object objSupplyName = drBill["SupplyName"].ToString();
                                dictOneSupplierBills.let_Value("SupplyName", ref objSupplyName);
                                object objInterID = drBill[strIDName].ToString();
                                dictOneSupplierBills.let_Value("InterID", ref objInterID);
                                vResult.Add(dictOneSupplierBills);
                            }
                        }
                        else
                        {
                            // The first row always starts a new partner entry.
                            lstTempSupplyID.Add(strSupplyID);
                            object objItemClassID = drBill["ItemClassID"].ToString();
                            dictOneSupplierBills.let_Value("ItemClassID", ref objItemClassID);
                            object objSupplyID = drBill["SupplyID"].ToString();
                            dictOneSupplierBills.let_Value("SupplyID", ref objSupplyID);
                            object objSupplyName = drBill["SupplyName"].ToString();
                            dictOneSupplierBills.let_Value("SupplyName", ref objSupplyName);
                            object objInterID = drBill[strIDName].ToString();
                            dictOneSupplierBills.let_Value("InterID", ref objInterID);
                            vResult.Add(dictOneSupplierBills);
                        }
                    }
                }

                return vResult;
            }
            catch (Exception exp)
            {
                // Exceptions are rethrown to SendMail, whose catch logs and shows them.
                throw exp;
            }
        }

        /// <summary>
        /// 发送邮件获取单据的来源单号信息（来自单据的关联关系，没有显示源单关系）
        /// </summary>
        /// <param name="dtBills"></param>
        /// <returns></returns>
        private Vector GetOriginBillInfo(System.Data.DataTable dtBills)
        {
            try
            {
                Vector vResult = new VectorClass();

                if (dtBills != null && dtBills.Rows.Count > 0)
                {
                    Dictionary dic = null;
                    // One dictionary is made per selected row, keeping the source bill type,
                    // number, entry and detail IDs for the mail body.
                    foreach (System.Data.DataRow drBill in dtBills.Rows)
                    {
                        dic = new DictionaryClass();

                        //给Vector中的一行Dictionary赋值
                        object objItemClassID = drBill["ItemClassID"].ToString();
                        dic.let_Value("FItemClassID", ref objItemClassID);
                        object objSupplyID = drBill["SupplyID"].ToString();
                        dic.let_Value("FSupplyID", ref objSupplyID);
                        object objTranType = drBill["ClassTypeID"].ToString();
                        dic.let_Value("FTranType", ref objTranType);
                        object objBillNo = drBill["BillNo"].ToString();
                        dic.let_Value("FBillNo", ref objBillNo);
                        object objInterID = drBill["InterID"].ToString();
                        dic.let_Value("FInterID", ref objInterID);
                        object objEntryID = drBill["EntryID"].ToString();
                        dic.let_Value("FEntryID", ref objEntryID);
                        object objListEntryID = drBill["DetailID"].ToString();
                        dic.let_Value("FListEntryID", ref objListEntryID);

                        vResult.Add(dic); //一个Dictionary，就是一单
                    }
                }

                return vResult;
            }
            catch (Exception exp)
            {
                // Exceptions are rethrown to SendMail in the same way.
                throw exp;
            }
        }
        /// <summary>
        /// 核算项目类型改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboItemClassID_SelectedIndexChanged(object sender, EventArgs e)
        {
            //默认全部
            this.txtCustom.Text = "";
            // Changing the class clears the chosen items, because their IDs belong to the previous
            // class.
            this.txtCustom.Tag = null;
            //全部则不可选
            this.txtCustom.Enabled = 0 != cboItemClassID.SelectedIndex;
            //不能F7引用时不显示
            this.btnF7.Enabled = this.txtCustom.Enabled;
            this.btnF7.Visible = this.txtCustom.Enabled;
        }
        /// <summary>
        /// 保存界面设置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="FValue"></param>
        private void SaveSetting(string key, string FValue = "")
        {
            // Every setting is stored per user in section "SalesCollection_01", and GetSetting
            // reads that same section.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The four entries give the row's user, section, key and value.
            dic["FUserID"] = CurrLoginInfo.UserID.ToString();
            dic["FSection"] = "SalesCollection_01";
            dic["FKey"] = key;
            dic["FValue"] = FValue;
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                model.lngSaveSettingData(dic);
                model = null;
            }
            catch (Exception exp)
            {
                // Failures are rethrown, so a save error reaches the caller, such as MenuClick.
                throw exp;
            }
        }

        /// <summary>
        /// 获取界面设置，类型菜单定义/快捷方式/历史记录
        /// </summary>
        private void GetSetting()
        {
            CPublicModel model = null;
            DataTable dtTemp = null;
            try
            {
                model = new CPublicModel();
                // Rows are read for the current user from section SalesCollection_01.
                dtTemp = model.strGetSalesSettingData(CurrLoginInfo.UserID.ToString(), "SalesCollection_01");
                // With no saved rows, strCollectionType stays "ARCollection" and the menu items
                // keep their current state.
                if (dtTemp == null || dtTemp.Rows.Count <= 0)
                {
                    return;
                }
                model = null;
                string strTemp = "";
                foreach (DataRow dr in dtTemp.Rows)
                {
                    //FValue
                    strTemp = dr["FValue"].ToString();
                    // Only the collection type and the two invoice-merge keys are understood. Any
                    // collection value other than "ARCollection" selects cash collection.
                    switch (dr["Fkey"].ToString())
                    {
                        case "CollectionSetting":
                            if (strTemp == "ARCollection")
                            {
                                strCollectionType = "ARCollection";
                                MenuLists.dicMenuObj["ARCollection"].CheckState = CheckState.Checked;
                                MenuLists.dicMenuObj["CashCollection"].CheckState = CheckState.Unchecked;
                            }
                            else
                            {
                                strCollectionType = "CashCollection";
                                MenuLists.dicMenuObj["ARCollection"].CheckState = CheckState.Unchecked;
                                MenuLists.dicMenuObj["CashCollection"].CheckState = CheckState.Checked;
                            }
                            break;
                        case "invoicePrice":
                            ToolStripMenuItem invoicePriceMenu = this.MenuLists.dicMenuObj["invoicePrice"];
                            // Only "1" checks the item. Any other stored value unchecks it.
                            invoicePriceMenu.CheckState = (strTemp == "1" ? CheckState.Checked : CheckState.Unchecked);
                            break;
                        case "invoiceModel":
                            ToolStripMenuItem invoicemodelMenu = this.MenuLists.dicMenuObj["invoiceModel"];
                            invoicemodelMenu.CheckState = (strTemp == "1" ? CheckState.Checked : CheckState.Unchecked);
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are rethrown to FisrtLoadData.
                throw exp;
            }
        }
        
        /// <summary>
        /// 呼叫BOS单据显示界面
        /// </summary>
        private void CallBosBill()
        {            
            foreach (DataGridViewRow dr in ItemGrid.Rows) 
            {
                // Only the first selected row is opened. Bill type 1000021 is opened by BillID and
                // the others by InterID.
                if (Util.DBBool(dr.Cells["SelectedHide"].Value, false))
                {
                    // Util.DbInt32 falls back to 0 for both the type and the key.
                    PublicFunction.CallBosBill(
                        Util.DbInt32(dr.Cells["ClassTypeID"].Value, 0),
                        Util.DbInt32(dr.Cells["ClassTypeID"].Value, 0) == 1000021 ? Util.DbInt32(dr.Cells["BillID"].Value, 0) : Util.DbInt32(dr.Cells["InterID"].Value, 0));
                    break;
                }
            }
        }

        /// <summary>
        /// 选中行数
        /// </summary>
        /// <returns></returns>
        private int GetSelectedRows()
        {
            // lstSelRows is rebuilt on every call with each flagged row in grid order,
            // continuation rows included. Callers read both the list and the returned count.
            lstSelRows.Clear();
            for (int i = 0; i < ItemGrid.Rows.Count; i++)
            {
                if (Util.DBBool(ItemGrid.Rows[i].Cells["SelectedHide"].Value, false))
                {
                    lstSelRows.Add(i);
                }
            }
            return lstSelRows.Count;
        }

        /// <summary>
        /// 校验计划收款金额是否大于等于应收金额
        /// </summary>
        /// <returns></returns>
        private long lngInvalidSCAmount()
        {
            decimal decPlanSC = 0;
            decimal decYingShou = 0;
            // lstSelRows is refreshed here, so this check and the CapMonitor branch see the same
            // selection rules.
            GetSelectedRows();
            int iSelectedCount = lstSelRows.Count;
            // An empty selection returns -1 without a message.
            if (iSelectedCount <= 0)
            {
                return -1;
            }
            try
            {
                for (int j = 0; j < iSelectedCount; j++)
                {
                    // Validation reads each bill's first selected row, where the amount cell can
                    // be edited, and skips the rows that follow it.
                    if (j > 0 && (ItemGrid.Rows[lstSelRows[j]].Cells["ClassTypeID"].Value.ToString() == ItemGrid.Rows[lstSelRows[j - 1]].Cells["ClassTypeID"].Value.ToString()
                        && ItemGrid.Rows[lstSelRows[j]].Cells["BillNoHide"].Value.ToString() == ItemGrid.Rows[lstSelRows[j - 1]].Cells["BillNoHide"].Value.ToString()))
                    {
                        continue;
                    }
                    // A plan amount of exactly 0 matches neither sign test below, so any entry
                    // passes for that bill.
                    if (ItemGrid.Rows[lstSelRows[j]].Cells["PlanSCAmountFor"].EditedFormattedValue == null)
                    {
                        return -1;
                    }
                    //本期收款金额
                    decPlanSC = decimal.Parse(ItemGrid.Rows[lstSelRows[j]].Cells["PlanSCAmountFor"].EditedFormattedValue.ToString());
                    //应收金额
                    decYingShou = decimal.Parse(ItemGrid.Rows[lstSelRows[j]].Cells["PlanSCAmountForHide"].EditedFormattedValue.ToString());

                    //说明应收金额大于0
                    if (decYingShou > 0)
                    {
                        //如果之前金额小于等于0 或者 则提示金额不正确，请重新输入
                        if (decPlanSC < 0m || decPlanSC > decYingShou)
                        {
                            // Example: a plan of 500 with an entry of 600 or -1 is refused.
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Warning);
                            return -1;
                        }
                    }
                    //如果应收金额小于0 
                    else if (decYingShou < 0)
                    {
                        //且以前输入收款金额大于0
                        if (decPlanSC > 0 || decPlanSC < decYingShou)
                        {
                            // Example: a plan of -500 with an entry of 1 or -501 is refused.
                            PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Warning);
                            return -1;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // decimal.Parse failures, such as text containing letters, land here and show the
                // same message.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的金额不正确，请重新输入！"), true, MessageBoxIcon.Warning);
                return -1;
            }
            // 1 means every first row passed, and callers stop on any negative value.
            return 1;
        }
        /// <summary>
        /// 显示邮件发送日志
        /// </summary>
        private void ShowSendEmailLogs()
        {
            try
            {
                StringBuilder strFilterSb = new StringBuilder();
                Dictionary dictRez = new DictionaryClass();
                Vector selectedInfo = new VectorClass();
                //加条件是为了以后有其他邮件发送时，只让此窗体呈现自己发送的邮件。
                object fstringVal = @" not Exists(Select 1 From t_AR_SendReportEntry v where v.FSendClassID=21 and v.FID=t_AR_SendReport.FID) ";
                ((KFO.IDictionary)dictRez).let_Value("FilterStringEx", ref fstringVal);

                // i counts the selected rows. strConnective opens the group with " (" for the
                // first term and joins later terms with " OR ".
                long i = 0;
                string strConnective = " (";
                // The selected detail IDs are combined into "(id=a OR id=b)". A DetailID that
                // cannot be parsed becomes 0. With no selection the filter string stays empty.
                for (int index = 0; index < Counts; index++)
                {
                    if (ItemGrid.Rows[index].Cells["SelectedHide"].Value != null && ItemGrid.Rows[index].Cells["SelectedHide"].Value.ToString() == "True")
                    {
                        DataGridViewRow drItem = ItemGrid.Rows[index];

                        i++;
                        if (i != 1)
                        {
                            strConnective = " OR ";
                        }
                        long lngDetailID = 0;
                        long.TryParse(Util.DbString(drItem.Cells["DetailID"].Value, ""), out lngDetailID);
                        // Example: detail IDs 11 and 12 give "
                        // (t_AR_SendReportEntry.FSendEntryID=11 OR
                        // t_AR_SendReportEntry.FSendEntryID=12) ".
                        strFilterSb.AppendFormat("{0}t_AR_SendReportEntry.FSendEntryID={1}", strConnective, lngDetailID);
                    }
                }

                if (i > 0)
                {
                    strFilterSb.Append(") ");
                }

                object fstringVal2 = strFilterSb.ToString();
                ((KFO.IDictionary)dictRez).let_Value("FilterString", ref fstringVal2);

                // List 1000558 opens with the filter dictionary and an empty selection vector.
                object[] objCollectArgs_MatPrice_ConfirmRows = { 1000558, dictRez, selectedInfo };
                PublicFunction.ShowBosList(objCollectArgs_MatPrice_ConfirmRows);
            }
            catch (Exception exc)
            {
                PublicFunction.ShowMessage(exc.Message, true, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 表头的复选框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            // An empty grid ignores the header box.
            if (!(ItemGrid.Rows.Count > 0))
                return;
            // sender is the header CheckBox created by CAddCheckBoxToDataGridView.
            CheckBox ckb = (CheckBox)sender;
            bool blSelect = ckb.Checked;
            // Select-all ticks only rows with a BillNo, but sets the hidden flag and colour on
            // every row. Deselecting restores each row's alarm colour from its node Tag.
            for (int i = 0; i < ItemGrid.Rows.Count; i++)
            {
                if (ItemGrid.Rows[i].Cells["BillNo"].Value != null && ItemGrid.Rows[i].Cells["BillNo"].Value.ToString() != "")
                {
                    ItemGrid.Rows[i].Cells["Selected"].Value = blSelect;
                }
                ItemGrid.Rows[i].Cells["SelectedHide"].Value = blSelect;
                ItemGrid.Rows[i].DefaultCellStyle.BackColor = blSelect ? Color.LightGray : Color.FromArgb(int.Parse(ItemGrid.Nodes[i].Tag.ToString()));
            }
            // Editing is ended before the current cell moves to row 0, so that the new colours are
            // drawn.
            ItemGrid.EndEdit();
            //将光标放在第一行，不然设置BackCololr之后会变色
            if (ItemGrid.Columns["PlanSCAmountFor"].Visible)
            {
                ItemGrid.CurrentCell = ItemGrid["PlanSCAmountFor", 0];
            }
            else
            {
                ItemGrid.CurrentCell = ItemGrid["FRowIndex", 0];
            }
        }

        /// <summary>
        /// 方便排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Runs on every mouse press and rebuilds the list of visible frozen column names.
            List<string> frozenColList = new List<string>();
             //可以进行排序
            foreach (DataGridViewColumn col in this.ItemGrid.Columns)
            {
                if (col.Frozen && col.Visible)
                {
                    frozenColList.Add(col.Name);
                }
            }
            // Dragging a column to a new position is turned off while a visible frozen column is
            // pressed, so frozen columns cannot be moved out of the frozen area.
            if (e.ColumnIndex >= 0 && frozenColList.Contains(this.ItemGrid.Columns[e.ColumnIndex].Name))
            {
                this.ItemGrid.AllowUserToOrderColumns = false;
            }
            else
            {
                ItemGrid.AllowUserToOrderColumns = true;
            }
            frozenColList = null;
        }
        /// <summary>
        /// 获取供应商列表
        /// </summary>
        public void SetSupplier()
        {
            // Caches suppliers for class code 8. On an error the list stays empty.
            DataTable dtCurrency = null;
            lstSupplier.Clear();
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                model.GetSupplier(ref dtCurrency);
                if (dtCurrency != null && dtCurrency.Rows.Count > 0)
                {
                    foreach (DataRow drRow in dtCurrency.Rows)
                    {
                        // Each cached entry holds the name, the number and the item ID, in that
                        // order. The F7 lookup depends on this order.
                        string[] lstEntry = { drRow["FName"].ToString(), drRow["FNumber"].ToString(), drRow["FItemID"].ToString() };
                        lstSupplier.Add(lstEntry);
                    }
                }
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurrency = null;
            }
        }
        /// <summary>
        /// 获取部门列表
        /// </summary>
        public void SetDepartment()
        {
            DataTable dtCurrency = null;
            lstDepartment.Clear();
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // Departments are cached for class code 2.
                model.GetDepartment(ref dtCurrency);
                if (dtCurrency != null && dtCurrency.Rows.Count > 0)
                {
                    foreach (DataRow drRow in dtCurrency.Rows)
                    {
                        string[] lstEntry = { drRow["FName"].ToString(), drRow["FNumber"].ToString(), drRow["FItemID"].ToString() };
                        lstDepartment.Add(lstEntry);
                    }
                }
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurrency = null;
            }
        }
        /// <summary>
        /// 获取职员列表
        /// </summary>
        public void SetEmployee()
        {
            DataTable dtCurrency = null;
            lstEmployee.Clear();
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // Employees are cached for class code 3.
                model.GetEmployee(ref dtCurrency);
                if (dtCurrency != null && dtCurrency.Rows.Count > 0)
                {
                    foreach (DataRow drRow in dtCurrency.Rows)
                    {
                        string[] lstEntry = { drRow["FName"].ToString(), drRow["FNumber"].ToString(), drRow["FItemID"].ToString() };
                        lstEmployee.Add(lstEntry);
                    }
                }
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurrency = null;
            }
        }
        /// <summary>
        /// 获取客户列表
        /// </summary>
        public void SetCustomer()
        {
            DataTable dtCurrency = null;
            lstCustomer.Clear();
            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // Customers are read through GetOrganization and cached for class code 1.
                model.GetOrganization(ref dtCurrency);
                if (dtCurrency != null && dtCurrency.Rows.Count > 0)
                {
                    foreach (DataRow drRow in dtCurrency.Rows)
                    {
                        string[] lstEntry = { drRow["FName"].ToString(), drRow["FNumber"].ToString(), drRow["FItemID"].ToString() };
                        lstCustomer.Add(lstEntry);
                    }
                }
            }
            catch (Exception exp)
            {
                PublicFunction.ShowMessage(exp.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurrency = null;
            }
        }

        private void txtCustom_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace clears the whole selection, including the ID filter in Tag, instead of
            // deleting one character.
            if (e.KeyChar == 8)
            {
                txtCustom.Text = string.Empty;
                txtCustom.Tag = null;
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer timer and is disposed together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 代码
#pragma warning disable
        #region "组件代码"

        private System.ComponentModel.IContainer components = null;

        #region 组件代码
        /// <summary>
        /// The tree grid holds one node per plan row, and the handlers reach the same row through
        /// Rows[i] and Nodes[i].
        /// </summary>
        private K3TreeGridView.K3TreeGrid ItemGrid;
        private Label lblCurrency;
        private Button btnSearch;
        private Label lblDate;
        private Label lblItem;
        private TextBox txtCustom;
        private DateTimePicker dtEnd;
        private Panel panel1;
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlSalesCollection));
            this.txtCustom = new System.Windows.Forms.TextBox();
            this.lblItem = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.ItemGrid = new K3TreeGridView.K3TreeGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnF7 = new System.Windows.Forms.Button();
            this.btnEmpty = new System.Windows.Forms.Button();
            this.cboItemClassID = new System.Windows.Forms.ComboBox();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.lblItemType = new System.Windows.Forms.Label();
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
            this.timerFocus = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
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
            // lblItem
            // 
            this.lblItem.Location = new System.Drawing.Point(221, 22);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(118, 12);
            this.lblItem.TabIndex = 0;
            this.lblItem.Text = "核算项目:";
            this.lblItem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(627, 22);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(128, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "应收截止日期:";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtEnd
            // 
            this.dtEnd.Location = new System.Drawing.Point(756, 18);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(119, 21);
            this.dtEnd.TabIndex = 6;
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
            // lblCurrency
            // 
            this.lblCurrency.Location = new System.Drawing.Point(450, 22);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(74, 12);
            this.lblCurrency.TabIndex = 0;
            this.lblCurrency.Text = "币别:";
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ItemGrid
            // 
            this.ItemGrid.AllowUserToAddRows = false;
            this.ItemGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ItemGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ItemGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.ItemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.ItemGrid.ImageList = null;
            this.ItemGrid.InExpandCollapseMouseCapture = false;
            this.ItemGrid.IsFullExpandCollapse = true;
            this.ItemGrid.Location = new System.Drawing.Point(0, 0);
            this.ItemGrid.MultiSelect = false;
            this.ItemGrid.Name = "ItemGrid";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ItemGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.ItemGrid.Size = new System.Drawing.Size(1076, 524);
            this.ItemGrid.TabIndex = 0;
            this.ItemGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ItemGrid_CellMouseDown);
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
            this.btnF7.TabIndex = 15;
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
            // lblItemType
            // 
            this.lblItemType.Location = new System.Drawing.Point(2, 22);
            this.lblItemType.Name = "lblItemType";
            this.lblItemType.Size = new System.Drawing.Size(119, 12);
            this.lblItemType.TabIndex = 10;
            this.lblItemType.Text = "核算项目类别:";
            this.lblItemType.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // ctlSalesCollection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ctlSalesCollection";
            this.Size = new System.Drawing.Size(1076, 578);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private Panel panel2;
        private ComboBox cboCurrency;
        private Label lblItemType;
        private ComboBox cboItemClassID;
        private Button btnEmpty;
        private Button btnF7;
        /// <summary>
        /// timerFocus is enabled through SetFormFocus during printing and linked viewing, and
        /// disabled afterwards.
        /// </summary>
        private Timer timerFocus;
        #endregion
#pragma warning restore
        #endregion
    }
}
