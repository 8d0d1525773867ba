/*
 * Runs one synchronization pass between a source and a target Outlook store and records which
 * folders were chosen and which exist. StartSynchronization is the entry point. It resets the
 * cancel and error flags, checks the licence and version, and loads both stores. It then hands off
 * to GetJobs, which collects jobs per folder, optionally shows a preview, executes the jobs and
 * finally saves an index of the synchronized state. The fields bolCancel and bolError are shared
 * by every step and checked between steps to stop early. The two RDOStore fields exist only
 * between LoadStores and the finally block that releases them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Redemption;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using Gurock.SmartInspect;
using static Gurock.SmartInspect.SiAuto;

namespace SynchPST
{
    public partial class clsSyncTask : XPObject
    {
        //This class is the batch job for synchronizing

        public void SaveSelectedFolders()
        {
            // Selected folders are persisted as one pipe-joined string on the stored record for
            // this source/target store pair.
            string strSelectedFolders = GetSelectedFolders();

            // The record is keyed by the pair of store ids. When no record exists yet, one is
            // created for the pair before the value is assigned, so saving always has a record to
            // write.
            clsSyncDataStore DataStore = clsHelpers.GetDataStore(this.strSourceStoreId, this.strTargetStoreId);
            //Called when the folder is not found in the internal clsSyncDataStore list
            if (DataStore == null)
            {
                DataStore = new clsSyncDataStore();
                DataStore.SourceStoreId = this.strSourceStoreId;
                DataStore.TargetStoreId = this.strTargetStoreId;
            }

            DataStore.LastSelectedFolders = strSelectedFolders;

            DataStore.Save();
        }

        public string GetSelectedFolders()
        {
            // Each folder path is followed by a separator, and the trailing one is removed
            // afterwards. For example, folders "A" and "B" give "A|B|", which is trimmed to "A|B".
            StringBuilder sb = new StringBuilder();
            foreach (clsSyncFolder myFolder in this.ToDoFolders.Values)
            {
                sb.Append(myFolder.FolderPath);
                sb.Append("|");
            }
            string strResult = sb.ToString();
            // With no folders the builder is empty and the Substring call is skipped, which would
            // otherwise get a length of -1; the result is then an empty string.
            if (strResult != "")
            {
                strResult = strResult.Substring(0, strResult.Length - 1);
            }

            return strResult;
        }

        public void StartSynchronization()
        {
            Main.EnterMethod(Level.Debug, "StartSynchronization");

            try
            {
                Main.LogMessage(string.Format("{0}Start Synchronization{1}", "-- ", " --"));
                Main.LogMessage(string.Format("Source: '{0}'", strSourceName));
                Main.LogMessage(string.Format("Target: '{0}'", strTargetName));
                Main.LogMessage("Sync Direction: " + SyncDirectionToString(SyncDirection));

                bool bolResult = false;
                // The flags are reset at the start of every run because later steps only ever set
                // them, and each step reads them to decide whether to go on.
                bolCancel = false;
                bolError = false;

                strCurrentTargetFolderEntryId = "";

                DeletedSourceFolders = new List<string>();
                DeletedTargetFolders = new List<string>();

                myJobs = new List<clsJob>();

                // PrepareGoOn either returns false or throws, so negating it yields true to
                // continue. An exception it throws leaves this method through the finally block
                // below.
                bolResult = !PrepareGoOn();

                if (bolResult)
                {
                    // Each stage runs only if every earlier stage succeeded. A failed version
                    // check or a failed store load skips the whole synchronization, but the
                    // cleanup still runs.
                    bolResult = CheckVersion();
                }

                if (bolResult)
                {
                    bolResult = LoadStores();
                }

                if (bolResult)
                {
                    // The chosen direction is stored in the application settings object as an int.
                    Properties.Settings.Default.LastSynchronizationMode = (int)SyncDirection;

                    // Deleted folders are collected before any jobs are built. The two lists reset
                    // above receive this information for the current run.
                    GetDeletedFoldersOnBothSides();

                    // Each folder to synchronize gets empty message dictionaries, so message lists
                    // from an earlier run in the same task object are not mixed into this one.
                    foreach (clsSyncFolder myFolder in this.ToDoFolders.Values)
                    {
                        myFolder.SourceMessages = new Dictionary<string, clsMessage>();
                        myFolder.TargetMessages = new Dictionary<string, clsMessage>();
                    }

                    // GetJobs does the collecting, previewing, executing and index saving. It
                    // reports problems only through bolCancel and bolError, which are read right
                    // after it returns.
                    GetJobs();

                    if (!bolError && !bolCancel)
                    {
                        // The reminder depends on the item count and the registration flag and
                        // appears only after a run without error or cancel.
                        if (this._ItemsSynchronizedCount > 50 && clsLicenseInformation.Registered == false)
                        {
                            ShowReminder();
                        }

                        Main.LogMessage(string.Format("{0}Synchronization finished{1}", "-- ", " --"));

                        // The last synchronization time is updated only after a run that finished
                        // without cancel or error.
                        LastSynchronizationTime = DateTime.Now;
                    }
                    else
                    {
                        Main.LogMessage(string.Format("{0}Synchronization cancelled{1}", "-- ", " --"));    
                    }
                    

                    // Folder trees are refreshed and the result message shown whether the run
                    // finished or was cancelled.
                    RefreshFolderTreeList();

                    ShowSuccessOrNot();
                }
            }
            finally
            {
                // Both store COM objects are released and the fields cleared on every path,
                // including when loading failed or an exception was thrown.
                clsUtilities.ReleaseCOMIfNotNull(mySourceStore);
                // Releasing a null store is skipped by the helper, so a store that failed to load
                // is not a problem here.
                clsUtilities.ReleaseCOMIfNotNull(myTargetStore);

                // Clearing the fields keeps later code from using the released COM objects;
                // LoadStores assigns them again on the next run.
                mySourceStore = null;
                myTargetStore = null;

                clsUtilities.GCCleanup();
                Main.LeaveMethod(Level.Debug, "StartSynchronization");
            }
        }

        private static void ShowReminder()
        {
            Main.EnterMethod(Level.Debug, "ShowReminder");

            try
            {
                // The reminder text is assembled from resource strings separated by line breaks.
                // One line is formatted with the evaluation day count and the word for days.
                StringBuilder sb = new StringBuilder();
                sb.Append(SynchPST.Properties.Resources.ThankYouForYourInterest);
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.WeHopeYouEnjoy);
                sb.Append(System.Environment.NewLine);
                sb.Append(string.Format(SynchPST.Properties.Resources.ThisProgramIsNotFree, clsLicenseInformation.cintEvaluationDays, SynchPST.Properties.Resources.Days));
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.BuyingSynchPstIsSimple);
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.YouWillGetFreeUpdates);
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.Furthermore30DayMoneyBackGuarantee);
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.DoYouWantToBuyHome);
                sb.Append(System.Environment.NewLine);
                sb.Append(SynchPST.Properties.Resources.OrDoYouWantToBuyPro);

                // The dialog is disposed when the block ends. A purchase is started only when the
                // dialog closes with OK, using the argument the dialog exposes.
                using (frmBuyNow myBuyNow = new frmBuyNow())
                {
                    myBuyNow.MessageText = sb.ToString();
                    if (myBuyNow.ShowDialog() == DialogResult.OK)
                    {
                        clsUtilities.BuyNow(myBuyNow.BuyNowArgument);
                    }
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "ShowReminder");
            }
        }

        /// <summary>
        /// Checks the licensed user name and email address against a list of blocked combinations
        /// </summary>
        private bool PrepareGoOn()
        {
            Main.EnterMethod(Level.Debug, "PrepareGoOn");

            // The result is true only just before the exception is thrown. A normal return
            // therefore always gives false, and the caller negates it to continue.
            bool bolResult = false;
            try
            {
                List<string> KnownCombinations = new List<string>();
          
                // The combination is the user name directly followed by the email address, with no
                // separator between them.
                string strUsedCombination = clsLicenseInformation.Username + clsLicenseInformation.UserEmailAddress;

                if (KnownCombinations.Contains(strUsedCombination))
                {
                    bolResult = true;
                    throw new Exception("General execution error Nr. 89777");
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "PrepareGoOn");
            }
            return bolResult;
        }

        private void RefreshFolderTreeList()
        {
            Main.EnterMethod(Level.Debug, "RefreshFolderTreeList");

            try
            {
                bool bolRefreshSource = false;
                bool bolRefreshTarget = false;
                // Only the side that can receive new folders is refreshed. ToRight writes to the
                // target, ToLeft to the source, and TwoWay may write to both. Each refresh is
                // further gated by the flag recording that a folder was created on that side.
                switch (SyncDirection)
                {
                    case eSyncDirection.ToRight:
                        if (bolRightFolderCreated)
                        {
                            bolRefreshTarget = true;
                        }
                        break;
                    case eSyncDirection.ToLeft:
                        if (bolLeftFolderCreated)
                        {
                            bolRefreshSource = true;
                        }
                        break;
                    case eSyncDirection.TwoWay:
                        if (bolRightFolderCreated)
                        {
                            bolRefreshTarget = true;
                        }

                        if (bolLeftFolderCreated)
                        {
                            bolRefreshSource = true;
                        }
                        break;
                    default:
                        break;
                }

                if (bolRefreshSource)
                {
                    // True selects the source side of the parent form's display and false selects
                    // the target side.
                    this.frmParent.ShowDataStoreContent(true);
                }

                if (bolRefreshTarget)
                {
                    this.frmParent.ShowDataStoreContent(false);
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "RefreshFolderTreeList");
            }
        }

        private void ShowSuccessOrNot()
        {
            Main.EnterMethod(Level.Debug, "ShowSuccessOrNot");

            try
            {
                // In silent mode no message box is shown at all. Otherwise a cancel takes
                // precedence over an error, and the success box is also suppressed when the
                // program is to quit at the end.
                if (!Silent)
                {
                    if (!bolCancel)
                    {
                        if (!bolError)
                        {
                            if (!QuitAtEnd)
                            {
                                MessageBox.Show(SynchPST.Properties.Resources.YourOutlookWasSynchronizedSuccessfully, SynchPST.Properties.Resources.SynchronizationSucceeded, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            MessageBox.Show(SynchPST.Properties.Resources.AnErrorOccurredDuringSynchronization, SynchPST.Properties.Resources.ErrorDuringSynchronization, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(SynchPST.Properties.Resources.SynchronizationWasCancelled1, SynchPST.Properties.Resources.SynchronizationCancelled, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "ShowSuccessOrNot");
            }
        }

        public void SaveAllAvailableFolders()
        {
            Main.EnterMethod(Level.Debug, "SaveAllAvailableFolders");

            try
            {
                // The loop runs twice, with i = 0 for the source folders and i = 1 for the target
                // folders; the flag switches on the second pass.
                bool bolIsSource = true;

                string strSource = "";
                string strTarget = "";

                for (int i = 0; i < 2; i++)
                {
                    if (i == 1)
                    {
                        bolIsSource = false;
                    }

                    Dictionary<string, clsSyncFolder> myFolders = null;

                    StringBuilder sb = new StringBuilder();

                    if (bolIsSource)
                    {
                        // Both folder dictionaries must be non-null, since Count is read on them
                        // unconditionally.
                        myFolders = this.mySourceSyncFolders;
                    }
                    else
                    {
                        myFolders = this.myTargetSyncFolders;
                    }

                    // An empty dictionary leaves the side's string empty. Otherwise paths are
                    // joined with "[sep]" and the trailing separator is cut off by its length, so
                    // "A[sep]B[sep]" becomes "A[sep]B".
                    if (myFolders.Count > 0)
                    {
                        //Create a string containing the folder names
                        foreach (clsSyncFolder mySyncFolder in myFolders.Values)
                        {
                            sb.Append(mySyncFolder.FolderPath + "[sep]");
                        }

                        string toSave = sb.ToString();
                        toSave = toSave.Substring(0, toSave.Length - "[sep]".Length);

                        if (bolIsSource)
                        {
                            strSource = toSave;
                        }
                        else
                        {
                            strTarget = toSave;
                        }
                    }
                }


                // The folder lists are stored on the same per-store-pair record as the selected
                // folders, created here if it does not exist yet.
                clsSyncDataStore DataStore = clsHelpers.GetDataStore(this.strSourceStoreId, this.strTargetStoreId);
                //Called when the folder is not found in the internal clsSyncDataStore list
                if (DataStore == null)
                {
                    DataStore = new clsSyncDataStore();
                    DataStore.SourceStoreId = this.strSourceStoreId;
                    DataStore.TargetStoreId = this.strTargetStoreId;
                }

                DataStore.AllAvailableSourceFolders = strSource;
                DataStore.AllAvailableTargetFolders = strTarget;

                DataStore.Save();
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "SaveAllAvailableFolders");
            }
        }

        /// <summary>
        /// Load all relevant stores
        /// </summary>
        private bool LoadStores()
        {
            Main.EnterMethod(Level.Debug, "LoadStores");

            bool bolResult = false;
            try
            {
                // A primary Exchange mailbox is looked up by its store id in the current session.
                // Any other kind is attached from its file path.
                if (LeftStoreKind == TxStoreKind.skPrimaryExchangeMailbox)
                {
                    mySourceStore = TryToGetRdoStoreFromID(strSourceStoreId);
                }
                else
                {
                    mySourceStore = AddStoreByPath(strLeftPath, true);
                }

                if (mySourceStore != null)
                {
                    Main.LogMessage("Source store successfully loaded!");
                }
                else
                {
                    Main.LogMessage("Source store could not be loaded!");
                }

                if (RightStoreKind == TxStoreKind.skPrimaryExchangeMailbox)
                {
                    myTargetStore = TryToGetRdoStoreFromID(strTargetStoreId);
                }
                else
                {
                    myTargetStore = AddStoreByPath(strRightPath, true);
                }

                if (myTargetStore != null)
                {
                    Main.LogMessage("Target store successfully loaded!");
                }
                else
                {
                    Main.LogMessage("Target store could not be loaded!");
                }

                // Success needs both stores. If only one loaded, the method returns false, but
                // that store stays in its field until StartSynchronization releases it.
                if (mySourceStore != null && myTargetStore != null)
                {
                    bolResult = true;
                }

            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "LoadStores");
            }

            return bolResult;
        }

        private RDOStore TryToGetRdoStoreFromID(string strStoreId)
        {
            Main.EnterMethod(Level.Debug, "TryToGetRdoStoreFromID");
            Main.LogArray(Level.Debug, "Parameters", new object[] { strStoreId });

            RDOStore myResult = null;
            try
            {
                // Any exception from the lookup is logged and swallowed, so an unknown or
                // unreachable store id makes this method return null instead of throwing.
                myResult = myLocalSession.GetStoreFromID(strStoreId, clsUtilities.missing);
            }
            catch (Exception ex)
            {
                Main.LogException(ex);
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "TryToGetRdoStoreFromID");
            }

            return myResult;
        }

        /// <summary>
        /// Checks the differences between source and target
        /// </summary>
        private void GetJobs()
        {
            Main.EnterMethod(Level.Debug, "GetJobs");

            try
            {
                Main.LogMessage("Getting the Synchronization Jobs");
                // The job list is rebuilt here and filled by GetJobsOfAllToDoFolders through the
                // shared field, not through a return value.
                myJobs = new List<clsJob>();

                this.GetJobsOfAllToDoFolders();

                // A cancel or error while collecting jobs skips the preview, the execution and the
                // index save together.
                if (!bolCancel && !bolError)
                {
                    bool bolGoOn = false;

                    if (myJobs.Count > 0)
                    {
                        if (Preview)
                        {
                            // The preview can set bolCancel. When the user does not confirm,
                            // bolGoOn stays false and nothing is executed or saved.
                            this.ShowPreview(ref bolGoOn);
                        }
                        else
                        {
                            bolGoOn = true;
                        }

                        if (bolGoOn)
                        {
                            bolGoOn = false;
                            // The count is checked again after the preview. An empty list counts
                            // as success, so the index is still saved.
                            if (myJobs.Count > 0)
                            {
                                Main.LogMessage("Jobs are being processed.");
                                // ProceedJobs returns false only on cancel, so an error is caught
                                // by the bolError check below instead.
                                bolGoOn = this.ProceedJobs();
                                // The target folder COM object kept by job execution is released
                                // right after the jobs finish and the field is cleared.
                                clsUtilities.ReleaseCOMIfNotNull(myCurrentTargetFolder);
                                myCurrentTargetFolder = null;
                            }
                            else
                            {
                                bolGoOn = true;
                            }
                        }


                    }
                    else
                    {
                        // With no jobs the run still goes on to save state, so folders that have
                        // never been indexed get indexed.
                        Main.LogMessage("No Jobs to do!");
                        bolGoOn = true;
                    }

                    if (!bolCancel && !bolError)
                    {
                        if (bolGoOn)
                        {
                            Main.LogMessage("Saving current state to disc");
                            this.OnGlobalProgressCaptionHandler("Index of synchronized folders is being saved", true);
                            // The index is saved only when execution returned true and neither
                            // flag is set, so a partly executed run is not recorded as
                            // synchronized.
                            this.SaveState(this.myJobs, this.ToDoFolders);
                        }
                    }
                    else
                    {
                        Main.LogMessage("Synchronization was cancelled by user");
                    }
                }

                // The job list is dropped at the end, so methods that read myJobs must not run
                // again until StartSynchronization or GetJobs creates a new list.
                myJobs = null;

            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "GetJobs");
            }
        }

        private void ShowPreview(ref bool bolGoOn)
        {
            Main.EnterMethod(Level.Debug, "ShowPreview");

            try
            {
                Main.LogMessage("Showing Preview");
                using (frmPreview myPreview = new frmPreview())
                {
                    // The preview gets the collected jobs and the root names of both stores.
                    myPreview.ReadData(this.myJobs, strSourceRootName, strTargetRootName, frmParent);
                    if (myPreview.ShowDialog(frmParent) == DialogResult.OK)
                    {
                        // On OK the jobs the preview marks as unwanted are removed from the shared
                        // list before execution. Any other dialog result is treated as a user
                        // cancel.
                        bolGoOn = true;
                        DeleteUnwantedJobs(myJobs);
                    }
                    else
                    {
                        bolCancel = true;
                        Main.LogMessage("User cancelled at Preview");
                    }
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "ShowPreview");
            }
        }

        /// <summary>
        /// Collects the Jobs of all folders to synchronize
        /// </summary>
        private void GetJobsOfAllToDoFolders()
        {
            Main.EnterMethod(Level.Debug, "GetJobsOfAllToDoFolders");

            try
            {
                // The progress counter starts at 1, so the global progress value reaches the
                // folder count on the last folder. For example, 3 folders give the values 1, 2 and
                // 3 against a maximum of 3.
                int intCounterFolders = 1;

                int gesamt = this.ToDoFolders.Count;

                Main.LogMessage(string.Format("Number of Folders to synchronize: {0}", gesamt));

                OnGlobalProgressMaxHandler(gesamt);
                OnGlobalProgressMinHandler(0);

                this.OnProgressStartTimeHandler(DateTime.Now);

                this.intFoldersToExamine = this.ToDoFolders.Count;
                this.intFoldersExamined = 0;
                datStartFoldersExamined = System.DateTime.Now;

                foreach (clsSyncFolder myFolder in this.ToDoFolders.Values)
                {
                    // The examined count is increased before the cancel check, so a folder reached
                    // right after a cancel is counted but not processed.
                    intFoldersExamined++;

                    // Cancel is checked before a folder is processed and error after it, so an
                    // error stops collection with the failing folder as the last one.
                    if (bolCancel)
                    {
                        break;
                    }

                    this.OnGlobalProgressValueHandler(intCounterFolders);
                    this.OnGlobalProgressCaptionHandler(myFolder.FolderName, true);

                    GetJobsOfFolder(myFolder);

                    if (bolError)
                    {
                        break;
                    }

                    intCounterFolders++;
                }

                // Jobs of all folders build up in the shared myJobs list, whose total is logged
                // here.
                Main.LogMessage(string.Format("{0} Jobs found", myJobs.Count));



            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "GetJobsOfAllToDoFolders");
            }
        }

        /// <summary>
        /// Save the current index so that one is synced with the other
        /// </summary>
        /// <param name="myJobs">The job logfile</param>
        /// <param name="myFolders">List of folders that will be saved</param>
        private void SaveState(List<clsJob> myJobs, Dictionary<string, clsSyncFolder> myFolders)
        {
            Main.EnterMethod(Level.Debug, "SaveState");

            try
            {
                // The temporary list holds one job per folder to index. First come the folders
                // that had jobs, then the folders without jobs that were never indexed before.
                List<clsJob> colTempJobs = new List<clsJob>();

                SaveState_GetJobFolders(colTempJobs, myJobs);

                SaveState_IndexUnchangedFolders(colTempJobs);

                this.OnProgressCaptionHandler(SynchPST.Properties.Resources.IndexOfFoldersIsBeingCreated, true);
                this.OnProgressMinHandler(0);
                this.OnProgressValueHandler(0);

                OnHideProgressBarHandler(false);
                OnGlobalProgressHideHandler(true);

                this.OnProgressStartTimeHandler(System.DateTime.Now);

                Application.DoEvents();

                System.DateTime start = System.DateTime.Now;
                System.DateTime lastUpdate = System.DateTime.Now;

                // When no folder needs indexing, only the last synchronization time is saved for
                // every selected folder, using the false side flag.
                if (colTempJobs.Count == 0)
                {
                    //The folders would otherwise not get indexed
                    foreach (clsSyncFolder myFolder in this.ToDoFolders.Values)
                    {
                        myFolder.SaveLastSynchronzationTime(DateTime.Now, false);
                    }
                }
                else
                {
                    //Gesamtanzahl Ordner ermitteln
                    int gesamt = colTempJobs.Count;
                    //Zahler für aktueller Ordner
                    int current = 0;

                    OnProgressGesamtHandler(string.Format(SynchPST.Properties.Resources.OfX0FoldersAreIndexed, gesamt));
                    OnProgressMaxHandler(gesamt);

                    Application.DoEvents();

                    foreach (clsJob oneJob in colTempJobs)
                    {

                        current++;

                        string caption = SynchPST.Properties.Resources.X0OfX1FoldersAreBeingIndexed;
                        caption = string.Format(caption, current, gesamt);

                        OnProgressGesamtHandler(string.Format("{0}: {1}", caption, oneJob.FolderPath));
                        OnProgressValueHandler(current);

                        TimeSpan ts = System.DateTime.Now - lastUpdate;

                        // The estimated finish time and the UI message pump are updated at most
                        // every 200 ms, which keeps the progress display cheap with many folders.
                        if (ts.TotalMilliseconds > 200)
                        {
                            TimeSpan dauer = System.DateTime.Now - start;

                            // Elapsed seconds are truncated to whole seconds. During the first
                            // second it is 0, so the estimated finish is simply now. For
                            // example, 10 s for 5 of 20 folders gives 2 s per folder and a finish
                            // 30 s ahead.
                            int elapsedSeconds = (int)dauer.TotalSeconds;

                            // The divisor is at least 1 here because it is increased before this
                            // point, so there is no division by zero.
                            double perFolder = (double)elapsedSeconds / current;

                            System.DateTime finish = DateTime.Now.AddSeconds((perFolder * (gesamt - current)));

                            this.OnProgressEndTimeHandler(finish);

                            Application.DoEvents();

                            lastUpdate = System.DateTime.Now;
                        }

                        // A folder is indexed only when all four ids are present on both sides. A
                        // folder that still lacks a source or target counterpart is skipped, while
                        // the progress still counts it.
                        if (!string.IsNullOrEmpty(oneJob.Folder.SourceEntryId)
                            && !string.IsNullOrEmpty(oneJob.Folder.SourceStoreId)
                            && !string.IsNullOrEmpty(oneJob.Folder.TargetEntryId)
                            && !string.IsNullOrEmpty(oneJob.Folder.TargetStoreId))
                        {
                            // The false side flag is always saved, and the true side only for
                            // two-way runs. Current messages are saved for both sides regardless
                            // of direction.
                            oneJob.Folder.SaveLastSynchronzationTime(DateTime.Now, false);
                            if (SyncDirection == eSyncDirection.TwoWay)
                            {
                                oneJob.Folder.SaveLastSynchronzationTime(DateTime.Now, true);
                            }

                            oneJob.Folder.SaveCurrentMessages(false, SyncTaskName);
                            oneJob.Folder.SaveCurrentMessages(true, SyncTaskName);

                            bool bolSaveUnreadMessages = false;
                            // Unread state is saved only for folders whose default item type is
                            // mail or appointment.
                            if ((oneJob.Folder.DefaultItemType == Redemption.rdoDefaultItemType.olMailItem || oneJob.Folder.DefaultItemType == Redemption.rdoDefaultItemType.olAppointmentItem))
                            {
                                bolSaveUnreadMessages = true;
                            }

                            if (bolSaveUnreadMessages)
                            {
                                oneJob.Folder.SaveUnreadMessages(false, SyncTaskName);
                                oneJob.Folder.SaveUnreadMessages(true, SyncTaskName);
                            }
                        }
                    }
                }

                this.OnHideProgressBarHandler(true);

                Application.DoEvents();
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "SaveState");
            }
        }

        private void SaveState_IndexUnchangedFolders(List<clsJob> colTempJobs)
        {
            Main.EnterMethod(Level.Debug, "SaveState_IndexUnchangedFolders");

            try
            {
                // A folder counts as already queued when a job in the list matches all four of its
                // ids. The check at the top of the inner loop ends the search on the pass after a
                // match.
                foreach (clsSyncFolder myFolder in this.ToDoFolders.Values)
                {

                    string strSourceEntryId = myFolder.SourceEntryId;
                    string strSourceStoreId = myFolder.SourceStoreId;
                    string strTargetEntryId = myFolder.TargetEntryId;
                    string strTargetStoreId = myFolder.TargetStoreId;

                    bool bolFolderIsInSyncList = false;
                    foreach (clsJob myJob in colTempJobs)
                    {
                        if (bolFolderIsInSyncList)
                        {
                            break;
                        }

                        clsJob ProbablyThatJob = myJob;

                        if (strSourceEntryId == ProbablyThatJob.Folder.SourceEntryId)
                        {
                            if (strSourceStoreId == ProbablyThatJob.Folder.SourceStoreId)
                            {
                                if (strTargetEntryId == ProbablyThatJob.Folder.TargetEntryId)
                                {
                                    if (strTargetStoreId == ProbablyThatJob.Folder.TargetStoreId)
                                    {
                                        bolFolderIsInSyncList = true;
                                    }
                                }
                            }
                        }
                    }

                    if (!bolFolderIsInSyncList)
                    {
                        List<string> ListTemp = new List<string>();

                        //Check if one of the two sides is filled
                        bool bolIndexFolder = false;

                        // Without a source entry id the index lookup is done with the target ids
                        // passed in the source positions, so a folder known on only one side can
                        // still be looked up.
                        if (!string.IsNullOrEmpty(myFolder.SourceEntryId))
                        {
                            bolIndexFolder = clsSyncFolder.WasSyncFolderIndexed(
                              this.SyncTaskName,
                              myFolder.SourceEntryId,
                              myFolder.SourceStoreId,
                              myFolder.TargetEntryId,
                              myFolder.TargetStoreId);
                        }
                        else
                        {
                            bolIndexFolder = clsSyncFolder.WasSyncFolderIndexed(
                               this.SyncTaskName,
                               myFolder.TargetEntryId,
                               myFolder.TargetStoreId,
                               myFolder.SourceEntryId,
                               myFolder.SourceStoreId);
                        }

                        // Only folders not already indexed for this task are added. The new job's
                        // path is set from the folder's name, not from its full path.
                        if (!bolIndexFolder)
                        {
                            clsJob myJob = new clsJob();
                            myJob.Folder = myFolder;
                            myJob.FolderPath = myFolder.FolderName;
                            colTempJobs.Add(myJob);
                        }
                    }

                    Application.DoEvents();
                }

            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "SaveState_IndexUnchangedFolders");
            }
        }

        private void SaveState_GetJobFolders(List<clsJob> colTempJobs, List<clsJob> myJobs)
        {
            Main.EnterMethod(Level.Debug, "SaveState_GetJobFolders");

            try
            {
                // Folder delete jobs are left out, so a deleted folder gets no index entry. For
                // each remaining folder identity only the first job is kept, which prevents
                // indexing a folder once per job.
                foreach (clsJob myJob in myJobs)
                {
                    //If the folder was deleted it should not be added to index
                    if (myJob.Action != clsGlobal.wisAction.DeleteFolderSource
                        && myJob.Action != clsGlobal.wisAction.DeleteFolderTarget)
                    {
                        string strSSI = myJob.Folder.SourceStoreId;
                        string strSEI = myJob.Folder.SourceEntryId;
                        string strTSI = myJob.Folder.TargetStoreId;
                        string strTEI = myJob.Folder.TargetEntryId;
                        bool bolFolderIsInSyncList = false;

                        // Folders are compared by their four ids, not by reference or path. Two
                        // jobs for the same folder pair therefore merge into one even if they are
                        // separate objects.
                        foreach (clsJob PreJob in colTempJobs)
                        {
                            if (bolFolderIsInSyncList)
                            {
                                break;
                            }

                            if (strSEI == PreJob.Folder.SourceEntryId)
                            {
                                if (strSSI == PreJob.Folder.SourceStoreId)
                                {
                                    if (strTEI == PreJob.Folder.TargetEntryId)
                                    {
                                        if (strTSI == PreJob.Folder.TargetStoreId)
                                        {
                                            bolFolderIsInSyncList = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (!bolFolderIsInSyncList)
                        {
                            colTempJobs.Add(myJob);
                        }
                    }

                    // The message pump runs once per job, including skipped delete jobs, which
                    // keeps the UI responsive during long scans.
                    Application.DoEvents();

                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "SaveState_GetJobFolders");
            }
        }

        /// <summary>
        /// Executes the given list of Jobs
        /// </summary>
        /// <returns>true if successful</returns>
        private bool ProceedJobs()
        {
            Main.EnterMethod(Level.Debug, "ProceedJobs");
            Main.LogArray(Level.Debug, "Parameters", new object[] { myJobs.Count });

            bool bolResult = false;
            try
            {
                int gesamt = myJobs.Count;
                int current = 0;

                System.DateTime lastUpdate = System.DateTime.Now;

                // The progress display is set up only when there are jobs; it also switches from
                // the global bar to the job bar.
                if (gesamt > 0)
                {
                    OnProgressCaptionHandler(SynchPST.Properties.Resources.JobsAreBeingExecuted, true);
                    OnProgressGesamtHandler(string.Format(SynchPST.Properties.Resources.ZeroOfXJobsExecuted, gesamt));
                    OnProgressMinHandler(0);
                    OnProgressMaxHandler(gesamt);
                    OnProgressValueHandler(0);

                    OnHideProgressBarHandler(false);
                    OnGlobalProgressHideHandler(true);
                }

                // Missing folders are created before any job runs, so Get and Push jobs find their
                // destination folder. Its return value is not used here; a failure shows up
                // through bolError.
                CheckIfFoldersExist();

                foreach (clsJob myJob in myJobs)
                {
                    // The flags are checked before each job, so a cancel or error stops at the
                    // next job and leaves the remaining jobs undone.
                    if (bolCancel || bolError)
                    {
                        break;
                    }

                    current++;

                    if (myJob != null)
                    {
                        switch (myJob.Action)
                        {
                            case clsGlobal.wisAction.Unassigned:
                                //Don't know what to do
                                break;
                            case clsGlobal.wisAction.Delete:
                                ProceedDeleteJob(myJob, mySourceStore, myTargetStore);
                                break;
                            case clsGlobal.wisAction.Get:
                                // Get passes the target store first and the source store second,
                                // the reverse of Push, because it copies in the opposite
                                // direction.
                                ProceedGetJob(myJob, myTargetStore, mySourceStore, false);
                                break;
                            case clsGlobal.wisAction.Push:
                                ProceedPushJob(myJob, mySourceStore, myTargetStore);
                                break;
                            case clsGlobal.wisAction.Skip:
                                break;
                            case clsGlobal.wisAction.DeleteFolderSource:
                            case clsGlobal.wisAction.DeleteFolderTarget:
                                ProceedDeleteFolderJob(myJob);
                                break;
                            case clsGlobal.wisAction.UnreadStateChanged:
                                break;
                            case clsGlobal.wisAction.CreateFolderSource:
                                break;
                            case clsGlobal.wisAction.CreateFolderTarget:
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        Main.LogDebug("Job was null");
                    }

                    if (current > gesamt)
                    {
                        continue;
                    }

                    Application.DoEvents();

                    OnProgressGesamtHandler(string.Format(SynchPST.Properties.Resources.XOfYJobsExecuted, current, gesamt));
                    OnProgressValueHandler(current);

                    // lastUpdate is set only once before the loop, so this is the time since
                    // execution began and the speed is an average. For example, 30 jobs in 10 s
                    // give 3 per second, and 70 remaining jobs give a finish about 23.3 s ahead.
                    TimeSpan ts = System.DateTime.Now - lastUpdate;
                    if (ts.TotalSeconds > 0)
                    {
                        double speed = current / ts.TotalSeconds;
                        OnProgressValueSpeedHandler(string.Format(SynchPST.Properties.Resources.X0ItemsSecond, string.Format("{0:0.0}", speed)));

                        if (speed != 0)
                        {
                            double duration = (gesamt - current) / speed;
                            System.DateTime finish = System.DateTime.Now.AddSeconds(duration);

                            OnProgressEndTimeHandler(finish);
                        }
                    }
                }

                // The speed text is cleared once execution ends or is stopped.
                OnProgressValueSpeedHandler("");

                if (!bolCancel)
                {
                    // The result depends only on cancel. The caller checks bolError itself before
                    // saving the index.
                    bolResult = true;
                }
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "ProceedJobs");
            }

            return bolResult;
        }

        private bool CheckIfFoldersExist()
        {
            Main.EnterMethod(Level.Debug, "CheckIfFoldersExist");
            bool bolResult = false;
            try
            {
                Main.LogMessage("Checking if all folders exist");

                List<string> myTargetFolders = new List<string>();
                List<string> mySourceFolders = new List<string>();

                // Get jobs write into the source store, so their paths go to the source list; Push
                // jobs write into the target, so theirs go to the target list. Both lists skip
                // duplicate paths.
                foreach (clsJob myJob in myJobs)
                {
                    switch (myJob.Action)
                    {
                        case clsGlobal.wisAction.Unassigned:
                            continue;
                        case clsGlobal.wisAction.Delete:
                            continue;
                        case clsGlobal.wisAction.Get:
                            if (!mySourceFolders.Contains(myJob.FolderPath))
                            {
                                mySourceFolders.Add(myJob.FolderPath);
                            }
                            break;
                        case clsGlobal.wisAction.Push:
                            if (!myTargetFolders.Contains(myJob.FolderPath))
                            {
                                myTargetFolders.Add(myJob.FolderPath);
                            }
                            break;
                        case clsGlobal.wisAction.Skip:
                            continue;

                        case clsGlobal.wisAction.DeleteFolderSource:
                            continue;
                        case clsGlobal.wisAction.DeleteFolderTarget:
                            continue;
                        case clsGlobal.wisAction.UnreadStateChanged:
                            continue;
                        case clsGlobal.wisAction.CreateFolderSource:
                            // Create-folder paths are added without a duplicate check, so a path
                            // can appear twice when a Get or Push job for the same folder comes
                            // first.
                            mySourceFolders.Add(myJob.FolderPath);
                            break;
                        case clsGlobal.wisAction.CreateFolderTarget:
                            myTargetFolders.Add(myJob.FolderPath);
                            break;
                        default:
                            break;
                    }
                }


                // The target list is passed first and the source list second. The result
                // afterwards depends only on whether this step or an earlier one set bolError.
                CreateNewFolders(myTargetFolders, mySourceFolders);

                bolResult = !bolError;
            }
            finally
            {
                Main.LeaveMethod(Level.Debug, "CheckIfFoldersExist");
            }

            return bolResult;
        }
    }
}
