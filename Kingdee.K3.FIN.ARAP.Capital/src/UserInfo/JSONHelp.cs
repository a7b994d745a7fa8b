/*
 * Builds JSON object text: addItem keeps pairs in call order, duplicates included, and ToString
 * quotes every key and value as a string.
 */
using System.Collections.Generic;
using System.Text;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 拼接一个 JSON 对象的文本：键和值都是字符串
    /// </summary>
    public class JSONHelp
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public void addItem(string key, string value)
        {
            items.Add(new KeyValuePair<string, string>(key, value));
        }

        public override string ToString()
        {
            StringBuilder json = new StringBuilder("{");
            foreach (KeyValuePair<string, string> item in items)
            {
                // A length above 1 means a pair already follows the brace, so a comma is needed
                // before the next.
                if (json.Length > 1) json.Append(",");
                json.Append(Quote(item.Key)).Append(":").Append(Quote(item.Value));
            }
            return json.Append("}").ToString();
        }

        private static string Quote(string text)
        {
            // Null is written as an empty string; backslashes are doubled before quotes get
            // theirs, so the added escapes are not doubled again.
            return "\"" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
