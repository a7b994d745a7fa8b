/*
 * Lets the user pick which grid columns to show. The constructor adds four predefined grid columns
 * and then binds a DataTable with one row per column header the user may change. The grid columns'
 * DataPropertyName values match the table's column names. The checkboxes can be edited one by one
 * or with the select-all and clear-all buttons. OK and Apply turn the rows into a key-to-visible
 * dictionary and raise ChangeVisible. Cancel closes without raising it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>确认可用列的窗体
    /// </summary>
    public partial class frmVisableColumn : Form
    {
        public frmVisableColumn(List<CColHead> heads)
        {
            InitializeComponent();
            InitialGrid();
            // The grid columns from InitialGrid must exist before the table is bound here, so the
            // bound data lands in the named FVisible/FOrder/FName/FKey columns.
            InitalGridData(heads);
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitialGrid()
        {
            //选择列 は  FVisible 如果不可用则该列为空
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
            col.HeaderText = MultiLanguage.LoadKDString("选择");
            // The name FVisible is how GetCurrentColSetting and both select/clear handlers find
            // this cell in each row.
            col.Name = "FVisible"; col.DataPropertyName = "FVisible";
            col.Width = 40;
            gvwVisable.Columns.Add(col);
            //简单的数据，序号 は FOrder
            DataGridViewTextBoxColumn colOrder = new DataGridViewTextBoxColumn();
            colOrder.HeaderText = MultiLanguage.LoadKDString("序号");
            colOrder.Width = 40;
            colOrder.Name = "FOrder";
            colOrder.DataPropertyName = "FOrder";
            colOrder.ReadOnly = true;
            colOrder.SortMode = DataGridViewColumnSortMode.NotSortable;
            //让序号居中
            colOrder.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gvwVisable.Columns.Add(colOrder);

            //列名 は FName
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.HeaderText = MultiLanguage.LoadKDString("列名");
            colName.Width = 200;
            colName.Name = "FName";
            colName.DataPropertyName = "FName";
            colName.ReadOnly = true;
            colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            gvwVisable.Columns.Add(colName);

            // This column is hidden but carries each row's key, which GetCurrentColSetting uses as
            // the dictionary key.
            DataGridViewTextBoxColumn colKey = new DataGridViewTextBoxColumn();
            //英文名 は FKey
            colKey.Name = "FKey";
            colKey.DataPropertyName = "FKey";
            colKey.Visible = false;
            gvwVisable.Columns.Add(colKey);

        }

        /// <summary>
        /// Column names here must match the DataPropertyName values set in InitialGrid. FVisible is
        /// Boolean because GetCurrentColSetting casts its cell value to bool.
        /// </summary>
        private DataTable InitialGridDataSturct()
        {
            DataTable tb = new DataTable
            {
                Columns =
                {
                    { "FOrder",typeof(string)},
                    { "FVisible",typeof(Boolean)},
                    { "FName",typeof(string)},
                    { "FKey",typeof(string)}
                }
            };
            return tb;
        }

        /// <summary>
        /// The counter only advances for rows that are added. For example, headers A (shown), B
        /// (frozen) and C (hidden) give rows 1/A/checked and 2/C/unchecked.
        /// </summary>
        private void InitalGridData(List<CColHead> heads)
        {
            DataTable dt = InitialGridDataSturct();
            bool isVisible;//可显示 
            string colName, colKey;
            int order = 0;
            foreach (CColHead head in heads)
            {
                //列必须可以看到而且不可以被锁定
                if (head.Visible != Enum_ColVisble.NeverShow && !head.Frozen)
                {
                    // Any Visible value other than True (NeverShow is already excluded) starts
                    // unchecked.
                    isVisible = head.Visible == Enum_ColVisble.True ? true : false;
                    colName = head.Name;
                    colKey = head.Key;

                    //行选择框的名称不允许出现在这个里面来
                    if (colKey != "Selected" && colKey != "FSel")
                    {
                        // The pre-increment numbers rows from 1.
                        dt.Rows.Add(new object[] { ++order, isVisible, colName, colKey });
                    }

                }
            }
            this.gvwVisable.DataSource = dt;
        }

        /// <summary>
        /// 列可见设置 委托
        /// </summary>
        public event ChangeVisibleHandler ChangeVisible;

        /// <summary>
        /// 将设定的值返回所猜想要的格式
        /// </summary>
        /// <returns>FKey-FVisible</returns>
        private Dictionary<string, bool> GetCurrentColSetting()
        {
            Dictionary<string, bool> dic = new Dictionary<string, bool>();

            foreach (DataGridViewRow row in this.gvwVisable.Rows)
            {
                // Indexer assignment instead of Add means a repeated key keeps the last row's
                // value rather than throwing.
                dic[row.Cells["FKey"].Value.ToString()] = (bool)row.Cells["FVisible"].Value;
            }
            return dic;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Subscribers get the settings before the dialog closes with OK.
            this.ChangeVisible(GetCurrentColSetting());
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Sends the settings but keeps the dialog open. The designer hides this button.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            this.ChangeVisible(GetCurrentColSetting());
        }

        private void btnDrop_Click(object sender, EventArgs e)
        {
            // Closing with Cancel raises no ChangeVisible, but anything already sent by Apply
            // stays applied.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void frmVisableColumn_Load(object sender, EventArgs e)
        {
            // The captions set in the designer are replaced here with localized strings.
            this.Text = MultiLanguage.LoadKDString("显示/隐藏列");
            btnOK.Text = MultiLanguage.LoadKDString("确定");
            btnApply.Text = MultiLanguage.LoadKDString("应用");
            btnDrop.Text = MultiLanguage.LoadKDString("取消");
            btnSelectAll.Text = MultiLanguage.LoadKDString("全选");
            btnClearAll.Text = MultiLanguage.LoadKDString("全清");
            this.BackColor = Color.FromArgb(243, 245, 247);
            PublicFunction.SetGirdStyle(gvwVisable);
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // 更新table中数据-(gvwVisable.DataSource as DataTable)
            //Visible
            foreach (DataGridViewRow row in this.gvwVisable.Rows)
            {
                // This only changes the checkboxes. Nothing reaches subscribers until OK or Apply
                // reads them.
                row.Cells["FVisible"].Value = true;

            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // 更新table中数据-(gvwVisable.DataSource as DataTable)
            //Visible
            foreach (DataGridViewRow row in this.gvwVisable.Rows)
            {
                row.Cells["FVisible"].Value = false;
            }
        }


    }
}
