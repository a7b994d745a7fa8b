// Stand-in for the accounting client's COM components, found by ProgID: each call is written as one
// `host: Class.Member(args)` line to standard error and kept in HostCalls. The account database is
// the SQLite account of Account.cs: Account.sql (base data and a small set of business rows) runs at
// each start, and rows are added by editing it. The user comes from App.config; translation returns
// the text as given; rights are granted; lookups choose nothing.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace Host
{
    public static class HostCalls
    {
        private static readonly List<string> calls = new List<string>();

        /// <summary>Every call the components received, as `Class.Member(args)`.</summary>
        public static List<string> All
        {
            get { lock (calls) return calls.ToList(); }
        }

        public static void Clear()
        {
            lock (calls) calls.Clear();
        }

        internal static void Log(string member, params object[] args)
        {
            string line = member + "(" + string.Join(", ", args.Select(Show)) + ")";
            lock (calls) calls.Add(line);
            Console.Error.WriteLine("host: " + line);
        }

        private static string Show(object value)
        {
            if (value is byte[])
                return "byte[" + ((byte[])value).Length + "]";
            if (value is Array)
                return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Show)) + "]";
            if (value is KFO.Vector)
            {
                KFO.Vector vector = (KFO.Vector)value;
                return "[" + string.Join(", ", Enumerable.Range(1, vector.Size).Select(i => Show(vector[i]))) + "]";
            }
            return value == null ? "null" : value.ToString();
        }

        internal static string Setting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }

    [ProgId("K3CommonDataAccess.CDataAccess")]
    public class CDataAccess
    {
        public object GetDataSet(object sql)
        {
            HostCalls.Log("CDataAccess.GetDataSet", sql);
            return new ADODB.Recordset(Account.Run(Convert.ToString(sql)));
        }

        public object UpdateExecute(object sql)
        {
            HostCalls.Log("CDataAccess.UpdateExecute", sql);
            Account.Run(Convert.ToString(sql));
            return null;
        }

        /// <summary>The user's saved data (a filter scheme list) under its category and key, in T_USERPROFILE.</summary>
        public void SaveUserProfileForNET(object userId, object category, object key, object data)
        {
            HostCalls.Log("CDataAccess.SaveUserProfileForNET", userId, category, key, data);
            Account.Run("DELETE FROM T_USERPROFILE WHERE FUserID = @p0 AND FCategory = @p1 AND FKey = @p2;"
                + " INSERT INTO T_USERPROFILE (FUserID, FCategory, FKey, FData) VALUES (@p0, @p1, @p2, @p3)", userId, category, key, data);
        }
    }

    [ProgId("K3CommonDataAccess.CSetPropString")]
    public class CSetPropString
    {
        public void SetPropString(object propString)
        {
            HostCalls.Log("CSetPropString.SetPropString", propString);
        }
    }

    [ProgId("K3CommonDataAccess.CCurrLoginInfo")]
    public class CCurrLoginInfo
    {
        public int UserID
        {
            get { return int.Parse(HostCalls.Setting("UserID", "16394")); }
        }

        public string UserName
        {
            get { return HostCalls.Setting("UserName", "administrator"); }
        }

        public string PropString
        {
            get { return string.Empty; }
        }

        public string GetCurrency(object key)
        {
            HostCalls.Log("CCurrLoginInfo.GetCurrency", key);
            return HostCalls.Setting("Currency", "RMB");
        }

        public string GetAcctName()
        {
            return HostCalls.Setting("AcctName", "Demo");
        }
    }

    [ProgId("K3CommonDataAccess.CMultiLanguage")]
    public class CMultiLanguage
    {
        public string LoadKDString(object text, object resName)
        {
            return Convert.ToString(text);
        }

        public string GetLanguage()
        {
            return HostCalls.Setting("Language", "chs");
        }
    }

    [ProgId("K3CommonDataAccess.CFinProxy")]
    public class CFinProxy
    {
        /// <summary>The period's closing balances of the accounts numbered from acctStart to acctEnd, in the currency (0: all).</summary>
        public object GetCurrentBalanceSheet(object currency, object year, object period, object acctStart, object acctEnd)
        {
            HostCalls.Log("CFinProxy.GetCurrentBalanceSheet", currency, year, period, acctStart, acctEnd);
            return new ADODB.Recordset(Account.Run("SELECT a.FNumber, a.FName, SUM(b.FEndBalanceFor) AS FYe, SUM(b.FEndBalance) AS FYeB"
                + " FROM t_Balance b INNER JOIN t_Account a ON a.FAccountID = b.FAccountID WHERE b.FYear = @p1 AND b.FPeriod = @p2"
                + " AND (@p0 = '0' OR b.FCurrencyID = @p0) AND a.FNumber BETWEEN @p3 AND @p4 GROUP BY a.FNumber, a.FName ORDER BY a.FNumber",
                currency, year, period, acctStart, acctEnd));
        }

        /// <summary>
        /// The cash position of the period: one row per cash or bank account and currency (code, name, currency, bank,
        /// bank account, FYe in the currency, FYeB in the local one), each currency's subtotal row after its accounts, then the
        /// total row; currency 0 lists every currency.
        /// </summary>
        public object GetCurrentZjtcbList(object year, object period, object currency)
        {
            HostCalls.Log("CFinProxy.GetCurrentZjtcbList", year, period, currency);
            const string cash = " FROM t_Balance b INNER JOIN t_Account a ON a.FAccountID = b.FAccountID INNER JOIN t_Currency c ON c.FCurrencyID = b.FCurrencyID"
                + " WHERE (a.FIsCash = 1 OR a.FIsBank = 1) AND b.FYear = @p0 AND b.FPeriod = @p1 AND (@p2 = '0' OR b.FCurrencyID = @p2)";
            const string rows = "SELECT a.FNumber AS FKmdm, a.FName AS FKmmc, c.FName AS FBb, a.FBankName AS FYhmc, a.FBankAccount AS FYhzh,"
                + " b.FEndBalanceFor AS FYe, b.FEndBalance AS FYeB, c.FCurrencyID AS FKey, 0 AS FSubtotal" + cash
                + " UNION ALL SELECT '小计', '', c.FName, '', '', SUM(b.FEndBalanceFor), SUM(b.FEndBalance), c.FCurrencyID, 1" + cash + " GROUP BY c.FCurrencyID, c.FName";
            return new ADODB.Recordset(Account.Run("SELECT * FROM (SELECT FKmdm, FKmmc, FBb, FYhmc, FYhzh, FYe, FYeB FROM (" + rows + ") ORDER BY FKey, FSubtotal, FKmdm)"
                + " UNION ALL SELECT '合计', '', '', '', '', SUM(b.FEndBalanceFor), SUM(b.FEndBalance)" + cash, year, period, currency));
        }

        public bool ShowK3Bill(params object[] args)
        {
            HostCalls.Log("CFinProxy.ShowK3Bill", args);
            return true;
        }

        public string LoadUserProfile(object category, object key)
        {
            HostCalls.Log("CFinProxy.LoadUserProfile", category, key);
            DataTable rows = Account.Run("SELECT CAST(FData AS varchar) FROM T_USERPROFILE WHERE FUserID = @p0 AND FCategory = @p1 AND FKey = @p2",
                new CCurrLoginInfo().UserID, category, key);
            return rows.Rows.Count > 0 ? Convert.ToString(rows.Rows[0][0]) : string.Empty;
        }

        public void DoPushOldBill(params object[] args) { HostCalls.Log("CFinProxy.DoPushOldBill", args); }
        public void DoBillConfirm(params object[] args) { HostCalls.Log("CFinProxy.DoBillConfirm", args); }
        public void ShowBosList(params object[] args) { HostCalls.Log("CFinProxy.ShowBosList", args); }
        public void ShowBosListEx(params object[] args) { HostCalls.Log("CFinProxy.ShowBosListEx", args); }
        public void CallRptbyID(params object[] args) { HostCalls.Log("CFinProxy.CallRptbyID", args); }
    }

    [ProgId("K3CommonDataAccess.CClassLink")]
    public class CClassLink
    {
        public void DoPushBill(params object[] args) { HostCalls.Log("CClassLink.DoPushBill", args); }
        public void DoSelSpecificBills(params object[] args) { HostCalls.Log("CClassLink.DoSelSpecificBills", args); }
        public void SCPlanNewBill(params object[] args) { HostCalls.Log("CClassLink.SCPlanNewBill", args); }
        public void ConnectViewext(params object[] args) { HostCalls.Log("CClassLink.ConnectViewext", args); }
        public void CallBosBill(object classTypeId, object id) { HostCalls.Log("CClassLink.CallBosBill", classTypeId, id); }

        public int GetMaxNum(object table)
        {
            HostCalls.Log("CClassLink.GetMaxNum", table);
            return 1;
        }

        public string GetThisBillNo(object classId, object key, object getDeleted, object save)
        {
            HostCalls.Log("CClassLink.GetThisBillNo", classId, key, getDeleted, save);
            return string.Empty;
        }
    }

    [ProgId("K3CommonDataAccess.CAccessCheck")]
    public class CAccessCheck
    {
        public bool CheckRight(object groupId, object objectId, object mask)
        {
            HostCalls.Log("CAccessCheck.CheckRight", groupId, objectId, mask);
            return true;
        }

        /// <summary>No data restriction: an empty From and Where.</summary>
        public KFO.Dictionary GetTableAccessSQL(object tables)
        {
            HostCalls.Log("CAccessCheck.GetTableAccessSQL", tables);
            KFO.Dictionary result = new KFO.DictionaryClass();
            result["From"] = string.Empty;
            result["Where"] = string.Empty;
            return result;
        }
    }

    [ProgId("K3CommonDataAccess.CNetControl")]
    public class CNetControl
    {
        private static int lastTask;

        public int BeginMutex(object subSystemId, object funcNumber, object interId, object error)
        {
            HostCalls.Log("CNetControl.BeginMutex", subSystemId, funcNumber, interId);
            return ++lastTask;
        }

        public bool CommitTask(object taskId)
        {
            HostCalls.Log("CNetControl.CommitTask", taskId);
            return true;
        }
    }

    [ProgId("K3CommonDataAccess.CLog")]
    public class CLog
    {
        public void WriteLog(object funcId, object operation, object text)
        {
            HostCalls.Log("CLog.WriteLog", funcId, operation, text);
        }
    }

    [ProgId("K3CommonDataAccess.CCurrency")]
    public class CCurrency
    {
    }

    [ProgId("K3CommonDataAccess.CSendService")]
    public class CSendService
    {
        public bool SendEmailInBill(object billNo, object billType, object userId, object sendData, object billData)
        {
            HostCalls.Log("CSendService.SendEmailInBill", billNo, billType, userId, sendData, billData);
            return true;
        }
    }

    [ProgId("K3CommonDataAccess.CProfile")]
    public class CProfile
    {
        public bool ShowServiceCofig(object order, object admin, object key, object serviceId)
        {
            HostCalls.Log("CProfile.ShowServiceCofig", order, admin, key, serviceId);
            return true;
        }
    }

    /// <summary>The base-data lookup dialog: it is shown and nothing is chosen.</summary>
    public class LookUp
    {
        public void SetFilter(object filter) { HostCalls.Log(GetType().Name + ".SetFilter", filter); }
        public void SetTypeID(object lookupId, object typeId) { HostCalls.Log(GetType().Name + ".SetTypeID", lookupId, typeId); }
        public void SetMultiSlt(object multi) { HostCalls.Log(GetType().Name + ".SetMultiSlt", multi); }
        public void Show(object caption) { HostCalls.Log(GetType().Name + ".Show", caption); }

        public string GetReturns()
        {
            return string.Empty;
        }
    }

    [ProgId("K3CommonDataAccess.CBOMView")]
    public class CBOMView : LookUp
    {
        public string LookUpClassUnit(object filter, object groupId)
        {
            HostCalls.Log("CBOMView.LookUpClassUnit", filter, groupId);
            return string.Empty;
        }
    }

    [ProgId("K3CommonDataAccess.COldBillView")]
    public class COldBillView : LookUp
    {
    }

    [ProgId("K3CommonDataAccess.CPrdGrpSelector")]
    public class CPrdGrpSelector : LookUp
    {
    }

    [ProgId("BomViewProxy.cOldList")]
    public class cOldList
    {
        public void ViewOldList(object listId, object filter, object caption)
        {
            HostCalls.Log("cOldList.ViewOldList", listId, filter, caption);
        }
    }

    [ProgId("K3SingleDataAccess.CLoadSubApp")]
    public class CLoadSubApp
    {
        public void LoadARContactCheck(params object[] args) { HostCalls.Log("CLoadSubApp.LoadARContactCheck", args); }
        public void LoadAPContactCheck(params object[] args) { HostCalls.Log("CLoadSubApp.LoadAPContactCheck", args); }
    }
}
