/*
 * Lets the user choose a license edition to buy. MessageText reads and writes the label text
 * directly. Each buy button stores its edition in BuyNowArgument before closing the form, and the
 * designer gives those buttons DialogResult.OK, so callers can check either value.
 */
using System;
using System.Windows.Forms;

namespace SynchPST
{
    public partial class frmBuyNow : DevExpress.XtraEditors.XtraForm
    {
        public string MessageText
        { 
            get
            {
                return lblLicense.Text;
            }
            set
            {
                lblLicense.Text = value;
            }
        }
        string _MessageText = string.Empty;

        public clsGlobal.BuyNowArguments BuyNowArgument;

        public frmBuyNow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BuyNowArgument is not changed here, and the designer gives this button
        /// DialogResult.Cancel.
        /// </summary>
        private void btnBuyLater_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnBuyHome_Click(object sender, EventArgs e)
        {
            BuyNowArgument = clsGlobal.BuyNowArguments.Home;
            this.Close();
        }

        private void btnBuyProfessional_Click(object sender, EventArgs e)
        {
            BuyNowArgument = clsGlobal.BuyNowArguments.Professional;
            this.Close();
        }
    }
}
