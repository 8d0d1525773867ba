/*
 * Builds a Windows batch file that relaunches this program with a saved scenario and the
 * command-line switches chosen on the form. The user picks a folder through the folder dialog and
 * types a base name. CreateBatchFile checks both, asks the parent main form to save a scenario as
 * "<folder>\<name>.spo", and only when that save succeeds writes "<folder>\<name>.bat" holding one
 * command line followed by EXIT. The create step relies on the parent form given to the
 * one-argument constructor.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SynchPST
{
    public partial class frmConfigureBatchFile : XtraForm
    {
        /// <summary>
        /// Main form that saves the scenario; set only by the one-argument constructor and read in
        /// CreateBatchFile.
        /// </summary>
        frmMain frmParent = null;

        public frmConfigureBatchFile()
        {
            InitializeComponent();
        }

        public frmConfigureBatchFile(frmMain _frmParent)
        {
            InitializeComponent();
            frmParent = _frmParent;
        }

        private void btnChooseDirectory_Click(object sender, EventArgs e)
        {
            ChooseDirectory();
        }

        /// <summary>
        /// Lets the user pick or create a folder. On OK the path goes into the read-only directory
        /// box and its tooltip; on cancel the box keeps its earlier value. The exit trace sits in
        /// finally so it is logged even if the dialog throws.
        /// </summary>
        private void ChooseDirectory()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "ChooseDirectory");
            try
            {
                myfolderBrowserDialog.ShowNewFolderButton = true;
                if (myfolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    String myDirectoryPath = myfolderBrowserDialog.SelectedPath;
                    txtDirectoryName.Text = myDirectoryPath;
                    txtDirectoryName.ToolTip = myDirectoryPath;
                }
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "ChooseDirectory");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCreateBatchFile_Click(object sender, EventArgs e)
        {
            CreateBatchFile();
        }

        /// <summary>
        /// Checks run in order, file name first and then directory. The first empty one shows an
        /// error, moves focus to the matching control and leaves the form open.
        /// </summary>
        private void CreateBatchFile()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "CreateBatchFile");
            try
            {
                bool validInput = false;

                if (txtFileName.Text == "")
                {
                    MessageBox.Show(Properties.Resources.PleaseEnterAFileName, Properties.Resources.FileNameIsMissing,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFileName.Focus();
                }
                else
                {
                    if (txtDirectoryName.Text == "")
                    {
                        MessageBox.Show(Properties.Resources.PleaseSelectADirectory, Properties.Resources.DirectoryIsMissing,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnChooseDirectory.Focus();
                    }
                    else
                    {
                        validInput = true;
                    }
                }

                if (validInput)
                {
                    string app = System.Windows.Forms.Application.ExecutablePath;
                    // Quote the executable path so that a path with spaces stays one argument for
                    // cmd.
                    app = String.Format("\"{0}\"", app);

                    string directory = txtDirectoryName.Text;
                    // Drop one trailing backslash so the join below yields a single separator,
                    // e.g. "D:\" becomes "D:" and name "sync" gives "D:\sync.spo".
                    if (directory.EndsWith("\\"))
                    {
                        directory = directory.Substring(0, directory.Length - 1);
                    }

                    string scenariofilename = String.Format(@"{0}\{1}.spo", directory, txtFileName.Text);

                    // If the save reports failure, nothing is written and the form stays open.
                    if (frmParent.SaveScenario(scenariofilename))
                    {

                        // The scenario path is quoted as well, giving "<exe>" /settings
                        // "D:\sync.spo".
                        app = String.Format("{0} /settings \"{1}\"", app, scenariofilename);

                        app += " /mode ";
                        string mode = "";

                        // Radio Buttons
                        switch (rgrpDirection.SelectedIndex)
                        {
                            // Radio item order maps to the mode word: index 0 is both, 1 is
                            // toright, 2 is toleft.
                            case 0:
                                mode = "both";
                                break;
                            case 1:
                                mode = "toright";
                                break;
                            case 2:
                                mode = "toleft";
                                break;
                        }
                        app += mode;

                        // Check Boxes
                        if (chkRunMinimized.Checked)
                        {
                            app += " /hide";
                        }

                        if (chkShutDownAfterSync.Checked)
                        {
                            app += " /quit";
                        }

                        // This flag is inverted: /nolog is added when the box is unchecked.
                        if (!chkShowLogAtEnd.Checked)
                        {
                            app += " /nolog";
                        }

                        if (chkSynchronizeAllFolders.Checked)
                        {
                            app += " /all";
                        }

                        if (chkShowPreview.Checked)
                        {
                            app += " /preview";
                        }

                        // Switches are appended in a fixed order, so with index 1 and every box
                        // checked the line ends "/mode toright /hide /quit /all /preview",
                        // followed by a line break and EXIT.
                        app = String.Format(@"{0}{1}EXIT", app, Environment.NewLine);

                        string filename = "";
                        filename = String.Format(@"{0}\{1}.bat", txtDirectoryName.Text, txtFileName.Text);
                        try
                        {
                            // WriteAllText replaces an existing file of the same name without
                            // asking. It writes in the OEM code page, in which cmd reads the file.
                            System.IO.File.WriteAllText(filename, app, System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage));
                            MessageBox.Show(Properties.Resources.BatchFileSuccessfullyCreated, Properties.Resources.BatchFileCreated,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            // A write failure is logged and shown with the full exception text;
                            // the form still closes afterwards, just as it does on success.
                            Gurock.SmartInspect.SiAuto.Main.LogException(ex);
                            MessageBox.Show(ex.ToString(), Properties.Resources.ErrorDuringCreationOfBatchFile,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Reached after a successful write or a failed one, but not after a failed
                        // scenario save.
                        this.Close();
                    }
                }
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "CreateBatchFile");
            }
        }

    }
}
