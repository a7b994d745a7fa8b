/*
 * Writes each table of a DataSet into an Excel workbook through an OleDbCommand whose connection
 * the caller supplies, one sheet per table. Execute creates a sheet for each table and then runs
 * one parameterized INSERT per row. ExecuteWithTableSchema only inserts, under each table's own
 * name, so those sheets must already exist. GetTabelSchemaSql stores its chosen sheet name in
 * m_strSheetName, and the same table's inserts read it, so the create must run before that table's
 * rows.
 */
using System.Text;
using System.Data;
using System.Data.OleDb;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.COMMON.Excel
{
    public class ExcelCommand
    {
        private DataSet m_ds;
        private OleDbCommand m_cmd;
        /// <summary>
        /// Counts tables that had no usable name, so the generated names sheet1, sheet2 and so on
        /// stay distinct within one instance.
        /// </summary>
        private int m_iSheetCount = 0;
        private string m_strSheetName;

        public ExcelCommand(DataSet ds, OleDbCommand cmd)
        {
            m_ds = ds;
            m_cmd = cmd;
        }

        public void Execute()
        {
            foreach (DataTable dt in m_ds.Tables)
            {
                // The CREATE statement takes no parameters, so the ones left by the previous
                // table's last row are dropped first.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = GetTabelSchemaSql(dt);
                m_cmd.ExecuteNonQuery();

                foreach (DataRow row in dt.Rows)
                {
                    m_cmd.CommandText = GetInsertRowSql(row, m_strSheetName);
                    m_cmd.ExecuteNonQuery();
                }
            }
        }

        public void ExecuteWithTableSchema()
        {
            foreach (DataTable dt in m_ds.Tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    m_cmd.CommandText = GetInsertRowSql(row);
                    m_cmd.ExecuteNonQuery();
                }
            }
        }

        private string GetTabelSchemaSql(DataTable dt)
        {
            string strSql = string.Empty;
            string strTableName = dt.TableName;
            // Leading or trailing '$' is cut, so "Data$" becomes "Data"; an empty name, or one
            // made only of '$', gets a generated one.
            strTableName = strTableName.Trim('$');
            if (string.IsNullOrEmpty(strTableName))
            {
                m_iSheetCount++;
                strTableName = string.Format("sheet{0}", m_iSheetCount);
            }

            m_strSheetName = strTableName;
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("CREATE TABLE [{0}](", strTableName);

            foreach (DataColumn dc in dt.Columns)
            {
                // Every column becomes VARCHAR whatever its DataType, matching the text values
                // that the inserts pass.
                sbSql.AppendFormat("[{0}] VARCHAR,", dc.ColumnName);
            }

            strSql = sbSql.ToString().TrimEnd(',') + ");";

            return strSql;
        }

        private string GetInsertRowSql(DataRow row, string strSheetName = null)
        {
            string strSql = string.Empty;

            // Inserts into the sheet GetTabelSchemaSql created, or else under the table's own name.
            string strColumnSql = string.Format("INSERT INTO [{0}](", strSheetName ?? row.Table.TableName);
            string strValueSql = string.Empty;

            m_cmd.Parameters.Clear();
            // The positional '?' parameters are bound in column order, one per column; a DBNull
            // cell becomes an empty string.
            foreach (DataColumn col in row.Table.Columns)
            {
                strColumnSql += string.Format("[{0}],", col.ColumnName);

                strValueSql += "?,";
                m_cmd.Parameters.AddWithValue("?", row[col].ToString());
            }

            strSql = strColumnSql.TrimEnd(',') + ")VALUES(" + strValueSql.TrimEnd(',') + ");";

            return strSql;
        }

       }
}
