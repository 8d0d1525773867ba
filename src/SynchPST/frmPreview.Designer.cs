namespace SynchPST
{
    partial class frmPreview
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchPST.frmPreview));
            this.lblSourceDataStore = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetDataStore = new DevExpress.XtraEditors.LabelControl();
            this.txtSourcePath = new DevExpress.XtraEditors.TextEdit();
            this.txtTargetPath = new DevExpress.XtraEditors.TextEdit();
            this.trlJobs = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectNone = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.lblJobsCount = new DevExpress.XtraEditors.LabelControl();
            this.grpSourceChanges = new DevExpress.XtraEditors.GroupControl();
            this.lblSourceFoldersDeletedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceModifiedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceFoldersDeleted = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceModified = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceDeletedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceDeleted = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceNewValue = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceNew = new DevExpress.XtraEditors.LabelControl();
            this.grpTargetChanges = new DevExpress.XtraEditors.GroupControl();
            this.lblTargetFoldersDeletedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetModifiedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetFoldersDeleted = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetModified = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetDeletedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetDeleted = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetNewValue = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetNew = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourcePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSourceChanges)).BeginInit();
            this.grpSourceChanges.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTargetChanges)).BeginInit();
            this.grpTargetChanges.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSourceDataStore
            // 
            resources.ApplyResources(this.lblSourceDataStore, "lblSourceDataStore");
            this.lblSourceDataStore.Name = "lblSourceDataStore";
            // 
            // lblTargetDataStore
            // 
            resources.ApplyResources(this.lblTargetDataStore, "lblTargetDataStore");
            this.lblTargetDataStore.Name = "lblTargetDataStore";
            // 
            // txtSourcePath
            // 
            resources.ApplyResources(this.txtSourcePath, "txtSourcePath");
            this.txtSourcePath.Name = "txtSourcePath";
            this.txtSourcePath.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.txtSourcePath.Properties.Appearance.Options.UseBackColor = true;
            this.txtSourcePath.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.txtSourcePath.Properties.ReadOnly = true;
            this.txtSourcePath.TabStop = false;
            // 
            // txtTargetPath
            // 
            resources.ApplyResources(this.txtTargetPath, "txtTargetPath");
            this.txtTargetPath.Name = "txtTargetPath";
            this.txtTargetPath.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.txtTargetPath.Properties.Appearance.Options.UseBackColor = true;
            this.txtTargetPath.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.txtTargetPath.Properties.ReadOnly = true;
            this.txtTargetPath.TabStop = false;
            // 
            // trlJobs
            // 
            resources.ApplyResources(this.trlJobs, "trlJobs");
            this.trlJobs.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5});
            this.trlJobs.Name = "trlJobs";
            this.trlJobs.OptionsBehavior.Editable = false;
            this.trlJobs.OptionsSelection.MultiSelect = true;
            this.trlJobs.OptionsSelection.UseIndicatorForSelection = true;
            this.trlJobs.OptionsView.ShowCheckBoxes = true;
            this.trlJobs.TabStop = false;
            this.trlJobs.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trlJobs_NodeCellStyle);
            this.trlJobs.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.trlJobs_AfterCheckNode);
            this.trlJobs.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.trlJobs_NodeChanged);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "Folder";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "Item";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "Source changed";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "Action";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "Target changed";
            this.treeListColumn5.Name = "treeListColumn5";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnProceed
            // 
            resources.ApplyResources(this.btnProceed, "btnProceed");
            this.btnProceed.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnProceed.Name = "btnProceed";
            // 
            // btnSelectNone
            // 
            resources.ApplyResources(this.btnSelectNone, "btnSelectNone");
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblJobsCount
            // 
            resources.ApplyResources(this.lblJobsCount, "lblJobsCount");
            this.lblJobsCount.Name = "lblJobsCount";
            // 
            // grpSourceChanges
            // 
            resources.ApplyResources(this.grpSourceChanges, "grpSourceChanges");
            this.grpSourceChanges.Controls.Add(this.lblSourceFoldersDeletedValue);
            this.grpSourceChanges.Controls.Add(this.lblSourceModifiedValue);
            this.grpSourceChanges.Controls.Add(this.lblSourceFoldersDeleted);
            this.grpSourceChanges.Controls.Add(this.lblSourceModified);
            this.grpSourceChanges.Controls.Add(this.lblSourceDeletedValue);
            this.grpSourceChanges.Controls.Add(this.lblSourceDeleted);
            this.grpSourceChanges.Controls.Add(this.lblSourceNewValue);
            this.grpSourceChanges.Controls.Add(this.lblSourceNew);
            this.grpSourceChanges.Name = "grpSourceChanges";
            // 
            // lblSourceFoldersDeletedValue
            // 
            resources.ApplyResources(this.lblSourceFoldersDeletedValue, "lblSourceFoldersDeletedValue");
            this.lblSourceFoldersDeletedValue.Name = "lblSourceFoldersDeletedValue";
            // 
            // lblSourceModifiedValue
            // 
            resources.ApplyResources(this.lblSourceModifiedValue, "lblSourceModifiedValue");
            this.lblSourceModifiedValue.Name = "lblSourceModifiedValue";
            // 
            // lblSourceFoldersDeleted
            // 
            resources.ApplyResources(this.lblSourceFoldersDeleted, "lblSourceFoldersDeleted");
            this.lblSourceFoldersDeleted.Name = "lblSourceFoldersDeleted";
            // 
            // lblSourceModified
            // 
            resources.ApplyResources(this.lblSourceModified, "lblSourceModified");
            this.lblSourceModified.Name = "lblSourceModified";
            // 
            // lblSourceDeletedValue
            // 
            resources.ApplyResources(this.lblSourceDeletedValue, "lblSourceDeletedValue");
            this.lblSourceDeletedValue.Name = "lblSourceDeletedValue";
            // 
            // lblSourceDeleted
            // 
            resources.ApplyResources(this.lblSourceDeleted, "lblSourceDeleted");
            this.lblSourceDeleted.Name = "lblSourceDeleted";
            // 
            // lblSourceNewValue
            // 
            resources.ApplyResources(this.lblSourceNewValue, "lblSourceNewValue");
            this.lblSourceNewValue.Name = "lblSourceNewValue";
            // 
            // lblSourceNew
            // 
            resources.ApplyResources(this.lblSourceNew, "lblSourceNew");
            this.lblSourceNew.Name = "lblSourceNew";
            // 
            // grpTargetChanges
            // 
            resources.ApplyResources(this.grpTargetChanges, "grpTargetChanges");
            this.grpTargetChanges.Controls.Add(this.lblTargetFoldersDeletedValue);
            this.grpTargetChanges.Controls.Add(this.lblTargetModifiedValue);
            this.grpTargetChanges.Controls.Add(this.lblTargetFoldersDeleted);
            this.grpTargetChanges.Controls.Add(this.lblTargetModified);
            this.grpTargetChanges.Controls.Add(this.lblTargetDeletedValue);
            this.grpTargetChanges.Controls.Add(this.lblTargetDeleted);
            this.grpTargetChanges.Controls.Add(this.lblTargetNewValue);
            this.grpTargetChanges.Controls.Add(this.lblTargetNew);
            this.grpTargetChanges.Name = "grpTargetChanges";
            // 
            // lblTargetFoldersDeletedValue
            // 
            resources.ApplyResources(this.lblTargetFoldersDeletedValue, "lblTargetFoldersDeletedValue");
            this.lblTargetFoldersDeletedValue.Name = "lblTargetFoldersDeletedValue";
            // 
            // lblTargetModifiedValue
            // 
            resources.ApplyResources(this.lblTargetModifiedValue, "lblTargetModifiedValue");
            this.lblTargetModifiedValue.Name = "lblTargetModifiedValue";
            // 
            // lblTargetFoldersDeleted
            // 
            resources.ApplyResources(this.lblTargetFoldersDeleted, "lblTargetFoldersDeleted");
            this.lblTargetFoldersDeleted.Name = "lblTargetFoldersDeleted";
            // 
            // lblTargetModified
            // 
            resources.ApplyResources(this.lblTargetModified, "lblTargetModified");
            this.lblTargetModified.Name = "lblTargetModified";
            // 
            // lblTargetDeletedValue
            // 
            resources.ApplyResources(this.lblTargetDeletedValue, "lblTargetDeletedValue");
            this.lblTargetDeletedValue.Name = "lblTargetDeletedValue";
            // 
            // lblTargetDeleted
            // 
            resources.ApplyResources(this.lblTargetDeleted, "lblTargetDeleted");
            this.lblTargetDeleted.Name = "lblTargetDeleted";
            // 
            // lblTargetNewValue
            // 
            resources.ApplyResources(this.lblTargetNewValue, "lblTargetNewValue");
            this.lblTargetNewValue.Name = "lblTargetNewValue";
            // 
            // lblTargetNew
            // 
            resources.ApplyResources(this.lblTargetNew, "lblTargetNew");
            this.lblTargetNew.Name = "lblTargetNew";
            // 
            // frmPreview
            // 
            this.AcceptButton = this.btnProceed;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpTargetChanges);
            this.Controls.Add(this.grpSourceChanges);
            this.Controls.Add(this.lblJobsCount);
            this.Controls.Add(this.btnProceed);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnSelectNone);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.trlJobs);
            this.Controls.Add(this.txtTargetPath);
            this.Controls.Add(this.txtSourcePath);
            this.Controls.Add(this.lblTargetDataStore);
            this.Controls.Add(this.lblSourceDataStore);
            this.Name = "frmPreview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPreview_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtSourcePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSourceChanges)).EndInit();
            this.grpSourceChanges.ResumeLayout(false);
            this.grpSourceChanges.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTargetChanges)).EndInit();
            this.grpTargetChanges.ResumeLayout(false);
            this.grpTargetChanges.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblSourceDataStore;
        private DevExpress.XtraEditors.LabelControl lblTargetDataStore;
        private DevExpress.XtraEditors.TextEdit txtSourcePath;
        private DevExpress.XtraEditors.TextEdit txtTargetPath;
        private DevExpress.XtraTreeList.TreeList trlJobs;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.SimpleButton btnSelectNone;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.LabelControl lblJobsCount;
        private DevExpress.XtraEditors.GroupControl grpSourceChanges;
        private DevExpress.XtraEditors.LabelControl lblSourceNewValue;
        private DevExpress.XtraEditors.LabelControl lblSourceNew;
        private DevExpress.XtraEditors.LabelControl lblSourceModifiedValue;
        private DevExpress.XtraEditors.LabelControl lblSourceModified;
        private DevExpress.XtraEditors.LabelControl lblSourceFoldersDeletedValue;
        private DevExpress.XtraEditors.LabelControl lblSourceFoldersDeleted;
        private DevExpress.XtraEditors.LabelControl lblSourceDeletedValue;
        private DevExpress.XtraEditors.LabelControl lblSourceDeleted;
        private DevExpress.XtraEditors.GroupControl grpTargetChanges;
        private DevExpress.XtraEditors.LabelControl lblTargetFoldersDeletedValue;
        private DevExpress.XtraEditors.LabelControl lblTargetModifiedValue;
        private DevExpress.XtraEditors.LabelControl lblTargetFoldersDeleted;
        private DevExpress.XtraEditors.LabelControl lblTargetModified;
        private DevExpress.XtraEditors.LabelControl lblTargetDeletedValue;
        private DevExpress.XtraEditors.LabelControl lblTargetDeleted;
        private DevExpress.XtraEditors.LabelControl lblTargetNewValue;
        private DevExpress.XtraEditors.LabelControl lblTargetNew;
    }
}
