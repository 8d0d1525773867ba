/*
 * Finds or attaches PST stores in a local and a remote Redemption session. It reads the folder
 * hierarchy of the source or target store into path-keyed dictionaries, shows those dictionaries
 * in DevExpress tree lists, and releases the sessions and stores on disposal. GetAllFolders takes
 * mySourceStore or myTargetStore and walks it with GetAllSubFolders into mySourceSyncFolders or
 * myTargetSyncFolders, together with the root name. It then releases the store and clears that
 * field, so a store must be set again before the next call. ShowFoldersInTree later turns the
 * dictionary into nodes, using FindNode to locate each parent. The lookup helpers share
 * myLocalSession and myRemoteSession; TryToAddPstStore can replace myRemoteSession, and store
 * objects they return are left for the caller to release.
 */
using DevExpress;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;

using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Xpo.DB;

using System.Runtime.InteropServices;
using System.Web;

using System.IO;

using Gurock.SmartInspect;
using Redemption;

namespace SynchPST {
    public partial class clsSyncTask : XPObject {

        public enum ProSettingCalendarOptions {
            SynchronizeAll = 0,
            SynchronizeOnlyFollwing = 1
        }

        /// <summary>
        /// Values are numbered explicitly, so each option keeps the same integer even if the
        /// members are reordered.
        /// </summary>
        public enum ProSettingTaskOptions{
            SynchronizeAll = 0,
            SynchronizeOnlyActive = 1,
            SynchronizeOnlyFollwing = 2
        }

#region "Properties"

#region "variable delecraion"

        /// <summary>
        /// Read-only view of intLeftStoreKind, which is assigned outside these members;
        /// RightStoreKind below works the same way for the other side.
        /// </summary>
        public Redemption.TxStoreKind LeftStoreKind
        {
            get { return intLeftStoreKind; }
        }

        public Redemption.TxStoreKind RightStoreKind
        {

            get { return intRightStoreKind; }
         
        }

        public enum eSyncDirection
        {
            ToRight,
            ToLeft,
            TwoWay
        }

        public enum ProgressType
        {
            Index,
            Deletion,
            Action
        }
#endregion

