namespace SynchPST
{
    partial class frmBuyNow
    {
        private DevExpress.XtraEditors.LabelControl lblLicense;
        private DevExpress.XtraEditors.SimpleButton btnBuyLater;
        private DevExpress.XtraEditors.SimpleButton btnBuyHome;
        private DevExpress.XtraEditors.SimpleButton btnBuyProfessional;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBuyNow));
            this.lblLicense = new DevExpress.XtraEditors.LabelControl();
            this.btnBuyLater = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuyHome = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuyProfessional = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblLicense
            // 
            resources.ApplyResources(this.lblLicense, "lblLicense");
            this.lblLicense.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblLicense.Appearance.Options.UseFont = true;
            this.lblLicense.Appearance.Options.UseTextOptions = true;
            this.lblLicense.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLicense.Name = "lblLicense";
            // 
            // btnBuyLater
            // 
            resources.ApplyResources(this.btnBuyLater, "btnBuyLater");
            this.btnBuyLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBuyLater.Name = "btnBuyLater";
            this.btnBuyLater.Click += new System.EventHandler(this.btnBuyLater_Click);
            // 
            // btnBuyHome
            // 
            resources.ApplyResources(this.btnBuyHome, "btnBuyHome");
            this.btnBuyHome.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBuyHome.Name = "btnBuyHome";
            this.btnBuyHome.Click += new System.EventHandler(this.btnBuyHome_Click);
            // 
            // btnBuyProfessional
            // 
            resources.ApplyResources(this.btnBuyProfessional, "btnBuyProfessional");
            this.btnBuyProfessional.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuyProfessional.Appearance.Options.UseFont = true;
            this.btnBuyProfessional.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBuyProfessional.Name = "btnBuyProfessional";
            this.btnBuyProfessional.Click += new System.EventHandler(this.btnBuyProfessional_Click);
            // 
            // frmBuyNow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBuyLater;
            this.Controls.Add(this.btnBuyProfessional);
            this.Controls.Add(this.btnBuyHome);
            this.Controls.Add(this.btnBuyLater);
            this.Controls.Add(this.lblLicense);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmBuyNow";
            this.ResumeLayout(false);
        }
    }
}
