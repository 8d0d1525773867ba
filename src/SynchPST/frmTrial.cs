/*
 * Builds the evaluation dialog in code and runs it modally. ReadData resets the result and calls
 * PrepareForm, which fills the status texts from clsLicenseInformation's days left and expiry and,
 * by mode, shows one of two buttons placed at the same spot. ReadData then blocks in ShowDialog.
 * The buy buttons hand off to clsUtilities.BuyNow. The licence button trims the three fields and
 * passes them to clsLicenseInformation.LizenzEingeben, and it records Registered and closes only
 * if that call and Registered both come back true. Every other way out of the dialog leaves
 * NotRegistered, which ReadData returns once the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gurock.SmartInspect;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// The evaluation dialog: how many days of evaluation are left (or that the evaluation has
    /// ended), buttons to buy the Home or Professional edition, fields to enter a licence key,
    /// and a button to go on evaluating (at start, while the evaluation lasts) or to close.
    /// </summary>
    public class frmTrial : XtraForm
    {
        public enum RegisteredSuccessFully
        {
            NotRegistered,
            Registered
        }

        /// <summary>
        /// Only a successful licence entry sets this field, and ReadData reads it after ShowDialog
        /// returns.
        /// </summary>
        private RegisteredSuccessFully myResult = RegisteredSuccessFully.NotRegistered;

        private Label lblStatus;
        private Label lblDaysLeft;
        private Label lblBuy;
        private SimpleButton btnBuyHome;
        private SimpleButton btnBuyProfessional;
        private Label lblLicenseKey;
        private Label lblName;
        private Label lblEmail;
        private TextEdit txtLicenseKey;
        private TextEdit txtName;
        private TextEdit txtEmail;
        private SimpleButton btnEnterLicense;
        private SimpleButton btnContinue;
        private SimpleButton btnClose;

        public frmTrial()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally and returns whether a licence was installed in it.
        /// mode 0: at start, before the main window (go on evaluating while the evaluation lasts,
        /// otherwise end); mode 1: from the main window's Help menu (close).
        /// </summary>
        public RegisteredSuccessFully ReadData(int mode)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "frmTrial.ReadData");
            try
            {
                // PrepareForm must run before ShowDialog, because the texts and button choice it
                // sets are what the modal loop shows. ShowDialog returns only when Close is called
                // or the window is shut.
                PrepareForm(mode);
                this.ShowDialog();
                SiAuto.Main.LogMessage(string.Format("Trial dialog result: {0}", myResult));
                return myResult;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmTrial.ReadData");
            }
        }

        private void PrepareForm(int mode)
        {
            // The reset matters because a form shown with ShowDialog is hidden, not disposed, on
            // Close. A later ReadData on the same instance would otherwise return the previous
            // Registered.
            myResult = RegisteredSuccessFully.NotRegistered;
            int intDaysLeft = clsLicenseInformation.DaysLeft;
            bool bolExpired = clsLicenseInformation.Expired;

            if (bolExpired)
            {
                lblStatus.Text = Resources.TheEvaluationPeriodForSynchPSTForOutlookEx;
                lblStatus.ForeColor = Color.Red;
                lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
                lblDaysLeft.Text = "";
            }
            else
            {
                // The resource text may carry a literal "\n", which ShowLineBreaks turns into real
                // line breaks.
                lblStatus.Text = ShowLineBreaks(string.Format(Resources.TrialModeX0DaysLeft, intDaysLeft));
                // For example, intDaysLeft 1 gives the singular Day1 text, while 5 gives "5 "
                // followed by the Days text.
                string strDays = (intDaysLeft == 1) ? Resources.Day1 : string.Format("{0} {1}", intDaysLeft, Resources.Days);
                lblDaysLeft.Text = string.Format(Resources.LeftToEvaluateSynchPSTForOutlook, strDays);
            }

            // Going on evaluating is offered only at start and only while the evaluation lasts;
            // otherwise the dialog can only be closed (at start this ends the program).
            bool bolCanContinue = (mode == 0) && !bolExpired;
            btnContinue.Visible = bolCanContinue;
            btnClose.Visible = !bolCanContinue;
            // Mode 0 labels the button "End" even when expired, because closing there ends the
            // program. Any other mode labels it "Close".
            btnClose.Text = (mode == 0) ? "End" : "Close";
            // Esc clicks whichever of the two buttons is visible. Both run btnClose_Click, so Esc
            // never registers a licence.
            this.CancelButton = bolCanContinue ? btnContinue : btnClose;
        }

        /// <summary>
        /// Some resource texts write line breaks as "\n".
        /// </summary>
        private static string ShowLineBreaks(string strText)
        {
            return strText.Replace("\\n", Environment.NewLine);
        }

        private void btnBuyHome_Click(object sender, EventArgs e)
        {
            clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Home);
        }

        private void btnBuyProfessional_Click(object sender, EventArgs e)
        {
            clsUtilities.BuyNow(clsGlobal.BuyNowArguments.Professional);
        }

        private void btnEnterLicense_Click(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "frmTrial.btnEnterLicense_Click");
            try
            {
                // The trimmed text is written back into the controls themselves, because
                // LizenzEingeben receives the controls rather than strings.
                txtLicenseKey.Text = txtLicenseKey.Text.Trim();
                txtName.Text = txtName.Text.Trim();
                txtEmail.Text = txtEmail.Text.Trim();
                if (clsLicenseInformation.LizenzEingeben(txtLicenseKey, txtName, txtEmail)
                    && clsLicenseInformation.Registered)
                {
                    myResult = RegisteredSuccessFully.Registered;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged: the dialog stays open and myResult stays
                // NotRegistered, so the user can retry or leave.
                SiAuto.Main.LogException(ex);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "frmTrial.btnEnterLicense_Click");
            }
        }

        /// <summary>
        /// Continue evaluation and Close both leave the dialog without a licence.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing here leaves myResult unchanged, so ReadData returns NotRegistered unless a
            // licence was entered first.
            this.Close();
        }

        /// <summary>
        /// The continue and close buttons share one location. PrepareForm makes exactly one of them
        /// visible. The client width is 16 * 2 + 488 = 520.
        /// </summary>
        private void InitializeComponent()
        {
            const int cintLeft = 16;
            const int cintWidth = 488;

            lblStatus = NewLabel("lblStatus", cintLeft, 16, cintWidth, 48);
            lblDaysLeft = NewLabel("lblDaysLeft", cintLeft, 68, cintWidth, 36);
            lblBuy = NewLabel("lblBuy", cintLeft, 112, cintWidth, 36);
            lblBuy.Text = Resources.IfYouWantToUseSynchPSTForOutlookPermanentl;

            btnBuyHome = NewButton("btnBuyHome", "Buy Home edition", cintLeft, 156, 236);
            btnBuyHome.Click += new EventHandler(btnBuyHome_Click);
            btnBuyProfessional = NewButton("btnBuyProfessional", Resources.BuyNowSynchPST + " (Professional)", cintLeft + 252, 156, 236);
            btnBuyProfessional.Click += new EventHandler(btnBuyProfessional_Click);

            lblLicenseKey = NewLabel("lblLicenseKey", cintLeft, 211, 110, 20);
            lblLicenseKey.Text = "License key:";
            txtLicenseKey = NewTextEdit("txtLicenseKey", cintLeft + 120, 208, cintWidth - 120);
            lblName = NewLabel("lblName", cintLeft, 241, 110, 20);
            lblName.Text = "Name:";
            txtName = NewTextEdit("txtName", cintLeft + 120, 238, cintWidth - 120);
            lblEmail = NewLabel("lblEmail", cintLeft, 271, 110, 20);
            lblEmail.Text = "Email address:";
            txtEmail = NewTextEdit("txtEmail", cintLeft + 120, 268, cintWidth - 120);
            btnEnterLicense = NewButton("btnEnterLicense", "Enter license", cintLeft + cintWidth - 160, 300, 160);
            btnEnterLicense.Click += new EventHandler(btnEnterLicense_Click);

            btnContinue = NewButton("btnContinue", "Continue evaluation", cintLeft + cintWidth - 160, 352, 160);
            btnContinue.Click += new EventHandler(btnClose_Click);
            btnClose = NewButton("btnClose", "Close", cintLeft + cintWidth - 160, 352, 160);
            btnClose.Click += new EventHandler(btnClose_Click);

            this.SuspendLayout();
            this.Controls.AddRange(new Control[]
            {
                lblStatus, lblDaysLeft, lblBuy, btnBuyHome, btnBuyProfessional,
                lblLicenseKey, txtLicenseKey, lblName, txtName, lblEmail, txtEmail, btnEnterLicense,
                btnContinue, btnClose
            });
            this.Name = "frmTrial";
            this.Text = string.Format("SynchPST for Outlook - {0}", Resources.Trial);
            this.ClientSize = new Size(cintLeft * 2 + cintWidth, 396);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = btnEnterLicense;
            this.ResumeLayout(false);
        }

        private static Label NewLabel(string strName, int intLeft, int intTop, int intWidth, int intHeight)
        {
            Label lbl = new Label();
            lbl.Name = strName;
            // Labels keep a fixed size so longer resource texts wrap inside their box instead of
            // growing over the controls below.
            lbl.AutoSize = false;
            lbl.Location = new Point(intLeft, intTop);
            lbl.Size = new Size(intWidth, intHeight);
            return lbl;
        }

        private static SimpleButton NewButton(string strName, string strText, int intLeft, int intTop, int intWidth)
        {
            SimpleButton btn = new SimpleButton();
            btn.Name = strName;
            btn.Text = strText;
            btn.Location = new Point(intLeft, intTop);
            btn.Size = new Size(intWidth, 28);
            return btn;
        }

        private static TextEdit NewTextEdit(string strName, int intLeft, int intTop, int intWidth)
        {
            TextEdit txt = new TextEdit();
            txt.Name = strName;
            txt.Location = new Point(intLeft, intTop);
            txt.Size = new Size(intWidth, 22);
            return txt;
        }
    }
}
