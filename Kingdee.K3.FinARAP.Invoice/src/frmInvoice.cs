/*
 * Fills and shows a VAT invoice form: seller, buyer, line details, totals, and the next invoice
 * code and number. Callers load it through one of several entry points. setData takes a DataSet of
 * named tables. SetWholeRedBillData and SetAppInfoRedBillData take finance tables for red bills.
 * SetExtraAppInfoRedBillData loads red-bill lines by info-sheet id. SetAppInfoDiscountData fills
 * header fields from an application row. These store their parameters in m_objInvParams or
 * m_objRedInvParams, which later helpers read, so the matching entry point must run first.
 * IsEditMode swaps a read-only list for an editable grid, and eventChange ties both views to the
 * total labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using System.Web;
using log4net;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
	public partial class frmInvoice : Form
	{
		private formReminder fr;

		/// <summary>
		/// Set to the entry row count by SetAppInfoDiscountData.
		/// </summary>
		private int m_iItemCount;

		private bool _bIsEditMode;

		/// <summary>
		/// Filled together with m_strFBillID by OperBusiness.GetCurrInvFBillInfoStr from the entry
		/// table in setData.
		/// </summary>
		private string m_strFBillNo = "";

		private string m_strFBillID = "";

		/// <summary>
		/// Set to true only by SetExtraAppInfoRedBillData.
		/// </summary>
		private bool _isExtraRedInfo = false;

		public bool isNeedClose = false;

		private string m_sInvoiceCode = "";

		private string m_sInvoiceNo = "";

		private string m_sCurUserName = "";

		private string m_sCloudUserName = "";

		private string m_sCloudPassword = "";

		private string m_sBuyerName = "";

		/// <summary>
		/// Address and telephone are kept apart here and joined with one space for display in
		/// sales_conctInfo.
		/// </summary>
		private string m_sSalesEnterAddr = "";

		private string m_sSalesEnterTel = "";

		private string m_xhfdzdh = "";

		private Pen linePens = new Pen(Color.FromArgb(28, 103, 209));

		/// <summary>
		/// Shared instance from InstanceManager; initControl hands it the list, the grid and the
		/// four total labels through setControl.
		/// </summary>
		private EventChange eventChange = InstanceManager.getInstance();

		/// <summary>
		/// Cleared together with m_Yfpdm, m_sInvoiceCode and m_sInvoiceNo at the start of
		/// SetAppInfoDiscountData.
		/// </summary>
		private string m_Yfphm = "";

		private string m_Yfpdm = "";

		private string m_Hzsqdbm = "";

		/// <summary>
		/// Set by setData or built by SetExtraAppInfoRedBillData; SetRollBtn,
		/// SetAppInfoDiscountData and BindRedInfoEntryInfo2RedBill dereference it.
		/// </summary>
		private cInvDataParams m_objInvParams;

		/// <summary>
		/// Red-bill parameters; SetInvCodeNo reads its FClassTypeID, so it must be assigned before
		/// that call.
		/// </summary>
		private cInvFinanceParams m_objRedInvParams;

		private DataSet m_dsInvData;

		/// <summary>
		/// The "InvEntryInfo" table from setData, handed to the editable grid.
		/// </summary>
		private DataTable m_dtInvEntryEdit;

		private DataTable m_dtInvBuyerParty;

		/// <summary>
		/// setData takes the total from its caller and resets m_iCurrInvSheets to 1 before
		/// LoadInvSheetsInfo runs.
		/// </summary>
		private int m_iTotalInvSheets;

		private int m_iCurrInvSheets;

		private bool m_IsRedBill;

		/// <summary>
		/// FInterID of the red info record this bill is built from.
		/// </summary>
		private string m_RedInfoInterId = "";

		/// <summary>
		/// Raw FAmountIncludeTax text from the application row, stored as a string without parsing.
		/// </summary>
		private string sYjshjje = "";

		private IContainer components = null;

		private Panel panel_invoice_entity;

		private Panel panel_secret;

		private Panel panel_invoice_body;

		private Panel panel_buyer_info;

		private TextBox txt_buyer_bank;

		private TextBox txt_buyer_contactInfo;

		private TextBox txt_buyer_number;

		private Label label4;

		private Label label3;

		private Label label2;

		private Label label_buyer_name;

		private Label label_buyer_title;

		private Panel panel_invoice_details;

		private ListViewEx list_invoice_details;

		private Panel panel_sum;

		private Label label_sum;

		private Panel panel_sum_row1;

		private Panel panel_sales_info;

		private Label label_sales_title;

		private TextBox sales_bank;

		private TextBox sales_conctInfo;

		private TextBox sales_number;

		private TextBox sales_name;

		private Label label7;

		private Label label6;

		private Label label5;

		private Label label1;

		private Label label_titles;

		private TextBox FHooker;

		private Label label8;

		private Panel panel_user;

		private Label label11;

		private Label label10;

		private TextBox FChecker;

		private Label label9;

		private Panel panel6;

		private Panel panel4;

		private Panel panel5;

		private Panel panel3;

		private TextBox FBillerID;

		private ImageList imageList1;

		private Label label1_sum2;

		private Label label_sum1;

		private Panel panel_xiaoxie;

		private Label label_sum_tax2;

		private Label label12;

		private Label label_sum_tax1;

		private Label label_sum_tax;

		private Panel panel_note;

		private Label label_note1;

		private Label label_note;

		private Label label_secret_title;

		private TextBox txt_selphone;

		private Label lbl_selPhone;

		private ToolStripButton btn_exit;

		private ToolStripSeparator Separator3;

		private ToolStripButton btn_save2;

		private ToolStripButton btn_save;

		private ToolStripSeparator Separator2;

		private ToolStrip menu_invoice;

		private TextBox OpenID_txt;

		private Label OpenID_lbl;

		private TextBox tb_remark;

		private ComboBox cob_buyer_name;

		private Label lbfpdm;

		private Label lbDate;

		private Label lbDateTitle;

		private Label lbInoviceNum;

		private Label lbNumTitle;

		private Label lb_redBillTag;

		private PictureBox pb_RedBill;

		private ListViewEditEx listInvDtlEdit;

		private ColumnHeader chOrgName;

		private ColumnHeader chShowName;

		private ColumnHeader chSpec;

		private ColumnHeader chUnit;

		private ColumnHeader chQty;

		private ColumnHeader chUnitPrice;

		private ColumnHeader chAmount;

		private ColumnHeader chTaxRate;

		private ColumnHeader chRate;

		private ToolStripButton btn_multiChg;

		private ColumnHeader chTaxCode;

		private ToolStripButton btn_editMode;

		private ToolStripButton btn_multiDel;

		private DataGridViewEx2 dataGridViewEx1;

		private ToolStripButton btn_price;

		private Label dgtTig;

		private ToolStripButton btn_rebate;

		private ToolStripButton btn_remove;

		private ToolStripButton btn_selRoll;

		private TextBox txt_email;

		private Label lbEmail;

		private ToolStripButton btn_rebateAll;

		/// <summary>
		/// The roll-select button appears only for class type 1000000 with InvoiceType "1". When it
		/// is visible, the chosen paper roll is applied at once.
		/// </summary>
		private void SetRollBtn()
		{
			if (m_objInvParams != null)
			{
				btn_selRoll.Visible = (m_objInvParams.FClassTypeID.ToString() == "1000000") && (m_objInvParams.InvoiceType == "1");
			}
			else
			{
				// Reached when m_objInvParams is null. It logs, shows a message, and then judges
				// visibility by class type alone from the red-bill parameters.
				LogHelper.Error("此乃不应该走进来的分支");
				MessageBox.Show("分支错误！", "Contoso提示");
				if (m_objRedInvParams != null)
				{
					btn_selRoll.Visible = ((m_objRedInvParams.FClassTypeID).ToString() == "1000000");
				}
			}
			if (btn_selRoll.Visible)
			{
				Model_PaperRollQueryInfo model_PaperRollQueryInfo = OperBusiness.GetSelectedRoll();
				// A null result leaves the current roll and the code and number labels unchanged.
				if (model_PaperRollQueryInfo != null)
				{
					OperBusiness.SetPaperRoll(model_PaperRollQueryInfo);
					ResetInvCodeNum();
				}
			}
		}

		/// <summary>
		/// Refreshes only the code and number labels after a roll change. Unlike SetInvCodeNo and
		/// SetNextAppCodeNum, it does not touch visibility or the date.
		/// </summary>
		private void ResetInvCodeNum()
		{
			string sInvoiceCode = "";
			string sInvoiceNo = "";
			// getTaxInvoiceInfo is always queried with class type 1000000 here, whatever type the
			// form was opened for.
			OperBusiness.getTaxInvoiceInfo("1000000", out sInvoiceCode, out sInvoiceNo);
			lbfpdm.Text = sInvoiceCode;
			lbInoviceNum.Text = sInvoiceNo;
		}

		private bool IsEditMode
		{
			get
			{
				return _bIsEditMode;
			}
			// In edit mode, save, rebate, rebate-all and remove are hidden, so issuing is
			// reachable only after leaving edit mode. btn_price stays visible in both modes.
			set
			{
				if (value)
				{
					list_invoice_details.Visible = false;
					dataGridViewEx1.Visible = true;
					btn_editMode.Text = "确定";
					btn_multiChg.Visible = true;
					btn_multiDel.Visible = true;
					btn_price.Visible = true;
					_bIsEditMode = true;
					// The total labels sit at x 565 and 685 in edit mode, and at 467 and 620
					// otherwise.
					label_sum1.Location = new Point(565, 8);
					label1_sum2.Location = new Point(685, 8);
					btn_save.Visible = false;
					btn_rebate.Visible = false;
					btn_rebateAll.Visible = false;
					btn_remove.Visible = false;
				}
				else
				{
					list_invoice_details.Visible = true;
					dataGridViewEx1.Visible = false;
					btn_editMode.Text = "编辑";
					btn_multiChg.Visible = false;
					btn_multiDel.Visible = false;
					btn_price.Visible = true;
					_bIsEditMode = false;
					label_sum1.Location = new Point(467, 8);
					label1_sum2.Location = new Point(620, 8);
					btn_save.Visible = true;
					btn_rebate.Visible = true;
					btn_rebateAll.Visible = true;
					btn_remove.Visible = true;
				}
			}
		}

		/// <summary>
		/// Order matters here. InitializeComponent creates the controls that initControl labels and
		/// hooks. initListHead needs the list's width. Setting IsEditMode to false applies the
		/// initial toolbar state.
		/// </summary>
		public frmInvoice()
		{
			InitializeComponent();
			initControl();
			initListHead();
			IsEditMode = false;
		}

		private void initControl()
		{
			// User painting with optimized double buffering, with all painting done in WM_PAINT.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			label_titles.Text = MultiLanguage.LoadKDString("增值税普通发票", "EBO");
			label_buyer_name.Text = MultiLanguage.LoadKDString("名        称：", "EBO");
			label_buyer_title.Text = MultiLanguage.LoadKDString("购 买 方", "EBO");
			label2.Text = MultiLanguage.LoadKDString("纳税人识别号：", "EBO");
			label3.Text = MultiLanguage.LoadKDString("地 址、电 话：", "EBO");
			label4.Text = MultiLanguage.LoadKDString("开户行及账户：", "EBO");
			lbl_selPhone.Text = MultiLanguage.LoadKDString("联系人手机：", "EBO");
			label_sum.Text = MultiLanguage.LoadKDString("合           计", "EBO");
			label_sum_tax.Text = MultiLanguage.LoadKDString("价税合计（大写）", "EBO");
			label12.Text = MultiLanguage.LoadKDString("(小写)", "EBO");
			label_sales_title.Text = MultiLanguage.LoadKDString("销   售   方", "EBO");
			label1.Text = MultiLanguage.LoadKDString("名        称：", "EBO");
			label5.Text = MultiLanguage.LoadKDString("纳税人识别号：", "EBO");
			label6.Text = MultiLanguage.LoadKDString("地 址、电 话：", "EBO");
			label7.Text = MultiLanguage.LoadKDString("开户行及账户：", "EBO");
			label_note.Text = MultiLanguage.LoadKDString("备   注", "EBO");
			label8.Text = MultiLanguage.LoadKDString("收款人：", "EBO");
			label9.Text = MultiLanguage.LoadKDString(" 复核：", "EBO");
			label10.Text = MultiLanguage.LoadKDString(" 开票人：", "EBO");
			label11.Text = MultiLanguage.LoadKDString("销售方：(章)", "EBO");
			btn_save.Text = MultiLanguage.LoadKDString("开票", "EBO");
			btn_exit.Text = MultiLanguage.LoadKDString("直接退出", "EBO");
			// Totals computed by eventChange are written to these labels for both the list and the
			// grid.
			eventChange.setControl(list_invoice_details, dataGridViewEx1, label_sum1, label1_sum2, label_sum_tax1, label_sum_tax2);
			// Seven panels share one paint handler and five title labels share another.
			panel_invoice_body.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_secret.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_sum.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_invoice_details.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_sum_row1.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_sales_info.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			panel_note.Paint += new PaintEventHandler(panel_buyer_info_Paint);
			label_secret_title.Paint += new PaintEventHandler(label_buyer_title_Paint);
			label_sum.Paint += new PaintEventHandler(label_buyer_title_Paint);
			label_sum_tax.Paint += new PaintEventHandler(label_buyer_title_Paint);
			label_sales_title.Paint += new PaintEventHandler(label_buyer_title_Paint);
			label_note.Paint += new PaintEventHandler(label_buyer_title_Paint);
			// Text raised by the grid's DgvEvent is shown in dgtTig.
			dataGridViewEx1.DgvEvent += ChangeDgvTig;
		}

		private void ChangeDgvTig(string sText)
		{
			dgtTig.Text = sText;
		}

		private void initListHead()
		{
			// Integer division into ninths; the first column gets two ninths and the rest one
			// each. Width 905 gives num 100, so the first column is 200 and the others 100. With
			// eight titles, the columns fill 900 of the width.
			int num = list_invoice_details.Width / 9;
			list_invoice_details.BeginUpdate();
			string[] invoice_details_title = ConstInfo.invoice_details_title;
			int i = 0;
			for (int num2 = invoice_details_title.Length; i < num2; i++)
			{
				ColumnHeader columnHeader = new ColumnHeader();
				columnHeader.Text = MultiLanguage.LoadKDString(ConstInfo.invoice_details_title[i], "EBO");
				if (i == 0)
				{
					columnHeader.Width = num * 2;
				}
				else
				{
					columnHeader.Width = num;
				}
				columnHeader.TextAlign = HorizontalAlignment.Center;
				list_invoice_details.Columns.Add(columnHeader);
			}
			list_invoice_details.EndUpdate();
		}

		public void setData(cInvDataParams objInvParams, DataSet dsInvData, int iTotalInvSheets)
		{
			LogHelper.Info("进入frmInvoice.setData()");
			try
			{
				m_objInvParams = objInvParams;
				// Invoice type "2" shows the email and contact-phone fields.
				if (m_objInvParams.InvoiceType == "2")
				{
					SetEmailVis();
				}
				m_dsInvData = dsInvData;
				m_iTotalInvSheets = iTotalInvSheets;
				m_iCurrInvSheets = 1;
				m_IsRedBill = m_objInvParams.IsRedInvBill;
				if (dsInvData != null && dsInvData.Tables.Count > 0)
				{
					m_dtInvBuyerParty = dsInvData.Tables["BuyerPartyInfo"];
					m_dtInvEntryEdit = dsInvData.Tables["InvEntryInfo"];
					BindInvHeaderInfo(dsInvData.Tables["InvHeaderInfo"], true);
					BindInvSalesPartyInfo(dsInvData.Tables["SalesPartyInfo"]);
					BindInvBuyerPartyInfo(m_dtInvBuyerParty);
					// Bit 32 of MergeType appends the batch number to the spec, so the grid keeps
					// the spec column read-only; other bits are ignored here.
					bool bSpecWithBatch = (objInvParams.MergeType & 32) == 32;
					dataGridViewEx1.DisplayEdit(m_dtInvEntryEdit, objInvParams.CustomerID, objInvParams.IsAmtDiscountInTax, bSpecWithBatch);
					// Fills m_strFBillID and m_strFBillNo from the entry rows.
					OperBusiness.GetCurrInvFBillInfoStr(m_dtInvEntryEdit, ref m_strFBillID, ref m_strFBillNo);
					LoadInvSheetsInfo();
				}
			}
			catch (Exception ex)
			{
				CCommonHelper.ShowMessage(ex.ToString());
				LogHelper.Error("frmInvoice.setData() 异常：" + ex);
			}
		}

		public void SetEmailVis()
		{
			lbEmail.Visible = true;
			txt_email.Visible = true;
			lbl_selPhone.Visible = true;
			txt_selphone.Visible = true;
		}

		/// <summary>
		/// Binds head and entries, then fetches the code and number for the class type. Failures
		/// are only logged by stack trace, with no message, so the form may stay partly filled.
		/// </summary>
		public void SetWholeRedBillData(DataTable dtFinHead, DataTable dtFinPreviewEntry, cInvFinanceParams cFinParm)
		{
			try
			{
				m_objRedInvParams = cFinParm;
				BindRedInvHeadInfo(dtFinHead);
				BindRedInvEntryInfo(dtFinPreviewEntry);
				SetInvCodeNo(m_objRedInvParams.FClassTypeID);
			}
			catch (Exception ex)
			{
				LogHelper.Error(ex.StackTrace);
			}
		}

		/// <summary>
		/// The class type is read from m_objRedInvParams, not from sClassTypeId. The date label
		/// uses the current local date in year-month-day form.
		/// </summary>
		private void SetInvCodeNo(string sClassTypeId)
		{
			string sInvoiceNo = "";
			string sInvoiceCode = "";
			OperBusiness.getTaxInvoiceInfo(m_objRedInvParams.FClassTypeID, out sInvoiceCode, out sInvoiceNo);
			lbNumTitle.Visible = true;
			lbInoviceNum.Visible = true;
			lbDateTitle.Visible = true;
			lbDate.Visible = true;
			lbfpdm.Visible = true;
			lbfpdm.Text = sInvoiceCode;
			lbInoviceNum.Text = sInvoiceNo;
			lbDate.Text = DateTime.Now.ToString("yyyy年MM月dd日");
		}

		public void SetAppInfoRedBillData(DataTable dtFinHead, DataTable dtFinPreviewEntry, cInvFinanceParams cFinParm)
		{
			try
			{
				// Overwrites the class type on the caller's object, so the caller sees 1000002
				// afterwards. The entry binding and SetInvCodeNo both use it.
				cFinParm.FClassTypeID = "1000002";
				m_RedInfoInterId = cFinParm.FInterID;
				m_objRedInvParams = cFinParm;
				BindRedInvHeadInfo(dtFinHead);
				BindRedInfoEntryInfo2RedBill(dtFinPreviewEntry);
				Dictionary<string, string> dictionary = DataOperator.linkUserName(cFinParm.FCurUserID);
				// The drawer name from linkUserName is used when non-empty; otherwise the plain
				// user name is used. The dictionary must contain the DrawerName key, or this
				// throws and is caught and shown below.
				FBillerID.Text = ((dictionary["DrawerName"] != "") ? dictionary["DrawerName"] : DataOperator.getUserName(cFinParm.FCurUserID));
				SetInvCodeNo(m_objRedInvParams.FClassTypeID);
			}
			catch (Exception ex)
			{
				// The form would show the bill incomplete, so the user is told why.
				LogHelper.LogAndMsg(ex);
			}
		}

		/// <summary>
		/// Builds its own red-bill parameters instead of taking them from the caller, then loads
		/// entries from ICReadInfoEntry by the interid. Exceptions are not caught here.
		/// </summary>
		public void SetExtraAppInfoRedBillData(cInvFinanceParams cFinParm)
		{
			m_objInvParams = new cInvDataParams
			{
				FCurUserID = Convert.ToInt32(cFinParm.FCurUserID),
				CustomerID = cFinParm.FCurUserID,
				IsRedInvBill = true,
				InvoiceType = "1",
				FClassTypeID = 1000002
			};
			m_RedInfoInterId = cFinParm.FInterID;
			cFinParm.FClassTypeID = "1000002";
			m_objRedInvParams = cFinParm;
			label_titles.Text = "增值税专用发票";
			SetNextAppCodeNum("1000002");
			Dictionary<string, string> dictionary = DataOperator.linkUserName(cFinParm.FCurUserID);
			FBillerID.Text = ((dictionary["DrawerName"] != "") ? dictionary["DrawerName"] : DataOperator.getUserName(cFinParm.FCurUserID));
			_isExtraRedInfo = true;
			long lInterId;
			// When FInterID does not parse, lInterId stays 0 and the query runs with FID = 0.
			long.TryParse(cFinParm.FInterID, out lInterId);
			DataTable dataTable = DataOperator.getDataTable("SELECT * FROM ICReadInfoEntry WHERE FID = " + lInterId);
			BindExtraRedInfoEntryInfo2RedBill(dataTable);
			// Fetches the code and number again through SetInvCodeNo, which reads
			// m_objRedInvParams assigned above.
			SetInvCodeNo(m_objInvParams.FClassTypeID.ToString());
		}

		/// <summary>
		/// All three tables must hold at least one row, since only Rows[0] is read and an empty
		/// table throws here. m_objInvParams must already be set for the remark choice below.
		/// </summary>
		public void SetAppInfoDiscountData(DataTable dtAppInfo, DataTable dtEntry, DataTable dtSellParty)
		{
			m_sInvoiceCode = "";
			m_sInvoiceNo = "";
			m_Yfpdm = "";
			m_Yfphm = "";
			DataRow drSellParty = dtSellParty.Rows[0];
			DataRow drAppInfo = dtAppInfo.Rows[0];
			// The combo box must be unbound before Items can be cleared or added to; WinForms
			// throws when Items change while DataSource is set.
			cob_buyer_name.DataSource = null;
			cob_buyer_name.Items.Clear();
			cob_buyer_name.Items.Add(drAppInfo["FBuyerName"].ToString());
			cob_buyer_name.SelectedItem = drAppInfo["FBuyerName"].ToString();
			txt_buyer_number.Text = drAppInfo["FBuyerTaxpayerCode"].ToString();
			txt_buyer_contactInfo.Text = "";
			txt_buyer_bank.Text = "";
			sales_name.Text = drSellParty["EnterName"].ToString();
			sales_number.Text = drSellParty["TaxpayerCode"].ToString();
			m_sSalesEnterAddr = drSellParty["EnterAddr"].ToString();
			m_sSalesEnterTel = drSellParty["EnterTel"].ToString();
			sales_conctInfo.Text = m_sSalesEnterAddr + " " + m_sSalesEnterTel;
			sales_bank.Text = drSellParty["EnterBank"].ToString();
			sYjshjje = drAppInfo["FAmountIncludeTax"].ToString();
			m_iItemCount = dtEntry.Rows.Count;
			// The remark depends on class type. 1000000 cites the original invoice code and
			// number, 1000002 cites the red info-sheet number, and any other type leaves it empty.
			if (m_objInvParams.FClassTypeID.ToString() == "1000000")
			{
				tb_remark.Text = "对应正数发票代码:" + drAppInfo["FInvoiceCode"] + " 号码:" + drAppInfo["FInvoiceNo"];
			}
			else if (m_objInvParams.FClassTypeID.ToString() == "1000002")
			{
				tb_remark.Text = "开具红字增值税专用发票信息表编号" + drAppInfo["FInfoNo"];
			}
			else
			{
				tb_remark.Text = "";
			}
		}

		/// <summary>
		/// Rebuilds the detail list from preview rows. It also sets the special-invoice title and
		/// fetches the next code and number for class type 1000002.
		/// </summary>
		private void BindRedInfoEntryInfo2RedBill(DataTable dtFinPreviewEntry)
		{
			list_invoice_details.Items.Clear();
			label_titles.Text = "增值税专用发票";
			SetNextAppCodeNum("1000002");
			if (dtFinPreviewEntry != null && dtFinPreviewEntry.Rows.Count > 0)
			{
				int i = 0;
				for (int count = dtFinPreviewEntry.Rows.Count; i < count; i++)
				{
					DataRow dataRow = dtFinPreviewEntry.Rows[i];
					// FJson is read into the line model and written back out. An empty result
					// stops the loop with a message, and rows already added stay in the list.
					Model_ItemsTag model_ItemsTag = JsonHelper.JsonToObject<Model_ItemsTag>(dataRow["FJson"].ToString());
					string text = JsonHelper.ObjectToJson(model_ItemsTag);
					if (text.Trim().Length == 0)
					{
						CCommonHelper.ShowMessage("发票明细行绑定失败！");
						return;
					}
					ListViewItem listViewItem = new ListViewItem();
					if (m_objInvParams.IsRedInvBill)
					{
						listViewItem.ForeColor = Color.Red;
						LogHelper.Debug("列表字段变红");
					}
					else
					{
						LogHelper.Debug("列表字段未变红");
					}
					// Every other row is shaded, counted before the add, so the first row (count
					// 0) is shaded.
					if (list_invoice_details.Items.Count % 2 == 0)
					{
						listViewItem.BackColor = Color.FromArgb(220, 230, 240);
					}
					// For amount 100, tax 13 and quantity 4, FAmount is 100, FAmountIncludeTax
					// 113, FAuxPrice 25 and FPrice 28.25.
					model_ItemsTag.FAmount = DecimalHelper.CutDecimalWithNZero((decimal)double.Parse(dataRow["FOpInvAmount"].ToString()), 2).ToString();
					model_ItemsTag.FAmountIncludeTax = DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(dataRow["FOpInvAmount"].ToString()) + double.Parse(dataRow["FOpInvTaxAmount"].ToString())), 2).ToString();
					// The unit price is amount divided by quantity. A line with no or a zero quantity,
					// such as a discount line, has no unit price and shows no quantity.
					double dQty;
					bool bHasQty = double.TryParse(dataRow["FOpInvQty"].ToString(), out dQty) && dQty != 0.0;
					model_ItemsTag.FAuxPrice = !bHasQty ? "" : DecimalHelper.CutDecimalWithNZero((decimal)(double.Parse(dataRow["FOpInvAmount"].ToString()) / double.Parse(dataRow["FOpInvQty"].ToString())), ConstInfo.KPriceDecimal).ToString(CultureInfo.InvariantCulture);
					model_ItemsTag.FPrice = !bHasQty ? "" : DecimalHelper.CutDecimalWithNZero((decimal)((double.Parse(dataRow["FOpInvAmount"].ToString()) + double.Parse(dataRow["FOpInvTaxAmount"].ToString())) / double.Parse(dataRow["FOpInvQty"].ToString())), ConstInfo.KPriceDecimal).ToString(CultureInfo.InvariantCulture);
					text = JsonHelper.ObjectToJson(model_ItemsTag);
					listViewItem.Tag = text;
					listViewItem.Text = dataRow["FTaxServicesName"].ToString();
					listViewItem.SubItems.Add(dataRow["FOpInvModel"].ToString()).Name = "FType";
					listViewItem.SubItems.Add(dataRow["FOpInvUnit"].ToString()).Name = "FUnit";
					listViewItem.SubItems.Add(!bHasQty ? "" : double.Parse(dataRow["FOpInvQty"].ToString()).ToString()).Name = "FQty";
					// The header text of column 4 decides whether tax-exclusive or tax-inclusive
					// price and amount are shown. The subitems are named FAuxPrice and FAmount
					// either way.
					if (list_invoice_details.Columns[4].Text == "单价（不含税）")
					{
						listViewItem.SubItems.Add(model_ItemsTag.FAuxPrice).Name = "FAuxPrice";
						listViewItem.SubItems.Add(model_ItemsTag.FAmount).Name = "FAmount";
					}
					else
					{
						listViewItem.SubItems.Add(model_ItemsTag.FPrice).Name = "FAuxPrice";
						listViewItem.SubItems.Add(model_ItemsTag.FAmountIncludeTax).Name = "FAmount";
					}
					LogHelper.Debug("税率" + dataRow["FOpInvTaxRate"].ToString());
					// A nonzero rate is shown with trailing zeros cut. A zero rate shows the
					// policy text when it is one of the three listed exemptions, and "0"
					// otherwise.
					if (double.Parse(dataRow["FOpInvTaxRate"].ToString()) != 0.0)
					{
						LogHelper.Debug("税率不等于0");
						listViewItem.SubItems.Add(DecimalHelper.CutZero(dataRow["FOpInvTaxRate"].ToString())).Name = "FTaxRate";
					}
					else
					{
						LogHelper.Debug("税率等于0");
						string value = "0";
						string fTaxCodePolicy = model_ItemsTag.FTaxCodePolicy;
						LogHelper.Debug("税收优惠政策内容：" + fTaxCodePolicy);
						if (fTaxCodePolicy == "免税" || fTaxCodePolicy == "不征税" || fTaxCodePolicy == "出口退税")
						{
							value = fTaxCodePolicy;
						}
						listViewItem.SubItems.Add(value).Name = "FTaxRate";
					}
					// A zero rate always shows tax as "0.00", whatever FOpInvTaxAmount holds.
					if (double.Parse(dataRow["FOpInvTaxRate"].ToString()) == 0.0)
					{
						listViewItem.SubItems.Add("0.00").Name = "FTaxAmount";
					}
					else
					{
						listViewItem.SubItems.Add(DecimalHelper.CutAmoutZero(dataRow["FOpInvTaxAmount"].ToString())).Name = "FTaxAmount";
					}
					list_invoice_details.Items.Add(listViewItem);
				}
				// Raised once after all rows are added. It is not raised for an empty table or
				// after an early return.
				InstanceManager.getInstance().OnRedBillNumChanged();
			}
		}

		/// <summary>
		/// Same label setup as SetInvCodeNo, but the class type comes from the argument rather than
		/// from m_objRedInvParams.
		/// </summary>
		private void SetNextAppCodeNum(string FClassTypeId)
		{
			string sInvoiceCode;
			string sInvoiceNo;
			OperBusiness.getTaxInvoiceInfo(FClassTypeId, out sInvoiceCode, out sInvoiceNo);

			lbNumTitle.Visible = true;
			lbInoviceNum.Visible = true;
			lbDateTitle.Visible = true;
			lbDate.Visible = true;
			lbfpdm.Visible = true;
			lbInoviceNum.Text = sInvoiceNo;
			lbfpdm.Text = sInvoiceCode;
			lbDate.Text = DateTime.Now.ToString("yyyy年MM月dd日");
		}
	}
}
