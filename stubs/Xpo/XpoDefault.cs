// Stand-in for DevExpress XPO: the default data layer (a SQLite file through Mono.Data.Sqlite) and
// the default session on top of it.
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Xpo.DB;
using Mono.Data.Sqlite;

namespace DevExpress.Xpo
{
    /// <summary>A database that sessions store objects in; made by XpoDefault.GetDataLayer.</summary>
    public interface IDataLayer
    {
    }

    public static class XpoDefault
    {
        private static readonly object sync = new object();
        private static IDataLayer dataLayer;
        private static Session session;

        /// <summary>Setting it (again) starts a new default session on the new data layer.</summary>
        public static IDataLayer DataLayer
        {
            get
            {
                return dataLayer;
            }
            set
            {
                lock (sync)
                {
                    dataLayer = value;
                    session = null;
                }
            }
        }

        /// <summary>The default session, made on first use for the current DataLayer.</summary>
        public static Session Session
        {
            get
            {
                lock (sync)
                {
                    if (session == null)
                    {
                        session = new Session(dataLayer);
                    }
                    return session;
                }
            }
        }

        /// <summary>Opens (and with DatabaseAndSchema creates) the SQLite file the connection string names.</summary>
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new SQLiteDataLayer(connectionString);
        }

        /// <summary>The SQLite file, and which classes' tables have been checked in it.</summary>
        internal sealed class SQLiteDataLayer : IDataLayer
        {
            private readonly string connectionString;
            private readonly HashSet<Type> preparedTables = new HashSet<Type>();

            internal SQLiteDataLayer(string connectionString)
            {
                this.connectionString = connectionString;
                string file = new SqliteConnectionStringBuilder(connectionString).DataSource;
                string folder = Path.GetDirectoryName(Path.GetFullPath(file));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Opening the connection creates the file.
                using (Open())
                {
                }
            }

            internal SqliteConnection Open()
            {
                SqliteConnection connection = new SqliteConnection(connectionString);
                connection.Open();
                return connection;
            }

            /// <summary>Creates the class's table, or adds the columns it lacks, once per data layer.</summary>
            internal void PrepareTable(Session.ClassMap map, SqliteConnection connection)
            {
                lock (preparedTables)
                {
                    if (preparedTables.Contains(map.Type))
                    {
                        return;
                    }
                    Execute(connection, string.Format("CREATE TABLE IF NOT EXISTS {0} (\"OID\" INTEGER PRIMARY KEY AUTOINCREMENT)", Session.Quote(map.Table)));

                    HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format("PRAGMA table_info({0})", Session.Quote(map.Table));
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                columns.Add(Convert.ToString(reader["name"]));
                            }
                        }
                    }
                    foreach (Session.MemberMap member in map.Members)
                    {
                        if (!columns.Contains(member.Name))
                        {
                            Execute(connection, string.Format("ALTER TABLE {0} ADD COLUMN {1} {2}", Session.Quote(map.Table), Session.Quote(member.Name), member.ColumnType));
                        }
                    }
                    preparedTables.Add(map.Type);
                }
            }

            private static void Execute(SqliteConnection connection, string sql)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
