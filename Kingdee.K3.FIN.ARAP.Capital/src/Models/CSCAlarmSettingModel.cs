/*
 * Each instance is one alarm row for receivables or payables, holding group, days, warning colour
 * and expiry colour. The same class saves and loads the whole set of rows for one flag in
 * t_ar_scalarmsetting. Saving replaces the set: every row for the flag is deleted, then each item
 * is inserted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.COMMON.Utils;
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class CSCAlarmSettingModel
    {
        #region 变量
        //应收/应付类型
        public string strRP = "R";
        //组别
        public string strGroup = string.Empty;
        //天数
        public int intDays = 0;
        //预警色
        public int intColor = 0;
        //过期色
        public int intExpire = 0;
        #endregion

        #region 查询方法
        public long lngSaveAlarmSetting(string strRPFlag,List<CSCAlarmSettingModel> lstAlarmSetting)
        {
            long result = -1;
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                //删除t_ar_scalarmsetting
                clsCOM.UpdateExecute("delete from t_ar_scalarmsetting where FRP='" + CPublicModel.SqlEscape(strRPFlag) + "'");

                if(lstAlarmSetting.Count > 0)
                {
                    for (int i = 0; i < lstAlarmSetting.Count; i++)
                    {
                        StringBuilder sbSQLPlus = new StringBuilder();
                        sbSQLPlus.AppendFormat("insert into t_ar_scalarmsetting (FRP,FGroupName,FDays,FColor,FExpire) values('{0}','{1}',{2},{3},{4})",
                            CPublicModel.SqlEscape(lstAlarmSetting[i].strRP), CPublicModel.SqlEscape(lstAlarmSetting[i].strGroup), lstAlarmSetting[i].intDays, lstAlarmSetting[i].intColor, lstAlarmSetting[i].intExpire);
                        clsCOM.UpdateExecute(sbSQLPlus.ToString());
                        sbSQLPlus = null;
                    }
                }

                result = 1;
            }
            catch (Exception ex)
            {
                result = -1;
                // On any failure the result is -1 and the exception text is shown as a warning.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsCOM = null;
                
            }
            return result;
        }

        public long lngGetAlarmSettingData(string strRPFlag, ref DataTable dtResult)
        {
            long result = -1;
            dtResult = null;

            // Returns 1 with the rows (possibly none), or -1 on an exception, without a message.
            // dtResult is null when the query throws.
            string strSQL = "select FRP,FGroupName,FDays,FColor,FExpire from t_ar_scalarmsetting where FRP='" + CPublicModel.SqlEscape(strRPFlag) + "'";
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                dtResult = clsCOM.GetDataTable(strSQL);

                result = 1;
            }
            catch (Exception)
            {
                result = -1;
            }
            finally
            {
                clsCOM = null;
            }
            return result;
        }

        #endregion
    }
}
