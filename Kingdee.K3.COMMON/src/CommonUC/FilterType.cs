/*
 * Lists the value types a filter can use, each with a fixed integer code starting at 1.
 */
namespace Kingdee.K3.COMMON.CommonUC
{
    public enum FilterType
    {
        EnuString = 1,
        EnuInt = 2,
        EnuBaseData = 3,
        EnuBool = 4,
        EnuDatetime = 5,
    }
}
