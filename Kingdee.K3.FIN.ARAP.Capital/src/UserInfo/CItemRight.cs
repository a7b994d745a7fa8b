/*
 * Grants item rights unconditionally: both getters set the inherited mBView flag to true and
 * return it.
 */
namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 保存用户权限 项目管理权限控制
    /// </summary>
    public class CItemRight: CUserRight
    {
        /// <summary>
        /// 编辑权限
        /// </summary>
        public override bool HasEditRight
        {
            get
            {
                // Reading edit rights also writes mBView, so the view flag is true after this
                // call.
                mBView = true ;
                return mBView;
            }
        }
        /// <summary>
        /// 查看权限
        /// </summary>
        public override bool HasViewRight
        {
            get
            {
                mBView = true ;
                return mBView;
            }
        }
    }
}
