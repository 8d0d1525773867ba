/*
 * A small information dialog: its close button dismisses it, and its other button opens a fixed
 * web page with the system's default handler while the dialog stays open.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SynchPST
{
    public partial class frmInternetOnly : XtraForm
    {
        public frmInternetOnly()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnShowSolution_Click(object sender, EventArgs e)
        {
            string url = @"http://support.microsoft.com/kb/195507";
            System.Diagnostics.Process.Start(url);
        }

    }
}
