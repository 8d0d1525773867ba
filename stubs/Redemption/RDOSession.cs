// Stand-in for Redemption (Outlook's MAPI through RDO objects): sessions, profiles' store lists, MAPIUtils
// and RedemptionLoader, over the stand-in's own store and profile files.
using System;
using System.Linq;
using Redemption.Storage;

namespace Redemption
{
    public class RDOSession
    {
        private Profile profile;

        public bool LoggedOn
        {
            get { return profile != null; }
        }

        public string OutlookVersion
        {
            get { return "16.0.0.0"; }
        }

        /// <summary>
        /// No profile name (or "Outlook") opens the default profile from its file;
        /// any other name opens that temporary profile. The other arguments are accepted and ignored.
        /// </summary>
        public void Logon(object ProfileName, object Password, object ShowDialog, object NewSession, object ParentWindowHandle, object NoMailbox)
        {
            profile = null;
            profile = Profile.Open(Args.Text(ProfileName));
        }

        public void Logoff()
        {
            profile = null;
        }

        public RDOStores Stores
        {
            get { return new RDOStores(profile); }
        }

        public RDOStore GetStoreFromID(string storeEntryID, object flags = null)
        {
            return FindStore(profile, storeEntryID);
        }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders folderType)
        {
            RDOStore store = Stores.DefaultStore();
            if (store == null) throw MapiError.Error(MapiError.NotFound, "The profile has no default store.");
            return store.GetDefaultFolder(folderType);
        }

        /// <summary>The folder with this entry id in the store with the entry id given.</summary>
        public RDOFolder GetFolderFromID(string entryID, object storeID)
        {
            return GetStoreFromID(Args.Text(storeID)).GetFolderFromID(entryID);
        }

        /// <summary>
        /// A store of the profile by its entry id; a PST store id of a store not in the profile opens
        /// that file on its own (not bound in the profile).
        /// </summary>
        internal static RDOStore FindStore(Profile profile, string storeEntryID)
        {
            string path;
            bool mailbox;
            if (!EntryIds.TryDecodeStoreId(storeEntryID, out path, out mailbox)) throw MapiError.Error(MapiError.NotFound, "Unknown store id.");
            StoreFile file = StoreFile.Get(path);
            if (profile != null)
            {
                ProfileEntry entry = profile.Entries.FirstOrDefault(e => e.File == file && e.Mailbox == mailbox);
                if (entry != null) return RDOStores.HandleOf(profile, entry);
            }
            if (mailbox) throw MapiError.Error(MapiError.NotFound, "The mailbox is not in this profile.");
            file.EnsureFresh();
            return new RDOPstStore(file, null, null);
        }
    }

    public class RDOStores
    {
        private readonly Profile profile;

        internal RDOStores(Profile profile)
        {
            this.profile = profile;
        }

        public int Count
        {
            get { return profile == null ? 0 : profile.Entries.Count; }
        }

        /// <summary>1-based.</summary>
        [System.Runtime.CompilerServices.IndexerName("Stores")]
        public RDOStore this[int index]
        {
            get { return Item(index); }
        }

        /// <summary>By 1-based index.</summary>
        public RDOStore Item(object index, object flags = null)
        {
            int i = Convert.ToInt32(index);
            if (i < 1 || i > Count) throw MapiError.Error(MapiError.NotFound, "No store " + index + " in the profile.");
            return HandleOf(profile, profile.Entries[i - 1]);
        }

        public RDOPstStore AddPSTStore(string path, object format = null, object displayName = null)
        {
            return Add(path, displayName, null);
        }

        public RDOPstStore AddPstStoreWithPassword(string path, object format, object displayName, string password, object rememberPassword, object encryption)
        {
            return Add(path, displayName, password ?? "");
        }

        public RDOStore GetStoreFromID(string storeEntryID, object flags = null)
        {
            return RDOSession.FindStore(profile, storeEntryID);
        }

        /// <summary>
        /// Opens the store file (creating it when missing) and binds it in the profile; a store
        /// already bound is handed back as it is. A null password means none was given.
        /// </summary>
        private RDOPstStore Add(string path, object displayName, string password)
        {
            if (profile == null) throw MapiError.Error(MapiError.LogonFailed, "The session is not logged on.");
            StoreFile file = StoreFile.Get(path);
            ProfileEntry entry = profile.Entries.FirstOrDefault(e => e.File == file && !e.Mailbox);
            file.OpenOrCreate(Args.Text(displayName), password);
            if (entry != null) return (RDOPstStore)HandleOf(profile, entry);
            if (file.Password != null && password != file.Password)
            {
                if (password != null) throw MapiError.Error(MapiError.LogonFailed, "Wrong password for '" + file.Path + "'.");
                throw MapiError.Error(MapiError.FailOneProvider, "'" + file.Path + "' needs a password.");
            }
            entry = new ProfileEntry { WrittenPath = file.Path, File = file };
            profile.Add(entry);
            return (RDOPstStore)HandleOf(profile, entry);
        }

        internal RDOStore DefaultStore()
        {
            ProfileEntry entry = DefaultEntry(profile);
            return entry == null ? null : HandleOf(profile, entry);
        }

        /// <summary>The default profile's default store: its mailbox, or else its first store. Temporary profiles have none.</summary>
        internal static ProfileEntry DefaultEntry(Profile profile)
        {
            if (profile == null || !profile.IsDefault) return null;
            return profile.Entries.FirstOrDefault(e => e.Mailbox) ?? profile.Entries.FirstOrDefault();
        }

        internal static RDOStore HandleOf(Profile profile, ProfileEntry entry)
        {
            if (entry.Handle == null)
                entry.Handle = entry.Mailbox ? new RDOStore(entry.File, profile, entry) : new RDOPstStore(entry.File, profile, entry);
            return entry.Handle;
        }
    }

    public class MAPIUtils
    {
        /// <summary>Upper-case hex of a byte array.</summary>
        public string HrArrayToString(object binary)
        {
            if (binary is byte[]) return EntryIds.Hex((byte[])binary);
            throw MapiError.Error(MapiError.InvalidParameter, "Not a binary value.");
        }

        public DateTime HrGMTToLocal(DateTime value)
        {
            return PropSchema.ToLocal(value);
        }
    }

    /// <summary>Where the library's DLLs would be loaded from; nothing is loaded.</summary>
    public static class RedemptionLoader
    {
        public static string DllLocation32Bit { get; set; }

        public static string DllLocation64Bit { get; set; }

        public static RDOSession new_RDOSession()
        {
            return new RDOSession();
        }

        public static MAPIUtils new_MAPIUtils()
        {
            return new MAPIUtils();
        }
    }
}
