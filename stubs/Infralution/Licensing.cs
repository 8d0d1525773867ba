// Stand-in for Infralution.Licensing: a licence provider that accepts no licence and no key, and an
// evaluation monitor that counts the days since first use, recorded in the current user's registry.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Infralution.Licensing
{
    /// <summary>An installed licence. The provider here never hands one out.</summary>
    public sealed class EncryptedLicense
    {
        private EncryptedLicense()
        {
        }

        public string ProductInfo { get; private set; }

        public string LicenseKey { get; private set; }
    }

    /// <summary>Reads and installs licences; every licence file and every key is refused.</summary>
    public sealed class EncryptedLicenseProvider
    {
        /// <summary>The installed licence, or null when there is none: always null.</summary>
        public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
            return null;
        }

        /// <summary>Installs a licence key and returns the licence, or null when the key is not valid: always null.</summary>
        public EncryptedLicense InstallLicense(string licenseParameters, string licenseFile, string licenseKey)
        {
            return null;
        }
    }

    /// <summary>
    /// Counts the days of an evaluation. The first time one is created for a password, today's date
    /// is recorded in HKEY_CURRENT_USER\Software\EvaluationMonitor\&lt;password&gt;, value FirstUseDate,
    /// as text yyyy-MM-dd; the password is used only as that key name.
    /// </summary>
    public sealed class RegistryEvaluationMonitor
    {
        internal const string RegistryPath = @"Software\EvaluationMonitor";
        internal const string FirstUseValueName = "FirstUseDate";
        internal const string DateFormat = "yyyy-MM-dd";

        private readonly DateTime firstUseDate;

        public RegistryEvaluationMonitor(string password)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath + @"\" + password))
            {
                string recorded = key.GetValue(FirstUseValueName) as string;
                if (recorded == null)
                {
                    firstUseDate = DateTime.Today;
                    key.SetValue(FirstUseValueName, firstUseDate.ToString(DateFormat, CultureInfo.InvariantCulture));
                    key.Flush();
                }
                else if (!DateTime.TryParseExact(recorded, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstUseDate))
                {
                    // A record that cannot be read does not start a new evaluation: it counts as long over.
                    firstUseDate = DateTime.MinValue;
                }
            }
        }

        /// <summary>Whole days since the first day of use; 0 on that day.</summary>
        public int DaysInUse
        {
            get
            {
                return Math.Max(0, (DateTime.Today - firstUseDate).Days);
            }
        }
    }
}
