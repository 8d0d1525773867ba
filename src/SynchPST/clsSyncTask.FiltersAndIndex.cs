/*
 * Builds per-folder indexes of items, filters them, finds deleted items and turns a contact into
 * one comparison string. GetEntries reads a folder's item table and passes each row to BuildIndex.
 * BuildIndex hands the row to a per-type builder, which adds a clsMessage to a dictionary under a
 * key made from the subject and, for tasks and appointments, a date. CheckDirection and
 * CheckProFilter then change or judge single messages. CheckForDeletedItems compares saved keys
 * with a folder's SourceMessages and TargetMessages dictionaries and marks counterparts for
 * deletion, so those dictionaries must already hold the current items. Shared fields such as
 * SyncDirection, bolCancel, bolError and the ProSetting values steer every step.
 */
namespace SynchPST
{
    using DevExpress.Xpo;
    using Gurock.SmartInspect;
    using Redemption;
    using SynchPST.Properties;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    public partial class clsSyncTask : XPObject
    {

        /// <summary>
        /// The "hash" is the plain concatenated text of the contact's fields, not a digest. Two
        /// contacts compare equal only when every appended value matches. Changing which fields are
        /// appended, or their order, changes the result for every contact, so two values are
        /// comparable only when this same code built both.
        /// </summary>
        private String GetHashContact(RDOContactItem rdoContact)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetHashContact");

            SiAuto.Main.LogArray(Level.Debug, "Parameters", rdoContact.Subject);

            String HashValue = String.Empty;

            // There is no catch block. An exception while reading any property reaches the caller
            // after LeaveMethod is logged, and HashValue is never returned in that case.
            try
            {
                
                StringBuilder _SB = new StringBuilder();
                // Anniversary contributes only its date part, so a change in time of day is
                // ignored. Birthday is appended with its full date and time text. Both use the
                // current culture's format.
                _SB.Append(rdoContact.Anniversary.Date.ToString());
                _SB.Append(rdoContact.AssistantName);
                _SB.Append(rdoContact.AssistantTelephoneNumber);
                _SB.Append(rdoContact.BillingInformation);
                _SB.Append(rdoContact.Birthday.ToString());
                // The body is passed through clsUtilities.RemoveCRLFFromStringAtEnd before it is
                // appended, so only that adjusted text counts.
                string _Body = rdoContact.Body;
                _Body = clsUtilities.RemoveCRLFFromStringAtEnd(_Body);
                _SB.Append(_Body);
                _SB.Append(rdoContact.Business2TelephoneNumber);
                _SB.Append(rdoContact.BusinessAddressCity);
                _SB.Append(rdoContact.BusinessAddressCountry);
                _SB.Append(rdoContact.BusinessAddressPostalCode);
                _SB.Append(rdoContact.BusinessAddressPostOfficeBox);
                _SB.Append(rdoContact.BusinessAddressState);
                _SB.Append(rdoContact.BusinessAddressStreet);
                _SB.Append(rdoContact.BusinessFaxNumber);
                _SB.Append(rdoContact.BusinessHomePage);
                _SB.Append(rdoContact.BusinessTelephoneNumber);
                _SB.Append(rdoContact.CallbackTelephoneNumber);
                _SB.Append(rdoContact.CarTelephoneNumber);
                _SB.Append(rdoContact.Categories);
                _SB.Append(rdoContact.Children);
                _SB.Append(rdoContact.Companies);
                _SB.Append(rdoContact.CompanyLastFirstNoSpace);
                _SB.Append(rdoContact.CompanyMainTelephoneNumber);
                _SB.Append(rdoContact.ComputerNetworkName);
                _SB.Append(rdoContact.Department);
                _SB.Append(rdoContact.Email1Address);
                _SB.Append(rdoContact.Email2Address);
                _SB.Append(rdoContact.Email3Address);
                _SB.Append(rdoContact.FileAs);
                _SB.Append(rdoContact.FTPSite);
                // Gender, Importance, NoAging, Sensitivity and other non-string values are
                // appended through StringBuilder.Append, which writes each value's own text form.
                // An enum therefore adds its name and a bool adds True or False.
                _SB.Append(rdoContact.Gender);
                _SB.Append(rdoContact.Hobby);
                _SB.Append(rdoContact.Home2TelephoneNumber);
                _SB.Append(rdoContact.HomeAddress);
                _SB.Append(rdoContact.HomeFaxNumber);
                _SB.Append(rdoContact.HomeTelephoneNumber);
                _SB.Append(rdoContact.Importance);
                _SB.Append(rdoContact.ISDNNumber);
                _SB.Append(rdoContact.JobTitle);
                _SB.Append(rdoContact.Language);
                _SB.Append(rdoContact.MailingAddress);
                _SB.Append(rdoContact.ManagerName);
                _SB.Append(rdoContact.MiddleName);
                _SB.Append(rdoContact.Mileage);
                _SB.Append(rdoContact.MobileTelephoneNumber);
                _SB.Append(rdoContact.NickName);
                _SB.Append(rdoContact.NoAging);
                _SB.Append(rdoContact.OfficeLocation);
                _SB.Append(rdoContact.OtherAddress);
                _SB.Append(rdoContact.OtherFaxNumber);
                _SB.Append(rdoContact.OtherTelephoneNumber);
                _SB.Append(rdoContact.PagerNumber);
                _SB.Append(rdoContact.PersonalHomePage);
                _SB.Append(rdoContact.PrimaryTelephoneNumber);
                _SB.Append(rdoContact.Profession);
                _SB.Append(rdoContact.RadioTelephoneNumber);
                _SB.Append(rdoContact.ReferredBy);
                _SB.Append(rdoContact.SelectedMailingAddress);
                _SB.Append(rdoContact.Sensitivity);
                _SB.Append(rdoContact.Spouse);
                _SB.Append(rdoContact.Subject);
                _SB.Append(rdoContact.Suffix);
                _SB.Append(rdoContact.TelexNumber);
                _SB.Append(rdoContact.Title);

                _SB.Append(rdoContact.User1);
                _SB.Append(rdoContact.User2);
                _SB.Append(rdoContact.User3);
                _SB.Append(rdoContact.User4);
                _SB.Append(rdoContact.WebPage);
                _SB.Append(rdoContact.YomiCompanyName);
                _SB.Append(rdoContact.YomiFirstName);
                _SB.Append(rdoContact.YomiLastName);
                // Only the total FileSize of all attachments enters the string. Replacing an
                // attachment with one of exactly the same size leaves the result unchanged.
                int _SizeOfAttachments = 0;
                Redemption.RDOAttachments _Attachments = rdoContact.Attachments;
                int _Count = _Attachments.Count;
                // The attachment collection is indexed from 1 to Count, not from 0. Each
                // attachment's COM object is released as soon as its size has been read.
                for (int i = 1; i <= _Count; i++)
                {
                    Redemption.RDOAttachment _Attachment = _Attachments.Item(i);
                    _SizeOfAttachments += _Attachment.FileSize;
                    clsUtilities.ReleaseCOMIfNotNull(_Attachment);
                    _Attachment = null;
                }
                clsUtilities.ReleaseCOMIfNotNull(_Attachments);
                _Attachments = null;
                _SB.Append(_SizeOfAttachments.ToString());
                // The contact is passed as RDOMail to the same item helpers, so its due date,
                // start date, flag request and reminder values also enter the string.
                _SB.Append(GetItemDueDate(rdoContact as RDOMail));
                _SB.Append(GetItemStartDate(rdoContact as RDOMail));
                _SB.Append(GetItemFlagRequest(rdoContact as RDOMail));
                _SB.Append(GetItemReminderSet(rdoContact as RDOMail));
                _SB.Append(GetItemReminderTime(rdoContact as RDOMail));

               

                HashValue = _SB.ToString();
                // TrimAll runs once over the whole concatenated text, not over each field.
                HashValue = clsUtilities.TrimAll(HashValue);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetHashContact");
            }

            return HashValue;
        }

