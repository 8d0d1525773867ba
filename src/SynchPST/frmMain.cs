using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using Microsoft.Win32;

namespace SynchPST
{
    public partial class frmMain : DevExpress.XtraEditors.XtraForm
    {
        // Lists and enum
        System.Windows.Forms.Timer
            myAutoUpdateTimer = new System.Windows.Forms.Timer();

        // Other
        clsSyncTask mySyncTask = null;
        /// <summary>
        /// Moment after which tmrAutomaticSynchronization_Tick starts an automatic run. It starts
        /// as the form's creation time and is moved forward only by CalculateNextSynchronization,
        /// and only when the task's every-X-minutes option is on. ProgressBarVisible also shows it
        /// in the progress group caption while no run is active.
        /// </summary>
        DateTime datNextSynchronization = System.DateTime.Now;
        /// <summary>
        /// Shared by both trees, because trvSource and trvTarget hook the same
        /// trvTree_NodeCellStyle handler; it stays null until the first bold cell is painted.
        /// </summary>
        System.Drawing.Font fntBold = null;
        /// <summary>
        /// Idle caption of the progress group. ProgressBarVisible starts from it each time the bars
        /// are hidden and may append the next scheduled time and the last synchronization time.
        /// </summary>
        readonly string cstrProgressBarCaptionDefault = Properties.Resources.WaitingForNextSynchronization;
        /// <summary>
        /// 24-hour clock without a date: a run starting at 14:05:09 shows "14:05:09" in
        /// lblStartTime.
        /// </summary>
        const string cstrTimeFormat = "{0:HH:mm:ss}";

        /// <summary>
        /// Decides which page myAlert_AlertClick opens; it is set just before each myAlert.Show
        /// call. Both Show calls in this class set HomePage, so a click on either bubble opens the
        /// home page.
        /// </summary>
        AlertUrls myAlertUrls;

        /// <summary>
        /// Tree operation for NodesIterator.DoLocalOperation that looks for a node whose
        /// clsSyncFolder tag has exactly the given FolderPath. The walk does not stop at a match,
        /// so when several nodes carry the same path the last one visited is kept. bolFound is only
        /// ever set to true, so an instance that missed in one tree can be run again over another
        /// tree, as GetLastUsedFoldersAndCheckFolders does.
        /// </summary>
        private class FindNestedNodeOperation : TreeListOperation
        {
            /// <summary>
            /// Becomes true on the first match and stays true; read by the caller after the walk.
            /// </summary>
            public bool bolFound = false;
            /// <summary>
            /// Last matching node; null while bolFound is false.
            /// </summary>
            public TreeListNode nodFound;
            string strFolderPath = "";
            public FindNestedNodeOperation(string _strFolderPath)
            {
                strFolderPath = _strFolderPath;
            }
            /// <summary>
            /// Called once per visited node; nodes whose Tag is not a clsSyncFolder (including a
            /// null Tag) are skipped.
            /// </summary>
            public override void Execute(TreeListNode node)
            {
                if (node.Tag is clsSyncFolder)
                {
                    clsSyncFolder mySyncFoler = (clsSyncFolder)node.Tag;
                    // Plain string equality, so the match is exact and case-sensitive: "Inbox"
                    // does not match "inbox".
                    if (mySyncFoler.FolderPath == strFolderPath)
                    {
                        bolFound = true;
                        nodFound = node;
                    }
                }
            }
        }

        /// <summary>
        /// set a message to alert bubble
        /// </summary>
        public enum AlertUrls
        {
            HomePage,
            DownloadPage,
            BuyRenewal
        }

        /// <summary>
        /// Most-recently-used session list, created in frmMain_Load. It fills the mnuMRUSessions
        /// submenu and raises FileSelected when the user picks an entry; OpenScenario adds each
        /// opened file to it.
        /// </summary>
        clsMRU myMruList;


        /// <summary>
        /// Builds the controls, restores the saved window geometry, points the help provider at the
        /// .chm beside the executable and adapts the menus to the license. A registered pro license
        /// hides the upgrade item, an unregistered copy relabels it as buy-now, and every non-pro
        /// license disables open session, save session and batch file creation with captions that
        /// say why. mySyncTask is still null here; frmMain_Load loads it, so nothing in the
        /// constructor may touch the task.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // Only the handler is attached here; the timer runs only after frmMain_Shown sets a
            // one-second interval and enables it.
            myAutoUpdateTimer.Tick +=new EventHandler(myAutoUpdateTimer_Tick);


            // Set windows position
            clsFormTools.GeometryFromString(Properties.Settings.Default.GeometryFrmMain, this);

            // Every EnterMethod in this class is paired with a LeaveMethod in a finally block, so
            // the log's call nesting stays balanced even when the body throws.
            SiAuto.Main.EnterMethod(Level.Debug, "frmMain");
            try
            {
                // Setting help namespace
                string strHelpFile = Properties.Resources.SynchpsthelpengChm;
                // Joins the startup directory and the resource's file name with a backslash, e.g.
                // startup folder X and file name h.chm give X\h.chm.
                strHelpFile = string.Format("{0}\\{1}", Application.StartupPath, strHelpFile);
                // When the file is missing HelpNamespace stays unset and the form runs without a
                // help file; mnuHelp_ItemClick checks the same path again before opening it.
                if (File.Exists(strHelpFile))
                {
                    helpProvider1.HelpNamespace = strHelpFile;
                }
                #region Buy now / Upgrade menu
                // A registered pro license hides the upgrade item; a registered non-pro license
                // keeps the item with its designer caption.
                if (clsLicenseInformation.Registered)
                {
                    if (clsLicenseInformation.IsPro)
                    {
                        // Remove upgrade to PRO menu
                        mnuUpgradeToProfessional.Visibility = BarItemVisibility.Never;
                    }
                }
                else
                {
                    // Change buy now menu
                    mnuUpgradeToProfessional.Caption = Properties.Resources.BuyNowSynchPST;
                }
                // Applies to registered and unregistered copies alike: without pro, session files
                // and batch files are unavailable from the menu.
                if (!(clsLicenseInformation.IsPro))
                {
                    mnuOpenSession.Caption = Properties.Resources.OpenSessionOnlyInProfessionalEdition;
                    mnuOpenSession.Enabled = false;

                    mnuSaveSession.Caption = Properties.Resources.SaveSessionOnlyInProfessionalEdition;
                    mnuSaveSession.Enabled = false;

                    mnuCreateBatchFile.Caption = Properties.Resources.CreateBatchFileOnlyInProfessionalEdition;
                    mnuCreateBatchFile.Enabled = false;
                }
                #endregion
                // Fills the right status-bar cell once at start; mnuEnterLicense_ItemClick calls
                // it again after the license may have changed.
                ShowLicenseInFooter();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmMain");
            }
        }

