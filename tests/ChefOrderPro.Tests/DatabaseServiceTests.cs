/*
 * Runs DatabaseService against a database file that is rebuilt before every test. It checks that
 * initialization creates the eight tables and seeds the Chef signature, and that a second run
 * keeps existing data. Departments, suppliers and products round-trip through add, list, update
 * and delete, and lists come back sorted by name. The activity log returns its newest entries
 * first. ResetDatabase empties weekly orders and history, keeps the master data and restores the
 * seeded signature.
 */
using System;
using System.Linq;
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using Xunit;

namespace ChefOrderPro.Tests
{
    public class DatabaseServiceTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so this service and the
        /// constructor's Reset run once per test.
        /// </summary>
        private readonly DatabaseService _database = new();

        public DatabaseServiceTests() => TestDatabase.Reset();

        [Fact]
        public void Initialize_CreatesEveryTableAndSeeds_AndKeepsDataOnASecondRun()
        {
            // sqlite_master holds one row per schema object, so a count of 1 shows the table
            // exists; the count comes back as a long, hence 1L.
            foreach (string table in new[] { "Departments", "Suppliers", "Products", "WeeklyOrders", "WeeklyOrderHistory", "Settings", "ActivityLog", "Licenses" })
                Assert.Equal(1L, TestDatabase.Execute("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @p0;", table));
            Assert.Equal("Chef", _database.GetSetting("WhatsAppSignature"));

            _database.AddDepartment("Cucina");
            _database.SaveSetting("WhatsAppSignature", "Mario");
            // A second Initialize on a populated file must keep the added department and the saved
            // Mario signature rather than reseed Chef.
            DatabaseInitializer.Initialize();

            Assert.Equal("Cucina", Assert.Single(_database.GetDepartments()).Name);
            Assert.Equal("Mario", _database.GetSetting("WhatsAppSignature"));
        }

        [Fact]
        public void Departments_AddListByNameRenameDelete()
        {
            _database.AddDepartment("Pasticceria");
            _database.AddDepartment("Cucina");

            var departments = _database.GetDepartments();
            // Listing is by name, not by insertion order: Pasticceria was added first but comes
            // second.
            Assert.Equal(new[] { "Cucina", "Pasticceria" }, departments.Select(d => d.Name));
            // Departments added by name alone come back active.
            Assert.All(departments, d => Assert.True(d.IsActive));

            // After the rename to Bar, the former Cucina still sorts before Pasticceria, so its Id
            // is the one deleted below.
            departments[0].Name = "Bar";
            _database.UpdateDepartment(departments[0]);
            Assert.Equal(new[] { "Bar", "Pasticceria" }, _database.GetDepartments().Select(d => d.Name));

            _database.DeleteDepartment(departments[0].Id);
            Assert.Equal("Pasticceria", Assert.Single(_database.GetDepartments()).Name);
        }

        [Fact]
        public void Suppliers_AddListByNameUpdateDelete_WithOptionalFields()
        {
            _database.AddSupplier(new Supplier { Name = "Ortofrutta", Phone = "0123", WhatsApp = "+39 333", Email = "o@example.com", Notes = "mattina", IsActive = true });
            _database.AddSupplier(new Supplier { Name = "Caseificio", IsActive = true });
            // A row written without the optional columns holds NULL there.
            TestDatabase.Execute("INSERT INTO Suppliers (Name) VALUES (@p0);", "Macelleria");

            var suppliers = _database.GetSuppliers();
            Assert.Equal(new[] { "Caseificio", "Macelleria", "Ortofrutta" }, suppliers.Select(s => s.Name));
            // After sorting, index 1 is Macelleria, whose NULL optional columns read back as empty
            // strings.
            Assert.Equal(("", "", "", ""), (suppliers[1].Phone, suppliers[1].WhatsApp, suppliers[1].Email, suppliers[1].Notes));
            Supplier fresh = suppliers[2];
            Assert.Equal(("0123", "+39 333", "o@example.com", "mattina", true), (fresh.Phone, fresh.WhatsApp, fresh.Email, fresh.Notes, fresh.IsActive));

            // Clearing Phone checks that an empty string overwrites the stored 0123 instead of
            // being ignored.
            fresh.Phone = "";
            fresh.Notes = "pomeriggio";
            _database.UpdateSupplier(fresh);
            Supplier updated = _database.GetSuppliers().Single(s => s.Id == fresh.Id);
            Assert.Equal(("", "pomeriggio"), (updated.Phone, updated.Notes));

            _database.DeleteSupplier(fresh.Id);
            Assert.DoesNotContain(_database.GetSuppliers(), s => s.Id == fresh.Id);
        }

