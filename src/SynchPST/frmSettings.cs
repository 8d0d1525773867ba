/*
 * Edits and stores the synchronization options. User-level preferences come from the application
 * settings; per-task options come from the persisted clsSyncTask record named "Default". Opening
 * the form runs frmSettings_Load, which stacks the four professional group boxes in one spot and
 * calls LoadSettings to fill the controls. Pressing OK runs btnOK_Click, which replaces unparsable
 * numbers with "0" and then calls SaveSettings. SaveSettings writes the application settings and
 * copies the task options into mySyncTask, so the caller must assign mySyncTask before OK is
 * pressed. Loading reads the "Default" record, while saving writes whichever object mySyncTask
 * holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Gurock.SmartInspect;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// Dialog form whose controls are created in InitializeComponent and looked up by their Name
    /// strings in several handlers, so renaming a control in the designer also means updating those
    /// string literals.
    /// </summary>
    public class frmSettings : XtraForm
    {
        /// <summary>
        /// the synchronization task
        /// </summary>
        public clsSyncTask mySyncTask = null;


        public frmSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles OK. btnOK carries DialogResult.OK, so the form closes once this handler returns,
        /// after the settings have been written. For example, txtMinutes holding "abc" becomes "0"
        /// here, and SaveSettings then raises it to 1 if automatic synchronization is on.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A parsable fallback, so the Convert.ToInt32 calls in SaveSettings do not throw on
            // text these checks rejected.
            string p_DefaultValue = "0";
            // check nondigit textboxes
            if (!clsUtilities.CheckIsInt(txtMailWeeks.Text)) {
                // An invalid mail value also switches the mail limit off, so it is not saved as an
                // active zero-week window; unchecking fires chkMailWeeks_CheckStateChanged, which
                // disables the box.
                this.chkMailWeeks.Checked = false;
                this.txtMailWeeks.Text = p_DefaultValue;
            }
            // ckeck digit textboxes
            List<TextEdit> NumbericTextEdits = new List<TextEdit>();
            // Only the week and minute fields are numeric; txtCategoryFilter is free text and is
            // not checked.
            NumbericTextEdits.Add(this.txtTasksLastWeeks);
            NumbericTextEdits.Add(this.txtTasksNextWeeks);
            NumbericTextEdits.Add(this.txtCalendarPastWeeks);
            NumbericTextEdits.Add(this.txtCalendarNextWeeks);
            NumbericTextEdits.Add(this.txtMinutes);
            // Each rejected field becomes "0" but its option stays selected. For example, "x" in
            // txtTasksLastWeeks with the "following" task option selected saves 0 past weeks.
            foreach (TextEdit p_Textbox in NumbericTextEdits) {
                if (!clsUtilities.CheckIsInt(p_Textbox.Text)) {
                    p_Textbox.Text = p_DefaultValue;
                }
            }
            SaveSettings();
        }

        /// <summary>
        /// Writes in two stages: the application settings are saved first, then every option is
        /// copied onto mySyncTask and that object is saved. It relies on btnOK_Click having
        /// normalized the numeric text boxes, because Convert.ToInt32 throws FormatException on
        /// anything else. The SmartInspect enter/leave pair sits in try/finally, so the leave entry
        /// is logged even when a step throws.
        /// </summary>
        private void SaveSettings()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SaveSettings");
            try {
                // userinformation
                SynchPST.Properties.Settings.Default.UseActiveHelp = chkShowActiveHelp.Checked;
                SynchPST.Properties.Settings.Default.LoadLastSession = chkOpenLastUsedSession.Checked;
                // LOGGING
                SynchPST.Properties.Settings.Default.LogDebug = chkSwitchTraceOn.Checked;
                SynchPST.Properties.Settings.Default.StartWithNewLogFile = chkStartWithNewLogFile.Checked;
                SynchPST.Properties.Settings.Default.ScanDeeply = chkScanDeeply.Checked;
                // Application settings are persisted here, before mySyncTask is touched, so they
                // stay saved even if the task part below throws.
                SynchPST.Properties.Settings.Default.Save();
                // DEFAULT
                mySyncTask.CheckDeletedItems = chkSynchronizeDeletions.Checked;
                mySyncTask.AskForLogFileAfterSynchronization = chkAskForLogFile.Checked;
                // PROFESSIONAL
                mySyncTask.ProSettingGeneralSynchronizeEveryX = chkAutomaticSynchronization.Checked;
                // When enabled, the interval is at least one minute (text "0" is stored as 1).
                // When disabled, it is stored as 0.
                if (chkAutomaticSynchronization.Checked) {
                    mySyncTask.ProSettingGeneralSynchronizeEveryXMinutes = Convert.ToInt32(txtMinutes.Text);
                    if (mySyncTask.ProSettingGeneralSynchronizeEveryXMinutes < 1) {
                        mySyncTask.ProSettingGeneralSynchronizeEveryXMinutes = 1;
                    }
                } else {
                    mySyncTask.ProSettingGeneralSynchronizeEveryXMinutes = 0;
                }
                mySyncTask.ProSettingGeneralResolveConflictsManually = chkResolveConflictsManually.Checked;
                // An empty filter text turns the filter off. Unchecking raises
                // chkCategoryFilter_CheckedChanged, which disables the text box, and the stored
                // filter becomes "".
                if (string.IsNullOrEmpty(txtCategoryFilter.Text)) {
                    chkCategoryFilter.Checked = false;
                }
                mySyncTask.ProSettingGeneralCategoryFilterOn = chkCategoryFilter.Checked;
                if (chkCategoryFilter.Checked) {
                    mySyncTask.ProSettingGeneralCategoryFilter = txtCategoryFilter.Text;
                } else {
                    mySyncTask.ProSettingGeneralCategoryFilter = "";
                }
                mySyncTask.ProSettingMailOnlyLastXWeeks = chkMailWeeks.Checked;
                // The week count is stored even when the mail limit is unchecked.
                mySyncTask.ProSettingMailLastXWeeks = Convert.ToInt32(txtMailWeeks.Text);
                mySyncTask.ProSettingContactSynchronizePrivate = chkSynchronizePrivateContacts.Checked;
                // The three task options share RadioGroupIndex 1, so at most one is checked. If
                // none is checked, ProSettingTaskOption keeps the value mySyncTask already had.
                if (chkTaskSynchronizeAll.Checked) {
                    mySyncTask.ProSettingTaskOption = clsSyncTask.ProSettingTaskOptions.SynchronizeAll;
                }
                if (chkTaskSynchronizeOnlyActive.Checked) {
                    mySyncTask.ProSettingTaskOption = clsSyncTask.ProSettingTaskOptions.SynchronizeOnlyActive;
                }
                // Week counts are kept only for the "following" option; choosing either other
                // option resets both to 0.
                if (chkTaskSyncOnlyFollowing.Checked) {
                    mySyncTask.ProSettingTaskOption = clsSyncTask.ProSettingTaskOptions.SynchronizeOnlyFollwing;
                    mySyncTask.ProSettingTaskLastXWeeks = Convert.ToInt32(txtTasksLastWeeks.Text);
                    mySyncTask.ProSettingTaskFutureXWeeks = Convert.ToInt32(txtTasksNextWeeks.Text);
                } else {
                    mySyncTask.ProSettingTaskLastXWeeks = 0;
                    mySyncTask.ProSettingTaskFutureXWeeks = 0;

                }
                // The calendar options share RadioGroupIndex 2. As with tasks, the week counts
                // survive only for chkCalendarSynchronizeOnly and are otherwise zeroed.
                if (chkCalendarSynchronizeAll.Checked) {
                    mySyncTask.ProSettingCalendarOption = clsSyncTask.ProSettingCalendarOptions.SynchronizeAll;
                }
                if (chkCalendarSynchronizeOnly.Checked) {
                    mySyncTask.ProSettingCalendarOption = clsSyncTask.ProSettingCalendarOptions.SynchronizeOnlyFollwing;
                    mySyncTask.ProSettingCalendarLastXWeeks = Convert.ToInt32(txtCalendarPastWeeks.Text);
                    mySyncTask.ProSettingCalendarFutureXWeeks = Convert.ToInt32(txtCalendarNextWeeks.Text);
                } else {
                    mySyncTask.ProSettingCalendarLastXWeeks = 0;
                    mySyncTask.ProSettingCalendarFutureXWeeks = 0;
                }
                mySyncTask.ProSettingCalendarSynchronizePrivate = chkCalendarSynchronizePrivate.Checked;
                // Persists the task record once every property has been assigned.
                mySyncTask.Save();
            } finally {
                SiAuto.Main.LeaveMethod(Level.Debug, "SaveSettings");
            }
        }

        /// <summary>
        /// Runs once when the form first loads. The four group boxes get the same top and left
        /// position, so they lie on top of each other beside the nav bar and
        /// navBarSettings_LinkClicked switches between them by visibility. LoadSettings comes last,
        /// so the CheckedChanged handlers it triggers see a fully laid-out form.
        /// </summary>
        private void frmSettings_Load(object sender, EventArgs e)
        {
            navBarSettings.ExplorerBarShowGroupButtons = false;
            // arrange grpboxes one above the other
            int p_Top = 15;
            grpMailSettings.Top = p_Top;
            grpContactSettings.Top = p_Top;
            grpTaskSettings.Top = p_Top;
            grpCalendarSettings.Top = p_Top;
            // arrange next to navBar
            int p_left = 165 - 1;
            grpMailSettings.Left = p_left;
            grpContactSettings.Left = p_left;
            grpTaskSettings.Left = p_left;
            grpCalendarSettings.Left = p_left;
            // show default
            grpMailSettings.BringToFront();
            LoadSettings();
        }

        /// <summary>
        /// Fills the controls from the application settings and from the clsSyncTask named
        /// "Default". If no such record exists, the task-related controls keep the values set in
        /// InitializeComponent. Setting Checked here raises the same CheckedChanged handlers as a
        /// user click, which enables or disables the dependent text boxes.
        /// </summary>
        private void LoadSettings()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "LoadSettings");
            try {
                // userinformation
                chkShowActiveHelp.Checked = SynchPST.Properties.Settings.Default.UseActiveHelp;
                chkOpenLastUsedSession.Checked = SynchPST.Properties.Settings.Default.LoadLastSession;
                // LOGGING
                chkSwitchTraceOn.Checked = SynchPST.Properties.Settings.Default.LogDebug;
                chkStartWithNewLogFile.Checked = SynchPST.Properties.Settings.Default.StartWithNewLogFile;
                chkScanDeeply.Checked = SynchPST.Properties.Settings.Default.ScanDeeply;

                // Produces the criteria SyncTaskName == 'Default'; FindObject returns the first
                // match, or null when there is none.
                CriteriaOperator p_WhereClause = CriteriaOperator.Parse(string.Format("SyncTaskName == '{0}'", "Default"));
                clsSyncTask p_SyncTaskDefault = XpoDefault.Session.FindObject<clsSyncTask>(p_WhereClause);
                if (p_SyncTaskDefault != null) {
                    // DEFAULT
                    this.chkAskForLogFile.Checked = p_SyncTaskDefault.AskForLogFileAfterSynchronization;
                    this.chkSynchronizeDeletions.Checked = p_SyncTaskDefault.CheckDeletedItems;
                    // PROFESSIONAL
                    this.chkAutomaticSynchronization.Checked = p_SyncTaskDefault.ProSettingGeneralSynchronizeEveryX;
                    // The minutes are shown only when automatic synchronization is on;
                    // SaveSettings stores 0 otherwise, so nothing is lost.
                    if (chkAutomaticSynchronization.Checked) {
                        this.txtMinutes.Text = p_SyncTaskDefault.ProSettingGeneralSynchronizeEveryXMinutes.ToString();
                    }
                    this.chkResolveConflictsManually.Checked = p_SyncTaskDefault.ProSettingGeneralResolveConflictsManually;
                    // Only ever checks the box. When the filter is off in the record, the checkbox
                    // and text keep their designer state.
                    if (p_SyncTaskDefault.ProSettingGeneralCategoryFilterOn) {
                        this.chkCategoryFilter.Checked = true;
                        this.txtCategoryFilter.Text = p_SyncTaskDefault.ProSettingGeneralCategoryFilter;
                    }
                    if (p_SyncTaskDefault.ProSettingMailOnlyLastXWeeks) {
                        this.chkMailWeeks.Checked = true;
                        this.txtMailWeeks.Text = p_SyncTaskDefault.ProSettingMailLastXWeeks.ToString();
                    }
                    this.chkSynchronizePrivateContacts.Checked = p_SyncTaskDefault.ProSettingContactSynchronizePrivate;
                    // Checking the radio editor raises CheckedChangedTask, which enables the week
                    // boxes for the "following" option. A stored week count of 0 leaves the box's
                    // existing text in place.
                    switch (p_SyncTaskDefault.ProSettingTaskOption) {
                        case clsSyncTask.ProSettingTaskOptions.SynchronizeAll:
                            this.chkTaskSynchronizeAll.Checked = true;
                            break;
                        case clsSyncTask.ProSettingTaskOptions.SynchronizeOnlyActive:
                            this.chkTaskSynchronizeOnlyActive.Checked = true;
                            break;
                        case clsSyncTask.ProSettingTaskOptions.SynchronizeOnlyFollwing:
                            this.chkTaskSyncOnlyFollowing.Checked = true;
                            if (p_SyncTaskDefault.ProSettingTaskLastXWeeks != 0) {
                                this.txtTasksLastWeeks.Text = p_SyncTaskDefault.ProSettingTaskLastXWeeks.ToString();
                            }
                            if (p_SyncTaskDefault.ProSettingTaskFutureXWeeks != 0) {
                                this.txtTasksNextWeeks.Text = p_SyncTaskDefault.ProSettingTaskFutureXWeeks.ToString();
                            }
                            break;
                    }
                    // Same pattern for the calendar. Any ProSettingCalendarOption value not listed
                    // here checks neither radio editor.
                    switch (p_SyncTaskDefault.ProSettingCalendarOption) {
                        case clsSyncTask.ProSettingCalendarOptions.SynchronizeAll:
                            this.chkCalendarSynchronizeAll.Checked = true;
                            break;
                        case clsSyncTask.ProSettingCalendarOptions.SynchronizeOnlyFollwing:
                            this.chkCalendarSynchronizeOnly.Checked = true;
                            if (p_SyncTaskDefault.ProSettingCalendarLastXWeeks != 0) {
                                this.txtCalendarPastWeeks.Text = p_SyncTaskDefault.ProSettingCalendarLastXWeeks.ToString();
                            }
                            if (p_SyncTaskDefault.ProSettingCalendarFutureXWeeks != 0) {
                                this.txtCalendarNextWeeks.Text = p_SyncTaskDefault.ProSettingCalendarFutureXWeeks.ToString();
                            }
                            break;
                    }
                    this.chkCalendarSynchronizePrivate.Checked = p_SyncTaskDefault.ProSettingCalendarSynchronizePrivate;
                }
            } finally {
                SiAuto.Main.LeaveMethod(Level.Debug, "LoadSettings");
            }
        }

        /// <summary>
        /// Event triggered when Link in Navigation bar of settings is clicked
        /// - sets the Control panel visible specified by clicked link
        /// </summary>
        private void navBarSettings_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "navBarSettings_LinkClicked");
            try {
                NavBarItemLink p_Link = e.Link;
                // Every group is hidden first, so after a known link exactly one group is visible.
                grpMailSettings.Visible = false;
                grpContactSettings.Visible = false;
                grpTaskSettings.Visible = false;
                grpCalendarSettings.Visible = false;
                // Matches the item names set in InitializeComponent. An unknown name leaves all
                // four groups hidden.
                switch (p_Link.ItemName) {
                    case "navBarMail":
                        grpMailSettings.Visible = true;
                        break;
                    case "navBarContacts":
                        grpContactSettings.Visible = true;
                        break;
                    case "navBarTasks":
                        grpTaskSettings.Visible = true;
                        break;
                    case "navBarCalendar":
                        grpCalendarSettings.Visible = true;
                        break;
                }
            } finally {
                SiAuto.Main.LeaveMethod(Level.Debug, "navBarSettings_LinkClicked");
            }
        }
        /// <summary>
        /// Event triggered when CheckBox Checkstates are changed in CALENDAR GroupBox
        /// - allow and deny use of controls
        /// </summary>
        private void CheckedChangedCalendar(object sender, EventArgs e)
        {
            // Shared by both calendar radio editors. Both week boxes are disabled first and
            // re-enabled only when the sender is now checked and is the "synchronize only" editor.
            // An editor being unchecked always leaves them disabled.
            bool p_State = true;
            CheckEdit p_CheckEdit = sender as CheckEdit;
            this.txtCalendarNextWeeks.Enabled = false;
            this.txtCalendarPastWeeks.Enabled = false;
            if (p_CheckEdit.Checked == p_State) {
                // checkbox just checked
                if (p_CheckEdit == GetCheckEdit("chkCalendarSynchronizeOnly", grpCalendarSettings)) {
                    this.txtCalendarNextWeeks.Enabled = true;
                    this.txtCalendarPastWeeks.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Event triggered when CheckBox Checkstates are changed in TASK GroupBox
        /// - allow and deny use of controls
        /// </summary>
        private void CheckedChangedTask(object sender, EventArgs e)
        {
            // Task counterpart of CheckedChangedCalendar: both task week boxes are enabled only
            // when chkTaskSyncOnlyFollowing has just become checked.
            bool p_State = true;
            CheckEdit p_CheckEdit = sender as CheckEdit;
            this.txtTasksLastWeeks.Enabled = false;
            this.txtTasksNextWeeks.Enabled = false;
            if (p_CheckEdit.Checked == p_State) {
                // checkbox just checked
                if (p_CheckEdit == GetCheckEdit("chkTaskSyncOnlyFollowing", grpTaskSettings)) {
                    this.txtTasksNextWeeks.Enabled = true;
                    this.txtTasksLastWeeks.Enabled = true;
                }
            }
        }

        /// <summary>
        /// searches the CheckEdit with the given name in the given GroupControl
        /// </summary>
        private CheckEdit GetCheckEdit(string editName, GroupControl myGroupControl)
        {
            // Scans only the direct children of the group, in collection order, returns the first
            // CheckEdit with a matching Name, and returns null when there is none.
            foreach (Control e in myGroupControl.Controls) {
                if (e is CheckEdit && e.Name == editName)
                    return e as CheckEdit;
            }
            return null;
        }

        /// <summary>
        /// Event triggered when CheckBox state for MailWeeks is changed
        /// - allow and deny use of controls
        /// </summary>
        private void chkMailWeeks_CheckStateChanged(object sender, EventArgs e)
        {
            // Also runs when btnOK_Click or LoadSettings change the checkbox in code, so the box's
            // enabled state follows those changes too.
            this.txtMailWeeks.Enabled = this.chkMailWeeks.Checked;
        }

        /// <summary>
        /// Event triggered when CheckBox state for AUTOMATIC SYNCHRONIZATION is changed
        /// - allow and deny use of controls
        /// </summary>
        private void chkAutomaticSynchronization_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps txtMinutes editable only while automatic synchronization is selected;
            // LoadSettings triggers this when it restores the option.
            this.txtMinutes.Enabled = this.chkAutomaticSynchronization.Checked;
        }

        /// <summary>
        /// Event triggered when CheckBox state for CATEGORY FILTER is changed
        /// - allow and deny use of controls
        /// </summary>
        private void chkCategoryFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when SaveSettings unchecks the filter because its text is empty.
            this.txtCategoryFilter.Enabled = this.chkCategoryFilter.Checked;
        }

        /// <summary>
        /// Event triggered when tab is changed
        /// - shows message for PRO settings in normal edition
        /// </summary>
        private void tabSettings_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Runs on every switch to the professional page, so without a professional license the
            // prompt appears each time. Whatever the answer, each direct child of the page is
            // disabled, and the controls nested inside the disabled group boxes and nav bar become
            // unusable with them.
            if (e.Page.Name == "tabpageProfessional") {
                if (!clsLicenseInformation.IsPro) {
                    // professional is not enabled
                    if (MessageBox.Show(string.Format(Resources.TheseSettingsOnlyInProfessionalWantToBuyNow, Environment.NewLine), Resources.ProfessionalSettings, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes) {
                        // buy now
                        clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Upgrade);
                    }
                    // deny acess to controls
                    foreach (Control p_Control in e.Page.Controls) {
                        p_Control.Enabled = false;
                    }
                }
            }
        }




        /// <summary>
        /// Connected to Click of OpenLogFileButton
        /// </summary>
        private void btnOpenLogFile_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnOpenLogFile_Click");
            try {
                clsUtilities.OpenLogFile();
            } finally {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnOpenLogFile_Click");
            }
        }

        private void frmSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+T reveals the trace checkbox. The form receives this key before the focused
            // control because KeyPreview is set to true in InitializeComponent.
            if (e.Control && e.KeyCode.ToString() == "T") {
                chkSwitchTraceOn.Visible = true;
            }
        }

        /// <summary>
        /// Designer component container; it is disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard dispose pattern: owned components are released only on an explicit dispose,
        /// never from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, fills captions, masks and accessibility text from the form's
        /// resources, puts the task editors in radio group 1 and the calendar editors in radio
        /// group 2, and connects the event handlers. The BeginInit/SuspendLayout calls are paired
        /// with EndInit/ResumeLayout at the end, so properties are applied as one batch. It must
        /// run in the constructor, before Load, because every other method here uses these fields.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.tabSettings = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.grpLogFile = new DevExpress.XtraEditors.GroupControl();
            this.btnOpenLogFile = new System.Windows.Forms.Button();
            this.chkStartWithNewLogFile = new DevExpress.XtraEditors.CheckEdit();
            this.chkScanDeeply = new DevExpress.XtraEditors.CheckEdit();
            this.chkSwitchTraceOn = new DevExpress.XtraEditors.CheckEdit();
            this.chkOpenLastUsedSession = new DevExpress.XtraEditors.CheckEdit();
            this.chkAskForLogFile = new DevExpress.XtraEditors.CheckEdit();
            this.chkSynchronizeDeletions = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowActiveHelp = new DevExpress.XtraEditors.CheckEdit();
            this.tabpageProfessional = new DevExpress.XtraTab.XtraTabPage();
            this.grpTaskSettings = new DevExpress.XtraEditors.GroupControl();
            this.txtTasksNextWeeks = new DevExpress.XtraEditors.TextEdit();
            this.txtTasksLastWeeks = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblNext = new DevExpress.XtraEditors.LabelControl();
            this.lblWeeksOfActiveTasks = new DevExpress.XtraEditors.LabelControl();
            this.lblLast = new DevExpress.XtraEditors.LabelControl();
            this.chkTaskSyncOnlyFollowing = new DevExpress.XtraEditors.CheckEdit();
            this.chkTaskSynchronizeOnlyActive = new DevExpress.XtraEditors.CheckEdit();
            this.chkTaskSynchronizeAll = new DevExpress.XtraEditors.CheckEdit();
            this.grpCalendarSettings = new DevExpress.XtraEditors.GroupControl();
            this.chkCalendarSynchronizePrivate = new DevExpress.XtraEditors.CheckEdit();
            this.txtCalendarNextWeeks = new DevExpress.XtraEditors.TextEdit();
            this.txtCalendarPastWeeks = new DevExpress.XtraEditors.TextEdit();
            this.lblCalendarWeeksFuture = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblCalendarWeeksPast = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.chkCalendarSynchronizeOnly = new DevExpress.XtraEditors.CheckEdit();
            this.chkCalendarSynchronizeAll = new DevExpress.XtraEditors.CheckEdit();
            this.grpContactSettings = new DevExpress.XtraEditors.GroupControl();
            this.chkSynchronizePrivateContacts = new DevExpress.XtraEditors.CheckEdit();
            this.grpMailSettings = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailWeeks = new DevExpress.XtraEditors.TextEdit();
            this.chkMailWeeks = new DevExpress.XtraEditors.CheckEdit();
            this.navBarSettings = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarMail = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarContacts = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarTasks = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCalendar = new DevExpress.XtraNavBar.NavBarItem();
            this.lblCategoryFilter2 = new DevExpress.XtraEditors.LabelControl();
            this.lblCategoryFilter1 = new DevExpress.XtraEditors.LabelControl();
            this.txtCategoryFilter = new DevExpress.XtraEditors.TextEdit();
            this.lblMinutes = new DevExpress.XtraEditors.LabelControl();
            this.txtMinutes = new DevExpress.XtraEditors.TextEdit();
            this.chkCategoryFilter = new DevExpress.XtraEditors.CheckEdit();
            this.chkResolveConflictsManually = new DevExpress.XtraEditors.CheckEdit();
            this.chkAutomaticSynchronization = new DevExpress.XtraEditors.CheckEdit();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tabSettings)).BeginInit();
            this.tabSettings.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogFile)).BeginInit();
            this.grpLogFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStartWithNewLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkScanDeeply.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSwitchTraceOn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenLastUsedSession.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAskForLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeDeletions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowActiveHelp.Properties)).BeginInit();
            this.tabpageProfessional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTaskSettings)).BeginInit();
            this.grpTaskSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTasksNextWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTasksLastWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSyncOnlyFollowing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSynchronizeOnlyActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSynchronizeAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCalendarSettings)).BeginInit();
            this.grpCalendarSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizePrivate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalendarNextWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalendarPastWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizeOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizeAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContactSettings)).BeginInit();
            this.grpContactSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizePrivateContacts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMailSettings)).BeginInit();
            this.grpMailSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMailWeeks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCategoryFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategoryFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResolveConflictsManually.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticSynchronization.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedTabPage = this.xtraTabPage1;
            this.tabSettings.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.tabpageProfessional});
            this.tabSettings.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabSettings_SelectedPageChanged);
            // 
            // xtraTabPage1
            // 
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            this.xtraTabPage1.Controls.Add(this.grpLogFile);
            this.xtraTabPage1.Controls.Add(this.chkScanDeeply);
            this.xtraTabPage1.Controls.Add(this.chkSwitchTraceOn);
            this.xtraTabPage1.Controls.Add(this.chkOpenLastUsedSession);
            this.xtraTabPage1.Controls.Add(this.chkAskForLogFile);
            this.xtraTabPage1.Controls.Add(this.chkSynchronizeDeletions);
            this.xtraTabPage1.Controls.Add(this.chkShowActiveHelp);
            this.xtraTabPage1.Name = "xtraTabPage1";
            // 
            // grpLogFile
            // 
            resources.ApplyResources(this.grpLogFile, "grpLogFile");
            this.grpLogFile.Controls.Add(this.btnOpenLogFile);
            this.grpLogFile.Controls.Add(this.chkStartWithNewLogFile);
            this.grpLogFile.Name = "grpLogFile";
            // 
            // btnOpenLogFile
            // 
            resources.ApplyResources(this.btnOpenLogFile, "btnOpenLogFile");
            this.btnOpenLogFile.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpenLogFile.Name = "btnOpenLogFile";
            this.btnOpenLogFile.UseVisualStyleBackColor = true;
            this.btnOpenLogFile.Click += new System.EventHandler(this.btnOpenLogFile_Click);
            // 
            // chkStartWithNewLogFile
            // 
            resources.ApplyResources(this.chkStartWithNewLogFile, "chkStartWithNewLogFile");
            this.chkStartWithNewLogFile.Name = "chkStartWithNewLogFile";
            this.chkStartWithNewLogFile.Properties.AccessibleDescription = resources.GetString("chkStartWithNewLogFile.Properties.AccessibleDescription");
            this.chkStartWithNewLogFile.Properties.AccessibleName = resources.GetString("chkStartWithNewLogFile.Properties.AccessibleName");
            this.chkStartWithNewLogFile.Properties.AutoHeight = ((bool)(resources.GetObject("chkStartWithNewLogFile.Properties.AutoHeight")));
            this.chkStartWithNewLogFile.Properties.Caption = resources.GetString("chkStartWithNewLogFile.Properties.Caption");
            this.chkStartWithNewLogFile.Properties.DisplayValueChecked = resources.GetString("chkStartWithNewLogFile.Properties.DisplayValueChecked");
            this.chkStartWithNewLogFile.Properties.DisplayValueGrayed = resources.GetString("chkStartWithNewLogFile.Properties.DisplayValueGrayed");
            this.chkStartWithNewLogFile.Properties.DisplayValueUnchecked = resources.GetString("chkStartWithNewLogFile.Properties.DisplayValueUnchecked");
            // 
            // chkScanDeeply
            // 
            resources.ApplyResources(this.chkScanDeeply, "chkScanDeeply");
            this.chkScanDeeply.Name = "chkScanDeeply";
            this.chkScanDeeply.Properties.AccessibleDescription = resources.GetString("chkScanDeeply.Properties.AccessibleDescription");
            this.chkScanDeeply.Properties.AccessibleName = resources.GetString("chkScanDeeply.Properties.AccessibleName");
            this.chkScanDeeply.Properties.AutoHeight = ((bool)(resources.GetObject("chkScanDeeply.Properties.AutoHeight")));
            this.chkScanDeeply.Properties.Caption = resources.GetString("chkScanDeeply.Properties.Caption");
            this.chkScanDeeply.Properties.DisplayValueChecked = resources.GetString("chkScanDeeply.Properties.DisplayValueChecked");
            this.chkScanDeeply.Properties.DisplayValueGrayed = resources.GetString("chkScanDeeply.Properties.DisplayValueGrayed");
            this.chkScanDeeply.Properties.DisplayValueUnchecked = resources.GetString("chkScanDeeply.Properties.DisplayValueUnchecked");
            // 
            // chkSwitchTraceOn
            // 
            resources.ApplyResources(this.chkSwitchTraceOn, "chkSwitchTraceOn");
            this.chkSwitchTraceOn.Name = "chkSwitchTraceOn";
            this.chkSwitchTraceOn.Properties.AccessibleDescription = resources.GetString("chkSwitchTraceOn.Properties.AccessibleDescription");
            this.chkSwitchTraceOn.Properties.AccessibleName = resources.GetString("chkSwitchTraceOn.Properties.AccessibleName");
            this.chkSwitchTraceOn.Properties.AutoHeight = ((bool)(resources.GetObject("chkSwitchTraceOn.Properties.AutoHeight")));
            this.chkSwitchTraceOn.Properties.Caption = resources.GetString("chkSwitchTraceOn.Properties.Caption");
            this.chkSwitchTraceOn.Properties.DisplayValueChecked = resources.GetString("chkSwitchTraceOn.Properties.DisplayValueChecked");
            this.chkSwitchTraceOn.Properties.DisplayValueGrayed = resources.GetString("chkSwitchTraceOn.Properties.DisplayValueGrayed");
            this.chkSwitchTraceOn.Properties.DisplayValueUnchecked = resources.GetString("chkSwitchTraceOn.Properties.DisplayValueUnchecked");
            // 
            // chkOpenLastUsedSession
            // 
            resources.ApplyResources(this.chkOpenLastUsedSession, "chkOpenLastUsedSession");
            this.chkOpenLastUsedSession.Name = "chkOpenLastUsedSession";
            this.chkOpenLastUsedSession.Properties.AccessibleDescription = resources.GetString("chkOpenLastUsedSession.Properties.AccessibleDescription");
            this.chkOpenLastUsedSession.Properties.AccessibleName = resources.GetString("chkOpenLastUsedSession.Properties.AccessibleName");
            this.chkOpenLastUsedSession.Properties.AutoHeight = ((bool)(resources.GetObject("chkOpenLastUsedSession.Properties.AutoHeight")));
            this.chkOpenLastUsedSession.Properties.Caption = resources.GetString("chkOpenLastUsedSession.Properties.Caption");
            this.chkOpenLastUsedSession.Properties.DisplayValueChecked = resources.GetString("chkOpenLastUsedSession.Properties.DisplayValueChecked");
            this.chkOpenLastUsedSession.Properties.DisplayValueGrayed = resources.GetString("chkOpenLastUsedSession.Properties.DisplayValueGrayed");
            this.chkOpenLastUsedSession.Properties.DisplayValueUnchecked = resources.GetString("chkOpenLastUsedSession.Properties.DisplayValueUnchecked");
            // 
            // chkAskForLogFile
            // 
            resources.ApplyResources(this.chkAskForLogFile, "chkAskForLogFile");
            this.chkAskForLogFile.Name = "chkAskForLogFile";
            this.chkAskForLogFile.Properties.AccessibleDescription = resources.GetString("chkAskForLogFile.Properties.AccessibleDescription");
            this.chkAskForLogFile.Properties.AccessibleName = resources.GetString("chkAskForLogFile.Properties.AccessibleName");
            this.chkAskForLogFile.Properties.AutoHeight = ((bool)(resources.GetObject("chkAskForLogFile.Properties.AutoHeight")));
            this.chkAskForLogFile.Properties.Caption = resources.GetString("chkAskForLogFile.Properties.Caption");
            this.chkAskForLogFile.Properties.DisplayValueChecked = resources.GetString("chkAskForLogFile.Properties.DisplayValueChecked");
            this.chkAskForLogFile.Properties.DisplayValueGrayed = resources.GetString("chkAskForLogFile.Properties.DisplayValueGrayed");
            this.chkAskForLogFile.Properties.DisplayValueUnchecked = resources.GetString("chkAskForLogFile.Properties.DisplayValueUnchecked");
            // 
            // chkSynchronizeDeletions
            // 
            resources.ApplyResources(this.chkSynchronizeDeletions, "chkSynchronizeDeletions");
            this.chkSynchronizeDeletions.Name = "chkSynchronizeDeletions";
            this.chkSynchronizeDeletions.Properties.AccessibleDescription = resources.GetString("chkSynchronizeDeletions.Properties.AccessibleDescription");
            this.chkSynchronizeDeletions.Properties.AccessibleName = resources.GetString("chkSynchronizeDeletions.Properties.AccessibleName");
            this.chkSynchronizeDeletions.Properties.AutoHeight = ((bool)(resources.GetObject("chkSynchronizeDeletions.Properties.AutoHeight")));
            this.chkSynchronizeDeletions.Properties.Caption = resources.GetString("chkSynchronizeDeletions.Properties.Caption");
            this.chkSynchronizeDeletions.Properties.DisplayValueChecked = resources.GetString("chkSynchronizeDeletions.Properties.DisplayValueChecked");
            this.chkSynchronizeDeletions.Properties.DisplayValueGrayed = resources.GetString("chkSynchronizeDeletions.Properties.DisplayValueGrayed");
            this.chkSynchronizeDeletions.Properties.DisplayValueUnchecked = resources.GetString("chkSynchronizeDeletions.Properties.DisplayValueUnchecked");
            // 
            // chkShowActiveHelp
            // 
            resources.ApplyResources(this.chkShowActiveHelp, "chkShowActiveHelp");
            this.chkShowActiveHelp.Name = "chkShowActiveHelp";
            this.chkShowActiveHelp.Properties.AccessibleDescription = resources.GetString("chkShowActiveHelp.Properties.AccessibleDescription");
            this.chkShowActiveHelp.Properties.AccessibleName = resources.GetString("chkShowActiveHelp.Properties.AccessibleName");
            this.chkShowActiveHelp.Properties.AutoHeight = ((bool)(resources.GetObject("chkShowActiveHelp.Properties.AutoHeight")));
            this.chkShowActiveHelp.Properties.Caption = resources.GetString("chkShowActiveHelp.Properties.Caption");
            this.chkShowActiveHelp.Properties.DisplayValueChecked = resources.GetString("chkShowActiveHelp.Properties.DisplayValueChecked");
            this.chkShowActiveHelp.Properties.DisplayValueGrayed = resources.GetString("chkShowActiveHelp.Properties.DisplayValueGrayed");
            this.chkShowActiveHelp.Properties.DisplayValueUnchecked = resources.GetString("chkShowActiveHelp.Properties.DisplayValueUnchecked");
            // 
            // tabpageProfessional
            // 
            resources.ApplyResources(this.tabpageProfessional, "tabpageProfessional");
            this.tabpageProfessional.Controls.Add(this.grpMailSettings);
            this.tabpageProfessional.Controls.Add(this.grpContactSettings);
            this.tabpageProfessional.Controls.Add(this.grpTaskSettings);
            this.tabpageProfessional.Controls.Add(this.grpCalendarSettings);
            this.tabpageProfessional.Controls.Add(this.navBarSettings);
            this.tabpageProfessional.Controls.Add(this.lblCategoryFilter2);
            this.tabpageProfessional.Controls.Add(this.lblCategoryFilter1);
            this.tabpageProfessional.Controls.Add(this.txtCategoryFilter);
            this.tabpageProfessional.Controls.Add(this.lblMinutes);
            this.tabpageProfessional.Controls.Add(this.txtMinutes);
            this.tabpageProfessional.Controls.Add(this.chkCategoryFilter);
            this.tabpageProfessional.Controls.Add(this.chkResolveConflictsManually);
            this.tabpageProfessional.Controls.Add(this.chkAutomaticSynchronization);
            this.tabpageProfessional.Name = "tabpageProfessional";
            // 
            // grpTaskSettings
            // 
            resources.ApplyResources(this.grpTaskSettings, "grpTaskSettings");
            this.grpTaskSettings.CaptionImage = ((System.Drawing.Image)(resources.GetObject("grpTaskSettings.CaptionImage")));
            this.grpTaskSettings.Controls.Add(this.txtTasksNextWeeks);
            this.grpTaskSettings.Controls.Add(this.txtTasksLastWeeks);
            this.grpTaskSettings.Controls.Add(this.labelControl3);
            this.grpTaskSettings.Controls.Add(this.lblNext);
            this.grpTaskSettings.Controls.Add(this.lblWeeksOfActiveTasks);
            this.grpTaskSettings.Controls.Add(this.lblLast);
            this.grpTaskSettings.Controls.Add(this.chkTaskSyncOnlyFollowing);
            this.grpTaskSettings.Controls.Add(this.chkTaskSynchronizeOnlyActive);
            this.grpTaskSettings.Controls.Add(this.chkTaskSynchronizeAll);
            this.grpTaskSettings.Name = "grpTaskSettings";
            // 
            // txtTasksNextWeeks
            // 
            resources.ApplyResources(this.txtTasksNextWeeks, "txtTasksNextWeeks");
            this.txtTasksNextWeeks.Name = "txtTasksNextWeeks";
            this.txtTasksNextWeeks.Properties.AccessibleDescription = resources.GetString("txtTasksNextWeeks.Properties.AccessibleDescription");
            this.txtTasksNextWeeks.Properties.AccessibleName = resources.GetString("txtTasksNextWeeks.Properties.AccessibleName");
            this.txtTasksNextWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.AutoHeight")));
            this.txtTasksNextWeeks.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.AutoComplete")));
            this.txtTasksNextWeeks.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.BeepOnError")));
            this.txtTasksNextWeeks.Properties.Mask.EditMask = resources.GetString("txtTasksNextWeeks.Properties.Mask.EditMask");
            this.txtTasksNextWeeks.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.IgnoreMaskBlank")));
            this.txtTasksNextWeeks.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.MaskType")));
            this.txtTasksNextWeeks.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.PlaceHolder")));
            this.txtTasksNextWeeks.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.SaveLiteral")));
            this.txtTasksNextWeeks.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.ShowPlaceHolders")));
            this.txtTasksNextWeeks.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTasksNextWeeks.Properties.NullValuePrompt = resources.GetString("txtTasksNextWeeks.Properties.NullValuePrompt");
            this.txtTasksNextWeeks.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtTasksNextWeeks.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // txtTasksLastWeeks
            // 
            resources.ApplyResources(this.txtTasksLastWeeks, "txtTasksLastWeeks");
            this.txtTasksLastWeeks.Name = "txtTasksLastWeeks";
            this.txtTasksLastWeeks.Properties.AccessibleDescription = resources.GetString("txtTasksLastWeeks.Properties.AccessibleDescription");
            this.txtTasksLastWeeks.Properties.AccessibleName = resources.GetString("txtTasksLastWeeks.Properties.AccessibleName");
            this.txtTasksLastWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.AutoHeight")));
            this.txtTasksLastWeeks.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.AutoComplete")));
            this.txtTasksLastWeeks.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.BeepOnError")));
            this.txtTasksLastWeeks.Properties.Mask.EditMask = resources.GetString("txtTasksLastWeeks.Properties.Mask.EditMask");
            this.txtTasksLastWeeks.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.IgnoreMaskBlank")));
            this.txtTasksLastWeeks.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.MaskType")));
            this.txtTasksLastWeeks.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.PlaceHolder")));
            this.txtTasksLastWeeks.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.SaveLiteral")));
            this.txtTasksLastWeeks.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.ShowPlaceHolders")));
            this.txtTasksLastWeeks.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTasksLastWeeks.Properties.NullValuePrompt = resources.GetString("txtTasksLastWeeks.Properties.NullValuePrompt");
            this.txtTasksLastWeeks.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtTasksLastWeeks.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // lblNext
            // 
            resources.ApplyResources(this.lblNext, "lblNext");
            this.lblNext.Name = "lblNext";
            // 
            // lblWeeksOfActiveTasks
            // 
            resources.ApplyResources(this.lblWeeksOfActiveTasks, "lblWeeksOfActiveTasks");
            this.lblWeeksOfActiveTasks.Name = "lblWeeksOfActiveTasks";
            // 
            // lblLast
            // 
            resources.ApplyResources(this.lblLast, "lblLast");
            this.lblLast.Name = "lblLast";
            // 
            // chkTaskSyncOnlyFollowing
            // 
            resources.ApplyResources(this.chkTaskSyncOnlyFollowing, "chkTaskSyncOnlyFollowing");
            this.chkTaskSyncOnlyFollowing.Name = "chkTaskSyncOnlyFollowing";
            this.chkTaskSyncOnlyFollowing.Properties.AccessibleDescription = resources.GetString("chkTaskSyncOnlyFollowing.Properties.AccessibleDescription");
            this.chkTaskSyncOnlyFollowing.Properties.AccessibleName = resources.GetString("chkTaskSyncOnlyFollowing.Properties.AccessibleName");
            this.chkTaskSyncOnlyFollowing.Properties.AutoHeight = ((bool)(resources.GetObject("chkTaskSyncOnlyFollowing.Properties.AutoHeight")));
            this.chkTaskSyncOnlyFollowing.Properties.Caption = resources.GetString("chkTaskSyncOnlyFollowing.Properties.Caption");
            this.chkTaskSyncOnlyFollowing.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkTaskSyncOnlyFollowing.Properties.DisplayValueChecked = resources.GetString("chkTaskSyncOnlyFollowing.Properties.DisplayValueChecked");
            this.chkTaskSyncOnlyFollowing.Properties.DisplayValueGrayed = resources.GetString("chkTaskSyncOnlyFollowing.Properties.DisplayValueGrayed");
            this.chkTaskSyncOnlyFollowing.Properties.DisplayValueUnchecked = resources.GetString("chkTaskSyncOnlyFollowing.Properties.DisplayValueUnchecked");
            this.chkTaskSyncOnlyFollowing.Properties.RadioGroupIndex = 1;
            this.chkTaskSyncOnlyFollowing.TabStop = false;
            this.chkTaskSyncOnlyFollowing.CheckedChanged += new System.EventHandler(this.CheckedChangedTask);
            // 
            // chkTaskSynchronizeOnlyActive
            // 
            resources.ApplyResources(this.chkTaskSynchronizeOnlyActive, "chkTaskSynchronizeOnlyActive");
            this.chkTaskSynchronizeOnlyActive.Name = "chkTaskSynchronizeOnlyActive";
            this.chkTaskSynchronizeOnlyActive.Properties.AccessibleDescription = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.AccessibleDescription");
            this.chkTaskSynchronizeOnlyActive.Properties.AccessibleName = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.AccessibleName");
            this.chkTaskSynchronizeOnlyActive.Properties.AutoHeight = ((bool)(resources.GetObject("chkTaskSynchronizeOnlyActive.Properties.AutoHeight")));
            this.chkTaskSynchronizeOnlyActive.Properties.Caption = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.Caption");
            this.chkTaskSynchronizeOnlyActive.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkTaskSynchronizeOnlyActive.Properties.DisplayValueChecked = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.DisplayValueChecked");
            this.chkTaskSynchronizeOnlyActive.Properties.DisplayValueGrayed = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.DisplayValueGrayed");
            this.chkTaskSynchronizeOnlyActive.Properties.DisplayValueUnchecked = resources.GetString("chkTaskSynchronizeOnlyActive.Properties.DisplayValueUnchecked");
            this.chkTaskSynchronizeOnlyActive.Properties.RadioGroupIndex = 1;
            this.chkTaskSynchronizeOnlyActive.TabStop = false;
            this.chkTaskSynchronizeOnlyActive.CheckedChanged += new System.EventHandler(this.CheckedChangedTask);
            // 
            // chkTaskSynchronizeAll
            // 
            resources.ApplyResources(this.chkTaskSynchronizeAll, "chkTaskSynchronizeAll");
            this.chkTaskSynchronizeAll.Name = "chkTaskSynchronizeAll";
            this.chkTaskSynchronizeAll.Properties.AccessibleDescription = resources.GetString("chkTaskSynchronizeAll.Properties.AccessibleDescription");
            this.chkTaskSynchronizeAll.Properties.AccessibleName = resources.GetString("chkTaskSynchronizeAll.Properties.AccessibleName");
            this.chkTaskSynchronizeAll.Properties.AutoHeight = ((bool)(resources.GetObject("chkTaskSynchronizeAll.Properties.AutoHeight")));
            this.chkTaskSynchronizeAll.Properties.Caption = resources.GetString("chkTaskSynchronizeAll.Properties.Caption");
            this.chkTaskSynchronizeAll.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkTaskSynchronizeAll.Properties.DisplayValueChecked = resources.GetString("chkTaskSynchronizeAll.Properties.DisplayValueChecked");
            this.chkTaskSynchronizeAll.Properties.DisplayValueGrayed = resources.GetString("chkTaskSynchronizeAll.Properties.DisplayValueGrayed");
            this.chkTaskSynchronizeAll.Properties.DisplayValueUnchecked = resources.GetString("chkTaskSynchronizeAll.Properties.DisplayValueUnchecked");
            this.chkTaskSynchronizeAll.Properties.RadioGroupIndex = 1;
            this.chkTaskSynchronizeAll.CheckedChanged += new System.EventHandler(this.CheckedChangedTask);
            // 
            // grpCalendarSettings
            // 
            resources.ApplyResources(this.grpCalendarSettings, "grpCalendarSettings");
            this.grpCalendarSettings.CaptionImage = ((System.Drawing.Image)(resources.GetObject("grpCalendarSettings.CaptionImage")));
            this.grpCalendarSettings.Controls.Add(this.chkCalendarSynchronizePrivate);
            this.grpCalendarSettings.Controls.Add(this.txtCalendarNextWeeks);
            this.grpCalendarSettings.Controls.Add(this.txtCalendarPastWeeks);
            this.grpCalendarSettings.Controls.Add(this.lblCalendarWeeksFuture);
            this.grpCalendarSettings.Controls.Add(this.labelControl4);
            this.grpCalendarSettings.Controls.Add(this.lblCalendarWeeksPast);
            this.grpCalendarSettings.Controls.Add(this.labelControl6);
            this.grpCalendarSettings.Controls.Add(this.chkCalendarSynchronizeOnly);
            this.grpCalendarSettings.Controls.Add(this.chkCalendarSynchronizeAll);
            this.grpCalendarSettings.Name = "grpCalendarSettings";
            // 
            // chkCalendarSynchronizePrivate
            // 
            resources.ApplyResources(this.chkCalendarSynchronizePrivate, "chkCalendarSynchronizePrivate");
            this.chkCalendarSynchronizePrivate.Name = "chkCalendarSynchronizePrivate";
            this.chkCalendarSynchronizePrivate.Properties.AccessibleDescription = resources.GetString("chkCalendarSynchronizePrivate.Properties.AccessibleDescription");
            this.chkCalendarSynchronizePrivate.Properties.AccessibleName = resources.GetString("chkCalendarSynchronizePrivate.Properties.AccessibleName");
            this.chkCalendarSynchronizePrivate.Properties.AutoHeight = ((bool)(resources.GetObject("chkCalendarSynchronizePrivate.Properties.AutoHeight")));
            this.chkCalendarSynchronizePrivate.Properties.Caption = resources.GetString("chkCalendarSynchronizePrivate.Properties.Caption");
            this.chkCalendarSynchronizePrivate.Properties.DisplayValueChecked = resources.GetString("chkCalendarSynchronizePrivate.Properties.DisplayValueChecked");
            this.chkCalendarSynchronizePrivate.Properties.DisplayValueGrayed = resources.GetString("chkCalendarSynchronizePrivate.Properties.DisplayValueGrayed");
            this.chkCalendarSynchronizePrivate.Properties.DisplayValueUnchecked = resources.GetString("chkCalendarSynchronizePrivate.Properties.DisplayValueUnchecked");
            // 
            // txtCalendarNextWeeks
            // 
            resources.ApplyResources(this.txtCalendarNextWeeks, "txtCalendarNextWeeks");
            this.txtCalendarNextWeeks.Name = "txtCalendarNextWeeks";
            this.txtCalendarNextWeeks.Properties.AccessibleDescription = resources.GetString("txtCalendarNextWeeks.Properties.AccessibleDescription");
            this.txtCalendarNextWeeks.Properties.AccessibleName = resources.GetString("txtCalendarNextWeeks.Properties.AccessibleName");
            this.txtCalendarNextWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.AutoHeight")));
            this.txtCalendarNextWeeks.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.AutoComplete")));
            this.txtCalendarNextWeeks.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.BeepOnError")));
            this.txtCalendarNextWeeks.Properties.Mask.EditMask = resources.GetString("txtCalendarNextWeeks.Properties.Mask.EditMask");
            this.txtCalendarNextWeeks.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.IgnoreMaskBlank")));
            this.txtCalendarNextWeeks.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.MaskType")));
            this.txtCalendarNextWeeks.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.PlaceHolder")));
            this.txtCalendarNextWeeks.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.SaveLiteral")));
            this.txtCalendarNextWeeks.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.ShowPlaceHolders")));
            this.txtCalendarNextWeeks.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtCalendarNextWeeks.Properties.NullValuePrompt = resources.GetString("txtCalendarNextWeeks.Properties.NullValuePrompt");
            this.txtCalendarNextWeeks.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtCalendarNextWeeks.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // txtCalendarPastWeeks
            // 
            resources.ApplyResources(this.txtCalendarPastWeeks, "txtCalendarPastWeeks");
            this.txtCalendarPastWeeks.Name = "txtCalendarPastWeeks";
            this.txtCalendarPastWeeks.Properties.AccessibleDescription = resources.GetString("txtCalendarPastWeeks.Properties.AccessibleDescription");
            this.txtCalendarPastWeeks.Properties.AccessibleName = resources.GetString("txtCalendarPastWeeks.Properties.AccessibleName");
            this.txtCalendarPastWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.AutoHeight")));
            this.txtCalendarPastWeeks.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.AutoComplete")));
            this.txtCalendarPastWeeks.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.BeepOnError")));
            this.txtCalendarPastWeeks.Properties.Mask.EditMask = resources.GetString("txtCalendarPastWeeks.Properties.Mask.EditMask");
            this.txtCalendarPastWeeks.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.IgnoreMaskBlank")));
            this.txtCalendarPastWeeks.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.MaskType")));
            this.txtCalendarPastWeeks.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.PlaceHolder")));
            this.txtCalendarPastWeeks.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.SaveLiteral")));
            this.txtCalendarPastWeeks.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.ShowPlaceHolders")));
            this.txtCalendarPastWeeks.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtCalendarPastWeeks.Properties.NullValuePrompt = resources.GetString("txtCalendarPastWeeks.Properties.NullValuePrompt");
            this.txtCalendarPastWeeks.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtCalendarPastWeeks.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblCalendarWeeksFuture
            // 
            resources.ApplyResources(this.lblCalendarWeeksFuture, "lblCalendarWeeksFuture");
            this.lblCalendarWeeksFuture.Name = "lblCalendarWeeksFuture";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // lblCalendarWeeksPast
            // 
            resources.ApplyResources(this.lblCalendarWeeksPast, "lblCalendarWeeksPast");
            this.lblCalendarWeeksPast.Name = "lblCalendarWeeksPast";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // chkCalendarSynchronizeOnly
            // 
            resources.ApplyResources(this.chkCalendarSynchronizeOnly, "chkCalendarSynchronizeOnly");
            this.chkCalendarSynchronizeOnly.Name = "chkCalendarSynchronizeOnly";
            this.chkCalendarSynchronizeOnly.Properties.AccessibleDescription = resources.GetString("chkCalendarSynchronizeOnly.Properties.AccessibleDescription");
            this.chkCalendarSynchronizeOnly.Properties.AccessibleName = resources.GetString("chkCalendarSynchronizeOnly.Properties.AccessibleName");
            this.chkCalendarSynchronizeOnly.Properties.AutoHeight = ((bool)(resources.GetObject("chkCalendarSynchronizeOnly.Properties.AutoHeight")));
            this.chkCalendarSynchronizeOnly.Properties.Caption = resources.GetString("chkCalendarSynchronizeOnly.Properties.Caption");
            this.chkCalendarSynchronizeOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkCalendarSynchronizeOnly.Properties.DisplayValueChecked = resources.GetString("chkCalendarSynchronizeOnly.Properties.DisplayValueChecked");
            this.chkCalendarSynchronizeOnly.Properties.DisplayValueGrayed = resources.GetString("chkCalendarSynchronizeOnly.Properties.DisplayValueGrayed");
            this.chkCalendarSynchronizeOnly.Properties.DisplayValueUnchecked = resources.GetString("chkCalendarSynchronizeOnly.Properties.DisplayValueUnchecked");
            this.chkCalendarSynchronizeOnly.Properties.RadioGroupIndex = 2;
            this.chkCalendarSynchronizeOnly.TabStop = false;
            this.chkCalendarSynchronizeOnly.CheckedChanged += new System.EventHandler(this.CheckedChangedCalendar);
            // 
            // chkCalendarSynchronizeAll
            // 
            resources.ApplyResources(this.chkCalendarSynchronizeAll, "chkCalendarSynchronizeAll");
            this.chkCalendarSynchronizeAll.Name = "chkCalendarSynchronizeAll";
            this.chkCalendarSynchronizeAll.Properties.AccessibleDescription = resources.GetString("chkCalendarSynchronizeAll.Properties.AccessibleDescription");
            this.chkCalendarSynchronizeAll.Properties.AccessibleName = resources.GetString("chkCalendarSynchronizeAll.Properties.AccessibleName");
            this.chkCalendarSynchronizeAll.Properties.AutoHeight = ((bool)(resources.GetObject("chkCalendarSynchronizeAll.Properties.AutoHeight")));
            this.chkCalendarSynchronizeAll.Properties.Caption = resources.GetString("chkCalendarSynchronizeAll.Properties.Caption");
            this.chkCalendarSynchronizeAll.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkCalendarSynchronizeAll.Properties.DisplayValueChecked = resources.GetString("chkCalendarSynchronizeAll.Properties.DisplayValueChecked");
            this.chkCalendarSynchronizeAll.Properties.DisplayValueGrayed = resources.GetString("chkCalendarSynchronizeAll.Properties.DisplayValueGrayed");
            this.chkCalendarSynchronizeAll.Properties.DisplayValueUnchecked = resources.GetString("chkCalendarSynchronizeAll.Properties.DisplayValueUnchecked");
            this.chkCalendarSynchronizeAll.Properties.RadioGroupIndex = 2;
            this.chkCalendarSynchronizeAll.CheckedChanged += new System.EventHandler(this.CheckedChangedCalendar);
            // 
            // grpContactSettings
            // 
            resources.ApplyResources(this.grpContactSettings, "grpContactSettings");
            this.grpContactSettings.CaptionImage = ((System.Drawing.Image)(resources.GetObject("grpContactSettings.CaptionImage")));
            this.grpContactSettings.CaptionImageLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
            this.grpContactSettings.Controls.Add(this.chkSynchronizePrivateContacts);
            this.grpContactSettings.Name = "grpContactSettings";
            // 
            // chkSynchronizePrivateContacts
            // 
            resources.ApplyResources(this.chkSynchronizePrivateContacts, "chkSynchronizePrivateContacts");
            this.chkSynchronizePrivateContacts.Name = "chkSynchronizePrivateContacts";
            this.chkSynchronizePrivateContacts.Properties.AccessibleDescription = resources.GetString("chkSynchronizePrivateContacts.Properties.AccessibleDescription");
            this.chkSynchronizePrivateContacts.Properties.AccessibleName = resources.GetString("chkSynchronizePrivateContacts.Properties.AccessibleName");
            this.chkSynchronizePrivateContacts.Properties.AutoHeight = ((bool)(resources.GetObject("chkSynchronizePrivateContacts.Properties.AutoHeight")));
            this.chkSynchronizePrivateContacts.Properties.Caption = resources.GetString("chkSynchronizePrivateContacts.Properties.Caption");
            this.chkSynchronizePrivateContacts.Properties.DisplayValueChecked = resources.GetString("chkSynchronizePrivateContacts.Properties.DisplayValueChecked");
            this.chkSynchronizePrivateContacts.Properties.DisplayValueGrayed = resources.GetString("chkSynchronizePrivateContacts.Properties.DisplayValueGrayed");
            this.chkSynchronizePrivateContacts.Properties.DisplayValueUnchecked = resources.GetString("chkSynchronizePrivateContacts.Properties.DisplayValueUnchecked");
            // 
            // grpMailSettings
            // 
            resources.ApplyResources(this.grpMailSettings, "grpMailSettings");
            this.grpMailSettings.CaptionImage = ((System.Drawing.Image)(resources.GetObject("grpMailSettings.CaptionImage")));
            this.grpMailSettings.Controls.Add(this.labelControl1);
            this.grpMailSettings.Controls.Add(this.txtMailWeeks);
            this.grpMailSettings.Controls.Add(this.chkMailWeeks);
            this.grpMailSettings.Name = "grpMailSettings";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // txtMailWeeks
            // 
            resources.ApplyResources(this.txtMailWeeks, "txtMailWeeks");
            this.txtMailWeeks.Name = "txtMailWeeks";
            this.txtMailWeeks.Properties.AccessibleDescription = resources.GetString("txtMailWeeks.Properties.AccessibleDescription");
            this.txtMailWeeks.Properties.AccessibleName = resources.GetString("txtMailWeeks.Properties.AccessibleName");
            this.txtMailWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("txtMailWeeks.Properties.AutoHeight")));
            this.txtMailWeeks.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtMailWeeks.Properties.Mask.AutoComplete")));
            this.txtMailWeeks.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtMailWeeks.Properties.Mask.BeepOnError")));
            this.txtMailWeeks.Properties.Mask.EditMask = resources.GetString("txtMailWeeks.Properties.Mask.EditMask");
            this.txtMailWeeks.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtMailWeeks.Properties.Mask.IgnoreMaskBlank")));
            this.txtMailWeeks.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMailWeeks.Properties.Mask.MaskType")));
            this.txtMailWeeks.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtMailWeeks.Properties.Mask.PlaceHolder")));
            this.txtMailWeeks.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtMailWeeks.Properties.Mask.SaveLiteral")));
            this.txtMailWeeks.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtMailWeeks.Properties.Mask.ShowPlaceHolders")));
            this.txtMailWeeks.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtMailWeeks.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtMailWeeks.Properties.NullValuePrompt = resources.GetString("txtMailWeeks.Properties.NullValuePrompt");
            this.txtMailWeeks.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtMailWeeks.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // chkMailWeeks
            // 
            resources.ApplyResources(this.chkMailWeeks, "chkMailWeeks");
            this.chkMailWeeks.Name = "chkMailWeeks";
            this.chkMailWeeks.Properties.AccessibleDescription = resources.GetString("chkMailWeeks.Properties.AccessibleDescription");
            this.chkMailWeeks.Properties.AccessibleName = resources.GetString("chkMailWeeks.Properties.AccessibleName");
            this.chkMailWeeks.Properties.AutoHeight = ((bool)(resources.GetObject("chkMailWeeks.Properties.AutoHeight")));
            this.chkMailWeeks.Properties.Caption = resources.GetString("chkMailWeeks.Properties.Caption");
            this.chkMailWeeks.Properties.DisplayValueChecked = resources.GetString("chkMailWeeks.Properties.DisplayValueChecked");
            this.chkMailWeeks.Properties.DisplayValueGrayed = resources.GetString("chkMailWeeks.Properties.DisplayValueGrayed");
            this.chkMailWeeks.Properties.DisplayValueUnchecked = resources.GetString("chkMailWeeks.Properties.DisplayValueUnchecked");
            this.chkMailWeeks.CheckStateChanged += new System.EventHandler(this.chkMailWeeks_CheckStateChanged);
            // 
            // navBarSettings
            // 
            resources.ApplyResources(this.navBarSettings, "navBarSettings");
            this.navBarSettings.ActiveGroup = this.navBarGroup1;
            this.navBarSettings.ContentButtonHint = null;
            this.navBarSettings.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navBarSettings.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarMail,
            this.navBarContacts,
            this.navBarTasks,
            this.navBarCalendar});
            this.navBarSettings.Name = "navBarSettings";
            this.navBarSettings.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarSettings.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            this.navBarSettings.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarSettings_LinkClicked);
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarMail),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarContacts),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarTasks),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCalendar)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarMail
            // 
            resources.ApplyResources(this.navBarMail, "navBarMail");
            this.navBarMail.Name = "navBarMail";
            // 
            // navBarContacts
            // 
            resources.ApplyResources(this.navBarContacts, "navBarContacts");
            this.navBarContacts.Name = "navBarContacts";
            // 
            // navBarTasks
            // 
            resources.ApplyResources(this.navBarTasks, "navBarTasks");
            this.navBarTasks.Name = "navBarTasks";
            // 
            // navBarCalendar
            // 
            resources.ApplyResources(this.navBarCalendar, "navBarCalendar");
            this.navBarCalendar.Name = "navBarCalendar";
            // 
            // lblCategoryFilter2
            // 
            resources.ApplyResources(this.lblCategoryFilter2, "lblCategoryFilter2");
            this.lblCategoryFilter2.Name = "lblCategoryFilter2";
            // 
            // lblCategoryFilter1
            // 
            resources.ApplyResources(this.lblCategoryFilter1, "lblCategoryFilter1");
            this.lblCategoryFilter1.Name = "lblCategoryFilter1";
            // 
            // txtCategoryFilter
            // 
            resources.ApplyResources(this.txtCategoryFilter, "txtCategoryFilter");
            this.txtCategoryFilter.Name = "txtCategoryFilter";
            this.txtCategoryFilter.Properties.AccessibleDescription = resources.GetString("txtCategoryFilter.Properties.AccessibleDescription");
            this.txtCategoryFilter.Properties.AccessibleName = resources.GetString("txtCategoryFilter.Properties.AccessibleName");
            this.txtCategoryFilter.Properties.AutoHeight = ((bool)(resources.GetObject("txtCategoryFilter.Properties.AutoHeight")));
            this.txtCategoryFilter.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtCategoryFilter.Properties.Mask.AutoComplete")));
            this.txtCategoryFilter.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtCategoryFilter.Properties.Mask.BeepOnError")));
            this.txtCategoryFilter.Properties.Mask.EditMask = resources.GetString("txtCategoryFilter.Properties.Mask.EditMask");
            this.txtCategoryFilter.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtCategoryFilter.Properties.Mask.IgnoreMaskBlank")));
            this.txtCategoryFilter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtCategoryFilter.Properties.Mask.MaskType")));
            this.txtCategoryFilter.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtCategoryFilter.Properties.Mask.PlaceHolder")));
            this.txtCategoryFilter.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtCategoryFilter.Properties.Mask.SaveLiteral")));
            this.txtCategoryFilter.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtCategoryFilter.Properties.Mask.ShowPlaceHolders")));
            this.txtCategoryFilter.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtCategoryFilter.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtCategoryFilter.Properties.NullValuePrompt = resources.GetString("txtCategoryFilter.Properties.NullValuePrompt");
            this.txtCategoryFilter.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtCategoryFilter.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblMinutes
            // 
            resources.ApplyResources(this.lblMinutes, "lblMinutes");
            this.lblMinutes.Name = "lblMinutes";
            // 
            // txtMinutes
            // 
            resources.ApplyResources(this.txtMinutes, "txtMinutes");
            this.txtMinutes.Name = "txtMinutes";
            this.txtMinutes.Properties.AccessibleDescription = resources.GetString("txtMinutes.Properties.AccessibleDescription");
            this.txtMinutes.Properties.AccessibleName = resources.GetString("txtMinutes.Properties.AccessibleName");
            this.txtMinutes.Properties.AutoHeight = ((bool)(resources.GetObject("txtMinutes.Properties.AutoHeight")));
            this.txtMinutes.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtMinutes.Properties.Mask.AutoComplete")));
            this.txtMinutes.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtMinutes.Properties.Mask.BeepOnError")));
            this.txtMinutes.Properties.Mask.EditMask = resources.GetString("txtMinutes.Properties.Mask.EditMask");
            this.txtMinutes.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtMinutes.Properties.Mask.IgnoreMaskBlank")));
            this.txtMinutes.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMinutes.Properties.Mask.MaskType")));
            this.txtMinutes.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtMinutes.Properties.Mask.PlaceHolder")));
            this.txtMinutes.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtMinutes.Properties.Mask.SaveLiteral")));
            this.txtMinutes.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtMinutes.Properties.Mask.ShowPlaceHolders")));
            this.txtMinutes.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtMinutes.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtMinutes.Properties.NullValuePrompt = resources.GetString("txtMinutes.Properties.NullValuePrompt");
            this.txtMinutes.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtMinutes.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // chkCategoryFilter
            // 
            resources.ApplyResources(this.chkCategoryFilter, "chkCategoryFilter");
            this.chkCategoryFilter.Name = "chkCategoryFilter";
            this.chkCategoryFilter.Properties.AccessibleDescription = resources.GetString("chkCategoryFilter.Properties.AccessibleDescription");
            this.chkCategoryFilter.Properties.AccessibleName = resources.GetString("chkCategoryFilter.Properties.AccessibleName");
            this.chkCategoryFilter.Properties.AutoHeight = ((bool)(resources.GetObject("chkCategoryFilter.Properties.AutoHeight")));
            this.chkCategoryFilter.Properties.Caption = resources.GetString("chkCategoryFilter.Properties.Caption");
            this.chkCategoryFilter.Properties.DisplayValueChecked = resources.GetString("chkCategoryFilter.Properties.DisplayValueChecked");
            this.chkCategoryFilter.Properties.DisplayValueGrayed = resources.GetString("chkCategoryFilter.Properties.DisplayValueGrayed");
            this.chkCategoryFilter.Properties.DisplayValueUnchecked = resources.GetString("chkCategoryFilter.Properties.DisplayValueUnchecked");
            this.chkCategoryFilter.CheckedChanged += new System.EventHandler(this.chkCategoryFilter_CheckedChanged);
            // 
            // chkResolveConflictsManually
            // 
            resources.ApplyResources(this.chkResolveConflictsManually, "chkResolveConflictsManually");
            this.chkResolveConflictsManually.Name = "chkResolveConflictsManually";
            this.chkResolveConflictsManually.Properties.AccessibleDescription = resources.GetString("chkResolveConflictsManually.Properties.AccessibleDescription");
            this.chkResolveConflictsManually.Properties.AccessibleName = resources.GetString("chkResolveConflictsManually.Properties.AccessibleName");
            this.chkResolveConflictsManually.Properties.AutoHeight = ((bool)(resources.GetObject("chkResolveConflictsManually.Properties.AutoHeight")));
            this.chkResolveConflictsManually.Properties.Caption = resources.GetString("chkResolveConflictsManually.Properties.Caption");
            this.chkResolveConflictsManually.Properties.DisplayValueChecked = resources.GetString("chkResolveConflictsManually.Properties.DisplayValueChecked");
            this.chkResolveConflictsManually.Properties.DisplayValueGrayed = resources.GetString("chkResolveConflictsManually.Properties.DisplayValueGrayed");
            this.chkResolveConflictsManually.Properties.DisplayValueUnchecked = resources.GetString("chkResolveConflictsManually.Properties.DisplayValueUnchecked");
            // 
            // chkAutomaticSynchronization
            // 
            resources.ApplyResources(this.chkAutomaticSynchronization, "chkAutomaticSynchronization");
            this.chkAutomaticSynchronization.Name = "chkAutomaticSynchronization";
            this.chkAutomaticSynchronization.Properties.AccessibleDescription = resources.GetString("chkAutomaticSynchronization.Properties.AccessibleDescription");
            this.chkAutomaticSynchronization.Properties.AccessibleName = resources.GetString("chkAutomaticSynchronization.Properties.AccessibleName");
            this.chkAutomaticSynchronization.Properties.AutoHeight = ((bool)(resources.GetObject("chkAutomaticSynchronization.Properties.AutoHeight")));
            this.chkAutomaticSynchronization.Properties.Caption = resources.GetString("chkAutomaticSynchronization.Properties.Caption");
            this.chkAutomaticSynchronization.Properties.DisplayValueChecked = resources.GetString("chkAutomaticSynchronization.Properties.DisplayValueChecked");
            this.chkAutomaticSynchronization.Properties.DisplayValueGrayed = resources.GetString("chkAutomaticSynchronization.Properties.DisplayValueGrayed");
            this.chkAutomaticSynchronization.Properties.DisplayValueUnchecked = resources.GetString("chkAutomaticSynchronization.Properties.DisplayValueUnchecked");
            this.chkAutomaticSynchronization.CheckedChanged += new System.EventHandler(this.chkAutomaticSynchronization_CheckedChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSettings_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tabSettings)).EndInit();
            this.tabSettings.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLogFile)).EndInit();
            this.grpLogFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStartWithNewLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkScanDeeply.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSwitchTraceOn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenLastUsedSession.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAskForLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeDeletions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowActiveHelp.Properties)).EndInit();
            this.tabpageProfessional.ResumeLayout(false);
            this.tabpageProfessional.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTaskSettings)).EndInit();
            this.grpTaskSettings.ResumeLayout(false);
            this.grpTaskSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTasksNextWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTasksLastWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSyncOnlyFollowing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSynchronizeOnlyActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTaskSynchronizeAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCalendarSettings)).EndInit();
            this.grpCalendarSettings.ResumeLayout(false);
            this.grpCalendarSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizePrivate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalendarNextWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalendarPastWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizeOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCalendarSynchronizeAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpContactSettings)).EndInit();
            this.grpContactSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizePrivateContacts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMailSettings)).EndInit();
            this.grpMailSettings.ResumeLayout(false);
            this.grpMailSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMailWeeks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCategoryFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategoryFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkResolveConflictsManually.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticSynchronization.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fields created in InitializeComponent. The handlers read their Name values, for example
        /// in navBarSettings_LinkClicked and GetCheckEdit.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabSettings;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage tabpageProfessional;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private DevExpress.XtraEditors.CheckEdit chkSynchronizeDeletions;
        private DevExpress.XtraEditors.CheckEdit chkShowActiveHelp;
        private DevExpress.XtraEditors.CheckEdit chkSwitchTraceOn;
        private DevExpress.XtraEditors.CheckEdit chkOpenLastUsedSession;
        private DevExpress.XtraEditors.CheckEdit chkAskForLogFile;
        private DevExpress.XtraEditors.LabelControl lblMinutes;
        private DevExpress.XtraEditors.TextEdit txtMinutes;
        private DevExpress.XtraEditors.CheckEdit chkResolveConflictsManually;
        private DevExpress.XtraEditors.CheckEdit chkAutomaticSynchronization;
        private DevExpress.XtraEditors.LabelControl lblCategoryFilter2;
        private DevExpress.XtraEditors.LabelControl lblCategoryFilter1;
        private DevExpress.XtraEditors.TextEdit txtCategoryFilter;
        private DevExpress.XtraEditors.CheckEdit chkCategoryFilter;
        private DevExpress.XtraNavBar.NavBarControl navBarSettings;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem navBarMail;
        private DevExpress.XtraNavBar.NavBarItem navBarContacts;
        private DevExpress.XtraNavBar.NavBarItem navBarTasks;
        private DevExpress.XtraNavBar.NavBarItem navBarCalendar;
        private DevExpress.XtraEditors.GroupControl grpTaskSettings;
        private DevExpress.XtraEditors.CheckEdit chkTaskSynchronizeOnlyActive;
        private DevExpress.XtraEditors.CheckEdit chkTaskSynchronizeAll;
        private DevExpress.XtraEditors.LabelControl lblLast;
        private DevExpress.XtraEditors.CheckEdit chkTaskSyncOnlyFollowing;
        private DevExpress.XtraEditors.TextEdit txtTasksNextWeeks;
        private DevExpress.XtraEditors.TextEdit txtTasksLastWeeks;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl lblNext;
        private DevExpress.XtraEditors.LabelControl lblWeeksOfActiveTasks;
        private DevExpress.XtraEditors.GroupControl grpContactSettings;
        private DevExpress.XtraEditors.GroupControl grpMailSettings;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtMailWeeks;
        private DevExpress.XtraEditors.CheckEdit chkMailWeeks;
        private DevExpress.XtraEditors.CheckEdit chkSynchronizePrivateContacts;
        private DevExpress.XtraEditors.GroupControl grpCalendarSettings;
        private DevExpress.XtraEditors.CheckEdit chkCalendarSynchronizePrivate;
        private DevExpress.XtraEditors.TextEdit txtCalendarNextWeeks;
        private DevExpress.XtraEditors.TextEdit txtCalendarPastWeeks;
        private DevExpress.XtraEditors.LabelControl lblCalendarWeeksFuture;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl lblCalendarWeeksPast;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit chkCalendarSynchronizeOnly;
        private DevExpress.XtraEditors.CheckEdit chkCalendarSynchronizeAll;
        private DevExpress.XtraEditors.GroupControl grpLogFile;
        private System.Windows.Forms.Button btnOpenLogFile;
        private DevExpress.XtraEditors.CheckEdit chkStartWithNewLogFile;
        private DevExpress.XtraEditors.CheckEdit chkScanDeeply;
    }
}
