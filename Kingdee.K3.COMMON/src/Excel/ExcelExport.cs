/*
 * Writes tabular data into a new Excel workbook through COM interop. Export takes a DataGridView
 * and fills one sheet via ExportDataSheet, while ExportMultiSheet takes parallel arrays of
 * DataTables and sheet names and fills one sheet per table via ExportDataTableSheet. Both public
 * methods ask the user for an .xls path, delete any file already there, start a hidden Excel
 * instance, add blank sheets at the front, fill them from cell 1,1 with a header row, and then
 * trim surplus sheets from the end. Their finally blocks save only when filling finished, then
 * close the workbook, quit Excel, release the COM references, force a collection and show a
 * success message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using COM = Microsoft.Office.Interop.Excel;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.COMMON.Excel
{
    /// <summary>
    ///  导出Excel
    /// </summary>
    public class ExcelExport
    {
        #region 导出Excel
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="ItemGrid"></param>
        /// <param name="SheetName">非必选项，导出时EXCEL中SHEET的名称</param>
        /// <returns></returns>
        public Boolean Export(System.Windows.Forms.DataGridView ItemGrid,  string SheetName = "")
        {
            // The dialog starts in the process's current directory and offers only .xls;
            // cancelling returns false before any file or Excel work.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "EXCEL(*.XLS)|*.xls";
            saveFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return false;

            string excelPath = saveFileDialog1.FileName;

            if (excelPath.Trim() == " ")
                return false;

            //检查文件是否存在 
            FileInfo fileinfo = new FileInfo(excelPath);
            // An existing target is deleted before Excel starts; if deletion throws, its message
            // is shown and false is returned with nothing else touched.
            if (fileinfo.Exists)
            {
                try
                {
                    fileinfo.Delete();
                }
                catch (Exception err)
                {
                    PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            // These are declared outside the try so the finally block can reach them; they stay
            // null if Excel fails to start, which the null checks below rely on.
            COM.Application objExcel = null;
            COM.Workbook objWorkBook = null;
            COM.Worksheet objDataSheet = null;

            // iIndex counts the sheets filled with data and later decides how many trailing sheets
            // to delete. bExported is set only after filling completes, so a failure skips both
            // the trimming and the save.
            int iIndex = 0;
            bool bExported = false;

            //新建Excel
            try
            {
                objExcel = new COM.Application();
                objWorkBook = objExcel.Workbooks.Add(System.Reflection.Missing.Value);
                objExcel.Visible = false;

                // With no Before or After argument, Excel inserts each new sheet before the active
                // one, so the added blank sheets sit at the front and Worksheets[1] is the sheet
                // that receives the data.
                objWorkBook.Worksheets.Add(Missing.Value, Missing.Value, 1, Missing.Value);
                objWorkBook.Worksheets.Add(Missing.Value, Missing.Value, 1, Missing.Value);

                objDataSheet = (COM.Worksheet)objWorkBook.Worksheets[1];
                if (!string.IsNullOrEmpty(SheetName))
                {
                    objDataSheet.Name = MultiLanguage.LoadKDString(SheetName);
                }

                ExportDataSheet(objExcel, objDataSheet, ItemGrid);
                iIndex++;
                bExported = true;

                // This true stands only if the finally block completes; an exception from deleting
                // sheets or from SaveAs replaces it.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //释放掉空的SHEET
                if (bExported && objWorkBook.Worksheets.Count > iIndex)
                {
                    // Every sheet after the filled ones is removed from the end. For example, with
                    // 5 sheets and iIndex 1, iIndex becomes 4 and the last sheet is deleted four
                    // times, leaving only sheet 1.
                    iIndex = objWorkBook.Worksheets.Count - iIndex;
                    for (int i = 1; i <= iIndex; i++)
                    {
                        ((COM.Worksheet)objWorkBook.Worksheets[objWorkBook.Worksheets.Count]).Delete();
                    }
                }

                try
                {
                    // SaveAs sits in its own try so the inner finally still closes and releases
                    // Excel when saving throws; the file is written in shared access mode.
                    if (bExported)
                        objWorkBook.SaveAs(excelPath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, COM.XlSaveAsAccessMode.xlShared, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                }
                finally
                {
                    // Close(false) discards changes, since the save has already happened or been
                    // skipped.
                    if (objWorkBook != null)
                        objWorkBook.Close(false, Missing.Value, Missing.Value);

                    if (objExcel != null && objExcel.Workbooks != null)
                        objExcel.Workbooks.Close();

                    if (objExcel != null)
                        objExcel.Quit();

                    // The generation is read while objExcel still refers to Excel; if Excel never
                    // started, MaxGeneration is used so the later collection covers every
                    // generation.
                    int iCurrentGeneration = objExcel != null ? System.GC.GetGeneration(objExcel) : System.GC.MaxGeneration;

                    // Each reference is handed to Util.ReleaseComObject and then nulled before
                    // GC.Collect, so the managed wrappers are no longer referenced from here.
                    Util.ReleaseComObject(objDataSheet);
                    Util.ReleaseComObject(objWorkBook);
                    Util.ReleaseComObject(objExcel);

                    objDataSheet = null;
                    objWorkBook = null;
                    objExcel = null;
                    GC.Collect(iCurrentGeneration);
                }
                
                // The message names only the file, not its full path, in quotes.
                if (bExported)
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("成功引出", "EBO") + "\"" + System.IO.Path.GetFileName(excelPath) + "\"", true,System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes a header row and then one sheet row per grid row. Only visible columns not named
        /// Selected or FSel are written, in Columns collection order, and the same filter in both
        /// loops keeps header and value cells aligned column for column.
        /// </summary>
        private void ExportDataSheet(COM.Application objExcel, COM.Worksheet objDataSheet, DataGridView ItemGrid)
        {
            if (ItemGrid == null && (ItemGrid.Rows.Count <= 0))
                return;

            int iRowIndex = 1;
            int iColindex = 1;

            //写入标题
            foreach (object ColumnItem in ItemGrid.Columns)
            {
                DataGridViewColumn uidgvc = (DataGridViewColumn)ColumnItem;
                if (uidgvc.Visible && !uidgvc.Name.Equals("Selected") && !uidgvc.Name.Equals("FSel"))
                {
                    // The leading apostrophe makes Excel store the cell as text, so a value such
                    // as 001 keeps its zeros instead of becoming the number 1.
                    objDataSheet.Cells[iRowIndex, iColindex] = "'" + uidgvc.HeaderText; //加 '        为了保证各种类型的字符都正确写入EXCEL           
                    iColindex++;
                }
            }

            iRowIndex++;
            //写入数值
            foreach (DataGridViewRow uidgvr in ItemGrid.Rows)
            {
                // The column counter resets for each row while iRowIndex keeps growing, so grid
                // row r lands on sheet row r+1, below the header.
                iColindex = 1;
                foreach (object ColumnItem in ItemGrid.Columns)
                {
                    DataGridViewColumn uidgvc = (DataGridViewColumn)ColumnItem;
                    if (uidgvc.Visible && !uidgvc.Name.Equals("Selected") && !uidgvc.Name.Equals("FSel"))
                    {
                        // The cell's FormattedValue is written, meaning the text as the grid
                        // displays it rather than the underlying value; cells are looked up by
                        // column name.
                        objDataSheet.Cells[iRowIndex, iColindex] = "'" + uidgvr.Cells[uidgvc.Name].FormattedValue.ToString();
                        iColindex++;
                    }
                }
                iRowIndex++;
            }
        }

        #endregion

        #region 导出Excel 多SHEET
        /// <summary>
        /// 导出Excel多SHEET
        /// </summary>
        /// <param name="dts"></param>
        /// <param name="sheetname"></param>
        /// <returns></returns>
        public Boolean ExportMultiSheet(DataTable[] dts,string[] sheetname)
        {
            // Sheet i takes table i and name i, so false is returned without showing the dialog
            // when either array is null or empty or their lengths differ.
            if (dts == null || dts.Length == 0 || sheetname == null || sheetname.Length == 0 || dts.Length!=sheetname.Length)
                return false;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "EXCEL(*.XLS)|*.xls";
            saveFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();

            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return false;

            string excelPath = saveFileDialog1.FileName;

            if (excelPath.Trim() == " ")
                return false;

            //检查文件是否存在 
            FileInfo fileinfo = new FileInfo(excelPath);
            if (fileinfo.Exists)
            {
                try
                {
                    fileinfo.Delete();
                }
                catch (Exception err)
                {
                    PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            COM.Application objExcel = null;
            COM.Workbook objWorkBook = null;
            COM.Worksheet objDataSheet = null;

            int iIndex = 0;
            bool bExported = false;

            //新建Excel
            try
            {
                objExcel = new COM.Application();
                objWorkBook = objExcel.Workbooks.Add(System.Reflection.Missing.Value);
                objExcel.Visible = false;

                // The loop runs dts.Length + 1 times, adding that many blank sheets at the front;
                // the finally block deletes the surplus. With two tables, three are added, iIndex
                // ends at 2, and every sheet after the second is removed.
                for (int i = 0; i <= dts.Length; i++)
                {
                    objWorkBook.Worksheets.Add(Missing.Value, Missing.Value, 1, Missing.Value);                 
                }
                for (int i = 1; i <= dts.Length; i++)
                {
                    // Sheet i (1-based) gets the table and name at index i-1. Excel rejects a
                    // duplicate sheet name, so a repeated name throws here and nothing is saved.
                    objDataSheet = (COM.Worksheet)objWorkBook.Worksheets[i];               
                    objDataSheet.Name = MultiLanguage.LoadKDString(sheetname[i-1]);
                    
                    ExportDataTableSheet(objExcel, objDataSheet, dts[i-1]);
                    iIndex++;
                }
                // This is reached only after every table has been written.
                bExported = true;

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //释放掉空的SHEET
                if (bExported && objWorkBook.Worksheets.Count > iIndex)
                {
                    iIndex = objWorkBook.Worksheets.Count - iIndex;
                    for (int i = 1; i <= iIndex; i++)
                    {
                        ((COM.Worksheet)objWorkBook.Worksheets[objWorkBook.Worksheets.Count]).Delete();                       
                    }
                }

                try
                {
                    // As in Export, the workbook is saved only when every sheet was filled, and
                    // Excel is still closed and released if SaveAs throws.
                    if (bExported)
                        objWorkBook.SaveAs(excelPath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, COM.XlSaveAsAccessMode.xlShared, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                }
                finally
                {
                    if (objWorkBook != null)
                        objWorkBook.Close(false, Missing.Value, Missing.Value);

                    if (objExcel != null && objExcel.Workbooks != null)
                        objExcel.Workbooks.Close();

                    if (objExcel != null)
                        objExcel.Quit();

                    int iCurrentGeneration = objExcel != null ? System.GC.GetGeneration(objExcel) : System.GC.MaxGeneration;

                    Util.ReleaseComObject(objDataSheet);
                    Util.ReleaseComObject(objWorkBook);
                    Util.ReleaseComObject(objExcel);

                    objDataSheet = null;
                    objWorkBook = null;
                    objExcel = null;
                    GC.Collect(iCurrentGeneration);
                }

                if (bExported)
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("成功引出", "EBO") + "\"" + System.IO.Path.GetFileName(excelPath) + "\"", true, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Uses the same layout as ExportDataSheet, with headers taken from each column's Caption
        /// in row 1 and then one sheet row per DataRow; a null table leaves the sheet empty apart
        /// from its name.
        /// </summary>
        private void ExportDataTableSheet(COM.Application objExcel, COM.Worksheet objDataSheet, DataTable dt)
        {
            if (dt == null)
                return;

            int iRowIndex = 1;
            int iColindex = 1;

            //写入标题
            // Every column but a hidden one is written, as the grid export writes the visible ones.
            foreach (object ColumnItem in dt.Columns)
            {
                DataColumn dc = (DataColumn)ColumnItem;
                if (dc.ColumnMapping != MappingType.Hidden)
                {
                    objDataSheet.Cells[iRowIndex, iColindex] = "'" + dc.Caption; //加 '        为了保证各种类型的字符都正确写入EXCEL           
                    iColindex++;
                }
            }

            iRowIndex++;
            //写入数值
            foreach (DataRow dr in dt.Rows)
            {
                iColindex = 1;
                foreach (object ColumnItem in dt.Columns)
                {
                    DataColumn dc = (DataColumn)ColumnItem;
                    if (dc.ColumnMapping != MappingType.Hidden)
                    {
                        // Raw values go through ToString, so DBNull becomes empty text and numbers
                        // or dates follow the current culture's formatting; the apostrophe keeps
                        // the result as text.
                        objDataSheet.Cells[iRowIndex, iColindex] = "'" + dr[dc.ColumnName].ToString();
                        iColindex++;
                    }
                }
                iRowIndex++;
            }
        }
        #endregion
    }
}
