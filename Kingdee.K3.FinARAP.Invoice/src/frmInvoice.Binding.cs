/*
 * Fills and restyles the invoice form's header, seller, buyer and detail-line controls from
 * DataTables and from a looked-up original invoice, mostly for red (reversing) invoices. Each
 * detail row is shown as a ListViewItem whose Tag holds a JSON-serialized Model_ItemsTag; the
 * visible columns are derived from that tag. Later steps such as AddTaxShortToList read the tag
 * back to work on the rows. Red-invoice setup runs in a fixed order: initRedBillForm looks up the
 * original invoice, then applies either the full red styling and read-only locks or a lighter
 * variant when the lookup returns nothing. The flag m_objInvParams.IsRedInvBill is shared state:
 * the entry binders read it to color rows red, and BindRedInvHeadInfo sets it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Globalization;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 蓝票界面
    /// </summary>
    public partial class frmInvoice : Form
    {
        /// <summary>
        /// Replaces each detail row's displayed name with the short name of its tax classification
        /// code, using one batch request for every row instead of one call per row.
        /// </summary>
        public void AddTaxShortToList()
        {
            //根据编码批量获取并显示简称
            //取编码列表并查询
            Model_SJD_ShortTaxCode param = new Model_SJD_ShortTaxCode { ssflbms = new System.Collections.Generic.List<Model_ShortTaxCode_Items>() };
            Model_ShortTaxCodeError returnModl;
            // Every row's Tag must hold JSON for Model_ItemsTag; a row without a Tag throws here,
            // outside any catch, so no request is sent.
            for (int i = 0; i < list_invoice_details.Items.Count; i++)
            {
                Model_ShortTaxCode_Items TaxCode = new Model_ShortTaxCode_Items();
                Model_ItemsTag tag = JsonHelper.JsonToObject<Model_ItemsTag>(list_invoice_details.Items[i].Tag.ToString());
                TaxCode.ssflbm = tag.FTaxCode;
                param.ssflbms.Add(TaxCode);
            }
            // One request carries all codes in list order; duplicate codes are sent as-is, and the
            // lookup below uses the first match for each.
            returnModl = (Model_ShortTaxCodeError)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_GET_SHORT_TAX_CODE, param);
            // Only the result code "0000" counts as success; on any other code the row texts stay
            // unchanged and only an error is logged.
            if (returnModl.errcode == "0000")
            {
                LogHelper.Debug("获取税收分类编码简称成功");
                for (int i = 0; i < list_invoice_details.Items.Count; i++)
                {
                    try
                    {
                        Model_ItemsTag tag = JsonHelper.JsonToObject<Model_ItemsTag>(list_invoice_details.Items[i].Tag.ToString());
                        string itemTaxCode = tag.FTaxCode;
                        // List.Find returns null when no returned entry matches the row's code, so
                        // reading abbr then throws; the catch below logs it and leaves that row's
                        // text as it was.
                        string abbr = returnModl.ssflbms.Find(
                            O => O.ssflbm == itemTaxCode
                            ).abbr;
                        if (string.IsNullOrEmpty(abbr))
                        {
                            continue;
                        }
                        // SubItems[0] is the item's own Text, i.e. the first column, so this
                        // overwrites the item name shown there.
                        list_invoice_details.Items[i].SubItems[0].Text = abbr;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Debug(ex.ToString());
                    }
                }
            }
            else
            {
                LogHelper.Error("批量获取分类编码简称失败！");
            }

        }

        /// <summary>
        /// 绑定红票额外导入的红字信息表信息
        /// </summary>
        /// <param name="dtFinPreviewEntry"></param>
        private void BindExtraRedInfoEntryInfo2RedBill(DataTable dtFinPreviewEntry)
        {
            // The list is cleared even when the table is null or empty, so an empty input leaves
            // an empty list and skips the red-bill-count notification.
            list_invoice_details.Items.Clear();
            if (dtFinPreviewEntry != null && dtFinPreviewEntry.Rows.Count > 0)
            {
                for (int j = 0; j < dtFinPreviewEntry.Rows.Count; j++)
                {
                    DataRow dr = dtFinPreviewEntry.Rows[j];
                    Model_ItemsTag tag = new Model_ItemsTag();


                    ListViewItem item = new ListViewItem();
                    // The row is colored by the shared flag, so the flag has to be set before
                    // binding for rows to show in red.
                    if (m_objInvParams.IsRedInvBill)
                    {
                        item.ForeColor = Color.Red;
                        LogHelper.Debug("列表字段变红");
                    }
                    else
                    {
                        LogHelper.Debug("列表字段未变红");
                    }

                    // The count is read before this item is added, so rows 0, 2, 4 … get the
                    // shaded background and rows alternate.
                    if (list_invoice_details.Items.Count % 2 == 0)
                    {
                        item.BackColor = Color.FromArgb(220, 230, 240);
                    }

                    // FJson here holds tax code data (classification code and preferential policy
                    // text) and is also stored whole as FMaterialID below.
                    Model_TaxCode taxCodeInfo = JsonHelper.JsonToObject<Model_TaxCode>(dr["FJson"].ToString());
                    // Amounts go through double before decimal and are cut to 2 places; e.g.
                    // amount 100 and tax 13 give FAmount 100 and FAmountIncludeTax 113.
                    tag.FAmount = DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(dr["FOpInvAmount"].ToString())), 2).ToString();
                    tag.FAmountIncludeTax = DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(dr["FOpInvAmount"].ToString()) + double.Parse(dr["FOpInvTaxAmount"].ToString())), 2).ToString();
                    // Unit prices divide by quantity and are only computed when a quantity exists;
                    // with amount 100, tax 13 and quantity 4, FAuxPrice is 25 and FPrice 28.25
                    // before cutting to KPriceDecimal places. A null quantity leaves both prices
                    // empty.
                    tag.FAuxPrice = dr["FOpInvQty"] == DBNull.Value ? "" : (DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(dr["FOpInvAmount"].ToString()) / double.Parse(dr["FOpInvQty"].ToString())), ConstInfo.KPriceDecimal).ToString(CultureInfo.InvariantCulture));
                    tag.FPrice = dr["FOpInvQty"] == DBNull.Value ? "" : DecimalHelper.CutDecimalWithNZero((decimal)((double.Parse(dr["FOpInvAmount"].ToString()) + double.Parse(dr["FOpInvTaxAmount"].ToString())) / double.Parse(dr["FOpInvQty"].ToString())), ConstInfo.KPriceDecimal).ToString(CultureInfo.InvariantCulture);

                    tag.FTaxCodePolicy = taxCodeInfo.ssyhzcnr;
                    // Every imported row is treated as a normal line (row type "0"); no discount
                    // pairing is done here.
                    tag.FInvRowType = "0";
                    tag.FMaterialID = dr["FJson"].ToString();
                    tag.FItemName = dr["FTaxServicesName"].ToString();
                    tag.FTaxCode = taxCodeInfo.ssflbm;
                    // The price precision recorded in the tag follows the digits actually present
                    // in the excluding-tax price string.
                    tag.FPriceDecimal = DecimalHelper.GetDecimalOfNum(tag.FAuxPrice).ToString();
                    string itemTag = JsonHelper.ObjectToJson(tag);
                    item.Tag = itemTag;
                    item.Text = dr["FTaxServicesName"].ToString();
                    item.SubItems.Add(dr["FOpInvModel"].ToString()).Name = "FType";
                    item.SubItems.Add(dr["FOpInvUnit"].ToString()).Name = "FUnit";
                    item.SubItems.Add(dr["FOpInvQty"] == DBNull.Value ? "" : double.Parse(dr["FOpInvQty"].ToString()).ToString()).Name = "FQty";
                    // The header text of column 4 picks the display mode: if it reads "unit price
                    // (excluding tax)" the net price and net amount are shown, otherwise the
                    // tax-inclusive pair. Both pairs are always stored in the tag.
                    if (list_invoice_details.Columns[4].Text == "单价（不含税）")
                    {
                        item.SubItems.Add(tag.FAuxPrice).Name = "FAuxPrice";
                        item.SubItems.Add(tag.FAmount).Name = "FAmount";
                    }
                    else
                    {
                        item.SubItems.Add(tag.FPrice).Name = "FAuxPrice";
                        item.SubItems.Add(tag.FAmountIncludeTax).Name = "FAmount";
                    }

                    LogHelper.Debug("税率" + dr["FOpInvTaxRate"].ToString());
                    // For a zero rate, the column shows the policy text when it is one of the
                    // three special cases (tax-exempt, non-taxable, export refund); any other
                    // policy shows "0".
                    if (double.Parse(dr["FOpInvTaxRate"].ToString()) != 0)
                    {
                        LogHelper.Debug("税率不等于0");
                        item.SubItems.Add(DecimalHelper.CutZero(dr["FOpInvTaxRate"].ToString())).Name = "FTaxRate";
                    }
                    else
                    {
                        LogHelper.Debug("税率等于0");
                        string sFTaxRateContent = "0";
                        string sFTaxPolicyContent = tag.FTaxCodePolicy;
                        LogHelper.Debug("税收优惠政策内容：" + sFTaxPolicyContent);
                        if (sFTaxPolicyContent == "免税" || sFTaxPolicyContent == "不征税" || sFTaxPolicyContent == "出口退税")
                        {
                            sFTaxRateContent = sFTaxPolicyContent;
                        }
                        item.SubItems.Add(sFTaxRateContent).Name = "FTaxRate";
                    }
                    // The tax amount column is forced to "0.00" whenever the rate is zero,
                    // whatever the stored tax amount is.
                    if (double.Parse(dr["FOpInvTaxRate"].ToString()) == 0)
                    {
                        item.SubItems.Add("0.00").Name = "FTaxAmount";
                    }
                    else
                    {
                        item.SubItems.Add(DecimalHelper.CutAmoutZero(dr["FOpInvTaxAmount"].ToString())).Name = "FTaxAmount";
                    }
                    list_invoice_details.Items.Add(item);


                }
                // Fired once after all rows are added, and only when at least one row came in.
                InstanceManager.getInstance().OnRedBillNumChanged();
            }
        }

        /// <summary>
        /// Rebuilds the detail list for a red invoice from stored entry rows whose FJson already
        /// holds a full Model_ItemsTag, flipping signs so the stored values become positive-style
        /// figures for later calculations.
        /// </summary>
        private void BindRedInvEntryInfo(DataTable dtFinPreviewEntry)
        {
            list_invoice_details.Items.Clear();
            if (dtFinPreviewEntry != null && dtFinPreviewEntry.Rows.Count > 0)
            {
                for (int j = 0; j < dtFinPreviewEntry.Rows.Count; j++)
                {
                    DataRow dr = dtFinPreviewEntry.Rows[j];
                    // Rows typed "1" are skipped on their own; they are only read as the partner
                    // of the row before them when that row is typed "2".
                    if (dr["FInvRowsType"].ToString() == "1")
                    {
                        continue;
                    }
                    Model_ItemsTag tag = JsonHelper.JsonToObject<Model_ItemsTag>(dr["FJson"].ToString());
                    string itemTag = JsonHelper.ObjectToJson(tag);
                    // A tag that serializes to blank text aborts the whole binding after a
                    // message; rows already added stay in the list and the red-bill-count
                    // notification is not raised.
                    if (itemTag.Trim().Length == 0)
                    {
                        CCommonHelper.ShowMessage("发票明细行绑定失败！");
                        return;
                    }
                    ListViewItem item = new ListViewItem();
                    if (m_objInvParams.IsRedInvBill)
                    {
                        item.ForeColor = Color.Red;
                        LogHelper.Debug("列表字段变红");
                    }
                    else
                    {
                        LogHelper.Debug("列表字段未变红");
                    }

                    if (list_invoice_details.Items.Count % 2 == 0)
                    {
                        item.BackColor = Color.FromArgb(220, 230, 240);
                    }


                    decimal amount;
                    amount = 0;
                    // A row typed "2" is a discounted line and is merged with the row after it,
                    // assumed to be its discount line, into one normal line (type "0"). This needs
                    // the discount row to directly follow it in the table.
                    if (dr["FInvRowsType"].ToString() == "2")
                    {
                        //若是折扣行
                        DataRow discountor = dtFinPreviewEntry.Rows[j + 1];
                        tag.FInvRowType = "0";
                        // Both amounts are summed and negated; e.g. line amount -100 with discount
                        // 10 gives 90, tax -13 with 1.3 gives 11.7, so the tax-inclusive amount is
                        // 101.7.
                        decimal discountedAmount = DecimalHelper.CutDecimalWithNZero((decimal)(-1 * (double.Parse(dr["FOpInvAmount"].ToString()) + double.Parse(discountor["FOpInvAmount"].ToString()))), 2);
                        amount = DecimalHelper.CutDecimalWithNZero((decimal)(-1 * (double.Parse(dr["FOpInvTaxAmount"].ToString()) + double.Parse(discountor["FOpInvTaxAmount"].ToString()))), 2);
                        decimal amountIncludeTax = DecimalHelper.CutDecimalWithNZero(discountedAmount + amount, 2);
                        // Quantity is negated as well; with a stored -2 the quantity is 2, so the
                        // example gives net price 45 and gross price 50.85, cut to KPriceDecimal
                        // places.
                        double qty = -1 * double.Parse(dr["FOpInvQty"].ToString());
                        tag.FAmount = discountedAmount.ToString(CultureInfo.InvariantCulture);
                        LogHelper.Debug("被折扣行金额：" + dr["FOpInvAmount"].ToString() + "  折扣行金额" + discountor["FOpInvAmount"].ToString() + "  计算后金额" + discountedAmount);
                        tag.FAmountIncludeTax = amountIncludeTax.ToString(CultureInfo.InvariantCulture);
                        tag.FAuxPrice = DecimalHelper.CutDecimalWithNZero(discountedAmount / (decimal)qty, ConstInfo.KPriceDecimal).ToString();
                        tag.FPrice = DecimalHelper.CutDecimalWithNZero(amountIncludeTax / (decimal)qty, ConstInfo.KPriceDecimal).ToString();

                    }
                    else
                    {
                        //因为红票枚举属性修改，为了后续计算方便而加的处理
                        tag.FAmount = DecimalHelper.CutDecimalWithNZero((decimal)(-1 * double.Parse(tag.FAmount)), 2).ToString();
                        // Only the two amounts are negated here; prices in the tag are kept as
                        // stored, and the tax amount is negated only in the displayed column
                        // below.
                        tag.FAmountIncludeTax = DecimalHelper.CutDecimalWithNZero((decimal)(-1 * double.Parse(tag.FAmountIncludeTax)), 2).ToString();
                    }
                    // The tag is serialized again because the sign and discount changes above were
                    // made after the first serialization.
                    itemTag = JsonHelper.ObjectToJson(tag);
                    item.Tag = itemTag;
                    item.Text = dr["FTaxServicesName"].ToString();
                    item.SubItems.Add(dr["FOpInvModel"].ToString()).Name = "FType";
                    item.SubItems.Add(dr["FOpInvUnit"].ToString()).Name = "FUnit";
                    // The quantity is negated in decimal and "G29" drops trailing zeros, so a
                    // stored "-2.000" shows as "2".
                    item.SubItems.Add(dr["FOpInvQty"] == DBNull.Value ? "" : ((Decimal.MinusOne) * Decimal.Parse(dr["FOpInvQty"].ToString())).ToString("G29")).Name = "FQty";
                    if (list_invoice_details.Columns[4].Text == "单价（不含税）")
                    {
                        item.SubItems.Add(tag.FAuxPrice).Name = "FAuxPrice";
                        item.SubItems.Add(tag.FAmount).Name = "FAmount";
                    }
                    else
                    {
                        item.SubItems.Add(tag.FPrice).Name = "FAuxPrice";
                        item.SubItems.Add(tag.FAmountIncludeTax).Name = "FAmount";
                    }

                    LogHelper.Debug("税率" + dr["FOpInvTaxRate"].ToString());
                    if (double.Parse(dr["FOpInvTaxRate"].ToString()) != 0)
                    {
                        LogHelper.Debug("税率不等于0");
                        item.SubItems.Add(DecimalHelper.CutZero(dr["FOpInvTaxRate"].ToString())).Name = "FTaxRate";
                    }
                    else
                    {
                        LogHelper.Debug("税率等于0");
                        string sFTaxRateContent = "0";
                        string sFTaxPolicyContent = tag.FTaxCodePolicy;
                        LogHelper.Debug("税收优惠政策内容：" + sFTaxPolicyContent);
                        if (sFTaxPolicyContent == "免税" || sFTaxPolicyContent == "不征税" || sFTaxPolicyContent == "出口退税")
                        {
                            sFTaxRateContent = sFTaxPolicyContent;
                        }
                        item.SubItems.Add(sFTaxRateContent).Name = "FTaxRate";
                    }
                    if (double.Parse(dr["FOpInvTaxRate"].ToString()) == 0)
                    {
                        item.SubItems.Add("0.00").Name = "FTaxAmount";
                    }
                    else
                    {
                        // For merged discount lines the tax column shows the combined tax computed
                        // above (11.7 in the example), not the raw tax amount of the row.
                        if (dr["FInvRowsType"].ToString() == "2")
                        {
                            item.SubItems.Add(amount.ToString()).Name = "FTaxAmount";
                        }
                        else
                        {
                            // A minus sign is put in front of the formatted stored tax, so a
                            // stored 13 shows as -13; the code does not check whether the stored
                            // value is already negative.
                            item.SubItems.Add("-" + DecimalHelper.CutAmoutZero(dr["FOpInvTaxAmount"].ToString())).Name = "FTaxAmount";
                        }
                    }
                     list_invoice_details.Items.Add(item);
                }
                InstanceManager.getInstance().OnRedBillNumChanged();
            }
        }

        /// <summary>
        /// The window title includes the expected and current sheet numbers only when the invoice
        /// is split across more than one sheet; a single sheet gets the plain title.
        /// </summary>
        private void LoadInvSheetsInfo()
        {
            if (m_iTotalInvSheets > 1)
            {
                this.Text = "K/3 WISE 税务开票" + "         预计发票" + m_iTotalInvSheets + "张    当前为第" + m_iCurrInvSheets + "张";
            }
            else
            {
                this.Text = "K/3 WISE 税务开票";
            }
        }

        /// <summary>
        /// Prepares the form for a red invoice that references an original invoice by code and
        /// number. Buttons that edit or discount lines are hidden so the copied lines cannot be
        /// changed.
        /// </summary>
        public void initRedBillForm(string sInvoiceCode, string sInvoiceNo, string sInfoAppNum = "")
        {

            LogHelper.Debug(m_objInvParams.IsRedInvBill ? "红字标志位正" : "红字标志位负");
            btn_rebate.Visible = false;
            btn_rebateAll.Visible = false;
            btn_remove.Visible = false;
            m_sInvoiceCode = sInvoiceCode;
            m_sInvoiceNo = sInvoiceNo;
            // For imported red-letter information the original code and number are also kept in
            // the fields that hold the original invoice reference.
            if (_isExtraRedInfo)
            {
                m_Yfpdm = sInvoiceCode;
                m_Yfphm = sInvoiceNo;
            }
            m_Hzsqdbm = sInfoAppNum;
            // When the original invoice is found, the full red style and read-only locks are
            // applied. Otherwise only the lighter red-discount style and locks are applied, and a
            // warning is shown.
            if (loadDataFromHistoricalInvoice(sInvoiceCode, sInvoiceNo, sInfoAppNum))
            {
                changeStyle4Red();
                setRedFieldReadOnly();
            }
            else
            {



                ChangeStyle4RedDiscount();

                setRedDiscountFieldReadOnly();


                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("无法查询到原蓝票信息！"), true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Lighter red styling used when the original invoice cannot be loaded: it marks the form
        /// and totals as red and hides edit mode, but leaves field backgrounds unchanged.
        /// </summary>
        private void ChangeStyle4RedDiscount()
        {
            lb_redBillTag.Visible = true;
            pb_RedBill.Visible = true;
            label_sum1.ForeColor = Color.Red;
            label1_sum2.ForeColor = Color.Red;
            label_sum_tax1.ForeColor = Color.Red;
            label_sum_tax2.ForeColor = Color.Red;
            btn_editMode.Visible = false;

        }

        /// <summary>
        /// Locks only the OpenID field and buyer-name typing; the detail list is locked only for
        /// invoice type "2".
        /// </summary>
        private void setRedDiscountFieldReadOnly()
        {
            OpenID_txt.ReadOnly = true;
            if (m_objInvParams.InvoiceType == "2")
            {
                list_invoice_details.ReadOnly = true;
            }
            cob_buyer_name.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 从历史发票获取信息，红票专用
        /// </summary>
        /// <param name="sInvoiceCode"></param>
        /// <param name="sInvoiceNo"></param>
        private bool loadDataFromHistoricalInvoice(string sInvoiceCode, string sInvoiceNo, string sInfoAppNum = "")
        {
            // The query result is cast below by invoice type: type "1" expects
            // Model_PaperQueryError_SJD and type "2" expects Model_Invoice_New. A null result
            // means not found.
            object queryReturn = OperBusiness.queryInvoice(m_objInvParams.FClassTypeID.ToString(), m_objInvParams.InvoiceType.ToString(), sInvoiceCode, sInvoiceNo);
            if (queryReturn != null)
            {
                if (m_objInvParams.InvoiceType.ToString() == "1")
                {
                    Model_PaperQueryError_SJD resultModel = (Model_PaperQueryError_SJD)queryReturn;

                    // DataSource is cleared first because Items of a data-bound ComboBox cannot be
                    // edited; the buyer list is then reduced to the original buyer alone.
                    cob_buyer_name.DataSource = null;
                    cob_buyer_name.Items.Clear();
                    cob_buyer_name.Items.Add(resultModel.ghf_mc);
                    cob_buyer_name.SelectedItem = resultModel.ghf_mc;
                    txt_buyer_number.Text = resultModel.ghf_nsrsbh;
                    txt_buyer_contactInfo.Text = resultModel.ghf_dzdh;
                    txt_buyer_bank.Text = resultModel.ghf_yhzh;
                    txt_selphone.Text = resultModel.ghf_sj;
                    OpenID_txt.Text = resultModel.ghf_openid;


                    sales_name.Text = resultModel.xhf_mc;
                    sales_number.Text = resultModel.xhf_nsrsbh;
                    sales_conctInfo.Text = resultModel.xhf_dzdh;
                    sales_bank.Text = resultModel.xhf_yhzh;

                    // The seller address and phone are split on a space only when there are
                    // exactly two parts; e.g. "Addr 8888" fills both fields, while an address
                    // containing spaces leaves them as they were.
                    string[] address_tel = sales_conctInfo.Text.Split(' ');
                    if (address_tel.Length == 2)
                    {
                        m_sSalesEnterAddr = address_tel[0];
                        m_sSalesEnterTel = address_tel[1];
                    }
                    // The original tax-inclusive total and line count are kept for checks that run
                    // later in the red invoice.
                    sYjshjje = resultModel.kphjse;
                    m_iItemCount = resultModel.items.Count;
                    LogHelper.Debug("原类别为：" + m_objInvParams.FClassTypeID.ToString());
                    //备注
                    if (m_objInvParams.FClassTypeID.ToString() == "1000000")
                    {
                        // The remark depends on the class type: class 1000000 references the
                        // original code and number, class 1000002 references the red-letter
                        // information number and also copies payee and reviewer, and any other
                        // class gets an empty remark.
                        tb_remark.Text = "对应正数发票代码:" + sInvoiceCode + " 号码:" + sInvoiceNo;
                    }
                    else if (m_objInvParams.FClassTypeID.ToString() == "1000002")
                    {
                        tb_remark.Text = "开具红字增值税专用发票信息表编号" + sInfoAppNum;
                        FHooker.Text = resultModel.sky;

                        FChecker.Text = resultModel.fhr;
                    }
                    else
                    {
                        tb_remark.Text = "";
                    }
                }
                else if (m_objInvParams.InvoiceType.ToString() == "2")
                {
                    // For type "2" the buyer OpenID, payee and reviewer are not copied, and the
                    // remark always references the original code and number.
                    Model_Invoice_New resultModel = (Model_Invoice_New)queryReturn;

                    cob_buyer_name.DataSource = null;
                    cob_buyer_name.Items.Clear();
                    cob_buyer_name.Items.Add(resultModel.ghf_mc);
                    cob_buyer_name.SelectedItem = resultModel.ghf_mc;
                    txt_buyer_number.Text = resultModel.ghf_nsrsbh;
                    txt_buyer_contactInfo.Text = resultModel.ghf_dzdh;
                    txt_buyer_bank.Text = resultModel.ghf_yhzh;
                    txt_selphone.Text = resultModel.ghf_sj;


                    sales_name.Text = resultModel.xhf_mc;
                    sales_number.Text = resultModel.xhf_nsrsbh;
                    sales_conctInfo.Text = resultModel.xhf_dzdh;
                    sales_bank.Text = resultModel.xhf_yhzh;

                    string[] address_tel = sales_conctInfo.Text.Split(' ');
                    if (address_tel.Length == 2)
                    {
                        m_sSalesEnterAddr = address_tel[0];
                        m_sSalesEnterTel = address_tel[1];
                    }
                    sYjshjje = resultModel.jshjje;
                    m_iItemCount = resultModel.items.Count;
                    //备注
                    tb_remark.Text = "对应正数发票代码:" + sInvoiceCode + " 号码:" + sInvoiceNo;
                }
                // Returns true for any non-null result, even when the invoice type is neither "1"
                // nor "2" and no field was filled.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 设置红票专用的只读控件的属性 不允许操作
        /// </summary>
        private void setRedFieldReadOnly()
        {
            txt_buyer_number.ReadOnly = true;
            txt_buyer_contactInfo.ReadOnly = true;
            txt_buyer_bank.ReadOnly = true;
            OpenID_txt.ReadOnly = true;
            sales_name.ReadOnly = true;
            sales_number.ReadOnly = true;
            sales_conctInfo.ReadOnly = true;
            sales_bank.ReadOnly = true;
            tb_remark.ReadOnly = true;
            // The detail list itself is locked only for invoice type "2"; other types can still
            // edit lines.
            if (m_objInvParams.InvoiceType == "2")
            {
                list_invoice_details.ReadOnly = true;
            }
            // Switching to DropDownList stops free typing, so only the single buyer loaded from
            // the original invoice can be picked.
            cob_buyer_name.DropDownStyle = ComboBoxStyle.DropDownList;

        }
        /// <summary>
        /// Full red styling: shows the red-bill marker, grays every party and remark field to
        /// signal they are locked, colors the totals red and hides edit mode.
        /// </summary>
        private void changeStyle4Red()
        {
            lb_redBillTag.Visible = true;
            pb_RedBill.Visible = true;
            Color grayColor = System.Drawing.Color.WhiteSmoke;
            cob_buyer_name.BackColor = grayColor;
            txt_buyer_number.BackColor = grayColor;
            txt_buyer_contactInfo.BackColor = grayColor;
            txt_buyer_bank.BackColor = grayColor;
            txt_selphone.BackColor = grayColor;
            OpenID_txt.BackColor = grayColor;
            sales_name.BackColor = grayColor;
            sales_number.BackColor = grayColor;
            sales_conctInfo.BackColor = grayColor;
            sales_bank.BackColor = grayColor;
            tb_remark.BackColor = grayColor;
            label_sum1.ForeColor = Color.Red;
            label1_sum2.ForeColor = Color.Red;
            label_sum_tax1.ForeColor = Color.Red;
            label_sum_tax2.ForeColor = Color.Red;
            btn_editMode.Visible = false;

        }
        /// <summary>
        /// 绑定发票表头信息
        /// </summary>
        /// <param name="dtInvHeader"></param>
        private void BindInvHeaderInfo(DataTable dtInvHeader, bool bIsLoadFooter)
        {
            if (dtInvHeader != null && dtInvHeader.Rows.Count > 0)
            {
                label_titles.Text = dtInvHeader.Rows[0]["InvTypeName"].ToString().Trim();

                if (m_objInvParams.InvoiceType == "1")
                {
                    LogHelper.Debug("下一张发票号码： 纸票");
                    // The number labels become visible only when both code and number are
                    // non-blank; otherwise they keep their previous visibility and text.
                    if (dtInvHeader.Rows[0]["InvoiceCode"].ToString().Trim().Length > 0 && dtInvHeader.Rows[0]["InvoiceNo"].ToString().Trim().Length > 0)
                    {
                        lbNumTitle.Visible = true;
                        lbInoviceNum.Visible = true;
                        lbDateTitle.Visible = true;
                        lbDate.Visible = true;
                        lbfpdm.Visible = true;
                        lbInoviceNum.Text = dtInvHeader.Rows[0]["InvoiceNo"].ToString().Trim();
                        lbfpdm.Text = dtInvHeader.Rows[0]["InvoiceCode"].ToString();
                        lbDate.Text = dtInvHeader.Rows[0]["InviceDate"].ToString().Trim();
                    }
                }
                else
                {
                    LogHelper.Debug("下一张发票号码： 电票");

                }
                LogHelper.Debug("数量：" + dtInvHeader.Rows[0]["BillRowsCount"].ToString().Trim());
                // The bill number is read from the first row only; any further rows in the table
                // are ignored.
                m_strFBillNo = dtInvHeader.Rows[0]["FBillNo"].ToString().Trim();

        
                if (bIsLoadFooter)
                {
                    m_sCurUserName = dtInvHeader.Rows[0]["CurrUserName"].ToString().Trim();
                    FBillerID.Text = dtInvHeader.Rows[0]["DrawerName"].ToString().Trim();
                    FChecker.Text = dtInvHeader.Rows[0]["ReviewerName"].ToString().Trim();
                    FHooker.Text = dtInvHeader.Rows[0]["PayeeName"].ToString().Trim();
                    tb_remark.Text = dtInvHeader.Rows[0]["Remark"].ToString();
                }
            }
        }
        /// <summary>
        /// 绑定发票的销售方信息
        /// </summary>
        /// <param name="dtInvSalesParty"></param>
        private void BindInvSalesPartyInfo(DataTable dtInvSalesParty)
        {
            if (dtInvSalesParty != null && dtInvSalesParty.Rows.Count > 0)
            {
                // Seller fields are filled from the table only for paper invoices or when m_isZdyt
                // is set; otherwise they are just locked and keep whatever they already show.
                if (m_objInvParams.InvoiceType == "1" || ConstInfo.m_isZdyt)
                {
                    sales_name.Text = dtInvSalesParty.Rows[0]["EnterName"].ToString().Trim();
                    sales_number.Text = dtInvSalesParty.Rows[0]["TaxpayerCode"].ToString().Trim();
                    m_sSalesEnterAddr = dtInvSalesParty.Rows[0]["EnterAddr"].ToString();
                    m_sSalesEnterTel = dtInvSalesParty.Rows[0]["EnterTel"].ToString();
                    // The combined contact text joins address and phone with one space, the same
                    // form the red-invoice paths split apart again.
                    sales_conctInfo.Text = m_sSalesEnterAddr + " " + m_sSalesEnterTel;
                    sales_bank.Text = dtInvSalesParty.Rows[0]["EnterBank"].ToString();
                }
                else
                {
                    sales_name.ReadOnly = true;
                    sales_number.ReadOnly = true;
                    sales_conctInfo.ReadOnly = true;
                    sales_bank.ReadOnly = true;
                }

                // The cloud credentials are copied in both branches, so they are set whenever the
                // table has a row.
                m_sCloudUserName = dtInvSalesParty.Rows[0]["CloudUserName"].ToString();
                m_sCloudPassword = dtInvSalesParty.Rows[0]["CloudPassword"].ToString();


            }
        }

        /// <summary>
        /// 绑定发票表头信息(红字)
        /// </summary>
        /// <param name="dtFinHead"></param>
        private void BindRedInvHeadInfo(DataTable dtFinHead)
        {
            try
            {
                if (dtFinHead != null && dtFinHead.Rows.Count > 0)
                {
                    DataRow dr = dtFinHead.Rows[0];
                    // The seller settings table is indexed at row 0 without a row check; an empty
                    // table throws, and the catch below logs it and skips every later assignment.
                    DataTable dtSalesParty = OperBusiness.GetSalesPartyInfo();
                    sales_conctInfo.Text = dr["FSellerAddrAndTel"].ToString().Trim();
                    string[] address_tel = sales_conctInfo.Text.Split(' ');
                    if (address_tel.Length == 2)
                    {
                        m_sSalesEnterAddr = address_tel[0];
                        m_sSalesEnterTel = address_tel[1];
                    }
                    m_sCloudUserName = dtSalesParty.Rows[0]["CloudUserName"].ToString();
                    m_sCloudPassword = dtSalesParty.Rows[0]["CloudPassword"].ToString();
                    //提取json字串内容赋值给 invdataparams
                    m_objInvParams = JsonHelper.JsonToObject<cInvDataParams>(dr["FJson"].ToString());
                    // Set after deserializing so the stored JSON cannot clear it; the entry
                    // binders read this flag to color rows red, so it has to run before them.
                    m_objInvParams.IsRedInvBill = true;
                    // FBillNo and FJSBillNo are taken as the original invoice's code and number
                    // for the red invoice.
                    m_Yfpdm = dr["FBillNo"].ToString().Trim();
                    m_Yfphm = dr["FJSBillNo"].ToString().Trim();
                    FHooker.Text = dr["FPayee"].ToString().Trim();
                    FChecker.Text = dr["FReviewer"].ToString().Trim();
                    FBillerID.Text = dr["FInvoicedby"].ToString().Trim();

                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }

        /// <summary>
        /// 绑定发票购买方信息
        /// </summary>
        /// <param name="dtInvBuyerParty"></param>
        private void BindInvBuyerPartyInfo(DataTable dtInvBuyerParty)
        {
            if (dtInvBuyerParty != null && dtInvBuyerParty.Rows.Count > 0)
            {
                // DisplayMember and ValueMember both use the company name, so the selected value
                // is the name and not an id.
                cob_buyer_name.DataSource = dtInvBuyerParty;
                cob_buyer_name.DisplayMember = "FCompName";
                cob_buyer_name.ValueMember = "FCompName";
                // Selecting index 0 keeps the combo in step with the fields filled from row 0
                // below.
                cob_buyer_name.SelectedIndex = 0;
                m_sBuyerName = dtInvBuyerParty.Rows[0]["FCompName"].ToString();
                txt_buyer_number.Text = dtInvBuyerParty.Rows[0]["FTaxpayerCode"].ToString();
                // The customer id is kept in the taxpayer-number box's Tag and not shown.
                txt_buyer_number.Tag = dtInvBuyerParty.Rows[0]["FCustID"].ToString();
                txt_buyer_contactInfo.Text = dtInvBuyerParty.Rows[0]["FCompAddrTel"].ToString();
                txt_buyer_bank.Text = dtInvBuyerParty.Rows[0]["FBankAccount"].ToString();
                txt_selphone.Text = dtInvBuyerParty.Rows[0]["FContentPhone"].ToString();
                OpenID_txt.Text = dtInvBuyerParty.Rows[0]["FContentOpenID"].ToString();
                txt_email.Text = dtInvBuyerParty.Rows[0]["FEmailAddress"].ToString();
            }
        }
    }
}
