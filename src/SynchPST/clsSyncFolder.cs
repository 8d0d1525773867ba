using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Gurock.SmartInspect;

namespace SynchPST
{
    /// <summary>
    /// A folder shown in the trees and synchronised as a pair: its path below the store root
    /// ("A\B", "%root%" for the root), the ids of the folder on each side and the item indexes
    /// of both sides. The index state kept between runs (last synchronisation time, the item keys
    /// of each side) is stored through XPO in clsFolderSynchronizationTime and clsFolderIndex.
    /// </summary>
    public class clsSyncFolder
    {
        private string _FolderName;

        public clsSyncFolder()
        {
        }

        /// <summary>
        /// Path below the store's root, "\"-separated and unescaped; "%root%" is the root.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Display name; falls back to FolderPath when no name was set (the root node).
        /// </summary>
        public string FolderName
        {
            get
            {
                return _FolderName ?? FolderPath;
            }
            set
            {
                _FolderName = value;
            }
        }

        /// <summary>
        /// The folder's default item type (0 mail ... 5 note, 6 post, 7 distribution list).
        /// </summary>
        public int DefaultItemType { get; set; }

        /// <summary>
        /// The node or one of its descendants is selected.
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// The folder was deleted on the other side.
        /// </summary>
        public bool ShouldBeDeleted { get; set; }

        public string SourceEntryId { get; set; }
        public string SourceStoreId { get; set; }
        public string TargetEntryId { get; set; }
        public string TargetStoreId { get; set; }

        /// <summary>
        /// Item index of the source side, keyed by the item key.
        /// </summary>
        public Dictionary<string, clsMessage> SourceMessages { get; set; } = new Dictionary<string, clsMessage>();

        /// <summary>
        /// Item index of the target side, keyed by the item key.
        /// </summary>
        public Dictionary<string, clsMessage> TargetMessages { get; set; } = new Dictionary<string, clsMessage>();

        #region persistence

        /// <summary>
        /// Stores the time (local time) of the last synchronisation of this folder for the store
        /// pair "SourceStoreId||TargetStoreId", or "TargetStoreId||SourceStoreId" with bolReverse.
        /// clsHelpers.GetLastSynchronizationDateOfFolder reads it back.
        /// </summary>
        public void SaveLastSynchronzationTime(DateTime datTime, bool bolReverse)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SaveLastSynchronzationTime");
            try
            {
                string strStoreCombination = bolReverse
                    ? string.Format("{0}||{1}", TargetStoreId, SourceStoreId)
                    : string.Format("{0}||{1}", SourceStoreId, TargetStoreId);
                string strFolderPath = FolderPath ?? "";

                clsFolderSynchronizationTime mySyncTime = clsHelpers.FindFolderSynchronizationTime(strStoreCombination, strFolderPath);
                if (mySyncTime == null)
                {
                    mySyncTime = new clsFolderSynchronizationTime();
                    mySyncTime.StoreCombination = strStoreCombination;
                    mySyncTime.FolderPath = strFolderPath;
                }
                mySyncTime.LastSynchronizationTime = datTime;
                mySyncTime.Save();
                SiAuto.Main.LogDebug(string.Format("Last synchronization of '{0}' saved: {1}", strFolderPath, datTime));
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SaveLastSynchronzationTime");
            }
        }

        /// <summary>
        /// Replaces the saved keys of the source side (the target side with bolReverse) by the
        /// keys the folder has now. The next run finds deleted items by them.
        /// </summary>
        public void SaveCurrentMessages(bool bolReverse, string strSyncTaskName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SaveCurrentMessages");
            try
            {
                Dictionary<string, clsMessage> myMessages = bolReverse ? TargetMessages : SourceMessages;
                SaveKeys(bolReverse, strSyncTaskName, clsFolderIndex.ContentAll, myMessages.Keys);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SaveCurrentMessages");
            }
        }

        /// <summary>
        /// Replaces the saved keys of the unread items of the source side (the target side with
        /// bolReverse) by the unread items the folder has now.
        /// </summary>
        public void SaveUnreadMessages(bool bolReverse, string strSyncTaskName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SaveUnreadMessages");
            try
            {
                Dictionary<string, clsMessage> myMessages = bolReverse ? TargetMessages : SourceMessages;
                List<string> lstUnread = new List<string>();
                foreach (KeyValuePair<string, clsMessage> myPair in myMessages)
                {
                    if (myPair.Value != null && myPair.Value.Unread)
                    {
                        lstUnread.Add(myPair.Key);
                    }
                }
                SaveKeys(bolReverse, strSyncTaskName, clsFolderIndex.ContentUnread, lstUnread);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SaveUnreadMessages");
            }
        }

