/*
 * Supplies two pieces used to sign requests: the current Unix time in whole seconds as text, and
 * the MD5 digest of UTF-8 text as lowercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Kingdee.K3.FinARAP.Invoice.Helpers
{
    /// <summary>
    /// 税控客户端身份认证的签名：时间戳与MD5
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// 当前Unix时间戳（秒）
        /// </summary>
        public static string TS
        {
            // The cast to long drops the fraction instead of rounding it, so 1.9 seconds after the
            // epoch gives "1".
            get { return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(); }
        }

        /// <summary>
        /// UTF-8文本的MD5，32位小写十六进制
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    // "x2" writes each byte as two lowercase hex digits, so the 16-byte hash
                    // always gives a 32-character string. A null text throws earlier, in GetBytes.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
