/*
 * Lets a user keep named filter schemes. The whole scheme list for a user, key and category is
 * read from the FData column of T_USERPROFILE, shown in lvSchemeList, and written back as one
 * serialized blob after every save or delete. The host sets iUserID, sSchemeKey and
 * sSchemeCategory and then calls PageInit<T> with a default model. That call loads the list, seeds
 * a default scheme when the list is empty, and fills the view. The toolbar, selection, OK and
 * Cancel raise events for the host to act on. An entry's isDefaultScheme flag marks the last saved
 * scheme, which is reselected on the next load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.COMMON.CommonUC
{
    public partial class ctlKDFilter : UserControl
    {
        #region Attributes
        /// <summary>
        /// Overwritten from chkSave on every OK click, so a value set by the host only lasts until
        /// then.
        /// </summary>
        public bool IsAutoSave = true;                              //是否自动保存
        /// <summary>
        /// Set by any selection or checkbox change, including ones made in code; OK reads it only
        /// when auto save is off.
        /// </summary>
        private bool IsChange = false;
        private AccessFromCom objAccess = null;
        /// <summary>
        /// Becomes null when GetAllScheme fails, after which PageInit&lt;T&gt; stops before filling
        /// the view.
        /// </summary>
        private List<UserProfileModel> lstUserProfileModel = new List<UserProfileModel>();
        /// <summary>
        /// Seed entry when no schemes are stored, and the fallback selection when SelectedItems is
        /// null.
        /// </summary>
        private UserProfileModel defaultUPM = new UserProfileModel();
        /// <summary>
        /// Name under which every default-named scheme is stored; getSaveList maps localized
        /// display names back to it.
        /// </summary>
        private string sDefaultSchemeName = MultiLanguage.LoadKDString("默认方案", "EBO");
        /// <summary>
        /// Together with sSchemeCategory and sSchemeKey this forms the lookup key used by
        /// GetAllScheme, so all three must be set before PageInit&lt;T&gt;.
        /// </summary>
        public int iUserID;
        public string sSchemeCategory;
        public string sSchemeKey;
        /// <summary>
        /// Its SchemeName is the name SaveScheme writes to when not saving as.
        /// </summary>
        private UserProfileModel curSelectedUPM;
        /// <summary>
        /// Set only by frm_NewFilterNameEvent for a non-empty, unused name; otherwise it keeps its
        /// previous value.
        /// </summary>
        private string sSaveAsSchemeName;        
        #endregion

        public ctlKDFilter()
        {
            InitializeComponent();
        }

        #region 自定义事件声明
        /// <summary>
        /// bIsSaveAs is true only when raised after the name dialog returns OK.
        /// </summary>
        public delegate void SaveSettings(bool bIsSaveAs = false);
        public event SaveSettings eSaveSettings;

        public delegate void SchemeChanged(UserProfileModel curUPM);
        public event SchemeChanged eSchemeChanged;

        public delegate void FilterOK(UserProfileModel curUPM);
        public event FilterOK eFilterOK;

        public delegate void FilterCancel();
        public event FilterCancel eFilterCancel;
        #endregion

        #region 页面初始化
        private void ctlKDFilter_Load(object sender, EventArgs e)
        {
            PageInit();
        }

        /// <summary>
        /// Only localizes captions; the generic PageInit&lt;T&gt; overload is the one that loads
        /// schemes.
        /// </summary>
        private void PageInit()
        {
            this.Text = MultiLanguage.LoadKDString("过滤条件", "EBO");
            btnOK.Text = MultiLanguage.LoadKDString("确定") + "(&O)";
            btnCancel.Text = MultiLanguage.LoadKDString("取消", "EBO") + "(&C)";
            tpCondition.Text = MultiLanguage.LoadKDString("条件", "EBO");
            tlsBtnDelete.Text = MultiLanguage.LoadKDString("删除", "EBO");
            tlsBtnSave.Text = MultiLanguage.LoadKDString("保存", "EBO");
            tlsBtnSaveAs.Text = MultiLanguage.LoadKDString("另存为", "EBO");
            chkSave.Text = MultiLanguage.LoadKDString("选择“确定”时自动保存方案", "EBO");
            chkAuto.Text = MultiLanguage.LoadKDString("下次以本方案自动进入", "EBO");
            tlsBtnDelete.ToolTipText = MultiLanguage.LoadKDString("删除", "EBO");
            tlsBtnSave.ToolTipText = MultiLanguage.LoadKDString("保存", "EBO");
            tlsBtnSaveAs.ToolTipText = MultiLanguage.LoadKDString("另存为", "EBO");
        }
        #endregion

        #region 自定义事件处理

        #region 保存

        private void tlsBtnSave_Click(object sender, EventArgs e)
        {
            eSaveSettings(false);
        }

        #endregion

        #region 删除
        private void tlsBtnDelete_Click(object sender, EventArgs e)
        {
            // The name check covers all three default-name spellings, so the seeded scheme cannot
            // be removed in any language.
            if (isDefaultScheme(curSelectedUPM.SchemeName))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("默认方案不允许删除！", "EBO"), true, MessageBoxIcon.Exclamation);
                return;
            }
            if (DialogResult.Cancel == MessageBox.Show(MultiLanguage.LoadKDString("是否删除该方案？", "EBO"),
                                                        MultiLanguage.LoadKDString("金蝶提示"),
                                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                return;
            }
            // Names are compared exactly and the last match wins; with no match the method returns
            // and nothing is persisted.
            int iIndex = -1;
            for (int i = 0; i < lstUserProfileModel.Count; i++)
            {
                if (curSelectedUPM.SchemeName.Equals(lstUserProfileModel[i].SchemeName))
                {
                    iIndex = i;
                }
            }
            if (-1 == iIndex)
            {
                return;
            }
            // Removal, persisting the full list and rebuilding the view run in this order, so
            // storage and screen agree; the rebuild reselects the flagged entry or the first one.
            lstUserProfileModel.RemoveAt(iIndex);
            SaveUPMListToDB();
            RefreshSchemeList();
        }
        #endregion

        #region 另存为
        private void tlsBtnSaveAs_Click(object sender, EventArgs e)
        {
            frmFilterNameInput frm = new frmFilterNameInput();
            // The dialog gets this same list instance, not a copy.
            frm.lstUserProfileModel = lstUserProfileModel;
            frm.eInputNewFilterName += new frmFilterNameInput.InputNewFilterName(frm_NewFilterNameEvent);

            // The host's save handler runs only after OK, by which time the name event has already
            // set or kept sSaveAsSchemeName.
            if (DialogResult.OK == frm.ShowDialog())
            {
                eSaveSettings(true);
                RefreshSchemeList();
            }
        }

        /// <summary>
        /// Example: with schemes "A" and "B", input "B" leaves sSaveAsSchemeName unchanged, while
        /// input "C" stores "C".
        /// </summary>
        private void frm_NewFilterNameEvent(string strNewSchemeName)
        {
            if (!"".Equals(strNewSchemeName))
            {
                bool bIsExist = false;
                foreach (UserProfileModel obj in lstUserProfileModel)
                {
                    if (strNewSchemeName.Equals(obj.SchemeName))
                    {
                        bIsExist = true;
                    }
                }
                if (bIsExist)
                {
                    return;
                }
                else
                {
                    sSaveAsSchemeName = strNewSchemeName;
                }
            }
        }

        #endregion

        #region 确定
        /// <summary>
        /// With chkSave checked, the host is asked to save. Otherwise, if anything changed, the
        /// chosen scheme's stored model is saved again so that the checkbox states and its default
        /// flag persist. eFilterOK is raised in every case.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            IsAutoSave = chkSave.Checked;
            if (IsAutoSave)
            {
                eSaveSettings(false);
            }
            else
            {
                if (IsChange)
                {
                    // When nothing is selected, the last selected scheme is used.
                    UserProfileModel curUPM = lvSchemeList.SelectedItems.Count > 0 ? (UserProfileModel)lvSchemeList.SelectedItems[0].Tag : curSelectedUPM;
                    if (curUPM != null)
                    {
                        // SaveScheme takes the name from curSelectedUPM, so this matches the
                        // selected entry when both refer to the same scheme.
                        SaveScheme(CurrLoginInfo.UserID, sSchemeKey, sSchemeCategory, curUPM.upModel);
                    }
                }
            }
            eFilterOK(curSelectedUPM);
        }
        #endregion

        #region 取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            eFilterCancel();
        }
        #endregion

        #region 方案选择
        private void lvSchemeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null branch falls back to defaultUPM and raises no eSchemeChanged. A count of
            // zero, as during deselection, leaves curSelectedUPM as it was.
            if (lvSchemeList.SelectedItems == null)
            {                
                lblSchemaName.Text = MultiLanguage.LoadKDString("方案：", "EBO");
                curSelectedUPM = defaultUPM;
                chkAuto.Checked = defaultUPM.AutoIn;
                chkSave.Checked = defaultUPM.AutoSave;
            }
            else
            {
                if(lvSchemeList.SelectedItems.Count>0)
                {
                    lblSchemaName.Text = MultiLanguage.LoadKDString("方案：", "EBO") + lvSchemeList.SelectedItems[0].Text;
                    curSelectedUPM = (UserProfileModel)lvSchemeList.SelectedItems[0].Tag;
                    chkAuto.Checked = curSelectedUPM.AutoIn;
                    chkSave.Checked = curSelectedUPM.AutoSave;
                    eSchemeChanged(curSelectedUPM);
                }              
            }
            IsChange = true;
        }
      
        #endregion

        #endregion

        #region 方案初始化
        /// <summary>
        /// Order: load the stored list, then seed a default scheme only if the list is empty and a
        /// model was given, then rebuild the view.
        /// </summary>
        public void PageInit<T>(T defaultScheme)
        {
            GetAllScheme();
            if (lstUserProfileModel == null)
            {
                return;
            }
            if (lstUserProfileModel.Count == 0 && defaultScheme != null)
            {
                // The seeded name is the localized default name, so isDefaultScheme recognizes it
                // and getSaveList stores it under sDefaultSchemeName.
                defaultUPM.upModel = defaultScheme;
                defaultUPM.UserID = this.iUserID;
                defaultUPM.SchemeKey = sSchemeKey;
                defaultUPM.SchemeCategory = sSchemeCategory;
                defaultUPM.SchemeName = MultiLanguage.LoadKDString(sDefaultSchemeName);
               lstUserProfileModel.Add(defaultUPM);
               lvSchemeList.Items.Add(defaultUPM.SchemeName);
               lvSchemeList.Items[0].Tag = defaultUPM;
               lvSchemeList.Items[0].ImageIndex = 3;
               // Must be set before SaveScheme, which takes the scheme name from curSelectedUPM;
               // SaveScheme then finds this entry by name instead of adding a duplicate.
               curSelectedUPM = defaultUPM;
                SaveScheme(CurrLoginInfo.UserID, sSchemeKey, sSchemeCategory, defaultUPM.upModel);
            }
            RefreshSchemeList();
        }       

        /// <summary>
        /// Clears every entry's default flag and then flags the entry that matches user, key,
        /// category and name, updating its model and checkbox states. With no match, the new entry
        /// is appended with the flag set. Example: for [默认方案*, A], saving as "B" gives [默认方案, A,
        /// B*]; saving "A" gives [默认方案, A*].
        /// </summary>
        public bool SaveScheme<T>(int userID, string schemeKey, string schemeCategory, T model,bool bIsSaveAs = false)
        {
            bool result = false;                          
            bool isNewScheme= true;
            UserProfileModel curUPM = new UserProfileModel();
            curUPM.upModel = model;
            curUPM.SchemeCategory = schemeCategory;
            curUPM.UserID = userID;
            curUPM.SchemeKey = schemeKey;
            curUPM.SchemeName = bIsSaveAs? sSaveAsSchemeName : curSelectedUPM.SchemeName;
            curUPM.isDefaultScheme = true;
            foreach (UserProfileModel obj in lstUserProfileModel)
            {
                obj.isDefaultScheme = false;
                if (obj.UserID.Equals(curUPM.UserID) && obj.SchemeKey.Equals(curUPM.SchemeKey) && obj.SchemeCategory.Equals(curUPM.SchemeCategory)
                    && obj.SchemeName.Equals(curUPM.SchemeName))
                {
                    obj.upModel = model;
                    obj.AutoIn = chkAuto.Checked;
                    obj.AutoSave = chkSave.Checked;
                    obj.isDefaultScheme = true;
                    isNewScheme = false;
                }
            }
            if (isNewScheme)
            {
                lstUserProfileModel.Add(curUPM);
            }
            SaveUPMListToDB();
            return result;
        }       

        /// <summary>
        /// On failure the message is shown and the exception is passed on to the caller.
        /// </summary>
        private DataTable query(string strSQL)
        {
            DataTable dt = new DataTable();
            try
            {
                objAccess = new AccessFromCom();
                dt = objAccess.GetDataTable(strSQL);
                objAccess = null;
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                throw;
            }
            finally
            {
                objAccess = null;
            }
            return dt;
        }

        /// <summary>
        /// Returns false after showing the message on a write error instead of throwing. The write
        /// is keyed by category and key only, with no user ID.
        /// </summary>
        private bool SaveUPMListToDB()
        {
            bool result = false;
            // Serialization runs outside the try block, so its exceptions reach the caller.
            byte[] data = Util.SerializeObject(getSaveList());
            try
            { 
                objAccess = new AccessFromCom();
                objAccess.SaveUserProfileForNET(sSchemeCategory, sSchemeKey, data);
                result = true;
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
                result = false;
            }
            finally
            {
                objAccess = null;
            }
            return result;
        }

        /// <summary>
        /// Works only from its arguments and not from the control's state. It reads the first row
        /// and returns the first flagged entry. It returns null when there is no row, no flagged
        /// entry or an empty list, or when a query or deserialization error is swallowed.
        /// </summary>
        public UserProfileModel GetDefaultScheme(int userID, string schemeKey, string schemeCategory)
        {
            List<UserProfileModel> lsUPModel = new List<UserProfileModel>();
            try
            {
                string sql = "SELECT FData FROM T_USERPROFILE WHERE FUserID=" + userID + " AND FKey='" + EscapeSqlValue(schemeKey) + "' AND FCATEGORY = '" + EscapeSqlValue(schemeCategory) + "'";
                DataTable table = this.query(sql);

                if (table == null || table.Rows.Count == 0)
                {
                    return null;
                }
                lsUPModel = Util.DeserializeObject<List<UserProfileModel>>((byte[])table.Rows[0]["FData"]);
            }
            catch
            {
                lsUPModel = null;
            }
            if (lsUPModel != null && lsUPModel.Count > 0)
            {
                foreach (UserProfileModel upModel in lsUPModel)
                {
                    if (upModel.isDefaultScheme)
                    {
                        return upModel;
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// When no row exists, the list stays as it was. Default names are localized for display
        /// and restored by getSaveList before saving.
        /// </summary>
        private void GetAllScheme()
        {
            try
            {
                DataTable dt;
                string strSQL = "SELECT FData FROM T_USERPROFILE WHERE FUserID=" + this.iUserID + " AND FKey='" + EscapeSqlValue(sSchemeKey) + "' AND FCATEGORY = '" + EscapeSqlValue(this.sSchemeCategory) + "'";
                dt = query(strSQL);

                if (dt != null && dt.Rows.Count > 0)
                {
                    lstUserProfileModel = Util.DeserializeObject<List<UserProfileModel>>((byte[])dt.Rows[0]["FData"]);
                }
                if (lstUserProfileModel != null && lstUserProfileModel.Count > 0)
                {
                    foreach (UserProfileModel upModel in lstUserProfileModel)
                    {
                        if (isDefaultScheme(upModel.SchemeName))
                        {
                            upModel.SchemeName = MultiLanguage.LoadKDString(upModel.SchemeName);
                        }
                    }
                }
            }
            catch
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("获取方案失败！", "EBO"), true, MessageBoxIcon.Exclamation);
                lstUserProfileModel = null;
            }
        }

        /// <summary>
        /// Each flagged entry gets selected and sets the checkboxes, and curSelectedUPM ends at the
        /// last flagged one. When none is flagged, the first item is chosen and the checkboxes are
        /// left unchanged.
        /// </summary>
        private void RefreshSchemeList()
        {
            bool IsExist = false ;
            lvSchemeList.Items.Clear();
            for (int i = 0; i < lstUserProfileModel.Count; i++)
            {
                UserProfileModel upModel = lstUserProfileModel[i];
                lvSchemeList.Items.Add(upModel.SchemeName);
                lvSchemeList.Items[i].ImageIndex = 3;
                lvSchemeList.Items[i].Tag = upModel;
                if (upModel.isDefaultScheme)
                {
                    curSelectedUPM = upModel;
                    lvSchemeList.Items[i].Selected = true;
                    chkSave.Checked = upModel.AutoSave;
                    chkAuto.Checked = upModel.AutoIn;
                    IsExist = true;
                }
            }
            if (!IsExist)
            {
                lvSchemeList.Items[0].Selected = true;
                curSelectedUPM = (UserProfileModel)lvSchemeList.Items[0].Tag;
            }
        }
        #endregion

        #region Func
        /// <summary>
        /// Accepts the simplified Chinese, traditional Chinese and English default names.
        /// </summary>
        private bool isDefaultScheme(string schemeName)
        {
            if ("默认方案".Equals(schemeName)
                                || "默認方案".Equals(schemeName)
                                || "Default Scheme".Equals(schemeName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted literal, for example O'Brien
        /// becomes O''Brien; null passes through.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Renames the entries themselves, not copies, so after a save the in-memory default entry
        /// carries sDefaultSchemeName until the list is reloaded.
        /// </summary>
        private List<UserProfileModel> getSaveList()
        {
            List<UserProfileModel> lstResult = new List<UserProfileModel>();
            foreach (UserProfileModel upModel in lstUserProfileModel)
            {
                if (isDefaultScheme(upModel.SchemeName))
                {
                    upModel.SchemeName = sDefaultSchemeName;
                }
                lstResult.Add(upModel);
            }
            return lstResult;
        }
        #endregion

        /// <summary>
        /// Also fires when selection or RefreshSchemeList sets Checked in code, so IsChange becomes
        /// true then as well.
        /// </summary>
        private void chkSave_CheckedChanged(object sender, EventArgs e)
        {
            IsChange = true;
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            IsChange = true;
        }


    }
}
