/*
 * Tests OrderService over two departments and two suppliers that are created fresh for each test.
 * Rows for a week start are built from active products, and saving them inserts first and updates
 * after. A week is archived as one history line per supplier and then cleared. Saved quantities
 * become per-day supplier orders and WhatsApp messages with wa.me links. The texts ArchiveWeek
 * shows are collected in MessageBox.Shown, which TestDatabase.Reset empties.
 */
using System;
using System.Linq;
using System.Windows;
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using Xunit;

namespace ChefOrderPro.Tests
{
    public class OrderServiceTests
    {
        /// <summary>
        /// 14 December 2026 is a Monday; Week.AddDays(7) is the next week start.
        /// </summary>
        private static readonly DateTime Week = new(2026, 12, 14);

        private readonly DatabaseService _database = new();
        private readonly OrderService _orders = new();

        /// <summary>
        /// Departments 1 Cucina and 2 Pasticceria; suppliers 1 Ortofrutta and 2 Caseificio.
        /// </summary>
        public OrderServiceTests()
        {
            TestDatabase.Reset();
            _database.AddDepartment("Cucina");
            _database.AddDepartment("Pasticceria");
            _database.AddSupplier(new Supplier { Name = "Ortofrutta", WhatsApp = "+39 333-123 4567", IsActive = true });
            _database.AddSupplier(new Supplier { Name = "Caseificio", WhatsApp = "3400000000", IsActive = true });
        }

        /// <summary>
        /// Every product gets the unit kg, which the orders and messages below repeat.
        /// </summary>
        private void AddProduct(string name, int departmentId, int supplierId, bool isActive = true) =>
            _database.AddProduct(new Product { Name = name, DepartmentId = departmentId, SupplierId = supplierId, Unit = "kg", IsActive = isActive });

        [Fact]
        public void WeeklyOrders_ListActiveProductsOfTheDepartment_AndSaveInsertsThenUpdates()
        {
            AddProduct("Zucchine", 1, 1);
            AddProduct("Mozzarella", 1, 2);
            AddProduct("Basilico", 1, 1, isActive: false);
            AddProduct("Panna", 2, 2);

            var rows = _orders.GetWeeklyOrders(1, Week);
            // Only active products of department 1 are listed, by name: Basilico is inactive and
            // Panna belongs to department 2. Mozzarella takes Caseificio's name and starts at
            // zero.
            Assert.Equal(new[] { "Mozzarella", "Zucchine" }, rows.Select(r => r.ProductName));
            Assert.Equal(("Caseificio", "kg", 0.0), (rows[0].SupplierName, rows[0].Unit, rows[0].Monday));

            rows[0].Monday = 2;
            rows[1].Sunday = 1.5;
            _orders.SaveWeeklyOrders(rows, Week);
            rows[0].Monday = 3;
            // The second save of the same rows updates them: the table still holds two rows, with
            // Monday now 3.
            _orders.SaveWeeklyOrders(rows, Week);

            Assert.Equal(2L, TestDatabase.Execute("SELECT COUNT(*) FROM WeeklyOrders;"));
            var saved = _orders.GetWeeklyOrders(1, Week);
            Assert.Equal((3.0, 1.5), (saved[0].Monday, saved[1].Sunday));
            // The next week starts empty, because quantities are kept per week start.
            Assert.All(_orders.GetWeeklyOrders(1, Week.AddDays(7)), r => Assert.Equal(0.0, r.Monday));
        }

        [Fact]
        public void CloseWeek_ArchivesOneLinePerSupplier_WithDetails_ThenClearsTheWeek()
        {
            AddProduct("Zucchine", 1, 1);
            AddProduct("Patate", 1, 1);
            AddProduct("Mozzarella", 1, 2);
            var rows = _orders.GetWeeklyOrders(1, Week);
            foreach (var row in rows)
                row.Tuesday = 4;
            _orders.SaveWeeklyOrders(rows, Week);

            _orders.ArchiveWeek(rows, Week);

            // ArchiveWeek shows Righe inserite: 1 once for each of the three saved rows.
            Assert.Equal(3, MessageBox.Shown.Count(m => m == "Righe inserite: 1"));
            var history = _orders.GetHistoryOrders();
            // History has one line per supplier, sorted by name, with a count of its products:
            // Mozzarella for Caseificio, and Patate and Zucchine for Ortofrutta.
            Assert.Equal(new[] { ("Caseificio", 1), ("Ortofrutta", 2) }, history.Select(h => (h.SupplierName, h.ProductCount)));
            Assert.All(history, h => Assert.Equal((Week, "Cucina"), (h.WeekStart, h.DepartmentName)));

            // history[1] is Ortofrutta; its details list the products by name, each with the
            // archived Tuesday quantity of 4.
            var details = _orders.GetHistoryOrderDetails(history[1]);
            Assert.Equal(new[] { "Patate", "Zucchine" }, details.Select(d => d.ProductName));
            Assert.All(details, d => Assert.Equal(4.0, d.Tuesday));

            _orders.ClearWeek(Week);
            // ClearWeek zeroes the week's orders but leaves history alone, so the counts there
            // still total 3.
            Assert.All(_orders.GetWeeklyOrders(1, Week), r => Assert.Equal(0.0, r.Tuesday));
            Assert.Equal(3, _orders.GetHistoryOrders().Sum(h => h.ProductCount));

            // Closing the same week again lists a second archive, whose details hold its own rows only.
            TestDatabase.Execute("UPDATE WeeklyOrderHistory SET ClosedDate = '2026-12-13 09:00:00';");
            // The rows re-read after ClearWeek are all zero, so this second archive stores zeros.
            _orders.ArchiveWeek(_orders.GetWeeklyOrders(1, Week), Week);
            var archives = _orders.GetHistoryOrders().Where(h => h.SupplierName == "Ortofrutta").ToList();
            Assert.Equal(2, archives.Count);
            Assert.All(archives, a => Assert.Equal(2, _orders.GetHistoryOrderDetails(a).Count));
            // The Ortofrutta archive listed first holds those zeros, so the second closing is
            // listed first; each archive's details hold only its own two products.
            Assert.All(_orders.GetHistoryOrderDetails(archives[0]), d => Assert.Equal(0.0, d.Tuesday));
        }

