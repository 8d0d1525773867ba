namespace SynchPST
{
    partial class frmAbout
    {
        private DevExpress.XtraEditors.LabelControl lblSynchPST;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.HyperLinkEdit hyperlinkEmail;
        private DevExpress.XtraEditors.HyperLinkEdit linkInternet;
        private DevExpress.XtraEditors.LabelControl lblEmail;
        private DevExpress.XtraEditors.LabelControl lblInternet;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.SimpleButton btnClose;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.lblSynchPST = new DevExpress.XtraEditors.LabelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.hyperlinkEmail = new DevExpress.XtraEditors.HyperLinkEdit();
            this.linkInternet = new DevExpress.XtraEditors.HyperLinkEdit();
            this.lblEmail = new DevExpress.XtraEditors.LabelControl();
            this.lblInternet = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkInternet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSynchPST
            // 
            resources.ApplyResources(this.lblSynchPST, "lblSynchPST");
            this.lblSynchPST.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblSynchPST.Appearance.Options.UseFont = true;
            this.lblSynchPST.Name = "lblSynchPST";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lblVersion.Appearance.Options.UseFont = true;
            this.lblVersion.Name = "lblVersion";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // hyperlinkEmail
            // 
            resources.ApplyResources(this.hyperlinkEmail, "hyperlinkEmail");
            this.hyperlinkEmail.Name = "hyperlinkEmail";
            this.hyperlinkEmail.Properties.AccessibleDescription = resources.GetString("hyperlinkEmail.Properties.AccessibleDescription");
            this.hyperlinkEmail.Properties.AccessibleName = resources.GetString("hyperlinkEmail.Properties.AccessibleName");
            this.hyperlinkEmail.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.hyperlinkEmail.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.hyperlinkEmail.Properties.Appearance.Options.UseBackColor = true;
            this.hyperlinkEmail.Properties.Appearance.Options.UseFont = true;
            this.hyperlinkEmail.Properties.AutoHeight = ((bool)(resources.GetObject("hyperlinkEmail.Properties.AutoHeight")));
            this.hyperlinkEmail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperlinkEmail.Properties.Caption = resources.GetString("hyperlinkEmail.Properties.Caption");
            this.hyperlinkEmail.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("hyperlinkEmail.Properties.Mask.AutoComplete")));
            this.hyperlinkEmail.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("hyperlinkEmail.Properties.Mask.BeepOnError")));
            this.hyperlinkEmail.Properties.Mask.EditMask = resources.GetString("hyperlinkEmail.Properties.Mask.EditMask");
            this.hyperlinkEmail.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("hyperlinkEmail.Properties.Mask.IgnoreMaskBlank")));
            this.hyperlinkEmail.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("hyperlinkEmail.Properties.Mask.MaskType")));
            this.hyperlinkEmail.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("hyperlinkEmail.Properties.Mask.PlaceHolder")));
            this.hyperlinkEmail.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("hyperlinkEmail.Properties.Mask.SaveLiteral")));
            this.hyperlinkEmail.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("hyperlinkEmail.Properties.Mask.ShowPlaceHolders")));
            this.hyperlinkEmail.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("hyperlinkEmail.Properties.Mask.UseMaskAsDisplayFormat")));
            this.hyperlinkEmail.Properties.NullValuePrompt = resources.GetString("hyperlinkEmail.Properties.NullValuePrompt");
            this.hyperlinkEmail.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("hyperlinkEmail.Properties.NullValuePromptShowForEmptyValue")));
            this.hyperlinkEmail.Properties.UseParentBackground = true;
            this.hyperlinkEmail.TabStop = false;
            this.hyperlinkEmail.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hyperlinkEmail_OpenLink);
            // 
            // linkInternet
            // 
            resources.ApplyResources(this.linkInternet, "linkInternet");
            this.linkInternet.Name = "linkInternet";
            this.linkInternet.Properties.AccessibleDescription = resources.GetString("linkInternet.Properties.AccessibleDescription");
            this.linkInternet.Properties.AccessibleName = resources.GetString("linkInternet.Properties.AccessibleName");
            this.linkInternet.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.linkInternet.Properties.Appearance.Options.UseFont = true;
            this.linkInternet.Properties.AutoHeight = ((bool)(resources.GetObject("linkInternet.Properties.AutoHeight")));
            this.linkInternet.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linkInternet.Properties.Caption = resources.GetString("linkInternet.Properties.Caption");
            this.linkInternet.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("linkInternet.Properties.Mask.AutoComplete")));
            this.linkInternet.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("linkInternet.Properties.Mask.BeepOnError")));
            this.linkInternet.Properties.Mask.EditMask = resources.GetString("linkInternet.Properties.Mask.EditMask");
            this.linkInternet.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("linkInternet.Properties.Mask.IgnoreMaskBlank")));
            this.linkInternet.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("linkInternet.Properties.Mask.MaskType")));
            this.linkInternet.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("linkInternet.Properties.Mask.PlaceHolder")));
            this.linkInternet.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("linkInternet.Properties.Mask.SaveLiteral")));
            this.linkInternet.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("linkInternet.Properties.Mask.ShowPlaceHolders")));
            this.linkInternet.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("linkInternet.Properties.Mask.UseMaskAsDisplayFormat")));
            this.linkInternet.Properties.NullValuePrompt = resources.GetString("linkInternet.Properties.NullValuePrompt");
            this.linkInternet.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("linkInternet.Properties.NullValuePromptShowForEmptyValue")));
            this.linkInternet.Properties.ReadOnly = true;
            this.linkInternet.Properties.UseParentBackground = true;
            this.linkInternet.TabStop = false;
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Appearance.Options.UseFont = true;
            this.lblEmail.Name = "lblEmail";
            // 
            // lblInternet
            // 
            resources.ApplyResources(this.lblInternet, "lblInternet");
            this.lblInternet.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInternet.Appearance.Options.UseFont = true;
            this.lblInternet.Name = "lblInternet";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.hyperlinkEmail);
            this.Controls.Add(this.linkInternet);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblInternet);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblSynchPST);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.Shown += new System.EventHandler(this.frmAbout_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkInternet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
