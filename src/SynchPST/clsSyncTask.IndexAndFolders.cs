/*
 * Reads Outlook items from Redemption MAPI tables and turns each row into a clsMessage entry in a
 * dictionary, keyed by text built from the item's fields. GetColumnNames picks the column list for
 * a folder type, and GetRowsFromMapiTable applies it with TryToSetColumnNames and collects the
 * rows in batches. The BuildIndexMail, BuildIndexContact and BuildIndexJournal methods then read
 * those rows by fixed column positions, so the column order and the indexes must stay in step.
 * Other helpers report progress, find or create a folder by a backslash path in a store, map
 * Outlook item types to Redemption folder kinds, and list folders that were recorded earlier but
 * are no longer present. The shared bolCancel and bolError flags and the folder counters used for
 * the end-time estimate tie these steps together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using Redemption;
using System.Windows.Forms;

namespace SynchPST
{
    /// <summary>
    /// database class of SyncTask
    /// </summary>
    public partial class clsSyncTask : XPObject
    {
        #region PROGRESS

        #region Indexierung


        /// <summary>
        ///  Converts the result of a Redemption MAPI table query with 6 columns to an index.
        /// </summary>
        /// <param name="myMessages">in the success index</param>
        /// <param name="myRow">in 'asziger' columns</param>
        /// <param name="strFolderStoreId">in Outlook Store ID</param>
        private void BuildIndexJournal(Dictionary<string, clsMessage> myMessages, object[] myRow, string strFolderStoreId)
        {
            // Expects a row laid out by the journal column list in GetColumnNames: Subject at 0,
            // Start at 1, EntryId at 2, LastModificationTime at 3, Categories at 4 and Sensitivity
            // at 5. The key is the subject, the separator, then the start time. Carriage returns
            // and line feeds in the key are turned into spaces. Only the first row with a given
            // key is stored in myMessages.
            SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexJournal");
            try
            {
                string strIndexKey = string.Empty;
                int intSensitivity = 0;
                string strCategories = string.Empty;

                // Subject
                object objSubject = myRow[0];
                // A missing or marker-valued subject becomes a single space, so the key never
                // starts directly with the separator.
                if (NotEmpyAndNotError(objSubject)) strIndexKey = objSubject.ToString();
                else strIndexKey = " ";
                // The separator keeps the subject and the time apart, so a subject ending in
                // digits cannot run into the time text and match another item's key.
                strIndexKey = string.Format("{0}{1}", strIndexKey, cstrTrennerEinzeln);

                // Begin
                object objBegin = myRow[1];
                DateTime datStart = new DateTime(1900, 1, 1);
                if (NotEmpyAndNotError(objBegin))
                {
                    datStart = clsUtilities.CheckIsDate(objBegin);
                    // DateTime.ToString() uses the current culture, so the same item gives a
                    // different key under a different regional format, and keys built under one
                    // culture won't match keys built under another.
                    string strStart = datStart.ToString();
                    strIndexKey += strStart;
                }
                else strIndexKey += " "; // empty field

                // remove new lines
                strIndexKey = ReplaceNewLines(strIndexKey);

                object objSensitivity = myRow[5];
                // When the text doesn't parse as an integer, TryParse leaves intSensitivity at 0,
                // the same value a missing column gives.
                if (NotEmpyAndNotError(objSensitivity)) int.TryParse(objSensitivity.ToString(), out intSensitivity);

                // Categories
                if (myRow[4].ToString() != "-2147221233")
                {
                    // Skipped when the column holds the marker value -2147221233. Otherwise the
                    // category array at index 4 is joined into strCategories as "A;B".
                    GetCategoriesOfRow(myRow, ref strCategories, 4);
                }

                // EntryId
                clsMessage myMessage = new clsMessage();
                myMessage.Subject = strIndexKey;
                // Column 2 holds the EntryId. HrArrayToString turns it into a string so it can be
                // stored on the message.
                myMessage.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[2]);
                // CheckIsDate turns the raw column value into a DateTime. A year of 1900 is taken
                // as "could not be read" a few lines below.
                myMessage.LastModificationTime = clsUtilities.CheckIsDate(myRow[3]);

                myMessage.StoreId = strFolderStoreId;

                myMessage.Sensitivity = intSensitivity;
                myMessage.Categories = strCategories;

                myMessage.FolderType = clsGlobal.wisFolderType.JournalFolder;

                //  workaround if LastModificationTime cannot be read from PST (=Year 1900)
                if (myMessage.LastModificationTime.Year == 1900)
                    myMessage.LastModificationTime = GetLastModificationTimeBackup();

                // Items with the same key collide, for example two entries with equal subject and
                // start time. The first one is kept and later ones are only logged, so the index
                // holds one entry per key.
                if (!myMessages.ContainsKey(strIndexKey))
                {
                    SiAuto.Main.LogDebug(string.Format("Adding Journal item: '{0}'", strIndexKey));

                    myMessages.Add(strIndexKey, myMessage);
                }
                else
                {
                    SiAuto.Main.LogDebug(string.Format("Journal item with doubled subject: '{0}'", strIndexKey));
                }
                myMessage = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexJournal");
            }
        } // BuildIndexJournal

        /// <summary>
        /// Builds the index entry for a mail row laid out by the mail column list in
        /// GetColumnNames: Subject 0, SentOn 1, EntryId 2, LastModificationTime 3,
        /// SenderEmailAddress 4, CreationTime 5, To 6, Categories 7, UnRead 8, Sensitivity 9. The
        /// key joins subject, sent time, sender and recipients with the separator, so two mails
        /// collide only when all four texts match. Unlike the journal builder, line breaks are not
        /// replaced here.
        /// </summary>
        private void BuildIndexMail(Dictionary<string, clsMessage> myMessages, object[] myRow, string strFolderStoreId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexMail");
            try
            {
                string strIndexKey = string.Empty;
                int intSensitivity = 0;
                string strCategories = string.Empty;

                // Subject
                object objSubject = myRow[0];
                // An empty subject leaves the key empty here instead of a space, so such keys
                // begin with the separator.
                if (NotEmpyAndNotError(objSubject))
                    strIndexKey = objSubject.ToString();

                strIndexKey = string.Format("{0}{1}", strIndexKey, cstrTrennerEinzeln);

                // SentOn
                object objSentOn = myRow[1];

                DateTime datSentOn = new DateTime(1900, 1, 1);
                if (NotEmpyAndNotError(objSentOn))
                {
                    datSentOn = clsUtilities.CheckIsDate(objSentOn);
                    string strSentOn = datSentOn.ToString();
                    strIndexKey += strSentOn;
                }
                else strIndexKey += " ";

                // Each part is followed by the separator, giving subject, separator, sent time,
                // separator, sender, separator, recipients.
                strIndexKey = string.Format("{0}{1}", strIndexKey, cstrTrennerEinzeln);

                // Sender
                object objSender = myRow[4];
                if (NotEmpyAndNotError(objSender))
                {
                    string strSender = objSender.ToString();
                    strIndexKey = string.Format("{0}{1}", strIndexKey, strSender);
                }
                else strIndexKey += " ";

                strIndexKey = string.Format("{0}{1}", strIndexKey, cstrTrennerEinzeln);

                // To
                object objTo = myRow[6];
                if (NotEmpyAndNotError(objTo))
                {
                    string strTo = objTo.ToString();
                    strIndexKey = string.Format("{0}{1}", strIndexKey, strTo);
                }
                else strIndexKey += " ";

                // ADD MCreationTime
                object objCreationTime = myRow[5];
                // CreationTime is stored on the message but is not part of the key. A missing
                // value stays at the 1900 default.
                DateTime datCreationTime = new DateTime(1900, 1, 1);
                if (NotEmpyAndNotError(objCreationTime))
                    datCreationTime = clsUtilities.CheckIsDate(objCreationTime);

                object objSensitivity = myRow[9];
                if (NotEmpyAndNotError(objSensitivity)) int.TryParse(objSensitivity.ToString(), out intSensitivity);

                // Categories
                if (myRow[7].ToString() != "-2147221233")
                {
                    GetCategoriesOfRow(myRow, ref strCategories, 7);
                }

                // UnRead-1/True-0
                object objUnRead = myRow[8];
                bool bolUnRead = true;
                if (NotEmpyAndNotError(objUnRead))
                {
                    // Only bit 0 of UnRead is read, and it is inverted: raw 1 gives Unread false,
                    // raw 0 gives Unread true. A missing value keeps true. The unboxing cast needs
                    // the column to hold a boxed Int32.
                    int intUnRead = 1 & (int)objUnRead;
                    bolUnRead = Convert.ToBoolean(intUnRead);
                    bolUnRead = !bolUnRead;
                }

                clsMessage myMessage = new clsMessage();
                myMessage.Subject = strIndexKey;
                myMessage.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[2]);
                // Unlike CreationTime, LastModificationTime is converted without a marker check
                // first. The year-1900 test below is the only guard.
                myMessage.LastModificationTime = clsUtilities.CheckIsDate(myRow[3]);
                myMessage.CreationTime = datCreationTime;
                myMessage.Unread = bolUnRead;
                myMessage.StoreId = strFolderStoreId;

                myMessage.Sensitivity = intSensitivity;
                myMessage.Categories = strCategories;

                myMessage.FolderType = clsGlobal.wisFolderType.MailFolder;

                //  workaround if LastModificationTime cannot be read from PST (=Year 1900)
                if (myMessage.LastModificationTime.Year == 1900)
                    myMessage.LastModificationTime = GetLastModificationTimeBackup();

                // Mails with identical subject, sent time, sender and recipients collide. Only the
                // first is indexed and the rest are logged as doubled.
                if (!myMessages.ContainsKey(strIndexKey))
                {
                    SiAuto.Main.LogDebug(string.Format("Adding Email: '{0}'", strIndexKey));

                    myMessages.Add(strIndexKey, myMessage);
                }
                else
                {
                    SiAuto.Main.LogDebug(string.Format("Email with doubled subject: '{0}'", strIndexKey));
                }
                myMessage = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexMail");
            }
        } // BuildIndexMail

        /// <summary>
        /// Index des Suchergebnisses aufbauen - Kontakte
        /// </summary>
        /// <param name="myMessages"></param>
        /// <param name="myRow">Struktur aus Redemption</param>
        /// <param name="strFolderStoreId"></param>
        private void BuildIndexContact(Dictionary<string, clsMessage> myMessages, object[] myRow, string strFolderStoreId)
        {
            // Reads a row laid out by the contact column list: Subject 0, FirstName 1, LastName 2,
            // CompanyName 3, EntryId 4, LastModificationTime 5, Sensitivity 6, Categories 7,
            // MessageClass 8, MiddleName 9. The key is last name, given name, middle name and
            // company joined by spaces. It falls back to the subject when all of those are empty,
            // and distribution lists get a "_DistList" suffix.
            SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexContact");
            try
            {
                string strIndexKey = string.Empty;
                int intSensitivity = 0;
                string strCategories = string.Empty;
                string strMessageClass = string.Empty;

                // LastName
                object objLastName = myRow[2];
                if (NotEmpyAndNotError(objLastName)) strIndexKey = objLastName.ToString();

                object objGivenname = myRow[1];
                if (NotEmpyAndNotError(objGivenname))
                {
                    // Each present part is added after one space. If the last name is missing, the
                    // key starts with a space: last "" and first "F" gives " F", which the Trim
                    // below turns into "F".
                    strIndexKey = string.Format("{0} {1}", strIndexKey, objGivenname);
                }

                object objMiddleName = myRow[9];
                if (NotEmpyAndNotError(objMiddleName))
                {
                    strIndexKey = string.Format("{0} {1}", strIndexKey, objMiddleName);
                }

                object objCompanyName = myRow[3];
                if (NotEmpyAndNotError(objCompanyName))
                {
                    strIndexKey = string.Format("{0} {1}", strIndexKey, objCompanyName);
                }

                // Trimming removes the leading space that a missing last name leaves, so the empty
                // check below sees a truly empty key.
                strIndexKey = strIndexKey.Trim();
                // A contact with no name and no company is keyed by its trimmed subject. If that
                // is missing too, the key is a single space, so all such contacts share one key
                // and only the first is kept.
                if (strIndexKey == string.Empty)
                {
                    object objSubject = myRow[0];
                    if (NotEmpyAndNotError(objSubject))
                    {
                        strIndexKey = objSubject.ToString();
                        strIndexKey = strIndexKey.Trim();
                    }
                    else
                    {
                        strIndexKey = " ";
                    }
                }

                object objSensitivity = myRow[6];
                if (NotEmpyAndNotError(objSensitivity)) 
                    int.TryParse(objSensitivity.ToString(), out intSensitivity);

                // Categories
                if (myRow[7].ToString() != "-2147221233")
                {
                    GetCategoriesOfRow(myRow, ref strCategories, 7);
                }

                // The message class is cut to its first two dot-separated parts before it is
                // stored, and it also decides the distribution-list suffix. A class with no dot is
                // stored whole and never gets the suffix.
                if (myRow[8].ToString() != "-2147221233")
                {
                    strMessageClass = myRow[8].ToString();
                    int pos = strMessageClass.IndexOf(".");
                    if (pos >= 0)
                    {
                        // Looks for a second '.'. When one is found, the class is cut to end just
                        // before it, so "IPM.Contact.X" becomes "IPM.Contact". A class with a
                        // single dot is kept whole.
                        pos = strMessageClass.IndexOf(".", pos + 1);
                        if (pos >= 0)
                        {
                            strMessageClass = strMessageClass.Substring(0, pos);
                        }

                        // Adding "_DistList" gives a distribution list and a contact with the same
                        // name different keys, so both can be indexed.
                        if (strMessageClass.StartsWith("IPM.DistList"))
                        {
                            strIndexKey = string.Format("{0}_DistList", strIndexKey);
                        }
                    }
                }

                // EntryId
                clsMessage myMessage = new clsMessage();
                myMessage.Subject = strIndexKey;
                // For contacts the EntryId sits at index 4 and LastModificationTime at 5, not at 2
                // and 3 as in the mail and journal rows.
                myMessage.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[4]);
                myMessage.LastModificationTime = clsUtilities.CheckIsDate(myRow[5]);
                myMessage.StoreId = strFolderStoreId;

                myMessage.Sensitivity = intSensitivity;
                myMessage.Categories = strCategories;
                myMessage.MessageClass = strMessageClass;

                myMessage.FolderType = clsGlobal.wisFolderType.ContactFolder;

                //  workaround if LastModificationTime cannot be read from PST (=Year 1900)
                if (myMessage.LastModificationTime.Year == 1900)
                    myMessage.LastModificationTime = GetLastModificationTimeBackup();

                // Contacts with the same name parts (or the same subject fallback) and the same
                // list/contact kind collide. The later one is logged and dropped.
                if (!myMessages.ContainsKey(strIndexKey))
                {
                    SiAuto.Main.LogDebug(string.Format("Adding contact: '{0}'", strIndexKey));

                    myMessages.Add(strIndexKey, myMessage);
                }
                else
                {
                    SiAuto.Main.LogDebug(string.Format("Contact with doubled subject: '{0}'", strIndexKey));
                }
                myMessage = null;
            }
            finally
            {
               SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexContact");
            }
        } // BuildIndexContact


        #endregion // Index



        /// <summary>
        /// Casts the given column to object[] and appends each element followed by ';', then cuts
        /// the final ';'. For example ["A","B"] gives "A;B;" and then "A;B". An empty array leaves
        /// strCategories as it was. Because the text is appended, callers pass an empty string to
        /// get only this row's categories.
        /// </summary>
        private static void GetCategoriesOfRow(object[] myRow, ref string strCategories, int intArrayNumber)
        {
            object[] CategoryArray = (object[])myRow[intArrayNumber];
            if (CategoryArray.Length > 0)
            {
                for (int i = 0; i < CategoryArray.Length; i++)
                {
                    strCategories = string.Format("{0}{1};", strCategories, CategoryArray[i]);
                }
                // Runs only when at least one element was added, so the string always has a
                // trailing ';' to remove here.
                strCategories = strCategories.Substring(0, strCategories.Length - 1);
            }
        }

        /// <summary>
        /// Remove Linebreaks of strings.
        /// </summary>
        /// <param name="strField"></param>
        /// <returns>Label</returns>
        private static string ReplaceNewLines(string strField)
        {
            // Each character is replaced separately, so a "\r\n" pair turns into two spaces, not
            // one.
            strField = strField.Replace('\n', Convert.ToChar(" "));
            strField = strField.Replace('\r', Convert.ToChar(" "));

            return strField;
        }


        /// <summary>
        /// removes mailto: from a string
        /// </summary>
        /// <param name="strInput">string</param>
        /// <param name="cstrMailTo">search string</param>
        /// <returns>string</returns>
        private static string RemoveMailtoOrHTTPFromString(string strInput, string cstrMailTo)
        {
            // Cuts each occurrence of cstrMailTo together with the character before it and
            // everything up to and including the next '>'. Example with cstrMailTo "mailto:": "Hi
            // <mailto:a@b>x" has a match at 4 and '>' at 14, and gives "Hi " + "x" = "Hi x". Null
            // or empty input returns an empty string. A match at index 0 ends the loop and stays
            // in the result.
            SiAuto.Main.EnterMethod(Level.Debug, "RemoveMailToFromString");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", strInput);

            string strResult = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(strInput))
                {
                    string strInputComp = strInput;

                    if (!string.IsNullOrEmpty(strInputComp))
                    {
                        // The search is case-sensitive and uses the current culture, because it is
                        // IndexOf(string) with no comparison argument.
                        int intMailToPos = strInput.IndexOf(cstrMailTo);
                        int intZaehlerSchleifenneustart = 0;

                        // The counter caps the loop at 1000 rounds, whatever the input, and the
                        // state after the last round is returned.
                        while (intMailToPos > 0 && intZaehlerSchleifenneustart < 1000)
                        {
                            intZaehlerSchleifenneustart++;

                            int intMailToPosNew = 0;
                            int intKlammerPos = strInput.IndexOf(">", intMailToPos);
                            if (intKlammerPos > 0)
                            {
                                string strPart1 = string.Empty;
                                string strPart2 = string.Empty;

                                if (intMailToPos > 0)
                                    strPart1 = strInput.Substring(0, intMailToPos - 1);

                                // strPart2 starts after the '>', so the matched text and anything
                                // up to the bracket are removed.
                                if (strInput.Length != intMailToPos + 1)
                                    strPart2 = strInput.Substring(intKlammerPos + 1);

                                strInput = strPart1 + strPart2;
                            }
                            else
                                intMailToPosNew = intMailToPos + 1;

                            // After a removal intMailToPosNew stays 0, so the next search restarts
                            // at the beginning of the shortened string. When no '>' follows a
                            // match, the search moves on one character past it.
                            if (intMailToPosNew == -1)
                            {
                                intMailToPos = strInput.IndexOf(cstrMailTo);
                            }
                            else
                            {
                                intMailToPos = strInput.IndexOf(cstrMailTo, intMailToPosNew);
                            }
                        }

                        // Reaching the cap is only logged, together with the unchanged input held
                        // in strInputComp.
                        if (intZaehlerSchleifenneustart >= 1000)
                        {
                            SiAuto.Main.LogDebug(string.Format("Problem with {0} in Body: {1}", cstrMailTo, strInputComp));
                        }
                    }
                    strResult = strInput;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "RemoveMailToFromString");
            }
            return strResult;
        }

        /// <summary>
        /// Logs the 1900 case and returns a fixed 1900 default. The builders therefore replace an
        /// unreadable time with this same default, and the call mainly adds the log entry.
        /// </summary>
        private DateTime GetLastModificationTimeBackup()
        {
            SiAuto.Main.LogDebug("Year of LastModificationTime is 1900");
               
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// returns true if objInput neither contains '-2147221233' nor is empty
        /// </summary>
        /// <param name="objInput"></param>
        /// <returns></returns>
        private bool NotEmpyAndNotError(object objInput)
        {
            // Returns false when the value's text is the marker -2147221233 or is empty, and true
            // otherwise. Whitespace-only text counts as not empty.
            bool bolResult = false;

            if (objInput.ToString() != "-2147221233")
            {
                if (objInput.ToString() != string.Empty)
                {
                    bolResult = true;
                }
            }
            return bolResult;
        }

        /// <summary>
        /// Convert a MAPI table into in the get rows (get the Outlets type has no effect. )
        /// </summary>
        /// <param name="bolSourceSide">bool: Source or target side</param>
        /// <param name="myItems">Outlook items</param>
        /// <param name="strColumns">the columns that are returned by Table are listed separated by commas.</param>
        /// <param name="RowsGlobal">Result</param>
        /// <param name="myFolder">Redemption Folder</param>
        private void GetRowsFromMapiTable(bool bolSourceSide, RDOItems myItems, string strColumns, List<object> RowsGlobal, RDOFolder myFolder)
        {
            // Assigns the column list, then reads the table in batches of 25 rows by moving to
            // each start position and calling GetRows. Every row is appended to RowsGlobal, which
            // is never cleared here, so the caller's list keeps its earlier contents. A cancel is
            // checked between batches, so it stops reading after the current batch.
            SiAuto.Main.EnterMethod(Level.Debug, "GetRowsFromMapiTable");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", strColumns);
            MAPITable myMAPITable = null;
            try
            {
                myMAPITable = myItems.MAPITable;
                TryToSetColumnNames(strColumns, myMAPITable);

                // bolCancel may already have been set by TryToSetColumnNames when the column list
                // was rejected. In that case no rows are read and RowsGlobal stays unchanged.
                if (!bolCancel) // no error
                {
                    myMAPITable.GoToFirst();
                    int intRows = myMAPITable.RowCount;
                    ShowIndexingProgress(bolSourceSide, myFolder, intRows);

                    object[] objRows;

                    int intStart = 0;
                    // Batch size. With 60 rows the loop reads 25 rows at start 0, 25 at start 25,
                    // and then 10 at start 50, because intStep shrinks to the remaining count.
                    int intStep = 25;
                    int intCounter = intRows;

                    int intReceived = 0;

                    while (intCounter > 0 && !bolCancel)
                    {
                        // for last part
                        if (intStep > intCounter)
                        {
                            intStep = intCounter;
                        }

                        // Moving explicitly to intStart before each GetRows makes every batch
                        // begin at a known row, no matter where the previous read left the cursor.
                        myMAPITable.GoTo(intStart);
                        objRows = (object[])myMAPITable.GetRows(intStep);
                        intReceived = objRows.Length;
                        for (int intCounterRow = 0; intCounterRow < objRows.Length; intCounterRow++)
                        {
                            RowsGlobal.Add(objRows[intCounterRow]);
                        }
                        int intRowsGlobal = RowsGlobal.Count; // will always be a multiple of 25, because last row of table is returned when table end is reach (see Redemption)

                        // The whole list count is passed, and ShowProgress only redraws on
                        // multiples of 100 or the final count. With 60 rows, only the last batch
                        // (count 60) shows on screen.
                        ShowProgress(intRows, ProgressType.Index, intRowsGlobal);
                        // intStart always advances by 25. Only the final, shorter batch is
                        // smaller, and after it the loop ends because intCounter reaches 0.
                        intStart += 25;
                        intCounter = intCounter - intStep;
                    }
                    // Lets the Windows Forms message loop handle pending input and repaints once
                    // all batches are read.
                    Application.DoEvents();
                }
            }
            finally
            {
                // Releases the table even when reading was cancelled or failed.
                clsUtilities.ReleaseCOMIfNotNull(myMAPITable);
                myMAPITable = null;
                SiAuto.Main.LeaveMethod(Level.Debug, "GetRowsFromMapiTable");
            }
        } // GetRowsFromMapiTable


        /// <summary>
        /// Progress bar for the indexing of source and target folder.
        /// </summary>
        /// <param name="bolSourceSide">bool: Source or target side</param>
        /// <param name="myFolder">PST folder</param>
        /// <param name="intRows">Number of elements in the folder</param>
        private void ShowIndexingProgress(bool bolSourceSide, RDOFolder myFolder, int intRows)
        {
            // Sets the caption to the folder name for the given side and sets the bar range to
            // 0..intRows+1.
            SiAuto.Main.EnterMethod(Level.Debug, "ShowIndexingProgress");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", bolSourceSide, myFolder.Name, intRows);
            try
            {
                OnProgressCaptionHandler(string.Format(Properties.Resources.IndexOfFolderIsBeingCreated, myFolder.Name), bolSourceSide);
                // Both the displayed total and the bar maximum use intRows + 1, so a folder with 0
                // rows still gets a range of 1.
                OnProgressGesamtHandler(string.Format(Properties.Resources.X0ofXXareProcessed, intRows + 1));
                OnProgressMinHandler(0); 
                OnProgressMaxHandler(intRows + 1); 
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowIndexingProgress");
            }
        }


        /// <summary>
        /// Announcement of progress
        /// </summary>
        /// <param name="bolSourceSide">bool: Source or target side</param>
        /// <param name="strFolderName">Folder name</param>
        /// <param name="intNumber">Counter</param>
        /// <param name="myProgressType">result type of progress field.
        ///                              Action: "Source/Target page is scanned for elements...
        ///                              Index: "is being indexed"
        ///                              Deleting: "is being deleted";s
        ///                              Copy: "is being copied".</param>
        private void ShowActionProgress(bool bolSourceSide, string strFolderName, int intNumber, ProgressType myProgressType)
        {
            // Resets the progress display to 0 of intNumber, with the bar range 0..intNumber.
            SiAuto.Main.EnterMethod(Level.Debug, "ShowActionProgress");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", bolSourceSide, strFolderName, intNumber);
            try
            {
                string strHeader = string.Empty;
                // Only ProgressType.Action builds a caption ("Source" or "Target" plus the folder
                // name). Every other type sends an empty caption to the handler.
                if (myProgressType == ProgressType.Action)
                {
                    string strSide = "Source";
                    if (!bolSourceSide) strSide = "Target";
                    strHeader = string.Format(Properties.Resources.X0FolderX1IsBeingExamined, strSide, strFolderName);
                }

                OnProgressCaptionHandler(strHeader, bolSourceSide);
                OnProgressGesamtHandler(string.Format(Properties.Resources.X0ofXXareExamined, 0, intNumber));
                OnProgressMinHandler(0);
                OnProgressMaxHandler(intNumber);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowActionProgress");
            }
        } // ShowActionProgress


        /// <summary>
        /// Shows "current of total" and refreshes the estimated end time. Values above intRows are
        /// ignored, and updates happen only at multiples of 100 or at the final count, to limit UI
        /// work.
        /// </summary>
        private void ShowProgress(int intRows, ProgressType myProgressType, int intAktuell)
        {
            if (intAktuell <= intRows) // aktuelle muss nicht unbedingt immer kleiner oder gleich intRows
            {
                // For 250 rows, the screen updates at 100, 200 and 250. Counts such as 125 pass
                // through without a redraw.
                if ((intAktuell % 100 == 0) || intAktuell == intRows)// only if the HModulo 100 is calculated for display
                {
                    Application.DoEvents();
                    string strText = Properties.Resources.XXXofXXWereIndexed;
                    if (myProgressType == ProgressType.Deletion)
                    {
                        strText = Properties.Resources.X0ofXXareExamined;
                    }
                    OnProgressGesamtHandler(string.Format(strText, intAktuell, intRows));

                    OnProgressValueHandler(intAktuell);
                    TimeSpan myVergangen = DateTime.Now - datStartFoldersExamined;
                    if (myVergangen.TotalSeconds > 0)
                    {
                        // The end time is estimated from folders, not rows: the rate is folders
                        // examined per second since datStartFoldersExamined. These are fields
                        // shared with the rest of the task.
                        double myStepsSecs = (double)intFoldersExamined / myVergangen.TotalSeconds;
                        //means 1 Sec for step to start
                        double mySeconds = 1;
                        if (myStepsSecs != 0)
                        {
                            // Worked example: 4 folders examined in 20 s gives 0.2 per second.
                            // With 10 folders to examine, (10 - 4) / 0.2 = 30 s remain. When no
                            // folder has been examined yet, the rate is 0 and the estimate falls
                            // back to 1 second.
                            mySeconds = ((intFoldersToExamine - intFoldersExamined) / myStepsSecs);
                        }
                        DateTime myEndTime = DateTime.Now.AddSeconds(mySeconds);
                        OnProgressEndTimeHandler(myEndTime);
                    }
                }
            } // if (intAktuell <= intRows)
        } // ShowProgress 


        /// <summary>
        /// This function is used to determine whether a property repository should be used in a
        /// Message Class is defined should be used.
        /// </summary>
        /// <param name="strColumns">Properties to specify the repository should be used.</param>
        /// <param name="myTable"></param>
        private void TryToSetColumnNames(string strColumns, MAPITable myTable)
        {
            // A list the table rejects is not fatal here. Any exception from setting Columns is
            // logged and turned into the bolCancel and bolError flags, which GetRowsFromMapiTable
            // checks before reading.
            SiAuto.Main.EnterMethod(Level.Debug, "TryToSetColumnNames");
            try
            {
                try
                {
                    myTable.Columns = strColumns;
                }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);

                    // These shared flags outlive this call, so a rejected column list stops the
                    // current read and stays visible to later steps.
                    bolCancel = true;
                    bolError = true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "TryToSetColumnNames");
            }
        }

        /// <summary>
        /// Column names are stored in a mapping table.
        /// </summary>
        /// <param name="myFolderType">Folder Typ</param>
        /// <returns>a comma-separated string with column names</returns>
        private string GetColumnNames(clsGlobal.wisFolderType myFolderType)
        {
            // The position of each name is what the builders read by index. The contact, mail and
            // journal lists match BuildIndexContact, BuildIndexMail and BuildIndexJournal, so
            // reordering or inserting a name shifts every later index.
            SiAuto.Main.EnterMethod(Level.Debug, "GetColumnNames");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", myFolderType);
            string strResult = "";

            try
            {
                switch (myFolderType)
                {
                    case clsGlobal.wisFolderType.ContactFolder:
                        // MiddleName is last (index 9) while the other name parts are at 1..3.
                        // BuildIndexContact reads it from 9.
                        strResult = "Subject,FirstName,LastName,CompanyName,EntryId,LastModificationTime,Sensitivity,Categories,MessageClass,MiddleName";
                        break;
                    case clsGlobal.wisFolderType.MailFolder:
                        strResult = "Subject,SentOn,EntryId,LastModificationTime,SenderEmailAddress,CreationTime,To,Categories,UnRead,Sensitivity";
                        break;
                    case clsGlobal.wisFolderType.JournalFolder:
                        strResult = "Subject,Start,EntryId,LastModificationTime,Categories,Sensitivity";
                        break;
                    case clsGlobal.wisFolderType.CalendarFolder:
                        strResult = "Subject,Start,EntryId,LastModificationTime,Sensitivity,Categories";
                        break;
                    case clsGlobal.wisFolderType.TaskFolder:
                        strResult = "Subject,DueDate,EntryId,LastModificationTime,Status,Categories,Sensitivity";
                        break;
                    case clsGlobal.wisFolderType.NotesFolder:
                        strResult = "Subject,EntryId,LastModificationTime,Categories";
                        break;
                    // Deleted, outbox, unsupported and unknown folder types get an empty string.
                    case clsGlobal.wisFolderType.DeletedFolder:
                        break;
                    case clsGlobal.wisFolderType.OutboxFolder:
                        break;
                    case clsGlobal.wisFolderType.UnsupportedFolder:
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetColumnNames");
            }
            return strResult;
        } // GetColumnNames

        #endregion parts

        #region Folder

        /// <summary>
        /// Overload for callers that don't need to know whether a folder was created. The created
        /// flag goes into a local that is thrown away.
        /// </summary>
        private static RDOFolder GetFolderFromRdoStore(RDOStore myStore, string strFolderPath, bool bolCreateIfNotExists, int intDefaultItemType, ref bool bolError)
        {
            bool bolDummy = false;
            return GetFolderFromRdoStore(myStore, strFolderPath, bolCreateIfNotExists, intDefaultItemType, ref bolDummy, ref bolError);
        }

        private static RDOFolder GetFolderFromRdoStore(RDOStore myStore, string strFolderPath, bool bolCreateIfNotExists, int intDefaultItemType, ref bool bolFolderCreated, ref bool bolError)
        {
            // Starts at the store's IPM root and walks a backslash path such as "A\B\C" one level
            // at a time, matching each name among the current level's subfolders. "%root%" returns
            // the root itself. When bolCreateIfNotExists is set, missing levels are created.
            // Otherwise a missing level returns null. The path is not searched when the root can't
            // be opened.
            SiAuto.Main.EnterMethod(Level.Debug, "GetFolderFromRdoStore");
            RDOFolder myFolder = null;

            try
            {
                try
                {
                    // A failure to open the root is reported to the user in a message box, and
                    // bolError stops all further work, so the method returns null.
                    myFolder = myStore.IPMRootFolder;
                }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);
                    bolError = true;

                    string strName = clsOutlookHelpers.TryToGetNameOfStore(myStore);
                    MessageBox.Show(string.Format(Properties.Resources.AnErrorOccuredWhileOpeningTheOutlookDataSt, strName, Environment.NewLine, e.Message),
                            Properties.Resources.ErrorWhileAccessingOutlookStore,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // bolFolderCreated is reset only when the root opened. After a failure it keeps
                // the caller's value.
                if (!bolError)
                {
                    bolFolderCreated = false;

                    // The exact text "%root%" selects the root folder. The returned object is the
                    // same RDOFolder obtained from IPMRootFolder.
                    if (strFolderPath == "%root%")
                    {
                        SiAuto.Main.LogDebug("Root folder selected.");
                    }
                    else
                    {
                        // Retrieving subfolders API Redemption
                        RDOFolders mySubFolders = clsOutlookHelpers.GetRdoSubFolders(myFolder);
                        if (bolError)
                        {
                            SiAuto.Main.LogMessage("Sub folders couldn't be retrieved.");
                            MessageBox.Show(string.Format(Properties.Resources.FormatValue1, strFolderPath, Environment.NewLine));
                        }
                        else
                        {
                            bool bolIsLastFolder = false;
                            bool bolNoFolderExists = false;
                            // Each round takes the leftmost path part. For "A\B\C", the rounds see
                            // "A" (rest "B\C"), "B" (rest "C"), then "C", which has no backslash
                            // and ends the walk.
                            while (!bolIsLastFolder && !bolNoFolderExists && !bolError)
                            {
                                string strFolderName;
                                // Split the leftmost element and clean-up
                                int intBackslashPos = strFolderPath.IndexOf("\\");
                                strFolderName = string.Empty;
                                if (intBackslashPos >= 0)
                                {
                                    strFolderName = strFolderPath.Substring(0, intBackslashPos);
                                    strFolderPath = strFolderPath.Substring(intBackslashPos + 1);

                                    // Once a level is split off, the parent folder is no longer
                                    // needed, because its subfolder collection was already
                                    // fetched. It is released before the lookup.
                                    clsUtilities.ReleaseCOMIfNotNull(myFolder);
                                    myFolder = null;
                                }
                                else
                                {
                                    strFolderName = strFolderPath;
                                    bolIsLastFolder = true;
                                }

                                // The lookup uses the name exactly as it appears in the path,
                                // still escaped. Only a newly created folder gets the unescaped
                                // name.
                                myFolder = clsOutlookHelpers.SearchFolderByName(mySubFolders, strFolderName);

                                if (myFolder == null)
                                {
                                    if (bolCreateIfNotExists)
                                    {
                                        // Create new folder if it does not exist!
                                        rdoDefaultFolders myFolderType = GetFolderTypeFromDefaultItemType(intDefaultItemType);

                                        // convert HtmlEncodings back in text, otherwise converted in iso
                                        strFolderName = Uri.UnescapeDataString(strFolderName);
                                        // The folder kind comes from intDefaultItemType through
                                        // GetFolderTypeFromDefaultItemType. For example, 2
                                        // (contact) creates a contacts folder.
                                        myFolder = mySubFolders.Add(strFolderName, myFolderType);
                                        // Set as soon as any level is created, not only the last
                                        // one, so "A\B" with A missing reports true even if B is
                                        // then created too.
                                        bolFolderCreated = true;

                                        if (bolIsLastFolder)
                                        {
                                            // in the last step create the target folder, because this as a result
                                            // of this call has to applies.
                                        }
                                        else
                                        {
                                            // The next level is looked up and created inside the new folder.
                                            clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                                            mySubFolders = clsOutlookHelpers.GetRdoSubFolders(myFolder);
                                        }
                                    }
                                    else
                                    {
                                        // also uncreated final folder; 
                                        bolNoFolderExists = true;

                                        // A missing level without creation ends the walk with a
                                        // null result. The release here runs on a folder that the
                                        // lookup returned as null.
                                        clsUtilities.ReleaseCOMIfNotNull(myFolder);
                                        myFolder = null;
                                    }
                                }
                                else
                                {
                                    // if the end
                                    if (!bolIsLastFolder)
                                    {
                                        // Folder hierarchy, more subfolders
                                        //  -> Collect all subfolders 
                                        clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                                        mySubFolders = null;
                                        mySubFolders = clsOutlookHelpers.GetRdoSubFolders(myFolder);

                                        if (bolError)
                                        {
                                            SiAuto.Main.LogMessage("Sub folders couldn't be retrieved.");
                                            MessageBox.Show(string.Format(Properties.Resources.FormatValue1, strFolderPath, Environment.NewLine));
                                        }
                                    }
                                }
                                // no dispose in Folder if some of these criteria is failed or the last folder on the table returned
                                if (!bolIsLastFolder)
                                {
                                    // Intermediate folders are released each round. Only the
                                    // folder for the last path part is kept as the result.
                                    clsUtilities.ReleaseCOMIfNotNull(myFolder);
                                    myFolder = null;
                                }
                            }
                        }

                        // Releases the last subfolder collection and asks clsUtilities to run its
                        // COM cleanup, whether the walk succeeded or not.
                        clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                        mySubFolders = null;
                        clsUtilities.GCCleanup();
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetFolderFromRdoStore");
            }
            // Returns the folder for the last path part, the root for "%root%", or null on error
            // or when a level is missing without creation.
            return myFolder;
        } // GetFolderFromRdoStore


        private RDOFolder GetFolderFromRdoStoreOld(RDOStore myStore, string strFolderPath, bool bolCreateIfNotExists, int intDefaultItemType)
        {
            // Walks the path the same way as GetFolderFromRdoStore but holds each level in
            // tempFolder. It does not unescape new folder names and does not report whether
            // anything was created. It logs under the same method name, so traces look the same
            // for both. Exceptions from opening the root are not caught here and reach the caller.
            SiAuto.Main.EnterMethod(Level.Debug, "GetFolderFromRdoStore");
            RDOFolder myFolder = null;

            try
            {
                // The root stays in myFolder during the walk. It is the result for "%root%", and
                // it is replaced when the last path part is found or created.
                myFolder = myStore.IPMRootFolder;

                if (strFolderPath == "%root%")
                {
                    SiAuto.Main.LogDebug("Root folder selected.");
                }
                else
                {
                    bool bolIsLastFolder = false;
                    bool bolError = false;

                    // Collect all subfolders by Redemption
                    RDOFolders mySubFolders = clsOutlookHelpers.GetRdoSubFolders(myFolder);
                    if (bolError)
                    {
                        SiAuto.Main.LogMessage("Sub folders couldn't be retrieved.");
                        MessageBox.Show(string.Format(Properties.Resources.FormatValue1, strFolderPath, Environment.NewLine));
                    }
                    else
                    {
                        bool bolLoopClosed = false;
                        bool bolNoFolderExists = false;

                        // bolLoopClosed and bolIsLastFolder are both set when the final path part
                        // is reached, so the loop ends after that round.
                        while (!bolLoopClosed && !bolNoFolderExists && !bolError)
                        {
                            string strFolderName;
                            RDOFolder tempFolder = null;
                            // Split the leftmost element and clean-up
                            int intBackslashPos = strFolderPath.IndexOf("\\");
                            strFolderName = string.Empty;
                            if (intBackslashPos >= 0)
                            {
                                strFolderName = strFolderPath.Substring(0, intBackslashPos);
                                strFolderPath = strFolderPath.Substring(intBackslashPos + 1);

                                clsUtilities.ReleaseCOMIfNotNull(tempFolder);
                                tempFolder = null;
                            }
                            else
                            {
                                strFolderName = strFolderPath;
                                bolIsLastFolder = true;
                                bolLoopClosed = true;
                            }

                            tempFolder = clsOutlookHelpers.SearchFolderByName(mySubFolders, strFolderName);

                            if (tempFolder == null)
                            {
                                if (bolCreateIfNotExists)
                                {
                                    // Create new folder if it does not exist!
                                    rdoDefaultFolders myFolderType = GetFolderTypeFromDefaultItemType(intDefaultItemType);
                                    // The name from the path is passed as is, so escaped
                                    // characters such as "%20" stay in the folder name here.
                                    tempFolder = mySubFolders.Add(strFolderName, myFolderType);

                                    if (bolIsLastFolder)
                                    {
                                        // in the last step create the target folder, because this as a result
                                        // of this call has to applies.
                                        myFolder = tempFolder;
                                    }
                                    else
                                    {
                                        // The next level is looked up and created inside the new folder.
                                        clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                                        mySubFolders = clsOutlookHelpers.GetRdoSubFolders(tempFolder);
                                    }
                                }
                                else
                                {
                                    // also uncreated final folder; 
                                    bolNoFolderExists = true;
                                    // release myFolder, there is no last element
                                    clsUtilities.ReleaseCOMIfNotNull(myFolder);
                                    myFolder = null;
                                }
                            }
                            else
                            {
                                if (bolIsLastFolder)
                                {
                                    // The last folder replaces the root as the result and is kept,
                                    // because the release at the end of the round runs only for
                                    // earlier levels.
                                    myFolder = tempFolder;
                                }
                                else
                                {
                                    // Folder hierarchy, more subfolders
                                    //  -> Collect all subfolders 
                                    clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                                    mySubFolders = null;
                                    mySubFolders = clsOutlookHelpers.GetRdoSubFolders(tempFolder);
                                    if (bolError)
                                    {
                                        SiAuto.Main.LogMessage("Sub folders couldn't be retrieved.");
                                        MessageBox.Show(string.Format(Properties.Resources.FormatValue1, strFolderPath, Environment.NewLine));
                                    }
                                }
                            }// if (tempFolder == null)
                            // no dispose in Folder if some of these criteria is failed or the last folder on the table returned
                            if (!bolIsLastFolder)
                            {
                                clsUtilities.ReleaseCOMIfNotNull(tempFolder);
                                tempFolder = null;
                            }
                        }// while (!bolLoopClosed && !bolNoFolderExists && !bolError)
                    }// if (bolError)
                    // Dispose is IMPERATIVE
                    clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                    mySubFolders = null;
                }// if (strFolderPath == "%root%")
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetFolderFromRdoStore");
            }
            return myFolder;
        } // GetFolderFromRdoStore

        /// <summary>
        /// Using default type of outlook folder as a parameter to generate rdoDefaultFolder
        /// which is required in redemption.
        /// </summary>
        /// <param name="intDefaultItemType">Outlook type</param>
        /// <returns>Redemption type</returns>
        private static rdoDefaultFolders GetFolderTypeFromDefaultItemType(int intDefaultItemType)
        {
            // Maps an Outlook item type number to the Redemption default-folder kind that a new
            // folder is created with. Only the folder kind matters here.
            SiAuto.Main.EnterMethod(Level.Debug, "GetFolderTypeFromDefaultItemType");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", intDefaultItemType);
            rdoDefaultFolders myFolderType;

            try
            {
                switch (intDefaultItemType)
                {
                    case 0: // mail item
                        myFolderType = rdoDefaultFolders.olFolderInbox;
                        break;
                    case 1: // appointment item
                        myFolderType = rdoDefaultFolders.olFolderCalendar;
                        break;
                    case 2: // contact item
                        myFolderType = rdoDefaultFolders.olFolderContacts;
                        break;
                    case 3: // task item
                        myFolderType = rdoDefaultFolders.olFolderTasks;
                        break;
                    case 4: // journal item
                        myFolderType = rdoDefaultFolders.olFolderJournal;
                        break;
                    case 5: // note item
                        myFolderType = rdoDefaultFolders.olFolderNotes;
                        break;
                    // Post items (6) map to the inbox kind and distribution lists (7) to contacts,
                    // so they land in folders of the nearest mail or contact kind.
                    case 6: // post item
                        myFolderType = rdoDefaultFolders.olFolderInbox;
                        break;
                    case 7: // distribution list item
                        myFolderType = rdoDefaultFolders.olFolderContacts;
                        break;
                    // Any number outside 0..7 gives the inbox kind instead of an error.
                    default:
                        myFolderType = rdoDefaultFolders.olFolderInbox;
                        break;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetFolderTypeFromDefaultItemType");
            }
            return myFolderType;
        } // GetFolderTypeFromDefaultItemType

        #endregion // folder

        #region Filter requests Categories

        private void GetCategoryFilter()
        {
            // Replaces CategoryFilter with the category list stored for this task's name.
            SiAuto.Main.EnterMethod(Level.Debug, "GetCategoryFilter");
            try
            {
                CategoryFilter = clsHelpers.GetListOfCategories(SyncTaskName);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetCategoryFilter");
            }
        } // GetCategoryFilter

        #endregion

        #region Fields that are deleted on one side.

        private void GetDeletedFoldersOnBothSides()
        {
            // Compares the folder lists saved in the data store for this source/target pair with
            // the folders found now. Any saved folder missing from the current set is appended to
            // a deleted list. Existing entries in those lists are kept.
            SiAuto.Main.EnterMethod(Level.Debug, "GetDeletedFoldersOnBothSides");
            try
            {
                // A null data store leaves both strings empty, so nothing is added to either
                // deleted list.
                clsSyncDataStore myHelpDataStore = clsHelpers.GetDataStore(strSourceStoreId, strTargetStoreId);

                // Pass 0 checks the saved source list against mySourceSyncFolders and fills
                // DeletedTargetFolders. Pass 1 checks the saved target list against
                // myTargetSyncFolders and fills DeletedSourceFolders.
                for (int i = 0; i < 2; i++)
                {
                    string strAllAvailableFolders = "";
                    Dictionary<string, clsSyncFolder> myFolders;
                    List<string> myDeletedFolders;
                    if (i == 0)
                    {
                        if (myHelpDataStore != null)
                        {
                            strAllAvailableFolders = myHelpDataStore.AllAvailableSourceFolders;
                        }
                        myFolders = mySourceSyncFolders;
                        myDeletedFolders = DeletedTargetFolders;
                    }
                    else
                    {
                        if (myHelpDataStore != null)
                        {
                            strAllAvailableFolders = myHelpDataStore.AllAvailableTargetFolders;
                        }
                        myFolders = myTargetSyncFolders;
                        myDeletedFolders = DeletedSourceFolders;
                    }

                    if (!string.IsNullOrEmpty(strAllAvailableFolders))
                    {
                        // Saved lists use "[sep]" between folder keys. For example, "A[sep]B[sep]"
                        // splits into A and B, and the empty trailing entry is dropped.
                        string[] strSeparators = new[] { "[sep]" };
                        string[] strList = strAllAvailableFolders.Split(strSeparators, StringSplitOptions.RemoveEmptyEntries);
                        List<string> myList = new List<string>(strList.Length);
                        myList.AddRange(strList);

                        foreach (string singleAvailableFolder in myList)
                        {
                            // Keys must match the dictionary exactly. If A is still present and B
                            // is not, only B is added, and a key saved twice is added twice.
                            if (!myFolders.ContainsKey(singleAvailableFolder))
                            {
                                myDeletedFolders.Add(singleAvailableFolder);
                            }
                        }
                    }
                }

                myHelpDataStore = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetDeletedFoldersOnBothSides");
            }
        } // GetDeletedFoldersOnBothSides
        #endregion

        #region SyncDirection conversion

        /// <summary>
        /// converts SyncDirection eSyncDirection to a readable string
        /// </summary>
        /// <param name="mySyncDirection">SyncDirection</param>
        /// <returns>readable string</returns>
        private string SyncDirectionToString(eSyncDirection mySyncDirection)
        {
            // Any value other than the three handled directions returns an empty string.
            string strResult = string.Empty;
            switch (mySyncDirection)
            {
                case eSyncDirection.ToRight:
                    strResult = "To the Right";
                    break;
                case eSyncDirection.ToLeft:
                    strResult = "To the Left";
                    break;
                case eSyncDirection.TwoWay:
                    strResult = "Two Way";
                    break;
                default:
                    break;
            }
            return strResult;
        }
        #endregion

    }
}
