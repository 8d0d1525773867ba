using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Xunit;

namespace SynchPST.Tests
{
    /// <summary>
    /// Synchronisation runs through the main window on two store files: A written from
    /// Data/left.xml, B from Data/right.xml.
    /// </summary>
    public class SyncTests
    {
        private readonly string a, b;

        public SyncTests()
        {
            string dir = Path.Combine(Start.Fresh(), "stores");
            a = Start.StoreFile("left.xml", dir, "a.pst");
            b = Start.StoreFile("right.xml", dir, "b.pst");
        }

        // ---- the user's part ----

        /// <summary>
        /// Starts the program, picks the left and the right store file in the main window, ticks
        /// every folder of the left tree, runs act there and closes the window. Rules set up in
        /// more come first; the preview is otherwise passed with Proceed and the
        /// buy-now reminder with Buy later. Returns the messages.
        /// </summary>
        private static List<string> Session(string left, string right, Action<frmMain> act, Action<Dialogs> more = null)
        {
            Exception failed = null;
            using (var d = new Dialogs())
            {
                more?.Invoke(d);
                d.PickStoreFiles(left, right);
                d.On<frmPreview>(f => Dialogs.Click(f, "btnProceed"));
                d.On<frmBuyNow>(f => Dialogs.Click(f, "btnBuyLater"));
                d.On<frmMain>(f =>
                {
                    Dialogs.Click(f, "btnSearchSource");
                    Dialogs.Click(f, "btnSearchTarget");
                    TreeList trv = Dialogs.Field<TreeList>(f, "trvSource");
                    if (!trv.Nodes[0].Checked)
                    {
                        trv.UserClickCheckBox(trv.Nodes[0]);
                    }
                    try
                    {
                        act(f);
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                    }
                    f.Close();
                });
                Start.Run();
                if (failed != null)
                {
                    throw new Exception(string.Join("\n", d.Messages), failed);
                }
                return d.Messages;
            }
        }

        private static clsSyncTask Task(frmMain f)
        {
            return Dialogs.Field<clsSyncTask>(f, "mySyncTask");
        }

        /// <summary>The job count the last search found, from the log.</summary>
        private static string LastJobsFound()
        {
            return System.Text.RegularExpressions.Regex.Matches(Start.LogText(), @"(\d+) Jobs found").Cast<System.Text.RegularExpressions.Match>().Last().Groups[1].Value;
        }

        // ---- the store files ----

        private static XElement Folder(XElement store, string path)
        {
            foreach (string name in path.Split('/'))
            {
                store = store?.Elements("folder").FirstOrDefault(e => (string)e.Attribute("name") == name);
            }
            return store;
        }

        private static string Name(XElement item)
        {
            return Prop(item, "Subject") ?? Prop(item, "FirstName") + " " + Prop(item, "LastName");
        }

        private static string Prop(XElement item, string name)
        {
            return (string)item.Elements("prop").FirstOrDefault(p => (string)p.Attribute("name") == name);
        }

        /// <summary>The names of the items in a folder ("Inbox/Projects"), sorted; null: no such folder.</summary>
        private static string[] Items(string file, string path)
        {
            XElement folder = Folder(XElement.Load(file), path);
            return folder?.Elements("item").Select(Name).OrderBy(n => n).ToArray();
        }

        private static XElement Item(string file, string path, string name)
        {
            return Folder(XElement.Load(file), path).Elements("item").Single(i => Name(i) == name);
        }

        /// <summary>
        /// Changes a store file as Outlook would: edit gets the store's root element. Written
        /// unindented, the file's length differs from the program's own writes, so it is read again.
        /// </summary>
        private static void Edit(string file, Action<XElement> edit)
        {
            XElement store = XElement.Load(file);
            edit(store);
            store.Save(file, SaveOptions.DisableFormatting);
        }

