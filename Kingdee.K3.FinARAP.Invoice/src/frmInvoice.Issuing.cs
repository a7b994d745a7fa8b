/*
 * Handles the issuing side of the invoice form. It checks the header fields, sends the invoice to
 * the tax-disk operator, writes the returned codes and numbers back to the database, logs the
 * operation, and then prints or moves on. btn_save_Click is the entry point: it reads
 * m_objInvParams to pick paper issuing (makeInvoice), electronic issuing (makeEleInvoice) or
 * electronic red cancellation (makeEleCancel), and each of these paths ends in one of the two
 * WriteBackData overloads. The header text of the detail list's fifth column acts as shared state:
 * btn_price_Click flips it, and the rebate code reads it to choose tax-inclusive or tax-exclusive
 * pricing. Rebate rows are added to one line, or spread across the whole bill by CalcEachRebateAmt
 * and AddRebateAll, using the row type stored in each item's JSON tag.
 */
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
namespace Kingdee.K3.FinARAP.Invoice
{
	public partial class frmInvoice : System.Windows.Forms.Form
	{
		/// <summary>
		/// In edit mode the grid control does its own switching and the list view is left alone.
		/// Otherwise the header of column 4 decides the direction, and the cells are refilled from
		/// each row's JSON tag rather than recalculated, so every item's Tag must hold a serialized
		/// Model_ItemsTag.
		/// </summary>
		private void btn_price_Click(object sender, System.EventArgs e)
		{
			if (this.IsEditMode)
			{
				this.dataGridViewEx1.SwitchPrice();
				return;
			}
			// Switching to the tax-inclusive header shows FPrice and FAmountIncludeTax; the other
			// branch shows FAuxPrice and FAmount. OpenRebateForm and AddRebateAll compare against
			// this same header literal, so a change to the text here must be made there as well.
			if (this.list_invoice_details.Columns[4].Text == "单价（不含税）")
			{
				this.list_invoice_details.Columns[4].Text = "单价（含税）";
				this.list_invoice_details.Columns[5].Text = "金额（含税）";
				foreach (ListViewItem listViewItem in this.list_invoice_details.Items)
				{
					Model_ItemsTag model_ItemsTag = JsonHelper.JsonToObject<Model_ItemsTag>(listViewItem.Tag.ToString());
					listViewItem.SubItems[4].Text = model_ItemsTag.FPrice;
					listViewItem.SubItems[5].Text = model_ItemsTag.FAmountIncludeTax;
				}
			}
			else
			{
				this.list_invoice_details.Columns[4].Text = "单价（不含税）";
				this.list_invoice_details.Columns[5].Text = "金额（不含税）";
				foreach (ListViewItem listViewItem2 in this.list_invoice_details.Items)
				{
					Model_ItemsTag model_ItemsTag2 = JsonHelper.JsonToObject<Model_ItemsTag>(listViewItem2.Tag.ToString());
					listViewItem2.SubItems[4].Text = model_ItemsTag2.FAuxPrice;
					listViewItem2.SubItems[5].Text = model_ItemsTag2.FAmount;
				}
			}
			InstanceManager.getInstance().OnNumChanged();
		}
		private void btn_save_Click(object sender, System.EventArgs e)
		{
			if (!this.checkInputContent())
			{
				return;
			}
			// The invoice work reads and writes this form's controls, so it runs on the UI thread
			// once the modal reminder below is shown. The finally block closes the reminder
			// whatever the outcome, which releases ShowDialog.
			this.BeginInvoke((MethodInvoker)delegate
			{
				// InvoiceType is compared as text. "1" goes to makeInvoice. "2" goes to electronic
				// issuing, or, for a red bill, to makeEleCancel only after validateEleCancel
				// passes. Any other value does nothing, and the reminder just closes.
				try
				{
					if (m_objInvParams.InvoiceType.ToString() == "1")
					{
						this.makeInvoice();
					}
					else if (m_objInvParams.InvoiceType.ToString() == "2")
					{
						if (!m_objInvParams.IsRedInvBill)
						{
							this.makeEleInvoice();
						}
						else if (this.validateEleCancel())
						{
							this.makeEleCancel();
						}
					}
				}
				finally
				{
					if (this.fr != null)
					{
						this.fr.Close();
					}
				}
			});
			// The delegate queued above runs only when this handler yields to a message loop,
			// which happens inside ShowDialog, so this.fr already refers to the new reminder by
			// the time the finally block reads it.
			this.fr = new formReminder(MultiLanguage.LoadKDString("正在努力加载，请稍候......", "EBO"));
			this.fr.ShowDialog();
		}
		private void SetBlueInvMakeRed()
		{
			// Returns without touching the database when FInterID of m_objRedInvParams is not a
			// 64-bit integer. Otherwise only the parsed number is formatted into the UPDATE, which
			// sets FIsMakeRed = 1 on the matching row.
			long interId;
			if (!long.TryParse(System.Convert.ToString(m_objRedInvParams.FInterID), out interId))
			{
				return;
			}
			string sqlStr = string.Format("UPDATE ICSaleReal SET FIsMakeRed = 1 WHERE FID = {0}", interId);
			DataOperator.updateData(sqlStr);
		}
		private void btn_save2_Click(object sender, System.EventArgs e)
		{
		}
		private void btn_exit_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}
		private void toolStripButton1_Click(object sender, System.EventArgs e)
		{
			// Runs the OPR_FUN_GOOD_TAXCODE operation with a null argument; the cast throws
			// InvalidCastException if the operator returns any other type.
			Model_ErrCode model_ErrCode = (Model_ErrCode)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_FUN_GOOD_TAXCODE, null);
		}
		private void cob_buyer_name_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rows of m_dtInvBuyerParty are picked by the combo's SelectedIndex, so the combo
			// items must be in the same order as the table rows. The customer ID is stored in
			// txt_buyer_number.Tag, which PackageBuyerInfo later reads as FCustomer.
			if (m_dtInvBuyerParty != null && m_dtInvBuyerParty.Rows.Count > 0)
			{
				this.txt_buyer_number.Text = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FTaxpayerCode"].ToString();
				this.txt_buyer_number.Tag = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FCustID"].ToString();
				this.txt_buyer_contactInfo.Text = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FCompAddrTel"].ToString();
				this.txt_buyer_bank.Text = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FBankAccount"].ToString();
				this.txt_selphone.Text = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FContentPhone"].ToString();
				this.txt_email.Text = m_dtInvBuyerParty.Rows[this.cob_buyer_name.SelectedIndex]["FEmailAddress"].ToString();
			}
		}
		private bool validateEleCancel()
		{
			// Both sides are compared as strings after the " ¥ " prefix and every minus sign are
			// removed from the label, so sYjshjje must use the same number format. For example, a
			// label of " ¥ -1130.00" matches "1130.00" but not "1130.0".
			LogHelper.Debug("原价税合计：" + this.sYjshjje + " 现价税合计：" + this.label_sum_tax2.Text.Replace(" ¥ ", "").Replace("-", ""));
			if (this.sYjshjje != this.label_sum_tax2.Text.Replace(" ¥ ", "").Replace("-", ""))
			{
				CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("蓝字发票仅支持整张红冲，不支持部分红冲！"));
				return false;
			}
			// The original and current item counts are only logged; the totals alone decide
			// whether the cancellation goes ahead.
			LogHelper.Debug(string.Concat(new object[]
			{
				"原物料条数：",
				this.m_iItemCount,
				" 现物料条数：",
				this.list_invoice_details.Items.Count
			}));
			return true;
		}
		private bool checkInputContent()
		{
			// Biller and checker names must be 1 to 7 characters long; a length of 0 or of 8 or
			// more shows a message and stops the save.
			if (this.FBillerID.TextLength <= 0 || this.FBillerID.TextLength >= 8)
			{
				CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("开票人长度不合法！", "EBO"));
				return false;
			}
			if (this.FChecker.TextLength <= 0 || this.FChecker.TextLength >= 8)
			{
				CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("复核人长度不合法！", "EBO"));
				return false;
			}
			// The four buyer fields are required only for this class type; other class types skip
			// these checks.
			if (m_objInvParams.FClassTypeID.ToString() == "1000002")
			{
				if (this.cob_buyer_name.Text.Length <= 0)
				{
					CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("购买方名称不能为空！", "EBO"));
					return false;
				}
				if (this.txt_buyer_contactInfo.TextLength <= 0)
				{
					CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("购买方地址、电话不能为空！", "EBO"));
					return false;
				}
				if (this.txt_buyer_bank.TextLength <= 0)
				{
					CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("购买方开户行及账户不能为空！", "EBO"));
					return false;
				}
				if (this.txt_buyer_number.TextLength <= 0)
				{
					CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("购买方纳税人识别号不能为空！", "EBO"));
					return false;
				}
			}
			return true;
		}
		private void makeInvoice()
		{
			try
			{
				// flag is overwritten for each returned entry whose errcode is 4011. After the
				// loop it holds the write-back result of the last such entry, or false if no entry
				// had that code.
				bool flag = false;
				// This kprq is the local time of the request and is logged as FMakeInvTime. The
				// time written back and logged as FInvoiceTime is the kprq returned in each entry.
				string kprq = System.DateTime.Now.ToString();
				string sClassTypeId = m_objInvParams.FClassTypeID.ToString();
				Model_InvoiceError model_InvoiceError = (Model_InvoiceError)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_MAKE, this.packegeData());
				// An overall errcode of "0" is not enough: an entry also needs its own errcode of
				// "4011" before anything is written back, logged or printed for it.
				if (model_InvoiceError.errcode == "0")
				{
					CCommonHelper.ShowMessage(model_InvoiceError.description);
					Model_lists[] lists = model_InvoiceError.lists;
					for (int i = 0; i < lists.Length; i++)
					{
						Model_lists model_lists = lists[i];
						if (model_lists.errcode == "4011")
						{
							flag = this.WriteBackData(model_lists.fpdm, model_lists.fphm, model_lists.kprq);
							// Saves the buyer fields to the customer mapping; the paper path
							// passes false here, while makeEleInvoice passes true.
							DataOperator.WriteBackCustMap(this.PackageBuyerInfo(), false);
							Dictionary<string, string> dictionary = new Dictionary<string, string>();
							dictionary.Add("FClassTypeID", "1000070");
							dictionary.Add("FApplication", MatchMsg.getApplicationName(m_objInvParams.FApplication));
							dictionary.Add("FBillType", MatchMsg.getInvoiceTypeName(sClassTypeId));
							dictionary.Add("FBillNo", this.m_strFBillNo);
							dictionary.Add("FInvoiceType", MatchMsg.getInvoiceName(m_objInvParams.InvoiceType.ToString()));
							dictionary.Add("FUserName", this.m_sCurUserName);
							dictionary.Add("FInvoiceNo", model_lists.fphm);
							dictionary.Add("FInvoiceCode", model_lists.fpdm);
							dictionary.Add("FInvoiceTime", model_lists.kprq);
							dictionary.Add("FMakeInvTime", kprq);
							dictionary.Add("FBillID", this.m_strFBillID);
							dictionary.Add("FTax", model_lists.kphjse);
							dictionary.Add("FSum", model_lists.hjbhsje);
							dictionary.Add("FSumTax", model_lists.jshjje);
							dictionary.Add("FCustName", this.m_sBuyerName);
							dictionary.Add("FCellPhone", this.txt_selphone.Text);
							// For a red bill the remark names the original blue invoice number,
							// and for class type 1000002 it also names the red request code. Only
							// that class type updates the red info record with the new code and
							// number. FOperType "2" is added for red bills only.
							if (m_objInvParams.IsRedInvBill)
							{
								if (sClassTypeId == "1000000")
								{
									dictionary.Add("FRemark", "原蓝字发票号码为：" + this.m_Yfphm);
								}
								else if (sClassTypeId == "1000002")
								{
									dictionary.Add("FRemark", string.Concat(new string[]
									{
										"原蓝字发票号码为：",
										this.m_Yfphm,
										" 红字申请表编码为：",
										this.m_Hzsqdbm
									}));
									DataOperator.WriteBackRedInfoStatus(m_RedInfoInterId, model_lists.fpdm, model_lists.fphm);
								}
								dictionary.Add("FOperType", "2");
							}
							DataOperator.writeLog(dictionary);
							// The record type is derived from the red flag, the paper invoice type
							// and the class type, and is stamped with the invoice time returned
							// for this entry.
							DataOperator.WriteInvoideRecord(DataOperator.ConvertInvoideRecordType(m_objInvParams.IsRedInvBill, ConstInfo.InvoiceType.PaperInvoice, sClassTypeId), model_lists.kprq);
							// Printing runs only when the database write-back succeeded. After
							// printing, a red invoice flags its source row through
							// SetBlueInvMakeRed whatever the print result was. A blue invoice with
							// more than 8 detail rows asks whether to print the goods list as
							// well.
							if (flag)
							{
								this.printInvoice(model_lists.fpdm, model_lists.fphm, MatchMsg.getInvoiceType(sClassTypeId), "1");
								if (m_objInvParams.IsRedInvBill)
								{
									this.SetBlueInvMakeRed();
								}
								else if (this.list_invoice_details.Items.Count > 8 && System.Windows.Forms.MessageBox.Show("是否继续打印物料清单？", "系统提示", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
								{
									this.PrintList(model_lists.fpdm, model_lists.fphm, MatchMsg.getInvoiceType(sClassTypeId));
								}
							}
						}
					}
					// After a successful blue invoice the form tries to load the next one and
					// closes when LoadNextInvoiceInfo returns false; after a red invoice the form
					// always closes.
					if (flag)
					{
						if (!m_objInvParams.IsRedInvBill)
						{
							flag = this.LoadNextInvoiceInfo();
							if (!flag)
							{
								base.Close();
							}
						}
						else
						{
							base.Close();
						}
					}
				}
				else
				{
					CCommonHelper.ShowMessage(model_InvoiceError.description);
				}
			}
			catch (System.Exception exp)
			{
				// Exceptions on the paper path are only logged, with no message to the user,
				// unlike the electronic paths.
				LogHelper.Error("开纸质发票发生异常：" + exp);
			}
		}
		private BuyerInfo PackageBuyerInfo()
		{
			// Returns null when building fails, for example when txt_buyer_number.Tag was never
			// set and calling ToString on it throws. The exception is logged and the null is
			// handed to WriteBackCustMap.
			BuyerInfo result;
			try
			{
				BuyerInfo buyerInfo = new BuyerInfo();
				buyerInfo.FCustomer = this.txt_buyer_number.Tag.ToString();
				buyerInfo.FInvCustName = this.cob_buyer_name.Text;
				buyerInfo.FTaxpayerCode = this.txt_buyer_number.Text;
				buyerInfo.FCompAddrPhone = this.txt_buyer_contactInfo.Text;
				buyerInfo.FBankAndAccount = this.txt_buyer_bank.Text;
				buyerInfo.FContactNum = this.txt_selphone.Text;
				buyerInfo.FEmail = this.txt_email.Text;
				result = buyerInfo;
			}
			catch (System.Exception ex)
			{
				result = null;
				LogHelper.Error(ex);
			}
			return result;
		}
		private void makeEleInvoice()
		{
			try
			{
				string kprq = System.DateTime.Now.ToString();
				string sClassTypeId = m_objInvParams.FClassTypeID.ToString();
				Model_EleError model_EleError = (Model_EleError)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_RELECT_MAKE_NEW, this.packegeDataNew());
				// Electronic issuing counts as successful on errcode "0000", not on the "0" that
				// the paper path checks.
				if (model_EleError.errcode == "0000")
				{
					// The seller text boxes are refreshed from the queried invoice before
					// WriteBackData runs. The log identifies the invoice by its serial number and
					// leaves the code, number and time fields empty.
					this.WriteBackSaleInfo4Ele(model_EleError.data.serialnum);
					CCommonHelper.ShowMessage(model_EleError.description);
					bool flag = this.WriteBackData(model_EleError.data.invoicecode, model_EleError.data.invoicenum, kprq, model_EleError.data.serialnum, model_EleError.data.pdfurl);
					DataOperator.WriteBackCustMap(this.PackageBuyerInfo(), true);
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("FClassTypeID", "1000070");
					dictionary.Add("FApplication", MatchMsg.getApplicationName(m_objInvParams.FApplication));
					dictionary.Add("FBillType", MatchMsg.getInvoiceTypeName(sClassTypeId));
					dictionary.Add("FInvoiceType", MatchMsg.getInvoiceName(m_objInvParams.InvoiceType.ToString()));
					dictionary.Add("FBillNo", this.m_strFBillNo);
					dictionary.Add("FUserName", this.m_sCurUserName);
					dictionary.Add("FInvoiceNo", "");
					dictionary.Add("FInvoiceCode", "");
					dictionary.Add("FInvoiceTime", "");
					dictionary.Add("FMakeInvTime", kprq);
					dictionary.Add("FBillID", this.m_strFBillID);
					dictionary.Add("FSerNumber", model_EleError.data.serialnum);
					dictionary.Add("FCustName", this.cob_buyer_name.Text);
					dictionary.Add("FCellPhone", this.txt_selphone.Text);
					DataOperator.writeLog(dictionary);
					DataOperator.WriteInvoideRecord(DataOperator.ConvertInvoideRecordType(false, ConstInfo.InvoiceType.EleInvoice, sClassTypeId), kprq);
					// If the write-back fails, the form stays open and the next invoice is not
					// loaded. If the write-back succeeds but no next invoice loads, the form
					// closes.
					if (flag && !this.LoadNextInvoiceInfo())
					{
						base.Close();
					}
				}
				else
				{
					CCommonHelper.ShowMessage(model_EleError.description);
				}
			}
			catch (System.Exception ex)
			{
				// Any exception ends with a message showing the method name and the exception
				// text; nothing is logged.
				CCommonHelper.ShowMessage("frmInvoice.makeEleInvoice()" + ex.Message);
			}
		}
		private void WriteBackSaleInfo4Ele(string FInvElecSerNumber)
		{
			try
			{
				// An exception here, including one caused by a null query result, is logged, and
				// the seller text boxes keep their previous values.
				Model_Invoice_New model_Invoice_New = OperBusiness.QueryInvoice(FInvElecSerNumber);
				this.sales_name.Text = model_Invoice_New.xhf_mc;
				this.sales_number.Text = model_Invoice_New.xhf_nsrsbh;
				this.sales_conctInfo.Text = model_Invoice_New.xhf_dzdh;
				this.sales_bank.Text = model_Invoice_New.xhf_yhzh;
			}
			catch (System.Exception ex)
			{
				LogHelper.Error(ex);
			}
		}
		private void makeEleCancel()
		{
			try
			{
				LogHelper.Debug("进入makeEleCancel");
				string kprq = System.DateTime.Now.ToString();
				string sClassTypeId = m_objInvParams.FClassTypeID.ToString();
				TaxDiskOperator operInstance = InstanceManager.getOperInstance();
				Model_EleCancelSJD model_EleCancelSJD = new Model_EleCancelSJD();
				// The cancellation is addressed by the serial number of the original blue invoice,
				// looked up from its code m_Yfpdm and number m_Yfphm; new_fpqqlsh is sent empty.
				model_EleCancelSJD.fpqqlsh = OperBusiness.getSerNumber(this.m_Yfpdm, this.m_Yfphm);
				model_EleCancelSJD.new_fpqqlsh = "";
				Model_EleCancelError model_EleCancelError = (Model_EleCancelError)operInstance.taxDskOper(ConstInfo.OperType.OPR_INV_RELECT_CANCEL_NEW, model_EleCancelSJD);
				if (model_EleCancelError.errcode == "0000")
				{
					// The source row is flagged before the message is shown and before the
					// write-back, so it stays flagged even if the write-back fails. The
					// WriteBackData result is never checked, and the form closes on every "0000"
					// reply.
					if (m_objInvParams.IsRedInvBill)
					{
						this.SetBlueInvMakeRed();
					}
					CCommonHelper.ShowMessage(model_EleCancelError.description);
					this.WriteBackData(model_EleCancelError.data.invoicecode, model_EleCancelError.data.invoicenum, kprq, model_EleCancelError.data.serialnum, model_EleCancelError.data.pdfurl);
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("FClassTypeID", "1000070");
					dictionary.Add("FApplication", MatchMsg.getApplicationName(m_objInvParams.FApplication));
					dictionary.Add("FBillType", MatchMsg.getInvoiceTypeName(sClassTypeId));
					dictionary.Add("FInvoiceType", MatchMsg.getInvoiceName(m_objInvParams.InvoiceType.ToString()));
					dictionary.Add("FBillNo", this.m_strFBillNo);
					dictionary.Add("FUserName", this.m_sCurUserName);
					dictionary.Add("FInvoiceNo", "");
					dictionary.Add("FInvoiceCode", "");
					dictionary.Add("FInvoiceTime", "");
					dictionary.Add("FMakeInvTime", kprq);
					dictionary.Add("FBillID", this.m_strFBillID);
					dictionary.Add("FSerNumber", model_EleCancelError.data.serialnum);
					dictionary.Add("FCustName", this.cob_buyer_name.Text);
					dictionary.Add("FCellPhone", this.txt_selphone.Text);
					if (m_objInvParams.IsRedInvBill)
					{
						// On this path only class type 1000000 gets the original-number remark; no
						// red request code is written.
						if (sClassTypeId == "1000000")
						{
							dictionary.Add("FRemark", "原蓝字发票号码为：" + this.m_Yfphm);
						}
						dictionary.Add("FOperType", "2");
					}
					DataOperator.writeLog(dictionary);
					// The record type is always built with the red flag set to true, unlike
					// makeEleInvoice, which passes false.
					DataOperator.WriteInvoideRecord(DataOperator.ConvertInvoideRecordType(true, ConstInfo.InvoiceType.EleInvoice, sClassTypeId), kprq);
					base.Close();
				}
				else
				{
					CCommonHelper.ShowMessage(model_EleCancelError.description);
				}
			}
			catch (System.Exception ex)
			{
				LogHelper.Error("frmInvoice.makeEleCancel()", ex);
				CCommonHelper.ShowMessage("frmInvoice.makeEleCancel()" + ex.Message);
			}
		}
		/// <summary>
		/// A reply of 5012 leaves the print status unchanged. A reply of 5011 stores
		/// const_print_status_New[1]. Any other code stores const_print_status_New[0] and shows the
		/// operator's description. makeInvoice passes "1" as ylbz.
		/// </summary>
		private void printInvoice(string fpdm, string fphm, string kpzl, string ylbz)
		{
			Model_PrintSJD model_PrintSJD = new Model_PrintSJD();
			model_PrintSJD.fpdm = fpdm;
			model_PrintSJD.fphm = fphm;
			model_PrintSJD.kpzl = kpzl;
			model_PrintSJD.ylbz = ylbz;
			Model_Error model_Error = (Model_Error)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_PRINT_INV, model_PrintSJD);
			if (model_Error.errcode == "5012")
			{
				LogHelper.Warn("纸质发票取消打印！");
				return;
			}
			if (model_Error.errcode == "5011")
			{
				LogHelper.Warn("纸质发票打印成功！");
				DataOperator.UpdatePrintStatus(fpdm, fphm, ConstInfo.const_print_status_New[1]);
				CCommonHelper.ShowMessage("打印成功！");
				return;
			}
			LogHelper.Warn("纸质打印发票失败！");
			DataOperator.UpdatePrintStatus(fpdm, fphm, ConstInfo.const_print_status_New[0]);
			CCommonHelper.ShowMessage(model_Error.description);
		}
		public void PrintList(string FInvoiceCode, string FInvoiceNo, string kpzl)
		{
			try
			{
				// ylbz is fixed at "1". The returned errcode is only logged and is neither shown
				// to the user nor stored.
				Model_PrintSJD model_PrintSJD = new Model_PrintSJD
				{
					fpdm = FInvoiceCode,
					fphm = FInvoiceNo,
					kpzl = kpzl,
					ylbz = "1"
				};
				Model_Error model_Error = (Model_Error)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_PRINT_LIST, model_PrintSJD);
				LogHelper.Info(model_Error.errcode);
			}
			catch (System.Exception ex)
			{
				LogHelper.Error(ex);
			}
		}
		private void btn_rebate_Click(object sender, System.EventArgs e)
		{
			// A row rebate needs exactly one selected row whose tag has FInvRowType "0". No
			// selection, several rows, or a row of any other type each get their own message.
			ListView.SelectedListViewItemCollection selectedItems = this.list_invoice_details.SelectedItems;
			if (selectedItems.Count > 0)
			{
				if (selectedItems.Count <= 1)
				{
					if (JsonHelper.JsonToObject<Model_ItemsTag>(selectedItems[0].Tag.ToString()).FInvRowType == "0")
					{
						this.OpenRebateForm(ConstInfo.RebateType.RowRebate);
						return;
					}
					System.Windows.Forms.MessageBox.Show("只能选中未添加折扣的商品行！", "系统提示");
					return;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("只能选中一条商品行插入！", "系统提示");
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("未选中商品行！", "系统提示");
			}
		}
		private void OpenRebateForm(ConstInfo.RebateType type)
		{
			Forms.frmRebate frmRebate = new Forms.frmRebate();
			// For an entire rebate, the base amount and tax come from the Tag values of label_sum1
			// and label1_sum2. For a row rebate, they come from the selected row's FAmount tag
			// value and the text of its eighth column. All are parsed with double.Parse under the
			// current culture.
			double dAmount = double.Parse(this.label_sum1.Tag.ToString());
			ConstInfo.PriceShowType priceType = (this.list_invoice_details.Columns[4].Text == "单价（含税）") ? ConstInfo.PriceShowType.IncludeTax : ConstInfo.PriceShowType.ExcludeTax;
			if (type == ConstInfo.RebateType.RowRebate)
			{
				dAmount = double.Parse(JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.SelectedItems[0].Tag.ToString()).FAmount);
			}
			double dTax = (type == ConstInfo.RebateType.EntireRebate) ? double.Parse(this.label1_sum2.Tag.ToString()) : double.Parse(this.list_invoice_details.SelectedItems[0].SubItems[7].Text);
			// The entire rebate uses index 0 and never reads SelectedItems, so it works with no
			// row selected.
			int iIndex = (type == ConstInfo.RebateType.RowRebate) ? this.list_invoice_details.Items.IndexOf(this.list_invoice_details.SelectedItems[0]) : 0;
			frmRebate.SetData(iIndex, dAmount, dTax, type);
			// Each handler changes the list first, then refreshes numbers and colours through
			// eventChange, and then updates the remark plugin value.
			frmRebate.AddRebateRowEvent += delegate(int index, string amount, ConstInfo.RebateAmtType amtType)
			{
				this.list_invoice_details.AddRow(index, amount, amtType, priceType);
				eventChange.OnNumChanged();
				eventChange.ListViewColorChange();
				this.SetRemarkPluginVal();
			};
			frmRebate.AddEntireRebateEvent += delegate(string amount, ConstInfo.RebateAmtType amtType)
			{
				this.AddRebateAll(amount, amtType);
				eventChange.OnNumChanged();
				eventChange.ListViewColorChange();
				this.SetRemarkPluginVal();
			};
			frmRebate.ShowDialog();
		}
		private void btn_remove_Click(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = this.list_invoice_details.SelectedItems;
			// Only a single selected row whose tag has FInvRowType "1" can be removed. After
			// removal, the same refresh sequence runs as when a rebate row is added.
			if (selectedItems.Count > 0)
			{
				if (selectedItems.Count <= 1)
				{
					if (JsonHelper.JsonToObject<Model_ItemsTag>(selectedItems[0].Tag.ToString()).FInvRowType == "1")
					{
						this.list_invoice_details.RemoveRebateRow(this.list_invoice_details.Items.IndexOf(this.list_invoice_details.SelectedItems[0]));
						eventChange.OnNumChanged();
						eventChange.ListViewColorChange();
						this.SetRemarkPluginVal();
						return;
					}
					System.Windows.Forms.MessageBox.Show("此行并不是返利行不可删除！", "系统提示");
					return;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("只能选中一条商品行删除！", "系统提示");
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("未选中商品行！", "系统提示");
			}
		}
		private void btn_selRoll_Click(object sender, System.EventArgs e)
		{
			Forms.frmInvRolSel frmInvRolSel = new Forms.frmInvRolSel();
			// ResetInvCodeNum is subscribed to the selection form's refresh event before that form
			// is shown modally.
			frmInvRolSel.RefreshInvRollEvent += new Forms.frmInvRolSel.RefreshInvRoll(this.ResetInvCodeNum);
			frmInvRolSel.ShowDialog();
		}
		private void txt_selphone_TextChanged(object sender, System.EventArgs e)
		{
		}
		private void btn_rebateAll_Click(object sender, System.EventArgs e)
		{
			this.OpenRebateForm(ConstInfo.RebateType.EntireRebate);
		}
		private void AddRebateAll(string sAmount, ConstInfo.RebateAmtType amtType)
		{
			// Only an empty list reaches the error message below. A non-empty list that
			// CalcEachRebateAmt returns after a later exception is still applied.
			List<RebateInfo> list = this.CalcEachRebateAmt(sAmount, amtType);
			ConstInfo.PriceShowType priceType = (this.list_invoice_details.Columns[4].Text == "单价（含税）") ? ConstInfo.PriceShowType.IncludeTax : ConstInfo.PriceShowType.ExcludeTax;
			if (list.Count > 0)
			{
				// The rows are processed in ascending list order. Every inserted row pushes the
				// later rows down by one, so iInserted adds that shift to each stored index.
				list = list.OrderBy((RebateInfo r) => r.Index).ToList<RebateInfo>();
				int iInserted = 0;
				using (List<RebateInfo>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RebateInfo current = enumerator.Current;
						// A row that already has a discount row gets the rebate merged through
						// AddRebate2Discount without a row being inserted, so iInserted grows only
						// in the AddRow branch. Example: for plain rows stored at indexes 0 and 2,
						// AddRow is called with 0 and then 3, because the first insertion moved
						// the second row down one place.
						if (current.HasDiscountRow)
						{
							this.list_invoice_details.AddRebate2Discount(current.Index + iInserted, current.RebateAmount.ToString(System.Globalization.CultureInfo.InvariantCulture), amtType, priceType);
						}
						else
						{
							this.list_invoice_details.AddRow(current.Index + iInserted, current.RebateAmount.ToString(System.Globalization.CultureInfo.InvariantCulture), amtType, priceType);
							iInserted++;
						}
					}
					return;
				}
			}
			CCommonHelper.ShowMessage("整单返利，计算每行返利金额出错！");
		}
		private List<RebateInfo> CalcEachRebateAmt(string sAmount, ConstInfo.RebateAmtType amtType)
		{
			// Each row that is not type "1" gets one entry. A type "2" row's base amount also
			// includes the amount of the row right after it, and amtType selects the tax-inclusive
			// or tax-exclusive fields for both rows.
			List<RebateInfo> list = new List<RebateInfo>();
			try
			{
				foreach (ListViewItem listViewItem in this.list_invoice_details.Items)
				{
					Model_ItemsTag model_ItemsTag = JsonHelper.JsonToObject<Model_ItemsTag>(listViewItem.Tag.ToString());
					if (!(model_ItemsTag.FInvRowType == "1"))
					{
						RebateInfo rebateInfo = new RebateInfo();
						rebateInfo.HasDiscountRow = (model_ItemsTag.FInvRowType == "2");
						if (rebateInfo.HasDiscountRow)
						{
							// Reads Items[Index + 1], so a type "2" row must be followed by its
							// discount row. A type "2" row at the end of the list throws here, and
							// the catch below logs the exception.
							Model_ItemsTag model_ItemsTag2 = JsonHelper.JsonToObject<Model_ItemsTag>(this.list_invoice_details.Items[listViewItem.Index + 1].Tag.ToString());
							string sDiscountRowAmt = (amtType == ConstInfo.RebateAmtType.IncludeTax) ? model_ItemsTag2.FAmountIncludeTax : model_ItemsTag2.FAmount;
							rebateInfo.OrgAmount = decimal.Parse((amtType == ConstInfo.RebateAmtType.IncludeTax) ? model_ItemsTag.FAmountIncludeTax : model_ItemsTag.FAmount) + decimal.Parse(sDiscountRowAmt);
						}
						else
						{
							rebateInfo.OrgAmount = decimal.Parse((amtType == ConstInfo.RebateAmtType.IncludeTax) ? model_ItemsTag.FAmountIncludeTax : model_ItemsTag.FAmount);
						}
						rebateInfo.Index = listViewItem.Index;
						list.Add(rebateInfo);
					}
				}
				// Each share is OrgAmount / total × rebate, taken to two places by
				// CutDecimalWithN, and the largest share then absorbs the rounding difference.
				// Example: bases of 100 and 300 with a rebate of 10 give 2.50 and 7.50, and the
				// largest is set to 10 − (10.00 − 7.50) = 7.50. If the two-place shares had summed
				// to 9.99, the largest share would take the missing 0.01.
				decimal dRebateTotal = decimal.Parse(sAmount);
				decimal dOrgTotal = list.Sum((RebateInfo d) => d.OrgAmount);
				decimal dAllocated = 0m;
				foreach (RebateInfo current in list)
				{
					current.RebateAmount = DecimalHelper.CutDecimalWithN(current.OrgAmount / dOrgTotal * dRebateTotal, 2);
					dAllocated += current.RebateAmount;
				}
				decimal dMaxShare = list.Max((RebateInfo r) => r.RebateAmount);
				// rebateAmount is the total minus every share except the largest, so the shares
				// add up to exactly dRebateTotal before the result passes through
				// CalcDecimalAmount. Because OrderByDescending is stable, the earliest row among
				// tied largest shares is the one adjusted.
				decimal rebateAmount = dRebateTotal - (dAllocated - dMaxShare);
				list.OrderByDescending((RebateInfo r) => r.RebateAmount).FirstOrDefault<RebateInfo>().RebateAmount = DecimalHelper.CalcDecimalAmount(rebateAmount);
			}
			catch (System.Exception ex)
			{
				// A zero base total, an unparsable amount or an empty list makes one of the steps
				// above throw. The exception is logged, and the list is returned in whatever state
				// it reached.
				LogHelper.Error(ex);
			}
			return list;
		}
		private void FBillerID_TextChanged(object sender, System.EventArgs e)
		{
		}
		private void frmInvoice_Load(object sender, System.EventArgs e)
		{
			this.SetRollBtn();
		}
		/// <summary>
		/// Sends header info built from the returned code, number and date, together with the
		/// previewed entries. The edited entries are included only for blue invoices and are null
		/// for red ones. Returns false, with a message, when WriteBackInvData reports failure or
		/// anything throws; makeInvoice and makeEleInvoice use this result to decide whether to
		/// print and move on.
		/// </summary>
		private bool WriteBackData(string sInvoiceCode, string sInvoiceNo, string sOpenInvDate)
		{
			bool result = false;
			try
			{
				Dictionary<string, string> invHeaderInfo = this.GetInvHeaderInfo(sInvoiceCode, sInvoiceNo, sOpenInvDate);
				DataTable prewInvEntryInfo = this.GetPrewInvEntryInfo();
				DataTable editInvEntryInfo = null;
				if (!m_objInvParams.IsRedInvBill)
				{
					editInvEntryInfo = this.GetEditInvEntryInfo();
				}
				result = DataOperator.WriteBackInvData(invHeaderInfo, prewInvEntryInfo, editInvEntryInfo);
				if (!result)
				{
					CCommonHelper.ShowMessage("开票成功，但数据回写失败！");
				}
			}
			catch (System.Exception ex)
			{
				result = false;
				LogHelper.Error("开票成功，回写数据异常：" + ex);
				CCommonHelper.ShowMessage("开票成功，但回写数据时发生异常导致数据回写失败！详情：" + ex);
			}
			return result;
		}
		/// <summary>
		/// Matches the three-argument overload, except that the header also carries the electronic
		/// serial number and PDF URL. These are set through the indexer, so they replace any values
		/// GetInvHeaderInfo already stored under those keys.
		/// </summary>
		private bool WriteBackData(string sInvoiceCode, string sInvoiceNo, string sOpenInvDate, string sSerialNumber, string sInvElecUrl)
		{
			bool result = false;
			try
			{
				Dictionary<string, string> invHeaderInfo = this.GetInvHeaderInfo(sInvoiceCode, sInvoiceNo, sOpenInvDate);
				invHeaderInfo["FInvElecSerNumber"] = sSerialNumber;
				invHeaderInfo["FInvElecUrl"] = sInvElecUrl;
				DataTable prewInvEntryInfo = this.GetPrewInvEntryInfo();
				DataTable editInvEntryInfo = null;
				if (!m_objInvParams.IsRedInvBill)
				{
					editInvEntryInfo = this.GetEditInvEntryInfo();
				}
				result = DataOperator.WriteBackInvData(invHeaderInfo, prewInvEntryInfo, editInvEntryInfo);
				if (!result)
				{
					CCommonHelper.ShowMessage("开票成功，但数据回写失败！");
				}
			}
			catch (System.Exception ex)
			{
				result = false;
				LogHelper.Error("开票成功，回写数据异常：" + ex);
				CCommonHelper.ShowMessage("开票成功，但回写数据时发生异常导致数据回写失败！详情：" + ex);
			}
			return result;
		}
	}
}
