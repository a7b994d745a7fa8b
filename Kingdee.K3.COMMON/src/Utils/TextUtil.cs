/*
 * String helpers: one doubles single quotes, and the other formats decimals with a chosen number
 * of digits.
 */
using System;

namespace Kingdee.K3.COMMON.Utils
{
    public class TextUtil
    {
         /// <summary> 
        /// 替换字符串中的非法字符 
        /// </summary> 
        public static string ReplaceSqlBadChar(string value)
        {
            // For example, it's becomes it''s, and a null value throws NullReferenceException.
            return value.Replace("'", "''");

        }

        public static string DecimalFormat(decimal dValue, int iDigit)
        {
            try
            {
                // With iDigit 2, 1234.5 gives 1,234.50 under an en-US culture. If formatting
                // throws, the plain ToString result is returned instead.
                return string.Format("{0:N" + iDigit + "}", dValue);
            }
            catch
            {
                return dValue.ToString();
            }

        }

    }
}
