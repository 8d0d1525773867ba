// Stand-in for Redemption (Outlook's MAPI through RDO objects): stores. A PST store is one store file of the
// stand-in's own; a profile's primary Exchange mailbox is a store file of the same format.
using System;
using System.Linq;
using Redemption.Storage;

namespace Redemption
{
    public class RDOStore
    {
        internal readonly StoreFile File;
        internal readonly Profile Profile;
        internal readonly ProfileEntry Entry;

        internal RDOStore(StoreFile file, Profile profile, ProfileEntry entry)
        {
            File = file;
            Profile = profile;
            Entry = entry;
        }

        internal bool IsMailbox
        {
            get { return Entry != null && Entry.Mailbox; }
        }

        /// <summary>Loads the store file (again, if it changed on disk); a missing mailbox file is created.</summary>
        internal StoreFile Open()
        {
            if (IsMailbox && !File.Exists) File.OpenOrCreate("Mailbox", null);
            else File.EnsureFresh();
            return File;
        }

        public string EntryID
        {
            // The id is built from the file path and the mailbox flag rather than read from the
            // store, so it stays the same in every session for the same path.
            get { return EntryIds.StoreId(File.Path, IsMailbox); }
        }

        public string Name
        {
            get { return Open().DisplayName; }
        }

        public TxStoreKind StoreKind
        {
            get
            {
                if (IsMailbox) return TxStoreKind.skPrimaryExchangeMailbox;
                // A missing PST file gives skPstUnicode without being opened, so this getter does
                // not throw where Name would.
                if (!File.Exists) return TxStoreKind.skPstUnicode;
                return Open().Ansi ? TxStoreKind.skPstAnsi : TxStoreKind.skPstUnicode;
            }
        }

        public bool Default
        {
            get { return Entry != null && RDOStores.DefaultEntry(Profile) == Entry; }
        }

        public RDOFolder IPMRootFolder
        {
            get { return new RDOFolder2(this, Open().Root.Id); }
        }

        /// <summary>A folder marked as this default folder; "Deleted Items" always exists (see StoreFile).</summary>
        public RDOFolder GetDefaultFolder(rdoDefaultFolders folderType)
        {
            FolderNode folder = Open().AllFolders().FirstOrDefault(f => f.DefaultFolder == (int)folderType);
            if (folder == null) throw MapiError.Error(MapiError.NotFound, "The store has no default folder " + folderType + ".");
            return new RDOFolder2(this, folder.Id);
        }

        public RDOFolder GetFolderFromID(string entryID)
        {
            StoreFile file = Open();
            Guid id = DecodeId(entryID);
            if (file.FindFolder(id) == null) throw MapiError.Error(MapiError.NotFound, "No folder " + entryID + " in this store.");
            return new RDOFolder2(this, id);
        }

        public RDOMail GetMessageFromID(string entryID)
        {
            StoreFile file = Open();
            Guid id = DecodeId(entryID);
            ItemNode item = file.FindItem(id);
            if (item == null) throw MapiError.Error(MapiError.NotFound, "No message " + entryID + " in this store.");
            return RDOMail.Create(this, item);
        }

        private Guid DecodeId(string entryID)
        {
            byte[] key;
            Guid id;
            if (!EntryIds.TryDecodeObjectId(entryID, out key, out id) || !key.SequenceEqual(File.Key))
                throw MapiError.Error(MapiError.NotFound, "The id " + entryID + " is not of this store.");
            return id;
        }

        /// <summary>Detaches the store from its profile; the file stays.</summary>
        public void Remove()
        {
            if (Profile != null && Entry != null)
            {
                Profile.Remove(Entry);
                Entry.Handle = null;
            }
        }
    }

    public class RDOPstStore : RDOStore
    {
        internal RDOPstStore(StoreFile file, Profile profile, ProfileEntry entry) : base(file, profile, entry)
        {
        }

        public string PstPath
        {
            get { return File.Path; }
        }
    }
}
