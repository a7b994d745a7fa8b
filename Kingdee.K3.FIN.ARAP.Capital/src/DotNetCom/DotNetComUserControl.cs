using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Kingdee.K3.FIN.ARAP.Capital.DotNetCom
{
	/// <summary>
	/// Class for example ActiveX UserControl. This object will be hosted in VB6 by using the 
	/// .NET UserControl SiteWizard.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("A1315834-B241-4454-BEB3-7D3464C5FBA9")]
	public class DotNetComUserControl : UserControl, IDotNetComUserControl
	{

        public CrossPlatControlManage man;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		
		private System.ComponentModel.IContainer components = null;

		public DotNetComUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        public bool AppendToContainerControl(int containerHandle)
        {
            // The manager is created once and reused, so repeated calls re-parent into the newly
            // given container handle.
            if (man == null) man = new CrossPlatControlManage();
            // The container handle comes from the COM host as an int and is widened to IntPtr.
            man.ContainerHandle = new IntPtr(containerHandle);
            // Reading Handle forces this control's window to be created if it does not exist yet.
            man.ControlHandle = this.Handle;
            man.Dock = this.Dock;
            return man.UpdateLayout();
        }

        public bool UpdateLayout()
        {
            // Returns false until AppendToContainerControl has created the manager.
            if (man != null) return man.UpdateLayout();
            return false;
        }
	}
}
