using System;
using System.Windows.Forms;
using SynchPST.Properties;

namespace SynchPST {
	
	public class frmRemoteOutlookKiller : DevExpress.XtraEditors.XtraForm {
		
		private int intCountDown;
		
		private nsoftware.IPWorks.Udpport myUdpPort;
		
		private DevExpress.XtraEditors.ProgressBarControl prgCountDown;
		
		private DevExpress.XtraEditors.LabelControl lblProgress;
		
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		
		private DevExpress.XtraEditors.LabelControl lblCaption;
		
		private Timer tmrCountDown;
		
		private Timer tmrTimer;
		
		private bool bolErfolg = false;
		
		private string _strComputerName = "";
		
		private System.ComponentModel.IContainer components = null;

		public frmRemoteOutlookKiller() {
			this.InitializeComponent();
		}
		
		public bool KillRemoteOutlook(string strComputerName, Form myParentForm) {
			bool bolOutlookClosed = false;
			
			Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "KillRemoteOutlook");
			Gurock.SmartInspect.SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] {
						strComputerName});
			try {
				Gurock.SmartInspect.SiAuto.Main.LogMessage(string.Format(global::SynchPST.Properties.Resources.TryingToCloseOutlookOnTheComputerX0, strComputerName));
				this.lblCaption.Text = string.Format(global::SynchPST.Properties.Resources.TryingToCloseOutlookOnTheComputerX0, strComputerName);
				
				this._strComputerName = strComputerName;
				
				this.intCountDown = 20;
				this.prgCountDown.Properties.Maximum = 20;
				this.prgCountDown.Position = 20;
				this.tmrCountDown.Enabled = true;
				
				this.ShowDialog(myParentForm);
				bolOutlookClosed = this.bolErfolg;
			}
			finally {
				Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "KillRemoteOutlook");
			}
			return bolOutlookClosed;
		}
		
		private void tmrCountDown_Tick(object sender, System.EventArgs e) {
			this.intCountDown--;
			if ((this.intCountDown < this.prgCountDown.Properties.Minimum)) {
				this.intCountDown = this.prgCountDown.Properties.Minimum;
			}
			this.prgCountDown.Position = this.intCountDown;
			if ((this.intCountDown == 0)) {
				this.Close();
			}
		}
		
		private void tmrTimer_Tick(object sender, System.EventArgs e) {
			this.tmrTimer.Enabled = false;
			this.lblProgress.Text = global::SynchPST.Properties.Resources.ConnectionIsBeingCreated;
			Gurock.SmartInspect.SiAuto.Main.LogMessage(string.Format("Asking computer \'{0}\' to close Outlook", this._strComputerName));
			try {
				this.myUdpPort = new nsoftware.IPWorks.Udpport();
				this.myUdpPort.OnDataIn += new nsoftware.IPWorks.Udpport.OnDataInHandler(this.myUdpPort_OnDataIn);
				this.myUdpPort.Active = false;
				this.myUdpPort.InvokeThrough = this;
				this.myUdpPort.RemoteHost = this._strComputerName;
				this.myUdpPort.RemotePort = 22877;
				this.myUdpPort.Active = true;
				this.myUdpPort.AcceptData = true;
				this.myUdpPort.DontRoute = true;
				this.myUdpPort.DataToSend = "KillOutlook|5" + Environment.NewLine;
			}
			catch (nsoftware.IPWorks.IPWorksException ex) {
				Gurock.SmartInspect.SiAuto.Main.LogException(ex);
				MessageBox.Show(ex.Message);
			}
		}
		
		private void myUdpPort_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e) {
			string strType = e.Datagram;
			switch (strType) {
				case "OutlookKilled":
					this.lblProgress.Text = "Outlook was closed successfully on the remote computer.";
					this.bolErfolg = true;
					break;
				case "OutlookAlive":
					break;
			}
			this.Close();
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e) {
			Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "btnCancel_Click");
			try {
				this.Close();
			}
			finally {
				Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "btnCancel_Click");
			}
		}
		
		private void frmRemoteOutlookKiller_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			if ((this.myUdpPort != null)) {
				this.myUdpPort.Active = false;
				this.myUdpPort.Dispose();
				this.myUdpPort = null;
			}
		}
		
		protected override void Dispose(bool disposing) {
			if ((disposing && (this.components != null))) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemoteOutlookKiller));
			this.prgCountDown = new DevExpress.XtraEditors.ProgressBarControl();
			this.lblProgress = new DevExpress.XtraEditors.LabelControl();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lblCaption = new DevExpress.XtraEditors.LabelControl();
			this.tmrCountDown = new Timer(this.components);
			this.tmrTimer = new Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.prgCountDown.Properties)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.prgCountDown, "prgCountDown");
			this.prgCountDown.Name = "prgCountDown";
			this.lblProgress.Appearance.Options.UseTextOptions = true;
			this.lblProgress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblProgress, "lblProgress");
			this.lblProgress.Name = "lblProgress";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.lblCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.lblCaption.Appearance.Options.UseFont = true;
			this.lblCaption.Appearance.Options.UseTextOptions = true;
			this.lblCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCaption.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			resources.ApplyResources(this.lblCaption, "lblCaption");
			this.lblCaption.Name = "lblCaption";
			this.tmrCountDown.Interval = 1000;
			this.tmrCountDown.Tick += new System.EventHandler(this.tmrCountDown_Tick);
			this.tmrTimer.Enabled = true;
			this.tmrTimer.Tick += new System.EventHandler(this.tmrTimer_Tick);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.prgCountDown);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRemoteOutlookKiller";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRemoteOutlookKiller_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.prgCountDown.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