        [Fact]
        public void GeneratedOrders_SkipDaysWithNothingOrdered_AndSortSuppliersByName()
        {
            AddProduct("Zucchine", 1, 1);
            AddProduct("Mozzarella", 1, 2);
            AddProduct("Panna", 2, 2);
            // GetAllWeeklyOrders spans both departments, so Panna from department 2 is included.
            var rows = _orders.GetAllWeeklyOrders(Week);
            rows.Single(r => r.ProductName == "Zucchine").Friday = 2;
            rows.Single(r => r.ProductName == "Mozzarella").Friday = 1.5;
            rows.Single(r => r.ProductName == "Panna").Friday = 3;
            rows.Single(r => r.ProductName == "Panna").Tuesday = -1;
            _orders.SaveWeeklyOrders(rows, Week);

            // Only Friday yields a day, since Panna's -1 on Tuesday produces none; Panna still
            // appears, although it belongs to department 2.
            DayOrder friday = Assert.Single(_orders.GenerateOrders(1, Week));

            Assert.Equal("Venerdì", friday.DayName);
            Assert.Equal(new[] { "Caseificio", "Ortofrutta" }, friday.Suppliers.Select(s => s.SupplierName));
            // Caseificio collects Mozzarella and Panna, sorted by name, each with its saved
            // quantity and unit.
            Assert.Equal(new[] { ("Mozzarella", 1.5, "kg"), ("Panna", 3.0, "kg") }, friday.Suppliers[0].Products.Select(p => (p.ProductName, p.Quantity, p.Unit)));
            Assert.Equal(("Zucchine", 2.0), (friday.Suppliers[1].Products[0].ProductName, friday.Suppliers[1].Products[0].Quantity));
        }

        [Fact]
        public void WhatsAppOrders_OneMessagePerDayAndSupplier_SignedAndOrderedByWeekday()
        {
            AddProduct("Zucchine", 1, 1);
            AddProduct("Melanzane", 1, 1);
            AddProduct("Mozzarella", 2, 2);
            var rows = _orders.GetAllWeeklyOrders(Week);
            rows.Single(r => r.ProductName == "Zucchine").Wednesday = 2;
            rows.Single(r => r.ProductName == "Melanzane").Wednesday = 3;
            rows.Single(r => r.ProductName == "Mozzarella").Monday = 5;
            _orders.SaveWeeklyOrders(rows, Week);
            _database.SaveSetting("WhatsAppSignature", "Mario");

            // Monday holds only Mozzarella and Wednesday only Ortofrutta's two products, so this
            // yields one message per day and supplier, with Monday first.
            var messages = _orders.GenerateWhatsAppOrders(1, Week);

            Assert.Equal(new[] { ("Lunedì", "Caseificio"), ("Mercoledì", "Ortofrutta") }, messages.Select(m => (m.DayName, m.SupplierName)));
            WhatsAppOrder wednesday = messages[1];
            // The message greets, names the day, lists products by name as name - quantity unit
            // with 3 printed without decimals, then thanks and signs with the saved Mario. CRLF is
            // turned into LF before the comparison.
            Assert.Equal(
                "Buongiorno,\n\nOrdine per Mercoledì\n• Melanzane - 3 kg\n• Zucchine - 2 kg\n\nGrazie e buona giornata.\n\nMario\n",
                wednesday.Message.Replace("\r\n", "\n"));
            Assert.Equal("+39 333-123 4567", wednesday.WhatsApp);
            // The link keeps only the digits of +39 333-123 4567, giving 393331234567, then
            // appends the message escaped by Uri.EscapeDataString.
            Assert.Equal("https://wa.me/393331234567?text=" + Uri.EscapeDataString(wednesday.Message), wednesday.Url);
        }
    }
}
