/*
 * Keeps a newest-first list of file paths in memory, mirrors it to numbered registry values under
 * HKEY_CURRENT_USER, and rebuilds a menu from it. The constructor loads the list from the registry
 * and then fills the menu. AddFile changes the list, rewrites every registry slot and rebuilds the
 * menu. Clicking a menu item raises FileSelected with that item's path. Registry value MRUFile(i)
 * always corresponds to list entry i-1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraBars;
using Gurock.SmartInspect;
using Microsoft.Win32;

namespace SynchPST
{
    /// <summary>
    /// The list of recently used session files: kept in the registry (HKEY_CURRENT_USER, values
    /// MRUFile1, MRUFile2, ... of the given key, newest first) and shown as items of a menu.
    /// </summary>
    public class clsMRU
    {
        public delegate void FileSelectedEventHandler(FileInfo file_info);

        /// <summary>
        /// Raised with the file whose menu item was clicked.
        /// </summary>
        public event FileSelectedEventHandler FileSelected;

        private const string cstrValuePrefix = "MRUFile";

        private readonly string strRegistryKey;
        private readonly BarSubItem myMenu;
        private readonly int intMaxEntries;
        /// <summary>
        /// Newest first, holding at most intMaxEntries paths once loaded or saved.
        /// </summary>
        private readonly List<string> lstFiles = new List<string>();

        public clsMRU(string registryKey, BarSubItem menu, int maxEntries)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsMRU");
            try
            {
                strRegistryKey = registryKey;
                myMenu = menu;
                intMaxEntries = maxEntries;
                LoadFiles();
                ShowFiles();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsMRU");
            }
        }

        /// <summary>
        /// Puts the file at the top of the list (moving it if it is already there), drops the
        /// oldest beyond the maximum, saves the list and shows it in the menu.
        /// </summary>
        public void AddFile(string fullPath)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsMRU.AddFile");
            try
            {
                if (string.IsNullOrEmpty(fullPath))
                {
                    return;
                }
                // Removing any case-insensitive match before inserting keeps each path listed
                // once: [A, B, C] plus "b" gives [b, A, C].
                lstFiles.RemoveAll(f => string.Equals(f, fullPath, StringComparison.OrdinalIgnoreCase));
                lstFiles.Insert(0, fullPath);
                if (lstFiles.Count > intMaxEntries)
                {
                    // Cuts everything from index intMaxEntries onward; with a maximum of 4 and 5
                    // entries, one entry is removed from index 4.
                    lstFiles.RemoveRange(intMaxEntries, lstFiles.Count - intMaxEntries);
                }
                SaveFiles();
                ShowFiles();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsMRU.AddFile");
            }
        }

        /// <summary>
        /// Registry errors are only logged, so the list and the menu may stay empty.
        /// </summary>
        private void LoadFiles()
        {
            try
            {
                using (RegistryKey myKey = Registry.CurrentUser.OpenSubKey(strRegistryKey))
                {
                    if (myKey == null)
                    {
                        return;
                    }
                    // Only slots 1 to intMaxEntries are read, and missing or empty values are
                    // skipped, so gaps close up: if only MRUFile1 and MRUFile3 are set, the list
                    // has two entries.
                    for (int i = 1; i <= intMaxEntries; i++)
                    {
                        string strFile = myKey.GetValue(cstrValuePrefix + i) as string;
                        if (!string.IsNullOrEmpty(strFile))
                        {
                            lstFiles.Add(strFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
        }

        private void SaveFiles()
        {
            try
            {
                // CreateSubKey opens the key, or creates it when it is absent, so saving works on
                // first use.
                using (RegistryKey myKey = Registry.CurrentUser.CreateSubKey(strRegistryKey))
                {
                    for (int i = 1; i <= intMaxEntries; i++)
                    {
                        if (i <= lstFiles.Count)
                        {
                            myKey.SetValue(cstrValuePrefix + i, lstFiles[i - 1]);
                        }
                        else
                        {
                            // Slots past the list's end are deleted (false: no error if absent),
                            // so a shorter list leaves no stale values from an earlier save.
                            myKey.DeleteValue(cstrValuePrefix + i, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
        }

        /// <summary>
        /// One menu item per file, numbered from 1.
        /// </summary>
        private void ShowFiles()
        {
            // The menu is rebuilt from scratch each time, so the item numbers always follow the
            // current order.
            myMenu.ItemLinks.Clear();
            for (int i = 0; i < lstFiles.Count; i++)
            {
                // Declared inside the loop so each click handler captures its own path, not a
                // shared variable.
                string strFile = lstFiles[i];
                BarButtonItem myItem = new BarButtonItem();
                myItem.Caption = string.Format("{0} {1}", i + 1, strFile);
                myItem.ItemClick += delegate(object sender, ItemClickEventArgs e)
                {
                    OnFileSelected(strFile);
                };
                myMenu.AddItem(myItem);
            }
        }

        private void OnFileSelected(string strFile)
        {
            SiAuto.Main.LogMessage(string.Format("Recent session selected: {0}", strFile));
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            FileSelectedEventHandler handler = FileSelected;
            if (handler != null)
            {
                handler(new FileInfo(strFile));
            }
        }
    }
}
