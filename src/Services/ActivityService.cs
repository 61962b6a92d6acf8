/*
 * Writes and reads an activity log table in SQLite, opening and disposing a fresh connection on
 * every call so no state is shared between calls. Log inserts one row stamped with the current
 * local date and time as separate text columns and discards any exception, so a logging failure
 * never reaches the caller. GetLastActivities returns up to a requested number of rows, newest
 * first by Id, mapped into Activity objects.
 */
using System;
using System.Collections.Generic;

using Microsoft.Data.Sqlite;

using ChefOrderPro.Database;
using ChefOrderPro.Models;

namespace ChefOrderPro.Services
{
    public static class ActivityService
    {
        public static void Log(string category,
                               string description)
        {
            // Any failure here, whether opening the connection, a missing table or a failed
            // insert, is caught and discarded: no row is written and the caller is not told.
            try
            {
                using var connection =
                    DbConnectionFactory.CreateConnection();

                connection.Open();

                using var command =
                    connection.CreateCommand();

                command.CommandText = @"
INSERT INTO ActivityLog
(
    Date,
    Time,
    Category,
    Description
)
VALUES
(
    @Date,
    @Time,
    @Category,
    @Description
);";

                // Date is stored as day/month/year text, for example the 5th of March becomes
                // 05/03 followed by the four-digit year.
                command.Parameters.AddWithValue(
                    "@Date",
                    DateTime.Now.ToString("dd/MM/yyyy"));

                // Time uses the 24-hour clock to the minute with no seconds, so 2:07 PM is stored
                // as 14:07.
                command.Parameters.AddWithValue(
                    "@Time",
                    DateTime.Now.ToString("HH:mm"));

                command.Parameters.AddWithValue(
                    "@Category",
                    category);

                command.Parameters.AddWithValue(
                    "@Description",
                    description);

                command.ExecuteNonQuery();
            }
            catch
            {
            }
        }

        public static List<Activity>
            GetLastActivities(int count = 5)
        {
            List<Activity> activities =
                new List<Activity>();

            using var connection =
                DbConnectionFactory.CreateConnection();

            connection.Open();

            using var command =
                connection.CreateCommand();

            // Higher Ids sort first, so with count 5 and Ids 1 to 12 in the table, Ids 12 down to
            // 8 are returned.
            command.CommandText = @"
SELECT Id,
       Date,
       Time,
       Category,
       Description
FROM ActivityLog
ORDER BY Id DESC
LIMIT @Count;";

            command.Parameters.AddWithValue(
                "@Count",
                count);

            using var reader =
                command.ExecuteReader();

            while (reader.Read())
            {
                // Columns are read by position, so this mapping must follow the order of the
                // SELECT list above.
                activities.Add(
                    new Activity
                    {
                        Id =
                            reader.GetInt32(0),

                        Date =
                            reader.GetString(1),

                        Time =
                            reader.GetString(2),

                        Category =
                            reader.GetString(3),

                        Description =
                            reader.GetString(4)
                    });
            }

            // The list is empty, not null, when the table has no rows.
            return activities;
        }
    }
}
