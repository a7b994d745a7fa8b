/*
 * Builds the data an invoice is saved from, reading values from this form's controls and its
 * invoice parameter objects. GetInvHeaderInfo returns the header as a map from field name to
 * string. It prefers the code, number and date passed in and falls back to the on-screen labels
 * when they are blank. GetPrewInvEntryInfo turns each row of the invoice detail list into an entry
 * row of strings. GetEditInvEntryInfo copies rows from m_dtInvEntryEdit for the red/blue offset
 * case, and Dispose releases the designer component container before the base form's cleanup.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    public partial class frmInvoice : System.Windows.Forms.Form
    {
        /// <summary>
        /// 获取发票表头数据
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> GetInvHeaderInfo(string sInvoiceCode, string sInvoiceNo, string sOpenInvDate)
        {
            // A passed-in code, number or date is used only when it has non-whitespace content,
            // and then it is stored untrimmed. For example, an sInvoiceCode of "   " trims to
            // length 0, so lbfpdm.Text is stored instead. InvoiceType "1" maps to paper and any
            // other value maps to electronic. FSrcBlueID reads m_objRedInvParams.FInterID only
            // when IsRedInvBill is set and is empty otherwise. The total amount comes from the Tag
            // of label_sum_tax2, not its displayed text, while the capitalized amount comes from
            // label_sum_tax1.Text.
            return new System.Collections.Generic.Dictionary<string, string>()
            {
                { "FInvoiceCode", sInvoiceCode.Trim().Length > 0 ? sInvoiceCode : lbfpdm.Text },
                { "FJSBillNo", sInvoiceNo.Trim().Length > 0 ? sInvoiceNo : lbInoviceNum.Text },
                { "FPrintStatus", "0" },
                { "FJSDate", sOpenInvDate.Trim().Length > 0 ? sOpenInvDate : lbDate.Text },
                { "FCheckCode", "" },
                { "FInvoiceType", m_objInvParams.InvoiceType == "1" ? "纸质发票" : "电子发票" },
                { "FInvoiceStatus", "1" },
                //购方信息
                { "FBuyerName", cob_buyer_name.Text },
                { "FBuyerTaxpayerCode", txt_buyer_number.Text },
                { "FBuyerAddrAndTel", txt_buyer_contactInfo.Text },
                { "FBuyerBankAccountNo", txt_buyer_bank.Text },
                //销方信息
                { "FSellerName", sales_name.Text },
                { "FSellerTaxpayerCode", sales_number.Text },
                { "FSellerAddrAndTel", sales_conctInfo.Text },
                { "FSellerBankAccountNo", sales_bank.Text },
                { "FSellerContactPhone", txt_selphone.Text.Trim() },
                //发票金额
                { "FTotalAmount", label_sum_tax2.Tag.ToString() },
                { "FTotalAmountUpper", label_sum_tax1.Text },
                //发票电子号码
                { "FInvElecSerNumber", "" },
                //发票电子URL
                { "FInvElecUrl", "" },
                //发票收款人、复核人、开票人、备注
                { "FPayee", FHooker.Text.Trim() },
                { "FReviewer", FChecker.Text.Trim() },
                { "FInvoicedby", FBillerID.Text.Trim() },
                { "FRemark", tb_remark.Text.Trim() },
                //发票参数Json
                { "FJson", JsonHelper.ObjectToJson(m_objInvParams) },
                //是否是红蓝对冲发票
                { "FROB", m_objInvParams.IsRedInvBill ? "1" : "0" },
                //单据类型
                { "FBillType", m_objInvParams.FClassTypeID.ToString() },
                //对应蓝字发票编号
                { "FSrcBlueID", m_objInvParams.IsRedInvBill ? m_objRedInvParams.FInterID : "" },
            };
        }

        /// <summary>
        /// 创建并维护新发票单据体数据
        /// </summary>
        private System.Data.DataTable GetPrewInvEntryInfo()
        {
            // Every column is typed string, so quantities, prices and amounts are stored as the
            // text held in the list or its tag, with no numeric conversion here.
            System.Data.DataTable dtEntry = new System.Data.DataTable();
            dtEntry.BeginInit();
            dtEntry.Columns.Add("FInvRowsType", typeof(string));
            dtEntry.Columns.Add("FTaxServicesName", typeof(string));  //发票详细明细
            dtEntry.Columns.Add("FOpInvModel", typeof(string));       //规格型号
            dtEntry.Columns.Add("FOpInvUnit", typeof(string));        //计量单位
            dtEntry.Columns.Add("FOpInvQty", typeof(string));       //数量
            dtEntry.Columns.Add("FOpInvPrice", typeof(string));     //含税单价
            dtEntry.Columns.Add("FOpInvAmount", typeof(string));    //金额
            dtEntry.Columns.Add("FOpInvTaxRate", typeof(string));    //税率
            dtEntry.Columns.Add("FOpInvTaxAmount", typeof(string));  //税额
            dtEntry.Columns.Add("FTaxCode", typeof(string));
            dtEntry.Columns.Add("FJson", typeof(string));
            dtEntry.EndInit();

            //循环获取明细信息
            for (int i = 0; i < this.list_invoice_details.Items.Count; i++)
            {
                // Each list item's Tag holds a JSON string that deserializes to Model_ItemsTag.
                // The same string is also stored unchanged in FJson below, so the entry keeps the
                // full tag data.
                Kingdee.K3.FinARAP.Invoice.Model_ItemsTag _itemsTag = JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.Items[i].Tag.ToString());

                System.Data.DataRow dr = dtEntry.NewRow();
                dr["FInvRowsType"] = _itemsTag.FInvRowType.Trim();                                       //行性质
                dr["FTaxServicesName"] = this.list_invoice_details.Items[i].SubItems[0].Text.Trim();    //发票详细明细
                dr["FOpInvModel"] = this.list_invoice_details.Items[i].SubItems[1].Text.Trim();         //规格型号
                dr["FOpInvUnit"] = this.list_invoice_details.Items[i].SubItems[2].Text.Trim();          //计量单位
                // When the trimmed row type is "1", quantity and price come from the tag's
                // FDisQuantity and FDisAuxPrice. For any other row type, quantity comes from list
                // column 3 and price from FAuxPrice. In both cases the amount is taken from the
                // tag, not from a list column.
                dr["FOpInvQty"] = _itemsTag.FInvRowType.Trim() != "1" ? this.list_invoice_details.Items[i].SubItems[3].Text.Trim() : _itemsTag.FDisQuantity;        //数量
                dr["FOpInvPrice"] = _itemsTag.FInvRowType.Trim() != "1" ? _itemsTag.FAuxPrice : _itemsTag.FDisAuxPrice;     //含税单价
                dr["FOpInvAmount"] = _itemsTag.FAmount;     //金额
                double tDoubleResult;
                // The parsed value is discarded, and only the check matters: when the trimmed text
                // of column 6 parses as a double, that text is stored as is. For example, "13"
                // stays "13", while a blank cell or other non-numeric text is stored as "0".
                if (double.TryParse(this.list_invoice_details.Items[i].SubItems[6].Text.Trim(), out tDoubleResult))
                {
                    dr["FOpInvTaxRate"] = this.list_invoice_details.Items[i].SubItems[6].Text.Trim(); //税率
                }
                else
                {
                    dr["FOpInvTaxRate"] = "0";  //税率
                }
                // The tax amount is copied from column 7 as text, without the numeric check that
                // the rate gets.
                dr["FOpInvTaxAmount"] = this.list_invoice_details.Items[i].SubItems[7].Text.Trim();   //税额
                dr["FTaxCode"] = _itemsTag.FTaxCode;  //税收分类编码
                dr["FJson"] = this.list_invoice_details.Items[i].Tag.ToString();  //参数FJson
                dtEntry.Rows.Add(dr);
            }

            return dtEntry;
        }

        /// <summary>
        /// 创建并维护成红蓝对冲发票时单据体数据
        /// </summary>
        private System.Data.DataTable GetEditInvEntryInfo()
        {
            // Unlike the table built from the list, this one carries source-document references
            // (FID_SRC through FDate_SRC), so each entry can point back to the row it was copied
            // from.
            System.Data.DataTable dtEntry = new System.Data.DataTable();
            dtEntry.BeginInit();
            dtEntry.Columns.Add("FItemID", typeof(string));
            dtEntry.Columns.Add("FUnitID", typeof(string));
            dtEntry.Columns.Add("FQty", typeof(string));
            dtEntry.Columns.Add("FAuxPrice", typeof(string));
            dtEntry.Columns.Add("FPrice", typeof(string));
            dtEntry.Columns.Add("FAmount", typeof(string));
            dtEntry.Columns.Add("FTaxRate", typeof(string));
            dtEntry.Columns.Add("FTaxAmount", typeof(string));
            dtEntry.Columns.Add("FAmountIncludeTax", typeof(string));
            dtEntry.Columns.Add("FID_SRC", typeof(string));
            dtEntry.Columns.Add("FEntryID_SRC", typeof(string));
            dtEntry.Columns.Add("FDetailID_SRC", typeof(string));
            dtEntry.Columns.Add("FBillNo_SRC", typeof(string));
            dtEntry.Columns.Add("FClassID_SRC", typeof(string));
            dtEntry.Columns.Add("FDate_SRC", typeof(string));
            dtEntry.Columns.Add("FJson", typeof(string));
            dtEntry.EndInit();

            //循环获取明细信息
            if (m_dtInvEntryEdit != null)
            {
                for (int i = 0; i < m_dtInvEntryEdit.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dtEntry.NewRow();
                    // Quantity, prices and amounts are read from the *_Edit columns. Material,
                    // unit, tax rate and the source identifiers come from the unsuffixed columns.
                    // ToString turns a DBNull cell into an empty string.
                    dr["FItemID"] = m_dtInvEntryEdit.Rows[i]["FMaterialID"].ToString();                 //物料编码
                    dr["FUnitID"] = m_dtInvEntryEdit.Rows[i]["FUnitID"].ToString();                 //物料基本单位
                    dr["FQty"] = m_dtInvEntryEdit.Rows[i]["FOPInvQty_Edit"].ToString();             //数量
                    dr["FAuxPrice"] = m_dtInvEntryEdit.Rows[i]["FAuxPrice_Edit"].ToString();             //含税单价
                    dr["FPrice"] = m_dtInvEntryEdit.Rows[i]["FPrice_Edit"].ToString();             //不含税单价
                    dr["FAmount"] = m_dtInvEntryEdit.Rows[i]["FOPInvStdAmount_Edit"].ToString();             //不含税金额
                    dr["FTaxRate"] = m_dtInvEntryEdit.Rows[i]["FTaxRate"].ToString();             //税率
                    dr["FTaxAmount"] = m_dtInvEntryEdit.Rows[i]["FOPInvStdTaxAmount_Edit"].ToString();             //税额
                    dr["FAmountIncludeTax"] = m_dtInvEntryEdit.Rows[i]["FOPInvStdAmountInTax_Edit"].ToString();             //价税合计
                    dr["FID_SRC"] = m_dtInvEntryEdit.Rows[i]["FInterID"].ToString();         //源单内码
                    dr["FEntryID_SRC"] = m_dtInvEntryEdit.Rows[i]["FEntryID"].ToString();         //源单分录内码ID
                    dr["FDetailID_SRC"] = m_dtInvEntryEdit.Rows[i]["FDetailID"].ToString();       //源单明细ID
                    dr["FBillNo_SRC"] = m_dtInvEntryEdit.Rows[i]["FBillNo"].ToString();           //来源单据编码
                    dr["FClassID_SRC"] = m_dtInvEntryEdit.Rows[i]["FClassTypeID"].ToString();     //来源单据类型ID
                    dr["FDate_SRC"] = m_dtInvEntryEdit.Rows[i]["FDate_SRC"].ToString();           //来源单据业务日期
                    // FJson is filled by JsonHelper.DataRowToJson, which is given both the source
                    // table and the current row.
                    dr["FJson"] = JsonHelper.DataRowToJson(m_dtInvEntryEdit, m_dtInvEntryEdit.Rows[i]); //当前行FSON参数

                    dtEntry.Rows.Add(dr);
                }

                return dtEntry;
            }
            else
            {
                return dtEntry;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, that is, on an explicit Dispose
            // call and not from a finalizer. The base form then releases its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
