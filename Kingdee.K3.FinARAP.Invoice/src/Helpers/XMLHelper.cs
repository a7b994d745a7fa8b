/*
 * Loads the named XML file from the folder this assembly was loaded from and copies six direct
 * children of its root into static ConstInfo fields. A missing element gives an empty string, but
 * a missing or malformed file throws from Load.
 */
using System;
using System.IO;
using System.Xml;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 读取税务开票配置文件（与本程序集同目录）到ConstInfo
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// 读取配置：云平台与票无忧的应用参数、账套对应的云平台组织
        /// </summary>
        public void getXMLData(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            //按程序集的原位置找（宿主可能加载的是影子副本）
            doc.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(XMLHelper).Assembly.CodeBase).LocalPath), fileName));
            XmlElement root = doc.DocumentElement;
            ConstInfo.client_id = getValue(root, "client_id");
            ConstInfo.client_secrect = getValue(root, "client_secrect");
            ConstInfo.kingdeeCloudURl = getValue(root, "kingdeeCloudURl");
            ConstInfo.client_pid = getValue(root, "client_pid");
            ConstInfo.client_psecrect = getValue(root, "client_psecrect");
            ConstInfo.Tid = getValue(root, "Tid");
        }

        private static string getValue(XmlElement root, string name)
        {
            // A bare name matches only a direct child of the root element. For example,
            // <config><Tid> 7 </Tid></config> yields "7" after Trim.
            XmlNode node = root.SelectSingleNode(name);
            return node == null ? "" : node.InnerText.Trim();
        }
    }
}