        /// <summary>Gives an item a new body, modified now.</summary>
        private static void Change(string file, string path, string name, string body)
        {
            Edit(file, s =>
            {
                XElement item = Folder(s, path).Elements("item").Single(i => Name(i) == name);
                item.Elements("prop").Where(p => (string)p.Attribute("name") == "Body" || (string)p.Attribute("name") == "LastModificationTime").Remove();
                item.Add(new XElement("prop", new XAttribute("name", "Body"), body),
                    new XElement("prop", new XAttribute("name", "LastModificationTime"), DateTime.UtcNow.ToString("o")));
            });
        }

        /// <summary>Marks "Lunch on Friday" in the Inbox of a store file read or unread, as a reader does.</summary>
        private static void Unread(XElement store, bool unread)
        {
            XElement item = Folder(store, "Inbox").Elements("item").Single(i => Name(i) == "Lunch on Friday");
            item.Elements("prop").Where(p => (string)p.Attribute("name") == "UnRead").Remove();
            item.Add(new XElement("prop", new XAttribute("name", "UnRead"), unread));
        }

        // ---- the jobs ----

        /// <summary>
        /// To the right, and to the left with the files swapped: new items of A are copied into
        /// B, a changed one overwrites its copy, one read since in A is marked read in B, the
        /// folder missing in B is created, A stays as it is; a second run finds nothing to do.
        /// </summary>
        [Theory]
        [InlineData("btnRight")]
        [InlineData("btnLeft")]
        public void OneWayCopiesNewAndChangedItemsAndFoldersFromTheOtherSideOnly(string button)
        {
            bool right = button == "btnRight";
            string[] inboxA = Items(a, "Inbox");
            string changedA = null;
            Edit(a, s => Unread(s, true));
            Session(right ? a : b, right ? b : a, f =>
            {
                Dialogs.Click(f, button);
                Change(a, "Inbox", "Quarterly report", "New figures.");
                Edit(a, s => Unread(s, false));
                changedA = File.ReadAllText(a);
                Dialogs.Click(f, button);
                Assert.Equal(changedA, File.ReadAllText(a));
                string afterB = File.ReadAllText(b);
                Dialogs.Click(f, button);
                Assert.Equal("0", LastJobsFound());
                Assert.Equal(afterB, File.ReadAllText(b));
            });

            Assert.Equal(inboxA, Items(a, "Inbox"));
            Assert.Equal(new[] { "Holiday plans", "Invoice 1042", "Lunch on Friday", "Quarterly report" }, Items(b, "Inbox"));
            Assert.Equal("New figures.", Prop(Item(b, "Inbox", "Quarterly report"), "Body"));
            Assert.Equal("false", Prop(Item(b, "Inbox", "Lunch on Friday"), "UnRead"));
            Assert.Equal(new[] { "Project kickoff" }, Items(b, "Inbox/Projects"));
            Assert.Equal(new[] { "Dentist", "Team meeting", "Yoga class" }, Items(b, "Calendar"));
            Assert.Equal(new[] { "Anna Miller", "Carl Brown", "Eve Davis" }, Items(b, "Contacts"));
            Assert.Equal(new[] { "Book travel", "Prepare slides", "Renew passport" }, Items(b, "Tasks"));
            Assert.Equal(new[] { "Book travel", "Prepare slides" }, Items(a, "Tasks"));
        }

        /// <summary>Both ways: each side gets the other's new items, then the other's changes.</summary>
        [Fact]
        public void BothWaysEachSideGetsTheOthersNewAndChangedItems()
        {
            Session(a, b, f =>
            {
                Dialogs.Click(f, "btnBoth");
                Change(a, "Inbox", "Quarterly report", "New figures.");
                Change(b, "Calendar", "Team meeting", "Bring the plans.");
                Dialogs.Click(f, "btnBoth");
                Dialogs.Click(f, "btnBoth");
                Assert.Equal("0", LastJobsFound());
            });

            foreach (string file in new[] { a, b })
            {
                Assert.Equal(new[] { "Holiday plans", "Invoice 1042", "Lunch on Friday", "Quarterly report" }, Items(file, "Inbox"));
                Assert.Equal(new[] { "Project kickoff" }, Items(file, "Inbox/Projects"));
                Assert.Equal(new[] { "Dentist", "Team meeting", "Yoga class" }, Items(file, "Calendar"));
                Assert.Equal(new[] { "Anna Miller", "Carl Brown", "Eve Davis" }, Items(file, "Contacts"));
                Assert.Equal(new[] { "Book travel", "Prepare slides", "Renew passport" }, Items(file, "Tasks"));
                Assert.Equal("New figures.", Prop(Item(file, "Inbox", "Quarterly report"), "Body"));
                Assert.Equal("Bring the plans.", Prop(Item(file, "Calendar", "Team meeting"), "Body"));
            }
        }

