/*
 * Checks the evaluation and licence behaviour end to end: each test resets the program with
 * Start.Fresh, adds Dialogs rules that act as the user on the trial, main, store, settings,
 * preview and reminder windows, then runs the program with Start.Run. Rules run on each form's own
 * thread through the watcher, so results travel back through captured locals, which are mostly
 * asserted after the using block has stopped the watcher. Message boxes with no rule get the
 * cautious default answer, and every box shown is logged in order in Messages, which several tests
 * compare in full.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using Microsoft.Win32;
using SynchPST.Properties;
using Xunit;

namespace SynchPST.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void FirstDayOpensMainWindowWithoutTrialDialog()
        {
            // With no argument, Fresh is expected to leave all 30 evaluation days, as the footer
            // check below shows.
            Start.Fresh();
            string footer = null, caption = null;
            bool trialShown = false;
            using (var d = new Dialogs())
            {
                // Records a trial dialog only if one appears; on this day none should, and it is
                // closed if it does.
                d.On<frmTrial>(f => { trialShown = true; f.Close(); });
                d.On<frmMain>(f =>
                {
                    footer = Dialogs.Field<BarStaticItem>(f, "stbLicensedTo").Caption;
                    caption = f.Text;
                    f.Close();
                });
                Start.Run();
            }
            Assert.False(trialShown);
            Assert.Equal("This copy is not licensed. There are 30 days left for evaluation!", footer);
            Assert.Contains("Demo", caption);
        }

        [Fact]
        public void LaterDayShowsTrialDialogFirstThenMainWindowWithDaysLeft()
        {
            // 29 is expected to leave one day, as the status and footer asserted below show; 30 in
            // the next test is expected to have expired.
            Start.Fresh(29);
            // Clears the page openings recorded so far, so that AssertOpened sees only the two buy
            // clicks below, in order.
            TestEnvironment.ForgetOpened();
            string status = null, footer = null;
            bool trialBeforeMain = false;
            using (var d = new Dialogs())
            {
                d.On<frmTrial>(f =>
                {
                    status = Dialogs.Field<Label>(f, "lblStatus").Text;
                    // Each buy button is expected to open its shop page; Continue then lets the
                    // main window follow.
                    Dialogs.Click(f, "btnBuyHome");
                    Dialogs.Click(f, "btnBuyProfessional");
                    Dialogs.Click(f, "btnContinue");
                });
                d.On<frmMain>(f =>
                {
                    // status is set only by the trial rule, so a non-null value here shows that
                    // the trial dialog was handled before the main window.
                    trialBeforeMain = status != null;
                    footer = Dialogs.Field<BarStaticItem>(f, "stbLicensedTo").Caption;
                    f.Close();
                });
                Start.Run();
            }
            Assert.True(trialBeforeMain);
            Assert.Contains("Evaluation Mode: 1 Day(s) left.", status);
            Assert.Equal("This copy is not licensed. There are 1 Day left for evaluation!", footer);
            TestEnvironment.AssertOpened(Settings.Default.BuyHomeUrl, Settings.Default.BuyProfessionalUrl);
        }

        [Fact]
        public void ExpiredEvaluationEndsWithoutMainWindow()
        {
            Start.Fresh(30);
            string status = null;
            bool canContinue = true, mainShown = false;
            using (var d = new Dialogs())
            {
                d.On<frmTrial>(f =>
                {
                    status = Dialogs.Field<Label>(f, "lblStatus").Text;
                    // Read before Close: an expired evaluation is expected to hide Continue,
                    // leaving Close as the only way out.
                    canContinue = Dialogs.Field<SimpleButton>(f, "btnContinue").Visible;
                    Dialogs.Click(f, "btnClose");
                });
                d.On<frmMain>(f => { mainShown = true; f.Close(); });
                Start.Run();
            }
            Assert.Equal("The evaluation period for SynchPST for Outlook 2002-2007 has expired.", status);
            Assert.False(canContinue);
            Assert.False(mainShown);
        }

        [Fact]
        public void EnterLicenceFromHelpMenuRefusesKeysAndStaysUnlicensed()
        {
            Start.Fresh();
            string footer = null, caption = null;
            bool canContinue = true;
            using (var d = new Dialogs())
            {
                d.On<frmTrial>(f =>
                {
                    // On day one no trial dialog opens at start, so this rule acts on the one the
                    // help menu's licence item opens, where Continue is expected to be hidden.
                    canContinue = Dialogs.Field<SimpleButton>(f, "btnContinue").Visible;
                    Dialogs.Field<TextEdit>(f, "txtName").Text = "Ann Smith";
                    Dialogs.Field<TextEdit>(f, "txtEmail").Text = "ann@example.org";
                    // The first click has a name and an email but no key, which gives the first
                    // expected message; the second click has a key, which is refused.
                    Dialogs.Click(f, "btnEnterLicense");
                    Dialogs.Field<TextEdit>(f, "txtLicenseKey").Text = "ABCD-EFGH-IJKL-MNOP";
                    Dialogs.Click(f, "btnEnterLicense");
                    Dialogs.Click(f, "btnClose");
                });
                d.On<frmMain>(f =>
                {
                    Dialogs.Field<BarItem>(f, "mnuEnterLicense").PerformClick();
                    footer = Dialogs.Field<BarStaticItem>(f, "stbLicensedTo").Caption;
                    caption = f.Text;
                    f.Close();
                });
                Start.Run();
                // Asserted inside the using block, after the run; neither box has a rule, so both
                // got the default answer and were logged.
                Assert.Equal(new[] { "Please enter your license key", "This is not a valid license key" }, d.Messages);
            }
            Assert.False(canContinue);
            Assert.False(clsLicenseInformation.Registered);
            // A refused key must not leave a licence file behind.
            Assert.False(File.Exists(clsLicenseInformation._licenseFile));
            Assert.Equal("This copy is not licensed. There are 30 days left for evaluation!", footer);
            Assert.Contains("Demo", caption);
        }

        [Fact]
        public void EmptyLicenceFieldsAreEachRefusedWithTheirOwnMessage()
        {
            Start.Fresh();
            using (var d = new Dialogs())
            {
                d.On<frmTrial>(f =>
                {
                    var key = Dialogs.Field<TextEdit>(f, "txtLicenseKey");
                    var name = Dialogs.Field<TextEdit>(f, "txtName");
                    var enter = Dialogs.Field<SimpleButton>(f, "btnEnterLicense");
                    // Each of the three clicks leaves exactly one field blank or whitespace-only,
                    // so the three expected messages show that whitespace counts as empty and that
                    // each field is checked on its own.
                    key.Text = "   ";
                    name.Text = "Ann Smith";
                    Dialogs.Field<TextEdit>(f, "txtEmail").Text = "ann@example.org";
                    enter.PerformClick();
                    key.Text = "ABCD-EFGH-IJKL-MNOP";
                    name.Text = " ";
                    enter.PerformClick();
                    name.Text = "Ann Smith";
                    Dialogs.Field<TextEdit>(f, "txtEmail").Text = "";
                    enter.PerformClick();
                    f.Close();
                });
                // This dialog is made by the test itself; the rule above acts on it only once it
                // is visible, so the expected messages show that ReadData(1) displays it, and
                // NotRegistered is expected after the refusals.
                using (var trial = new frmTrial())
                {
                    Assert.Equal(frmTrial.RegisteredSuccessFully.NotRegistered, trial.ReadData(1));
                }
                Assert.Equal(new[] { "Please enter your license key", "Please enter name", "Please enter your email address" }, d.Messages);
            }
        }

        [Fact]
        public void ProfessionalFeaturesStayLockedWhileUnlicensed()
        {
            Start.Fresh();
            TestEnvironment.ForgetOpened();
            // Adds one last-used session entry so that the MRU menu has an item to click; the
            // finally block removes it so later tests start without it.
            const string mruKey = @"Software\Zaldedor\SynchPST\Settings";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(mruKey))
            {
                key.SetValue("MRUFile1", Path.Combine(TestEnvironment.Root, "daily.spo"));
            }
            var enabled = new List<bool>();
            bool proControlsEnabled = true;
            try
            {
                using (var d = new Dialogs())
                {
                    // Both upgrade offers are answered Yes, which the final assertion expects to
                    // open the upgrade page twice.
                    d.OnMessage("last used sessions only in the professional edition", DialogResult.Yes);
                    d.OnMessage("only available in the professional version", DialogResult.Yes);
                    d.On<frmSettings>(f =>
                    {
                        var page = Dialogs.Field<XtraTabPage>(f, "tabpageProfessional");
                        Dialogs.Field<XtraTabControl>(f, "tabSettings").SelectedTabPage = page;
                        // True if any control on the professional page is enabled; the test
                        // expects none to be.
                        proControlsEnabled = page.Controls.Cast<Control>().Any(c => c.Enabled);
                        f.Close();
                    });
                    d.On<frmMain>(f =>
                    {
                        foreach (string item in new[] { "mnuOpenSession", "mnuSaveSession", "mnuCreateBatchFile" })
                        {
                            enabled.Add(Dialogs.Field<BarItem>(f, item).Enabled);
                        }
                        // Clicking the single MRU entry is expected to bring up an upgrade offer
                        // instead of opening the session.
                        Dialogs.Field<BarSubItem>(f, "mnuMRUSessions").ItemLinks[0].Item.PerformClick();
                        Dialogs.Field<BarItem>(f, "mnuSettings").PerformClick();
                        f.Close();
                    });
                    Start.Run();
                    // Exactly the two upgrade offers, and no other message box.
                    Assert.Equal(2, d.Messages.Count);
                }
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(mruKey))
                {
                    key.DeleteValue("MRUFile1", false);
                }
            }
            Assert.Equal(new[] { false, false, false }, enabled);
            Assert.False(proControlsEnabled);
            TestEnvironment.AssertOpened(Settings.Default.BuyUpgradeUrl, Settings.Default.BuyUpgradeUrl);
        }

        [Fact]
        public void ExchangeMailboxAndPasswordProtectedStoreAreRefusedWithUpgradeOffer()
        {
            // Fresh returns the data folder that the store files are written into.
            string data = Start.Fresh();
            TestEnvironment.ForgetOpened();
            string profile = Environment.GetEnvironmentVariable("SYNCHPST_OUTLOOK_PROFILE");
            File.WriteAllText(Path.Combine(data, "mailbox.xml"), "<store name=\"Mailbox\"/>");
            // The profile names one Exchange mailbox store; Replace swaps the bare file name for
            // its full path in the data folder.
            File.WriteAllText(profile, "<profile><store path=\"mailbox.xml\" mailbox=\"true\"/></profile>".Replace("mailbox.xml", Path.Combine(data, "mailbox.xml")));
            string locked = Path.Combine(data, "locked.pst");
            // A store that carries a password, to be picked at the second store dialog.
            File.WriteAllText(locked, "<store name=\"Locked\" password=\"secret\"/>");
            int pick = 0;
            bool passwordAsked = false, exchangeDialogStaysOpen = false;
            try
            {
                using (var d = new Dialogs())
                {
                    // Every text contains the empty string, so this rule answers Yes to all
                    // message boxes.
                    d.OnMessage("", DialogResult.Yes);
                    d.On<frmInputBox>(f => { passwordAsked = true; f.Close(); });
                    d.On<frmSelectDataStore>(f =>
                    {
                        // The first store dialog chooses Exchange and the second the
                        // password-protected file.
                        bool exchange = pick++ == 0;
                        Dialogs.Field<LabelControl>(f, "lblOtherPstFile").Text = locked;
                        Dialogs.Field<RadioButton>(f, exchange ? "rbtnExchange" : "rbtnOtherPstFile").Checked = true;
                        Dialogs.Click(f, "btnOK");
                        if (exchange)
                        {
                            // Exchange is refused, so after OK the dialog is expected to stay
                            // visible; Cancel then closes it.
                            exchangeDialogStaysOpen = f.Visible;
                            Dialogs.Click(f, "btnCancel");
                        }
                    });
                    d.On<frmMain>(f =>
                    {
                        // Each search opens a store dialog, so the two clicks reach the two cases
                        // above in turn.
                        Dialogs.Click(f, "btnSearchSource");
                        Dialogs.Click(f, "btnSearchSource");
                        f.Close();
                    });
                    Start.Run();
                    Assert.Equal(new[]
                    {
                        "Only professional edition synchronizes Exchange mailboxes",
                        "Only professional edition is able to synchronize exchange. Upgrade now?",
                        "Is the pst file password protected?",
                        "Only the professional edition opens password protected pst files." + Environment.NewLine + "Do you want to upgrade now?"
                    }, d.Messages);
                }
            }
            finally
            {
                // Removes the profile so that later tests don't see the mailbox store.
                File.Delete(profile);
            }
            Assert.True(exchangeDialogStaysOpen);
            // Yes to the password question is expected to lead to the upgrade offer rather than to
            // a password prompt.
            Assert.False(passwordAsked);
            TestEnvironment.AssertOpened(Settings.Default.BuyProfessionalUrl, Settings.Default.BuyUpgradeUrl);
        }

        [Fact]
        public void BuyNowReminderAfterSyncOfMoreThan50ItemsOpensShopPages()
        {
            string data = Start.Fresh();
            TestEnvironment.ForgetOpened();
            var xml = new StringBuilder("<store name=\"Many\"><folder name=\"Inbox\" type=\"mail\">");
            // 51 items, one more than the 50 named in the test.
            for (int i = 0; i < 51; i++)
            {
                xml.Append("<item class=\"IPM.Note\"><prop name=\"Subject\">Mail " + i + "</prop></item>");
            }
            string[] stores = { Path.Combine(data, "many.pst"), Path.Combine(data, "new.pst") };
            File.WriteAllText(stores[0], xml.Append("</folder></store>").ToString());
            // Buttons in click order: the first reminder buys Home and the second Professional,
            // which matches the page order asserted at the end.
            var buttons = new Queue<string>(new[] { "btnBuyHome", "btnBuyProfessional" });
            var reminders = new List<string>();
            using (var d = new Dialogs())
            {
                // The source search gets many.pst and the target search new.pst, for which no file
                // is written beforehand.
                d.PickStoreFiles(stores[0], stores[1]);
                d.On<frmPreview>(f => Dialogs.Click(f, "btnProceed"));
                d.On<frmBuyNow>(f =>
                {
                    reminders.Add(f.MessageText);
                    Dialogs.Click(f, buttons.Dequeue());
                });
                d.On<frmMain>(f =>
                {
                    Dialogs.Click(f, "btnSearchSource");
                    Dialogs.Click(f, "btnSearchTarget");
                    var tree = Dialogs.Field<TreeList>(f, "trvSource");
                    // Checks the source store's first node as a user click would, so that it is
                    // chosen for copying.
                    tree.UserClickCheckBox(tree.Nodes[0]);
                    Dialogs.Click(f, "btnRight");
                    // Two copies to the right, each expected to end in a reminder, which accounts
                    // for the two counted below.
                    Dialogs.Click(f, "btnRight");
                    f.Close();
                });
                Start.Run();
            }
            Assert.Equal(2, reminders.Count);
            Assert.Contains("used for a period of 30 days before it expires", reminders[0]);
            TestEnvironment.AssertOpened(Settings.Default.BuyHomeUrl, Settings.Default.BuyProfessionalUrl);
        }
    }
}
