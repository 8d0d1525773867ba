// Stand-in for Redemption (Outlook's MAPI through RDO objects): folders, their item collections and the
// MAPITable over a folder's items, on the stand-in's store files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Redemption.Storage;

namespace Redemption
{
    public class RDOFolder
    {
        internal readonly RDOStore OwnerStore;
        internal readonly Guid Id;

        internal RDOFolder(RDOStore store, Guid id)
        {
            OwnerStore = store;
            Id = id;
        }

        internal FolderNode Node
        {
            get
            {
                FolderNode f = OwnerStore.File.FindFolder(Id);
                if (f == null) throw MapiError.Error(MapiError.NotFound, "The folder no longer exists.");
                return f;
            }
        }

        public string EntryID
        {
            get { return EntryIds.ObjectId(OwnerStore.File.Key, Id); }
        }

        public string StoreID
        {
            get { return OwnerStore.EntryID; }
        }

        public RDOStore Store
        {
            get { return OwnerStore; }
        }

        public string Name
        {
            get { return Node.Name; }
            set
            {
                OwnerStore.File.EnsureFresh();
                FolderNode f = Node;
                if (f.Name == value) return;
                if (f.Parent != null && f.Parent.Children.Any(c => c != f && string.Equals(c.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw MapiError.Error(MapiError.Collision, "A folder named '" + value + "' already exists.");
                f.Name = value ?? "";
                OwnerStore.File.Save();
            }
        }

        public int DefaultItemType
        {
            get { return Node.DefaultItemType; }
        }

        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(this); }
        }

        /// <summary>Changes are written at once: nothing is left to save.</summary>
        public void Save()
        {
        }

        /// <summary>The property with this tag; of folders only PR_ATTR_HIDDEN (0x10F4000B), null when not set.</summary>
        public object get_Fields(object propTag)
        {
            int tag;
            if (!RDOMail.TryTag(propTag, out tag)) return null;
            // Only the hidden attribute is answered here, and every other tag gives null in this
            // stub, whereas Redemption's Fields reads any property the folder has.
            if ((tag >> 16) == 0x10F4) return Node.Hidden;
            return null;
        }

        /// <summary>Moves the folder with its subfolders and items under another folder of its store.</summary>
        public void MoveTo(RDOFolder destinationFolder)
        {
            if (destinationFolder == null) throw MapiError.Error(MapiError.InvalidParameter, "No destination folder.");
            StoreFile file = OwnerStore.File;
            if (destinationFolder.OwnerStore.File != file) throw MapiError.Error(MapiError.InvalidParameter, "The destination folder is in another store.");
            file.EnsureFresh();
            FolderNode f = Node, dest = destinationFolder.Node;
            if (f.Parent == null) throw MapiError.Error(MapiError.InvalidParameter, "The root folder can't be moved.");
            if (dest.IsInside(f)) throw MapiError.Error(MapiError.InvalidParameter, "A folder can't be moved into itself.");
            if (dest.Children.Any(c => c != f && string.Equals(c.Name, f.Name, StringComparison.OrdinalIgnoreCase)))
                throw MapiError.Error(MapiError.Collision, "A folder named '" + f.Name + "' already exists there.");
            f.Parent.Children.Remove(f);
            f.Parent = dest;
            dest.Children.Add(f);
            file.Save();
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOStore store, Guid id) : base(store, id)
        {
        }

        /// <summary>"\\store name\a\b"; a '%' or '\' in a folder name is written %25 or %5C.</summary>
        public string FolderPath
        {
            get
            {
                var names = new List<string>();
                FolderNode f = Node;
                for (; f.Parent != null; f = f.Parent)
                    names.Insert(0, f.Name.Replace("%", "%25").Replace("\\", "%5C"));
                string path = "\\\\" + OwnerStore.File.DisplayName;
                foreach (string n in names) path += "\\" + n;
                return path;
            }
        }
    }

    public class RDOFolders
    {
        private readonly RDOFolder parent;

        internal RDOFolders(RDOFolder parent)
        {
            this.parent = parent;
        }

        public int Count
        {
            get { return parent.Node.Children.Count; }
        }

        /// <summary>By 1-based index or by name (case-insensitive); null when there is no folder of that name.</summary>
        public RDOFolder Item(object index)
        {
            List<FolderNode> children = parent.Node.Children;
            if (index is string)
            {
                FolderNode f = children.FirstOrDefault(c => string.Equals(c.Name, (string)index, StringComparison.OrdinalIgnoreCase));
                return f == null ? null : new RDOFolder2(parent.OwnerStore, f.Id);
            }
            int i = Convert.ToInt32(index, CultureInfo.InvariantCulture);
            if (i < 1 || i > children.Count) throw MapiError.Error(MapiError.NotFound, "No folder " + i + ".");
            return new RDOFolder2(parent.OwnerStore, children[i - 1].Id);
        }

