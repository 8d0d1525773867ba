/*
 * Shows a dialog that previews a list of sync jobs before they run. ReadData must be called once
 * after construction and before the form is shown. It fills a tree list with one checked row per
 * non-null job, counts the job kinds into the two summary groups, restores the window geometry and
 * restores the column layout. Checking a row writes the job's Proceed flag on the same job object
 * the caller passed in, so the caller reads the user's choices from its own list once Proceed
 * (DialogResult OK) or Cancel closes the form. FormClosing saves the geometry and column layout
 * for the next time.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Principal;
using System.Web;
using Microsoft.Win32;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using Gurock.SmartInspect;

using SynchPST.Properties;

namespace SynchPST
{
    public partial class frmPreview : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Registry key where the tree list column layout is restored from in ReadData and saved to
        /// in FormClosing; renaming it starts every user with the default layout.
        /// </summary>
        private const string cstrRegistryPathColumnSettings = @"Software\Zaldedor\SynchPST\Settings\Forms\Preview\Columns";

        /// <summary>
        /// Holds the caller's job list by reference; ReadData replaces it.
        /// </summary>
        private List<clsJob> myJobs = new List<clsJob>();

        public frmPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the rows and summary counters from _Jobs. frmParent is read only when no saved
        /// geometry exists.
        /// </summary>
        public void ReadData(
            List<clsJob> _Jobs, 
            string strSourcePath, 
            string strTargetPath, 
            Form frmParent)
        {
            // Paired with LeaveMethod in the finally block, so the log stays balanced even when
            // ReadData throws.
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "ReadData");
            SiAuto.Main.LogArray(
                Gurock.SmartInspect.Level.Debug,
                "Parameters",
                new object[] { strSourcePath, strTargetPath });

            try
            {
                // Set counter variables
                int iSourceDeleted = 0;
                // Each counter feeds one summary label below; they are not shown in the grid
                // itself.
                int iSourceFoldersDeleted = 0;
                int iTargetFoldersDeleted = 0;
                int iSourceNew = 0;
                int iTargetNew = 0;
                int iSourceModified = 0;
                int iTargetModified = 0;
                int iTargetDeletedFromSource = 0;

                // Store global job list
                myJobs = _Jobs;

                // Show source and target data store paths
                txtSourcePath.Text = strSourcePath;
                txtTargetPath.Text = strTargetPath;

                // Update jobs label
                if (myJobs.Count == 1)
                {
                    lblJobsCount.Text = "1 Job";
                }
                else
                {
                    lblJobsCount.Text = myJobs.Count + " Jobs";
                }

                // Add a node for every job
                TreeListNode parentForRootNodes = null;
                foreach (clsJob objJob in myJobs)
                {
                    // Null entries get no row and are not counted, which can leave the row count
                    // lower than the jobs label.
                    if (objJob != null)
                    {
                        // Prepare Data
                        string FolderPath = objJob.FolderPath;
                        string _Source = string.Empty;
                        string _Target = string.Empty;
                        string _Action = string.Empty;
                        string _Subject = string.Empty;
                        bool blnSourceCreate = false;

                        string ALL_ITEMS_WILL_BE_DELETED = Resources.cstrAllItemsWillBeDeletedValue;
                        string WAS_DELETED = Resources.cstrWasDeletedValue;
                        string NOT_YET_CREATED = Resources.strNotYetCreatedValue;
                        // Marker shown in the Action column for every delete.
                        const string DELETE_ITEM = " XXX ";


                        // Cleared first so that only the delete branches below make a row red in
                        // trlJobs_NodeCellStyle.
                        objJob.Red = false;

                        switch (objJob.Action)
                        {
                            // Folder deletes need no message data. DeleteFolderSource marks the
                            // target column as deleted and counts a target folder, and
                            // DeleteFolderTarget does the reverse.
                            case clsGlobal.wisAction.DeleteFolderSource:
                            case clsGlobal.wisAction.DeleteFolderTarget:
                                if (objJob.Action == clsGlobal.wisAction.DeleteFolderSource)
                                {
                                    _Target = WAS_DELETED;
                                    iTargetFoldersDeleted++;
                                }
                                else
                                {
                                    _Source = WAS_DELETED;
                                    iSourceFoldersDeleted++;
                                }
                                _Action = DELETE_ITEM;
                                _Subject = ALL_ITEMS_WILL_BE_DELETED;

                                objJob.Red = true;
                                break;
                            // Folder creates only fill text on the side that will get the folder;
                            // no counter changes.
                            case clsGlobal.wisAction.CreateFolderSource:
                            case clsGlobal.wisAction.CreateFolderTarget:
                                if (objJob.Action == clsGlobal.wisAction.CreateFolderSource)
                                {
                                    _Source = Resources.WillBeCreated;
                                }
                                else
                                {
                                    _Target = Resources.WillBeCreated;
                                }
                                _Action = Resources.New;
                                _Subject = Resources.FolderWillBeCreated;
                                break;
                            // Item-level jobs: the source column comes from Message and the target
                            // column from CorrespondingMessage.
                            default:
                                // No source item. CorrespondingMessage is read without a check
                                // here, so such jobs must carry one or a NullReferenceException
                                // ends ReadData.
                                if (objJob.Message == null)
                                {
                                    _Subject = objJob.CorrespondingMessage.Subject;
                                    // Subjects use "@@" as a separator; for example "A@@B" is
                                    // shown as "A, B".
                                    _Subject = _Subject.Replace("@@", ", ");
                                    if (objJob.Action == clsGlobal.wisAction.Delete)
                                    {
                                        _Source = WAS_DELETED;
                                        iSourceDeleted++;
                                    }
                                    else
                                    {
                                        _Source = NOT_YET_CREATED;
                                        // Remembered so a later Get is counted as new rather than
                                        // modified.
                                        blnSourceCreate = true;
                                    }
                                }
                                else
                                {
                                    _Subject = objJob.Message.Subject;
                                    _Subject = _Subject.Replace("@@", ", ");
                                    // The modification time is passed through CheckIsDate and
                                    // converted from GMT to local time before display.
                                    _Source = clsGlobal.myMapiUtils.HrGMTToLocal(
                                        clsUtilities.CheckIsDate(objJob.Message.LastModificationTime)).ToString();
                                }
                                // Only Delete, Get and Push put text in the Action column; other
                                // actions leave it empty.
                                switch (objJob.Action)
                                {
                                    case clsGlobal.wisAction.Unassigned:
                                        break;
                                    case clsGlobal.wisAction.Delete:
                                        _Action = DELETE_ITEM;
                                        objJob.Red = true;
                                        break;
                                    case clsGlobal.wisAction.Get:
                                        _Action = " <-- ";
                                        break;
                                    case clsGlobal.wisAction.Push:
                                        _Action = " --> ";
                                        break;
                                    case clsGlobal.wisAction.Skip:
                                        break;
                                    case clsGlobal.wisAction.DeleteFolderSource:
                                        break;
                                    case clsGlobal.wisAction.DeleteFolderTarget:
                                        break;
                                    case clsGlobal.wisAction.UnreadStateChanged:
                                        break;
                                }

                                // Target item exists: show its local time and count Get and Push
                                // jobs. Example: a Get job with no Message and an existing
                                // CorrespondingMessage shows the not-yet-created text, " <-- ",
                                // and adds one to iSourceNew.
                                if (objJob.CorrespondingMessage != null)
                                {
                                    _Target = clsGlobal.myMapiUtils.HrGMTToLocal(
                                        clsUtilities.CheckIsDate(objJob.CorrespondingMessage.LastModificationTime)).ToString();
                                    switch (objJob.Action)
                                    {
                                        case clsGlobal.wisAction.Unassigned:
                                            break;
                                        case clsGlobal.wisAction.Delete:
                                            break;
                                        case clsGlobal.wisAction.Get:
                                            if (blnSourceCreate)
                                            {
                                                iSourceNew++;
                                            }
                                            else
                                            {
                                                iSourceModified++;
                                            }
                                            break;
                                        case clsGlobal.wisAction.Push:
                                            iTargetModified++;
                                            break;
                                        case clsGlobal.wisAction.Skip:
                                            break;
                                        case clsGlobal.wisAction.DeleteFolderSource:
                                            break;
                                        case clsGlobal.wisAction.DeleteFolderTarget:
                                            break;
                                        case clsGlobal.wisAction.UnreadStateChanged:
                                            break;
                                    }

                                }
                                else
                                {
                                    // No target item: a Delete counts as deleted from the target,
                                    // and anything else counts as a new target item, including Get
                                    // and Push.
                                    if (objJob.Action == clsGlobal.wisAction.Delete)
                                    {
                                        _Target = WAS_DELETED;
                                        iTargetDeletedFromSource++;
                                    }
                                    else
                                    {
                                        _Target = NOT_YET_CREATED;
                                        iTargetNew++;
                                    }
                                }
                                break;
                        }

                        // Decode escaped folder path
                        if (FolderPath != "%root%")
                        {
                            FolderPath = Uri.UnescapeDataString(FolderPath);
                        }

                        // Prepare object array
                        object[] objRow = {
                                    FolderPath, 
                                    _Subject, 
                                    _Source,
                                    _Action,
                                    _Target };

                        // Add node
                        TreeListNode thisRootNode = trlJobs.AppendNode(
                            objRow,
                            parentForRootNodes,
                            objJob);
                        // Every row starts checked.
                        thisRootNode.Checked = true;
                    }
                }

                // Update summary
                lblSourceModifiedValue.Text = iTargetModified.ToString();
                lblSourceDeletedValue.Text = iSourceDeleted.ToString();
                lblSourceFoldersDeletedValue.Text = iSourceFoldersDeleted.ToString();
                lblSourceNewValue.Text = iTargetNew.ToString();

                lblTargetModifiedValue.Text = iSourceModified.ToString();
                lblTargetDeletedValue.Text = iTargetDeletedFromSource.ToString();
                lblTargetFoldersDeletedValue.Text = iTargetFoldersDeleted.ToString();
                lblTargetNewValue.Text = iSourceNew.ToString();
                
                // Apply window geometry
                if (Settings.Default.GeometryFrmPreview == "")
                {
                    Left = frmParent.Left;
                    Top = frmParent.Top;
                    Width = frmParent.Width;
                    Height = frmParent.Height;
                }
                else
                {
                    clsFormTools.GeometryFromString(
                        Settings.Default.GeometryFrmPreview, this);
                }

                // Restore treelist layout
                trlJobs.RestoreLayoutFromRegistry(
                    frmPreview.cstrRegistryPathColumnSettings);
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "ReadData");
            }
        }

        /// <summary>
        /// Closes the form; the designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender,
            EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Paints the whole row red for jobs that ReadData flagged as deletes.
        /// </summary>
        private void trlJobs_NodeCellStyle(object sender,
            GetCustomNodeCellStyleEventArgs e)
        {

            if (e.Node.Tag is clsJob)
            {
                clsJob pJob = (clsJob)e.Node.Tag;
                
                if (pJob.Red == true)
                {
                    e.Appearance.BackColor = Color.Red;
                }
            }
        }

        private void btnSelectNone_Click(object sender,
            EventArgs e)
        {
            SetAllNodesChecked(trlJobs.Nodes, false);
        }

        /// <summary>
        /// Sets the check box and the job's Proceed flag together for each node, then recurses into
        /// nodes that have children.
        /// </summary>
        private void SetAllNodesChecked(TreeListNodes myNodes, bool bolSelect)
        {
            SiAuto.Main.EnterMethod(Gurock.SmartInspect.Level.Debug, "SetAllNodesChecked");
            try
            {
                foreach (TreeListNode thisNode in trlJobs.Nodes)
                {
                    thisNode.Checked = bolSelect;
                    if (thisNode.Tag is clsJob)
                    {
                        clsJob thisJob = (clsJob)thisNode.Tag;
                        thisJob.Proceed = bolSelect;
                    }

                    // Check sub items
                    if (thisNode.HasChildren)
                    {
                        SetAllNodesChecked(thisNode.Nodes, bolSelect);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Gurock.SmartInspect.Level.Debug, "SetAllNodesChecked");
            }

        }

        private void btnSelectAll_Click(object sender,
            EventArgs e)
        {
            SetAllNodesChecked(trlJobs.Nodes, true);
        }

        /// <summary>
        /// Keeps each job's Proceed flag equal to its row's check box; other kinds of node change
        /// are ignored.
        /// </summary>
        private void trlJobs_NodeChanged(object sender,
            NodeChangedEventArgs e)
        {

            // Evaluate check state
            if (e.ChangeType == NodeChangeTypeEnum.CheckedState)
            {
                if (e.Node.Tag is clsJob)
                {
                    clsJob thisJob = (clsJob)e.Node.Tag;
                    thisJob.Proceed = e.Node.Checked;
                }
            }
        }

        /// <summary>
        /// Copies a check made on a selected row to every selected row. For example, with three
        /// rows selected, unchecking one unchecks all three. Checking a row outside the selection
        /// changes only that row.
        /// </summary>
        private void trlJobs_AfterCheckNode(object sender,
            NodeEventArgs e)
        {

            if (trlJobs.Selection.Contains(e.Node))
            {
                for (int i = 0; i < trlJobs.Selection.Count; i++)
                {
                    trlJobs.Selection[i].CheckState = e.Node.CheckState;
                }
            }
        }

        /// <summary>
        /// Runs on every close, whether by Proceed, Cancel or the window frame, so the last
        /// geometry and layout are always stored.
        /// </summary>
        private void frmPreview_FormClosing(object sender,
            FormClosingEventArgs e)
        {

            // Save window geometry
            Settings.Default.GeometryFrmPreview = clsFormTools.GeometryToString(this);
            Settings.Default.Save();

            // Store settings of treelist
            trlJobs.SaveLayoutToRegistry(
                frmPreview.cstrRegistryPathColumnSettings);
        }
    }
}
