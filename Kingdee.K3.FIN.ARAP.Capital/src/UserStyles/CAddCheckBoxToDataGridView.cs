/*
 * Places a check box over a header cell of a DataGridView, sized to the cell and inset by the
 * offset fields. Set dgv and any offsets before calling AddFullSelect.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    public class CAddCheckBoxToDataGridView
    {

        public DataGridView dgv;
        public CheckBox ckBox = new CheckBox();//建一个控示框
        public int iColumnIndex = 3;//把该控示框放在第4列
        /// <summary>
        /// A row index of -1 addresses the column header row in GetCellDisplayRectangle.
        /// </summary>
        public int iRowIndex = -1;//在列头行
        public int iOffsetX = 3;
        public int iOffsetY = 3;
        public int iOffsetHeight = -5;
        public int iOffsetWidth = -5;

        #region 全选
        public void AddFullSelect()
        {

            ckBox.Text = "";
            ckBox.Checked = false;

            //根据索引.该列在当前表格的可见范围内返回一个表格矩形（先行后列）
            Rectangle rec = dgv.GetCellDisplayRectangle(iColumnIndex, iRowIndex, false);
            //使控示框大小和所在的表格单元格一样大
            ckBox.Size = dgv.GetCellDisplayRectangle(iColumnIndex, iRowIndex, false).Size;
            // Example: a 60x25 header cell at (100,0) with the default offsets gives a 55x20 box
            // at (103,3).
            ckBox.Height = ckBox.Size.Height + iOffsetHeight;
            ckBox.Width = ckBox.Size.Width + iOffsetWidth;
            rec.X += iOffsetX;
            rec.Y += iOffsetY;
            ckBox.Location = rec.Location; //返回当前该表格单元格在表格框内的坐标,以控示框控件左上角顶点为原点
            ckBox.BackColor = Color.White;//设定控示框的背景颜色
            ckBox.CheckAlign = ContentAlignment.MiddleCenter;//使控示框的可视部分处于控件的中央位置
            dgv.Controls.Add(ckBox);//把控示框放入dgv的表格控件矩形集中
        }
        #endregion
    }
}
