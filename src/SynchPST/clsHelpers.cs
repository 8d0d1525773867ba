using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Gurock.SmartInspect;

namespace SynchPST
{
    /// <summary>
    /// Lookups in the settings database (XPO default session). Each returns null, "" or an empty
    /// result when nothing is stored.
    /// </summary>
    public static class clsHelpers
    {
        /// <summary>
        /// The saved folder selection and folder lists of a store pair, or null.
        /// </summary>
        public static clsSyncDataStore GetDataStore(string strSourceStoreId, string strTargetStoreId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetDataStore");
            try
            {
                CriteriaOperator myCriterion = CriteriaOperator.Parse("[SourceStoreId] = ? AND [TargetStoreId] = ?",
                                                                      strSourceStoreId ?? "", strTargetStoreId ?? "");
                return XpoDefault.Session.FindObject<clsSyncDataStore>(myCriterion);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetDataStore");
            }
        }

        /// <summary>
        /// The saved properties (password) of a PST file, or null.
        /// </summary>
        public static clsPstProperty GetPstProperty(string strPstFileName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetPstProperty");
            try
            {
                CriteriaOperator myCriterion = CriteriaOperator.Parse("[PstFileName] = ?", strPstFileName ?? "");
                return XpoDefault.Session.FindObject<clsPstProperty>(myCriterion);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetPstProperty");
            }
        }

        /// <summary>
        /// The saved password of a PST file as stored (encrypted), or "".
        /// </summary>
        public static string GetPasswordOfPstFile(string strPstFileName)
        {
            clsPstProperty myProperty = GetPstProperty(strPstFileName);
            if (myProperty == null || myProperty.Password == null)
            {
                return "";
            }
            return myProperty.Password;
        }

        /// <summary>
        /// The local time saved by clsSyncFolder.SaveLastSynchronzationTime for the store pair
        /// ("sourceStoreId||targetStoreId") and folder, or DateTime.MinValue if the folder was
        /// never synchronised in that direction.
        /// </summary>
        public static DateTime GetLastSynchronizationDateOfFolder(string strStoreCombination, string strFolderPath)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetLastSynchronizationDateOfFolder");
            DateTime datReturn = DateTime.MinValue;
            try
            {
                clsFolderSynchronizationTime mySyncTime = FindFolderSynchronizationTime(strStoreCombination, strFolderPath);
                if (mySyncTime != null)
                {
                    datReturn = DateTime.SpecifyKind(mySyncTime.LastSynchronizationTime, DateTimeKind.Local);
                }
                SiAuto.Main.LogDebug(string.Format("Last synchronization of '{0}': {1}", strFolderPath, datReturn));
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetLastSynchronizationDateOfFolder");
            }
            return datReturn;
        }

        internal static clsFolderSynchronizationTime FindFolderSynchronizationTime(string strStoreCombination, string strFolderPath)
        {
            CriteriaOperator myCriterion = CriteriaOperator.Parse("[StoreCombination] = ? AND [FolderPath] = ?",
                                                                  strStoreCombination ?? "", strFolderPath ?? "");
            return XpoDefault.Session.FindObject<clsFolderSynchronizationTime>(myCriterion);
        }

        /// <summary>
        /// The categories of the task's category filter (comma-separated in
        /// ProSettingGeneralCategoryFilter), keyed by name; empty when the task is not saved or
        /// its filter is off.
        /// </summary>
        public static Dictionary<string, clsCategory> GetListOfCategories(string strSyncTaskName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetListOfCategories");
            Dictionary<string, clsCategory> myCategories = new Dictionary<string, clsCategory>();
            try
            {
                CriteriaOperator myCriterion = CriteriaOperator.Parse("[SyncTaskName] = ?", strSyncTaskName ?? "");
                clsSyncTask mySyncTask = XpoDefault.Session.FindObject<clsSyncTask>(myCriterion);
                if (mySyncTask != null && mySyncTask.ProSettingGeneralCategoryFilterOn && !string.IsNullOrEmpty(mySyncTask.ProSettingGeneralCategoryFilter))
                {
                    foreach (string strCategory in mySyncTask.ProSettingGeneralCategoryFilter.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!myCategories.ContainsKey(strCategory))
                        {
                            myCategories.Add(strCategory, new clsCategory(strCategory, strSyncTaskName));
                        }
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetListOfCategories");
            }
            return myCategories;
        }
    }
}
