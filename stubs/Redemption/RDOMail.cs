// Stand-in for Redemption (Outlook's MAPI through RDO objects): messages of each kind, recurrence with its
// exceptions, and attachments, on the stand-in's store files. Dates read here are local time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Redemption.Storage;

namespace Redemption
{
    public class RDOMail
    {
        internal RDOStore OwnerStore;
        internal Guid Id;
        // An item not (yet) in a folder: new and unsaved (with the folder it goes to), or an exception's occurrence.
        private ItemNode detached;
        private RDOFolder pendingFolder;
        private bool modificationTimeSet;

        internal RDOMail()
        {
        }

        internal static RDOMail Create(RDOStore store, ItemNode node)
        {
            RDOMail m = ForClass(node.MessageClass);
            m.OwnerStore = store;
            m.Id = node.Id;
            return m;
        }

        internal static RDOMail CreateNew(RDOFolder folder, ItemNode node)
        {
            RDOMail m = ForClass(node.MessageClass);
            m.OwnerStore = folder.OwnerStore;
            m.Id = node.Id;
            m.detached = node;
            m.pendingFolder = folder;
            return m;
        }

        internal static RDOMail CreateDetached(RDOStore store, ItemNode node)
        {
            RDOMail m = ForClass(node.MessageClass);
            m.OwnerStore = store;
            m.Id = node.Id;
            m.detached = node;
            return m;
        }

        private static bool IsClass(string messageClass, string name)
        {
            return string.Equals(messageClass, name, StringComparison.OrdinalIgnoreCase)
                || messageClass.StartsWith(name + ".", StringComparison.OrdinalIgnoreCase);
        }

        private static RDOMail ForClass(string messageClass)
        {
            messageClass = messageClass ?? "";
            if (IsClass(messageClass, "IPM.Contact")) return new RDOContactItem();
            if (IsClass(messageClass, "IPM.DistList")) return new RDODistListItem();
            if (IsClass(messageClass, "IPM.Appointment")) return new RDOAppointmentItem();
            if (IsClass(messageClass, "IPM.Activity")) return new RDOJournalItem();
            if (IsClass(messageClass, "IPM.Task")) return new RDOTaskItem();
            if (IsClass(messageClass, "IPM.StickyNote")) return new RDONoteItem();
            return new RDOMail();
        }

        internal bool IsNew
        {
            get { return pendingFolder != null; }
        }

        internal ItemNode Node
        {
            get
            {
                if (detached != null) return detached;
                ItemNode n = OwnerStore.File.FindItem(Id);
                if (n == null) throw MapiError.Error(MapiError.NotFound, "The message no longer exists.");
                return n;
            }
        }

        // ---- property access --------------------------------------------------------------------

        internal object Raw(string name)
        {
            return Node.Props.Get(name);
        }

