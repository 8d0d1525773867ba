/*
 * Decides whether a source and a target Outlook item, accessed through Redemption RDO objects,
 * differ in content. CompareDetailsOfItems picks a builder by the items' runtime type (contact,
 * distribution list, appointment, journal, task, note, or a mail-like message class) and builds
 * one string for each side. It then compares the two strings with ordinal equality; a result of
 * true means the items differ. Most builders join selected property values in a StringBuilder and
 * pass the result through clsUtilities.TrimAll, so the "hash" is a dump of property values rather
 * than a digest. Appointments also add their recurrence pattern and exception occurrences, and
 * each exception occurrence is hashed again without its pattern. Named-property reads turn any
 * failure into an empty string, and SmartInspect tracing wraps most methods.
 */
using System;
using System.Text;
using DevExpress.Xpo;
using Redemption;
using Gurock.SmartInspect;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using DevExpress.XtraTreeList.Nodes;
using System.Diagnostics;
using DevExpress.XtraGrid.Columns;
using SynchPST.Properties;

namespace SynchPST
{
    public partial class clsSyncTask : XPObject
    {
        /// <summary>
        /// Returns true when the items should be treated as different and false when they match.
        /// With ScanDeeply off, every pair counts as different. Each typed branch below needs both
        /// items to be of its type, so a pair of differing types falls through to the check on the
        /// source's message class alone. If that check finds nothing, both strings stay empty and
        /// the pair counts as equal. Example: a contact source with an appointment target matches
        /// no typed branch; if the source's message class holds none of the three prefixes, the
        /// result is false.
        /// </summary>
        private bool CompareDetailsOfItems(Redemption.RDOMail rdoSourceItem, Redemption.RDOMail rdoTargetItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CompareDetailsOfItems");
            // Set to true either by a typed branch that cannot cast both items or by a string
            // mismatch; once true, the comparison at the end is skipped.
            bool bolRet = false;
            // Records that a typed branch ran, so the mail fallback below runs only for pairs that
            // none of the typed checks claimed.
            bool bolFlag = false;

            try
            {
                // Shallow mode returns before any property is read and before the items are
                // released; the finally block still logs the method exit.
                if (!Settings.Default.ScanDeeply)
                {
                    return true;
                }

                // Both strings start empty, so a pair that no branch handles compares equal.
                string strSourceHash = String.Empty;
                string strTargetHash = String.Empty;

                if (rdoSourceItem is Redemption.RDOContactItem && rdoTargetItem is Redemption.RDOContactItem)
                {
                    // The contact case is delegated: the helper fills both strings through ref
                    // parameters and returns the flag value.
                    bolFlag = Prepare_GetHashContact(rdoSourceItem, rdoTargetItem, ref bolRet, ref strSourceHash, ref strTargetHash);
                }

                Redemption.RDODistListItem mySourceRDO, myTargetRDO;

                // Distribution lists are compared by their CheckSum values, each turned into a
                // string, not by a dump of their properties.
                if (rdoSourceItem is Redemption.RDODistListItem && rdoTargetItem is Redemption.RDODistListItem)
                {
                    bolFlag = true;
                    mySourceRDO = null;
                    myTargetRDO = null;
                    if (rdoSourceItem is Redemption.RDODistListItem)
                    {
                        mySourceRDO = (Redemption.RDODistListItem)rdoSourceItem;
                    }
                    if (rdoTargetItem is Redemption.RDODistListItem)
                    {
                        myTargetRDO = (Redemption.RDODistListItem)rdoTargetItem;
                    }
                    if (mySourceRDO != null && myTargetRDO != null)
                    {
                        strSourceHash = mySourceRDO.CheckSum.ToString();
                        strTargetHash = myTargetRDO.CheckSum.ToString();
                    }
                    else
                    {
                        bolRet = true;
                    }
                    // Nulling the locals only drops this method's references to the items; it does
                    // not call any COM release.
                    mySourceRDO = null;
                    myTargetRDO = null;
                }

                Redemption.RDOAppointmentItem mySourceRDOAppointment, myTargetRDOAppointment;

                // Appointments are built with bolNoPattern false, so the recurrence pattern and
                // its exceptions become part of the string.
                if (rdoSourceItem is Redemption.RDOAppointmentItem && rdoTargetItem is Redemption.RDOAppointmentItem)
                {
                    bolFlag = true;
                    mySourceRDOAppointment = null;
                    myTargetRDOAppointment = null;
                    if (rdoSourceItem is Redemption.RDOAppointmentItem)
                    {
                        mySourceRDOAppointment = (Redemption.RDOAppointmentItem)rdoSourceItem;
                    }
                    if (rdoTargetItem is Redemption.RDOAppointmentItem)
                    {
                        myTargetRDOAppointment = (Redemption.RDOAppointmentItem)rdoTargetItem;
                    }
                    if (mySourceRDOAppointment != null && myTargetRDOAppointment != null)
                    {
                        strSourceHash = GetHashAppointment(mySourceRDOAppointment, false);
                        strTargetHash = GetHashAppointment(myTargetRDOAppointment, false);
                    }
                    else
                    {
                        bolRet = true;
                    }
                    mySourceRDOAppointment = null;
                    myTargetRDOAppointment = null;
                }
                Redemption.RDOJournalItem mySourceRJournal, myTargetRJournal;

                // Journal entries use GetHashJournal on both sides, under the same both-types rule
                // as the branches above.
                if (rdoSourceItem is Redemption.RDOJournalItem && rdoTargetItem is Redemption.RDOJournalItem)
                {
                    bolFlag = true;
                    mySourceRJournal = null;
                    myTargetRJournal = null;
                    if (rdoSourceItem is Redemption.RDOJournalItem)
                    {
                        mySourceRJournal = (Redemption.RDOJournalItem)rdoSourceItem;
                    }
                    if (rdoTargetItem is Redemption.RDOJournalItem)
                    {
                        myTargetRJournal = (Redemption.RDOJournalItem)rdoTargetItem;
                    }
                    if (mySourceRJournal != null && myTargetRJournal != null)
                    {
                        strSourceHash = GetHashJournal(mySourceRJournal);
                        strTargetHash = GetHashJournal(myTargetRJournal);
                    }
                    else
                    {
                        bolRet = true;
                    }
                    mySourceRJournal = null;
                    myTargetRJournal = null;
                }
                Redemption.RDOTaskItem mySourceRTask, myTargetRTask;

                // Tasks use GetHashTask on both sides, under the same both-types rule.
                if (rdoSourceItem is Redemption.RDOTaskItem && rdoTargetItem is Redemption.RDOTaskItem)
                {
                    bolFlag = true;
                    mySourceRTask = null;
                    myTargetRTask = null;
                    if (rdoSourceItem is Redemption.RDOTaskItem)
                    {
                        mySourceRTask = (Redemption.RDOTaskItem)rdoSourceItem;
                    }
                    if (rdoTargetItem is Redemption.RDOTaskItem)
                    {
                        myTargetRTask = (Redemption.RDOTaskItem)rdoTargetItem;
                    }
                    if (mySourceRTask != null && myTargetRTask != null)
                    {
                        strSourceHash = GetHashTask(mySourceRTask);
                        strTargetHash = GetHashTask(myTargetRTask);
                    }
                    else
                    {
                        bolRet = true;
                    }
                    mySourceRTask = null;
                    myTargetRTask = null;
                }
                Redemption.RDONoteItem mySourceRNote, myTargetRNote;

                // Notes use GetHashNote; this branch casts the original parameters again rather
                // than using the locals, which gives the same objects.
                if (rdoSourceItem is Redemption.RDONoteItem && rdoTargetItem is Redemption.RDONoteItem)
                {
                    bolFlag = true;
                    mySourceRNote = null;
                    myTargetRNote = null;
                    if (rdoSourceItem is Redemption.RDONoteItem)
                    {
                        mySourceRNote = (Redemption.RDONoteItem)rdoSourceItem;
                    }
                    if (rdoTargetItem is Redemption.RDONoteItem)
                    {
                        myTargetRNote = (Redemption.RDONoteItem)rdoTargetItem;
                    }
                    if (mySourceRNote != null && myTargetRNote != null)
                    {
                        strSourceHash = GetHashNote((Redemption.RDONoteItem)rdoSourceItem);
                        strTargetHash = GetHashNote((Redemption.RDONoteItem)rdoTargetItem);
                    }
                    else
                    {
                        bolRet = true;
                    }
                }
                // Fallback for items that none of the typed branches claimed, including pairs
                // whose types differ. Only the source's message class is tested, and IndexOf finds
                // a prefix anywhere in it. For example, "IPM.Note.SMIME" matches at 0 and
                // "REPORT.IPM.Note.NDR" matches at 7, so both go to GetHashMail.
                if (!bolFlag)
                {
                    // Mail
                    string msg = rdoSourceItem.MessageClass;
                    int retPos = msg.IndexOf("IPM.Note");

                    if (retPos == -1)
                    {
                        // The prefixes are tried in turn, but any hit leads to the same mail
                        // builder, so their order only decides how many IndexOf calls run.
                        retPos = msg.IndexOf("IPM.Mail");
                    }
                    if (retPos == -1)
                    {
                        retPos = msg.IndexOf("IPM.Post");
                    }

                    // Any other class leaves both strings empty, which makes the pair compare
                    // equal below.
                    if (retPos >= 0)
                    {
                        strSourceHash = GetHashMail(rdoSourceItem);
                        strTargetHash = GetHashMail(rdoTargetItem);
                    }
                }

                // String inequality here is ordinal, so a single differing character, including a
                // difference in case, marks the items as different.
                if (!bolRet)
                {
                    if (strSourceHash != strTargetHash)
                    {
                        bolRet = true;

                        // On a mismatch, each side's subject, body and built string are logged at
                        // debug level so the differing property can be found.
                        SiAuto.Main.LogString(Level.Debug, "Source-Subject", rdoSourceItem.Subject);
                        SiAuto.Main.LogString(Level.Debug, "Source-Body", rdoSourceItem.Body);
                        SiAuto.Main.LogString(Level.Debug, "Source-Returned-Hash", strSourceHash);
                        try
                        {
                            // The tag is parsed from hex text when the code runs. The read sits in
                            // its own try, so a missing field or a failed RTF read only logs the
                            // exception and the target side is still logged.
                            int MAPITag = Convert.ToInt32("1000001E", 16);
                            string strSourcePlainBody = (string)rdoSourceItem.Fields[MAPITag];

                            SiAuto.Main.LogString(Level.Debug, "Source PR_Body", strSourcePlainBody);
                            string strSourceRTF = rdoSourceItem.RTFBody;

                            SiAuto.Main.LogString(Level.Debug, "Source RTF-Body", strSourceRTF);
                        }
                        catch (Exception ex)
                        {
                            SiAuto.Main.LogException(ex);
                        }

                        SiAuto.Main.LogString(Level.Debug, "Target-Subject", rdoTargetItem.Subject);
                        SiAuto.Main.LogString(Level.Debug, "Target-Body", rdoTargetItem.Body);
                        SiAuto.Main.LogString(Level.Debug, "Target-Returned-Hash", strTargetHash);

                        try
                        {
                            int MAPITag = Convert.ToInt32("1000001E", 16);
                            string strTargetPlainBody = (string)rdoTargetItem.Fields[MAPITag];

                            SiAuto.Main.LogString(Level.Debug, "Target PR_Body", strTargetPlainBody);
                            string strTargetRTF = rdoTargetItem.RTFBody;

                            SiAuto.Main.LogString(Level.Debug, "Target RTF-Body", strTargetRTF);
                        }
                        catch (Exception ex)
                        {
                            SiAuto.Main.LogException(ex);
                        }
                    }
                }

                // Both items are handed to clsUtilities.ReleaseCOMIfNotNull only on this path; the
                // shallow-mode return and any exception thrown above skip this step. Setting the
                // parameters to null affects only this method's copies.
                clsUtilities.ReleaseCOMIfNotNull(rdoSourceItem);
                clsUtilities.ReleaseCOMIfNotNull(rdoTargetItem);
                rdoSourceItem = null;
                rdoTargetItem = null;

                SiAuto.Main.LogDebug(String.Format("Are the items unequal?: {0}", bolRet));
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CompareDetailsOfItems");
            }

            return bolRet;
        }

