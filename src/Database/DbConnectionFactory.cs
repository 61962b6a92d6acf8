/*
 * Builds SQLite connections to one database file inside a Chef Order Pro folder under the user's
 * Documents folder. The paths are computed once, when the class is first used. Connections are
 * returned unopened, and callers open and dispose them.
 */
using Microsoft.Data.Sqlite;
using System;
using System.IO;

namespace ChefOrderPro.Database
{
    public static class DbConnectionFactory
    {
        private static readonly string DatabaseFolder =
            Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.MyDocuments),
                "Chef Order Pro");

        private static readonly string DatabasePath =
            Path.Combine(DatabaseFolder, "ChefOrder.db");

        public static string ConnectionString
        {
            get
            {
                return $"Data Source={DatabasePath}";
            }
        }

        public static SqliteConnection CreateConnection()
        {
            // Creates the folder on each call if it is missing, since SQLite can create the
            // database file but not its directory.
            if (!Directory.Exists(DatabaseFolder))
            {
                Directory.CreateDirectory(DatabaseFolder);
            }

            return new SqliteConnection(ConnectionString);
        }
    }
}
