/*
 * Hosts an editable grid of filter conditions on top of a ctlKDFilter scheme panel and turns the
 * rows into a SQL-style condition string in Filterstring. Each grid row has six cells: opening
 * brackets, item, comparison, value, closing brackets and logic. Overlay combo boxes and a date
 * picker edit these cells and store the chosen dictionary key in each cell's Tag.
 * GetFilterCondiction serialises the Tags into dicFilter, ConvertFilterToString maps them back
 * through the dictionaries, and schemes are read into dicFilter and bound back to the grid. The
 * host sets the public properties and dicObject before Load, because Load builds the lookup
 * dictionaries and combo boxes from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;


namespace Kingdee.K3.COMMON.CommonUC
{

    /// <summary>
    /// Filter page for a parent dialog. The OK and Cancel events of the embedded ctlKDFilter set
    /// ParentForm.DialogResult, and the caller then reads Filterstring, Chk1Return, Chk2Return and
    /// StateReturn. GetAutoFilterString fills the same outputs from a saved AutoIn scheme without
    /// the page being shown.
    /// </summary>
    public class ctlKDAdvanceFilter : UserControl
    {
        //行内各列的分隔符
        private const string SplitChar = "//;";

        private System.Windows.Forms.ComboBox cmbstat;
        private System.Windows.Forms.Label lblStat;
        private System.Windows.Forms.CheckBox chkDet;
        private System.Windows.Forms.CheckBox chkBill;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblType;
        /// <summary>
        /// Scheme panel docked to fill the whole control. InitializeComponent adds it last, so the
        /// grid, buttons and check boxes added before it sit on top of it. It raises the OK,
        /// Cancel, save and scheme-change events hooked in EventInit, and it stores and returns
        /// schemes through SaveScheme and GetDefaultScheme.
        /// </summary>
        private ctlKDFilter ctlKDFilter;
        /// <summary>
        /// Six-column condition grid. The column order fixed by IniDataTable is used by index in
        /// the Tag serialisation, the overlay editors, dgv_DataBindingComplete and
        /// ConvertFilterToString, so a reordered column breaks all of them.
        /// </summary>
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnIns;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnClear;
        /// <summary>
        /// Date editor for the value cell of items typed EnuDatetime. BindDatetime moves it into
        /// the grid's own controls, so its position is given in grid coordinates.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpick;

        #region 公开属性
        /// <summary>
        /// 事务处理类型
        /// </summary>
        public string schemeCategory { get; set; }

        /// <summary>
        /// Key
        /// </summary>
        public string schemeKey { get; set; }

        /// <summary>
        /// 是否显示‘审核状态’
        /// </summary>
        public bool StateShow { get; set; }

        /// <summary>
        /// 是否显示‘事务类型’
        /// </summary>
        public bool TypeShow { get; set; }

        /// <summary>
        /// 显示‘事物类型’名称值
        /// </summary>
        public string TypeText { get; set; }

        /// <summary>
        /// chk1
        /// </summary>
        public bool Chk1Show { get; set; }

        /// <summary>
        /// chk2
        /// </summary>
        public bool Chk2Show { get; set; }

        /// <summary>
        /// checkbox 是否可编辑
        /// </summary>
        public bool Chk1Enabled { get; set; }

        /// <summary>
        /// chk2是否可编辑
        /// </summary>
        public bool Chk2Enabled { get; set; }

        /// <summary>
        /// checkbox 名称
        /// </summary>
        public string Chk1Text { get; set; }
        /// <summary>
        /// Caption for chkDet. Like the other public settings it only takes effect if it is set
        /// before Load, when SetFont copies it onto the check box.
        /// </summary>
        public string Chk2Text { get; set; }

        /// <summary>
        /// checkbox是否选中
        /// </summary>
        public bool Chk1Return { get; set; }
        /// <summary>
        /// Mirrors chkDet.Checked. It is updated by the check box's CheckedChanged handler, by
        /// initFilter after a scheme is applied, and by GetAutoFilterString from the saved "chkDet"
        /// entry.
        /// </summary>
        public bool Chk2Return { get; set; }

        /// <summary>
        /// 状态选中
        /// </summary>
        public int StateReturn { get; set; }

        /// <summary>
        /// 拼接字符串
        /// </summary>
        public string Filterstring { get; set; }

        #endregion



        #region DataGridView绑定事件，下拉框的编辑

        /// <summary>
        /// Overlay editors for the coded columns. Each Bind method hides its combo and adds it into
        /// dgv.Controls. dgv_CellClick then moves it over a clicked cell of its column, and it is
        /// hidden again on scroll, column resize, row delete and clear.
        /// </summary>
        private ComboBox cmb_Left = new ComboBox();
        private ComboBox cmb_Right = new ComboBox();
        private ComboBox cmb_Mid = new ComboBox();
        private ComboBox cmb_Unit = new ComboBox();
        private ComboBox cmb_Obj = new ComboBox();
        /// <summary>
        /// Items that can be filtered on, keyed by int. The key is what a name cell's Tag and a
        /// saved scheme store. ObjectName is shown in the grid, ObjectKey is the field written into
        /// Filterstring, ObjectType selects numeric or date editing, and BaseDateId with ReturnCode
        /// drives the F7 lookup.
        /// </summary>
        public Dictionary<int, FilterCondiction> dicObject = new Dictionary<int, FilterCondiction>();
        /// <summary>
        /// Comparison captions shown in the grid. dicUnitKey holds the operator token under the
        /// same key, so a cell with Tag 3 shows the caption at key 3 and emits "&gt;".
        /// </summary>
        public Dictionary<int, string> dicUnit = new Dictionary<int, string>();
        //显示的比较符号
        public Dictionary<int, string> dicUnitKey = new Dictionary<int, string>();
        /// <summary>
        /// Opening bracket choices: keys 0 to 3 stand for zero to three '(' characters. The key is
        /// saved, and the text is both shown and emitted.
        /// </summary>
        public Dictionary<int, string> dicLeft = new Dictionary<int, string>();
        /// <summary>
        /// Closing bracket choices, keyed the same way as dicLeft: keys 0 to 3 stand for zero to
        /// three ')' characters.
        /// </summary>
        public Dictionary<int, string> dicRight = new Dictionary<int, string>();
        /// <summary>
        /// Logic between one row and the next. Key 0 is blank, and ConvertFilterToString joins a
        /// blank with "and" to the following row. Keys 1 and 2 are "and" and "or".
        /// </summary>
        public Dictionary<int, string> dicMid = new Dictionary<int, string>();
        //当前编辑的TextBox
        private DataGridViewTextBoxEditingControl dgvTxt = null;
        //过滤条件
        public Dictionary<string, string> dicFilter = null;
        //控件是否已经加载完成标记
        private bool LoadFinish = false;
        #endregion

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 窗体事件



        /// <summary>
        /// 构造函数
        /// </summary>
        public ctlKDAdvanceFilter()
        {
            // The designer controls must exist before anything else touches them. initData then
            // sets defaults, which the host overrides between construction and Load.
            InitializeComponent();
            initData();
        }

        private void ctlKDAdvanceFilter_Load(object sender, System.EventArgs e)
        {
            // While this flag is false, a scheme change raised during the steps below only fills
            // an empty dicFilter (see SchemeChanged).
            this.LoadFinish = false;
            //事件初始化
            EventInit();
            //设置菜单图标
            SetMenuImg();
            // The lookup dictionaries must be filled before the Bind calls, which copy their texts
            // into the combo boxes. They must also be filled before initFilter binds saved rows,
            // whose keys dgv_DataBindingComplete resolves through them.
            AddNormalData();
            //设置控件的文本
            SetFont();
            //加载下拉框数据
            BindLeft();
            BindRight();
            BindMid();
            BindUnit();
            BindObj();
            // SetDataGrid and initFilter run after SetFont. SetFont refills cmbstat and selects
            // index 0, and initFilter then restores the saved status index into those three items;
            // running SetFont afterwards would reset it to 0.
            BindDatetime();

            //为DataGridView生成数据
            SetDataGrid();
            //初始化过滤，有方案读方案，没方案读默认值
            initFilter();

            // This runs after initFilter, so a scheme already loaded into dicFilter is handed to
            // the panel instead of the default built from the check boxes and status.
            this.FilterPageInit();

            // From here on a scheme change replaces dicFilter outright instead of only filling it
            // when empty.
            this.LoadFinish = true;
        }


        /// <summary>
        /// Resets the string and visibility settings to empty and hidden. StateShow is not touched
        /// here and keeps its own default.
        /// </summary>
        public void initData()
        {
            this.schemeCategory = "";
            this.schemeKey = "";
            this.TypeShow = false;
            this.TypeText = "";
            this.Chk1Show = false;
            this.Chk1Enabled = false;
            this.Chk1Text = "";
            this.Chk2Show = false;
            this.Chk2Enabled = false;
            this.Chk2Text = "";
        }
        #endregion


        #region 模块内部方法
        /// <summary>
        /// 初始化表格数据
        /// </summary>
        /// <returns>初始化后的表格</returns>
        private DataTable IniDataTable()
        {
            // Columns in index order: 0 opening brackets, 1 item, 2 comparison, 3 value, 4 closing
            // brackets, 5 logic. Every column holds strings, so keys are stored as their text.
            DataTable dt = new DataTable();
            dt.Columns.Add("colleft");//Left
            dt.Columns.Add("colname");//名称
            dt.Columns.Add("colunit");//比较
            dt.Columns.Add("colvalue");//值
            dt.Columns.Add("colright");//right
            dt.Columns.Add("colmid");//mid
            return dt;
        }

        /// <summary>
        /// 设置按钮图表
        /// </summary>
        private void SetMenuImg()
        {
            // Icons are looked up in an ICONS folder next to the executable. A missing file leaves
            // that button without an image, and any load error is swallowed by the empty catch.
            string path = Application.StartupPath;
            try
            {
                string fp = path + "\\ICONS\\charuyihang.ico";
                if (File.Exists(fp))
                {
                    btnIns.BackgroundImage = System.Drawing.Image.FromFile(fp);
                }

                fp = path + "\\ICONS\\shanhang.ico";
                if (File.Exists(fp))
                {
                    btnDel.BackgroundImage = System.Drawing.Image.FromFile(fp);
                }

                fp = path + "\\ICONS\\shanchusuoyouhang.ico";
                if (File.Exists(fp))
                {
                    btnClear.BackgroundImage = System.Drawing.Image.FromFile(fp);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 设置标题内容
        /// </summary>
        private void SetFont()
        {

            //设置checkbox
            this.chkBill.Text = this.Chk1Text;
            // The check box settings are copied once here, so changing Chk1Show or the other
            // settings after Load has no visible effect.
            this.chkBill.Visible = this.Chk1Show;
            this.chkBill.Enabled = this.Chk1Enabled;
            this.chkDet.Text = this.Chk2Text;
            this.chkDet.Visible = this.Chk2Show;
            this.chkDet.Enabled = this.Chk2Enabled;
            // The captions go through MultiLanguage.LoadKDString. cmb_Unit_SelectedIndexChanged
            // uses the same lookup to recognise the empty and not-empty captions, so both places
            // must pass identical source strings.
            this.lblStat.Text = MultiLanguage.LoadKDString("审核状态:", "EBO");
            this.lblType.Text = MultiLanguage.LoadKDString("事物类型:", "EBO");
            this.Text = MultiLanguage.LoadKDString("过滤", "EBO");

            // The type combo only ever holds the single TypeText item, selected at index 0. It is
            // for display only and feeds no output.
            this.cmbType.Items.Clear();
            this.cmbType.Visible = this.TypeShow;
            this.lblType.Visible = this.TypeShow;
            this.cmbType.Text = this.TypeText;
            this.cmbType.Items.Add(this.TypeText);
            this.cmbType.SelectedIndex = 0;

            //状态
            this.cmbstat.Visible = this.StateShow;
            this.lblStat.Visible = this.StateShow;
            // Item order matters because StateReturn and the saved "cmbstat" entry carry the
            // index: 0 all, 1 approved, 2 not approved.
            this.cmbstat.Items.Clear();
            this.cmbstat.Text = MultiLanguage.LoadKDString("全部", "EBO");
            this.cmbstat.Items.Add(MultiLanguage.LoadKDString("全部", "EBO"));
            this.cmbstat.Items.Add(MultiLanguage.LoadKDString("已审核", "EBO"));
            this.cmbstat.Items.Add(MultiLanguage.LoadKDString("未审核", "EBO"));

            //控制高度
            if (!this.StateShow)
            {
                // With the status row hidden, the grid grows from its designer height of 323 to
                // 360, into the space the status label and combo would use.
                this.dgv.Height = 360;
            }
            // Items.Clear left the index at -1, so selecting 0 raises cmbstat_SelectedIndexChanged
            // and resets StateReturn to 0 until a scheme restores it.
            this.cmbstat.SelectedIndex = 0;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBind()
        {
            // Builds a fresh table from the "RowValue" entries of dicFilter. The "cmbstat",
            // "chkBill" and "chkDet" entries fail the key test and are skipped.
            DataTable dtFilter = IniDataTable();
            if (dicFilter != null)
            {
                #region 绑定数据
                foreach (KeyValuePair<string, string> lst in dicFilter)
                {
                    DataRow row = dtFilter.NewRow();
                    //单元格
                    if (lst.Key.IndexOf("RowValue") >= 0)
                    {
                        // Splits on the literal three-character separator, escaped so it is not
                        // read as a pattern. For example "1//;3//;1//;5//;1//;2//;" gives "1",
                        // "3", "1", "5", "1", "2" and a trailing empty element, seven elements in
                        // all.
                        string[] arystr = System.Text.RegularExpressions.Regex.Split(lst.Value, System.Text.RegularExpressions.Regex.Escape(SplitChar));
                        if (arystr.Length >= 5)
                        {
                            // Cells receive the stored keys, not captions. dgv_DataBindingComplete
                            // replaces the keys with captions once the table is bound.
                            row[0] = arystr[0];
                            row[1] = arystr[1];
                            row[2] = arystr[2];
                            row[3] = arystr[3];
                            row[4] = arystr[4];
                            row[5] = arystr[5];
                            dtFilter.Rows.Add(row);
                        }
                    }
                }
                #endregion
            }
            //补到50行
            for (int i = 0; i < 50 - dtFilter.Rows.Count; i++)
            {
                // Appends blank rows after the restored ones. The loop bound reads Rows.Count on
                // every pass, so it shrinks as rows are added: starting from 0 rows the table ends
                // with 25, and starting from 10 rows it ends with 30.
                dtFilter.Rows.Add(dtFilter.NewRow());
            }

            // Binding the new table raises dgv_DataBindingComplete, which turns the stored keys
            // into captions and Tags.
            dgv.DataSource = dtFilter;
        }

        /// <summary>
        /// 设置DataGridView,主要固定表格列，及其他设置
        /// </summary>
        private void SetDataGrid()
        {
            // Binds an empty table first so the six columns exist, allowing their widths and
            // headers to be set by index below.
            DataTable dt = IniDataTable();
            dgv.DataSource = dt;

            DataGridViewCellStyle ColStyle = new DataGridViewCellStyle();
            ColStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgv.ColumnHeadersDefaultCellStyle = ColStyle;

            dgv.Columns[0].Width = 40; //Left列
            dgv.Columns[0].HeaderText = "(";
            dgv.Columns[1].Width = 120;//名称列
            dgv.Columns[1].HeaderText = MultiLanguage.LoadKDString("项目名称", "EBO");
            dgv.Columns[2].Width = 70;//比较列
            dgv.Columns[2].HeaderText = MultiLanguage.LoadKDString("比较", "EBO");
            dgv.Columns[3].Width = 160; //比较值
            dgv.Columns[3].HeaderText = MultiLanguage.LoadKDString("比较值", "EBO");
            dgv.Columns[4].Width = 40; //Right列
            dgv.Columns[4].HeaderText = ")";
            dgv.Columns[5].Width = 65; //Mid列
            dgv.Columns[5].HeaderText = MultiLanguage.LoadKDString("逻辑", "EBO");

            //将SORT禁用
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // Sorting is turned off because row order is part of the condition: rows are
                // serialised and joined top to bottom, and the brackets only match in that order.
                dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            //隐藏行头
            dgv.RowHeadersVisible = false;
        }

        private void EventInit()
        {
            //取消filter的事件
            this.ctlKDFilter.eFilterCancel -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(this.btnCancel);
            // Every handler is removed before it is added, so if Load runs again no event is
            // subscribed twice.
            this.ctlKDFilter.eFilterCancel += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterCancel(this.btnCancel);

            //保存方案
            this.ctlKDFilter.eSaveSettings -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(this.btnSaveScheme);
            this.ctlKDFilter.eSaveSettings += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SaveSettings(this.btnSaveScheme);

            //切换方案
            this.ctlKDFilter.eSchemeChanged -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(this.SchemeChanged);
            this.ctlKDFilter.eSchemeChanged += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.SchemeChanged(this.SchemeChanged); ;

            //确定
            this.ctlKDFilter.eFilterOK -= new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(this.btnFilterOK);
            this.ctlKDFilter.eFilterOK += new Kingdee.K3.COMMON.CommonUC.ctlKDFilter.FilterOK(this.btnFilterOK);
        }

        /// <summary>
        /// 保存方案
        /// </summary>
        /// <param name="bIsSaveAs"></param>
        private void btnSaveScheme(bool bIsSaveAs = false)
        {
            //取得条件
            GetFilterCondiction(out dicFilter);

            //转换字符串
            if (ConvertFilterToString())
            {
                // The scheme is saved only if the grid converts into a valid expression. The saved
                // model is the dicFilter just rebuilt from the grid: the "RowValue" entries plus
                // the status and check box entries.
                this.ctlKDFilter.SaveScheme(CurrLoginInfo.UserID, this.schemeKey, this.schemeCategory, dicFilter, bIsSaveAs);
            }
            else
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("条件输入错误", "EBO"), true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="curUPM"></param>
        private void btnFilterOK(UserProfileModel curUPM)
        {
            //取得条件
            GetFilterCondiction(out dicFilter);
            //转化字符串
            if (ConvertFilterToString())
            {
                // Setting the parent form's DialogResult closes it when it is shown modally.
                // Filterstring has just been filled by ConvertFilterToString.
                this.ParentForm.DialogResult = DialogResult.OK;
            }
            else
            {
                // When the panel auto-saves, invalid input produces no message and the dialog
                // stays open.
                if (!this.ctlKDFilter.IsAutoSave)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("条件输入错误", "EBO"), true, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 初始化过滤
        /// </summary>
        /// <param name="curUPM"></param>
        private void initFilter(UserProfileModel upm = null, bool loadConfig = false)
        {
            try
            {
                //依据schemeCategory和schemeKey获取默认的过滤方案，填充到dicFilter
                this.ctlKDFilter.iUserID = CurrLoginInfo.UserID;
                // The panel gets the current user and the scheme identity before any scheme
                // lookup, so the lookup and a later save use the same scheme.
                this.ctlKDFilter.sSchemeKey = this.schemeKey;
                this.ctlKDFilter.sSchemeCategory = this.schemeCategory;

                // With no schemeKey, no default scheme is looked up, so only a scheme passed in
                // from SchemeChanged can fill dicFilter.
                if (this.schemeKey != "")
                {
                    upm = (upm == null ? this.ctlKDFilter.GetDefaultScheme(CurrLoginInfo.UserID, this.schemeKey, this.schemeCategory) : upm);
                }

                if (upm != null)
                {
                    // loadConfig is true for a scheme change after Load, and the chosen scheme
                    // then replaces the grid's filter. At Load it is false, so a dicFilter the
                    // host filled beforehand wins over the default scheme.
                    if (loadConfig)
                    {
                        dicFilter = (Dictionary<string, string>)upm.upModel;
                    }
                    else
                    {
                        if ((dicFilter == null) || (dicFilter.Count == 0)) dicFilter = (Dictionary<string, string>)upm.upModel;
                    }
                }

                if (dicFilter != null)
                {
                    if (dicFilter.Count > 0)
                    {
                        try
                        {
                            // A scheme without any of these three keys throws
                            // KeyNotFoundException, which the empty catch swallows. The remaining
                            // assignments are skipped, and those controls keep their earlier
                            // state.
                            this.chkDet.Checked = (dicFilter["chkDet"] == "True" ? true : false);
                            this.chkBill.Checked = (dicFilter["chkBill"] == "True" ? true : false);
                            this.cmbstat.SelectedIndex = Util.DbInt32(dicFilter["cmbstat"], 0);
                        }
                        catch
                        {

                        }
                        // The outputs are copied from the controls, not from the scheme. They
                        // therefore reflect the earlier control state wherever the scheme lacked a
                        // key.
                        this.Chk1Return = this.chkBill.Checked;
                        this.Chk2Return = this.chkDet.Checked;
                        this.StateReturn = this.cmbstat.SelectedIndex;

                        // Only a non-empty dicFilter is rebound; an empty scheme leaves the grid
                        // as it was.
                        DataBind();
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// 提取过滤方案
        /// </summary>
        /// <returns></returns>
        public bool GetAutoFilterString()
        {
            try
            {
                this.ctlKDFilter.iUserID = CurrLoginInfo.UserID;
                this.ctlKDFilter.sSchemeKey = this.schemeKey;
                this.ctlKDFilter.sSchemeCategory = this.schemeCategory;

                // Only a default scheme flagged AutoIn is applied. When there is none, dicFilter
                // is left unchanged and the method returns false.
                UserProfileModel upm = this.ctlKDFilter.GetDefaultScheme(CurrLoginInfo.UserID, this.schemeKey, this.schemeCategory);
                if ((upm != null) && (upm.AutoIn))
                {
                    dicFilter = (Dictionary<string, string>)upm.upModel;
                    // The lookup dictionaries are still empty if the control has never loaded, and
                    // ConvertFilterToString needs them to map the saved keys into text.
                    AddNormalData();                                //增加逻辑数据
                    Chk2Return = (dicFilter["chkDet"] == "True" ? true : false);
                    Chk1Return = (dicFilter["chkBill"] == "True" ? true : false);
                    StateReturn = Util.DbInt32(dicFilter["cmbstat"], 0);
                    // Filterstring holds the result for the caller. Once an AutoIn scheme is
                    // applied, the method returns true whatever ConvertFilterToString returns.
                    ConvertFilterToString();
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        #endregion

        #region 高级过滤窗体设置

        /// <summary>
        /// 获取过滤条件
        /// </summary>
        /// <param name="dicFilter"></param>
        public void GetFilterCondiction(out Dictionary<string, string> dicFilter)
        {
            // The out parameter hides the field of the same name, so this method fills only the
            // caller's variable. btnSaveScheme and btnFilterOK pass the field itself, which
            // replaces it.
            dicFilter = new Dictionary<string, string>();
            // Commits any edit still open in a cell before the rows are read.
            dgv.EndEdit();
            for (int i = 0; i < dgv.RowCount; i++)
            {
                string restr = string.Empty;
                for (int j = 0; j < dgv.ColumnCount; j++)
                {
                    string ret = string.Empty;
                    // Every column is read from the Tag, not the Value. The combo handlers store
                    // dictionary keys there, and dgv_DataBindingComplete stores the value column's
                    // text there.
                    if (dgv.Rows[i].Cells[j].Tag != null)
                    {
                        //取出tag值，存储
                        ret = dgv.Rows[i].Cells[j].Tag.ToString();
                    }
                    //控制写入方式
                    if (j == 1 || j == 2) //名称与比较，不允许为空
                    {
                        // A row without an item or a comparison is dropped whole. "0" counts as
                        // empty because key 0 is the blank comparison choice; the same test also
                        // drops an item stored under key 0.
                        if (string.IsNullOrEmpty(ret) || ret == "0")
                        {
                            restr = string.Empty;
                            break;
                        }
                    }

                    // Each cell adds its Tag and then the separator, so a full row ends with the
                    // separator. For example, Tags 1, 3, 1, 5, 1, 2 give
                    // "1//;3//;1//;5//;1//;2//;".
                    restr += (ret + SplitChar);

                }
                if (!string.IsNullOrEmpty(restr))
                {
                    // Keys carry the grid row index, so skipped rows leave gaps, such as RowValue0
                    // followed by RowValue3.
                    dicFilter.Add("RowValue" + i.ToString(), restr);
                }
            }
            //加入状态,checkbox的状态值
            dicFilter.Add("cmbstat", this.cmbstat.SelectedIndex.ToString());
            dicFilter.Add("chkBill", this.chkBill.Checked.ToString());
            dicFilter.Add("chkDet", this.chkDet.Checked.ToString());
        }

        /// <summary>
        /// 切换方案
        /// </summary>
        /// <param name="curUPM"></param>
        private void SchemeChanged(UserProfileModel curUPM)
        {
            // LoadFinish decides whether the chosen scheme replaces dicFilter (after Load) or only
            // fills an empty one (during Load).
            initFilter(curUPM, this.LoadFinish);
        }

        /// <summary>
        /// 没有过滤条件时取用默认的过滤条件
        /// </summary>
        private void FilterPageInit()
        {
            //如果为空就初始化一下
            if ((dicFilter == null) || (dicFilter.Count == 0))
            {
                // When nothing was loaded, a default with only the status and check box entries is
                // built from the current controls; it contains no rows.
                dicFilter = new Dictionary<string, string>();
                GetInitFilter(out dicFilter);
            }
            // The panel is initialised only when a scheme key is set, which matches initFilter
            // skipping the scheme lookup without one.
            if (this.schemeKey != "") this.ctlKDFilter.PageInit(dicFilter);
        }

        /// <summary>
        /// 获取初始过滤值
        /// </summary>
        /// <param name="dicFilter"></param>
        public void GetInitFilter(out Dictionary<string, string> dicFilter)
        {
            // The check boxes and status are written here. The rows are absent from the default
            // filter.
            dicFilter = new Dictionary<string, string>();
            dicFilter.Add("chkBill", this.chkBill.Checked.ToString());
            dicFilter.Add("chkDet", this.chkDet.Checked.ToString());
            dicFilter.Add("cmbstat", this.cmbstat.SelectedIndex.ToString());
        }

        /// <summary>
        /// 增加基本数据
        /// </summary>
        private void AddNormalData()
        {
            // Each list is filled only while it is empty, so this method can run from both Load
            // and GetAutoFilterString without adding duplicates. Every list starts with a blank
            // choice at key 0.
            if (dicLeft.Count == 0)
            {
                dicLeft[0] = "";
                dicLeft[1] = "(";
                dicLeft[2] = "((";
                dicLeft[3] = "(((";
            }
            if (dicRight.Count == 0)
            {
                dicRight[0] = "";
                dicRight[1] = ")";
                dicRight[2] = "))";
                dicRight[3] = ")))";
            }
            // dicUnitKey is filled only inside this branch, in step with dicUnit. If dicUnit
            // already had entries, dicUnitKey is left as it was.
            if (dicUnit.Count == 0)
            {
                dicUnit[0] = "";
                dicUnitKey[0] = "";
                dicUnit[1] = MultiLanguage.LoadKDString("等于", "EBO");
                dicUnitKey[1] = "=";
                dicUnit[2] = MultiLanguage.LoadKDString("不等于", "EBO");
                dicUnitKey[2] = "<>";
                dicUnit[3] = MultiLanguage.LoadKDString("大于", "EBO");
                dicUnitKey[3] = ">";
                dicUnit[4] = MultiLanguage.LoadKDString("大于或等于", "EBO");
                dicUnitKey[4] = ">=";
                dicUnit[5] = MultiLanguage.LoadKDString("小于", "EBO");
                dicUnitKey[5] = "<";
                dicUnit[6] = MultiLanguage.LoadKDString("小于或等于", "EBO");
                dicUnitKey[6] = "<=";
                dicUnit[7] = MultiLanguage.LoadKDString("包含", "EBO");
                dicUnitKey[7] = "like";
                dicUnit[8] = MultiLanguage.LoadKDString("不包含", "EBO");
                dicUnitKey[8] = "not like";
                dicUnit[9] = MultiLanguage.LoadKDString("左包含", "EBO");
                // Left-contains emits the opening quote and % as part of the operator. The value
                // step in ConvertFilterToString trims the trailing space and appends the value and
                // the closing quote, giving "like '%abc')" for abc.
                dicUnitKey[9] = "like '%";

                dicUnit[10] = MultiLanguage.LoadKDString("为空值", "EBO");
                // The empty and not-empty tokens compare with an empty string literal.
                // ConvertFilterToString rewrites them to =0 and >0 for numeric items, and adds an
                // "is null" test to the empty case for text items.
                dicUnitKey[10] = "=''";
                dicUnit[11] = MultiLanguage.LoadKDString("不为空值", "EBO");
                dicUnitKey[11] = "<>''";
            }
            if (dicMid.Count == 0)
            {
                dicMid[0] = "";
                dicMid[1] = "and";
                dicMid[2] = "or";
            }
        }

        /// <summary>
        /// 绑定左侧comboBox
        /// </summary>
        private void BindLeft()
        {
            // The combo is hidden and placed inside the grid, so the cell rectangle from
            // GetCellDisplayRectangle, which is relative to the grid, can position it directly.
            this.cmb_Left.Visible = false;
            this.cmb_Left.SelectedIndexChanged += new System.EventHandler(this.cmb_Left_SelectedIndexChanged);
            this.dgv.Controls.Add(this.cmb_Left);
            // Captions are copied in dictionary enumeration order. The change handler maps the
            // chosen text back to a key with GetDickey, so the combo's own Value column is never
            // read.
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, string> pair in dicLeft)
            {
                keys.Add(pair.Value);
            }
            DataTable comboxData = GetComboxValue(keys);
            this.cmb_Left.ValueMember = "Value";
            this.cmb_Left.DisplayMember = "Name";
            this.cmb_Left.DataSource = comboxData;
            // DropDownList limits the text to a listed caption or an empty string, so the
            // handler's GetDickey lookup normally finds a key.
            this.cmb_Left.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 绑定右侧的comboBox
        /// </summary>
        private void BindRight()
        {
            // Same setup as BindLeft, using the closing bracket texts from dicRight.
            this.cmb_Right.Visible = false;
            this.cmb_Right.SelectedIndexChanged += new System.EventHandler(this.cmb_Right_SelectedIndexChanged);
            this.dgv.Controls.Add(this.cmb_Right);
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, string> pair in dicRight)
            {
                keys.Add(pair.Value);
            }
            DataTable comboxData = GetComboxValue(keys);
            this.cmb_Right.ValueMember = "Value";
            this.cmb_Right.DisplayMember = "Name";
            this.cmb_Right.DataSource = comboxData;
            this.cmb_Right.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        private void BindDatetime()
        {
            // Only hides the designer's date picker and moves it into the grid, so it is
            // positioned in grid coordinates like the combos.
            dtpick.Visible = false;
            this.dgv.Controls.Add(this.dtpick);

        }
        /// <summary>
        /// 绑定名称记录下拉窗
        /// </summary>
        private void BindObj()
        {
            // Built once from dicObject at Load. Items added to dicObject later do not appear in
            // this drop-down, although the type and lookup searches elsewhere do see them.
            this.cmb_Obj.Visible = false;
            this.cmb_Obj.SelectedIndexChanged += new System.EventHandler(this.cmb_Obj_SelectedIndexChanged);
            this.dgv.Controls.Add(this.cmb_Obj);
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
            {
                keys.Add(pair.Value.ObjectName);
            }
            DataTable comboxData = GetComboxValue(keys);
            this.cmb_Obj.ValueMember = "Value";
            this.cmb_Obj.DisplayMember = "Name";
            this.cmb_Obj.DataSource = comboxData;
            this.cmb_Obj.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private void dtpick_ValueChanged(object sender, System.EventArgs e)
        {
            if (dgv.CurrentCell==null)return;
            // Writes the picked date into the current cell as yyyy-MM-dd text. Setting dtpick.Text
            // in dgv_CellClick can also raise this handler.
            dgv.CurrentCell.Value = dtpick.Value.ToString("yyyy-MM-dd");
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            
            // F7 on an editable value cell opens the base data lookup for the row's item. Every
            // key, F7 included, is still passed on to the base handler at the end.
            if (keyData == (Keys.F7))
            {

                if (dgv.Rows.Count > 0)
                {
                    if (dgv.CurrentCell != null)
                    {
                        if (!dgv.CurrentCell.ReadOnly)
                        {
                            string Obj = string.Empty;
                            try
                            {
                                // A null Value throws here. The catch leaves Obj empty, so no item
                                // matches and no lookup opens.
                                Obj = dgv.CurrentRow.Cells[1].Value.ToString();
                            }
                            catch
                            {

                            }

                            //允许输入，调出F7
                            //比较值

                            if (dgv.CurrentCell.ColumnIndex == 3)
                            {
                                int baseid = 0;
                                bool ReturnCode = false;
                                // If several items share a name, the last match wins. Only items
                                // with a positive BaseDateId get a lookup.
                                foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
                                {
                                    if (pair.Value.ObjectName == Obj)
                                    {
                                        baseid = pair.Value.BaseDateId;
                                        ReturnCode = pair.Value.ReturnCode;
                                    }
                                }

                                if (baseid > 0)
                                {
                                    // The returned code or name becomes the cell value. EndEdit
                                    // commits it, and clearing CurrentCell leaves the cell; if the
                                    // grid refuses, the catch ignores it.
                                    dgv.CurrentCell.Value = SetBaseValue(baseid,ReturnCode);
                                    dgv.EndEdit();
                                    try
                                    {
                                        dgv.CurrentCell = null;
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                    }
                }


            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 编辑文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgv.CurrentCell == null) return;
            if (dgv.CurrentCell.ColumnIndex == 3)
            {
                //编辑控件是复用的，先去掉上次加的数字校验
                e.Control.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.Cells_KeyPress);
                string Obj = string.Empty;
                try
                {
                    Obj = dgv.CurrentRow.Cells[1].Value.ToString();
                }
                catch
                {

                }
                // Only items of type EnuInt get the numeric key filter. Other items keep the plain
                // text box, because the handler removed above is not added back for them.
                foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
                {
                    if (pair.Value.ObjectName == Obj)
                    {
                        if (pair.Value.ObjectType == FilterType.EnuInt)
                        {
                            dgvTxt = (DataGridViewTextBoxEditingControl)e.Control;
                            // Selecting the whole text makes the first keystroke replace the
                            // current value. dgvTxt keeps this editing control so Cells_KeyPress
                            // can read its text and caret.
                            dgvTxt.SelectAll();
                            dgvTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cells_KeyPress);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 输入文本按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cells_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox editText = dgvTxt;
            if (dgv.CurrentCell.ColumnIndex == 3)
            {
                // Allows up to six decimal places. A refused key is marked Handled, so it never
                // reaches the text box.
                if (!blnInputNumber(e.KeyChar, editText, 6))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 数字小数测试
        /// </summary>
        /// <param name="keyChar">按键的Ascii字符</param>
        /// <param name="txtBox">输入控件</param>
        /// <param name="intPrecision">小数点后精确位数</param>
        /// <returns></returns>
        private bool blnInputNumber(char keyChar, TextBox txtBox, int intPrecision)
        {
            bool inputValid = false;
            // Digits, '.' and backspace (character 8) pass this first test. Any other key,
            // including '-', is refused at once.
            if (Char.IsNumber(keyChar) || keyChar == '.' || keyChar == 8 || keyChar == '.')
            {
                inputValid = true;
                int pointCount = 0; //小数点出现次数
                int precisionCount = 0; //精度统计
                int pointIndex = -1; //记录小数点输入位置
                bool numberPoint = false; //是否已输入了小数点
                //取得小数点输入位置和检测是否已经有小数点输入
                for (int i = 0; i < txtBox.Text.Length; i++)
                {
                    // All the checks below run once for each existing character. With empty text
                    // the loop does not run, so any key that passed the first test is accepted.
                    if (txtBox.Text[i] == '.')
                    {
                        pointCount += 1;  //小数点个数的管理统计
                        numberPoint = true;  //控制已输入小数点
                        pointIndex = i; //小数点的位置
                    }
                    //如果已经含有小数点则开始对小数点位置到最后的字符串的个数统计
                    if (numberPoint)
                    {
                        // Digits after the point are counted as decimals, except while the key is
                        // backspace or '.'. Those two keys therefore never reach the
                        // full-precision check.
                        if (Char.IsNumber(txtBox.Text[i]) && keyChar != 8 && keyChar != '.')
                        {
                            precisionCount += 1;
                        }
                    }
                    if (pointCount >= 1)
                    {
                        if (keyChar == '.') //再次输入点数的分割符
                        {
                            // A second '.' is refused unless the selection about to be replaced
                            // contains the existing point.
                            if (txtBox.SelectedText.IndexOf('.') == -1)
                                inputValid = false;
                        }
                    }
                    if (!numberPoint)
                    {
                        if (keyChar == '.')
                        {
                            // Typing the first '.' is refused when more than intPrecision
                            // characters would follow it. With precision 6 and the caret after the
                            // first character of "12345678", 8 − 1 − 0 = 7 characters follow, so
                            // the point is refused.
                            if ((txtBox.Text.Length - txtBox.SelectionStart - txtBox.SelectedText.Length) > intPrecision)
                                inputValid = false;
                        }
                    }
                    if (precisionCount == intPrecision)
                    {
                        // Once the decimals are full, a digit typed after the point with nothing
                        // selected is refused. For "1.123456" with precision 6 and the caret at
                        // the end, '7' is refused, but a selected digit can still be overtyped.
                        if ((txtBox.SelectionStart > txtBox.Text.IndexOf('.') && txtBox.SelectedText.Length == 0) && keyChar != '.' && keyChar != 8)
                            inputValid = false;
                    }
                }
            }
            else
            {
                inputValid = false;
            }
            return inputValid;
        }
        #region 数组包含的中文
        /// <summary>
        /// 设置基础资料
        /// </summary>
        /// <param name="baseid"></param>
        /// <param name="ReturnCode"></param>
        /// <returns></returns>
        private string SetBaseValue(int baseid,bool ReturnCode)
        {
            // The string the lookup returns is treated as a base data code. An empty result writes
            // an empty value into the cell.
            BaseInfoLookUp baseFrm = new BaseInfoLookUp(baseid, 0, string.Empty, 0);
            string s = baseFrm.InvokeF7();
            if (!string.IsNullOrEmpty(s))
            {
                // Items with ReturnCode keep the code itself. Other items show the name read from
                // the database for that code, or an empty string if no name is found.
                if (ReturnCode)
                {
                    return s;
                }
                else
                {
                    return GetNameByBaseCode(s, baseid);
                }
            }
            else return string.Empty;
        }
        #endregion
        
        /// <summary>
        /// 绑定比较符的comboBox
        /// </summary>
        private void BindUnit()
        {
            // Same setup as BindLeft, using the comparison captions from dicUnit, not the operator
            // tokens.
            this.cmb_Unit.Visible = false;
            this.cmb_Unit.SelectedIndexChanged += new System.EventHandler(this.cmb_Unit_SelectedIndexChanged);
            this.dgv.Controls.Add(this.cmb_Unit);
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, string> pair in dicUnit)
            {
                keys.Add(pair.Value);
            }
            DataTable comboxData = GetComboxValue(keys);
            this.cmb_Unit.ValueMember = "Value";
            this.cmb_Unit.DisplayMember = "Name";
            this.cmb_Unit.DataSource = comboxData;
            this.cmb_Unit.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 绑定Mid
        /// </summary>
        private void BindMid()
        {
            // Same setup as BindLeft, using the logic texts from dicMid.
            this.cmb_Mid.Visible = false;
            this.cmb_Mid.SelectedIndexChanged += new System.EventHandler(this.cmb_Mid_SelectedIndexChanged);
            this.dgv.Controls.Add(this.cmb_Mid);
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, string> pair in dicMid)
            {
                keys.Add(pair.Value);
            }
            DataTable comboxData = GetComboxValue(keys);
            this.cmb_Mid.ValueMember = "Value";
            this.cmb_Mid.DisplayMember = "Name";
            this.cmb_Mid.DataSource = comboxData;
            this.cmb_Mid.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private DataTable GetComboxValue(List<string> keys)
        {
            // Value holds each caption's position in the list as text, and Name holds the caption.
            // For example, "", "(" and "((" give the rows 0/"", 1/"(" and 2/"((".
            int i = 0;
            DataTable comboxdata = new DataTable();
            comboxdata.Columns.Add("Value");
            comboxdata.Columns.Add("Name");
            foreach (string key in keys)
            {
                DataRow row = comboxdata.NewRow();
                row[0] = i.ToString();
                row[1] = key;
                comboxdata.Rows.Add(row);
                i += 1;
            }
            return comboxdata;
        }

        /// <summary>
        /// cmb_Mid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Mid_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            string s = ((ComboBox)sender).Text;
            if (dgv.CurrentCell == null) return;
            // The shown text is mapped back to its dictionary key for the Tag. If the text is
            // unknown, the old Tag stays while the shown value still changes.
            int key = GetDickey(s, dicMid);

            if (key != -1)
            {
                dgv.CurrentCell.Tag = key.ToString();
            }
            dgv.CurrentCell.Value = s;
        }

        /// <summary>
        /// cmb_Unit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Unit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string s = ((ComboBox)sender).Text;
            if (dgv.CurrentCell == null) return;
            int key = GetDickey(s, dicUnit);

            if (key != -1)
            {
                dgv.CurrentCell.Tag = key.ToString();
            }
            // Empty and not-empty take no value, so the cell to the right is cleared and locked.
            // Any other comparison unlocks it again.
            if (s == MultiLanguage.LoadKDString("为空值", "EBO") || s == MultiLanguage.LoadKDString("不为空值", "EBO"))
            {
                // ColumnIndex + 1 relies on the comparison column being 2 and the value column
                // being 3.
                dgv.Rows[dgv.CurrentCell.RowIndex].Cells[dgv.CurrentCell.ColumnIndex + 1].Value = "";
                dgv.Rows[dgv.CurrentCell.RowIndex].Cells[dgv.CurrentCell.ColumnIndex + 1].ReadOnly = true;
            }
            else
            {
                dgv.Rows[dgv.CurrentCell.RowIndex].Cells[dgv.CurrentCell.ColumnIndex + 1].ReadOnly = false;
            }
            dgv.CurrentCell.Value = s;
        }

        /// <summary>
        /// cmb_Obj
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Obj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string Obj = ((ComboBox)sender).Text;
            if (dgv.CurrentCell == null) return;
            // Looks the item up by ObjectName through the FilterCondiction overload of GetDickey.
            int key = GetDickey(Obj, dicObject);

            if (key != -1)
            {
                dgv.CurrentCell.Tag = key.ToString();
            }
            dgv.CurrentCell.Value = Obj;
        }

        private int GetDickey(string Value, Dictionary<int, string> dicValue)
        {
            // Linear search that returns the first key whose text equals Value exactly, or -1 if
            // none does. The handlers use -1 to keep the old Tag.
            int returnValue = -1;
            foreach (KeyValuePair<int, string> pair in dicValue)
            {
                if (Value == pair.Value)
                {
                    returnValue = pair.Key;
                    break;
                }
            }
            return returnValue;
        }

        private int GetDickey(string Value, Dictionary<int, FilterCondiction> dicValue)
        {
            // Same search as the string overload, but it compares against each item's ObjectName.
            int returnValue = -1;
            foreach (KeyValuePair<int, FilterCondiction> pair in dicValue)
            {
                if (Value == pair.Value.ObjectName)
                {
                    returnValue = pair.Key;
                    break;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// cmb_Left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Left_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string s = ((ComboBox)sender).Text;
            if (dgv.CurrentCell == null) return;
            // Same pattern as the other handlers: the Tag gets the bracket count key, for example
            // 2 for "((".
            int key = GetDickey(s, dicLeft);

            if (key != -1)
            {
                dgv.CurrentCell.Tag = key.ToString();
            }
            dgv.CurrentCell.Value = s;
        }

        /// <summary>
        /// cmb_Right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Right_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string s = ((ComboBox)sender).Text;
            if (dgv.CurrentCell == null) return;
            int key = GetDickey(s, dicRight);

            if (key != -1)
            {
                dgv.CurrentCell.Tag = key.ToString();
            }
            dgv.CurrentCell.Value = s;
        }

        /// <summary>
        /// dgv 滚动条，消失combox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_Scroll(object sender, ScrollEventArgs e)
        {
            // The overlays sit at fixed grid coordinates, so after scrolling they would cover the
            // wrong cell. They stay hidden until the next click.
            cmb_Left.Visible = false;
            cmb_Right.Visible = false;
            cmb_Mid.Visible = false;
            cmb_Unit.Visible = false;
            cmb_Obj.Visible = false;

        }

        /// <summary>
        /// dgv 宽度改变，disable combox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // A resized column no longer matches an overlay's position and width, so the combos
            // are hidden until the next click.
            cmb_Left.Visible = false;
            cmb_Right.Visible = false;
            cmb_Mid.Visible = false;
            cmb_Unit.Visible = false;
            cmb_Obj.Visible = false;
        }

        /// <summary>
        /// dgv DataBindingComplete,处理ComboBox的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            #region 获取tag值，含中文的列，取出rowvalue，反查出tag值
            // Runs after each new DataSource is bound. Cells bound from a saved scheme hold
            // dictionary keys, while cells filled through the overlays hold captions. Each coded
            // column is resolved so that Value shows the caption and Tag holds the key.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                for (int j = 0; j < dgv.ColumnCount; j++)
                {
                    // DBNull cells pass this test and give an empty string. That matches the blank
                    // entry at key 0 of dicLeft, dicUnit, dicRight and dicMid, so blank cells in
                    // those columns get Tag 0.
                    if (dgv.Rows[i].Cells[j].Value != null)
                    {
                        string ret = dgv.Rows[i].Cells[j].Value.ToString();
                        if (j == 0)
                        {
                            foreach (KeyValuePair<int, string> pair in dicLeft)
                            {
                                //tag
                                if (pair.Key.ToString() == ret)
                                {
                                    // A key match also replaces the shown value. For example, a
                                    // stored "2" in this column becomes "((" with Tag 2.
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    dgv.Rows[i].Cells[j].Value = pair.Value;
                                    break;
                                }
                                //值存储的值
                                if (pair.Value.ToString() == ret)
                                {
                                    // A caption match sets only the Tag, because the shown text is
                                    // already right.
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    break;
                                }
                            }
                        }
                        if (j == 1)
                        {
                            foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
                            {
                                //tag
                                if (pair.Key.ToString() == ret)
                                {
                                    // A stored item key is replaced by the item's ObjectName, and
                                    // the key becomes the Tag.
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    dgv.Rows[i].Cells[j].Value = pair.Value.ObjectName;
                                    break;
                                }
                                //值存储的值
                                if (pair.Value.ObjectName.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    break;
                                }
                            }
                        }
                        if (j == 2)
                        {
                            foreach (KeyValuePair<int, string> pair in dicUnit)
                            {
                                //tag
                                if (pair.Key.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    dgv.Rows[i].Cells[j].Value = pair.Value;
                                    break;
                                }
                                //值存储的值
                                if (pair.Value.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    break;
                                }
                            }
                        }
                        // The value column has no dictionary, so its Tag is simply its text.
                        if (j == 3)
                            dgv.Rows[i].Cells[j].Tag = ret;

                        if (j == 4)
                        {
                            foreach (KeyValuePair<int, string> pair in dicRight)
                            {
                                //tag
                                if (pair.Key.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    dgv.Rows[i].Cells[j].Value = pair.Value;
                                    break;
                                }
                                //值存储的值
                                if (pair.Value.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    break;
                                }
                            }
                        }
                        if (j == 5)
                        {
                            foreach (KeyValuePair<int, string> pair in dicMid)
                            {
                                //tag
                                if (pair.Key.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    dgv.Rows[i].Cells[j].Value = pair.Value;
                                    break;
                                }
                                //值存储的值
                                if (pair.Value.ToString() == ret)
                                {
                                    dgv.Rows[i].Cells[j].Tag = pair.Key;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// dgv点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A locked cell, such as a value cell after an empty or not-empty comparison,
                // returns before any overlay is placed; only cmb_Unit is hidden here.
                if (dgv.CurrentCell.ReadOnly)
                {
                    cmb_Unit.Visible = false;
                    return;
                }
                // The rectangle is in grid coordinates, which matches the overlays, because they
                // are children of dgv.
                Rectangle rect = dgv.GetCellDisplayRectangle(dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.RowIndex, false);
                // A null Value throws here. The outer catch then leaves every overlay as it was.
                string s = dgv.CurrentCell.Value.ToString();
                //Left
                if (dgv.CurrentCell.ColumnIndex == 0)
                {
                    // On a DropDownList combo, setting Text selects the matching caption. That can
                    // raise the SelectedIndexChanged handler, which writes the same text and its
                    // key back to this cell.
                    cmb_Left.Text = s;
                    cmb_Left.Left = rect.Left;
                    cmb_Left.Top = rect.Top;
                    cmb_Left.Width = rect.Width;
                    cmb_Left.Height = rect.Height;
                    cmb_Left.Visible = true;
                }
                else
                    cmb_Left.Visible = false;
                //名称
                if (dgv.CurrentCell.ColumnIndex == 1)
                {
                    cmb_Obj.Text = s;
                    cmb_Obj.Left = rect.Left;
                    cmb_Obj.Top = rect.Top;
                    cmb_Obj.Width = rect.Width;
                    cmb_Obj.Height = rect.Height;
                    cmb_Obj.Visible = true;
                }
                else
                    cmb_Obj.Visible = false;
                //比较符
                if (dgv.CurrentCell.ColumnIndex == 2)
                {
                    cmb_Unit.Text = s;
                    cmb_Unit.Left = rect.Left;
                    cmb_Unit.Top = rect.Top;
                    cmb_Unit.Width = rect.Width;
                    cmb_Unit.Height = rect.Height;
                    cmb_Unit.Visible = true;
                }
                else
                    cmb_Unit.Visible = false;
                
                //比较值,识别内容类型
                if (dgv.CurrentCell.ColumnIndex == 3)
                {
                    string Obj = string.Empty;
                    try
                    {
                        Obj = dgv.CurrentRow.Cells[1].Value.ToString();
                    }
                    catch
                    {

                    }
                    bool dtpShow = false;
                    // The date picker appears only when the row's item is EnuDatetime. Other value
                    // cells are edited as plain text, with digits only for EnuInt items.
                    foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
                    {

                        if (pair.Value.ObjectName == Obj)
                        {
                            if (pair.Value.ObjectType == FilterType.EnuDatetime)
                            {
                                // Setting Text loads the cell's text into the picker. If the value
                                // changes, dtpick_ValueChanged rewrites the cell as yyyy-MM-dd.
                                dtpick.Text = s;
                                dtpick.Left = rect.Left;
                                dtpick.Top = rect.Top;
                                dtpick.Width = rect.Width;
                                dtpick.Height = rect.Height;
                                dtpick.Visible = true;
                                dtpShow = true;
                            }
                        }
                    }
                    if (!dtpShow) dtpick.Visible = false;
                }
                else
                {
                    dtpick.Visible = false;
                }
                //Right
                if (dgv.CurrentCell.ColumnIndex == 4)
                {
                    cmb_Right.Text = s;
                    cmb_Right.Left = rect.Left;
                    cmb_Right.Top = rect.Top;
                    cmb_Right.Width = rect.Width;
                    cmb_Right.Height = rect.Height;
                    cmb_Right.Visible = true;
                }
                else
                    cmb_Right.Visible = false;
                //关联
                if (dgv.CurrentCell.ColumnIndex == 5)
                {
                    cmb_Mid.Text = s;
                    cmb_Mid.Left = rect.Left;
                    cmb_Mid.Top = rect.Top;
                    cmb_Mid.Width = rect.Width;
                    cmb_Mid.Height = rect.Height;
                    cmb_Mid.Visible = true;
                }
                else
                    cmb_Mid.Visible = false;

            }
            catch
            {

            }
        }

        /// <summary>
        /// 转换过滤字符
        /// </summary>
        /// <returns></returns>
        private bool ConvertFilterToString()
        {
            // Builds two strings from dicFilter at once. Filterstring is the SQL-style text for
            // the caller. SFilterstring is a check expression that keeps the brackets, writes each
            // item and value as 1, and writes each comparison and each and/or as +.
            this.Filterstring = string.Empty;
            string SFilterstring = string.Empty;  //判定语句
            string fieldKey = string.Empty;//对象对应的字段
            bool isInt = false;//是否是数字类型
            if (dicFilter != null)
            {
                bool pendingAnd = false;//上一行未指定逻辑时，与下一行以and连接
                // The "cmbstat", "chkBill" and "chkDet" entries fail the RowValue test. Rows are
                // joined in the dictionary's enumeration order.
                foreach (KeyValuePair<string, string> lst in dicFilter)
                {
                    //每行循环
                    if (lst.Key.IndexOf("RowValue") >= 0)
                    {
                        //按;拆记录
                        string[] arystr = System.Text.RegularExpressions.Regex.Split(lst.Value, System.Text.RegularExpressions.Regex.Escape(SplitChar));
                        if (arystr.Length >= 5)
                        {
                            // A row whose logic cell was blank is joined to the next valid row
                            // with "and", so two such conditions read "... ) and ( ...".
                            if (pendingAnd)
                            {
                                this.Filterstring += " and ";
                                pendingAnd = false;
                            }

                            //转换中间的逻辑函数
                            string unitKey = string.Empty;
                            // isInt is reset for each row and set by the item cell, so the
                            // comparison and value steps see the type of this row's item.
                            isInt = false;
                            for (int i = 0; i < arystr.Length; i++)
                            {
                                string ret = arystr[i];
                                if (i == 0)//left
                                {

                                    foreach (KeyValuePair<int, string> pair in dicLeft)
                                    {
                                        // Cells hold keys, so the key's text is matched. A key
                                        // that is not in the dictionary adds nothing to either
                                        // string.
                                        if (pair.Key.ToString() == ret)
                                        {
                                            this.Filterstring += pair.Value;
                                            SFilterstring += pair.Value;
                                            break;
                                        }

                                    }
                                }
                                if (i == 1)
                                {
                                    //obj

                                    foreach (KeyValuePair<int, FilterCondiction> pair in dicObject)
                                    {
                                        if (pair.Key.ToString() == ret)
                                        {
                                            if (pair.Value.ObjectType == FilterType.EnuInt)
                                            {
                                                isInt = true;
                                            }
                                            else
                                            {
                                                isInt = false;
                                            }
                                            // Each item opens its own bracket, which the value
                                            // step closes, so a row becomes "(field op 'value')"
                                            // inside the user's brackets.
                                            this.Filterstring += ("(" + pair.Value.ObjectKey + " ");
                                            if (!string.IsNullOrEmpty(pair.Value.ObjectKey)) SFilterstring += "1";
                                            // fieldKey keeps the field key so that the "is empty" branch
                                            // can repeat it in "is null".
                                            fieldKey = pair.Value.ObjectKey;
                                            break;
                                        }

                                    }
                                }
                                if (i == 2) //关联符
                                {
                                    // The comparison is mapped through dicUnitKey, the operator
                                    // tokens, not through dicUnit's captions.
                                    foreach (KeyValuePair<int, string> pair in dicUnitKey)
                                    {
                                        if (pair.Key.ToString() == ret)
                                        {
                                            if (isInt)
                                            {
                                                // For a field typed EnuInt, "is empty" ("=''") emits
                                                // "=0" and "is not empty" ("<>''") emits ">0" instead
                                                // of a string comparison. unitKey still keeps the
                                                // original key, so the value step below only closes
                                                // the bracket for these.
                                                if (pair.Value.ToString() == "=''" || pair.Value.ToString() == "<>''") //为空
                                                {
                                                    this.Filterstring += (pair.Value.ToString() == "=''" ? "=0 " : ">0 ");
                                                    if (!string.IsNullOrEmpty(pair.Value)) SFilterstring += "+";
                                                    unitKey = pair.Value;
                                                    break;
                                                }
                                            }
                                            // For example, key 3 appends "> " and key 7 appends
                                            // "like ".
                                            this.Filterstring += (pair.Value + " ");
                                            if (!string.IsNullOrEmpty(pair.Value)) SFilterstring += "+";
                                            unitKey = pair.Value;
                                            break;
                                        }

                                    }


                                }
                                if (i == 3) //关联值
                                {
                                    switch (unitKey)
                                    {
                                        // "Contains" and "does not contain" wrap the value in % on
                                        // both sides.
                                        case "like":
                                        case "not like":
                                            // For example, value abc gives " '%abc%') ", which
                                            // also closes the item's bracket.
                                            this.Filterstring += (" '%" + ReplaceSpecSymbols(ret) + "%') ");
                                            break;
                                        case "like '%":
                                            // The comparison step left "like '% ". Trimming the
                                            // trailing space joins the value to it, so abc gives
                                            // "like '%abc') ".
                                            this.Filterstring = this.Filterstring.TrimEnd() + (ReplaceSpecSymbols(ret) + "') ");
                                            break;
                                        case "=''":
                                            if (isInt)
                                            {
                                                // Numeric "empty" was already written as "=0", so
                                                // only the bracket is closed.
                                                this.Filterstring += ") ";
                                            }
                                            else
                                            {
                                                // A text item tested for empty also accepts null.
                                                // With field k the row reads "(k ='' " followed by "
                                                // or k is null ) ".
                                                this.Filterstring += " or " + fieldKey + " is null ) ";
                                            }
                                            break;
                                        case "<>''":
                                            // Not-empty takes no value; for numeric items the
                                            // comparison step already wrote ">0".
                                            this.Filterstring += ") ";
                                            break;
                                        default:
                                            // A plain comparison quotes the value after stripping
                                            // single quotes, so 12 under ">" gives "(k > '12') ".
                                            this.Filterstring += (" '" + ReplaceSpecSymbols(ret) + "') ");
                                            break;
                                    }
                                    // The value always counts as 1 in the check expression, even
                                    // for empty and not-empty, where no value text is written.
                                    SFilterstring += "1";
                                }
                                if (i == 4) //right
                                {
                                    foreach (KeyValuePair<int, string> pair in dicRight)
                                    {
                                        if (pair.Key.ToString() == ret)
                                        {
                                            this.Filterstring += (pair.Value + " ");
                                            SFilterstring += pair.Value;
                                            break;
                                        }

                                    }
                                }
                                if (i == 5) //mid
                                {
                                    foreach (KeyValuePair<int, string> pair in dicMid)
                                    {
                                        if (pair.Key.ToString() == ret)
                                        {
                                            // A blank logic choice writes nothing now and defers
                                            // an "and" to the next valid row, so nothing trails
                                            // after the last row.
                                            if (pair.Value.Trim() == string.Empty)
                                            {
                                                pendingAnd = true;
                                            }
                                            else
                                            {
                                                this.Filterstring += (" " + pair.Value + " ");
                                            }
                                            // Only "and" and "or" add a + to the check expression.
                                            // A row with brackets and logic becomes "(1+1)+", and
                                            // a last row without logic becomes "1+1".
                                            if (!string.IsNullOrEmpty(pair.Value)) SFilterstring += "+";
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                DataTable dtval = new DataTable();              //用于检测生成过滤字符串是否可用的数据表
                // Compute evaluates the check expression. The rows above give "(1+1)+1+1", which
                // evaluates. Unbalanced brackets, or logic on the last row as in "(1+1)+", throw,
                // so the method returns false. The computed number itself is not used.
                dtval.Compute(SFilterstring, "");
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 去除单引号
        /// </summary>
        /// <param name="Fstring"></param>
        /// <returns></returns>
        private string ReplaceSpecSymbols(string Fstring)
        {
            // Single quotes are removed rather than doubled, so it's becomes its.
            Fstring = Fstring.Replace("'", "");
            return Fstring;
        }

        /// <summary>
        /// 插入一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIns_Click(object sender, System.EventArgs e)
        {
            // With no current cell the new blank row goes to the top. Otherwise it is inserted
            // above the current row in the bound table.
            int r = 0;
            if (this.dgv.CurrentCell != null)
            {
                r = this.dgv.CurrentCell.RowIndex;
            }
            DataTable tb = (DataTable)this.dgv.DataSource;
            tb.Rows.InsertAt(tb.NewRow(), r);
            // The same table is assigned again, and the grid shows the inserted row through its
            // binding.
            this.dgv.DataSource = tb;
        }

        /// <summary>
        /// 删除当前行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (this.dgv.CurrentCell != null)
            {
                int r = this.dgv.CurrentCell.RowIndex;
                DataGridViewRow dgvr = this.dgv.Rows[r];
                // Rows below the removed one move up by one, so the RowValue keys built later
                // shift too.
                this.dgv.Rows.Remove(dgvr);
            }
            dgv.EndEdit();
            try
            {
                cmb_Left.Visible = false;
                cmb_Right.Visible = false;
                cmb_Mid.Visible = false;
                cmb_Unit.Visible = false;
                cmb_Obj.Visible = false;
                dtpick.Visible = false;
                // Hides every overlay and clears CurrentCell so no editor stays over a row that
                // moved. If the grid refuses, the catch ignores it.
                dgv.CurrentCell = null;

            }
            catch
            {

            }
        }

        /// <summary>
        /// 清楚所有行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // Rows are blanked, not removed, so the row count stays. The empty Tags make
            // GetFilterCondiction skip every row.
            for (int i = 0; i < dgv.RowCount; i++)
            {
                for (int j = 0; j < dgv.ColumnCount; j++)
                {
                    dgv.Rows[i].Cells[j].Value = "";
                    dgv.Rows[i].Cells[j].Tag = "";
                }
            }
            dgv.EndEdit();
            try
            {
                cmb_Left.Visible = false;
                cmb_Right.Visible = false;
                cmb_Mid.Visible = false;
                cmb_Unit.Visible = false;
                cmb_Obj.Visible = false;
                dtpick.Visible = false;
                dgv.CurrentCell = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 返回单选框1值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBill_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps Chk1Return in step with the check box whether the user or initFilter changes
            // it.
            this.Chk1Return = this.chkBill.Checked;
        }

        /// <summary>
        /// 返回单选框2值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDet_CheckedChanged(object sender, System.EventArgs e)
        {
            this.Chk2Return = this.chkDet.Checked;
        }

        /// <summary>
        /// 返回审核状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbstat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps StateReturn in step with the status combo, including when SetFont or
            // initFilter sets the index.
            this.StateReturn = this.cmbstat.SelectedIndex;
        }

        private void btnCancel()
        {
            // Cancels the parent dialog without touching Filterstring or dicFilter.
            this.ParentForm.DialogResult = DialogResult.Cancel;
        }
        #endregion

        /// <summary>
        /// 通过基础编码反查名称
        /// </summary>
        /// <param name="BaseCode"></param>
        /// <param name="baseid"></param>
        /// <returns></returns>
        private string GetNameByBaseCode(string BaseCode, int baseid)
        {
            AccessFromCom fc = new AccessFromCom();
            string returnStr = string.Empty;
            try
            {
                string FName = string.Empty;
                string FNumber = string.Empty;
                //判断表名
                string tablename = GetBaseTableName(baseid, ref FName, ref FNumber);
                // An unknown base id gives no table name and an empty result.
                if (tablename != string.Empty)
                {

                    // Reads the name column from the row whose number column equals the code;
                    // quotes in the code are doubled for the SQL literal.
                    string sql = "select " + FName + " from " + tablename + " where " + FNumber + "='" + BaseCode.Replace("'", "''") + "'";
                    DataTable dt = fc.GetDataTable(sql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used. No row, or any exception, leaves
                        // the result empty.
                        returnStr = dt.Rows[0][FName].ToString();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                fc = null;
            }
            return returnStr;
        }

        /// <summary>
        /// 取得表名
        /// </summary>
        /// <param name="baseid"></param>
        /// <param name="FName"></param>
        /// <param name="FNumber"></param>
        /// <returns></returns>
        private string GetBaseTableName(int baseid,ref string FName,ref string FNumber)
        {
            AccessFromCom fc = new AccessFromCom();
            string returnStr = string.Empty;
            // The one id in the switch maps straight to t_Account. Every other id is looked up in
            // t_ItemClass.
            switch (baseid)
            {
                case 13://会计科目
                    FName = "FName";
                    FNumber = "FNumber";
                    return "t_Account";
                default:
                    break;
            }
            // Both paths use the column names FName and FNumber; only the table differs.
            FName = "FName";
            FNumber = "FNumber";
            string sql = "select FSQLTableName from t_ItemClass where FItemClassID=" + baseid.ToString();
            try
            {
                DataTable dt = fc.GetDataTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Returns the FSQLTableName stored for that class id, or an empty string if
                    // there is no row or the query fails.
                    returnStr = dt.Rows[0]["FSQLTableName"].ToString();
                }
            }
            catch
            {
            }
            finally
            {
                fc = null;
            }
            return returnStr;

        }

        #region 初始化控件的设置
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components; the base class then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmbstat = new System.Windows.Forms.ComboBox();
            this.lblStat = new System.Windows.Forms.Label();
            this.chkDet = new System.Windows.Forms.CheckBox();
            this.chkBill = new System.Windows.Forms.CheckBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnIns = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.dtpick = new System.Windows.Forms.DateTimePicker();
            this.ctlKDFilter = new ctlKDFilter();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbstat
            // 
            this.cmbstat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbstat.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbstat.FormattingEnabled = true;
            this.cmbstat.Location = new System.Drawing.Point(264, 427);
            this.cmbstat.Name = "cmbstat";
            this.cmbstat.Size = new System.Drawing.Size(121, 25);
            this.cmbstat.TabIndex = 16;
            this.cmbstat.SelectedIndexChanged += new System.EventHandler(this.cmbstat_SelectedIndexChanged);
            // 
            // lblStat
            // 
            this.lblStat.AutoSize = true;
            this.lblStat.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStat.Location = new System.Drawing.Point(174, 430);
            this.lblStat.Name = "lblStat";
            this.lblStat.Size = new System.Drawing.Size(59, 17);
            this.lblStat.TabIndex = 15;
            this.lblStat.Text = "审核状态:";
            // 
            // chkDet
            // 
            this.chkDet.AutoSize = true;
            this.chkDet.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkDet.Location = new System.Drawing.Point(346, 67);
            this.chkDet.Name = "chkDet";
            this.chkDet.Size = new System.Drawing.Size(54, 21);
            this.chkDet.TabIndex = 14;
            this.chkDet.Text = "chk2";
            this.chkDet.UseVisualStyleBackColor = true;
            this.chkDet.CheckedChanged += new System.EventHandler(this.chkDet_CheckedChanged);
            // 
            // chkBill
            // 
            this.chkBill.AutoSize = true;
            this.chkBill.Checked = true;
            this.chkBill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBill.Enabled = false;
            this.chkBill.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkBill.Location = new System.Drawing.Point(189, 67);
            this.chkBill.Name = "chkBill";
            this.chkBill.Size = new System.Drawing.Size(54, 21);
            this.chkBill.TabIndex = 13;
            this.chkBill.Text = "chk1";
            this.chkBill.UseVisualStyleBackColor = true;
            this.chkBill.CheckedChanged += new System.EventHandler(this.chkBill_CheckedChanged);
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(264, 6);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(121, 25);
            this.cmbType.TabIndex = 12;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblType.Location = new System.Drawing.Point(174, 9);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(59, 17);
            this.lblType.TabIndex = 11;
            this.lblType.Text = "事物类型:";
            // 
            // dgv
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv.Location = new System.Drawing.Point(176, 89);
            this.dgv.Name = "dgv";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv.RowTemplate.Height = 23;
            this.dgv.Size = new System.Drawing.Size(508, 323);
            this.dgv.TabIndex = 19;
            this.dgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellClick);
            this.dgv.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgv_ColumnWidthChanged);
            this.dgv.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.dgv.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgv.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_Scroll);
            // 
            // btnIns
            // 
            this.btnIns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnIns.FlatAppearance.BorderSize = 0;
            this.btnIns.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIns.Location = new System.Drawing.Point(626, 27);
            this.btnIns.Name = "btnIns";
            this.btnIns.Size = new System.Drawing.Size(16, 16);
            this.btnIns.TabIndex = 20;
            this.btnIns.UseVisualStyleBackColor = true;
            this.btnIns.Click += new System.EventHandler(this.btnIns_Click);
            // 
            // btnDel
            // 
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Location = new System.Drawing.Point(647, 27);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(16, 16);
            this.btnDel.TabIndex = 21;
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Location = new System.Drawing.Point(668, 27);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(16, 16);
            this.btnClear.TabIndex = 22;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // dtpick
            // 
            this.dtpick.Location = new System.Drawing.Point(442, 210);
            this.dtpick.Name = "dtpick";
            this.dtpick.Size = new System.Drawing.Size(109, 21);
            this.dtpick.TabIndex = 23;
            this.dtpick.Visible = false;
            this.dtpick.ValueChanged += new System.EventHandler(this.dtpick_ValueChanged);
            // 
            // ctlKDFilter
            // 
            this.ctlKDFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlKDFilter.Location = new System.Drawing.Point(0, 0);
            this.ctlKDFilter.Name = "ctlKDFilter";
            this.ctlKDFilter.Size = new System.Drawing.Size(704, 516);
            this.ctlKDFilter.TabIndex = 10;
            // 
            // ctlKDAdvanceFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpick);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnIns);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.cmbstat);
            this.Controls.Add(this.lblStat);
            this.Controls.Add(this.chkDet);
            this.Controls.Add(this.chkBill);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.ctlKDFilter);
            this.Name = "ctlKDAdvanceFilter";
            this.Size = new System.Drawing.Size(704, 516);
            this.Load += new System.EventHandler(this.ctlKDAdvanceFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
