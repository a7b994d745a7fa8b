/*
 * Serializable holder for one user's personalization scheme settings. The constructor turns both
 * automatic flags off, and [Serializable] lets Util.SerializeObject turn an instance into bytes.
 */
using System;

namespace Kingdee.K3.COMMON.CommonUC
{
    [Serializable]
    public class UserProfileModel
    {
        public object upModel; /*UserProfile对象都存储在公共参数表里*/
        public bool isDefaultScheme;/*是否默认方案*/
        public string SchemeName; /*方案名称*/
        public string SchemeKey;/*方案key*/
        public string SchemeCategory;/*当期受限当期或者账表*/
        public int UserID;/*用户ID*/
        public bool AutoSave; /*保存方案信息之前自动保存上一个打开的个性化方案信息*/
        public bool AutoIn;/*自动切换或者打开个性化方案*/
        public UserProfileModel()
        {
            this.AutoSave = false;
            this.AutoIn = false;
        }
    }
}
