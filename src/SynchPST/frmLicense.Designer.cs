namespace SynchPST
{
    partial class frmLicense
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.grpLicense = new DevExpress.XtraEditors.GroupControl();
            this.lblEditionValue = new DevExpress.XtraEditors.LabelControl();
            this.lblEdition = new DevExpress.XtraEditors.LabelControl();
            this.lblLicenseInformationValue = new DevExpress.XtraEditors.LabelControl();
            this.lblLicenseInformation = new DevExpress.XtraEditors.LabelControl();
            this.lblLicenseKey = new DevExpress.XtraEditors.LabelControl();
            this.lblEmailAddress = new DevExpress.XtraEditors.LabelControl();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtLicenseKey = new DevExpress.XtraEditors.TextEdit();
            this.txtEmailAddress = new DevExpress.XtraEditors.TextEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cmdOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicense)).BeginInit();
            this.grpLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLicense
            // 
            resources.ApplyResources(this.grpLicense, "grpLicense");
            this.grpLicense.Controls.Add(this.lblEditionValue);
            this.grpLicense.Controls.Add(this.lblEdition);
            this.grpLicense.Controls.Add(this.lblLicenseInformationValue);
            this.grpLicense.Controls.Add(this.lblLicenseInformation);
            this.grpLicense.Controls.Add(this.lblLicenseKey);
            this.grpLicense.Controls.Add(this.lblEmailAddress);
            this.grpLicense.Controls.Add(this.lblName);
            this.grpLicense.Controls.Add(this.txtLicenseKey);
            this.grpLicense.Controls.Add(this.txtEmailAddress);
            this.grpLicense.Controls.Add(this.txtName);
            this.grpLicense.Name = "grpLicense";
            // 
            // lblEditionValue
            // 
            resources.ApplyResources(this.lblEditionValue, "lblEditionValue");
            this.lblEditionValue.Name = "lblEditionValue";
            // 
            // lblEdition
            // 
            resources.ApplyResources(this.lblEdition, "lblEdition");
            this.lblEdition.Name = "lblEdition";
            // 
            // lblLicenseInformationValue
            // 
            resources.ApplyResources(this.lblLicenseInformationValue, "lblLicenseInformationValue");
            this.lblLicenseInformationValue.Name = "lblLicenseInformationValue";
            // 
            // lblLicenseInformation
            // 
            resources.ApplyResources(this.lblLicenseInformation, "lblLicenseInformation");
            this.lblLicenseInformation.Name = "lblLicenseInformation";
            // 
            // lblLicenseKey
            // 
            resources.ApplyResources(this.lblLicenseKey, "lblLicenseKey");
            this.lblLicenseKey.Name = "lblLicenseKey";
            // 
            // lblEmailAddress
            // 
            resources.ApplyResources(this.lblEmailAddress, "lblEmailAddress");
            this.lblEmailAddress.Name = "lblEmailAddress";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtLicenseKey
            // 
            resources.ApplyResources(this.txtLicenseKey, "txtLicenseKey");
            this.txtLicenseKey.Name = "txtLicenseKey";
            // 
            // txtEmailAddress
            // 
            resources.ApplyResources(this.txtEmailAddress, "txtEmailAddress");
            this.txtEmailAddress.Name = "txtEmailAddress";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmLicense
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.grpLicense);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpLicense)).EndInit();
            this.grpLicense.ResumeLayout(false);
            this.grpLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpLicense;
        private DevExpress.XtraEditors.LabelControl lblLicenseInformationValue;
        private DevExpress.XtraEditors.LabelControl lblLicenseInformation;
        private DevExpress.XtraEditors.LabelControl lblLicenseKey;
        private DevExpress.XtraEditors.LabelControl lblEmailAddress;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtLicenseKey;
        private DevExpress.XtraEditors.TextEdit txtEmailAddress;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.SimpleButton cmdCancel;
        private DevExpress.XtraEditors.SimpleButton cmdOK;
        private DevExpress.XtraEditors.LabelControl lblEditionValue;
        private DevExpress.XtraEditors.LabelControl lblEdition;
    }
}
