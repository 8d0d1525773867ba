using System;
using System.Diagnostics;
using System.Windows.Forms;
using Gurock.SmartInspect;
using SynchPST.Properties;

namespace SynchPST
{
    /// <summary>
    /// The program's shared enums and state, and the web pages it opens.
    /// </summary>
    public static class clsGlobal
    {
        /// <summary>
        /// What a job does with an item or folder. Unassigned is the default of every new message
        /// and job and means "not yet decided".
        /// </summary>
        public enum wisAction
        {
            Unassigned,
            Delete,
            Get,
            Push,
            Skip,
            DeleteFolderSource,
            DeleteFolderTarget,
            UnreadStateChanged,
            CreateFolderSource,
            CreateFolderTarget
        }

        public enum wisFolderType
        {
            MailFolder,
            CalendarFolder,
            ContactFolder,
            TaskFolder,
            JournalFolder,
            NotesFolder,
            DeletedFolder,
            OutboxFolder,
            UnsupportedFolder
        }

        /// <summary>
        /// Which side wins every further conflict. DontKnow, the default, asks the user.
        /// </summary>
        public enum KeepAlways
        {
            DontKnow,
            Source,
            Target
        }

        public enum BuyNowArguments
        {
            Home,
            Professional,
            Upgrade,
            HomeRenewal,
            ProfessionalRenewal
        }

        public static frmSplash myFrmSplashScreen;
        public static bool bolSplashScreenShown;
        public static bool UseRedemptionLoader = false;
        public static Redemption.MAPIUtils myMapiUtils;
        public static string strDefaultOutlookProfile;

        public static void OpenHomePage()
        {
            OpenPage(Settings.Default.HomePageUrl, Resources.HomePageCouldNotBeOpened, Resources.ProblemOpeningHomePage);
        }

        public static void OpenDownloadPage()
        {
            OpenPage(Settings.Default.DownloadPageUrl, Resources.DownloadPageX0CouldNotBeOpened, Resources.ProblemOpeningDownloadPage);
        }

        public static void OpenBuyRenewalPage()
        {
            OpenPage(Settings.Default.RenewalPageUrl, Resources.HomePageCouldNotBeOpened, Resources.ProblemOpeningHomePage);
        }

        /// <summary>
        /// Opens the address in the browser; on failure tells the user which page could not be
        /// opened and why.
        /// </summary>
        internal static void OpenPage(string strUrl, string strCaption, string strText)
        {
            SiAuto.Main.LogMessage(string.Format("Opening {0}", strUrl));
            try
            {
                ShellOpen(strUrl);
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                MessageBox.Show(string.Format(strText, ex.Message), string.Format(strCaption, strUrl), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens a document or address with the desktop's handler. Mono's shell execute does not
        /// hand them on, so on Unix the desktop's opener is started directly.
        /// </summary>
        internal static void ShellOpen(string strTarget)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + strTarget + "\"") { UseShellExecute = false });
            }
            else
            {
                Process.Start(strTarget);
            }
        }
    }
}
