/*
 * Collects query conditions into a string dictionary, either saved as a named scheme through the
 * embedded ctlKDFilter control or handed back to the caller when the dialog closes with OK. On
 * load, PageInit sets localized captions and DataInit fills the combo boxes and the customer,
 * department and employee lookup lists, then loads the user's default scheme into the controls.
 * EventInit then wires the filter control's cancel, save, scheme-change and OK events, and
 * FilterPageInit passes it the default conditions. Customer, department and salesman are picked
 * through an F7 lookup that returns numbers, which are matched against the cached lists. Display
 * names go into each box's Text and ids into its Tag. GetFilterCondiction, GetInitFilter and
 * initFilter all use the same fixed set of dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.CommonUC;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class frmSRFilter : Form
    {
        /// <summary>
        /// Passed with schemeKey and the user id to every scheme load and save, so saved schemes
        /// are found again only while both constants stay unchanged.
        /// </summary>
        private const string schemeCategory = "ARAP"; //方案类型
        private const string schemeKey = "SalesRecFilter"; //单据类型
        /// <summary>
        /// Holds the conditions of the loaded scheme, and is replaced by GetFilterCondiction on
        /// save or OK; the caller reads it after the dialog returns OK.
        /// </summary>
        public Dictionary<string, string> dicFilter = null;
        /// <summary>
        /// Each entry is {FName, FNumber, FItemID}; the F7 handlers match lookup results on index 1
        /// and copy index 0 to the box's Text and index 2 to its Tag.
        /// </summary>
        private List<string[]> lstCustomer = new List<string[]>();
        private List<string[]> lstDepartment = new List<string[]>();
        private List<string[]> lstEmployee = new List<string[]>();
        public frmSRFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initFilter, reached through DataInit, selects combo items by value, so the combos must
        /// be filled first. It also runs before EventInit, so the first load happens before the
        /// filter control's events are wired.
        /// </summary>
        private void frmSRFilter_Load(object sender, EventArgs e)
        {
            PageInit();
            DataInit();
            EventInit();
            FilterPageInit();
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling this more than once leaves a
        /// single subscription instead of firing a handler twice; removing a delegate that was
        /// never added does nothing.
        /// </summary>
        private void EventInit()
        {
            #region 高级过滤控件监听

            // 取消过滤
            ctlKDFilter.eFilterCancel -= new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(this.btnCancel);
            ctlKDFilter.eFilterCancel += new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(this.btnCancel);
            // 保存方案
            ctlKDFilter.eSaveSettings -= new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(this.btnSaveScheme);
            ctlKDFilter.eSaveSettings += new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(this.btnSaveScheme);
            // 选择方案
            ctlKDFilter.eSchemeChanged -= new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(SchemeChanged);
            ctlKDFilter.eSchemeChanged += new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(SchemeChanged);
            // 确定过滤
            ctlKDFilter.eFilterOK -= new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(btnFilterOK);
            ctlKDFilter.eFilterOK += new global::Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(btnFilterOK);

            #endregion
        }

        /// <summary>
        /// 窗体页面初始化
        /// </summary>
        private void PageInit()
        {
            InitControls();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        private void DataInit()
        {
            this.InitcboValues();
            this.SetCustomer();
            this.SetDepartment();
            this.SetEmployee();
            this.GetBiBie();
            this.initFilter();
        }

        /// <summary>
        /// 初始化查看方案
        /// </summary>
        private void FilterPageInit()
        {
            // Starts empty because GetInitFilter uses Dictionary.Add, which throws on a key that
            // is already present.
            Dictionary<string, string> dicDefaultFilter = new Dictionary<string, string>();
            GetInitFilter(ref dicDefaultFilter);

            ctlKDFilter.PageInit<Dictionary<string, string>>(dicDefaultFilter);
        }

        /// <summary>
        /// 初始化方案至页面
        /// </summary>
        /// <param name="upm"></param>
        private void initFilter(UserProfileModel upm = null)
        {
            try
            {
                this.ctlKDFilter.iUserID = CurrLoginInfo.UserID;
                this.ctlKDFilter.sSchemeKey = schemeKey;
                this.ctlKDFilter.sSchemeCategory = schemeCategory;
                #region 用户方案

                // A scheme passed in from SchemeChanged wins; otherwise the current user's default
                // scheme for this key and category is requested.
                upm = upm == null ? this.ctlKDFilter.GetDefaultScheme(CurrLoginInfo.UserID, schemeKey, schemeCategory) : upm;

                #endregion

                if (upm != null)
                {
                    // When no scheme is found, dicFilter keeps whatever it held before (null on
                    // first load), and the controls keep the values set by InitcboValues.
                    dicFilter = (Dictionary<string, string>)upm.upModel;
                }
                if ((dicFilter != null) && (dicFilter.Count > 0))
                {
                    // Every key except cboRBBill is read with the indexer, so a scheme missing any
                    // of them throws KeyNotFoundException, which the catch below rethrows.
                    rbnARDate.Checked = dicFilter["rbnARDate"] == "True" ? true : false;
                    rbnBillDate.Checked = dicFilter["rbnBillDate"] == "True" ? true : false;
                    // The stored dates are short-date strings, so parsing depends on the current
                    // culture. Assigning Value raises ValueChanged and runs GetRelativeDateTime.
                    dtpStartDate.Value = DateTime.Parse(dicFilter["dtpStartDate"]);
                    dtpEndDate.Value = DateTime.Parse(dicFilter["dtpEndDate"]);
                    txtCustomer.Text = dicFilter["txtCustomerName"];
                    txtCustomer.Tag = dicFilter["txtCustomerID"];
                    txtDept.Text = dicFilter["txtDeptName"];
                    txtDept.Tag = dicFilter["txtDeptID"];
                    txtEmp.Text = dicFilter["txtSalesManName"];
                    txtEmp.Tag = dicFilter["txtSalesManID"];
                    txtContract.Text = dicFilter["txtContractNo"];
                    txtOrderBill.Text = dicFilter["txtOrderBillNo"];
                    cboAccountDiff.SelectedItem = ComboBoxItem.FindByValue(cboAccountDiff, dicFilter["cboAccountDiff"].ToString());
                    cboCurrency.SelectedItem = ComboBoxItem.FindByValue(cboCurrency, dicFilter["cboCurrency"].ToString());
                    // Schemes without a red/blue entry fall back to index 0, the "全部" item with
                    // value "0".
                    if (dicFilter.ContainsKey("cboRBBill"))
                    {//红蓝字
                        cboRBBill.SelectedItem = ComboBoxItem.FindByValue(cboRBBill, dicFilter["cboRBBill"].ToString());
                    }
                    else
                    {
                        cboRBBill.SelectedIndex = 0;
                    }                    
                }               
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so a malformed scheme surfaces to the
                // caller of initFilter.
                throw;
            }
        }


        #region 私有方法

        /// <summary>
        /// 初始化UI控件
        /// </summary>
        private void InitControls()
        {
            // Replaces the designer captions with strings from MultiLanguage.LoadKDString, using
            // the Chinese text as the lookup key.
            this.rbnBillDate.Text = MultiLanguage.LoadKDString("单据日期");
            this.rbnARDate.Text = MultiLanguage.LoadKDString("收款日期");
            this.lblRangeDate.Text = MultiLanguage.LoadKDString("日期范围：");
            this.lblTo.Text = MultiLanguage.LoadKDString("至");
            this.lblCustomer.Text = MultiLanguage.LoadKDString("购货单位：");
            this.lblCurrency.Text = MultiLanguage.LoadKDString("币别：");
            this.lblDept.Text = MultiLanguage.LoadKDString("部门：");
            this.lblSalesMan.Text = MultiLanguage.LoadKDString("业务员：");
            this.lblContract.Text = MultiLanguage.LoadKDString("合同号：");
            this.lblOrderBill.Text = MultiLanguage.LoadKDString("订单号：");
            this.lblAccountDiff.Text = MultiLanguage.LoadKDString("是否对账差异：");
            this.lblRBBill.Text = MultiLanguage.LoadKDString("红蓝字");
        }

        /// <summary>
        /// 初始化下拉框的值
        /// </summary>
        private void InitcboValues()
        {
            // Entries 2 and 3 of the result are used as the period's start and end dates;
            // GetInitFilter reads the same entries, so both defaults stay the same.
            string[] yearPeriod = PublicFunction.GetCurrentYearAndPeriod("AR");
            dtpStartDate.Value = Convert.ToDateTime(yearPeriod[2]);//初始化为当前期间
            dtpEndDate.Value = Convert.ToDateTime(yearPeriod[3]);

            // 初始化是否对账差异       

            cboAccountDiff.Items.Clear();
            // Values are "0", "1" and "2"; index 2 selects "2", which is also the default in
            // GetInitFilter.
            cboAccountDiff.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("否"), "0"));
            cboAccountDiff.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("是"), "1"));
            cboAccountDiff.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "2"));
            cboAccountDiff.SelectedIndex = 2;

            //红蓝字
            cboRBBill.Items.Clear();
            // Values are "0", "1" and "-1"; index 0 selects "0", matching the GetInitFilter
            // default and the fallback in initFilter.
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("蓝字"), "1"));
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("红字"), "-1"));
            cboRBBill.SelectedIndex = 0;
        }
        #endregion

        #region 按钮事件

        private void btnCancel()
        {
            this.Close();
        }

        private void F7_KeyUp(object sender, KeyEventArgs e)
        {
            // Only F7 opens the lookup; wired to the read-only customer, department and salesman
            // boxes.
            if (e.KeyData == Keys.F7)
            {
                List<string[]> lstEnity = new List<string[]>();//指定初始值
                TextBox txt = null;
                int type = 1;
                string sqlFlter = string.Empty;
                txt = sender as TextBox;
                // Picks the lookup type and cached list by the box's name; a name not listed keeps
                // type 1 and an empty list, so nothing returned could be matched.
                switch (txt.Name)
                {
                    case "txtCustomer":
                        type = 1;
                        lstEnity = lstCustomer;
                        break;
                    case "txtDept":
                        type = 2;
                        lstEnity = lstDepartment;
                        break;
                    case "txtEmp":
                        type = 3;
                        lstEnity = lstEmployee;
                        break;
                    default: break;
                }
                // Type 1, 2 or 3 selects customer, department or employee, matching the list
                // chosen above; the other arguments are passed unchanged.
                BaseInfoLookUp baseLookup = new BaseInfoLookUp(type, 210, sqlFlter, 1);
                string strRet = baseLookup.InvokeF7();
                // A null or empty result means nothing was chosen, so the box keeps its earlier
                // selection.
                if (!string.IsNullOrEmpty(strRet))
                {
                    txt.Text = string.Empty;
                    txt.Tag = null;
                    // Example: a result of "01,03" with the list
                    // {["A","01","5"],["B","02","6"],["C","03","7"]} builds Text "A,C," and Tag
                    // "5,7,", which are trimmed to "A,C" and "5,7". Tokens with no matching number
                    // are dropped.
                    string[] arrRet = strRet.Split(',');
                    foreach (string tmp in arrRet)
                    {
                        //文本添加品名
                        foreach (string[] lt in lstEnity)
                        {
                            if (tmp.Equals(lt[1]))
                            {
                                txt.Text += lt[0] + ",";
                                // Tag is an object, so += is string concatenation: the null set
                                // above counts as empty and Tag becomes a string.
                                txt.Tag += lt[2] + ",";
                            }
                        }

                    }
                    //去掉最后一个逗号（下同）

                    if (Util.DbString(txt.Text, "").Length > 0 && Util.DbString(txt.Text, "").LastIndexOf(',') == Util.DbString(txt.Text, "").Length - 1)
                    {
                        txt.Text = txt.Text.Remove(txt.Text.Length - 1);
                    }
                    if (Util.DbString(txt.Tag, "").Length > 0 && Util.DbString(txt.Tag, "").LastIndexOf(',') == Util.DbString(txt.Tag, "").Length - 1)
                    {
                        txt.Tag = Util.DbString(txt.Tag, "").Remove(Util.DbString(txt.Tag, "").Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Same matching as F7_KeyUp, but the clicked button chooses the box: btnF7Item fills the
        /// customer box, btnF7Dept the department box and btnF7Emp the salesman box.
        /// </summary>
        private void btnF7_Click(object sender, EventArgs e)
        {
            List<string[]> lstEnity = new List<string[]>();//指定初始值
            TextBox txt = null;
            Button btnF7 = sender as Button;
            int type = 1;
            string sqlFlter = string.Empty;
            switch (btnF7.Name)
            {
                case "btnF7Item":
                    type = 1;
                    txt = txtCustomer;
                    lstEnity = lstCustomer;
                    break;
                case "btnF7Dept":
                    type = 2;
                    txt = txtDept;
                    lstEnity = lstDepartment;
                    break;
                case "btnF7Emp":
                    type = 3;
                    txt = txtEmp;
                    lstEnity = lstEmployee;
                    break;
                default: break;
            }
            // Same lookup arguments as the F7 key path, so both ways of opening the lookup give
            // the same choices.
            BaseInfoLookUp baseLookup = new BaseInfoLookUp(type, 210, sqlFlter, 1);
            string ret = baseLookup.InvokeF7();
            if (!string.IsNullOrEmpty(ret))
            {
                txt.Text = string.Empty;
                txt.Tag = null;
                string[] arrRet = ret.Split(',');
                foreach (string tmp in arrRet)
                {
                    //文本添加品名
                    foreach (string[] lt in lstEnity)
                    {
                        if (tmp.Equals(lt[1]))
                        {
                            txt.Text += lt[0] + ",";
                            txt.Tag += lt[2] + ",";
                        }
                    }


                }
                //去掉最后一个逗号（下同）
                if (Util.DbString(txt.Text, "").Length > 0 && Util.DbString(txt.Text, "").LastIndexOf(',') == Util.DbString(txt.Text, "").Length - 1)
                {
                    txt.Text = txt.Text.Remove(txt.Text.Length - 1);
                }
                if (Util.DbString(txt.Tag, "").Length > 0 && Util.DbString(txt.Tag, "").LastIndexOf(',') == Util.DbString(txt.Tag, "").Length - 1)
                {
                    txt.Tag = Util.DbString(txt.Tag, "").Remove(Util.DbString(txt.Tag, "").Length - 1);
                }
            }
        }

        //*************高级过滤事件****************
        /// <summary>
        /// 保存方案
        /// </summary>
        /// <param name="bIsSaveAs"></param>
        private void btnSaveScheme(bool bIsSaveAs = false)
        {
            // Reads the current controls into dicFilter before saving, so the saved scheme is what
            // is shown on screen; bIsSaveAs is passed straight to the filter control.
            GetFilterCondiction(out dicFilter);
            ctlKDFilter.SaveScheme<Dictionary<string, string>>(CurrLoginInfo.UserID, schemeKey, schemeCategory, dicFilter, bIsSaveAs);
        }

        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="curUPM"></param>
        private void btnFilterOK(UserProfileModel curUPM)
        {
            // 取得过滤条件
            GetFilterCondiction(out dicFilter);
            // Setting DialogResult closes a form shown with ShowDialog and returns OK, after
            // dicFilter has been refreshed for the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void SchemeChanged(UserProfileModel curUPM)
        {

            // Loads the chosen scheme's conditions into the controls through the same path as the
            // default scheme.
            this.initFilter(curUPM);
        }

        private void txtCustomer_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is Backspace. These boxes are read-only, so this is how a user clears a
            // selection. Text and Tag are cleared together so the stored ids never outlive the
            // visible names.
            if (e.KeyChar == (char)8)
            {
                txtCustomer.Text = string.Empty;
                txtCustomer.Tag = null;
            }
        }

        private void txtDept_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)8)
            {
                txtDept.Text = string.Empty;
                txtDept.Tag = null;
            }
        }

        private void txtSalesMan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)8)
            {
                txtEmp.Text = string.Empty;
                txtEmp.Tag = null;
            }
        }

        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            // The bool tells GetRelativeDateTime which picker changed: true for the start date
            // here, false in the end-date handler.
            PublicFunction.GetRelativeDateTime(ref dtpStartDate, ref dtpEndDate, true);
        }

        private void dtpEndDate_ValueChanged(object sender, EventArgs e)
        {
            PublicFunction.GetRelativeDateTime(ref dtpStartDate, ref dtpEndDate, false);
        }

        /// <summary>
        /// Cleared first so reloading does not duplicate entries; if the query fails, a message is
        /// shown and the list may stay empty, so F7 results then match nothing.
        /// </summary>
        public void SetCustomer()
        {
            DataTable sd = null;
            lstCustomer.Clear();
            CPublicModel publicModel = null;
            try
            {
                publicModel = new CPublicModel();
                publicModel.GetOrganization(ref sd);
                if (sd != null && sd.Rows.Count > 0)
                {
                    string[] strNode;
                    foreach (DataRow row in sd.Rows)
                    {
                        // Column order here sets the index layout {name, number, id} that the F7
                        // handlers rely on.
                        strNode = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                        lstCustomer.Add(strNode);
                    }
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sd = null;
            }
        }

        /// <summary>
        /// Same pattern as SetCustomer, but it fills lstDepartment from GetDepartment; F7 type 2
        /// matches against it.
        /// </summary>
        public void SetDepartment()
        {
            DataTable sd = null;
            lstDepartment.Clear();
            CPublicModel publicModel = null;
            try
            {
                publicModel = new CPublicModel();
                publicModel.GetDepartment(ref sd);
                if (sd != null && sd.Rows.Count > 0)
                {
                    string[] strNode;
                    foreach (DataRow row in sd.Rows)
                    {
                        strNode = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                        lstDepartment.Add(strNode);

                    }
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sd = null;
            }
        }

        /// <summary>
        /// Same pattern again, filling lstEmployee from GetEmployee for the salesman box and F7
        /// type 3.
        /// </summary>
        public void SetEmployee()
        {
            DataTable sd = null;
            lstEmployee.Clear();
            CPublicModel publicModel = null;
            try
            {
                publicModel = new CPublicModel();
                publicModel.GetEmployee(ref sd);
                if (sd != null && sd.Rows.Count > 0)
                {
                    string[] strNode;
                    foreach (DataRow row in sd.Rows)
                    {
                        strNode = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                        lstEmployee.Add(strNode);
                    }
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sd = null;
            }
        }

        /// <summary>
        /// Fills the currency combo, which the designer hides, but its selected value is still
        /// saved in every scheme under "cboCurrency".
        /// </summary>
        public void GetBiBie()
        {
            DataTable dt = null;
          
                try
                {
                    cboCurrency.Items.Clear();
                    // This first entry with value "0" is always added before the query, and it
                    // matches the "0" default in GetInitFilter.
                    cboCurrency.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("综合本位币"), "0"));
                    long lRet = PublicFunction.GetCurrency("0", string.Empty, ref dt);

                    // A negative return code is treated as a failed query: a message is shown and
                    // the combo keeps only the first entry.
                    if (lRet < 0)
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if ((dt == null) || (dt.Rows.Count == 0))
                    {
                        return;
                    }
                    foreach (DataRow row in dt.Rows)
                    {
                        cboCurrency.Items.Add(new ComboBoxItem(row["FName"].ToString(), row["FCurrencyID"].ToString()));

                    }
                    // The first entry is selected only after the rows have been added.
                    cboCurrency.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    dt = null;
                }
        }
        #endregion

        /// <summary>
        /// 获取过滤条件
        /// </summary>
        /// <param name="dctFilter">保存的查询条件</param>
        public void GetFilterCondiction(out Dictionary<string, string> dctFilter)
        {
            // A fresh dictionary is created on every call, so keys from an earlier scheme never
            // carry over. The keys are the ones initFilter reads back.
            dctFilter = new Dictionary<string, string>();
            dctFilter.Add("rbnBillDate", rbnBillDate.Checked.ToString());
            dctFilter.Add("rbnARDate", rbnARDate.Checked.ToString());
            // Dates are stored as short-date strings without a time part, and initFilter parses
            // them back with DateTime.Parse.
            dctFilter.Add("dtpStartDate", dtpStartDate.Value.ToShortDateString());
            dctFilter.Add("dtpEndDate", dtpEndDate.Value.ToShortDateString());
            dctFilter.Add("txtCustomerName", txtCustomer.Text.Trim());
            // A null Tag, meaning nothing was picked or the box was cleared with Backspace, is
            // saved as an empty string.
            dctFilter.Add("txtCustomerID", txtCustomer.Tag == null ? "" : txtCustomer.Tag.ToString());
            dctFilter.Add("txtDeptName", txtDept.Text.Trim());
            dctFilter.Add("txtDeptID", txtDept.Tag == null ? "" : txtDept.Tag.ToString());
            dctFilter.Add("txtSalesManName", txtEmp.Text.Trim());
            dctFilter.Add("txtSalesManID", txtEmp.Tag == null ? "" : txtEmp.Tag.ToString());
            dctFilter.Add("txtContractNo", txtContract.Text.Trim());
            dctFilter.Add("txtOrderBillNo", txtOrderBill.Text.Trim());
            // Each combo's SelectedItem is cast to ComboBoxItem and its Value stored, not its
            // caption, so saved schemes keep the codes rather than the localized text.
            dctFilter.Add("cboAccountDiff", ((ComboBoxItem)cboAccountDiff.SelectedItem).Value);
            dctFilter.Add("cboCurrency", ((ComboBoxItem)cboCurrency.SelectedItem).Value);
            dctFilter.Add("cboRBBill", ((ComboBoxItem)cboRBBill.SelectedItem).Value);
        }

        /// <summary>
        /// Static, so default conditions can be built without creating the form: bill-date mode,
        /// the current period's dates, empty selections, and combo codes "2", "0" and "0".
        /// </summary>
        public static void GetInitFilter(ref Dictionary<string, string> dicInitFilter)
        {
            string[] yearPeriod = PublicFunction.GetCurrentYearAndPeriod("AR");

            dicInitFilter.Add("rbnARDate", "False");
            dicInitFilter.Add("rbnBillDate", "True");
            dicInitFilter.Add("dtpStartDate", Convert.ToDateTime(yearPeriod[2]).ToShortDateString());
            dicInitFilter.Add("dtpEndDate", Convert.ToDateTime(yearPeriod[3]).ToShortDateString());
            dicInitFilter.Add("txtCustomerName", "");
            dicInitFilter.Add("txtCustomerID", "");
            dicInitFilter.Add("txtDeptName", "");
            dicInitFilter.Add("txtDeptID", "");
            dicInitFilter.Add("txtSalesManName", "");
            dicInitFilter.Add("txtSalesManID", "");
            dicInitFilter.Add("txtContractNo", "");
            dicInitFilter.Add("txtOrderBillNo", "");
            dicInitFilter.Add("cboAccountDiff", "2");
            dicInitFilter.Add("cboCurrency", "0");
            dicInitFilter.Add("cboRBBill", "0");
        }
    }
}