        /// <summary>
        /// With "synchronize deletions" on, items and folders deleted on either side after a sync
        /// are moved into Deleted Items\synchpst deleted items of the other side at the next one.
        /// </summary>
        [Fact]
        public void DeletionsAreMovedIntoTheOtherSidesDeletedItems()
        {
            Session(a, b, f => Dialogs.Click(f, "btnBoth"));
            Edit(a, s =>
            {
                Folder(s, "Inbox").Elements("item").Single(i => Name(i) == "Lunch on Friday").Remove();
                Folder(s, "Tasks").Remove();
            });
            Edit(b, s =>
            {
                Folder(s, "Inbox").Elements("item").Single(i => Name(i) == "Holiday plans").Remove();
                Folder(s, "Inbox/Projects").Remove();
            });
            Session(a, b, f =>
            {
                Task(f).CheckDeletedItems = true;
                Dialogs.Click(f, "btnBoth");
            });

            string deleted = "Deleted Items/synchpst deleted items";
            Assert.Equal(new[] { "Invoice 1042", "Quarterly report" }, Items(a, "Inbox"));
            Assert.Equal(new[] { "Invoice 1042", "Quarterly report" }, Items(b, "Inbox"));
            Assert.Equal(new[] { "Holiday plans" }, Items(a, deleted));
            Assert.Equal(new[] { "Lunch on Friday" }, Items(b, deleted));
            Assert.Null(Items(a, "Inbox/Projects"));
            Assert.Null(Items(b, "Tasks"));
            Assert.Equal(new[] { "Project kickoff" }, Items(a, deleted + "/Projects"));
            Assert.Equal(new[] { "Book travel", "Prepare slides", "Renew passport" }, Items(b, deleted + "/Tasks"));
        }

        /// <summary>
        /// The preview lists each job with its direction; unticked jobs are not done; Cancel in
        /// the preview does nothing and the run counts as cancelled.
        /// </summary>
        [Fact]
        public void PreviewShowsDirectionsAndDoesOnlyTickedJobs()
        {
            var rows = new Dictionary<string, string>();
            int previews = 0;
            string afterA = null, afterB = null, status = null;
            Session(a, b, f =>
            {
                Dialogs.Field<CheckEdit>(f, "chkPreview").Checked = true;
                Dialogs.Click(f, "btnBoth");
                afterA = File.ReadAllText(a);
                afterB = File.ReadAllText(b);
                Dialogs.Click(f, "btnBoth");
                status = Dialogs.Field<DevExpress.XtraBars.BarStaticItem>(f, "stbSuccess").Caption;
            }, d => d.On<frmPreview>(p =>
            {
                TreeList jobs = Dialogs.Field<TreeList>(p, "trlJobs");
                if (previews++ > 0)
                {
                    Dialogs.Click(p, "btnCancel");
                    return;
                }
                foreach (var node in jobs.Nodes)
                {
                    string subject = node.GetDisplayText(1).Split(',')[0];
                    rows[subject] = node.GetDisplayText(3).Trim();
                    if (subject == "Invoice 1042" || subject == "Yoga class")
                    {
                        jobs.UserClickCheckBox(node);
                    }
                }
                Dialogs.Click(p, "btnProceed");
            }));

            Assert.Equal(2, previews);
            Assert.Equal(new Dictionary<string, string>
            {
                { "Lunch on Friday", "-->" }, { "Invoice 1042", "-->" }, { "Project kickoff", "-->" }, { "Dentist", "-->" },
                { "Brown Carl", "-->" }, { "Prepare slides", "-->" },
                { "Holiday plans", "<--" }, { "Yoga class", "<--" }, { "Davis Eve", "<--" }, { "Renew passport", "<--" },
            }, rows);
            Assert.Equal(new[] { "Holiday plans", "Lunch on Friday", "Quarterly report" }, Items(b, "Inbox"));
            Assert.Equal(new[] { "Dentist", "Team meeting" }, Items(a, "Calendar"));
            Assert.Equal(afterA, File.ReadAllText(a));
            Assert.Equal(afterB, File.ReadAllText(b));
            Assert.Equal("Synchronization was cancelled", status);
        }

