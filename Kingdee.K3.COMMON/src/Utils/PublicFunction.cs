/*
 * Static helpers for a Windows Forms client. They cover four areas: Win32 window lookup, message
 * display and grid styling; reads and writes of currency, system-profile and period tables; and
 * thin wrappers around COM components. SQL is built by string concatenation, with every user value
 * passed through EscapeSql, and run through a new AccessFromCom object on each call. The COM
 * wrappers all follow one pattern: resolve a ProgID to a Type, create an instance, late-bind a
 * method by name with InvokeMember and an object[] of positional arguments, then release the
 * instance. The static constructor resolves two of these types up front, and WriteLog depends on
 * it. GetCurrentYearAndPeriod calls QueryCurrentYP, which in turn calls GetPeriodStartEnd to fill
 * all four result slots.
 */
using KFO;
using Kingdee.K3.COMMON.DataAccess;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Kingdee.K3.COMMON.Utils
{
    /// <summary>
    /// 公共函数类
    /// </summary>
    public class PublicFunction
    {
        /// <summary>
        /// 查找窗体
        /// </summary>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 查找相应的父窗体
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// 将窗体置前
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 得到前窗体句柄
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// 得到前窗体标题
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern int GetWindowText(IntPtr hwnd, StringBuilder lpString, int cch);

        /// <summary>
        /// 获取窗体类型
        /// </summary>
        /// <returns></returns>
        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder ClassName, int nMaxCount);

        /// <summary>
        /// Used by GetHandleList to walk sibling windows in Z-order, with GW_HWNDFIRST to start and
        /// GW_HWNDNEXT to step.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, int wCmd);
        private const int WS_VISIBLE = 268435456;     //窗体可见
        private const int WS_MINIMIZEBOX = 131072;    //Winows窗体下最小化按钮
        private const int WS_MAXIMIZEBOX = 65536;     //Winows窗体下最大化按钮
        private const int WS_BORDER = 8388608;        //有边框的样式
        private const int GWL_STYLE = (-16);          //接收要设置的属性，GetWindowLong的第二个参数。
        /// <summary>
        /// GW_HWNDFIRST and GW_HWNDNEXT are the two constants the enumeration loop in GetHandleList
        /// passes as wCmd.
        /// </summary>
        private const int GW_HWNDFIRST = 0;           //GetWindow函数中使用，将查找与Hwnd指定的窗口有相同父窗口(或者没有父窗口)的窗口，并根据Z序排序，第一个搜索到的窗口是Z序最高的窗口的句柄，函数返回与Win32函数GetTopWindow相同
        private const int GW_HWNDNEXT = 2;            //GetWindow函数中使用，返回Z序中位于Hwnd指定窗口之下的下一个窗口的句柄。
        private const int SW_HIDE = 0;                //设置窗口显示状态
        private const int SW_SHOW = 5;                //设置窗口显示状态

        /// <summary>
        /// 将焦点设置到相关窗体
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool EndDialog(IntPtr hDlg, out IntPtr nResult);

        /// <summary>
        /// 找到相关窗体的标题
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        private string frmName = string.Empty;

        private List<string> lstFormName = new List<string>();
        #region public function
        //这个类中的公共方法通常为数据库的一些操作

        #region 初始化

        /// <summary>
        /// 构造
        /// </summary>
        static PublicFunction()
        {
            try
            {
                // Both types are resolved once, before any static member of the class is first
                // used. WriteLog creates its instance from typLog and does no lookup of its own.
                // An exception here is rethrown out of the static constructor, so it surfaces as a
                // TypeInitializationException and the class stays unusable for the rest of the
                // AppDomain.
                typCurrency = Util.GetTypeFromProgID("K3CommonDataAccess.CCurrency");
                typLog = Util.GetTypeFromProgID("K3CommonDataAccess.CLog");
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace of the lookup failure.
                throw;
            }
        }

        #endregion

        #region 系统服务提示

        /// <summary>
        /// 系统服务提示
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="Icon"></param>
        public static void ShowMessage(string mes, bool bNormal = true, MessageBoxIcon Icon = MessageBoxIcon.Warning)
        {
            // With bNormal true, a standard modal OK box is shown with the chosen icon. With
            // bNormal false, a K3AlertForm is used instead and the Icon argument is not applied.
            // Both paths take their caption from the same localized string.
            if (bNormal)
            {
                MessageBox.Show(mes, MultiLanguage.LoadKDString("金蝶提示"), MessageBoxButtons.OK, Icon);
            }
            else
            {
                // A new alert form is created for each message, and its minimize box is turned off
                // before Alert is called.
                K3AlertForm alert = new K3AlertForm();
                alert.Text = MultiLanguage.LoadKDString("金蝶提示");
                alert.MinimizeBox = false;
                alert.Alert(mes);
            }
        }

        #endregion

        #region SQL文本转义

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' T-SQL literal; for
            // example O'Neil becomes O''Neil. A null input returns null, and string concatenation
            // treats null as empty, so a null argument ends up as '' in the generated SQL.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region 获取当前币别
        /// <summary>
        /// 获取币别
        /// </summary>
        /// <param name="strType"></param>
        /// <param name="strContext"></param>
        /// <param name="dtCurrency"></param>
        /// <returns></returns>
        public static long GetCurrency(string strType, string strContext, ref DataTable dtCurrency)
        {
            // The method returns 1 once the query has run. When the query throws, the exception
            // propagates, so a caller receives either 1 or an exception.
            long lReturnVal = -1;
            // The caller's table reference is cleared first, so it stays null if the query below
            // throws.
            dtCurrency = null;

            // strWhere stays empty, and every currency is returned, when strType is "0", when
            // strContext is null or empty, or when strType is anything other than "1", "2" or "3".
            // For example, ("2", "USD") yields " and FNumber = 'USD'".
            string strWhere = string.Empty;

            //0:请选择、1：按FCurrencyID、2：按FNumber、3：按FName
            if (strType != "0" && !string.IsNullOrEmpty(strContext))
            {
                if (strType == "1")
                {
                    // Even the ID filter is written as a quoted string literal, so the database
                    // compares FCurrencyID with a text value.
                    strWhere = " and FCurrencyID = '" + EscapeSql(strContext) + "'";
                }
                else if (strType == "2")
                {
                    strWhere = " and FNumber = '" + EscapeSql(strContext) + "'";
                }
                else if (strType == "3")
                {
                    strWhere = " and FName = '" + EscapeSql(strContext) + "'";
                }
            }

            // The fixed condition FCurrencyID <> 0 drops the row with ID 0 from every result. Rows
            // come back in ascending ID order.
            string strSql = @"SELECT FCurrencyID,FNumber,FName,FOperator,FExchangeRate,FScale,FFixRate,FBrNo,FControl,FDeleted,FModifyTime,FSystemType,UUID,FClassTypeID
  FROM t_Currency WHERE FCurrencyID <> 0 " + strWhere + " ORDER BY FCurrencyID";
            AccessFromCom accessCom = null;
            try
            {
                accessCom = new AccessFromCom();
                dtCurrency = accessCom.GetDataTable(strSql);
                lReturnVal = 1;
            }
            catch (Exception)
            {
                lReturnVal = -1;
                throw;
            }
            finally
            {
                // Nulling the local only drops the reference; the same happens in the other
                // database helpers below.
                accessCom = null;
            }

            return lReturnVal;
        }

        #endregion

        #region 错误提示

        #endregion

        #region 私有字段

        private static Type typCurrency = null;
        private static Type typLog = null;
        #endregion
        #endregion

        #region 界面相关

        /// <summary>
        /// 界面统一配色
        /// </summary>
        /// <param name="grid">datagridview控件</param>
        public static void SetGirdStyle(DataGridView grid)
        {
            // The handler is removed before it is added again at the end of the method. This keeps
            // a single subscription when the method runs several times on the same grid, and
            // removing a handler that was never attached does nothing.
            grid.RowPostPaint -= new DataGridViewRowPostPaintEventHandler(Grid_RowPostPaint);
          
            /*设置列标题的样式(列标题的样式与单元格的样式是两个不一样的区域，因此要分别设置，才可以实现对整个网格统一的配色)*/
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            // Column headers and row headers have separate default styles, so each region gets its
            // own style object; setting only the cell style would leave the headers unchanged.
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = Color.FromArgb(216,216,216);
            columnHeaderStyle.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.False;

            /*设置行标题的样式*/
            DataGridViewCellStyle RowHeaderStyle = new DataGridViewCellStyle();
            RowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            RowHeaderStyle.BackColor = Color.FromArgb(216, 216, 216);
            RowHeaderStyle.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            RowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            // The row-header selection colors equal its normal colors, so selecting a row does not
            // change how its header looks.
            RowHeaderStyle.SelectionBackColor = Color.FromArgb(216, 216, 216);
            RowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            RowHeaderStyle.WrapMode = DataGridViewTriState.True;
            // 
            // dataGridView
            //
            grid.BackgroundColor = System.Drawing.Color.FromArgb(243, 245, 247);    //设置 除了网格的区域之外 可以看到背景颜色
            grid.BorderStyle = BorderStyle.None;//整体上下左右都没有线
            // Only vertical lines are drawn between cells, and GridColor makes them white.
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;//单元格 ，这是竖线按列分布
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            grid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            grid.ColumnHeadersHeight = 40;
            // Dock Fill sizes the grid to its parent.
            grid.Dock = DockStyle.Fill;
            grid.GridColor = Color.White;
            grid.Location = new Point(13, 13);
            grid.Margin = new Padding(0);
            grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            grid.RowHeadersDefaultCellStyle = RowHeaderStyle;
            grid.RowTemplate.Height = 23;
            // Users can neither add nor delete rows directly in the grid after styling.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowPostPaint += new DataGridViewRowPostPaintEventHandler(Grid_RowPostPaint);
        }

        /// <summary>
        /// 设置行的奇偶项的颜色
        /// </summary>
        private static void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The sender is cast with as. The handler is only attached by SetGirdStyle, so the
            // sender is the styled grid.
            DataGridView dg = sender as DataGridView;
            // Stripes are chosen by row index: rows 0, 2, 4 are white, and rows 1, 3, 5 use the
            // same color as the grid background. The row header is colored together with the
            // cells. Because the choice follows the index, the stripes stay in place when rows are
            // sorted or removed.
            if (e.RowIndex % 2 == 0)
            {
                dg.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
                dg.Rows[e.RowIndex].HeaderCell.Style.BackColor = Color.White;
            }
            else
            {
                dg.Rows[e.RowIndex].DefaultCellStyle.BackColor =  Color.FromArgb(243, 245, 247);
                dg.Rows[e.RowIndex].HeaderCell.Style.BackColor =  Color.FromArgb(243, 245, 247);
            }
        }

        #endregion

        /// <summary>
        /// 根据类别和Key值获取系统参数值
        /// </summary>
        /// <param name="strCategory"></param>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public static DataTable GetSysProfileValue(string strCategory, string strKey, string strDefaultValue)
        {
            // The result has a single FValue column, and isnull turns a NULL value into an empty
            // string. When no row matches the category and key, the table has zero rows, and the
            // caller has to handle that case.
            DataTable dtProfileValue = null;
            string strSql = @"Select isnull(FValue,'') as FValue From t_SystemProfile Where FCategory ='" + EscapeSql(strCategory) + "' And FKey ='" + EscapeSql(strKey) + "'";

            AccessFromCom accessCOM = null;
            try
            {
                accessCOM = new AccessFromCom();
                dtProfileValue = accessCOM.GetDataTable(strSql);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                accessCOM = null;
            }
            return dtProfileValue;
        }

        /// <summary>
        /// Writes a value as an upsert in one batch: the existing row for the category and key is
        /// updated, or a new row is inserted if none exists. Returns true; on failure the exception
        /// propagates instead of producing false.
        /// </summary>
        public static bool SetSysProfileValue(string strCategory, string strKey, string strValue)
        {
            string strMessage = string.Empty;

            bool bIsSuccess = true;
            // All three user values are escaped wherever they appear. The category and key are
            // written twice, once in the EXISTS test and once in the UPDATE condition.
            string strSql = @"IF Exists(select 1 From t_SystemProfile Where FCategory ='" + EscapeSql(strCategory) + "'  And FKey ='" + EscapeSql(strKey) + "') "
                          + " Begin Update t_SystemProfile Set FValue ='" + EscapeSql(strValue) + "' Where FCategory ='" + EscapeSql(strCategory) + "' And FKey ='"
                          + EscapeSql(strKey) + "' End Else Begin Insert Into t_SystemProfile(FCategory,FKey,FValue)Values('"
                          + EscapeSql(strCategory) + "','" + EscapeSql(strKey) + "','" + EscapeSql(strValue) + "') End";

            AccessFromCom accessCom = null;
            try
            {
                accessCom = new AccessFromCom();
                accessCom.UpdateExecute(strSql);
            }
            catch (Exception)
            {
                bIsSuccess = false;
                throw;
            }
            finally
            {
                accessCom = null;
            }
            return bIsSuccess;
        }

        /// <summary>
        /// Logs through the COM type resolved in the static constructor, passing function ID,
        /// operation code and text in that order. Any exception from creating, invoking or
        /// releasing the object is caught, and a localized warning is shown instead, so the caller
        /// does not see logging failures as exceptions.
        /// </summary>
        public static void WriteLog(string strFuncID, long lOper, string strOper)
        {
            try
            {
                //非完成控件，强烈建议后绑定
                object oLog = Activator.CreateInstance(typLog);

                object[] args = new object[3] { strFuncID, lOper, strOper };
                typLog.InvokeMember("WriteLog", System.Reflection.BindingFlags.InvokeMethod, null, oLog, args);


                Util.ReleaseComObject(oLog);
            }
            catch (System.Exception)
            {
                ShowMessage(MultiLanguage.LoadKDString("记录日志失败!"));
            }
        }

        /// <summary>
        /// Each call creates a fresh CClassLink instance and passes the caller's array as the
        /// positional arguments for DoPushBill. The method's return value is not used.
        /// </summary>
        public static void DoPushBill(object[] args)
        {
            Type type = null;
            object oLink = null;
            try
            {
                //非完成控件，强烈建议后绑定
                type = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");

                oLink = Activator.CreateInstance(type);

                object objRedValue = type.InvokeMember("DoPushBill", System.Reflection.BindingFlags.InvokeMethod, null, oLink, args);

                Util.ReleaseComObject(oLink);
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oLink = null;

                // Clearing args only affects this method's copy of the reference; the caller's
                // array and its contents are unchanged.
                args = null;

            }
        }
        /// <summary>
        /// 按API复合流程-列表下推
        /// </summary>
        /// <param name="args"></param>
        public static void DoSelSpecificBills(object[] args)
        {
            // Uses the same pattern as DoPushBill, but invokes DoSelSpecificBills on a new
            // CClassLink instance.
            Type type = null;
            object oLink = null;
            try
            {
                type = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");

                oLink = Activator.CreateInstance(type);

                object objRedValue = type.InvokeMember("DoSelSpecificBills", System.Reflection.BindingFlags.InvokeMethod, null, oLink, args);

                Util.ReleaseComObject(oLink);
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oLink = null;
                args = null;
            }
        }

        /// <summary>
        /// 检查权限
        /// </summary>
        /// <param name="iGroupID"></param>
        /// <param name="iObjectID"></param>
        /// <param name="iMask"></param>
        /// <returns></returns>
        public static bool CheckRight(int iGroupID, int iObjectID, int iMask)
        {
            // The group, object and mask are boxed as ints in that order. The COM result is
            // unboxed directly as bool, so a result of any other type throws InvalidCastException,
            // which propagates to the caller.
            bool blnIsSuccess = false;

            object oCalss = null;
            Type type = null;

            object[] args = null;

            try
            {
                //非完成控件，强烈建议后绑定
                args = new object[3] { iGroupID, iObjectID, iMask };

                type = Util.GetTypeFromProgID("K3CommonDataAccess.CAccessCheck");

                oCalss = Activator.CreateInstance(type);

                blnIsSuccess = (bool)type.InvokeMember("CheckRight", System.Reflection.BindingFlags.InvokeMethod, null, oCalss, args);

                Util.ReleaseComObject(oCalss);

                return blnIsSuccess;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oCalss = null;

                args = null;

            }
        }

        /// <summary>
        /// 获取当前年与当前期
        /// </summary>
        /// <param name="strCategory">CN:主控参数  GL:总账参数 AR:应收参数 AP:应付参数</param>
        /// <returns>0:当前期; 1:当前年; 2:开始日期; 3:结束日期</returns>
        public static string[] GetCurrentYearAndPeriod(string strCategory)
        {
            // Returns four slots: period, year, start date and end date. An unrecognized category
            // skips every query, and all four entries stay null.
            string[] strReturn = new string[4];

            // Each category maps to its own key names. For example, "GL" reads CurrentPeriod and
            // CurrentYear from t_SystemProfile under category GL.
            switch (strCategory)
            {
                case "CN":
                    QueryCurrentYP(ref strReturn, "CN_CURRENT_PERIOD", "CN_CURRENT_YEAR", strCategory, "t_SystemProfile");
                    break;
                case "GL":
                    QueryCurrentYP(ref strReturn, "CurrentPeriod", "CurrentYear", strCategory, "t_SystemProfile");
                    break;
                case "AR":
                    // AR and AP both read category "ARP" from t_RP_SystemProfile and differ only
                    // in their key names.
                    QueryCurrentYP(ref strReturn, "FARCurPeriod", "FARCurYear", "ARP", "t_RP_SystemProfile");
                    break;
                case "AP":
                    QueryCurrentYP(ref strReturn, "FAPCurPeriod", "FAPCurYear", "ARP", "t_RP_SystemProfile");
                    break;
                default:
                    break;
            }
            return strReturn;
        }
        /// <summary>
        /// 获取当前年与当前期
        /// </summary>
        /// <param name="arrResult"></param>
        /// <param name="strCurrentPeriod"></param>
        /// <param name="strCurrentYear"></param>
        /// <param name="strCategory"></param>
        private static void QueryCurrentYP(ref string[] arrResult, string strCurrentPeriod, string strCurrentYear, string strCategory, string strTableName = "t_SystemProfile")
        {
            DataTable dt = null;
            // A single query fetches both keys. Each row is then matched back to its slot by
            // comparing FKey with the key names, using ordinal, case-sensitive string equality.
            string strSql = "select FKey, FValue from " + strTableName + " where (FKey = '" + EscapeSql(strCurrentPeriod) + "' or FKey = '" + EscapeSql(strCurrentYear) + "')"
                            + " and FCategory ='" + EscapeSql(strCategory) + "';";

            AccessFromCom Accesscom = null;
            try
            {
                Accesscom = new AccessFromCom();
                dt = Accesscom.GetDataTable(strSql);
                // A key with no row leaves its slot null; if duplicate rows exist, the last one
                // read wins.
                foreach (DataRow dr in dt.Rows)
                {
                    if (strCurrentPeriod.Equals(dr["FKey"].ToString()))
                    {
                        arrResult[0] = dr["FValue"].ToString();   //获取当前期
                    }
                    if (strCurrentYear.Equals(dr["FKey"].ToString()))
                    {
                        arrResult[1] = dr["FValue"].ToString();   //获取当前年
                    }
                }

                // The date lookup runs even when the period or year is still null. EscapeSql then
                // makes that value an empty literal, and if no period row matches, slots 2 and 3
                // stay null.
                string[] strDateRange = GetPeriodStartEnd(arrResult[0], arrResult[1]);

                arrResult[2] = strDateRange[0];
                arrResult[3] = strDateRange[1];
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                Accesscom = null;
            }
        }

        /// <summary>
        /// 根据会计年与会计期+会计体系,获取转出会计期的开始日期与结束日期
        /// </summary>
        /// <param name="strPeriod"></param>
        /// <param name="strYear"></param>
        /// <returns></returns>
        public static string[] GetPeriodStartEnd(string strPeriod, string strYear)
        {
            // Returns the start and end dates as strings produced by ToString on the column
            // values. With no matching row both entries are null; with several rows the last row's
            // dates are kept.
            string[] strDateRange = new string[2];

            DataTable dtResult = null;
            string strSql = "select FStartDate, FEndDate from T_PeriodDate where FYear = '" + EscapeSql(strYear) + "' and FPeriod = '" + EscapeSql(strPeriod) + "';";

            AccessFromCom accessCom = null;
            try
            {
                accessCom = new AccessFromCom();
                dtResult = accessCom.GetDataTable(strSql);

                foreach (DataRow drInfo in dtResult.Rows)
                {
                    strDateRange[0] = drInfo["FStartDate"].ToString();
                    strDateRange[1] = drInfo["FEndDate"].ToString();
                }

                return strDateRange;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                accessCom = null;
            }
        }

        /// <summary>
        /// 加锁前调用
        /// </summary>
        /// <param name="lSubSysID"></param>
        /// <param name="sFuncNumber"></param>
        /// <param name="lInterID"></param>
        /// <returns></returns>
        public static int BeginMutex(long lSubSysID, string sFuncNumber, string lInterID)
        {
            // The four arguments are the subsystem ID, function number, interior ID and an error
            // string. InvokeMember writes any by-reference output back into args, not into
            // strError, so the local keeps its empty value. The integer result is unboxed and
            // returned as is.
            int iReturn = -1;
            string strError = "";

            object oNet = null;
            Type type = null;

            object[] args = null;

            try
            {

                //非完成控件，强烈建议后绑定
                args = new object[4] { lSubSysID, sFuncNumber, lInterID, strError };

                type = Util.GetTypeFromProgID("K3CommonDataAccess.CNetControl");

                oNet = Activator.CreateInstance(type);

                // A fresh CNetControl instance is created for each call, so BeginMutex and
                // CommitTask never share a COM object.
                iReturn = (int)type.InvokeMember("BeginMutex", System.Reflection.BindingFlags.InvokeMethod, null, oNet, args);

                Util.ReleaseComObject(oNet);


                return iReturn;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oNet = null;

                args = null;
            }
        }

        /// <summary>
        /// 释放锁
        /// </summary>
        /// <param name="lTaskID"></param>
        /// <returns></returns>
        public static bool CommitTask(long lTaskID)
        {
            // The task ID is passed as the only argument, and the COM result is unboxed as bool. A
            // non-bool result throws InvalidCastException.
            bool blnIsSuccess = false;

            object oNet = null;
            Type type = null;

            object[] args = null;

            try
            {
                //非完成控件，强烈建议后绑定
                args = new object[1] { lTaskID };

                type = Util.GetTypeFromProgID("K3CommonDataAccess.CNetControl");

                oNet = Activator.CreateInstance(type);

                blnIsSuccess = (bool)type.InvokeMember("CommitTask", System.Reflection.BindingFlags.InvokeMethod, null, oNet, args);

                Util.ReleaseComObject(oNet);

                return blnIsSuccess;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oNet = null;

                args = null;
            }
        }

        #region 调用相关程序
        /// <summary>
        /// 弹旧列表函数
        /// </summary>
        /// <param name="iListID"></param>
        /// <param name="strFilter"></param>
        /// <param name="caption"></param>
        public static void InvokeOldList(int iListID, string strFilter, string caption)
        {
            // Passes the list ID, filter text and caption to ViewOldList on a new proxy.
            // Exceptions propagate, and if the call throws, the release on the next lines does not
            // run.
            Type type = null;
            object viewProxy = null;
            try
            {
                type = Util.GetTypeFromProgID("BomViewProxy.cOldList");
                viewProxy = Activator.CreateInstance(type);

                object[] objCS2 = null;
                objCS2 = new object[3] { iListID, strFilter, caption };
                type.InvokeMember("ViewOldList", System.Reflection.BindingFlags.InvokeMethod, null, viewProxy, objCS2);
                Util.ReleaseComObject(viewProxy);
                objCS2 = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 调用往来对账
        /// </summary>
        /// <param name="strRP">判断是应收或者应付</param>
        /// <param name="args"></param>
        public static void LoadARContactCheck(string strRP, object[] args)
        {
            // The exact uppercase values "R" and "P" select the receivable or payable method. Any
            // other value, including lowercase, invokes nothing, but the object is still created
            // and then released.
            Type type = null;
            object oLoad = null;

            try
            {
                type = Util.GetTypeFromProgID("K3SingleDataAccess.CLoadSubApp");
                oLoad = Activator.CreateInstance(type);
                object objReturn = null;

                if (strRP == "R")
                {
                    objReturn = type.InvokeMember("LoadARContactCheck", System.Reflection.BindingFlags.InvokeMethod, null, oLoad, args);
                }
                else if (strRP == "P")
                {
                    objReturn = type.InvokeMember("LoadAPContactCheck", System.Reflection.BindingFlags.InvokeMethod, null, oLoad, args);
                }

                Util.ReleaseComObject(oLoad);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                type = null;
                oLoad = null;

                args = null;
            }
        }

        /// <summary>
        /// 生成计划单
        /// </summary>
        /// <param name="args"></param>
        public static void SCPlanNewBill(object[] args)
        {
            // Uses the shared create, invoke and release pattern, passing the caller's arguments
            // through unchanged. The following wrappers differ only in ProgID and method name.
            try
            {
                Type typeCls;
                object objCls;

                typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");
                objCls = Activator.CreateInstance(typeCls);
                typeCls.InvokeMember("SCPlanNewBill", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 连接js报表
        /// </summary>
        /// <param name="args"></param>
        public static void ConnectViewext(object[] args)
        {
            // Calls ConnectViewext on a new CClassLink instance, with the caller's arguments
            // passed through positionally.
            try
            {
                Type typeCls;
                object objCls;

                typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");
                objCls = Activator.CreateInstance(typeCls);
                typeCls.InvokeMember("ConnectViewext", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 批量审核
        /// </summary>
        /// <param name="args"></param>
        public static void DoBillConfirm(object[] args)
        {
            // Calls DoBillConfirm on a new CFinProxy instance. The result is discarded, and
            // exceptions go back to the caller.
            try
            {
                //非完成控件，强烈建议后绑定
                Type typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");

                object objCls = Activator.CreateInstance(typeCls);

                typeCls.InvokeMember("DoBillConfirm", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 弹KFCommon功能
        /// </summary>
        /// <param name="args"></param>
        public static void ShowBosList(object[] args)
        {
            // Calls ShowBosList on a new CFinProxy instance, with the caller's array as the
            // arguments.
            try
            {
                //非完成控件，强烈建议后绑定
                Type typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");

                object objCls = Activator.CreateInstance(typeCls);

                typeCls.InvokeMember("ShowBosList", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 科目明细表自身钻取 
        /// </summary>
        /// <param name="args"></param>
        public static void ShowBosListEx(object[] args)
        {
            // Calls ShowBosListEx on a new CFinProxy instance; the pattern is the same as
            // ShowBosList.
            try
            {
                Type typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");

                object objCls = Activator.CreateInstance(typeCls);

                typeCls.InvokeMember("ShowBosListEx", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 调用报表
        /// </summary>
        /// <param name="args"></param>
        public static void CallRptbyID(object[] args)
        {
            // Calls CallRptbyID on a new CFinProxy instance, with the caller's arguments passed
            // through unchanged.
            try
            {
                //非完成控件，强烈建议后绑定
                Type typeCls = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");

                object objCls = Activator.CreateInstance(typeCls);

                typeCls.InvokeMember("CallRptbyID", System.Reflection.BindingFlags.InvokeMethod, null, objCls, args);

                Util.ReleaseComObject(objCls);
                args = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 调用BOS单据
        /// </summary>
        /// <param name="iClassTypeID"></param>
        /// <param name="iID"></param>
        public static void CallBosBill(int iClassTypeID, int iID)
        {
            // Boxes the class type ID and record ID as two ints and passes them to CallBosBill on
            // a new CClassLink instance.
            try
            {
                Type type = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");

                object oLink = Activator.CreateInstance(type);

                object[] objParam;

                objParam = new object[2] { iClassTypeID, iID };
                type.InvokeMember("CallBosBill", System.Reflection.BindingFlags.InvokeMethod, null, oLink, objParam);

                Util.ReleaseComObject(oLink);

                objParam = null;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// 获取数据权限
        /// </summary>
        /// <param name="vctTableInfo"></param>
        /// <returns></returns>
        public static Dictionary GetTableAccessSQL(Vector vctTableInfo)
        {
            // The Vector is passed as the only argument, and the result is cast to the Dictionary
            // type imported from KFO. The bare catch also rethrows exceptions that do not derive
            // from System.Exception.
            Dictionary dicReturn = null;
            Type type = null;
            object obj = null;
            try
            {
                type = Util.GetTypeFromProgID("K3CommonDataAccess.CAccessCheck");
                obj = Activator.CreateInstance(type);

                object[] args = new object[1] { vctTableInfo };
                dicReturn = (Dictionary)type.InvokeMember("GetTableAccessSQL", System.Reflection.BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                args = null;

                return dicReturn;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 打开Internet浏览器
        /// </summary>
        /// <param name="strURL"></param>
        /// <param name="bUseDefault"></param>
        public static void OpenInternetBrowser(string strURL, bool bUseDefault = false)
        {
            // With bUseDefault true, the URL goes straight to Process.Start, and the shell's
            // association for it handles the launch. Otherwise the named executable is started
            // with the URL as its argument. Launch errors are shown as a message and not thrown,
            // and the returned Process object is discarded.
            try
            {
                if (bUseDefault)
                {
                    System.Diagnostics.Process.Start(strURL);
                }
                else
                {
                    System.Diagnostics.Process.Start("iexplore", strURL);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }

        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="strBillNo"></param>
        /// <param name="lBillType"></param>
        /// <param name="lUserID"></param>
        /// <param name="vctSendData"></param>
        /// <param name="vctBillData"></param>
        /// <returns></returns>
        public static bool SendEmailInBill(string strBillNo, Int64 lBillType, Int64 lUserID, Vector vctSendData, Vector vctBillData)
        {
            // Passes the bill number, bill type, user ID and two Vectors in that order. The result
            // is unboxed as bool.
            Type type = null;
            object objSend = null;
            try
            {
                type = Util.GetTypeFromProgID("K3CommonDataAccess.CSendService");
                objSend = Activator.CreateInstance(type);

                object[] args = new object[5] { strBillNo, lBillType, lUserID, vctSendData, vctBillData };
                bool blnResult = (bool)type.InvokeMember("SendEmailInBill", System.Reflection.BindingFlags.InvokeMethod, null, objSend, args);

                Util.ReleaseComObject(objSend);
                args = null;

                return blnResult;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 配置执行计划
        /// </summary>
        /// <param name="bOrder"></param>
        /// <param name="bAdmin"></param>
        /// <param name="lkey"></param>
        /// <param name="lServiceID"></param>
        /// <returns></returns>
        public static bool ShowServiceCofig(bool bOrder, bool bAdmin, long lkey, long lServiceID)
        {
            // Passes two flags and two longs to ShowServiceCofig on a new CProfile instance and
            // returns its bool result.
            Type type = null;
            object objSend = null;
            try
            {
                type = Util.GetTypeFromProgID("K3CommonDataAccess.CProfile");
                objSend = Activator.CreateInstance(type);

                object[] args = new object[4] { bOrder, bAdmin, lkey, lServiceID };
                bool blnResult = (bool)type.InvokeMember("ShowServiceCofig", System.Reflection.BindingFlags.InvokeMethod, null, objSend, args);

                Util.ReleaseComObject(objSend);
                args = null;

                return blnResult;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 是否安装EXCEL
        /// </summary>
        /// <returns></returns>
        public static bool blnisExcelInstalled()
        {
            // Only checks whether the ProgID lookup returns a type; no instance is created and no
            // application is started.
            Type type = Util.GetTypeFromProgID("Excel.Application");

            return type != null;
        }

        /// <summary>
        /// 获取编码规则的最大流水号
        /// </summary>
        /// <param name="strTableName">单据表名</param>
        /// <returns></returns>
        public static int GetMaxNum(string strTableName)
        {
            // The table name is passed as the only argument to GetMaxNum, and the result is
            // unboxed as int.
            int iReturn = -1;

            try
            {
                Type type = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");
                object obj = Activator.CreateInstance(type);

                object[] args = new object[1] { strTableName };
                iReturn = (int)type.InvokeMember("GetMaxNum", System.Reflection.BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                args = null;

                return iReturn;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 按编码规则取最大号
        /// </summary>
        /// <param name="strClassID">编码规则ID</param>
        /// <param name="strKey">编码规则主键条件</param>
        /// <param name="blnGetDeleteNo">True——取作废号；False——不取作废号</param>
        /// <param name="blnSave">True——保存；False——不保存</param>
        /// <returns></returns>
        public static string GetThisBillNo(string strClassID, string strKey, bool blnGetDeleteNo, bool blnSave)
        {
            // A null result from the COM call is returned as null, because casting null to string
            // succeeds.
            string strReturn = string.Empty;
            try
            {
                Type type = Util.GetTypeFromProgID("K3CommonDataAccess.CClassLink");
                object obj = Activator.CreateInstance(type);
                // The fourth argument passes blnSave through to the COM method.
                object[] args = new object[4] { strClassID, strKey, blnGetDeleteNo, blnSave };
                strReturn = (string)type.InvokeMember("GetThisBillNo", System.Reflection.BindingFlags.InvokeMethod, null, obj, args);

                Util.ReleaseComObject(obj);
                args = null;

                return strReturn;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 验证单据日期是否有效
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <returns></returns>
        public static bool DateTimeValidate(DateTime dtStart, DateTime dtEnd)
        {
            // TimeSpan.Days truncates toward zero, so only a start that is at least one whole day
            // after the end is rejected. For example, start 10:00 and end 09:00 on the same day
            // give Days 0 and the pair is valid; a start 2 days and 1 hour after the end gives
            // Days 2 and returns false.
            if ((dtStart - dtEnd).Days > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 当前的开始日期控件和结束日期控件初始化时的关联操作
        /// </summary>
        /// <param name="dtStartPicker"></param>
        /// <param name="dtEndPicker"></param>
        /// <param name="bIsStart"></param>
        public static void GetRelativeDateTime(ref DateTimePicker dtStartPicker, ref DateTimePicker dtEndPicker, bool bIsStart = true)
        {
            // When the start falls a whole day or more after the end, the picker not being edited
            // is moved to match the other. For example, start on day 5 and end on day 3 with
            // bIsStart true moves the end to day 5. Both values are then written back to the
            // pickers.
            DateTime dtStart = dtStartPicker.Value;
            DateTime dtEnd = dtEndPicker.Value;

            if (!DateTimeValidate(dtStart, dtEnd))
            {
                if (bIsStart)
                {
                    dtEnd = dtStart;
                }
                else
                {
                    dtStart = dtEnd;
                }
            }
            dtStartPicker.Value = dtStart;
            dtEndPicker.Value = dtEnd;
        }
            



        /// <summary>
        /// 将前台窗体置顶（筛选方案查询使用）
        /// </summary>
        /// <param name="timer">窗体间的定时器</param>
        /// <param name="frmName">目标窗体名称</param>
        public void SetFormFocus(ref Timer timer, string frmName, List<string> lstFormName = null)
        {
            //生成新窗体
            frmWaiting frmWait = new frmWaiting();
            // ShowDialog blocks the caller until the waiting form closes.
            frmWait.ShowDialog();
        }

        /// <summary>
        /// 将前台窗体置顶
        /// </summary>
        public void SetFormFocus()
        {
            // Like the overload above, this one shows the waiting form modally and returns when
            // the form closes.
            frmWaiting frmWait = new frmWaiting();
            frmWait.ShowDialog();
        }



        /// <summary>
        /// 获取标题匹配的窗体列表
        /// </summary>
        /// <param name="Handle"></param>
        /// <param name="frmName"></param>
        /// <param name="lstFormName"></param>
        /// <returns></returns>
        public static List<FromInfo> GetHandleList(IntPtr Handle, string frmName, List<string> lstFormName)
        {
            // Collects visible-title matches among the top-level windows. A window is added once
            // for frmName and again for each list entry its title contains, so one window can
            // appear several times. An empty frmName matches every non-empty title, because
            // IndexOf("") returns 0. A null frmName throws ArgumentNullException, and a null
            // lstFormName throws once the loop reaches the foreach.
            List<FromInfo> chidlList = new List<FromInfo>();
            // The search starts from the window with class name Progman. GW_HWNDFIRST from it
            // returns the topmost window among its siblings, and GW_HWNDNEXT then walks down the
            // Z-order until it returns zero.
            IntPtr chidHwnd = FindWindow("Progman", null);
            for (IntPtr intPtr = GetWindow(chidHwnd, GW_HWNDFIRST); intPtr != IntPtr.Zero; intPtr = GetWindow(intPtr, GW_HWNDNEXT))
            {
                int len = GetWindowTextLength(intPtr);
                // The buffer is sized from the reported title length plus room for the terminator.
                // Its capacity, not the length, is passed as the maximum count.
                StringBuilder name = new StringBuilder(2 * len + 1);
                GetWindowText(intPtr, name, name.Capacity);
                string strName = name.ToString();
                //如果窗口标题包含目标窗体名称
                if (!string.IsNullOrEmpty(strName) && strName.IndexOf(frmName) >= 0)
                {
                    chidlList.Add(new FromInfo(strName, intPtr));
                }

                #region 与筛选查询窗体相关的普通窗体
                foreach (string str in lstFormName)
                {
                    if (!string.IsNullOrEmpty(strName) && strName.IndexOf(str) >= 0)
                    {
                        chidlList.Add(new FromInfo(strName, intPtr));
                    }
                }
                #endregion
            }
            return chidlList;
        }


        #region 显示帮助文件
        /// <summary>
        /// 显示帮助文件（财务应收帮助，不指定主题）
        /// </summary>
        /// <param name="thisControl">帮助文件关联的Control</param>
        public static void ShowHelp(Control thisControl)
        {
            // Uses the ARHelp file with an empty topic.
            ShowHelp(thisControl, "ARHelp", string.Empty);
        }

        /// <summary>
        /// 显示帮助文件
        /// </summary>
        /// <param name="thisControl">帮助文件关联的Control</param>
        /// <param name="chmName">chm文件名</param>
        /// <param name="topicStr">显示的帮助文件主题</param>
        public static void ShowHelp(Control thisControl, string chmName, string topicStr)
        {
            //HelpNavigator.Topic 表示使用帮助主题页的URL标识帮助主题
            var path = Application.StartupPath + "\\" + chmName;
            // The lowercased language picks the file suffix: "cht" gives _cht.chm, "en" gives
            // _eng.chm, and anything else gives plain .chm. For example, chmName ARHelp with
            // language EN opens StartupPath\ARHelp_eng.chm.
            string strLanguage = MultiLanguage.GetLanguage().ToLower();
            switch (strLanguage)
            {
                case "cht":
                    path = path + "_cht.chm";
                    break;
                case "en":
                    path = path + "_eng.chm";
                    break;
                default:
                    path = path + ".chm";
                    break;
            }
            if (System.IO.File.Exists(path))
            {
                // Help is shown only when the file exists; a missing file produces no message.
                Help.ShowHelp(thisControl, path, HelpNavigator.Topic, topicStr);
            }
        }

        #endregion

        #region 根据表名获取单据最大的序号
        /// <summary>
        /// 根据表名获取单据最大的序号
        /// </summary>
        /// <param name="strTableName">数据库表名</param>
        /// <returns></returns>
        public static int GetBillMaxId(string strTableName)
        {
            // Builds a three-statement batch. It declares an output variable, runs the GetICMaxNum
            // procedure with the escaped table name, and selects the result as maxID.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" declare @P1 int ");
            sb.AppendLine(" exec GetICMaxNum '" + EscapeSql(strTableName) + "', @P1 output ");
            sb.AppendLine("select @P1 as maxID");
            AccessFromCom access = null;
            try
            {
                access = new AccessFromCom();
                //取当前表的最大号
                DataTable dt = access.GetDataTable(sb.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Util.DbInt32 is given -1 as its fallback for the maxID value.
                    return Util.DbInt32(dt.Rows[0]["maxID"], -1);
                }
            }
            catch
            {

            }
            finally
            {
                access = null;
            }

            // -1 is returned when the query yields no rows and also when any exception is
            // swallowed above, so a caller cannot tell a failure from a stored value of -1.
            return -1;
        }
        #endregion

        #region 批量设置控件的背景色
        /// <summary>
        /// 批量设置控件的背景色
        /// </summary>
        /// <param name="lstControls">控件集合</param>
        /// <param name="corBack">背景色</param>
        public static void setControlColor(List<Control> lstControls, Color corBack)
        {
            // A null or empty list returns without doing anything. A null element inside the list
            // throws when its BackColor is set.
            if (lstControls == null || lstControls.Count <= 0)
                return;

            foreach (Control cl in lstControls)
            {
                cl.BackColor = corBack;
            }
        }
        #endregion
    }
}