        [Fact]
        public void Products_AddUpdateDelete_AndTheActivityLogShowsTheNewestFirst()
        {
            // No department or supplier rows exist in this test, yet ids 1 and 2 are stored and
            // read back as given.
            var product = new Product { Name = "Farina", DepartmentId = 1, SupplierId = 2, Unit = "kg", Notes = "00", IsActive = true };
            _database.AddProduct(product);
            // The test logs each step itself with a key; GetLastActivities later shows these keys
            // as Italian titles.
            ActivityService.Log("ProductAdded", product.Name);

            Product stored = Assert.Single(_database.GetProducts());
            Assert.Equal(("Farina", 1, 2, "kg", "00", true), (stored.Name, stored.DepartmentId, stored.SupplierId, stored.Unit, stored.Notes, stored.IsActive));

            stored.Unit = "g";
            stored.IsActive = false;
            _database.UpdateProduct(stored);
            ActivityService.Log("ProductUpdated", stored.Name);
            Product updated = Assert.Single(_database.GetProducts());
            Assert.Equal(("g", false), (updated.Unit, updated.IsActive));

            _database.DeleteProduct(stored.Id);
            ActivityService.Log("ProductDeleted", stored.Name);
            Assert.Empty(_database.GetProducts());

            // Three entries were logged; a count of 2 returns the two newest, with the deletion
            // first.
            var activities = ActivityService.GetLastActivities(2);
            Assert.Equal(new[] { "Prodotto eliminato", "Prodotto modificato" }, activities.Select(a => a.Title));
            Assert.Equal("Farina", activities[0].Description);
            // An entry written today gets a display date that begins with Oggi and a bullet.
            Assert.StartsWith("Oggi • ", activities[0].DisplayDate);
        }

        [Fact]
        public void Settings_SignatureSaves_AndResetEmptiesOrdersAndHistoryOnly()
        {
            _database.SaveSetting("WhatsAppSignature", "Mario");
            Assert.Equal("Mario", _database.GetSetting("WhatsAppSignature"));

            _database.AddDepartment("Cucina");
            _database.AddSupplier(new Supplier { Name = "Caseificio", IsActive = true });
            _database.AddProduct(new Product { Name = "Burro", DepartmentId = 1, SupplierId = 1, Unit = "kg", IsActive = true });
            var orders = new OrderService();
            // Burro is rows[0], the only product of department 1; it is saved and archived, so
            // both order tables hold a row before the reset.
            var rows = orders.GetWeeklyOrders(1, new DateTime(2026, 12, 14));
            rows[0].Monday = 2;
            orders.SaveWeeklyOrders(rows, new DateTime(2026, 12, 14));
            orders.ArchiveWeek(rows, new DateTime(2026, 12, 14));

            _database.ResetDatabase();

            Assert.Equal(0L, TestDatabase.Execute("SELECT COUNT(*) FROM WeeklyOrders;"));
            Assert.Equal(0L, TestDatabase.Execute("SELECT COUNT(*) FROM WeeklyOrderHistory;"));
            Assert.Single(_database.GetDepartments());
            Assert.Single(_database.GetSuppliers());
            Assert.Single(_database.GetProducts());
            // The signature is back to the seeded Chef, although Mario was saved at the start.
            Assert.Equal("Chef", _database.GetSetting("WhatsAppSignature"));
        }
    }
}