        /// <summary>
        /// Cancel during a run stops it after the job under way and the status says cancelled;
        /// a finished run offers the log file and opens it.
        /// </summary>
        [Fact]
        public void CancelStopsTheRunAndAFinishedRunOpensTheLogFile()
        {
            TestEnvironment.ForgetOpened();
            string status = null;
            var messages = Session(a, b, f =>
            {
                LabelControl progress = Dialogs.Field<LabelControl>(f, "lblGesamt");
                EventHandler cancel = (s, e) =>
                {
                    if (progress.Text == "1 of 6 jobs executed")
                    {
                        Dialogs.Click(f, "btnCancel");
                    }
                };
                progress.TextChanged += cancel;
                Dialogs.Click(f, "btnRight");
                progress.TextChanged -= cancel;
                status = Dialogs.Field<DevExpress.XtraBars.BarStaticItem>(f, "stbSuccess").Caption;
                Assert.Equal(3, Items(b, "Inbox").Length);
                Dialogs.Click(f, "btnRight");
            }, d => d.OnMessage("look at the log file", DialogResult.Yes));

            Assert.Equal("Synchronization was cancelled", status);
            Assert.Equal(new[] { "Synchronization has been aborted", "Your Outlook was synchronized successfully",
                "Synchronization was successful" + Environment.NewLine + "Do you want to have a look at the log file?" }, messages);
            TestEnvironment.AssertOpened(Path.Combine(clsUtilities.GetLogFolderPath(), "SynchPST-Textlog.txt"));
            Assert.Equal(4, Items(b, "Inbox").Length);
        }

        /// <summary>The batch file is written in the OEM code page, in which cmd reads it.</summary>
        [Fact]
        public void BatchFileNamesTheSessionInTheCodePageOfCmd()
        {
            string dir = Path.Combine(Path.GetDirectoryName(a), "B\u00fcro");
            Directory.CreateDirectory(dir);
            Session(a, b, f =>
            {
                using (var batch = new frmConfigureBatchFile(f)) batch.ShowDialog();
            }, d => d.On<frmConfigureBatchFile>(c =>
            {
                Dialogs.Field<TextEdit>(c, "txtDirectoryName").Text = dir;
                Dialogs.Field<TextEdit>(c, "txtFileName").Text = "Nightly";
                Dialogs.Click(c, "btnCreateBatchFile");
            }));

            var oem = System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
            Assert.Contains("/settings \"" + dir + "\\Nightly.spo\"", File.ReadAllText(Path.Combine(dir, "Nightly.bat"), oem));
        }

        // ---- the rules the runs rest on ----

        /// <summary>Unlicensed, an item changed on both sides since the last sync is left alone on both.</summary>
        [Fact]
        public void ConflictIsLeftAloneForAnUnlicensedUser()
        {
            Session(a, b, f =>
            {
                Dialogs.Click(f, "btnBoth");
                Change(a, "Inbox", "Quarterly report", "Left figures.");
                Change(b, "Inbox", "Quarterly report", "Right figures.");
                Dialogs.Click(f, "btnBoth");
            });

            Assert.Equal("Left figures.", Prop(Item(a, "Inbox", "Quarterly report"), "Body"));
            Assert.Equal("Right figures.", Prop(Item(b, "Inbox", "Quarterly report"), "Body"));
        }

