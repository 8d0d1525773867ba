/*
 * Carries out single synchronisation jobs between two Redemption RDO stores. It builds missing
 * folder paths on both sides, copies or overwrites single items, and moves items or whole folders
 * into a "synchpst deleted items" subfolder of the store's Deleted Items folder instead of
 * deleting them outright. ProceedPushJob and ProceedGetJob pick the item and folder entry IDs for
 * the direction and hand them to CopyItemToFolder or OverwriteItem, which both end in
 * CopyMailItemToFolder and share a one-entry cache of the last target folder in
 * myCurrentTargetFolder and strCurrentTargetFolderEntryId. Failures are signalled through the
 * shared bolError field, and folder changes raise bolLeftFolderCreated or bolRightFolderCreated.
 * Every method brackets its work with SmartInspect EnterMethod and LeaveMethod, and RDO objects
 * fetched along the way are released through clsUtilities.ReleaseCOMIfNotNull.
 */
using System;
using System.Collections.Generic;
using Redemption;
using System.Windows.Forms;
using System.Web;
using DevExpress.Xpo;
using Gurock.SmartInspect;

namespace SynchPST
{
    public partial class clsSyncTask : XPObject
    {

        /// <summary>
        /// This function is called to create the new folders on both sides after the clients initiated the folder optimization tasks.
        /// </summary>
        private bool CreateNewFolders(List<string> lstNeededFoldersInTarget, List<string> lstNeededFoldersInSource)
        {

            SiAuto.Main.EnterMethod("CreateNewFolders");

            // The try/finally pairs with EnterMethod so that LeaveMethod is logged even if an
            // exception escapes, which keeps the log's method nesting balanced; the same pattern
            // recurs in every method below.
            try
            {

                // These locals are reassigned at the start of each pass, so one loop body serves
                // both directions; side only feeds the log text.
                List<string> myFolders = null;
                RDOStore myStore = null;
                RDOStore myOtherStore = null;
                string side = "Target";

                // Pass 0 creates the folders listed for the target store, using the source store
                // as template; pass 1 does the reverse. The passes run in that fixed order, and
                // the second is skipped once bolError is set.
                for (int i = 0; i < 2; i++)
                {


                    if (i == 0)
                    {
                        myFolders = lstNeededFoldersInTarget;
                        myStore = myTargetStore;
                        myOtherStore = mySourceStore;
                    }
                    else
                    {
                        myFolders = lstNeededFoldersInSource;
                        myStore = mySourceStore;
                        myOtherStore = myTargetStore;
                        side = "Source";
                    }

                    foreach (string aFolder in myFolders)
                    {
                        //we are going to add this folder
                        SiAuto.Main.LogMessage(string.Format("Checking Folder '{0}' on the {1} side", aFolder, side));
                        // A path that already resolves on this side needs no work; only a null
                        // result starts the segment-by-segment walk below. The lookup is passed
                        // false and 0 and may set bolError itself.
                        RDOFolder myFolder = GetFolderFromRdoStore(myStore, aFolder, false, 0, ref bolError);

                        if (myFolder == null)
                        {
                            RDOFolder myParentFolder = null;
                            RDOFolder myChildFolder = null;

                            SiAuto.Main.LogMessage(string.Format("Folder '{0}' on the {1} side must be created", aFolder, side));

                            try
                            {
                                // The walk starts at the store's IPM root, so the paths in the
                                // lists are taken as relative to the top of the visible folder
                                // tree.
                                myParentFolder = myStore.IPMRootFolder;
                            }
                            catch (Exception ex)
                            {
                                SiAuto.Main.LogException(ex);
                                MessageBox.Show(string.Format(Properties.Resources.ErrorDuringCreateNewFoldersX0ItIsPossibleT, System.Environment.NewLine), Properties.Resources.ErrorDuringCreateNewFolders, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                bolError = true;
                                // This break leaves the foreach over the folder list, not just
                                // this folder; because bolError is now set, the check after the
                                // foreach then ends the outer loop too, so a later pass is not
                                // attempted.
                                break;
                            }

                            //we got our Parent, and we can begin checking all subfolders
                            RDOFolders myParentFolders;
                            myChildFolder = null;

                            string[] splitter = { "\\" };
                            // Splitting on backslashes with RemoveEmptyEntries ignores leading,
                            // trailing and doubled separators; for example "\Inbox\\Projects\"
                            // yields the two segments "Inbox" and "Projects".
                            string[] subfolders = aFolder.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                            int nSubfolders = subfolders.Length;
                            int j = 0;
                            string currentfoldername = "";
                            string currentrelativepath = "";



                            // Each iteration handles one path segment: it either steps into an
                            // existing child or creates that level, and the relative path grows in
                            // step so that it can be looked up in both stores.
                            while (j < nSubfolders)
                            {

                                currentfoldername = subfolders[j];
                                // Tracing "Inbox\Projects": the first iteration looks up "Inbox",
                                // a backslash is appended at the end of that iteration, and the
                                // second iteration looks up "Inbox\Projects".
                                currentrelativepath += currentfoldername;
                                try
                                {
                                    myParentFolders = myParentFolder.Folders;
                                }
                                catch (Exception ex)
                                {
                                    SiAuto.Main.LogException(ex);
                                    MessageBox.Show(string.Format(Properties.Resources.ErrorDuringCreateNewFoldersX0ItIsPossibleT, System.Environment.NewLine), Properties.Resources.ErrorDuringCreateNewFolders, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    bolError = true;
                                    // Here the break ends only the while loop for this path; the
                                    // bolError check after the folder is released then stops the
                                    // foreach and the outer loop.
                                    break;
                                }

                                // A null child means this level is missing under the current
                                // parent and has to be created.
                                myChildFolder = GetSubFolderByName(myParentFolders, currentfoldername);

                                if (myChildFolder == null)
                                {
                                    // The folder at the same relative path in the other store
                                    // serves as the template for the new folder; if it does not
                                    // exist there, this level is not created and the parent is
                                    // left unchanged for the next segment.
                                    RDOFolder myIndicatorFolder = GetFolderFromRdoStore(myOtherStore, currentrelativepath, false, 0, ref bolError);

                                    if (myIndicatorFolder != null)
                                    {
                                        // Copying DefaultItemType keeps the new folder the same
                                        // kind of folder as its counterpart, which decides what
                                        // items it is meant to hold.
                                        int defaultItemType = myIndicatorFolder.DefaultItemType;

                                        bool bolNewFolderCreated = false;
                                        // The old parent is released before the variable is
                                        // overwritten by the folder at the current relative path,
                                        // which becomes the parent for the next segment.
                                        clsUtilities.ReleaseCOMIfNotNull(myParentFolder);
                                        // This overload is passed true and the copied item type,
                                        // and reports through bolNewFolderCreated whether a folder
                                        // was actually made; a folder that resolves without being
                                        // created leaves the side flags untouched.
                                        myParentFolder = GetFolderFromRdoStore(myStore, currentrelativepath, true, defaultItemType, ref bolNewFolderCreated, ref bolError);
                                        if (!bolError)
                                        {
                                            if (bolNewFolderCreated)
                                            {
                                                // Pass 0 works on the target store and raises
                                                // bolRightFolderCreated; pass 1 works on the source
                                                // store and raises bolLeftFolderCreated.
                                                if (i == 0)
                                                {
                                                    bolRightFolderCreated = true;
                                                }
                                                else
                                                {
                                                    bolLeftFolderCreated = true;
                                                }
                                            }
                                        }
                                    }

                                    clsUtilities.ReleaseCOMIfNotNull(myIndicatorFolder);
                                    myIndicatorFolder = null;

                                }
                                else
                                {
                                    // When the child exists it becomes the new parent and the walk
                                    // descends one level; the previous parent is released first.
                                    clsUtilities.ReleaseCOMIfNotNull(myParentFolder);
                                    myParentFolder = null;
                                    myParentFolder = myChildFolder;
                                }

                                // The separator is appended after the segment rather than before
                                // it, so the relative path never begins with a backslash.
                                currentrelativepath += @"\";
                                j++;

                                // The Folders collection is fetched again from the current parent
                                // on each iteration, so the one for this level is released here.
                                clsUtilities.ReleaseCOMIfNotNull(myParentFolders);
                                myParentFolders = null;
                            }
                            // After the walk only the final parent and the last looked-up child
                            // remain to be released; intermediate levels were released as the walk
                            // moved on.
                            clsUtilities.ReleaseCOMIfNotNull(myParentFolder);
                            myParentFolder = null;
                            clsUtilities.ReleaseCOMIfNotNull(myChildFolder);
                            myChildFolder = null;
                        }

                        clsUtilities.ReleaseCOMIfNotNull(myFolder);
                        myFolder = null;

                        // Processing of the remaining folders on this side stops as soon as any
                        // lookup or creation has set bolError.
                        if (bolError)
                        {
                            break;
                        }

                    }

                    if (bolError)
                    {
                        break;
                    }

                }
                myOtherStore = null;
                myStore = null;

                // bolError is a field rather than a local, so any value it already held before the
                // call carries into this result as well.
                return !bolError;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("CreateNewFolders");
            }
        }

        /// <summary>
        /// Looks up a direct child by display name in an RDOFolders collection and returns null
        /// when the lookup throws, which is how a missing folder shows up here. The name is
        /// percent-unescaped first, so a segment such as "My%20Folder" is matched as "My Folder".
        /// </summary>
        private RDOFolder GetSubFolderByName(RDOFolders myFolders, string strFolderName)
        {

            SiAuto.Main.EnterMethod("GetSubFolderByName");
            SiAuto.Main.LogArray("Parameters", new object[] { strFolderName });

            RDOFolder myFolder = null;
            try
            {
                strFolderName = System.Uri.UnescapeDataString(strFolderName);
                myFolder = myFolders.Item(strFolderName);


            }
            catch (Exception ex)
            {
                // Any exception, not only a missing name, is logged and becomes a null result,
                // which CreateNewFolders treats as a level that has to be created.
                SiAuto.Main.LogException(ex);
                //ok folder doesn't exist
            }
            finally
            {
                SiAuto.Main.LeaveMethod("GetSubFolderByName");
            }
            return myFolder;
        }

        /// <summary>
        /// PushJob
        /// </summary>
        private void ProceedPushJob(clsJob myJob, RDOStore _mySourceStore, RDOStore _myTargetStore)
        {
            SiAuto.Main.EnterMethod("ProceedPushJob");

            try
            {
                // A push reuses the get logic. ProceedJobs passes the two stores in swapped order
                // compared with a get, so the source store comes first here.
                ProceedGetJob(myJob, _mySourceStore, _myTargetStore, true);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("ProceedPushJob");
            }

        }


        /// <summary>
        /// This function proceeds Copy Jobs
        /// </summary>
        private void ProceedGetJob(clsJob myJob, RDOStore _mySourceStore, RDOStore _myTargetStore, bool bolPush)
        {
            SiAuto.Main.EnterMethod("ProceedGetJob");
            SiAuto.Main.LogBool("Push", bolPush);

            try
            {

                // The two flags encode the decision: skip does nothing, copy creates a new item in
                // the destination folder, and neither set means an existing counterpart is
                // overwritten.
                bool bolCopyItem = false;
                bool bolSkipJob = false;

                String sidestring = "Source";

                // Push mode: a job without Message has nothing to send and is skipped; a Message
                // without CorrespondentMessage is copied; otherwise the counterpart is
                // overwritten.
                if (bolPush == true)
                {
                    //push job... so we have to check message against target message

                    if (myJob.Message == null)
                    {
                        bolSkipJob = true;
                        SiAuto.Main.LogDebug("Skipping job");
                    }
                    else
                    {
                        if (myJob.Message.CorrespondentMessage == null)
                        {
                            bolCopyItem = true;
                        }
                        sidestring = "Target";
                    }
                }
                else
                {
                    //get job, we have to check message against source message
                    if (myJob.Message == null)
                    {
                        // Get mode: no Message on this side means the item only exists on the
                        // other side and is copied; when Message exists, it is overwritten from
                        // CorrespondingMessage.
                        bolCopyItem = true;
                    }
                }


                if (!bolSkipJob)
                {

                    if (bolCopyItem == true)
                    {

                        String subject;
                        // The subject only feeds the log line; it comes from whichever message is
                        // being sent.
                        if (bolPush)
                        {
                            subject = myJob.Message.Subject;
                        }
                        else
                        {
                            subject = myJob.CorrespondingMessage.Subject;
                        }

                        SiAuto.Main.LogMessage(string.Format("Copying Item '{0}' to {1} Folder '{2}'", subject, sidestring, myJob.FolderPath));

                        string strSourceItemEntryId;
                        string strTargetFolderEntryId;
                        // Push sends Message into the folder identified by Folder.TargetEntryId;
                        // get sends CorrespondingMessage into the folder identified by
                        // Folder.SourceEntryId. Either folder ID may be empty, in which case
                        // CopyItemToFolder finds the folder by path and writes the ID back into
                        // the job.
                        if (bolPush)
                        {
                            strSourceItemEntryId = myJob.Message.EntryId;
                            strTargetFolderEntryId = myJob.Folder.TargetEntryId;
                        }
                        else
                        {
                            strSourceItemEntryId = myJob.CorrespondingMessage.EntryId;
                            strTargetFolderEntryId = myJob.Folder.SourceEntryId;
                        }




                        // The arguments match CopyItemToFolder's parameters by name: the item is
                        // read from _mySourceStore and the folder is resolved in _myTargetStore,
                        // and myJob is passed so that folder IDs found by path end up on the job.
                        if (CopyItemToFolder(strSourceItemEntryId, _myTargetStore, strTargetFolderEntryId, _mySourceStore, ref myJob, bolPush))
                        {
                            //now we add the successfully copied message to the corresponding folder
                            SiAuto.Main.LogMessage("Item successfully copied");
                            // A successful copy is recorded in the job folder's message list for
                            // the destination side, keyed by subject and carrying only the subject
                            // and the unread state.
                            clsMessage myMessage = new clsMessage();
                            if (bolPush)
                            {
                                myMessage.Subject = myJob.Message.Subject;
                                myMessage.Unread = myJob.Message.Unread;
                                try
                                {
                                    // Any exception from this bookkeeping add is logged and
                                    // swallowed, so it never turns a completed copy into a
                                    // failure.
                                    myJob.Folder.TargetMessages.Add(myMessage.Subject, myMessage);
                                }
                                catch (Exception ex)
                                {
                                    SiAuto.Main.LogException(ex);
                                }
                            }

                            else
                            {
                                myMessage.Subject = myJob.CorrespondingMessage.Subject;
                                myMessage.Unread = myJob.CorrespondingMessage.Unread;
                                try
                                {
                                    myJob.Folder.SourceMessages.Add(myMessage.Subject, myMessage);

                                }
                                catch (Exception ex)
                                {
                                    SiAuto.Main.LogException(ex);
                                }


                            }

                            myMessage = null;

                        }
                        else
                        {
                            SiAuto.Main.LogMessage("Error during copying Item");
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogMessage(string.Format("Overwriting Item '{0}' in {1} Folder", myJob.CorrespondingMessage.Subject, sidestring));

                        string strSourceItemEntryId;
                        string strTargetItemEntryId;
                        string strTargetFolderEntryId;
                        // For push, the item in Message replaces its CorrespondentMessage in the
                        // target folder; for get, CorrespondingMessage replaces Message in the
                        // source folder.
                        if (bolPush)
                        {
                            strSourceItemEntryId = myJob.Message.EntryId;
                            strTargetFolderEntryId = myJob.Folder.TargetEntryId;
                            strTargetItemEntryId = myJob.Message.CorrespondentMessage.EntryId;
                        }
                        else
                        {
                            strSourceItemEntryId = myJob.CorrespondingMessage.EntryId;
                            strTargetFolderEntryId = myJob.Folder.SourceEntryId;
                            strTargetItemEntryId = myJob.Message.EntryId;
                        }
                        // Only when OverwriteItem has both removed the old item and copied the new
                        // one is the unread state mirrored below.
                        if (OverwriteItem(strSourceItemEntryId, _mySourceStore, strTargetItemEntryId, _myTargetStore, strTargetFolderEntryId))
                        {
                            //now we change the flag of the adjacent message
                            SiAuto.Main.LogMessage("Item successful overwritten");
                            if (bolPush)
                            {
                                // Only the unread flag of the in-memory counterpart is updated:
                                // push copies it onto CorrespondingMessage and get copies it onto
                                // Message.
                                myJob.CorrespondingMessage.Unread = myJob.Message.Unread;
                            }
                            else
                            {
                                myJob.Message.Unread = myJob.CorrespondingMessage.Unread;
                            }
                        }
                        else
                        {
                            SiAuto.Main.LogMessage("Error during overwriting Item");
                        }
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("ProceedGetJob");
            }
        }

        /// <summary>
        /// Replaces one item with another by moving the existing target item into the deleted-items
        /// subfolder and then copying the source item into the target folder. The delete comes
        /// first and the copy runs only if it succeeded, so a failed delete leaves the target
        /// untouched, whereas a failed copy returns false after the old item has already been moved
        /// away.
        /// </summary>
        private bool OverwriteItem(string strSourceItemEntryId, RDOStore _mySourceStore, string strTargetItemEntryId, RDOStore _myTargetStore, string strTargetFolderEntryId)
        {

            SiAuto.Main.EnterMethod("OverwriteItem");

            try
            {







                bool bolResult = false;

                // Both items are resolved from their entry IDs up front; either one being null
                // skips all work and only logs which one was missing.
                RDOMail mySourceItem = clsOutlookHelpers.GetMessageFromStore(_mySourceStore, strSourceItemEntryId);

                RDOMail myTargetItem = clsOutlookHelpers.GetMessageFromStore(_myTargetStore, strTargetItemEntryId);

                if (mySourceItem != null)
                {
                    if (myTargetItem != null)
                    {
                        // The last folder resolved by this method or by CopyItemToFolder is cached
                        // by entry ID, so a run of jobs into the same folder opens it only once.
                        RDOFolder myTargetFolder = null;
                        //now we check if the target folder is in the cache
                        if (strTargetFolderEntryId == strCurrentTargetFolderEntryId)
                        {
                            myTargetFolder = myCurrentTargetFolder;
                        }
                        else
                        {
                            myTargetFolder = clsOutlookHelpers.GetFolderFromStoreById(_myTargetStore, strTargetFolderEntryId);

                            if (myTargetFolder != null)
                            {
                                // Only a found folder enters the cache, so a lookup miss does not
                                // replace the folder cached before.
                                myCurrentTargetFolder = myTargetFolder;
                                strCurrentTargetFolderEntryId = strTargetFolderEntryId;
                            }

                        }

                        if (myTargetFolder != null)
                        {
                            // DeleteItem moves the old item away and reports success only if its
                            // folder's item count changed.
                            if (DeleteItem(myTargetItem))
                            {
                                if (CopyMailItemToFolder(mySourceItem, myTargetFolder))
                                {
                                    SiAuto.Main.LogMessage("Item successfully copied");
                                    bolResult = true;
                                }
                                else
                                {
                                    SiAuto.Main.LogMessage("Item couldn't be copied");
                                }
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("Item couldn't be deleted");
                            }
                        }
                        else
                        {
                            SiAuto.Main.LogMessage("Target Folder couldn't be found");
                        }
                        // The folder is not released here because it is the object now held in
                        // myCurrentTargetFolder; only the local reference is dropped, which leaves
                        // the cache usable.
                        myTargetFolder = null;



                    }
                    else
                    {
                        SiAuto.Main.LogMessage("Target item couldn't be found");
                    }
                }
                else
                {
                    SiAuto.Main.LogMessage("Source Item couldn't be found");
                }

                clsUtilities.ReleaseCOMIfNotNull(mySourceItem);
                mySourceItem = null;
                clsUtilities.ReleaseCOMIfNotNull(myTargetItem);
                myTargetItem = null;

                return bolResult;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("OverwriteItem");
            }

        }

        /// <summary>
        /// COPIES Item from the Store of this object to the given Folder
        /// </summary>
        private bool CopyItemToFolder(string strSourceItemEntryId, RDOStore _myTargetStore, string strTargetFolderEntryId, RDOStore _mySourceStore, ref clsJob myJob, bool bolPush)
        {

            SiAuto.Main.EnterMethod("CopyItemToFolder");

            try
            {


                // Copies one item, found by entry ID in _mySourceStore, into a folder of
                // _myTargetStore and returns true only if CopyMailItemToFolder succeeded. The
                // folder comes from the shared cache, from its entry ID, or, when no ID is known
                // yet, from the job's folder path.
                bool bolresult = false;
                String folderpath = myJob.FolderPath;

                RDOMail mySourceItem = clsOutlookHelpers.GetMessageFromStore(_mySourceStore, strSourceItemEntryId);

                if (mySourceItem != null)
                {

                    // The cache is used only for a non-empty ID, so an empty ID can never match an
                    // empty cached ID and falls through to the path lookup.
                    RDOFolder myTargetFolder = null;
                    //now we check if the target folder is in the cache
                    if ((strTargetFolderEntryId == strCurrentTargetFolderEntryId) && (!string.IsNullOrEmpty(strTargetFolderEntryId)))
                    {
                        myTargetFolder = myCurrentTargetFolder;
                    }
                    else
                    {
                        // An empty folder ID means the job's folder was not yet resolved on this
                        // side; it is then found by myJob.FolderPath, and a miss shows a blocking
                        // message box and sets bolError.
                        if (string.IsNullOrEmpty(strTargetFolderEntryId))
                        {
                            //look for folder
                            myTargetFolder = GetFolderFromRdoStore(_myTargetStore, folderpath, false, 0, ref bolError);
                            if (myTargetFolder == null)
                            {
                                SiAuto.Main.LogError(string.Format("Target Folder '{0}' could not be found!", folderpath));
                                MessageBox.Show(string.Format("Target Folder '{0}' could not be found!", folderpath), "Problem accessing Target Folder", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                bolError = true;

                            }
                            else
                            {
                                // Once the folder is found by path, its entry ID and its store's
                                // entry ID are written back to the job, into the Target fields for
                                // push and the Source fields for get, so the next job for this
                                // folder can skip the path lookup.
                                strTargetFolderEntryId = myTargetFolder.EntryID;
                                if (bolPush)
                                {
                                    myJob.Folder.TargetEntryId = strTargetFolderEntryId;
                                    myJob.Folder.TargetStoreId = _myTargetStore.EntryID;
                                }
                                else
                                {
                                    myJob.Folder.SourceEntryId = strTargetFolderEntryId;
                                    myJob.Folder.SourceStoreId = _myTargetStore.EntryID;
                                }
                            }
                        }
                        else
                        {
                            myTargetFolder = clsOutlookHelpers.GetFolderFromStoreById(_myTargetStore, strTargetFolderEntryId);

                        }

                        // However it was found, a resolved folder becomes the new cache entry
                        // together with its ID.
                        if (myTargetFolder != null)
                        {
                            myCurrentTargetFolder = myTargetFolder;
                            strCurrentTargetFolderEntryId = strTargetFolderEntryId;
                        }

                    }

                    if (myTargetFolder != null)
                    {
                        if (CopyMailItemToFolder(mySourceItem, myTargetFolder))
                        {
                            bolresult = true;
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogDebug("CopyItemToFolder: Couldn't find Folder");
                    }
                }
                else
                {
                    SiAuto.Main.LogMessage("Item couldn't be found");
                }

                // Only the source item is released; the target folder stays referenced by the
                // cache.
                clsUtilities.ReleaseCOMIfNotNull(mySourceItem);
                mySourceItem = null;

                return bolresult;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("CopyItemToFolder");
            }
        }

        /// <summary>
        /// Copies a single message into a folder, first through its parent folder's
        /// Items.CopyMultiple with a one-element entry-ID array and, if that throws, through the
        /// message's own CopyTo. Returns true when either way completes; an exception from the
        /// fallback is caught by the outer handler, logged, and yields false.
        /// </summary>
        private bool CopyMailItemToFolder(RDOMail myMessage, RDOFolder myTargetFolder)
        {

            SiAuto.Main.EnterMethod("CopyMailItemToFolder");
            SiAuto.Main.LogString("Subject", myMessage.Subject);
            SiAuto.Main.LogString("Target Folder", myTargetFolder.Name);

            bool bolResult = false;

            try
            {
                RDOStores myStores;

                // The session's store count is recorded before the copy so that a store added to
                // myLocalSession during the copy can be detected and removed afterwards.
                myStores = myLocalSession.Stores;
                int numstores = myStores.Count;

                RDOFolder myFolder = null;
                RDOItems myItems = null;
                try
                {
                    // The parent is cast to RDOFolder; if the parent is not a folder or any step
                    // here fails, the catch below falls back to CopyTo.
                    myFolder = (RDOFolder)myMessage.Parent;
                    myItems = myFolder.Items;
                    string[] myEntryId = { myMessage.EntryID };
                    myItems.CopyMultiple(myEntryId, myTargetFolder);
                    clsUtilities.ReleaseCOMIfNotNull(myItems);
                    clsUtilities.ReleaseCOMIfNotNull(myFolder);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                    clsUtilities.ReleaseCOMIfNotNull(myItems);
                    clsUtilities.ReleaseCOMIfNotNull(myFolder);
                    myMessage.CopyTo(myTargetFolder);
                }
                // Reached only when one of the two copy ways completed without throwing.
                bolResult = true;

                int numstoresAfterCopy = myStores.Count;

                // Example: 5 stores before and 6 after means one store was added, and the store at
                // index 6 is taken to be the new one and removed from the session; a count that
                // stayed equal or dropped leaves the stores alone.
                if (numstoresAfterCopy > numstores)
                {
                    RDOStore myStore = myStores.Item(numstoresAfterCopy, clsUtilities.missing);
                    myStore.Remove();
                    clsUtilities.ReleaseCOMIfNotNull(myStore);
                    myStore = null;
                }
                clsUtilities.ReleaseCOMIfNotNull(myStores);
                myStores = null;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("CopyMailItemToFolder");
            }
            return bolResult;
        }

        /// <summary>
        /// Returns the item count of a folder through a temporary Items collection that is released
        /// right away. There is no catch, so an exception from the folder propagates to the caller
        /// after LeaveMethod is logged.
        /// </summary>
        private static int GetNumberOfItemsOfFolder(RDOFolder myTargetFolder)
        {
            SiAuto.Main.EnterMethod("clsSyncTask.GetNumberOfItemsOfFolder");
            int intNumberOfItems = 0;
            try
            {

                RDOItems myItems = myTargetFolder.Items;
                intNumberOfItems = myItems.Count;
                clsUtilities.ReleaseCOMIfNotNull(myItems);
                myItems = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("clsSyncTask.GetNumberOfItemsOfFolder");
            }
            return intNumberOfItems;
        }

        /// <summary>
        /// DELETE JOB
        /// </summary>
        private void ProceedDeleteJob(clsJob myJob, RDOStore mySourceStore, RDOStore myTargetStore)
        {
            SiAuto.Main.EnterMethod("ProceedDeleteJob");


            try
            {



                // Deletes the item of a delete job from whichever side still holds it: Message in
                // the source store if present, otherwise CorrespondingMessage in the target store.
                // The parameters mySourceStore and myTargetStore hide the fields of the same name,
                // so the stores passed by the caller are the ones used.
                string strEntryID = string.Empty;
                string subject = string.Empty;

                RDOStore myStore = null;
                bool bolWithMessage = true;

                //get the message and its store
                if (myJob.Message != null)
                {
                    strEntryID = myJob.Message.EntryId;
                    myStore = mySourceStore;
                    subject = myJob.Message.Subject;
                }
                else
                {
                    strEntryID = myJob.CorrespondingMessage.EntryId;
                    myStore = myTargetStore;
                    subject = myJob.CorrespondingMessage.Subject;
                    // bolWithMessage remembers which side was used so that the matching job list
                    // is updated after the delete.
                    bolWithMessage = false;
                }

                Redemption.RDOMail myMessage = null;

                myMessage = clsOutlookHelpers.GetMessageFromStore(myStore, strEntryID);

                if (myMessage == null)
                {
                    // An item that cannot be found by its entry ID sets the shared bolError, and
                    // nothing is deleted.
                    bolError = true;
                }
                else
                {
                    SiAuto.Main.LogMessage(string.Format("Deleting Item '{0}' in Folder '{1}'", subject, myJob.FolderPath));
                    // The subject is removed from the job's list only when DeleteItem confirmed
                    // the move; a failed move leaves the lists unchanged.
                    if (DeleteItem(myMessage))
                    {
                        if (bolWithMessage)
                        {
                            myJob.SourceMessages.Remove(subject);
                        }
                        else
                        {
                            myJob.TargetMessages.Remove(subject);
                        }
                    }
                    clsUtilities.ReleaseCOMIfNotNull(myMessage);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("ProceedDeleteJob");
            }
        }

        /// <summary>
        /// Move Item to its corresponding "Deleted Items"
        /// </summary>
        private bool DeleteItem(RDOMail myMailItem)
        {

            SiAuto.Main.EnterMethod("DeleteItem");

            try
            {
                // Moves the item into the store's deleted-items subfolder and returns true only if
                // the item count of its original folder changed, for example 12 before and 11
                // after. A null item, a missing parent, a missing deleted-items folder or any
                // exception yields false.
                bool result = false;
                if (myMailItem != null)
                {
                    try
                    {
                        //count entries of source folder
                        RDOFolder myParentFolder = (RDOFolder)myMailItem.Parent;

                        if (myParentFolder != null)
                        {
                            RDOItems myItems = myParentFolder.Items;
                            int nSourceFolder = myItems.Count;
                            SiAuto.Main.LogDebug(string.Format("{0} before Deletion", nSourceFolder));

                            RDOStore myStore = myMailItem.Store;
                            //initialize subfolder in System Deleted Items folder
                            RDOFolder myDeletedItemsFolder = CheckOrCreateSubFolderInDeletedItems(myStore);

                            if (myDeletedItemsFolder != null)
                            {
                                //move item to subfolder deleted
                                myMailItem.Move(myDeletedItemsFolder);
                                //count entries of source folder
                                clsUtilities.ReleaseCOMIfNotNull(myItems);
                                // A new Items collection is taken from the parent after the move,
                                // and its count is compared with the count taken before.
                                myItems = myParentFolder.Items;
                                int nSourceFolderAfterMove = myItems.Count;
                                SiAuto.Main.LogDebug(string.Format("{0} after Deletion", nSourceFolderAfterMove));

                                // Success is judged by the changed count, not by the Move call,
                                // whose outcome is not checked here.
                                if (nSourceFolder != nSourceFolderAfterMove)
                                {
                                    result = true;
                                }
                            }
                            else
                            {
                                SiAuto.Main.LogDebug("Deleted Folder couldn't be found.");
                            }

                            clsUtilities.ReleaseCOMIfNotNull(myItems);
                            myItems = null;
                            clsUtilities.ReleaseCOMIfNotNull(myStore);
                            myStore = null;
                            clsUtilities.ReleaseCOMIfNotNull(myDeletedItemsFolder);
                            myDeletedItemsFolder = null;
                        }
                        else
                        {
                            SiAuto.Main.LogDebug("Parent Folder is null");
                        }
                        clsUtilities.ReleaseCOMIfNotNull(myParentFolder);
                        myParentFolder = null;

                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }
                }
                return result;


            }
            finally
            {
                SiAuto.Main.LeaveMethod("DeleteItem");
            }
        }

        /// <summary>
        /// Handles a folder-delete job by finding the folder in either session and moving it, under
        /// a name that does not clash, into the deleted-items subfolder of its own store. Nothing
        /// is returned and no error flag is set; a folder that cannot be found is only logged.
        /// </summary>
        void ProceedDeleteFolderJob(clsJob myJob)
        {

            SiAuto.Main.EnterMethod("ProceedDeleteFolderJob");

            try
            {
                string sideString = "Source";

                // Only DeleteFolderTarget is labelled Target in the log; the lookup below treats
                // any action other than DeleteFolderSource as the target side.
                if (myJob.Action == clsGlobal.wisAction.DeleteFolderTarget)
                {
                    sideString = "Target";
                }

                SiAuto.Main.LogMessage(string.Format("Deleting Folder '{0}' in {1}", myJob.FolderPath, sideString));



                RDOFolder subFolder = null;

                //find the folder via store id and folder id
                if (myJob.Action == clsGlobal.wisAction.DeleteFolderSource)
                {
                    // The source side is looked for in myLocalSession first and then in
                    // myRemoteSession, using the stored store and folder entry IDs; the target
                    // side tries the two sessions in the opposite order.
                    subFolder = clsOutlookHelpers.GetFolderFromSession(myLocalSession, myJob.Folder.SourceStoreId, myJob.Folder.SourceEntryId);
                    if (subFolder == null)
                    {
                        subFolder = clsOutlookHelpers.GetFolderFromSession(myRemoteSession, myJob.Folder.SourceStoreId, myJob.Folder.SourceEntryId);
                    }
                    // The left or right flag is raised as soon as the side is chosen, before it is
                    // known whether the folder exists.
                    bolLeftFolderCreated = true;
                }
                else
                {
                    subFolder = clsOutlookHelpers.GetFolderFromSession(myRemoteSession, myJob.Folder.TargetStoreId, myJob.Folder.TargetEntryId);
                    if (subFolder == null)
                    {
                        subFolder = clsOutlookHelpers.GetFolderFromSession(myLocalSession, myJob.Folder.TargetStoreId, myJob.Folder.TargetEntryId);
                    }
                    bolRightFolderCreated = true;
                }



                if (subFolder != null)
                {


                    //mark the folder as deleted
                    RDOStore myStore = subFolder.Store;
                    // Deleted folders go into the same synchpst subfolder as deleted items, inside
                    // the folder's own store.
                    RDOFolder myDeletedItemsFolder = CheckOrCreateSubFolderInDeletedItems(myStore);

                    if (myDeletedItemsFolder != null)
                    {
                        //give the folder a name which is not yet used in the deleted items folder
                        int counter = 1;
                        // If "Projects" already exists there, the folder is renamed and saved as
                        // "Projects***1***", then "Projects***2***" and so on until a name is
                        // free. Each candidate name is saved on the folder before it is checked,
                        // and a free original name skips the loop so the folder keeps its name.
                        string originalName = subFolder.Name;
                        bool bolNamePresent = clsOutlookHelpers.IsSubFolderPresent(myDeletedItemsFolder, originalName);
                        while (bolNamePresent)
                        {
                            subFolder.Name = string.Format("{0}***{1}***", originalName, counter);
                            subFolder.Save();
                            bolNamePresent = clsOutlookHelpers.IsSubFolderPresent(myDeletedItemsFolder, subFolder.Name);
                            counter++;
                        }

                        // The whole folder is moved with its contents into the deleted-items
                        // subfolder rather than being deleted.
                        subFolder.MoveTo(myDeletedItemsFolder);
                    }
                    else
                    {
                        // The message box appears only when the task is not Silent; the log entry
                        // is written either way.
                        if (!this.Silent)
                        {
                            MessageBox.Show("Folder for Deleted Items couldn't be found!");
                        }
                        SiAuto.Main.LogMessage("Folder for Deleted Items couldn't be found!");
                    }

                    clsUtilities.ReleaseCOMIfNotNull(subFolder);
                    subFolder = null;
                    clsUtilities.ReleaseCOMIfNotNull(myDeletedItemsFolder);
                    myDeletedItemsFolder = null;
                    clsUtilities.ReleaseCOMIfNotNull(myStore);
                    myStore = null;
                }
                else
                {
                    SiAuto.Main.LogMessage("The Folder which should be deleted couldn't be found.");
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("ProceedDeleteFolderJob");
            }
        }
        /// <summary>
        /// Checks the Deleted Items Folder of the Store for the specific (deleted items) subfolder. If it doesn't exist it creates it
        /// </summary>
        /// <param name="myStore">current store</param>
        private RDOFolder CheckOrCreateSubFolderInDeletedItems(RDOStore myStore)
        {

            SiAuto.Main.EnterMethod("CheckOrCreateSubFolderInDeletedItems");
            SiAuto.Main.LogArray("Parameters", new object[] { myStore.Name });

            // Returns the "synchpst deleted items" subfolder of the store's default Deleted Items
            // folder, creating it when it is missing, or null when the store has no Deleted Items
            // folder. The caller owns the returned folder and releases it. There is no catch, so
            // errors from the lookup or the creation propagate.
            RDOFolder myResultFolder = null;

            try
            {
                RDOFolder myDeletedItemsFolder = myStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderDeletedItems);

                if (myDeletedItemsFolder != null)
                {
                    RDOFolders myFolders = myDeletedItemsFolder.Folders;
                    //check if the subfolder is present
                    RDOFolder deletedItemFolderOfSynchPST = clsOutlookHelpers.SearchFolderByName(myFolders, "synchpst deleted items");

                    // The same literal name is used for the search and for the creation, so later
                    // calls find the folder made here instead of adding another one; the new
                    // folder gets the Deleted Items folder type.
                    if (deletedItemFolderOfSynchPST == null)
                    {
                        //create the subfolder
                        deletedItemFolderOfSynchPST = myFolders.Add("synchpst deleted items", Redemption.rdoDefaultFolders.olFolderDeletedItems);
                    }
                    myResultFolder = deletedItemFolderOfSynchPST;

                    clsUtilities.ReleaseCOMIfNotNull(myFolders);
                    myFolders = null;

                }
                // Only the intermediate Deleted Items folder is released; the subfolder is handed
                // to the caller.
                clsUtilities.ReleaseCOMIfNotNull(myDeletedItemsFolder);
                myDeletedItemsFolder = null;

            }
            finally
            {
                SiAuto.Main.LeaveMethod("CheckOrCreateSubFolderInDeletedItems");
            }
            return myResultFolder;
        }

        /// <summary>
        /// We want to speed up performance during the job processing
        /// </summary>
        void DeleteUnwantedJobs(List<clsJob> myJobs)
        {
            SiAuto.Main.EnterMethod("DeleteUnwantedJobs");
            SiAuto.Main.LogArray("Parameters", new object[] { myJobs.Count });
            try
            {
                // Walking from the last index down means RemoveAt only shifts entries already
                // visited. Example: [A keep, B drop, C drop] removes C at 2, then B at 1, and
                // keeps A; an empty list starts at -1 and the loop does not run.
                int i = myJobs.Count - 1;
                for (; i > -1; i--)
                {
                    clsJob myJob = myJobs[i];
                    // Jobs with Proceed false are removed, so later passes over the list only see
                    // jobs marked to proceed.
                    if (myJob.Proceed == false)
                    {
                        myJobs.RemoveAt(i);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("DeleteUnwantedJobs");
            }
        }

    }
}
