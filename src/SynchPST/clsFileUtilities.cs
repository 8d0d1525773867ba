using System;
using System.IO;
using Gurock.SmartInspect;

namespace SynchPST
{
    public static class clsFileUtilities
    {
        /// <summary>
        /// True if the current user may write the file: it is not read-only and a file can be
        /// created in its directory. The file itself is not opened, so a lock on it doesn't
        /// count.
        /// </summary>
        public static bool CheckWriteRights(string strFilePath)
        {
            SiAuto.Main.EnterMethod(Level.Debug, "CheckWriteRights");
            bool bolReturn = false;
            try
            {
                FileInfo myFile = new FileInfo(strFilePath);
                if (!(myFile.Exists && myFile.IsReadOnly) && myFile.Directory != null && myFile.Directory.Exists)
                {
                    string strTestFile = Path.Combine(myFile.Directory.FullName, string.Format("~synchpst{0:N}.tmp", Guid.NewGuid()));
                    using (new FileStream(strTestFile, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    {
                    }
                    bolReturn = true;
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
                bolReturn = false;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(Level.Debug, "CheckWriteRights");
            }
            return bolReturn;
        }
    }
}
