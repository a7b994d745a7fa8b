/*
 * Builds and styles the columns of a tree grid, limits which characters a text box accepts,
 * formats numbers to a fixed count of decimals and asks the user to confirm. AddCol picks a typed
 * helper from a column heading's ShowType. The helper appends the column to the grid, and AddCol
 * then applies the heading's alignment and freezing. MakeIndexColAndInvisibleNodeCol adds a hidden
 * column at the end of the grid and then inserts a row-number column at the front.
 * CColHeadOrderComparer orders column headings by ascending Order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using K3TreeGridView;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
	/// <summary>
	/// NativeMethods 的摘要说明。
	/// </summary>
	public sealed class NativeMethods 
	{
		#region 控件美化


		#region 添加了两列的列头
		/// <summary>
		/// 在树形网格中创建两列的列头.第一列不可见.
		/// </summary>
		/// <param name="treeGrid"></param>
        public static DataGridViewColumn[] MakeIndexColAndInvisibleNodeCol(K3TreeGrid treeGrid)
		{
            // The returned array always holds the hidden column at [0] and the row-number column
            // at [1], whatever their positions in the grid.
            DataGridViewColumn[] outputCols = new DataGridViewColumn[2];

            //树型离开 的列
            K3TreeGridColumn indexCol1 = new K3TreeGridColumn();
            indexCol1.Name = "FNothing";
            indexCol1.HeaderText = "";
            indexCol1.Width = 100;
            indexCol1.MinimumWidth = 2;
            indexCol1.ReadOnly = true;
            indexCol1.Visible = false;
            // Add appends after any columns the grid already has, so this hidden column lands at
            // the end.
            treeGrid.Columns.Add(indexCol1);
            outputCols[0] = indexCol1;


            K3TreeGridIntColumn idxCol = new K3TreeGridIntColumn();
            idxCol.Name = "FRowIndex";
            idxCol.HeaderText = MultiLanguage.LoadKDString("序号");
            idxCol.Width = 40;
            idxCol.ReadOnly = true;
            idxCol.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // Inserting at 0 shifts every existing column, the hidden one included, one place
            // right. With 3 columns already present, the hidden column is added at index 3 and
            // then moves to 4, while the row number takes 0.
            treeGrid.Columns.Insert(0, idxCol);
            outputCols[1] = idxCol;

            return outputCols;
		}
		#endregion

		#region 创建表格样式


		/// <summary>
		/// 设置列表的样式.
		/// </summary>
		/// <param name="tree"></param>
		public static void SetupTreeStyle(K3TreeGrid tree)
		{
            tree.Dock = DockStyle.Fill;
			// With DockStyle.Fill the container sizes the control during layout, so this width
			// only matters until that happens.
			tree.Width=200;
			tree.ShowLines = false;
            tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			//创建列头字符.高度稍大.
			tree.ColumnHeadersHeight = 40;
			tree.BackgroundColor = Color.White;
			tree.GridColor = Color.FromArgb(202,202,202);
			tree.DefaultCellStyle.BackColor = Color.White;
			tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			tree.MultiSelect = true;
			tree.RowHeadersVisible=false;
			tree.AllowUserToResizeRows = false;
			tree.ScrollBars = ScrollBars.Both;
			//设置行高.
			tree.RowTemplate.Height = 20;
			tree.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			// Turning off header resizing keeps the 40-pixel header height set above.
			tree.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		}
		#endregion

        /// <summary>
        /// 根据列头再treeGrid里面添加一列
        /// </summary>
        /// <param name="head">类型 只支持 ColString ColDecimal ColDate ColInt ColChkBox</param>
        /// <returns></returns>
        public static DataGridViewColumn AddCol(K3TreeGrid tree,CColHead head)
        {
            bool bVis = true;
            // Any Visible value other than True, including values outside the enum, hides the
            // column.
            if (head.Visible != Enum_ColVisble.True) bVis = false;
            DataGridViewColumn col;
            switch (head.ShowType)
            {
                case Enum_ColType.ColString:
                    col = AddTextCol(tree, head.Key, head.Name, head.Width, head.bReadonly, bVis);
                    break;
                case Enum_ColType.ColDecimal:
                    col = AddFloatCol(tree, head.Key, head.Name, head.Width, head.bReadonly, bVis);
                    break;
                case Enum_ColType.ColDate:
                    // This passes true instead of head.bReadonly, so date columns are read-only
                    // whatever the heading says.
                    col = AddDateTimeCol(tree, head.Key, head.Name, head.Width, true, bVis);//日期必须不能编辑
                    break;
                case Enum_ColType.ColInt:
                    // Integer columns likewise ignore head.bReadonly and are always read-only.
                    col = AddIntCol(tree, head.Key, head.Name, head.Width, true, bVis);//排序必须不能修改
                    break;
                case Enum_ColType.ColChkBox:
                    // The true passed here has no effect, because AddChkBoxCol always sets
                    // ReadOnly to false, so checkbox columns stay editable.
                    col = AddChkBoxCol(tree, head.Key, head.Name, head.Width, true, bVis);
                    break;
                default:
                    // An unsupported ShowType throws before any column is created, so the grid is
                    // left unchanged.
                    throw new Exception("Coding debug!");
            }
            // This runs after the helper has added the column. It sets only alignment, so the date
            // format set in AddDateTimeCol is kept.
            col.DefaultCellStyle.Alignment = head.AlignMent;
            // In DataGridView, freezing a column also freezes every column to its left when
            // scrolling horizontally.
            col.Frozen = head.Frozen;
            return col;
        }

        #region 列表添加列功能
        /// <summary>
        /// 添加一个文本列
        /// </summary>
        /// <param name="name">列的名称</param>
        /// <param name="headerText">列头文本</param>
        /// <param name="width">宽度</param>
        /// <param name="bReadonly">是否只可读</param>
        /// <param name="bVisible">是否可见</param>
        private static DataGridViewColumn AddTextCol(K3TreeGrid tree, string name, string headerText, int width = 100, bool bReadonly = true, bool bVisible = true)
        {
            // This is a standard WinForms text column, not one of the tree-grid column types used
            // by the other helpers.
            DataGridViewColumn c = new DataGridViewTextBoxColumn();
            c.Name = name;
            c.HeaderText = headerText;
            c.Width = width;
            c.ReadOnly = bReadonly;
            c.Visible = bVisible;
            tree.Columns.Add(c);
            return c;
        }

        /// <summary>
        /// 添加一个浮点数的列
        /// </summary>
        private static K3TreeGridFloatColumn AddFloatCol(K3TreeGrid tree, string name, string headerText, int width = 100, bool bReadonly = true, bool bVisible = true)
        {
            K3TreeGridFloatColumn c = new K3TreeGridFloatColumn();
            c.Name = name;
            c.HeaderText = headerText;
            c.Width = width;
            c.ReadOnly = bReadonly;
            c.Visible = bVisible;
            tree.Columns.Add(c);
            return c;
        }

        /// <summary>
        /// 添加一个整数的列
        /// </summary>
        private static K3TreeGridIntColumn AddIntCol(K3TreeGrid tree, string name, string headerText, int width = 100, bool bReadonly = true, bool bVisible = true)
        {
            K3TreeGridIntColumn c = new K3TreeGridIntColumn();
            c.Name = name;
            c.HeaderText = headerText;
            c.Width = width;
            c.ReadOnly = bReadonly;
            c.Visible = bVisible;
            tree.Columns.Add(c);
            return c;
        }

        /// <summary>
        /// 添加一个日期的列
        /// </summary>
        private static K3TreeGridDateTimeColumn AddDateTimeCol(K3TreeGrid tree, string name, string headerText, int width = 100, bool bReadonly = true, bool bVisible = true)
        {
            K3TreeGridDateTimeColumn c = new K3TreeGridDateTimeColumn();
            c.Name = name;
            c.HeaderText = headerText;
            c.Width = width;
            c.ReadOnly = bReadonly;
            c.Visible = bVisible;
            // The custom format shows DateTime cell values as year-month-day with no time part.
            c.DefaultCellStyle.Format = "yyyy-MM-dd";
            tree.Columns.Add(c);
            return c;
        }

        /// <summary>
        /// 添加一个布尔(对号)的列
        /// </summary>
        private static K3TreeGridCheckBoxColumn AddChkBoxCol(K3TreeGrid tree, string name, string headerText, int width = 100, bool bReadonly = true, bool bVisible = true)
        {
            K3TreeGridCheckBoxColumn c = new K3TreeGridCheckBoxColumn();
            c.Name = name;
            c.HeaderText = headerText;
            c.Width = width;
            // bReadonly is not used here, so every checkbox column can be edited.
            c.ReadOnly = false;
            c.Visible = bVisible;
            tree.Columns.Add(c);
            return c;
        }

        #endregion

        #endregion


        /// <summary>
        /// 让text不能输入 @#%' 这些特殊字符.
        /// </summary>
        /// <param name="tb"></param>
        public static void SetSqlInputTxt(TextBox tb)
        {
            // Each call attaches another handler, so calling it twice on the same box runs the
            // filter twice. This is harmless because the filter only sets Handled.
            tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
        }
        static void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            ShieldSpecialChar(e);
        }

        /// <summary>
        /// 屏蔽掉 @#%' 这四个字符,sql中一定要让客户输入的内容验证的.
        /// </summary>
        /// <param name="e"></param>
        private static void ShieldSpecialChar(KeyPressEventArgs e)
        {
            char chr = e.KeyChar;
            switch (chr.ToString())
            {
                case "@":
                case "#":
                case "%":
                case "'":
                    // Setting Handled to true stops the typed character from reaching the text
                    // box. All other keys pass through unchanged.
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }


        #region 一些方法

        public static string RoundString(decimal value, int decimals, char chr = '0')
        {
            //四舍五入的
            string x = "0." + new string(chr, decimals);//保留
            // The number is rounded to the pattern's digit count, and the decimal separator comes
            // from the current culture.
            return value.ToString(x);
        }

        public static string RoundString(double value, int decimals, char chr = '0')
        {
            //四舍五入的
            string x = "0." + new string(chr, decimals);//保留
            return value.ToString(x);
        }

        /// <summary>
        /// 显示是否确定的提示.
        /// </summary>
        /// <param name="message"></param>
        public static DialogResult ShowConfirm(string message)
        {
            // Button2 makes Cancel the default, so pressing Enter cancels. The result is OK only
            // when the user actively confirms.
            return MessageBox.Show(message, MultiLanguage.LoadKDString("金蝶提示"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
        }
        #endregion
    }


    #region 特殊的排序处理-CColHead

    /// <summary>
    /// 列头的排序问题-按顺序从小到大排序
    /// </summary>
    public class CColHeadOrderComparer : System.Collections.Generic.IComparer<CColHead>
    { 
        public int Compare(CColHead x, CColHead y)
        {
            // A negative result puts x before y, which gives ascending Order when the comparer is
            // passed to List.Sort. List.Sort is not stable, so headings with equal Order may swap.
            // A null x throws NullReferenceException.
            return x.Order.CompareTo(y.Order);
        }
    }
    #endregion
}
