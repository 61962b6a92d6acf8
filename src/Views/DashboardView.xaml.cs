/*
 * Fills the dashboard page once, when it is constructed. Four counters are read from the database
 * over one shared connection, and up to five recent activities come from ActivityService. Each
 * loader catches its own errors and shows a message, so a database failure leaves the counters
 * unset while activities still load.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Windows;
using System.Windows.Controls;
using ChefOrderPro.Database;
using ChefOrderPro.Services;

namespace ChefOrderPro.Views
{
    public partial class DashboardView : Page
    {
        public DashboardView()
        {
            InitializeComponent();
            LoadStatistics();
            LoadActivities();
        }

        private void LoadStatistics()
        {
            try
            {
                // One connection serves all four counts, and the using declaration disposes it
                // when LoadStatistics returns or throws.
                using var connection =
                    DbConnectionFactory.CreateConnection();

                connection.Open();

                txtDepartments.Text =
                    CountTable(connection, "Departments").ToString();

                txtSuppliers.Text =
                    CountTable(connection, "Suppliers").ToString();

                txtProducts.Text =
                    CountTable(connection, "Products").ToString();

                txtOrders.Text =
                    CountPendingOrders(connection).ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Errore durante il caricamento della Dashboard.\n\n" +
                    ex.Message,
                    "Chef Order Pro"
                );
            }
        }

        /// <summary>
        /// Counts every row of the named table. The name is placed into the SQL text as given, and
        /// the connection must already be open. ExecuteScalar yields the single COUNT value, which
        /// is converted to int.
        /// </summary>
        private int CountTable(
            SqliteConnection connection,
            string tableName)
        {
            var command = connection.CreateCommand();

            command.CommandText =
                $"SELECT COUNT(*) FROM {tableName};";

            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// A row counts as pending when any of its seven day columns is above zero. For example, a
        /// row with only Friday = 3 counts, while a row of all zeros does not.
        /// </summary>
        private int CountPendingOrders(
            SqliteConnection connection)
        {
            var command = connection.CreateCommand();

            command.CommandText =
                @"
SELECT COUNT(*)
FROM WeeklyOrders
WHERE
    Monday > 0 OR
    Tuesday > 0 OR
    Wednesday > 0 OR
    Thursday > 0 OR
    Friday > 0 OR
    Saturday > 0 OR
    Sunday > 0;";

            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Binds the latest activities, at most five. On error a message is shown and the list
        /// stays unbound.
        /// </summary>
        private void LoadActivities()
        {
            try
            {
                lstActivities.ItemsSource =
                    ActivityService.GetLastActivities(5);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Errore durante il caricamento delle attività.\n\n" +
                    ex.Message,
                    "Chef Order Pro"
                );
            }
        }
    }
}
