namespace SynchPST
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnBoth = new DevExpress.XtraEditors.SimpleButton();
            this.lblFolderCounter = new DevExpress.XtraEditors.LabelControl();
            this.grpTarget = new DevExpress.XtraEditors.GroupControl();
            this.txtTargetName = new DevExpress.XtraEditors.TextEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.mnuMain = new DevExpress.XtraBars.Bar();
            this.mnuMenuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuSaveSession = new DevExpress.XtraBars.BarButtonItem();
            this.mnuOpenSession = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCreateBatchFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSettings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEnd = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainHelp = new DevExpress.XtraBars.BarSubItem();
            this.mnuHelp = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHomepage = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEnterLicense = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUpgradeToProfessional = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCheckForUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.stbSuccess = new DevExpress.XtraBars.BarStaticItem();
            this.stbLicensedTo = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.trvTarget = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgTreeListImages = new System.Windows.Forms.ImageList(this.components);
            this.btnSearchTarget = new DevExpress.XtraEditors.SimpleButton();
            this.grpSource = new DevExpress.XtraEditors.GroupControl();
            this.txtSourceName = new DevExpress.XtraEditors.TextEdit();
            this.trvSource = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnSearchSource = new DevExpress.XtraEditors.SimpleButton();
            this.imglstImages = new System.Windows.Forms.ImageList(this.components);
            this.myAlert = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.btnLeft = new DevExpress.XtraEditors.SimpleButton();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.grpProgress = new DevExpress.XtraEditors.GroupControl();
            this.lblStart = new DevExpress.XtraEditors.LabelControl();
            this.lblEnd = new DevExpress.XtraEditors.LabelControl();
            this.lblSpeed = new DevExpress.XtraEditors.LabelControl();
            this.lblEndTime = new DevExpress.XtraEditors.LabelControl();
            this.lblStartTime = new DevExpress.XtraEditors.LabelControl();
            this.lblGesamt = new DevExpress.XtraEditors.LabelControl();
            this.prgProgress = new DevExpress.XtraEditors.ProgressBarControl();
            this.prgGlobal = new DevExpress.XtraEditors.ProgressBarControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tmrAutomaticSynchronization = new System.Windows.Forms.Timer(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.chkPreview = new DevExpress.XtraEditors.CheckEdit();
            this.mySaveFileDialogue = new System.Windows.Forms.SaveFileDialog();
            this.myNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tmrActiveHelp = new System.Windows.Forms.Timer(this.components);
            this.myToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.bgworkerUpdateCheck = new System.ComponentModel.BackgroundWorker();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMRUSessions = new DevExpress.XtraBars.BarSubItem();
            ((System.ComponentModel.ISupportInitialize)(this.grpTarget)).BeginInit();
            this.grpTarget.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trvTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSource)).BeginInit();
            this.grpSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trvSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProgress)).BeginInit();
            this.grpProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prgProgress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prgGlobal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRight
            // 
            this.btnRight.Image = ((System.Drawing.Image)(resources.GetObject("btnRight.Image")));
            this.btnRight.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.LookAndFeel.SkinName = "The Asphalt World";
            this.btnRight.Name = "btnRight";
            this.helpProvider1.SetShowHelp(this.btnRight, ((bool)(resources.GetObject("btnRight.ShowHelp"))));
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnBoth
            // 
            this.btnBoth.Image = ((System.Drawing.Image)(resources.GetObject("btnBoth.Image")));
            this.btnBoth.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.btnBoth, "btnBoth");
            this.btnBoth.Name = "btnBoth";
            this.helpProvider1.SetShowHelp(this.btnBoth, ((bool)(resources.GetObject("btnBoth.ShowHelp"))));
            this.btnBoth.Click += new System.EventHandler(this.btnBoth_Click);
            // 
            // lblFolderCounter
            // 
            resources.ApplyResources(this.lblFolderCounter, "lblFolderCounter");
            this.lblFolderCounter.Name = "lblFolderCounter";
            this.helpProvider1.SetShowHelp(this.lblFolderCounter, ((bool)(resources.GetObject("lblFolderCounter.ShowHelp"))));
            // 
            // grpTarget
            // 
            this.grpTarget.Controls.Add(this.txtTargetName);
            this.grpTarget.Controls.Add(this.trvTarget);
            this.grpTarget.Controls.Add(this.btnSearchTarget);
            resources.ApplyResources(this.grpTarget, "grpTarget");
            this.grpTarget.Name = "grpTarget";
            this.helpProvider1.SetShowHelp(this.grpTarget, ((bool)(resources.GetObject("grpTarget.ShowHelp"))));
            // 
            // txtTargetName
            // 
            resources.ApplyResources(this.txtTargetName, "txtTargetName");
            this.txtTargetName.MenuManager = this.barManager1;
            this.txtTargetName.Name = "txtTargetName";
            this.txtTargetName.Properties.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.txtTargetName, ((bool)(resources.GetObject("txtTargetName.ShowHelp"))));
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mnuMain,
            this.barStatus});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMenuFile,
            this.mnuMainHelp,
            this.barSubItem3,
            this.mnuEnd,
            this.mnuOpenSession,
            this.mnuSaveSession,
            this.mnuCreateBatchFile,
            this.mnuSettings,
            this.mnuHelp,
            this.mnuHomepage,
            this.mnuEnterLicense,
            this.mnuUpgradeToProfessional,
            this.mnuCheckForUpdates,
            this.mnuAbout,
            this.stbSuccess,
            this.stbLicensedTo,
            this.barStaticItem1,
            this.barButtonItem1,
            this.mnuMRUSessions});
            this.barManager1.MainMenu = this.mnuMain;
            this.barManager1.MaxItemId = 20;
            this.barManager1.StatusBar = this.barStatus;
            // 
            // mnuMain
            // 
            this.mnuMain.BarName = "Main menu";
            this.mnuMain.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.mnuMain.DockCol = 0;
            this.mnuMain.DockRow = 0;
            this.mnuMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mnuMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMenuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainHelp)});
            this.mnuMain.OptionsBar.AllowQuickCustomization = false;
            this.mnuMain.OptionsBar.DisableCustomization = true;
            this.mnuMain.OptionsBar.DrawDragBorder = false;
            this.mnuMain.OptionsBar.MultiLine = true;
            this.mnuMain.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.mnuMain, "mnuMain");
            // 
            // mnuMenuFile
            // 
            resources.ApplyResources(this.mnuMenuFile, "mnuMenuFile");
            this.mnuMenuFile.Id = 0;
            this.mnuMenuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSaveSession),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuOpenSession),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCreateBatchFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEnd),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMRUSessions)});
            this.mnuMenuFile.Name = "mnuMenuFile";
            // 
            // mnuSaveSession
            // 
            resources.ApplyResources(this.mnuSaveSession, "mnuSaveSession");
            this.mnuSaveSession.Id = 6;
            this.mnuSaveSession.Name = "mnuSaveSession";
            this.mnuSaveSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSaveSession_ItemClick);
            // 
            // mnuOpenSession
            // 
            resources.ApplyResources(this.mnuOpenSession, "mnuOpenSession");
            this.mnuOpenSession.Id = 5;
            this.mnuOpenSession.Name = "mnuOpenSession";
            this.mnuOpenSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuOpenSession_ItemClick);
            // 
            // mnuCreateBatchFile
            // 
            resources.ApplyResources(this.mnuCreateBatchFile, "mnuCreateBatchFile");
            this.mnuCreateBatchFile.Id = 7;
            this.mnuCreateBatchFile.Name = "mnuCreateBatchFile";
            this.mnuCreateBatchFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCreateBatchFile_ItemClick);
            // 
            // mnuSettings
            // 
            resources.ApplyResources(this.mnuSettings, "mnuSettings");
            this.mnuSettings.Id = 8;
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSettings_ItemClick);
            // 
            // mnuEnd
            // 
            resources.ApplyResources(this.mnuEnd, "mnuEnd");
            this.mnuEnd.Id = 4;
            this.mnuEnd.Name = "mnuEnd";
            this.mnuEnd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEnd_ItemClick);
            // 
            // mnuMainHelp
            // 
            resources.ApplyResources(this.mnuMainHelp, "mnuMainHelp");
            this.mnuMainHelp.Id = 2;
            this.mnuMainHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHomepage),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEnterLicense, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUpgradeToProfessional),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCheckForUpdates),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuAbout, true)});
            this.mnuMainHelp.Name = "mnuMainHelp";
            // 
            // mnuHelp
            // 
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            this.mnuHelp.Id = 9;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelp_ItemClick);
            // 
            // mnuHomepage
            // 
            resources.ApplyResources(this.mnuHomepage, "mnuHomepage");
            this.mnuHomepage.Id = 10;
            this.mnuHomepage.Name = "mnuHomepage";
            this.mnuHomepage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHomepage_ItemClick);
            // 
            // mnuEnterLicense
            // 
            resources.ApplyResources(this.mnuEnterLicense, "mnuEnterLicense");
            this.mnuEnterLicense.Id = 11;
            this.mnuEnterLicense.Name = "mnuEnterLicense";
            this.mnuEnterLicense.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEnterLicense_ItemClick);
            // 
            // mnuUpgradeToProfessional
            // 
            resources.ApplyResources(this.mnuUpgradeToProfessional, "mnuUpgradeToProfessional");
            this.mnuUpgradeToProfessional.Id = 12;
            this.mnuUpgradeToProfessional.Name = "mnuUpgradeToProfessional";
            this.mnuUpgradeToProfessional.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUpgradeToProfessional_ItemClick);
            // 
            // mnuCheckForUpdates
            // 
            resources.ApplyResources(this.mnuCheckForUpdates, "mnuCheckForUpdates");
            this.mnuCheckForUpdates.Id = 13;
            this.mnuCheckForUpdates.Name = "mnuCheckForUpdates";
            this.mnuCheckForUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCheckForUpdates_ItemClick);
            // 
            // mnuAbout
            // 
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Id = 14;
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAbout_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.stbSuccess, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.stbLicensedTo, true)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // stbSuccess
            // 
            this.stbSuccess.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.stbSuccess.Id = 15;
            this.stbSuccess.Name = "stbSuccess";
            this.stbSuccess.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.stbSuccess, "stbSuccess");
            // 
            // stbLicensedTo
            // 
            this.stbLicensedTo.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.stbLicensedTo.Id = 16;
            this.stbLicensedTo.Name = "stbLicensedTo";
            this.stbLicensedTo.TextAlignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.stbLicensedTo, "stbLicensedTo");
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.helpProvider1.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.helpProvider1.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.helpProvider1.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.helpProvider1.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            // 
            // barSubItem3
            // 
            resources.ApplyResources(this.barSubItem3, "barSubItem3");
            this.barSubItem3.Id = 3;
            this.barSubItem3.Name = "barSubItem3";
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 17;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // trvTarget
            // 
            resources.ApplyResources(this.trvTarget, "trvTarget");
            this.trvTarget.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2});
            this.trvTarget.Name = "trvTarget";
            this.trvTarget.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.trvTarget.OptionsView.ShowCheckBoxes = true;
            this.trvTarget.OptionsView.ShowHorzLines = false;
            this.trvTarget.OptionsView.ShowIndicator = false;
            this.trvTarget.OptionsView.ShowVertLines = false;
            this.trvTarget.SelectImageList = this.imgTreeListImages;
            this.helpProvider1.SetShowHelp(this.trvTarget, ((bool)(resources.GetObject("trvTarget.ShowHelp"))));
            this.trvTarget.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.QuadLines;
            this.trvTarget.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trvTree_NodeCellStyle);
            this.trvTarget.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.trvTarget_BeforeCheckNode);
            this.trvTarget.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvTarget_MouseUp);
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.FieldName = "colFolders";
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.AllowMove = false;
            this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // imgTreeListImages
            // 
            this.imgTreeListImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTreeListImages.ImageStream")));
            this.imgTreeListImages.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTreeListImages.Images.SetKeyName(0, "Outlook-Mail.png");
            this.imgTreeListImages.Images.SetKeyName(1, "Outlook-Calendar.png");
            this.imgTreeListImages.Images.SetKeyName(2, "Outlook-Contact.png");
            this.imgTreeListImages.Images.SetKeyName(3, "Outlook-Task.png");
            this.imgTreeListImages.Images.SetKeyName(4, "Journal.png");
            this.imgTreeListImages.Images.SetKeyName(5, "Note.png");
            // 
            // btnSearchTarget
            // 
            resources.ApplyResources(this.btnSearchTarget, "btnSearchTarget");
            this.btnSearchTarget.Name = "btnSearchTarget";
            this.helpProvider1.SetShowHelp(this.btnSearchTarget, ((bool)(resources.GetObject("btnSearchTarget.ShowHelp"))));
            this.btnSearchTarget.Click += new System.EventHandler(this.btnSearchTarget_Click);
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.txtSourceName);
            this.grpSource.Controls.Add(this.trvSource);
            this.grpSource.Controls.Add(this.btnSearchSource);
            resources.ApplyResources(this.grpSource, "grpSource");
            this.grpSource.Name = "grpSource";
            this.helpProvider1.SetShowHelp(this.grpSource, ((bool)(resources.GetObject("grpSource.ShowHelp"))));
            // 
            // txtSourceName
            // 
            resources.ApplyResources(this.txtSourceName, "txtSourceName");
            this.txtSourceName.MenuManager = this.barManager1;
            this.txtSourceName.Name = "txtSourceName";
            this.txtSourceName.Properties.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.txtSourceName, ((bool)(resources.GetObject("txtSourceName.ShowHelp"))));
            // 
            // trvSource
            // 
            resources.ApplyResources(this.trvSource, "trvSource");
            this.trvSource.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.trvSource.Name = "trvSource";
            this.trvSource.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.trvSource.OptionsView.ShowCheckBoxes = true;
            this.trvSource.OptionsView.ShowHorzLines = false;
            this.trvSource.OptionsView.ShowIndicator = false;
            this.trvSource.OptionsView.ShowVertLines = false;
            this.trvSource.SelectImageList = this.imgTreeListImages;
            this.helpProvider1.SetShowHelp(this.trvSource, ((bool)(resources.GetObject("trvSource.ShowHelp"))));
            this.trvSource.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.QuadLines;
            this.trvSource.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trvTree_NodeCellStyle);
            this.trvSource.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.trvSource_BeforeCheckNode);
            this.trvSource.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.trvSource_AfterCheckNode);
            this.trvSource.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvSource_MouseUp);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.FieldName = "colFolders";
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btnSearchSource
            // 
            resources.ApplyResources(this.btnSearchSource, "btnSearchSource");
            this.btnSearchSource.Name = "btnSearchSource";
            this.helpProvider1.SetShowHelp(this.btnSearchSource, ((bool)(resources.GetObject("btnSearchSource.ShowHelp"))));
            this.btnSearchSource.Click += new System.EventHandler(this.btnSearchSource_Click);
            // 
            // imglstImages
            // 
            this.imglstImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstImages.ImageStream")));
            this.imglstImages.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstImages.Images.SetKeyName(0, "info.png");
            // 
            // myAlert
            // 
            this.myAlert.AutoFormDelay = 60000;
            this.myAlert.Images = this.imglstImages;
            this.myAlert.ShowToolTips = false;
            this.myAlert.AlertClick += new DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.myAlert_AlertClick);
            // 
            // btnLeft
            // 
            this.btnLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnLeft.Image")));
            this.btnLeft.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.Name = "btnLeft";
            this.helpProvider1.SetShowHelp(this.btnLeft, ((bool)(resources.GetObject("btnLeft.ShowHelp"))));
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // picLogo
            // 
            resources.ApplyResources(this.picLogo, "picLogo");
            this.picLogo.Name = "picLogo";
            this.helpProvider1.SetShowHelp(this.picLogo, ((bool)(resources.GetObject("picLogo.ShowHelp"))));
            this.picLogo.TabStop = false;
            // 
            // grpProgress
            // 
            resources.ApplyResources(this.grpProgress, "grpProgress");
            this.grpProgress.Controls.Add(this.lblStart);
            this.grpProgress.Controls.Add(this.lblEnd);
            this.grpProgress.Controls.Add(this.lblSpeed);
            this.grpProgress.Controls.Add(this.lblEndTime);
            this.grpProgress.Controls.Add(this.lblStartTime);
            this.grpProgress.Controls.Add(this.lblGesamt);
            this.grpProgress.Controls.Add(this.prgProgress);
            this.grpProgress.Controls.Add(this.prgGlobal);
            this.grpProgress.Controls.Add(this.btnCancel);
            this.grpProgress.Name = "grpProgress";
            this.helpProvider1.SetShowHelp(this.grpProgress, ((bool)(resources.GetObject("grpProgress.ShowHelp"))));
            // 
            // lblStart
            // 
            resources.ApplyResources(this.lblStart, "lblStart");
            this.lblStart.Name = "lblStart";
            this.helpProvider1.SetShowHelp(this.lblStart, ((bool)(resources.GetObject("lblStart.ShowHelp"))));
            // 
            // lblEnd
            // 
            resources.ApplyResources(this.lblEnd, "lblEnd");
            this.lblEnd.Name = "lblEnd";
            this.helpProvider1.SetShowHelp(this.lblEnd, ((bool)(resources.GetObject("lblEnd.ShowHelp"))));
            // 
            // lblSpeed
            // 
            resources.ApplyResources(this.lblSpeed, "lblSpeed");
            this.lblSpeed.Appearance.Options.UseTextOptions = true;
            this.lblSpeed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSpeed.Name = "lblSpeed";
            this.helpProvider1.SetShowHelp(this.lblSpeed, ((bool)(resources.GetObject("lblSpeed.ShowHelp"))));
            // 
            // lblEndTime
            // 
            resources.ApplyResources(this.lblEndTime, "lblEndTime");
            this.lblEndTime.Appearance.Options.UseTextOptions = true;
            this.lblEndTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblEndTime.Name = "lblEndTime";
            this.helpProvider1.SetShowHelp(this.lblEndTime, ((bool)(resources.GetObject("lblEndTime.ShowHelp"))));
            // 
            // lblStartTime
            // 
            resources.ApplyResources(this.lblStartTime, "lblStartTime");
            this.lblStartTime.Name = "lblStartTime";
            this.helpProvider1.SetShowHelp(this.lblStartTime, ((bool)(resources.GetObject("lblStartTime.ShowHelp"))));
            // 
            // lblGesamt
            // 
            resources.ApplyResources(this.lblGesamt, "lblGesamt");
            this.lblGesamt.Appearance.Options.UseTextOptions = true;
            this.lblGesamt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblGesamt.AutoEllipsis = true;
            this.lblGesamt.Name = "lblGesamt";
            this.helpProvider1.SetShowHelp(this.lblGesamt, ((bool)(resources.GetObject("lblGesamt.ShowHelp"))));
            // 
            // prgProgress
            // 
            resources.ApplyResources(this.prgProgress, "prgProgress");
            this.prgProgress.MenuManager = this.barManager1;
            this.prgProgress.Name = "prgProgress";
            this.helpProvider1.SetShowHelp(this.prgProgress, ((bool)(resources.GetObject("prgProgress.ShowHelp"))));
            // 
            // prgGlobal
            // 
            resources.ApplyResources(this.prgGlobal, "prgGlobal");
            this.prgGlobal.MenuManager = this.barManager1;
            this.prgGlobal.Name = "prgGlobal";
            this.prgGlobal.Properties.ShowTitle = true;
            this.prgGlobal.Properties.Step = 1;
            this.helpProvider1.SetShowHelp(this.prgGlobal, ((bool)(resources.GetObject("prgGlobal.ShowHelp"))));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.helpProvider1.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tmrAutomaticSynchronization
            // 
            this.tmrAutomaticSynchronization.Interval = 1000;
            this.tmrAutomaticSynchronization.Tick += new System.EventHandler(this.tmrAutomaticSynchronization_Tick);
            // 
            // chkPreview
            // 
            resources.ApplyResources(this.chkPreview, "chkPreview");
            this.chkPreview.MenuManager = this.barManager1;
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Properties.AutoWidth = true;
            this.chkPreview.Properties.Caption = resources.GetString("chkPreview.Properties.Caption");
            this.helpProvider1.SetShowHelp(this.chkPreview, ((bool)(resources.GetObject("chkPreview.ShowHelp"))));
            this.chkPreview.CheckedChanged += new System.EventHandler(this.chkPreview_CheckedChanged);
            // 
            // myNotifyIcon
            // 
            this.myNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            resources.ApplyResources(this.myNotifyIcon, "myNotifyIcon");
            this.myNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myNotifyIcon_MouseClick);
            // 
            // tmrActiveHelp
            // 
            this.tmrActiveHelp.Enabled = true;
            this.tmrActiveHelp.Interval = 3000;
            this.tmrActiveHelp.Tick += new System.EventHandler(this.tmrActiveHelp_Tick);
            // 
            // myToolTipController
            // 
            this.myToolTipController.Rounded = true;
            // 
            // bgworkerUpdateCheck
            // 
            this.bgworkerUpdateCheck.WorkerReportsProgress = true;
            this.bgworkerUpdateCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgworkerUpdateCheck_DoWork);
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 18;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // mnuMRUSessions
            // 
            resources.ApplyResources(this.mnuMRUSessions, "mnuMRUSessions");
            this.mnuMRUSessions.Id = 19;
            this.mnuMRUSessions.Name = "mnuMRUSessions";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkPreview);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnBoth);
            this.Controls.Add(this.lblFolderCounter);
            this.Controls.Add(this.grpTarget);
            this.Controls.Add(this.grpSource);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Deactivate += new System.EventHandler(this.frmMain_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.grpTarget)).EndInit();
            this.grpTarget.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trvTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSource)).EndInit();
            this.grpSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trvSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProgress)).EndInit();
            this.grpProgress.ResumeLayout(false);
            this.grpProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prgProgress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prgGlobal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreview.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnRight;
        private DevExpress.XtraEditors.SimpleButton btnBoth;
        private DevExpress.XtraEditors.LabelControl lblFolderCounter;
        private DevExpress.XtraEditors.GroupControl grpTarget;
        private DevExpress.XtraTreeList.TreeList trvTarget;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.SimpleButton btnSearchTarget;
        private DevExpress.XtraEditors.GroupControl grpSource;
        private DevExpress.XtraTreeList.TreeList trvSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.SimpleButton btnSearchSource;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar mnuMain;
        private DevExpress.XtraBars.BarSubItem mnuMenuFile;
        private DevExpress.XtraBars.BarSubItem mnuMainHelp;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem mnuEnd;
        private DevExpress.XtraBars.BarButtonItem mnuOpenSession;
        private DevExpress.XtraBars.BarButtonItem mnuSaveSession;
        private DevExpress.XtraBars.BarButtonItem mnuCreateBatchFile;
        private DevExpress.XtraBars.BarButtonItem mnuSettings;
        private DevExpress.XtraBars.BarButtonItem mnuHelp;
        private DevExpress.XtraBars.BarButtonItem mnuHomepage;
        private DevExpress.XtraBars.BarButtonItem mnuEnterLicense;
        private DevExpress.XtraBars.BarButtonItem mnuUpgradeToProfessional;
        private DevExpress.XtraBars.BarButtonItem mnuCheckForUpdates;
        private DevExpress.XtraBars.BarButtonItem mnuAbout;
        private System.Windows.Forms.ImageList imglstImages;
        private DevExpress.XtraBars.Alerter.AlertControl myAlert;
        private DevExpress.XtraEditors.SimpleButton btnLeft;
        private DevExpress.XtraEditors.TextEdit txtSourceName;
        private DevExpress.XtraEditors.TextEdit txtTargetName;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.ImageList imgTreeListImages;
        private DevExpress.XtraEditors.GroupControl grpProgress;
        private DevExpress.XtraEditors.LabelControl lblGesamt;
        private DevExpress.XtraEditors.ProgressBarControl prgProgress;
        private DevExpress.XtraEditors.ProgressBarControl prgGlobal;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Timer tmrAutomaticSynchronization;
        private DevExpress.XtraEditors.LabelControl lblEnd;
        private DevExpress.XtraBars.BarStaticItem stbSuccess;
        private DevExpress.XtraBars.BarStaticItem stbLicensedTo;
        private DevExpress.XtraEditors.LabelControl lblEndTime;
        private DevExpress.XtraEditors.LabelControl lblStartTime;
        private DevExpress.XtraEditors.LabelControl lblStart;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private DevExpress.XtraEditors.CheckEdit chkPreview;
        private System.Windows.Forms.SaveFileDialog mySaveFileDialogue;
        private System.Windows.Forms.NotifyIcon myNotifyIcon;
        private System.Windows.Forms.Timer tmrActiveHelp;
        private DevExpress.Utils.ToolTipController myToolTipController;
        private DevExpress.XtraEditors.LabelControl lblSpeed;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private System.ComponentModel.BackgroundWorker bgworkerUpdateCheck;
        private DevExpress.XtraBars.BarSubItem mnuMRUSessions;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    }
}
