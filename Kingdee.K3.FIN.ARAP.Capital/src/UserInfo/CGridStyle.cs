/*
 * Keeps one user's column layout for one grid type. On construction the derived class adds its
 * default columns to mGridHead. Rows saved for this user and grid type in t_ar_platformstyle then
 * overwrite the width, visibility and order of columns with matching keys, and the list is sorted
 * by order. Callers change columns through UpdateOneColSet and save them with ExeBatchUpdateSQL,
 * which replaces the stored rows. GetDefaultColSet runs inside the base constructor, before any
 * derived constructor body, so overrides must not depend on state set there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.FIN.ARAP.Capital.Models;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    public abstract class CGridStyle
    {
        /// <summary>
        /// Set before GetColSet runs, because both loading and saving filter stored rows by this
        /// user ID.
        /// </summary>
        protected int mUserID;
        protected abstract ColStyleType GridHeadType
        {
            get;
        }

        /// <summary>获得默认的列设置</summary>
        protected abstract void GetDefaultColSet();

        /// <summary>
        /// Field initializers run before the base constructor body, so the list already exists when
        /// GetDefaultColSet adds to it.
        /// </summary>
        protected List<CColHead> mGridHead = new List<CColHead>();
        /// <summary>构造方法 </summary>
        /// <param name="userID">用户ID</param>
        public CGridStyle(int userID)
        {
            mUserID = userID;
            // Loading happens before the sort, so saved FOrder values decide the final column
            // order.
            GetColSet();
            mGridHead.Sort(new CColHeadOrderComparer());                        //按列顺序进行了排序
        }

        /// <summary>表格的列头设置</summary>
        public List<CColHead> GridHead
        {
            get
            {
                return mGridHead;
            }
        }
        /// <summary>针对单行的更新。 </summary>
        /// <param name="key">列ID。</param>
        /// <param name="width">列宽。</param>
        /// <param name="bVisible">单元格当前是否可见</param>
        /// <param name="index">当前序号</param>
        public void UpdateOneColSet(string key, int width, bool bVisible, int index)
        {
            // Keys with no matching column are ignored, and only the first column with that key is
            // updated.
            CColHead ci = mGridHead.Find((h => h.Key.CompareTo(key) == 0));
            if (ci != null)
            {
                ci.Width = width;
                // A NeverShow column keeps that state whatever bVisible says, but its width and
                // order are still updated.
                if (ci.Visible != Enum_ColVisble.NeverShow)
                {
                    if (bVisible)
                    {
                        ci.Visible = Enum_ColVisble.True;
                    }
                    else
                    {
                        ci.Visible = Enum_ColVisble.Flase;
                    }
                }

                // The list is not re-sorted here; it is only sorted in the constructor.
                ci.Order = index;
            }
        }       

        /// <summary>保存表格设置</summary>
        public void ExeBatchUpdateSQL()
        {            
            //生成批量更新的SQL语句

            StringBuilder str = new StringBuilder();
            str.AppendLine("Set nocount on");            
            // Deleting first makes the inserts below replace this user's rows for this grid type
            // rather than add duplicates.
            str.AppendLine("Delete t_ar_platformstyle Where FType = " + (int)this.GridHeadType + " And FUserID = " + mUserID);
            foreach (CColHead ch in mGridHead)
            {
                str.AppendLine(@"insert into t_ar_platformstyle(Ftype,FName,FKey,FWidth,FMinWidth,FVisible,FOrder,FUserID)");

                // FMinWidth is filled from DefaultWidth, and Visible is stored as its enum
                // integer, which GetColSet reads back.
                str.AppendFormat(@"Values({0},'{1}','{2}',{3},{4},{5},{6},{7})",
                    (int)this.GridHeadType, replaceSpecialChar(ch.Name), replaceSpecialChar(ch.Key), ch.Width, ch.DefaultWidth, (int)ch.Visible, ch.Order, mUserID);
                // AppendFormat adds no line break, so this empty AppendLine ends each insert
                // statement.
                str.AppendLine("");
            }
            try
            {
                CPublicModel cp = new CPublicModel();
                cp.UpdateExecute(str.ToString());
            }
            catch (Exception)
            {

                throw;
            }
        }

        #region 保护方法
        /// <summary>从数据库中获得指定用户指定表格的列设置信息。</summary>
        private void GetColSet()
        {
            //获得默认设置
            this.GetDefaultColSet();

            //获得数据库中保存的个人设置的列信息，如果有，则替换掉原来默认的列设置。
            try
            {
                string key;
                int width;
                bool bVisible;
                int index;

                // If a query throws, the outer catch swallows it and the default columns stay as
                // they are.
                StringBuilder str = new StringBuilder();
                str.AppendLine("Set nocount on");
                str.AppendLine(@"Select FName,FKey,FWidth,FMinWidth,FVisible,FOrder From t_ar_platformstyle");
                str.AppendLine(@"Where FUserID = " + mUserID + " And FType = " + (int)this.GridHeadType);

                DataTable dt = null;
                try
                {
                    CPublicModel cp = new CPublicModel();
                    cp.query(str.ToString(), ref dt);
                }
                catch (Exception)
                {
                    throw;
                }

                // When the table is null or has no rows, nothing is updated and the defaults
                // stand.
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            key = dr["FKey"].ToString();
                            // Values go through decimal and are then truncated, so a stored
                            // "120.00" becomes 120.
                            width = (int)Convert.ToDecimal(dr["FWidth"].ToString());
                            // Only a stored value of 1 counts as visible; any other value hides
                            // the column, unless it is NeverShow.
                            bVisible = (int)Convert.ToDecimal(dr["FVisible"].ToString()) == 1;
                            index = (int)Convert.ToDecimal(dr["FOrder"].ToString());
                            UpdateOneColSet(key, width, bVisible, index);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>替换单引号，否则sql执行出现错误.</summary>
        private string replaceSpecialChar(string strName)
        {
            // A null name passes through unchanged; otherwise a'b becomes a''b.
            if (strName != null)
            {
                return strName.Replace("'", "''");
            }
            else
            {
                return strName;
            }
        }
        #endregion
    }
}
