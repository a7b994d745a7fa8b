/*
 * Wraps one log4net logger in static methods for each level. Each method checks that level's
 * enabled flag before writing, so a disabled level costs only that check. The table dumps write
 * one Info line per cell as "column:value". The LogAndMsg overloads log at Error and then show the
 * text in a message box through CCommonHelper. WriteTextLog writes its own daily text file beside
 * the application, and only when the root logger's level is All.
 */
using System;
using System.Data;
using log4net;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Globalization;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    public   class LogHelper
    {
        /// <summary>
        /// In a static initializer, GetCurrentMethod is the type constructor, so DeclaringType is
        /// LogHelper and all output goes to the logger named after this class.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public static void Debug(object message)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(message);
            }
        }
        //显示DataTable数据
        public static void ShowDataTableData(DataTable dtRet)
        {
            // Walks row by row, one Info line per column. An empty table logs nothing. The output
            // matches LogDataTable.
            for (int i = 0; i < dtRet.Rows.Count; i++)
            {
                for (int j = 0; j < dtRet.Columns.Count; j++)
                {
                    Info(dtRet.Columns[j].ColumnName + ":" + dtRet.Rows[i][j].ToString());
                }
            }
        } 
        public static void Debug(object message, Exception ex)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(message, ex);
            }
        }
        public static void DebugFormat(string format, params object[] args)
        {
            // For the Format variants, the check also skips building the formatted string.
            if (Log.IsDebugEnabled)
            {
                Log.DebugFormat(format, args);
            }
        }
        public static void Error(object message)
        {
            if (Log.IsErrorEnabled)
            {
                Log.Error(message);
            }
        }
        public static void Error(object message, Exception ex)
        {
            if (Log.IsErrorEnabled)
            {
                Log.Error(message, ex);
            }
        }
        public static void ErrorFormat(string format, params object[] args)
        {
            if (Log.IsErrorEnabled)
            {
                Log.ErrorFormat(format, args);
            }
        }
        public static void Fatal(object message)
        {
            if (Log.IsFatalEnabled)
            {
                Log.Fatal(message);
            }
        }
        public static void Fatal(object message, Exception ex)
        {
            if (Log.IsFatalEnabled)
            {
                Log.Fatal(message, ex);
            }
        }
        public static void FatalFormat(string format, params object[] args)
        {
            if (Log.IsFatalEnabled)
            {
                Log.FatalFormat(format, args);
            }
        }
        public static void Info(object message)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info(message);
            }
        }
        public static void Info(object message, Exception ex)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info(message, ex);
            }
        }
        public static void InfoFormat(string format, params object[] args)
        {
            if (Log.IsInfoEnabled)
            {
                Log.InfoFormat(format, args);
            }
        }
        public static void Warn(object message)
        {
            if (Log.IsWarnEnabled)
            {
                Log.Warn(message);
            }
        }
        public static void Warn(object message, Exception ex)
        {
            if (Log.IsWarnEnabled)
            {
                Log.Warn(message, ex);
            }
        }
        public static void WarnFormat(string format, params object[] args)
        {
            if (Log.IsWarnEnabled)
            {
                Log.WarnFormat(format, args);
            }
        } 
        /// <summary>
        /// 将List<DataRow> 记录成日志
        /// </summary>
        public static void LogDataRowList(List<DataRow> drLst,DataTable dt)
        {
            // Columns come from dt, and each row is indexed by name, so a row missing one of those
            // columns throws ArgumentException.
            foreach(DataRow dr in drLst)
            {
                foreach(DataColumn dc in dt.Columns)
                {
                    Info(dc.ColumnName + ":" + dr[dc.ColumnName]);
                }
            }
        }
        public static void LogDataTable(DataTable dtRet)
        {
            for (int i = 0; i < dtRet.Rows.Count; i++)
            {
                for (int j = 0; j < dtRet.Columns.Count; j++)
                {
                    Info(dtRet.Columns[j].ColumnName + ":" + dtRet.Rows[i][j].ToString());
                }
            }
        }
        public static void LogAndMsg(RecvConstInfo.RecvOperType operType, string sMsg)
        {
            // operType's text comes first, separated by a space. The same string is logged and
            // then shown.
            string sFullMsg = operType + " " + sMsg;
            LogHelper.Error(sFullMsg);
            CCommonHelper.ShowMessage(sFullMsg);
        }
        public static void LogAndMsg(Exception ex)
        {
            LogHelper.Error(ex);
            // The box shows the full exception text, stack trace included.
            CCommonHelper.ShowMessage(ex.ToString());
        }
        public static void LogAndMsg(RecvConstInfo.RecvOperType operType, Exception ex)
        {
            LogHelper.Error(ex);
            // Here operType is joined to the exception text with no separator.
            CCommonHelper.ShowMessage(operType + ex.ToString());
        }

        public static void WriteTextLog(string action, string strMessage, DateTime time)
        {
            // Returns unless the root level is exactly All, so any other threshold, even Debug,
            // turns this file log off. The cast assumes the default Hierarchy repository.
            if(((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root.Level!=log4net.Core.Level.All)
            {
                return;
            }
            // The folder sits under the application base directory and is created on first use.
            string dir = AppDomain.CurrentDomain.BaseDirectory + "K3ServiceInvoiceLog\\";
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // One file per day, named from the passed time rather than the current clock.
            string logFile = dir + time.ToString("yyyy-MM-dd") + ".System.txt";

            var sBuilder = new StringBuilder();
            // Uses the invariant culture, so the timestamp layout does not depend on machine
            // settings.
            sBuilder.Append("Time:    " + time.ToString(DateTimeFormatInfo.InvariantInfo) + "\r\n");
            sBuilder.Append("Action:  " + action + "\r\n");
            sBuilder.Append("Message: " + strMessage + "\r\n");
            sBuilder.Append("-----------------------------------------------------------\r\n\r\n");

            // Creates the file on the first write and appends afterwards. WriteLine adds one more
            // newline after the block's trailing blank line.
            var file = !File.Exists(logFile) ? File.CreateText(logFile) : File.AppendText(logFile);
            file.WriteLine(sBuilder.ToString());
            file.Close();
        }
    }
}
