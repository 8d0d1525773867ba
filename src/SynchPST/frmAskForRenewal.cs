/*
 * Asks the user whether to renew and returns the answer as a number. The caller may set MonthsUsed
 * to fill the description text, then calls ReadData. ReadData shows the form modally, and each
 * button handler stores its code in intResult before closing the form. If the form is closed
 * without a button, intResult keeps its last value, which is 0 on a new form.
 */
using System;
using System.Windows.Forms;

namespace SynchPST
{
    public partial class frmAskForRenewal : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Write-only setter that replaces the %months% placeholder in the label text. For example,
        /// with value 3, "used %months% months" becomes "used 3 months". After the first set the
        /// placeholder is gone, so later sets change nothing.
        /// </summary>
        public int MonthsUsed
        {
            set
            {
                string strMessage = this.lblDescription.Text;
                strMessage = strMessage.Replace("%months%", value.ToString());
                this.lblDescription.Text = strMessage;
            }
        }

        /// <summary>
        ///     Possible outputs: 0 = The user answered No
        ///                       1 = The user answered Yes
        ///                       2 = The user already has a key
        /// </summary>
        private int intResult = 0;

        public int ReadData()
        {
            //Begin message for the method
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "ReadData");
            try
            {

                // ShowDialog blocks until a handler closes the form, so intResult is read only
                // after the user has chosen.
                this.ShowDialog();

                return intResult;
            }
            finally
            {
                //End message for the method
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "ReadData");
            }
        }

        public frmAskForRenewal()
        {
            InitializeComponent();

        }

        private void btnHaveKey_Click(object sender, EventArgs e)
        {
            intResult = 2;
            this.Close();
        }        

        private void btnYes_Click(object sender, EventArgs e)
        {
            intResult = 1;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            intResult = 0;
            this.Close();
        }        
    }
}
