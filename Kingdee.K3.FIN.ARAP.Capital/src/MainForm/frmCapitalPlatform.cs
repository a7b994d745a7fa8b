/*
 * Picks one capital-platform user control from the flag string passed to the constructor, docks it
 * into the scrolling panel and hands it the form's menu strip and toolbar through a menu
 * controller. The constructor stores the flag, arguments and extra data before calling initPage,
 * which reads all three. On Load the controller builds menus from the control's MenuLists and the
 * control loads its first data. Menu clicks and form closing are forwarded to the hosted control.
 */
using System;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class frmCapitalPlatform : Form
    {
        #region 申明变量

        /// <summary>
        /// Stays null when initPage meets an unknown flag.
        /// </summary>
        public ctlCapitalPlatform m_ctlCapitalPlatform = null;

        private string strFlag = string.Empty;

        private string[] arrArgs = null;

        private object objData = null;

        #endregion

        #region
        public frmCapitalPlatform(string strFlag, string[] args = null,object objData=null)
        {
            InitializeComponent();
            this.strFlag = strFlag;
            this.arrArgs = args;
            this.objData = objData;
            this.initPage();
        }

        #endregion
        #region 初始化
        void initPage()
        {
            // For example "ctlCapMonitor" builds a ctlCapMonitor with arrArgs; only
            // "ctlCapMonitorDetail" also receives objData.
            switch (strFlag)
            {
                case "ctlSalesCollection":
                    this.m_ctlCapitalPlatform = new ctlSalesCollection(null);
                    this.Text = MultiLanguage.LoadKDString("销售收款平台");
                    break;
                case "ctlSalesReconciliation":
                    this.m_ctlCapitalPlatform = new ctlSalesReconciliation(null);
                    this.Text = MultiLanguage.LoadKDString("销售对账平台");
                    break;
                case "ctlCapMonitor":
                    this.m_ctlCapitalPlatform = new ctlCapMonitor(null, arrArgs);
                    this.Text = MultiLanguage.LoadKDString("资金预测");
                    break;
                case "ctlCapMonitorDetail":
					this.m_ctlCapitalPlatform = new ctlCapMonitorDetail(arrArgs,objData);
                    this.Text = MultiLanguage.LoadKDString("资金预测-明细数据");
                    break;
                case "ctlPurchaseReconciliation":
                    this.m_ctlCapitalPlatform = new ctlPurchaseReconciliation(null);
                    this.Text = MultiLanguage.LoadKDString("采购对账平台");
                    break;
                case "ctlPurchasePayment":
                    this.m_ctlCapitalPlatform = new ctlPurchasePayment(null);
                    this.Text = MultiLanguage.LoadKDString("采购付款平台");
                    break;
                // An unknown flag leaves no hosted control, event handlers or menu controller, so
                // the form opens with an empty panel and title "资金平台".
                default:
                    return;
            }

            this.m_ctlCapitalPlatform.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(this.m_ctlCapitalPlatform);
            // These handlers are attached only after a control exists, so they can use
            // m_ctlCapitalPlatform without a null check.
            this.Load += new EventHandler(frmPlan_Load);
            this.FormClosing += new FormClosingEventHandler(frmCapitalPlatform_FormClosing);
            this.m_MenuControler = new Kingdee.K3.FIN.ARAP.Capital.MenuSetting.CMenuControl(this.mnuMain, this.toolmain);
			this.m_MenuControler.MenuItemClicked += new ToolStripItemClickedEventHandler(m_MenuControler_MenuItemClicked);
        }
        #endregion

        #region 窗体关闭
        private void frmCapitalPlatform_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_ctlCapitalPlatform.BeforeCloseing();
        }
        #endregion

        #region 窗体加载
        private void frmPlan_Load(object sender, EventArgs e)
        {
            // Menus are shown before the first data load.
            m_MenuControler.ShowMenu(m_ctlCapitalPlatform.MenuLists);
			m_ctlCapitalPlatform.FisrtLoadData();
        }
        #endregion

        #region 菜单处理
        private void m_MenuControler_MenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Passes the original sender and click arguments through unchanged.
            m_ctlCapitalPlatform.MenuClick(sender, e);
        }
        #endregion
    }
}
