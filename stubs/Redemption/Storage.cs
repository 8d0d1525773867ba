// Stand-in for Redemption (Outlook's MAPI through RDO objects): the storage behind it. A PST path stands for
// an XML store file of this stand-in's own; the default Outlook profile is a small XML file (README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption.Storage
{
    /// <summary>MAPI error codes the program branches on, thrown as COMException.</summary>
    internal static class MapiError
    {
        internal const int NotFound = unchecked((int)0x8004010F);
        internal const int LogonFailed = unchecked((int)0x80040111);
        internal const int DiskError = unchecked((int)0x80040116);
        internal const int FailOneProvider = unchecked((int)0x8004011D);
        internal const int CorruptStore = unchecked((int)0x80040600);
        internal const int Collision = unchecked((int)0x80040604);
        internal const int InvalidParameter = unchecked((int)0x80070057);

        internal static COMException Error(int hr, string message)
        {
            return new COMException(message, hr);
        }
    }

    internal static class Args
    {
        internal static bool IsMissing(object value)
        {
            return value == null || value is System.Reflection.Missing || value is DBNull;
        }

        internal static string Text(object value)
        {
            if (IsMissing(value)) return null;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(s) ? null : s;
        }
    }

    internal enum PropKind { String, Int, Bool, Date, Double, Strings, Binary }

    /// <summary>Property names with a type other than string; everything else is a string.</summary>
    internal static class PropSchema
    {
        internal const string DaslTaskDueDate = "http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81050040";
        internal const string DaslTaskStartDate = "http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81040040";
        internal const string DaslReminderSet = "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8503000B";
        internal const string DaslReminderNextTime = "urn:schemas:calendar:remindernexttime";

        /// <summary>Outlook's "no date".</summary>
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        private static readonly Dictionary<string, PropKind> known = Build();

        private static Dictionary<string, PropKind> Build()
        {
            var d = new Dictionary<string, PropKind>(StringComparer.OrdinalIgnoreCase);
            foreach (string n in new[] { "SentOn", "ReceivedTime", "CreationTime", "LastModificationTime", "ExpiryTime", "Start", "End",
                "ReminderTime", "ReplyTime", "DateCompleted", "DueDate", "StartDate", "Anniversary", "Birthday",
                "PatternStartDate", "PatternEndDate", "StartTime", "EndTime", "OriginalDate",
                DaslTaskDueDate, DaslTaskStartDate, DaslReminderNextTime })
                d[n] = PropKind.Date;
            foreach (string n in new[] { "Sensitivity", "Importance", "FlagStatus", "BusyStatus", "MeetingStatus", "ResponseStatus",
                "ReminderMinutesBeforeStart", "Status", "DelegationState", "PercentComplete", "ActualWork", "TotalWork", "Duration",
                "Color", "Height", "Left", "Top", "Width", "Gender", "SelectedMailingAddress", "LastVerbExecuted",
                "RecurrenceType", "DayOfMonth", "DayOfWeekMask", "Instance", "Interval", "MonthOfYear", "Occurrences" })
                d[n] = PropKind.Int;
            foreach (string n in new[] { "NoAging", "UnRead", "AllDayEvent", "ReminderPlaySound", "ReminderSet", "ResponseRequested",
                "Complete", "TeamTask", "AutoForwarded", "NoEndDate", "REgenerate", DaslReminderSet })
                d[n] = PropKind.Bool;
            d["Categories"] = PropKind.Strings;
            return d;
        }

        internal static PropKind KindOfName(string name)
        {
            PropKind k;
            return known.TryGetValue(name, out k) ? k : PropKind.String;
        }

        internal static PropKind KindOfValue(object value)
        {
            if (value is int) return PropKind.Int;
            if (value is bool) return PropKind.Bool;
            if (value is DateTime) return PropKind.Date;
            if (value is double) return PropKind.Double;
            if (value is string[]) return PropKind.Strings;
            if (value is byte[]) return PropKind.Binary;
            return PropKind.String;
        }

        internal static PropKind ParseKind(string text)
        {
            switch ((text ?? "").Trim().ToLowerInvariant())
            {
                case "": case "string": return PropKind.String;
                case "int": return PropKind.Int;
                case "bool": return PropKind.Bool;
                case "date": return PropKind.Date;
                case "double": return PropKind.Double;
                case "strings": return PropKind.Strings;
                case "binary": return PropKind.Binary;
            }
            throw new FormatException("unknown property type '" + text + "'");
        }

        internal static DateTime ToLocal(DateTime utc)
        {
            // Dates from year 4500 on, such as NoDate, come back unchanged with Unspecified kind
            // instead of being shifted by the local offset.
            if (utc.Year >= 4500) return new DateTime(utc.Ticks, DateTimeKind.Unspecified);
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
        }

        internal static string[] SplitList(string text)
        {
            return text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        internal static object Parse(PropKind kind, XElement element)
        {
            string text = element.Value;
            switch (kind)
            {
                case PropKind.Int: return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                case PropKind.Bool: return ParseBool(text);
                case PropKind.Date: return ParseDate(text);
                case PropKind.Double: return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case PropKind.Binary: return Convert.FromBase64String(text.Trim());
                case PropKind.Strings:
                    var values = element.Elements().Where(e => e.Name.LocalName == "value").Select(e => e.Value).ToArray();
                    // A list of child value elements wins. An element with only other children
                    // gives an empty array, and plain text is split on semicolons and commas, so
                    // "a; b,,c" gives a, b and c.
                    return values.Length > 0 || element.HasElements ? values : SplitList(text);
                default: return text;
            }
        }

        internal static bool ParseBool(string text)
        {
            string t = text.Trim().ToLowerInvariant();
            if (t == "true" || t == "1" || t == "yes") return true;
            if (t == "false" || t == "0" || t == "no" || t == "") return false;
            throw new FormatException("'" + text + "' is not a bool");
        }

        /// <summary>ISO 8601; without a zone the value counts as UTC. Returns a UTC DateTime.</summary>
        internal static DateTime ParseDate(string text)
        {
            return DateTime.Parse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        internal static string FormatDate(DateTime value, bool utcMark)
        {
            // Seven fraction digits are written only when the value is not a whole second, so
            // whole-second dates stay short.
            string f = value.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-ddTHH:mm:ss.fffffff";
            return value.ToString(f, CultureInfo.InvariantCulture) + (utcMark ? "Z" : "");
        }

        internal static void Write(XElement element, object value)
        {
            if (value is DateTime) element.Value = FormatDate((DateTime)value, true);
            else if (value is bool) element.Value = (bool)value ? "true" : "false";
            else if (value is string[]) foreach (string s in (string[])value) element.Add(new XElement("value", s));
            else if (value is byte[]) element.Value = Convert.ToBase64String((byte[])value);
            else element.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object Copy(object value)
        {
            if (value is string[]) return ((string[])value).Clone();
            if (value is byte[]) return ((byte[])value).Clone();
            return value;
        }
    }

    internal sealed class PropBag : Dictionary<string, object>
    {
        internal PropBag() : base(StringComparer.OrdinalIgnoreCase) { }

        internal PropBag Clone()
        {
            var c = new PropBag();
            foreach (var kv in this) c[kv.Key] = PropSchema.Copy(kv.Value);
            return c;
        }

        internal object Get(string name)
        {
            object v;
            return TryGetValue(name, out v) ? v : null;
        }
    }

    internal sealed class FolderNode
    {
        internal Guid Id;
        internal string Name;
        internal int DefaultItemType;
        internal bool? Hidden;
        internal int DefaultFolder;
        internal FolderNode Parent;
        internal readonly List<FolderNode> Children = new List<FolderNode>();
        internal readonly List<ItemNode> Items = new List<ItemNode>();

        internal bool IsInside(FolderNode other)
        {
            for (FolderNode f = this; f != null; f = f.Parent)
                if (f == other) return true;
            return false;
        }

        internal IEnumerable<FolderNode> Subtree()
        {
            yield return this;
            foreach (FolderNode c in Children)
                foreach (FolderNode f in c.Subtree()) yield return f;
        }
    }

    internal sealed class AttachmentNode
    {
        internal string FileName;
        internal int FileSize;
    }

    internal sealed class MemberNode
    {
        internal string Name;
        internal string Address;
    }

    internal sealed class ExceptionNode
    {
        internal DateTime OriginalDate;
        internal bool Deleted;
        internal PropBag Props = new PropBag();
    }

    internal sealed class RecurrenceNode
    {
        /// <summary>Pattern fields, stored as written (no time zone conversion of its dates).</summary>
        internal PropBag Props = new PropBag();
        internal readonly List<ExceptionNode> Exceptions = new List<ExceptionNode>();

        internal RecurrenceNode Clone()
        {
            var c = new RecurrenceNode { Props = Props.Clone() };
            foreach (ExceptionNode e in Exceptions)
                c.Exceptions.Add(new ExceptionNode { OriginalDate = e.OriginalDate, Deleted = e.Deleted, Props = e.Props.Clone() });
            return c;
        }
    }

    internal sealed class ItemNode
    {
        internal Guid Id;
        internal string MessageClass = "IPM.Note";
        internal PropBag Props = new PropBag();
        internal readonly List<AttachmentNode> Attachments = new List<AttachmentNode>();
        internal readonly List<MemberNode> Members = new List<MemberNode>();
        internal RecurrenceNode Recurrence;
        internal FolderNode Parent;

        /// <summary>Deep copy keeping every property (times included) and the id; no parent.</summary>
        internal ItemNode Clone()
        {
            var c = new ItemNode { Id = Id, MessageClass = MessageClass, Props = Props.Clone(), Recurrence = Recurrence == null ? null : Recurrence.Clone() };
            foreach (AttachmentNode a in Attachments) c.Attachments.Add(new AttachmentNode { FileName = a.FileName, FileSize = a.FileSize });
            foreach (MemberNode m in Members) c.Members.Add(new MemberNode { Name = m.Name, Address = m.Address });
            return c;
        }

        internal static string ClassForItemType(int type)
        {
            switch (type)
            {
                case 1: return "IPM.Appointment";
                case 2: return "IPM.Contact";
                case 3: return "IPM.Task";
                case 4: return "IPM.Activity";
                case 5: return "IPM.StickyNote";
                case 6: return "IPM.Post";
                case 7: return "IPM.DistList";
                default: return "IPM.Note";
            }
        }
    }

    /// <summary>
    /// One store file, loaded once per process and shared by every store object, session and profile
    /// that names its path. Every change is written at once (temporary file, then renamed over the
    /// store file); no handle stays open. A file changed by someone else is read again before use.
    /// </summary>
    internal sealed class StoreFile
    {
        private const string RootElement = "store";

        /// <summary>
        /// Paths are canonical and compare case-insensitively on Windows only, so every spelling of
        /// one path maps to a single shared StoreFile for the process.
        /// </summary>
        private static readonly Dictionary<string, StoreFile> registry = new Dictionary<string, StoreFile>(PathComparer);

        internal readonly string Path;
        internal readonly byte[] Key;
        internal string DisplayName;
        internal bool Ansi;
        internal string Password;
        internal FolderNode Root;

        private readonly Dictionary<Guid, FolderNode> folders = new Dictionary<Guid, FolderNode>();
        private readonly Dictionary<Guid, ItemNode> items = new Dictionary<Guid, ItemNode>();
        private bool loaded;
        private DateTime stampTime;
        private long stampLength;

        private StoreFile(string path)
        {
            Path = path;
            using (MD5 md5 = MD5.Create())
            {
                // Key is the first 8 bytes of an MD5 of the path, upper-cased on Windows. It
                // prefixes folder and item entry ids, so ids from another store are rejected in
                // RDOStore.DecodeId.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(IsWindows ? path.ToUpperInvariant() : path));
                Key = new byte[8];
                Array.Copy(hash, Key, 8);
            }
        }

        internal static bool IsWindows
        {
            get { return System.IO.Path.DirectorySeparatorChar == '\\'; }
        }

        internal static StringComparer PathComparer
        {
            get { return IsWindows ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal; }
        }

        internal static string Canonical(string path)
        {
            if (string.IsNullOrEmpty(path)) throw MapiError.Error(MapiError.InvalidParameter, "No path given.");
            try
            {
                return System.IO.Path.GetFullPath(path);
            }
            catch (Exception ex)
            {
                throw MapiError.Error(MapiError.InvalidParameter, "Invalid path '" + path + "': " + ex.Message);
            }
        }

        /// <summary>The (possibly not yet loaded) store file of a path.</summary>
        internal static StoreFile Get(string path)
        {
            string full = Canonical(path);
            lock (registry)
            {
                StoreFile f;
                if (!registry.TryGetValue(full, out f))
                {
                    f = new StoreFile(full);
                    registry.Add(full, f);
                }
                return f;
            }
        }

        internal bool Exists
        {
            get { return File.Exists(Path); }
        }

        /// <summary>Opens the file, creating it (root and "Deleted Items") when it does not exist.</summary>
        internal void OpenOrCreate(string displayName, string password)
        {
            lock (this)
            {
                if (!File.Exists(Path))
                {
                    string dir = System.IO.Path.GetDirectoryName(Path);
                    if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                        throw MapiError.Error(MapiError.NotFound, "The folder of '" + Path + "' does not exist.");
                    DisplayName = displayName ?? System.IO.Path.GetFileNameWithoutExtension(Path);
                    Password = string.IsNullOrEmpty(password) ? null : password;
                    Root = new FolderNode { Id = Guid.NewGuid(), Name = DisplayName };
                    // Reindex runs before EnsureDeletedItems so the new root is in the index;
                    // EnsureDeletedItems registers only the folder it adds.
                    Reindex();
                    EnsureDeletedItems();
                    loaded = true;
                    Save();
                }
                else
                {
                    EnsureFresh();
                }
            }
        }

        /// <summary>Loads the file, or loads it again when it changed on disk since it was last read or written.</summary>
        internal void EnsureFresh()
        {
            lock (this)
            {
                FileInfo info = new FileInfo(Path);
                if (!info.Exists)
                {
                    loaded = false;
                    throw MapiError.Error(MapiError.NotFound, "The store file '" + Path + "' does not exist.");
                }
                // A reload happens only when the file's write time or length differs from what
                // Stamp recorded at the last read or write.
                if (loaded && info.LastWriteTimeUtc == stampTime && info.Length == stampLength) return;
                Load();
            }
        }

        private void Load()
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(Path);
            }
            catch (Exception ex)
            {
                throw MapiError.Error(MapiError.DiskError, "The store file '" + Path + "' can't be read: " + ex.Message);
            }
            bool changed;
            try
            {
                XDocument doc;
                using (var ms = new MemoryStream(bytes))
                    doc = XDocument.Load(ms);
                changed = Parse(doc.Root);
            }
            catch (Exception ex)
            {
                loaded = false;
                throw MapiError.Error(MapiError.CorruptStore, "'" + Path + "' is not a store file: " + ex.Message);
            }
            loaded = true;
            Stamp();
            // Ids, times and the Deleted Items folder added on reading are written back, so they stay the same.
            if (changed)
            {
                // If this write-back fails, the filled-in ids and times stay in memory only and
                // are generated again at the next load.
                try { Save(); } catch (COMException) { }
            }
        }

        private void Stamp()
        {
            FileInfo info = new FileInfo(Path);
            stampTime = info.LastWriteTimeUtc;
            stampLength = info.Length;
        }

        internal void Save()
        {
            lock (this)
            {
                // The random suffix keeps temporary names distinct, and CreateNew refuses to
                // overwrite an existing file.
                string temp = Path + ".tmp" + Guid.NewGuid().ToString("N").Substring(0, 8);
                try
                {
                    var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                    using (var stream = new FileStream(temp, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                    using (XmlWriter w = XmlWriter.Create(stream, settings))
                        Serialize().Save(w);
                    // The finished temporary file replaces or becomes the store file, so a failed
                    // write leaves the previous file as it was.
                    if (File.Exists(Path)) File.Replace(temp, Path, null);
                    else File.Move(temp, Path);
                }
                catch (Exception ex)
                {
                    try { if (File.Exists(temp)) File.Delete(temp); } catch (IOException) { }
                    throw MapiError.Error(MapiError.DiskError, "The store file '" + Path + "' can't be written: " + ex.Message);
                }
                // The stamp is taken from this process's own write, so EnsureFresh does not reload
                // what was just saved.
                Stamp();
            }
        }

        internal FolderNode FindFolder(Guid id)
        {
            FolderNode f;
            return folders.TryGetValue(id, out f) ? f : null;
        }

        internal ItemNode FindItem(Guid id)
        {
            ItemNode i;
            return items.TryGetValue(id, out i) ? i : null;
        }

        internal void Register(FolderNode folder)
        {
            foreach (FolderNode f in folder.Subtree())
            {
                folders[f.Id] = f;
                foreach (ItemNode i in f.Items) items[i.Id] = i;
            }
        }

        internal void Register(ItemNode item)
        {
            items[item.Id] = item;
        }

        private void Reindex()
        {
            folders.Clear();
            items.Clear();
            Register(Root);
        }

        internal IEnumerable<FolderNode> AllFolders()
        {
            return Root.Subtree();
        }

        // ---- XML ------------------------------------------------------------------------------------

        private static string Attr(XElement e, string name)
        {
            // Attribute names match case-insensitively, so name, Name and NAME are read alike.
            XAttribute a = e.Attributes().FirstOrDefault(x => string.Equals(x.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            return a == null ? null : a.Value;
        }

        private static int ParseItemType(string text)
        {
            // The type may be a number or one of the names below; a missing type means mail (0).
            if (string.IsNullOrWhiteSpace(text)) return 0;
            int n;
            if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
            switch (text.Trim().ToLowerInvariant())
            {
                case "mail": return 0;
                case "appointment": return 1;
                case "contact": return 2;
                case "task": return 3;
                case "journal": return 4;
                case "note": return 5;
                case "post": return 6;
                case "distlist": return 7;
            }
            throw new FormatException("unknown folder type '" + text + "'");
        }

        /// <summary>Reads the store element; returns true when something had to be filled in (ids, times).</summary>
        private bool Parse(XElement root)
        {
            if (root == null || root.Name.LocalName != RootElement)
                throw new FormatException("the root element is not <" + RootElement + ">");
            bool changed = false;
            var seen = new HashSet<Guid>();
            DisplayName = Attr(root, "name") ?? System.IO.Path.GetFileNameWithoutExtension(Path);
            Ansi = string.Equals(Attr(root, "kind"), "ansi", StringComparison.OrdinalIgnoreCase);
            Password = Attr(root, "password");
            if (string.IsNullOrEmpty(Password)) Password = null;
            // The whole tree is built on a new root and swapped in only after parsing succeeds, so
            // a parse error leaves the previous Root in place.
            var newRoot = new FolderNode { Name = DisplayName, Id = ReadId(Attr(root, "rootId"), seen, ref changed) };
            ReadFolderContent(root, newRoot, seen, ref changed);
            Root = newRoot;
            Reindex();
            return EnsureDeletedItems() || changed;
        }

        /// <summary>
        /// Unless a folder is marked as Deleted Items, marks the root's "Deleted Items" folder (made when
        /// missing) as such; true when something changed.
        /// </summary>
        private bool EnsureDeletedItems()
        {
            // A folder already marked 3 anywhere in the tree is enough; otherwise only a direct
            // child of the root named "Deleted Items" is reused.
            if (AllFolders().Any(f => f.DefaultFolder == 3)) return false;
            FolderNode deleted = Root.Children.FirstOrDefault(f => string.Equals(f.Name, "Deleted Items", StringComparison.OrdinalIgnoreCase));
            if (deleted == null)
            {
                deleted = new FolderNode { Id = Guid.NewGuid(), Name = "Deleted Items", Parent = Root };
                Root.Children.Add(deleted);
                Register(deleted);
            }
            deleted.DefaultFolder = 3;
            return true;
        }

        private static Guid ReadId(string text, HashSet<Guid> seen, ref bool changed)
        {
            Guid id;
            // A missing, unparsable, empty or already seen id gets a new GUID and sets changed, so
            // Load writes it back and it stays stable.
            if (string.IsNullOrWhiteSpace(text) || !Guid.TryParse(text.Trim(), out id) || id == Guid.Empty || seen.Contains(id))
            {
                id = Guid.NewGuid();
                changed = true;
            }
            seen.Add(id);
            return id;
        }

        private void ReadFolderContent(XElement element, FolderNode folder, HashSet<Guid> seen, ref bool changed)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "folder":
                        var sub = new FolderNode
                        {
                            Id = ReadId(Attr(child, "id"), seen, ref changed),
                            Name = Attr(child, "name") ?? "",
                            DefaultItemType = ParseItemType(Attr(child, "type")),
                            Parent = folder,
                        };
                        string hidden = Attr(child, "hidden");
                        if (hidden != null) sub.Hidden = PropSchema.ParseBool(hidden);
                        string def = Attr(child, "default");
                        if (!string.IsNullOrWhiteSpace(def)) sub.DefaultFolder = int.Parse(def.Trim(), CultureInfo.InvariantCulture);
                        ReadFolderContent(child, sub, seen, ref changed);
                        folder.Children.Add(sub);
                        break;
                    case "item":
                        folder.Items.Add(ReadItem(child, folder, seen, ref changed));
                        break;
                    default:
                        throw new FormatException("unexpected element <" + child.Name.LocalName + ">");
                }
            }
        }

        private static void ReadProp(XElement p, PropBag bag)
        {
            string name = Attr(p, "name");
            if (string.IsNullOrEmpty(name)) throw new FormatException("<prop> without a name");
            string type = Attr(p, "type");
            PropKind kind = type != null ? PropSchema.ParseKind(type) : PropSchema.KindOfName(name);
            bag[name] = PropSchema.Parse(kind, p);
        }

        private static ItemNode ReadItem(XElement e, FolderNode folder, HashSet<Guid> seen, ref bool changed)
        {
            var item = new ItemNode
            {
                Id = ReadId(Attr(e, "id"), seen, ref changed),
                MessageClass = Attr(e, "class") ?? ItemNode.ClassForItemType(folder.DefaultItemType),
                Parent = folder,
            };
            foreach (XElement c in e.Elements())
            {
                switch (c.Name.LocalName)
                {
                    case "prop":
                        ReadProp(c, item.Props);
                        break;
                    case "attachment":
                        string size = Attr(c, "FileSize");
                        item.Attachments.Add(new AttachmentNode
                        {
                            FileName = Attr(c, "FileName") ?? "",
                            FileSize = string.IsNullOrWhiteSpace(size) ? 0 : int.Parse(size.Trim(), CultureInfo.InvariantCulture),
                        });
                        break;
                    case "member":
                        item.Members.Add(new MemberNode { Name = Attr(c, "name") ?? "", Address = Attr(c, "address") ?? "" });
                        break;
                    case "recurrence":
                        item.Recurrence = ReadRecurrence(c);
                        break;
                    default:
                        throw new FormatException("unexpected element <" + c.Name.LocalName + "> in <item>");
                }
            }
            // Every item has both times; missing ones are set now and written back.
            object created = item.Props.Get("CreationTime");
            object modified = item.Props.Get("LastModificationTime");
            if (created == null || modified == null)
            {
                DateTime now = DateTime.UtcNow;
                // If only LastModificationTime is present, CreationTime copies it; if both are
                // missing, both get the same current UTC time.
                if (created == null) item.Props["CreationTime"] = modified ?? now;
                if (modified == null) item.Props["LastModificationTime"] = item.Props["CreationTime"];
                changed = true;
            }
            return item;
        }

        private static RecurrenceNode ReadRecurrence(XElement e)
        {
            var r = new RecurrenceNode();
            foreach (XAttribute a in e.Attributes())
                r.Props[a.Name.LocalName] = ParseUnzoned(a.Name.LocalName, a.Value);
            foreach (XElement c in e.Elements())
            {
                if (c.Name.LocalName != "exception") throw new FormatException("unexpected element <" + c.Name.LocalName + "> in <recurrence>");
                string original = Attr(c, "OriginalDate");
                if (original == null) throw new FormatException("<exception> without OriginalDate");
                var x = new ExceptionNode { OriginalDate = (DateTime)ParseUnzoned("OriginalDate", original) };
                string deleted = Attr(c, "Deleted");
                if (deleted != null) x.Deleted = PropSchema.ParseBool(deleted);
                foreach (XElement p in c.Elements())
                {
                    if (p.Name.LocalName != "prop") throw new FormatException("unexpected element <" + p.Name.LocalName + "> in <exception>");
                    ReadProp(p, x.Props);
                }
                r.Exceptions.Add(x);
            }
            return r;
        }

        /// <summary>Recurrence fields keep their wall-clock time: no time zone conversion.</summary>
        private static object ParseUnzoned(string name, string text)
        {
            switch (PropSchema.KindOfName(name))
            {
                case PropKind.Int: return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                case PropKind.Bool: return PropSchema.ParseBool(text);
                // The parsed value is forced to Unspecified kind, so "2024-03-01T09:00:00" stays
                // 09:00 whatever the local zone.
                case PropKind.Date: return DateTime.SpecifyKind(PropSchema.ParseDate(text), DateTimeKind.Unspecified);
                default: return text;
            }
        }

        private static string FormatUnzoned(object value)
        {
            if (value is DateTime) return PropSchema.FormatDate((DateTime)value, false);
            if (value is bool) return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private XDocument Serialize()
        {
            var root = new XElement(RootElement, new XAttribute("name", DisplayName ?? ""));
            if (Ansi) root.Add(new XAttribute("kind", "ansi"));
            if (Password != null) root.Add(new XAttribute("password", Password));
            root.Add(new XAttribute("rootId", Root.Id.ToString("N").ToUpperInvariant()));
            WriteFolderContent(root, Root);
            return new XDocument(root);
        }

        private static void WriteFolderContent(XElement element, FolderNode folder)
        {
            foreach (ItemNode item in folder.Items) element.Add(WriteItem(item));
            foreach (FolderNode f in folder.Children)
            {
                var fe = new XElement("folder",
                    new XAttribute("id", f.Id.ToString("N").ToUpperInvariant()),
                    new XAttribute("name", f.Name ?? ""),
                    new XAttribute("type", f.DefaultItemType.ToString(CultureInfo.InvariantCulture)));
                if (f.Hidden.HasValue) fe.Add(new XAttribute("hidden", f.Hidden.Value ? "true" : "false"));
                if (f.DefaultFolder != 0) fe.Add(new XAttribute("default", f.DefaultFolder.ToString(CultureInfo.InvariantCulture)));
                WriteFolderContent(fe, f);
                element.Add(fe);
            }
        }

        private static void WriteProps(XElement element, PropBag bag)
        {
            foreach (var kv in bag)
            {
                var p = new XElement("prop", new XAttribute("name", kv.Key));
                PropKind actual = PropSchema.KindOfValue(kv.Value);
                // A type attribute is written only when the value's kind differs from the kind its
                // name implies. For example, a string stored under Importance gets type="string",
                // while Subject gets none.
                if (actual != PropSchema.KindOfName(kv.Key)) p.Add(new XAttribute("type", actual.ToString().ToLowerInvariant()));
                PropSchema.Write(p, kv.Value);
                element.Add(p);
            }
        }

        private static XElement WriteItem(ItemNode item)
        {
            var e = new XElement("item",
                new XAttribute("id", item.Id.ToString("N").ToUpperInvariant()),
                new XAttribute("class", item.MessageClass ?? ""));
            WriteProps(e, item.Props);
            foreach (AttachmentNode a in item.Attachments)
                e.Add(new XElement("attachment", new XAttribute("FileName", a.FileName ?? ""), new XAttribute("FileSize", a.FileSize)));
            foreach (MemberNode m in item.Members)
                e.Add(new XElement("member", new XAttribute("name", m.Name ?? ""), new XAttribute("address", m.Address ?? "")));
            if (item.Recurrence != null)
            {
                var r = new XElement("recurrence");
                foreach (var kv in item.Recurrence.Props) r.Add(new XAttribute(kv.Key, FormatUnzoned(kv.Value)));
                foreach (ExceptionNode x in item.Recurrence.Exceptions)
                {
                    var xe = new XElement("exception", new XAttribute("OriginalDate", FormatUnzoned(x.OriginalDate)));
                    if (x.Deleted) xe.Add(new XAttribute("Deleted", "true"));
                    WriteProps(xe, x.Props);
                    r.Add(xe);
                }
                e.Add(r);
            }
            return e;
        }
    }

    /// <summary>Entry ids: store ids carry the file path; folder and item ids are the store key and a GUID.</summary>
    internal static class EntryIds
    {
        // Provider uids of this stand-in's own (fixed, arbitrary bytes).
        private static readonly byte[] pstProvider = { 0x53, 0x59, 0x4E, 0x43, 0x48, 0x50, 0x53, 0x54, 0x2D, 0x50, 0x53, 0x54, 0x2D, 0x30, 0x30, 0x31 };
        private static readonly byte[] mailboxProvider = { 0x53, 0x59, 0x4E, 0x43, 0x48, 0x50, 0x53, 0x54, 0x2D, 0x4D, 0x42, 0x58, 0x2D, 0x30, 0x30, 0x31 };
        private static readonly byte[] pstDll = Encoding.ASCII.GetBytes("mspst.dll\0");
        private static readonly byte[] mailboxDll = Encoding.ASCII.GetBytes("emsmdb.dll\0");

        internal static string Hex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes) sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        internal static byte[] FromHex(string hex)
        {
            if (hex == null || hex.Length % 2 != 0) return null;
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int hi = HexDigit(hex[2 * i]), lo = HexDigit(hex[2 * i + 1]);
                if (hi < 0 || lo < 0) return null;
                bytes[i] = (byte)(hi * 16 + lo);
            }
            return bytes;
        }

        private static int HexDigit(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            return -1;
        }

        internal static string StoreId(string path, bool mailbox)
        {
            // The layout is 4 zero bytes, the 16-byte provider uid, the DLL name with its NUL, the
            // path in UTF-16 and two zero bytes, all as upper-case hex.
            var bytes = new List<byte>(new byte[4]);
            bytes.AddRange(mailbox ? mailboxProvider : pstProvider);
            bytes.AddRange(mailbox ? mailboxDll : pstDll);
            bytes.AddRange(Encoding.Unicode.GetBytes(path));
            bytes.Add(0);
            bytes.Add(0);
            return Hex(bytes.ToArray());
        }

        internal static bool TryDecodeStoreId(string id, out string path, out bool mailbox)
        {
            path = null;
            mailbox = false;
            byte[] bytes = FromHex(id);
            // The shortest acceptable id is 32 bytes: 20 header bytes, the 10-byte PST DLL name
            // and the terminator, which is an empty path.
            if (bytes == null || bytes.Length < 20 + pstDll.Length + 2) return false;
            byte[] provider = bytes.Skip(4).Take(16).ToArray();
            byte[] dll;
            if (provider.SequenceEqual(pstProvider)) dll = pstDll;
            else if (provider.SequenceEqual(mailboxProvider)) { dll = mailboxDll; mailbox = true; }
            else return false;
            if (!bytes.Skip(20).Take(dll.Length).SequenceEqual(dll)) return false;
            int start = 20 + dll.Length;
            // The path is whatever lies between the DLL name and the last two bytes; an odd length
            // cannot be UTF-16, so it is refused.
            int length = bytes.Length - start - 2;
            if (length < 0 || length % 2 != 0) return false;
            path = Encoding.Unicode.GetString(bytes, start, length);
            return true;
        }

        internal static string ObjectId(byte[] key, Guid id)
        {
            return Hex(key) + id.ToString("N").ToUpperInvariant();
        }

        internal static bool TryDecodeObjectId(string entryId, out byte[] key, out Guid id)
        {
            key = null;
            id = Guid.Empty;
            byte[] bytes = FromHex(entryId);
            // An object id is exactly 24 bytes: the 8-byte store key followed by the 16 GUID
            // bytes.
            if (bytes == null || bytes.Length != 24) return false;
            key = bytes.Take(8).ToArray();
            // The GUID is taken from the last 32 hex characters, which Guid accepts in its N
            // format.
            id = new Guid(entryId.Substring(16));
            return true;
        }
    }

    internal sealed class ProfileEntry
    {
        internal string WrittenPath;
        internal StoreFile File;
        internal bool Mailbox;
        internal RDOStore Handle;
    }

    /// <summary>
    /// A profile: the stores bound in it. The default profile is read from its file at each logon and
    /// written back when stores are added or removed; other profile names are temporary, in memory.
    /// </summary>
    internal sealed class Profile
    {
        internal const string EnvironmentVariable = "SYNCHPST_OUTLOOK_PROFILE";
        internal const string DefaultName = "Outlook";

        private static readonly Dictionary<string, Profile> temporary = new Dictionary<string, Profile>(StringComparer.OrdinalIgnoreCase);

        internal string FilePath;
        internal readonly List<ProfileEntry> Entries = new List<ProfileEntry>();

        internal bool IsDefault
        {
            get { return FilePath != null; }
        }

        internal static string DefaultFilePath()
        {
            string fromEnv = Environment.GetEnvironmentVariable(EnvironmentVariable);
            if (!string.IsNullOrWhiteSpace(fromEnv)) return System.IO.Path.GetFullPath(fromEnv.Trim());
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Outlook", "profile.xml");
        }

        /// <summary>The profile a logon with this name opens: the default one for no name or "Outlook".</summary>
        internal static Profile Open(string name)
        {
            // Named temporary profiles persist for the process and match names case-insensitively;
            // a later logon with the same name sees the same stores.
            if (string.IsNullOrEmpty(name) || string.Equals(name, DefaultName, StringComparison.OrdinalIgnoreCase)) return ReadDefault();
            lock (temporary)
            {
                Profile p;
                if (!temporary.TryGetValue(name, out p))
                {
                    p = new Profile();
                    temporary.Add(name, p);
                }
                return p;
            }
        }

        private static Profile ReadDefault()
        {
            string file = DefaultFilePath();
            var p = new Profile { FilePath = file };
            if (!System.IO.File.Exists(file)) return p;
            try
            {
                XElement root = XDocument.Load(file).Root;
                if (root == null || root.Name.LocalName != "profile") throw new FormatException("the root element is not <profile>");
                string dir = System.IO.Path.GetDirectoryName(file);
                bool mailboxSeen = false;
                foreach (XElement s in root.Elements("store"))
                {
                    XAttribute path = s.Attribute("path");
                    if (path == null || path.Value.Trim().Length == 0) throw new FormatException("<store> without a path");
                    string written = path.Value.Trim();
                    XAttribute mb = s.Attribute("mailbox");
                    // Only the first store marked as a mailbox counts as one; later ones are read
                    // as PST entries.
                    bool mailbox = mb != null && PropSchema.ParseBool(mb.Value) && !mailboxSeen;
                    mailboxSeen |= mailbox;
                    // Relative paths resolve against the profile file's folder, while WrittenPath
                    // keeps the text as written so Write puts it back unchanged.
                    string full = System.IO.Path.IsPathRooted(written) ? written : System.IO.Path.Combine(dir, written);
                    var entry = new ProfileEntry { WrittenPath = written, File = StoreFile.Get(full), Mailbox = mailbox };
                    // A repeat of the same file with the same mailbox flag is skipped.
                    if (p.Entries.Any(e => e.File == entry.File && e.Mailbox == mailbox)) continue;
                    p.Entries.Add(entry);
                }
            }
            catch (Exception ex)
            {
                throw MapiError.Error(MapiError.LogonFailed, "The profile file '" + file + "' can't be read: " + ex.Message);
            }
            return p;
        }

        internal void Add(ProfileEntry entry)
        {
            Entries.Add(entry);
            Write();
        }

        internal void Remove(ProfileEntry entry)
        {
            if (Entries.Remove(entry)) Write();
        }

        private void Write()
        {
            // Temporary profiles are never written; their changes last only for the process.
            if (!IsDefault) return;
            try
            {
                string dir = System.IO.Path.GetDirectoryName(FilePath);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                var root = new XElement("profile");
                foreach (ProfileEntry e in Entries)
                {
                    var s = new XElement("store", new XAttribute("path", e.WrittenPath));
                    if (e.Mailbox) s.Add(new XAttribute("mailbox", "true"));
                    root.Add(s);
                }
                var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter w = XmlWriter.Create(FilePath, settings))
                    new XDocument(root).Save(w);
            }
            catch (Exception ex)
            {
                throw MapiError.Error(MapiError.DiskError, "The profile file '" + FilePath + "' can't be written: " + ex.Message);
            }
        }
    }
}
