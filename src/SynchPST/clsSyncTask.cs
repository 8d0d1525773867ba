/*
 * Holds one synchronization task as an XPO persistent object: its saved settings, store identities
 * and folder maps, plus runtime state that is marked NonPersistent. Initialize builds two
 * Redemption sessions, has a profile created and logs both sessions on, moving State forward one
 * stage at a time and stopping with false at the first failed stage. LoadOutlookFiles then opens
 * the source store (side 0) and the target store (side 1) into mySourceStore and myTargetStore, in
 * an order that depends on bolLeftIsLocal. Progress and status are reported only through events,
 * each raised by a protected On… helper, so a form can subscribe without the task knowing about
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using Redemption;
using SynchPST.Properties;

namespace SynchPST
{
    public partial class clsSyncTask : XPObject
    {
        #region Const
        private const string cstrTrennerEinzeln = @"@@";
        private const string cstrSpace = @" ";
        private const string cstrError = "Error";
        #endregion Const

        #region Delegates
        private bool IsDisposed;
        #region Delegates Globale Status

        /// <summary>
        /// Every On… helper below follows the same pattern: it checks the event for null before
        /// invoking it, so raising an event that has no subscribers does nothing instead of
        /// throwing a NullReferenceException.
        /// </summary>
        public delegate void GlobalProgressMaxHandler(int intNumber);
        public event GlobalProgressMaxHandler GlobalProgressMax;
        protected void OnGlobalProgressMaxHandler(int intNumber)
        {
            if (GlobalProgressMax != null)
            {
                GlobalProgressMax(intNumber);
            }
        }

        public delegate void GlobalProgressMinHandler(int intNumber);
        public event GlobalProgressMinHandler GlobalProgressMin;
        protected void OnGlobalProgressMinHandler(int intNumber)
        {
            if (GlobalProgressMin != null)
            {
                GlobalProgressMin(intNumber);
            }
        }

        public delegate void GlobalProgressValueHandler(int intCounter);
        public event GlobalProgressValueHandler GlobalProgressValue;
        protected void OnGlobalProgressValueHandler(int intCounter)
        {
            if (GlobalProgressValue != null)
            {
                GlobalProgressValue(intCounter);
            }
        }

        /// <summary>
        /// The caption carries a flag that tells subscribers whether the folder name belongs to the
        /// source side (true) or the target side.
        /// </summary>
        public delegate void GlobalProgressCaptionHandler(string strFolderName, bool bolSource);
        public event GlobalProgressCaptionHandler GlobalProgressCaption;
        protected void OnGlobalProgressCaptionHandler(string strFolderName,
                                                      bool bolSource)
        {
            if (GlobalProgressCaption != null)
            {
                GlobalProgressCaption(strFolderName, bolSource);
            }
        }

        /// <summary>
        /// Two separate hide events exist, GlobalProgressHide for the global status and
        /// HideProgressBar for the progress bar; both pass the hide flag through unchanged.
        /// </summary>
        public delegate void GlobalProgressHideHandler(bool bolHide);
        public event GlobalProgressHideHandler GlobalProgressHide;
        protected void OnGlobalProgressHideHandler(bool bolHide)
        {
            if (GlobalProgressHide != null)
            {
                GlobalProgressHide(bolHide);
            }
        }

        public delegate void HideProgressBarHandler(bool bolHide);
        public event HideProgressBarHandler HideProgressBar;
        protected void OnHideProgressBarHandler(bool bolHide)
        {
            if (HideProgressBar != null)
            {
                HideProgressBar(bolHide);
            }
        }

        #endregion Delegates Globale Status

        #region Delegates Progress-Events

        /// <summary>
        /// Per-item progress events; bolSource again tells whether the caption refers to the source
        /// or the target side.
        /// </summary>
        public delegate void ProgressCaptionHandler(string strCaption,
                                                    bool bolSource);
        public event ProgressCaptionHandler ProgressCaption;
        protected void OnProgressCaptionHandler(string strCaption,
                                                bool bolSource)
        {
            if (ProgressCaption != null)
            {
                ProgressCaption(strCaption, bolSource);
            }
        }

        /// <summary>
        /// Overall progress is reported as a preformatted string, so subscribers display it as
        /// given and do no arithmetic.
        /// </summary>
        public delegate void ProgressGesamtHandler(string strProgressGesamt);
        public event ProgressGesamtHandler ProgressGesamt;
        protected void OnProgressGesamtHandler(string strProgressGesamt)
        {
            if (ProgressGesamt != null)
            {
                ProgressGesamt(strProgressGesamt);
            }
        }

        public delegate void ProgressMinHandler(int intProgressMin);
        public event ProgressMinHandler ProgressMin;
        protected void OnProgressMinHandler(int intProgressMin)
        {
            if (ProgressMin != null)
            {
                ProgressMin(intProgressMin);
            }
        }

        public delegate void ProgressMaxHandler(int intProgressMax);
        public event ProgressMaxHandler ProgressMax;
        protected void OnProgressMaxHandler(int intProgressMax)
        {
            if (ProgressMax != null)
            {
                ProgressMax(intProgressMax);
            }
        }

        public delegate void ProgressValueHandler(int intProgressValue);
        public event ProgressValueHandler ProgressValue;
        protected void OnProgressValueHandler(int intProgressValue)
        {
            if (ProgressValue != null)
            {
                ProgressValue(intProgressValue);
            }
        }

        /// <summary>
        /// Speed is passed as text (items per second), already formatted by the raiser.
        /// </summary>
        public delegate void ProgressValueSpeedHandler(string strItemsPerSecond);
        public event ProgressValueSpeedHandler ProgressValueSpeed;
        protected void OnProgressValueSpeedHandler(string strItemsPerSecond)
        {
            if (ProgressValueSpeed != null)
            {
                ProgressValueSpeed(strItemsPerSecond);
            }
        }

        /// <summary>
        /// Start and end times are sent as DateTime values, so subscribers can compute the elapsed
        /// time themselves.
        /// </summary>
        public delegate void ProgressStartTimeHandler(DateTime datStart);
        public event ProgressStartTimeHandler ProgressStartTime;
        protected void OnProgressStartTimeHandler(DateTime datStart)
        {
            if (ProgressStartTime != null)
            {
                ProgressStartTime(datStart);
            }
        }

        public delegate void ProgressEndTimeHandler(DateTime datEnd);
        public event ProgressEndTimeHandler ProgressEndTime;
        protected void OnProgressEndTimeHandler(DateTime datEnd)
        {
            if (ProgressEndTime != null)
            {
                ProgressEndTime(datEnd);
            }
        }
        #endregion Delegates Progress-Events

        #endregion Delegates

        #region local or centrally stored variables and objects

        #region local variables and objects

        private DateTime _LastSynchronizationTime;
        /// <summary>
        /// SynchronizationTime of the last successful completed Synchronization, DateTime.MinValue is for not synchronized yet
        /// </summary>
        public DateTime LastSynchronizationTime
        {
            get { return _LastSynchronizationTime; }
            // The setter goes through XPO's SetPropertyValue instead of assigning the field
            // directly, so the object is marked as modified and the new time is stored on the next
            // commit.
            set { SetPropertyValue("LastSynchronizationTime", ref _LastSynchronizationTime, value); }
        }
        /// <summary>
        /// The NonPersistent attribute applies to bolRunning, the field after the comment, so XPO
        /// never stores this flag.
        /// </summary>
        [NonPersistent]
        // Running is only for the frmMain to tell after an abort what Configfiles where running
        public bool bolRunning;

        /// <summary>
        /// Both sessions are created and logged on in Initialize; the local one also supplies the
        /// Outlook version and the sync-issues folder lookup.
        /// </summary>
        private RDOSession myLocalSession;
        private RDOSession myRemoteSession;
        /// <summary>
        /// Filled by LoadOutlookFile: side 0 writes mySourceStore and side 1 writes myTargetStore,
        /// including null when no store could be obtained.
        /// </summary>
        private RDOStore mySourceStore;
        private RDOStore myTargetStore;

        /// <summary>
        /// is the sourcestore the local outlookfile
        /// </summary>
        public bool bolLeftIsLocal;
        /// <summary>
        /// is the targetstore the local outlookfile
        /// </summary>
        public bool bolRightIsLocal;

        /// <summary>
        /// direction of the synchronization
        /// </summary>
        public eSyncDirection SyncDirection;

        #region Iteration-Counter

        /// <summary>
        /// wichtig zum bessren Feedback vor allem bei Beginn
        /// </summary>
        public frmMain frmParent;

        private int intFoldersExamined;
        private int intFoldersToExamine;

        #endregion

        private clsGlobal.KeepAlways WhatShouldBeKept;
        #endregion local variables and objects

        #region variables and objects out of the SynchronizationConfigFile

        public string SyncTaskName = "Default";
        public bool CheckDeletedItems = true;
        public bool AskForLogFileAfterSynchronization = true;

        #region Pro Settings

        public bool ProSettingGeneralSynchronizeEveryX = false;
        public int ProSettingGeneralSynchronizeEveryXMinutes;

        public bool ProSettingGeneralResolveConflictsManually = true;

        public bool ProSettingGeneralCategoryFilterOn = false;
        public string ProSettingGeneralCategoryFilter = "";

        public bool ProSettingMailOnlyLastXWeeks;
        public int ProSettingMailLastXWeeks;

        public bool ProSettingContactSynchronizePrivate = true;

        public ProSettingTaskOptions ProSettingTaskOption = ProSettingTaskOptions.SynchronizeAll;
        public int ProSettingTaskLastXWeeks;
        public int ProSettingTaskFutureXWeeks;

        public ProSettingCalendarOptions ProSettingCalendarOption = ProSettingCalendarOptions.SynchronizeAll;
        public int ProSettingCalendarLastXWeeks;
        public int ProSettingCalendarFutureXWeeks;
        public bool ProSettingCalendarSynchronizePrivate = true;
        #endregion Pro Settings
        #region source informations

        /// <summary>
        /// Missing if a ostApp is to be used
        /// </summary>
        [Size(-1)]
        public string strSourceStoreId = String.Empty;

        /// <summary>
        /// Missing if a ostApp is to be used
        /// </summary>
        [Size(-1)]
        public string strTargetStoreId = String.Empty;

        /// <summary>
        /// FriendlyName of the Store for data origin
        /// </summary>
        [Size(-1)]
        public string strSourceName = String.Empty;

        /// <summary>
        /// FriendlyName of the Store for data destination
        /// </summary>
        [Size(-1)]
        public string strTargetName = String.Empty;

        /// <summary>
        /// Rootfoldername of the Store for data origin
        /// </summary>
        [Size(-1)]
        public string strSourceRootName = String.Empty;

        /// <summary>
        /// Rootfoldername of the Store for data destination
        /// </summary>
        [Size(-1)]
        public string strTargetRootName = String.Empty;

        /// <summary>
        /// Location of the Data origin (Profile:servername:mailboxname)
        /// </summary>
        public string strLeftPath = String.Empty;

        /// <summary>
        /// Location of the datadestination (Profile:servername:mailboxname)
        /// </summary>
        public string strRightPath = String.Empty;

        /// <summary>
        /// Source-Data are Local, OutlookExchange, External-PST
        /// </summary>
        private TxStoreKind intLeftStoreKind = TxStoreKind.skUnknown;

        /// <summary>
        /// Target-Data are Local, OutlookExchange, External-PST
        /// </summary>
        private TxStoreKind intRightStoreKind = TxStoreKind.skUnknown;
        #endregion source informations
        #region memory structure of quellcontainer and zielcontainer

        /// <summary>
        /// Folder maps for the source and the target side, each keyed by a string.
        /// </summary>
        public Dictionary<string, clsSyncFolder> mySourceSyncFolders = new Dictionary<string, clsSyncFolder>();


        public Dictionary<string, clsSyncFolder> myTargetSyncFolders = new Dictionary<string, clsSyncFolder>();
        
        #endregion memory structure of quellcontainer and zielcontainer

        #endregion variables and objects out of the SynchronizationConfigFile

        #region variables for internal purpose only and no need to save

        /// <summary>
        /// Initialize advances this through LocalSessionCreated, RemoteSessionCreated,
        /// ProfileCreated, LoggedOnLocal and LoggedOnRemote; after a failure it keeps the last
        /// stage reached, which shows where setup stopped.
        /// </summary>
        [NonPersistent]
        public SyncState State = SyncState.Initializing;
        /// <summary>
        /// Set to true only when the profile creation step in Initialize succeeds.
        /// </summary>
        [NonPersistent]
        public bool RemoteProfileCreated = false;

        public Dictionary<string, clsSyncFolder> ToDoFolders = new Dictionary<string, clsSyncFolder>();

        [NonPersistent]
        private List<string> DeletedSourceFolders = new List<string>();
        [NonPersistent]
        private List<string> DeletedTargetFolders = new List<string>();

        public Dictionary<string, clsCategory> CategoryFilter = new Dictionary<string, clsCategory>();

        private List<clsJob> myJobs = new List<clsJob>();

        [NonPersistent]
        public bool bolCancel = false;

        /// <summary>
        /// is yuser want to quit the application
        /// </summary>
        [NonPersistent]
        public bool bolError = false;

        /// <summary>
        /// should at least created 1 new synchfolder
        /// </summary>
        private bool bolLeftFolderCreated = false;
        private bool bolRightFolderCreated = false;

        private int _ItemsSynchronizedCount;

        /// <summary>
        /// un-/check the preview option
        /// </summary>
        public bool Preview = true;

        /// <summary>
        /// do we have to present Windows.Forms to the enduser 
        /// </summary>
        [NonPersistent]
        public bool Silent = false;

        private string strCurrentTargetFolderEntryId = String.Empty;
        private RDOFolder myCurrentTargetFolder = null;


        private int intItemsSynchronized = 0;

        /// <summary>
        /// quit after synchronization
        /// </summary>
        [NonPersistent]
        public bool QuitAtEnd = false;

        /// <summary>
        /// Synchronize the complete Store or just the folders in the SynchronizationFile.
        /// </summary>
        public bool SynchronizeAllFolders = false;

        /// <summary>
        /// for calculation of time till now
        /// </summary>
        private DateTime datStartFoldersExamined = DateTime.Now;
        #endregion variables for internal purpose only and no need to save

        #region strings statt resource files

        /// <summary>
        /// Copied from the local session's OutlookVersion in Initialize; it stays empty if no local
        /// session was created.
        /// </summary>
        private string strOutlookVersion = "";
        #endregion strings statt resource files

        #endregion local or centrally stored variables and objects

        #region constructors

        internal clsSyncTask()
        {
        }

        /// <summary>
        /// Binds the task to an XPO Session so that it can be loaded and saved through that
        /// session.
        /// </summary>
        internal clsSyncTask(Session session)
            : base(session)
        {
        }


        /// <summary>
        /// Lets XPO build the object with explicit class metadata.
        /// </summary>
        internal clsSyncTask(Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo)
            : base(session, classInfo)
        {
        }
        #endregion constructors

        #region add in the values of one sychronizationconfigfile
        #endregion add in the values of one sychronizationconfigfile

        #region methods

        //---manuelle Methoden---//

        #region public methods

        public bool Initialize()
        {
            // Every exit path, including the early returns and exceptions, reaches the finally
            // block, so the method-enter log entry always gets a matching leave entry.
            SiAuto.Main.EnterMethod(Level.Debug, "Initialize");

            // Stays false unless the remote logon succeeds; every earlier failure returns false
            // directly.
            bool bolReturn = false;
            try
            {
                //1. local session
                myLocalSession = clsOutlookHelpers.GetRdoSession();
                // The version is logged and kept before the null check that can end the method,
                // but only when a session exists.
                if (myLocalSession != null)
                {
                    SiAuto.Main.LogMessage("Outlook version: " +
                        myLocalSession.OutlookVersion);
                    strOutlookVersion = myLocalSession.OutlookVersion;
                }
                // A missing local session ends setup at once, with State still at its initial
                // value.
                if (myLocalSession != null)
                {
                    State = SyncState.LocalSessionCreated;
                }
                else
                {
                    return false;
                }

                //2. remote session
                myRemoteSession = clsOutlookHelpers.GetRdoSession();
                // Both sessions come from the same helper call, so each side gets its own session
                // object.
                if (myRemoteSession != null)
                {
                    State = SyncState.RemoteSessionCreated;
                }
                else
                {
                    return false;
                }

                //3. Profiles
                if (clsOutlookHelpers.CreateNewProfileNew())
                {
                    // Profile creation has to succeed before either logon is tried; if it fails,
                    // State stays at RemoteSessionCreated.
                    State = SyncState.ProfileCreated;
                    RemoteProfileCreated = true;
                }
                else
                {
                    return false;
                }

                //4. LogOn
                bool showDialog = false;

                //4.1 LocalLogon
                if (!String.IsNullOrEmpty(clsGlobal.strDefaultOutlookProfile))
                {
                    // The local logon runs only when a default Outlook profile name is known; an
                    // exception from Logon is only logged, and the LoggedOn check below decides
                    // the result.
                    try
                    {
                        myLocalSession.Logon(clsGlobal.strDefaultOutlookProfile, clsUtilities.missing,
                                             clsUtilities.missing, showDialog, clsUtilities.missing, true);
                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }

                    // Reached even after a logged exception, so a failed Logon call returns false
                    // unless the session still reports that it is logged on.
                    if (myLocalSession.LoggedOn)
                    {
                        State = SyncState.LoggedOnLocal;
                    }
                    else
                    {
                        return false;
                    }
                }
                // The same variable is passed to both logons, so the local call always receives
                // false and the remote call receives true.
                showDialog = true;

                //4.2 RemoteLogon
                myRemoteSession.Logon("wisSynchPST", clsUtilities.missing, clsUtilities.missing, showDialog, clsUtilities.missing, true);
                // The remote logon to the fixed profile name is not wrapped in try/catch, so an
                // exception from it leaves Initialize through the finally block and reaches the
                // caller.
                if (myRemoteSession.LoggedOn)
                {
                    State = SyncState.LoggedOnRemote;
                    bolReturn = true;
                }
                else
                {
                    return false;
                }

                // The returned name is discarded; the call runs for its side effect of caching the
                // sync-issues folder name in Settings while the local session may be logged on.
                GetNameOfSynchronizationProblemsError(null);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "Initialize");
            }

            return bolReturn;
        }

        /// <summary>
        /// Returns the localized name of the Synchronization Problems/Error folder
        /// </summary>
        /// <param name="myStore">optional; to return a synchronization error folder name, even though he synchronization profile isn't logged on </param>
        private string GetNameOfSynchronizationProblemsError(RDOStore myStore)
        {

            // The Settings value works as a cache: when it is already filled, it is returned
            // without any COM call; otherwise the name is looked up once and saved for later runs.
            SiAuto.Main.EnterMethod(Level.Debug, "GetNameOfSynchronizationProblemsError");

            // If the lookup throws, the catch only logs, and the method returns whatever this
            // holds at that point.
            string strReturn = "";
            try
            {
                RDOFolder synchronizationFolder = null;
                strReturn = Settings.Default.SynchronizationProblemsFolderName;

                // Only an empty cached name triggers a lookup; a non-empty value is returned
                // unchanged, even if the Outlook folder has been renamed since.
                if (string.IsNullOrEmpty(strReturn))
                {
                    // With a store given, only a primary Exchange mailbox is asked for its
                    // sync-issues folder; any other store kind leaves the folder null, so the
                    // empty name is returned and nothing is cached.
                    if (myStore != null)
                    {
                        if (myStore.StoreKind == TxStoreKind.skPrimaryExchangeMailbox)
                        {
                            synchronizationFolder = myStore.GetDefaultFolder(rdoDefaultFolders.olFolderSyncIssues);
                        }
                    }
                    else
                    {
                        //Has one the profile a network connection?
                        if (myLocalSession.LoggedOn)
                        {
                            synchronizationFolder = myLocalSession.GetDefaultFolder(rdoDefaultFolders.olFolderSyncIssues);
                        }
                    }
                    if (synchronizationFolder != null)
                    {
                        strReturn = synchronizationFolder.Name;
                        // Persisting the name right away means later calls, even without a
                        // logged-on session or Exchange store, get it from Settings.
                        Settings.Default.SynchronizationProblemsFolderName = strReturn;
                        Settings.Default.Save();
                    }
                    // The COM reference is released and a cleanup is forced whether or not a
                    // folder was found, so the Redemption object is not kept alive until
                    // finalization.
                    clsUtilities.ReleaseCOMIfNotNull(synchronizationFolder);
                    synchronizationFolder = null;
                    clsUtilities.GCCleanup();
                }

            }
            catch
            {
                // A failed lookup is treated as normal and logged only at debug level; the caller
                // gets a name or an empty string, never an exception.
                SiAuto.Main.LogDebug("Sync Issue Folder not found");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetNameOfSynchronizationProblemsError");

            }
            return strReturn;
        }


        public void LoadOutlookFiles()
        {

            SiAuto.Main.EnterMethod(Level.Debug, "LoadOutlookFiles");

            try
            {
                // When the left side is the local store, the target (side 1) is loaded before the
                // source (side 0); otherwise the source is loaded first. Both sides are always
                // loaded, and the order only changes which store is opened first.
                if (bolLeftIsLocal)
                {
                    LoadOutlookFile(1);
                    LoadOutlookFile(0);
                }
                else
                {
                    LoadOutlookFile(0);
                    LoadOutlookFile(1);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "LoadOutlookFiles");

            }
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// Opens the store for one side: 0 reads the source ID, left path and bolLeftIsLocal; 1
        /// reads the target ID, right path and bolRightIsLocal. Any other value leaves the store ID
        /// empty, so nothing is opened and neither store field changes. A local store is opened by
        /// its entry ID, a non-local one through OpenExternalPstFile, and the result is written to
        /// mySourceStore or myTargetStore.
        /// </summary>
        private void LoadOutlookFile(int intSideCounter)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsSyncTask.LoadOutlookFile");

            SiAuto.Main.LogInt(Level.Debug, "intSideCounter", intSideCounter);
            try
            {
                string strStoreId = "";
                string strPath = "";
                bool bolIsLocal = false;

                RDOStore myStore = null;

                switch (intSideCounter)
                {
                    case 0:
                        strStoreId = strSourceStoreId;
                        strPath = strLeftPath;
                        bolIsLocal = bolLeftIsLocal;
                        break;
                    case 1:
                        strStoreId = strTargetStoreId;
                        strPath = strRightPath;
                        bolIsLocal = bolRightIsLocal;
                        break;
                }

                // Starts as true, so only a path ending in "pst" is checked for existence; store
                // paths of any other form pass straight through.
                bool bolStoreOrFileOK = true;

                /*
                 * Now we are going to check if the file exists.
                 * StoreID will be ignored for an file synchronization
                 * so the targeted pst file may be given here in an placeholder
                 */
                if (strPath.EndsWith("pst", StringComparison.OrdinalIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(strPath))
                    {
                        // When the .pst file is missing, the flag turns false, which later skips
                        // opening the store and leaves the store field for this side unchanged.
                        bolStoreOrFileOK = clsUtilities.FileExists(strPath);

                        if (!bolStoreOrFileOK)
                        {
                            string strMessage =
                                string.Format(Resources.TheFileX0DoesnTExistsAnyLonger, strPath);

                            // The message box is shown only when not Silent, but the message is
                            // logged in both cases, so silent runs still record why the side was
                            // skipped.
                            if (!Silent)
                            {
                                MessageBox.Show(
                                    strMessage,
                                    Resources.NoAccessToFile1, MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }
                            SiAuto.Main.LogMessage(strMessage);

                        }
                    }
                }

                bool bolIsSource;
                //the parameter bolIsSource is causing side effects downstearm!
                if (intSideCounter == 0) bolIsSource = true; else bolIsSource = false;

                // An empty store ID skips the side completely, regardless of the file check.
                if (strStoreId != "")
                {
                    if (bolStoreOrFileOK)
                    {

                        if (bolIsLocal)
                        {
                            //for opening the exchange account, you need the professional version.
                            if ((clsLicenseInformation.IsPro) || (!string.IsNullOrEmpty(strPath)))
                            {
                                // The lookup result is checked for null before the store details
                                // are read, so a failed lookup skips GetDetailsOfStore and stores
                                // null for this side.
                                myStore = TryToGetRdoStoreFromID(strStoreId);

                                if (myStore != null)
                                {
                                    GetDetailsOfStore(bolIsSource, myStore, "");
                                }
                            }
                            //but there is a workaround, so offer the upgrade
                            else
                            {
                                // The upgrade purchase is started only when the user answers Yes;
                                // with any other answer the method just goes on with a null store.
                                if (MessageBox.Show(
                                    string.Format(
                                        Resources.OnlyTheProfessionalEditionIsAbleToShowAnEx, Environment.NewLine),
                                    Resources.OpeningExchangeAccount, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question)
                                    == DialogResult.Yes)
                                    clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Upgrade);
                            }
                        }
                        else
                        {
                            // For a non-local side, the external .pst path is opened and the store
                            // comes back through the ref argument.
                            OpenExternalPstFile(bolIsSource, ref myStore, strPath);
                        }

                        // Runs whenever the ID is non-empty and the file check passed, so a side
                        // that failed to open overwrites its store field with null.
                        if (intSideCounter == 0)
                        {
                            mySourceStore = myStore;
                        }
                        else
                        {
                            myTargetStore = myStore;
                        }

                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsSyncTask.LoadOutlookFile");

            }
        }
        #endregion
        #endregion methods
    }
}
