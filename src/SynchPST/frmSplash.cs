using System.Drawing;
using System.Windows.Forms;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// The splash screen shown while the program starts: the splash picture and the version,
    /// borderless, centred and on top.
    /// </summary>
    public class frmSplash : Form
    {
        private readonly string strVersion;

        public frmSplash()
        {
            Bitmap bmpSplash = Resources.SynchPstSplash_2010;

            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.Name = "frmSplash";
            this.Text = "SynchPST for Outlook";
            this.BackColor = Color.White;
            this.BackgroundImage = bmpSplash;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = bmpSplash.Size;

            strVersion = string.Format("Version: {0}", clsUtilities.GetAssemblyVersion());
        }

        /// <summary>
        /// Shows the splash and paints it at once: the program shows it before any message loop
        /// runs.
        /// </summary>
        public new void Show()
        {
            base.Show();
            Application.DoEvents();
            this.Refresh();
        }

        /// <summary>
        /// Draws the version onto the picture's lower left corner.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, strVersion, this.Font, new Point(12, this.ClientSize.Height - 28), Color.Black);
        }
    }
}
