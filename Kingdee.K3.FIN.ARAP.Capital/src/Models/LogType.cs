/*
 * Two enums: LogType fixes four explicit operation codes, skipping 4; APCommonTypes holds only
 * BillHeader.
 */
namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// 上机日志的操作类型（与采购付款平台写日志时用的数字一致）
    /// </summary>
    public enum LogType
    {
        START = 1,
        UNMODIFY = 2,
        MODIFY = 3,
        EDIT = 5
    }

    /// <summary>
    /// 应付公共类型
    /// </summary>
    public enum APCommonTypes
    {
        BillHeader
    }
}
