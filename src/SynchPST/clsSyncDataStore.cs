using DevExpress.Xpo;

namespace SynchPST
{
    /// <summary>
    /// Persisted by XPO into the SQLite settings database: what is remembered for one pair of
    /// source and target stores. The folder lists are joined strings, so all columns are unlimited.
    /// </summary>
    public class clsSyncDataStore : XPObject
    {

        private string _SourceStoreId;

        private string _TargetStoreId;

        private string _LastSelectedFolders;

        private string _AllAvailableSourceFolders;

        private string _AllAvailableTargetFolders;

        public clsSyncDataStore()
            : base()
        {
            // Initialization of new objects is done in AfterConstruction, which is not called when
            // an object is loaded from the database.
        }

        public clsSyncDataStore(Session session)
            : base(session)
        {
        }

        /// <summary>
        /// EntryID of the source store; together with TargetStoreId the key of the record.
        /// </summary>
        [Size(-1)]
        public string SourceStoreId
        {
            get
            {
                return _SourceStoreId;
            }
            set
            {
                SetPropertyValue<string>("SourceStoreId", ref _SourceStoreId, value);
            }
        }

        /// <summary>
        /// EntryID of the target store.
        /// </summary>
        [Size(-1)]
        public string TargetStoreId
        {
            get
            {
                return _TargetStoreId;
            }
            set
            {
                SetPropertyValue<string>("TargetStoreId", ref _TargetStoreId, value);
            }
        }

        /// <summary>
        /// Paths of the folders last selected for this pair, joined with "|". Empty for a new record.
        /// </summary>
        [Size(-1)]
        public string LastSelectedFolders
        {
            get
            {
                return _LastSelectedFolders;
            }
            set
            {
                SetPropertyValue<string>("LastSelectedFolders", ref _LastSelectedFolders, value);
            }
        }

        /// <summary>
        /// All folder paths of the source store after the last successful synchronization, joined
        /// with "[sep]".
        /// </summary>
        [Size(-1)]
        public string AllAvailableSourceFolders
        {
            get
            {
                return _AllAvailableSourceFolders;
            }
            set
            {
                SetPropertyValue<string>("AllAvailableSourceFolders", ref _AllAvailableSourceFolders, value);
            }
        }

        /// <summary>
        /// All folder paths of the target store after the last successful synchronization, joined
        /// with "[sep]".
        /// </summary>
        [Size(-1)]
        public string AllAvailableTargetFolders
        {
            get
            {
                return _AllAvailableTargetFolders;
            }
            set
            {
                SetPropertyValue<string>("AllAvailableTargetFolders", ref _AllAvailableTargetFolders, value);
            }
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Callers split this list without a null check.
            LastSelectedFolders = "";
        }


    }
}
