using System;
using System.Windows.Forms;
using System.Drawing;

namespace SynchPST
{
    public partial class frmAbout : DevExpress.XtraEditors.XtraForm
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When form is shown, draw a horizontal line
        /// </summary>
        private void frmAbout_Shown(object sender, EventArgs e)
        {
            //Begin message for the method
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "frmAbout_Shown");
            try
            {                
                Pen p = new Pen(Color.Black);
                Graphics g = this.CreateGraphics();
                g.DrawLine(p, 10, 300, this.Width - 10, 300);
                // Pen and Graphics hold GDI handles, so both are disposed as soon as the line is
                // drawn.
                p.Dispose();
                g.Dispose();
            }
            finally
            {
                //End message for the method
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "frmAbout_Shown");
            }
        }

        /// <summary>
        /// Close About Form
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If an email address is clicked, email client will open
        /// </summary>
        private void hyperlinkEmail_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The check ignores case, so a value already starting with "MAILTO:" is not prefixed
            // again.
            if (!e.EditValue.ToString().ToLower().StartsWith("mailto:"))
                e.EditValue = "mailto:" + e.EditValue.ToString();

            this.Close();
        }        

        /// <summary>
        /// Show version
        /// </summary>
        private void frmAbout_Load(object sender, EventArgs e)
        {
            this.lblVersion.Text = string.Format("Version: {0}", clsUtilities.GetAssemblyVersion());
            this.hyperlinkEmail.EditValue = Properties.Settings.Default.SupportEmailAddress;
            this.linkInternet.EditValue = Properties.Settings.Default.HomePageUrl;
        }       
    }
}
