using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.Xpo;

namespace SynchPST
{
    /// <summary>
    /// Persisted by XPO in the settings database: the item keys one side of a folder pair had
    /// after the last synchronisation (Content "All"), or only those of its unread items
    /// (Content "Unread"). A snapshot is identified by the task, the folder path, the entry and
    /// store ids of this side and those of the other side.
    /// </summary>
    public class clsFolderIndex : XPObject
    {
        internal const string ContentAll = "All";
        internal const string ContentUnread = "Unread";

        private string _SyncTaskName;

        private string _FolderPath;

        private string _EntryId;

        private string _StoreId;

        private string _OtherEntryId;

        private string _OtherStoreId;

        private string _Content;

        private string _Keys;

        public clsFolderIndex()
            : base()
        {
        }

        public clsFolderIndex(Session session)
            : base(session)
        {
        }

        [Size(-1)]
        public string SyncTaskName
        {
            get { return _SyncTaskName; }
            set { SetPropertyValue<string>("SyncTaskName", ref _SyncTaskName, value); }
        }

        [Size(-1)]
        public string FolderPath
        {
            get { return _FolderPath; }
            set { SetPropertyValue<string>("FolderPath", ref _FolderPath, value); }
        }

        [Size(-1)]
        public string EntryId
        {
            get { return _EntryId; }
            set { SetPropertyValue<string>("EntryId", ref _EntryId, value); }
        }

        [Size(-1)]
        public string StoreId
        {
            get { return _StoreId; }
            set { SetPropertyValue<string>("StoreId", ref _StoreId, value); }
        }

        [Size(-1)]
        public string OtherEntryId
        {
            get { return _OtherEntryId; }
            set { SetPropertyValue<string>("OtherEntryId", ref _OtherEntryId, value); }
        }

        [Size(-1)]
        public string OtherStoreId
        {
            get { return _OtherStoreId; }
            set { SetPropertyValue<string>("OtherStoreId", ref _OtherStoreId, value); }
        }

        /// <summary>
        /// "All" or "Unread".
        /// </summary>
        public string Content
        {
            get { return _Content; }
            set { SetPropertyValue<string>("Content", ref _Content, value); }
        }

        /// <summary>
        /// The keys, each Base64-encoded (UTF-8) and preceded by "|", so "" is an empty snapshot
        /// and any key text, an empty key included, survives the round trip.
        /// </summary>
        [Size(-1)]
        public string Keys
        {
            get { return _Keys; }
            set { SetPropertyValue<string>("Keys", ref _Keys, value); }
        }

        internal static string JoinKeys(IEnumerable<string> keys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strKey in keys)
            {
                sb.Append('|');
                sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(strKey ?? "")));
            }
            return sb.ToString();
        }

        internal static List<string> SplitKeys(string strKeys)
        {
            List<string> lstKeys = new List<string>();
            if (!string.IsNullOrEmpty(strKeys))
            {
                foreach (string strPart in strKeys.Substring(1).Split('|'))
                {
                    lstKeys.Add(Encoding.UTF8.GetString(Convert.FromBase64String(strPart)));
                }
            }
            return lstKeys;
        }
    }
}
