/*
 * Defines the numeric IDs used in permission checks: rights group IDs, rights object IDs and
 * access-mask bits, each stored as a public static Int32 field in one of three static classes.
 * Nothing in these classes combines or checks the values; they are plain numbers labelled by the
 * comment beside each one. Because they are static fields rather than const, they are read at run
 * time and are not copied into callers at compile time.
 */
using System;

namespace Kingdee.K3.COMMON.Const
{
    /// <summary>
    /// 权限组定义
    /// </summary>
    public static class CRightsGroupID
    {
        //定义到1024
        public static Int32 AR_SYSTEM = 101;
        public static Int32 AP_SYSTEM = 111;

        public static Int32 SCM_STOCK_OUT = 1090;       //销售出库
        public static Int32 SCRM_STOCK_IN = 1089;       //采购入库
        public static Int32 SCRM_LOGISTICS = 1088;      //采购退货

        public static Int32 Assets_BILL = 4870;        //固定资产交易单
        public static Int32 CN_SYSTEM = 70;        //存货核算
        public static Int32 BASE_SERVICE = 65020;        //服务类型        
        public static Int32 BP_SYSTEM = 72670;        //业务利润      
        public static Int32 BP_REPORT = 72673;        //业务利润报表
        public static Int32 BASE_ITEMINFO = 3;        //物料表
        public static Int32 BP_COSTASSIGN = 72672; //成本分配管理
        public static Int32 BP_KPI = 72671; //KPI 管理
        /// <summary>
        /// 下推操作(采购/销售/物流/费用/合同/委外) = 1024
        /// </summary>
        public static Int32 SUB_OPERATION = 1024;
    }
    /// <summary>
    /// 权限对象定义
    /// </summary>
    public static class CRightsObjectID
    {
        /// <summary>
        /// Object IDs are not unique: 1 is shared by SALES_STOCK_OUT, PURCHASE_RECEIPT and
        /// AP_INVOICE, 3 by SUB_INSTOCK, AR_BILL and AP_BILL, and 4 by PURCHASE_INVOICE,
        /// AR_RECEIVEBILL, AP_PAYMENT and BASE_ITEMINFO. An object ID alone therefore cannot tell
        /// these entries apart.
        /// </summary>
        public static Int32 PURCHASE_RECONCILIATION = 11;   //采购对账单
        public static Int32 SALES_RECONCILIATION = 1000556;   //销售对账单
        public static Int32 SALES_STOCK_OUT = 1;    //销售出库单
        public static Int32 PURCHASE_RECEIPT = 1;   //采购入库单
        public static Int32 SUB_INSTOCK = 3;        //委外入库单        
        public static Int32 SALES_INVOICE = 23;     //销售发票
        public static Int32 PURCHASE_INVOICE = 4;   //采购发票
        public static Int32 SALES_COLLECTION = 1000557; //销售收款单
        public static Int32 PURCHASE_PAYMENT = 12;  //采购付款单
        public static Int32 AR_RECEIVEBILL = 4;     //应收收款单
        public static Int32 CASH_RECEIPT = 1006004; //出纳收款单
        public static Int32 AR_REFUND = 5;          //应收退款单
        public static Int32 AR_BILL = 3;            //应收单
        public static Int32 AP_INVOICE = 1;         //应付发票
        public static Int32 AP_PAYAPPLY = 9;        //付款申请单
        public static Int32 AP_PAYMENT = 4;         //应付付款单
        public static Int32 CASH_PAYMENT = 1006002; //出纳付款单
        public static Int32 AP_BILL = 3;            //应付单

        public static int BASE_SERVICEOBJECT = 0;  //登记客户移动电话        
        public static int BASE_ITEMINFO = 4;          //物料信息表        

        /// <summary>
        /// The BP_ entries are eight-digit numbers that share the leading digits 7067, followed by
        /// a two-digit block from 01 to 04 and a two-digit index within that block.
        /// </summary>
        public static int BP_InsiderPrice=70670102;                    //产品内部价格
        public static int BP_OrderProfitAnalysisReport = 70670404;     //订单利润分析报表
        public static int BP_PrdProfitAnalysisReport = 70670403;       //产品利润分析报表
        public static int BP_ProfitCenterReportItem = 70670103;        //利润中心报表项目
        public static int BP_CostCenterReportItem = 70670104;          //成本中心报表项目
        public static int BP_ProfitCenterReport = 70670401;            //利润中心报表
        public static int BP_CostCenterReport = 70670402;              //成本中心报表
        public static int BP_DutyCenterSystem = 70670101;              //责任中心制度

