/*
 * Checks that a store pair chosen in one run, and the folders ticked for it, come back in the next
 * run. The first run picks both store files through the search buttons, ticks the first source
 * root, clicks btnRight and answers the preview dialog with Proceed, keeping the task's store ids
 * and selected folders. A second run must show the same paths and ids, and find the folders only
 * under the source-then-target key. With LoadLastSession off, a third run starts with an empty
 * source name.
 */
using System.IO;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using SynchPST.Properties;
using Xunit;

namespace SynchPST.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void DefaultTaskAndStorePairAreReadBackInANewSession()
        {
            string dir = Path.Combine(Start.Fresh(), "stores");
            string left = Start.StoreFile("left.xml", dir, "left.pst");
            string right = Start.StoreFile("right.xml", dir, "right.pst");
            string sourceId = null, targetId = null, folders = null;
            App.Run(f =>
            {
                clsSyncTask task = App.Field<clsSyncTask>(f, "mySyncTask");
                // Assert.Same requires the window's task to be the very instance the default
                // session finds by SyncTaskName Default, not an equal copy.
                Assert.Same(task, XpoDefault.Session.FindObject<clsSyncTask>(CriteriaOperator.Parse("[SyncTaskName] = ?", "Default")));
                Dialogs.Click(f, "btnSearchSource");
                Dialogs.Click(f, "btnSearchTarget");
                TreeList tree = App.Field<TreeList>(f, "trvSource");
                tree.UserClickCheckBox(tree.Nodes[0]);
                Dialogs.Click(f, "btnRight");
                sourceId = task.strSourceStoreId;
                targetId = task.strTargetStoreId;
                folders = task.GetSelectedFolders();
            }, d => d.PickStoreFiles(left, right).On<frmPreview>(p => Dialogs.Click(p, "btnProceed")));
            Assert.NotEmpty(folders);

            // A new start reads the task back and opens the stores of the last session.
            App.Run(f =>
            {
                clsSyncTask task = App.Field<clsSyncTask>(f, "mySyncTask");
                Assert.Equal(new[] { left, right, sourceId, targetId },
                    new[] { task.strLeftPath, task.strRightPath, task.strSourceStoreId, task.strTargetStoreId });
                Assert.Equal(new[] { left, right },
                    new[] { App.Field<TextEdit>(f, "txtSourceName").Text, App.Field<TextEdit>(f, "txtTargetName").Text });
                Assert.Equal(folders, clsHelpers.GetDataStore(sourceId, targetId).LastSelectedFolders);
                // The pair key is ordered: the same two ids swapped find nothing.
                Assert.Null(clsHelpers.GetDataStore(targetId, sourceId));
            });

            // Settings.Default is shared by every run in this process, so this change governs the
            // third start.
            Settings.Default.LoadLastSession = false;
            App.Run(f => Assert.Equal("", App.Field<TextEdit>(f, "txtSourceName").Text));
        }
    }
}
