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
        // An exception's occurrence, which is in no folder.
        private ItemNode detached;

        internal RDOMail()
        {
        }

        /// <summary>The message of a stored item node, or (detached) an occurrence that is in no folder.</summary>
        internal static RDOMail Create(RDOStore store, ItemNode node, bool detached = false)
        {
            RDOMail m = ForClass(node.MessageClass);
            m.OwnerStore = store;
            m.Id = node.Id;
            if (detached) m.detached = node;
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
                    object v = mail.Raw(name);
                    if (v is DateTime) return PropSchema.ToLocal((DateTime)v);
                    return PropSchema.Copy(v);
                }
            }
        }

        public FieldValues Fields
        {
            get { return new FieldValues(this); }
        }

        internal static bool TryTag(object key, out int tag)
        {
            tag = 0;
            if (key is int) { tag = (int)key; return true; }
            if (key is long) { tag = unchecked((int)(long)key); return true; }
            return false;
        }

        /// <summary>The property a tag stands for (of those read by tag: PR_BODY and PR_LAST_VERB_EXECUTED), or the name given.</summary>
        private static string FieldName(object key)
        {
            int tag;
            if (TryTag(key, out tag))
            {
                switch ((tag >> 16) & 0xFFFF)
                {
                    case 0x1000: return "Body";
                    case 0x1081: return "LastVerbExecuted";
                    // Any other tag gives null in this stub, whereas Redemption's Fields returns
                    // whatever property the tag names.
                    default: return null;
                }
            }
            var s = key as string;
            // A string is looked up as it stands in the stub's property bag, so a DASL name
            // matches only if a value is stored under that exact text, while Redemption resolves a
            // DASL name to the MAPI property it names.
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
        }

        /// <summary>The folder the message is in.</summary>
        public object Parent
        {
            get { return detached != null ? null : new RDOFolder2(OwnerStore, Node.Parent.Id); }
        }

        public RDOStore Store
        {
            get { return OwnerStore; }
        }

        /// <summary>Moves the message into another folder of its store.</summary>
        public void Move(RDOFolder destFolder)
        {
            if (destFolder == null) throw MapiError.Error(MapiError.InvalidParameter, "No destination folder.");
            if (detached != null) throw MapiError.Error(MapiError.NotFound, "The message is not stored.");
            StoreFile file = OwnerStore.File;
            if (destFolder.OwnerStore.File != file) throw MapiError.Error(MapiError.InvalidParameter, "The destination folder is in another store.");
            file.EnsureFresh();
            ItemNode n = Node;
            FolderNode dest = destFolder.Node;
            n.Parent.Items.Remove(n);
            n.Parent = dest;
            dest.Items.Add(n);
            file.Save();
        }

        /// <summary>A copy in the folder with every property, its times included.</summary>
        public void CopyTo(object destFolder)
        {
            var folder = destFolder as RDOFolder;
            if (folder == null) throw MapiError.Error(MapiError.InvalidParameter, "The destination is not a folder.");
            CopyNodes(new List<ItemNode> { Node }, folder);
        }

        internal static void CopyNodes(List<ItemNode> nodes, RDOFolder destFolder)
        {
            StoreFile target = destFolder.OwnerStore.File;
            target.EnsureFresh();
            FolderNode dest = destFolder.Node;
            foreach (ItemNode n in nodes)
            {
                ItemNode copy = n.Clone();
                copy.Id = Guid.NewGuid();
                copy.Parent = dest;
                dest.Items.Add(copy);
                target.Register(copy);
            }
            target.Save();
        }

        public RDOAttachments Attachments
        {
            get { return new RDOAttachments(this); }
        }

        // ---- common properties ------------------------------------------------------------------

        public string Subject { get { return Str("Subject"); } }
        public string Body { get { return Str("Body"); } }

        /// <summary>The stored RTF, or else RTF made from Body.</summary>
        public string RTFBody
        {
            get
            {
                string rtf = Str("RTFBody");
                return rtf.Length > 0 ? rtf : MakeRtf(Body);
            }
        }

        public DateTime LastModificationTime { get { return Date("LastModificationTime"); } }
        public DateTime CreationTime { get { return Date("CreationTime"); } }

        /// <summary>The categories joined with ", ".</summary>
        public string Categories { get { return Str("Categories"); } }

        public int Sensitivity { get { return Int("Sensitivity"); } }
        public int Importance { get { return Int("Importance"); } }
        public string Mileage { get { return Str("Mileage"); } }
        public bool NoAging { get { return Bool("NoAging"); } }
        public string BillingInformation { get { return Str("BillingInformation"); } }
        public string Companies { get { return Str("Companies"); } }
        public bool UnRead { get { return Bool("UnRead"); } }
        public string BCC { get { return Str("BCC"); } }
        public string To { get { return Str("To"); } }
        public DateTime ExpiryTime { get { return Date("ExpiryTime"); } }
        public int FlagStatus { get { return Int("FlagStatus"); } }
        public DateTime ReceivedTime { get { return Date("ReceivedTime"); } }
        public string SenderName { get { return Str("SenderName"); } }
        public DateTime SentOn { get { return Date("SentOn"); } }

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

        public DateTime Anniversary { get { return Date("Anniversary"); } }
        public DateTime Birthday { get { return Date("Birthday"); } }
        public int Gender { get { return Int("Gender"); } }
        public int SelectedMailingAddress { get { return Int("SelectedMailingAddress"); } }
        public string AssistantName { get { return Str("AssistantName"); } }
        public string AssistantTelephoneNumber { get { return Str("AssistantTelephoneNumber"); } }
        public string Business2TelephoneNumber { get { return Str("Business2TelephoneNumber"); } }
        public string BusinessAddressCity { get { return Str("BusinessAddressCity"); } }
        public string BusinessAddressCountry { get { return Str("BusinessAddressCountry"); } }
        public string BusinessAddressPostalCode { get { return Str("BusinessAddressPostalCode"); } }
        public string BusinessAddressPostOfficeBox { get { return Str("BusinessAddressPostOfficeBox"); } }
        public string BusinessAddressState { get { return Str("BusinessAddressState"); } }
        public string BusinessAddressStreet { get { return Str("BusinessAddressStreet"); } }
        public string BusinessFaxNumber { get { return Str("BusinessFaxNumber"); } }
        public string BusinessHomePage { get { return Str("BusinessHomePage"); } }
        public string BusinessTelephoneNumber { get { return Str("BusinessTelephoneNumber"); } }
        public string CallbackTelephoneNumber { get { return Str("CallbackTelephoneNumber"); } }
        public string CarTelephoneNumber { get { return Str("CarTelephoneNumber"); } }
        public string Children { get { return Str("Children"); } }
        public string CompanyLastFirstNoSpace { get { return Str("CompanyLastFirstNoSpace"); } }
        public string CompanyMainTelephoneNumber { get { return Str("CompanyMainTelephoneNumber"); } }
        public string ComputerNetworkName { get { return Str("ComputerNetworkName"); } }
        public string Department { get { return Str("Department"); } }
        public string Email1Address { get { return Str("Email1Address"); } }
        public string Email2Address { get { return Str("Email2Address"); } }
        public string Email3Address { get { return Str("Email3Address"); } }
        public string FileAs { get { return Str("FileAs"); } }
        public string FTPSite { get { return Str("FTPSite"); } }
        public string Hobby { get { return Str("Hobby"); } }
        public string Home2TelephoneNumber { get { return Str("Home2TelephoneNumber"); } }
        public string HomeAddress { get { return Str("HomeAddress"); } }
        public string HomeFaxNumber { get { return Str("HomeFaxNumber"); } }
        public string HomeTelephoneNumber { get { return Str("HomeTelephoneNumber"); } }
        public string ISDNNumber { get { return Str("ISDNNumber"); } }
        public string JobTitle { get { return Str("JobTitle"); } }
        public string Language { get { return Str("Language"); } }
        public string MailingAddress { get { return Str("MailingAddress"); } }
        public string ManagerName { get { return Str("ManagerName"); } }
        public string MiddleName { get { return Str("MiddleName"); } }
        public string MobileTelephoneNumber { get { return Str("MobileTelephoneNumber"); } }
        public string NickName { get { return Str("NickName"); } }
        public string OfficeLocation { get { return Str("OfficeLocation"); } }
        public string OtherAddress { get { return Str("OtherAddress"); } }
        public string OtherFaxNumber { get { return Str("OtherFaxNumber"); } }
        public string OtherTelephoneNumber { get { return Str("OtherTelephoneNumber"); } }
        public string PagerNumber { get { return Str("PagerNumber"); } }
        public string PersonalHomePage { get { return Str("PersonalHomePage"); } }
        public string PrimaryTelephoneNumber { get { return Str("PrimaryTelephoneNumber"); } }
        public string Profession { get { return Str("Profession"); } }
        public string RadioTelephoneNumber { get { return Str("RadioTelephoneNumber"); } }
        public string ReferredBy { get { return Str("ReferredBy"); } }
        public string Spouse { get { return Str("Spouse"); } }
        public string Suffix { get { return Str("Suffix"); } }
        public string TelexNumber { get { return Str("TelexNumber"); } }
        public string Title { get { return Str("Title"); } }
        public string User1 { get { return Str("User1"); } }
        public string User2 { get { return Str("User2"); } }
        public string User3 { get { return Str("User3"); } }
        public string User4 { get { return Str("User4"); } }
        public string WebPage { get { return Str("WebPage"); } }
        public string YomiCompanyName { get { return Str("YomiCompanyName"); } }
        public string YomiFirstName { get { return Str("YomiFirstName"); } }
        public string YomiLastName { get { return Str("YomiLastName"); } }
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

        public bool AllDayEvent { get { return Bool("AllDayEvent"); } }
        public int BusyStatus { get { return Int("BusyStatus"); } }
        public int Duration { get { return Int("Duration"); } }
        public DateTime End { get { return Date("End"); } }
        public string Location { get { return Str("Location"); } }
        public int MeetingStatus { get { return Int("MeetingStatus"); } }
        public string OptionalAttendees { get { return Str("OptionalAttendees"); } }
        public int ReminderMinutesBeforeStart { get { return Int("ReminderMinutesBeforeStart"); } }
        public bool ReminderPlaySound { get { return Bool("ReminderPlaySound"); } }
        public bool ReminderSet { get { return Bool("ReminderSet"); } }
        public string ReminderSoundFile { get { return Str("ReminderSoundFile"); } }
        public DateTime ReminderTime { get { return Date("ReminderTime"); } }
        public DateTime ReplyTime { get { return Date("ReplyTime"); } }
        public string RequiredAttendees { get { return Str("RequiredAttendees"); } }
        public string Resources { get { return Str("Resources"); } }
        public bool ResponseRequested { get { return Bool("ResponseRequested"); } }
        public int ResponseStatus { get { return Int("ResponseStatus"); } }
        public DateTime Start { get { return Date("Start"); } }

        public bool IsRecurring
        {
            get { return Node.Recurrence != null; }
        }

        /// <summary>The recurrence pattern; an appointment that is not recurring has none.</summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            if (Node.Recurrence == null) throw MapiError.Error(MapiError.NotFound, "The appointment is not recurring.");
            return new RDORecurrencePattern(this);
        }
    }

    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem()
        {
        }

        public int ActualWork { get { return Int("ActualWork"); } }
        public string CardData { get { return Str("CardData"); } }
        public bool Complete { get { return Bool("Complete"); } }
        public string ContactNames { get { return Str("ContactNames"); } }
        public DateTime DateCompleted { get { return Date("DateCompleted"); } }
        public int DelegationState { get { return Int("DelegationState"); } }
        public string Delegator { get { return Str("Delegator"); } }
        public DateTime DueDate { get { return Date("DueDate"); } }
        public int PercentComplete { get { return Int("PercentComplete"); } }
        public DateTime ReminderTime { get { return Date("ReminderTime"); } }
        public string Role { get { return Str("Role"); } }
        public DateTime StartDate { get { return Date("StartDate"); } }
        public int Status { get { return Int("Status"); } }
        public bool TeamTask { get { return Bool("TeamTask"); } }
        public int TotalWork { get { return Int("TotalWork"); } }
    }

    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem()
        {
        }

        public string ContactNames { get { return Str("ContactNames"); } }
        public int Duration { get { return Int("Duration"); } }
        public DateTime End { get { return Date("End"); } }
        public DateTime Start { get { return Date("Start"); } }
    }

    public class RDONoteItem : RDOMail
    {
        internal RDONoteItem()
        {
        }

        public bool AutoForwarded { get { return Bool("AutoForwarded"); } }
        public int Color { get { return Int("Color"); } }
        public int Height { get { return Int("Height"); } }
        public int Left { get { return Int("Left"); } }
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

        /// <summary>0 daily, 1 weekly, 2 monthly, 3 month-nth, 5 yearly, 6 year-nth.</summary>
        private int RecurrenceType { get { return Int("RecurrenceType"); } }

        public int DayOfMonth { get { return Int("DayOfMonth"); } }
        public int DayOfWeekMask { get { return Int("DayOfWeekMask"); } }
        public int Duration { get { return Int("Duration"); } }
        public DateTime EndTime { get { return Date("EndTime"); } }
        public int Instance { get { return Int("Instance"); } }
        public int Interval { get { return Int("Interval"); } }
        public int MonthOfYear { get { return Int("MonthOfYear"); } }
        public bool NoEndDate { get { return Bool("NoEndDate"); } }
        public int Occurrences { get { return Int("Occurrences"); } }
        public DateTime PatternEndDate { get { return Date("PatternEndDate"); } }
        public DateTime PatternStartDate { get { return Date("PatternStartDate"); } }
        public bool REgenerate { get { return Bool("REgenerate"); } }
        public DateTime StartTime { get { return Date("StartTime"); } }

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
                    occurrence.Props["Start"] = DateTime.SpecifyKind(node.OriginalDate, DateTimeKind.Local).ToUniversalTime();
                if (!node.Props.ContainsKey("End"))
                    occurrence.Props["End"] = ((DateTime)occurrence.Props["Start"]).AddMinutes(pattern.Duration);
                return RDOMail.Create(owner.OwnerStore, occurrence, true);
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
    }
}
