// Stand-in for Redemption (Outlook's MAPI through RDO objects): its enums and constants, with the values
// the program's switches need (the ol* store kinds alias the sk* ones).
namespace Redemption
{
    public enum TxStoreKind
    {
        skUnknown = 0,
        skPstAnsi = 1,
        skPstUnicode = 2,
        skPrimaryExchangeMailbox = 3,
        skDelegateExchangeMailbox = 4,
        skPublicFolders = 5,
        skBCM = 6,

        olPSTUnknown = skUnknown,
        olPSTANSI = skPstAnsi,
        olPSTUnicode = skPstUnicode,
        olPrivateMailbox = skPrimaryExchangeMailbox,
        olExchangePublicFolders = skPublicFolders,
        olGlobalAddressList = 100,
        olOWHBar = 101,
    }

    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderSyncIssues = 20,
    }

    /// <summary>Default item types of folders (RDOFolder.DefaultItemType is an int).</summary>
    public static class rdoDefaultItemType
    {
        public const int olMailItem = 0;
        public const int olAppointmentItem = 1;
        public const int olContactItem = 2;
        public const int olTaskItem = 3;
        public const int olJournalItem = 4;
        public const int olNoteItem = 5;
        public const int olPostItem = 6;
        public const int olDistributionListItem = 7;
    }
}
