/*
 * A receivables or payables filter dialog that reads its settings from the screen and gives them
 * back to the caller as a string dictionary. On load it translates the labels, sets the date range
 * to the current month, and fills the item-class and currency combos and four cached lookup lists.
 * It then restores the user's default saved scheme through ctlKDFilter and gives that control a
 * snapshot with the picker and number fields blank. F7 lookups return comma-separated numbers,
 * which are mapped back to names in Text and IDs in Tag through the cached lists. OK and Save both
 * rebuild the public dicFilter from the controls, and a scheme switch writes a saved dictionary
 * back onto them. The key names must stay identical in GetFilterCondiction, GetInitFilter and
 * initFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.CommonUC;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// The caller shows the form and, after DialogResult.OK, reads dicFilter. The same dictionary
    /// shape is what ctlKDFilter stores and hands back as a scheme.
    /// </summary>
    public class frmSCFilter : Form
    {
        /// <summary>
        /// Passed together with the user ID and schemeKey whenever a scheme is fetched or saved, so
        /// receivables and payables schemes are kept under separate keys within the same category.
        /// </summary>
        private const String schemeCategory = "ARAP";

        private System.Windows.Forms.RadioButton rdoARDate;
        private System.Windows.Forms.RadioButton rdoBillDate;
        private System.Windows.Forms.RadioButton rdoFinancialDate;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dtmStart;
        private System.Windows.Forms.Label lblZhi1;
        private System.Windows.Forms.DateTimePicker dtmEnd;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.ComboBox cboItemClass;
        private System.Windows.Forms.ComboBox cboCurrency;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.TextBox txtItem;
        private System.Windows.Forms.TextBox txtDept;
        private System.Windows.Forms.Label lblDept;
        private System.Windows.Forms.TextBox txtEmp;
        private System.Windows.Forms.Label lblEmp;
        private System.Windows.Forms.TextBox txtEnInvoiceNo;
        private System.Windows.Forms.Label lblEnInvoiceNo;
        private System.Windows.Forms.TextBox txtBillNo;
        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.Button btnF7Item;
        private System.Windows.Forms.Button btnF7Dept;
        private System.Windows.Forms.Button btnF7Emp;
        /// <summary>
        /// Hosts the scheme and OK/Cancel handling. The form only reacts to its four events, which
        /// are subscribed in EventInit.
        /// </summary>
        private Kingdee.K3.COMMON.CommonUC.ctlKDFilter ctlKDFilter;
        private System.Windows.Forms.Label lblDateError;

        /// <summary>
        /// 记账本位币
        /// </summary>
        private string strBWBID = "1";
        /// <summary>
        /// Holds the result for the caller after OK. initFilter also loads a saved scheme into it.
        /// </summary>
        public Dictionary<String, String> dicFilter = null;

        /// <summary>
        /// 应付 R应收 P应付
        /// </summary>
        private string strRP = "R";

        /// <summary>
        /// 应付过滤条件 PurchasePaymentFilter 应收过滤条件SalesCollectionFilter
        /// </summary>
        private string schemeKey = "SalesCollectionFilter";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Without an argument strRP stays "R", so the load picks the receivables scheme key and
        /// keeps the receivable date label.
        /// </summary>
        public frmSCFilter()
        {
            InitializeComponent();
        }
        public frmSCFilter(string p_strRP)
        {
            // The "P" value switches the form to payables at load time; any other value keeps the
            // receivables scheme key.
            strRP = p_strRP;
            InitializeComponent();
        }
        /// <summary>
        /// 初始化控件数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSCFilter_Load(object sender, EventArgs e)
        {
            // Must run before initFilter so that the control's cancel, save, scheme-change and OK
            // events already reach this form.
            EventInit();
            MultilLang();
            //初始化时间，本月第一天至本月最后一天
            this.dtmStart.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day);
            this.dtmEnd.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(1).AddDays(-1);

            // Selecting index 0 here fires cboItemClass_SelectedIndexChanged, so txtItem begins
            // disabled and its F7 button begins hidden.
            SetItemClassType();
            // The currency combo must be filled before initFilter matches a saved cboCurrencyID
            // against it, and before GetInitFilter reads its selection.
            GetBiBie();

            // This must run after MultilLang, which sets rdoARDate to the receivable label; in "P"
            // mode it is then relabelled as the payable date.
            if (strRP == "P")
            {
                schemeKey = "PurchasePaymentFilter";
                this.rdoARDate.Text = MultiLanguage.LoadKDString("应付日期");
            }
            else
            {
                schemeKey = "SalesCollectionFilter";
            }
            // These four lists are refilled on every load. They are read only by the F7 handlers,
            // to turn lookup numbers into names and IDs.
            SetSupplier();
            SetDepartment();
            SetEmployee();
            SetCustomer();
            // Order matters here. Both combo boxes must already be filled, because initFilter
            // selects saved IDs by matching them against their items. schemeKey must also be set
            // first, because it picks which user's default scheme is loaded.
            initFilter();
            // Runs after initFilter, so the page-init snapshot takes its radio, date and combo
            // values from the default scheme when one exists.
            FilterPageInit();
        }

        /// <summary>
        /// Replaces the designer's built-in texts with whatever LoadKDString returns for each key.
        /// In payables mode the load handler then overwrites the rdoARDate text again.
        /// </summary>
        private void MultilLang()
        {
            this.Text = MultiLanguage.LoadKDString("过滤条件");
            this.rdoARDate.Text = MultiLanguage.LoadKDString("应收日期");
            this.rdoBillDate.Text = MultiLanguage.LoadKDString("单据日期");
            this.rdoFinancialDate.Text = MultiLanguage.LoadKDString("财务日期");
            this.lblDate.Text = MultiLanguage.LoadKDString("日期范围：");
            this.lblZhi1.Text = MultiLanguage.LoadKDString("至");
            this.lblItemClass.Text = MultiLanguage.LoadKDString("核算项目类别：");
            this.lblCurrency.Text = MultiLanguage.LoadKDString("币别：");
            this.lblItem.Text = MultiLanguage.LoadKDString("核算项目：");
            this.lblDept.Text = MultiLanguage.LoadKDString("部门：");
            this.lblEmp.Text = MultiLanguage.LoadKDString("业务员：");
            this.lblBillNo.Text = MultiLanguage.LoadKDString("单据号：");
            this.lblEnInvoiceNo.Text = MultiLanguage.LoadKDString("税控发票号：");
            this.lblDateError.Text = MultiLanguage.LoadKDString("日期范围错误！");

        }
        /// <summary>
        /// Cancel closes the form, Save writes the current screen as a scheme, a scheme switch
        /// reloads the controls, and OK returns the result.
        /// </summary>
        private void EventInit()
        {
            // Each handler is removed before it is added, so calling EventInit again never
            // subscribes the same handler twice.
            this.ctlKDFilter.eFilterCancel -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(btnCancel);
            this.ctlKDFilter.eFilterCancel += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(btnCancel);

            this.ctlKDFilter.eSaveSettings -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(btnSaveScheme);
            this.ctlKDFilter.eSaveSettings += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(btnSaveScheme);

            this.ctlKDFilter.eSchemeChanged -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(SchemeChanged);
            this.ctlKDFilter.eSchemeChanged += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(SchemeChanged);

            this.ctlKDFilter.eFilterOK -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(btnFilterOK);
            this.ctlKDFilter.eFilterOK += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(btnFilterOK);
        }
        #region Filter
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel()
        {
            // Closing this way leaves DialogResult at Cancel, and dicFilter keeps whatever
            // initFilter or an earlier save put in it. The caller should check DialogResult before
            // reading it.
            this.Close();
        }
        /// <summary>
        /// 保存方案
        /// </summary>
        /// <param name="bIsSaveAs">是否是另存为</param>
        private void btnSaveScheme(Boolean bIsSaveAs = false)
        {
            // Overwrites the public dicFilter with the current screen state before saving, so the
            // caller sees the last saved values.
            GetFilterCondiction(out dicFilter);
            // The save-as flag is forwarded unchanged. The model saved is the same dictionary the
            // caller will read.
            ctlKDFilter.SaveScheme<Dictionary<String, String>>(CurrLoginInfo.UserID, schemeKey, schemeCategory, dicFilter, bIsSaveAs);
        }
        /// <summary>
        /// 确定过滤
        /// </summary>
        private void btnFilterOK(UserProfileModel curUPM)
        {
            GetFilterCondiction(out dicFilter);
            // Setting DialogResult closes a modally shown form. The caller then reads the public
            // dicFilter.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// 更改过滤方案
        /// </summary>
        private void SchemeChanged(UserProfileModel curUPM)
        {
            // The chosen scheme is passed in, so initFilter applies it as given instead of looking
            // up the default scheme.
            initFilter(curUPM);
        }
        /// <summary>
        /// 过滤框初始化
        /// </summary>
        private void FilterPageInit()
        {
            // This empty instance is replaced at once by the out parameter. Only GetInitFilter's
            // dictionary reaches PageInit.
            Dictionary<String, String> dicInitFilter = new Dictionary<String, String>();

            GetInitFilter(out dicInitFilter);

            ctlKDFilter.PageInit<Dictionary<String, String>>(dicInitFilter);
        }
        /// <summary>
        /// 初始化条件显示数据
        /// </summary>
        private void initFilter(UserProfileModel upm = null)
        {

            try
            {
                // Rewritten on every call, including scheme switches, so the control always
                // carries the current user, schemeKey and category.
                ctlKDFilter.iUserID = CurrLoginInfo.UserID;
                ctlKDFilter.sSchemeKey = schemeKey;
                ctlKDFilter.sSchemeCategory = schemeCategory;
                // When a scheme is passed in (a scheme switch), it is used as given. Otherwise the
                // user's default scheme for schemeKey/schemeCategory is fetched.
                upm = upm == null ? ctlKDFilter.GetDefaultScheme(CurrLoginInfo.UserID, schemeKey, schemeCategory) : upm;
                // If there is no scheme, dicFilter keeps whatever it held before, possibly null,
                // and the controls stay unchanged.
                if (upm != null)
                {
                    // The cast relies on the scheme model being a Dictionary<String, String>, as
                    // SaveScheme stores it. Any other model type throws InvalidCastException.
                    dicFilter = (Dictionary<String, String>)upm.upModel;
                }

                if (dicFilter != null && dicFilter.Count > 0)
                {
                    // Each key is read with the indexer, so a saved scheme that lacks any key
                    // throws KeyNotFoundException. That exception is rethrown to the caller.
                    this.rdoARDate.Checked = dicFilter["rdoARDate"] == "True" ? true : false;
                    // The comparison is with "True" because GetFilterCondiction writes
                    // bool.ToString(), which gives "True" or "False". Any other text reads as
                    // unchecked.
                    this.rdoBillDate.Checked = dicFilter["rdoBillDate"] == "True" ? true : false;
                    this.rdoFinancialDate.Checked = dicFilter["rdoFinancialDate"] == "True" ? true : false;
                    // The saved dates are in "yyyy-MM-dd" form, as written by GetFilterCondiction.
                    // Setting Value fires the ValueChanged handlers, which run the start/end
                    // relation logic.
                    this.dtmStart.Value = DateTime.Parse(dicFilter["dtmStart"]);
                    this.dtmEnd.Value = DateTime.Parse(dicFilter["dtmEnd"]);

                    // If no item matches the saved ID, the current selection is kept. With no
                    // break, the last match wins.
                    for (int i = 0; i < cboCurrency.Items.Count; i++)
                    {
                        // ComboBoxItem.Value holds the ID string that GetBiBie built from
                        // FCurrencyID, so this is an exact string comparison.
                        if (dicFilter["cboCurrencyID"].Equals(((ComboBoxItem)cboCurrency.Items[i]).Value))
                        {
                            cboCurrency.SelectedItem = cboCurrency.Items[i];
                        }
                    }

                    // If the restored class is 0, the change handler disables txtItem again, but
                    // the saved item text and Tag below are still assigned.
                    for (int i = 0; i < cboItemClass.Items.Count; i++)
                    {
                        if (dicFilter["cboItemClassID"].Equals(((ComboBoxItem)cboItemClass.Items[i]).Value))
                        {
                            cboItemClass.SelectedItem = cboItemClass.Items[i];
                        }
                    }

                    // Keep these assignments after cboItemClass is selected. Changing the item
                    // class fires cboItemClass_SelectedIndexChanged, which clears txtItem.Text and
                    // would wipe the restored value.
                    txtItem.Text = dicFilter["txtItem"];
                    txtItem.Tag = dicFilter["txtItemID"];
                    txtDept.Text = dicFilter["txtDept"];
                    txtDept.Tag = dicFilter["txtDeptID"];
                    txtEmp.Text = dicFilter["txtEmp"];
                    txtEmp.Tag = dicFilter["txtEmpID"];

                    // The bill number and tax invoice number are free text and are restored
                    // exactly as they were saved.
                    this.txtBillNo.Text = dicFilter["txtBillNo"];
                    this.txtEnInvoiceNo.Text = dicFilter["txtEnInvoiceNo"];
                }
            }
            catch (Exception)
            {
                // The exception is rethrown with its stack intact, so a bad scheme surfaces in the
                // Load handler or the scheme-change handler that called initFilter.
                throw;
            }
        }

        #endregion



        public void SetItemClassType()
        {
            // Clearing first keeps repeated calls from stacking duplicate entries.
            cboItemClass.Items.Clear();
            // The stored value of each entry is the item class ID, which is written to the scheme
            // as cboItemClassID. Setting SelectedIndex fires the change handler.
            cboItemClass.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
            cboItemClass.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("客户"), "1"));
            cboItemClass.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("部门"), "2"));
            cboItemClass.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("职员"), "3"));
            cboItemClass.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("供应商"), "8"));
            cboItemClass.SelectedIndex = 0;
        }

        /// <summary>
        /// Overwrites strBWBID, which starts as "1", with the value CPublicModel returns. On any
        /// exception it shows the message and keeps the previous value.
        /// </summary>
        public void GetFBWB()
        {
            CPublicModel cpm = null;
            try
            {
                cpm = new CPublicModel();
                strBWBID = cpm.GetFBWB();
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                cpm = null;
            }
        }

        public void GetBiBie()
        {
            DataTable dtCurrency = null;
            try
            {
                // The combo is emptied and enabled before the query, so a failed query leaves it
                // enabled but empty.
                cboCurrency.Items.Clear();
                this.cboCurrency.Enabled = true;
                //获取币别
                long lret = PublicFunction.GetCurrency("0", "", ref dtCurrency);
                // A negative return is treated as a query failure. In that case, and when no rows
                // come back, the currency combo stays empty with no selection.
                if (lret < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Exclamation);
                    return;
                }

                if (dtCurrency == null || dtCurrency.Rows.Count == 0)
                {
                    return;
                }
                // Entry "0" stands for all currencies and sits ahead of the real currency IDs.
                cboCurrency.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
                foreach (DataRow dr in dtCurrency.Rows)
                {
                    // Each row yields its FName for display and its FCurrencyID as the value. That
                    // ID string is what GetFilterCondiction saves as cboCurrencyID.
                    this.cboCurrency.Items.Add(new ComboBoxItem(dr["FName"].ToString(), dr["FCurrencyID"].ToString()));
                }
                cboCurrency.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // If an exception stops the loop part way, the rows already added stay in the
                // combo and no item is selected.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                dtCurrency = null;
            }
        }

        /// <summary>
        /// Each entry is {FName, FNumber, FItemID}. The F7 handlers rely on this index order.
        /// </summary>
        private List<string[]> lstSupplier = new List<string[]>();
        private List<string[]> lstDepartment = new List<string[]>();
        private List<string[]> lstEmployee = new List<string[]>();
        private List<string[]> lstCustomer = new List<string[]>();

        /// <summary>
        /// Wired to the KeyUp of txtItem, txtDept and txtEmp. KeyData must equal Keys.F7 exactly,
        /// so F7 pressed with Shift, Ctrl or Alt is ignored.
        /// </summary>
        private void F7_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F7)
            {
                // Stays an empty list when no case below matches, so lookup numbers then map to
                // nothing.
                List<string[]> list = new List<string[]>();
                TextBox txtSender = sender as TextBox;
                int iF7Type = 1;
                // The item class values (0, 1, 2, 3, 8) double as the lookup type passed to
                // BaseInfoLookUp. For txtDept and txtEmp the type is overridden below to 2 or 3.
                iF7Type = Convert.ToInt32(((ComboBoxItem)this.cboItemClass.SelectedItem).Value);
                string condition = string.Empty;
                switch (txtSender.Name)
                {
                    case "txtItem": //核算项目
                        // Class 0 ("all") matches no case, so list stays empty. txtItem is
                        // disabled in that state.
                        switch (iF7Type)
                        {
                            case 1://  客户
                                list = lstCustomer;
                                break;
                            case 2://部门
                                list = lstDepartment;
                                break;
                            case 3://职员
                                list = lstEmployee;
                                break;
                            case 8://供应商
                                list = lstSupplier;
                                break;
                        }
                        break;
                    case "txtDept": //部门
                        iF7Type = 2;
                        list = lstDepartment;
                        break;
                    case "txtEmp": //业务员
                        iF7Type = 3;
                        list = lstEmployee;
                        break;
                }
                // The lookup type is the only argument that varies. The other arguments are the
                // same fixed values that btnF7_Click uses.
                Kingdee.K3.COMMON.Utils.BaseInfoLookUp biLookUp = new Kingdee.K3.COMMON.Utils.BaseInfoLookUp(iF7Type, 210, string.Empty, 1);
                string sRet = biLookUp.InvokeF7();
                if (!string.IsNullOrEmpty(sRet))
                {
                    // A non-empty result replaces the previous selection entirely; an empty result
                    // leaves the field as it was.
                    txtSender.Text = string.Empty;
                    txtSender.Tag = null;
                    // The lookup returns comma-separated numbers. Each one is matched against
                    // item[1] (FNumber). Text collects item[0] (FName) and Tag collects item[2]
                    // (FItemID). Example: "01,03" becomes Text "NameA,NameC," and Tag "idA,idC,".
                    // Numbers with no match are skipped.
                    string[] strRet = sRet.Split(',');
                    // Every returned number scans the whole list. If two entries share an FNumber,
                    // both names and both IDs are appended.
                    foreach (string ret in strRet)
                    {
                        foreach (string[] item in list)
                        {
                            if (ret.Equals(item[1]))
                            {
                                txtSender.Text = txtSender.Text + item[0] + ",";
                                // Tag starts as null here; string concatenation treats null as
                                // empty, so the first append yields just the ID.
                                txtSender.Tag = txtSender.Tag + item[2] + ",";
                            }
                        }
                    }
                    // Removes the trailing comma left by the append loop, but only when the last
                    // character is a comma.
                    if (Util.DbString(txtSender.Text, "").Length > 0 && Util.DbString(txtSender.Text, "").LastIndexOf(',') == Util.DbString(txtSender.Text, "").Length - 1)
                    {
                        txtSender.Text = txtSender.Text.Remove(txtSender.Text.Length - 1, 1);
                    }
                    if (Util.DbString(txtSender.Tag, "").Length > 0 && Util.DbString(txtSender.Tag, "").LastIndexOf(',') == Util.DbString(txtSender.Tag, "").Length - 1)
                    {
                        // Example: a Tag of "idA,idC," becomes "idA,idC". After this step Tag
                        // holds a string, whatever it held before.
                        txtSender.Tag = Util.DbString(txtSender.Tag, "").Remove(Util.DbString(txtSender.Tag, "").Length - 1, 1);
                    }

                }
            }
        }

        /// <summary>
        /// Works like F7_KeyUp, but for the three F7 buttons. The button's name picks the target
        /// text box, the list and the lookup type.
        /// </summary>
        private void btnF7_Click(object sender, EventArgs e)
        {
            List<string[]> list = new List<string[]>();
            // For a button sender this cast gives null. txtSender only gets its value from the
            // matching case in the switch below.
            TextBox txtSender = sender as TextBox;
            Button btnSender = sender as Button;
            int iF7Type = 1;
            // The item class is read even for the department and employee buttons; their cases
            // then override it with 2 or 3.
            iF7Type = Convert.ToInt32(((ComboBoxItem)this.cboItemClass.SelectedItem).Value);
            string condition = string.Empty;
            // The sender here is always one of the three F7 buttons. The target text box comes
            // from the button name, not from the sender.
            switch (btnSender.Name)
            {
                case "btnF7Item": //核算项目
                    txtSender = txtItem;
                    // Acts as the fallback list for txtItem when the item class matches no case
                    // below, such as 0.
                    list = lstSupplier;
                    switch (iF7Type)
                    {
                        case 1://  客户
                            list = lstCustomer;
                            break;
                        case 2://部门
                            list = lstDepartment;
                            break;
                        case 3://职员
                            list = lstEmployee;
                            break;
                        case 8://供应商
                            list = lstSupplier;
                            break;
                    }
                    break;
                case "btnF7Dept": //部门
                    iF7Type = 2;
                    txtSender = txtDept;
                    list = lstDepartment;
                    break;
                case "btnF7Emp": //业务员
                    iF7Type = 3;
                    txtSender = txtEmp;
                    list = lstEmployee;
                    break;
            }
            // From here on the steps match F7_KeyUp: clear the target, map each returned number to
            // name and ID, then trim the trailing commas.
            Kingdee.K3.COMMON.Utils.BaseInfoLookUp biLookUp = new Kingdee.K3.COMMON.Utils.BaseInfoLookUp(iF7Type, 210, string.Empty, 1);
            string sRet = biLookUp.InvokeF7();
            if (!string.IsNullOrEmpty(sRet))
            {
                txtSender.Text = string.Empty;
                txtSender.Tag = null;
                string[] strRet = sRet.Split(',');
                foreach (string ret in strRet)
                {
                    foreach (string[] item in list)
                    {
                        if (ret.Equals(item[1]))
                        {
                            txtSender.Text = txtSender.Text + item[0] + ",";
                            txtSender.Tag = txtSender.Tag + item[2] + ",";
                        }
                    }
                }
                if (Util.DbString(txtSender.Text, "").Length > 0 && Util.DbString(txtSender.Text, "").LastIndexOf(',') == Util.DbString(txtSender.Text, "").Length - 1)
                {
                    txtSender.Text = txtSender.Text.Remove(txtSender.Text.Length - 1, 1);
                }
                if (Util.DbString(txtSender.Tag, "").Length > 0 && Util.DbString(txtSender.Tag, "").LastIndexOf(',') == Util.DbString(txtSender.Tag, "").Length - 1)
                {
                    txtSender.Tag = Util.DbString(txtSender.Tag, "").Remove(Util.DbString(txtSender.Tag, "").Length - 1, 1);
                }

            }
        }
        /// <summary>
        /// Runs when SetItemClassType, initFilter or the user changes the class. Any earlier item
        /// pick belongs to the old class, so it is cleared.
        /// </summary>
        private void cboItemClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtItem.Text = "";
            txtItem.Tag = null;
            // Index 0 is the "all" entry, which turns off the item text box and hides its F7
            // button.
            txtItem.Enabled = !(0 == this.cboItemClass.SelectedIndex);
            btnF7Item.Enabled = txtItem.Enabled;
            btnF7Item.Visible = txtItem.Enabled;
        }

        /// <summary>
        /// Builds the dictionary that is both saved as a scheme and returned to the caller. Keys
        /// must match those read by initFilter and written by GetInitFilter. Both combos need a
        /// selected item here; SelectedItem is cast and dereferenced directly.
        /// </summary>
        public void GetFilterCondiction(out Dictionary<String, String> dicFilter)
        {
            // Inside this method the out parameter hides the public dicFilter field. Callers pass
            // the field itself, so the field is replaced with this new dictionary.
            dicFilter = new Dictionary<String, String>();

            // Each radio state is stored as "True" or "False", which initFilter compares against
            // literally.
            dicFilter.Add("rdoARDate", this.rdoARDate.Checked.ToString());
            dicFilter.Add("rdoBillDate", this.rdoBillDate.Checked.ToString());
            dicFilter.Add("rdoFinancialDate", this.rdoFinancialDate.Checked.ToString());
            // Dates are stored without time so that initFilter can DateTime.Parse them back.
            dicFilter.Add("dtmStart", this.dtmStart.Value.ToString("yyyy-MM-dd"));
            dicFilter.Add("dtmEnd", this.dtmEnd.Value.ToString("yyyy-MM-dd"));
            // The item-class values are the ones SetItemClassType defines: "0", "1", "2", "3" or
            // "8".
            dicFilter.Add("cboItemClassID", ((ComboBoxItem)cboItemClass.SelectedItem).Value);
            dicFilter.Add("cboCurrencyID", ((ComboBoxItem)cboCurrency.SelectedItem).Value);
            dicFilter.Add("txtItem", this.txtItem.Text.Trim());
            // The ID fields hold comma-separated FItemID values built by the F7 lookup. An empty
            // string means nothing was picked.
            dicFilter.Add("txtItemID", this.txtItem.Tag == null ? "" : this.txtItem.Tag.ToString());
            dicFilter.Add("txtDept", this.txtDept.Text.Trim());
            dicFilter.Add("txtDeptID", this.txtDept.Tag == null ? "" : this.txtDept.Tag.ToString());
            dicFilter.Add("txtEmp", this.txtEmp.Text.Trim());
            dicFilter.Add("txtEmpID", this.txtEmp.Tag == null ? "" : this.txtEmp.Tag.ToString());
            dicFilter.Add("txtBillNo", this.txtBillNo.Text.Trim());
            dicFilter.Add("txtEnInvoiceNo", this.txtEnInvoiceNo.Text.Trim());
        }

        /// <summary>
        /// Same key set as GetFilterCondiction, but the picker and number fields are left blank.
        /// This gives the filter control its initial state.
        /// </summary>
        public void GetInitFilter(out Dictionary<String, String> dicFilter)
        {
            // The parameter again hides the dicFilter field, but FilterPageInit passes a local, so
            // the field is left untouched.
            dicFilter = new Dictionary<String, String>();

            dicFilter.Add("rdoARDate", this.rdoARDate.Checked.ToString());
            dicFilter.Add("rdoBillDate", this.rdoBillDate.Checked.ToString());
            dicFilter.Add("rdoFinancialDate", this.rdoFinancialDate.Checked.ToString());
            dicFilter.Add("dtmStart", this.dtmStart.Value.ToString("yyyy-MM-dd"));
            dicFilter.Add("dtmEnd", this.dtmEnd.Value.ToString("yyyy-MM-dd"));
            // The radios, dates and combos keep their current values, so after a default scheme
            // loads, PageInit sees that scheme's class and currency.
            dicFilter.Add("cboItemClassID", ((ComboBoxItem)cboItemClass.SelectedItem).Value);
            dicFilter.Add("cboCurrencyID", ((ComboBoxItem)cboCurrency.SelectedItem).Value);
            dicFilter.Add("txtItem", "");
            dicFilter.Add("txtItemID", "");
            dicFilter.Add("txtDept", "");
            dicFilter.Add("txtDeptID", "");
            dicFilter.Add("txtEmp", "");
            dicFilter.Add("txtEmpID", "");
            dicFilter.Add("txtBillNo", "");
            dicFilter.Add("txtEnInvoiceNo", "");
        }

        /// <summary>
        /// Subscribed to the DoubleClick of all three lookup text boxes. The body is empty, so a
        /// double-click changes nothing.
        /// </summary>
        private void txt_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 控制日期逻辑关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtmStart_ValueChanged(object sender, EventArgs e)
        {
            // The flag tells the shared helper which picker changed: true from the start handler,
            // false from the end handler.
            PublicFunction.GetRelativeDateTime(ref dtmStart, ref dtmEnd, true);
        }

        private void dtmEnd_ValueChanged(object sender, EventArgs e)
        {
            // Passes false so the shared helper knows the end date was the one that changed.
            PublicFunction.GetRelativeDateTime(ref dtmStart, ref dtmEnd, false);
        }

        /// <summary>
        /// Other characters are not handled here and are typed as usual. Tag changes only through a
        /// lookup or this Backspace clear.
        /// </summary>
        private void txtItem_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is Backspace. Because these fields are only filled by lookup, Backspace
            // clears the whole name list and its ID list together.
            if (e.KeyChar == 8)
            {
                this.txtItem.Text = string.Empty;
                this.txtItem.Tag = null;
            }
        }

        /// <summary>
        /// Same Backspace rule as txtItem: the department names and IDs are cleared together.
        /// </summary>
        private void txtDept_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
                this.txtDept.Text = string.Empty;
                this.txtDept.Tag = null;
            }
        }

        /// <summary>
        /// Same Backspace rule for the salesman field: Text and Tag are emptied at once.
        /// </summary>
        private void txtEmp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
                this.txtEmp.Text = string.Empty;
                this.txtEmp.Tag = null;
            }
        }

        /// <summary>
        /// 获取供应商
        /// </summary>
        public void SetSupplier()
        {
            DataTable dt = null;
            // Clearing first keeps repeated calls from duplicating entries. A load failure only
            // shows a message and leaves the list empty.
            lstSupplier.Clear();

            CPublicModel cpm = null;
            try
            {
                cpm = new CPublicModel();
                // The table comes back through the ref argument. A null or empty table leaves
                // lstSupplier empty without any message.
                cpm.GetSupplier(ref dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Keep this order of name, number, ID: the F7 handlers match on index 1
                        // and copy index 0 and index 2.
                        string[] data = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstSupplier.Add(data);
                    }
                }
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

        /// <summary>
        /// 获取部门
        /// </summary>
        public void SetDepartment()
        {
            // Same steps as SetSupplier: clear the list, query, then copy name, number and ID from
            // each row into lstDepartment.
            DataTable dt = null;
            lstDepartment.Clear();

            CPublicModel cpm = null;
            try
            {
                cpm = new CPublicModel();
                cpm.GetDepartment(ref dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string[] data = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstDepartment.Add(data);
                    }
                }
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
        /// <summary>
        /// 获取员工
        /// </summary>
        public void SetEmployee()
        {
            // Fills lstEmployee the same way. The department and salesman F7 lookups use
            // lstDepartment and lstEmployee no matter which item class is selected.
            DataTable dt = null;
            lstEmployee.Clear();

            CPublicModel cpm = null;
            try
            {
                cpm = new CPublicModel();
                cpm.GetEmployee(ref dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string[] data = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstEmployee.Add(data);
                    }

                }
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
        /// <summary>
        /// 获取客户
        /// </summary>
        public void SetCustomer()
        {
            // Fills lstCustomer, which the item lookup uses only when the item class is 1.
            DataTable dt = null;
            lstCustomer.Clear();
            CPublicModel cpm = null;
            try
            {
                cpm = new CPublicModel();
                // Customer entries are built from the GetOrganization rows.
                cpm.GetOrganization(ref dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string[] data = new string[] { dr["FName"].ToString(), dr["FNumber"].ToString(), dr["FItemID"].ToString() };
                        lstCustomer.Add(data);
                    }
                }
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

        /// <summary>
        /// components is disposed only when it was assigned. base.Dispose then releases the form
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the event handlers: ValueChanged on both dates,
        /// SelectedIndexChanged on the item class, KeyPress, KeyUp and DoubleClick on the three
        /// lookup boxes, Click on the F7 buttons, and Load. rdoARDate starts checked. ctlKDFilter
        /// is docked to fill and added last, which puts it at the back of the z-order behind the
        /// other controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSCFilter));
            this.rdoARDate = new System.Windows.Forms.RadioButton();
            this.rdoBillDate = new System.Windows.Forms.RadioButton();
            this.rdoFinancialDate = new System.Windows.Forms.RadioButton();
            this.lblDate = new System.Windows.Forms.Label();
            this.dtmStart = new System.Windows.Forms.DateTimePicker();
            this.lblZhi1 = new System.Windows.Forms.Label();
            this.dtmEnd = new System.Windows.Forms.DateTimePicker();
            this.lblItemClass = new System.Windows.Forms.Label();
            this.cboItemClass = new System.Windows.Forms.ComboBox();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.lblItem = new System.Windows.Forms.Label();
            this.txtItem = new System.Windows.Forms.TextBox();
            this.txtDept = new System.Windows.Forms.TextBox();
            this.lblDept = new System.Windows.Forms.Label();
            this.txtEmp = new System.Windows.Forms.TextBox();
            this.lblEmp = new System.Windows.Forms.Label();
            this.txtEnInvoiceNo = new System.Windows.Forms.TextBox();
            this.lblEnInvoiceNo = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.btnF7Item = new System.Windows.Forms.Button();
            this.btnF7Dept = new System.Windows.Forms.Button();
            this.btnF7Emp = new System.Windows.Forms.Button();
            this.lblDateError = new System.Windows.Forms.Label();
            this.ctlKDFilter = new Kingdee.K3.COMMON.CommonUC.ctlKDFilter();
            this.SuspendLayout();
            // 
            // rdoARDate
            // 
            this.rdoARDate.AutoSize = true;
            this.rdoARDate.Checked = true;
            this.rdoARDate.Location = new System.Drawing.Point(186, 74);
            this.rdoARDate.Name = "rdoARDate";
            this.rdoARDate.Size = new System.Drawing.Size(71, 16);
            this.rdoARDate.TabIndex = 0;
            this.rdoARDate.TabStop = true;
            this.rdoARDate.Text = "应收日期";
            this.rdoARDate.UseVisualStyleBackColor = true;
            // 
            // rdoBillDate
            // 
            this.rdoBillDate.AutoSize = true;
            this.rdoBillDate.Location = new System.Drawing.Point(313, 74);
            this.rdoBillDate.Name = "rdoBillDate";
            this.rdoBillDate.Size = new System.Drawing.Size(71, 16);
            this.rdoBillDate.TabIndex = 1;
            this.rdoBillDate.Text = "单据日期";
            this.rdoBillDate.UseVisualStyleBackColor = true;
            // 
            // rdoFinancialDate
            // 
            this.rdoFinancialDate.AutoSize = true;
            this.rdoFinancialDate.Location = new System.Drawing.Point(440, 74);
            this.rdoFinancialDate.Name = "rdoFinancialDate";
            this.rdoFinancialDate.Size = new System.Drawing.Size(71, 16);
            this.rdoFinancialDate.TabIndex = 2;
            this.rdoFinancialDate.Text = "财务日期";
            this.rdoFinancialDate.UseVisualStyleBackColor = true;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(170, 116);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(97, 12);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = "日期范围：";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtmStart
            // 
            this.dtmStart.Checked = false;
            this.dtmStart.Location = new System.Drawing.Point(271, 111);
            this.dtmStart.Name = "dtmStart";
            this.dtmStart.Size = new System.Drawing.Size(121, 21);
            this.dtmStart.TabIndex = 7;
            this.dtmStart.ValueChanged += new System.EventHandler(this.dtmStart_ValueChanged);
            // 
            // lblZhi1
            // 
            this.lblZhi1.AutoSize = true;
            this.lblZhi1.Location = new System.Drawing.Point(420, 116);
            this.lblZhi1.Name = "lblZhi1";
            this.lblZhi1.Size = new System.Drawing.Size(17, 12);
            this.lblZhi1.TabIndex = 8;
            this.lblZhi1.Text = "至";
            // 
            // dtmEnd
            // 
            this.dtmEnd.Checked = false;
            this.dtmEnd.Location = new System.Drawing.Point(460, 113);
            this.dtmEnd.Name = "dtmEnd";
            this.dtmEnd.Size = new System.Drawing.Size(121, 21);
            this.dtmEnd.TabIndex = 9;
            this.dtmEnd.ValueChanged += new System.EventHandler(this.dtmEnd_ValueChanged);
            // 
            // lblItemClass
            // 
            this.lblItemClass.Location = new System.Drawing.Point(170, 143);
            this.lblItemClass.Name = "lblItemClass";
            this.lblItemClass.Size = new System.Drawing.Size(97, 12);
            this.lblItemClass.TabIndex = 10;
            this.lblItemClass.Text = "核算项目类别：";
            this.lblItemClass.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboItemClass
            // 
            this.cboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboItemClass.FormattingEnabled = true;
            this.cboItemClass.Location = new System.Drawing.Point(271, 139);
            this.cboItemClass.Name = "cboItemClass";
            this.cboItemClass.Size = new System.Drawing.Size(121, 20);
            this.cboItemClass.TabIndex = 11;
            this.cboItemClass.SelectedIndexChanged += new System.EventHandler(this.cboItemClass_SelectedIndexChanged);
            // 
            // cboCurrency
            // 
            this.cboCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCurrency.FormattingEnabled = true;
            this.cboCurrency.Location = new System.Drawing.Point(460, 139);
            this.cboCurrency.Name = "cboCurrency";
            this.cboCurrency.Size = new System.Drawing.Size(121, 20);
            this.cboCurrency.TabIndex = 13;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Location = new System.Drawing.Point(394, 143);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(60, 12);
            this.lblCurrency.TabIndex = 12;
            this.lblCurrency.Text = "币别：";
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblItem
            // 
            this.lblItem.Location = new System.Drawing.Point(170, 172);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(97, 12);
            this.lblItem.TabIndex = 14;
            this.lblItem.Text = "核算项目：";
            this.lblItem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtItem
            // 
            this.txtItem.Location = new System.Drawing.Point(271, 168);
            this.txtItem.Name = "txtItem";
            this.txtItem.Size = new System.Drawing.Size(121, 21);
            this.txtItem.TabIndex = 15;
            this.txtItem.DoubleClick += new System.EventHandler(this.txt_DoubleClick);
            this.txtItem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            // 
            // txtDept
            // 
            this.txtDept.Location = new System.Drawing.Point(460, 168);
            this.txtDept.Name = "txtDept";
            this.txtDept.Size = new System.Drawing.Size(121, 21);
            this.txtDept.TabIndex = 19;
            this.txtDept.DoubleClick += new System.EventHandler(this.txt_DoubleClick);
            this.txtDept.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDept_KeyPress);
            this.txtDept.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            // 
            // lblDept
            // 
            this.lblDept.Location = new System.Drawing.Point(394, 172);
            this.lblDept.Name = "lblDept";
            this.lblDept.Size = new System.Drawing.Size(60, 12);
            this.lblDept.TabIndex = 18;
            this.lblDept.Text = "部门：";
            this.lblDept.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEmp
            // 
            this.txtEmp.Location = new System.Drawing.Point(271, 196);
            this.txtEmp.Name = "txtEmp";
            this.txtEmp.Size = new System.Drawing.Size(121, 21);
            this.txtEmp.TabIndex = 23;
            this.txtEmp.DoubleClick += new System.EventHandler(this.txt_DoubleClick);
            this.txtEmp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEmp_KeyPress);
            this.txtEmp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.F7_KeyUp);
            // 
            // lblEmp
            // 
            this.lblEmp.Location = new System.Drawing.Point(170, 201);
            this.lblEmp.Name = "lblEmp";
            this.lblEmp.Size = new System.Drawing.Size(97, 12);
            this.lblEmp.TabIndex = 22;
            this.lblEmp.Text = "业务员：";
            this.lblEmp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEnInvoiceNo
            // 
            this.txtEnInvoiceNo.Location = new System.Drawing.Point(271, 226);
            this.txtEnInvoiceNo.Name = "txtEnInvoiceNo";
            this.txtEnInvoiceNo.Size = new System.Drawing.Size(121, 21);
            this.txtEnInvoiceNo.TabIndex = 29;
            // 
            // lblEnInvoiceNo
            // 
            this.lblEnInvoiceNo.Location = new System.Drawing.Point(170, 229);
            this.lblEnInvoiceNo.Name = "lblEnInvoiceNo";
            this.lblEnInvoiceNo.Size = new System.Drawing.Size(97, 12);
            this.lblEnInvoiceNo.TabIndex = 28;
            this.lblEnInvoiceNo.Text = "税控发票号：";
            this.lblEnInvoiceNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new System.Drawing.Point(460, 196);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(121, 21);
            this.txtBillNo.TabIndex = 27;
            // 
            // lblBillNo
            // 
            this.lblBillNo.Location = new System.Drawing.Point(394, 201);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(60, 12);
            this.lblBillNo.TabIndex = 26;
            this.lblBillNo.Text = "单据号：";
            this.lblBillNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnF7Item
            // 
            this.btnF7Item.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Item.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Item.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Item.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Item.Image")));
            this.btnF7Item.Location = new System.Drawing.Point(371, 171);
            this.btnF7Item.Name = "btnF7Item";
            this.btnF7Item.Size = new System.Drawing.Size(17, 16);
            this.btnF7Item.TabIndex = 38;
            this.btnF7Item.UseVisualStyleBackColor = false;
            this.btnF7Item.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // btnF7Dept
            // 
            this.btnF7Dept.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Dept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Dept.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Dept.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Dept.Image")));
            this.btnF7Dept.Location = new System.Drawing.Point(560, 171);
            this.btnF7Dept.Name = "btnF7Dept";
            this.btnF7Dept.Size = new System.Drawing.Size(17, 16);
            this.btnF7Dept.TabIndex = 40;
            this.btnF7Dept.UseVisualStyleBackColor = false;
            this.btnF7Dept.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // btnF7Emp
            // 
            this.btnF7Emp.BackColor = System.Drawing.SystemColors.Window;
            this.btnF7Emp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnF7Emp.ForeColor = System.Drawing.SystemColors.Window;
            this.btnF7Emp.Image = ((System.Drawing.Image)(resources.GetObject("btnF7Emp.Image")));
            this.btnF7Emp.Location = new System.Drawing.Point(371, 199);
            this.btnF7Emp.Name = "btnF7Emp";
            this.btnF7Emp.Size = new System.Drawing.Size(17, 16);
            this.btnF7Emp.TabIndex = 42;
            this.btnF7Emp.UseVisualStyleBackColor = false;
            this.btnF7Emp.Click += new System.EventHandler(this.btnF7_Click);
            // 
            // lblDateError
            // 
            this.lblDateError.AutoSize = true;
            this.lblDateError.ForeColor = System.Drawing.Color.Red;
            this.lblDateError.Location = new System.Drawing.Point(450, 92);
            this.lblDateError.Name = "lblDateError";
            this.lblDateError.Size = new System.Drawing.Size(89, 12);
            this.lblDateError.TabIndex = 68;
            this.lblDateError.Text = "日期范围错误！";
            this.lblDateError.Visible = false;
            // 
            // ctlKDFilter
            // 
            this.ctlKDFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlKDFilter.Location = new System.Drawing.Point(0, 0);
            this.ctlKDFilter.Name = "ctlKDFilter";
            this.ctlKDFilter.Size = new System.Drawing.Size(617, 304);
            this.ctlKDFilter.TabIndex = 44;
            // 
            // frmSCFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 304);
            this.Controls.Add(this.dtmEnd);
            this.Controls.Add(this.lblDateError);
            this.Controls.Add(this.btnF7Emp);
            this.Controls.Add(this.btnF7Dept);
            this.Controls.Add(this.btnF7Item);
            this.Controls.Add(this.txtEnInvoiceNo);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.txtEmp);
            this.Controls.Add(this.lblEmp);
            this.Controls.Add(this.txtDept);
            this.Controls.Add(this.lblDept);
            this.Controls.Add(this.txtItem);
            this.Controls.Add(this.lblItem);
            this.Controls.Add(this.cboCurrency);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.cboItemClass);
            this.Controls.Add(this.lblItemClass);
            this.Controls.Add(this.lblZhi1);
            this.Controls.Add(this.dtmStart);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.rdoFinancialDate);
            this.Controls.Add(this.rdoBillDate);
            this.Controls.Add(this.rdoARDate);
            this.Controls.Add(this.lblEnInvoiceNo);
            this.Controls.Add(this.ctlKDFilter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmSCFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "过滤条件";
            this.Load += new System.EventHandler(this.frmSCFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
