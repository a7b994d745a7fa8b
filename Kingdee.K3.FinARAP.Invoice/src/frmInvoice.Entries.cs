/*
 * Builds and renders the invoice detail lines of the invoice form, and packs them with header
 * values into request objects for e-invoice issuing. LoadInvEntryInfo turns a copy of
 * m_dtInvEntryEdit into preview rows through OperBusiness, and BindInvEntryInfo shows them in
 * list_invoice_details, storing each row's full data as JSON in the item Tag. SetRemarkPluginVal
 * then rebuilds a DataTable from that list, stores edit and preview tables in m_dsInvData under
 * fixed names, and lets the remark plugin fill tb_remark. packegeData and packegeDataNew read the
 * same list, using column positions 1, 2, 3, 6 and 7, and attach a tax code object per line from
 * the taxCode overloads. LoadNextInvoiceInfo and btn_editMode_Click replace m_dtInvEntryEdit and
 * rerun LoadInvEntryInfo; the remaining handlers lay out and paint the invoice panels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.FinARAP.Interface;
using Kingdee.K3.InvoiceCheck;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 发票开票页面
    /// </summary>
    public partial class frmInvoice : Form
    {
        #region 内部方法

        /// <summary>
        /// 绑定单据明细行
        /// </summary>
        /// <param name="dtInvEntry">明细行单据数据表</param>
        private void BindInvEntryInfo(DataTable dtInvEntry)
        {
            // The list is cleared first, so a null or empty table leaves it empty instead of
            // showing the previous invoice's lines.
            list_invoice_details.Items.Clear();
            if (dtInvEntry == null || dtInvEntry.Rows.Count <= 0)
            {
                return;
            }

            foreach (DataRow drInvEntry in dtInvEntry.Rows)
            {
                // This tag keeps values that the visible columns drop or reformat, such as ids,
                // tax code, policy and discount fields. GetNewPreviewEntryData and the packing
                // methods read them back from the Tag, so every field added here must also be read
                // there.
                var modelObject = new Model_ItemsTag
                {
                    FInvRowType = drInvEntry["FInvRowType"].ToString(),
                    FTaxCode = drInvEntry["FTaxCode"].ToString(),
                    FDisAuxPrice = drInvEntry["FDisAuxPrice"].ToString(),
                    FDisQuantity = drInvEntry["FDisQuantity"].ToString(),
                    FPrice = string.IsNullOrEmpty(drInvEntry["FPrice"].ToString()) ? "" : decimal.Parse(drInvEntry["FPrice"].ToString()).ToString(), //保留金蝶原来精度
                    FAmountIncludeTax = drInvEntry["FAmountIncludeTax"].ToString(),
                    FAuxPrice = string.IsNullOrEmpty(drInvEntry["FAuxPrice"].ToString()) ? "" : decimal.Parse(drInvEntry["FAuxPrice"].ToString()).ToString(),
                    FAmount = drInvEntry["FAmount"].ToString(),
                    FItemName = drInvEntry["FItemName"].ToString(),
                    FMaterialID = drInvEntry["FMaterialID"].ToString(),
                    FTaxCodePolicy = drInvEntry["FTaxCodePolicy"].ToString(),
                    FNote = drInvEntry["FNote"].ToString(),
                    FItemIDs = drInvEntry["FItemIDs"].ToString(),
                    FDetailIDs = drInvEntry["FDetailIDs"].ToString(),
                    FUnitIDs = drInvEntry["FUnitIDs"].ToString(),
                    FPriceDecimal = drInvEntry["FPriceDecimal"].ToString() //precise
                };
                string json = JsonHelper.ObjectToJson(modelObject);
                // A blank serialization stops binding at this row: the rows already added stay in
                // the list and the rest are not shown.
                if (json.Trim().Length == 0)
                {
                    CCommonHelper.ShowMessage("发票明细行绑定失败！");
                    return;
                }

                ListViewItem item = new ListViewItem();
                // Red (reversal) invoices show every line in red text.
                if (m_objInvParams.IsRedInvBill)
                {
                    item.ForeColor = Color.Red;
                    LogHelper.Debug("列表字段变红");
                }
                else
                {
                    LogHelper.Debug("列表字段未变红");
                }
                // The count is taken before this item is added, so the 1st, 3rd, 5th… rows
                // (indexes 0, 2, 4) get the shaded background.
                if (list_invoice_details.Items.Count % 2 == 0)
                {
                    item.BackColor = Color.FromArgb(220, 230, 240);
                }
               
                item.Tag = json; //保存数据
                // When both the tax short name and the item name are non-blank, the text becomes
                // "*short*name", for example "Steel" and "Pipe" give "*Steel*Pipe"; otherwise only
                // the item name is shown. GetNewPreviewEntryData splits this text back apart on
                // the asterisks.
                if (drInvEntry["FTaxShortName"].ToString().Trim().Length > 0 && drInvEntry["FItemName"].ToString().Trim().Length > 0)
                {//简码规则
                    if ( string.IsNullOrEmpty(drInvEntry["FTaxShortName"].ToString()))
                    {
                        item.Text = drInvEntry["FItemName"].ToString();
                    }
                    else
                    {
                        item.Text = "*" + drInvEntry["FTaxShortName"].ToString() + "*" + drInvEntry["FItemName"].ToString();
                    }
                }
                else
                {
                    item.Text = drInvEntry["FItemName"].ToString();
                }
                
                // Sub-item order fixes the column indexes used elsewhere: 0 name, 1 spec, 2 unit,
                // 3 quantity, 4 price, 5 amount, 6 tax rate, 7 tax amount.
                item.SubItems.Add(drInvEntry["FItemSpec"].ToString()).Name = "FType";
                item.SubItems.Add(drInvEntry["FUnitName"].ToString()).Name = "FUnit";
                item.SubItems.Add(drInvEntry["FQty"].ToString()).Name = "FQty";
                // The header text of column 4 chooses the price basis. With the tax-excluded
                // header, FAuxPrice and FAmount are shown; otherwise FPrice and the tax-included
                // amount go into the same two columns, which keep the names FAuxPrice and FAmount.
                if (this.list_invoice_details.Columns[4].Text == "单价（不含税）")
                {
                    item.SubItems.Add(string.IsNullOrEmpty(drInvEntry["FAuxPrice"].ToString()) ? "" : decimal.Parse(drInvEntry["FAuxPrice"].ToString()).ToString()).Name = "FAuxPrice";
                    item.SubItems.Add(drInvEntry["FAmount"].ToString()).Name = "FAmount";
                }
                else
                {
                    item.SubItems.Add(string.IsNullOrEmpty(drInvEntry["FPrice"].ToString()) ? "" : decimal.Parse(drInvEntry["FPrice"].ToString()).ToString()).Name = "FAuxPrice";       //price
                    // The tax-included amount is parsed as a double, converted to decimal, and
                    // passed to DecimalHelper.CutDecimalWithNZero with 2 as its second argument
                    // before display.
                    item.SubItems.Add(DecimalHelper.CutDecimalWithNZero(Convert.ToDecimal(double.Parse(drInvEntry["FAmountIncludeTax"].ToString())), 2).ToString()).Name = "FAmount"; //amountintax
                }
                // Only the exact string "0" counts as zero here; a rate such as "0.00" is shown as
                // it stands.
                if (drInvEntry["FTaxRate"].ToString() != "0")
                {
                    item.SubItems.Add(drInvEntry["FTaxRate"].ToString()).Name = "FTaxRate";
                }
                else
                {
                    string strTaxRate = "0";
                    var policy = drInvEntry["FTaxCodePolicy"].ToString();
                    // For a zero rate, the policy word replaces the number in the rate column, so
                    // column 6 can hold text. packegeData passes such text on unchanged, and the
                    // four-argument taxCode treats it as rate "0".
                    if (policy == "免税" || policy == "不征税" || policy == "出口退税")
                    {
                        strTaxRate = policy;
                    }
                    item.SubItems.Add(strTaxRate).Name = "FTaxRate";
                }
                item.SubItems.Add(drInvEntry["FTaxAmount"].ToString()).Name = "FTaxAmount";
                list_invoice_details.Items.Add(item);
            }
        }

        /// <summary>
        /// GetNewPreviewEntryData(此方法采用直接排序字段，赋值方式)
        /// </summary>
        /// <returns></returns>
        private DataTable GetNewPreviewEntryData()
        {
            // The preview table has all string columns in a fixed order; SetRemarkPluginVal stores
            // it as InvEntryInfoPrivew for the remark plugin.
            DataTable invEntryInfoPrivew = new DataTable();
            invEntryInfoPrivew.BeginInit();
            invEntryInfoPrivew.Columns.Add("FTaxCodePolicy", typeof(string));
            invEntryInfoPrivew.Columns.Add("FMaterialID", typeof(string));
            invEntryInfoPrivew.Columns.Add("FInvRowType", typeof(string));
            invEntryInfoPrivew.Columns.Add("FTaxCode", typeof(string));
            invEntryInfoPrivew.Columns.Add("FTaxShortName", typeof(string));
            invEntryInfoPrivew.Columns.Add("FPriceDecimal", typeof(string));
            invEntryInfoPrivew.Columns.Add("FItemName", typeof(string));
            invEntryInfoPrivew.Columns.Add("FItemSpec", typeof(string));
            invEntryInfoPrivew.Columns.Add("FUnitName", typeof(string));
            invEntryInfoPrivew.Columns.Add("FQty", typeof(string));
            invEntryInfoPrivew.Columns.Add("FAuxPrice", typeof(string));
            invEntryInfoPrivew.Columns.Add("FPrice", typeof(string));
            invEntryInfoPrivew.Columns.Add("FAmount", typeof(string));
            invEntryInfoPrivew.Columns.Add("FAmountIncludeTax", typeof(string));
            invEntryInfoPrivew.Columns.Add("FTaxRate", typeof(string));
            invEntryInfoPrivew.Columns.Add("FTaxAmount", typeof(string));
            invEntryInfoPrivew.Columns.Add("FDisQuantity", typeof(string));
            invEntryInfoPrivew.Columns.Add("FDisAuxPrice", typeof(string));
            invEntryInfoPrivew.Columns.Add("FNote", typeof(string));
            invEntryInfoPrivew.Columns.Add("FItemIDs", typeof(string));
            invEntryInfoPrivew.Columns.Add("FDetailIDs", typeof(string));
            invEntryInfoPrivew.Columns.Add("FUnitIDs", typeof(string));
            invEntryInfoPrivew.EndInit();
            // If any item's Tag fails to parse or a sub-item is missing, the error is only logged
            // and the table is returned with the rows built so far.
            try
            {
                for (int i = 0; i < this.list_invoice_details.Items.Count; i++)
                {
                    Model_ItemsTag itemsTag = JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.Items[i].Tag.ToString());
                    // The greedy pattern removes everything from the first to the last asterisk,
                    // at most once: "*Steel*Pipe" becomes "Pipe", and text without a pair of
                    // asterisks is kept whole.
                    string strRemoveFTaxShortName = new Regex(@"\*.*\*").Replace(this.list_invoice_details.Items[i].SubItems[0].Text.Trim(), "", 1);
                    DataRow item = invEntryInfoPrivew.NewRow();
                    item["FMaterialID"] = itemsTag.FMaterialID;
                    item["FTaxCodePolicy"] = itemsTag.FTaxCodePolicy;
                    // The short name is recovered by removing the item name from the full text and
                    // then dropping the asterisks: "*Steel*Pipe" minus "Pipe" gives "Steel". Text
                    // without "*" gives an empty short name.
                    item["FTaxShortName"] = this.list_invoice_details.Items[i].SubItems[0].Text.Trim().Contains("*") ? this.list_invoice_details.Items[i].SubItems[0].Text.Trim().Replace(strRemoveFTaxShortName, "").Replace("*", "") : "";
                    item["FInvRowType"] = itemsTag.FInvRowType;
                    item["FTaxCode"] = itemsTag.FTaxCode;
                    item["FPriceDecimal"] = itemsTag.FPriceDecimal;
                    item["FItemName"] = strRemoveFTaxShortName;
                    item["FItemSpec"] = this.list_invoice_details.Items[i].SubItems[1].Text.Trim();
                    item["FUnitName"] = this.list_invoice_details.Items[i].SubItems[2].Text.Trim();
                    item["FQty"] = this.list_invoice_details.Items[i].SubItems[3].Text.Trim();
                    item["FAuxPrice"] = itemsTag.FAuxPrice;
                    item["FPrice"] = itemsTag.FPrice;
                    item["FAmount"] = itemsTag.FAmount;
                    item["FAmountIncludeTax"] = itemsTag.FAmountIncludeTax;
                    // Tax rate and tax amount come from the displayed columns, not the Tag, so a
                    // policy word shown in place of a zero rate is passed on as is.
                    item["FTaxRate"] = this.list_invoice_details.Items[i].SubItems[6].Text.Trim();
                    item["FTaxAmount"] = this.list_invoice_details.Items[i].SubItems[7].Text.Trim();
                    item["FDisQuantity"] = itemsTag.FDisQuantity;
                    item["FDisAuxPrice"] = itemsTag.FDisAuxPrice;
                    item["FNote"] = itemsTag.FNote;
                    item["FItemIDs"] = itemsTag.FItemIDs;
                    item["FDetailIDs"] = itemsTag.FDetailIDs;
                    item["FUnitIDs"] = itemsTag.FUnitIDs;
                    invEntryInfoPrivew.Rows.Add(item);
                   
                }

            }
            catch (Exception e)
            {
                LogHelper.Error(e);   
            }
            
         
            return invEntryInfoPrivew;
        }

        /// <summary>
        /// 加载单据明细行
        /// </summary>
        public void LoadInvEntryInfo()
        {
            try
            {
                LogHelper.Info("进入frmInvoice.LoadInvEntryInfo()");
                // A copy is handed to the preview conversion, so m_dtInvEntryEdit itself is not
                // changed by it.
                DataTable dtEdit = this.m_dtInvEntryEdit.Copy();
                DataTable dtPreview = OperBusiness.GetInvEntryToPreview(this.m_objInvParams, dtEdit);
                // Only when the edit rows are a blue/red merge is the preview checked against
                // SplitMaxAmount. On failure a visible form is closed and the method goes on; a
                // form not yet shown gets isNeedClose set and returns before anything is bound. On
                // success the edit-mode button is hidden.
                if (OperBusiness.CheckBlueRedMerger(this.m_dtInvEntryEdit))
                {
                    bool isBreak = OperBusiness.CheckBlueRedMergeredRule(dtPreview, this.m_objInvParams.SplitMaxAmount);
                    if (!isBreak)
                    {
                        if (this.Visible)
                        {
                            this.Close();
                        }
                        else
                        {
                            this.isNeedClose = true;
                            return;
                        }
                    }
                    else
                    {
                        btn_editMode.Visible = false;
                    }
                }
                this.BindInvEntryInfo(dtPreview);//预览明细
                InstanceManager.getInstance().OnNumChanged();

                // This must run after BindInvEntryInfo, because the preview table it builds is
                // read from the freshly bound list.
                this.SetRemarkPluginVal();

            }
            catch(Exception e)
            {
                LogHelper.Error("frmInvoice.LoadInvEntryInfo() 异常："+e);
            }
        }

        /// <summary>
        /// Adds a copy of the edit table and a preview table rebuilt from the list view to
        /// m_dsInvData, then refreshes the remark. An existing table of the same name is removed
        /// first, because a DataSet cannot hold two tables with the same name.
        /// </summary>
        private void SetRemarkPluginVal()
        {
            DataTable dtEdit = this.m_dtInvEntryEdit.Copy();
            dtEdit.TableName = "InvEntryInfoEdit";
            int n = this.m_dsInvData.Tables.IndexOf("InvEntryInfoEdit");
            if (n != -1)
            {
                this.m_dsInvData.Tables.RemoveAt(n);
            }
            this.m_dsInvData.Tables.Add(dtEdit);//编辑表

            DataTable dtPreview = GetNewPreviewEntryData();
            dtPreview.TableName = "InvEntryInfoPrivew";
            int nIndex = this.m_dsInvData.Tables.IndexOf("InvEntryInfoPrivew");
            if (nIndex != -1)
            {
                this.m_dsInvData.Tables.RemoveAt(nIndex);
            }
            this.m_dsInvData.Tables.Add(dtPreview);

            ResetRemark();

        }
        /// <summary>
        /// tb_remark is overwritten only when the remark plugin returns true; otherwise the user's
        /// current text stays.
        /// </summary>
        private void ResetRemark()
        {
            string strRemark = "";
            if (OperBusiness.GetRemarkPlugInStr(this.m_dsInvData, ref strRemark))
            {
                this.tb_remark.Text = strRemark;
            }
        }

        /// <summary>
        /// 通过过滤条件，分批取下一张发票数据
        /// </summary>
        /// <returns></returns>
        private bool LoadNextInvoiceInfo()
        {
            // Returns true only when a next sale bill and its entry rows were loaded and shown. A
            // missing bill, empty entries or any exception leaves the counters unchanged and
            // returns false, with the last two cases logged.
            try
            {
                DataTable dtNextTable = Kingdee.K3.FinARAP.Invoice.Models.DataOperator.GetSaleEntryInfoByParams(this.m_objInvParams); //下一张销售单
                if (dtNextTable != null && dtNextTable.Rows.Count > 0)
                {
                    // rowIndex starts at 1 and is passed by reference, so GetInvEntryInfo can
                    // report how many invoices this bill produces; the sheet total is raised from
                    // it below.
                    int rowIndex = 1;
                    this.m_dtInvEntryEdit = OperBusiness.GetInvEntryInfo(this.m_objInvParams, dtNextTable, ref rowIndex); //获取分录行
                    if (this.m_dtInvEntryEdit == null || this.m_dtInvEntryEdit.Rows.Count == 0)
                    {
                        LogHelper.Error("第" + this.m_iCurrInvSheets + "张发票开票成功，未能加载到下一张发票的分录数据");
                        return false;
                    }
                    // m_strFBillID must be refreshed from the new entries before the header query
                    // that follows uses it.
                    OperBusiness.GetCurrInvFBillInfoStr(this.m_dtInvEntryEdit, ref this.m_strFBillID, ref this.m_strFBillNo);
                    DataTable dtNextHead = Kingdee.K3.FinARAP.Invoice.Models.DataOperator.getSaleHeadInfoByFInterID(m_strFBillID); //下一张销售单头
                    DataTable dtNextInvHeader = OperBusiness.GetInvHeaderInfo(this.m_objInvParams, dtNextHead);
                    this.BindInvHeaderInfo(dtNextInvHeader, false);
                    // Bit 32 of MergeType appends the batch number to the spec, so the grid keeps
                    // the spec column read-only.
                    bool bSpecWithBatch = (this.m_objInvParams.MergeType & 32) == 32;
                    this.dataGridViewEx1.DisplayEdit(this.m_dtInvEntryEdit, m_objInvParams.CustomerID, this.m_objInvParams.IsAmtDiscountInTax, bSpecWithBatch);
                    this.LoadInvEntryInfo();
                    // The total is only ever raised, never lowered: with current sheet 2 and
                    // rowIndex 3 it becomes at least 5, and then the current sheet moves to 3.
                    if (m_iTotalInvSheets < m_iCurrInvSheets + rowIndex)
                    {
                        m_iTotalInvSheets = m_iCurrInvSheets + rowIndex;
                    }
                    m_iCurrInvSheets++;
                    LoadInvSheetsInfo();
                    return true;
                }
            }
            catch (Exception e)
            {

                LogHelper.Error("第"+this.m_iCurrInvSheets+"张发票开票成功，加载下一张发票时异常："+e);
            }
            return false;

        }

        /// <summary>
        /// 重新加载界面位置，以实现界面拉伸时，界面元素正常移动
        /// </summary>
        private void locationSet()
        {
            // Splits the body width 3/5 to 2/5 with integer division. For a width of 1000, the
            // buyer and sales panels get 600, the secret panel starts 2 pixels inside the buyer
            // panel's right edge with width 403, the note panel is 400 wide, and each
            // quarter-width element is 250.
            int totalWidth = this.panel_invoice_body.Width;
            this.panel_buyer_info.Width = totalWidth * 3 / 5;
            int width = totalWidth * 2 / 5;
            Point buyerPanelPos = this.panel_buyer_info.Location;
            this.panel_secret.Location = new Point(buyerPanelPos.X + this.panel_buyer_info.Width - 2, buyerPanelPos.Y);
            this.panel_secret.Width = width + 3;
            this.label_sum.Width = totalWidth / 4;
            this.label_sum_tax.Width = totalWidth / 4;

            this.panel_sales_info.Width = totalWidth * 3 / 5;
            Point salesPanelPos = this.panel_sales_info.Location;
            this.panel_note.Location = new Point(salesPanelPos.X + totalWidth - width, salesPanelPos.Y);
            this.panel_note.Width = width;

            // Centers the title horizontally over the invoice body, keeping its vertical position.
            int x = this.panel_invoice_body.Location.X + (totalWidth - this.label_titles.Width) / 2;
            int y = this.label_titles.Location.Y;
            this.label_titles.Location = new Point(x, y);
            this.panel3.Width = totalWidth / 4;
            this.panel4.Width = totalWidth / 4;
            this.panel5.Width = totalWidth / 4;
            this.panel6.Width = totalWidth / 4;
            // panels 4, 5 and 6 are chained to the right edge of the panel before them, so after
            // the width changes above the four panels sit edge to edge from panel3 onward.
            x = this.panel3.Location.X + this.panel3.Width;
            y = this.panel3.Location.Y;
            this.panel4.Location = new Point(x, y);
            x = this.panel4.Location.X + this.panel4.Width;
            this.panel5.Location = new Point(x, y);
            x = this.panel5.Location.X + this.panel5.Width;
            this.panel6.Location = new Point(x, y);
            // Keeps the user panel directly under the invoice body when the body's height changes.
            this.panel_user.Location = new Point(this.panel_user.Location.X, this.panel_invoice_body.Location.Y + this.panel_invoice_body.Height);

        }
        #endregion

        #region 事件

        //------------------easy draw line
        private void label_buyer_title_Paint(object sender, PaintEventArgs e)
        {
            Label lb = (Label)sender;
            
            // The rectangle is one pixel smaller than the label, so its right and bottom edges
            // fall inside the paint area.
            e.Graphics.DrawRectangle(this.linePens, 0, 0, lb.Width - 1, lb.Height - 1);
     
        }
        private void panel_buyer_info_Paint(object sender, PaintEventArgs e)
        {
            Panel pnl = (Panel)sender;
            // Only panel_invoice_details sets the flag; every other name, including those not
            // listed, is outlined with linePens, and the details panel with a black pen.
            int flag = 0;  
           
            switch (pnl.Name)
            {
                case "panel_buyer_info"://购方信息
                case "panel_invoice_body"://发票主体
                case "panel_secret"://密文
                case "panel_sum"://发票合计
                    break;
                case "panel_invoice_details"://明细
                    flag = 1;
                    break;
                case "panel_sum_row1"://发票合计行1
                case "panel_sales_info"://销方信息
                case "panel_note"://备注
                    break;
            }
            if (flag == 0)
            {
                e.Graphics.DrawRectangle(this.linePens, 0, 0, pnl.Width - 1, pnl.Height - 1);
                return;
            }
            Color penColor = Color.Black;
            Pen newPen = new Pen(penColor);
            e.Graphics.DrawRectangle(newPen, 0, 0, pnl.Width - 1, pnl.Height - 1);
        }
        private Point GetPanelPosition(Panel control)
        {
            // The panel's Location is read as if it were in this form's client coordinates.
            Point btnAbsPos = PointToScreen(control.Location);
            return btnAbsPos;
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Layout is recalculated on every paint of this panel, so resizing the form moves the
            // inner panels before the lines and circles are drawn.
            this.locationSet();
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Point p1 = new Point(this.label_titles.Location.X, this.label_titles.Location.Y + this.label_titles.Height);
            Point p2 = new Point(this.label_titles.Location.X + this.label_titles.Width, p1.Y);
            g.DrawLine(this.linePens, p1, p2);
            g.DrawLine(this.linePens, new Point(p1.X, p1.Y + 3), new Point(p2.X, p2.Y + 3));

            Brush brush = new SolidBrush(Color.FromArgb(127, 137, 148));
            // Centers the invoice panel horizontally in the form while keeping its vertical
            // position.
            var pointCenter = new Point((this.Width - this.panel_invoice_entity.Width) / 2, this.panel_invoice_entity.Location.Y);
            this.panel_invoice_entity.Location = pointCenter;
            // 设置明细行小叉叉处
            //计算3/9的位置
            int totalWidth = this.list_invoice_details.Width;
            // Sum labels are placed on ninths of the detail list width: for a width of 900,
            // label_sum1 and panel_xiaoxie go to x=600, label1_sum2 to x=800, and label_sum_tax1
            // to x=300.
            int iNinth = totalWidth / 9;
            this.label_sum1.Location = new Point(iNinth * 6, this.label_sum1.Location.Y);
            this.label1_sum2.Location = new Point(iNinth * 8, this.label_sum1.Location.Y);

            this.label_sum_tax1.Location = new Point(iNinth * 3, this.label_sum_tax1.Location.Y);

            this.panel_xiaoxie.Location = new Point(iNinth * 6, this.panel_xiaoxie.Location.Y);
            this.label_sum.Height = this.panel_sum_row1.Height;

            // Fourteen 20-pixel circles are drawn down each side, one per thirteenth of the panel
            // height, so the last row (row 13) sits at the bottom edge. For a height of 650 the
            // step is 50 and the top offset is (3 - 10) / 2 = -3 with integer division.
            int height = this.panel_invoice_entity.Height / 13;
            int iCircleTop = (height / 13 - 10) / 2;
            int iRightCircleX = this.panel_invoice_entity.Width - 30;
            for (int row = 0; row < 14; row++)
            {
                g.FillEllipse(brush, 10, height * row + iCircleTop, 20, 20);
                g.FillEllipse(brush, iRightCircleX, height * row + iCircleTop, 20, 20);
            }
        }


        //---------------------------------封装传到e发票的发票对象

        private Model_SJD packegeData()
        {
            // Fills the issuing request from form controls and the detail list. label_sum1.Tag and
            // label_sum_tax2.Tag must be set, because they are read with ToString.
            Model_SJD sjd = new Model_SJD();
            string str = "";
            sjd.kpzl = Kingdee.K3.FinARAP.Invoice.Models.MatchMsg.getInvoiceType(this.m_objInvParams.FClassTypeID.ToString()); //发票种类 0 专 2 电子
            sjd.ddh = "w0000000";  //订单号
            sjd.hsbz = "0";  //金额是否含税
            // Red invoices set the type flag to "1" and also carry the original invoice code and
            // number below; blue invoices send "0" without them.
            sjd.kplx = this.m_objInvParams.IsRedInvBill == true ? "1" : "0"; //是否红票
            sjd.ylbz = "0";   //预留属性

            if (this.m_objInvParams.IsRedInvBill)  //如果是红冲   
            {
                LogHelper.Error("原发票代码：" + this.m_Yfpdm+"原发票好吗："+this.m_Yfphm);
                sjd.yfpdm = m_Yfpdm;//原发票代码
                sjd.yfphm = m_Yfphm;//原发票号码
            }
            // 销方相关信息
            // 销方名称
            sjd.xhf_mc = this.sales_name.Text;
            // 销方识别号
            sjd.xhf_nsrsbh = this.sales_number.Text;



            sjd.xhf_dzdh = this.m_sSalesEnterAddr + " " + this.m_sSalesEnterTel; //销方地址、电话
                sjd.ghf_sj = this.txt_selphone.Text; //购方手机号
                sjd.ghf_openid = "";//购方openid
                //2016年12月26日14:50:37增加：增加可配标记
                sjd.xhf_yhzh = this.sales_bank.Text;  //销方银行账号  3：开户银行+银行账号
                sjd.ghf_nsrsbh = this.txt_buyer_number.Text; //购方识别号
                sjd.ghf_dzdh = this.txt_buyer_contactInfo.Text;  //购方地址电话
                sjd.ghf_yhzh = this.txt_buyer_bank.Text;   //购方银行账号  3：开户银行+银行账号
                sjd.ghf_mc = this.cob_buyer_name.Text;   //购方单位名称
                sjd.kpy = this.FBillerID.Text;
                sjd.sky = this.FHooker.Text; //收款人、发票审核
                sjd.fhr = this.FChecker.Text; //复核人
                str = this.label_sum1.Tag.ToString(); //不含税价
                sjd.hjbhsje = str; //合计不含税金额
                str = this.label1_sum2.Text; //含税价
                // Takes the text starting two characters after the ¥ sign, so "¥ 113.00" gives
                // "113.00". Without a ¥, IndexOf returns -1 and only the first character is
                // dropped.
                sjd.kphjse = str.Substring(str.IndexOf("¥") + 2);
                str = this.label_sum_tax2.Tag.ToString();  //大写的价格
                sjd.jshjje = str; //价税合计
                sjd.bz = this.tb_remark.Text; //备注


            List<Model_Items> items = new List<Model_Items>();
            for (int i = 0; i < this.list_invoice_details.Items.Count; i++)
            {
                Model_ItemsTag item = JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.Items[i].Tag.ToString());
                Model_Items detailItem = new Model_Items();
                detailItem.sm = "";   //折扣行依赖前一行，身名改为空
                // A blank row type is sent as "0".
                detailItem.xmlx = item.FInvRowType.ToString().Length>0? item.FInvRowType.ToString():"0";   //项目类型 0 正常行 1折扣行
                detailItem.xmmc = item.FItemName;
                detailItem.ggxh = this.list_invoice_details.Items[i].SubItems[1].Text.Trim();
                detailItem.xmdw = this.list_invoice_details.Items[i].SubItems[2].Text.Trim();       //单位
                detailItem.xmsl = this.list_invoice_details.Items[i].SubItems[3].Text.Trim();
                detailItem.xmdj = item.FAuxPrice;
             
                detailItem.xmje = item.FAmount;       //不含税金额
                double dd1;
                // A numeric rate is divided by 100, so "13" becomes "0.13"; text such as a policy
                // word is passed through unchanged.
                detailItem.sl = double.TryParse(this.list_invoice_details.Items[i].SubItems[6].Text.Trim(), out dd1)? (double.Parse(this.list_invoice_details.Items[i].SubItems[6].Text.Trim()) / 100).ToString() : this.list_invoice_details.Items[i].SubItems[6].Text.Trim() ;//单行税率（原始前端先乘以了100，现在除以 100 变为0.16等之前的形式,若为字符串“免税”，则保留原文）
                detailItem.se = this.list_invoice_details.Items[i].SubItems[7].Text.Trim();        //税额
                // Normally the tax code is looked up from the material and customer mapping. In
                // the other mode, FMaterialID is expected to hold a serialized Model_TaxCode and
                // is parsed directly.
                if(!_isExtraRedInfo)
                {
                    LogHelper.Info("税收分类编码" + detailItem.sl+" "+item.FTaxCode.ToString()+" "+item.FMaterialID.ToString()+" "+ m_objInvParams.CustomerID);
                    detailItem.taxcode = taxCode(detailItem.sl, item.FTaxCode.ToString(), item.FMaterialID.ToString(), m_objInvParams.CustomerID); //税收分类编码 taxCodePolicy
                }
                else
                    detailItem.taxcode =JsonHelper.JsonToObject< Model_TaxCode>(item.FMaterialID);
                items.Add(detailItem);
            }
            sjd.items = items;
            return sjd;
        }

        private Model_SJD_NEW packegeDataNew()
        {
            // Same packing as packegeData, but the type flag is always "0", with no original
            // invoice fields, and it adds email, list flag, operation code and a flag set to "0".
            // Discount rows take their quantity and price from the tag's discount fields.
            Model_SJD_NEW sjd = new Model_SJD_NEW();
            string str = "";

            sjd.kpzl = Kingdee.K3.FinARAP.Invoice.Models.MatchMsg.getInvoiceType(this.m_objInvParams.FClassTypeID.ToString()); //发票种类 0 专 2 电子
            sjd.ddh = "w0000000";  //订单号
            sjd.hsbz = "0";  //金额是否含税
            sjd.kplx = "0"; //是否红票
            sjd.ylbz = "0";   //预留标志


            // 销方相关信息
            // 销方名称
            sjd.xhf_mc = this.sales_name.Text;
            // 销方识别号
            sjd.xhf_nsrsbh = this.sales_number.Text;
            sjd.tschbz = "0";
            sjd.czdm = "10"; // 10 开票  20 代开
            sjd.qdbz = "0";//0不是清单,1是清单

            sjd.xhf_dzdh = this.m_sSalesEnterAddr + " " + this.m_sSalesEnterTel; //销方地址、电话

            #region 2016年12月2日增加：UAT增加api接口

                sjd.ghf_sj = this.txt_selphone.Text; //购方手机号
                sjd.ghf_openid = ""; //购方openid
                sjd.ghf_email = this.txt_email.Text; //购方email
                //2016年12月26日14:50:37增加：增加可配标记
                sjd.xhf_yhzh = this.sales_bank.Text; //销方银行账号  3：开户银行+银行账号
                sjd.ghf_nsrsbh = this.txt_buyer_number.Text; //购方识别号
                sjd.ghf_dzdh = this.txt_buyer_contactInfo.Text; //购方地址电话
                sjd.ghf_yhzh = this.txt_buyer_bank.Text; //购方银行账号  3：开户银行+银行账号
                sjd.ghf_mc = this.cob_buyer_name.Text; //购方单位名称
                sjd.kpy = this.FBillerID.Text;
                sjd.sky = this.FHooker.Text; //收款人、发票审核
                sjd.fhr = this.FChecker.Text; //复核人
                //可能为空，主要取决于存入表的值    最坏的可能时undefined
                str = this.label_sum1.Tag.ToString(); //不含税价
                sjd.hjbhsje = str; //合计不含税金额
                str = this.label1_sum2.Text; //含税价
                sjd.kphjse = str.Substring(str.IndexOf("¥") + 2);
                str = this.label_sum_tax2.Tag.ToString(); //大写的价格
                sjd.jshjje = str; //价税合计
                sjd.bz = this.tb_remark.Text; //备注

            
            #endregion


            List<Model_Items> items = new List<Model_Items>();
            for (int i = 0; i < this.list_invoice_details.Items.Count; i++)
            {
                Model_ItemsTag item = JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.Items[i].Tag.ToString());
                Model_Items detailItem = new Model_Items();
                detailItem.sm = "";   //折扣行依赖前一行，身名改为空
                detailItem.xmlx = item.FInvRowType.ToString().Length>0? item.FInvRowType.ToString():"0";   //项目类型 0 正常行 1折扣行

                detailItem.xmmc = item.FItemName;
                detailItem.ggxh = this.list_invoice_details.Items[i].SubItems[1].Text.Trim();
                detailItem.xmdw = this.list_invoice_details.Items[i].SubItems[2].Text.Trim();       //单位
                // For discount rows (type "1"), FDisQuantity and FDisAuxPrice from the Tag replace
                // the displayed quantity and FAuxPrice.
                detailItem.xmsl = detailItem.xmlx == "1" ? item.FDisQuantity : this.list_invoice_details.Items[i].SubItems[3].Text.Trim();       //数量
                detailItem.xmdj = detailItem.xmlx == "1" ? item.FDisAuxPrice : item.FAuxPrice;
                detailItem.xmje = item.FAmount;       //不含税金额

                double dd1;
                detailItem.sl = double.TryParse(this.list_invoice_details.Items[i].SubItems[6].Text.Trim(), out dd1) ? (double.Parse(this.list_invoice_details.Items[i].SubItems[6].Text.Trim()) / 100).ToString() : this.list_invoice_details.Items[i].SubItems[6].Text.Trim(); //单行税率（原始前端先乘以了100，现在除以 100 变为0.16等之前的形式,若为字符串“免税”，则保留原文）
                detailItem.se = this.list_invoice_details.Items[i].SubItems[7].Text.Trim();        //税额
                // Unlike packegeData, the tax code always comes from the mapping lookup.
                detailItem.taxcode = taxCode(detailItem.sl, item.FTaxCode.ToString(), item.FMaterialID.ToString(), m_objInvParams.CustomerID); //税收分类编码 taxCodePolicy

                items.Add(detailItem);
            }
            sjd.items = items;
            return sjd;
        }


        /// <summary>
        /// Fills the tax code only when taxcode is non-empty; otherwise it returns a new
        /// Model_TaxCode with none of its fields set here.
        /// </summary>
        private Model_TaxCode taxCode(string taxcode,double dsl)
        {
            Model_TaxCode code = new Model_TaxCode();
            if (taxcode.Length > 0)
            {
                code.bmbb = "1.0";
                code.ssflbm = taxcode;

                code.kce = "";
                code.ssyhzcnr = "";
                code.ssyhzc = "0";
                code.lslbs = "";
                code.qyzbm = "12345678";
            }
    
            return code;
        }


        /// <summary>
        /// Builds the per-line tax code from the first row of the customer–material mapping. It
        /// uses the version in FJson, or "29.0" if FJson cannot be parsed. With no mapping row it
        /// uses "29.0" and defaults; on any other exception it uses "1.0" with fixed defaults and
        /// logs the error.
        /// </summary>
        public  Model_TaxCode  taxCode(string sl, string taxcode,string itemId, string custId)
        {
           
            Model_TaxCode code = new Model_TaxCode();
            try
            {
                var result = Kingdee.K3.FinARAP.Invoice.Models.DataOperator.GetCustItemMapInfo(itemId,custId);
                if (result != null && result.Rows.Count > 0)
                {
                    Model_Nodes nodes = new Model_Nodes();
                    try
                    {
                        nodes = JsonHelper.JsonToObject<Model_Nodes>(result.Rows[0]["FJson"].ToString()); //编码表版本
                        code.bmbb = nodes.version;
                    }
                    catch
                    {
                        code.bmbb = "29.0";
                    }
                    string policy = result.Rows[0]["FPolicy"].ToString();
                    double dsl;
                    // A rate that is not numeric, such as "免税" passed through from the list, is
                    // treated as "0", so it receives a zero-rate mark below.
                    if (!double.TryParse(sl,out dsl))
                    {
                        sl = "0";
                    }
                    code.kce = "";   
					// Zero-rate mark by policy: 出口退税 gives "0", 免税 "1", 不征税 "2", and any other
					// policy "3"; a non-zero rate gives "". For example, rate "免税" with policy 免税
					// ends as "1".
					code.lslbs = sl == "0" ? (policy == "出口退税" ? "0" :  (policy == "免税" ? "1" : (policy == "不征税" ? "2" : "3" ))) : "";//税率为0
                  code.qyzbm = "";
                    code.ssflbm = taxcode;
                    code.ssyhzc = result.Rows[0]["FEnjoyPolicy"].ToString();
                    // A policy of "无" sends empty policy content; any other policy text is sent as
                    // it is.
                    code.ssyhzcnr = policy == "无" ? "" : policy;
                }
                else
                {
                    code.bmbb = "29.0";
                    code.ssflbm = taxcode;

                    code.kce = "";
                    code.ssyhzcnr = "";
                    code.ssyhzc = "0";
                    code.lslbs = "";
                    code.qyzbm = "";
                }
            
            }
            catch (Exception e)
            {
                code.bmbb = "1.0";
                code.ssflbm = taxcode;
                code.kce = "";
                code.ssyhzcnr = "";
                code.ssyhzc = "0";
                code.lslbs = "";
                code.qyzbm = "12345678";
               
                LogHelper.Error(e);
            }
            return code;
        }
        //----------------单据操作：单据类型下单据及操作---------------------------------

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Lines are deleted from the edit grid only after the user confirms.
            if (DialogResult.OK == MessageBox.Show("确定要删除选中行吗?", "金蝶提示", MessageBoxButtons.OKCancel))
            {
                dataGridViewEx1.DeleteLine();
            }


        }

        private void btn_multiChg_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageBox.Show("确定要批量修改吗?", "金蝶提示", MessageBoxButtons.OKCancel))
            {
                // Focus is moved off the grid to the buyer number box before the batch change
                // runs.
                txt_buyer_number.Focus();
                dataGridViewEx1.MultiChange();
            }
        }
        #endregion

        private void btn_editMode_Click(object sender, EventArgs e)
        {
            this.txt_buyer_number.Focus();
            // The same button both enters and confirms edit mode. Its text "编辑" means entering,
            // which only switches the mode and raises the grid number-changed event.
            if (btn_editMode.Text == "编辑")
            {
                IsEditMode = true;
                eventChange.OnDtgNumChanged();
                return;
            }
            // Any text in dgtTig means grid validation has failed, and confirming is refused.
            if (!string.IsNullOrEmpty(dgtTig.Text))
            {
                CCommonHelper.ShowMessage("校验不通过无法点击确定！");
                return;
            }
            else
            {
                this.dgtTig.Text = "";
            }

            // The edited grid table is copied into m_dtInvEntryEdit, and the bill id and number
            // are refreshed from it, before edit mode is left and the preview is rebuilt from the
            // new rows.
            this.m_dtInvEntryEdit = this.dataGridViewEx1.GetEditedTable().Copy();
            OperBusiness.GetCurrInvFBillInfoStr(this.m_dtInvEntryEdit, ref this.m_strFBillID, ref this.m_strFBillNo);

            IsEditMode = false;

            LoadInvEntryInfo();
        }

    }
}
