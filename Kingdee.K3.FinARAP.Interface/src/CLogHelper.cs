/*
 * Appends one block per call, holding the time, action and message, to a text log in a folder
 * under the application base directory, and creates the folder if it is missing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Kingdee.K3.FinARAP.Interface
{
    public class CLogHelper
    {
        public static void WriteTextLog(string action, string strMessage, DateTime time)
        {
            #region 创建文件路径
            String cSubPath = AppDomain.CurrentDomain.BaseDirectory + @"K3ServiceInvoiceRemarkPluginLog\";
            if (!Directory.Exists(cSubPath))
            {
                Directory.CreateDirectory(cSubPath);
            }
            // There is one file per calendar day of the passed time, so all calls with the same
            // date write to the same file.
            string cFilePath = cSubPath + time.ToString("yyyy-MM-dd") + ".System.txt";
            #endregion
            StringBuilder sb = new StringBuilder();
            sb.Append("Time:    " + time.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n");
            sb.Append("Action:  " + action + "\r\n");
            sb.Append("Message: " + strMessage + "\r\n");
            sb.Append("-----------------------------------------------------------\r\n\r\n");

            // AppendText also creates a missing file, so both branches append. WriteLine adds one
            // more line break after the block's own.
            StreamWriter writer = !File.Exists(cFilePath) ? File.CreateText(cFilePath) : File.AppendText(cFilePath);
            writer.WriteLine(sb.ToString());
            writer.Close();
        }
    }
}