        public static int BP_AssignStandard = 70670301;              //转配标准
        public static int BP_CostCollect = 70670302;                 //成本归集
        public static int BP_CostAssign = 70670303;                  //成本分配
        public static int BP_KPIEnter = 70670201;                   //KPI录入
        /// <summary>
        /// This field is distinct from CRightsGroupID.SUB_OPERATION (1024) even though both have
        /// the same name, so qualify it with the class name when referring to either.
        /// </summary>
        public static int SUB_OPERATION = 109;                       //下推操作对象ID
    }
    /// <summary>
    /// 权限值定义
    /// </summary>
    public static class CRightsAccessMask
    {
        /// <summary>
        /// Every mask here is a single bit, so masks can be combined with | and tested with &amp;.
        /// For example, MASK_VIEW | MASK_NEW gives 0x00120000, and 0x00120000 &amp; MASK_POST is 0,
        /// so that combination holds no POST bit.
        /// </summary>
        public static Int32 MASK_VIEW = 0x00100000;     //00左边第3个0是查看
        public static Int32 MASK_NEW = 0x00020000;      //00左边第2个0是新建
        public static Int32 MASK_POST = 0x00008000;     //00为审核
        public static Int32 MASK_CONFIRM = 0x00800000;      //确认   与客服分享
        public static Int32 MASK_UNCONFIRM = 0x01000000;    //取消确认
        public static Int32 MASK_EXPORT = 0x00000010;
        /// <summary>
        /// Shares bit 0x02000000 with MASK_ENDORSE, so a mask holding either one also tests
        /// positive for the other.
        /// </summary>
        public static Int32 MASK_PRINT = 0x02000000;
        public static Int32 MASK_VIEW2 = 0x00200000;    //查看
      
        public static Int32 MASK_AMOUNT_VIEW = 0x00000004;    //查看金额
        public static Int32 MASK_CUISHOU = 0x00000040;    //催收查看权限
        public static Int32 MASK_ADJUST = 0x00000080;    //汇兑损益调整
        public static Int32 MASK_FREEZE = 0x00000008;    //核销冻结

        public static Int32 MASK_ENDORSE = 0x02000000;    //背书
        public static Int32 MASK_SERVICE = 0x00000002;    //签收公章

        //业务利润成本分析管理
        public static Int32 MASK_BPIPVIEW = 0x00100000;        //内部价格查看
        /// <summary>
        /// Same bit as MASK_AMOUNT_VIEW (0x00000004).
        /// </summary>
        public static Int32 MASK_BPIPSELECT = 0x00000004;     //选择价格或策略
        public static Int32 MASK_BPIPSETPRICE = 0x00000001;     //定价

        public static Int32 MASK_BPIPDELETE = 0x00010000;     //调价单删除
        public static Int32 MASK_BPIPIMPORT = 0x01000000;     //导入
        public static Int32 MASK_BPIPEXPORT = 0x00004000;     //导出
        public static Int32 MASK_BPIPPRINT = 0x00002000;     //打印

        public static Int32 MASK_BPIPCHECK = 0x04000000;     //审核调价单
        public static Int32 MASK_BPIPUNCHECK = 0x08000000;     //反审核调价单

        public static Int32 MASK_BPIPMODIFY = 0x00400000;     //单据编辑
        public static Int32 MASK_BPIPUNENABLE = 0x00000040;     //停用 
        public static Int32 MASK_BPIPENABLE = 0x20000000;     //启用

        /// <summary>
        /// MASK_VIEW, MASK_BPIPVIEW, this field, MASK_BPREPORTVIEW and MASK_BASEITEMVIEW all use
        /// bit 0x00100000. Likewise, MASK_BPIPMODIFY, MASK_BPCOSTMOD and MASK_BPCOSTMANU all use
        /// 0x00400000.
        /// </summary>
        public static Int32 MASK_BPCOSTVIEW = 0x00100000;     //查看
        public static Int32 MASK_BPCOSTNEW = 0x00020000;     //新建
        public static Int32 MASK_BPCOSTMOD = 0x00400000;     //修改
        public static Int32 MASK_BPCOSTDEL = 0x00010000;     //删除

        public static Int32 MASK_BPCOSTINPUT = 0x01000000;     //导入
        public static Int32 MASK_BPCOSTOUTPUT = 0x00004000;     //导出
        public static Int32 MASK_BPCOSTPRINT = 0x00002000;     //打印

        /// <summary>
        /// Written with four hex digits, yet equal to 0x00000002, the same bit as MASK_SERVICE.
        /// </summary>
        public static Int32 MASK_BPIPAUTO = 0x0002;    //自动计算单价

        public static Int32 MASK_BPCOSTMANU = 0x00400000;    //手工分配

        public static Int32 MASK_BPREPORTVIEW = 0x00100000;     //查看
        public static Int32 MASK_BPREPORTEXPORT = 0x00004000;     //导出
        public static Int32 MASK_BPREPORTPRINT = 0x00002000;     //打印

        public static Int32 MASK_BASEITEMVIEW = 0x00100000;     //物料 基础资料表之物料权限检查

    }
}