        /// <summary>
        /// Starts the update check in the background once after the form was shown
        /// </summary>
        void myAutoUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Disabled before starting the worker so this becomes a one-shot. Without it the timer
            // would fire every second and call RunWorkerAsync on a worker that is still busy,
            // which throws InvalidOperationException.
            myAutoUpdateTimer.Enabled = false;
            // The worker's DoWork calls CheckForNewVersion(false), so the server is contacted only
            // when the last check is more than seven whole days old.
            bgworkerUpdateCheck.RunWorkerAsync();
        }

       
        /// <summary>
        /// Saves current scenario / sync task
        /// </summary>
        /// <param name="strSpoFileName">The file where object will be saved</param>
        /// <returns>whether object was saved or not</returns>
        public bool SaveScenario(string strSpoFileName)
        {
            // #################################
            // This is new since version 4, no XPO database anymore because it caused too many errors
			// Now I use a simple ini-file where the important information is saved.
            // #################################
            bool bolObjectSaved = false;
            // Writes the current pair of stores and the selected folders into an ini-style .spo
            // file that OpenScenario reads back. Returns true only after all keys were written; a
            // failed delete of an existing file returns false without writing anything.
            SiAuto.Main.EnterMethod(Level.Debug, "SaveScenario");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", strSpoFileName);
            try
            {
                // Stays true unless deleting an existing file fails.
                bool bolCanSave = true;
                // Deleting first means the written file holds only the keys written below, with
                // nothing left over from an earlier file of the same name.
                if (System.IO.File.Exists(strSpoFileName))
                {
                    try
                    {
                        File.Delete(strSpoFileName);
                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                        MessageBox.Show(Properties.Resources.ErrorDuringDeletionOfSessionFile);
                        // If deletion fails, nothing is written and false is returned, so
                        // mnuSaveSession_ItemClick reports no success.
                        bolCanSave = false;
                    }
                }
                if (bolCanSave)
                {

                    string strTemp = "";
                    string strLine = "";
                    string strFlag = "";
                    bool bolFlag = false;

                    // Save source
                    for (int intTabs = 0; intTabs < 2; intTabs++)
                    {
                        // Pass 0 writes the left side under the keys Source and SourceIsLocal,
                        // pass 1 the right side under Target and TargetIsLocal.
                        if (intTabs == 0)
                        {
                            // Tab source
                            strLine = "Source";
                            strFlag = "SourceIsLocal";

                            // For a local store the store id is saved, otherwise the file path;
                            // e.g. a local left store writes its store id as Source and "True" as
                            // SourceIsLocal. OpenScenario later treats a value ending in ".pst" as
                            // a file path.
                            bolFlag = mySyncTask.bolLeftIsLocal;
                            if (mySyncTask.bolLeftIsLocal)
                            {
                                strTemp = mySyncTask.strSourceStoreId;
                            }
                            else
                            {
                                strTemp = mySyncTask.strLeftPath;
                            }
                        }
                        else
                        {
                            // Tab target
                            strLine = "Target";
                            strFlag = "TargetIsLocal";

                            // Same choice for the right side: store id when local, file path
                            // otherwise.
                            bolFlag = mySyncTask.bolRightIsLocal;
                            if (mySyncTask.bolRightIsLocal)
                            {
                                strTemp = mySyncTask.strTargetStoreId;
                            }
                            else
                            {
                                strTemp = mySyncTask.strRightPath;
                            }
                        }

                        // Both keys go into the Files section; a second write of the same key in
                        // the same file would replace the value.
                        clsIni.WritePrivateProfileString("Files", strLine, strTemp, strSpoFileName);
                        // bool.ToString yields "True" or "False", which Convert.ToBoolean in
                        // OpenScenario parses back.
                        clsIni.WritePrivateProfileString("Files", strFlag, bolFlag.ToString(), strSpoFileName);
                    }

                    // Folders
                    string strFolders = mySyncTask.GetSelectedFolders();
                    // The task builds this string; OpenScenario drops one trailing "|" and splits
                    // the rest on "|", so folder paths are expected to be separated by "|".
                    clsIni.WritePrivateProfileString("Settings", "Folders", strFolders, strSpoFileName);

                    // Reached only when the delete step did not fail and all three writes returned
                    // without throwing.
                    bolObjectSaved = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SaveScenario");
            }
            // mnuSaveSession_ItemClick shows its success message only when this is true.
            return bolObjectSaved;
        }

        /// <summary>
        /// Shows the used license in the status bar
        /// </summary>
        private void ShowLicenseInFooter()
        {
            // Puts the license text in the right status-bar cell: user name and e-mail for a
            // registered copy, remaining trial days otherwise.
            SiAuto.Main.EnterMethod(Level.Debug, "ShowLicenseInFooter");
            try
            {
                #region License informations
                string strCaptionStatusStrip = "";
                if (clsLicenseInformation.Registered)
                {
                    strCaptionStatusStrip = string.Format(Properties.Resources.ThisCopyIsLicensedToX0X1,
                        clsLicenseInformation.Username,
                        clsLicenseInformation.UserEmailAddress);
                }
                else
                {
                    string strDays = Properties.Resources.Days;
                    // Singular only for exactly one day: DaysLeft 1 uses the Day resource, while 0
                    // or 5 use Days.
                    if (clsLicenseInformation.DaysLeft == 1)
                    {
                        strDays = Properties.Resources.Day;
                    }
                    strCaptionStatusStrip = string.Format(Properties.Resources.ThisCopyIsNotLicensedThereAreX0X1LeftForEv,
                        clsLicenseInformation.DaysLeft,
                        strDays);
                }
                // The caption is replaced each call, so calling this again after a license change
                // shows the new state.
                stbLicensedTo.Caption = strCaptionStatusStrip;
                #endregion
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowLicenseInFooter");
            }
        }


        private void frmMain_Load(object sender, EventArgs e)
        {
            // Order matters here: the task must be loaded before its events are wired, and the
            // events must be wired before Initialize and LoadScenario, because LoadScenario can
            // start a run straight from the command line and its progress has to reach the bars.
            // The splash screen is closed at the end whether or not initialisation worked.
            SiAuto.Main.EnterMethod(Level.Debug, "frmMain_Load");
            try
            {
                // Initialise MRU list
                myMruList = new clsMRU(@"Software\Zaldedor\SynchPST\Settings", mnuMRUSessions, 9);
                // Picking a menu entry goes through myMruList_FileSelected, which enforces the pro
                // license before opening the file.
                myMruList.FileSelected += new clsMRU.FileSelectedEventHandler(myMruList_FileSelected);

                // Plain version caption; OpenScenario later puts the session's file name in front
                // of it.
                this.Text = clsUtilities.ShowVersion();

                // Sets mySyncTask, which is null until this call; every line below dereferences
                // it.
                LoadDefaultSyncTask();

                // Initialise events
                mySyncTask.GlobalProgressHide += new clsSyncTask.GlobalProgressHideHandler(mySyncTask_GlobalProgressHide);
                // Each of these handlers only copies the reported value onto a control; none of
                // them keeps state of its own.
                mySyncTask.GlobalProgressMax += new clsSyncTask.GlobalProgressMaxHandler(mySyncTask_GlobalProgressMax);
                mySyncTask.GlobalProgressMin += new clsSyncTask.GlobalProgressMinHandler(mySyncTask_GlobalProgressMin);
                mySyncTask.GlobalProgressValue += new clsSyncTask.GlobalProgressValueHandler(mySyncTask_GlobalProgressValue);
                mySyncTask.HideProgressBar += new clsSyncTask.HideProgressBarHandler(mySyncTask_HideProgressBar);
                mySyncTask.ProgressCaption += new clsSyncTask.ProgressCaptionHandler(mySyncTask_ProgressCaption);
                mySyncTask.ProgressEndTime += new clsSyncTask.ProgressEndTimeHandler(mySyncTask_ProgressEndTime);
                mySyncTask.ProgressGesamt += new clsSyncTask.ProgressGesamtHandler(mySyncTask_ProgressGesamt);
                mySyncTask.ProgressMax += new clsSyncTask.ProgressMaxHandler(mySyncTask_ProgressMax);
                mySyncTask.ProgressMin += new clsSyncTask.ProgressMinHandler(mySyncTask_ProgressMin);
                mySyncTask.ProgressStartTime += new clsSyncTask.ProgressStartTimeHandler(mySyncTask_ProgressStartTime);
                mySyncTask.ProgressValue += new clsSyncTask.ProgressValueHandler(mySyncTask_ProgressValue);

                // Speed text comes from the task ready-made and is shown as is.
                mySyncTask.ProgressValueSpeed += new clsSyncTask.ProgressValueSpeedHandler(mySyncTask_ProgressValueSpeed);

                // ################
                // When loading in standalone mode the pro version calculates the automatic synchronization
                // ################	
                if (clsLicenseInformation.IsPro)
                {
                    // Schedules the first automatic run relative to the load time; without the
                    // interval option datNextSynchronization keeps its initial value.
                    CalculateNextSynchronization();
                }

                // ################
                // If we synchronize now we de-activate the autosync timer
                // ################	
                if (clsLicenseInformation.IsPro)
                {
                    // The first element is the executable path, so Length > 1 means at least one
                    // argument was given.
                    string[] args = Environment.GetCommandLineArgs();

                    // With arguments LoadScenario may run a synchronization right away; the timer
                    // stays off so no automatic run can start on top of it, and
                    // AfterSynchronization turns it back on for pro licenses.
                    if (args.Length > 1)
                    {
                        tmrAutomaticSynchronization.Enabled = false;
                    }
                    else
                    {
                        // Only pro licenses reach this; non-pro copies never enable the automatic
                        // timer here.
                        tmrAutomaticSynchronization.Enabled = true;
                    }
                }

                // ################
                // Hide progress bars
                // ################
                ProgressBarVisible(false);

                // Initialise
                bool bolToContinue = mySyncTask.Initialize();
                // When Initialize fails no scenario is loaded and the folder counter is not
                // updated, so the form stays with empty trees after the message.
                if (!bolToContinue)
                {
                    MessageBox.Show(string.Format("Error during initialitation! Last state: {0}", mySyncTask.State) + Environment.NewLine + "Please restart 'SynchPST for Outlook'.", "Problem during logging on Outlook", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    // Check start parameters
                    LoadScenario();
                    // Refreshes the footer counter after LoadScenario may have checked folders.
                    CountSelectedFolders();
                }

                // ################
                // Close splash screen (if shown)
                // ################	
                if (clsGlobal.bolSplashScreenShown)
                {
                    // LoadScenario closes the splash itself and clears the flag before starting a
                    // run, so this line closes it only when that did not happen.
                    clsGlobal.myFrmSplashScreen.Close();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmMain_Load");
            }
        }

        void myMruList_FileSelected(FileInfo file_info)
        {
            // Non-pro copies get a purchase question and return without opening anything; pro
            // copies open the file through OpenScenario, which also moves it up in the MRU list.
            SiAuto.Main.EnterMethod(Level.Debug, "frmMain.myMruList_FileSelected");
            try
            {
                if (!clsLicenseInformation.IsPro)
                {
                    DialogResult myResult = MessageBox.Show(Properties.Resources.YouCanOpenLastUsedSessionsOnlyInTheProfess
                   + Environment.NewLine + Properties.Resources.DoYouWantToBuyYourProfessionalUpgradeNow,
                   Properties.Resources.NotAvailableInHomeEdition,
                   MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question);

                    // Only Yes opens the purchase page; either way the method returns without
                    // loading the file.
                    if (myResult == DialogResult.Yes)
                    {
                        clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Upgrade);
                    }

                    return;

                }

                OpenScenario(file_info.FullName);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmMain.myMruList_FileSelected");
            }
        }

        void mySyncTask_ProgressValueSpeed(string strItemsPerSecond)
        {
            lblSpeed.Text = strItemsPerSecond;
        }

        /// <summary>
        /// Creates a new Sync Task or load it from Db
        /// </summary>
        private void LoadDefaultSyncTask()
        {
            // Fetches the task named "Default" from the default XPO session, or creates one and
            // saves it at once so the next lookup finds it. OpenScenario calls this again, so each
            // opened session starts from the stored default task.
            SiAuto.Main.EnterMethod(Level.Debug, "LoadDefaultSyncTask");
            try
            {
                // The "?" is filled with "Default", so only a task whose SyncTaskName equals that
                // string exactly matches.
                CriteriaOperator myCriterion = CriteriaOperator.Parse("[SyncTaskName] = ?", "Default");
                mySyncTask = XpoDefault.Session.FindObject<clsSyncTask>(myCriterion);
                if (mySyncTask == null)
                {
                    // Create new object if not found
                    mySyncTask = new clsSyncTask();
                    mySyncTask.Save();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "LoadDefaultSyncTask");
            }
        }

        /// <summary>
        /// Clamps only at the top: with Maximum 100, a value of 120 sets the position to 100, while
        /// a value below Minimum is passed on unchanged.
        /// </summary>
        void mySyncTask_ProgressValue(int intProgressValue)
        {
            if (intProgressValue <= prgProgress.Properties.Maximum)
            {
                prgProgress.Position = intProgressValue;
            }
            else
            {
                prgProgress.Position = prgProgress.Properties.Maximum;
            }
        }

        void mySyncTask_ProgressStartTime(DateTime datStart)
        {
            // Shown with cstrTimeFormat, so only the time of day appears, e.g. "09:41:07".
            lblStartTime.Text = String.Format(cstrTimeFormat, datStart);
        }

        void mySyncTask_ProgressMin(int intProgressMin)
        {
            // Bounds for the per-folder bar; the task sends them before its values, and
            // ProgressValue clamps against the Maximum set here.
            prgProgress.Properties.Minimum = intProgressMin;
        }

        void mySyncTask_ProgressMax(int intProgressMax)
        {
            prgProgress.Properties.Maximum = intProgressMax;
        }

        void mySyncTask_ProgressGesamt(string strProgressGesamt)
        {
            // Overall status text from the task, shown centred and cut with an ellipsis when too
            // long.
            lblGesamt.Text = strProgressGesamt;
        }

        void mySyncTask_ProgressEndTime(DateTime datEnd)
        {
            lblEndTime.Text = String.Format(cstrTimeFormat, datEnd);
        }

        void mySyncTask_ProgressCaption(string strCaption, bool bolSource)
        {
            // Bolsource obseleted
            grpProgress.Text = strCaption;
        }

        /// <summary>
        /// The event reports "hide", ProgressBarVisible expects "visible", hence the negation;
        /// hiding also resets the group caption to the idle text.
        /// </summary>
        void mySyncTask_HideProgressBar(bool bolHide)
        {
            ProgressBarVisible(!bolHide);
        }

        void mySyncTask_GlobalProgressValue(int intCounter)
        {
            // Out-of-range values are ignored, unlike ProgressValue which clamps: with Min 0 and
            // Max 10, a value of 11 leaves the bar where it was.
            if ((intCounter >= prgGlobal.Properties.Minimum) && (intCounter <= prgGlobal.Properties.Maximum))
            {
                prgGlobal.Position = intCounter;
            }
        }

        void mySyncTask_GlobalProgressMin(int intNumber)
        {
            // Bounds for the overall bar; the designer sets its step to 1 and shows its percentage
            // title.
            prgGlobal.Properties.Minimum = intNumber;
        }

        void mySyncTask_GlobalProgressMax(int intNumber)
        {
            prgGlobal.Properties.Maximum = intNumber;
        }

        void mySyncTask_GlobalProgressHide(bool bolHide)
        {
            // Hides or shows only the overall bar, independent of the per-folder bar and labels.
            prgGlobal.Visible = !bolHide;
        }

        /// <summary>
        /// Calculates the next synchronization if set in settings
        /// </summary>
        private void CalculateNextSynchronization()
        {
            // Moves datNextSynchronization only when the every-X-minutes option is on; otherwise
            // the old value stays, and the timer tick does not run anything in that case anyway.
            SiAuto.Main.EnterMethod(Level.Debug, "CalculateNextSynchronization");
            try
            {
                if (mySyncTask.ProSettingGeneralSynchronizeEveryX)
                {
                    int intMinutes = mySyncTask.ProSettingGeneralSynchronizeEveryXMinutes;
                    // Counted from now, e.g. 15 minutes at 10:00:00 gives 10:15:00; called after a
                    // run, the interval therefore starts at the run's end.
                    datNextSynchronization = System.DateTime.Now.AddMinutes(intMinutes);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CalculateNextSynchronization");
            }
        }

        /// <summary>
        /// This loads the scenario from start parameters
        /// </summary>
        private void LoadScenario()
        {
            // Handles the start parameters. With none, the last session is optionally shown with
            // folders read from the stored data. With parameters and a pro license, the
            // "/"-separated switches set task flags, a .spo file is found and opened, all folders
            // may be checked and a run starts when both stores got names. With parameters and no
            // pro license only a log line is written.
            SiAuto.Main.EnterMethod(Level.Debug, "LoadScenario");
            try
            {
                SiAuto.Main.LogMessage("Getting Start parameters");
                string strScenarioFile = "";
                string strCommandLine = clsUtilities.GetStartParameters();
                // The whole line is lowercased once, so switch tests are case-insensitive and the
                // scenario path handed to OpenScenario is lowercase as well.
                strCommandLine = strCommandLine.ToLower();
                if (strCommandLine == "")
                {
                    SiAuto.Main.LogMessage("Started with empty Command Line");

                    // User setting; when it is off, an empty command line leaves both trees empty.
                    if (Properties.Settings.Default.LoadLastSession)
                    {
                        SiAuto.Main.LogMessage("Last session will be loaded");
                        // null tells GetLastUsedFoldersAndCheckFolders to read the folder list
                        // from the stored data for the current store pair.
                        DisplayScenario(null);
                    }
                    
                }
                else
                {
                    SiAuto.Main.LogString("Command Line", strCommandLine);
                    if (clsLicenseInformation.IsPro)
                    {
                        SiAuto.Main.LogDebug("Is Pro");

                        // First check if we want to see settings
                        if (strCommandLine.Contains("settings"))
                        {
                            // Any "settings" anywhere in the line turns preview off first; a later
                            // "/preview" switch in the loop turns it on again.
                            mySyncTask.Preview = false;
                        }


                        string strUsername = System.Environment.UserName;
                        // Replaces the literal token %username% with the current Windows user
                        // name, e.g. "%username%\s.spo" becomes that user's name followed by
                        // "\s.spo".
                        strCommandLine = strCommandLine.Replace("%username%", strUsername);

                        // E.g. /settings "x.spo" /mode toright /quit splits into "", settings
                        // "x.spo" , "mode toright " and "quit"; the leading empty part matches no
                        // switch.
                        string[] strCommandLines = strCommandLine.Split('/');
                        string strSwitch;
                        for (int intParameterNumber = 0;
                            intParameterNumber < strCommandLines.Length;
                            intParameterNumber++)
                        {
                            strSwitch = strCommandLines[intParameterNumber];
                            strSwitch = strSwitch.ToLower();
                            if (strSwitch.StartsWith("settings"))
                            {
                                // Text after the word is trimmed and unquoted, e.g. settings
                                // "x.spo" gives x.spo; it becomes the scenario file only when it
                                // ends in "spo".
                                strSwitch = strSwitch.Substring("settings".Length);
                                strSwitch = strSwitch.Trim();
                                RemoveQuoteAtBeginningAndEnd(ref strSwitch);
                                if (strSwitch.EndsWith("spo"))
                                {
                                    strScenarioFile = strSwitch;
                                }
                            }
                            // Takes the word after "mode": "mode toright" gives "toright". Values
                            // other than toleft, toright and both leave SyncDirection unchanged.
                            if (strSwitch.StartsWith("mode"))
                            {
                                strSwitch = strSwitch.Substring("mode".Length);
                                strSwitch = strSwitch.Trim();
                                switch (strSwitch)
                                {
                                    case "toleft":
                                        mySyncTask.SyncDirection = clsSyncTask.eSyncDirection.ToLeft;
                                        break;
                                    case "toright":
                                        mySyncTask.SyncDirection = clsSyncTask.eSyncDirection.ToRight;
                                        break;
                                    case "both":
                                        mySyncTask.SyncDirection = clsSyncTask.eSyncDirection.TwoWay;
                                        break;
                                }
                            }
                            // Switches are matched by prefix, so "nologfile" counts as "nolog";
                            // the same holds for quit, hide, all and preview.
                            if (strSwitch.StartsWith("nolog"))
                            {
                                mySyncTask.AskForLogFileAfterSynchronization = false;
                            }
                            if (strSwitch.StartsWith("quit"))
                            {
                                mySyncTask.QuitAtEnd = true;
                            }
                            // Silent suppresses the message boxes in StartSync and the log
                            // question; minimizing makes FormatForm, run from Resize, hide the
                            // window behind the tray icon.
                            if (strSwitch.StartsWith("hide"))
                            {
                                mySyncTask.Silent = true;
                                WindowState = FormWindowState.Minimized;
                            }
                            // Read after the file is opened: all nodes of both trees get checked.
                            if (strSwitch.StartsWith("all"))
                            {
                                mySyncTask.SynchronizeAllFolders = true;
                            }
                            if (strSwitch.StartsWith("preview"))
                            {
                                mySyncTask.Preview = true;
                            }

                        }
                        // No "/settings" file: the whole command line is taken as a path, e.g.
                        // "x.spo" with quotes becomes x.spo. The preview state then comes from the
                        // saved ShowPreview setting and overrides any "/preview" switch.
                        if (strScenarioFile == "")
                        {
                            // Empty scenario file, so we expect a simple scenario in command line
                            strSwitch = strCommandLine;
                            RemoveQuoteAtBeginningAndEnd(ref strSwitch);
                            if (strSwitch.EndsWith("spo"))
                            {
                                strScenarioFile = strSwitch;
                            }

                            mySyncTask.Preview = Properties.Settings.Default.ShowPreview;
                        }

                        SiAuto.Main.LogString(Level.Debug, "strScenarioFile", strScenarioFile);
                        // Show is called from inside Load so the window appears before the store
                        // loading and a possible run; FormatForm lays the controls out first.
                        if (strScenarioFile != "")
                        {
                            FormatForm();
                            // Reflects the preview flag chosen above in the checkbox; a change
                            // raises chkPreview_CheckedChanged, which saves task and setting.
                            chkPreview.Checked = mySyncTask.Preview;

                            SiAuto.Main.LogDebug("Showing main form");
                            this.Show();

                            SiAuto.Main.LogDebug("Before open scenario");
                            // Replaces the task with the stored default and fills it from the
                            // file, so the flags set above must live on properties that survive
                            // that.
                            OpenScenario(strScenarioFile);

                            // #########################################
                            // If all is set, I check all folders in both trees. Of course, this 
                            // then can be problematic, because differences are possible. But it 
                            // really safes time most of the time!
                            // #########################################
                            if (mySyncTask.SynchronizeAllFolders)
                            {
                                // left
                                CheckAllNodes(trvSource, true, true);
                                // right
                                CheckAllNodes(trvTarget, false, true);
                            }

                            // A run starts only when OpenScenario filled both name boxes;
                            // StartSync still checks trees and folders and skips the run when
                            // something is missing.
                            if ((txtSourceName.Text != "") && (txtTargetName.Text != ""))
                            {
                                // Close splash screen (if shown)
                                if (clsGlobal.bolSplashScreenShown)
                                {
                                    clsGlobal.myFrmSplashScreen.Close();
                                    clsGlobal.bolSplashScreenShown = false;
                                }
                                // Direction is the one set by "/mode", or whatever the task held
                                // when no mode was given.
                                StartSync(mySyncTask.SyncDirection);
                            }
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogDebug("Is not Pro");
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "LoadScenario");
            }
        }

        /// <summary>
        /// Displays a scenario
        /// </summary>
        /// <param name="_SelectedFolders">List of folders</param>
        private void DisplayScenario(string[] _SelectedFolders)
        {
            // Loads both stores into the trees, which clears all checks. For pro licenses the
            // given folders, or the stored ones when the array is null, are checked again, and
            // folders new since the last run under checked parents are added. Non-pro copies only
            // see the trees.
            SiAuto.Main.EnterMethod(Level.Debug, "DisplayScenario");
            try
            {
                LoadOutlookFiles();
                // For standalone version with pro license a next step is necessary: Open files
                if (clsLicenseInformation.IsPro)
                {
                    SiAuto.Main.LogMessage("Last used folders are selected");
                    GetLastUsedFoldersAndCheckFolders(_SelectedFolders);

                    SiAuto.Main.LogMessage("Checking for new folders");
                    CheckForNewFolders();

                    CountSelectedFolders();
                }
                // Setting Checked raises CheckedChanged only when the value actually changes; that
                // handler saves the task and the ShowPreview setting.
                chkPreview.Checked = mySyncTask.Preview;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "DisplayScenario");
            }
        }

        /// <summary>
        /// Removes quote (") at beginning and end of a string (if exists)
        /// </summary>
        /// <param name="strDummy">Dummy string</param>
        private static void RemoveQuoteAtBeginningAndEnd(ref string strDummy)
        {
            // remove quote at the beginning (if exists)
            if (strDummy.StartsWith("\""))
            {
                // E.g. "x.spo" with quotes becomes x.spo. A quote on one side only is removed too,
                // and a lone quote character becomes an empty string because the end test then
                // sees "".
                strDummy = strDummy.Substring(1);
            }

            // remove quote at the end (if exists)
            if (strDummy.EndsWith("\""))
            {
                // Runs after the first step, so it looks at the already shortened string.
                strDummy = strDummy.Substring(0, strDummy.Length - 1);
            }
        }

        /// <summary>
        /// Opens a scenario file
        /// </summary>
        /// <param name="strScenarioFile">Path to file</param>
        private void OpenScenario(string strScenarioFile)
        {
            // Reads an .spo file into a freshly loaded default task, shows both stores with the
            // saved folders checked, puts the file name into the window caption and adds the file
            // to the MRU list. The wait cursor is restored in the finally block even when reading
            // or loading throws.
            SiAuto.Main.EnterMethod(Level.Debug, "OpenScenario");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", strScenarioFile);

            try
            {
                // Cursor to show we are busy!
                Cursor = Cursors.WaitCursor;

                // Delete existing sync job
                LoadDefaultSyncTask();

                #region Load ini file
                // ###################################
                // I now load the ini file from the file instead of doing some strange XPO stuff
                // ###################################

                // Source
                mySyncTask.strSourceStoreId = clsIni.GetIniFileString(strScenarioFile, "Files", "Source", "");
                // A value ending in ".pst" is a file path and becomes both the left path and the
                // display name; any other value is treated as a store id, and path and name keep
                // what the default task had. The test is case-sensitive, so ".PST" does not count
                // as a path.
                if (mySyncTask.strSourceStoreId.EndsWith(".pst"))
                {
                    mySyncTask.strLeftPath = mySyncTask.strSourceStoreId;
                    mySyncTask.strSourceName = mySyncTask.strSourceStoreId;
                }

                // Target
                mySyncTask.strTargetStoreId = clsIni.GetIniFileString(strScenarioFile, "Files", "Target", "");
                // Same rule for the right side: a ".pst" value fills the right path and the target
                // display name.
                if (mySyncTask.strTargetStoreId.EndsWith(".pst"))
                {
                    mySyncTask.strRightPath = mySyncTask.strTargetStoreId;
                    mySyncTask.strTargetName = mySyncTask.strTargetStoreId;
                }

                // Flags
                string strFlag = clsIni.GetIniFileString(strScenarioFile, "Files", "SourceIsLocal", "");
                // Convert.ToBoolean accepts "True" or "False" in any case; a missing key yields ""
                // and throws FormatException, which is logged while bolLeftIsLocal keeps its
                // previous value.
                try
                {
                    mySyncTask.bolLeftIsLocal = Convert.ToBoolean(strFlag);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                }
                strFlag = clsIni.GetIniFileString(strScenarioFile, "Files", "TargetIsLocal", "");
                try
                {
                    // Same parsing and fallback for the right side.
                    mySyncTask.bolRightIsLocal = Convert.ToBoolean(strFlag);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                }

                // Folders
                string strFolders = clsIni.GetIniFileString(strScenarioFile, "Settings", "Folders", "");
                // get rid of end |
                if (strFolders.EndsWith("|"))
                {
                    // E.g. "Inbox|Calendar|" becomes "Inbox|Calendar"; RemoveEmptyEntries below
                    // also drops empty parts, so an empty string gives an empty array.
                    strFolders = strFolders.Substring(0, strFolders.Length - 1);
                }
                string[] Delimiter = { "|" };

                string[] foldersSplit = strFolders.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                #endregion

                // Receives a non-null array, so the folders come from the file and not from the
                // stored data.
                DisplayScenario(foldersSplit);

                // Get file name for window caption
                var fi = new System.IO.FileInfo(strScenarioFile);
                // Name holds only the file name, e.g. a file in folder S called work.spo gives
                // "work.spo", which is put in front of the version caption.
                string strCaption = fi.Name;
                this.Text = string.Format("{0} - {1}", strCaption, clsUtilities.ShowVersion());

                // Add to MRU list
                myMruList.AddFile(fi.FullName);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "OpenScenario");
                // Restored after the log call so the wait cursor also ends when the body throws.
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Checks all nodes in a trvTreeList (left or right side)
        /// </summary>
        /// <param name="trvTreeList">the List</param>
        /// <param name="bolLeft">True for left side, false for right side</param>
        /// <param name="bolCheck">Whether we should check or uncheck</param>
        private void CheckAllNodes(TreeList trvTreeList, bool bolLeft, bool bolCheck)
        {
            // Sets only the first root node and lets CheckNode with children walk its subtree,
            // mirroring each node onto the other tree. An empty tree is left alone. The previous
            // state is passed as the opposite of the new one, so unchecking is handled as coming
            // from Checked.
            SiAuto.Main.EnterMethod(Level.Debug, "CheckAllNodes");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", trvTreeList, bolLeft, bolCheck);
            try
            {
                if (trvTreeList.Nodes.Count > 0)
                {
                    TreeListNode myListNode = trvTreeList.Nodes[0];
                    myListNode.Checked = bolCheck;
                    if (bolCheck)
                    {
                        CheckNode(myListNode, CheckState.Checked, CheckState.Unchecked, bolLeft, true);
                    }
                    else
                    {
                        CheckNode(myListNode, CheckState.Unchecked, CheckState.Checked, bolLeft, true);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckAllNodes");
            }
        }

        /// <summary>
        /// Checks for new folders that may be added.
        /// </summary>
        private void CheckForNewFolders()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckForNewFolders");
            try
            {
                // Looks up the stored data for the current source and target store ids.
                clsSyncDataStore myDataStore = clsHelpers.GetDataStore(mySyncTask.strSourceStoreId, mySyncTask.strTargetStoreId);

                // An unknown pair falls back to a new clsSyncDataStore, so the property read below
                // does not hit null.
                if (myDataStore == null)
                {
                    myDataStore = new clsSyncDataStore();
                }
                string strAllAvailableFoldersForSource = myDataStore.AllAvailableSourceFolders;
                // Only the folder string is needed; the reference is dropped right after the read.
                myDataStore = null;

                // Nothing is added when no list is stored, e.g. on the first run for a store pair.
                if (!(string.IsNullOrEmpty(strAllAvailableFoldersForSource)))
                {
                    string[] Delimiter = { "[sep]" };

                    // E.g. "Inbox[sep]Sent[sep]" gives Inbox and Sent; RemoveEmptyEntries drops
                    // the empty part after the last separator.
                    string[] foldersSplit = strAllAvailableFoldersForSource.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    List<string> AllAvailableFolders = new List<string>(foldersSplit.Length);
                    AllAvailableFolders.AddRange(foldersSplit);

                    // Source tree	

                    foreach (TreeListNode myChildNode in trvSource.Nodes)
                    {
                        // Both trees are compared against the same list of source folders.
                        ExamineNodeForNewChildFolders(AllAvailableFolders, myChildNode);
                    }

                    // Target tree
                    foreach (TreeListNode myChildNode in trvTarget.Nodes)
                    {
                        ExamineNodeForNewChildFolders(AllAvailableFolders, myChildNode);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckForNewFolders");
            }

        }

        /// <summary>
        /// Examines folders for new folders recurrting through all sub folders.
        /// </summary>
        /// <param name="lstAllFolders">List of known folders</param>
        /// <param name="myNode">The parent node to be checked</param>
        private void ExamineNodeForNewChildFolders(List<string> lstAllFolders, TreeListNode myNode)
        {

            // First check child nodes if we have to select some new folders
            if (myNode.Checked)
            {
                // Only direct children of a checked node are considered; a child whose path is
                // missing from the stored list is new and is checked with its whole subtree.
                for (TreeListNode myChildNode = myNode.FirstNode; myChildNode != null; myChildNode = myChildNode.NextNode)
                {
                    if (myChildNode.Tag is clsSyncFolder)
                    {
                        clsSyncFolder mySyncFolder = (clsSyncFolder)myChildNode.Tag;
                        string strFolderPath = mySyncFolder.FolderPath;
                        // List.Contains compares exactly and case-sensitively, like
                        // FindNestedNodeOperation.
                        if (!(lstAllFolders.Contains(strFolderPath)))
                        {
                            // If not in list, select this node
                            CheckNode(myChildNode, CheckState.Checked, CheckState.Unchecked, true, true);
                        }
                    }
                }
            }


            // Second recursively call child nodes
            if (myNode.HasChildren)
            {
                // Every node is visited whether checked or not, so new folders under a checked
                // node at any depth are found.
                foreach (TreeListNode myChildNode in myNode.Nodes)
                {
                    ExamineNodeForNewChildFolders(lstAllFolders, myChildNode);
                }
            }

        }
        /// <summary>
        /// Marks folders in search tree
        /// </summary>
        private void MarkFoldersInTree()
        {
            // Re-checks both trees from the stored folder list for the current store pair.
            SiAuto.Main.EnterMethod(Level.Debug, "MarkFoldersInTree");
            try
            {
                GetLastUsedFoldersAndCheckFolders(null);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "MarkFoldersInTree");
            }

        }

        /// <summary>
        /// Marks a folder in the target tree
        /// </summary>
        /// <param name="_SelectedFolders">List of folders</param>
        private void GetLastUsedFoldersAndCheckFolders(string[] _SelectedFolders)
        {
            // Unchecks the root nodes of both trees, then searches each selected path first in the
            // source tree and only if it is missing there in the target tree, and checks the node
            // found without its children. CheckNode mirrors onto the other tree, so a match in the
            // source also marks the target. Paths found in neither tree are skipped.
            SiAuto.Main.EnterMethod(Level.Debug, "GetLastUsedFoldersAndCheckFolders");
            try
            {
                // clear list
                UnCheckAllNodes(trvSource);
                UnCheckAllNodes(trvTarget);

                // Get all selected folders
                string strAllSelectedFolders = "";
                // Get last source and target
                string strSourceFile = mySyncTask.strSourceStoreId;
                string strTargetFile = mySyncTask.strTargetStoreId;

                // If we have an empty list, get folders for source and target from database
                if (_SelectedFolders == null)
                {
                    // Only used when no list was passed; reads the list stored for the current
                    // store ids.
                    clsSyncDataStore myDataStore = clsHelpers.GetDataStore(strSourceFile, strTargetFile);

                    if (myDataStore == null)
                    {
                        myDataStore = new clsSyncDataStore();
                    }
                    strAllSelectedFolders = myDataStore.LastSelectedFolders;
                    string[] Delimiter = { "|" };

                    // E.g. "Inbox|Inbox\Sub" gives two entries; empty parts are dropped.
                    _SelectedFolders = strAllSelectedFolders.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                }

                // Walk through list of SELECTED folders
                for (int intCounter = 0; intCounter < _SelectedFolders.Length; intCounter++)
                {
                    // Get selected folder
                    string strFolderPath = _SelectedFolders[intCounter];

                    // FIND node at sourceTreeList

                    FindNestedNodeOperation op = new FindNestedNodeOperation(strFolderPath);
                    // Walks the source tree's nodes with the operation, which keeps the last node
                    // whose FolderPath matches.
                    trvSource.NodesIterator.DoLocalOperation(op, trvSource.Nodes);
                    if (op.bolFound)
                    {
                        // Node at left found
                        CheckNode(op.nodFound, CheckState.Checked, CheckState.Unchecked, true, false);
                    }
                    else
                    {
                        // FIND node at targetTreeList

                        trvTarget.NodesIterator.DoLocalOperation(op, trvTarget.Nodes);
                        // bolFound is still false from the source walk, so a true value here means
                        // the target tree matched.
                        if (op.bolFound)
                        {
                            // Node at right found
                            CheckNode(op.nodFound, CheckState.Checked, CheckState.Unchecked, false, false);
                        }
                    }
                }

                // Updates the footer after all checks; CheckNode has already recounted after each
                // node.
                CountSelectedFolders();

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetLastUsedFolders");
            }

        }

        /// <summary>
        /// Loads the configures Outlook profile and shows this in the two trees
        /// </summary>
        private void LoadOutlookFiles()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "LoadOutlookFiles");
            try
            {
                // DoEvents right after setting the cursor lets the wait cursor show before the
                // store loading blocks the UI thread.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();

                // The task loads both stores; the two calls below then fill the left and the right
                // tree.
                mySyncTask.LoadOutlookFiles();
                ShowDataStoreContent(true);
                ShowDataStoreContent(false);

                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "LoadOutlookFiles");
            }
        }

        /// <summary>
        /// Closing event
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the window geometry and the folder selection; any exception is shown in a
            // message box and closing goes on, since e.Cancel is never set. The task is disposed
            // outside the try, so this happens even when saving failed.
            try
            {
                // Save form's size and position
                Properties.Settings.Default.GeometryFrmMain = clsFormTools.GeometryToString(this);
                Properties.Settings.Default.Save();

                // Save the selected folders
                if (mySyncTask != null)
                {
                    mySyncTask.SaveSelectedFolders();
                }

                SiAuto.Main.LogMessage("Closing Main screen");


            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            if (mySyncTask != null)
            {
                mySyncTask.Dispose();
            }
        }

        /// <summary>
        /// Selects source PST file
        /// </summary>
        private void btnSearchSource_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnSearchSource_Click");
            try
            {
                SiAuto.Main.LogMessage("Selecting Source store");
                // true selects the left (source) side.
                OpenDataStore(true);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnSearchSource_Click");
            }

        }

        /// <summary>
        /// Opens a PST file
        /// </summary>
        private void OpenDataStore(bool BolLeft)
        {
            // Lets the task ask the user for a store. On success the side's tree is rebuilt; on a
            // failure without a final message, which is treated as a cancel, that side's name box
            // and tree are cleared; on a failure after a message the side is left as it was.
            SiAuto.Main.EnterMethod(Level.Debug, "OpenDataStore");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", BolLeft);
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // Closes any hint bubble, which may point at the button just clicked.
                myToolTipController.HideHint();

                bool bolFinalMessageShown = false;
                if (mySyncTask.SelectDataStore(BolLeft, ref bolFinalMessageShown))
                {
                    // Repaints before the tree is built, so the closed dialog does not leave an
                    // unpainted area during the long load.
                    this.Refresh();
                    ShowDataStoreContent(BolLeft);
                }
                else
                {
                    if (!(bolFinalMessageShown))
                    {
                        // No result, because cancelled
                        this.Refresh();
                        if (BolLeft)
                        {
                            txtSourceName.Text = "";
                            trvSource.ClearNodes();
                        }
                        else
                        {
                            txtTargetName.Text = "";
                            trvTarget.ClearNodes();
                        }
                    }
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "OpenDataStore");
            }
        }

        /// <summary>
        /// Shows PST content in TreeView
        /// </summary>
        /// <param name="bolLeft">True for left side, false for right side</param>
        public void ShowDataStoreContent(bool bolLeft)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "ShowDataStoreContent");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", bolLeft);
            try
            {

                if (mySyncTask.GetAllFolders(bolLeft))
                {
                    TreeList myTreeListControl;
                    Redemption.TxStoreKind myStoreKind;
                    string strPath;
                    if (bolLeft == true)
                    {
                        // Display name the task holds for the left store.
                        txtSourceName.Text = mySyncTask.strSourceName;
                        myTreeListControl = trvSource;

                        myStoreKind = mySyncTask.LeftStoreKind;
                        strPath = mySyncTask.strLeftPath;
                    }
                    else
                    {
                        txtTargetName.Text = mySyncTask.strTargetName;
                        myTreeListControl = trvTarget;
                        myStoreKind = mySyncTask.RightStoreKind;
                        strPath = mySyncTask.strRightPath;
                    }

                    // The task builds the nodes into this tree and tags them with clsSyncFolder
                    // objects, which CheckNode and the bold logic rely on.
                    mySyncTask.ShowFoldersInTree(ref myTreeListControl, bolLeft);

                    // #########################################################
                    // Store last right and left folder path for SPO file
                    // #########################################################
                    if (bolLeft)
                    {
                        // For PST stores, ANSI or Unicode, the file path is remembered; for any
                        // other store kind the store id.
                        if ((myStoreKind == Redemption.TxStoreKind.skPstAnsi) || (myStoreKind == Redemption.TxStoreKind.skPstUnicode))
                        {
                            Properties.Settings.Default.LeftFolderPath = strPath;
                        }
                        else
                        {
                            Properties.Settings.Default.LeftFolderPath = mySyncTask.strSourceStoreId;
                        }
                    }
                    else
                    {
                        if ((myStoreKind == Redemption.TxStoreKind.skPstAnsi) || (myStoreKind == Redemption.TxStoreKind.skPstUnicode))
                        {
                            Properties.Settings.Default.RightFolderPath = strPath;
                        }
                        else
                        {
                            Properties.Settings.Default.RightFolderPath = mySyncTask.strTargetStoreId;
                        }
                    }


                    // let's uncheck all the boxes
                    UnCheckAllNodes(myTreeListControl);

                    // Only PST stores are added to the list of last used PST files.
                    switch (myStoreKind)
                    {
                        case Redemption.TxStoreKind.skPstAnsi:
                        case Redemption.TxStoreKind.skPstUnicode:
                            // PST file store
                            StoreLastUsedPstFile(strPath);
                            break;
                    }

                    // Clears Bold and the checks under every bold root node in both trees.
                    UnCheckAllFolders();
                    // A new empty dictionary drops every selected folder on both sides.
                    mySyncTask.ToDoFolders = new Dictionary<string, clsSyncFolder>();
                    // Shows the count, now zero, in the footer.
                    CountSelectedFolders();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowDataStoreContent");
            }

        }

        /// <summary>
        /// Unchecks all folders in both trees
        /// </summary>
        private void UnCheckAllFolders()
        {
            // Iterates only the root nodes of both trees, since looping over a Nodes collection
            // does not descend. Each bold root is unchecked and unbolded together with its whole
            // subtree; subtrees under roots that are not bold are left as they are.
            SiAuto.Main.EnterMethod(Level.Debug, "UnCheckAllFolders");
            SiAuto.Main.LogArray(Level.Debug, "Parameters");
            try
            {
                // Both collections go into one list so a single loop handles both trees.
                List<TreeListNodes> TreeListNodesList = new List<TreeListNodes>();
                TreeListNodesList.Add(trvSource.Nodes);
                TreeListNodesList.Add(trvTarget.Nodes);


                foreach (TreeListNodes myTreeListNodes in TreeListNodesList)
                {
                    foreach (TreeListNode myListNode in myTreeListNodes)
                    {
                        if (myListNode.Tag is clsSyncFolder)
                        {
                            clsSyncFolder mySyncFolder = (clsSyncFolder)myListNode.Tag;
                            if (mySyncFolder.Bold)
                            {
                                // Arguments: mark unchecked, Bold false, and apply to every
                                // descendant as well.
                                MakeNodeFat(true, myListNode, false, true);
                            }
                        }
                    }
                }

                TreeListNodesList.Clear();
                TreeListNodesList = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "UnCheckAllFolders");
            }

        }

        /// <summary>
        /// Stores last used PST path in settings so we can show it easily to user
        /// </summary>
        /// <param name="strPstPath">Path to PST file</param>
        private void StoreLastUsedPstFile(string strPstPath)
        {
            // Appends the path to the saved "|"-separated list unless an identical string is
            // already there, e.g. "a.pst|b.pst" plus c.pst gives "a.pst|b.pst|c.pst". Settings are
            // saved only when the list changed.
            SiAuto.Main.EnterMethod(Level.Debug, "StoreLastUsedPstFile");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", strPstPath);
            try
            {
                List<string> lstPstFiles = clsUtilities.GetSavedPstPaths();
                // Contains is exact and case-sensitive, so the same file spelled in another case
                // is stored twice.
                if (!(lstPstFiles.Contains(strPstPath)))
                {
                    lstPstFiles.Add(strPstPath);
                    string[] strArray = lstPstFiles.ToArray();
                    string strText = string.Join("|", strArray);
                    Properties.Settings.Default.LastUsedPstFiles = strText;
                    Properties.Settings.Default.Save();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "StoreLastUsedPstFile");
            }

        }

        /// <summary>
        /// Sets checkboxes in tree to unchecked state
        /// </summary>
        /// <param name="trvTree">The TreeList that should be unchecked</param>
        private void UnCheckAllNodes(TreeList trvTree)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "UnCheckAllNodes");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", trvTree);
            try
            {

                foreach (TreeListNode myListNode in trvTree.Nodes)
                {
                    myListNode.Checked = false;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "UnCheckAllNodes");
            }

        }
        /// <summary>
        /// Opens a destination PST file
        /// </summary>
        private void btnSearchTarget_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnSearchTarget_Click");
            try
            {
                SiAuto.Main.LogMessage("Selecting Target store");
                // false selects the right (target) side.
                OpenDataStore(false);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnSearchTarget_Click");
            }

        }

        /// <summary>
        /// Triggered once a node is checked before execution so we can decide what to do.
        /// </summary>
        private void trvTree_BeforeCheckNode(object sender, CheckNodeEventArgs e, bool bolLeft)
        {
            // Runs before the tree applies a user's checkbox click, so the state can be adjusted
            // and applied through CheckNode with all children. If the control proposes
            // Indeterminate, the node becomes Unchecked when it was Checked and Checked otherwise.
            // A click on a root node also checks or unchecks the whole other tree.
            SiAuto.Main.EnterMethod(Level.Debug, "trvTree_BeforeCheckNode");
            try
            {
                if (e.State == CheckState.Indeterminate)
                    e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;

                // Processes the clicked node with its subtree, including mirroring onto the other
                // tree and updating parents.
                CheckNode(e.Node, e.State, e.PrevState, bolLeft, true);

                // If this is a root node select or deselect all folders in 
                // other list
                if (e.Node.ParentNode == null)
                {
                    // Indeterminate was replaced above, so the state here is Checked or Unchecked.
                    bool bolCheck = (e.State == CheckState.Checked);
                    if (bolLeft)
                    {
                        // A root on the left drives the whole right tree and the other way round.
                        CheckAllNodes(trvTarget, false, bolCheck);
                    }
                    else
                    {
                        CheckAllNodes(trvSource, true, bolCheck);
                    }
                }



            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "trvTree_BeforeCheckNode");
            }

        }

        /// <summary>
        /// Processes a node and decides what to do with it
        /// </summary>
        /// <param name="myListNode">The node to be checked</param>
        /// <param name="myCheckState">The state of the node (new)</param>
        /// <param name="myPrevCheckState">The state of the node (previous)</param>
        /// <param name="bolLeft">true for left list, false for right</param>
        /// <param name="bolWithChildren">True if child nodes have to be processed as well</param>
        private void CheckNode(TreeListNode myListNode, CheckState myCheckState,
            CheckState myPrevCheckState, bool bolLeft, bool bolWithChildren)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckNode");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", myListNode, myCheckState, bolLeft, bolWithChildren);
            try
            {
                string strKey = string.Empty;
                // Precondition: every node passed here carries a clsSyncFolder in Tag.
                clsSyncFolder mySyncFolder = (clsSyncFolder)myListNode.Tag;
                if (myListNode.ParentNode != null)
                {
                    strKey = mySyncFolder.FolderPath;
                }
                else
                {
                    strKey = "%root%";
                }

                bool bolBold = false;
                bool bolOnlyBold = false;

                switch (myCheckState)
                {
                    case CheckState.Checked:
                        {
                            // folder is selected
                            if (!mySyncTask.ToDoFolders.ContainsKey(strKey))
                            {
                                mySyncTask.ToDoFolders.Add(strKey, mySyncFolder);
                            }
                            bolBold = true;
                            bolOnlyBold = true;
                            // Sets only this node's Bold flag; children are handled by the
                            // recursion below.
                            MakeNodeFat(false, myListNode, bolBold, false);
                            myListNode.CheckState = CheckState.Checked;
                            break;
                        }
                    default:
                        {
                            // folder is not selected                     
                            mySyncTask.ToDoFolders.Remove(strKey);
                            // Removing a key that is not present is a no-op, so unchecking an
                            // unselected folder is harmless.
                            MakeNodeFat(false, myListNode, bolBold, false);
                            myListNode.CheckState = CheckState.Unchecked;
                            if (myPrevCheckState == CheckState.Checked)
                            {
                                bolOnlyBold = true;
                            }
                            break;
                        }
                }


                // do the other list selected / deselected
                CheckNodeOnOtherSide(bolLeft, (clsSyncFolder)myListNode.Tag, bolBold, false, myPrevCheckState);

                // and make parent nodes bold / unbold if necessary
                MakeParentNodesFat(myListNode, bolOnlyBold);

                // Each child runs the full CheckNode, including its mirror, parent update and
                // recount, so the work grows with the size of the subtree.
                if (bolWithChildren)
                {
                    for (TreeListNode myTreeListNode = myListNode.FirstNode; myTreeListNode != null; myTreeListNode = myTreeListNode.NextNode)
                    {
                        CheckNode(myTreeListNode, myCheckState, myPrevCheckState, bolLeft, bolWithChildren);
                    }

                }

                // Recounted after every node, so the footer is right whichever level of the
                // recursion ends last.
                CountSelectedFolders();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckNode");
            }

        }

        /// <summary>
        /// Creates the same folder on the the target PST side
        /// </summary>
        /// <param name="LeftSide">true if left list, false for right</param>
        /// <param name="mySyncFolder">reference folder</param>
        /// <param name="bolBold">Bold or not</param>
        /// <param name="WithChildren">Process child folders</param>
        /// <param name="PreviousCheckState">Previous Check State</param>
        private void CheckNodeOnOtherSide(bool LeftSide, clsSyncFolder mySyncFolder, bool bolBold, bool WithChildren, CheckState PreviousCheckState)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckNodeOnOtherSide");
            // Precondition: mySyncFolder is not null, since FolderPath is read for the log before
            // anything else.
            SiAuto.Main.LogArray(Level.Debug, "Parameters", LeftSide, mySyncFolder.FolderPath, bolBold, WithChildren);
            try
            {
                // true (left side) targets trvTarget, false targets trvSource.
                TreeList myTreeList = trvSource;
                if (LeftSide)
                {
                    myTreeList = trvTarget;
                }
                // Check if we have any nodes...
                if (myTreeList.Nodes.Count > 0)
                {
                    TreeListNode myTreeListNode;
                    // First find folder
                    if (mySyncFolder.FolderName == "%root%")
                    {
                        // The root stands for the whole store, so it is matched by position: the
                        // first root node of the other tree.
                        myTreeListNode = myTreeList.Nodes.FirstNode;
                    }
                    else
                    {
                        // The task's search locates the matching folder in the other tree; a null
                        // result leaves the other tree untouched.
                        myTreeListNode = clsSyncTask.FindNode(ref myTreeList, mySyncFolder, true);
                    }

                    // If we found node at other location...
                    if (myTreeListNode != null)
                    {
                        // Checked when the calling side became bold, unchecked otherwise.
                        if (bolBold)
                        {
                            myTreeListNode.CheckState = CheckState.Checked;
                        }
                        else
                        {
                            myTreeListNode.CheckState = CheckState.Unchecked;
                        }
                        MakeNodeFat(false, myTreeListNode, bolBold, false);
                        // Parents on the other side get the same bold or indeterminate treatment
                        // as on the calling side.
                        MakeParentNodesFat(myTreeListNode, bolBold);

                        // Recurse through the child nodes if necessary
                        if (WithChildren)
                        {
                            // Reached only when WithChildren is true; CheckNode always passes
                            // false, so the subtree is mirrored through CheckNode's own recursion
                            // instead.
                            for (TreeListNode myTreeListChildNode = myTreeListNode.FirstNode; myTreeListChildNode != null; myTreeListChildNode = myTreeListChildNode.NextNode)
                            {
                                CheckNode(myTreeListChildNode, myTreeListNode.CheckState, PreviousCheckState, LeftSide, WithChildren);
                            }
                        }
                    }
                }

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckNodeOnOtherSide");
            }

        }

        /// <summary>
        /// Checks if other children nodes are bold
        /// </summary>
        /// <param name="myListNode"></param>
        /// <param name="bolBold"></param>
        /// <returns></returns>
        private bool AreOtherChildrenNodesBold(TreeListNode myListNode, bool bolBold)
        {
            // Scans only the direct children and stops at the first one whose Bold flag equals
            // bolBold; children without a clsSyncFolder tag are ignored. With children Bold false,
            // true, false and bolBold true, it stops at the second and returns true; a node
            // without children returns false.
            bool retVal = false;
            for (TreeListNode myTreeListChildNode = myListNode.FirstNode; myTreeListChildNode != null && retVal == false; myTreeListChildNode = myTreeListChildNode.NextNode)
            {
                if (myTreeListChildNode.Tag is clsSyncFolder)
                {
                    clsSyncFolder mySyncFolder = (clsSyncFolder)myTreeListChildNode.Tag;
                    if (mySyncFolder.Bold == bolBold)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// This method examines parent nodes and marks them as bold or not bold
        /// </summary>
        /// <param name="myListNode">Node to be examined</param>
        /// <param name="bolBold">true for bold</param>
        private void MakeParentNodesFat(TreeListNode myListNode, bool bolBold)
        {
            // Walks up from the node. A parent that is itself Checked stays as is and ends the
            // walk. Otherwise it becomes bold and Indeterminate when any direct child is bold, or
            // plain and Unchecked when none is, and the same test runs for its parent. E.g. an
            // unchecked Inbox with a bold child shows bold and indeterminate; once that child is
            // unbolded Inbox turns plain and unchecked.
            TreeListNode myTreeListNodeParent = myListNode.ParentNode;
            if (myTreeListNodeParent != null)
            {

                // A checked parent keeps its state, so checking a child never downgrades a fully
                // checked parent.
                if (!(myTreeListNodeParent.CheckState == CheckState.Checked))
                {

                    // check if any children nodes are bold
                    if (AreOtherChildrenNodesBold(myTreeListNodeParent, true))
                    {
                        // The grandparent's test reads Bold flags, not check states, so doing the
                        // recursion before this parent's state is set still sees the right data.
                        MakeNodeFat(false, myTreeListNodeParent, true, false);
                        // make recirsive call on parent nodes
                        MakeParentNodesFat(myTreeListNodeParent, true);
                        myTreeListNodeParent.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        // No bold child left: the parent loses Bold and its check, and the walk
                        // continues upwards.
                        MakeNodeFat(false, myTreeListNodeParent, false, false);
                        MakeParentNodesFat(myTreeListNodeParent, false);
                        myTreeListNodeParent.CheckState = CheckState.Unchecked;
                    }

                }
            }
        }

        /// <summary>
        /// Makes a node bold or not bold
        /// </summary>
        /// <param name="bolMarkUnCheck">markes node as unckeched if true</param>
        /// <param name="myListNode">the node to be marked</param>
        /// <param name="bolBold">true for bold</param>
        /// <param name="bolProcessChildNodes">true if also apply to the child nodes</param>
        private void MakeNodeFat(bool bolMarkUnCheck, TreeListNode myListNode, bool bolBold, bool bolProcessChildNodes)
        {
            // Nodes whose Tag is not a clsSyncFolder are skipped together with their whole
            // subtree. The Bold flag is what trvTree_NodeCellStyle reads at the next repaint.
            if (myListNode.Tag is clsSyncFolder)
            {
                clsSyncFolder mySyncFolder = (clsSyncFolder)myListNode.Tag;
                mySyncFolder.Bold = bolBold;
                if (bolMarkUnCheck)
                {
                    // Only when asked; CheckNode and the parent logic set check states themselves
                    // and pass false.
                    myListNode.CheckState = CheckState.Unchecked;
                }
                // Process child nodes
                if (bolProcessChildNodes)
                {
                    // Recursion passes the same arguments down, so the whole subtree ends with the
                    // same Bold value.
                    for (TreeListNode myTreeListNode = myListNode.FirstNode; myTreeListNode != null; myTreeListNode = myTreeListNode.NextNode)
                    {
                        MakeNodeFat(bolMarkUnCheck, myTreeListNode, bolBold, bolProcessChildNodes);
                    }

                }

            }
        }

        /// <summary>
        /// Cell style hadler to check if nodes are bold or not
        /// </summary>
        private void trvTree_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Decides the font from the folder's Bold flag, not from the check state, so
            // indeterminate parents are drawn bold too; other cells keep the default appearance
            // font.
            if (e.Node.Tag is clsSyncFolder)
            {
                clsSyncFolder mySyncFolder = (clsSyncFolder)e.Node.Tag;
                if (mySyncFolder.Bold)
                {
                    // The bold Font is built on the first paint of a bold cell and kept. The cell
                    // style handler runs per cell and per repaint.
                    e.Appearance.Font = fntBold ?? (fntBold = new System.Drawing.Font(e.Appearance.Font,
                        FontStyle.Bold));
                }
            }
        }

        /// <summary>
        /// Check before node is checked
        /// </summary>
        /// <param name="sender">caller</param>
        /// <param name="e">Event arguments</param>
        private void trvTarget_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // false marks the right (target) tree.
            trvTree_BeforeCheckNode(sender, e, false);
        }

        /// <summary>
        /// Check before node is checked
        /// </summary>
        /// <param name="sender">caller</param>
        /// <param name="e">Event arguments</param>
        private void trvSource_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // true marks the left (source) tree.
            trvTree_BeforeCheckNode(sender, e, true);
        }

        /// <summary>
        /// Counts number of selected foldes and displays this in footer
        /// </summary>
        private void CountSelectedFolders()
        {

            SiAuto.Main.EnterMethod(Level.Debug, "CountSelectedFolders");
            SiAuto.Main.LogArray(Level.Debug, "Parameters");
            try
            {

                string strPlural = Properties.Resources.Folder;

                // Count 1 uses the Folder resource; 0 or 3 use Folders.
                if (mySyncTask.ToDoFolders.Count != 1)
                {
                    strPlural = Properties.Resources.Folders;
                }

                // number of folders
                string strText = string.Format(Properties.Resources.X0X1Selected, mySyncTask.ToDoFolders.Count, strPlural);

                lblFolderCounter.Text = strText;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CountSelectedFolders");
            }

        }

        /// <summary>
        /// Synchronize to right button klicked
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            // One-way run from left to right; F5 starts the same.
            StartSync(clsSyncTask.eSyncDirection.ToRight);
        }

        /// <summary>
        /// Starts synchronization
        /// </summary>
        private void StartSync(clsSyncTask.eSyncDirection eSyncDirection)
        {
            // Checks in order that a source is loaded, a target is loaded and at least one folder
            // is selected; the first failure shows a message unless Silent, writes a log line and
            // skips the run. Otherwise it saves the selection, prepares the form, runs the task
            // synchronously on this thread and restores the form. bolRunning is true during the
            // call, which keeps frmMain_Activated from re-arming the hint timer.
            SiAuto.Main.EnterMethod(Level.Debug, "StartSync");
            try
            {
                // Set before the checks, so it is also true for the short time a run is being
                // refused.
                mySyncTask.bolRunning = true;
                bool bolToDo = true;


                // A store counts as loaded only when its name box is filled and its tree has at
                // least one node.
                if ((txtSourceName.Text == string.Empty) || (trvSource.Nodes.Count == 0))
                {

                    if (!mySyncTask.Silent)
                    {
                        MessageBox.Show(Properties.Resources.PleaseSelectSourceFile);
                    }
                    SiAuto.Main.LogMessage("No Source File selected");
                    bolToDo = false;
                }
                // Each later check runs only while no earlier one failed, so at most one message
                // is shown.
                if (bolToDo)
                {
                    if ((txtTargetName.Text == string.Empty) || (trvTarget.Nodes.Count == 0))
                    {

                        if (!mySyncTask.Silent)
                        {
                            MessageBox.Show(Properties.Resources.PleaseSelectTargetFile);
                        }
                        SiAuto.Main.LogMessage("No Target File selected");
                        bolToDo = false;
                    }

                }

                // The count includes the "%root%" entry, so a checked root alone is enough to
                // pass.
                if (bolToDo)
                {
                    // Folders selected
                    if (mySyncTask.ToDoFolders.Count == 0)
                    {
                        if (!mySyncTask.Silent)
                        {
                            MessageBox.Show(Properties.Resources.PleaseSelectFolders);
                        }
                        SiAuto.Main.LogMessage("No Folders selected");
                        bolToDo = false;
                    }

                }


                if (bolToDo)
                {
                    // Gives the task a reference to this form before it runs.
                    mySyncTask.frmParent = this;
                    // The argument decides the direction for this run and is stored on the task.
                    mySyncTask.SyncDirection = eSyncDirection;

                    // Saves the current selection before running.
                    mySyncTask.SaveSelectedFolders();
                    PrepareSynchronization();

                    // Blocking call; the lines below run only after the task returns.
                    mySyncTask.StartSynchronization();

                    // Always called after a run, whatever its outcome.
                    AfterSynchronization();
                }
                else
                {
                    SiAuto.Main.LogMessage("Synchronization not started");
                }
                mySyncTask.bolRunning = false;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SyncToRight");
            }

        }

        /// <summary>
        /// Process after synchronization
        /// </summary>
        private void AfterSynchronization()
        {
            // Always hides the progress bars and the cancel button, restores the cursor and
            // re-enables the controls. After a run without error it re-checks the folders, saves
            // the available-folder list and the task unless the run was cancelled, reschedules,
            // sets the status text, may ask about the log and may close the form. After an error
            // it only reschedules. The automatic timer ends up enabled exactly for pro licenses.
            SiAuto.Main.EnterMethod(Level.Debug, "AfterSynchronization");
            try
            {
                ProgressBarVisible(false);

                btnCancel.Visible = false;
                Cursor = Cursors.Default;
                EnableFormElements(true);
                if (!(mySyncTask.bolError))
                {
                    // Re-checks both trees from the folder list stored for the current store pair.
                    MarkFoldersInTree();
                    CountSelectedFolders();

                    if (!(mySyncTask.bolCancel))
                    {
                        // ##############################################
                        // Save the folders that are found in the tree as the new default and store folder pair
                        // ##############################################
                        mySyncTask.SaveAllAvailableFolders();
                        // Only failures of the task save are caught here and logged; the run still
                        // counts as finished.
                        try
                        {
                            bool bolSaveTask = false;
                            // E.g. started with "/settings x.spo", the stored default task is not
                            // saved, so a scenario run from the command line leaves it unchanged.
                            string strParameters = clsUtilities.GetStartParameters();
                            if (string.IsNullOrEmpty(strParameters))
                            {
                                bolSaveTask = true;
                            }
                            else
                            {
                                if (!(strParameters.ToLower().Contains("settings")))
                                {
                                    bolSaveTask = true;
                                }
                            }

                            if (bolSaveTask)
                            {
                                // Persists the task so its settings are there at the next start.
                                mySyncTask.Save();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            SiAuto.Main.LogException(ex);
                        }

                    }

                    // ###############################
                    // If pro version, restart automatic synchronization periodically
                    // ###############################
                    CalculateNextSynchronization();
                    // Called again after the rescheduling so the idle caption shows the new
                    // next-run time; the call at the top still showed the old one.
                    ProgressBarVisible(false);
                    // Non-pro copies leave the automatic timer off.
                    if (clsLicenseInformation.IsPro)
                    {
                        tmrAutomaticSynchronization.Enabled = true;
                    }


                    string strCaption = "";
                    if (!(mySyncTask.bolCancel))
                    {
                        strCaption = Properties.Resources.SynchronizationWasSuccessful;
                    }
                    else
                    {
                        strCaption = Properties.Resources.SynchronizationWasCancelled;
                    }

                    // Left-hand status-bar cell; PrepareSynchronization cleared it before the run.
                    stbSuccess.Caption = strCaption;
                    // Log question only when the task asks for it and the run is not silent;
                    // AskForLog also skips a cancelled run.
                    if (mySyncTask.AskForLogFileAfterSynchronization)
                    {
                        if (!(mySyncTask.Silent))
                        {
                            AskForLog();
                        }
                    }

                    // Close runs frmMain_FormClosing, which saves the selection and disposes the
                    // task.
                    if (mySyncTask.QuitAtEnd)
                    {
                        this.Close();
                    }


                }

                //Restart autosync if it was stopped (pro version only), after an error counted from now
                if (mySyncTask.bolError)
                {
                    CalculateNextSynchronization();
                }
                // Runs on every path, so the automatic timer always ends up matching the license.
                tmrAutomaticSynchronization.Enabled = clsLicenseInformation.IsPro;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "AfterSynchronization");
            }
        }

        /// <summary>
        /// Asks if we should look at a log file
        /// </summary>
        private void AskForLog()
        {
            // Checks for a task, the ask flag and a run that was not cancelled again, so it asks
            // only after a completed run. The question starts with the current status-bar text.
            SiAuto.Main.EnterMethod(Level.Debug, "AskForLog");
            try
            {
                if (mySyncTask != null)
                {
                    if (mySyncTask.AskForLogFileAfterSynchronization)
                    {
                        if (!(mySyncTask.bolCancel))
                        {
                            if (MessageBox.Show(stbSuccess.Caption + Environment.NewLine + Properties.Resources.DoYouWantToHaveALookAtTheLogFile,
                                Properties.Resources.SynchronizationSuccessful,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Yes opens the log file.
                                clsUtilities.OpenLogFile();
                            }
                        }

                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "AskForLog");
            }
        }

        /// <summary>
        /// Preparing sync progress
        /// </summary>
        private void PrepareSynchronization()
        {
            // Turns the automatic timer off so no timed run starts during this one, disables the
            // controls so the selection cannot change mid-run, shows the cancel button and clears
            // the previous run's captions.
            SiAuto.Main.EnterMethod(Level.Debug, "PrepareSynchronization");
            try
            {
                tmrAutomaticSynchronization.Enabled = false;
                EnableFormElements(false);
                Cursor = Cursors.WaitCursor;

                btnCancel.Visible = true;

                grpProgress.Text = "Synchronization is being prepared";
                lblStartTime.Text = "";
                lblEndTime.Text = "";
                lblGesamt.Text = "";

                // Showing the bars also resets both positions to 0.
                ProgressBarVisible(true);

                // Clears the success or cancel text of the previous run.
                stbSuccess.Caption = string.Empty;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "PrepareSynchronization");
            }
        }

        /// <summary>
        /// Enables and disables form elements
        /// </summary>
        /// <param name="bolEnable">True if to enable, false if to disable</param>
        private void EnableFormElements(bool bolEnable)
        {
            // Switches the trees, the three direction buttons, both store buttons and both menus
            // together. The cancel button and the preview checkbox are not in the list, so cancel
            // stays usable while the rest is disabled.
            SiAuto.Main.EnterMethod(Level.Debug, "EnableFormElements");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", bolEnable);
            try
            {
                trvSource.Enabled = bolEnable;
                trvTarget.Enabled = bolEnable;
                btnBoth.Enabled = bolEnable;
                btnLeft.Enabled = bolEnable;
                btnRight.Enabled = bolEnable;
                btnSearchSource.Enabled = bolEnable;
                btnSearchTarget.Enabled = bolEnable;
                mnuMenuFile.Enabled = bolEnable;
                mnuMainHelp.Enabled = bolEnable;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "EnableFormElements");
            }
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Every resize re-runs the layout, and minimizing sends the window to the tray.
            FormatForm();
        }

        private void FormatForm()
        {
            try
            {
                // Splits the free width between the two groups. E.g. form width 1000 and logo
                // width 100 give 1000 - 52.5 - 100 = 847.5, half 423.75, rounded to 424; the logo
                // then sits at 15 + 424 + 7 = 446, the buttons at 454, and the target group at 454
                // plus button width plus 15, 424 wide.
                if (WindowState != FormWindowState.Minimized)
                {
                    // Components locations
                    grpSource.Left = 15;

                    // Available space for both grpSource and grpTarget
                    double twoGrpWidth = this.Width - 52.5 - picLogo.Width;
                    
                    // Space for source and target
                    double grpWidth = twoGrpWidth / 2;
                    // Set width

                    grpSource.Width = System.Convert.ToInt32(grpWidth);
                    // The logo sits 7 pixels right of the source group, the buttons 15 pixels
                    // right of it.
                    picLogo.Left = grpSource.Left + grpSource.Width + 7;
                    btnRight.Left = grpSource.Left + grpSource.Width + 15;
                    btnBoth.Left = btnRight.Left;
                    btnLeft.Left = btnRight.Left;
                    // Centres the checkbox under btnLeft, e.g. btnLeft at 454 with width 80 and
                    // checkbox width 60 gives 454 + 40 - 30 = 464.
                    chkPreview.Left = btnLeft.Left + btnLeft.Width / 2 - chkPreview.Width / 2;
                    grpTarget.Left = btnRight.Left + btnRight.Width + 15;
                    grpTarget.Width = grpSource.Width;


                    // The counter label sits 20 pixels above the progress group.
                    lblFolderCounter.Top = grpProgress.Top - 20;

                    // The groups end 15 pixels above the counter label, e.g. grpProgress.Top 500
                    // puts the label at 480 and makes the source group 465 - grpSource.Top tall.
                    grpSource.Height = lblFolderCounter.Top - 15 - grpSource.Top;


                    // Both groups always share the same width and height.
                    grpTarget.Height = grpSource.Height;
                }
                else
                {
                    // Minimized
                    myNotifyIcon.Visible = true;
                    // Minimized: the tray icon is shown, a balloon is raised and the window is
                    // hidden; ShowMeAgain reverses this when the icon is clicked.
                    string strText = "SynchPST for Outlook";
                    myNotifyIcon.BalloonTipText = strText + Properties.Resources.WasMinimizedToTheTray;
                    myNotifyIcon.BalloonTipTitle = strText;
                    myNotifyIcon.Text = strText + Properties.Resources.ClickToOpen;
                    myNotifyIcon.ShowBalloonTip(3);
                    // Hidden as well as minimized, so the window leaves the taskbar and is
                    // reachable only through the tray icon.
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                // Layout errors are logged and swallowed so a resize never stops the form.
                SiAuto.Main.LogException(ex);
            }
        }

        /// <summary>
        /// Shows and Hides the progress bars
        /// </summary>
        /// <param name="bolVisible">True for visible, false for invisible</param>
        private void ProgressBarVisible(bool bolVisible)
        {
            // Shows or hides both bars and the start, end and overall labels together. Showing
            // resets both positions to 0. Hiding rebuilds the group caption from the idle text,
            // adds ": next run time" for pro licenses with the interval option on, and adds ",
            // last synchronization" with the general date-time format when a real last time
            // exists.
            SiAuto.Main.EnterMethod(Level.Debug, "ProgressBarVisible");
            try
            {
                prgProgress.Visible = bolVisible;
                prgGlobal.Visible = bolVisible;
                lblGesamt.Visible = bolVisible;

                lblStart.Visible = bolVisible;
                lblStartTime.Visible = bolVisible;
                lblEnd.Visible = bolVisible;
                lblEndTime.Visible = bolVisible;
                if (bolVisible)
                {
                    // Starts each run from an empty bar.
                    prgProgress.EditValue = 0;
                    prgGlobal.EditValue = 0;
                }
                else
                {
                    grpProgress.Text = cstrProgressBarCaptionDefault;

                    if (clsLicenseInformation.IsPro)
                    {
                        // Reads mySyncTask, so this must not run before LoadDefaultSyncTask;
                        // frmMain_Load calls it only afterwards.
                        if (mySyncTask.ProSettingGeneralSynchronizeEveryX)
                        {
                            // Long time format of the current culture, e.g. "14:30:00" with a
                            // 24-hour culture.
                            string strCaption = string.Format("{0}: {1}", cstrProgressBarCaptionDefault, datNextSynchronization.ToLongTimeString());
                            grpProgress.Text = strCaption;
                        }
                    }

                    // Any year after 2000 counts as a real last run; an unset date, such as
                    // DateTime.MinValue with year 1, adds nothing.
                    if (mySyncTask.LastSynchronizationTime.Year > 2000)
                    {
                        grpProgress.Text = string.Format("{0}, {1} {2}", grpProgress.Text, Properties.Resources.LastSynchronization, String.Format("{0:G}", mySyncTask.LastSynchronizationTime));
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ProgressBarVisible");
            }
        }

        private void mnuAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "mnuAbout_ItemClick");
            try
            {
                // The using block disposes the dialog after ShowDialog returns.
                using (frmAbout FrmAbout = new frmAbout())
                {
                    FrmAbout.ShowDialog();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "mnuAbout_ItemClick");
            }
        }

        private void mnuHomepage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "mnuHomepage_ItemClick");
            try
            {
                // Opens the home page; the same call serves the alert bubble.
                clsGlobal.OpenHomePage();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "mnuHomepage_ItemClick");
            }
        }

        private void CheckForNewVersion(bool bolForceUpdate)
        {
            // With bolForceUpdate true (menu item) the seven-day rule is skipped and an "up to
            // date" bubble confirms a negative result; the automatic check stays silent when
            // nothing is new. Any exception in the check shows a bubble saying the check was
            // impossible, and LastUpdateCheck is then left unchanged, so the next automatic check
            // tries again.
            SiAuto.Main.EnterMethod(Level.Debug, "CheckForNewVersion");
            try
            {
                // Check if new version available
                // ####################################
                // Only once a time in one week

                // Because I want to have more control over the error message, it 
                // is best to do it directly here (wrapping is possible)
                try
                {
                    bool bolShowUpdate = false;
                    // True when the last check lies more than seven whole days back.
                    bolShowUpdate = IsUpdateCheckNecessary();
                    if (bolForceUpdate) bolShowUpdate = true;

                    if (bolShowUpdate)
                    {
                        // Contacts the server; a failed connection lands in the catch below.
                        if (clsUtilities.CheckIfNewUpdatedIsAvailable())
                        {
                            // Silent runs, e.g. started with "/hide", skip the download question.
                            if (!(mySyncTask.Silent))
                            {
                                var result = MessageBox.Show(string.Format(Properties.Resources.ThereIsANewUpdateAvailableX0DoYouWantToDow, System.Environment.NewLine), Properties.Resources.SynchPSTForOutlookUpdateCheck, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                                if (result == DialogResult.Yes)
                                {
                                    clsGlobal.OpenDownloadPage();
                                }
                            }
                        }
                        else
                        {
                            // The "latest release" bubble appears only for a manual check.
                            if (bolForceUpdate)
                            {   
                                AlertInfo info = new AlertInfo("SynchPST for Outlook",
                                    Properties.Resources.YouAreUsingTheLatestRelease, imglstImages.Images[0]);

                                // this is simply to display a url
                                this.myAlertUrls = AlertUrls.HomePage;
                                // The bubble has no owner form and, with the designer's
                                // AutoFormDelay of 60000 ms, stays up for one minute; clicking it
                                // opens the page chosen by myAlertUrls.
                                this.myAlert.Show(null, info);
                            }
                            
                        }
                        // Stamped only after the check returned, whether or not an update was
                        // found.
                        Properties.Settings.Default.LastUpdateCheck = System.DateTime.Now;
                        Properties.Settings.Default.Save();
                    }

                }
                catch
                {
                    // Inform user about error
                    AlertInfo info = new AlertInfo("SynchPST for Outlook",
                     Properties.Resources.UpdateCheckIsImpossibleBecauseWebConnectio, "", imglstImages.Images[0]);


                    // this is simply to display a url
                    this.myAlertUrls = AlertUrls.HomePage;
                    // Same bubble setup as the "latest release" case, but with the connection
                    // error text.
                    this.myAlert.Show(null, info);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckForNewVersion");
            }
        }

        /// <summary>
        /// Is update check  necessary?
        /// </summary>
        /// <returns>true if update check is necessary</returns>
        private static bool IsUpdateCheckNecessary()
        {
            // True only when at least eight whole days have passed: TimeSpan.Days truncates, so 8
            // days and 1 hour gives 8 and true, while 7 days and 23 hours gives 7 and false.
            SiAuto.Main.EnterMethod(Level.Debug, "IsUpdateCheckNecessary");
            bool retVal = false;
            try
            {
                DateTime dtLastUpdateCheck;
                try
                {
                    // If reading the setting throws, a fixed past date is used, so the check runs.
                    dtLastUpdateCheck = Properties.Settings.Default.LastUpdateCheck;
                }
                catch
                {
                    // Update check will always start
                    dtLastUpdateCheck = new DateTime(2000, 1, 1);

                }
                TimeSpan sp;
                sp = System.DateTime.Now - dtLastUpdateCheck;
                // Strictly greater than 7, hence the eight-day minimum.
                if (sp.Days > 7)
                {
                    retVal = true;
                    SiAuto.Main.LogDebug("Update necessary");

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "IsUpdateCheckNecessary");
            }
            return retVal;
        }

        private void mnuCheckForUpdates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "mnuCheckForUpdates_ItemClick");
            try
            {
                // Runs on the UI thread, unlike the automatic check, so the form waits for the
                // server's answer.
                CheckForNewVersion(true);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "mnuCheckForUpdates_ItemClick");
            }
        }

        /// <summary>
        /// Following code shows how to perform required actions when an alert bubble is clicked.
        /// </summary>
        private void myAlert_AlertClick(object sender, DevExpress.XtraBars.Alerter.AlertClickEventArgs e)
        {
            // Opens the page stored in myAlertUrls; the default branch is reached only by a value
            // outside the three named members.
            switch (myAlertUrls)
            {
                case AlertUrls.HomePage:
                    clsGlobal.OpenHomePage();
                    break;

                case AlertUrls.DownloadPage:
                    clsGlobal.OpenDownloadPage();
                    break;
                    
                case AlertUrls.BuyRenewal:
                    clsGlobal.OpenBuyRenewalPage();
                    break;

                default:
                    clsGlobal.OpenHomePage();
                    break;
            }
        }

        private void mnuUpgradeToProfessional_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Unregistered copies go to the professional purchase, registered non-pro copies to
            // the upgrade, and registered pro copies to the professional purchase page again.
            SiAuto.Main.EnterMethod(Level.Debug, "mnuUpgradeToProfessional_ItemClick");
            try
            {
                // This only is necessary when NOT registred...
                if (!(clsLicenseInformation.Registered))
                {

                    clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Professional);
                }
                else
                {
                    // When this is not a professional version we suggest an upgrade
                    if (!(clsLicenseInformation.IsPro))
                    {
                        // The user upgrades to professional
                        clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Upgrade);
                    }
                    else
                    {
                        // Professional version, we do a link to key purchase wizard to buy something else...
                        
                        clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Professional);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "mnuUpgradeToProfessional_ItemClick");
            }
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {

            // Lays out with the final window size, then starts the one-second one-shot timer so
            // the update check begins after the window is visible.
            FormatForm();

            // #######################################
            // Automatic check for new version
            // #######################################
            myAutoUpdateTimer.Interval = 1000;
            // Fires once: myAutoUpdateTimer_Tick disables it before starting the background check.
            myAutoUpdateTimer.Enabled = true;

        }

        private void mnuEnd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Close runs frmMain_FormClosing, which saves geometry and selection and disposes the
            // task.
            this.Close();
        }

        private void mnuSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // The automatic timer stays off while the dialog is open so no timed run starts
            // meanwhile.
            tmrAutomaticSynchronization.Enabled = false;

            using (frmSettings myFrmSettings = new frmSettings())
            {
                // The dialog works on this same task object, so its changes apply without
                // reloading.
                myFrmSettings.mySyncTask = mySyncTask;
                myFrmSettings.ShowDialog();
            }

            // Reschedules from now, refreshes the idle caption and re-enables the timer only for
            // pro licenses.
            CalculateNextSynchronization();
            ProgressBarVisible(false);
            tmrAutomaticSynchronization.Enabled = clsLicenseInformation.IsPro;
        }

        /// <summary>
        /// Triggers synchroniation to left
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnLeft_Click");
            try
            {
                // One-way run from right to left; F6 starts the same.
                StartSync(clsSyncTask.eSyncDirection.ToLeft);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnLeft_Click");
            }
        }

        /// <summary>
        /// Triggers synchronization to both sides
        /// </summary>
        private void btnBoth_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnBoth_Click");
            try
            {
                // Two-way run; F7 starts the same.
                StartSync(clsSyncTask.eSyncDirection.TwoWay);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnBoth_Click");
            }
        }

        private void mnuEnterLicense_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the license form for a registered copy or the trial form otherwise, then
            // refreshes the footer and the window title since the license may have changed.
            SiAuto.Main.EnterMethod(Level.Debug, "");
            try
            {
                // Set form depending on registered state
                if (clsLicenseInformation.Registered)
                {
                    using (frmLicense myFrmLicense = new frmLicense())
                    {
                        myFrmLicense.ShowDialog();
                    }
                }
                else
                {
                    using (frmTrial myFrmTrial = new frmTrial())
                    {
                        // Show trial screen
                        myFrmTrial.ReadData(1);
                    }
                }
                // Read fresh data
                ShowLicenseInFooter();
                // Resets the title to the plain version caption, dropping any session file name
                // shown in front of it.
                this.Text = clsUtilities.ShowVersion();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc leads to the same call.
            ClickOnCancel();
        }

        /// <summary>
        /// This is a wrapper for the cancel button to be clicked
        /// </summary>
        private void ClickOnCancel()
        {
            // Only sets the flag; AfterSynchronization and AskForLog read it as a cancelled run.
            mySyncTask.bolCancel = true;
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so these keys reach the form before the focused
            // control: F5 runs to the right, F6 to the left, F7 both ways, Esc cancels.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    StartSync(clsSyncTask.eSyncDirection.ToRight);
                    break;
                case Keys.F6:
                    StartSync(clsSyncTask.eSyncDirection.ToLeft);
                    break;
                case Keys.F7:
                    StartSync(clsSyncTask.eSyncDirection.TwoWay);
                    break;
                case Keys.Escape:
                    ClickOnCancel();
                    break;
            }
        }

        /// <summary>
        /// Shows help file
        /// </summary>
        private void mnuHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same file as the constructor's help namespace; when it exists the shell opens it
            // with the program registered for .chm files, otherwise nothing happens.
            string strPath = Properties.Resources.SynchpsthelpengChm;
            strPath = string.Format("{0}\\{1}", Application.StartupPath, strPath);
            if (File.Exists(strPath))
            {
                System.Diagnostics.Process.Start(strPath);
            }

        }

        private void chkPreview_CheckedChanged(object sender, EventArgs e)
        {
            // #####################################################
            // The preview property is saved with the sync task and in the settings
            // #####################################################
            mySyncTask.Preview = chkPreview.Checked;
            try
            {
                // Each save has its own try, so a failing task save does not stop the settings
                // save below.
                mySyncTask.Save();
            }
            catch (System.Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            // Stored for the next start without a "/settings" file, where LoadScenario reads
            // ShowPreview.
            Properties.Settings.Default.ShowPreview = chkPreview.Checked;
            try
            {
                Properties.Settings.Default.Save();
            }
            catch (System.Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
        }

        private void mnuCreateBatchFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The menu item is disabled for non-pro licenses by the constructor.
            OpenBatchFileConfiguration();
        }

        /// <summary>
        /// This opens the batch file configuration form
        /// </summary>
        private void OpenBatchFileConfiguration()
        {
            // Passes this form to the dialog's constructor; the dialog is disposed when it closes.
            using (frmConfigureBatchFile myFrmConfigureBatchFile = new frmConfigureBatchFile(this))
            {
                myFrmConfigureBatchFile.ShowDialog();
            }
        }

        private void mnuSaveSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Lets the user choose an .spo path, remembers its directory for both file dialogs,
            // then writes the session through SaveScenario and confirms success.
            SiAuto.Main.EnterMethod(Level.Debug, "mnuSaveSession_ItemClick");
            try
            {
                using (System.Windows.Forms.SaveFileDialog mySaveFileDialogue = new System.Windows.Forms.SaveFileDialog())
                {
                    mySaveFileDialogue.DefaultExt = "spo";
                    mySaveFileDialogue.Filter = Properties.Resources.SyncFileSpoSpoAllFiles;
                    mySaveFileDialogue.AddExtension = true;
                    mySaveFileDialogue.RestoreDirectory = true;
                    mySaveFileDialogue.Title = Properties.Resources.WhereDoYouWantToSaveTheSyncFile;
                    string strLastUsedDirectory = Properties.Settings.Default.LastUsedDirectory;

                    // With no remembered directory the dialog starts in the user's documents
                    // folder.
                    if (string.IsNullOrEmpty(strLastUsedDirectory))
                    {
                        strLastUsedDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    }

                    mySaveFileDialogue.InitialDirectory = strLastUsedDirectory;
                    DialogResult myResult = mySaveFileDialogue.ShowDialog();
                    if (myResult == DialogResult.OK)
                    {
                        // Store the directory, which was selected by the user to be used next time
                        string strFileDir = Path.GetDirectoryName(mySaveFileDialogue.FileName);
                        // Stored before writing, so the directory is remembered even when
                        // SaveScenario then fails.
                        Properties.Settings.Default.LastUsedDirectory = strFileDir;
                        Properties.Settings.Default.Save();

                        // Save SPO file
                        if (SaveScenario(mySaveFileDialogue.FileName))
                        {
                            // Only shown when SaveScenario returned true.
                            MessageBox.Show(Properties.Resources.SessionWasSavedSuccessfully, Properties.Resources.SessionSaved, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "mnuSaveSession_ItemClick");
            }
        }

        private void mnuOpenSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The menu item is disabled for non-pro licenses by the constructor.
            OpenSync();
        }

        /// <summary>
        /// Opens a sync scenario
        /// </summary>
        private void OpenSync()
        {
            // Lets the user pick an .spo file and opens it through OpenScenario. Unlike the save
            // dialog, an empty LastUsedDirectory is passed through as is.
            SiAuto.Main.EnterMethod(Level.Debug, "OpenSync");
            try
            {
                using (System.Windows.Forms.OpenFileDialog myOpenFileDialogue = new System.Windows.Forms.OpenFileDialog())
                {
                    myOpenFileDialogue.Filter = Properties.Resources.SyncFileSpoSpoAllFiles;
                    myOpenFileDialogue.DefaultExt = "spo";
                    myOpenFileDialogue.Title = Properties.Resources.SelectSyncFile;
                    string strLastUsedDirectory = Properties.Settings.Default.LastUsedDirectory;
                    myOpenFileDialogue.InitialDirectory = strLastUsedDirectory;
                    myOpenFileDialogue.Multiselect = false;
                    DialogResult myResult = myOpenFileDialogue.ShowDialog();
                    if (myResult == DialogResult.OK)
                    {
                        // Store the directory, which was selected by the user to be used next time
                        string strFileDir = Path.GetDirectoryName(myOpenFileDialogue.FileName);
                        Properties.Settings.Default.LastUsedDirectory = strFileDir;
                        Properties.Settings.Default.Save();

                        string strFile = myOpenFileDialogue.FileName;
                        // Replaces the current task and trees with the file's contents.
                        OpenScenario(strFile);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "OpenSync");
            }
        }

        private void tmrAutomaticSynchronization_Tick(object sender, EventArgs e)
        {
            // Fires every second while enabled. Once the interval option is on and
            // datNextSynchronization has passed, it runs a synchronization in the last used mode
            // with Silent on, no log question and no preview, then restores those three flags and
            // saves the task.
            if (mySyncTask.ProSettingGeneralSynchronizeEveryX)
            {
                if (System.DateTime.Now > datNextSynchronization)
                {

                    // Stopped first so no other tick starts a run while this one is in progress.
                    tmrAutomaticSynchronization.Enabled = false;

                    // Automatic Synchronization
                    clsSyncTask.eSyncDirection myDirection = (clsSyncTask.eSyncDirection)Properties.Settings.Default.LastSynchronizationMode;

                    // The three flags are copied so the user's own choices come back after the
                    // unattended run.
                    bool bolSave_Silent = mySyncTask.Silent;
                    bool bolSave_AskForLogFileAfterSynchronization = mySyncTask.AskForLogFileAfterSynchronization;

                    bool bolSave_Preview = mySyncTask.Preview;

                    mySyncTask.Silent = true;
                    mySyncTask.AskForLogFileAfterSynchronization = false;
                    mySyncTask.Preview = false;

                    // On a run that passed its checks, AfterSynchronization has already
                    // rescheduled the next run before the flags are restored.
                    StartSync(myDirection);
                    mySyncTask.Silent = bolSave_Silent;
                    mySyncTask.AskForLogFileAfterSynchronization = bolSave_AskForLogFileAfterSynchronization;
                    mySyncTask.Preview = bolSave_Preview;
                    try
                    {
                        // Save failures are only logged; the timer is re-enabled regardless.
                        mySyncTask.Save();
                    }
                    catch (System.Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }

                    tmrAutomaticSynchronization.Enabled = true;

                }
            }
        }

        /// <summary>
        /// Restore from notify icon
        /// </summary>
        private void myNotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Any mouse button on the tray icon restores the window.
            ShowMeAgain();
        }

        /// <summary>
        /// This is called once user clicks on notify icon
        /// </summary>
        private void ShowMeAgain()
        {
            // The icon is hidden before the form is shown; setting Normal raises Resize, and
            // FormatForm lays the controls out again.
            myNotifyIcon.Visible = false;
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Shows tooltips for a novice user.
        /// Every 3 seconds one tooltip will be shown until synchronization is performed perfectly
        /// </summary>
        private void tmrActiveHelp_Tick(object sender, EventArgs e)
        {
            // Shows at most one hint per tick and then disables the timer, so each re-arm from
            // frmMain_Activated or trvSource_AfterCheckNode gives one hint. The first open step
            // wins: no source store, no target store, no folder selected, otherwise the two-way
            // button. Silent runs show nothing; with the setting off the timer just stops.
            if (Properties.Settings.Default.UseActiveHelp)
            {
                if (!(mySyncTask.Silent))
                {
                    bool bolShown = false;

                    // Milliseconds: the hint appears after 1 second and closes after 5 seconds or
                    // on a click.
                    int intInitialDelay = 1000;
                    int intAutoPopDelay = 5000;
                    // Word put into the shared file-dialog text; switched to the target word for
                    // the second hint.
                    string strSide = Properties.Resources.Source1;

                    ToolTipController myTps = myToolTipController;

                    myTps.AutoPopDelay = intAutoPopDelay;
                    myTps.InitialDelay = intInitialDelay;
                    myTps.CloseOnClick = DefaultBoolean.True;

                    // An empty name box means no source store is loaded.
                    if (txtSourceName.Text == "")
                    {
                        // Source file not specified
                        SuperToolTip superTooltip = new SuperToolTip();
                        DevExpress.Utils.ToolTipTitleItem toolTipItem1 = new DevExpress.Utils.ToolTipTitleItem();
                        toolTipItem1.Text = Properties.Resources.HereYouSelectTheSourceFile;
                        superTooltip.Items.Add(toolTipItem1);
                        DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
                        toolTipItem2.Text = string.Format(Properties.Resources.YouWillSeeAFileOpenDialogueWhereYouCanChoo, strSide);
                        superTooltip.Items.Add(toolTipItem2);
                        DevExpress.Utils.ToolTipControllerShowEventArgs info = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                        info.SuperTip = superTooltip;
                        info.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                        info.ShowBeak = true;
                        info.RoundRadius = 15;
                        info.Rounded = true;
                        myTps.ShowHint(info, btnSearchSource);
                        bolShown = true;
                    }

                    if (!(bolShown))
                    {
                        // Checked only when the source hint was not shown.
                        if (txtTargetName.Text == "")
                        {
                            // Target file not specified
                            SuperToolTip superTooltip = new SuperToolTip();
                            DevExpress.Utils.ToolTipTitleItem toolTipItem1 = new DevExpress.Utils.ToolTipTitleItem();
                            toolTipItem1.Text = Properties.Resources.HereYouSelectTheTargetFile;
                            superTooltip.Items.Add(toolTipItem1);
                            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
                            strSide = Properties.Resources.Target1;

                            toolTipItem2.Text = string.Format(Properties.Resources.YouWillSeeAFileOpenDialogueWhereYouCanChoo, strSide);
                            superTooltip.Items.Add(toolTipItem2);
                            DevExpress.Utils.ToolTipControllerShowEventArgs info = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                            info.SuperTip = superTooltip;
                            info.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                            info.ShowBeak = true;
                            info.RoundRadius = 15;
                            info.Rounded = true;
                            myTps.ShowHint(info, btnSearchTarget);
                            bolShown = true;
                        }
                    }
                    if (!(bolShown))
                    {
                        // Shown under the source tree, bottom left, while nothing is selected.
                        if (mySyncTask.ToDoFolders.Count == 0)
                        {
                            SuperToolTip superTooltip = new SuperToolTip();
                            DevExpress.Utils.ToolTipTitleItem toolTipItem1 = new DevExpress.Utils.ToolTipTitleItem();
                            toolTipItem1.Text = Properties.Resources.SelectFolders;
                            superTooltip.Items.Add(toolTipItem1);
                            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
                            toolTipItem2.Text = Properties.Resources.NowSelectTheFoldersYouWantToSynchronize;
                            superTooltip.Items.Add(toolTipItem2);
                            DevExpress.Utils.ToolTipControllerShowEventArgs info = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                            info.SuperTip = superTooltip;
                            info.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                            info.ToolTipLocation = DevExpress.Utils.ToolTipLocation.BottomLeft;
                            myTps.ShowHint(info, trvSource);
                            bolShown = true;
                        }
                    }
                    // Everything is set up, so the last hint points at the two-way button.
                    if (!(bolShown))
                    {
                        SuperToolTip superTooltip = new SuperToolTip();
                        DevExpress.Utils.ToolTipTitleItem toolTipItem1 = new DevExpress.Utils.ToolTipTitleItem();
                        toolTipItem1.Text = Properties.Resources.NowStartTheSynchronization;
                        superTooltip.Items.Add(toolTipItem1);
                        DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
                        toolTipItem2.Text = Properties.Resources.WhenYouClickOnThisButtonYouStartATwoWaySyn;
                        superTooltip.Items.Add(toolTipItem2);
                        DevExpress.Utils.ToolTipSeparatorItem sepToolTipItem = new DevExpress.Utils.ToolTipSeparatorItem();
                        superTooltip.Items.Add(sepToolTipItem);
                        DevExpress.Utils.ToolTipTitleItem toolTipItem3 = new DevExpress.Utils.ToolTipTitleItem();
                        toolTipItem3.Text = Properties.Resources.YouAreOnlyOneClickAway;
                        superTooltip.Items.Add(toolTipItem3);
                        DevExpress.Utils.ToolTipControllerShowEventArgs info = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                        info.SuperTip = superTooltip;
                        info.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                        info.ShowBeak = true;
                        info.RoundRadius = 15;
                        info.Rounded = true;
                        info.ToolTipLocation = DevExpress.Utils.ToolTipLocation.RightTop;
                        myTps.ShowHint(info, btnBoth);

                    }

                }
                // Turned off after any of the hints, including the case where a silent run showed
                // none.
                tmrActiveHelp.Enabled = false;
            }
            else
            {
                // do not show anything!
                tmrActiveHelp.Enabled = false;
            }
        }

        /// <summary>
        /// This activates the active help on focus...
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            // mySyncTask is null until frmMain_Load has run; during a run the hint timer stays
            // off.
            if (mySyncTask != null)
            {
                if (!(mySyncTask.bolRunning))
                {
                    // With the designer interval of 3000 ms, the hint comes 3 seconds after the
                    // window gets focus, plus the 1-second hint delay.
                    tmrActiveHelp.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only the source tree has an AfterCheckNode handler, so selecting folders there triggers
        /// the next hint.
        /// </summary>
        private void trvSource_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (mySyncTask.ToDoFolders.Count > 0)
            {
                tmrActiveHelp.Enabled = true;
            }
        }

        private void frmMain_Deactivate(object sender, EventArgs e)
        {
            // Hides any open hint when the window loses focus.
            myToolTipController.HideHint();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosing has already saved and disposed the task; only a log line is written
            // here.
            SiAuto.Main.LogMessage("Main screen closed");
        }

        private void trvSource_MouseUp(object sender, MouseEventArgs e)
        {
            // true marks the source tree.
            RightClickOnNode(e, trvSource, true);
        }

        /// <summary>
        /// This is raised on a right click, it toggles the clicked node
        /// </summary>
        /// <param name="e"></param>
        private void RightClickOnNode(MouseEventArgs e, TreeList myTreeList, bool bolLeft)
        {
            // Lets a right click toggle one node. It acts only for the right button while the tree
            // is in its regular state, and only on a node cell or its expand button. Unchecked or
            // Indeterminate becomes Checked, Checked becomes Unchecked. CheckNode runs without
            // children, so unlike a checkbox click on a root only this node, its mirror and its
            // parents change.
            SiAuto.Main.EnterMethod(Level.Debug, "frmMain.RightClickOnNode");
            SiAuto.Main.LogBool("bolLeft", bolLeft);
            try
            {
                // Allow right click to select node
                if (e.Button == System.Windows.Forms.MouseButtons.Right
                    && myTreeList.State == TreeListState.Regular)
                {
                    // Client coordinates of the release point decide which node, if any, was hit.
                    TreeListHitInfo info = myTreeList.CalcHitInfo(new Point(e.X, e.Y));
                    if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Button
                        || info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
                    {
                        CheckState myCheckState;
                        if (info.Node.CheckState == CheckState.Indeterminate || info.Node.CheckState == CheckState.Unchecked)
                        {
                            myCheckState = CheckState.Checked;
                        }
                        else
                        {
                            myCheckState = CheckState.Unchecked;
                        }
                        // The node's current state is passed as the previous one, so unchecking a
                        // checked node is treated as coming from Checked.
                        CheckNode(info.Node, myCheckState, info.Node.CheckState, bolLeft, false);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmMain.RightClickOnNode");
            }
        }

        private void trvTarget_MouseUp(object sender, MouseEventArgs e)
        {
            // false marks the target tree.
            RightClickOnNode(e, trvTarget, false);
        }

        private void bgworkerUpdateCheck_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker's thread with false, so the seven-day rule decides whether the
            // server is contacted.
            CheckForNewVersion(false);
        }





    }
}
