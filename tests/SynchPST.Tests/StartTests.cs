/*
 * Tests start-up, window geometry, the log and the Help menu, and holds the helpers the other test
 * classes use to run the program. App.Run registers any dialog rules, then main as the main-window
 * handler, on one Dialogs instance and calls Start.Run, which returns only when Program.Main ends.
 * An exception from main is caught so the window still closes, and is rethrown afterwards with its
 * own stack. UpdateServer points the shared UpdateCheckUrl setting at a local listener and
 * restores it on Dispose. Layout checks a form's controls recursively for placement and text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using SynchPST.Properties;
using Xunit;

namespace SynchPST.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartOpensMainWindowAfterSplashUnlessHidden(bool hide)
        {
            Start.Fresh();
            // The splash fields are static, so they are cleared for the assertion to see this
            // run's splash and not one left by an earlier test.
            clsGlobal.myFrmSplashScreen = null;
            clsGlobal.bolSplashScreenShown = false;
            App.Run(f =>
            {
                // With /hide no splash form is created at all.
                Assert.Equal(!hide, clsGlobal.myFrmSplashScreen != null);
                // The main window closes the splash once it is loaded.
                Assert.True(hide || clsGlobal.myFrmSplashScreen.IsDisposed);
                Assert.Equal(clsUtilities.ShowVersion(), f.Text);
                Assert.StartsWith("SynchPST for Outlook - ", f.Text);
                Assert.Equal(new[] { "File", "Help" }, f.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.StartsWith("This copy is not licensed.", App.Field<BarStaticItem>(f, "stbLicensedTo").Caption);
            }, null, hide ? new[] { "/hide" } : new string[0]);
        }

        [Fact]
        public void StartLogsMessagesAndNewLogFileOverwritesTheLog()
        {
            Start.Fresh();
            App.Run(f => { });
            App.Run(f => { });
            string log = Start.LogText();
            // Without StartWithNewLogFile both starts write to one log, so the start line appears
            // twice.
            Assert.Equal(2, Regex.Matches(log, "Starting SynchPST for Outlook").Count);
            Assert.Contains("Initializing Database connection", log);
            Assert.Contains("Database connection established", log);
            Assert.DoesNotContain("Preparing start", log);      // debug level is left out

            Settings.Default.StartWithNewLogFile = true;
            App.Run(f => { });
            // The third start overwrites the file, leaving exactly one start line.
            Assert.Single(Regex.Matches(Start.LogText(), "Starting SynchPST for Outlook").Cast<Match>());
        }

        [Fact]
        public void EndAndClosingSaveTheGeometryAndTheNextStartRestoresIt()
        {
            Start.Fresh();
            // The stored form is left|top|width|height|state, applied at start.
            Settings.Default.GeometryFrmMain = "120|90|800|560|Normal";
            App.Run(f =>
            {
                Assert.Equal(new Rectangle(120, 90, 800, 560), f.Bounds);
                f.Bounds = new Rectangle(60, 40, 900, 640);
                App.Menu(f, "File", "Exit");
            });
            // Reload drops in-memory values and reads the persisted ones, proving the Exit path
            // actually saved.
            Settings.Default.Reload();
            Assert.Equal("60|40|900|640|Normal", Settings.Default.GeometryFrmMain);
            // This run ends with App.Run closing the window instead of the Exit menu, so the
            // closing path must save too.
            App.Run(f =>
            {
                Assert.Equal(new Rectangle(60, 40, 900, 640), f.Bounds);
                f.Bounds = new Rectangle(30, 20, 760, 540);
            });
            Settings.Default.Reload();
            Assert.Equal("30|20|760|540|Normal", Settings.Default.GeometryFrmMain);
        }

        [Theory]
        [InlineData("")]
        [InlineData("10|20|abc|400|Normal")]
        [InlineData("10|20|300|400|Sideways")]
        public void BadGeometryLeavesTheWindowAsItIs(string geometry)
        {
            // A manual start position keeps the given bounds, so any change GeometryFromString
            // makes would show.
            using (Form f = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(50, 60, 500, 400) })
            {
                // An empty string, a non-numeric width and an unknown state must each be ignored
                // whole, not applied in part.
                clsFormTools.GeometryFromString(geometry, f);
                Assert.Equal(new Rectangle(50, 60, 500, 400), f.Bounds);
            }
        }

        [Fact]
        public void GeometryOffAllScreensTakesOnlyTheSize()
        {
            using (Form f = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(50, 60, 500, 400) })
            {
                // -9000,-9000 lies on no screen, so only 640 by 480 is taken and the location
                // stays 50,60.
                clsFormTools.GeometryFromString("-9000|-9000|640|480|Normal", f);
                Assert.Equal(new Rectangle(50, 60, 640, 480), f.Bounds);
            }
        }

        [Fact]
        public void CheckForUpdatesOffersTheDownloadPageForANewerVersion()
        {
            Start.Fresh();
            TestEnvironment.ForgetOpened();
            using (var server = new UpdateServer("99.0.0.0"))
            {
                // The question containing "new update" is answered Yes, which is what sends the
                // download page to the opener.
                App.Run(f => App.Menu(f, "Help", "Check for updates"),
                    d => d.OnMessage("new update", DialogResult.Yes));
                // Exactly one HTTP request reached the server.
                Assert.Equal(1, server.Requests);
            }
            TestEnvironment.AssertOpened(Settings.Default.DownloadPageUrl);
        }

        [Theory]
        [InlineData("same", "YouAreUsingTheLatestRelease")]
        [InlineData("<html>moved</html>", "UpdateCheckIsImpossibleBecauseWebConnectio")]
        [InlineData(null, "UpdateCheckIsImpossibleBecauseWebConnectio")]
        public void CheckForUpdatesTellsInAnAlert(string answer, string resource)
        {
            Start.Fresh();
            // "same" answers with the running version; null leaves nothing listening, so the
            // request cannot connect.
            using (new UpdateServer(answer == "same" ? clsUtilities.GetAssemblyVersion() : answer))
            {
                App.Run(f =>
                {
                    App.Menu(f, "Help", "Check for updates");
                    // Exactly one alert is open, and its text is the resource named by the case.
                    Assert.Equal(new[] { Resources.ResourceManager.GetString(resource) },
                        App.Field<AlertControl>(f, "myAlert").OpenAlerts.Select(a => a.Text));
                });
            }
        }

        [Theory]
        [InlineData(6, 0)]
        [InlineData(8, 1)]
        public void AutomaticUpdateCheckRunsAtMostOnceAWeek(int daysSinceLastCheck, int requests)
        {
            Start.Fresh();
            // The one-shot update timers of main windows that earlier tests closed early still tick
            // on this thread; they go by first, while no check is due.
            for (DateTime end = DateTime.Now.AddSeconds(1.5); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
            // Six days back is inside the week, so no request is expected; eight days back is
            // expected to bring one.
            DateTime lastCheck = DateTime.Now.AddDays(-daysSinceLastCheck);
            Settings.Default.LastUpdateCheck = lastCheck;
            using (var server = new UpdateServer(clsUtilities.GetAssemblyVersion()))
            {
                App.Run(f =>
                {
                    var timer = App.Field<System.Windows.Forms.Timer>(f, "myAutoUpdateTimer");
                    var worker = App.Field<System.ComponentModel.BackgroundWorker>(f, "bgworkerUpdateCheck");
                    // Waits until the timer has fired and the background check has finished, so
                    // the request count read below is final.
                    App.WaitFor(() => !timer.Enabled && !worker.IsBusy);
                });
                Assert.Equal(requests, server.Requests);
            }
            // Only a check that was made counts as the last one.
            Assert.Equal(requests == 0, Settings.Default.LastUpdateCheck == lastCheck);
        }

        [Fact]
        public void HomepageAndBuyMenusOpenTheirPages()
        {
            Start.Fresh();
            TestEnvironment.ForgetOpened();
            App.Run(f =>
            {
                App.Menu(f, "Help", "Homepage");
                App.Menu(f, "Help", Resources.BuyNowSynchPST);
            });
            TestEnvironment.AssertOpened(Settings.Default.HomePageUrl, Settings.Default.BuyProfessionalUrl);
        }

        [Fact]
        public void AboutShowsTheVersionAndItsMailLinkOpensAMailAddress()
        {
            Start.Fresh();
            TestEnvironment.ForgetOpened();
            string version = null;
            App.Run(f => App.Menu(f, "Help", "About SynchPST for Outlook"), d => d.On<frmAbout>(a =>
            {
                Layout.AssertPlacedAndLabelled(a);
                version = App.Field<LabelControl>(a, "lblVersion").Text;
                App.Field<HyperLinkEdit>(a, "hyperlinkEmail").ClickLink();
            }));
            Assert.Equal("Version: " + clsUtilities.GetAssemblyVersion(), version);
            TestEnvironment.AssertOpened("mailto:" + Settings.Default.SupportEmailAddress);
        }
    }

    internal static class Layout
    {
        /// <summary>Each visible control lies inside its parent, and each label or button has a text.</summary>
        public static void AssertPlacedAndLabelled(Control parent)
        {
            // Only visible controls are checked, and each one is searched recursively for its own
            // children.
            foreach (Control c in parent.Controls.Cast<Control>().Where(c => c.Visible))
            {
                // Contains needs the whole child rectangle inside the parent's client area; a zero
                // width or height also fails.
                Assert.True(parent.ClientRectangle.Contains(c.Bounds) && c.Width > 0 && c.Height > 0, c.Name + " is outside " + parent.Name);
                if (c is Label || c is ButtonBase)
                {
                    Assert.False(string.IsNullOrWhiteSpace(c.Text), c.Name + " has no text");
                }
                AssertPlacedAndLabelled(c);
            }
        }
    }

    /// <summary>
    /// Starts the program with a command line of its own and acts on its main window; waits,
    /// menus and the pages the desktop's opener was asked for.
    /// </summary>
    internal static class App
    {
        /// <summary>
        /// Runs the program with the given arguments (none: an empty command line), calls main on
        /// its main window, then closes the window unless main did; rethrows what main threw.
        /// </summary>
        public static void Run(Action<frmMain> main, Action<Dialogs> rules = null, params string[] args)
        {
            // Holds what main threw until the program has ended.
            Exception failure = null;
            using (var d = new Dialogs())
            {
                // Caller rules go in before the main-window handler, so they are already in place
                // when the first dialog opens.
                rules?.Invoke(d);
                d.On<frmMain>(f =>
                {
                    // The exception is kept instead of escaping the window handler, and the window
                    // is closed either way, so Main returns and Start.Run can restore the command
                    // line.
                    try { main(f); }
                    catch (Exception e) { failure = e; }
                    finally { if (!f.IsDisposed) f.Close(); }
                });
                // Blocks until Program.Main returns; main runs from within it once the main window
                // appears.
                Start.Run(args);
            }
            // Rethrown after Dialogs is disposed; Capture keeps the stack trace from main.
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Keeps the calling window's messages flowing until the condition holds (10 s at most).</summary>
        public static void WaitFor(Func<bool> condition)
        {
            // Polls every 10 ms while pumping messages, so timers and window updates on this
            // thread keep running while it waits.
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition() && sw.Elapsed.TotalSeconds < 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more after the loop, so a condition still false after ten seconds fails
            // the test.
            Assert.True(condition(), "condition not met within 10 s");
        }

        /// <summary>Clicks the menu entry reached through the captions given, as a user does.</summary>
        public static void Menu(Form f, params string[] path)
        {
            // Starts at the top-level menu and steps one drop-down level per caption.
            ToolStripItemCollection items = f.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string caption in path)
            {
                // Single throws if a caption is missing at its level or appears there twice.
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == caption);
                items = item.DropDownItems;
            }
            // An empty path leaves item null, so this call throws.
            item.PerformClick();
        }

        /// <summary>
        /// Forwards to Dialogs.Field, so both helper classes read named members the same way.
        /// </summary>
        public static T Field<T>(object owner, string name) => Dialogs.Field<T>(owner, name);
    }

    /// <summary>
    /// An update server on a free port of this machine that answers every request with the text
    /// given, and counts the requests; with null nothing listens on the port.
    /// </summary>
    internal sealed class UpdateServer : IDisposable
    {
        /// <summary>
        /// Bound to a free loopback port; its number goes into the shared UpdateCheckUrl setting.
        /// </summary>
        private readonly TcpListener listener;
        /// <summary>
        /// Read when the server is made, so Dispose can put the real URL back into the shared
        /// settings.
        /// </summary>
        private readonly string original = (string)Properties.Settings.Default["UpdateCheckUrl"];
        /// <summary>
        /// A public field so Interlocked can count on it while the test thread reads it.
        /// </summary>
        public int Requests;

        public UpdateServer(string answer)
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Properties.Settings.Default["UpdateCheckUrl"] = "http://localhost:" + port + "/version";
            if (answer == null)
            {
                // For null the listener stops at once; the URL still names the now-closed port, so
                // the program's request fails to connect.
                listener.Stop();
                return;
            }
            // A background thread cannot keep the test process alive; Stop in Dispose makes
            // AcceptTcpClient throw, which the empty catch turns into the end of the loop.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient c = listener.AcceptTcpClient())
                        using (NetworkStream s = c.GetStream())
                        {
                            var reader = new StreamReader(s, Encoding.ASCII);
                            // Reads the request line and the headers up to the first blank line;
                            // any request body is ignored.
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            Interlocked.Increment(ref Requests);
                            // The body length in bytes sets Content-Length; with Connection: close
                            // the stream then ends after the body.
                            byte[] body = Encoding.UTF8.GetBytes(answer);
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: "
                                + body.Length + "\r\nConnection: close\r\n\r\n");
                            s.Write(head, 0, head.Length);
                            s.Write(body, 0, body.Length);
                        }
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops accepting, which ends the answering thread, and restores the URL the settings held
        /// before.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
            Properties.Settings.Default["UpdateCheckUrl"] = original;
        }
    }
}
