/*
 * Drives the settings dialog through the main window's File menu and checks what its general check
 * boxes show, save and discard. Options reads the six boxes in generalOptions order, and ClickAll
 * toggles every one before pressing the named button. After one ClickAll, each box therefore holds
 * the opposite of what it showed. Further tests check that the log-file button leaves the dialog
 * open and that the help timer sets a tooltip hint only while the option is on.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using SynchPST.Properties;
using Xunit;

namespace SynchPST.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The order matters: every expected bool array in these tests follows these names position
        /// by position.
        /// </summary>
        private static readonly string[] generalOptions =
        {
            "chkShowActiveHelp", "chkOpenLastUsedSession", "chkStartWithNewLogFile",
            "chkScanDeeply", "chkSynchronizeDeletions", "chkAskForLogFile"
        };

        private static bool[] Options(frmSettings s)
        {
            return generalOptions.Select(o => App.Field<CheckEdit>(s, o).Checked).ToArray();
        }

        private static void ClickAll(frmSettings s, string button)
        {
            foreach (string o in generalOptions)
            {
                App.Field<CheckEdit>(s, o).ClickByUser();
            }
            App.Field<Button>(s, button).PerformClick();
        }

        [Fact]
        public void GeneralOptionsAreSavedAndSurviveARestart()
        {
            Start.Fresh();
            bool[] shown = null;
            App.Run(f =>
            {
                App.Menu(f, "File", "Settings...");
                // The synchronisation reads these from the main window's task.
                clsSyncTask task = App.Field<clsSyncTask>(f, "mySyncTask");
                Assert.False(task.CheckDeletedItems);
                Assert.False(task.AskForLogFileAfterSynchronization);
            }, d => d.On<frmSettings>(s =>
            {
                Layout.AssertPlacedAndLabelled(s);
                shown = Options(s);
                ClickAll(s, "btnOK");
            }));
            // The defaults of a fresh start: every box on except chkStartWithNewLogFile.
            Assert.Equal(new[] { true, true, false, true, true, true }, shown);

            Settings.Default.Reload();
            // Reload reads what OK stored, and the four values are the defaults inverted:
            // true,true,false,true became false,false,true,false.
            Assert.Equal(new[] { false, false, true, false }, new[] { Settings.Default.UseActiveHelp,
                Settings.Default.LoadLastSession, Settings.Default.StartWithNewLogFile, Settings.Default.ScanDeeply });
            App.Run(f => App.Menu(f, "File", "Settings..."), d => d.On<frmSettings>(s =>
            {
                shown = Options(s);
                ClickAll(s, "btnCancel");
            }));
            // Reopened after the save, every box shows its inverted value; the last two boxes, on
            // at the first opening, are now off.
            Assert.Equal(new[] { false, false, true, false, false, false }, shown);
            Assert.False(Settings.Default.UseActiveHelp);       // Cancel keeps what was saved
        }

        [Fact]
        public void OpenLogFileOpensTheLogAndLeavesTheDialogOpen()
        {
            Start.Fresh();
            TestEnvironment.ForgetOpened();
            DialogResult result = DialogResult.OK;
            App.Run(f => App.Menu(f, "File", "Settings..."), d => d.On<frmSettings>(s =>
            {
                App.Field<Button>(s, "btnOpenLogFile").PerformClick();
                result = s.DialogResult;
                s.Close();
            }));
            // None shows that the button set no dialog result, so the dialog stayed open until the
            // test closed it.
            Assert.Equal(DialogResult.None, result);
            TestEnvironment.AssertOpened(System.IO.Path.Combine(clsUtilities.GetLogFolderPath(), "SynchPST-Textlog.txt"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ActiveHelpShowsItsHintsWhileTheOptionIsOn(bool on)
        {
            Start.Fresh();
            Settings.Default.UseActiveHelp = on;
            string hint = "";
            App.Run(f =>
            {
                Timer timer = App.Field<Timer>(f, "tmrActiveHelp");
                // A 50 ms interval lets the help timer fire well inside WaitFor's ten-second
                // limit; the test then waits until the timer is no longer enabled.
                timer.Interval = 50;
                App.WaitFor(() => !timer.Enabled);
                hint = App.Field<ToolTipController>(f, "myToolTipController").HintText;
            });
            if (on)
            {
                Assert.StartsWith(Resources.HereYouSelectTheSourceFile, hint);
            }
            else
            {
                // hint starts as "", so Null proves that HintText itself was null, not merely
                // empty.
                Assert.Null(hint);
            }
        }
    }
}
