// Stand-in for DevExpress XPO: the SQLite connection string and the auto-create option.
using System.IO;
using Mono.Data.Sqlite;

namespace DevExpress.Xpo.DB
{
    /// <summary>What GetDataLayer creates: the database file, its tables and any missing columns.</summary>
    public enum AutoCreateOption
    {
        DatabaseAndSchema
    }

    public static class SQLiteConnectionProvider
    {
        /// <summary>
        /// Connection string for the SQLite file at databasePath. Backslashes become the directory
        /// separator where that is '/', so "folder\file.db" lands in the folder.
        /// </summary>
        public static string GetConnectionString(string databasePath)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                databasePath = databasePath.Replace('\\', '/');
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = databasePath;
            builder.Version = 3;
            return builder.ToString();
        }
    }
}
