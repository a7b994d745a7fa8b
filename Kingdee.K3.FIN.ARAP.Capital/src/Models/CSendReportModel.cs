/*
 * Reads the send records of one bill type, optionally limited to one supplier, and returns them
 * newest first with their attachment column. Records that repeat the same send date, supplier,
 * name, email, phone and note are collapsed to the one with the smallest FId. A single SQL batch
 * does the work through a temporary table.
 */
using System;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.DataAccess;
using System.Data;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class CSendReportModel
    {

        /// <summary>
        /// 获取发送记录
        /// </summary>
        /// <param name="strBillType"></param>
        /// <param name="strSupplyId"></param>
        /// <param name="dtResult"></param>
        /// <returns></returns>
        public long lngGetSendReportData(string strBillType, string strSupplyId, ref DataTable dtResult)
        {
            long lngRes = -1;
            dtResult = null;
            string strSQL = string.Empty;
            AccessFromCom ACommon = null;
            try
            {                
                ACommon = new AccessFromCom();           
                //最近一次同样的数据只显示最后一次的就行了;
                strSQL = @"set nocount on 
                     create table #tmp3(FId int,FSendDate datetime,FSupplyID int,FSupplyName nvarchar(100),FEmail nvarchar(100),FPhone nvarchar(50),FSendNote nvarchar(1000))
                      insert into #tmp3(FId,FSendDate,FSupplyID,FSupplyName,FEmail,FPhone,FSendNote) 
                    select min(FId),FSendDate,FSupplyID,FSupplyName,FEmail,FPhone,FSendNote from dbo.t_ar_SendReport where FBillType ={0}{1} group by  FSendDate,FSupplyID,FSupplyName,FEmail,FPhone,FSendNote
                    select b.FId,b.FSendDate,b.FSupplyID,b.FSupplyName,b.FEmail,b.FPhone,b.FSendNote,b.FAttachment from #tmp3 a
                     inner join t_ar_SendReport b on a.FId =b.FId and FBillType ={0} order by b.FSendDate desc
                     drop table #tmp3";
                // Both IDs go through long.Parse before being inlined, so a non-numeric bill type
                // or supplier throws before any SQL runs. For example, strBillType "3" and
                // strSupplyId "12" give FBillType =3 and FSupplyID =12, while an empty supplier
                // drops that filter.
                strSQL = string.Format(strSQL, long.Parse(strBillType),
                    string.IsNullOrEmpty(strSupplyId) ? string.Empty : " and FSupplyID =" + long.Parse(strSupplyId));
                // dtResult stays null unless the query returns, and any exception is rethrown to
                // the caller, so 1 comes back only on success.
                dtResult = ACommon.GetDataTable(strSQL);
                lngRes = 1;
            }
            catch (Exception exp)
            {
                lngRes = -1;
                throw exp;
            }
            finally
            {
                ACommon = null;
            }
            return lngRes;
        }
    }
}
