using System;
using System.Text;
using Gurock.SmartInspect;
using Redemption;

namespace SynchPST
{
    /// <summary>
    /// Redemption helpers: sessions, the temporary profile, MAPIUtils, and lookups of stores,
    /// folders and items that return null (or "", or a default) instead of throwing.
    /// </summary>
    public static class clsOutlookHelpers
    {
        /// <summary>
        /// Name of the temporary profile external PST files are added to.
        /// </summary>
        private const string TemporaryProfileName = "wisSynchPST";

        /// <summary>
        /// Provider name in the EntryID of a PST store, followed by a 0 byte and the file path in
        /// UTF-16LE.
        /// </summary>
        private static readonly byte[] PstProviderMarker = Encoding.ASCII.GetBytes("mspst.dll\0");

        public static MAPIUtils CreateMapiUtils()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CreateMapiUtils");
            try
            {
                if (clsGlobal.UseRedemptionLoader)
                {
                    return RedemptionLoader.new_MAPIUtils();
                }
                return new MAPIUtils();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CreateMapiUtils");
            }
        }

        /// <summary>
        /// A new session, not logged on; null if it can't be created.
        /// </summary>
        public static RDOSession GetRdoSession()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetRdoSession");
            try
            {
                if (clsGlobal.UseRedemptionLoader)
                {
                    return RedemptionLoader.new_RDOSession();
                }
                return new RDOSession();
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetRdoSession");
            }
        }

        /// <summary>
        /// Makes sure the temporary profile can be logged on to, and takes the name of the user's
        /// default Outlook profile from the registry when it is not known yet. True on success.
        /// </summary>
        public static bool CreateNewProfileNew()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CreateNewProfileNew");
            bool bolReturn = false;
            RDOSession mySession = null;
            try
            {
                if (string.IsNullOrEmpty(clsGlobal.strDefaultOutlookProfile))
                {
                    clsGlobal.strDefaultOutlookProfile = ReadDefaultOutlookProfile();
                    SiAuto.Main.LogString(Level.Debug, "Default Outlook profile", clsGlobal.strDefaultOutlookProfile);
                }

                mySession = GetRdoSession();
                if (mySession != null)
                {
                    mySession.Logon(TemporaryProfileName, clsUtilities.missing, false, true, clsUtilities.missing, true);
                    bolReturn = mySession.LoggedOn;
                    if (bolReturn)
                    {
                        mySession.Logoff();
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                bolReturn = false;
            }
            finally
            {
                clsUtilities.ReleaseCOMIfNotNull(mySession);
                SiAuto.Main.LeaveMethod(Level.Debug, "CreateNewProfileNew");
            }
            return bolReturn;
        }

        /// <summary>
        /// The default profile named in the registry (Outlook 2013 and later keep it below their
        /// version key, older versions below the Windows Messaging Subsystem), or "".
        /// </summary>
        private static string ReadDefaultOutlookProfile()
        {
            string[] astrKeys = new[]
            {
                @"Software\Microsoft\Office\16.0\Outlook",
                @"Software\Microsoft\Office\15.0\Outlook",
                @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles"
            };
            foreach (string strKey in astrKeys)
            {
                object myValue = clsRegistry.ReadValue(clsRegistry.RegistryRootKeys.HKEY_Current_User, strKey, "DefaultProfile", null);
                if (myValue != null && !string.IsNullOrEmpty(myValue.ToString()))
                {
                    return myValue.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// The item with that entry id in the store, or null.
        /// </summary>
        public static RDOMail GetMessageFromStore(RDOStore myStore, string strEntryId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetMessageFromStore");
            try
            {
                if (myStore == null || string.IsNullOrEmpty(strEntryId))
                {
                    return null;
                }
                return myStore.GetMessageFromID(strEntryId);
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetMessageFromStore");
            }
        }

        /// <summary>
        /// The folder with that entry id in the store, or null.
        /// </summary>
        public static RDOFolder GetFolderFromStoreById(RDOStore myStore, string strFolderEntryId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetFolderFromStoreById");
            try
            {
                if (myStore == null || string.IsNullOrEmpty(strFolderEntryId))
                {
                    return null;
                }
                return myStore.GetFolderFromID(strFolderEntryId);
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetFolderFromStoreById");
            }
        }

        /// <summary>
        /// The folder with that entry id in the session's store with that id, or null (for example
        /// when the session doesn't know the store).
        /// </summary>
        public static RDOFolder GetFolderFromSession(RDOSession mySession, string strStoreId, string strFolderEntryId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetFolderFromSession");
            try
            {
                if (mySession == null || string.IsNullOrEmpty(strFolderEntryId))
                {
                    return null;
                }
                return mySession.GetFolderFromID(strFolderEntryId, strStoreId);
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetFolderFromSession");
            }
        }

        /// <summary>
        /// The subfolders of the folder, or null.
        /// </summary>
        public static RDOFolders GetRdoSubFolders(RDOFolder myFolder)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetRdoSubFolders");
            try
            {
                if (myFolder == null)
                {
                    return null;
                }
                return myFolder.Folders;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetRdoSubFolders");
            }
        }

        /// <summary>
        /// The folder of the collection with that name (case-insensitive; a name is also matched
        /// in its URI-unescaped form), or null.
        /// </summary>
        public static RDOFolder SearchFolderByName(RDOFolders myFolders, string strName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "SearchFolderByName");
            RDOFolder myFound = null;
            try
            {
                if (myFolders == null || strName == null)
                {
                    return null;
                }
                string strUnescapedName = Uri.UnescapeDataString(strName);
                int intCount = myFolders.Count;
                for (int i = 1; i <= intCount && myFound == null; i++)
                {
                    RDOFolder myFolder = null;
                    try
                    {
                        myFolder = myFolders.Item(i);
                        string strFolderName = myFolder == null ? null : myFolder.Name;
                        if (strFolderName != null
                            && (string.Equals(strFolderName, strName, StringComparison.OrdinalIgnoreCase)
                                || string.Equals(strFolderName, strUnescapedName, StringComparison.OrdinalIgnoreCase)))
                        {
                            myFound = myFolder;
                        }
                    }
                    catch (Exception ex)
                    {
                        SiAuto.Main.LogException(ex);
                    }
                    if (myFound == null)
                    {
                        clsUtilities.ReleaseCOMIfNotNull(myFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "SearchFolderByName");
            }
            return myFound;
        }

        /// <summary>
        /// True if the folder has a subfolder with that name (compared as in SearchFolderByName).
        /// </summary>
        public static bool IsSubFolderPresent(RDOFolder myParent, string strName)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "IsSubFolderPresent");
            try
            {
                RDOFolders mySubFolders = GetRdoSubFolders(myParent);
                RDOFolder myFolder = SearchFolderByName(mySubFolders, strName);
                bool bolReturn = myFolder != null;
                clsUtilities.ReleaseCOMIfNotNull(myFolder);
                clsUtilities.ReleaseCOMIfNotNull(mySubFolders);
                return bolReturn;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "IsSubFolderPresent");
            }
        }

        /// <summary>
        /// The kind of items the folder holds, from its default item type (post folders count as
        /// mail, distribution lists as contacts); UnsupportedFolder for any other type or a folder
        /// that can't be read.
        /// </summary>
        public static clsGlobal.wisFolderType GetWisFolderType(RDOFolder myFolder)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetWisFolderType");
            clsGlobal.wisFolderType myType = clsGlobal.wisFolderType.UnsupportedFolder;
            try
            {
                if (myFolder != null)
                {
                    switch (myFolder.DefaultItemType)
                    {
                        case rdoDefaultItemType.olMailItem:
                        case rdoDefaultItemType.olPostItem:
                            myType = clsGlobal.wisFolderType.MailFolder;
                            break;
                        case rdoDefaultItemType.olAppointmentItem:
                            myType = clsGlobal.wisFolderType.CalendarFolder;
                            break;
                        case rdoDefaultItemType.olContactItem:
                        case rdoDefaultItemType.olDistributionListItem:
                            myType = clsGlobal.wisFolderType.ContactFolder;
                            break;
                        case rdoDefaultItemType.olTaskItem:
                            myType = clsGlobal.wisFolderType.TaskFolder;
                            break;
                        case rdoDefaultItemType.olJournalItem:
                            myType = clsGlobal.wisFolderType.JournalFolder;
                            break;
                        case rdoDefaultItemType.olNoteItem:
                            myType = clsGlobal.wisFolderType.NotesFolder;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                myType = clsGlobal.wisFolderType.UnsupportedFolder;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetWisFolderType");
            }
            return myType;
        }

        /// <summary>
        /// The path of the PST file a store EntryID points to (the UTF-16LE path after
        /// "mspst.dll\0"), or "" for a store that is no PST file or an id that can't be read.
        /// </summary>
        public static string GetPstPathFromStoreId(string strStoreEntryId)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetPstPathFromStoreId");
            string strReturn = "";
            try
            {
                if (!string.IsNullOrEmpty(strStoreEntryId) && strStoreEntryId.Length % 2 == 0)
                {
                    byte[] abyId = new byte[strStoreEntryId.Length / 2];
                    for (int i = 0; i < abyId.Length; i++)
                    {
                        abyId[i] = Convert.ToByte(strStoreEntryId.Substring(i * 2, 2), 16);
                    }

                    int intStart = IndexOf(abyId, PstProviderMarker);
                    if (intStart >= 0)
                    {
                        intStart += PstProviderMarker.Length;
                        int intEnd = intStart;
                        while (intEnd + 1 < abyId.Length && (abyId[intEnd] != 0 || abyId[intEnd + 1] != 0))
                        {
                            intEnd += 2;
                        }
                        strReturn = Encoding.Unicode.GetString(abyId, intStart, Math.Min(intEnd, abyId.Length) - intStart);
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                strReturn = "";
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetPstPathFromStoreId");
            }
            return strReturn;
        }

        private static int IndexOf(byte[] abyData, byte[] abyPattern)
        {
            for (int i = 0; i + abyPattern.Length <= abyData.Length; i++)
            {
                int j = 0;
                while (j < abyPattern.Length && abyData[i + j] == abyPattern[j])
                {
                    j++;
                }
                if (j == abyPattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The offline file (OST) of an Exchange mailbox store, or "" when it is not known. The
        /// store objects don't expose the path of their offline file, so this is always "" and
        /// the mailbox is listed by its name alone.
        /// </summary>
        public static string GetOstPathOfExchangeMailbox(RDOStore myStore)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetOstPathOfExchangeMailbox");
            try
            {
                return "";
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetOstPathOfExchangeMailbox");
            }
        }

        public static string TryToGetNameOfStore(RDOStore myStore)
        {
            try
            {
                return myStore == null ? "" : myStore.Name;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return "";
            }
        }

        public static string TryToGetNameOfFolder(RDOFolder myFolder)
        {
            try
            {
                return myFolder == null ? "" : myFolder.Name;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return "";
            }
        }

        public static TxStoreKind TryToGetStoreKind(RDOStore myStore)
        {
            try
            {
                return myStore == null ? TxStoreKind.skUnknown : myStore.StoreKind;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return TxStoreKind.skUnknown;
            }
        }

        public static RDOStores TryToGetStoresFromSession(RDOSession mySession)
        {
            try
            {
                return mySession == null ? null : mySession.Stores;
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                return null;
            }
        }
    }
}
