using System.Collections.Generic;

namespace SynchPST
{
    /// <summary>
    /// One unit of synchronisation work: an item action (Push, Get, Delete) on a folder pair, or a
    /// folder action (create or delete a folder on one side).
    /// </summary>
    public class clsJob
    {
        public clsGlobal.wisAction Action { get; set; }
        public clsSyncFolder Folder { get; set; }
        /// <summary>
        /// Path of the folder the job works on; shown in the preview.
        /// </summary>
        public string FolderPath { get; set; }
        /// <summary>
        /// The item on the source (left) side; null when it exists only on the target side.
        /// </summary>
        public clsMessage Message { get; set; }
        /// <summary>
        /// The item on the target (right) side; null when it exists only on the source side.
        /// </summary>
        public clsMessage CorrespondingMessage { get; set; }
        /// <summary>
        /// The folder's item indexes the job updates after copying (swapped for reverse jobs).
        /// </summary>
        public Dictionary<string, clsMessage> SourceMessages { get; set; }
        public Dictionary<string, clsMessage> TargetMessages { get; set; }
        /// <summary>
        /// Whether the job is executed; jobs left false after the preview are dropped.
        /// </summary>
        public bool Proceed { get; set; }
        /// <summary>
        /// Highlights the job in the preview (deletions).
        /// </summary>
        public bool Red { get; set; }

        public clsJob()
        {
            Action = clsGlobal.wisAction.Unassigned;
        }
    }
}
