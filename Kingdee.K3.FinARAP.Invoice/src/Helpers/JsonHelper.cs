/*
 * Wraps Newtonsoft.Json to deserialize text into a type, serialize any object, and serialize one
 * DataRow as an object keyed by column name. Serialization errors are logged and turned into an
 * empty string, while deserialization errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// JSON与对象互转（Newtonsoft）
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// JSON转对象；空串得null
        /// </summary>
        public static T JsonToObject<T>(string json)
        {
            // Malformed JSON is not caught here, so its exception goes to the caller.
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 对象转JSON；失败时记日志并返回空串
        /// </summary>
        public static string ObjectToJson(object obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Callers get "" instead of an exception, so a failed serialization shows only in
                // the log, and passing that "" back to JsonToObject yields null.
                return "";
            }
        }

        /// <summary>
        /// 数据行转JSON：以列名为键
        /// </summary>
        public static string DataRowToJson(DataTable dt, DataRow dr)
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (DataColumn col in dt.Columns)
            {
                // Column names in one DataTable are unique, so no key is overwritten. A database
                // null arrives as DBNull.Value, which Newtonsoft writes as JSON null.
                row[col.ColumnName] = dr[col];
            }
            return ObjectToJson(row);
        }
    }
}
