/*
 * Moves DataSet contents into and out of .xls workbooks through an OLE DB connection built by
 * GetConnectionString. Both WriteExcelFile overloads open that connection and pass the DataSet,
 * with a command bound to it, to ExcelCommand.Execute. One overload asks for the path in a save
 * dialog and deletes an existing file first; the other uses the path as given. ReadExcelFile walks
 * the connection's table schema and fills one DataTable per worksheet.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.Excel
{
    /// <summary>
    /// Excel操作处理类
    /// </summary>
    public class ExcelHandler
    {
        private string GetConnectionString(string excelPath)
        {
            // Uses the Jet OLE DB provider in Excel 8.0 mode. No HDR or IMEX option is set, so the
            // provider's defaults decide header-row and type handling.
            return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Excel 8.0;Data Source={0};", excelPath);
        }

        /// <summary>
        /// 将DataSet导入到Excel
        /// </summary>
        /// <param name="ds">DataSet，Excel可以有多个表(Table0->Sheet1,Table1->Sheet2...)</param>
        /// <returns></returns>
        public bool WriteExcelFile(DataSet ds)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.Filter = "EXCEL(*.XLS)|*.xls";
            saveFileDialog.InitialDirectory = Directory.GetCurrentDirectory();

            // Cancel returns false, and no file is touched.
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                return false;

            string excelPath = saveFileDialog.FileName;
            if (string.IsNullOrEmpty(excelPath.Trim()))
                return false;

            FileInfo fileinfo = new FileInfo(excelPath);
            // A file already at the path is deleted before connecting, so the export does not
            // start from it. If the delete fails, for example because the file is open elsewhere,
            // the message is shown and false is returned.
            if (fileinfo.Exists)
            {
                try
                {
                    fileinfo.Delete();
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                    return false;
                }
            }

            string connectionString = GetConnectionString(excelPath);

            OleDbConnection conn = new OleDbConnection(connectionString);

            // There is only a finally and no catch, so errors from Open or Execute reach the
            // caller. True is returned only when nothing threw.
            try
            {
                conn.Open();

                OleDbCommand dbCommand = new OleDbCommand();
                dbCommand.Connection = conn;

                ExcelCommand excelCmd = new ExcelCommand(ds, dbCommand);
                excelCmd.Execute();

                conn.Close();
            }
            finally
            {
                if (conn != null)
                    ((IDisposable)conn).Dispose();
            }
            return true;
        }

        /// <summary>
        /// 将DataSet导入到Excel
        /// </summary>
        /// <param name="ds">DataSet，Excel可以有多个表(Table0->Sheet1,Table1->Sheet2...)</param>
        /// <param name="excelPath">Excel本地路径</param>
        /// <returns></returns>
        public bool WriteExcelFile(DataSet ds, string excelPath)
        {
            // Unlike the dialog overload, an existing file at excelPath is not deleted, and
            // exceptions go straight to the caller.
            string connectionString = GetConnectionString(excelPath);

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();

                OleDbCommand dbCommand = new OleDbCommand();
                dbCommand.Connection = conn;

                ExcelCommand excelCmd = new ExcelCommand(ds, dbCommand);
                excelCmd.Execute();

                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// 读取Excel到Dataset
        /// </summary>
        /// <param name="excelPath"></param>
        /// <returns></returns>
        public DataSet ReadExcelFile(string excelPath)
        {
            DataSet ds = new DataSet();

            string connectionString = GetConnectionString(excelPath);

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();

                OleDbCommand dbCommand = new OleDbCommand();
                dbCommand.Connection = conn;

                // The Tables schema can list entries other than worksheets. The filter below keeps
                // names ending in $, or $' for quoted sheet names.
                DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                foreach (DataRow schemaRow in schemaTable.Rows)
                {
                    string sheetName = schemaRow["TABLE_NAME"].ToString();
                    if (!sheetName.EndsWith("$") && !sheetName.EndsWith("$'"))
                        continue;

                    // The schema name, dollar sign included, goes inside brackets. Each DataTable
                    // keeps that name (e.g. Sheet1$), so callers must look tables up by it.
                    dbCommand.CommandText = "SELECT * FROM [" + sheetName + "]";
                    DataTable dt = new DataTable();
                    dt.TableName = sheetName;

                    OleDbDataAdapter oleda = new OleDbDataAdapter(dbCommand);
                    oleda.Fill(dt);

                    ds.Tables.Add(dt);
                }
                dbCommand = null;
                conn.Close();
            }
            return ds;
        }
    }
}
