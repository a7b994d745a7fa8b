/*
 * Holds the fixed codes and the process-wide mutable state used by invoicing: operation numbers
 * sent to the tax-control client, small enumerations used when building invoice lines, application
 * credentials, and session flags such as tax-disk initialisation and cached permission results.
 * Every member is static, so all callers in the process share the same values. A login or
 * permission result stored here is therefore seen by later operations until some code overwrites
 * it.
 */
namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 税务开票的常量与运行状态：与税控客户端约定的操作码、云平台与票无忧的应用参数（由XMLHelper从k3FinInvoiceInfo.xml读入）、
    /// 会话状态（税盘是否已初始化、权限检查结果、云平台令牌）
    /// </summary>
    public static class ConstInfo
    {
        /// <summary>
        /// 税控客户端的操作类型：请求报文czlx传其数值，是与客户端约定的协议，不可改号
        /// </summary>
        public enum OperType
        {
            /// <summary>
            /// Numbers are grouped: 1–15 are paper-invoice operations, 21–25 electronic ones, and
            /// 31–32 tax-classification lookups. 16–20 and 26–30 are not defined, so casting such a
            /// number to OperType yields an unnamed value.
            /// </summary>
            OPR_INV_PAPER_INIT = 1,             //纸质开票初始化
            OPR_INV_PAPER_UNINIT = 2,           //开票结束
            OPR_INV_PAPER_MAKE = 3,             //纸质发票开具
            OPR_INV_PAPER_CANCEL = 4,           //纸质发票作废
            OPR_INV_PAPER_QUERY = 5,            //纸质发票查询
            OPR_INV_PAPER_RED_BILLINFO = 6,     //红字信息表
            OPR_INV_PAPER_REDBILL_SEARCH = 7,   //红字信息表查询
            OPR_INV_PAPER_RED_BILLINFO2 = 8,    //红字信息表申请（发票填开方）
            OPR_INV_PAPER_ROLL_QUERY = 9,       //发票卷查询
            OPR_INV_PAPER_ROLL_SET = 10,        //发票卷设置
            OPR_INV_PAPER_TAXCARD_BASE = 11,    //税盘基础信息
            OPR_INV_PAPER_TAXCARD_SPE = 12,     //当前专用发票代码号码
            OPR_INV_PAPER_TAXCARD_NOR = 13,     //当前普通发票代码号码
            OPR_INV_PAPER_PRINT_INV = 14,       //发票打印
            OPR_INV_PAPER_PRINT_LIST = 15,      //清单打印
            OPR_INV_RELECT_MAKE = 21,           //电子发票开具
            OPR_INV_RELECT_MAKE_NEW = 22,       //电子发票开具（数电）
            OPR_INV_RELECT_QUERY = 23,          //电子发票查询
            OPR_INV_RELECT_QUERY_NEW = 24,      //电子发票查询（数电）
            OPR_INV_RELECT_CANCEL_NEW = 25,     //电子发票作废（数电）
            OPR_FUN_GOOD_TAXCODE = 31,          //商品税收分类编码
            OPR_GET_SHORT_TAX_CODE = 32         //税收分类编码简称
        }

        /// <summary>
        /// 返利方式：单行返利、整单返利
        /// </summary>
        public enum RebateType
        {
            /// <summary>
            /// No explicit values are given, so RowRebate is 0 and EntireRebate is 1. Reordering
            /// the members changes their integer values. The same holds for the other three
            /// enumerations below.
            /// </summary>
            RowRebate,
            EntireRebate
        }

        /// <summary>
        /// 返利金额是否含税
        /// </summary>
        public enum RebateAmtType
        {
            IncludeTax,
            ExcludeTax
        }

        /// <summary>
        /// 发票明细的单价显示方式
        /// </summary>
        public enum PriceShowType
        {
            IncludeTax,
            ExcludeTax
        }

        /// <summary>
        /// 发票类型：纸质发票、电子发票
        /// </summary>
        public enum InvoiceType
        {
            PaperInvoice,
            EleInvoice
        }

        //云平台应用（电子发票登录）
        public static string client_id = "";
        /// <summary>
        /// These start as empty strings rather than null, so code that reads them before they are
        /// set gets "" and string comparisons do not throw.
        /// </summary>
        public static string client_secrect = "";
        public static string kingdeeCloudURl = "";
        //票无忧应用（税控客户端签名）
        public static string client_pid = "";
        public static string client_psecrect = "";
        //账套对应的云平台组织
        public static string Tid = "";

        //云平台会话：登录后取得
        public static string access_token = "";
        public static string auth_code = "";
        public static string UserTid = "";

        //当前K3用户内码
        public static string CurUserId = "";

        //开票流水文件（StartupPath下），权限检查时上传
        public static string InvRecordFile = "k3FinInvoiceRecord.txt";

        //红字信息表无原蓝票（折扣类）时的发票代码、号码占位
        public static string AppInfoEmptyInvCode = "000000000000";
        public static string AppInfoEmptyInvNo = "00000000";

        //税盘是否已初始化
        public static bool FTaxDisk = false;
        //是否已设置CA
        public static bool HasSetCA = false;
        //纸票、电票权限（只缓存通过的结果）
        public static bool hasPaperRight = false;
        public static bool hasEleRight = false;
        //开票流水是否已上传
        public static bool hasUploadRecord = false;
        //是否测试账套：测试账套不登录云平台
        public static bool m_isZdyt = false;

        //单价小数位数
        public static int KPriceDecimal = 6;

        //打印状态：[0]打印失败 [1]已打印
        public static string[] const_print_status_New = new string[] { "0", "1" };

        //发票明细列表的列标题
        public static string[] invoice_details_title = new string[]
        {
            "货物或应税劳务、服务名称", "规格型号", "单位", "数量", "单价（不含税）", "金额（不含税）", "税率%", "税额"
        };
    }
}
