namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 用户权限
    /// </summary>
    public class CUserRight
    {
        protected bool mBView;

        /// <summary>
        /// 编辑权限
        /// </summary>
        public virtual bool HasEditRight
        {
            get { return mBView; }
        }

        /// <summary>
        /// 查看权限
        /// </summary>
        public virtual bool HasViewRight
        {
            get { return mBView; }
        }
    }
}
