namespace SynchPST
{
    /// <summary>
    /// One category of a task's category filter.
    /// </summary>
    public class clsCategory
    {
        public string Name { get; set; }
        public string SyncTaskName { get; set; }

        public clsCategory()
        {
        }

        public clsCategory(string strName, string strSyncTaskName)
        {
            Name = strName;
            SyncTaskName = strSyncTaskName;
        }
    }
}
