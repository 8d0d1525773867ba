/*
 * Lets the user choose the source (left) or target (right) data store of a sync task and binds it
 * to the session. It also holds a license renewal check. SelectDataStore drives the flow. It first
 * stops in Internet-only mode, then shows the store dialog and takes either a store already in the
 * session or a pst file path. It refuses a choice that matches the other side's path. It then
 * records the store through GetDetailsOfStore, or opens the file through OpenExternalPstFile and
 * AddStoreByPath. AddStoreByPath tries, in turn, a bound lookup, creating the file, file checks,
 * lock handling, add-and-open retries and a password fallback. All steps share the side fields
 * (paths, store ids, names, kinds, store objects, State), and each side is chosen by bolLeft.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Gurock.SmartInspect;
using Microsoft.Win32;
using Redemption;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.XtraTreeList;
using SynchPST.Properties;

namespace SynchPST
{
  public partial class clsSyncTask : XPObject
  {
    /// <summary>
    /// Returns true when the license is unregistered or fewer than thirteen months remain by the
    /// renewal count. Otherwise it shows the renewal dialog, sets bolCancel and returns false.
    /// bolCancel is not a parameter here, so it refers to a member of the class.
    /// </summary>
    bool CheckVersion()
    {
        SiAuto.Main.EnterMethod(Level.Debug, "CheckVersion");
        try
        {
            bool bolReturn = false;

            if (!clsLicenseInformation.Registered)
                { bolReturn = true; }
            else
            {
                int iMonthsTillRenewal = 0;

                if (clsLicenseInformation.Registered)
                {
                    int iYear = clsLicenseInformation.CreateDate.Year;
                    int iMonth = clsLicenseInformation.CreateDate.Month;

                    // The count runs from the license's creation month to month 3 of the fixed
                    // year in the code. Creation month 6, two years before that year: years = 2,
                    // so 12 - 6 + 3 + 12 = 21, which is above 12 and prompts. A license created in
                    // the fixed year gives at most 2. Creation month 5, one year after it: 12 - 5
                    // + 3 - 24 = -14, so no prompt.
                    if (2013 != iYear)
                    {
                        int years = 2013 - iYear;
                        iMonthsTillRenewal = 12 - iMonth + 3 + (years - 1) * 12;
                    }
                    else
                    {
                        iMonthsTillRenewal = (3 - iMonth);
                    }
                }
                if (iMonthsTillRenewal > 12)
                {
                    using (frmAskForRenewal myDlgAsk = new frmAskForRenewal())
                    {
                        // The month difference can be negative. Four years apart with the current
                        // month four below the creation month gives 4 * 12 - 4 = 44 months used.
                        int myYears = DateTime.Now.Year - clsLicenseInformation.CreateDate.Year;
                        int myMonths = DateTime.Now.Month - clsLicenseInformation.CreateDate.Month;
                        int myMonthsUsed = myYears * 12 + myMonths;
                        myDlgAsk.MonthsUsed = myMonthsUsed;
                        // Result 1 opens the renewal purchase for the licensed edition, and 2
                        // shows the license dialog. Any other result does nothing, but bolCancel
                        // is still set and false returned.
                        switch (myDlgAsk.ReadData())
                        {
                            case 1:
                                if (clsLicenseInformation.IsPro)
                                    clsUtilities.BuyNow(clsGlobal.BuyNowArguments.ProfessionalRenewal);
                                else
                                    clsUtilities.BuyNow(clsGlobal.BuyNowArguments.HomeRenewal);
                                    break;
                            case 2:
                                using (frmLicense dlgLicense = new frmLicense())
                                {
                                    dlgLicense.ShowDialog();
                                }
                                break;
                        }
                        bolCancel = true;
                    }
                }
                else
                {
                    bolReturn = true;
                }
            }
            return bolReturn;
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "CheckVersion");
        }
    }

    /// <summary>
    /// Returns true only when the chosen store ends up recorded for the side, either as a session
    /// store or as an opened pst file. bolCancel is set when the store dialog is not confirmed. A
    /// bolCancel already true on entry also makes the method skip the selection.
    /// </summary>
    public bool SelectDataStore(bool bolLeft, ref bool bolCancel)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "SelectDataStore");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { bolLeft });

        bool bolSuccess = false;

        try
        {
            // Internet-only mode returns false after its notice, without touching bolCancel or any
            // side path.
            var bolInternetOnlyMode = CheckIfInternetOnlyMode();

            if (bolInternetOnlyMode)
            {
                using (var dlg = new frmInternetOnly())
                {
                    dlg.ShowDialog();
                }
                return false;
            }
            var myStore = default(RDOStore);
            var strToCheck = "";
            // The side's current path is kept so that a cancelled or refused choice can be rolled
            // back below.
            var strOldPath = bolLeft ? strLeftPath : strRightPath;
            using (var dlg = new frmSelectDataStore(myLocalSession))
            {
                // ReadData yields a store already known to the session, or null when the user gave
                // a pst file path. That path is then read from strPstPath.
                myStore = dlg.ReadData();

                if (dlg.DialogResult == DialogResult.OK)
                {
                    SiAuto.Main.LogDebug("frmSelectDataStore successfully closed");

                    if (myStore == null)
                    {
                        strToCheck = dlg.strPstPath;

                        // The side path is set now so that the duplicate check compares it against
                        // the other side's path.
                        if (bolLeft)
                            strLeftPath = strToCheck;
                        else
                            strRightPath = strToCheck;
                    }
                    else
                    {
                        // Sets the side path as a side effect. The returned EntryID only serves as
                        // the non-empty value the duplicate check requires.
                        strToCheck = GetCheckStringOfStore(bolLeft, myStore);
                    }
                }
                else
                {
                    bolCancel = true;
                    SiAuto.Main.LogDebug("frmSelectDataStore cancelled");
                }
            }

            // Starts from the incoming bolCancel as well, so a caller must pass false for a
            // selection to take effect.
            bool bolContinue = !bolCancel;
            if (bolContinue)
                bolContinue = CheckIfSourceAndTargetAreIdentical(bolLeft, strToCheck);

            // A refused choice gives the side back the path it had.
            if (!bolContinue)
            {
                if (bolLeft)
                    strLeftPath = strOldPath;
                else
                    strRightPath = strOldPath;
            }


            if (bolContinue)
            {
                // An external file is marked as not local with kind skPstAnsi before it is opened.
                // OpenExternalPstFile then fills the id, store object, name and State.
                if (myStore == null)
                {
                    SiAuto.Main.LogDebug("Store is null");
                    if (bolLeft)
                    {
                        strLeftPath = strToCheck;
                        bolLeftIsLocal = false;
                        intLeftStoreKind = TxStoreKind.skPstAnsi;
                    }
                    else
                    {
                        strRightPath = strToCheck;
                        bolRightIsLocal = false;
                        intRightStoreKind = TxStoreKind.skPstAnsi;
                    }

                    if (bolContinue)
                    {
                        if (myStore == null)
                        {
                            bolSuccess = OpenExternalPstFile(bolLeft, ref myStore, strToCheck);
                        }
                    }
                }
                else
                {
                    SiAuto.Main.LogDebug("Bound Store was selected");
                    // A session store is recorded as is, so success here does not depend on
                    // opening anything.
                    GetDetailsOfStore(bolLeft, myStore, strToCheck);
                    bolSuccess = true;
                }

            }

            if (!bolSuccess)
            {
                // The store is released only when nothing kept it. On success the same reference
                // lives on in mySourceStore or myTargetStore and must stay alive.
                clsUtilities.ReleaseCOMIfNotNull(myStore);
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "SelectDataStore");
        }

        return bolSuccess;
    }

    /// <summary>
    /// Copies a session store's identity into the side fields and keeps the store object for later
    /// use. The side is then marked local, unlike an external file opened by path.
    /// </summary>
    private void GetDetailsOfStore(bool bolLeft, RDOStore myStore, string strToCheck)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "GetDetailsOfStore");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { bolLeft, myStore, strToCheck });

        try
        {

            // Only primary Exchange mailbox and pst kinds change the name fields. BCM, delegate,
            // public folder and unknown stores pass through without a name.
            switch (myStore.StoreKind)
            {
                case TxStoreKind.skBCM:
                    break;
                case TxStoreKind.skDelegateExchangeMailbox:
                    break;
                case TxStoreKind.skPrimaryExchangeMailbox:
                    SiAuto.Main.LogDebug("Store is Primary Exchange Mailbox");
                    strToCheck = myStore.EntryID;
                    if (bolLeft)
                        strSourceName = myStore.Name;
                    else
                        strTargetName = myStore.Name;
                    break;
                case TxStoreKind.skPstAnsi:
                case TxStoreKind.skPstUnicode:
                    SiAuto.Main.LogDebug("Store is Pst File");
                    RDOPstStore myPstStore = (RDOPstStore)myStore;
                    // For pst stores, the path resolved from the store id becomes both the name
                    // and the side path. It replaces the PstPath value GetCheckStringOfStore set
                    // earlier.
                    string strFileName = clsOutlookHelpers.GetPstPathFromStoreId(myStore.EntryID);
                    if (bolLeft)
                    {
                        strSourceName = strFileName;
                        strLeftPath = strFileName;
                    }
                    else
                    {
                        strTargetName = strFileName;
                        strRightPath = strFileName;
                    }
                    myPstStore = null;
                    break;
                case TxStoreKind.skPublicFolders:
                    break;
                case TxStoreKind.skUnknown:
                    break;
                default:
                    strToCheck = myStore.EntryID;
                    break;
            }

            // Applies to every kind: the EntryID, the kind and the store object are stored. A
            // primary mailbox's path is set to its name, matching what GetCheckStringOfStore used
            // for the duplicate check.
            if (bolLeft)
            {
                strSourceStoreId = myStore.EntryID;
                intLeftStoreKind = myStore.StoreKind;
                mySourceStore = myStore;

                if (myStore.StoreKind == TxStoreKind.skPrimaryExchangeMailbox)
                    strLeftPath = myStore.Name;

                bolLeftIsLocal = true;
            }
            else
            {
                strTargetStoreId = myStore.EntryID;
                intRightStoreKind = myStore.StoreKind;
                myTargetStore = myStore;

                if (myStore.StoreKind == TxStoreKind.skPrimaryExchangeMailbox)
                    strRightPath = myStore.Name;

                bolRightIsLocal = true;
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "GetDetailsOfStore");
        }
    }

    /// <summary>
    /// Returns true only when the registry key exists and its MailSupport value reads "0". A
    /// missing key, a missing value or any other value gives false.
    /// </summary>
    private bool CheckIfInternetOnlyMode()
    {
        SiAuto.Main.EnterMethod(Level.Debug, "CheckIfInternetOnlyMode");
        bool bolReturn = false;
        try
        {

            using (RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"Office\9.0\Outlook\Setup"))
            {
                if (myKey != null)
                {
                    // The value is read through clsRegistry from the same path. myKey only serves
                    // as a test that the key exists.
                    object myHiddenValue = clsRegistry.ReadValue(clsRegistry.RegistryRootKeys.HKEY_Local_Machine, @"Office\9.0\Outlook\Setup", "MailSupport", null);
                    if (myHiddenValue != null)
                    {
                        if(myHiddenValue.ToString()=="0")
                        {
                            bolReturn = true;
                        }
                    }
                }
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "CheckIfInternetOnlyMode");
        }
        return bolReturn;
    }

    /// <summary>
    /// Opens the pst file for one side. The store comes back through the ref parameter so that
    /// SelectDataStore can release it on failure. An empty file name returns false with no field
    /// changed.
    /// </summary>
    private bool OpenExternalPstFile(bool bolLeft, ref RDOStore myStore, string strPstFileName)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "OpenExternalPstFile");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { bolLeft, myStore, strPstFileName });

        try
        {

            bool bolSuccess = false;
            bool bolPathExists = false;
            bool bolCreateNew = false;

            if (strPstFileName != string.Empty)
            {

                SiAuto.Main.LogDebug("External pst file must be opened");

                // CheckIfPathExists fills both flags. bolCreateNew then makes AddStoreByPath
                // create a new file instead of opening an existing one.
                CheckIfPathExists(strPstFileName, ref bolPathExists, ref bolCreateNew);


                // When the path check fails, false is returned without clearing the side fields.
                if (bolPathExists)
                {

                    myStore = AddStoreByPath(strPstFileName, bolCreateNew);

                    if (myStore != null)
                    {
                        SiAuto.Main.LogDebug("Store could be opened");
                        if (bolLeft)
                        {
                            strSourceStoreId = myStore.EntryID;
                            mySourceStore = myStore;
                            // State records which side has an open store. The display name is
                            // taken from the side path set by SelectDataStore.
                            State = SyncState.SourceStoreOpened;
                            strSourceName = strLeftPath;
                        }
                        else
                        {
                            strTargetStoreId = myStore.EntryID;
                            myTargetStore = myStore;
                            State = SyncState.TargetStoreOpened;
                            strTargetName = strRightPath;
                        }

                        bolSuccess = true;
                    }
                    else
                    {

                        // A failed open clears the whole side: path, id, names, kind (set to
                        // unknown) and a fresh empty folder map. No folders of an earlier
                        // selection remain attached.
                        if (bolLeft)
                        {
                            strLeftPath = "";
                            strSourceStoreId = "";
                            strSourceName = "";
                            strSourceRootName = "";
                            intLeftStoreKind = TxStoreKind.skUnknown;
                            mySourceSyncFolders = new Dictionary<string, clsSyncFolder>();
                        }
                        else
                        {
                            strRightPath = "";
                            strTargetStoreId = "";
                            strTargetName = "";
                            strTargetRootName = "";
                            intRightStoreKind = TxStoreKind.skUnknown;
                            myTargetSyncFolders = new Dictionary<string, clsSyncFolder>();
                        }

                    }
                }
            }

            return bolSuccess;
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "OpenExternalPstFile");
        }
    }

    /// <summary>
    /// Returns true when the choice may be kept. An empty or null strToCheck gives false without a
    /// message. strToCheck itself is not compared, only the two side paths.
    /// </summary>
    private bool CheckIfSourceAndTargetAreIdentical(bool bolLeft, string strToCheck)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "CheckIfSourceAndTargetAreIdentical");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { bolLeft, strToCheck });

        bool bReturn = false;

        try
        {
            if (!string.IsNullOrEmpty(strToCheck))
            {

                //CHECK IF RIGHT SIDE==LEFT SIDE DATA FILE
                string strOtherStoreSide = Resources.LeftSide;
                // The warning names the opposite side: choosing for the left means the right side
                // already holds that store.
                if (bolLeft)
                    strOtherStoreSide = Resources.RightSide;

                SiAuto.Main.LogDebug("Checking if right side == left side");
                // C# string equality is ordinal and case-sensitive, so paths that differ only in
                // letter case or form count as different.
                if (strLeftPath == strRightPath)
                {
                    SiAuto.Main.LogDebug("Store already selected on the other side");
                    MessageBox.Show(string.Format(Resources.DataStoreSelectedOnTheOtherSide, strOtherStoreSide, Environment.NewLine),
                                    Resources.DataStoreAlreadySelected, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    SiAuto.Main.LogDebug("Every thing is OK");
                    bReturn = true;
                }
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "CheckIfSourceAndTargetAreIdentical");
        }
        return bReturn;
    }

    /// <summary>
    /// Sets the side path to the value the duplicate check should compare, and returns the store's
    /// EntryID.
    /// </summary>
    private string GetCheckStringOfStore(bool bolLeft, RDOStore myStore)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "GetCheckStringOfStore");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { bolLeft, myStore });

        string strStoreId = String.Empty;

        try
        {
            // The returned value is always the EntryID. For pst stores the side path is set to the
            // file path instead, and for a primary Exchange mailbox to its name, as GetDetailsOfStore
            // keeps them, so the duplicate check compares those rather than ids.
            strStoreId = myStore.EntryID;

            RDOPstStore myPstStore = null;

            if (bolLeft)
            {
                // The EntryID set first is kept as the side path for BCM, delegate, public folder,
                // unknown and any unlisted kind.
                strLeftPath = strStoreId;
                switch (myStore.StoreKind)
                {
                    case TxStoreKind.skBCM:
                        break;
                    case TxStoreKind.skDelegateExchangeMailbox:
                        break;
                    case TxStoreKind.skPrimaryExchangeMailbox:
                        strLeftPath = myStore.Name;
                        break;
                    case TxStoreKind.skPstAnsi:
                    case TxStoreKind.skPstUnicode:
                        myPstStore = (RDOPstStore)myStore;
                        strLeftPath = myPstStore.PstPath;
                        break;
                    case TxStoreKind.skPublicFolders:
                        break;
                    case TxStoreKind.skUnknown:
                        break;
                }
            }
            else
            {
                // Mirrors the left-side switch for the right side.
                strRightPath = strStoreId;
                switch (myStore.StoreKind)
                {
                    case TxStoreKind.skBCM:
                        break;
                    case TxStoreKind.skDelegateExchangeMailbox:
                        break;
                    case TxStoreKind.skPrimaryExchangeMailbox:
                        strRightPath = myStore.Name;
                        break;
                    case TxStoreKind.skPstAnsi:
                    case TxStoreKind.skPstUnicode:
                        myPstStore = (RDOPstStore)myStore;
                        strRightPath = myPstStore.PstPath;
                        break;
                    case TxStoreKind.skPublicFolders:
                        break;
                    case TxStoreKind.skUnknown:
                        break;
                }
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "GetCheckStringOfStore");
        }


        return strStoreId;
    }

    /// <summary>
    /// Returns a bound, opened store for the path, or null after the matching message has been
    /// shown. It stops at the first approach that gives a store: an existing binding, creating a
    /// new file, access to a bound store, or adding and opening the file.
    /// </summary>
    private RDOStore AddStoreByPath(string strFileName, bool bolCreateNew)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "AddStoreByPath");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { strFileName, bolCreateNew });
        RDOStore retStore = null;

        try
        {

            //GET STORE
            SiAuto.Main.LogDebug(string.Format("Trying to open store '{0}'", strFileName));
            // A file already bound in the session is returned directly, skipping every check
            // below.
            retStore = IsPstFileBound(strFileName,true);

            if (retStore == null)
            {
                // The new-file branch makes one attempt. A null result only produces the warning
                // and returns null.
                if (bolCreateNew)
                {
                    SiAuto.Main.LogDebug("New pst file will be created");
                    //CREATE NEW PST STORE
                    int intError = 0;
                    retStore = TryToAddPstStore(strFileName, false, ref intError);

                    if (retStore == null)
                    {
                        MessageBox.Show(string.Format(Resources.OutlookDataFileCouldNotBeCreated, strFileName),
                                        Resources.OutlookDataFileCouldntBeCreated,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                else
                {
                    SiAuto.Main.LogDebug("Trying to Access Bound Store");
                    // For an existing file that is not accessible as bound, each check below is
                    // gated by bolTest. The first failure skips all later steps and leaves
                    // retStore null.
                    retStore = TryToAccessBoundStore(strFileName,true);

                    if (retStore == null)
                    {
                        bool bolTest = true;

                        //CHECK IF FILE STILL EXISTS
                        SiAuto.Main.LogDebug("Does File still exist?");
                        if (!clsUtilities.FileExists(strFileName))
                        {
                            SiAuto.Main.LogDebug("File doesn't exist any longer");
                            MessageBox.Show(string.Format(Resources.FileDoesntExistAnyLonger, strFileName),
                                            Resources.FileDoesntExist,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            bolTest = false;
                        }
                        else
                        {
                            SiAuto.Main.LogDebug("File still exists");
                        }

                        //CHECK WRITE ACCESS
                        if (bolTest)
                        {
                            SiAuto.Main.LogDebug("Checking write permission");
                            // The message names the folder rather than the file, taken from the
                            // file's directory.
                            bolTest = clsFileUtilities.CheckWriteRights(strFileName);
                            if (!bolTest)
                            {
                                string strFolderName = Path.GetDirectoryName(strFileName);
                                MessageBox.Show(string.Format(Resources.YouDontHaveWriteAccess, strFolderName, Environment.NewLine));
                                SiAuto.Main.LogMessage(string.Format("No write permission for folder '{0}'",
                                                            strFolderName));
                            }
                        }

                        //CHECK IF PST FILE IS COMPATIBEL WITH CURRENT OUTLOOK
                        if (bolTest)
                        {
                            bolTest = IsPstFileCompatibleWithCurrentVersion(strFileName);
                        }


                        //OPEN PST FILE
                        if (bolTest)
                        { 
                            SiAuto.Main.LogDebug("Can pst file be opened?");
                            int intError = 0;
                            // A file that cannot be opened exclusively for writing is treated as
                            // held by another Outlook. After a remote close succeeds, the file is
                            // added and opened once inside this branch.
                            bool bolLocked = IsFileLocked(strFileName);
                            if (bolLocked)
                            {
                                SiAuto.Main.LogMessage("File is being blocked");
                                SiAuto.Main.LogMessage("Trying to close Outlook on the other computer");
                                bolTest = CloseRemoteOutlook(strFileName);
                                if (!bolTest)
                                {
                                    SiAuto.Main.LogMessage("File is still locked");
                                }
                                else
                                {
                                    intError = 0;
                                    retStore = TryToAddPstStore(strFileName, false, ref intError);

                                    // A non-zero add error or a failed open releases the partial
                                    // store. Any failure in this branch ends with the blocked-file
                                    // message.
                                    if (intError != 0)
                                    {
                                        bolTest = false;
                                        clsUtilities.ReleaseCOMIfNotNull(retStore);
                                        retStore = null;
                                    }
                                    else
                                    {
                                        bolTest = TryToOpenStore(retStore, ref intError);

                                        if (!bolTest)
                                        {
                                            clsUtilities.ReleaseCOMIfNotNull(retStore);
                                            retStore = null;
                                        }
                                    }
                                }

                                if (!bolTest)
                                {
                                    MessageBox.Show(string.Format(Resources.PstFileIsBlocked, strFileName), Resources.NoAccessToFile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }

                            // Only reached for files that were not locked. A locked file either
                            // already has a store or has bolTest false. intError is 0 here, and
                            // strAdditionalError stays empty; it fills the last placeholder of the
                            // generic error message.
                            if (bolTest && retStore==null)
                            {
                                string strAdditionalError = string.Empty;
                                retStore = TryToAddPstStore(strFileName, false, ref intError);

                                if (intError == 0 && retStore != null)
                                {
                                    bool bolOpen = TryToOpenStore(retStore, ref intError);

                                    if (!bolOpen)
                                    {
                                        clsUtilities.ReleaseCOMIfNotNull(retStore);
                                        retStore = null;
                                    }
                                    // On this one error code, the remote session logs off, logs on
                                    // again and retries add and open once. The retry's store and
                                    // error code replace those of the first attempt.
                                    if(intError==-2147221231)
                                    {
                                        myRemoteSession.Logoff();
                                        myRemoteSession.Logon("wisSynchPST", clsUtilities.missing, clsUtilities.missing, clsUtilities.missing, clsUtilities.missing, true);

                                        retStore = TryToAddPstStore(strFileName, false, ref intError);
                                        if(retStore!=null)
                                        {
                                            bool bolOpen2 = TryToOpenStore(retStore, ref intError);
                                            if (!bolOpen2)
                                            {
                                                clsUtilities.ReleaseCOMIfNotNull(retStore);
                                                retStore = null;
                                            }
                                        }
                                    }
                                }
                                // Routes the final error code. 0 only logs. The first group
                                // switches to the password flow, which replaces retStore. The next
                                // two codes end without a message. One code shows the
                                // corrupted-file error. Any other code is logged and shown with
                                // its number.
                                switch(intError)
                                {
                                    case 0:
                                        SiAuto.Main.LogDebug("File could be opened");
                                        break;
                                    case -2147467259:
                                    case -2147418113:
                                    case -2147221219:
                                        SiAuto.Main.LogMessage("File is trying to open with password");
                                        retStore = TryToOpenRdoStoreWithPassword(strFileName);
                                        break;
                                    case -2147221226:
                                    case -2147221223:
                                        break;
                                    case -2147219968:
                                        MessageBox.Show(string.Format(Resources.ThePstFileX0SeemsToBeCorruptedX1PleaseExam, strFileName, Environment.NewLine), Resources.CorruptedFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        break;
                                    default:
                                        SiAuto.Main.LogError("File could not be opened, Error-Code: " + intError);
                                        MessageBox.Show(string.Format(Resources.AnErrorOccuredDuringOpeningFile, strFileName, Environment.NewLine, intError, strAdditionalError),
                                            Resources.ErrorDuringOpeningOutlookFile,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                                        break;
                                }
                            }
                        }
                    }
                }
            }

        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "AddStoreByPath");
        }
        return retStore;
    }

    /// <summary>
    /// Checks that a store is usable by reading its IPM root folder. Returns true and resets
    /// intError to 0 when the folder is present. A null store returns false and leaves intError as
    /// passed.
    /// </summary>
    static bool TryToOpenStore(RDOStore retStore, ref int intError)
    {
        bool bolReturn = false;

        if (retStore != null)
        {
            RDOFolder myIPMRootFolder = null;
            try
            {
                myIPMRootFolder = retStore.IPMRootFolder;
                if (myIPMRootFolder != null)
                {
                    bolReturn = true;
                    intError = 0;
                }
            }
            catch (Exception er)
            {
                SiAuto.Main.LogException(er);
                // COMException derives from ExternalException, whose ErrorCode carries the
                // HRESULT. Other exceptions leave intError unchanged and still return false.
                if (er is ExternalException)
                {
                    var rdoError = (ExternalException)er;
                    intError = rdoError.ErrorCode;
                }
            }
            finally
            {
                // The folder is only a probe, so it is released whether or not reading it threw.
                clsUtilities.ReleaseCOMIfNotNull(myIPMRootFolder);
                myIPMRootFolder = null;
            }
        }


        return bolReturn;
    }

    /// <summary>
    /// Any exception on an exclusive write open counts as locked. That includes a sharing
    /// violation, but also a missing file, denied access or an invalid path. The empty using block
    /// closes the handle at once.
    /// </summary>
    static bool IsFileLocked(string strFileName)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "IsFileLocked");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { strFileName });
        try
        {
            bool bolReturn = false;

            try
            {
                using (FileStream stream = File.Open(strFileName, FileMode.Open, FileAccess.Write,
                                                     FileShare.None))
                {
                }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
                bolReturn = true;
            }

            return bolReturn;
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "IsFileLocked");
        }
    }

    private bool CloseRemoteOutlook(string strFileName)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "CloseRemoteOutlook");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { strFileName });
        bool bolReturn = false;
        try
        { 
            // A local-looking path on a mapped network drive is converted to its UNC form. If the
            // conversion throws, the path stays as is, fails the UNC test below and false is
            // returned.
            if (!strFileName.StartsWith(@"\\"))
            {
                string rootPathName = Path.GetPathRoot(strFileName);
                var myDriveInfo = new DriveInfo(rootPathName);
                if (myDriveInfo.DriveType == DriveType.Network)
                {
                    try
                    {
                        strFileName = clsUtilities.GetUniversalName(strFileName);
                    }
                    catch (Exception er)
                    {
                        SiAuto.Main.LogError("clsSyncTask.CloseRemoteOutlook: Could not resolve mapped drive");
                        SiAuto.Main.LogException(er);
                    }
                }
            }
            if (strFileName.StartsWith(@"\\"))
            {
                // The computer name lies between the leading backslashes and the next one. For
                // \\server\share\a.pst, intPos is 8 and Substring(2, 6) gives "server". A path
                // with no further backslash returns false.
                int intPos = strFileName.IndexOf(@"\", 2);
                if (intPos > 0)
                {
                    string strComputerName = strFileName.Substring(2, intPos - 2);

                    var myDlgProps = new frmRemoteOutlookKiller();
                    // The result of the remote close is returned as is. The form is disposed right
                    // after the call.
                    bolReturn = myDlgProps.KillRemoteOutlook(strComputerName, frmParent);
                    myDlgProps.Dispose();
                    myDlgProps = null;
                }
            }
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "CloseRemoteOutlook");
        }
        return bolReturn;
    }

    /// <summary>
    /// Tries to open a pst file with a password and returns the store, or null. Pro licenses first
    /// try a stored password. Any license can then be asked whether the file is password protected.
    /// </summary>
    private RDOStore TryToOpenRdoStoreWithPassword(string strFileName)
    {
        SiAuto.Main.EnterMethod(Level.Debug, "TryToOpenRdoStoreWithPassword");
        SiAuto.Main.LogArray(Level.Debug, "Parameters", new object[] { strFileName });
        RDOStore retStore = null;

        try
        {

            if (clsLicenseInformation.IsPro)
            {
                string strPassword = string.Empty;

                //TRY WITH OLD PASSWORD
                strPassword = clsHelpers.GetPasswordOfPstFile(strFileName);
                // The stored password is decrypted before use. It is tried only when the result is
                // not empty.
                strPassword = clsEncryption.DecryptString(strPassword, "<ENCRYPTION_KEY>");
                if (!string.IsNullOrEmpty(strPassword))
                {
                    SiAuto.Main.LogDebug("Old password is available");
                    retStore = TryToAddRDOStoreWithPassword(strFileName, strPassword);

                    if (retStore != null)
                    {
                        SiAuto.Main.LogDebug("Pst file could be opened with password!");
                    }
                }
            }

            // The question is asked whenever no stored password opened the file, so non-Pro users
            // see it too.
            if (retStore == null)
            {
                SiAuto.Main.LogDebug("Is the pst file password protected?");

                if (MessageBox.Show(Resources.IsThePstFilePasswordProtected,
                                    Resources.PstFileCouldntBeOpened, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SiAuto.Main.LogDebug("Pst File is password protected");
                    if (clsLicenseInformation.IsPro)
                    {
                        string strPassword = string.Empty;
                        if (frmInputBox.ShowDialog(Resources.ShowDialogValue, ref strPassword) == DialogResult.OK)
                        {
                            // An empty entry confirmed with OK is only logged and no attempt is
                            // made.
                            if (strPassword != string.Empty)
                            {
                                SiAuto.Main.LogDebug("Password was entered");
                                retStore = TryToAddRDOStoreWithPassword(strFileName, strPassword);
                                if (retStore != null)
                                {
                                    SiAuto.Main.LogDebug("Pst opened with password");

                                    SiAuto.Main.LogDebug("Saving password");
                                    // The password is saved, encrypted, only after it opened the
                                    // file. An existing property for the file is updated,
                                    // otherwise a new one is created for that file name before
                                    // Save.
                                    clsPstProperty currProp = clsHelpers.GetPstProperty(strFileName);
                                    if (currProp == null)
                                    {
                                        currProp = new clsPstProperty();
                                        currProp.PstFileName = strFileName;
                                    }

                                    string strPasswordEncrypted = clsEncryption.EncryptString(strPassword,
                                                                                                 "<ENCRYPTION_KEY>");
                                    currProp.Password = strPasswordEncrypted;
                                    currProp.Save();
                                }
                                else
                                {
                                    SiAuto.Main.LogDebug("Pst file coudn't be opened with password");
                                }
                            }
                            else
                            {
                                SiAuto.Main.LogDebug("No password was entered althoug it was clicked OK!");
                            }
                        }
                        else
                        {
                            SiAuto.Main.LogDebug("No password was entered");
                        }
                    }
                    else
                    {
                        SiAuto.Main.LogDebug("Question to buy Upgrade");
                        // A non-Pro user who answers yes gets an upgrade offer, and null is
                        // returned whatever the answer.
                        if (MessageBox.Show(string.Format(Resources.FormatValue, Environment.NewLine),
                                            Resources.UpgradeToProfessionalEdition,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            SiAuto.Main.LogDebug("Lead to buy Upgrade");
                            clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Upgrade);
                        }
                        else
                        {
                            SiAuto.Main.LogDebug("User don't want to buy Upgrade");
                        }
                    }
                }
                else
                {
                    // Answering no shows the could-not-open error and returns null.
                    MessageBox.Show(string.Format(Resources.FileX0CouldNotBeOpened, strFileName),
                                    Resources.FileCouldNotBeOpened,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    SiAuto.Main.LogDebug("Pst file not password protected");
                }
            }
       
        }
        finally
        {
            SiAuto.Main.LeaveMethod(Level.Debug, "TryToOpenRdoStoreWithPassword");
        }
        return retStore;
    }
  }
}
