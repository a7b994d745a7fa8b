/*
 * Shows a read-only detail grid for a capital forecast, in one of three layouts picked by a type
 * string passed in the argument array. On Load, the control builds its toolbar buttons, sets its
 * title and parses the arguments into its fields. FisrtLoadData then lays out the grid columns for
 * that type and calls ShowData. ShowData packs the fields into a CapMonitorDetailModel, fetches a
 * DataTable and copies each row into a tree-grid node. Toolbar clicks arrive through MenuClick and
 * lead to export, print, preview, refresh or close; print and preview read back what the grid
 * currently shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using K3TreeGridView;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.FIN.ARAP.Capital.UserStyles;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{   
    /// <summary>
    /// 资金预测查询
    /// </summary>
    public class ctlCapMonitorDetail : ctlCapitalPlatform
    {
        //资金预测数据
        DataTable dtMonitor = null;
        
        /// <summary>
        /// Built in CreateMenuList on Load and handed out by the MenuLists override; it stays null
        /// until Load has run.
        /// </summary>
        CMenuCollection mMenuList;
        
        /// <summary>
        /// Only the one of these three style objects that matches strType is created, in
        /// InitialItemGridStyle; the other two stay null.
        /// </summary>
        CCapMonitorDetailStyle m_CCapMonitorDetailStyle = null;
        CCapMonitorDetailStyle2 m_CCapMonitorDetailStyle2 = null;
        CCapMonitorDetailStyle3 m_CCapMonitorDetailStyle3 = null;
        CGridColControl m_GridColControl = new CGridColControl();

        /// <summary>
        /// Filled in DataInit from FetchSettingsModel.GetFetchSettings.
        /// </summary>
        FetchSettingsModel fsm;

        /// <summary>
        /// 日期forverderate传递过来的参数
        /// </summary>
        string[] arrArgs;

        /// <summary>
        /// Holds objData from the constructor when it is a DataTable and null otherwise;
        /// AppendCondition passes it on to the model.
        /// </summary>
        DataTable dtData;
        /// <summary>
        /// These defaults hold only until DataInit overwrites them from arrArgs; a currency id of
        /// "0" selects the composite base currency in AppendCondition.
        /// </summary>
        private int iPeriod  =1;
        private DateTime dtDateStart;
        private DateTime dtDateEnd;
        private string strType = "";
        private string strCurrencyID = "0";

        private K3TreeGrid ItemGrid;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="args"></param>
        public ctlCapMonitorDetail(string[] args, object objData)
        {
            // Creates ItemGrid and subscribes ctlCapMonitorDetail_Load, so the remaining setup
            // waits for the Load event.
            InitializeComponent();
            arrArgs = args;
            // The as cast yields null for any object that is not a DataTable, so no exception is
            // raised here.
            dtData = objData as DataTable;
        }

        /// <summary>
        /// CreateMenuList comes first so MenuLists has a value; DataInit sets strType, which
        /// InitialItemGridStyle and ShowData branch on.
        /// </summary>
        private void ctlCapMonitorDetail_Load(object sender, EventArgs e)
        {
            CreateMenuList();
            PageInit();
            DataInit();
        }

        /// <summary>
        /// 界面加载繁忙的方法
        /// </summary>
        private void PageInit()
        {
            this.Text = MultiLanguage.LoadKDString("资金预测-明细数据");
        }

        private void DataInit()
        {
            dtMonitor = new DataTable();
            fsm = FetchSettingsModel.GetFetchSettings();

            // arrArgs needs at least five entries: start date, end date, period, detail type and
            // currency id; fewer entries or unparseable text throw here.
            dtDateStart = Convert.ToDateTime(arrArgs[0]);
            dtDateEnd = Convert.ToDateTime(arrArgs[1]);
            iPeriod = Convert.ToInt32(arrArgs[2]);
            // Compared against enumCapMonDetailType member names through ToString, such as
            // "FlowIn" or "UnPostZZ"; a value matching none of them leaves the grid unstyled and
            // its nodes unfilled.
            strType = arrArgs[3];
            strCurrencyID = arrArgs[4];
        }

        private void CreateMenuList()
        {
            // The second argument of each button is its Name, which MenuClick switches on;
            // renaming one here breaks its handler unless the case label changes too.
            mMenuList = new CMenuCollection();
            CMenuButton mb;            
            mb = new CMenuButton(92, "Export", MultiLanguage.LoadKDString("引出"), EnumMenuType.ToolButton, -1);
            mb.ImageKey = "cs_yinchu.ico";
            mMenuList.Add(mb);
            mb = new CMenuButton(-24, "Print", MultiLanguage.LoadKDString("打印"), EnumMenuType.ToolButton, -1);
            mb.ImageKey = "Print.ico";
            mMenuList.Add(mb);
            mb = new CMenuButton(-25, "Preview", MultiLanguage.LoadKDString("预览"), EnumMenuType.ToolButton, -1);
            mb.ImageKey = "PrintPreview.ico"; mb.ToolTip = MultiLanguage.LoadKDString("预览");
            mMenuList.Add(mb);
            mb = new CMenuButton(-38, "toolRefresh", MultiLanguage.LoadKDString("刷新"), EnumMenuType.ToolButton, -1);
            mb.ImageKey = "Refresh.ico";
            mMenuList.Add(mb);
            mb = new CMenuButton(-111, "Exit", MultiLanguage.LoadKDString("退出"), EnumMenuType.ToolButton, -1);
            mb.ImageKey = "Exit.ico";
            mMenuList.Add(mb);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Reloads the grid with the conditions already held in the fields.
            ShowData();
        }

        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="cmm">资金预测_明细数据Model</param>
        private void AppendCondition(ref CapMonitorDetailModel cmm)
        {
            // Copies the parsed arguments into the model that GetCapitalMonitorInfo queries with.
            cmm.strCurrencyID = this.strCurrencyID;
            cmm.iPeriod = this.iPeriod;
            cmm.dtDateBegin = this.dtDateStart;
            cmm.dtDateEnd = this.dtDateEnd;
            cmm.dtData = this.dtData;
            cmm.strType = this.strType;
            // For any id other than "0", GetBiBieName looks up the name and returns an empty
            // string when the lookup fails or finds no match.
            cmm.strCurrencyName = this.strCurrencyID.Equals("0") ? MultiLanguage.LoadKDString("综合本位币") : this.GetBiBieName();
        }

        /// <summary>
        /// 显示样式
        /// </summary>
        private void SetDataGridViewStyle()
        {
          this.ItemGrid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
          // Every layout makes its columns non-sortable and paints the last row yellow; with 6
          // rows, row index 5 turns yellow.
          if (strType.Equals(enumCapMonDetailType.CurrentAmounts.ToString()))
            {
              for (int i = 0; i < this.ItemGrid.Columns.Count; i++)
                {
                    this.ItemGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.ItemGrid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                for (int i = 0; i < this.ItemGrid.Rows.Count; i++)
                {
                    // Rows with an empty account number turn light yellow; if that row is also the
                    // last one, the yellow set next overrides it.
                    if (string.IsNullOrEmpty(Util.DbString(ItemGrid.Rows[i].Cells["FAccountNo"].Value,string.Empty)))
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.LightYellow;
                    }
                    if (i == ItemGrid.Rows.Count - 1)
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                }
            }
          // These two layouts centre every column, then right-align FAmount, so the grid must
          // contain an FAmount column.
          if (strType.Equals(enumCapMonDetailType.UnPostXJ.ToString()) || strType.Equals(enumCapMonDetailType.UnPostZZ.ToString()))
            {
              for (int i = 0; i < this.ItemGrid.Columns.Count; i++)
                {
                    this.ItemGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.ItemGrid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.ItemGrid.Columns["FAmount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                for (int i = 0; i < this.ItemGrid.Rows.Count; i++)
                {
                    if (i == ItemGrid.Rows.Count - 1)
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                }
            }
            if (strType.Equals(enumCapMonDetailType.FlowIn.ToString()) || strType.Equals(enumCapMonDetailType.FlowOut.ToString()))
            {
                for (int i = 0; i < this.ItemGrid.Columns.Count; i++)
                {
                    this.ItemGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.ItemGrid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.ItemGrid.Columns["FAmount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                for (int i = 0; i < this.ItemGrid.Rows.Count; i++)
                {  
                    if (i == ItemGrid.Rows.Count - 1)
                    {
                        ItemGrid.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                }
            }
            // Runs after every layout branch, so columns are stretched to fill the width even when
            // no type matched.
            this.ItemGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }
        
        #region 加载数据
        /// <summary>
        /// refreshForm代理调用
        /// 加载数据
        /// </summary>
        private void ShowData()
        {
            // A fresh model is built for each load, so it always carries the current field values.
            CapMonitorDetailModel cmm = new CapMonitorDetailModel();
            AppendCondition(ref cmm);
            try
            {
                // Both nodes and rows are cleared, so a refresh replaces the earlier data instead
                // of appending to it.
                ItemGrid.Nodes.Clear();
                ItemGrid.Rows.Clear();

                dtMonitor = cmm.GetCapitalMonitorInfo();

				// Returning here skips SetDataGridViewStyle, so an empty result leaves a cleared
				// grid that is not restyled.
				if (dtMonitor == null || dtMonitor.Rows.Count == 0)
				{
					return;  
				}
                // Drops an FRowIndex column if the grid has one before new rows are added.
                bool blRowIndex = false;
                foreach (DataGridViewColumn dc in ItemGrid.Columns)
                {
                    if ("FRowIndex".Equals(dc.Name))
                    {
                        blRowIndex = true;
                    }
                }
                if (blRowIndex)
                {
                    ItemGrid.Columns.Remove("FRowIndex");
                }
                int rowIndex = 1;
                foreach (DataRow dr in dtMonitor.Rows)
                {
                    // The source DataRow is kept in the node's Tag alongside the copied cell
                    // values.
                    K3TreeGridNode node = ItemGrid.Nodes.Add();
                    node.Tag = dr;
                    //资金现金日报表
                    if (strType.Equals(enumCapMonDetailType.CurrentAmounts.ToString()))
                    {
                        // Each column name here must exist in both the grid and the fetched table,
                        // or the indexer throws and the catch below shows the message.
                        node.Cells["FAccountNo"].Value = dr["FAccountNo"];
                        node.Cells["FAccountName"].Value = dr["FAccountName"];
                        node.Cells["FCurrency"].Value = dr["FCurrency"];
                        node.Cells["FBankName"].Value = dr["FBankName"];
                        node.Cells["FBankAccount"].Value = dr["FBankAccount"];
                        node.Cells["FBalance"].Value = dr["FBalance"];
                    }

                    //未过账付款与未过账收款
                    if (strType.Equals(enumCapMonDetailType.UnPostXJ.ToString()) || strType.Equals(enumCapMonDetailType.UnPostZZ.ToString()))
                    {
                        node.Cells["FIndexOne"].Value = dr["FIndexOne"];
                        node.Cells["FCurrency"].Value = dr["FCurrency"];
                        node.Cells["FAmount"].Value = dr["FAmount"];
                    }

                    //资金流入与资金流出
                    if (strType.Equals(enumCapMonDetailType.FlowIn.ToString()) || strType.Equals(enumCapMonDetailType.FlowOut.ToString()))
                    {
                        node.Cells["FBillType"].Value = dr["FBillType"];
                        node.Cells["FCurrency"].Value = dr["FCurrency"];
                        node.Cells["FAmount"].Value = dr["FAmount"];
                    }

                    // All cells are made read-only even though the grid is set to EditOnEnter.
                    foreach (DataGridViewCell gdvc in node.Cells)
                    {
                        gdvc.ReadOnly = true;
                    }

                    rowIndex += 1;
                }
            }
            catch (Exception ex)
            {
                // The error is shown as a warning and execution carries on, so styling is still
                // applied to whatever rows were added.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            SetDataGridViewStyle();
        }
        #endregion

        /// <summary>
        /// 获取选择的币别
        /// </summary>
        /// <returns></returns>
        public string GetBiBieName()
        {
            // GetCurrency fills dtCurence by reference; a negative return value is treated as a
            // failed query.
            DataTable dtCurence = null;
            string retValue = string.Empty;

            try
            {
                long l = PublicFunction.GetCurrency("0", "", ref dtCurence);

                if (l < 0)
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("查询币别信息出错！"), true, MessageBoxIcon.Warning);
                    return retValue;
                }

                if (dtCurence == null || dtCurence.Rows.Count == 0)//没有币别
                {
                    return retValue;
                }

                // The loop does not stop at a match, so if ids repeat, the last matching row's
                // name wins.
                foreach (DataRow dr in dtCurence.Rows)
                {
                    if (strCurrencyID.Equals(dr["FCurrencyID"].ToString()))
                    {
                        retValue = dr["FName"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                dtCurence = null;
            }

            return retValue;
        }

        /// <summary>
        /// 打印、打印预览
        /// </summary>
        /// <param name="isPrint">是否直接打印</param>
        private void Print(bool isPrint)
        {
            // Builds one title and one table, wraps each in a single-element list and hands both
            // to PrintHelper.
            string head = string.Empty;
            System.Data.DataTable dt = null;
            BuildPrintData(ref head, ref dt);
            System.Collections.Generic.List<string> listHead = new System.Collections.Generic.List<string> { head };
            System.Collections.Generic.List<DataTable> listData = new System.Collections.Generic.List<DataTable>() { dt };
            if (isPrint)
            {
                // FindForm supplies the form that contains this control as the owner of the print
                // dialog.
                PrintHelper.Print(FindForm(), listHead, listData);
            }
            else
            {
                PrintHelper.Preview(FindForm(), listHead, listData);
            }
        }

        /// <summary>
        /// 建立打印数据和标头
        /// </summary>
        /// <param name="head">表头</param>
        /// <param name="dt">数据源</param>
        private void BuildPrintData(ref string head, ref System.Data.DataTable dt)
        {
            //表头赋值
                head = MultiLanguage.LoadKDString("资金预测表_明细") + "\r\n";
            //表体数据
            DataColumn dc = null;
            // The loop starts at index 1, so column 0 is never printed; hidden columns are skipped
            // as well.
            dt = new System.Data.DataTable();
            int cnt = this.ItemGrid.Columns.Count;
            for (int i = 1; i < cnt; i++)
            {
                if (this.ItemGrid.Columns[i].Visible)
                {
                    dc = new DataColumn(this.ItemGrid.Columns[i].Name);
                    dc.Caption = this.ItemGrid.Columns[i].HeaderText;
                    dt.Columns.Add(dc);
                }
            }
            DataRow nrow;
            foreach (DataGridViewRow drow in this.ItemGrid.Rows)
            {
                nrow = dt.NewRow();
                foreach (DataColumn drc in dt.Columns)
                {
                    // FormattedValue is used so printed text matches what the grid shows, not the
                    // raw cell value.
                    nrow[drc] = drow.Cells[drc.ColumnName].FormattedValue.ToString();
                }
                dt.Rows.Add(nrow);
            }
        }

        //初始化表格样式
        private void InitialItemGridStyle()
        {
             // Columns returned by NativeMethods are frozen so they stay in place during
             // horizontal scrolling.
             DataGridViewColumn[] rc = NativeMethods.MakeIndexColAndInvisibleNodeCol(ItemGrid);
                foreach (DataGridViewColumn dc in rc)
                {
                    dc.Frozen = true;
                }
                // Selects the column style for the detail type, keyed to the current user's id,
                // and applies it through m_GridColControl.
                if (strType.Equals(enumCapMonDetailType.CurrentAmounts.ToString()))
                {
                    m_CCapMonitorDetailStyle = new CCapMonitorDetailStyle(CurrLoginInfo.UserID);
                    m_GridColControl.SetGrid(ItemGrid, m_CCapMonitorDetailStyle);
                }
                if (strType.Equals(enumCapMonDetailType.UnPostXJ.ToString()) || strType.Equals(enumCapMonDetailType.UnPostZZ.ToString()))
                {
                    m_CCapMonitorDetailStyle2 = new CCapMonitorDetailStyle2(CurrLoginInfo.UserID);
                    m_GridColControl.SetGrid(ItemGrid, m_CCapMonitorDetailStyle2);
                }
                if (strType.Equals(enumCapMonDetailType.FlowIn.ToString()) || strType.Equals(enumCapMonDetailType.FlowOut.ToString()))
                {
                    m_CCapMonitorDetailStyle3 = new CCapMonitorDetailStyle3(CurrLoginInfo.UserID);
                    m_GridColControl.SetGrid(ItemGrid, m_CCapMonitorDetailStyle3);
                }
        }

        #region 重载
        /// <summary>
        /// Returns null if read before Load has run CreateMenuList.
        /// </summary>
        public override CMenuCollection MenuLists
        {
            get
            {
                return mMenuList;
            }
        }

        public override void BeforeCloseing()
        {
            return;
        }

        /// <summary>
        /// Columns are laid out before ShowData because ShowData writes cells by column name.
        /// </summary>
        public override void FisrtLoadData()
        {
            this.InitialItemGridStyle();
            NativeMethods.SetupTreeStyle(ItemGrid);
            ShowData(); 
        }

        /// <summary>
        /// 主菜单变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Case labels are matched against the toolbar item Name, the same strings given in
            // CreateMenuList.
            switch (e.ClickedItem.Name)
            {
                case "HelpDoc":
                    MessageBox.Show("HelpDoc");
                    break;
                case "FetchSettings":
                    // Data is reloaded only when the settings dialog closes with OK.
                    frmFetchSettings fsm = new frmFetchSettings();
                    if (fsm.ShowDialog() == DialogResult.OK)
                    {
                        ShowData();
                    }
                    break;
                case "Export":
                    // Exports the grid as currently displayed, through ExcelExport.
                    Kingdee.K3.COMMON.Excel.ExcelExport ee = new Kingdee.K3.COMMON.Excel.ExcelExport();
                    ee.Export(ItemGrid, "");
                    ee = null;
                    break;
                case "Print":
                    Print(true);
                    break;
                case "Preview":
                    Print(false);
                    break;
                case "toolRefresh":
                    ShowData();
                    break;
                case "Exit":
                    // Closes the form that hosts this control rather than only the control itself.
                    this.ParentForm.Close();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Disposes the designer container before the base control releases its own resources.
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
        /// Designer layout: one tree grid filling the control, with no user row adding or deleting
        /// and single selection.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.ItemGrid = new K3TreeGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemGrid
            // 
            this.ItemGrid.AllowUserToAddRows = false;
            this.ItemGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.ItemGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.ItemGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ItemGrid.Dock = DockStyle.Fill;
            this.ItemGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            this.ItemGrid.ImageList = null;
            this.ItemGrid.InExpandCollapseMouseCapture = false;
            this.ItemGrid.IsFullExpandCollapse = true;
            this.ItemGrid.Location = new Point(0, 0);
            this.ItemGrid.MultiSelect = false;
            this.ItemGrid.Name = "ItemGrid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.ItemGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ItemGrid.Size = new Size(810, 374);
            this.ItemGrid.TabIndex = 13;
            // 
            // ctlCapMonitorDetail
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ItemGrid);
            this.Name = "ctlCapMonitorDetail";
            this.Size = new Size(810, 374);
            this.Load += new System.EventHandler(this.ctlCapMonitorDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ItemGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
