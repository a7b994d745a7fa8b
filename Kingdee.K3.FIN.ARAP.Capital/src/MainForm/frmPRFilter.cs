/*
 * Builds a filter dialog for reconciliation queries: a date range chosen by bill date or payment
 * date, supplier, department and employee pickers, contract and order numbers, and three
 * drop-downs. On load it wires the ctlKDFilter events, localizes labels, caches the base-data
 * lists, fills the drop-downs, applies the user's default saved scheme and hands a default
 * condition set to ctlKDFilter. The control's events then save the form state as a scheme, reload
 * it on scheme change, or on OK write it into dicFilter and intRCType and set DialogResult. Every
 * condition travels as a string dictionary whose keys are shared by GetFilterCondiction,
 * GetInitFilter and initFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Kingdee.K3.COMMON.CommonUC;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.Models;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// Modal filter form; after an OK the public fields dicFilter and intRCType hold the chosen
    /// conditions and reconciliation type.
    /// </summary>
    public class frmPRFilter : Form
    {
        #region 变量
        /// <summary>
        /// Together with schemeKey and the current user ID, this identifies the saved filter
        /// schemes loaded and saved through ctlKDFilter.
        /// </summary>
        private const string schemeCategory = "ARAP";
        private const string schemeKey = "PurchaseRecFilter";

        private IContainer components = null;
        /// <summary>
        /// Set from the default or selected scheme in initFilter and rebuilt by GetFilterCondiction
        /// on save and OK; keys match the control names used there.
        /// </summary>
        public Dictionary<string, string> dicFilter = null;//值为过滤条件
        /// <summary>
        /// Each entry is {FName, FNumber, FItemID}. The F7 pickers match returned numbers against
        /// index 1 and copy index 0 into the box text and index 2 into its Tag.
        /// </summary>
        private List<string[]> lstSupplier = new List<string[]>();
        private List<string[]> lstDepartment = new List<string[]>();
        private List<string[]> lstEmployee = new List<string[]>();
        /// <summary>
        /// Reconciliation type code set in btnFilterOK from cboRCType: 1, 5 or 1002523.
        /// </summary>
        public int intRCType = 1;

        private ctlKDFilter ctlKDFilter;
        private Button btnF7Dept;
        private Button btnF7Emp;
        private Button btnF7Item;
        private TextBox txtEmp;
        private TextBox txtDepart;
        private TextBox txtSupplier;
        private ComboBox cboIsDiif;
        private Label lblIsDiff;
        private TextBox txtBillNo;
        private Label lblBillNo;
        private TextBox txtContractNo;
        private Label lblContractNo;
        private Label lblEmp;
        private Label lblDepart;
        private Label lblSupplier;
        private DateTimePicker dtmEnd;
        private Label lblTo;
        private DateTimePicker dtmStart;
        private Label lblDateRegion;
        private RadioButton rdoSettleDate;
        private RadioButton rdoBillDate;
        private ComboBox cboRCType;
        private Label lblRCType;
        private ComboBox cboRBBill;
        private Label lblRBBill;
        #endregion

        #region 构造
        public frmPRFilter()
        {
            InitializeComponent();
        }
        #endregion

        #region 窗体设计
        /// <summary>
        /// Standard designer disposal; components stays null here, so only base.Dispose does real
        /// work unless a container is assigned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the supplier, department and employee boxes are read-only, share
        /// F7_KeyUp for F7 lookup, and each has its own KeyPress handler that clears it on
        /// backspace. The three small buttons share btnF7_Click. Label texts set here are
        /// overwritten by PageInit, and ctlKDFilter is added last so it sits at the back of the
        /// z-order behind the fields.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPRFilter));
            btnF7Dept = new Button();
            btnF7Emp = new Button();
            btnF7Item = new Button();
            txtEmp = new TextBox();
            txtDepart = new TextBox();
            txtSupplier = new TextBox();
            cboIsDiif = new ComboBox();
            lblIsDiff = new Label();
            txtBillNo = new TextBox();
            lblBillNo = new Label();
            txtContractNo = new TextBox();
            lblContractNo = new Label();
            lblEmp = new Label();
            lblDepart = new Label();
            lblSupplier = new Label();
            dtmEnd = new DateTimePicker();
            lblTo = new Label();
            dtmStart = new DateTimePicker();
            lblDateRegion = new Label();
            rdoSettleDate = new RadioButton();
            rdoBillDate = new RadioButton();
            ctlKDFilter = new ctlKDFilter();
            cboRCType = new ComboBox();
            lblRCType = new Label();
            cboRBBill = new ComboBox();
            lblRBBill = new Label();
            this.SuspendLayout();
            // 
            // btnF7Dept
            // 
            btnF7Dept.BackColor = SystemColors.Window;
            btnF7Dept.FlatStyle = FlatStyle.Flat;
            btnF7Dept.ForeColor = SystemColors.Window;
            btnF7Dept.Image = (Image)resources.GetObject("btnF7Dept.Image");
            btnF7Dept.Location = new Point(375, 169);
            btnF7Dept.Name = "btnF7Dept";
            btnF7Dept.Size = new Size(17, 16);
            btnF7Dept.TabIndex = 66;
            btnF7Dept.UseVisualStyleBackColor = false;
            btnF7Dept.Click += new EventHandler(btnF7_Click);
            // 
            // btnF7Emp
            // 
            btnF7Emp.BackColor = SystemColors.Window;
            btnF7Emp.FlatStyle = FlatStyle.Flat;
            btnF7Emp.ForeColor = SystemColors.Window;
            btnF7Emp.Image = (Image)resources.GetObject("btnF7Emp.Image");
            btnF7Emp.Location = new Point(596, 137);
            btnF7Emp.Name = "btnF7Emp";
            btnF7Emp.Size = new Size(17, 16);
            btnF7Emp.TabIndex = 65;
            btnF7Emp.UseVisualStyleBackColor = false;
            btnF7Emp.Click += new EventHandler(btnF7_Click);
            // 
            // btnF7Item
            // 
            btnF7Item.BackColor = SystemColors.Window;
            btnF7Item.FlatStyle = FlatStyle.Flat;
            btnF7Item.ForeColor = SystemColors.Window;
            btnF7Item.Image = (Image)resources.GetObject("btnF7Item.Image");
            btnF7Item.Location = new Point(375, 136);
            btnF7Item.Name = "btnF7Item";
            btnF7Item.Size = new Size(17, 16);
            btnF7Item.TabIndex = 64;
            btnF7Item.UseVisualStyleBackColor = false;
            btnF7Item.Click += new EventHandler(btnF7_Click);
            // 
            // txtEmp
            // 
            txtEmp.BackColor = SystemColors.ControlLightLight;
            txtEmp.Location = new Point(509, 134);
            txtEmp.Name = "txtEmp";
            txtEmp.ReadOnly = true;
            txtEmp.Size = new Size(108, 21);
            txtEmp.TabIndex = 63;
            txtEmp.KeyUp += new KeyEventHandler(F7_KeyUp);
            txtEmp.KeyPress += new KeyPressEventHandler(txtSalesMan_KeyPress);
            // 
            // txtDepart
            // 
            txtDepart.BackColor = SystemColors.ControlLightLight;
            txtDepart.Location = new Point(288, 166);
            txtDepart.Name = "txtDepart";
            txtDepart.ReadOnly = true;
            txtDepart.Size = new Size(108, 21);
            txtDepart.TabIndex = 62;
            txtDepart.KeyUp += new KeyEventHandler(F7_KeyUp);
            txtDepart.KeyPress += new KeyPressEventHandler(txtDept_KeyPress);
            // 
            // txtSupplier
            // 
            txtSupplier.BackColor = SystemColors.ControlLightLight;
            txtSupplier.Location = new Point(288, 133);
            txtSupplier.Name = "txtSupplier";
            txtSupplier.ReadOnly = true;
            txtSupplier.Size = new Size(108, 21);
            txtSupplier.TabIndex = 61;
            txtSupplier.KeyUp += new KeyEventHandler(F7_KeyUp);
            txtSupplier.KeyPress += new KeyPressEventHandler(txtSupplier_KeyPress);
            // 
            // cboIsDiif
            // 
            cboIsDiif.DropDownStyle = ComboBoxStyle.DropDownList;
            cboIsDiif.FormattingEnabled = true;
            cboIsDiif.Location = new Point(509, 197);
            cboIsDiif.Name = "cboIsDiif";
            cboIsDiif.Size = new Size(108, 20);
            cboIsDiif.TabIndex = 58;
            // 
            // lblIsDiff
            // 
            lblIsDiff.Location = new Point(408, 200);
            lblIsDiff.Name = "lblIsDiff";
            lblIsDiff.Size = new Size(89, 12);
            lblIsDiff.TabIndex = 57;
            lblIsDiff.Text = "是否对账差异：";
            lblIsDiff.TextAlign = ContentAlignment.TopRight;
            // 
            // txtBillNo
            // 
            txtBillNo.Location = new Point(509, 165);
            txtBillNo.Name = "txtBillNo";
            txtBillNo.Size = new Size(108, 21);
            txtBillNo.TabIndex = 56;
            // 
            // lblBillNo
            // 
            lblBillNo.Location = new Point(408, 168);
            lblBillNo.Name = "lblBillNo";
            lblBillNo.Size = new Size(89, 12);
            lblBillNo.TabIndex = 55;
            lblBillNo.Text = "订单号：";
            lblBillNo.TextAlign = ContentAlignment.TopRight;
            // 
            // txtContractNo
            // 
            txtContractNo.Location = new Point(288, 196);
            txtContractNo.Name = "txtContractNo";
            txtContractNo.Size = new Size(108, 21);
            txtContractNo.TabIndex = 54;
            // 
            // lblContractNo
            // 
            lblContractNo.Location = new Point(174, 200);
            lblContractNo.Name = "lblContractNo";
            lblContractNo.Size = new Size(98, 12);
            lblContractNo.TabIndex = 53;
            lblContractNo.Text = "合同号：";
            lblContractNo.TextAlign = ContentAlignment.TopRight;
            // 
            // lblEmp
            // 
            lblEmp.Location = new Point(408, 137);
            lblEmp.Name = "lblEmp";
            lblEmp.Size = new Size(89, 12);
            lblEmp.TabIndex = 52;
            lblEmp.Text = "业务员：";
            lblEmp.TextAlign = ContentAlignment.TopRight;
            // 
            // lblDepart
            // 
            lblDepart.Location = new Point(174, 169);
            lblDepart.Name = "lblDepart";
            lblDepart.Size = new Size(98, 12);
            lblDepart.TabIndex = 51;
            lblDepart.Text = "部门：";
            lblDepart.TextAlign = ContentAlignment.TopRight;
            // 
            // lblSupplier
            // 
            lblSupplier.Location = new Point(174, 137);
            lblSupplier.Name = "lblSupplier";
            lblSupplier.Size = new Size(98, 12);
            lblSupplier.TabIndex = 48;
            lblSupplier.Text = "供应商：";
            lblSupplier.TextAlign = ContentAlignment.TopRight;
            // 
            // dtmEnd
            // 
            dtmEnd.Location = new Point(509, 103);
            dtmEnd.Name = "dtmEnd";
            dtmEnd.Size = new Size(108, 21);
            dtmEnd.TabIndex = 47;
            dtmEnd.ValueChanged += new EventHandler(dtmEnd_ValueChanged);
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Location = new Point(443, 107);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(17, 12);
            lblTo.TabIndex = 46;
            lblTo.Text = "至";
            // 
            // dtmStart
            // 
            dtmStart.Location = new Point(288, 103);
            dtmStart.Name = "dtmStart";
            dtmStart.Size = new Size(108, 21);
            dtmStart.TabIndex = 45;
            dtmStart.ValueChanged += new EventHandler(dtmStart_ValueChanged);
            // 
            // lblDateRegion
            // 
            lblDateRegion.Location = new Point(174, 109);
            lblDateRegion.Name = "lblDateRegion";
            lblDateRegion.Size = new Size(98, 12);
            lblDateRegion.TabIndex = 44;
            lblDateRegion.Text = "日期范围：";
            lblDateRegion.TextAlign = ContentAlignment.TopRight;
            // 
            // rdoSettleDate
            // 
            rdoSettleDate.AutoSize = true;
            rdoSettleDate.Location = new Point(355, 74);
            rdoSettleDate.Name = "rdoSettleDate";
            rdoSettleDate.Size = new Size(71, 16);
            rdoSettleDate.TabIndex = 43;
            rdoSettleDate.Text = "付款日期";
            rdoSettleDate.UseVisualStyleBackColor = true;
            // 
            // rdoBillDate
            // 
            rdoBillDate.AutoSize = true;
            rdoBillDate.Checked = true;
            rdoBillDate.Location = new Point(228, 74);
            rdoBillDate.Name = "rdoBillDate";
            rdoBillDate.Size = new Size(71, 16);
            rdoBillDate.TabIndex = 42;
            rdoBillDate.TabStop = true;
            rdoBillDate.Text = "单据日期";
            rdoBillDate.UseVisualStyleBackColor = true;
            // 
            // ctlKDFilter
            // 
            ctlKDFilter.Dock = DockStyle.Fill;
            ctlKDFilter.Location = new Point(0, 0);
            ctlKDFilter.Name = "ctlKDFilter";
            ctlKDFilter.Size = new Size(647, 304);
            ctlKDFilter.TabIndex = 0;
            // 
            // cboRCType
            // 
            cboRCType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboRCType.FormattingEnabled = true;
            cboRCType.Location = new Point(288, 224);
            cboRCType.Name = "cboRCType";
            cboRCType.Size = new Size(108, 20);
            cboRCType.TabIndex = 70;
            cboRCType.SelectedIndexChanged += new EventHandler(cboRCType_SelectedIndexChanged);
            // 
            // lblRCType
            // 
            lblRCType.Location = new Point(187, 227);
            lblRCType.Name = "lblRCType";
            lblRCType.Size = new Size(89, 12);
            lblRCType.TabIndex = 69;
            lblRCType.Text = "对账类型：";
            lblRCType.TextAlign = ContentAlignment.TopRight;
            // 
            // cboRBBill
            // 
            cboRBBill.DropDownStyle = ComboBoxStyle.DropDownList;
            cboRBBill.DropDownWidth = 108;
            cboRBBill.FormattingEnabled = true;
            cboRBBill.Location = new Point(509, 224);
            cboRBBill.Name = "cboRBBill";
            cboRBBill.Size = new Size(108, 20);
            cboRBBill.TabIndex = 72;
            // 
            // lblRBBill
            // 
            lblRBBill.Location = new Point(408, 227);
            lblRBBill.Name = "lblRBBill";
            lblRBBill.Size = new Size(89, 12);
            lblRBBill.TabIndex = 71;
            lblRBBill.Text = "红蓝字：";
            lblRBBill.TextAlign = ContentAlignment.TopRight;
            // 
            // frmPRFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(647, 304);
            this.Controls.Add(cboRBBill);
            this.Controls.Add(lblRBBill);
            this.Controls.Add(cboRCType);
            this.Controls.Add(lblRCType);
            this.Controls.Add(btnF7Dept);
            this.Controls.Add(btnF7Emp);
            this.Controls.Add(btnF7Item);
            this.Controls.Add(txtEmp);
            this.Controls.Add(txtDepart);
            this.Controls.Add(txtSupplier);
            this.Controls.Add(cboIsDiif);
            this.Controls.Add(lblIsDiff);
            this.Controls.Add(txtBillNo);
            this.Controls.Add(lblBillNo);
            this.Controls.Add(txtContractNo);
            this.Controls.Add(lblContractNo);
            this.Controls.Add(lblEmp);
            this.Controls.Add(lblDepart);
            this.Controls.Add(lblSupplier);
            this.Controls.Add(dtmEnd);
            this.Controls.Add(lblTo);
            this.Controls.Add(dtmStart);
            this.Controls.Add(lblDateRegion);
            this.Controls.Add(rdoSettleDate);
            this.Controls.Add(rdoBillDate);
            this.Controls.Add(ctlKDFilter);
            this.Name = "frmPRFilter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "过滤条件";
            this.Load += new EventHandler(frmPRFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 加载事件
        /// <summary>
        /// 页面Load事件,初始化日期等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmPRFilter_Load(object sender, EventArgs e)
        {
            // Order matters: DataInit must fill the drop-downs before initFilter selects saved
            // values in them, and FilterPageInit then gives ctlKDFilter the default set.
            EventInit();
            PageInit();
            DataInit();
            FilterPageInit();
        }
        #endregion

        #region 事件初始化
        private void EventInit()
        {
            // Removing each handler before adding it keeps a handler from being attached twice if
            // this runs again; removing one that is not attached does nothing.
            ctlKDFilter.eFilterCancel -= btnCancel;
            ctlKDFilter.eFilterCancel += btnCancel;

            ctlKDFilter.eSaveSettings -= btnSaveScheme;
            ctlKDFilter.eSaveSettings += btnSaveScheme;

            ctlKDFilter.eSchemeChanged -= SchemeChanged;
            ctlKDFilter.eSchemeChanged += SchemeChanged;

            ctlKDFilter.eFilterOK -= btnFilterOK;
            ctlKDFilter.eFilterOK += btnFilterOK;

        }
        #endregion

        #region 页面多语言
        private void PageInit()
        {
            // Replaces the designer texts with strings from MultiLanguage, keyed by the Chinese
            // source text.
            this.Text = MultiLanguage.LoadKDString("过滤条件");
            rdoBillDate.Text = MultiLanguage.LoadKDString("单据日期");
            rdoSettleDate.Text = MultiLanguage.LoadKDString("付款日期");
            lblDateRegion.Text = MultiLanguage.LoadKDString("日期范围");
            lblTo.Text = MultiLanguage.LoadKDString("至");
            lblSupplier.Text = MultiLanguage.LoadKDString("供应商");
            lblDepart.Text = MultiLanguage.LoadKDString("部门");
            lblEmp.Text = MultiLanguage.LoadKDString("业务员");
            lblContractNo.Text = MultiLanguage.LoadKDString("合同号");
            lblBillNo.Text = MultiLanguage.LoadKDString("订单号");
            lblIsDiff.Text = MultiLanguage.LoadKDString("是否对账差异");
            lblRCType.Text = MultiLanguage.LoadKDString("对账类型");
            lblRBBill.Text = MultiLanguage.LoadKDString("红蓝字");
        }
        #endregion

        #region 初始化（在页面加载时）
        private void DataInit()
        {
            // Dates are first set from the current AP period so they have a value even when no
            // saved scheme exists; initFilter may then overwrite them.
            initDateTimePicker();
            SetSupplier();
            SetDepartment();
            SetEmployee();
            initReconciliationDiff();
            // Passing null makes initFilter fetch the user's default scheme; if none exists, the
            // controls keep the values set just above.
            initFilter(null);
            // Applies the enable/disable rules for the reconciliation type that initFilter may
            // have just restored.
            setConditionEnable();
        }
        #endregion

        #region 过滤字典初始化
        private void FilterPageInit()
        {
            // Built fresh from GetInitFilter, not from the form's controls, so the control
            // receives the period-based defaults.
            Dictionary<string, string> dicInitFilter = new Dictionary<string, string>();
            GetInitFilter(ref dicInitFilter);
            ctlKDFilter.PageInit<Dictionary<string, string>>(dicInitFilter);
        }
        #endregion

        #region 设置过滤条件
        /// <summary>
        /// 初始化过滤界面，读取数据
        /// </summary>
        /// <param name="upm"></param>
        private void initFilter(UserProfileModel upm = null)
        {
            try
            {
                ctlKDFilter.iUserID = CurrLoginInfo.UserID;
                ctlKDFilter.sSchemeKey = schemeKey;
                ctlKDFilter.sSchemeCategory = schemeCategory;
                // A scheme passed in from SchemeChanged is used as is; only a null argument
                // triggers a lookup of the stored default.
                upm = upm == null ? ctlKDFilter.GetDefaultScheme(CurrLoginInfo.UserID, schemeKey, schemeCategory) : upm;
                if (upm != null)
                {
                    // If upm is null the field keeps its earlier value, so with no default scheme
                    // at load it stays null and nothing below runs.
                    dicFilter = (Dictionary<string, string>)upm.upModel;
                }
                if (dicFilter != null && dicFilter.Count > 0)
                {
                    // These indexer reads require each key to exist and throw KeyNotFoundException
                    // otherwise; only cboRBBill and cboRCType are checked below and fall back to
                    // the first item.
                    rdoSettleDate.Checked = dicFilter["rdoSettleDate"] == "True";
                    rdoBillDate.Checked = dicFilter["rdoBillDate"] == "True";
                    // Dates were stored with ToShortDateString, so parsing depends on the same
                    // current culture being in effect when the scheme is read.
                    dtmStart.Value = DateTime.Parse(dicFilter["dtmStart"]);
                    dtmEnd.Value = DateTime.Parse(dicFilter["dtmEnd"]);

                    txtSupplier.Text = dicFilter["txtSupplierName"];
                    txtSupplier.Tag = dicFilter["txtSupplierID"];

                    txtDepart.Text = dicFilter["txtDepartName"];
                    txtDepart.Tag = dicFilter["txtDepartID"];

                    txtEmp.Text = dicFilter["txtEmpName"];
                    txtEmp.Tag = dicFilter["txtEmpID"];

                    txtContractNo.Text = dicFilter["txtContractNo"];
                    txtBillNo.Text = dicFilter["txtBillNo"];

                    // Selection is by stored value, not by index, so it relies on
                    // initReconciliationDiff having added the items first.
                    cboIsDiif.SelectedItem = ComboBoxItem.FindByValue(cboIsDiif, dicFilter["cboIsDiif"].ToString());
                    if (dicFilter.ContainsKey("cboRBBill"))
                    {
                        cboRBBill.SelectedItem = ComboBoxItem.FindByValue(cboRBBill, dicFilter["cboRBBill"].ToString());
                    }
                    else
                    {
                        cboRBBill.SelectedIndex = 0;
                    }
                    if (dicFilter.ContainsKey("cboRCType"))
                    {
                        // Changing the selection raises cboRCType_SelectedIndexChanged, which
                        // reapplies the field enabling for the restored type.
                        cboRCType.SelectedItem = ComboBoxItem.FindByValue(cboRCType, dicFilter["cboRCType"].ToString());
                    }
                    else
                    {
                        cboRCType.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region 日期区域内容初始化
        private void initDateTimePicker()
        {
            // Elements 2 and 3 of the array returned for "AP" are used as start and end dates;
            // GetInitFilter reads the same elements.
            string[] year = PublicFunction.GetCurrentYearAndPeriod("AP");

            dtmStart.Value = Convert.ToDateTime(year[2]);

            dtmEnd.Value = Convert.ToDateTime(year[3]);
        }
        #endregion

        #region 下拉框初始化
        private void initReconciliationDiff()
        {
            //是否对账差异
            cboIsDiif.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("否"), "0"));
            cboIsDiif.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("是"), "1"));
            cboIsDiif.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "2"));
            // Index 2 is the "全部" item with value "2", matching the default that GetInitFilter
            // supplies.
            cboIsDiif.SelectedIndex = 2;

            //对账类型
            cboRCType.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("采购对账"), "1"));
            cboRCType.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("产品委外对账"), "5"));
            cboRCType.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("工序委外对账"), "1002523"));
            // The three type values "1", "5" and "1002523" are the ones btnFilterOK and
            // setConditionEnable branch on.
            cboRCType.SelectedIndex = 0;

            //红蓝字
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("全部"), "0"));
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("蓝字"), "1"));
            cboRBBill.Items.Add(new ComboBoxItem(MultiLanguage.LoadKDString("红字"), "-1"));
            // Index 0 is "全部" with value "0"; blue and red bills use "1" and "-1".
            cboRBBill.SelectedIndex = 0;
        }
        #endregion

        #region 窗体的[取消]按钮
        private void btnCancel()
        {
            // Raised by ctlKDFilter's cancel event; closing without setting DialogResult leaves
            // dicFilter unchanged.
            Close();
        }
        #endregion

        #region 过滤界面：[供应商][部门][业务员]选择界面
        /// <summary>
        /// 通用多对多选择界面列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void F7_KeyUp(object sender, KeyEventArgs e)
        {
            // Only F7 opens the lookup; other keys do nothing here since the boxes are read-only.
            if (e.KeyData == Keys.F7)
            {
                List<string[]> lst = new List<string[]>();
                TextBox sd = sender as TextBox;
                // Lookup kind passed to BaseInfoLookUp: 8 for supplier, 2 for department and 3 for
                // employee, each paired with its cached list.
                int iF7 = 1;
                switch (sd.Name)
                {
                    case "txtSupplier":
                        iF7 = 8;
                        lst = lstSupplier;
                        break;
                    case "txtDepart":
                        iF7 = 2;
                        lst = lstDepartment;
                        break;
                    case "txtEmp":
                        iF7 = 3;
                        lst = lstEmployee;
                        break;
                    default:
                        break;
                }
                BaseInfoLookUp lookUpForm = new BaseInfoLookUp(iF7, 210, string.Empty, 1);
                string F7value = lookUpForm.InvokeF7();
                // An empty or null result, as when the picker returns nothing, leaves the box and
                // its Tag untouched.
                if (!string.IsNullOrEmpty(F7value))
                {
                    sd.Text = string.Empty;
                    sd.Tag = null;
                    // The picker returns comma-separated numbers. Example: "01,03" against entries
                    // {A,01,10}, {B,02,11}, {C,03,12} builds Text "A,C," and Tag "10,12,", trimmed
                    // below to "A,C" and "10,12".
                    string[] selectNumbers = F7value.Split(new char[] { ',' });
                    foreach (string selectnumber in selectNumbers)
                    {
                        // Numbers not found in the cached list are dropped silently; if none
                        // match, Text stays empty and Tag stays null.
                        foreach (string[] number in lst)
                        {
                            if (selectnumber.Equals(number[1]))
                            {
                                sd.Text = sd.Text + number[0] + ",";
                                sd.Tag = sd.Tag + number[2] + ",";
                            }
                        }
                    }
                    // Strips the single trailing comma left by the loop, only when the text ends
                    // with one.
                    if (Util.DbString(sd.Text, "").Length > 0 && (Util.DbString(sd.Text, "").LastIndexOf(',') == Util.DbString(sd.Text, "").Length - 1))
                    {
                        sd.Text = sd.Text.Remove(sd.Text.Length - 1);
                    }
                    if (Util.DbString(sd.Tag, "").Length > 0 && (Util.DbString(sd.Tag, "").LastIndexOf(',') == Util.DbString(sd.Tag, "").Length - 1))
                    {
                        sd.Tag = Util.DbString(sd.Tag, "").Remove(Util.DbString(sd.Tag, "").Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Same selection logic as F7_KeyUp, but the target box is picked by the clicked button's
        /// name instead of the sender.
        /// </summary>
        private void btnF7_Click(object sender, EventArgs e)
        {
            List<string[]> lst = new List<string[]>();
            TextBox sd = sender as TextBox;
            Button btn = sender as Button;
            int iF7 = 1;
            switch (btn.Name)
            {
                case "btnF7Item":
                    iF7 = 8;
                    sd = txtSupplier;
                    lst = lstSupplier;
                    break;
                case "btnF7Dept":
                    iF7 = 2;
                    sd = txtDepart;
                    lst = lstDepartment;
                    break;
                case "btnF7Emp":
                    iF7 = 3;
                    sd = txtEmp;
                    lst = lstEmployee;
                    break;
                default:
                    break;
            }
            BaseInfoLookUp lookUpForm = new BaseInfoLookUp(iF7, 210, string.Empty, 1);
            string F7value = lookUpForm.InvokeF7();
            if (!string.IsNullOrEmpty(F7value))
            {
                sd.Text = string.Empty;
                sd.Tag = null;
                string[] selectNumbers = F7value.Split(new char[] { ',' });
                foreach (string selectnumber in selectNumbers)
                {
                    foreach (string[] number in lst)
                    {
                        if (selectnumber.Equals(number[1]))
                        {
                            sd.Text = sd.Text + number[0] + ",";
                            sd.Tag = sd.Tag + number[2] + ",";
                        }
                    }
                }
                if (Util.DbString(sd.Text, "").Length > 0 && (Util.DbString(sd.Text, "").LastIndexOf(',') == Util.DbString(sd.Text, "").Length - 1))
                {
                    sd.Text = sd.Text.Remove(sd.Text.Length - 1);
                }
                if (Util.DbString(sd.Tag, "").Length > 0 && (Util.DbString(sd.Tag, "").LastIndexOf(',') == Util.DbString(sd.Tag, "").Length - 1))
                {
                    sd.Tag = Util.DbString(sd.Tag, "").Remove(Util.DbString(sd.Tag, "").Length - 1);
                }
            }
        }
        #endregion

        #region 方案保存与确定
        private void btnSaveScheme(bool bIsSaveAs = false)
        {
            // Writes into the field, so the saved scheme and dicFilter hold the same current form
            // state.
            GetFilterCondiction(out dicFilter);
            // bIsSaveAs comes from ctlKDFilter's save event and is passed through unchanged.
            ctlKDFilter.SaveScheme<Dictionary<string, string>>(CurrLoginInfo.UserID, schemeKey, schemeCategory, dicFilter, bIsSaveAs);
        }

        private void btnFilterOK(UserProfileModel curUPM)
        {
            GetFilterCondiction(out dicFilter);
            // Any value other than "1" or "5" maps to 1002523, the only other item in the list.
            if (((ComboBoxItem)cboRCType.SelectedItem).Value == "1")
            {
                intRCType = 1;
            }
            else if (((ComboBoxItem)cboRCType.SelectedItem).Value == "5")
            {
                intRCType = 5;
            }
            else
            {
                intRCType = 1002523;
            }
            // Setting DialogResult closes the form when it is shown modally and reports OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void SchemeChanged(UserProfileModel curUPM)
        {
            // Reloads every control from the chosen scheme; keys missing from it raise the
            // exception described in initFilter.
            initFilter(curUPM);
        }
        #endregion

        #region 按钮:字符自动消失;
        private void txtSupplier_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is backspace; because the box is read-only, it clears the whole
            // selection, text and ID Tag together.
            if (e.KeyChar == 8)
            {
                txtSupplier.Text = string.Empty;
                txtSupplier.Tag = null;
            }
        }

        private void txtDept_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
                txtDepart.Text = string.Empty;
                txtDepart.Tag = null;
            }
        }

        private void txtSalesMan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
            {
                txtEmp.Text = string.Empty;
                txtEmp.Tag = null;
            }
        }
        #endregion

        #region 日期联动
        private void dtmStart_ValueChanged(object sender, EventArgs e)
        {
            // Passes both pickers by ref so the shared helper can adjust the other one; true marks
            // the start picker as the one changed, and dtmEnd_ValueChanged passes false.
            PublicFunction.GetRelativeDateTime(ref dtmStart, ref dtmEnd, true);
        }

        private void dtmEnd_ValueChanged(object sender, EventArgs e)
        {
            PublicFunction.GetRelativeDateTime(ref dtmStart, ref dtmEnd, false);
        }
        #endregion

        #region 基础资料缓存
        public void SetSupplier()
        {
            DataTable dt = null;
            // Cleared first so a repeat call replaces the cache instead of appending duplicates.
            lstSupplier.Clear();
            CPublicModel publicModel = null;
            try
            {
                try
                {
                    publicModel = new CPublicModel();
                    publicModel.GetSupplier(ref dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string[] item;
                        foreach (DataRow row in dt.Rows)
                        {
                            // Column order here sets the {name, number, ID} layout the F7 handlers
                            // index into.
                            item = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                            lstSupplier.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is only shown as a message; the list stays empty or partly
                    // filled and F7 picks then find no matches.
                    PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                dt = null;
            }
        }

        public void SetDepartment()
        {
            DataTable dt = null;
            lstDepartment.Clear();
            CPublicModel publicModel = null;
            try
            {
                try
                {
                    publicModel = new CPublicModel();
                    publicModel.GetDepartment(ref dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string[] item;
                        foreach (DataRow row in dt.Rows)
                        {
                            item = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                            lstDepartment.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                dt = null;
            }
        }

        public void SetEmployee()
        {
            DataTable dt = null;
            lstEmployee.Clear();
            CPublicModel publicModel = null;
            try
            {
                try
                {
                    publicModel = new CPublicModel();
                    publicModel.GetEmployee(ref dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string[] item;
                        foreach (DataRow row in dt.Rows)
                        {
                            item = new string[] { row["FName"].ToString(), row["FNumber"].ToString(), row["FItemID"].ToString() };
                            lstEmployee.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                dt = null;
            }
        }
        #endregion

        #region 获得过滤界面的所有的条件
        /// <summary>
        /// 获得过滤界面上所有的条件
        /// </summary>
        public void GetFilterCondiction(out Dictionary<string, string> dicFilter)
        {
            // The out parameter shares the field's name; callers pass the field itself so it
            // receives the new dictionary.
            dicFilter = new Dictionary<string, string>();

            dicFilter.Add("rdoSettleDate", rdoSettleDate.Checked.ToString());
            dicFilter.Add("rdoBillDate", rdoBillDate.Checked.ToString());
            // Short date format in the current culture, read back by DateTime.Parse in initFilter.
            dicFilter.Add("dtmStart", dtmStart.Value.ToShortDateString());
            dicFilter.Add("dtmEnd", dtmEnd.Value.ToShortDateString());

            dicFilter.Add("txtSupplierName", txtSupplier.Text.Trim());
            // The Tag holds the comma-joined IDs from the F7 lookup; null becomes an empty string.
            dicFilter.Add("txtSupplierID", txtSupplier.Tag == null ? "" : txtSupplier.Tag.ToString());

            dicFilter.Add("txtDepartName", txtDepart.Text.Trim());
            dicFilter.Add("txtDepartID", txtDepart.Tag == null ? "" : txtDepart.Tag.ToString());

            dicFilter.Add("txtEmpName", txtEmp.Text.Trim());
            dicFilter.Add("txtEmpID", txtEmp.Tag == null ? "" : txtEmp.Tag.ToString());

            dicFilter.Add("txtContractNo", txtContractNo.Text.Trim());
            dicFilter.Add("txtBillNo", txtBillNo.Text.Trim());

            // The casts assume each drop-down has a selected ComboBoxItem; a null selection would
            // throw here.
            dicFilter.Add("cboIsDiif", ((ComboBoxItem)cboIsDiif.SelectedItem).Value);
            dicFilter.Add("cboRCType", ((ComboBoxItem)cboRCType.SelectedItem).Value);
            dicFilter.Add("cboRBBill", ((ComboBoxItem)cboRBBill.SelectedItem).Value);
        }

        /// <summary>
        /// 获得过滤界面的默认条件
        /// </summary>
        /// <param name="dicInitFilter">过滤界面的条件集合</param>
        public static void GetInitFilter(ref Dictionary<string, string> dicInitFilter)
        {
            // Static so defaults can be built without a form instance; values mirror the initial
            // selections of initReconciliationDiff and initDateTimePicker.
            string[] year = PublicFunction.GetCurrentYearAndPeriod("AP");
            dicInitFilter.Add("rdoSettleDate", "False");
            dicInitFilter.Add("rdoBillDate", "True");
            dicInitFilter.Add("dtmStart", Convert.ToDateTime(year[2]).ToShortDateString());
            dicInitFilter.Add("dtmEnd", Convert.ToDateTime(year[3]).ToShortDateString());
            dicInitFilter.Add("txtSupplierName", "");
            dicInitFilter.Add("txtSupplierID", "");
            dicInitFilter.Add("txtDepartName", "");
            dicInitFilter.Add("txtDepartID", "");
            dicInitFilter.Add("txtEmpName", "");
            dicInitFilter.Add("txtEmpID", "");
            dicInitFilter.Add("txtContractNo", "");
            dicInitFilter.Add("txtBillNo", "");
            // "2" is the "全部" option, "1" the first reconciliation type, and "0" the "全部" red/blue
            // option.
            dicInitFilter.Add("cboIsDiif", "2");
            dicInitFilter.Add("cboCurrency", "0");
            dicInitFilter.Add("cboRCType", "1");
            dicInitFilter.Add("cboRBBill", "0");
        }
        #endregion

        #region 对账类型改变时的控件状态
        public void setConditionEnable()
        {
            Color backColor = SystemColors.Window;
            List<Control> controls = new List<Control>();
            // Type "1" enables every field and gives all four boxes the normal window color.
            if (((ComboBoxItem)cboRCType.SelectedItem).Value == "1")
            {
                txtEmp.Enabled = true;
                txtDepart.Enabled = true;
                txtBillNo.Enabled = true;
                txtContractNo.Enabled = true;
                lblSupplier.Text = MultiLanguage.LoadKDString("供应商");
                backColor = SystemColors.Window;
                controls.Add(txtBillNo);
            }
            else if (((ComboBoxItem)cboRCType.SelectedItem).Value == "5")
            {
                // Type "5" clears and disables employee, department and contract fields but keeps
                // the order number usable; txtBillNo is not added to the list, so its color is
                // unchanged.
                txtEmp.Enabled = false;
                txtEmp.Text = "";
                txtEmp.Tag = null;
                txtDepart.Enabled = false;
                txtDepart.Text = "";
                txtDepart.Tag = null;
                txtContractNo.Enabled = false;
                txtContractNo.Text = "";
                lblSupplier.Text = MultiLanguage.LoadKDString("加工单位");
                backColor = SystemColors.ControlLight;
            }
            else if (((ComboBoxItem)cboRCType.SelectedItem).Value == "1002523")
            {
                // Type "1002523" clears and disables the order number as well, and all four boxes
                // are grayed.
                txtEmp.Enabled = false;
                txtEmp.Text = "";
                txtEmp.Tag = null;
                txtDepart.Enabled = false;
                txtDepart.Text = "";
                txtDepart.Tag = null;
                txtBillNo.Enabled = false;
                txtBillNo.Text = "";
                txtContractNo.Enabled = false;
                txtContractNo.Text = "";
                lblSupplier.Text = MultiLanguage.LoadKDString("加工单位");
                backColor = SystemColors.ControlLight;
                controls.Add(txtBillNo);
            }
            // These three are always recolored; txtBillNo is included only for types "1" and
            // "1002523".
            controls.Add(txtEmp);
            controls.Add(txtDepart);
            controls.Add(txtContractNo);
            PublicFunction.setControlColor(controls, backColor);
        }

        private void cboRCType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Called when the user changes the type and when initFilter restores a saved one, so
            // the field rules always follow the current type.
            setConditionEnable();
        }
        #endregion
    }
}
