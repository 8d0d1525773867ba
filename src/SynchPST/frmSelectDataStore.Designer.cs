namespace SynchPST
{
    partial class frmSelectDataStore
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDataStore));
            this.grpDataStores = new System.Windows.Forms.GroupBox();
            this.cboRecentlyUsed = new System.Windows.Forms.ComboBox();
            this.lvwOutlookDataFiles = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.btnSelectPstFile = new DevExpress.XtraEditors.SimpleButton();
            this.lblOtherPstFile = new DevExpress.XtraEditors.LabelControl();
            this.lblExchangeMailbox = new DevExpress.XtraEditors.LabelControl();
            this.rbtnRecentlyUsed = new System.Windows.Forms.RadioButton();
            this.rbtnOtherPstFile = new System.Windows.Forms.RadioButton();
            this.rbtnBoundStores = new System.Windows.Forms.RadioButton();
            this.rbtnExchange = new System.Windows.Forms.RadioButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.grpDataStores.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDataStores
            // 
            resources.ApplyResources(this.grpDataStores, "grpDataStores");
            this.grpDataStores.Controls.Add(this.cboRecentlyUsed);
            this.grpDataStores.Controls.Add(this.lvwOutlookDataFiles);
            this.grpDataStores.Controls.Add(this.btnSelectPstFile);
            this.grpDataStores.Controls.Add(this.lblOtherPstFile);
            this.grpDataStores.Controls.Add(this.lblExchangeMailbox);
            this.grpDataStores.Controls.Add(this.rbtnRecentlyUsed);
            this.grpDataStores.Controls.Add(this.rbtnOtherPstFile);
            this.grpDataStores.Controls.Add(this.rbtnBoundStores);
            this.grpDataStores.Controls.Add(this.rbtnExchange);
            this.grpDataStores.Name = "grpDataStores";
            this.grpDataStores.TabStop = false;
            // 
            // cboRecentlyUsed
            // 
            resources.ApplyResources(this.cboRecentlyUsed, "cboRecentlyUsed");
            this.cboRecentlyUsed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecentlyUsed.FormattingEnabled = true;
            this.cboRecentlyUsed.Name = "cboRecentlyUsed";
            this.cboRecentlyUsed.SelectedIndexChanged += new System.EventHandler(this.cboRecentlyUsed_SelectedIndexChanged);
            // 
            // lvwOutlookDataFiles
            // 
            resources.ApplyResources(this.lvwOutlookDataFiles, "lvwOutlookDataFiles");
            this.lvwOutlookDataFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colPath});
            this.lvwOutlookDataFiles.FullRowSelect = true;
            this.lvwOutlookDataFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwOutlookDataFiles.HideSelection = false;
            this.lvwOutlookDataFiles.MultiSelect = false;
            this.lvwOutlookDataFiles.Name = "lvwOutlookDataFiles";
            this.lvwOutlookDataFiles.ShowGroups = false;
            this.lvwOutlookDataFiles.ShowItemToolTips = true;
            this.lvwOutlookDataFiles.UseCompatibleStateImageBehavior = false;
            this.lvwOutlookDataFiles.View = System.Windows.Forms.View.Details;
            this.lvwOutlookDataFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwOutlookDataFiles_ItemSelectionChanged);
            this.lvwOutlookDataFiles.Resize += new System.EventHandler(this.lvwOutlookDataFiles_Resize);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // colPath
            // 
            resources.ApplyResources(this.colPath, "colPath");
            // 
            // btnSelectPstFile
            // 
            resources.ApplyResources(this.btnSelectPstFile, "btnSelectPstFile");
            this.btnSelectPstFile.Name = "btnSelectPstFile";
            this.btnSelectPstFile.Click += new System.EventHandler(this.btnSelectPstFile_Click);
            // 
            // lblOtherPstFile
            // 
            resources.ApplyResources(this.lblOtherPstFile, "lblOtherPstFile");
            this.lblOtherPstFile.Name = "lblOtherPstFile";
            // 
            // lblExchangeMailbox
            // 
            resources.ApplyResources(this.lblExchangeMailbox, "lblExchangeMailbox");
            this.lblExchangeMailbox.Name = "lblExchangeMailbox";
            // 
            // rbtnRecentlyUsed
            // 
            resources.ApplyResources(this.rbtnRecentlyUsed, "rbtnRecentlyUsed");
            this.rbtnRecentlyUsed.Name = "rbtnRecentlyUsed";
            this.rbtnRecentlyUsed.UseVisualStyleBackColor = true;
            // 
            // rbtnOtherPstFile
            // 
            resources.ApplyResources(this.rbtnOtherPstFile, "rbtnOtherPstFile");
            this.rbtnOtherPstFile.Name = "rbtnOtherPstFile";
            this.rbtnOtherPstFile.UseVisualStyleBackColor = true;
            // 
            // rbtnBoundStores
            // 
            resources.ApplyResources(this.rbtnBoundStores, "rbtnBoundStores");
            this.rbtnBoundStores.Checked = true;
            this.rbtnBoundStores.Name = "rbtnBoundStores";
            this.rbtnBoundStores.TabStop = true;
            this.rbtnBoundStores.UseVisualStyleBackColor = true;
            // 
            // rbtnExchange
            // 
            resources.ApplyResources(this.rbtnExchange, "rbtnExchange");
            this.rbtnExchange.Name = "rbtnExchange";
            this.rbtnExchange.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmSelectDataStore
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpDataStores);
            this.Name = "frmSelectDataStore";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.frmSelectDataStore_Shown);
            this.grpDataStores.ResumeLayout(false);
            this.grpDataStores.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpDataStores;
        private System.Windows.Forms.RadioButton rbtnExchange;
        private DevExpress.XtraEditors.LabelControl lblExchangeMailbox;
        private System.Windows.Forms.RadioButton rbtnBoundStores;
        private DevExpress.XtraEditors.LabelControl lblOtherPstFile;
        private System.Windows.Forms.RadioButton rbtnOtherPstFile;
        private DevExpress.XtraEditors.SimpleButton btnSelectPstFile;
        private System.Windows.Forms.RadioButton rbtnRecentlyUsed;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.ListView lvwOutlookDataFiles;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colPath;
        private System.Windows.Forms.ComboBox cboRecentlyUsed;
    }
}
