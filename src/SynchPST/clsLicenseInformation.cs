using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gurock.SmartInspect;
using Infralution.Licensing;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// The licence state of the program (static: the installed licence, the evaluation clock and
    /// what follows from them), and, as an instance, the parts of a licence that frmLicense
    /// shows.
    /// </summary>
    public class clsLicenseInformation
    {
        /// <summary>
        /// Length of the evaluation period in days.
        /// </summary>
        internal const int cintEvaluationDays = 30;

        public static EncryptedLicenseProvider provider;

        /// <summary>
        /// The installed licence; null while the program is not registered.
        /// </summary>
        public static EncryptedLicense _license;

        /// <summary>
        /// The file the licence is installed into, in the program's per-user folder.
        /// </summary>
        public static string _licenseFile = Path.Combine(clsUtilities.GetLocalAppFolderPath(), "SynchPST.lic");

        /// <summary>
        /// Counts the days of evaluation.
        /// </summary>
        public static RegistryEvaluationMonitor evaluationMonitor;

        #region Instance (frmLicense)

        /// <summary>
        /// Edition digit of the licence: 0 Home, 1 Professional, 2 Professional Upgrade,
        /// 3 Home Renewal, 4 Professional Renewal.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The licence's check code.
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Number of licences (seats).
        /// </summary>
        public int LicenseNumber { get; set; }

        #endregion

        #region Licence state

        /// <summary>
        /// A licence is installed.
        /// </summary>
        public static bool Registered
        {
            get { return _license != null; }
        }

        /// <summary>
        /// The installed licence is a Professional one (Professional, Professional Upgrade or
        /// Professional Renewal). False while evaluating.
        /// </summary>
        public static bool IsPro
        {
            get
            {
                if (!Registered)
                {
                    return false;
                }
                string strProductInfo = _license.ProductInfo;
                if (string.IsNullOrEmpty(strProductInfo))
                {
                    return false;
                }
                char chrEdition = strProductInfo[0];
                return chrEdition == '1' || chrEdition == '2' || chrEdition == '4';
            }
        }

        /// <summary>
        /// Days of evaluation left, never below 0; 0 when the evaluation clock isn't there.
        /// </summary>
        public static int DaysLeft
        {
            get
            {
                if (evaluationMonitor == null)
                {
                    return 0;
                }
                return Math.Max(0, cintEvaluationDays - evaluationMonitor.DaysInUse);
            }
        }

        /// <summary>
        /// The evaluation is over and no licence is installed.
        /// </summary>
        public static bool Expired
        {
            get { return !Registered && DaysLeft == 0; }
        }

        /// <summary>
        /// When the licence was installed (the licence file's creation time); DateTime.MinValue
        /// without a licence.
        /// </summary>
        public static DateTime CreateDate
        {
            get
            {
                if (Registered && File.Exists(_licenseFile))
                {
                    return File.GetCreationTime(_licenseFile);
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The registered user's name: the stored one, otherwise the settings'.
        /// </summary>
        public static string Username
        {
            get
            {
                clsRegisteredUser myUser = clsUtilities.ReadUserNameAndEmailAddress();
                return (myUser != null) ? myUser.UserName : Settings.Default.UserName;
            }
        }

        /// <summary>
        /// The registered user's e-mail address: the stored one, otherwise the settings'.
        /// </summary>
        public static string UserEmailAddress
        {
            get
            {
                clsRegisteredUser myUser = clsUtilities.ReadUserNameAndEmailAddress();
                return (myUser != null) ? myUser.EmailAddress : Settings.Default.UserEmailAddress;
            }
        }

        #endregion

        /// <summary>
        /// Installs the licence key typed into txtLicenseKey for the name and e-mail address typed
        /// into the other two fields. An empty field or a key the licence provider refuses is
        /// reported to the user, and the field concerned gets the focus. True when the licence is
        /// installed.
        /// </summary>
        public static bool LizenzEingeben(TextEdit txtLicenseKey, TextEdit txtName, TextEdit txtEmailAddress)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "clsLicenseInformation.LizenzEingeben");
            try
            {
                if (string.IsNullOrEmpty(txtLicenseKey.Text))
                {
                    return RefuseEmptyField(txtLicenseKey, Resources.LicenseKeyIsMissing, Resources.PleaseEnterYourLicenseKey);
                }
                if (string.IsNullOrEmpty(txtName.Text))
                {
                    return RefuseEmptyField(txtName, Resources.NameIsMissing, Resources.PleaseEnterName);
                }
                if (string.IsNullOrEmpty(txtEmailAddress.Text))
                {
                    return RefuseEmptyField(txtEmailAddress, Resources.EmailAddressMissing, Resources.PleaseEnterYourEmailAddress);
                }

                EncryptedLicense myLicense;
                try
                {
                    if (provider == null)
                    {
                        provider = new EncryptedLicenseProvider();
                    }
                    myLicense = provider.InstallLicense(Resources.LicenseParameters, _licenseFile, txtLicenseKey.Text);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                    MessageBox.Show(Resources.RegistrationFailedPleaseTryAgain, "SynchPST for Outlook", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (myLicense == null)
                {
                    SiAuto.Main.LogMessage("The licence key was refused");
                    MessageBox.Show(Resources.ThisIsNotAValidLicenseKey, "SynchPST for Outlook", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtLicenseKey.Focus();
                    return false;
                }

                _license = myLicense;
                try
                {
                    clsUtilities.SaveUserNameAndEmailAddress(txtName.Text, txtEmailAddress.Text);
                }
                catch (Exception ex)
                {
                    SiAuto.Main.LogException(ex);
                }
                SiAuto.Main.LogMessage("SynchPST was registered");
                MessageBox.Show(Resources.SynchPSTWasSuccessfullyRegistered, "SynchPST for Outlook", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "clsLicenseInformation.LizenzEingeben");
            }
        }

        private static bool RefuseEmptyField(TextEdit txtField, string strCaption, string strText)
        {
            MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtField.Focus();
            return false;
        }
    }
}