        /// <summary>
        /// Sets bolFlag to true before it touches the items, so whenever it returns normally the
        /// result is true. An exception from GetHashContact propagates out through
        /// CompareDetailsOfItems. The else branch sets the caller's bolRet to true when either item
        /// is not a contact.
        /// </summary>
        private bool Prepare_GetHashContact(Redemption.RDOMail rdoSourceItem, Redemption.RDOMail rdoTargetItem, ref bool bolRet, ref string strSourceHash, ref string strTargetHash)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "Prepare_GetHashContact");
            bool bolFlag;

            try
            {
                bolFlag = true;
                Redemption.RDOContactItem mySourceRDOContactItem = null;
                Redemption.RDOContactItem myTargetRDOContactItem = null;
                if (rdoSourceItem is Redemption.RDOContactItem)
                {
                    mySourceRDOContactItem = (Redemption.RDOContactItem)rdoSourceItem;
                }
                if (rdoTargetItem is Redemption.RDOContactItem)
                {
                    myTargetRDOContactItem = (Redemption.RDOContactItem)rdoTargetItem;
                }
                if (mySourceRDOContactItem != null && myTargetRDOContactItem != null)
                {
                    strSourceHash = GetHashContact(mySourceRDOContactItem);
                    strTargetHash = GetHashContact(myTargetRDOContactItem);
                }
                else
                {
                    bolRet = true;
                }
                mySourceRDOContactItem = null;
                myTargetRDOContactItem = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "Prepare_GetHashContact");
            }

            return bolFlag;
        }

        /// <summary>
        /// Builds the note's comparison string from a fixed list of properties, with the body
        /// passed through clsUtilities.RemoveCRLFFromStringAtEnd before it is appended. Both sides
        /// of one comparison go through this same method, so the order of the appends only needs to
        /// stay the same for both.
        /// </summary>
        private string GetHashNote(Redemption.RDONoteItem rdoNoteItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashNote");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoNoteItem.Subject });
            string retValue = String.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();
                // Values are appended one after another with no separator; StringBuilder writes a
                // bool as True or False and a number in its default text form.
                sb.Append(rdoNoteItem.AutoForwarded);
                string tmpBody = rdoNoteItem.Body;
                tmpBody = clsUtilities.RemoveCRLFFromStringAtEnd(tmpBody);
                sb.Append(tmpBody);
                sb.Append(rdoNoteItem.Categories);
                sb.Append(rdoNoteItem.Color);
                sb.Append(rdoNoteItem.Companies);
                sb.Append(rdoNoteItem.Height);
                sb.Append(rdoNoteItem.Importance);
                sb.Append(rdoNoteItem.Left);
                sb.Append(rdoNoteItem.Mileage);
                retValue = sb.ToString();
                // TrimAll is applied once to the whole joined string, not to each value.
                retValue = clsUtilities.TrimAll(retValue);

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashNote");
            }

            return retValue;
        }
        /// <summary>
        /// Builds the task's comparison string from the body, work and billing fields, people,
        /// dates, status, subject and reminder time. Date values are turned into text with ToString
        /// under the current culture, which is the same for both sides within one run.
        /// </summary>
        private string GetHashTask(Redemption.RDOTaskItem rdoTaskItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashTask");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoTaskItem.Subject });
            string retValue = String.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();
                string tmpBody = rdoTaskItem.Body;
                tmpBody = clsUtilities.RemoveCRLFFromStringAtEnd(tmpBody);
                sb.Append(tmpBody);
                sb.Append(rdoTaskItem.ActualWork);
                sb.Append(rdoTaskItem.BillingInformation);
                sb.Append(rdoTaskItem.CardData);
                sb.Append(rdoTaskItem.Categories);
                sb.Append(rdoTaskItem.Companies);
                sb.Append(rdoTaskItem.Complete);
                sb.Append(rdoTaskItem.ContactNames);
                sb.Append(rdoTaskItem.DateCompleted.ToString());
                sb.Append(rdoTaskItem.DelegationState.ToString());
                sb.Append(rdoTaskItem.Delegator);
                sb.Append(rdoTaskItem.DueDate.ToString());
                sb.Append(rdoTaskItem.Importance);
                sb.Append(rdoTaskItem.Mileage);
                sb.Append(rdoTaskItem.NoAging);
                sb.Append(rdoTaskItem.PercentComplete);
                sb.Append(rdoTaskItem.Role);
                sb.Append(rdoTaskItem.Sensitivity);
                sb.Append(rdoTaskItem.StartDate.ToString());
                sb.Append(rdoTaskItem.Status);
                sb.Append(rdoTaskItem.Subject);
                sb.Append(rdoTaskItem.TeamTask);
                sb.Append(rdoTaskItem.TotalWork);
                sb.Append(rdoTaskItem.UnRead);
                sb.Append(rdoTaskItem.ReminderTime.ToString());
                retValue = sb.ToString();
                retValue = clsUtilities.TrimAll(retValue);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashTask");
            }

            return retValue;
        }
        /// <summary>
        /// Uses the same scheme for journal entries: the body, then billing, categories, contacts,
        /// duration, start and end times, flags, subject and read state.
        /// </summary>
        private string GetHashJournal(Redemption.RDOJournalItem rdoJournalItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashJournal");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoJournalItem.Subject });
            string retValue = String.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();
                string tmpBody = rdoJournalItem.Body;
                tmpBody = clsUtilities.RemoveCRLFFromStringAtEnd(tmpBody);
                sb.Append(tmpBody);
                sb.Append(rdoJournalItem.BillingInformation);
                sb.Append(rdoJournalItem.Categories);
                sb.Append(rdoJournalItem.ContactNames);
                sb.Append(rdoJournalItem.Duration);
                sb.Append(rdoJournalItem.End.ToString());
                sb.Append(rdoJournalItem.Importance);
                sb.Append(rdoJournalItem.Mileage);
                sb.Append(rdoJournalItem.NoAging);
                sb.Append(rdoJournalItem.Sensitivity);
                sb.Append(rdoJournalItem.Start.ToString());
                sb.Append(rdoJournalItem.Subject);
                sb.Append(rdoJournalItem.UnRead);
                retValue = sb.ToString();
                retValue = clsUtilities.TrimAll(retValue);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashJournal");
            }

            return retValue;
        }
        /// <summary>
        /// Prefers the RTF body. If reading it throws, the method falls back to the plain body,
        /// passes it through RemoveCRLFFromStringAtEnd, and then strips six link prefixes with
        /// RemoveMailtoOrHTTPFromString. The fallback is chosen per item, so if one side's RTF read
        /// fails and the other's succeeds, the two strings are built from different forms of the
        /// body.
        /// </summary>
        private string GetHashMail(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashMail");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoMailItem.Subject });
            string retValue = String.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();
                string strBody = "";

                try
                {
                    strBody = rdoMailItem.RTFBody;
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogError("Error during getting RTF-Body");
                    SiAuto.Main.LogException(ex);

                    string tmpBody = rdoMailItem.Body;
                    tmpBody = clsUtilities.RemoveCRLFFromStringAtEnd(tmpBody);
                    // Each prefix is removed by its own call, in this fixed order, so every call
                    // sees the result of the ones before it.
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<mailto:");
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<http:");
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<https:");
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<javascript:");
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<blocked:");
                    tmpBody = RemoveMailtoOrHTTPFromString(tmpBody, "<file:");
                    strBody = tmpBody;
                }

                // The body text goes first, followed by the address, flag, date and subject
                // fields; an empty body leaves the string starting with the BCC value.
                sb.Append(strBody);
                sb.Append(rdoMailItem.BCC);
                sb.Append(rdoMailItem.Categories);
                sb.Append(rdoMailItem.ExpiryTime.ToString());
                sb.Append(rdoMailItem.FlagStatus);
                // The due date comes from a named-property read, which yields an empty string when
                // the property is absent or unreadable.
                sb.Append(GetItemDueDate(rdoMailItem));
                sb.Append(rdoMailItem.Importance);
                sb.Append(rdoMailItem.Mileage);
                sb.Append(rdoMailItem.NoAging);
                sb.Append(rdoMailItem.ReceivedTime.ToString());
                sb.Append(rdoMailItem.SenderName);
                sb.Append(rdoMailItem.Sensitivity);
                sb.Append(rdoMailItem.SentOn.ToString());
                sb.Append(rdoMailItem.Subject);
                sb.Append(rdoMailItem.To);
                try
                {
                    // The field held in objLastVerbExecuted is read in its own try, so a failed
                    // read only logs a debug message and the rest of the string is kept; a null
                    // value appends nothing.
                    object objLastVerbExecuted = rdoMailItem.Fields[276889603L];
                    if (objLastVerbExecuted != null)
                    {
                        sb.Append(objLastVerbExecuted.ToString());
                    }
                }
                catch
                {
                    SiAuto.Main.LogDebug("Error during getting Last_Verb_Executed");
                }
                retValue = sb.ToString();
                retValue = clsUtilities.TrimAll(retValue);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashMail");
            }

            return retValue;
        }

        /// <summary>
        /// Wraps GetValueFromNamedProperty with a fixed DASL name and adds tracing; GetHashMail
        /// uses it, and any read failure comes back as an empty string.
        /// </summary>
        private string GetItemDueDate(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetItemDueDate");
            string retValue = String.Empty;
            try
            {
                retValue = GetValueFromNamedProperty(rdoMailItem, "http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81050040");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetItemDueDate");
            }

            return retValue;
        }
        /// <summary>
        /// Same pattern as GetItemDueDate, with a different DASL name in the same id-based property
        /// set.
        /// </summary>
        private string GetItemStartDate(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetItemStartDate");
            string retValue = String.Empty;

            try
            {
                retValue = GetValueFromNamedProperty(rdoMailItem, "http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81040040");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetItemStartDate");
            }

            return retValue;
        }
        /// <summary>
        /// Same pattern, using a DASL name in the urn:schemas:httpmail namespace instead of an
        /// id-based one.
        /// </summary>
        private string GetItemFlagRequest(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetItemFlagRequest");
            string retValue = String.Empty;

            try
            {
                retValue = GetValueFromNamedProperty(rdoMailItem, "urn:schemas:httpmail:messageflag");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetItemFlagRequest");
            }

            return retValue;
        }
        /// <summary>
        /// Same pattern, with its own id-based DASL name in a different property set.
        /// </summary>
        private string GetItemReminderSet(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetItemReminderSet");
            string retValue = String.Empty;

            try
            {
                retValue = GetValueFromNamedProperty(rdoMailItem, "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8503000B");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetItemReminderSet");
            }

            return retValue;
        }
        /// <summary>
        /// Same pattern, using a name in the urn:schemas:calendar namespace.
        /// </summary>
        private string GetItemReminderTime(Redemption.RDOMail rdoMailItem)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetItemReminderTime");
            string retValue = String.Empty;
            try
            {
                retValue = GetValueFromNamedProperty(rdoMailItem, "urn:schemas:calendar:remindernexttime");
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetItemReminderTime");
            }

            return retValue;
        }
        /// <summary>
        /// Reads a property by its DASL name through Fields and returns the value's ToString text.
        /// Any failure is caught and returns an empty string, including a missing property or a
        /// null value (calling ToString on null throws). As a result, absent and empty properties
        /// compare equal.
        /// </summary>
        private string GetValueFromNamedProperty(Redemption.RDOMail myItem, string strDASL)
        {
            string result = "";

            try
            {
                result = myItem.Fields[strDASL].ToString();
            }
            catch
            {
                SiAuto.Main.LogDebug("Field Value set");
            }

            return result;
        }
        /// <summary>
        /// Builds the appointment's comparison string from the body, attendees, reminder, response
        /// and timing fields, and then, unless told not to, the recurrence pattern.
        /// CompareDetailsOfItems passes false for bolNoPattern; GetPatternExceptions passes true
        /// for exception occurrences.
        /// </summary>
        private string GetHashAppointment(Redemption.RDOAppointmentItem rdoAppointment, bool bolNoPattern)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashAppointment");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoAppointment.Subject });
            string retValue = String.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();
                string tmpBody = rdoAppointment.Body;
                tmpBody = clsUtilities.RemoveCRLFFromStringAtEnd(tmpBody);
                sb.Append(tmpBody);
                // Boolean, enum and number properties are appended in their default text forms;
                // the dates use ToString so the format matches on both sides.
                sb.Append(rdoAppointment.AllDayEvent);
                sb.Append(rdoAppointment.BillingInformation);
                sb.Append(rdoAppointment.BusyStatus);
                sb.Append(rdoAppointment.Categories);
                sb.Append(rdoAppointment.Companies);
                sb.Append(rdoAppointment.Duration);
                sb.Append(rdoAppointment.End.ToString());
                sb.Append(rdoAppointment.Importance);
                sb.Append(rdoAppointment.Location);
                sb.Append(rdoAppointment.MeetingStatus);
                sb.Append(rdoAppointment.Mileage);
                sb.Append(rdoAppointment.NoAging);
                sb.Append(rdoAppointment.OptionalAttendees);
                sb.Append(rdoAppointment.ReminderMinutesBeforeStart);
                sb.Append(rdoAppointment.ReminderPlaySound);
                sb.Append(rdoAppointment.ReminderSet);
                sb.Append(rdoAppointment.ReminderSoundFile);
                sb.Append(rdoAppointment.ReminderTime.ToString());
                sb.Append(rdoAppointment.ReplyTime.ToString());
                sb.Append(rdoAppointment.RequiredAttendees);
                sb.Append(rdoAppointment.Resources);
                sb.Append(rdoAppointment.ResponseRequested);
                sb.Append(rdoAppointment.ResponseStatus);
                sb.Append(rdoAppointment.Sensitivity);
                sb.Append(rdoAppointment.Start.ToString());
                sb.Append(rdoAppointment.Subject);
                // IsRecurring is part of the string even when the pattern is skipped, so a
                // recurring appointment and a single one still differ.
                sb.Append(rdoAppointment.IsRecurring);
                if (!bolNoPattern)
                {
                    sb.Append(GetRecurrencePattern(rdoAppointment));
                }
                retValue = sb.ToString();
                retValue = clsUtilities.TrimAll(retValue);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashAppointment");
            }

            return retValue;
        }

        /// <summary>
        /// Returns an empty string for a non-recurring item or when the pattern cannot be fetched.
        /// Otherwise it appends the day of month, the weekday mask and the description outside the
        /// try, then the remaining pattern fields inside it. If one of those fields throws, the
        /// values before it are kept, the rest are skipped, the error is logged, and the exceptions
        /// list is still read.
        /// </summary>
        private string GetRecurrencePattern(Redemption.RDOAppointmentItem rdoAppointment)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetRecurrencePattern");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { rdoAppointment.Subject });
            string retValue = String.Empty;

            try
            {
                Redemption.RDORecurrencePattern myPattern = null;
                Redemption.RDOExceptions myExceptions = null;

                StringBuilder sb = new StringBuilder();

                if (rdoAppointment.IsRecurring)
                {
                    myPattern = TryToGetRecurrencePattern(rdoAppointment);

                    if (myPattern != null)
                    {
                        sb.Append(myPattern.DayOfMonth);
                        sb.Append(myPattern.DayOfWeekMask);
                        // The description read has its own guard in GetPatternDescription, so a
                        // pattern whose description cannot be read adds an empty string.
                        sb.Append(GetPatternDescription(myPattern));
                        try
                        {
                            sb.Append(myPattern.Duration);
                            sb.Append(myPattern.EndTime.ToString());
                            sb.Append(myPattern.Instance);
                            sb.Append(myPattern.Interval);
                            sb.Append(myPattern.MonthOfYear);
                            sb.Append(myPattern.NoEndDate);
                            sb.Append(myPattern.Occurrences);
                            sb.Append(myPattern.PatternEndDate.ToString());
                            sb.Append(myPattern.PatternStartDate.ToString());
                            sb.Append(myPattern.REgenerate);
                            sb.Append(myPattern.StartTime.ToString());
                        }
                        catch (Exception ex)
                        {
                            SiAuto.Main.LogError("Error in GetRecurrencePattern");
                            SiAuto.Main.LogException(ex);
                        }

                        // Reading Exceptions is outside the inner try, so a failure here
                        // propagates to the caller.
                        myExceptions = myPattern.Exceptions;
                        // Exceptions are appended only when there is at least one; with none, the
                        // pattern string ends after the last pattern field.
                        if (myExceptions.Count > 0)
                        {
                            sb.Append(GetPatternExceptions(myExceptions));
                        }

                    }
                }
                // Either reference may still be null here when the item was not recurring or the
                // pattern fetch returned null; both are passed to the helper in either case.
                clsUtilities.ReleaseCOMIfNotNull(myPattern);
                clsUtilities.ReleaseCOMIfNotNull(myExceptions);
                myPattern = null;
                myExceptions = null;
                retValue = sb.ToString();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetRecurrencePattern");
            }

            return retValue;
        }
        /// <summary>
        /// Walks the exception collection with a 1-based index; with Count 3, i takes the values 1,
        /// 2 and 3. For each entry it appends Deleted and OriginalDate and, when the entry has an
        /// item, that item's appointment string without recurrence. retValue is assigned only after
        /// the loop, so an error on any entry discards the whole text and returns an empty string
        /// after logging.
        /// </summary>
        private string GetPatternExceptions(Redemption.RDOExceptions myExceptions)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetPatternExceptions");
            string retValue = String.Empty;

            try
            {
                try
                {
                    StringBuilder retString = new StringBuilder();

                    // Count is read once into count before the loop, so the collection size is not
                    // queried again on each step.
                    for (int count = myExceptions.Count, i = 1; i < count + 1; ++i)
                    {
                        Redemption.RDOException RDOException = myExceptions.Item(i);
                        retString.Append(RDOException.Deleted);
                        retString.Append(RDOException.OriginalDate);
                        Redemption.RDOMail rdoMailItem = RDOException.Item;
                        if (rdoMailItem != null)
                        {
                            // The cast takes the exception's item as an appointment; if it is not
                            // one, the InvalidCastException lands in the catch below and the
                            // method returns an empty string.
                            Redemption.RDOAppointmentItem rdoAppointment = (Redemption.RDOAppointmentItem)rdoMailItem;
                            retString.Append(GetHashAppointment(rdoAppointment, true)); //true argument in order to prevent recurrence of recurrences
                            rdoAppointment = null;
                        }
                        // The item and exception objects for this entry are released after their
                        // values have been appended and before the next index is read.
                        clsUtilities.ReleaseCOMIfNotNull(rdoMailItem);
                        clsUtilities.ReleaseCOMIfNotNull(RDOException);
                        rdoMailItem = null;
                        RDOException = null;
                    }
                    retValue = retString.ToString();
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetPatternExceptions");
            }

            return retValue;
        }
        /// <summary>
        /// Returns the pattern's Description, or an empty string with the exception logged if
        /// reading it throws.
        /// </summary>
        private static string GetPatternDescription(Redemption.RDORecurrencePattern myPattern)
        {
            string retValue = String.Empty;

            try
            {
                retValue = myPattern.Description;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }

            return retValue;
        }
        /// <summary>
        /// Static helper whose null result GetRecurrencePattern treats as no pattern, giving an
        /// empty recurrence string for that appointment.
        /// </summary>
        private static Redemption.RDORecurrencePattern TryToGetRecurrencePattern(Redemption.RDOAppointmentItem rdoAppointment)
        {
            Redemption.RDORecurrencePattern retValue = null;

            // retValue is null if it throws an exception
            try
            {
                retValue = rdoAppointment.GetRecurrencePattern();
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }

            return retValue;
        }

    }
}
