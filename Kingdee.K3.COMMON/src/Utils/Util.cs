/*
 * Static helpers for COM activation and invocation by ProgID, COM release, turning recordsets and
 * grid views into DataTables, null-tolerant value conversion, fixed-width padding, HTTP requests
 * and binary serialization. COM calls run in the order GetTypeFromProgID,
 * Activator.CreateInstance, InvokeMember, ReleaseComObject, as in InvokeComMethod and
 * PrdGrpSelector. GetTypeFromProgID caches its assembly-scan results in a static dictionary
 * guarded by a lock. The Db* converters turn DBNull and null into a caller-given default.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Net.Security;


namespace Kingdee.K3.COMMON.Utils
{
    /// <summary>
    /// Web Service调用,Com操作 工具类
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Default that the one-argument DbDateTime returns for DBNull.
        /// </summary>
        public static readonly DateTime DateTimeInitial = DateTime.MinValue;

        #region Com组件调用
        /// <summary>
        /// 调用Kingdee COM组件的方法,返回object
        /// </summary>
        /// <param name="clsClassName">Com类名</param>
        /// <param name="methodName">调用方法名</param>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public static object InvokeComMethod(string clsClassName, string methodName, object[] args)
        {
            // A fresh COM instance is created for each call and released right after the invoke,
            // so no state carries over between calls. A COM object returned by the method is not
            // released here and stays with the caller.
            System.Type objType = Util.GetTypeFromProgID(clsClassName);

            object com = System.Activator.CreateInstance(objType);

            object retValue = objType.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public, null, com, args);

            ReleaseComObject(com);
            return retValue;
        }

        /// <summary>
        /// Maps ProgID to Type for the assembly scan. Only hits are stored, so an unknown ProgID
        /// rescans every loaded assembly on each call.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, Type> progIdTypes = new System.Collections.Generic.Dictionary<string, Type>();

        /// <summary>
        /// 按ProgID取Com类型：先问运行时；运行时不支持COM激活或没有该ProgID时，取已加载程序集中标注该[ProgId]的类型
        /// </summary>
        /// <param name="progID">ProgID</param>
        /// <returns>类型，找不到时为null</returns>
        public static Type GetTypeFromProgID(string progID)
        {
            try
            {
                // A null result and a NotImplementedException both fall through to the scan; any
                // other exception goes to the caller. Runtime results are not cached.
                Type comType = Type.GetTypeFromProgID(progID);
                if (comType != null)
                    return comType;
            }
            catch (NotImplementedException)
            {
            }

            // The lock covers both the read and the write of the Dictionary, which has no thread
            // safety of its own. The scan runs while the lock is held, so concurrent callers wait.
            lock (progIdTypes)
            {
                Type found;
                if (progIdTypes.TryGetValue(progID, out found))
                    return found;

                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // A partly loadable assembly still gives up its loadable types; the ones
                        // that failed appear as null entries, which is why t is null-checked
                        // below.
                        types = ex.Types;
                    }
                    foreach (Type t in types)
                    {
                        // With inherit set to false, only a ProgIdAttribute declared on the type
                        // itself counts. The first match, in assembly order and then type order,
                        // is cached and returned.
                        ProgIdAttribute attr = t == null ? null : (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute), false);
                        if (attr != null && attr.Value == progID)
                        {
                            progIdTypes[progID] = t;
                            return t;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 释放Com对象
        /// </summary>
        /// <param name="arr"></param>
        public static void ReleaseComObject(System.Array arr)
        {
            // Recurses through nested arrays. For example, object[]{comA, new object[]{comB}}
            // releases comA, then comB. Errors are swallowed.
            try
            {
                if (arr == null)
                    return;

                foreach (object o in arr)
                {
                    if (o is System.Array)
                    {
                        ReleaseComObject(o as System.Array);
                    }
                    else
                    {
                        // The element is typed object, so this picks the object overload, which
                        // ignores non-COM values.
                        ReleaseComObject(o);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 释放Com对象
        /// </summary>
        /// <param name="comObj"></param>
        public static void ReleaseComObject(object comObj)
        {
            try
            {
                // Marshal.ReleaseComObject decrements the runtime callable wrapper's reference
                // count, so the caller must not use comObj afterwards. Failures are ignored.
                if (comObj != null && Marshal.IsComObject(comObj))
                {
                    Marshal.ReleaseComObject(comObj);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取Com对象的属性值,返回string
        /// </summary>
        /// <param name="clsClassName"></param>
        /// <param name="objCom"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetComObjectPropertyString(string clsClassName, object objCom, string propertyName)
        {
            // The type is looked up only to reach InvokeMember. The property is read from objCom,
            // and its value must be non-null because ToString is called on it.
            System.Type objType = Util.GetTypeFromProgID(clsClassName);

            return objType.InvokeMember(propertyName, BindingFlags.GetProperty, null, objCom, null).ToString();
        }

        /// <summary>
        /// 获取Com对象的属性值,返回object
        /// </summary>
        /// <param name="clsClassName"></param>
        /// <param name="objCom"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static object GetComObjectProperty(string clsClassName, object objCom, string propertyName)
        {
            // Same lookup as the string variant but returns the raw value, which can be null or a
            // COM object left for the caller to release.
            System.Type objType = Util.GetTypeFromProgID(clsClassName);

            return objType.InvokeMember(propertyName, BindingFlags.GetProperty, null, objCom, null);
        }

        /// <summary>
        /// 将ADODB.Recordset转换到DataTable
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        public static DataTable ConvertRecordSetToTable(Object rs)
        {
            // A null recordset gives an empty table. Otherwise the recordset is released after
            // conversion, so the caller must not use it afterwards.
            DataTable dt = new DataTable();

            if (rs != null)
            {
                try
                {
                    using (OleDbDataAdapter adoda = new OleDbDataAdapter())
                    {
                        // OleDbDataAdapter.Fill(DataTable, object) reads an ADODB Recordset
                        // directly and creates columns from its fields.
                        adoda.Fill(dt, rs);
                    }
                }
                catch (NotImplementedException)
                {
                    //运行时没有OLE DB时，逐行复制记录集的字段
                    ADODB.Recordset rsSet = (ADODB.Recordset)rs;
                    for (; !rsSet.EOF; rsSet.MoveNext())
                    {
                        ADODB.Fields fields = rsSet.Fields;
                        DataRow row = dt.NewRow();
                        for (int i = 0; i < fields.Count; i++)
                        {
                            if (!dt.Columns.Contains(fields[i].Name))
                                dt.Columns.Add(fields[i].Name, fields[i].Value == null || fields[i].Value is DBNull ? typeof(object) : fields[i].Value.GetType());
                            row[fields[i].Name] = fields[i].Value ?? DBNull.Value;
                        }
                        dt.Rows.Add(row);
                    }
                }
                Util.ReleaseComObject(rs);
            }

            return dt;
        }
        #endregion

        #region 数据转换
        /// <summary>
        /// DataTable中数据类型转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static DateTime DbDateTime(object value, DateTime defaultValue)
        {
            // Only DBNull gets the default. Null reaches Convert.ToDateTime, which returns
            // DateTime.MinValue, and an unparsable string throws FormatException.
            DateTime ret = defaultValue;
            if (value != DBNull.Value)
            {
                ret = Convert.ToDateTime(value);
            }
            return ret;
        }

        public static DateTime DbDateTime(object value)
        {
            return DbDateTime(value, DateTimeInitial);
        }

        public static string DbString(object value)
        {
            return DbString(value, string.Empty);
        }

        public static decimal DbDecimal(object value)
        {
            return DbDecimal(value, 0);
        }

        public static string DbString(object value, string defaultValue)
        {
            // Both null and DBNull give defaultValue; anything else uses its ToString, e.g. 12.5m
            // gives "12.5".
            string ret = defaultValue;
            if (value != DBNull.Value && value != null)
            {
                ret = value.ToString();
            }
            return ret;
        }

        public static decimal DbDecimal(object value, decimal defaultValue)
        {
            decimal ret = defaultValue;
            if (value != DBNull.Value && value != null)
            {
                // The value goes through ToString and is parsed under the current culture.
                // TryParse writes 0 to ret on failure, so the default has to be restored: "abc"
                // with default 1 gives 1, not 0.
                if (!decimal.TryParse(value.ToString(), out ret))
                {
                    ret = defaultValue;
                }
            }
            return ret;
        }

        public static bool DBBool(object value, bool defaultValue)
        {
            bool ret = defaultValue;
            // An empty string is treated like null and DBNull. Other strings must be "true" or
            // "false" in any case, and numbers map nonzero to true; anything else makes
            // Convert.ToBoolean throw.
            if (value != DBNull.Value && !"".Equals(value) && value!=null)
            {
                ret = Convert.ToBoolean(value);
            }
            return ret;
        }
        public static int DbInt32(object value, int defaultValue)
        {
            int ret = defaultValue;
            if (value != DBNull.Value && value != null)
            {
                // The text must fit Int32, so "12.0" or "3000000000" fails TryParse and gives
                // defaultValue.
                if (!int.TryParse(value.ToString(), out ret))
                {
                    ret = defaultValue;
                }
            }
            return ret;
        }

        public static long DbInt64(object value, long defaultValue)
        {
            long ret = defaultValue;
            if (value != DBNull.Value && value != null)
            {
                // Same scheme with Int64, so "3000000000" parses here even though DbInt32 rejects
                // it.
                if (!long.TryParse(value.ToString(), out ret))
                {
                    ret = defaultValue;
                }
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// 将DataGridView数据内容转化为DataTable
        /// </summary>
        /// <param name="dgv">要转化的DataGridView</param>
        /// <param name="tableName">生成的DataTable的名字</param>
        /// <param name="useHeadNameOrColName">用表头还是列名生成Table的列名,true:表头|false:列名</param>
        /// <returns></returns>
        public static DataTable ConvertGridViewToDataTable(DataGridView dgv, string tableName, bool useHeadNameOrColName)
        {
            DataTable dt = new DataTable();
            dt.TableName = tableName;

            // Only visible columns become DataColumns, and all of them are typed string. When
            // headers are used, duplicate header texts make Columns.Add throw
            // DuplicateNameException.
            foreach (object dgvc in dgv.Columns)
            {
                DataGridViewColumn dgc = (DataGridViewColumn)dgvc;
                if (dgc.Visible)
                {
                    DataColumn dtc = new DataColumn(useHeadNameOrColName ? dgc.HeaderText : dgc.Name, typeof(string));
                    dt.Columns.Add(dtc);
                }
            }

            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                DataRow dtr = dt.NewRow();
                foreach (object dgvc in dgv.Columns)
                {
                    DataGridViewColumn dgc = (DataGridViewColumn)dgvc;
                    if (dgc.Visible)
                    {
                        // The cell is looked up by column Name whatever the flag is; the flag only
                        // picks the DataTable column. FormattedValue gives the text as displayed,
                        // such as formatted dates or numbers.
                        dtr[useHeadNameOrColName ? dgc.HeaderText : dgc.Name] = (dgvr.Cells[dgc.Name].FormattedValue.ToString());
                    }
                }
                dt.Rows.Add(dtr);
            }

            return dt;
        }


        /// <summary>
        /// 替换非法字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ReplaceBadChar(string value)
        {
            // Doubles each single quote, as SQL string literals require; for example, it's becomes
            // it''s.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Truncates or pads to a display width in which characters in the regex range u4e00–u9fa5
        /// count 2 and all others 1. For example, "ab中" with strLength 3 counts 4, drops its last
        /// character to "ab" (2), then gets one space: "ab ". A two-wide character is never split,
        /// so the padding fills the gap.
        /// </summary>
        public static string FixStringLength(string value,int strLength)
        {
            int len = GetStringCount(value);
            while (len > strLength)
            {
                value = value.Substring(0, value.Length - 1);
                len = GetStringCount(value);
            }
            if (len < strLength)
            {
                value += new string(' ', strLength - len);
            }
            return value;
        }

        private static int GetStringCount(string value)
        {
            int len = 0;
            for (int i = 0; i < value.Length; i++)
            {
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^[\u4e00-\u9fa5]$");
                if (reg.IsMatch(value[i].ToString()))
                    len += 2;
                else
                    len ++;
            }

            return len;
        }

        /// <summary>
        /// POST方式提交HTTP请求
        /// </summary>
        /// <param name="Url">目标URL</param>
        /// <param name="postDataStr">post格式的字符串,如：name=value1&code=value2</param>
        /// <returns></returns>
        public static string HttpPost(String Url, String postDataStr)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength is the character count. The ASCII writer below writes one byte per
            // character, so the two agree; non-ASCII characters are written as '?'.
            request.ContentLength = postDataStr.Length;
            StreamWriter writer = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
            writer.Write(postDataStr);
            writer.Flush();
            writer.Close();
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // The Content-Encoding response header is used as the text encoding name passed to
            // Encoding.GetEncoding.
            String encoding = response.ContentEncoding;
            if (encoding == null || encoding.Length < 1)
            {
                encoding = "UTF-8"; //默认编码  
            }
            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding));
            String returnContents = reader.ReadToEnd();
            reader.Close();
            response.Close();
            return returnContents;
        }

        #region 执行HTTP POST请求。
        /// <summary>
        /// 执行HTTP POST请求。
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="requestParameter">表单提交参数</param>
        /// <param name="requestMethod"></param>
        /// <param name="encoding">编码</param>
        /// <returns>返回的字符串结果</returns>
        public static string SubmitRequest(string url, string requestParameter, string requestMethod, Encoding encoding)
        {
            string responseContent = string.Empty;
            // The Content-Type header always declares JSON in UTF-8, while the body bytes and the
            // response decoding both use the encoding argument.
            HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            httpWebRequest.ContentType = "application/json;charset=UTF-8";
            byte[] requestBytes = encoding.GetBytes(requestParameter);
            httpWebRequest.Method = requestMethod;//提交表单请求POST 获取数据请求GET
            // Any method other than GET, compared case-insensitively, sends the encoded body with
            // ContentLength in bytes. For GET, requestParameter is encoded but not sent.
            if (!"GET".Equals(requestMethod, StringComparison.OrdinalIgnoreCase))
            {
                httpWebRequest.ContentLength = requestBytes.Length;
                Stream myRequestStream = httpWebRequest.GetRequestStream();

                myRequestStream.Write(requestBytes, 0, requestBytes.Length);
                myRequestStream.Close();
            }

            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            Stream myResponseStream = httpWebResponse.GetResponseStream();
            StreamReader myStreamReader = new StreamReader(myResponseStream, encoding);
            responseContent = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            return responseContent;
        }
        #endregion 执行HTTP POST请求。

        #region 序列化/反序列化
        public static byte[] SerializeObject<T>(T obj)
        {
            // A null object gives null bytes, and DeserializeObject maps null bytes back to
            // default(T), so null round-trips. Every object in the graph must be [Serializable],
            // as UserProfileModel is.
            if (obj == null)
                return null;

            MemoryStream a_stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(a_stream, obj);
            a_stream.Position = 0;
            byte[] b = new byte[a_stream.Length];
            a_stream.Read(b, 0, b.Length);
            a_stream.Close();
            return b;
        }

        public static T DeserializeObject<T>(byte[] bytes)
        {
            T o = default(T);
            if (bytes == null)
                return o;

            MemoryStream a_stream = new MemoryStream(bytes);
            a_stream.Position = 0;
            BinaryFormatter formatter = new BinaryFormatter();
            // The cast throws InvalidCastException when T does not match the serialized type, so
            // the bytes should come from SerializeObject with the same T.
            o = (T)formatter.Deserialize(a_stream);
            a_stream.Close();
            return o;
        }
        #endregion
    }
}