        /// <summary>A new subfolder; the rdoDefaultFolders value sets its default item type.</summary>
        public RDOFolder Add(string name, object type = null)
        {
            if (string.IsNullOrEmpty(name)) throw MapiError.Error(MapiError.InvalidParameter, "A folder needs a name.");
            StoreFile file = parent.OwnerStore.File;
            file.EnsureFresh();
            FolderNode p = parent.Node;
            if (p.Children.Any(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw MapiError.Error(MapiError.Collision, "A folder named '" + name + "' already exists.");
            var f = new FolderNode { Id = Guid.NewGuid(), Name = name, DefaultItemType = ItemTypeOf(type), Parent = p };
            p.Children.Add(f);
            file.Register(f);
            file.Save();
            return new RDOFolder2(parent.OwnerStore, f.Id);
        }

        private static int ItemTypeOf(object type)
        {
            if (Args.IsMissing(type)) return 0;
            switch ((rdoDefaultFolders)Convert.ToInt32(type, CultureInfo.InvariantCulture))
            {
                case rdoDefaultFolders.olFolderCalendar: return 1;
                case rdoDefaultFolders.olFolderContacts: return 2;
                case rdoDefaultFolders.olFolderTasks: return 3;
                case rdoDefaultFolders.olFolderJournal: return 4;
                case rdoDefaultFolders.olFolderNotes: return 5;
                default: return 0;
            }
        }
    }

    public class RDOItems
    {
        private readonly RDOFolder folder;

        internal RDOItems(RDOFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>The folder's current number of items.</summary>
        public int Count
        {
            get { return folder.Node.Items.Count; }
        }

        /// <summary>A new table over the folder's items as they are now.</summary>
        public MAPITable MAPITable
        {
            get { return new MAPITable(folder.OwnerStore.File, folder.Node.Items.ToList()); }
        }

        /// <summary>Copies the items with these entry ids (a string[]) into the folder given.</summary>
        public void CopyMultiple(object entryIDs, object destFolder)
        {
            var target = destFolder as RDOFolder;
            var ids = entryIDs as string[];
            if (target == null || ids == null) throw MapiError.Error(MapiError.InvalidParameter, "No entry ids or no destination folder given.");
            RDOMail.CopyNodes(ids.Select(id => folder.OwnerStore.GetMessageFromID(id).Node).ToList(), target);
        }
    }

    /// <summary>
    /// Rows of a folder's items with the columns set as a comma list of property names. A missing value is
    /// the int MAPI_E_NOT_FOUND (-2147221233); EntryId is a byte[]; Categories an object[] of strings;
    /// UnRead the read flag as an int (1 = read); dates are UTC.
    /// </summary>
    public class MAPITable
    {
        private const int MissingValue = MapiError.NotFound;

        private readonly StoreFile file;
        private readonly List<ItemNode> rows;
        private string[] columns = new string[0];
        private int position;

        internal MAPITable(StoreFile file, List<ItemNode> rows)
        {
            this.file = file;
            this.rows = rows;
        }

        public string Columns
        {
            get { return string.Join(",", columns); }
            set { columns = (value ?? "").Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray(); }
        }

        public int RowCount
        {
            get { return rows.Count; }
        }

        public void GoToFirst()
        {
            position = 0;
        }

        /// <summary>0-based row.</summary>
        public void GoTo(int row)
        {
            position = Math.Max(0, Math.Min(row, rows.Count));
        }

        /// <summary>Up to count rows from the current one (object[] of object[]); moves past them.</summary>
        public object GetRows(int count)
        {
            int n = Math.Max(0, Math.Min(count, rows.Count - position));
            var result = new object[n];
            for (int i = 0; i < n; i++)
            {
                ItemNode item = rows[position + i];
                var row = new object[columns.Length];
                for (int c = 0; c < columns.Length; c++) row[c] = Cell(item, columns[c]);
                result[i] = row;
            }
            position += n;
            return result;
        }

        private object Cell(ItemNode item, string column)
        {
            switch (column.ToLowerInvariant())
            {
                case "entryid":
                    return EntryIds.FromHex(EntryIds.ObjectId(file.Key, item.Id));
                case "messageclass":
                    return item.MessageClass;
                case "unread":
                    object unread = item.Props.Get("UnRead");
                    return unread is bool && (bool)unread ? 0 : 1;
                case "categories":
                    object stored = item.Props.Get("Categories");
                    string[] categories = stored is string ? PropSchema.SplitList((string)stored) : stored as string[];
                    if (categories == null || categories.Length == 0) return MissingValue;
                    return categories.Cast<object>().ToArray();
            }
            object value = item.Props.Get(column);
            if (value == null) return MissingValue;
            if (value is DateTime) return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
            return PropSchema.Copy(value);
        }
    }
}
