/*
 * Lets the user pick the Outlook data store to synchronize and hands that choice back to the
 * caller. ReadData shows the form modally. When the form is shown, the Redemption session is
 * logged on if needed and its stores are walked: the primary Exchange mailbox fills the Exchange
 * option, existing PST files fill the list view, and saved PST paths fill the recently used box.
 * Selecting a list item or a saved path checks the matching radio button, and browsing for a file
 * checks the other-file option. On OK, btnOK_Click either reopens a store from the entry ID kept
 * in a control's Tag and sets myStore, or, for file choices, sets strPstPath and myStoreKind and
 * leaves myStore null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using Redemption;
using SynchPST.Properties;
using DevExpress.XtraEditors;

namespace SynchPST
{
    public partial class frmSelectDataStore : XtraForm
    {
        private RDOSession myLocalSession; // Session containing the MAPI store: can be the same session as the web session or a different session for web stores. 
        /// <summary>
        /// Assigned only in btnOK_Click, and only for the Exchange and bound-store choices, so it
        /// stays null when the user picks a PST path.
        /// </summary>
        public RDOStore myStore = null; // This is the variable that will contain the store that was actually chosen by the user
        /// <summary>
        /// Assigned only in btnOK_Click for the other-file and recently used choices, always to
        /// skPstUnicode; the Exchange and list choices leave it unchanged.
        /// </summary>
        public TxStoreKind myStoreKind; // Stores the StoreKind that was selected
        /// <summary>
        /// Filled by btnOK_Click for the two path choices; the local variable of the same name in
        /// DisplayStore does not touch this field.
        /// </summary>
        public string strPstPath = ""; // Path of the pst which was selected - if a pst was selected

        // For use when not a mailbox
        public frmSelectDataStore(RDOSession _rdoLocalSession)
        {
            // Controls must exist before anything else runs, because the Shown handler fills them
            // using the session stored next.
            InitializeComponent();

            // The session is not logged on here; ShowBoundPstFiles does that lazily when the form
            // is first shown.
            myLocalSession = _rdoLocalSession;
        }

        //Reads the data from the form.
        public RDOStore ReadData()
        {
            // The caller's only entry point: it blocks until the dialog closes, and then the
            // public fields describe what was chosen.
            SiAuto.Main.EnterMethod(Level.Debug, "ReadData");
            try
            {
                //Do not handle error to close the app if it fails in the reading of data
                this.ShowDialog();

                // btnOK carries DialogResult.OK, so this holds whenever btnOK_Click let the form
                // close; Cancel, Escape or the close box give any other result.
                if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Null for the other-file and recently used choices, so a caller that gets
                    // null with an OK result must read strPstPath and myStoreKind instead.
                    return myStore;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ReadData");
            }
        }

        /// <summary>
        /// Filling runs on Shown rather than in the constructor so the form is already visible
        /// while the possibly slow MAPI logon and store walk happen.
        /// </summary>
        private void frmSelectDataStore_Shown(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "frmSelectDataStore_Shown");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { sender, e });
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Lets the form paint and the wait cursor appear before the blocking COM calls
                // start.
                Application.DoEvents();

                // Find all stores bound to MAPI (including Exchange)
                ShowBoundPstFiles();
                // Both fill steps have side effects on the radio buttons: selecting the first list
                // item checks rbtnBoundStores, and selecting the first saved path checks
                // rbtnRecentlyUsed. The choice below therefore runs last so it overrides them.
                ShowStoredPstFiles();

                // Preference order is Exchange mailbox, then a listed PST, then browsing for
                // another file; rbtnExchange is enabled by DisplayExchangeStore when a named
                // primary mailbox is found.
                if (rbtnExchange.Enabled)
                {
                    rbtnExchange.Checked = true;
                }
                else if (lvwOutlookDataFiles.Items.Count > 0)
                {
                    rbtnBoundStores.Checked = true;
                }
                else
                {
                    rbtnOtherPstFile.Checked = true;
                }
                Cursor.Current = Cursors.Default;
                Application.DoEvents();
            }
            finally
            {
                // Repeated in finally so the wait cursor is cleared even if a fill step throws.
                Cursor.Current = Cursors.Default;
                SiAuto.Main.LeaveMethod(Level.Debug, "frmSelectDataStore_Shown");
            }
        }

        /// <summary>
        /// Walks every store in the session and routes each one to the Exchange label or the PST
        /// list. All exceptions are logged and shown in a message box rather than rethrown, so the
        /// dialog still opens with whatever was filled before the failure.
        /// </summary>
        private void ShowBoundPstFiles()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "ShowStoredPstFiles");
            try
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    SiAuto.Main.LogDebug("Already Logged In?");
                    // Logs on only when the session is not already logged on, so a session shared
                    // with the rest of the program is reused as is.
                    if (!myLocalSession.LoggedOn)
                    {
                        SiAuto.Main.LogMessage("Not logged in - Now logging in");
                        myLocalSession.Logon(clsUtilities.missing, clsUtilities.missing, false, false, clsUtilities.missing, true);
                    }

                    // Checked again because Logon can return without the session actually being
                    // logged on.
                    if (myLocalSession.LoggedOn)
                    {
                        RDOStores mallStores = null;
                        SiAuto.Main.LogDebug("Getting Stores from Session");
                        mallStores = clsOutlookHelpers.TryToGetStoresFromSession(myLocalSession);
                        if (mallStores != null)
                        {
                            // Redemption collections are indexed from 1, so Count + 1 serves as an
                            // exclusive upper bound. With 3 stores it is 4 and the loop visits 1,
                            // 2 and 3.
                            int iNumberOfStores = mallStores.Count + 1;
                            SiAuto.Main.LogDebug(string.Format("{0} stores found", iNumberOfStores));
                            List<string> lstSortedStores = new List<string>();
                            for (int i = 1; i < iNumberOfStores; i++)
                            {
                                SiAuto.Main.LogDebug(string.Format("Displaying Store {0}", i));
                                // Retrieving the RDOStoreObject      
                                DisplayStore(mallStores, lstSortedStores, i);
                            }
                            //Select the default PST
                            SiAuto.Main.LogDebug("Selecting Default Store");
                            // DisplayPstStore inserts the default PST at index 0, so this selects
                            // it when present, or else the first listed store. Selecting fires
                            // ItemSelectionChanged.
                            if (lvwOutlookDataFiles.Items.Count > 0)
                            {
                                lvwOutlookDataFiles.Items[0].Selected = true;
                                lvwOutlookDataFiles.Select();
                            }
                        }
                        SiAuto.Main.LogDebug("Releasing objects");
                        // Each store fetched from the collection is released per item in
                        // DisplayStore; the collection itself is released here, and then a GC pass
                        // runs so COM references do not pile up.
                        clsUtilities.ReleaseCOMIfNotNull(mallStores);
                        mallStores = null;
                        clsUtilities.GCCleanup();
                    }
                    else
                    {
                        SiAuto.Main.LogMessage("Couldn't logged on local session");
                        MessageBox.Show(Resources.CouldnTLogOnLocalProfile, Resources.ProblemDuringLogOn);
                    }

                }
                catch (Exception Exc)
                {
                    SiAuto.Main.LogException(Exc);
                    MessageBox.Show(Exc.Message, Resources.ProblemDuringLogOn);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowStoredPstFiles");
            }
        }

        /// <summary>
        /// Handles the store at one-based index i: it fetches the store, filters out PST stores
        /// whose file is missing, and dispatches by store kind. A failure to fetch is only logged
        /// and the store is skipped. Any later exception is rethrown and ends the whole walk in
        /// ShowBoundPstFiles.
        /// </summary>
        private void DisplayStore(RDOStores myStores, List<string> astrStores, int i)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "DisplayStore");
            SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { myStore, astrStores, i });
            try
            {
                RDOStore tempStore;
                try
                {
                    tempStore = null;
                    try
                    {
                        tempStore = myStores[i];
                    }
                    catch (Exception Exc)
                    {
                        SiAuto.Main.LogError("Error in DisplayStore - get tempStore");
                        SiAuto.Main.LogException(Exc);
                    }
                    // strEntryId is the key that btnOK_Click later uses with GetStoreFromID to
                    // reopen the chosen store.
                    string strEntryId = string.Empty;
                    if (tempStore != null)
                    {
                        strEntryId = tempStore.EntryID;
                        string strPstPath = clsOutlookHelpers.GetPstPathFromStoreId(strEntryId);
                        bool bValidPstPath = false;
                        // Only paths containing ".pst" are checked on disk, so a store whose file
                        // was moved or deleted is hidden from the list. Stores without such a
                        // path, such as an Exchange mailbox, always pass.
                        if (strPstPath.Contains(".pst"))
                        {
                            if (File.Exists(strPstPath))
                            {
                                bValidPstPath = true;
                            }
                        }
                        else
                        {
                            bValidPstPath = true;
                        }

                        if (bValidPstPath)
                        {
                            //Must find the type of the store.
                            TxStoreKind myStoreKind = clsOutlookHelpers.TryToGetStoreKind(tempStore);
                            // Only the primary Exchange mailbox and the two PST formats are shown;
                            // BCM, delegate, public folder and unknown stores fall through and are
                            // only released.
                            switch (myStoreKind)
                            {
                                case TxStoreKind.skBCM:
                                    break;
                                case TxStoreKind.skDelegateExchangeMailbox:
                                    break;
                                case TxStoreKind.skPrimaryExchangeMailbox: //Default Exchange Store 
                                    DisplayExchangeStore(tempStore);
                                    break;
                                case TxStoreKind.skPstAnsi:
                                    DisplayPstStore(tempStore, astrStores, myStoreKind);
                                    break;
                                case TxStoreKind.skPstUnicode:
                                    DisplayPstStore(tempStore, astrStores, myStoreKind);
                                    break;
                                case TxStoreKind.skPublicFolders:
                                    //Only exchange mailboxes and pst files currently supported
                                    break;
                                case TxStoreKind.skUnknown:
                                    break;
                            }
                        }
                        // Released whether or not the store was shown. The display methods copy
                        // what they need (name, EntryID, paths) into controls, so they hold no
                        // reference to the COM object.
                        clsUtilities.ReleaseCOMIfNotNull(tempStore);
                        clsUtilities.GCCleanup();
                    }
                }
                catch (Exception Exc)
                {
                    SiAuto.Main.LogException(Exc);
                    throw;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "DisplayStore");
            }
        }

        /// <summary>
        /// Adds one PST store to the list view, with the name in the first column and the file path
        /// in the second and in the tooltip. The item's Tag holds the EntryID that btnOK_Click uses
        /// to reopen the store.
        /// </summary>
        private void DisplayPstStore(RDOStore myStore, List<string> astrStores, TxStoreKind myStoreKind)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "DisplayPstStore");
            SiAuto.Main.LogString(Level.Debug, "Name of pst File", myStore.Name);
            try
            {
                ListViewItem newListItem = new ListViewItem();
                int iDefaultStore;
                if (myStore.Default)
                    iDefaultStore = 1;
                else
                    iDefaultStore = 0;
                // Only adds the store when its EntryID is not already in astrStores.
                if (!astrStores.Contains(myStore.EntryID))
                {
                    // The session's default store is inserted at the top in bold so that
                    // ShowBoundPstFiles selects it. Every other store is appended in the order the
                    // session returns it.
                    if (iDefaultStore == 0) //Non Default Mailbox
                    {
                        newListItem = lvwOutlookDataFiles.Items.Add(myStore.Name);
                    }
                    else //Default Mailbox
                    {
                        newListItem = lvwOutlookDataFiles.Items.Insert(0, myStore.Name);
                        newListItem.Font = new Font(newListItem.Font, FontStyle.Bold);
                    }
                    newListItem.Tag = myStore.EntryID;
                    //Add PST path if it's an ANSI or Unicode PST file.
                    if (myStoreKind == TxStoreKind.skPstAnsi ||
                        myStoreKind == TxStoreKind.skPstUnicode)
                    {

                        // This cast is only valid for PST stores, which is why it sits behind the
                        // kind check.
                        RDOPstStore myPstStore = (RDOPstStore)myStore;

                        newListItem.SubItems.Add(myPstStore.PstPath);

                        // Add tooltip
                        newListItem.ToolTipText = myPstStore.PstPath;

                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "DisplayPstStore");
            }
        }

        /// <summary>
        /// Puts the primary Exchange mailbox into the Exchange option: the label shows "Name - OST
        /// path" and its Tag keeps the EntryID for btnOK_Click. Reading the name is guarded, and an
        /// empty or failed name disables the option again, so Shown will not default to it.
        /// </summary>
        private void DisplayExchangeStore(RDOStore myStore)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "DisplayExchangeStore");
            SiAuto.Main.LogString(Level.Debug, "Name of Store", myStore.Name);
            try
            {
                // Enabled before the name is known, and switched back off below if no usable
                // display name is found.
                rbtnExchange.Enabled = true;
                lblExchangeMailbox.Tag = myStore.EntryID;
                string OSTPath = clsOutlookHelpers.GetOstPathOfExchangeMailbox(myStore);
                string displayName = "";
                try
                {
                    displayName = myStore.Name;
                }
                catch (Exception Exc)
                {
                    SiAuto.Main.LogException(Exc);
                }
                if (!String.IsNullOrEmpty(displayName))
                {
                    lblExchangeMailbox.Text = displayName;
                    // With no OST path the label shows just the mailbox name and no tooltip is
                    // set.
                    if (!string.IsNullOrEmpty(OSTPath))
                    {
                        lblExchangeMailbox.Text = string.Format("{0} - {1}", lblExchangeMailbox.Text, OSTPath);

                        //Add tooltip so complete path is displayed if it is too long
                        lblExchangeMailbox.ToolTip = OSTPath;
                    }
                }
                else
                    rbtnExchange.Enabled = false;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "DisplayExchangeStore");
            }
        }

        /// <summary>
        /// Setting a column width of -2 makes the ListView size that column to fill the remaining
        /// width. This expects at least one column; the designer defines two.
        /// </summary>
        private void ResizeLastColumn(ListView myListView)
        {
            //Resize last column to fill list view
            myListView.Columns[myListView.Columns.Count - 1].Width = -2;
        }

        /// <summary>
        /// Wired to the list's Resize event so the path column keeps filling the list as the form
        /// is resized.
        /// </summary>
        private void lvwOutlookDataFiles_Resize(object sender, EventArgs e)
        {
            ResizeLastColumn((ListView)sender);
        }

        /// <summary>
        /// Makes the clicked item the only bold one, which replaces the default-store bolding set
        /// in DisplayPstStore. It also checks rbtnBoundStores, so picking a list item selects that
        /// option without an extra click.
        /// </summary>
        private void lvwOutlookDataFiles_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "lvwOutlookDataFiles_ItemSelectionChanged");
            try
            {
                //Clear all the bold text and make the selected item bold
                foreach (ListViewItem item in lvwOutlookDataFiles.Items)
                {
                    // A new Font is built for each item because Font is immutable; each item's
                    // existing font is used as the base for the regular style.
                    item.Font = new Font(item.Font, FontStyle.Regular);
                }
                ListViewItem itemSelected = e.Item;
                itemSelected.Font = new Font(itemSelected.Font, FontStyle.Bold);
                rbtnBoundStores.Checked = true;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "lvwOutlookDataFiles_ItemSelectionChanged");
            }
        }

        private void btnSelectPstFile_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnSelectPstFile_Click");
            try
            {
                SearchPstFile();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnSelectPstFile_Click");
            }
        }
        /// <summary>
        /// Lets the user browse for a PST file, either an existing one or a new name. Nothing is
        /// created on disk here. The accepted path is stored only as the text of lblOtherPstFile,
        /// which btnOK_Click later reads.
        /// </summary>
        private void SearchPstFile()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SearchPstFile");
            try
            {
                string strFileName = "";
                //Before doing anything, tell the user how to show hidden files if need be!
                //But only do this if the files are hidden!
                CheckHiddenFiles();

                using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
                {
                    openFileDialog1.DefaultExt = "*.pst";
                    openFileDialog1.Title = Resources.SelectOutlookDataFile;
                    openFileDialog1.Filter = Resources.OutlookDataFileFilter;
                    openFileDialog1.FilterIndex = 0;
                    openFileDialog1.AddExtension = true;
                    openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                    // Turned off so the user can type the name of a file that does not exist yet;
                    // the existence check and confirmation follow after the dialog.
                    openFileDialog1.CheckFileExists = false;
                    openFileDialog1.ValidateNames = true;

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        strFileName = openFileDialog1.FileName;
                        bool bFileOk = false;

                        //Check to see if the file exists or not, if not give user option of creating a file or not
                        if (!File.Exists(strFileName))
                        {
                            // Answering No leaves the label and the radio button as they were,
                            // which is the same as cancelling the browse.
                            if (MessageBox.Show(Resources.ThisFileDoesntYetExist, Resources.DoYouWantToCreateThisNewFile, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                bFileOk = true;
                            }
                        }
                        else
                        {
                            bFileOk = true;
                        }
                        if (bFileOk == true)
                        {
                            //And update the path of the pst file
                            lblOtherPstFile.Text = strFileName;
                            rbtnOtherPstFile.Checked = true;
                        }
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SearchPstFile");
            }
        }

        /// <summary>
        /// Shows a single warning made of four resource lines, but only when
        /// clsUtilities.HiddenFilesShown reports false. It returns without doing anything
        /// otherwise.
        /// </summary>
        private void CheckHiddenFiles()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckHiddenFiles");
            try
            {
                if (clsUtilities.HiddenFilesShown() == false)
                {
                    StringBuilder sbHiddenFiles = new StringBuilder();

                    sbHiddenFiles.Append(Resources.OutlookDataFilesAreHidden + Environment.NewLine);
                    sbHiddenFiles.Append(Resources.YourComputerDoesntShowHiddenFiles + Environment.NewLine);
                    sbHiddenFiles.Append(Resources.PleaseOpenControlPanel + Environment.NewLine);
                    sbHiddenFiles.Append(Resources.ClickOnTabView);

                    MessageBox.Show(sbHiddenFiles.ToString(), Resources.HiddenFilesAreNotShown, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckHiddenFiles");
            }
        }

        /// <summary>
        /// Decides whether the dialog may close. Each option either fills the public result fields
        /// and sets bContinue, or shows a message. If bContinue is false, DialogResult is reset to
        /// None, which cancels the close that btnOK's DialogResult.OK would otherwise cause.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "btnOK_Click");
            try
            {
                bool bContinue = false;
                string strEntryID = string.Empty;
                RDOStores mallStores;
                //Do not handle error if there is a problem with the Form values

                //Figure out which datastore was selected
                if (rbtnExchange.Checked)
                {
                    //Check to make sure the product is registered to synchronize mailboxes
                    if (!clsLicenseInformation.Registered)
                    {
                        // Only a warning: the IsPro test that follows still decides, so an
                        // unregistered user may also see the upgrade offer.
                        MessageBox.Show(string.Format(Resources.OnlyProfessionalEditionSynchronizesExchange, Environment.NewLine),
                                        Resources.SynchronizationOfExchangeMailbox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (clsLicenseInformation.IsPro)
                    {
                        bContinue = true;
                    }
                    else
                    {
                        //Offer an upgrade to the professional edition
                        if (MessageBox.Show(string.Format(Resources.OnlyProfessionalEditionIsAbleToSynchronizeExchangeUpgradeNow,
                                                           Environment.NewLine),
                                            Resources.UpgradeToProfessionalNeeded, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Taking the upgrade offer still leaves bContinue false, so the dialog
                            // stays open for another choice.
                            clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Professional);
                        }
                    }
                    
                    if (bContinue)
                    {
                        mallStores = myLocalSession.Stores;
                        strEntryID = (string)lblExchangeMailbox.Tag;
                        // The store is reopened by its EntryID from the session's collection,
                        // because DisplayStore released the original COM object.
                        myStore = mallStores.GetStoreFromID(strEntryID, clsUtilities.missing);
                        clsUtilities.ReleaseCOMIfNotNull(mallStores);
                    }
                }

                else if (rbtnBoundStores.Checked)
                {
                    //Get selected store - only pst stores in this list
                    ListView.SelectedListViewItemCollection myItemCollection = lvwOutlookDataFiles.SelectedItems;

                    //There should always be a store selected in this list since rbtnBoundStores 
                    //isn't checked until the user selects it or closes it 
                    if (myItemCollection.Count == 0)
                    {
                        // With no list item selected the dialog stays open, and no message is
                        // shown.
                        bContinue = false;
                    }
                    else
                    {
                        //Then given the StoreID - retrieve the store again
                        mallStores = myLocalSession.Stores;
                        strEntryID = (string)myItemCollection[0].Tag;
                        myStore = mallStores.GetStoreFromID(strEntryID, clsUtilities.missing);
                        clsUtilities.ReleaseCOMIfNotNull(mallStores);

                        bContinue = true;
                    }
                }
                else if (rbtnOtherPstFile.Checked)
                {
                    //If pst file chosen required field couldn't be empty
                    if (lblOtherPstFile.Text == "")
                    {
                        MessageBox.Show(Resources.PleaseChooseOutlookDataFile, Resources.NoOutlookDataFileSelected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        btnSelectPstFile.Focus();
                    }
                    else
                    {
                        // A file choice never opens a store here; the caller gets only the path
                        // and the fixed Unicode kind, whether or not the file exists yet.
                        myStoreKind = TxStoreKind.skPstUnicode;
                        strPstPath = lblOtherPstFile.Text;
                        bContinue = true;
                    }
                }
                else if (rbtnRecentlyUsed.Checked)
                {
                    myStoreKind = TxStoreKind.skPstUnicode;
                    // If the recently used list is empty, the combo text is empty and the dialog
                    // stays open, as for an empty other-file choice.
                    strPstPath = cboRecentlyUsed.Text;
                    // An empty combo text, as when no saved paths exist, keeps the dialog open
                    // with the same warning as an empty other-file choice.
                    bContinue = strPstPath != "";
                    if (!bContinue)
                    {
                        MessageBox.Show(Resources.PleaseChooseOutlookDataFile, Resources.NoOutlookDataFileSelected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                if (bContinue)
                {
                    // Close is called explicitly, although DialogResult is already OK from btnOK,
                    // and DoEvents is then called to let the close be processed.
                    Close();
                    Application.DoEvents();
                }
                else
                {
                    // Needed because btnOK's DialogResult would otherwise close the form even
                    // though the choice was rejected.
                    this.DialogResult = DialogResult.None;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "btnOK_Click");
            }
        }

        /// <summary>
        /// Fills the recently used combo with saved paths in the order
        /// clsUtilities.GetSavedPstPaths returns them, and preselects the first one. That selection
        /// fires SelectedIndexChanged, which checks rbtnRecentlyUsed until Shown picks the final
        /// option.
        /// </summary>
        private void ShowStoredPstFiles()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "ShowStoredPstFiles");
            try
            {
                List<string> lstSavedPstPaths = clsUtilities.GetSavedPstPaths();
                for (int i = 0; i < lstSavedPstPaths.Count; i++)
                {
                    cboRecentlyUsed.Items.Add(lstSavedPstPaths[i]);
                }
                if (cboRecentlyUsed.Items.Count > 0)
                    cboRecentlyUsed.SelectedIndex = 0;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ShowStoredPstFiles");
            }
        }

        /// <summary>
        /// Changing the saved path, either by the user or through the preselection in
        /// ShowStoredPstFiles, switches the choice to the recently used option.
        /// </summary>
        private void cboRecentlyUsed_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbtnRecentlyUsed.Checked = true;
        }
    }
}