        private void SaveKeys(bool bolReverse, string strSyncTaskName, string strContent, IEnumerable<string> keys)
        {
            string strEntryId = bolReverse ? TargetEntryId : SourceEntryId;
            string strStoreId = bolReverse ? TargetStoreId : SourceStoreId;
            string strOtherEntryId = bolReverse ? SourceEntryId : TargetEntryId;
            string strOtherStoreId = bolReverse ? SourceStoreId : TargetStoreId;

            clsFolderIndex myIndex = FindIndex(strSyncTaskName, FolderPath, strEntryId, strStoreId, strOtherEntryId, strOtherStoreId, strContent);
            if (myIndex == null)
            {
                myIndex = new clsFolderIndex();
                myIndex.SyncTaskName = strSyncTaskName ?? "";
                myIndex.FolderPath = FolderPath ?? "";
                myIndex.EntryId = strEntryId ?? "";
                myIndex.StoreId = strStoreId ?? "";
                myIndex.OtherEntryId = strOtherEntryId ?? "";
                myIndex.OtherStoreId = strOtherStoreId ?? "";
                myIndex.Content = strContent;
            }
            myIndex.Keys = clsFolderIndex.JoinKeys(keys);
            myIndex.Save();
        }

        /// <summary>
        /// True if the item keys of this folder pair were saved for the task, whatever the folder
        /// path.
        /// </summary>
        public static bool WasSyncFolderIndexed(string strSyncTaskName, string strEntryId, string strStoreId, string strOtherEntryId, string strOtherStoreId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "WasSyncFolderIndexed");
            bool bolReturn = false;
            try
            {
                CriteriaOperator myCriterion = CriteriaOperator.Parse(
                    "[SyncTaskName] = ? AND [EntryId] = ? AND [StoreId] = ? AND [OtherEntryId] = ? AND [OtherStoreId] = ? AND [Content] = ?",
                    strSyncTaskName ?? "", strEntryId ?? "", strStoreId ?? "", strOtherEntryId ?? "", strOtherStoreId ?? "", clsFolderIndex.ContentAll);
                bolReturn = XpoDefault.Session.FindObject<clsFolderIndex>(myCriterion) != null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "WasSyncFolderIndexed");
            }
            return bolReturn;
        }

        /// <summary>
        /// The keys saved for that side of the folder pair: those of all items, or with
        /// bolOnlyUnread those of the unread items. An empty list if nothing was saved.
        /// </summary>
        public static List<string> GetSavedSubjects(string strSyncTaskName, string strFolderPath, string strEntryId, string strStoreId, string strOtherEntryId, string strOtherStoreId, bool bolOnlyUnread)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetSavedSubjects");
            List<string> lstReturn = new List<string>();
            try
            {
                clsFolderIndex myIndex = FindIndex(strSyncTaskName, strFolderPath, strEntryId, strStoreId, strOtherEntryId, strOtherStoreId,
                                                   bolOnlyUnread ? clsFolderIndex.ContentUnread : clsFolderIndex.ContentAll);
                if (myIndex != null)
                {
                    lstReturn = clsFolderIndex.SplitKeys(myIndex.Keys);
                }
                SiAuto.Main.LogDebug(string.Format("{0} saved keys found for '{1}'", lstReturn.Count, strFolderPath));
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetSavedSubjects");
            }
            return lstReturn;
        }

        private static clsFolderIndex FindIndex(string strSyncTaskName, string strFolderPath, string strEntryId, string strStoreId, string strOtherEntryId, string strOtherStoreId, string strContent)
        {
            CriteriaOperator myCriterion = CriteriaOperator.Parse(
                "[SyncTaskName] = ? AND [FolderPath] = ? AND [EntryId] = ? AND [StoreId] = ? AND [OtherEntryId] = ? AND [OtherStoreId] = ? AND [Content] = ?",
                strSyncTaskName ?? "", strFolderPath ?? "", strEntryId ?? "", strStoreId ?? "", strOtherEntryId ?? "", strOtherStoreId ?? "", strContent);
            return XpoDefault.Session.FindObject<clsFolderIndex>(myCriterion);
        }

        #endregion persistence
    }
}
