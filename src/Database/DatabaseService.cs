/*
 * Reads and writes departments, suppliers, products and settings in a SQLite database, and can
 * reset the order and settings tables. Every method gets a fresh connection from
 * DbConnectionFactory, opens it, runs one command and disposes the connection when it returns, so
 * no connection or transaction is shared between calls. Values go in as named parameters. Rows
 * come back mapped by column position into model objects, with nullable text columns turned into
 * empty strings. The class keeps no state, and no write method reports how many rows it changed.
 */
using ChefOrderPro.Models;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace ChefOrderPro.Database
{
    public class DatabaseService
    {
        /// <summary>
        /// Returns every department, active or not, ordered by name; an empty table gives an empty
        /// list, not null.
        /// </summary>
        public List<Department> GetDepartments()
        {
            List<Department> items = new();

            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            // The column order in this SELECT fixes the reader indexes below: 0 is Id, 1 is Name,
            // 2 is IsActive.
            cmd.CommandText =
                @"SELECT Id,
                         Name,
                         IsActive
                  FROM Departments
                  ORDER BY Name;";

            using SqliteDataReader reader =
                cmd.ExecuteReader();

            // The list is filled while the reader is open; the using declarations dispose reader,
            // command and connection, in that order, when the method returns.
            while (reader.Read())
            {
                // Name is read without an IsDBNull check, so every department row must have a
                // Name.
                items.Add(new Department
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    IsActive = reader.GetBoolean(2)
                });
            }

            return items;
        }

        /// <summary>
        /// Inserts a department that always starts active (the literal 1 for IsActive); the
        /// database assigns the Id, and it is not read back for the caller.
        /// </summary>
        public void AddDepartment(string name)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"INSERT INTO Departments
                    (Name, IsActive)
                  VALUES
                    (@Name,1);";

            cmd.Parameters.AddWithValue(
                "@Name",
                name);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Overwrites Name and IsActive of the row whose Id matches department.Id; an Id with no
        /// row updates nothing and raises no error.
        /// </summary>
        public void UpdateDepartment(
            Department department)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"UPDATE Departments
                     SET Name=@Name,
                         IsActive=@IsActive
                   WHERE Id=@Id;";

            cmd.Parameters.AddWithValue(
                "@Id",
                department.Id);

            cmd.Parameters.AddWithValue(
                "@Name",
                department.Name);

            cmd.Parameters.AddWithValue(
                "@IsActive",
                department.IsActive);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes only the department row; Products rows carrying that DepartmentId are not
        /// changed by this method, and a missing Id deletes nothing without error.
        /// </summary>
        public void DeleteDepartment(int id)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"DELETE FROM Departments
                  WHERE Id=@Id;";

            cmd.Parameters.AddWithValue(
                "@Id",
                id);

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Returns every supplier ordered by name; Phone, WhatsApp, Email and Notes come back as ""
        /// when NULL, so callers see no null for them, while Name must be present.
        /// </summary>
        public List<Supplier> GetSuppliers()
        {
            List<Supplier> items = new();

            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"SELECT Id,
                         Name,
                         Phone,
                         WhatsApp,
                         Email,
                         Notes,
                         IsActive
                  FROM Suppliers
                  ORDER BY Name;";

            using SqliteDataReader reader =
                cmd.ExecuteReader();

            while (reader.Read())
            {
                items.Add(new Supplier
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    Phone = reader.IsDBNull(2) ? "" : reader.GetString(2),
                    WhatsApp = reader.IsDBNull(3) ? "" : reader.GetString(3),
                    Email = reader.IsDBNull(4) ? "" : reader.GetString(4),
                    Notes = reader.IsDBNull(5) ? "" : reader.GetString(5),
                    IsActive = reader.GetBoolean(6)
                });
            }

            return items;
        }

        /// <summary>
        /// Inserts a supplier with all six fields taken from the object, IsActive included, unlike
        /// AddDepartment, which forces new rows active; the new Id is not read back.
        /// </summary>
        public void AddSupplier(Supplier supplier)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"INSERT INTO Suppliers
                    (Name, Phone, WhatsApp, Email, Notes, IsActive)
                  VALUES
                    (@Name, @Phone, @WhatsApp, @Email, @Notes, @IsActive);";

            cmd.Parameters.AddWithValue("@Name", supplier.Name);
            cmd.Parameters.AddWithValue("@Phone", supplier.Phone);
            cmd.Parameters.AddWithValue("@WhatsApp", supplier.WhatsApp);
            cmd.Parameters.AddWithValue("@Email", supplier.Email);
            cmd.Parameters.AddWithValue("@Notes", supplier.Notes);
            cmd.Parameters.AddWithValue("@IsActive", supplier.IsActive);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Rewrites every editable column of the matching row, so a field left empty on the object
        /// replaces the stored value; an unknown Id changes nothing.
        /// </summary>
        public void UpdateSupplier(Supplier supplier)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"UPDATE Suppliers
                     SET Name=@Name,
                         Phone=@Phone,
                         WhatsApp=@WhatsApp,
                         Email=@Email,
                         Notes=@Notes,
                         IsActive=@IsActive
                   WHERE Id=@Id;";

            cmd.Parameters.AddWithValue("@Id", supplier.Id);
            cmd.Parameters.AddWithValue("@Name", supplier.Name);
            cmd.Parameters.AddWithValue("@Phone", supplier.Phone);
            cmd.Parameters.AddWithValue("@WhatsApp", supplier.WhatsApp);
            cmd.Parameters.AddWithValue("@Email", supplier.Email);
            cmd.Parameters.AddWithValue("@Notes", supplier.Notes);
            cmd.Parameters.AddWithValue("@IsActive", supplier.IsActive);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes one supplier by Id; products with that SupplierId are not changed by this
        /// method.
        /// </summary>
        public void DeleteSupplier(int id)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText =
                @"DELETE FROM Suppliers
                  WHERE Id=@Id;";

            cmd.Parameters.AddWithValue("@Id", id);

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Returns all products ordered by name, mapped by column position into Product objects.
        /// </summary>
        public List<Product> GetProducts()
        {
            List<Product> items = new();

            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            // SELECT * ties the reader indexes below to the table's own column order: they assume
            // Id, Name, DepartmentId, SupplierId, Unit, Notes and IsActive at 0 to 6, so adding or
            // reordering columns in Products shifts every read.
            string query = @"
        SELECT *
        FROM Products
        ORDER BY Name;";

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText = query;

            using SqliteDataReader reader =
                cmd.ExecuteReader();

            while (reader.Read())
            {
                // DepartmentId, SupplierId and Unit are read without NULL checks, so each row must
                // hold them; only Notes falls back to "".
                items.Add(new Product
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    DepartmentId = reader.GetInt32(2),
                    SupplierId = reader.GetInt32(3),
                    Unit = reader.GetString(4),
                    Notes = reader.IsDBNull(5) ? "" : reader.GetString(5),
                    IsActive = reader.GetBoolean(6)
                });
            }

            return items;
        }

        /// <summary>
        /// Inserts a product with its department and supplier ids as given; this method does not
        /// check that those ids exist.
        /// </summary>
        public void AddProduct(Product product)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            string query = @"
        INSERT INTO Products
        (Name, DepartmentId, SupplierId, Unit, Notes, IsActive)
        VALUES
        (@Name, @DepartmentId, @SupplierId, @Unit, @Notes, @IsActive);";

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText = query;

            cmd.Parameters.AddWithValue("@Name", product.Name);
            cmd.Parameters.AddWithValue("@DepartmentId", product.DepartmentId);
            cmd.Parameters.AddWithValue("@SupplierId", product.SupplierId);
            cmd.Parameters.AddWithValue("@Unit", product.Unit);
            cmd.Parameters.AddWithValue("@Notes", product.Notes);
            cmd.Parameters.AddWithValue("@IsActive", product.IsActive);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Replaces all six editable columns of the row matching product.Id; moving a product to
        /// another department or supplier just stores the new ids.
        /// </summary>
        public void UpdateProduct(Product product)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            string query = @"
        UPDATE Products
        SET
            Name = @Name,
            DepartmentId = @DepartmentId,
            SupplierId = @SupplierId,
            Unit = @Unit,
            Notes = @Notes,
            IsActive = @IsActive
        WHERE Id = @Id;";

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText = query;

            cmd.Parameters.AddWithValue("@Id", product.Id);
            cmd.Parameters.AddWithValue("@Name", product.Name);
            cmd.Parameters.AddWithValue("@DepartmentId", product.DepartmentId);
            cmd.Parameters.AddWithValue("@SupplierId", product.SupplierId);
            cmd.Parameters.AddWithValue("@Unit", product.Unit);
            cmd.Parameters.AddWithValue("@Notes", product.Notes);
            cmd.Parameters.AddWithValue("@IsActive", product.IsActive);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes one product by Id; a missing Id is a no-op.
        /// </summary>
        public void DeleteProduct(int id)
        {
            using SqliteConnection conn =
                DbConnectionFactory.CreateConnection();

            conn.Open();

            string query =
                "DELETE FROM Products WHERE Id = @Id;";

            using SqliteCommand cmd =
                conn.CreateCommand();

            cmd.CommandText = query;

            cmd.Parameters.AddWithValue("@Id", id);

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Looks up one value in the Settings key-value table by its key.
        /// </summary>
        public string GetSetting(string key)
        {
            using var conn = DbConnectionFactory.CreateConnection();
            conn.Open();

            var cmd = conn.CreateCommand();

            cmd.CommandText = @"
        SELECT Value
        FROM Settings
        WHERE Key = $key;";

            // $key matches the $key in the SQL text; Microsoft.Data.Sqlite accepts $, @ and :
            // prefixes, as long as both sides agree.
            cmd.Parameters.AddWithValue("$key", key);

            var result = cmd.ExecuteScalar();

            // A missing key gives null from ExecuteScalar, and a NULL value gives DBNull, whose
            // ToString is empty, so both come back as "" and callers can't tell them from a stored
            // empty string.
            return result?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Only updates a key that already exists. With no matching row the UPDATE changes nothing
        /// and no row is inserted. For example, SaveSetting("WhatsAppSignature", "Head Chef") after
        /// ResetDatabase changes the stored row, while a key that was never inserted stores
        /// nothing.
        /// </summary>
        public void SaveSetting(string key, string value)
        {
            using var conn = DbConnectionFactory.CreateConnection();
            conn.Open();

            var cmd = conn.CreateCommand();

            cmd.CommandText = @"
        UPDATE Settings
        SET Value = $value
        WHERE Key = $key;";

            cmd.Parameters.AddWithValue("$key", key);
            cmd.Parameters.AddWithValue("$value", value);

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Runs several statements in one command: it clears WeeklyOrders, WeeklyOrderHistory and
        /// Settings, then reinserts the two default settings, leaving Departments, Suppliers and
        /// Products as they are. No transaction wraps the statements, so if a later one fails, the
        /// earlier deletes have already taken effect.
        /// </summary>
        public void ResetDatabase()
        {
            using var conn = DbConnectionFactory.CreateConnection();
            conn.Open();

            using var cmd = conn.CreateCommand();

            // Settings is emptied before the inserts so the two fixed keys are written fresh
            // rather than added beside old rows.
            cmd.CommandText = @"
DELETE FROM WeeklyOrders;
DELETE FROM WeeklyOrderHistory;
DELETE FROM Settings;

INSERT INTO Settings(Key, Value)
VALUES ('WhatsAppSignature', 'Chef');

INSERT INTO Settings(Key, Value)
VALUES ('SoftwareVersion', '1.0.0');
";

            cmd.ExecuteNonQuery();
        }
    }
}
