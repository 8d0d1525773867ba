using System;
using DevExpress.Xpo;

namespace SynchPST
{
    /// <summary>
    /// Persisted by XPO in the settings database: when a folder was last synchronised for one
    /// direction of a store pair. StoreCombination is "sourceStoreId||targetStoreId"; the time is
    /// local time.
    /// </summary>
    public class clsFolderSynchronizationTime : XPObject
    {
        private string _StoreCombination;

        private string _FolderPath;

        private DateTime _LastSynchronizationTime;

        public clsFolderSynchronizationTime()
            : base()
        {
        }

        public clsFolderSynchronizationTime(Session session)
            : base(session)
        {
        }

        [Size(-1)]
        public string StoreCombination
        {
            get
            {
                return _StoreCombination;
            }
            set
            {
                SetPropertyValue<string>("StoreCombination", ref _StoreCombination, value);
            }
        }

        [Size(-1)]
        public string FolderPath
        {
            get
            {
                return _FolderPath;
            }
            set
            {
                SetPropertyValue<string>("FolderPath", ref _FolderPath, value);
            }
        }

        public DateTime LastSynchronizationTime
        {
            get
            {
                return _LastSynchronizationTime;
            }
            set
            {
                SetPropertyValue<DateTime>("LastSynchronizationTime", ref _LastSynchronizationTime, value);
            }
        }
    }
}
