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
            HKEY_Classes_Root,
            HKEY_Current_User,
            HKEY_Local_Machine,
            HKEY_Users,
            HKEY_Current_Config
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
                using (RegistryKey myKey = GetRootKey(rootKey).OpenSubKey(strSubKeyPath, false))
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

        private static RegistryKey GetRootKey(RegistryRootKeys rootKey)
        {
            switch (rootKey)
            {
                case RegistryRootKeys.HKEY_Classes_Root:
                    return Registry.ClassesRoot;
                case RegistryRootKeys.HKEY_Current_User:
                    return Registry.CurrentUser;
                case RegistryRootKeys.HKEY_Users:
                    return Registry.Users;
                case RegistryRootKeys.HKEY_Current_Config:
                    return Registry.CurrentConfig;
                default:
                    return Registry.LocalMachine;
            }
        }
    }
}
