using System;

namespace SynchPST
{
    /// <summary>
    /// One item of a folder's index. Subject holds the composite index key built from the table
    /// row (for example "subject@@sentOn@@sender@@to" for mail), not the raw subject. Dates are
    /// UTC; a year of 1900 means unknown.
    /// </summary>
    public class clsMessage
    {
        public string Subject { get; set; }
        public string EntryId { get; set; }
        public string StoreId { get; set; }
        public DateTime LastModificationTime { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public int Status { get; set; }
        public int Sensitivity { get; set; }
        /// <summary>
        /// ";"-separated list of the item's categories.
        /// </summary>
        public string Categories { get; set; }
        public string MessageClass { get; set; }
        public bool Unread { get; set; }
        public clsGlobal.wisFolderType FolderType { get; set; }
        /// <summary>
        /// What the synchronisation does with this item; Unassigned until decided.
        /// </summary>
        public clsGlobal.wisAction Action { get; set; }
        /// <summary>
        /// The item with the same key on the other side, or null when there is none.
        /// </summary>
        public clsMessage CorrespondentMessage { get; set; }

        public clsMessage()
        {
            Action = clsGlobal.wisAction.Unassigned;
        }

        /// <summary>
        /// One line for the log: key, folder type, action, modification time and entry id.
        /// </summary>
        public override string ToString()
        {
            return string.Format("'{0}' ({1}, {2}, modified {3:yyyy-MM-dd HH:mm:ss} UTC{4}{5})",
                                 Subject,
                                 FolderType,
                                 Action,
                                 LastModificationTime,
                                 Unread ? ", unread" : "",
                                 string.IsNullOrEmpty(EntryId) ? "" : ", " + EntryId);
        }
    }
}
