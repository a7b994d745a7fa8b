/*
 * Wraps one late-bound COM class, resolved from the ProgID K3CommonDataAccess.CFinProxy, behind
 * static methods for finance queries, bill display, user filter profiles and bill pushing. Each
 * method creates a fresh instance, packs its arguments into an object array, calls the named COM
 * method through InvokeMember, passes the instance to Util.ReleaseComObject and casts the result
 * to the type the caller expects. No COM instance is kept between calls. Only the resolved Type is
 * shared.
 */
using System;
using ADODB;
using System.Reflection;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.COMMON.BusinessProxy
{
    public class FINProxy
    {
        /// <summary>
        /// Resolved once by the static constructor and reused by every method except DoPushOldBill,
        /// which resolves its own copy.
        /// </summary>
        static Type typFIN;
       
        /// <summary>
        /// If the ProgID lookup throws, the exception escapes the static constructor, so the
        /// runtime reports a TypeInitializationException on this and every later use of FINProxy.
        /// </summary>
        static FINProxy()
        {
            try
            {
                typFIN = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        //获取当前资产负债表

        public static Recordset GetCurrentBalanceSheet(string strCurrencyID, string strYear, string strPeriod, string strAcctStart, string strAcctEnd)
        {
            try
            {
                object obj = Activator.CreateInstance(typFIN);
                object[] args = new object[] {strCurrencyID, strYear, strPeriod, strAcctStart, strAcctEnd };
                object oRecordSet= typFIN.InvokeMember("GetCurrentBalanceSheet", BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                // This is a reference cast, so a null result comes back as null, and a result that
                // is not a Recordset throws InvalidCastException.
                return (Recordset)oRecordSet;                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Recordset GetCurrentZjtcbList(string strCurrencyID, string strYear, string strPeriod)
        {
            try
            {
                object obj = Activator.CreateInstance(typFIN);
                // The COM method receives year, then period, then currency, which differs from
                // this method's parameter order; callers keep the C# order and this array does the
                // reordering.
                object[] args = new object[] { strYear, strPeriod, strCurrencyID};
                object oRecordSet = typFIN.InvokeMember("GetCurrentZjtcbList", BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                return (Recordset)oRecordSet;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 显示财务单据
        /// </summary>
        /// <param name="args">参数：
        ///     args[0]-财务模块，如：给应收核销记录使用的是系统标识definitionlist.field.add(4, "AR");
        ///     args[1]-业务对象内码ID，该业务对象已经在基础资料中定义，基础资料的内码ID
        ///     args[2]-单据FID，如应收核销记录的内码ID
        /// </param>
        /// <returns></returns>



        public static bool ShowK3Bill(object[] args)
        {
            try
            {
                object obj = Activator.CreateInstance(typFIN);
                object oResult = typFIN.InvokeMember("ShowK3Bill", BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                // This is an unboxing cast, so a null or non-bool result throws instead of
                // returning false.
                return (bool)oResult;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 读取用户过滤方案
        /// </summary>
        /// <param name="strCategory"></param>
        /// <param name="strKey">过滤项，保存过滤条件名称的字段名</param>
        /// <returns></returns>
        public static string LoadUserProfile(string strCategory, string strKey)
        {
            try
            {
                object obj = Activator.CreateInstance(typFIN);
                object[] args = new object[] { strCategory, strKey};
                object oResult= typFIN.InvokeMember("LoadUserProfile", BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                // A null result from the COM method is returned as null.
                return (string)oResult;                
            }
            catch (Exception)
            {
                throw;
            }
        }

        ///<summary>
        ///把check中断的单据继续往下传
        ///DoPushOldBill arrArgs       :="3","":"",TempTable, curadoid]:"", true], NoticeBatch]
        ///return None
        /// </summary>
        public static void DoPushOldBill(object[] args)
        {
            Type typFin = null;
            object objFin = null;
            try
            {
                // Looks the ProgID up again on each call rather than using typFIN, and the COM
                // method's return value is not used.
                typFin = Util.GetTypeFromProgID("K3CommonDataAccess.CFinProxy");
                objFin = Activator.CreateInstance(typFin);
                object oRecordSet = typFin.InvokeMember("DoPushOldBill", BindingFlags.InvokeMethod, null, objFin, args);
                Util.ReleaseComObject(objFin);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                typFin = null;
                objFin = null;
                // Resets only local variables and the parameter; the caller's array and its
                // contents are left as they were.
                args = null;
            }

        }
    }
}
