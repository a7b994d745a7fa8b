// Stand-in for the tax-control client ("票无忧", a device program the invoicing part talks to with JSON).
// No device is here: each operation, keyed by the `czlx` code of the request (the values of invoicing's
// ConstInfo.OperType), answers its success code and empty data. Every request is kept in Requests
// and written as one `taxclient: {json}` line to standard error.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace TaxClient
{
    public class PwyClient
    {
        private static readonly List<string> requests = new List<string>();

        /// <summary>The success reply of each operation, by its code.</summary>
        private static readonly Dictionary<string, string> replies = new Dictionary<string, string>
        {
            { "1", "{\"errcode\":\"0\",\"description\":\"\"}" },                               // 纸票初始化
            { "2", "{\"errcode\":\"0\",\"description\":\"\"}" },                               // 纸票结束
            { "3", "{\"errcode\":\"0\",\"description\":\"\",\"lists\":[]}" },                  // 纸票开具
            { "4", "{\"errcode\":\"6011\",\"description\":\"\"}" },                            // 纸票作废
            { "5", "{\"errcode\":\"7011\",\"description\":\"\",\"sjd\":{\"items\":[]}}" },     // 纸票查询
            { "6", "{\"errcode\":\"0000\",\"description\":\"\",\"sjd\":{}}" },                 // 红字信息表
            { "7", "{\"errcode\":\"0000\",\"description\":\"\",\"lists\":[]}" },               // 红字信息表查询
            { "8", "{\"errcode\":\"0000\",\"description\":\"\",\"sjd\":{}}" },                 // 红字信息表申请
            { "9", "{\"errcode\":\"0000\",\"description\":\"\",\"lists\":[]}" },               // 发票卷查询
            { "10", "{\"errcode\":\"0\",\"description\":\"\"}" },                              // 发票卷设置
            { "11", "{\"errcode\":\"0\",\"description\":\"\",\"sjd\":{}}" },                   // 税盘基础信息
            { "12", "{\"errcode\":\"0\",\"description\":\"\",\"sjd\":{}}" },                   // 专票代码号码
            { "13", "{\"errcode\":\"0\",\"description\":\"\",\"sjd\":{}}" },                   // 普票代码号码
            { "14", "{\"errcode\":\"5011\",\"description\":\"\"}" },                           // 发票打印
            { "15", "{\"errcode\":\"5011\",\"description\":\"\"}" },                           // 清单打印
            { "21", "{\"errcode\":\"0000\",\"description\":\"\",\"data\":{}}" },               // 电票开具
            { "22", "{\"errcode\":\"0000\",\"description\":\"\",\"data\":{}}" },               // 电票开具(数电)
            { "23", "{\"errcode\":\"0000\",\"description\":\"\",\"invoice\":{}}" },            // 电票查询
            { "24", "{\"errcode\":\"0000\",\"description\":\"\",\"invoice\":{}}" },            // 电票查询(数电)
            { "25", "{\"errcode\":\"0000\",\"description\":\"\",\"data\":{}}" },               // 电票作废(数电)
            { "31", "{\"errcode\":\"0000\",\"description\":\"\",\"nodes\":[]}" },              // 税收分类编码
            { "32", "{\"errcode\":\"0000\",\"description\":\"\",\"ssflbms\":[]}" },            // 税收分类简称
        };

        /// <summary>Every request received, as sent.</summary>
        public static List<string> Requests
        {
            get { lock (requests) return new List<string>(requests); }
        }

        public static void Clear()
        {
            lock (requests) requests.Clear();
        }

        public int requestData(string json, out string outJson)
        {
            lock (requests) requests.Add(json);
            Console.Error.WriteLine("taxclient: " + json);
            string czlx = (string)JObject.Parse(json)["czlx"] ?? "";
            if (!replies.TryGetValue(czlx, out outJson))
                outJson = "{\"errcode\":\"9999\",\"description\":\"不支持的操作：" + czlx + "\"}";
            return 0;
        }
    }
}
