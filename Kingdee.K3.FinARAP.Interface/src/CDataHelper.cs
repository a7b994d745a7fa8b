/*
 * Looks up display names, tax codes, specs and policies for items and units by building SQL text
 * and running it through one shared AccessFromCom connection. GetDataTable and UpdateData both
 * create that connection on first use and drop it after any failure, so the next call starts a new
 * one. LinkItemName and LinkUnitName first strip their ID arguments to digits, commas, hyphens and
 * spaces with SqlIdList, then copy the first row of a query result into their ref parameters.
 */
using System;
using System.Data;
using System.Linq;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.FinARAP.Interface
{
    public class CDataHelper
    {
        #region 数据库执行

        // 数据连接对象
        static AccessFromCom _objAccess;

        public static DataTable GetDataTable(string strSql)
        {
            DataTable objResult = null;

            try
            {
                if (null == _objAccess)
                {
                    _objAccess = new AccessFromCom();
                }

                objResult = _objAccess.GetDataTable(strSql);
            }
            catch (Exception objEx)
            {
                // The exception is not passed on: the connection is dropped and null is returned,
                // so callers must treat null as a failed query.
                _objAccess = null;
                
            }

            return objResult;
        }

        public static void UpdateData(string strSql)
        {
            try
            {
                if (null == _objAccess)
                    _objAccess = new AccessFromCom();

                _objAccess.UpdateExecute(strSql);
            }
            catch (Exception objEx)
            {
                // On failure the connection is dropped and the error is passed on to the caller.
                _objAccess = null;
                throw;
            }

        }

        // 仅保留数字 ID 列表中允许的字符
        private static string SqlIdList(string value)
        {
            if (value == null)
                return null;
            // For example "12, 34;x" becomes "12, 34". A string with none of these characters
            // comes back empty, not null.
            return new string(value.Where(ch => (ch >= '0' && ch <= '9') || ch == ',' || ch == '-' || ch == ' ').ToArray());
        }


        /// <summary>
        /// 关联物料名称
        /// </summary>
        public static bool LinkItemName(string fItemId, string custId, ref string itemName, ref string taxcode, ref string itemSpec, ref string policy)
        {
            // Three lookups run in order and stop at the first that returns rows: the mapping for
            // the listed customers, then the default mapping stored with FCustomer = 0, then the
            // item master itself.
            fItemId = SqlIdList(fItemId);
            custId = SqlIdList(custId);
            DataTable dt = CDataHelper.GetDataTable(@"SELECT im.FPolicy, ic.FName AS FIcName,ic.FModel, im.FInvMeterName, im.FInvMeterSpec, im.FTaxCode  FROM t_ICItem AS ic LEFT JOIN t_CustMeterialMap AS im " +
                    "ON ic.fItemId = im.FMeterialCode WHERE im.FMeterialCode = " + fItemId + @" AND im.FCustomer IN (" + custId + ")");
            // A null table from a failed query makes this comparison false, so the next lookup is
            // tried.
            if (dt?.Rows.Count > 0)
            {
                itemName = dt.Rows[0]["FInvMeterName"].ToString();
                taxcode = dt.Rows[0]["FTaxCode"].ToString();
                itemSpec = dt.Rows[0]["FInvMeterSpec"].ToString();
                policy = dt.Rows[0]["FPolicy"].ToString();
                return true;
            }

            dt = CDataHelper.GetDataTable(@"SELECT im.FPolicy,ic.FName AS FIcName,ic.FModel, im.FInvMeterName, im.FInvMeterSpec, im.FTaxCode  FROM t_ICItem AS ic LEFT JOIN t_CustMeterialMap AS im " +
                    "ON ic.fItemId = im.FMeterialCode WHERE im.FMeterialCode = " + fItemId + @" AND im.FCustomer = 0");
            if (dt?.Rows.Count > 0)
            {
                itemName = dt.Rows[0]["FInvMeterName"].ToString();
                taxcode = dt.Rows[0]["FTaxCode"].ToString();
                itemSpec = dt.Rows[0]["FInvMeterSpec"].ToString();
                policy = dt.Rows[0]["FPolicy"].ToString();
                return true;
            }

            //从物料档案中获取
            dt = CDataHelper.GetDataTable(@"SELECT im.FPolicy,ic.FName AS FIcName,ic.FModel, im.FInvMeterName, im.FInvMeterSpec, im.FTaxCode  FROM t_ICItem AS ic LEFT JOIN t_CustMeterialMap AS im " +
                    "ON ic.fItemId = im.FMeterialCode WHERE ic.fItemId = " + fItemId);
            // This fallback reads the name and model from t_ICItem. With no mapping row, the
            // left-joined FTaxCode and FPolicy are DBNull and come back as empty strings.
            if (dt?.Rows.Count > 0)
            {
                itemName = dt.Rows[0]["FIcName"].ToString();
                taxcode = dt.Rows[0]["FTaxCode"].ToString();
                itemSpec = dt.Rows[0]["FModel"].ToString();
                policy = dt.Rows[0]["FPolicy"].ToString();
                return true;
            }
            // When the method returns false, the ref arguments keep the values the caller passed
            // in.
            return false;
        }

        public static bool LinkUnitName(string unitId, ref string unitName)
        {
            unitId = SqlIdList(unitId);
            DataTable dt = CDataHelper.GetDataTable(@"SELECT distinct(mu.fItemId),mu.FName, im.FXMLDATA FROM t_ICItem AS ic
                    LEFT JOIN t_MeasureUnit AS mu ON mu.fItemId = ic.FSaleUnitID
                    LEFT JOIN T_ItemMap  AS im ON im.fItemId = ic.FSaleUnitID And im.FItemClassID = 3 
 WHERE mu.fItemId =" + unitId);
            if (dt?.Rows.Count > 0)
            {
                // FXMLDATA is used when it is not empty, otherwise FName. A DBNull FXMLDATA also
                // reads as empty, so FName is used.
                unitName = dt.Rows[0]["FXMLDATA"].ToString() == "" ? dt.Rows[0]["FName"].ToString() : dt.Rows[0]["FXMLDATA"].ToString();
                return true;
            }
            return false;
        }
        #endregion
    }
}