        /// <summary>
        /// Enforces one-way sync on a single message's planned action. With ToLeft, a Push becomes
        /// Skip. With ToRight, a Get becomes Skip. Every other direction and action, including
        /// TwoWay, Delete and Skip, is left unchanged. For example, under ToRight a message marked
        /// Get ends as Skip, while a Push stays Push.
        /// </summary>
        private void CheckDirection(clsMessage myCurrentMessage)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckDirection");

            try
            {
                if (SyncDirection == eSyncDirection.ToLeft)
                {
                    if (myCurrentMessage.Action == clsGlobal.wisAction.Push)
                    {
                        myCurrentMessage.Action = clsGlobal.wisAction.Skip;
                    }
                }
                if (SyncDirection == eSyncDirection.ToRight)
                {
                    if (myCurrentMessage.Action == clsGlobal.wisAction.Get)
                    {
                        myCurrentMessage.Action = clsGlobal.wisAction.Skip;
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckDirection");
            }
        }

      

        /// <summary>
        /// Returns true when the message should be synchronized. Without a Pro licence it always
        /// returns true. With one, the category filter runs first, and a message it rejects gets no
        /// type-specific checks. The switch can only turn the result from true to false. Journal
        /// and notes folders, and folder types not listed, add no checks of their own.
        /// </summary>
        private Boolean CheckProFilter(clsMessage myCurrentMessage)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckProFilter");

            bool bolReturn = false;
            try
            {
                // Starts as included, so each check below only needs to exclude.
                bool _infilter = true;
             
                #region Pro-Filter

                if (clsLicenseInformation.IsPro)
                {
                    _infilter = CheckCategoryFilter(myCurrentMessage);
                    if (_infilter)
                    {
                        switch (myCurrentMessage.FolderType)
                        {
                       
                            case clsGlobal.wisFolderType.ContactFolder:
                                // With the contact setting turned off, any contact whose
                                // Sensitivity is not 0 is excluded. Contacts with Sensitivity 0
                                // always pass this step.
                                if (ProSettingContactSynchronizePrivate == false)
                                {
                                    if (myCurrentMessage.Sensitivity != 0)
                                    {
                                        _infilter = false;
                                    }
                                }
                                break;
                            case clsGlobal.wisFolderType.MailFolder:
                                if (ProSettingMailOnlyLastXWeeks)
                                {
                                    // A week count of 0 or less switches the mail age limit off.
                                    // Counts above 999 are capped at 999, which is 6993 days.
                                    int _weeks = ProSettingMailLastXWeeks;
                                    if (_weeks > 0)
                                    {
                                        if (_weeks > 999)
                                        {
                                            _weeks = 999;
                                        }
                                        DateTime _limit = System.DateTime.Now.AddDays(-_weeks * 7);
                                        // Both dates must be inside the window. For example, with
                                        // 4 weeks the limit is now minus 28 days, and a mail
                                        // created 40 days ago but changed yesterday is still
                                        // excluded.
                                        if (myCurrentMessage.CreationTime < _limit || myCurrentMessage.LastModificationTime < _limit)
                                        {
                                            _infilter = false;
                                        }
                                    }
                                }
                                break;
                            case clsGlobal.wisFolderType.JournalFolder:
                                break;
                            case clsGlobal.wisFolderType.CalendarFolder:

                            

                                // Either bound set to 0 leaves that side open (MinValue or
                                // MaxValue). For example, past 2 weeks and future 0 weeks gives
                                // begin = now minus 14 days and no end. A start date exactly on a
                                // bound stays included.
                                if (ProSettingCalendarOption == ProSettingCalendarOptions.SynchronizeOnlyFollwing)
                                {
                                    DateTime _begin;
                                    DateTime _end;
                                    if (ProSettingCalendarLastXWeeks == 0)
                                    {
                                        _begin = System.DateTime.MinValue;
                                    }
                                    else
                                    {
                                        _begin = System.DateTime.Now.AddDays(-ProSettingCalendarLastXWeeks * 7);
                                    }
                                    if (ProSettingCalendarFutureXWeeks == 0)
                                    {
                                        _end = DateTime.MaxValue;
                                    }
                                    else
                                    {
                                        _end = System.DateTime.Now.AddDays(ProSettingCalendarFutureXWeeks * 7);
                                    }
                                    if (myCurrentMessage.StartDate < _begin)
                                    {
                                        _infilter = false;
                                    }
                                    else
                                    {
                                        if (myCurrentMessage.StartDate > _end)
                                        {
                                            _infilter = false;
                                        }
                                    }
                                }
                                // Runs after the date check and apart from it, so an appointment
                                // can be excluded by either rule.
                                if (ProSettingCalendarSynchronizePrivate == false)
                                {
                                    if (myCurrentMessage.Sensitivity != 0)
                                    {
                                        _infilter = false;
                                    }
                                }
                              
                                break;
                            case clsGlobal.wisFolderType.TaskFolder:
                                switch (ProSettingTaskOption)
                                {
                                    case ProSettingTaskOptions.SynchronizeAll:
                                        break;
                                    case ProSettingTaskOptions.SynchronizeOnlyActive:
                                        // Under SynchronizeOnlyActive, only tasks with Status 2
                                        // are excluded. Due dates play no part here.
                                        if (myCurrentMessage.Status == 2)
                                        {
                                            _infilter = false;
                                        }
                                        break;
                                    case ProSettingTaskOptions.SynchronizeOnlyFollwing:
                                        // Builds the window the same way as the calendar case: a
                                        // week count of 0 leaves that side open.
                                        DateTime _begin;
                                        DateTime _end;
                                        if (ProSettingTaskLastXWeeks == 0)
                                        {
                                            _begin = System.DateTime.MinValue;
                                        }
                                        else
                                        {
                                            _begin = System.DateTime.Now.AddDays(-ProSettingTaskLastXWeeks * 7);
                                        }
                                        if (ProSettingTaskFutureXWeeks == 0)
                                        {
                                            _end = System.DateTime.MaxValue;
                                        }
                                        else
                                        {
                                            _end = System.DateTime.Now.AddDays(ProSettingTaskFutureXWeeks * 7);
                                        }
                                        // A task whose DueDate equals this fixed date skips all
                                        // checks below and stays included, whatever its Status.
                                        // Any other task with Status 2 is excluded. Otherwise it
                                        // must fall within begin and end.
                                        if (myCurrentMessage.DueDate != new System.DateTime(4501, 1, 1))
                                        {
                                            if (myCurrentMessage.Status == 2)
                                            {
                                                _infilter = false;
                                            }
                                            else
                                            {
                                                if (myCurrentMessage.DueDate < _begin)
                                                {
                                                    _infilter = false;
                                                }
                                                else
                                                {
                                                    if (myCurrentMessage.DueDate > _end)
                                                    {
                                                        _infilter = false;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                                break;
                            case clsGlobal.wisFolderType.NotesFolder:
                              
                                break;
                        }
                    }
                }
                #endregion
                bolReturn = _infilter;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckProFilter");
            }
            return bolReturn;
        }

        /// <summary>
        /// Returns true when the filter is off or its text is empty, so those cases never exclude
        /// anything. When the filter is active, a message with no categories returns false.
        /// Otherwise the message's categories are split on ";" and the filter on ",", and the
        /// result is true when any message category exactly equals a filter entry. The match is
        /// case-sensitive and nothing is trimmed: filter "Work,Home" accepts "Home;Private", but
        /// filter "Work, Home" yields the entry " Home", which does not match "Home".
        /// </summary>
        private Boolean CheckCategoryFilter(clsMessage myCurrentMessage)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckCategoryFilter");
            Boolean bolReturn = false;
            try
            {
                
                if (this.ProSettingGeneralCategoryFilterOn == true)
                {
                
                    if (String.IsNullOrEmpty(this.ProSettingGeneralCategoryFilter) == false)
                    {
                        
                        String _MessCategory = myCurrentMessage.Categories;
                        Gurock.SmartInspect.SiAuto.Main.LogString("Categories",_MessCategory);

                        if (String.IsNullOrEmpty(_MessCategory) == false)
                        {
                            String[] _SplitOne = { ";" };
                            String[] _ParseMessCategory = _MessCategory.Split(_SplitOne, StringSplitOptions.RemoveEmptyEntries);
                            String[] _SplitTwo = { "," };
                            String[] _Categories = ProSettingGeneralCategoryFilter.Split(_SplitTwo, StringSplitOptions.RemoveEmptyEntries);
                            List<String> _List = new List<String>(_Categories.Length);
                            _List.AddRange(_Categories);
                            bool _found = false;
                            int _Count = _ParseMessCategory.Length;
                            int i = 0;
                            // Stops at the first match. The order of categories therefore affects
                            // only how long the loop runs, never the result.
                            while (i < _Count && _found == false)
                            {
                                String _Categorie = _ParseMessCategory[i];
                                if (_List.Contains(_Categorie) == true)
                                {
                                    _found = true;
                                }
                                i++;
                            }
                            bolReturn = _found;
                        }
                    }
                    else
                    {
                        bolReturn = true;
                    }
                }
                else
                {
                    bolReturn = true;
                }
            }

            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckCategoryFilter");
            }

            return bolReturn;
           
        }
       

        /// <summary>
        /// Does nothing unless both folders exist. The saved-key lists are fetched twice, with the
        /// source and target EntryID/StoreID pairs swapped in the call. With ToLeft or TwoWay, keys
        /// saved for the target but no longer present there mark their source counterparts for
        /// deletion. With ToRight or TwoWay, the same is done the other way round. The second pass
        /// is skipped if a cancel was requested during the first.
        /// </summary>
        private void CheckForDeletedItems(clsSyncFolder mySyncFolder, RDOFolder mySourceFolder, RDOFolder myTargetFolder)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckForDeletedItems");

            try
            {
                //Check for deleted items
                bool _OkToContinue = false;
                if (mySourceFolder != null)
                {
                    if (myTargetFolder != null)
                    {
                        _OkToContinue = true;
                    }
                }
                if (_OkToContinue == true)
                {
                    SiAuto.Main.LogMessage("Stored items of Source Folder are being collected");
                    List<String> _Source = clsSyncFolder.GetSavedSubjects(SyncTaskName, mySyncFolder.FolderPath, mySourceFolder.EntryID, mySourceFolder.StoreID, myTargetFolder.EntryID, myTargetFolder.StoreID, false);
                   
                    SiAuto.Main.LogMessage("Stored items of Target Folder are being collected");
                    List<String> _Target = clsSyncFolder.GetSavedSubjects(SyncTaskName, mySyncFolder.FolderPath, myTargetFolder.EntryID, myTargetFolder.StoreID, mySourceFolder.EntryID, mySourceFolder.StoreID, false);

                    if (SyncDirection == eSyncDirection.ToLeft || SyncDirection == eSyncDirection.TwoWay)
                    {
                        if (_Target.Count > 0)
                        {
                            // Passing false makes SearchDeletedItems look in TargetMessages and
                            // mark entries in SourceMessages.
                            SearchDeletedItems(_Target, mySyncFolder, false);
                        }
                    }

                    if (this.bolCancel == false)
                    {
                        if (this.SyncDirection == eSyncDirection.ToRight || this.SyncDirection == eSyncDirection.TwoWay)
                        {
                            if (_Source.Count > 0)
                            {
                                // Passing true makes SearchDeletedItems look in SourceMessages and
                                // mark entries in TargetMessages.
                                SearchDeletedItems(_Source, mySyncFolder, true);
                            }
                        }

                    }

                  

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckForDeletedItems");
            }
        }

        /// <summary>
        /// For each saved key, an entry is marked Delete on the other side only when the key is
        /// gone from the searched side but still present on the other. For example, with
        /// bolSearchSource true, a key "X" missing from SourceMessages but present in
        /// TargetMessages makes TargetMessages["X"].Action = Delete. A key present on both sides,
        /// or missing on both, is left alone.
        /// </summary>
        private void SearchDeletedItems(List<String> lstStoredMessages, clsSyncFolder mySyncFolder, Boolean bolSearchSource)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SearchDeletedItems");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", bolSearchSource);

            try
            {

                int _Count =lstStoredMessages.Count;
                Dictionary<String, clsMessage> myMessagesSearched;
                Dictionary<String, clsMessage> myMessagesToMark;

                // The caption label is Target when the source side is searched and Source
                // otherwise, so it names the side whose entries can be marked.
                String strOutput = Properties.Resources.Source;
                if (bolSearchSource == true)
                {
                    myMessagesSearched = mySyncFolder.SourceMessages;
                    myMessagesToMark = mySyncFolder.TargetMessages;
                    strOutput = Properties.Resources.Target;
                }
                else
                {
                    myMessagesSearched = mySyncFolder.TargetMessages;
                    myMessagesToMark = mySyncFolder.SourceMessages;
                }

                // The progress range is set up only for a non-empty list. With 0 keys the loop
                // also runs no iterations.
                if (_Count > 0)
                {
                    OnProgressCaptionHandler(String.Format(Properties.Resources.X0FolderX1IsBeingExaminedForDeletions, strOutput, mySyncFolder.FolderName), true);
                    OnProgressGesamtHandler(String.Format(Properties.Resources.X0ofXXareProcessed, _Count));
                    OnProgressMinHandler(0);
                    OnProgressMaxHandler(_Count);
                }
                int i = 0;
                foreach (String _Key in lstStoredMessages)
                {
                    i++;
                    // Cancellation is checked before each key. Breaking skips ShowProgress for
                    // that key, so progress stops one short of where the loop was.
                    if (this.bolCancel)
                    {
                        break;
                    }

                    if (!myMessagesSearched.ContainsKey(_Key))
                    {
                        if (myMessagesToMark.ContainsKey(_Key))
                        {
                            myMessagesToMark[_Key].Action = clsGlobal.wisAction.Delete;
                        }
                    }


                    ShowProgress(_Count, ProgressType.Deletion, i);
                }

              

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SearchDeletedItems");
            }
        }

     
        /// <summary>
        /// Loads one folder's items into myMessages. If reading Items fails, the error is shown in
        /// a message box, logged and recorded in bolError, and the method goes on with no items, so
        /// nothing is indexed. The item count is added to _ItemsSynchronizedCount before any row is
        /// read. Rows are indexed only while bolError is false. Because bolError is a field, a true
        /// value set before this call also stops indexing for this folder.
        /// </summary>
        private void GetEntries( Boolean bolSourceSide, Dictionary<String, clsMessage> myMessages, RDOFolder myFolder)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetEntries");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", myFolder.Name);

