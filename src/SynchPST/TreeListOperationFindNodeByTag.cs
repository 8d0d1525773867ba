using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace SynchPST
{
    /// <summary>
    /// Finds the first node whose clsSyncFolder tag has the given FolderPath ("%root%" for the
    /// root). Node is null when there is none.
    /// </summary>
    public class TreeListOperationFindNodeByTag : TreeListOperation
    {
        private readonly string strFolderPath;

        public TreeListOperationFindNodeByTag(string strFolderPath)
        {
            this.strFolderPath = strFolderPath;
        }

        public TreeListNode Node { get; private set; }

        public override void Execute(TreeListNode node)
        {
            clsSyncFolder mySyncFolder = node.Tag as clsSyncFolder;
            if (mySyncFolder != null && mySyncFolder.FolderPath == strFolderPath)
            {
                Node = node;
            }
        }

        /// <summary>
        /// The walk stops at the first match, so Execute never sees a node after it.
        /// </summary>
        public override bool CanContinueIteration(TreeListNode node)
        {
            return Node == null;
        }
    }
}
