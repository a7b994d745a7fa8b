/*
 * Holds the description of menu entries and a collection for looking them up. Each CMenuButton
 * records an ID, a key, a caption, a menu type and a parent ID given at construction, plus display
 * settings (shortcut, image key, tooltip, check state) that callers set afterwards.
 * CMenuCollection stores the entries in insertion order and finds them by ID, by key or by a
 * caller-supplied predicate, each lookup scanning the whole list. Two EventArgs types carry a Font
 * value and an int row height value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.MenuSetting
{
    internal class CMenuButton
    {
        #region CMenuButton 构造器

        /// <summary>
        /// parentID defaults to -1, so an entry built without a parent gets -1 rather than the
        /// field's 0 initializer.
        /// </summary>
        public CMenuButton( int id, string key, string name, EnumMenuType type, int parentID = -1 )
        {
            mID = id;
            mKey = key;
            mName = name;
            mType = type;
            mParentID = parentID;
        }

        /// <summary>
        /// Same as the first constructor but also sets the initial check state.
        /// </summary>
        public CMenuButton( int id, string key, string name, EnumMenuType type, int parentID = -1, bool Checked = false )
        {
            mID = id;
            mKey = key;
            mName = name;
            mType = type;
            mParentID = parentID;
            this.bChecked = Checked;
        }

        #endregion

        #region 公用属性

        int mID = 0;
        public int ID
        {
            get { return mID; }
        }

        /// <summary>
        /// Both constructors assign this field, so the 0 initializer is always overwritten, by -1
        /// when no parent is given.
        /// </summary>
        int mParentID = 0;
        public int ParentID
        {
            get { return mParentID; }
        }

        string mKey = "";
        public string Key
        {
            get { return mKey; }
        }

        string mName = "";
        public string Caption
        {
            get { return mName; }
            set { mName = value; }
        }

        EnumMenuType mType;
        public EnumMenuType Type
        {
            get { return mType; }
        }

        bool mUseShortKey = false;
        public bool UseShortKey
        {
            get { return mUseShortKey; }
        }

        /// <summary>
        /// Setting ShortKey also turns on UseShortKey, and nothing in the class turns it back off,
        /// so assigning any value, even Keys.None, marks the entry as having a shortcut.
        /// </summary>
        Keys mShotKey;
        public Keys ShortKey
        {
            get { return mShotKey; }
            set
            {
                mUseShortKey = true;
                mShotKey = value;
            }
        }

        string mImageKey = "";
        public string ImageKey
        {
            get { return mImageKey; }
            set { mImageKey = value; }
        }

        private string toolTipText;
        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; }
        }

        bool bChecked = false;
        public bool Checked
        {
            get { return bChecked; }
            set { bChecked = value; }
        }
        #endregion
    }

    //字体菜单点击事件
    public class FontSetMenuClickedEventArgs : EventArgs
    {
        public System.Drawing.Font NewFont
        {
            get; set;
        }
    }

    //行高设置菜单点击事件
    public class RowHeightSetMenuClickedEventArgs : EventArgs
    {
        public int NewRowHeight
        {
            get; set;
        }
    }

    #region 菜单集
    public class CMenuCollection : System.Collections.CollectionBase
    {
        public System.Collections.Generic.Dictionary<string, ToolStripMenuItem> dicMenuObj = new System.Collections.Generic.Dictionary<string, ToolStripMenuItem>();

        /// <summary>
        /// Entries are appended without checks, so duplicate IDs or keys can coexist; the ID
        /// indexer then returns the first match and FindMenu the last.
        /// </summary>
        internal void Add( CMenuButton cm )
        {
            List.Add( cm );
        }

        /// <summary>
        /// Looks up by the ID value, not by list position; it scans in insertion order and returns
        /// the first match, or null when no entry has that ID.
        /// </summary>
        internal CMenuButton this[int menuID]
        {
            get
            {
                foreach ( CMenuButton cm in List )
                {
                    if ( cm.ID == menuID )
                    {
                        return ( cm );
                    }
                }
                return ( null );
            }
        }

        /// <summary>
        /// 按条件查找菜单项
        /// </summary>
        internal List<CMenuButton> FindMenus( FindXDelegate findFunc )
        {
            List<CMenuButton> lstCMenu = new List<CMenuButton>();
            // The result keeps list order; an empty list comes back when nothing matches.
            foreach ( CMenuButton cm in List )
            {
                if ( findFunc( cm ) )
                {
                    lstCMenu.Add( cm );
                }
            }
            return lstCMenu;
        }

        /// <summary>
        /// 查找菜单项
        /// </summary>
        internal CMenuButton FindMenu( string strKey )
        {
            CMenuButton retMenu = null;
            // The loop does not stop at a match, so with duplicate keys the entry added last is
            // returned, and null when none matches; the comparison is ordinal and case-sensitive.
            foreach ( CMenuButton cm in List )
            {
                if ( strKey == cm.Key )
                {
                    retMenu = cm;
                }
            }

            return retMenu;
        }
    }
    #endregion
}
