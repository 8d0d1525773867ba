/*
 * Shows the program's license in a modal dialog and lets the user enter one. On load, PrePareForm
 * reads the static license state on clsLicenseInformation. With a license present, it fills in the
 * key, an edition name taken from the first character of ProductInfo, the license count and the
 * update-protection end, plus the registered name and email. Without one, it shows the trial days
 * left, in bold red once expired. On OK, the three inputs are trimmed and passed to
 * clsLicenseInformation.LizenzEingeben, and the dialog closes only when that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gurock.SmartInspect;

namespace SynchPST
{
    #region farmLicense

    public partial class frmLicense : XtraForm
    {
        #region Konstruktoren

        /// <summary>
        /// Only builds the designer controls; their values are filled in later by the Load handler.
        /// </summary>
        public frmLicense()
        {
            InitializeComponent();
        }

        #endregion

        #region Ereignisse

        private void cmdOK_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "cmdOK_Click");
            try
            {
                // Trimmed text is written back into the controls before validation, because
                // LizenzEingeben receives the controls themselves rather than their text.
                this.txtLicenseKey.Text = txtLicenseKey.Text.Trim();
                this.txtName.Text = txtName.Text.Trim();
                this.txtEmailAddress.Text = txtEmailAddress.Text.Trim();
                if (clsLicenseInformation.LizenzEingeben(this.txtLicenseKey, this.txtName, this.txtEmailAddress))
                {
                    this.Close();
                }
                else
                {
                    // The designer gives cmdOK DialogResult.OK, so a modal dialog would close
                    // after this click; resetting it to None keeps the dialog open so the entries
                    // can be corrected.
                    this.DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "cmdOK_Click");
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "cmdCancel_Click");
            try
            {
                this.Close();
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "cmdCancel_Click");
            }
        }

        private void frmLicense_Load(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "frmLicense_Load");
            try
            {
                // Exceptions from PrePareForm and its helpers are only logged here, so the form
                // still opens with whatever fields were set before the failure.
                PrePareForm();
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmLicense_Load");
            }
        }

        #endregion

        #region Methoden

        private void PrePareForm()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "PrePareForm");
            try
            {
                // A non-null _license selects the licensed view; otherwise the trial view is
                // shown.
                if (clsLicenseInformation._license != null)
                {
                    ShowHauMichBlau();                   
                    lblEditionValue.Text = GetEdition();
                    clsLicenseInformation licenseInformation = GetLicenseInformation();
                    // Update protection is shown as ending exactly one year after the stored
                    // CreateDate.
                    DateTime savedLicenseDate = clsLicenseInformation.CreateDate.AddYears(1);
                    string message = string.Format(Properties.Resources.NumberOfLicensesX0UpdateProtectionEndsX1, licenseInformation.LicenseNumber, savedLicenseDate.ToShortDateString());
                    this.lblLicenseInformationValue.Text = message;

                    // Stored registration data comes first; the application settings are used only
                    // when ReadUserNameAndEmailAddress returns null.
                    clsRegisteredUser regUser = clsUtilities.ReadUserNameAndEmailAddress();
                    if (regUser != null)
                    {
                        this.txtName.Text = regUser.UserName;
                        this.txtEmailAddress.Text = regUser.EmailAddress;
                    }
                    else
                    {
                        this.txtName.Text = Properties.Settings.Default.UserName;
                        this.txtEmailAddress.Text = Properties.Settings.Default.UserEmailAddress;
                    }
                }
                else
                {
                    this.lblEditionValue.Text = Properties.Resources.NotYetPurchased;
                    this.lblLicenseInformationValue.Text = string.Format(Properties.Resources.TrialModeX0DaysLeft, clsLicenseInformation.DaysLeft);
                    // The DaysLeft text is shown either way; Expired only adds the bold red
                    // highlight.
                    if (clsLicenseInformation.Expired)
                    {
                        this.lblLicenseInformationValue.ForeColor = Color.Red;
                        this.lblLicenseInformationValue.Font = new Font(this.lblLicenseInformationValue.Font, FontStyle.Bold);
                    }
                }

            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "PrePareForm");
            }
        }

        private string GetEdition()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetEdition");
            try
            {
                // Stays empty when there is no license or the first ProductInfo character is
                // outside 0 to 4, which leaves the edition label blank.
                string result = "";
                if (clsLicenseInformation._license != null)
                {
                    string productInfo = clsLicenseInformation._license.ProductInfo;
                    string version = productInfo.Substring(0, 1);
                    switch (version)
                    {
                        case "0":
                            result = "Home";
                            break;
                        case "1":
                            result = "Professional";
                            break;
                        case "2":
                            result = "Professional Upgrade";
                            break;
                        case "3":
                            result = "Home Renewal";
                            break;
                        case "4":
                            result = "Professional Renewal";
                            break;
                    }

                }
                return result;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetEdition");
            }
        }

        private clsLicenseInformation GetLicenseInformation()
        {
            SiAuto.Main.EnterMethod(Level.Debug, "GetLicenseInformation");
            clsLicenseInformation result = new clsLicenseInformation();
            try
            {
                // ProductInfo is read by fixed positions: character 0 becomes Version, characters
                // 1 to 3 become Hash, and characters 8 to 10 are parsed as the license count, so
                // 005 there yields LicenseNumber 5. A shorter string or non-digits there make
                // Substring or int.Parse throw.
                string productInfo = clsLicenseInformation._license.ProductInfo;
                string version = productInfo.Substring(0, 1);
                string checkAB = productInfo.Substring(1, 3);
                result.Version = version;
                result.Hash = checkAB;
                string anzLizenzen = productInfo.Substring(8, 3);
                result.LicenseNumber = int.Parse(anzLizenzen);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "GetLicenseInformation");
            }
            return result;
        }

        private void ShowHauMichBlau()
        {
            this.txtLicenseKey.Text = clsLicenseInformation._license.LicenseKey;
        }

        #endregion
    }
	
	#endregion
}
