using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using ChefOrderPro.Database;
using Microsoft.Data.Sqlite;
using Xunit;

// All tests share the one database file, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChefOrderPro.Tests
{
    internal static class TestDatabase
    {
        /// <summary>
        /// Runs before any test touches DbConnectionFactory, so its file lands in a fresh temporary
        /// folder and never in the user's Documents.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "chef-order-pro-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.SetCurrentDirectory(home);
        }

        /// <summary>
        /// Deletes the database file and creates it again the way App startup does.
        /// </summary>
        public static void Reset()
        {
            SqliteConnection.ClearAllPools();
            using (var connection = DbConnectionFactory.CreateConnection())
                File.Delete(connection.DataSource);
            MessageBox.Shown.Clear();
            DatabaseInitializer.Initialize();
        }

        /// <summary>
        /// Runs one statement with its values bound as @p0, @p1, ... and returns the first column
        /// of the first row.
        /// </summary>
        public static object? Execute(string sql, params object[] values)
        {
            using var connection = DbConnectionFactory.CreateConnection();
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command.ExecuteScalar();
        }
    }
}