        internal string Str(string name)
        {
            object v = Raw(name);
            if (v == null) return "";
            if (v is string[]) return string.Join(", ", (string[])v);
            if (v is DateTime) return PropSchema.ToLocal((DateTime)v).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal int Int(string name)
        {
            object v = Raw(name);
            try
            {
                return v == null ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        internal bool Bool(string name)
        {
            object v = Raw(name);
            try
            {
                return v != null && Convert.ToBoolean(v, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal DateTime Date(string name)
        {
            object v = Raw(name);
            return v is DateTime ? PropSchema.ToLocal((DateTime)v) : PropSchema.NoDate;
        }

        /// <summary>Sets a property in memory; Save writes it (for authoring test data).</summary>
        internal void SetProp(string name, object value)
        {
            if (string.Equals(name, "MessageClass", StringComparison.OrdinalIgnoreCase))
            {
                Node.MessageClass = Convert.ToString(value, CultureInfo.InvariantCulture);
                return;
            }
            Node.Props.Set(name, PropSchema.Normalize(name, value));
            if (string.Equals(name, "LastModificationTime", StringComparison.OrdinalIgnoreCase)) modificationTimeSet = true;
        }

        // ---- Fields -----------------------------------------------------------------------------

        /// <summary>Property values by tag (int or long), by DASL name or by property name; null when not set.</summary>
        public sealed class FieldValues
        {
            private readonly RDOMail mail;

            internal FieldValues(RDOMail mail)
            {
                this.mail = mail;
            }

            public object this[object key]
            {
                get
                {
                    string name = FieldName(key);
                    if (name == null) return null;
                    if (string.Equals(name, "MessageClass", StringComparison.OrdinalIgnoreCase)) return mail.MessageClass;
                    if (string.Equals(name, "EntryID", StringComparison.OrdinalIgnoreCase)) return mail.EntryID;
                    object v = mail.Raw(name);
                    if (v is DateTime) return PropSchema.ToLocal((DateTime)v);
                    if (v is string[]) return ((string[])v).Cast<object>().ToArray();
                    return PropSchema.Copy(v);
                }
                internal set
                {
                    string name = FieldName(key);
                    if (name == null) throw MapiError.Error(MapiError.InvalidParameter, "Unknown property " + key + ".");
                    mail.SetProp(name, value);
                }
            }
        }

        public FieldValues Fields
        {
            get { return new FieldValues(this); }
        }

        private const string ProptagPrefix = "http://schemas.microsoft.com/mapi/proptag/0x";

        internal static bool TryTag(object key, out int tag)
        {
            tag = 0;
            if (key is int) { tag = (int)key; return true; }
            if (key is long) { tag = unchecked((int)(long)key); return true; }
            if (key is uint) { tag = unchecked((int)(uint)key); return true; }
            if (key is short) { tag = (short)key; return true; }
            var s = key as string;
            if (s != null && s.StartsWith(ProptagPrefix, StringComparison.OrdinalIgnoreCase))
            {
                uint t;
                if (uint.TryParse(s.Substring(ProptagPrefix.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out t))
                {
                    tag = unchecked((int)t);
                    return true;
                }
            }
            return false;
        }

        private static string FieldName(object key)
        {
            int tag;
            if (TryTag(key, out tag))
            {
                int id = (tag >> 16) & 0xFFFF;
                switch (id)
                {
                    case 0x0017: return "Importance";
                    case 0x001A: return "MessageClass";
                    case 0x0036: return "Sensitivity";
                    case 0x0037: return "Subject";
                    case 0x0039: return "SentOn";
                    case 0x0E06: return "ReceivedTime";
                    case 0x1000: return "Body";
                    case 0x1081: return "LastVerbExecuted";
                    case 0x3007: return "CreationTime";
                    case 0x3008: return "LastModificationTime";
                    default: return "0x" + id.ToString("X4", CultureInfo.InvariantCulture);
                }
            }
            var s = key as string;
            return string.IsNullOrEmpty(s) ? null : s;
        }

        // ---- identity, place, copy and move -----------------------------------------------------

        public string EntryID
        {
            get { return EntryIds.ObjectId(OwnerStore.File.Key, Id); }
        }

        public string MessageClass
        {
            get { return Node.MessageClass; }
            internal set { SetProp("MessageClass", value); }
        }

        /// <summary>The folder the message is in.</summary>
        public object Parent
        {
            get
            {
                if (pendingFolder != null) return pendingFolder;
                if (detached != null) return null;
                return new RDOFolder2(OwnerStore, Node.Parent.Id);
            }
        }

        public RDOStore Store
        {
            get { return OwnerStore; }
        }

        /// <summary>Moves the message into the folder (another store's folder too); this object then stands for it there.</summary>
        public RDOMail Move(RDOFolder destFolder)
        {
            if (destFolder == null) throw MapiError.Error(MapiError.InvalidParameter, "No destination folder.");
            if (detached != null) throw MapiError.Error(MapiError.NotFound, "The message is not stored.");
            StoreFile source = OwnerStore.File, target = destFolder.OwnerStore.File;
            source.EnsureFresh();
            if (target != source) target.EnsureFresh();
            ItemNode n = Node;
            FolderNode dest = destFolder.Node;
            if (target == source)
            {
                n.Parent.Items.Remove(n);
                n.Parent = dest;
                dest.Items.Add(n);
                source.Save();
                return this;
            }
            ItemNode copy = n.Clone();
            copy.Id = Guid.NewGuid();
            copy.Parent = dest;
            dest.Items.Add(copy);
            target.Register(copy);
            target.Save();
            n.Parent.Items.Remove(n);
            source.Unregister(n);
            source.Save();
            OwnerStore = destFolder.OwnerStore;
            Id = copy.Id;
            return this;
        }

        /// <summary>A copy in the folder with every property, its times included; returns the copy.</summary>
        public object CopyTo(object destFolder)
        {
            var folder = destFolder as RDOFolder;
            if (folder == null) throw MapiError.Error(MapiError.InvalidParameter, "The destination is not a folder.");
            return CopyNodes(new List<ItemNode> { Node }, folder)[0];
        }

        internal static List<RDOMail> CopyNodes(List<ItemNode> nodes, RDOFolder destFolder)
        {
            StoreFile target = destFolder.OwnerStore.File;
            target.EnsureFresh();
            FolderNode dest = destFolder.Node;
            var result = new List<RDOMail>();
            foreach (ItemNode n in nodes)
            {
                ItemNode copy = n.Clone();
                copy.Id = Guid.NewGuid();
                copy.Parent = dest;
                dest.Items.Add(copy);
                target.Register(copy);
                result.Add(Create(destFolder.OwnerStore, copy));
            }
            target.Save();
            return result;
        }

        /// <summary>
        /// Stores a new message in its folder, or writes the changes of a stored one; the modification time
        /// becomes now unless it was set (for authoring test data).
        /// </summary>
        internal void Save()
        {
            if (detached != null && pendingFolder == null) throw MapiError.Error(MapiError.InvalidParameter, "An occurrence can't be saved.");
            ItemNode n = Node;
            if (!modificationTimeSet || n.Props.Get("LastModificationTime") == null) n.Props["LastModificationTime"] = DateTime.UtcNow;
            if (n.Props.Get("CreationTime") == null) n.Props["CreationTime"] = n.Props["LastModificationTime"];
            modificationTimeSet = false;
            if (pendingFolder != null)
            {
                StoreFile file = pendingFolder.OwnerStore.File;
                file.EnsureFresh();
                FolderNode dest = pendingFolder.Node;
                n.Parent = dest;
                dest.Items.Add(n);
                file.Register(n);
                OwnerStore = pendingFolder.OwnerStore;
                Id = n.Id;
                detached = null;
                pendingFolder = null;
                file.Save();
                return;
            }
            OwnerStore.File.Save();
        }

        /// <summary>Deletes the message for good (for authoring test data).</summary>
        internal void Delete()
        {
            if (detached != null) throw MapiError.Error(MapiError.NotFound, "The message is not stored.");
            StoreFile file = OwnerStore.File;
            file.EnsureFresh();
            ItemNode n = Node;
            n.Parent.Items.Remove(n);
            file.Unregister(n);
            file.Save();
        }

        public RDOAttachments Attachments
        {
            get { return new RDOAttachments(this); }
        }

        // ---- common properties ------------------------------------------------------------------

        public string Subject { get { return Str("Subject"); } internal set { SetProp("Subject", value); } }
        public string Body { get { return Str("Body"); } internal set { SetProp("Body", value); } }

        /// <summary>The stored RTF, or else RTF made from Body.</summary>
        public string RTFBody
        {
            get
            {
                string rtf = Str("RTFBody");
                return rtf.Length > 0 ? rtf : MakeRtf(Body);
            }
            internal set { SetProp("RTFBody", value); }
        }

        public DateTime LastModificationTime { get { return Date("LastModificationTime"); } internal set { SetProp("LastModificationTime", value); } }
        public DateTime CreationTime { get { return Date("CreationTime"); } internal set { SetProp("CreationTime", value); } }

        /// <summary>The categories joined with ", ".</summary>
        public string Categories { get { return Str("Categories"); } internal set { SetProp("Categories", value); } }

        public int Sensitivity { get { return Int("Sensitivity"); } internal set { SetProp("Sensitivity", value); } }
        public int Importance { get { return Int("Importance"); } internal set { SetProp("Importance", value); } }
        public string Mileage { get { return Str("Mileage"); } internal set { SetProp("Mileage", value); } }
        public bool NoAging { get { return Bool("NoAging"); } internal set { SetProp("NoAging", value); } }
        public string BillingInformation { get { return Str("BillingInformation"); } internal set { SetProp("BillingInformation", value); } }
        public string Companies { get { return Str("Companies"); } internal set { SetProp("Companies", value); } }
        public bool UnRead { get { return Bool("UnRead"); } internal set { SetProp("UnRead", value); } }
        public string BCC { get { return Str("BCC"); } internal set { SetProp("BCC", value); } }
        public string To { get { return Str("To"); } internal set { SetProp("To", value); } }
        public DateTime ExpiryTime { get { return Date("ExpiryTime"); } internal set { SetProp("ExpiryTime", value); } }
        public int FlagStatus { get { return Int("FlagStatus"); } internal set { SetProp("FlagStatus", value); } }
        public DateTime ReceivedTime { get { return Date("ReceivedTime"); } internal set { SetProp("ReceivedTime", value); } }
        public string SenderName { get { return Str("SenderName"); } internal set { SetProp("SenderName", value); } }
        public DateTime SentOn { get { return Date("SentOn"); } internal set { SetProp("SentOn", value); } }

        private static string MakeRtf(string text)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Calibri;}}\f0\fs22 ");
            foreach (char c in (text ?? "").Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\par ");
                else if (c > 127) sb.Append(@"\u").Append(((int)(short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                else sb.Append(c);
            }
            return sb.Append('}').ToString();
        }
    }

    public class RDOContactItem : RDOMail
    {
        internal RDOContactItem()
        {
        }

        public DateTime Anniversary { get { return Date("Anniversary"); } internal set { SetProp("Anniversary", value); } }
        public DateTime Birthday { get { return Date("Birthday"); } internal set { SetProp("Birthday", value); } }
        public int Gender { get { return Int("Gender"); } internal set { SetProp("Gender", value); } }
        public int SelectedMailingAddress { get { return Int("SelectedMailingAddress"); } internal set { SetProp("SelectedMailingAddress", value); } }
        public string AssistantName { get { return Str("AssistantName"); } internal set { SetProp("AssistantName", value); } }
        public string AssistantTelephoneNumber { get { return Str("AssistantTelephoneNumber"); } internal set { SetProp("AssistantTelephoneNumber", value); } }
        public string Business2TelephoneNumber { get { return Str("Business2TelephoneNumber"); } internal set { SetProp("Business2TelephoneNumber", value); } }
        public string BusinessAddressCity { get { return Str("BusinessAddressCity"); } internal set { SetProp("BusinessAddressCity", value); } }
        public string BusinessAddressCountry { get { return Str("BusinessAddressCountry"); } internal set { SetProp("BusinessAddressCountry", value); } }
        public string BusinessAddressPostalCode { get { return Str("BusinessAddressPostalCode"); } internal set { SetProp("BusinessAddressPostalCode", value); } }
        public string BusinessAddressPostOfficeBox { get { return Str("BusinessAddressPostOfficeBox"); } internal set { SetProp("BusinessAddressPostOfficeBox", value); } }
        public string BusinessAddressState { get { return Str("BusinessAddressState"); } internal set { SetProp("BusinessAddressState", value); } }
        public string BusinessAddressStreet { get { return Str("BusinessAddressStreet"); } internal set { SetProp("BusinessAddressStreet", value); } }
        public string BusinessFaxNumber { get { return Str("BusinessFaxNumber"); } internal set { SetProp("BusinessFaxNumber", value); } }
        public string BusinessHomePage { get { return Str("BusinessHomePage"); } internal set { SetProp("BusinessHomePage", value); } }
        public string BusinessTelephoneNumber { get { return Str("BusinessTelephoneNumber"); } internal set { SetProp("BusinessTelephoneNumber", value); } }
        public string CallbackTelephoneNumber { get { return Str("CallbackTelephoneNumber"); } internal set { SetProp("CallbackTelephoneNumber", value); } }
        public string CarTelephoneNumber { get { return Str("CarTelephoneNumber"); } internal set { SetProp("CarTelephoneNumber", value); } }
        public string Children { get { return Str("Children"); } internal set { SetProp("Children", value); } }
        public string CompanyLastFirstNoSpace { get { return Str("CompanyLastFirstNoSpace"); } internal set { SetProp("CompanyLastFirstNoSpace", value); } }
        public string CompanyMainTelephoneNumber { get { return Str("CompanyMainTelephoneNumber"); } internal set { SetProp("CompanyMainTelephoneNumber", value); } }
        public string ComputerNetworkName { get { return Str("ComputerNetworkName"); } internal set { SetProp("ComputerNetworkName", value); } }
        public string Department { get { return Str("Department"); } internal set { SetProp("Department", value); } }
        public string Email1Address { get { return Str("Email1Address"); } internal set { SetProp("Email1Address", value); } }
        public string Email2Address { get { return Str("Email2Address"); } internal set { SetProp("Email2Address", value); } }
        public string Email3Address { get { return Str("Email3Address"); } internal set { SetProp("Email3Address", value); } }
        public string FileAs { get { return Str("FileAs"); } internal set { SetProp("FileAs", value); } }
        public string FTPSite { get { return Str("FTPSite"); } internal set { SetProp("FTPSite", value); } }
        public string Hobby { get { return Str("Hobby"); } internal set { SetProp("Hobby", value); } }
        public string Home2TelephoneNumber { get { return Str("Home2TelephoneNumber"); } internal set { SetProp("Home2TelephoneNumber", value); } }
        public string HomeAddress { get { return Str("HomeAddress"); } internal set { SetProp("HomeAddress", value); } }
        public string HomeFaxNumber { get { return Str("HomeFaxNumber"); } internal set { SetProp("HomeFaxNumber", value); } }
        public string HomeTelephoneNumber { get { return Str("HomeTelephoneNumber"); } internal set { SetProp("HomeTelephoneNumber", value); } }
        public string ISDNNumber { get { return Str("ISDNNumber"); } internal set { SetProp("ISDNNumber", value); } }
        public string JobTitle { get { return Str("JobTitle"); } internal set { SetProp("JobTitle", value); } }
        public string Language { get { return Str("Language"); } internal set { SetProp("Language", value); } }
        public string MailingAddress { get { return Str("MailingAddress"); } internal set { SetProp("MailingAddress", value); } }
        public string ManagerName { get { return Str("ManagerName"); } internal set { SetProp("ManagerName", value); } }
        public string MiddleName { get { return Str("MiddleName"); } internal set { SetProp("MiddleName", value); } }
        public string MobileTelephoneNumber { get { return Str("MobileTelephoneNumber"); } internal set { SetProp("MobileTelephoneNumber", value); } }
        public string NickName { get { return Str("NickName"); } internal set { SetProp("NickName", value); } }
        public string OfficeLocation { get { return Str("OfficeLocation"); } internal set { SetProp("OfficeLocation", value); } }
        public string OtherAddress { get { return Str("OtherAddress"); } internal set { SetProp("OtherAddress", value); } }
        public string OtherFaxNumber { get { return Str("OtherFaxNumber"); } internal set { SetProp("OtherFaxNumber", value); } }
        public string OtherTelephoneNumber { get { return Str("OtherTelephoneNumber"); } internal set { SetProp("OtherTelephoneNumber", value); } }
        public string PagerNumber { get { return Str("PagerNumber"); } internal set { SetProp("PagerNumber", value); } }
        public string PersonalHomePage { get { return Str("PersonalHomePage"); } internal set { SetProp("PersonalHomePage", value); } }
        public string PrimaryTelephoneNumber { get { return Str("PrimaryTelephoneNumber"); } internal set { SetProp("PrimaryTelephoneNumber", value); } }
        public string Profession { get { return Str("Profession"); } internal set { SetProp("Profession", value); } }
        public string RadioTelephoneNumber { get { return Str("RadioTelephoneNumber"); } internal set { SetProp("RadioTelephoneNumber", value); } }
        public string ReferredBy { get { return Str("ReferredBy"); } internal set { SetProp("ReferredBy", value); } }
        public string Spouse { get { return Str("Spouse"); } internal set { SetProp("Spouse", value); } }
        public string Suffix { get { return Str("Suffix"); } internal set { SetProp("Suffix", value); } }
        public string TelexNumber { get { return Str("TelexNumber"); } internal set { SetProp("TelexNumber", value); } }
        public string Title { get { return Str("Title"); } internal set { SetProp("Title", value); } }
        public string User1 { get { return Str("User1"); } internal set { SetProp("User1", value); } }
        public string User2 { get { return Str("User2"); } internal set { SetProp("User2", value); } }
        public string User3 { get { return Str("User3"); } internal set { SetProp("User3", value); } }
        public string User4 { get { return Str("User4"); } internal set { SetProp("User4", value); } }
        public string WebPage { get { return Str("WebPage"); } internal set { SetProp("WebPage", value); } }
        public string YomiCompanyName { get { return Str("YomiCompanyName"); } internal set { SetProp("YomiCompanyName", value); } }
        public string YomiFirstName { get { return Str("YomiFirstName"); } internal set { SetProp("YomiFirstName", value); } }
        public string YomiLastName { get { return Str("YomiLastName"); } internal set { SetProp("YomiLastName", value); } }
    }

    public class RDODistListItem : RDOMail
    {
        internal RDODistListItem()
        {
        }

        /// <summary>A checksum of the members (names and addresses), so a copy has the same one.</summary>
        public int CheckSum
        {
            get
            {
                var text = new StringBuilder();
                foreach (MemberNode m in Node.Members) text.Append(m.Name).Append('\u0001').Append(m.Address).Append('\u0002');
                return unchecked((int)Crc32(Encoding.UTF8.GetBytes(text.ToString())));
            }
        }

        /// <summary>Adds a member (for authoring test data).</summary>
        internal void AddMember(string name, string address)
        {
            Node.Members.Add(new MemberNode { Name = name ?? "", Address = address ?? "" });
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    public class RDOAppointmentItem : RDOMail
    {
        internal RDOAppointmentItem()
        {
        }

        public bool AllDayEvent { get { return Bool("AllDayEvent"); } internal set { SetProp("AllDayEvent", value); } }
        public int BusyStatus { get { return Int("BusyStatus"); } internal set { SetProp("BusyStatus", value); } }
        public int Duration { get { return Int("Duration"); } internal set { SetProp("Duration", value); } }
        public DateTime End { get { return Date("End"); } internal set { SetProp("End", value); } }
        public string Location { get { return Str("Location"); } internal set { SetProp("Location", value); } }
        public int MeetingStatus { get { return Int("MeetingStatus"); } internal set { SetProp("MeetingStatus", value); } }
        public string OptionalAttendees { get { return Str("OptionalAttendees"); } internal set { SetProp("OptionalAttendees", value); } }
        public int ReminderMinutesBeforeStart { get { return Int("ReminderMinutesBeforeStart"); } internal set { SetProp("ReminderMinutesBeforeStart", value); } }
        public bool ReminderPlaySound { get { return Bool("ReminderPlaySound"); } internal set { SetProp("ReminderPlaySound", value); } }
        public bool ReminderSet { get { return Bool("ReminderSet"); } internal set { SetProp("ReminderSet", value); } }
        public string ReminderSoundFile { get { return Str("ReminderSoundFile"); } internal set { SetProp("ReminderSoundFile", value); } }
        public DateTime ReminderTime { get { return Date("ReminderTime"); } internal set { SetProp("ReminderTime", value); } }
        public DateTime ReplyTime { get { return Date("ReplyTime"); } internal set { SetProp("ReplyTime", value); } }
        public string RequiredAttendees { get { return Str("RequiredAttendees"); } internal set { SetProp("RequiredAttendees", value); } }
        public string Resources { get { return Str("Resources"); } internal set { SetProp("Resources", value); } }
        public bool ResponseRequested { get { return Bool("ResponseRequested"); } internal set { SetProp("ResponseRequested", value); } }
        public int ResponseStatus { get { return Int("ResponseStatus"); } internal set { SetProp("ResponseStatus", value); } }
        public DateTime Start { get { return Date("Start"); } internal set { SetProp("Start", value); } }

        public bool IsRecurring
        {
            get { return Node.Recurrence != null; }
        }

        /// <summary>
        /// The recurrence pattern. A new, not yet saved appointment without one gets a daily pattern (stored
        /// on Save); a stored appointment that is not recurring has none.
        /// </summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            ItemNode n = Node;
            if (n.Recurrence == null)
            {
                if (!IsNew) throw MapiError.Error(MapiError.NotFound, "The appointment is not recurring.");
                n.Recurrence = new RecurrenceNode();
                n.Recurrence.Props["RecurrenceType"] = 0;
                n.Recurrence.Props["Interval"] = 1;
            }
            return new RDORecurrencePattern(this);
        }
    }

    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem()
        {
        }

        public int ActualWork { get { return Int("ActualWork"); } internal set { SetProp("ActualWork", value); } }
        public string CardData { get { return Str("CardData"); } internal set { SetProp("CardData", value); } }
        public bool Complete { get { return Bool("Complete"); } internal set { SetProp("Complete", value); } }
        public string ContactNames { get { return Str("ContactNames"); } internal set { SetProp("ContactNames", value); } }
        public DateTime DateCompleted { get { return Date("DateCompleted"); } internal set { SetProp("DateCompleted", value); } }
        public int DelegationState { get { return Int("DelegationState"); } internal set { SetProp("DelegationState", value); } }
        public string Delegator { get { return Str("Delegator"); } internal set { SetProp("Delegator", value); } }
        public DateTime DueDate { get { return Date("DueDate"); } internal set { SetProp("DueDate", value); } }
        public int PercentComplete { get { return Int("PercentComplete"); } internal set { SetProp("PercentComplete", value); } }
        public DateTime ReminderTime { get { return Date("ReminderTime"); } internal set { SetProp("ReminderTime", value); } }
        public string Role { get { return Str("Role"); } internal set { SetProp("Role", value); } }
        public DateTime StartDate { get { return Date("StartDate"); } internal set { SetProp("StartDate", value); } }
        public int Status { get { return Int("Status"); } internal set { SetProp("Status", value); } }
        public bool TeamTask { get { return Bool("TeamTask"); } internal set { SetProp("TeamTask", value); } }
        public int TotalWork { get { return Int("TotalWork"); } internal set { SetProp("TotalWork", value); } }
    }

    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem()
        {
        }

        public string ContactNames { get { return Str("ContactNames"); } internal set { SetProp("ContactNames", value); } }
        public int Duration { get { return Int("Duration"); } internal set { SetProp("Duration", value); } }
        public DateTime End { get { return Date("End"); } internal set { SetProp("End", value); } }
        public DateTime Start { get { return Date("Start"); } internal set { SetProp("Start", value); } }
    }

    public class RDONoteItem : RDOMail
    {
        internal RDONoteItem()
        {
        }

        public bool AutoForwarded { get { return Bool("AutoForwarded"); } internal set { SetProp("AutoForwarded", value); } }
        public int Color { get { return Int("Color"); } internal set { SetProp("Color", value); } }
        public int Height { get { return Int("Height"); } internal set { SetProp("Height", value); } }
        public int Left { get { return Int("Left"); } internal set { SetProp("Left", value); } }
    }

    /// <summary>An appointment's recurrence; its dates are wall-clock times as stored (no time zone conversion).</summary>
    public class RDORecurrencePattern
    {
        private readonly RDOMail owner;

        internal RDORecurrencePattern(RDOMail owner)
        {
            this.owner = owner;
        }

        internal RecurrenceNode Node
        {
            get
            {
                RecurrenceNode r = owner.Node.Recurrence;
                if (r == null) throw MapiError.Error(MapiError.NotFound, "The appointment is not recurring.");
                return r;
            }
        }

        private int Int(string name)
        {
            object v = Node.Props.Get(name);
            return v == null ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        private bool Bool(string name)
        {
            object v = Node.Props.Get(name);
            return v != null && Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }

        private DateTime Date(string name)
        {
            object v = Node.Props.Get(name);
            return v is DateTime ? (DateTime)v : PropSchema.NoDate;
        }

        private void Set(string name, object value)
        {
            if (value is DateTime) value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
            Node.Props.Set(name, value);
        }

        /// <summary>0 daily, 1 weekly, 2 monthly, 3 month-nth, 5 yearly, 6 year-nth (for authoring test data).</summary>
        internal int RecurrenceType { get { return Int("RecurrenceType"); } set { Set("RecurrenceType", value); } }

        public int DayOfMonth { get { return Int("DayOfMonth"); } internal set { Set("DayOfMonth", value); } }
        public int DayOfWeekMask { get { return Int("DayOfWeekMask"); } internal set { Set("DayOfWeekMask", value); } }
        public int Duration { get { return Int("Duration"); } internal set { Set("Duration", value); } }
        public DateTime EndTime { get { return Date("EndTime"); } internal set { Set("EndTime", value); } }
        public int Instance { get { return Int("Instance"); } internal set { Set("Instance", value); } }
        public int Interval { get { return Int("Interval"); } internal set { Set("Interval", value); } }
        public int MonthOfYear { get { return Int("MonthOfYear"); } internal set { Set("MonthOfYear", value); } }
        public bool NoEndDate { get { return Bool("NoEndDate"); } internal set { Set("NoEndDate", value); } }
        public int Occurrences { get { return Int("Occurrences"); } internal set { Set("Occurrences", value); } }
        public DateTime PatternEndDate { get { return Date("PatternEndDate"); } internal set { Set("PatternEndDate", value); } }
        public DateTime PatternStartDate { get { return Date("PatternStartDate"); } internal set { Set("PatternStartDate", value); } }
        public bool REgenerate { get { return Bool("REgenerate"); } internal set { Set("REgenerate", value); } }
        public DateTime StartTime { get { return Date("StartTime"); } internal set { Set("StartTime", value); } }

        /// <summary>Text made from the pattern's fields.</summary>
        public string Description
        {
            get
            {
                CultureInfo ci = CultureInfo.InvariantCulture;
                string[] units = { "day(s)", "week(s)", "month(s)", "month(s)", "", "year(s)", "year(s)" };
                int type = RecurrenceType;
                string unit = type >= 0 && type < units.Length && units[type].Length > 0 ? units[type] : "period(s)";
                var sb = new StringBuilder();
                sb.AppendFormat(ci, "Occurs every {0} {1}", Math.Max(1, Interval), unit);
                if (DayOfWeekMask != 0) sb.AppendFormat(ci, " on day mask {0}", DayOfWeekMask);
                if (DayOfMonth != 0) sb.AppendFormat(ci, " on day {0}", DayOfMonth);
                if (Instance != 0) sb.AppendFormat(ci, " (instance {0})", Instance);
                if (MonthOfYear != 0) sb.AppendFormat(ci, " of month {0}", MonthOfYear);
                sb.AppendFormat(ci, " effective {0:yyyy-MM-dd}", PatternStartDate);
                if (!NoEndDate)
                {
                    if (Occurrences > 0) sb.AppendFormat(ci, " for {0} occurrence(s)", Occurrences);
                    else if (PatternEndDate.Year < 4500) sb.AppendFormat(ci, " until {0:yyyy-MM-dd}", PatternEndDate);
                }
                sb.AppendFormat(ci, " from {0:HH:mm} to {1:HH:mm}.", StartTime, EndTime);
                return sb.ToString();
            }
        }

        public RDOExceptions Exceptions
        {
            get { return new RDOExceptions(owner, this); }
        }
    }

    public class RDOExceptions
    {
        private readonly RDOMail owner;
        private readonly RDORecurrencePattern pattern;

        internal RDOExceptions(RDOMail owner, RDORecurrencePattern pattern)
        {
            this.owner = owner;
            this.pattern = pattern;
        }

        public int Count
        {
            get { return pattern.Node.Exceptions.Count; }
        }

        /// <summary>1-based.</summary>
        public RDOException Item(int index)
        {
            List<ExceptionNode> list = pattern.Node.Exceptions;
            if (index < 1 || index > list.Count) throw MapiError.Error(MapiError.NotFound, "No exception " + index + ".");
            return new RDOException(owner, pattern, list[index - 1]);
        }
    }

    public class RDOException
    {
        private readonly RDOMail owner;
        private readonly RDORecurrencePattern pattern;
        private readonly ExceptionNode node;

        internal RDOException(RDOMail owner, RDORecurrencePattern pattern, ExceptionNode node)
        {
            this.owner = owner;
            this.pattern = pattern;
            this.node = node;
        }

        public bool Deleted
        {
            get { return node.Deleted; }
        }

        public DateTime OriginalDate
        {
            get { return node.OriginalDate; }
        }

        /// <summary>
        /// The changed occurrence: the appointment's properties with the exception's over them (Start from the
        /// original date, End after the pattern's duration, unless set); null for a deleted occurrence.
        /// </summary>
        public RDOMail Item
        {
            get
            {
                if (node.Deleted) return null;
                ItemNode occurrence = owner.Node.Clone();
                occurrence.Recurrence = null;
                foreach (var kv in node.Props) occurrence.Props[kv.Key] = PropSchema.Copy(kv.Value);
                if (!node.Props.ContainsKey("Start"))
                    occurrence.Props["Start"] = PropSchema.ToUtc(DateTime.SpecifyKind(node.OriginalDate, DateTimeKind.Local));
                if (!node.Props.ContainsKey("End"))
                    occurrence.Props["End"] = ((DateTime)occurrence.Props["Start"]).AddMinutes(pattern.Duration);
                return RDOMail.CreateDetached(owner.OwnerStore, occurrence);
            }
        }
    }

    public class RDOAttachments
    {
        private readonly RDOMail owner;

        internal RDOAttachments(RDOMail owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.Node.Attachments.Count; }
        }

        /// <summary>1-based.</summary>
        public RDOAttachment Item(int index)
        {
            List<AttachmentNode> list = owner.Node.Attachments;
            if (index < 1 || index > list.Count) throw MapiError.Error(MapiError.NotFound, "No attachment " + index + ".");
            return new RDOAttachment(list[index - 1]);
        }

        /// <summary>Adds an attachment of this name and size; stored on Save (for authoring test data).</summary>
        internal RDOAttachment Add(string fileName, int fileSize)
        {
            var a = new AttachmentNode { FileName = fileName ?? "", FileSize = fileSize };
            owner.Node.Attachments.Add(a);
            return new RDOAttachment(a);
        }
    }

    public class RDOAttachment
    {
        private readonly AttachmentNode node;

        internal RDOAttachment(AttachmentNode node)
        {
            this.node = node;
        }

        public int FileSize
        {
            get { return node.FileSize; }
        }

        internal string FileName
        {
            get { return node.FileName; }
        }
    }
}
