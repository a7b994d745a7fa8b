/*
 * Shows a small dialog that asks for a name under which a filter scheme is saved. The caller must
 * fill lstUserProfileModel and subscribe to eInputNewFilterName before showing it. On OK, the
 * typed name is trimmed and checked in order: it must not be empty, must not be a default scheme
 * name, and must not match any name already in the list. The first failed check shows a warning
 * and leaves the dialog open. A name that passes all checks is sent to the caller through the
 * event, and the form then closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.CommonUC;
using System.Collections.Generic;


namespace Kingdee.K3.COMMON
{
    /// <summary>
    /// 保存过滤方案，取方案名称
    /// </summary>
    public class frmFilterNameInput : System.Windows.Forms.Form
    {
        #region 新建过滤方案名称            
        /// <summary>
        /// Handlers receive the name already trimmed, and only after it has passed all the checks
        /// in btnOK_Click.
        /// </summary>
        public delegate void InputNewFilterName(string newFilterName);
        /// <summary>
        /// Subscribe before the dialog is shown; OK raises this event directly once the name passes
        /// the checks.
        /// </summary>
        public event InputNewFilterName eInputNewFilterName;
        /// <summary>
        /// Must be set before OK is clicked; the duplicate-name check loops over this list.
        /// </summary>
        public List<UserProfileModel> lstUserProfileModel;
        #endregion

        // 必需的设计器变量。
        private System.ComponentModel.IContainer components = null;

        public frmFilterNameInput()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// The components container holds only designer-created components; the controls added to
        /// Controls are disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFilterNameInput));
            this.lblNotes = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtInputName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblNotes
            // 
            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new System.Drawing.Point(13, 13);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(89, 12);
            this.lblNotes.TabIndex = 0;
            this.lblNotes.Text = "请输入方案名称";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(138)))), ((int)(((byte)(248)))));
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOK.Location = new System.Drawing.Point(306, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(306, 49);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtInputName
            // 
            this.txtInputName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInputName.Location = new System.Drawing.Point(15, 38);
            this.txtInputName.MaxLength = 50;
            this.txtInputName.Name = "txtInputName";
            this.txtInputName.Size = new System.Drawing.Size(258, 21);
            this.txtInputName.TabIndex = 0;
            // 
            // frmFilterNameInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 89);
            this.Controls.Add(this.txtInputName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblNotes);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilterNameInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保存方案";
            this.Load += new System.EventHandler(this.frmFilterNameInput_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtInputName;
        #endregion

        private void frmFilterNameInput_Load(object sender, EventArgs e)
        {
            // Runs on each Load, so the localized captions replace the designer text before the
            // dialog first paints.
            PageInit();
        }

        /// <summary>
        /// 窗体显示效果
        /// </summary>
        private void PageInit()
        {
            // Load replaces the designer captions with localized strings; the (&O) and (&C)
            // suffixes add Alt+O and Alt+C accelerators.
            this.Text = MultiLanguage.LoadKDString("保存方案");//保存方案  
            lblNotes.Text = MultiLanguage.LoadKDString("请输入方案名称");//请输入方案名称  
            btnOK.Text = MultiLanguage.LoadKDString("确定") + "(&O)";//确定
            btnCancel.Text = MultiLanguage.LoadKDString("取消") + "(&C)";   //取消
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Trimmed first, so a name made only of spaces counts as empty.
            string txtValue = txtInputName.Text.Trim();

            if (!"".Equals(txtValue)) //如果输入的方案名称不为空
            {
                // Runs before the duplicate scan, so a default name is refused even when the list
                // does not hold it.
                if (isDefaultScheme(txtValue))
                {
                    // Returns without closing, so the user can edit the name and press OK again.
                    PublicFunction.ShowMessage("默认方案不能覆盖!", true, MessageBoxIcon.Warning);
                    return;
                }
                // Set without breaking out of the loop; the whole list is always scanned, and a
                // single match is enough to reject the name.
                bool isSchemeNameExist = false;
                // Exact, case-sensitive match: "plan" and "Plan" count as different names.
                foreach(UserProfileModel userProfileModel in this.lstUserProfileModel){
                    if (txtValue.Equals(userProfileModel.SchemeName))
                    {
                        isSchemeNameExist = true;
                    }
                }
                // On a duplicate the dialog stays open with the typed text kept, and no event is
                // raised.
                if (isSchemeNameExist)
                {
                    PublicFunction.ShowMessage("方案名已存在！", true, MessageBoxIcon.Warning);
                }
                else
                {
                    // The handler runs before DialogResult is set and before the form closes, so
                    // it sees the dialog still open.
                    eInputNewFilterName(txtValue); // 通知主调窗口新方案的名称
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                //"请输入方案名称!"
                PublicFunction.ShowMessage("请输入方案名称!", true, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Cancel raises no event, so the caller learns of it only through DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 判断是否为默认方案
        /// </summary>
        /// <param name="schemeName">方案名</param>
        /// <returns></returns>
        private bool isDefaultScheme(string schemeName)
        {
            // Default names in simplified Chinese, traditional Chinese and English, compared
            // exactly and case-sensitively.
            if ("默认方案".Equals(schemeName) || "默認方案".Equals(schemeName) || "Default Scheme".Equals(schemeName))
            {
                return true;
            }
            // Any other name returns false, including one that differs from a default name only by
            // case, such as "default scheme".
            return false;
        }
    }
}
