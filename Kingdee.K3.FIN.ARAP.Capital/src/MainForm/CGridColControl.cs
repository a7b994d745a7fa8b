/*
 * Binds a K3TreeGrid to the column layout held in a CGridStyle. SetGrid creates the columns from
 * GridHead and builds a column-visibility dialog whose ChangeVisible event shows or hides grid
 * columns. Width, visibility and position flow back into the style through UpdateOneColSet, either
 * when CurrentHead is read or in SaveColSet, which also runs the batch update. SetGrid is expected
 * to run before the other members.
 */
using System.Collections.Generic;
using K3TreeGridView;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public class CGridColControl
    {
        private K3TreeGrid mGrid;
        private CGridStyle mGridStyle;

        private frmVisableColumn frmColSet;


        /// <summary>
        /// 获取当前listview的效果,供保存用
        /// </summary>
        public List<CColHead> CurrentHead
        {
            // Reading this property has a side effect: each column's width, visibility and display
            // position are written into the style before GridHead is returned. Positions are
            // stored offset by 10, so DisplayIndex 0 becomes 10.
            get
            {
                foreach (DataGridViewColumn dgc in mGrid.Columns)
                {
                    mGridStyle.UpdateOneColSet(dgc.Name, dgc.Width, dgc.Visible, dgc.DisplayIndex + 10);
                }
                return mGridStyle.GridHead;
            }
        }
        public void SetGrid(K3TreeGrid grid, CGridStyle gridStyle)
        {
            mGrid = grid;
            mGridStyle = gridStyle;

            //显示是具体列的头以及是否显示列
            List<CColHead> heads = mGridStyle.GridHead;
            foreach (CColHead head in heads)
            {
                NativeMethods.AddCol(grid, head);
            }
            //初始化其他的动作
            SetGridAdditionalAction(heads);
        }

        public void ResumeDefaultStyle()
        {
            if (mGrid != null && mGridStyle != null)
            {
                List<CColHead> heads = mGridStyle.GridHead;
                foreach (CColHead head in heads)
                {
                    // Each width goes back to DefaultWidth, and a column is shown only when its
                    // Visible is Enum_ColVisble.True. The dialog is then rebuilt from the same
                    // heads.
                    mGrid.Columns[head.Key].Width = head.DefaultWidth;
                    mGrid.Columns[head.Key].Visible = head.Visible == Enum_ColVisble.True ? true : false;
                }
                //初始化其他的动作
                SetGridAdditionalAction(heads);
            }
        }

        public void SaveColSet()
        {
            if (mGrid != null && mGridStyle != null)
            {
                foreach (DataGridViewColumn dgc in mGrid.Columns)
                {
                    // This is the same capture as CurrentHead, with the same +10 offset, and
                    // ExeBatchUpdateSQL then runs on the style.
                    mGridStyle.UpdateOneColSet(dgc.Name, dgc.Width, dgc.Visible, dgc.DisplayIndex+10);
                }
                mGridStyle.ExeBatchUpdateSQL();
            }
        }

        public void ShowHideColSetting()
        {
            // frmColSet exists only after SetGrid or ResumeDefaultStyle, so before that this call
            // does nothing.
            if (frmColSet != null)
            {
                frmColSet.ShowDialog();
            }
        }

        #region 和查找有关

        /// <summary>
        /// A value of -1 means the search starts before the first row; for example, a selection in
        /// row 5 stores 4.
        /// </summary>
        private int mFirstRowIndex = -1;      //上次找的位置，如果已经开始找的话

        /// <summary>
        /// 设置查找的起始行
        /// </summary>
        public void ShowFindItem()
        {
            if (mGrid.SelectedCells.Count > 0)
            {
                // Starts one row above the current selection. With no selection it starts at -1,
                // and the result is clamped to at least -1.
                mFirstRowIndex = mGrid.SelectedCells[0].RowIndex - 1;
            }
            else
            {
                mFirstRowIndex = -1;
            }
            if (mFirstRowIndex < -1)
                mFirstRowIndex = -1;
        }

        #endregion
        
        #region 设置问题
        /// <summary>
        /// 设置Grid的额外动作
        /// </summary>
        /// <param name="heads"></param>
        private void SetGridAdditionalAction(List<CColHead> heads)
        {
            // A new dialog replaces any earlier one and is built from the current heads. Its
            // ChangeVisible event is routed to frmColSet_ChangeVisible.
            frmColSet = new frmVisableColumn(heads);
            frmColSet.ChangeVisible -= new ChangeVisibleHandler(frmColSet_ChangeVisible);
            frmColSet.ChangeVisible += new ChangeVisibleHandler(frmColSet_ChangeVisible);
        }

        /// <summary>
        /// 显示隐藏列
        /// </summary>
        /// <param name="colSetting"></param>
        void frmColSet_ChangeVisible(Dictionary<string, bool> colSetting)
        {
            bool visible;
            string key;
            // Each key is used as a grid column name, so the dialog's keys must match the names
            // the columns were added with.
            foreach (KeyValuePair<string, bool> kp in colSetting)
            {
                key = kp.Key;
                visible = kp.Value;
                mGrid.Columns[key].Visible = visible;
            }
        } 
	    #endregion

    }

    /// <summary>
    /// Each column name maps to whether that column should be shown.
    /// </summary>
    public delegate void ChangeVisibleHandler(Dictionary<string, bool> colSetting);
}
