using System;
using Microsoft.Win32;
using Gurock.SmartInspect;

namespace SynchPST
{
    /// <summary>
    /// Reads values from the registry without throwing.
    /// </summary>
    public static class clsRegistry
    {
        public enum RegistryRootKeys
        {
            HKEY_Current_User,
            HKEY_Local_Machine
        }

        /// <summary>
        /// The value below the root key at the path exactly as given, or defaultValue when the key
        /// or value is missing or can't be read.
        /// </summary>
        public static object ReadValue(RegistryRootKeys rootKey, string strSubKeyPath, string strValueName, object defaultValue)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "ReadValue");
            object objReturn = defaultValue;
            try
            {
                RegistryKey myRoot = (rootKey == RegistryRootKeys.HKEY_Current_User) ? Registry.CurrentUser : Registry.LocalMachine;
                using (RegistryKey myKey = myRoot.OpenSubKey(strSubKeyPath, false))
                {
                    if (myKey != null)
                    {
                        objReturn = myKey.GetValue(strValueName, defaultValue) ?? defaultValue;
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                objReturn = defaultValue;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "ReadValue");
            }
            return objReturn;
        }
    }
}