        /// <summary>
        /// Opens a PST using a different session than the local session
        /// </summary>
        /// <param name="strFileName">The Path to the pst file</param>
        /// <returns></returns>
        private RDOStore TryToAddRDOStoreWithPassword(string strFileName, string strPassword)
        {
            // Adds the PST to the remote session with a password and returns the opened store, or
            // null when the add fails; the failure is logged, not rethrown. Only the file name is
            // written to the log, never the password. The remote session's Stores collection is
            // read without a logon check, so the session must already be usable.
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "TryToAddRDOStoreWithPassword");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName });
            RDOStore store = null;
            try
            {
                RDOStores newStores = myRemoteSession.Stores;

                try
                {
                    store = (RDOStore)newStores.AddPstStoreWithPassword(strFileName, clsUtilities.missing, clsUtilities.missing, strPassword, true, clsUtilities.missing);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogDebug("File could not be opened with password");
                    SiAuto.Main.LogException(ex);
                }
                // The collection is released on both the success and the failure path; the
                // returned store is a separate COM object that the caller then holds and must
                // release.
                clsUtilities.ReleaseCOMIfNotNull(newStores);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "TryToAddRDOStoreWithPassword");
            }
            return store;
        }

        /// <summary>
        /// Returns false, after showing a message box, only when the running version is below 11
        /// and IsFileOutlook2003 reports the file. In every other case, including a file that
        /// cannot be read, it returns true.
        /// </summary>
        private bool IsPstFileCompatibleWithCurrentVersion(string strFileName)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "IsPstFileCompatibleWithCurrentVersion");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName });
            bool result = true;
            try
            {
                // Default used when the session reports no version, so an unknown version counts
                // as below 11 and the file check runs.
                int intOutlookVersion = 10;
                //REDEMPTION FEATURE: get currently running outlook version
                string strCurrentVersion = myLocalSession.OutlookVersion;

                if (!string.IsNullOrEmpty(strCurrentVersion))
                {
                    // Only the text before the first dot is parsed; no dot, or a dot at index 0,
                    // keeps the default of 10. When TryParse fails it sets the value to 0, which
                    // is also below 11, so an unparsable major number leads to the file check as
                    // well.
                    int intIndexOfDot = strCurrentVersion.IndexOf('.');
                    if (intIndexOfDot > 0)
                    {
                        int.TryParse(strCurrentVersion.Substring(0, intIndexOfDot), out intOutlookVersion);
                    }
                }
                if (intOutlookVersion < 11)
                {
                    if (IsFileOutlook2003(strFileName))
                    {
                        MessageBox.Show(string.Format(Properties.Resources.YouWantToOpenUnicodeFile, Environment.NewLine), Properties.Resources.OutlookVersionConflict);
                        result = false;
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "IsPstFileCompatibleWithCurrentVersion");
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the byte at offset 10 of the file equals 23. Open and seek
        /// failures are caught, logged and give false.
        /// </summary>
        private bool IsFileOutlook2003(string strFileName)
        {
            bool result = false;

            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "IsFileOutlook2003");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName });
            try
            {
                if (File.Exists(strFileName))
                {
                    try
                    {
                        using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            // Returns false when the file is missing, cannot be opened or is too
                            // short. ReadByte returns -1 past the end of the file. The stream is
                            // opened for reading only, so a read-only file or one another process
                            // holds open is read as well.
                            fs.Position = 10;
                            int intKind = fs.ReadByte();

                            if (intKind == 23)
                            {
                                result = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "IsFileOutlook2003");
            }
            return result;
        }

        /// <summary>
        /// Checks if a pst file is already bound by Outlook and if so returns it
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="bolRemoteSession"></param>
        /// <returns></returns>
        private RDOStore TryToAccessBoundStore(string strFileName, bool bolRemoteSession)
        {
            // Returns the store object for a PST already attached to the remote session, or null.
            // If the remote session is not logged on, it is logged on first with the profile name
            // shown, so calling this can log the session on as a side effect. The search always
            // runs over the remote session's stores; bolRemoteSession does not change which stores
            // are searched.
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "TryToAccessBoundStore");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName, bolRemoteSession });
            RDOStore store = null;

            try
            {
                RDOStores stores = null;
                RDOSession currentSession = null;
                string strStoreEntryID = null;

                if (!myRemoteSession.LoggedOn)
                {
                    SiAuto.Main.LogDebug("Not logged in Remote profile");
                    myRemoteSession.Logon("wisSynchPST", clsUtilities.missing, false, false, clsUtilities.missing, true);
                }

                SiAuto.Main.LogDebug("Accessing Remote Stores");
                stores = myRemoteSession.Stores;

                SiAuto.Main.LogDebug("Searching for Store with FileName");
                RDOStore foundStore = null;
                //Wenn der Pfad nicht gefunden wird oder aus einem anderen Grund ist die Datei nicht auffindbar, erzeugt FindStoreInStore eine Exception; wenn die Exception hier nicht gecaught wird, wird die Exception im main()-Handler nicht gecaught
                //gibt Probleme, wenn eine PST-File im Netzwerk liegt und man in den Shutdown-Modus geht und diese noch nicht unbindet

                if (File.Exists(strFileName))
                {
                    // The file must exist on disk before the search runs; a missing file returns
                    // null without walking the store list.
                    foundStore = FindStoreInStores(strFileName, stores);
                }

                if (foundStore != null)
                {
                    SiAuto.Main.LogDebug("Store already bound!");
                    strStoreEntryID = foundStore.EntryID;

                    if (bolRemoteSession)
                    {
                        currentSession = myRemoteSession;
                    }
                    else
                    {
                        currentSession = myLocalSession;
                    }
                    // The found store stays alive for the caller, because FindStoreInStores
                    // releases only the stores it rejects.
                    store = foundStore;

                }
                currentSession = null;
                // Releasing the collection does not release the found store; the caller releases
                // it when done.
                clsUtilities.ReleaseCOMIfNotNull(stores);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "TryToAccessBoundStore");
            }
            return store;
        }

        /// <summary>
        /// Adds a PST to the local or the remote session's stores and returns it, or null. On
        /// failure the remote session is logged off, released, created anew through
        /// clsOutlookHelpers.GetRdoSession and logged on, and the add is tried once more in that
        /// new remote session, whichever session was asked for first. intError is left unchanged
        /// when the first add succeeds.
        /// </summary>
        private RDOStore TryToAddPstStore(string strFileName, bool bolLocal, ref int intError)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "TryToAddPstStore");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName, bolLocal });
            RDOStore store = null;
            try
            {
                RDOStores stores = null;
                if (bolLocal)
                {
                    stores = myLocalSession.Stores;
                }
                else
                {
                    stores = myRemoteSession.Stores;
                }

                try
                {
                    store = (RDOStore)stores.AddPSTStore(strFileName, clsUtilities.missing, clsUtilities.missing);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);

                    try
                    {
                        // Every reference into the old session is dropped before Logoff and before
                        // a new session is made. myRemoteSession is replaced here, so every other
                        // member uses the new session afterwards.
                        clsUtilities.ReleaseCOMIfNotNull(stores);
                        stores = null;
                        clsUtilities.GCCleanup();

                        myRemoteSession.Logoff();
                        clsUtilities.ReleaseCOMIfNotNull(myRemoteSession);
                        myRemoteSession = null;
                        clsUtilities.GCCleanup();

                        myRemoteSession = clsOutlookHelpers.GetRdoSession();
                        myRemoteSession.Logon("wisSynchPST", clsUtilities.missing, clsUtilities.missing, true, clsUtilities.missing, true);
                        stores = myRemoteSession.Stores;

                        store = (RDOStore)stores.AddPSTStore(strFileName, clsUtilities.missing, clsUtilities.missing);
                    }
                    catch (Exception ex2)
                    {
                        // A failed retry is only logged; the store stays null and the method still
                        // returns normally.
                        SiAuto.Main.LogException(ex2);
                    }

                    // intError takes the code of the first failure when it is an
                    // ExternalException, which COMException derives from. A set error code can
                    // therefore come back together with a store from a successful retry.
                    if (ex is System.Runtime.InteropServices.ExternalException)
                    {
                        ExternalException exS = (System.Runtime.InteropServices.ExternalException)ex;
                        intError = exS.ErrorCode;
                    }
                }
                clsUtilities.ReleaseCOMIfNotNull(stores);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "TryToAddPstStore");
            }
            return store;
        }

        /// <summary>
        /// Returns the attached store for the file, or null. For the local session the search only
        /// runs when that session is logged on; otherwise null is returned without a search. The
        /// remote session's stores are read with no logon check. Unlike TryToAccessBoundStore, this
        /// does not require the file to exist on disk.
        /// </summary>
        private RDOStore IsPstFileBound(string strFileName, bool bolLocalSession)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "IsPstFileBound");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName });
            RDOStore store = null;
            try
            {
                RDOStores stores = null;

                if (bolLocalSession)
                {
                    if (myLocalSession.LoggedOn)
                    {
                        stores = myLocalSession.Stores;
                    }
                }
                else
                {
                    stores = myRemoteSession.Stores;
                }

                if (stores != null)
                {
                    store = FindStoreInStores(strFileName, stores);
                }
                clsUtilities.ReleaseCOMIfNotNull(stores);
                stores = null;
                // Returning inside try still runs the finally block, so the leave entry is always
                // logged.
                return store;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "IsPstFileBound");
            }
        }
        
        /// <summary>
        /// Remote Stores may be invalid. Then a Redemption Exception would be thrown
        /// </summary>
        /// <param name="myStore"></param>
        /// <returns></returns>
        private static TxStoreKind TryToGetStoreKindofStore(RDOStore myStore)
        {
            // Falls back to olPSTUnknown when reading StoreKind throws, so FindStoreInStores skips
            // such a store instead of failing the whole search.
            TxStoreKind myStoreKind = TxStoreKind.olPSTUnknown;
            try
            {
                myStoreKind = myStore.StoreKind;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            return myStoreKind;
        }

        /// <summary>
        /// Wenn ein Store gefunden wird, wird diese zurückgegeben
        /// sollte sie nicht gefunden werden, wird null zurückgegeben
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="myStores"></param>
        /// <returns></returns>
        private static RDOStore FindStoreInStores(string strFileName, RDOStores myStores)
        {
            // Walks the 1-based collection and returns the first ANSI or Unicode PST store whose
            // PstPath equals strFileName, or null. Each store that does not match is released as
            // soon as it has been checked; the match is kept and handed to the caller unreleased.
            // A null collection throws when Count is read, and that exception leaves the method.
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "FindStoreInStores");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strFileName, myStores });
            SiAuto.Main.LogString(Gurock.SmartInspect.Level.Debug, "FileName", strFileName);
            RDOStore store = null;

            try
            {
                // Count is read once. With 3 stores, intMax is 4 and indices 1, 2 and 3 are
                // visited, or fewer if a match ends the loop early.
                int intMax = myStores.Count + 1;
                int intIndex = 1;
                bool bolFound = false;
                while (intIndex < intMax && !bolFound)
                {
                    RDOStore checkStore = myStores[intIndex];
                    switch (TryToGetStoreKindofStore(checkStore))
                    {
                        // Every kind other than the two PST kinds reaches a plain break with no
                        // path comparison, so it can never match.
                        case TxStoreKind.olExchangePublicFolders:
                            break;

                        case TxStoreKind.olGlobalAddressList:
                            break;

                        case TxStoreKind.olOWHBar:
                            break;

                        case TxStoreKind.olPSTANSI:
                        case TxStoreKind.olPSTUnicode:

                            RDOPstStore myPstStore = (RDOPstStore)checkStore;
                            // Only ANSI and Unicode PST stores are compared. The path is compared
                            // ignoring case, as Windows does, so a path that differs in form does
                            // not match.
                            if (string.Equals(myPstStore.PstPath, strFileName, StringComparison.OrdinalIgnoreCase))
                            {
                                bolFound = true;
                                store = checkStore;
                            }
                            break;

                        case TxStoreKind.olPrivateMailbox:
                            break;

                        case TxStoreKind.olPSTUnknown:
                            break;
                    }
                    // checkStore is released only when it is not the match, because the match is
                    // the value returned.
                    if (!bolFound)
                    {
                        clsUtilities.ReleaseCOMIfNotNull(checkStore);
                        checkStore = null;
                    }
                    intIndex++;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "FindStoreInStores");
            }
            return store;
        }

        /// <summary>
        /// Sets the two flags for a PST path. A missing directory shows a warning, sets bolGoOn to
        /// false and leaves bolCreateNew as passed in. An existing directory without the file sets
        /// both flags to true. An existing file sets bolGoOn to true and leaves bolCreateNew as
        /// passed. A path with no directory part gives null from GetDirectoryName, which
        /// Directory.Exists reports as missing, so it takes the warning branch.
        /// </summary>
        private static void CheckIfPathExists(string strToCheck, ref bool bolGoOn, ref bool bolCreateNew)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "CheckIfPathExists");
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { strToCheck, bolGoOn, bolCreateNew });
            try
            {
                string strPath = Path.GetDirectoryName(strToCheck);

                if (!Directory.Exists(strPath))
                {
                    SiAuto.Main.LogDebug("Directory doesn't exist");
                    MessageBox.Show(string.Format(Properties.Resources.PathIsNoLongerAvailable, strToCheck), Properties.Resources.PathNotAvailable, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bolGoOn = false;
                }
                else
                {
                    if (!File.Exists(strToCheck))
                    {
                        SiAuto.Main.LogDebug("File doesn't exists");
                        bolCreateNew = true;
                        bolGoOn = true;
                    }
                    else
                    {
                        bolGoOn = true;
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "CheckIfPathExists");
            }
        }

        /// <summary>
        /// Recursively adds each shown folder below rdoRootFolder to the source or target
        /// dictionary, keyed by its path with the store prefix cut off. A folder is added before
        /// its subfolders are visited, so a parent's entry is inserted ahead of its children's.
        /// Folders that ShouldFolderBeShown rejects are skipped together with everything below
        /// them.
        /// </summary>
        private void GetAllSubFolders(RDOFolder rdoRootFolder, int intStoreNameEndsAtPosition, bool bolLeft)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "GetAllSubFolders");
            SiAuto.Main.LogDebug(string.Format("Folder: '{0}'", rdoRootFolder.Name));
            try
            {
                RDOFolders subFolders = rdoRootFolder.Folders;

                // The Folders collection is 1-based, so indices run from 1 to Count inclusive.
                for (int intIndex = 1; intIndex <= subFolders.Count; intIndex++)
                {
                    RDOFolder subFolder = null;
                    try
                    {
                        // If fetching an item fails, subFolder stays null. ShouldFolderBeShown
                        // returns false for null, so that entry is skipped and the loop goes on.
                        subFolder = subFolders.Item(intIndex);
                    }
                    catch(Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }

                    if (ShouldFolderBeShown(subFolder))
                    {
                        SiAuto.Main.LogDebug(string.Format("Show Folder '{0}'", subFolder.Name));
                        RDOFolder2 subFolder2 = (RDOFolder2)subFolder;

                        clsSyncFolder mySubFolder = new clsSyncFolder();

                        mySubFolder.FolderName = subFolder.Name;

                        string strPath = subFolder2.FolderPath;
                        // Percent-escaped characters are decoded before the prefix is cut, so the
                        // cut position is counted on the decoded text.
                        strPath = System.Uri.UnescapeDataString(strPath);

                        // Cuts off the leading store part using the offset from GetAllFolders.
                        // With a store named "Personal" (8 characters) the offset is 11, so the
                        // path \\Personal\Inbox\Clients becomes Inbox\Clients, and a top-level
                        // folder becomes just Inbox, with no backslash. A path shorter than the
                        // offset makes Substring throw, and that exception leaves this method.
                        mySubFolder.FolderPath = strPath.Substring(intStoreNameEndsAtPosition);

                        mySubFolder.DefaultItemType = subFolder2.DefaultItemType;
                        SiAuto.Main.LogDebug(string.Format("Adding folder '{0}'", mySubFolder.FolderPath));
                        try
                        {
                            if (bolLeft)
                            {
                                // Dictionary.Add throws on a duplicate path, and the exception is
                                // caught below. The first folder with that path keeps its entry,
                                // the duplicate is dropped, and its children are still walked.
                                mySourceSyncFolders.Add(mySubFolder.FolderPath, mySubFolder);
                            }
                            else
                            {
                                myTargetSyncFolders.Add(mySubFolder.FolderPath, mySubFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            SiAuto.Main.LogException(ex);
                        }

                        RDOFolders childSubFolders = subFolder2.Folders;

                        //nur bei Ordnern mit Unterordnern
                        if (childSubFolders.Count > 0)
                        {                            
                            // Only folders with at least one child recurse. The same offset and
                            // side flag are passed down, so every level is cut and filed the same
                            // way.
                            GetAllSubFolders(subFolder, intStoreNameEndsAtPosition, bolLeft);
                        }
                        clsUtilities.ReleaseCOMIfNotNull(childSubFolders);
                        clsUtilities.ReleaseCOMIfNotNull(subFolder2);
                    }
                    else
                    {
                        SiAuto.Main.LogDebug(string.Format("Don't show Folder '{0}'", clsOutlookHelpers.TryToGetNameOfFolder(subFolder)));
                    }

                    // Each folder object is released after its own subtree is done, and the
                    // collection is released after the loop.
                    clsUtilities.ReleaseCOMIfNotNull(subFolder);
                }
                clsUtilities.ReleaseCOMIfNotNull(subFolders);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "GetAllSubFolders");
            }
        }

        /// <summary>
        /// Returns true only for a non-null folder with a non-empty name that is neither hidden nor
        /// one of the excluded folders. The three fixed names are matched after lowercasing, so any
        /// capitalization is excluded. The name from SynchronizationProblemsFolderName is compared
        /// exactly, case included.
        /// </summary>
        protected bool ShouldFolderBeShown(RDOFolder myFolder)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "ShouldFolderBeShown");
            try
            {
                // This first block only logs the name, and any exception from reading it is
                // swallowed. An exception from the second read of Name below is not caught and
                // leaves the method.
                if (myFolder != null)
                {
                    SiAuto.Main.LogString(Gurock.SmartInspect.Level.Debug, "Folder Name", myFolder.Name);
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }

            bool bolShowIt = false;

            try
            {
                if (myFolder != null)
                {
                    string strFolderName = myFolder.Name;

                    if (!string.IsNullOrEmpty(strFolderName))
                    {
                        // The hidden check runs before the name checks, so a hidden folder is
                        // rejected whatever its name.
                        if (!IsFolderHidden(myFolder))
                        {
                            string strLower = strFolderName.ToLower();
                            switch (strLower)
                            {
                                case "synchpst deleted items":
                                    SiAuto.Main.LogDebug("Folder is SynchPST Deleted Items");
                                    break;
                                case "olfix duplikatsuche":
                                    SiAuto.Main.LogDebug("Folder is OLFix Duplikatsuche Folder");
                                    break;
                                case "suggested contacts":
                                    SiAuto.Main.LogDebug("Folder is Suggested Folder");
                                    break;
                                default:
                                    if (strFolderName == Properties.Settings.Default.SynchronizationProblemsFolderName)
                                    {
                                        SiAuto.Main.LogDebug("Folder is Sync Problems Folder");
                                    }
                                    else
                                    {
                                        bolShowIt = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            SiAuto.Main.LogDebug("Folder is hidden");
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogDebug("Folder Name is empty.");
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "ShouldFolderBeShown");
            }

            return bolShowIt;
        }

        /// <summary>
        /// Uses the Redemption fields feature to check if a folder is a hidden folder
        /// </summary>
        /// <param name="myFolder"></param>
        /// <returns></returns>
        private bool IsFolderHidden(RDOFolder myFolder)
        {
            // Starts as true so that any failure while reading the field, including a value that
            // is not a bool, counts the folder as hidden and keeps it out of the list.
            bool bolIsHidden = true;
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "IsFolderHidden");            
            SiAuto.Main.LogArray(Gurock.SmartInspect.Level.Debug, "Parameters", new object[] { myFolder.Name });
            try
            {
                //http://schemas.microsoft.com/mapi/proptag/0x10f4000b - Attr_Hidden
                object myHiddenAttribute = myFolder.get_Fields(284426251);

                // A null field value means the property is absent, and the folder is treated as
                // visible; otherwise the stored boolean decides.
                if (myHiddenAttribute == null)
                {
                    bolIsHidden = false;
                }
                else
                {
                    bolIsHidden = (bool)myHiddenAttribute;
                    SiAuto.Main.LogDebug("Folder is hidden");
                }
                myHiddenAttribute = null;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "IsFolderHidden");
            }
            return bolIsHidden;
        }

        /// <summary>
        /// Loads the folder list of the source or target store into the matching dictionary and
        /// stores the store name as the root label; returns true only after the full walk. Returns
        /// false when the store field is null, when the IPM root folder cannot be read (a message
        /// box is shown), or when its Folders collection cannot be read. On every false result the
        /// previous dictionary contents are kept, because the dictionary is cleared only once the
        /// store is known to be usable.
        /// </summary>
        public bool GetAllFolders(bool bolLeft)
        {
            bool bolResult = false;

            RDOStore myStore;
            if (bolLeft)
            {
                myStore = mySourceStore;
            }
            else
            {
                myStore = myTargetStore;
            }

            // This call receives the store before the null check below, so it runs even when no
            // store is set.
            GetNameOfSynchronizationProblemsError(myStore);

            if (myStore != null)
            {
                RDOFolder rdoRootFolder = null;

                bool bolAccessPossible = true;
                try
                {
                    rdoRootFolder = myStore.IPMRootFolder;
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                    MessageBox.Show(string.Format(Properties.Resources.YourOutlookStoreCouldnTBeLoadedX0IfYouTrie, Environment.NewLine), Properties.Resources.ProblemDuringAccessingOutlookRootFolder, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bolAccessPossible = false;
                }

                if (bolAccessPossible)
                {
                    bool bolStoreValid = false;
                    try
                    {
                        // Reading Folders serves as a probe: if it throws, the store is treated as
                        // unavailable and no list is built.
                        RDOFolders rdoFolders = rdoRootFolder.Folders;
                        bolStoreValid = true;
                        clsUtilities.ReleaseCOMIfNotNull(rdoFolders);
                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                        SiAuto.Main.LogError("Store not available");
                    }
                    if (bolStoreValid)
                    {
                        int intStoreNameEndsAtPosition = 0;
                        if (bolLeft)
                        {
                            strSourceRootName = myStore.Name;
                            mySourceSyncFolders.Clear();
                        }
                        else
                        {
                            strTargetRootName = myStore.Name;
                            myTargetSyncFolders.Clear();
                        }

                        //bugfix for mailboxes, because they can't be accessed by Name
                        intStoreNameEndsAtPosition = myStore.Name.Length + 3;

                        GetAllSubFolders(rdoRootFolder, intStoreNameEndsAtPosition, bolLeft);
                        bolResult = true;
                    }
                }

                // The root folder and the store are released whether or not the walk ran.
                clsUtilities.ReleaseCOMIfNotNull(rdoRootFolder);
                clsUtilities.ReleaseCOMIfNotNull(myStore);
                // The side's field is cleared with it; a run loads the store again.
                if (bolLeft)
                    mySourceStore = null;
                else
                    myTargetStore = null;
            }

            return bolResult;
        }


        /// <summary>
        /// Rebuilds the tree from that side's dictionary: one root node labelled with the store
        /// name and tagged with a clsSyncFolder whose path is "%root%", then one node per folder. A
        /// path without a backslash hangs under the root node; any other path hangs under the node
        /// found for its parent path. A folder whose parent node is not found is left out of the
        /// tree. GetAllFolders must have run for that side first, or the dictionary and root name
        /// are empty or from an earlier load.
        /// </summary>
        public void ShowFoldersInTree(ref TreeList trvTree, bool bolLeft)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "ShowFoldersInTree");
            SiAuto.Main.LogDebug(string.Format("TreeView: '{0}'", trvTree.Name));
            try
            {
                // Node changes between BeginUnboundLoad and EndUnboundLoad are applied as one
                // batch.
                trvTree.BeginUnboundLoad();

                trvTree.Nodes.Clear();

                DevExpress.XtraTreeList.Nodes.TreeListNode myChildNode = null;

                Dictionary<string, clsSyncFolder> myFolder;
                string strStoreRoot = string.Empty;
                if (bolLeft)
                {
                    myFolder = mySourceSyncFolders;
                    strStoreRoot = strSourceRootName;
                }
                else
                {
                    myFolder = myTargetSyncFolders;
                    strStoreRoot = strTargetRootName;
                }

                //Append a RootNode
                clsSyncFolder myStoreRootObject = new clsSyncFolder();
                myStoreRootObject.FolderPath = "%root%";

                // myChildNode is still null here, so the root node is appended at the top level.
                DevExpress.XtraTreeList.Nodes.TreeListNode myRootNode = trvTree.AppendNode(new object[] { strStoreRoot }, myChildNode, myStoreRootObject);

                foreach (clsSyncFolder mySyncFolder in myFolder.Values)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode myParentNode = null;
                    if (mySyncFolder.FolderPath.Contains("\\"))
                    {
                        // The parent's node must already have been appended by an earlier pass of
                        // this loop; GetAllSubFolders inserts a parent before its subfolders.
                        myParentNode = FindNode(ref trvTree, mySyncFolder, false);
                    }
                    else
                    {
                        myParentNode = myRootNode;
                    }
                    if (myParentNode != null)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode myNode = null;
                        myNode = trvTree.AppendNode(new object[] { mySyncFolder.FolderName }, myParentNode, mySyncFolder);

                        //set image for each type:
                        if (mySyncFolder.DefaultItemType <= 5)
                        {
                            // A type above 5 sets no image index, so the node keeps its default
                            // image.
                            myNode.ImageIndex = mySyncFolder.DefaultItemType;
                        }
                    }
                }
                // Only the root is expanded; deeper nodes start collapsed.
                myRootNode.Expanded = true;
                trvTree.EndUnboundLoad();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "ShowFoldersInTree");
            }
        }

        /// <summary>
        /// Returns the node whose tag matches the search path, or null. With bolFindExactNode
        /// false, the last segment is removed first, so Inbox\Clients\Archive searches for
        /// Inbox\Clients; a path with no backslash is searched unchanged. The search goes through
        /// the tree's NodesIterator with TreeListOperationFindNodeByTag.
        /// </summary>
        public static DevExpress.XtraTreeList.Nodes.TreeListNode FindNode(ref TreeList trvTree, clsSyncFolder mySyncFolder, bool bolFindExactNode)
        {
            string strSearchPath = mySyncFolder.FolderPath;
            if (!bolFindExactNode)
            {
                int intLastIndex = strSearchPath.LastIndexOf("\\");

                if (intLastIndex >= 0)
                {
                    strSearchPath = strSearchPath.Substring(0, intLastIndex);
                }
            }
            TreeListOperationFindNodeByTag myOpFindParent = new TreeListOperationFindNodeByTag(strSearchPath);

            trvTree.NodesIterator.DoOperation(myOpFindParent);
            return myOpFindParent.Node;
        }

        #endregion

        #region Disposal
        /// <summary>
        /// Releases the sessions and stores once, then GC.SuppressFinalize keeps the finalizer from
        /// calling Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // no need to call the finalizer   
        }

        ~clsSyncTask()
        {
            // The finalizer path passes false, which only sets IsDisposed and releases no COM
            // objects.
            Dispose(false);
        }

        /// <summary>
        /// IsDisposed makes repeated calls do nothing. With true, the order is: log off the local
        /// session, release both store fields, remove the stores from the remote profile if
        /// RemoteProfileCreated, log off the remote session, and only then release both sessions.
        /// The stores are removed before the remote logoff because DeleteStoresInRemoteProfile
        /// reads them through myRemoteSession.
        /// </summary>
        protected virtual void Dispose(bool disposedStatus)
        {
            if (!IsDisposed)
            {
                // Set before any release, so an exception partway through does not lead to a
                // second attempt on a later call.
                IsDisposed = true;
                if (disposedStatus)
                {
                    SiAuto.Main.LogDebug("Releasing Rdo objects");

                    if (myLocalSession.LoggedOn)
                    {
                        myLocalSession.Logoff();
                    }

                    clsUtilities.ReleaseCOMIfNotNull(mySourceStore);
                    clsUtilities.ReleaseCOMIfNotNull(myTargetStore);

                    if (RemoteProfileCreated)
                    {
                        DeleteStoresInRemoteProfile();
                    }
                    if (myRemoteSession.LoggedOn)
                    {
                        myRemoteSession.Logoff();
                    }
                    clsUtilities.ReleaseCOMIfNotNull(myLocalSession);
                    clsUtilities.ReleaseCOMIfNotNull(myRemoteSession);
                }               
            }
        }

        /// <summary>
        /// Removes all Store from the Remote Session
        /// </summary>
        private void DeleteStoresInRemoteProfile()
        {
            // Removes every store from the remote session, walking from the last index down to 1
            // so that removing an item does not shift the indices still to be visited. Any
            // exception stops the loop and is only logged, so stores with lower indices than the
            // failing one stay in the profile.
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "DeleteStoresInRemoteProfile");
            try
            {
                RDOStores iRDOStores = myRemoteSession.Stores;
                int intRemoteStoreCount = iRDOStores.Count;

                for (int intRemoteStoreNumber = intRemoteStoreCount; intRemoteStoreNumber > 0; intRemoteStoreNumber--)
                {
                    SiAuto.Main.LogMessage(string.Format("Removing Store #{0}", intRemoteStoreNumber));
                    RDOStore toRemove = iRDOStores.Item(intRemoteStoreNumber, clsUtilities.missing);
                    SiAuto.Main.LogMessage(string.Format("Removing Store '{0}' from temporary profile", clsOutlookHelpers.TryToGetNameOfStore(toRemove)));
                    // Remove detaches the store from the profile, and the COM reference is
                    // released right after.
                    toRemove.Remove();
                    clsUtilities.ReleaseCOMIfNotNull(toRemove);
                    toRemove = null;
                }
                clsUtilities.ReleaseCOMIfNotNull(iRDOStores);
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "DeleteStoresInRemoteProfile");
            }
        }

#endregion

    }
}
