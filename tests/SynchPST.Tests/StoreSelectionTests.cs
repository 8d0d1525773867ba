/*
 * Exercises picking the left and right stores in the main window and the folder trees this fills.
 * The private Run queues one frmSelectDataStore choice per pick and hands them out in the order
 * the search buttons open the dialog, recording both trees as text after each pick. The choices
 * are a file path, an entry of the recent list, or a file bound in the profile that Profile
 * writes. FreshStores copies the embedded stores and sets the folder Store builds paths from, so
 * it must run first. The tests also cover refusals, corrupt and locked files, internet-only mode
 * and a remote-close request over UDP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Win32;
using Xunit;

namespace SynchPST.Tests
{
    /// <summary>Choosing the left and right stores and the folders to synchronise, in the main window.</summary>
    public class StoreSelectionTests
    {
        /// <summary>
        /// Set only by FreshStores; until then it is null.
        /// </summary>
        private string stores;

        private string Store(string name) => Path.Combine(stores, name);

        /// <summary>A fresh start with left.xml and right.xml as left.pst and right.pst.</summary>
        private void FreshStores()
        {
            stores = Path.Combine(Start.Fresh(), "stores");
            Start.StoreFile("left.xml", stores, "left.pst");
            Start.StoreFile("right.xml", stores, "right.pst");
        }

        /// <summary>Writes the default Outlook profile with these store files bound in it.</summary>
        private static void Profile(params string[] paths) =>
            new XElement("profile", paths.Select(p => new XElement("store", new XAttribute("path", p))))
                .Save(Environment.GetEnvironmentVariable("SYNCHPST_OUTLOOK_PROFILE"));

        // The user's choices in frmSelectDataStore.
        private static Action<frmSelectDataStore> OtherFile(string path) => f => Dialogs.ChooseStoreFile(f, path);

        /// <summary>
        /// Selects the path in the recent list, then confirms with OK.
        /// </summary>
        private static Action<frmSelectDataStore> Recent(string path) => f =>
        {
            Dialogs.Field<ComboBox>(f, "cboRecentlyUsed").SelectedItem = path;
            Dialogs.Click(f, "btnOK");
        };

        /// <summary>
        /// Selects the profile entry whose path matches, then confirms with OK.
        /// </summary>
        private static Action<frmSelectDataStore> Bound(string path) => f =>
        {
            // Column 1 holds the file path; Single fails unless the path is listed exactly once.
            Dialogs.Field<ListView>(f, "lvwOutlookDataFiles").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == path).Selected = true;
            Dialogs.Click(f, "btnOK");
        };

        /// <summary>
        /// Starts the program; in its main window picks a store on each side named (true: left),
        /// noting both trees after each pick, then runs act and closes the window.
        /// </summary>
        private static List<string> Run(Dialogs d, Action<frmMain> act, params (bool left, Action<frmSelectDataStore> choice)[] picks)
        {
            var trees = new List<string>();
            // Each opening of the dialog takes the next choice; an extra opening throws on the
            // empty queue.
            var choices = new Queue<Action<frmSelectDataStore>>(picks.Select(p => p.choice));
            d.On<frmSelectDataStore>(f => choices.Dequeue()(f));
            d.On<frmMain>(f =>
            {
                foreach (var p in picks)
                {
                    Dialogs.Click(f, p.left ? "btnSearchSource" : "btnSearchTarget");
                    // Entry i shows both trees after pick i; an empty tree leaves its side of " |
                    // " empty.
                    trees.Add(Tree(f, "trvSource", n => true) + " | " + Tree(f, "trvTarget", n => true));
                }
                act?.Invoke(f);
                // Closing the window lets Main return, so Start.Run and this method end.
                f.Close();
            });
            Start.Run();
            return trees;
        }

        /// <summary>
        /// Depth-first, each node before its children, which sets the order of the names in Tree's
        /// text.
        /// </summary>
        private static IEnumerable<TreeListNode> All(IEnumerable<TreeListNode> nodes) => nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        /// <summary>The nodes of a tree that match, as text: the root by its caption, folders by their paths.</summary>
        private static string Tree(frmMain f, string tree, Func<TreeListNode, bool> match) =>
            string.Join(",", All(Dialogs.Field<TreeList>(f, tree).Nodes).Where(match)
                .Select(n => n.ParentNode == null ? n.GetDisplayText(0) : ((clsSyncFolder)n.Tag).FolderPath));

        /// <summary>
        /// Only fully checked nodes count; parents in the indeterminate state are left out.
        /// </summary>
        private static string Ticked(frmMain f, string tree) => Tree(f, tree, n => n.CheckState == CheckState.Checked);

        [Fact]
        public void StoresArePickedFromFileNewFileProfileAndRecentListAndFillTheTrees()
        {
            FreshStores();
            XDocument left = XDocument.Load(Store("left.pst"));
            // A hidden folder and one named as the sync-problems setting are added; neither
            // appears in the expected left tree below.
            left.Root.Add(XElement.Parse("<folder name='Hidden' type='mail' hidden='true'/>"), XElement.Parse("<folder name='Sync Issues' type='mail'/>"));
            left.Save(Store("left.pst"));
            // The name Outlook gave its sync-issues folder, as the program keeps it.
            Properties.Settings.Default.SynchronizationProblemsFolderName = "Sync Issues";
            // Only right.pst is bound in the profile, so Bound can select it.
            Profile(Store("right.pst"));
            try
            {
                using (var d = new Dialogs())
                {
                    // Four picks: left from a file, right from the profile, right as a new file,
                    // and right again from the recent list.
                    List<string> trees = Run(d, null,
                        (true, OtherFile(Store("left.pst"))), (false, Bound(Store("right.pst"))),
                        (false, OtherFile(Store("new.pst"))), (false, Recent(Store("right.pst"))));
                    const string L = "Left store,Inbox,Inbox\\Projects,Calendar,Contacts,Tasks,Deleted Items";
                    const string R = "Right store,Inbox,Calendar,Contacts,Tasks,Deleted Items";
                    // The new file shows as root "new" with only Deleted Items, and the recent
                    // pick brings the full right tree back.
                    Assert.Equal(string.Join("\n", L + " | ", L + " | " + R, L + " | new,Deleted Items", L + " | " + R), string.Join("\n", trees));
                    Assert.True(File.Exists(Store("new.pst")));
                    // None of the four picks raised a message box.
                    Assert.Empty(d.Messages);
                }
            }
            finally
            {
                // Removed even if an assertion failed, so later tests see no profile.
                File.Delete(Environment.GetEnvironmentVariable("SYNCHPST_OUTLOOK_PROFILE"));
            }
        }

        [Fact]
        public void SameStoreOnBothSidesIsRefused()
        {
            FreshStores();
            Profile(Store("left.pst"));
            try
            {
                using (var d = new Dialogs())
                {
                    List<string> trees = Run(d, null, (true, OtherFile(Store("left.pst"))), (false, Bound(Store("left.pst"))));
                    // The second pick is refused, so the right side of the second tree stays
                    // empty.
                    Assert.EndsWith(" | ", trees[1]);
                    // Exactly one message, and it names the refusal.
                    Assert.Equal(new[] { "Data Store selected on the other side" }, d.Messages);
                }
            }
            finally
            {
                File.Delete(Environment.GetEnvironmentVariable("SYNCHPST_OUTLOOK_PROFILE"));
            }
        }

        [Fact]
        public void InternetOnlyModeShowsItsNoticeInsteadOfTheStoreDialog()
        {
            FreshStores();
            // A MailSupport value of 0 under this key is what puts the program into internet-only
            // mode in this test.
            const string setup = @"Office\9.0\Outlook\Setup";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(setup))
            {
                key.SetValue("MailSupport", "0");
            }
            try
            {
                bool notice = false, storeDialog = false;
                using (var d = new Dialogs())
                {
                    d.On<frmInternetOnly>(f => { notice = true; f.Close(); });
                    // The store-dialog choice only records that the dialog appeared, and closes
                    // it.
                    List<string> trees = Run(d, null, (true, f => { storeDialog = true; f.Close(); }));
                    // No store was loaded on either side.
                    Assert.Equal(" | ", trees[0]);
                }
                Assert.True(notice);
                Assert.False(storeDialog);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(setup, false);
            }
        }

        [Fact]
        public void TickedFoldersAreMirroredCountedAndKeptForTheStorePair()
        {
            FreshStores();
            // The same two file picks serve both runs.
            var pair = new (bool, Action<frmSelectDataStore>)[] { (true, OtherFile(Store("left.pst"))), (false, OtherFile(Store("right.pst"))) };
            string ticked = null, again = null, saved = null;
            clsSyncDataStore swapped = null;
            using (var d = new Dialogs())
            {
                Run(d, f =>
                {
                    var left = Dialogs.Field<TreeList>(f, "trvSource");
                    var right = Dialogs.Field<TreeList>(f, "trvTarget");
                    left.UserClickCheckBox(All(left.Nodes).Single(n => n.GetDisplayText(0) == "Inbox"));
                    right.UserClickCheckBox(All(right.Nodes).Single(n => n.GetDisplayText(0) == "Calendar"));
                    // The counter text is taken in the same line, right after both ticks.
                    ticked = Ticked(f, "trvSource") + " | " + Ticked(f, "trvTarget") + " | " + Dialogs.Field<LabelControl>(f, "lblFolderCounter").Text;
                }, pair);
            }
            // Closing saved the selection for the pair. Only the Professional edition ticks it again
            // (when it loads the last session); an unlicensed user picking the pair again gets none.
            using (var d = new Dialogs())
            {
                Run(d, f =>
                {
                    again = Ticked(f, "trvSource") + " | " + Ticked(f, "trvTarget") + " | " + Dialogs.Field<LabelControl>(f, "lblFolderCounter").Text;
                    var task = Dialogs.Field<clsSyncTask>(f, "mySyncTask");
                    // Reads what closing the first run stored for the pair, looked up source
                    // first.
                    saved = clsHelpers.GetDataStore(task.strSourceStoreId, task.strTargetStoreId).LastSelectedFolders;
                    swapped = clsHelpers.GetDataStore(task.strTargetStoreId, task.strSourceStoreId);
                }, pair);
            }
            // Ticking Inbox on the left also ticks Inbox\\Projects and the right Inbox; Calendar
            // ticked on the right is ticked on the left too; the counter shows 3, as many as are
            // ticked on the left.
            Assert.Equal("Inbox,Inbox\\Projects,Calendar | Inbox,Calendar | 3; Folders Selected", ticked);
            // The saved list joins the paths with |, not the comma Ticked uses.
            Assert.Equal("Inbox|Inbox\\Projects|Calendar", saved);
            // The pair is stored under source-then-target only.
            Assert.Null(swapped);
            Assert.Equal(" |  | 0; Folders Selected", again);
        }

        [Fact]
        public void StoreFileThatIsNoStoreIsReportedCorrupted()
        {
            FreshStores();
            // Plain text in place of the store XML makes the store fail to load.
            File.WriteAllText(Store("broken.pst"), "not a store");
            using (var d = new Dialogs())
            {
                List<string> trees = Run(d, null, (true, OtherFile(Store("broken.pst"))));
                Assert.Equal(" | ", trees[0]);
                // Single also requires that exactly one message appeared.
                Assert.Contains("seems to be corrupted", Assert.Single(d.Messages));
            }
        }

        [Fact]
        public void LockedStoreFileOnALocalPathIsReportedBlocked()
        {
            FreshStores();
            bool killer = false;
            // FileShare.None holds the file against any other opening during the pick; it is
            // released when the using ends.
            using (File.Open(Store("left.pst"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (var d = new Dialogs())
            {
                d.On<frmRemoteOutlookKiller>(f => { killer = true; f.Close(); });
                List<string> trees = Run(d, null, (true, OtherFile(Store("left.pst"))));
                Assert.Equal(" | ", trees[0]);
                Assert.Equal(new[] { "Pst file is blocked" }, d.Messages);
            }
            // A local path does not bring up the remote-close dialog.
            Assert.False(killer);
        }

        [Theory]
        [InlineData("OutlookKilled", true, "Outlook was closed successfully on the remote computer.")]
        [InlineData("OutlookAlive", false, "Connection is being created")]
        public void RemoteOutlookKillerAsksTheComputerOverUdpAndReportsItsAnswer(string answer, bool closed, string shown)
        {
            // clsSyncTask.CloseRemoteOutlook starts it for a locked file on \\computer\share\...; under
            // Mono such a path fails the folder check before, so it is started here as that method
            // does, for this computer.
            Start.Fresh();
            bool result = false;
            string label = null, request = null;
            // The responder listens on loopback at the port the request is sent to, and answers
            // just one datagram.
            using (var responder = new UdpClient(new IPEndPoint(IPAddress.Loopback, 22877)))
            {
                // Keeps the request text and sends the case's reply back to the sender's endpoint.
                responder.ReceiveAsync().ContinueWith(t =>
                {
                    request = Encoding.UTF8.GetString(t.Result.Buffer);
                    byte[] reply = Encoding.UTF8.GetBytes(answer);
                    responder.Send(reply, reply.Length, t.Result.RemoteEndPoint);
                });
                using (var d = new Dialogs())
                {
                    Run(d, f =>
                    {
                        using (var killer = new frmRemoteOutlookKiller())
                        {
                            // Runs with the main window as owner; result and label then reflect
                            // the reply that came back.
                            result = killer.KillRemoteOutlook("127.0.0.1", f);
                            label = Dialogs.Field<LabelControl>(killer, "lblProgress").Text;
                        }
                    });
                }
            }
            // The request text ends with the platform's newline.
            Assert.Equal("KillOutlook|5" + Environment.NewLine, request);
            Assert.Equal(closed, result);
            // "OutlookKilled" gives true with the success text; "OutlookAlive" gives false, and
            // the label still shows the connecting text.
            Assert.Equal(shown, label);
        }
    }
}
