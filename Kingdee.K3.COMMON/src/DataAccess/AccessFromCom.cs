/*
 * Wraps a COM data-access component reached by ProgID through late binding. Each query, update or
 * profile save creates a fresh instance from the cached type, calls a method on it by name and
 * releases the instance. Query results come back as ADODB Recordsets and are converted into a
 * DataTable. An empty or missing result gives a DataTable with no columns. FormatSql turns typed
 * values into SQL literal text for the overloads that take values, because the component accepts
 * only SQL strings.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ADODB;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.COMMON.DataAccess
{
    public class AccessFromCom
    {
        /// <summary>
        /// Resolved once in the constructor and shared by every call. Each call makes its own
        /// instance from it rather than keeping one alive.
        /// </summary>
        Type _staticCom;

        /// <summary>
        /// Util.GetTypeFromProgID returns null rather than throwing when the ProgID is not
        /// registered and no loaded type carries that [ProgId], so a missing component surfaces at
        /// the first call.
        /// </summary>
        public AccessFromCom()
        {
            // The catch only rethrows, so the caller gets the original exception and stack trace
            // unchanged.
            try
            {
                //com数据类
                _staticCom = Util.GetTypeFromProgID("K3CommonDataAccess.CDataAccess");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets _staticCom first, then passes the connection string on, so the string is handed
        /// over before any query can run on this wrapper.
        /// </summary>
        public AccessFromCom(string sPropString)
        {
            try
            {
                //com数据类
                _staticCom = Util.GetTypeFromProgID("K3CommonDataAccess.CDataAccess");
                //com类 传递连接字符串
                setPropString(sPropString);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses a second component, CSetPropString, and passes it the string as a single-element
        /// argument array. The instance created here is not kept in any field.
        /// </summary>
        void setPropString(string sPropString)
        {
            //获取com类
            Type dStaticCom = Util.GetTypeFromProgID("K3CommonDataAccess.CSetPropString");
            //实例
            object iStaticCom = Activator.CreateInstance(dStaticCom);
            object[] dPropString;
            dPropString = new object[1] { sPropString };
            //传递连接字符串
            dStaticCom.InvokeMember("SetPropString",
                                            BindingFlags.InvokeMethod,
                                            null,
                                            iStaticCom,
                                            dPropString);
        }

        /// <summary>
        /// A null recordset, or a RecordCount of 0 or less, returns a new table with no columns.
        /// ADO reports -1 when it cannot tell the count, and that case also takes the empty branch.
        /// </summary>
        public DataTable GetDataTable(Recordset retSet)
        {
            DataTable retTable = new DataTable();
            //判断记录集是否有效
            if (retSet == null || retSet.RecordCount <= 0)
            {
                return retTable;
            }
            else
            {
                //释放记录集，但未关闭相应数据库连接
                retTable = Util.ConvertRecordSetToTable(retSet);
            }
            return retTable;
        }

        /// <summary>
        /// Creates an instance, calls GetDataSet with the SQL text and releases the instance before
        /// the returned recordset is read.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            try
            {
                //实例
                object iStaticCom = Activator.CreateInstance(_staticCom);
                object[] dArgSql;
                //获取查询结果
                dArgSql = new object[1] { sql };
                // The result comes back as object and is cast to an ADODB Recordset below, so any
                // other return type throws an InvalidCastException.
                object oRetSet = _staticCom.InvokeMember("GetDataSet",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                iStaticCom,
                                                dArgSql);
                //释放实例
                Util.ReleaseComObject(iStaticCom);
                //记录类型转换
                Recordset rsRetSet = (Recordset)oRetSet;

                DataTable retTable = new DataTable();

                //判断记录集是否有效
                if (rsRetSet == null || rsRetSet.RecordCount <= 0)
                {
                    return retTable;
                }
                else
                {
                    // Util.ConvertRecordSetToTable copies the recordset's columns and rows into a
                    // new DataTable, then releases the recordset.
                    //释放记录集，但未关闭相应数据库连接
                    retTable = Util.ConvertRecordSetToTable(rsRetSet);
                }
                return retTable;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 带参数查询：sql中的{0}、{1}…依次换成各值的SQL字面量
        /// </summary>
        public DataTable GetDataTable(string sql, params object[] values)
        {
            // Example: ("select * from t where FName={0} and FID={1}", "a'b", 5) runs "select *
            // from t where FName=N'a''b' and FID=5".
            return GetDataTable(FormatSql(sql, values));
        }

        /// <summary>
        /// 带参数执行：sql中的{0}、{1}…依次换成各值的SQL字面量
        /// </summary>
        public void UpdateExecute(string sql, params object[] values)
        {
            // Builds the text the same way as the query overload, then sends it through the
            // single-string UpdateExecute.
            UpdateExecute(FormatSql(sql, values));
        }

        /// <summary>
        /// 宿主组件只收SQL文本，所以值按其类型写成字面量：字符串加引号并双写单引号，日期按ISO格式，空值为NULL
        /// </summary>
        public static string FormatSql(string sql, params object[] values)
        {
            // One literal per value, in the same order, so {i} in sql picks values[i]. A null
            // array throws at values.Length. With no values, any {0} left in sql raises a
            // FormatException.
            object[] literals = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i];
                // DBNull is checked with null so both give NULL. Char and Guid are quoted like
                // strings, with the N prefix. DateTime keeps whole seconds only, e.g. '2020-01-02
                // 03:04:05'. A bool gives 1 or 0. Other types use invariant culture, so 1.5 stays
                // "1.5" in any locale.
                if (value == null || value is DBNull)
                    literals[i] = "NULL";
                else if (value is string || value is char || value is Guid)
                    literals[i] = "N'" + value.ToString().Replace("'", "''") + "'";
                else if (value is DateTime)
                    literals[i] = "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
                else if (value is bool)
                    literals[i] = (bool)value ? "1" : "0";
                else
                    literals[i] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            // Values are substituted without being reparsed, so braces inside a value are safe.
            // Literal braces in sql itself must be written as {{ and }}.
            return string.Format(sql, literals);
        }

        /// <summary>
        /// Follows the same create, call and release steps as the query. The component's return
        /// value is discarded and not passed back.
        /// </summary>
        public void UpdateExecute(string sql)
        {
            try
            {
                //实例
                object iStaticCom = Activator.CreateInstance(_staticCom);
                object[] dArgSql;
                //执行更新
                dArgSql = new object[1] { sql };
                object res = _staticCom.InvokeMember("UpdateExecute",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                iStaticCom,
                                                dArgSql);
                //释放实例
                Util.ReleaseComObject(iStaticCom);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the current user's ID from CurrLoginInfo first, then the category, key and obj as
        /// given.
        /// </summary>
        public void SaveUserProfileForNET(string sSchemeCategory, string sSchemeKey, object obj)
        {
            try
            {
                //实例
                object iStaticCom = Activator.CreateInstance(_staticCom);
                object[] dArgSql;
                //保存用户配置
                dArgSql = new object[4] { CurrLoginInfo.UserID, sSchemeCategory, sSchemeKey, obj };
                object res = _staticCom.InvokeMember("SaveUserProfileForNET",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                iStaticCom,
                                                dArgSql);
                //释放实例
                Util.ReleaseComObject(iStaticCom);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
