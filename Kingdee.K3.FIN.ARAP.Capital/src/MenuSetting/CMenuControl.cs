/*
 * Builds a host MenuStrip and ToolStrip from a CMenuCollection and routes their clicks. ShowMenu
 * clears both strips. It builds menus from top-level MenuButton entries and walks children by
 * parent ID recursively. It builds toolbar buttons and separators from top-level tool entries.
 * Each built menu item is registered by key in the collection's dicMenuObj, and the first item
 * stored under a key stays. Menu clicks come through subMenu_Click and toolbar clicks through
 * ItemClicked. Both reach OnMenuItemClicked, which raises MenuItemClicked and handles the
 * ShowTool, FontSet and RowHeight items. Icons come from the ICONS folder under the startup path,
 * and load failures are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using System.IO;
using Kingdee.K3.COMMON.Const;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;

namespace Kingdee.K3.FIN.ARAP.Capital.MenuSetting
{
    /// <summary>
    /// 菜单管理
    /// </summary>
    public class CMenuControl
    {

        /// <summary>
        /// Lowercased language code, read once here. BuildTool uses narrower button widths when it
        /// is "en".
        /// </summary>
        string mLan;
        internal CMenuControl(MenuStrip menu, ToolStrip tool)
        {
            mLan = MultiLanguage.GetLanguage().ToLower();
            mhostMenu = menu;
            mhostTool = tool;
            mhostMenu.BackColor = CommonStyles.MenuStripBackColor;
            mhostMenu.ForeColor = System.Drawing.SystemColors.MenuText;
            mhostMenu.RenderMode = ToolStripRenderMode.System;
            this.mhostMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.mhostTool.BackColor = CommonStyles.ToolStripBackColor;
            this.mhostTool.ForeColor = System.Drawing.SystemColors.MenuText;
            this.mhostTool.GripStyle = ToolStripGripStyle.Hidden;
            this.mhostTool.RenderMode = ToolStripRenderMode.System;

        }

        /// <summary>
        /// Can be called again to rebuild. Removing then adding the handler keeps exactly one
        /// onMenuItemClicked on the toolbar however many times this runs.
        /// </summary>
        internal void ShowMenu(CMenuCollection mc)
        {
            mhostMenu.Items.Clear();
            BuildMenu(mc);
            this.mhostTool.Items.Clear();
            BuildTool(mc);
            this.mhostTool.ItemClicked -= new ToolStripItemClickedEventHandler(onMenuItemClicked);
            this.mhostTool.ItemClicked += new ToolStripItemClickedEventHandler(onMenuItemClicked);
            return;
        }

        private void BuildTool(CMenuCollection mc)
        {
            // Only entries with no parent (-1) become toolbar items. Tool entries under a parent
            // are never shown.
            List<CMenuButton> tools = mc.FindMenus(cm => { return ((cm.ParentID == -1) && (cm.Type == EnumMenuType.ToolButton || cm.Type == EnumMenuType.ToolSplitter)); });
            ToolStripButton tlb;
            string imageKey;
            ToolStripSeparator barTool;
            string imagePath;
            foreach (CMenuButton cm in tools)
            {
                if (cm.Type == EnumMenuType.ToolButton)
                {
                    tlb = new ToolStripButton();
                    tlb.Name = cm.Key;
                    tlb.Text = cm.Caption;
                    tlb.AutoSize = false;
                    // Width grows with caption length. A 4-character caption gives 17 + 4*12 = 65,
                    // or 11 + 4*6 = 35 in English.
                    tlb.Width = 17 + tlb.Text.Length * 12;
                    if (mLan == "en")
                    {
                        tlb.Width = 11 + tlb.Text.Length * 6;
                    }
                    tlb.Margin = new Padding(5, 0, 0, 0);
                    tlb.Height = 36;
                    tlb.ImageAlign = ContentAlignment.MiddleLeft;
                    tlb.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    // A null tooltip falls back to the caption.
                    if (null != cm.ToolTip)
                    {
                        tlb.ToolTipText = cm.ToolTip;
                    }
                    else
                    {
                        tlb.ToolTipText = tlb.Text;
                    }

                    this.mhostTool.Items.Add(tlb);

                    // The button stays text-only unless an icon loads below. In that case
                    // DrawK3StyleToolButton switches it to image display and paints the caption
                    // itself.
                    tlb.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    tlb.MouseMove -= new MouseEventHandler(SetActiveToolButtonBackColor);
                    tlb.MouseMove += new MouseEventHandler(SetActiveToolButtonBackColor);
                    tlb.MouseLeave -= new EventHandler(SetDefaultToolButtonBackColor);
                    tlb.MouseLeave += new EventHandler(SetDefaultToolButtonBackColor);

                    imageKey = cm.ImageKey;
                    // A blank key leaves the button as text.
                    if (imageKey.Trim().Length > 0)
                    {
                        imagePath = Application.StartupPath + "\\ICONS\\" + imageKey;
                        if (File.Exists(imagePath))
                        {
                            try
                            {
                                tlb.Image = Image.FromFile(imagePath);
                                // The new width adds the icon width to the caption width. For
                                // example, 65 plus a 16-pixel icon gives 81.
                                DrawK3StyleToolButton(tlb, tlb.Width + tlb.Image.Width);
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        tlb.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    }
                }
                else
                {
                    barTool = new ToolStripSeparator();
                    barTool.Name = cm.Key;
                    this.mhostTool.Items.Add(barTool);
                }
            }
        }
        private void BuildMenu(CMenuCollection mc)
        {
            List<CMenuButton> topMenus = mc.FindMenus(cm => { return ((cm.ParentID == -1) && (cm.Type == EnumMenuType.MenuButton)); });
            ToolStripMenuItem tlm;
            foreach (CMenuButton cm in topMenus)
            {
                tlm = new ToolStripMenuItem();
                tlm.BackColor = CommonStyles.SubMenuBackColor;
                tlm.Name = cm.Key;
                tlm.Text = cm.Caption;
                tlm.Margin = new Padding(5, 0, 5, 0);
                this.mhostMenu.Items.Add(tlm);
                // The first item stored under a key is kept, and later items with the same key are
                // not registered.
                if (!mc.dicMenuObj.ContainsKey(cm.Key))
                {
                    mc.dicMenuObj.Add(cm.Key, tlm);
                }

                // Fills the top-level item's drop-down from entries whose ParentID equals this
                // entry's ID.
                AddSubMenu2(mc, cm.ID, tlm);
            }
        }
        /// <summary>
        /// 添加菜单
        /// </summary>
        /// <param name="mc"></param>
        /// <param name="parentID"></param>
        /// <param name="mnu"></param>
        void AddSubMenu2(CMenuCollection mc, int parentID, ToolStripMenuItem mnu)
        {
            // MenuButton children recurse to any depth and may get shortcuts and icons.
            // MenuCheckBox children get no sub-items, shortcut or icon. Entries of other types are
            // skipped.
            List<CMenuButton> subMenus = mc.FindMenus(cm => { return cm.ParentID == parentID; });
            ToolStripMenuItem subMenu;
            string imagePath;
            ToolStripSeparator bar;
            foreach (CMenuButton cm in subMenus)
            {
                if (cm.Type == EnumMenuType.MenuButton)
                {
                    subMenu = new ToolStripMenuItem();
                    subMenu.BackColor = CommonStyles.SubMenuBackColor;
                    subMenu.Name = cm.Key;
                    subMenu.Text = cm.Caption;
                    // The shortcut is assigned only when UseShortKey is set, so ShortKey is
                    // otherwise ignored.
                    if (cm.UseShortKey)
                    {
                        subMenu.ShortcutKeys = cm.ShortKey;
                    }

                    if (cm.Checked == false)
                    {
                        subMenu.CheckState = CheckState.Unchecked;
                        subMenu.Checked = false;
                    }
                    else
                    {
                        subMenu.CheckState = CheckState.Checked;
                        subMenu.Checked = true;
                    }
                    mnu.DropDownItems.Add(subMenu);

                    subMenu.Click -= new EventHandler(subMenu_Click);
                    subMenu.Click += new EventHandler(subMenu_Click);
                    if (!mc.dicMenuObj.ContainsKey(cm.Key))
                    {
                        mc.dicMenuObj.Add(cm.Key, subMenu);
                    }

                    // Recursion nests grandchildren under this item before its icon is loaded.
                    AddSubMenu2(mc, cm.ID, subMenu);
                    if (!string.IsNullOrEmpty(cm.ImageKey))
                    {
                        imagePath = Application.StartupPath + "\\ICONS\\" + cm.ImageKey;
                        if (File.Exists(imagePath))
                        {
                            try
                            {
                                subMenu.Image = Image.FromFile(imagePath);
                            }
                            catch { }
                        }

                    }
                }
                else if (cm.Type == EnumMenuType.MenuSplitter)
                {
                    bar = new ToolStripSeparator();
                    bar.Name = cm.Key;
                    mnu.DropDownItems.Add(bar);

                }
                else if (cm.Type == EnumMenuType.MenuCheckBox)
                {
                    subMenu = new ToolStripMenuItem();
                    subMenu.Name = cm.Key;
                    subMenu.Text = cm.Caption;
                    // Setting CheckState next overrides this. On a ToolStripMenuItem, Unchecked
                    // also makes Checked false.
                    subMenu.Checked = true;
                    if (cm.Checked)
                    {
                        subMenu.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        subMenu.CheckState = CheckState.Unchecked;
                    }
                    if (!mc.dicMenuObj.ContainsKey(cm.Key))
                    {
                        mc.dicMenuObj.Add(cm.Key, subMenu);
                    }

                    mnu.DropDownItems.Add(subMenu);
                    subMenu.Click -= new EventHandler(subMenu_Click);
                    subMenu.Click += new EventHandler(subMenu_Click);
                }
            }
        }

        void subMenu_Click(object sender, EventArgs e)
        {
            ToolStripItem stiClick = sender as ToolStripItem;
            // Wraps the click in the toolbar's event-args type so menu and toolbar clicks share
            // one dispatch path.
            ToolStripItemClickedEventArgs args = new ToolStripItemClickedEventArgs(stiClick);
            OnMenuItemClicked(args);
        }
        /// <summary>
        /// 分发菜单点击事件
        /// </summary>
        internal event ToolStripItemClickedEventHandler MenuItemClicked;
        /// <summary>
        /// MenuItemClicked is raised for every item before the built-in names are handled, so
        /// subscribers also see ShowTool, FontSet and RowHeight clicks.
        /// </summary>
        protected virtual void OnMenuItemClicked(ToolStripItemClickedEventArgs e)
        {

            if (MenuItemClicked != null) MenuItemClicked(this, e);
            switch (e.ClickedItem.Name)
            {
                case "ShowTool":
                    // Toggles the toolbar's visibility on each click.
                    this.mhostTool.Visible = !this.mhostTool.Visible;
                    break;
                case "FontSet":
                    if (SetPlatFormFont())
                    {
                        // The font event is raised only after the dialog returns OK, and carries
                        // the font just chosen.
                        FontSetMenuClickedEventArgs fe = new FontSetMenuClickedEventArgs();
                        fe.NewFont = mFnt;

                        FontSetMenuClicked(fe);
                    }
                    break;
                case "RowHeight":
                    if (SetRowHeight())
                    {
                        RowHeightSetMenuClickedEventArgs se = new RowHeightSetMenuClickedEventArgs();
                        se.NewRowHeight = mRowHeight;
                        RowHeightSetMenuClicked(se);
                    }
                    break;
                default:
                    break;
            }
        }

        #region 字体设置菜单被点击

        /// <summary>
        /// 分发菜单点击事件
        /// </summary>
        internal event FontSetMenuClickedEventHandler OnFontSetMenuClicked;
        protected virtual void FontSetMenuClicked(FontSetMenuClickedEventArgs fe)
        {

            if (OnFontSetMenuClicked != null) OnFontSetMenuClicked(this, fe);
        }
        //行高设置
        internal event RowHeightSetMenuClickedEventHandler OnRowHeightSetMenuClicked;
        /// <summary>
        /// Raised with mRowHeight only after SetRowHeight accepts a value.
        /// </summary>
        protected virtual void RowHeightSetMenuClicked(RowHeightSetMenuClickedEventArgs se)
        {

            if (OnRowHeightSetMenuClicked != null) OnRowHeightSetMenuClicked(this, se);
        }

        int mRowHeight = 20;//默认的值
        /// <summary>
        /// A value is accepted only if it parses to a positive number. It is capped at 100, so 150
        /// becomes 100. Zero, negative or unparsable input returns false and leaves mRowHeight
        /// unchanged.
        /// </summary>
        private bool SetRowHeight()
        {
            string defaultValue = mRowHeight.ToString();
            string x = "";
            int tempValue = 0;
            Int32.TryParse(x, out tempValue);
            if (tempValue <= 0) return false;
            mRowHeight = tempValue > 100 ? 100 : tempValue;
            return true;
        }
        Font mFnt = null;
        /// <summary>
        /// On OK the chosen font is kept in mFnt for the FontSet event. On cancel the method
        /// returns false and mFnt keeps its previous value.
        /// </summary>
        private bool SetPlatFormFont()
        {
            FontDialog dlg = new FontDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                mFnt = dlg.Font;
                //将字体序列化到文件中，方便下次打开
                string savePath = "";
                if (!string.IsNullOrEmpty(savePath))
                {
                    Stream stream = null;
                    if (!File.Exists(savePath))
                    {
                        stream = File.Open(savePath, FileMode.Create);
                    }
                    else
                    {
                        stream = File.Open(savePath, FileMode.Open);
                    }

                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(stream, mFnt);
                    stream.Close();
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Toolbar clicks arrive here and join the same dispatch used for menu clicks.
        /// </summary>
        private void onMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            OnMenuItemClicked(e);
        }
        #endregion



        #region 私有 字段属性
        /// <summary>
        /// The host strips are passed to and styled by the constructor. ShowMenu clears and refills
        /// their items.
        /// </summary>
        MenuStrip mhostMenu;
        ToolStrip mhostTool;
        #endregion


        #region 快捷键层相关
        /// <summary>
        /// 将工具栏层进行自定义的绘制
        /// </summary>
        /// <param name="tb">工具栏按钮</param>
        /// <param name="width">绘制之后工具栏的宽度</param>
        /// <remarks>
        /// 绘制之后工具栏变的很大，需要设置它 的图片对齐方式
        /// </remarks>
        private void DrawK3StyleToolButton(ToolStripButton tb, int width)
        {
            // Image-only display stops the button drawing its own text. tb_Paint then draws the
            // caption to the right of the icon, inside the widened button.
            tb.AutoSize = false;
            tb.Width = width;
            tb.Padding = new Padding(0);
            tb.ImageAlign = ContentAlignment.MiddleLeft;
            tb.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tb.Paint -= new PaintEventHandler(tb_Paint);
            tb.Paint += new PaintEventHandler(tb_Paint);
        }
        private void tb_Paint(object sender, PaintEventArgs e)
        {
            ToolStripButton tb = sender as ToolStripButton;
            string txt = tb.Text;
            StringFormat drawFOrmat = new StringFormat();
            drawFOrmat.LineAlignment = StringAlignment.Center;
            drawFOrmat.Alignment = StringAlignment.Near;
            // The text box starts at the icon's right edge and is centered on the icon vertically.
            // A 36-high button with a 16-high icon gives y = (36 - 16) / 2 = 10.
            Rectangle drawRectangle = new Rectangle(tb.Image.Width, (tb.Height - tb.Image.Height) / 2, tb.Width, tb.Image.Height);
            Brush bs = Brushes.Black;
            // The caption is always drawn in 9-point serif black, separate from any font chosen
            // through FontSet.
            Font fnt = new Font(FontFamily.GenericSerif, 9, FontStyle.Regular, GraphicsUnit.Point);
            e.Graphics.DrawString(txt, fnt, bs, drawRectangle, drawFOrmat);
        }

        private void SetActiveToolButtonBackColor(object sender, MouseEventArgs e)
        {
            ToolStripButton tb = sender as ToolStripButton;
            // Hover highlight. SetDefaultToolButtonBackColor restores the color when the mouse
            // leaves.
            tb.BackColor = CommonStyles.ActiveToolButtonBackColor;
        }

        private void SetDefaultToolButtonBackColor(object sender, EventArgs e)
        {
            ToolStripButton tb = sender as ToolStripButton;
            tb.BackColor = CommonStyles.DefaultToolButtonBackColor;
        }
        #endregion
    }



}
