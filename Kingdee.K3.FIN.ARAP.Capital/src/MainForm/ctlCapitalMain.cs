/*
 * Hosts one capital platform page inside a COM-visible user control with a menu bar, toolbar and
 * scrolling panel. A caller picks one initPage method, which creates the platform control, sets
 * the localized title, docks the control in the panel and builds a menu controller over the menu
 * bar and toolbar. When the control loads, the menus come from the platform's MenuLists and then
 * its first data load runs. Menu clicks go to the platform's MenuClick, and the closing of the
 * host form calls its BeforeCloseing.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("d1a90046-5575-4fe4-9672-e573c20084fe")]
	public class ctlCapitalMain : DotNetCom.DotNetComUserControl
	{
		private Panel panel1;

		private ToolStrip toolmain;

		private MenuStrip mnuMain;

		/// <summary>
		/// Set by whichever initPage method runs; the Load, click and closing handlers all use it
		/// and expect it to be set.
		/// </summary>
		public ctlCapitalPlatform m_ctlCapitalPlatform = null;

		private string strFlag = string.Empty;

		/// <summary>
		/// Draws the platform's menu list onto mnuMain and toolmain and raises MenuItemClicked.
		/// </summary>
		private CMenuControl m_MenuControler;

		public object ucP;

		private void InitializeComponent()
		{
			panel1 = new System.Windows.Forms.Panel();
			toolmain = new System.Windows.Forms.ToolStrip();
			mnuMain = new System.Windows.Forms.MenuStrip();
			this.SuspendLayout();
			panel1.AutoScroll = true;
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 69);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(760, 563);
			panel1.TabIndex = 5;
			toolmain.AutoSize = false;
			toolmain.BackColor = System.Drawing.Color.FromArgb(244, 245, 247);
			toolmain.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			toolmain.Location = new System.Drawing.Point(0, 24);
			toolmain.Name = "toolmain";
			toolmain.Size = new System.Drawing.Size(760, 45);
			toolmain.TabIndex = 4;
			toolmain.Text = "toolStrip1";
			mnuMain.BackColor = System.Drawing.Color.FromArgb(244, 245, 247);
			mnuMain.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			mnuMain.Location = new System.Drawing.Point(0, 0);
			mnuMain.Name = "mnuMain";
			mnuMain.Size = new System.Drawing.Size(760, 24);
			mnuMain.TabIndex = 3;
			mnuMain.Text = "menuStrip1";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(panel1);
			base.Controls.Add(toolmain);
			base.Controls.Add(mnuMain);
			this.Name = "ctlCapitalMain";
			this.Size = new System.Drawing.Size(760, 632);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public void initUCP(object ucP)
		{
			this.ucP = ucP;
		}

		public ctlCapitalMain()
		{
			InitializeComponent();
			// Removing before adding keeps one registration per application domain even when
			// several instances are built, since the static handler compares equal each time.
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			// The platform's closing work runs when the form the control is placed in closes.
			ParentChanged += delegate { if (ParentForm != null) ParentForm.FormClosing += frmCapitalPlatform_FormClosing; };
		}

		/// <summary>
		/// Loads the listed DevExpress v8.1 assemblies from the K3NetClient folder under the
		/// startup path; for any other name it returns null, so the runtime's normal failure
		/// applies.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string text = Application.StartupPath;
			text += "\\K3NetClient\\";
			// Matching is by substring and ignores case, so this UI test must stay ahead of the
			// shorter XtraCharts test, which a name such as DevExpress.XtraCharts.v8.1.UI would
			// also match.
			if (args.Name.IndexOf("DevExpress.XtraCharts.v8.1.UI", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraCharts.v8.1.UI.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraCharts.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraCharts.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.Utils.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.Utils.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.Charts.v8.1.Core", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.Charts.v8.1.Core.dll");
			}
			if (args.Name.IndexOf("DevExpress.Data.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.Data.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraGrid.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraGrid.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraBars.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraBars.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraLayout.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraLayout.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraEditors.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraEditors.v8.1.dll");
			}
			if (args.Name.IndexOf("DevExpress.XtraPrinting.v8.1", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return Assembly.LoadFrom(text + "DevExpress.XtraPrinting.v8.1.dll");
			}
			return null;
		}

		/// <summary>
		/// Must run before the control loads, because it hooks the Load handler that shows the
		/// menus and loads the data. The other initPage methods differ only in which platform
		/// control they create and in the title.
		/// </summary>
		public void initPageSalesCollection()
		{
			m_ctlCapitalPlatform = new ctlSalesCollection(this);
			Text = MultiLanguage.LoadKDString("销售收款平台");
			m_ctlCapitalPlatform.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Controls.Add(m_ctlCapitalPlatform);
			base.Load += frmPlan_Load;
			m_MenuControler = new CMenuControl(mnuMain, toolmain);
			m_MenuControler.MenuItemClicked += m_MenuControler_MenuItemClicked;
		}

		public void initPageSalesReconciliation()
		{
			m_ctlCapitalPlatform = new ctlSalesReconciliation(this);
			Text = MultiLanguage.LoadKDString("销售对账平台");
			m_ctlCapitalPlatform.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Controls.Add(m_ctlCapitalPlatform);
			base.Load += frmPlan_Load;
			m_MenuControler = new CMenuControl(mnuMain, toolmain);
			m_MenuControler.MenuItemClicked += m_MenuControler_MenuItemClicked;
		}

		public void initPageMonitor()
		{
			m_ctlCapitalPlatform = new ctlCapMonitor(this, null);
			Text = MultiLanguage.LoadKDString("资金预测");
			m_ctlCapitalPlatform.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Controls.Add(m_ctlCapitalPlatform);
			base.Load += frmPlan_Load;
			m_MenuControler = new CMenuControl(mnuMain, toolmain);
			m_MenuControler.MenuItemClicked += m_MenuControler_MenuItemClicked;
		}

		public void initPagePurchaseReconciliation()
		{
			m_ctlCapitalPlatform = new ctlPurchaseReconciliation(this);
			Text = MultiLanguage.LoadKDString("采购对账平台");
			m_ctlCapitalPlatform.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Controls.Add(m_ctlCapitalPlatform);
			base.Load += frmPlan_Load;
			m_MenuControler = new CMenuControl(mnuMain, toolmain);
			m_MenuControler.MenuItemClicked += m_MenuControler_MenuItemClicked;
		}

		public void initPagePurchasePayment()
		{
			m_ctlCapitalPlatform = new ctlPurchasePayment(this);
			Text = MultiLanguage.LoadKDString("采购付款平台");
			m_ctlCapitalPlatform.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Controls.Add(m_ctlCapitalPlatform);
			base.Load += frmPlan_Load;
			m_MenuControler = new CMenuControl(mnuMain, toolmain);
			m_MenuControler.MenuItemClicked += m_MenuControler_MenuItemClicked;
		}

		/// <summary>
		/// Runs BeforeCloseing on the hosted platform while the form is still closing.
		/// </summary>
		private void frmCapitalPlatform_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_ctlCapitalPlatform.BeforeCloseing();
		}

		private void frmPlan_Load(object sender, EventArgs e)
		{
			// The menus are built before the first load of data.
			m_MenuControler.ShowMenu(m_ctlCapitalPlatform.MenuLists);
			m_ctlCapitalPlatform.FisrtLoadData();
		}

		private void m_MenuControler_MenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The original sender and event arguments are passed straight on, so the platform
			// decides what each item does.
			m_ctlCapitalPlatform.MenuClick(sender, e);
		}
	}
}