            try
            {    
                clsGlobal.wisFolderType _FolderType = clsOutlookHelpers.GetWisFolderType(myFolder);
                RDOItems _Items = null;
                try
                {
                    _Items = myFolder.Items;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format(Resources.ConnectionProblemGetEntries, Environment.NewLine, ex), Resources.ErrorGetEntries, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SiAuto.Main.LogException(ex);
                    bolError = true;
                }
                if (_Items != null)
                {

                    int _ItemCount = _Items.Count;
                    _ItemsSynchronizedCount += _ItemCount;
                    SiAuto.Main.LogDebug(String.Format("Number of items: {0}", _ItemCount));

                    if (_ItemCount > 0)
                    {
                        // The column list depends on the folder type. Each BuildIndex* method
                        // reads row cells by fixed positions, so the order of these columns must
                        // match those positions.
                        String _columnNames = GetColumnNames(_FolderType);

                        List<Object> myRows = new List<Object>();

                        GetRowsFromMapiTable(bolSourceSide, _Items, _columnNames, myRows, myFolder);

                        if(bolError==false)
                        BuildIndex(myMessages, myRows, _FolderType, myFolder.StoreID);
                    }
                }
                // Runs whether or not reading Items failed, so the COM object is released on both
                // paths.
                clsUtilities.ReleaseCOMIfNotNull(_Items);
                _Items = null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetEntries");
            }
        }

        /// <summary>
        /// Each row is cast to Object[] and sent to the builder for the folder type. A type with no
        /// case here, for example any type not listed, adds nothing to myMessages. Every row of one
        /// call uses the same folder type and the same store ID.
        /// </summary>
        private void BuildIndex(Dictionary<String, clsMessage> myMessages, List<Object> myRows, clsGlobal.wisFolderType myFolderType, String strFolderStoreId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "BuildIndex");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", myRows.Count,myFolderType);

            try
            {

                int _Count = myRows.Count;
                for (int i = 0; i < _Count; i++)
                {
                    Object[] _Row = (Object[])myRows[i];
                    switch (myFolderType)
                    {
                        case clsGlobal.wisFolderType.JournalFolder:
                            BuildIndexJournal(myMessages, _Row, strFolderStoreId);
                            break;
                        case clsGlobal.wisFolderType.MailFolder:
                            BuildIndexMail(myMessages, _Row, strFolderStoreId);
                            break;
                        case clsGlobal.wisFolderType.ContactFolder:
                            BuildIndexContact(myMessages, _Row, strFolderStoreId);
                            break;
                        case clsGlobal.wisFolderType.CalendarFolder:
                            BuildIndexCalendar(myMessages, _Row, strFolderStoreId);
                            break;
                        case clsGlobal.wisFolderType.TaskFolder:
                            BuildIndexTask(myMessages, _Row, strFolderStoreId);
                            break;
                        case clsGlobal.wisFolderType.NotesFolder:
                            BuildIndexNotes(myMessages, _Row, strFolderStoreId);
                            break;
                    }

                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndex");
            }
        }

        /// <summary>
        /// Row layout: 0 subject, 1 entry ID, 2 last modification time, 3 categories. The key is
        /// the subject alone, and an empty or error subject becomes a single space. If two notes
        /// share a subject, only the first is indexed and later ones are only logged, so they take
        /// no part in later steps that use this dictionary.
        /// </summary>
        private void BuildIndexNotes(Dictionary<String, clsMessage> myMessages, Object[] myRow, String strFolderStoreId)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexNotes");

            try
            {
                String strSubject = string.Empty;
                String strCategories = string.Empty;

                // Subject
                Object _Subject = myRow[0];
                if (NotEmpyAndNotError(_Subject))
                {
                    strSubject = _Subject.ToString();
                }
                else
                {
                    strSubject = " ";
                }

                // Categories are read only when the text of cell 3 differs from this fixed value.
                // Otherwise strCategories stays empty, which makes an active category filter
                // reject the note.
                if (myRow[3].ToString() != "-2147221233")
                {
                    GetCategoriesOfRow(myRow, ref strCategories, 3);
                }

                clsMessage m = new clsMessage();
                m.Subject = strSubject;
                m.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[1]);
                m.LastModificationTime = clsUtilities.CheckIsDate(myRow[2]);
                m.StoreId = strFolderStoreId;
                m.Categories = strCategories;
                m.FolderType = clsGlobal.wisFolderType.NotesFolder;


                // A modification time in year 1900 is replaced by GetLastModificationTimeBackup,
                // so no indexed note keeps that year.
                if (m.LastModificationTime.Year == 1900)
                {
                    m.LastModificationTime = GetLastModificationTimeBackup();
                }

                if (!myMessages.ContainsKey(strSubject))
                {
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Adding Note item: '{0}'", strSubject));

                    myMessages.Add(strSubject, m);
                }
                else
                {
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Note item with doubled subject: '{0}'", strSubject));
                }
                m = null;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexNotes");
            }



        }

        /// <summary>
        /// Row layout: 0 subject, 1 due date, 2 entry ID, 3 last modification time, 4 status, 5
        /// categories, 6 sensitivity. The key, also stored as m.Subject, is the subject, then
        /// cstrTrennerEinzeln, then the due date's text or a space. For example, "Report" with a
        /// due date gives "Report" + separator + that date's text in the current culture. Tasks
        /// with the same subject and due date collide, and only the first is kept.
        /// </summary>
        private void BuildIndexTask(Dictionary<String, clsMessage> myMessages, Object[] myRow, String strFolderStoreId)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexTask");

            try
            {
                String strSubject = string.Empty;
                int _Sensitivity = 0;
                String strCategories = string.Empty;

                // Subject
                Object _Subject = myRow[0];
                if (NotEmpyAndNotError(_Subject))
                {
                    strSubject = _Subject.ToString();
                }
                else
                {
                    strSubject = " ";
                }

                // An empty or error subject becomes a single space before the separator is added.
                strSubject = string.Format("{0}{1}", strSubject, cstrTrennerEinzeln);


                Object _DueDate = myRow[1];
                System.DateTime _DueDateParsed = new DateTime(1900, 1, 1);
                if (NotEmpyAndNotError(_DueDate))
                {
                    _DueDateParsed = clsUtilities.CheckIsDate(_DueDate);
                    // An empty due date adds a space to the key and leaves DueDate at 1 Jan 1900.
                    strSubject += _DueDateParsed.ToString();
                }
                else
                {
                    strSubject += " ";
                }
                
                // Newlines are replaced across the whole key, including the date text. The
                // calendar builder applies this to the subject only.
                strSubject = ReplaceNewLines(strSubject);
                

                
                Object _Status = myRow[4];
                int _IntStatus = 0;
                if (NotEmpyAndNotError(_Status))
                {
                    // Convert.ToInt32 has no guard. A status that cannot be converted throws out
                    // of this method, and no entry is added for the row.
                    _IntStatus = Convert.ToInt32(_Status);
                }
                
                

                Object _Sense = myRow[6];
                if (NotEmpyAndNotError(_Sense))
                {
                    // TryParse leaves Sensitivity at 0 when the cell text is not an integer.
                    int.TryParse(_Sense.ToString(), out _Sensitivity);
                }
                // Categories come from cell 5 only when its text differs from this fixed value.
                // Otherwise the task gets no categories.
                if (myRow[5].ToString() != "-2147221233")
                {
                    GetCategoriesOfRow(myRow, ref strCategories, 5);
                }




                clsMessage m = new clsMessage();
                m.Subject = strSubject;
                m.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[2]);
                m.LastModificationTime = clsUtilities.CheckIsDate(myRow[3]);
                m.StoreId = strFolderStoreId;
                m.Status = _IntStatus;
                m.Sensitivity = _Sensitivity;
                m.DueDate = _DueDateParsed;
                m.Categories = strCategories;
                m.FolderType = clsGlobal.wisFolderType.TaskFolder;

                // Same fallback as for notes: a year-1900 modification time is replaced by
                // GetLastModificationTimeBackup.
                if (m.LastModificationTime.Year == 1900)
                {
                    m.LastModificationTime = GetLastModificationTimeBackup();
                }

                if (!myMessages.ContainsKey(strSubject))
                {
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Adding Task: '{0}'", strSubject));
                    myMessages.Add(strSubject, m);
                }
                else
                {
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Task with doubled subject: '{0}'", strSubject));
                    
                }
                m = null;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexTask");
            }


        }

        /// <summary>
        /// Row layout: 0 subject, 1 start date, 2 entry ID, 3 last modification time, 4
        /// sensitivity, 5 categories. The key is the subject with newlines replaced, then
        /// cstrTrennerEinzeln, then the start date's text or a space. An empty subject stays empty
        /// here rather than becoming a space. Because the date text follows the current culture,
        /// the same appointment can get a different key under another culture setting. Appointments
        /// with the same subject and start collide, and only the first is kept.
        /// </summary>
        private void BuildIndexCalendar(Dictionary<String, clsMessage> myMessages, Object[] myRow, String strFolderStoreId)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Level.Debug, "BuildIndexCalendar");

            try
            {
                String strSubject = string.Empty;
                int _Sensitivity = 0;
                String strCategories = string.Empty;

                // Subject
                Object _Subject = myRow[0];
                if (NotEmpyAndNotError(_Subject))
                {
                    strSubject = _Subject.ToString();
                }
                strSubject = ReplaceNewLines(strSubject);
                strSubject = string.Format("{0}{1}", strSubject, cstrTrennerEinzeln);


                Object _startDate = myRow[1];
                System.DateTime _startDateParsed = new DateTime(1900, 1, 1);
                if (NotEmpyAndNotError(_startDate))
                {
                    _startDateParsed = clsUtilities.CheckIsDate(_startDate);
                    // Only the subject has already passed through ReplaceNewLines. The date text
                    // is appended as is.
                    strSubject += _startDateParsed.ToString();
                }
                else
                {
                    // An empty start date adds a space to the key and leaves StartDate at 1 Jan
                    // 1900, the value CheckProFilter compares against the calendar window.
                    strSubject += " ";
                }



                Object _Sense = myRow[4];
                if (NotEmpyAndNotError(_Sense))
                {
                    // TryParse leaves Sensitivity at 0 when the cell text is not an integer.
                    int.TryParse(_Sense.ToString(), out _Sensitivity);
                }
                // Categories come from cell 5 only when its text differs from this fixed value,
                // just as for tasks.
                if (myRow[5].ToString() != "-2147221233")
                {
                    GetCategoriesOfRow(myRow, ref strCategories, 5);
                }




                clsMessage m = new clsMessage();
                m.Subject = strSubject;
                m.EntryId = clsGlobal.myMapiUtils.HrArrayToString(myRow[2]);
                m.LastModificationTime = clsUtilities.CheckIsDate(myRow[3]);
                m.StoreId = strFolderStoreId;
                m.Sensitivity = _Sensitivity;
                m.Categories = strCategories;
                m.StartDate = _startDateParsed;

                
                m.FolderType = clsGlobal.wisFolderType.CalendarFolder;


                // A year-1900 modification time is replaced by GetLastModificationTimeBackup
                // before the entry is added and logged.
                if (m.LastModificationTime.Year == 1900)
                {
                    m.LastModificationTime = GetLastModificationTimeBackup();
                }

                // Duplicate keys are only logged. The entry added first stays in the dictionary.
                if (!myMessages.ContainsKey(strSubject))
                {
                   
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Adding appointment: '{0}'", strSubject));
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Last modification time of appointment: {0}",m.LastModificationTime));
                    myMessages.Add(strSubject, m);
                }
                else
                {
                    Gurock.SmartInspect.SiAuto.Main.LogDebug(String.Format("Appointment with doubled subject: '{0}'", strSubject));

                }
                m = null;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Level.Debug, "BuildIndexCalendar");
            }
        }

       
    }
}
