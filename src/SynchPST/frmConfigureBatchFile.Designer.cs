namespace SynchPST
{
    partial class frmConfigureBatchFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigureBatchFile));
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnChooseDirectory = new DevExpress.XtraEditors.SimpleButton();
            this.txtDirectoryName = new DevExpress.XtraEditors.TextEdit();
            this.txtFileName = new DevExpress.XtraEditors.TextEdit();
            this.lblDirectoryName = new DevExpress.XtraEditors.LabelControl();
            this.lblFileName = new DevExpress.XtraEditors.LabelControl();
            this.myfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.grpDirection = new DevExpress.XtraEditors.GroupControl();
            this.rgrpDirection = new DevExpress.XtraEditors.RadioGroup();
            this.grpOptions = new DevExpress.XtraEditors.GroupControl();
            this.chkShutDownAfterSync = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowPreview = new DevExpress.XtraEditors.CheckEdit();
            this.chkSynchronizeAllFolders = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowLogAtEnd = new DevExpress.XtraEditors.CheckEdit();
            this.chkRunMinimized = new DevExpress.XtraEditors.CheckEdit();
            this.btnCreateBatchFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDirectoryName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDirection)).BeginInit();
            this.grpDirection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShutDownAfterSync.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeAllFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLogAtEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRunMinimized.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblDescription.Appearance.Options.UseFont = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.btnChooseDirectory);
            this.groupControl1.Controls.Add(this.txtDirectoryName);
            this.groupControl1.Controls.Add(this.txtFileName);
            this.groupControl1.Controls.Add(this.lblDirectoryName);
            this.groupControl1.Controls.Add(this.lblFileName);
            this.groupControl1.Name = "groupControl1";
            // 
            // btnChooseDirectory
            // 
            resources.ApplyResources(this.btnChooseDirectory, "btnChooseDirectory");
            this.btnChooseDirectory.Name = "btnChooseDirectory";
            this.btnChooseDirectory.Click += new System.EventHandler(this.btnChooseDirectory_Click);
            // 
            // txtDirectoryName
            // 
            resources.ApplyResources(this.txtDirectoryName, "txtDirectoryName");
            this.txtDirectoryName.Name = "txtDirectoryName";
            this.txtDirectoryName.Properties.ReadOnly = true;
            this.txtDirectoryName.TabStop = false;
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            // 
            // lblDirectoryName
            // 
            resources.ApplyResources(this.lblDirectoryName, "lblDirectoryName");
            this.lblDirectoryName.Name = "lblDirectoryName";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // grpDirection
            // 
            this.grpDirection.Controls.Add(this.rgrpDirection);
            resources.ApplyResources(this.grpDirection, "grpDirection");
            this.grpDirection.Name = "grpDirection";
            // 
            // rgrpDirection
            // 
            resources.ApplyResources(this.rgrpDirection, "rgrpDirection");
            this.rgrpDirection.Name = "rgrpDirection";
            this.rgrpDirection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpDirection.Properties.Items"), resources.GetString("rgrpDirection.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpDirection.Properties.Items2"), resources.GetString("rgrpDirection.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpDirection.Properties.Items4"), resources.GetString("rgrpDirection.Properties.Items5"))});
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkShutDownAfterSync);
            this.grpOptions.Controls.Add(this.chkShowPreview);
            this.grpOptions.Controls.Add(this.chkSynchronizeAllFolders);
            this.grpOptions.Controls.Add(this.chkShowLogAtEnd);
            this.grpOptions.Controls.Add(this.chkRunMinimized);
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Name = "grpOptions";
            // 
            // chkShutDownAfterSync
            // 
            resources.ApplyResources(this.chkShutDownAfterSync, "chkShutDownAfterSync");
            this.chkShutDownAfterSync.Name = "chkShutDownAfterSync";
            this.chkShutDownAfterSync.Properties.Caption = resources.GetString("chkShutDownAfterSync.Properties.Caption");
            // 
            // chkShowPreview
            // 
            resources.ApplyResources(this.chkShowPreview, "chkShowPreview");
            this.chkShowPreview.Name = "chkShowPreview";
            this.chkShowPreview.Properties.Caption = resources.GetString("chkShowPreview.Properties.Caption");
            // 
            // chkSynchronizeAllFolders
            // 
            resources.ApplyResources(this.chkSynchronizeAllFolders, "chkSynchronizeAllFolders");
            this.chkSynchronizeAllFolders.Name = "chkSynchronizeAllFolders";
            this.chkSynchronizeAllFolders.Properties.Caption = resources.GetString("chkSynchronizeAllFolders.Properties.Caption");
            // 
            // chkShowLogAtEnd
            // 
            resources.ApplyResources(this.chkShowLogAtEnd, "chkShowLogAtEnd");
            this.chkShowLogAtEnd.Name = "chkShowLogAtEnd";
            this.chkShowLogAtEnd.Properties.Caption = resources.GetString("chkShowLogAtEnd.Properties.Caption");
            // 
            // chkRunMinimized
            // 
            resources.ApplyResources(this.chkRunMinimized, "chkRunMinimized");
            this.chkRunMinimized.Name = "chkRunMinimized";
            this.chkRunMinimized.Properties.Caption = resources.GetString("chkRunMinimized.Properties.Caption");
            // 
            // btnCreateBatchFile
            // 
            resources.ApplyResources(this.btnCreateBatchFile, "btnCreateBatchFile");
            this.btnCreateBatchFile.Name = "btnCreateBatchFile";
            this.btnCreateBatchFile.Click += new System.EventHandler(this.btnCreateBatchFile_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConfigureBatchFile
            // 
            this.AcceptButton = this.btnCreateBatchFile;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreateBatchFile);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpDirection);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigureBatchFile";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDirectoryName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDirection)).EndInit();
            this.grpDirection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgrpDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShutDownAfterSync.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeAllFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLogAtEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRunMinimized.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnChooseDirectory;
        private DevExpress.XtraEditors.TextEdit txtDirectoryName;
        private DevExpress.XtraEditors.TextEdit txtFileName;
        private DevExpress.XtraEditors.LabelControl lblDirectoryName;
        private DevExpress.XtraEditors.LabelControl lblFileName;
        private System.Windows.Forms.FolderBrowserDialog myfolderBrowserDialog;
        private DevExpress.XtraEditors.GroupControl grpDirection;
        private DevExpress.XtraEditors.RadioGroup rgrpDirection;
        private DevExpress.XtraEditors.GroupControl grpOptions;
        private DevExpress.XtraEditors.CheckEdit chkShutDownAfterSync;
        private DevExpress.XtraEditors.CheckEdit chkShowPreview;
        private DevExpress.XtraEditors.CheckEdit chkSynchronizeAllFolders;
        private DevExpress.XtraEditors.CheckEdit chkShowLogAtEnd;
        private DevExpress.XtraEditors.CheckEdit chkRunMinimized;
        private DevExpress.XtraEditors.SimpleButton btnCreateBatchFile;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
