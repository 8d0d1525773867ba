/*
 * A modal dialog that shows two versions of an item side by side and returns which side the user
 * keeps. ChooseCurrentItem loads both items from their stores by entry ID and has ShowItems fill
 * the list: two key and modification-time rows, then a row for each compared field whose formatted
 * text differs. ShowDialog then blocks until a button or the window's close box ends it. The
 * button handlers store the answer in myChoice through Choose, and ChooseCurrentItem reads it
 * after the dialog returns. Both COM items are released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gurock.SmartInspect;
using Redemption;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// Manual conflict resolution: shows an item changed on both sides next to its counterpart,
    /// with the fields in which they differ, and lets the user keep the source or the target item,
    /// optionally for every further conflict.
    /// </summary>
    public class frmShowDifferences : XtraForm
    {
        private LabelControl lblFolder;
        /// <summary>
        /// Three columns: a caption, the source text and the target text. AddRow fills them in that
        /// order.
        /// </summary>
        private ListView lvwFields;
        private CheckEdit chkAlways;
        private SimpleButton btnKeepSource;
        private SimpleButton btnKeepTarget;

        /// <summary>
        /// Only Choose sets this. Closing the window without a button leaves DontKnow. The field is
        /// never reset, so it keeps its value for the life of this form instance.
        /// </summary>
        private clsGlobal.KeepAlways myChoice = clsGlobal.KeepAlways.DontKnow;

        public frmShowDifferences()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fill list is added before the two docked panels. WinForms docks the last-added
        /// controls first, so the list takes only the space the panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            lblFolder = new LabelControl();
            lvwFields = new ListView();
            chkAlways = new CheckEdit();
            btnKeepSource = new SimpleButton();
            btnKeepTarget = new SimpleButton();
            Panel pnlTop = new Panel();
            Panel pnlBottom = new Panel();

            SuspendLayout();

            lblFolder.Location = new Point(12, 10);
            lblFolder.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Height = 34;
            pnlTop.Controls.Add(lblFolder);

            lvwFields.Dock = DockStyle.Fill;
            lvwFields.View = View.Details;
            lvwFields.FullRowSelect = true;
            lvwFields.GridLines = true;
            lvwFields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvwFields.Columns.Add("", 160);
            lvwFields.Columns.Add(Resources.Source1, 300);
            lvwFields.Columns.Add(Resources.Target1, 300);

            chkAlways.Properties.Caption = "Always keep this side in further conflicts";
            chkAlways.Location = new Point(12, 14);
            chkAlways.Size = new Size(330, 20);

            btnKeepSource.Text = "Keep source";
            btnKeepSource.Size = new Size(130, 26);
            btnKeepSource.Location = new Point(496, 10);
            btnKeepSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnKeepSource.Click += new EventHandler(btnKeepSource_Click);

            btnKeepTarget.Text = "Keep target";
            btnKeepTarget.Size = new Size(130, 26);
            btnKeepTarget.Location = new Point(634, 10);
            btnKeepTarget.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnKeepTarget.Click += new EventHandler(btnKeepTarget_Click);

            // Sized to the form's width before docking, so the right-anchored buttons keep their
            // place.
            pnlBottom.Size = new Size(776, 46);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Controls.Add(chkAlways);
            pnlBottom.Controls.Add(btnKeepSource);
            pnlBottom.Controls.Add(btnKeepTarget);

            ClientSize = new Size(776, 420);
            Controls.Add(lvwFields);
            Controls.Add(pnlTop);
            Controls.Add(pnlBottom);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SynchPST - conflict";

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the two items and returns the side the user keeps: Source or Target, or
        /// DontKnow when the dialog was closed without a choice. With "always" ticked, the choice
        /// is also written to whatShouldBeKept.
        /// </summary>
        public clsGlobal.KeepAlways ChooseCurrentItem(clsMessage currentMessage, clsMessage targetMessage, clsSyncFolder syncFolder, ref clsGlobal.KeepAlways whatShouldBeKept, RDOStore storeSource, RDOStore storeTarget)
        {
            // Paired with LeaveMethod in the finally block, so the log stays balanced even when an
            // exception escapes.
            SiAuto.Main.EnterMethod(Level.Debug, "ChooseCurrentItem");
            RDOMail mySourceItem = null;
            RDOMail myTargetItem = null;
            try
            {
                // ShowItems accepts a null on either side. It then shows only the key and
                // modification rows.
                mySourceItem = clsOutlookHelpers.GetMessageFromStore(storeSource, currentMessage.EntryId);
                myTargetItem = clsOutlookHelpers.GetMessageFromStore(storeTarget, targetMessage.EntryId);

                ShowItems(currentMessage, targetMessage, syncFolder, mySourceItem, myTargetItem);

                // The DialogResult is not used. The outcome comes from myChoice, which is set only
                // when a button was clicked.
                ShowDialog();

                // Both conditions are needed. Ticking "always" and then closing the window without
                // choosing leaves the caller's setting unchanged.
                if (myChoice != clsGlobal.KeepAlways.DontKnow && chkAlways.Checked)
                {
                    whatShouldBeKept = myChoice;
                }
                SiAuto.Main.LogMessage(string.Format("Conflict of '{0}': keep {1}{2}", currentMessage.Subject, myChoice, chkAlways.Checked ? " (always)" : ""));
                return myChoice;
            }
            finally
            {
                // Releasing the items after the dialog closes is safe here, because the list holds
                // only the strings read by ShowItems.
                clsUtilities.ReleaseCOMIfNotNull(mySourceItem);
                clsUtilities.ReleaseCOMIfNotNull(myTargetItem);
                SiAuto.Main.LeaveMethod(Level.Debug, "ChooseCurrentItem");
            }
        }

        /// <summary>
        /// Fills the list: key and modification times of both index entries, then every field in
        /// which the two items differ.
        /// </summary>
        private void ShowItems(clsMessage currentMessage, clsMessage targetMessage, clsSyncFolder syncFolder, RDOMail mySourceItem, RDOMail myTargetItem)
        {
            // A null folder still gives the caption, followed by an empty path.
            lblFolder.Text = string.Format("{0}: {1}", Resources.Folder, syncFolder == null ? "" : syncFolder.FolderPath);

            lvwFields.BeginUpdate();
            // Clearing keeps earlier rows out of the list when ShowItems runs again on the same
            // form.
            lvwFields.Items.Clear();
            // ShowKey turns "@@" separators into commas, so "a@@b" is shown as "a, b".
            AddRow("Item", ShowKey(currentMessage.Subject), ShowKey(targetMessage.Subject));
            // ToLocalTime leaves Local values unchanged and treats Unspecified values as UTC.
            AddRow("Modified", FormatValue(currentMessage.LastModificationTime.ToLocalTime()), FormatValue(targetMessage.LastModificationTime.ToLocalTime()));

            if (mySourceItem != null && myTargetItem != null)
            {
                // The field list is chosen from the source item's type only. If the target is of
                // another kind, its casting getters throw inside ReadField and show as empty.
                foreach (KeyValuePair<string, Func<RDOMail, object>> myField in GetFields(mySourceItem))
                {
                    string strSource = ReadField(myField.Value, mySourceItem);
                    string strTarget = ReadField(myField.Value, myTargetItem);
                    // The comparison is on formatted text. Values that differ only in line breaks,
                    // after the first 250 characters, or in seconds of a time count as equal and
                    // are not listed.
                    if (strSource != strTarget)
                    {
                        ListViewItem myRow = AddRow(myField.Key, strSource, strTarget);
                        // Only the differing field rows are marked. The two header rows keep the
                        // default colour.
                        myRow.ForeColor = Color.DarkRed;
                    }
                }
            }
            lvwFields.EndUpdate();
        }

        private ListViewItem AddRow(string strCaption, string strSource, string strTarget)
        {
            // The array order matches the column order: caption, source, target.
            ListViewItem myRow = new ListViewItem(new[] { strCaption, strSource, strTarget });
            lvwFields.Items.Add(myRow);
            return myRow;
        }

        private static string ShowKey(string strKey)
        {
            // A null key is shown as an empty string instead of throwing.
            return (strKey ?? "").Replace("@@", ", ");
        }

        /// <summary>
        /// Any getter failure is logged and shown as an empty string. A property that fails on both
        /// sides therefore compares equal and is hidden.
        /// </summary>
        private static string ReadField(Func<RDOMail, object> myGetter, RDOMail myItem)
        {
            try
            {
                return FormatValue(myGetter(myItem));
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return "";
            }
        }

        private static string FormatValue(object myValue)
        {
            if (myValue == null)
            {
                return "";
            }
            // DateTime gets the culture's short date and short time ("g"), which drops seconds. So
            // 10:15:03 and 10:15:59 on the same day look the same.
            if (myValue is DateTime)
            {
                return ((DateTime)myValue).ToString("g");
            }
            // "\r\n" is replaced first so that a CRLF becomes one space, not two. Lone CR or LF
            // characters then become single spaces too.
            string strValue = myValue.ToString().Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            // Long values are cut at 250 characters and get "...". For example, a 300-character
            // body becomes 253 characters.
            return strValue.Length > 250 ? strValue.Substring(0, 250) + "..." : strValue;
        }

        /// <summary>
        /// The fields compared for the kind of item: the ones every item has, then those of its
        /// kind.
        /// </summary>
        private static List<KeyValuePair<string, Func<RDOMail, object>>> GetFields(RDOMail myItem)
        {
            List<KeyValuePair<string, Func<RDOMail, object>>> myFields = new List<KeyValuePair<string, Func<RDOMail, object>>>();
            // Fields are shown in the order they are added here.
            Action<string, Func<RDOMail, object>> add = (strCaption, myGetter) => myFields.Add(new KeyValuePair<string, Func<RDOMail, object>>(strCaption, myGetter));

            // These common getters run on any RDOMail, whatever kind of item it is.
            add("Subject", m => m.Subject);
            add(Resources.Body, m => m.Body);
            add(Resources.Categories, m => m.Categories);
            add(Resources.Importance, m => m.Importance);
            add(Resources.Sensitivity, m => m.Sensitivity);
            add(Resources.Mileage, m => m.Mileage);

            if (myItem is RDOContactItem)
            {
                // Wraps a contact-typed getter so it fits the RDOMail list. The cast runs only
                // when ReadField calls it, inside its try block.
                Func<Func<RDOContactItem, object>, Func<RDOMail, object>> c = getter => m => getter((RDOContactItem)m);
                add("File as", c(m => m.FileAs));
                add(Resources.Title, c(m => m.Title));
                add(Resources.MiddleName, c(m => m.MiddleName));
                add(Resources.Suffix, c(m => m.Suffix));
                add(Resources.NickName, c(m => m.NickName));
                add(Resources.JobTitle, c(m => m.JobTitle));
                add(Resources.Department, c(m => m.Department));
                add(Resources.Companies, c(m => m.Companies));
                add(Resources.Profession, c(m => m.Profession));
                add(Resources.OfficeLocation, c(m => m.OfficeLocation));
                add(Resources.ManagerName, c(m => m.ManagerName));
                add(Resources.Assistant, c(m => m.AssistantName));
                add(Resources.AssistantTelephoneNumber, c(m => m.AssistantTelephoneNumber));
                add(Resources.Email1Address, c(m => m.Email1Address));
                add(Resources.Email2Address, c(m => m.Email2Address));
                add(Resources.Email3Address, c(m => m.Email3Address));
                add(Resources.BusinessTelephoneNumber, c(m => m.BusinessTelephoneNumber));
                add(Resources.Business2TelephoneNumber, c(m => m.Business2TelephoneNumber));
                add(Resources.BusinessAddressFaxNumber, c(m => m.BusinessFaxNumber));
                add(Resources.BusinessAddressStreet, c(m => m.BusinessAddressStreet));
                add(Resources.BusinessAddressPostOfficeBox, c(m => m.BusinessAddressPostOfficeBox));
                add(Resources.BusinessAddressPostalCode, c(m => m.BusinessAddressPostalCode));
                add(Resources.BusinessAddressCity, c(m => m.BusinessAddressCity));
                add(Resources.BusinessAddressState, c(m => m.BusinessAddressState));
                add(Resources.BusinessAddressCountry, c(m => m.BusinessAddressCountry));
                add(Resources.BusinessHomePage, c(m => m.BusinessHomePage));
                add("Home address", c(m => m.HomeAddress));
                add("Other address", c(m => m.OtherAddress));
                add("Mailing address", c(m => m.MailingAddress));
                add(Resources.CompanyMainTelephoneNumber, c(m => m.CompanyMainTelephoneNumber));
                add(Resources.CallbackTelephoneNumber, c(m => m.CallbackTelephoneNumber));
                add(Resources.CarTelephoneNumber, c(m => m.CarTelephoneNumber));
                add(Resources.MobileTelephoneNumber, c(m => m.MobileTelephoneNumber));
                add(Resources.PagerNumber, c(m => m.PagerNumber));
                add(Resources.RadioTelephoneNumber, c(m => m.RadioTelephoneNumber));
                add(Resources.ISDN, c(m => m.ISDNNumber));
                add(Resources.TelexNumber, c(m => m.TelexNumber));
                add(Resources.HomeTelephoneNumber, c(m => m.HomeTelephoneNumber));
                add(Resources.Home2TelephoneNumber, c(m => m.Home2TelephoneNumber));
                add(Resources.HomeFaxNumber, c(m => m.HomeFaxNumber));
                add(Resources.OtherTelephoneNumber, c(m => m.OtherTelephoneNumber));
                add(Resources.OtherFaxNumber, c(m => m.OtherFaxNumber));
                add(Resources.PersonalHomePage, c(m => m.PersonalHomePage));
                add(Resources.WebPage, c(m => m.WebPage));
                add(Resources.FTPSite, c(m => m.FTPSite));
                add(Resources.Birthday, c(m => m.Birthday));
                add(Resources.Anniversary, c(m => m.Anniversary));
                add(Resources.Spouse, c(m => m.Spouse));
                add(Resources.Children, c(m => m.Children));
                add(Resources.Gender, c(m => m.Gender));
                add(Resources.Hobby, c(m => m.Hobby));
                add(Resources.Language, c(m => m.Language));
                add(Resources.ReferredBy, c(m => m.ReferredBy));
                add(Resources.ComputerNetworkName, c(m => m.ComputerNetworkName));
                add(Resources.BillingInformation, c(m => m.BillingInformation));
                add(Resources.User1, c(m => m.User1));
                add(Resources.User2, c(m => m.User2));
                add(Resources.User3, c(m => m.User3));
                add(Resources.User4, c(m => m.User4));
            }
            else if (myItem is RDOAppointmentItem)
            {
                // Same wrapper as for contacts, casting to an appointment when the getter is
                // called.
                Func<Func<RDOAppointmentItem, object>, Func<RDOMail, object>> a = getter => m => getter((RDOAppointmentItem)m);
                add("Start", a(m => m.Start));
                add("End", a(m => m.End));
                add("All day", a(m => m.AllDayEvent));
                add("Location", a(m => m.Location));
                add("Busy status", a(m => m.BusyStatus));
                add("Required attendees", a(m => m.RequiredAttendees));
                add("Optional attendees", a(m => m.OptionalAttendees));
                add("Reminder", a(m => m.ReminderSet));
                add("Recurring", a(m => m.IsRecurring));
            }
            else if (myItem is RDOTaskItem)
            {
                // Same wrapper, casting to a task item.
                Func<Func<RDOTaskItem, object>, Func<RDOMail, object>> t = getter => m => getter((RDOTaskItem)m);
                add("Start", t(m => m.StartDate));
                add("Due", t(m => m.DueDate));
                add("Status", t(m => m.Status));
                add("% complete", t(m => m.PercentComplete));
                add("Completed", t(m => m.DateCompleted));
            }
            else if (myItem is RDOJournalItem)
            {
                // Same wrapper, casting to a journal item.
                Func<Func<RDOJournalItem, object>, Func<RDOMail, object>> j = getter => m => getter((RDOJournalItem)m);
                add("Start", j(m => m.Start));
                add("End", j(m => m.End));
                add("Duration", j(m => m.Duration));
                add("Contacts", j(m => m.ContactNames));
            }
            else if (!(myItem is RDONoteItem) && !(myItem is RDODistListItem))
            {
                // Reached for items of none of the checked kinds. Notes and distribution lists
                // skip this branch and get only the common fields.
                add("To", m => m.To);
                add("From", m => m.SenderName);
                add("Sent", m => m.SentOn);
            }
            // A new list is built on each call, so ShowItems works on a fresh set of getters for
            // the current source item.
            return myFields;
        }

        private void btnKeepSource_Click(object sender, EventArgs e)
        {
            // Ends the dialog with the source side as the answer.
            Choose(clsGlobal.KeepAlways.Source);
        }

        private void btnKeepTarget_Click(object sender, EventArgs e)
        {
            // Ends the dialog with the target side as the answer.
            Choose(clsGlobal.KeepAlways.Target);
        }

        /// <summary>
        /// Ends the dialog with the side to keep.
        /// </summary>
        private void Choose(clsGlobal.KeepAlways myKeep)
        {
            // This must be set before the dialog ends, because ChooseCurrentItem reads it as soon
            // as ShowDialog returns.
            myChoice = myKeep;
            // Setting DialogResult on a modal form ends ShowDialog in ChooseCurrentItem.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
