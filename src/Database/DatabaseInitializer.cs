/*
 * Creates the SQLite schema for departments, suppliers, products, weekly orders, closed-order
 * history, settings, an activity log and licenses, and seeds two default settings. Initialize
 * opens a connection from DbConnectionFactory and sends every statement as one batch, so it can
 * run on each start without duplicating tables or overwriting settings already saved.
 */
using Microsoft.Data.Sqlite;

namespace ChefOrderPro.Database
{
    public static class DatabaseInitializer
    {
        /// <summary>
        /// Must run before LicenseService or any other code queries these tables, because SQLite
        /// reports a missing table as an error.
        /// </summary>
        public static void Initialize()
        {
            using var connection = DbConnectionFactory.CreateConnection();
            connection.Open();

            var command = connection.CreateCommand();

            // CREATE TABLE IF NOT EXISTS leaves an existing table untouched, so a column added or
            // changed here reaches only new databases, never one where the table already exists.
            // Links such as DepartmentId and SupplierId are plain integer columns with no foreign
            // keys. WeeklyOrders holds one quantity per weekday for a product and week start.
            // WeeklyOrderHistory also stores product and supplier names next to their ids. The
            // Settings inserts use INSERT OR IGNORE on the Key primary key, so a value the user
            // has changed is kept on later runs.
            command.CommandText = @"
                CREATE TABLE IF NOT EXISTS Departments
                (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    Name TEXT NOT NULL,
                    IsActive INTEGER NOT NULL DEFAULT 1
                );

                CREATE TABLE IF NOT EXISTS Suppliers
                (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    Name TEXT NOT NULL,
                    Phone TEXT,
                    WhatsApp TEXT,
                    Email TEXT,
                    Notes TEXT,
                    IsActive INTEGER NOT NULL DEFAULT 1
                );

                CREATE TABLE IF NOT EXISTS Products
                (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    Name TEXT NOT NULL,
                    DepartmentId INTEGER,
                    SupplierId INTEGER,
                    Unit TEXT,
                    Notes TEXT,
                    IsActive INTEGER NOT NULL DEFAULT 1
                );

                CREATE TABLE IF NOT EXISTS WeeklyOrders
                (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    ProductId INTEGER NOT NULL,
                    WeekStart TEXT NOT NULL,
                    Monday REAL DEFAULT 0,
                    Tuesday REAL DEFAULT 0,
                    Wednesday REAL DEFAULT 0,
                    Thursday REAL DEFAULT 0,
                    Friday REAL DEFAULT 0,
                    Saturday REAL DEFAULT 0,
                    Sunday REAL DEFAULT 0
                );
CREATE TABLE IF NOT EXISTS WeeklyOrderHistory
(
    Id INTEGER PRIMARY KEY AUTOINCREMENT,

    ProductId INTEGER NOT NULL,

    ProductName TEXT,

    SupplierId INTEGER,

    SupplierName TEXT,

    DepartmentId INTEGER,

    WeekStart TEXT,

    ClosedDate TEXT,

    Monday REAL DEFAULT 0,

    Tuesday REAL DEFAULT 0,

    Wednesday REAL DEFAULT 0,

    Thursday REAL DEFAULT 0,

    Friday REAL DEFAULT 0,

    Saturday REAL DEFAULT 0,

    Sunday REAL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Settings
(
    Key TEXT PRIMARY KEY,
    Value TEXT
);
CREATE TABLE IF NOT EXISTS ActivityLog
(
    Id INTEGER PRIMARY KEY AUTOINCREMENT,

    Date TEXT NOT NULL,

    Time TEXT NOT NULL,

    Category TEXT NOT NULL,

    Description TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS Licenses
(
    Id INTEGER PRIMARY KEY AUTOINCREMENT,

    CustomerName TEXT,

    LicenseKey TEXT NOT NULL,

    MachineId TEXT,

    ActivationDate TEXT,

    ExpirationDate TEXT,

    LicenseType TEXT,

    IsActivated INTEGER NOT NULL DEFAULT 0,

    Signature TEXT
);

INSERT OR IGNORE INTO Settings(Key, Value)
VALUES ('WhatsAppSignature', 'Chef');

INSERT OR IGNORE INTO Settings(Key, Value)
VALUES ('SoftwareVersion', '1.0.0');
            ";

            // There is no transaction around the batch, so statements before a failing one stay
            // applied.
            command.ExecuteNonQuery();
        }
    }
}
