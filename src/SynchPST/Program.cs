/*
 * Runs the startup sequence of a Windows Forms application, in order. It repairs or upgrades the
 * user settings file, sets up SmartInspect logging and opens a SQLite database through XPO. It
 * then loads licence and evaluation data, and gates the start on that data. Only when the gate
 * passes does it optionally show a splash screen, prepare the Outlook helper utilities and run the
 * main form. The helper methods exchange state through static members of clsGlobal and
 * clsLicenseInformation.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SynchPST.Properties;
using Gurock.SmartInspect;
using System.Diagnostics;
using System.Threading;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System.Configuration;


namespace SynchPST
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it precedes every form in
            // Main.
            Application.SetCompatibleTextRenderingDefault(false);
            // Aligns the UI culture with the regional formatting culture, so localized resources
            // follow the user's regional settings.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                //Upgrade Settings
                if (SynchPST.Properties.Settings.Default.CallUpgrade)
                {
                    // Upgrade pulls user settings from a previous version. The flag is then
                    // cleared and saved, so the copy happens only while CallUpgrade is still set.
                    SynchPST.Properties.Settings.Default.Upgrade();
                    SynchPST.Properties.Settings.Default.CallUpgrade = false;
                    SynchPST.Properties.Settings.Default.Save();
                }
            }
            catch (ConfigurationException ce)
            {
                //Upgrade can fail with ConfigurationError due to unknown section which is This is a known bug with the .net Framework.
                //We will try to fix the error by simply deleting the configuration file, it will then then recreated automatically.
                SiAuto.Main.LogException(ce);
                // The exception names the broken configuration file.
                string configurationFileName=ce.Filename;
                try
                {
                    SiAuto.Main.LogMessage(string.Format("Trying to delete Configuration File {0}",configurationFileName));
                    // The file is deleted so that a fresh one is created on the next start. If
                    // deleting or restarting throws, the error is only logged and startup
                    // continues.
                    File.Delete(configurationFileName);
                    SiAuto.Main.LogMessage("Starting application again");
                    Application.Restart();
                    // Restart launches a new instance, and killing the current process stops this
                    // one from continuing with the broken configuration.
                    Process.GetCurrentProcess().Kill();
                }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);
                }
            }


   

            //InitializeLogOrTracing
            SiAuto.Si.Enabled = true;
            SiAuto.Si.DefaultLevel = Gurock.SmartInspect.Level.Debug;
            SiAuto.Si.AppName = "SynchPST";
            InitializeLogOrTracing();
            SiAuto.Main.LogMessage("Starting SynchPST for Outlook");
            SiAuto.Main.LogMessage(string.Format("Running version {0}", clsUtilities.GetAssemblyVersion()));
            SiAuto.Main.LogMessage("Initializing Database connection");
            // Sets the process-wide default data layer, which later XPO sessions use when none is
            // given explicitly.
            InitXpoDataAccessLayer();
            SiAuto.Main.LogMessage("Database connection established");

            SiAuto.Main.LogDebug("Preparing start");
            clsLicenseInformation.provider = new Infralution.Licensing.EncryptedLicenseProvider();
            // The licence is read from the licence file using the parameters stored in resources;
            // the evaluation monitor tracks days of use.
            clsLicenseInformation._license = clsLicenseInformation.provider.GetLicense(Resources.LicenseParameters, clsLicenseInformation._licenseFile);
            clsLicenseInformation.evaluationMonitor = new Infralution.Licensing.RegistryEvaluationMonitor("sOcqGLHWM4KKz96P3LIF");

            SiAuto.Main.LogDebug("Start successful");

            bool bolGo = false;
            SiAuto.Main.LogDebug("Checking User");
            // On the first day of use DaysInUse is 0, so the application starts unchecked; from
            // then on UserRegistered decides.
            if (clsLicenseInformation.evaluationMonitor.DaysInUse > 0)
            {
                bolGo = UserRegistered();
            }
            else
            {
                bolGo = true;
            }

            SiAuto.Main.LogDebug(string.Format("User Checked. Result: {0}", bolGo));

            //Start 
            if (bolGo == true)
            {
                // The check is a plain substring match, so any parameter text containing "/hide"
                // suppresses the splash screen.
                string strStartParameters = clsUtilities.GetStartParameters();

                //Start Splashscreen
                if (!strStartParameters.Contains("/hide"))
                {
                    clsGlobal.myFrmSplashScreen = new frmSplash();
                    clsGlobal.myFrmSplashScreen.Show();
                    clsGlobal.bolSplashScreenShown = true;
                }

                SiAuto.Main.LogMessage("Initializing Outlook connection");
                // Fills clsGlobal.myMapiUtils before the main form is constructed.
                InitializeSynchPST();
                // Run blocks until the main form closes; only then is the closing message logged.
                Application.Run(new frmMain());
                SiAuto.Main.LogMessage(string.Format("SynchPST is closing!{0}{0}", Environment.NewLine));
                Application.Exit();
            }

        }
        /// <summary>
        /// Returns true when the licence is registered. Otherwise it shows the trial form and
        /// returns true if that form reports Registered, or if the evaluation has not expired. In
        /// any other case it returns false and Main ends without opening a window.
        /// </summary>
        private static bool UserRegistered()
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "UserRegistered");
            bool functionReturnValue = false;
            try
            {
                if ((clsLicenseInformation.Registered== false))
                {
                    // The using block disposes the trial form once its result has been read.
                    using (frmTrial myfrm = new frmTrial())
                    {
                        if (myfrm.ReadData(0) == frmTrial.RegisteredSuccessFully.Registered)
                            functionReturnValue=true;
                        else if (clsLicenseInformation.Expired == false) functionReturnValue=true;
                    }
                }
                else
                {
                    functionReturnValue = true;
                }
            }
            finally
            {
                // The finally block keeps EnterMethod and LeaveMethod paired in the log, even when
                // the check throws.
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "UserRegistered");
            }
            return functionReturnValue;
        }

        private static void InitializeSynchPST()
        {
            if (clsGlobal.UseRedemptionLoader == true)
            {
                // These locations are assigned before CreateMapiUtils is called, and only when
                // clsGlobal.UseRedemptionLoader is true.
                Redemption.RedemptionLoader.DllLocation32Bit="redemption.dll";
                Redemption.RedemptionLoader.DllLocation64Bit = "redemption64.dll";
            }
            
            //Initialize Outlook
            SiAuto.Main.LogMessage("Loading Utilities");
            clsGlobal.myMapiUtils = clsOutlookHelpers.CreateMapiUtils();
      
                
        }

        private static void InitializeLogOrTracing()
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "InitializeLogOrTracing");
            try
            {
                SiAuto.Si.Enabled = true;
                SiAuto.Si.DefaultLevel = Gurock.SmartInspect.Level.Debug;
                SiAuto.Si.AppName = "SynchPST";

                StringBuilder connections = new StringBuilder();
                string logFolderPath = clsUtilities.GetLogFolderPath();
                // For example, a log folder C:\Logs gives C:\Logs\SynchPST-Textlog.txt.
                logFolderPath = string.Format("{0}\\{1}-Textlog.txt", logFolderPath, SiAuto.Si.AppName);
                string strAppend = "true";
                // When StartWithNewLogFile is set, append becomes false, so the text log starts
                // fresh instead of growing.
                if (SynchPST.Properties.Settings.Default.StartWithNewLogFile)
                {
                    strAppend = "false";
                }
                // The text log records message level and above, split into at most 10 parts.
                connections = connections.Append(string.Format("text(append=" + strAppend + ", filename=\"{0}\", maxparts=10, maxsize=5000, indent=true, level=message)", logFolderPath));
                if (SynchPST.Properties.Settings.Default.LogDebug == true)
                {
                    string logSilFolderPath = clsUtilities.GetLogFolderPath();
                    logSilFolderPath = string.Format("{0}\\{1}-Log.sil", logSilFolderPath, SiAuto.Si.AppName);
                    // With LogDebug set, an encrypted .sil file at debug level is added. The
                    // trailing comma separates it from the pipe connection appended next.
                    connections = connections.Append(string.Format(", file(filename=\"{0}\", maxparts=10, maxsize=5000, level=debug, encrypt=true, key=LOG_KEY_PLACEHOLDER),", logSilFolderPath));
                    connections = connections.Append("pipe()");
                }
                // The whole comma-separated connections string is applied in one assignment.
                SiAuto.Si.Connections = connections.ToString();
                // Marks the start of the process in the log output.
                SiAuto.Main.EnterProcess(SiAuto.Si.AppName);      
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "InitializeLogOrTracing");
            }
            
        }
        static void InitXpoDataAccessLayer()
        {
            string localSourceFolderPath = clsUtilities.GetLocalAppFolderPath();
            localSourceFolderPath+= "\\SynchPSTSettings.db";
            // The database file SynchPSTSettings.db lives in the local application folder.
            string connectionString = SQLiteConnectionProvider.GetConnectionString(localSourceFolderPath);

            // DatabaseAndSchema creates the database file and any missing tables on first use.
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(connectionString, AutoCreateOption.DatabaseAndSchema);
        }







    }
}