        /// <summary>
        /// An item only touched (newer, same content) is skipped while ScanDeeply compares the
        /// contents; with ScanDeeply off the newer one overwrites the other.
        /// </summary>
        [Fact]
        public void ScanDeeplyDecidesWhetherATouchedItemIsCopied()
        {
            Session(a, b, f =>
            {
                Edit(a, s => Folder(s, "Inbox").Elements("item").Single(i => Name(i) == "Quarterly report")
                    .Elements("prop").Single(p => (string)p.Attribute("name") == "LastModificationTime").Value = "2024-06-01T00:00:00Z");
                Dialogs.Click(f, "btnRight");
                Assert.Equal("2024-03-01T09:05:00Z", Prop(Item(b, "Inbox", "Quarterly report"), "LastModificationTime"));
                SynchPST.Properties.Settings.Default.ScanDeeply = false;
                Dialogs.Click(f, "btnRight");
                SynchPST.Properties.Settings.Default.ScanDeeply = true;
            });

            Assert.Equal("2024-06-01T00:00:00Z", Prop(Item(b, "Inbox", "Quarterly report"), "LastModificationTime"));
        }

        /// <summary>Of two items with the same key only the first is synchronised.</summary>
        [Fact]
        public void DuplicateKeyKeepsTheFirstItem()
        {
            Edit(a, s => Folder(s, "Inbox").Add(new XElement(Folder(s, "Inbox").Elements("item").Single(i => Name(i) == "Lunch on Friday"))));
            Edit(a, s => Folder(s, "Inbox").Elements("item").Last().Elements("prop").Single(p => (string)p.Attribute("name") == "Body").Value = "Second copy.");
            Session(a, b, f => Dialogs.Click(f, "btnRight"));

            Assert.Equal("Shall we try the new place?", Prop(Item(b, "Inbox", "Lunch on Friday"), "Body"));
        }

        /// <summary>With "synchronize deletions" off, an item deleted on one side comes back from the other.</summary>
        [Fact]
        public void WithoutDeletionSyncADeletedItemComesBack()
        {
            Session(a, b, f =>
            {
                Task(f).CheckDeletedItems = false;
                Dialogs.Click(f, "btnBoth");
                Edit(a, s => Folder(s, "Inbox").Elements("item").Single(i => Name(i) == "Holiday plans").Remove());
                Dialogs.Click(f, "btnBoth");
            });

            Assert.Contains("Holiday plans", Items(a, "Inbox"));
            Assert.Contains("Holiday plans", Items(b, "Inbox"));
        }

        /// <summary>Unlicensed, a session with automatic synchronization on leaves its timer off after a run.</summary>
        [Fact]
        public void AutomaticSynchronizationStaysOffForAnUnlicensedUser()
        {
            bool timer = true;
            Session(a, b, f =>
            {
                Task(f).ProSettingGeneralSynchronizeEveryX = true;
                Dialogs.Click(f, "btnRight");
                timer = Dialogs.Field<Timer>(f, "tmrAutomaticSynchronization").Enabled;
            });

            Assert.False(timer);
        }

        /// <summary>A run without ticked folders is refused with its message and changes nothing.</summary>
        [Fact]
        public void SyncWithoutFoldersIsRefused()
        {
            string before = null;
            var messages = Session(a, b, f =>
            {
                TreeList trv = Dialogs.Field<TreeList>(f, "trvSource");
                trv.UserClickCheckBox(trv.Nodes[0]);
                before = File.ReadAllText(b);
                Dialogs.Click(f, "btnRight");
            });

            Assert.Equal(new[] { "Please select folders" }, messages);
            Assert.Equal(before, File.ReadAllText(b));
        }
    }
}
