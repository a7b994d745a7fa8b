/*
 * Holds the standard Windows WM_CLOSE message identifier as an int constant.
 */
namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 窗口消息
    /// </summary>
    public static class Win32
    {
        public const int WM_CLOSE = 0x10;
    }
}
