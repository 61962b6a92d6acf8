/*
 * Loads, saves, archives and formats weekly product order quantities stored in SQLite, opening a
 * fresh connection from DbConnectionFactory in each method. Live quantities sit in WeeklyOrders,
 * keyed by product and a "yyyy-MM-dd" week-start string. The read queries left-join them onto
 * active products, so products with nothing ordered come back with zeros. SaveWeeklyOrders writes
 * rows back by checking existence and then inserting or updating; ArchiveWeek copies rows into
 * WeeklyOrderHistory under one close timestamp, and ClearWeek zeroes the week. The generator
 * methods regroup the all-department week by day and supplier, and the history readers list
 * archives and then reload one archive by the same keys.
 */
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace ChefOrderPro.Services
{
    /// <summary>
    /// Holds no fields, so calls share no state beyond the database itself and can be made in any
    /// order.
    /// </summary>
    public class OrderService
    {
        /// <summary>
        /// Returns one row per active product of the department, sorted by product name. The week
        /// condition sits in the LEFT JOIN's ON clause rather than in WHERE, so products without a
        /// WeeklyOrders row for that week are kept. IFNULL turns their seven quantities into 0, so
        /// GetDouble never meets NULL. The INNER JOIN drops any product whose supplier row is
        /// missing. Of the text columns, only Unit is checked for NULL.
        /// </summary>
        public List<OrderRow> GetWeeklyOrders(int departmentId,DateTime weekStart)
        {
            // The week key drops the time of day, so any time on the same calendar day addresses
            // the same stored rows.
            List<OrderRow> orders=new(); using(var connection=DbConnectionFactory.CreateConnection()){ connection.Open(); string sql=@"
SELECT
    P.Id,
    P.Name,
    P.Unit,
    P.SupplierId,
    S.Name,
    P.DepartmentId,

    IFNULL(W.Monday,0),
    IFNULL(W.Tuesday,0),
    IFNULL(W.Wednesday,0),
    IFNULL(W.Thursday,0),
    IFNULL(W.Friday,0),
    IFNULL(W.Saturday,0),
    IFNULL(W.Sunday,0)

FROM Products P

INNER JOIN Suppliers S
ON S.Id = P.SupplierId

LEFT JOIN WeeklyOrders W
ON W.ProductId = P.Id
AND W.WeekStart = @WeekStart

WHERE
    P.DepartmentId = @DepartmentId
AND
    P.IsActive = 1

ORDER BY P.Name;
"; using var command=connection.CreateCommand(); command.CommandText=sql; command.Parameters.AddWithValue("@DepartmentId",departmentId); command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd")); using var reader=command.ExecuteReader(); while(reader.Read()) { orders.Add(new OrderRow { ProductId=reader.GetInt32(0), ProductName=reader.GetString(1), Unit= reader.IsDBNull(2) ?"" : reader.GetString(2), SupplierId=reader.GetInt32(3), SupplierName=reader.GetString(4), DepartmentId=reader.GetInt32(5), Monday=reader.GetDouble(6), Tuesday=reader.GetDouble(7), Wednesday=reader.GetDouble(8), Thursday=reader.GetDouble(9), Friday=reader.GetDouble(10), Saturday=reader.GetDouble(11), Sunday=reader.GetDouble(12) }); } return orders; } }
        /// <summary>
        /// Runs the same join as GetWeeklyOrders without the department filter and orders rows by
        /// department, supplier name and product name. Both generator methods build on this list,
        /// so their output covers every department.
        /// </summary>
        public List<OrderRow> GetAllWeeklyOrders(DateTime weekStart)
        {
            List<OrderRow> orders=new();
            using var connection=DbConnectionFactory.CreateConnection();
            connection.Open();
            string sql=@"
SELECT
    P.Id,
    P.Name,
    P.Unit,
    P.SupplierId,
    S.Name,
    P.DepartmentId,

    IFNULL(W.Monday,0),
    IFNULL(W.Tuesday,0),
    IFNULL(W.Wednesday,0),
    IFNULL(W.Thursday,0),
    IFNULL(W.Friday,0),
    IFNULL(W.Saturday,0),
    IFNULL(W.Sunday,0)

FROM Products P

INNER JOIN Suppliers S
ON S.Id = P.SupplierId

LEFT JOIN WeeklyOrders W
ON W.ProductId = P.Id
AND W.WeekStart = @WeekStart

WHERE
    P.IsActive = 1

ORDER BY
    P.DepartmentId,
    S.Name,
    P.Name;";
            using var command=connection.CreateCommand();
            command.CommandText=sql;
            // This format must match the one used by the save, archive and clear methods, or the
            // join finds no quantities and every day reads 0.
            command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd"));
            using var reader=command.ExecuteReader();
            while(reader.Read())
            {
                // Columns are read by position, so the SELECT order above must not change without
                // updating these indexes.
                orders.Add(new OrderRow
                {
                    ProductId=reader.GetInt32(0),
                    ProductName=reader.GetString(1),
                    Unit=reader.IsDBNull(2)?"":reader.GetString(2),
                    SupplierId=reader.GetInt32(3),
                    SupplierName=reader.GetString(4),
                    DepartmentId=reader.GetInt32(5),

                    Monday=reader.GetDouble(6),
                    Tuesday=reader.GetDouble(7),
                    Wednesday=reader.GetDouble(8),
                    Thursday=reader.GetDouble(9),
                    Friday=reader.GetDouble(10),
                    Saturday=reader.GetDouble(11),
                    Sunday=reader.GetDouble(12)
                });
            }
            return orders;
        }
        /// <summary>
        /// Builds one DayOrder for each weekday that has at least one positive quantity. Within a
        /// day, suppliers are sorted by name and each supplier's products keep the order
        /// GetAllWeeklyOrders returned. Example: tomatoes at 3 on Monday and 0 elsewhere appear
        /// only under Monday's entry for their supplier; a day with no positive quantity is left
        /// out.
        /// </summary>
        public List<DayOrder> GenerateOrders(int departmentId,DateTime weekStart) {
            List<OrderRow> orders=GetAllWeeklyOrders(weekStart);
            // Position i selects the matching quantity property in the switch below, so the array
            // must stay Monday-first.
            string[] days={"Lunedì","Martedì","Mercoledì","Giovedì","Venerdì","Sabato","Domenica"};
            List<DayOrder> result=new();
            for(int i=0;i<days.Length;i++)
            {
                // Keyed by supplier name, not id, so two suppliers sharing a name are merged into
                // one SupplierOrder.
                Dictionary<string,SupplierOrder> suppliers=new();
                foreach(OrderRow order in orders)
                {
                    double quantity = i switch
{
    0 => order.Monday,
    1 => order.Tuesday,
    2 => order.Wednesday,
    3 => order.Thursday,
    4 => order.Friday,
    5 => order.Saturday,
    6 => order.Sunday,
    _ => 0
};
                    // Zero and negative quantities are both treated as nothing ordered.
                    if(quantity<=0) continue;
                    // The SupplierOrder is created the first time that supplier has a product on
                    // this day.
                    if(!suppliers.ContainsKey(order.SupplierName)) { suppliers[order.SupplierName]=new SupplierOrder { SupplierName=order.SupplierName }; }
                    suppliers[order.SupplierName].Products.Add(new OrderProduct { ProductName=order.ProductName,Unit=order.Unit,Quantity=quantity });
                }
                // A day with no suppliers adds nothing, so the result can hold fewer than seven
                // days or none.
                if(suppliers.Count>0) { result.Add(new DayOrder { DayName=days[i] , Suppliers=suppliers.Values.OrderBy(s=>s.SupplierName).ToList()}); }
            }
            return result;
        }
        /// <summary>
        /// Produces one WhatsAppOrder per day and supplier that has at least one positive quantity.
        /// Grouping is by SupplierId. The signature and supplier details, such as the name and
        /// number used in the message, come from DatabaseService rather than from the order rows.
        /// </summary>
        public List<WhatsAppOrder> GenerateWhatsAppOrders(int departmentId,DateTime weekStart)
        {
            List<OrderRow> orders = GetAllWeeklyOrders(weekStart);
            DatabaseService database = new();
            string signature = database.GetSetting("WhatsAppSignature");
            // ToDictionary throws ArgumentException if two suppliers share an Id.
            Dictionary<int, Supplier> suppliersById = database.GetSuppliers().ToDictionary(s => s.Id);
            string[] days= {"Lunedì","Martedì","Mercoledì","Giovedì","Venerdì","Sabato","Domenica"};
            List<WhatsAppOrder> result=new();
            for(int day=0;day<days.Length;day++)
            {
                // Pairs each row with its quantity for the current day, keeps only positive ones
                // and groups them by supplier id.
                foreach(var supplierGroup in orders.Select(o=>new
{
    Order = o,
    Quantity = day switch
    {
        0 => o.Monday,
        1 => o.Tuesday,
        2 => o.Wednesday,
        3 => o.Thursday,
        4 => o.Friday,
        5 => o.Saturday,
        6 => o.Sunday,
        _ => 0
    }
}).Where(x=>x.Quantity>0).GroupBy(x=>x.Order.SupplierId))
                {
                    // A group whose supplier id is not in the lookup is skipped, so it gets no
                    // message.
                    if(!suppliersById.TryGetValue(supplierGroup.Key,out Supplier? supplier)) continue;
                    StringBuilder message=new(); message.AppendLine("Buongiorno,"); message.AppendLine(); message.AppendLine($"Ordine per {days[day]}");
                    // Lines are sorted by product name and read like "• Name - 2.5 kg". The
                    // interpolated double uses the current culture, so the decimal separator
                    // follows the machine's settings.
                    foreach(var item in supplierGroup.OrderBy(x=>x.Order.ProductName)) message.AppendLine($"• {item.Order.ProductName} - {item.Quantity} {item.Order.Unit}");
                    // The signature line is added only when the setting is not blank.
                    message.AppendLine(); message.AppendLine("Grazie e buona giornata."); message.AppendLine(); if(!string.IsNullOrWhiteSpace(signature)) { message.AppendLine(signature); }
                    // Strips spaces, plus signs and hyphens, so "+12 345-678" becomes "12345678";
                    // any other characters are kept.
                    string phone=supplier.WhatsApp.Replace(" ","" ).Replace("+","" ).Replace("-","");
                    // The link embeds the escaped message text, so newlines become %0A and spaces
                    // %20. WhatsApp keeps the unstripped number for display.
                    result.Add(new WhatsAppOrder { DayName=days[day], SupplierName=supplier.Name, WhatsApp=supplier.WhatsApp, Message=message.ToString(),Url=$"https://wa.me/{phone}?text={Uri.EscapeDataString(message.ToString())}" });
                }
            }
            // Sorts by each day's position in the array, then by supplier name. Groups are
            // produced in first-appearance order, so this sort is what puts suppliers in
            // alphabetical order within a day.
            return result.OrderBy( x=> Array.IndexOf(days, x.DayName)).ThenBy(x=>x.SupplierName).ToList();
        }
        /// <summary>
        /// Each row costs one existence query plus one write, each on its own connection, with no
        /// shared transaction. Rows written before a failure stay written.
        /// </summary>
        public void SaveWeeklyOrders(List<OrderRow> orders,DateTime weekStart) { foreach(OrderRow order in orders) { if( WeeklyOrderExists(order.ProductId,weekStart) ) { UpdateWeeklyOrder(order,weekStart); } else { InsertWeeklyOrder(order,weekStart); } } }
        /// <summary>
        /// Microsoft.Data.Sqlite returns COUNT(*) as a 64-bit integer, hence the cast to long. More
        /// than one match still counts as existing, and the update then rewrites every matching
        /// row.
        /// </summary>
        private bool WeeklyOrderExists(int productId,DateTime weekStart) { using( var connection = DbConnectionFactory.CreateConnection() ) { connection.Open(); string sql=@"
SELECT COUNT(*)
FROM WeeklyOrders
WHERE ProductId = @ProductId
AND WeekStart = @WeekStart;"; using( var command = connection.CreateCommand() ) { command.CommandText = sql; command.Parameters.AddWithValue("@ProductId",productId); command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd")); long count = (long)command.ExecuteScalar()!; return count > 0; } } }
        /// <summary>
        /// Writes all seven quantities, zeros included, so a saved row always has a full week.
        /// </summary>
        private void InsertWeeklyOrder(OrderRow order,DateTime weekStart) { using( var connection = DbConnectionFactory.CreateConnection() ) { connection.Open(); string sql=@"
INSERT INTO WeeklyOrders
(
    ProductId,
    WeekStart,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday,
    Sunday
)
VALUES
(
    @ProductId,
    @WeekStart,
    @Monday,
    @Tuesday,
    @Wednesday,
    @Thursday,
    @Friday,
    @Saturday,
    @Sunday
);"; using( var command = connection.CreateCommand() ) { command.CommandText = sql; command.Parameters.AddWithValue("@ProductId",order.ProductId); command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd")); command.Parameters.AddWithValue("@Monday",order.Monday); command.Parameters.AddWithValue("@Tuesday",order.Tuesday); command.Parameters.AddWithValue("@Wednesday",order.Wednesday); command.Parameters.AddWithValue("@Thursday",order.Thursday); command.Parameters.AddWithValue("@Friday",order.Friday); command.Parameters.AddWithValue("@Saturday",order.Saturday); command.Parameters.AddWithValue("@Sunday",order.Sunday); command.ExecuteNonQuery(); } } }
        /// <summary>
        /// Overwrites all seven days for the product and week; there is no partial update.
        /// </summary>
        private void UpdateWeeklyOrder(OrderRow order,DateTime weekStart) { using( var connection=DbConnectionFactory.CreateConnection() ) { connection.Open(); string sql=@"
UPDATE WeeklyOrders
SET
    Monday = @Monday,
    Tuesday = @Tuesday,
    Wednesday = @Wednesday,
    Thursday = @Thursday,
    Friday = @Friday,
    Saturday = @Saturday,
    Sunday = @Sunday
WHERE
    ProductId = @ProductId
AND
    WeekStart = @WeekStart;"; using var command=connection.CreateCommand(); command.CommandText=sql; command.Parameters.AddWithValue("@ProductId",order.ProductId); command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd")); command.Parameters.AddWithValue("@Monday",order.Monday); command.Parameters.AddWithValue("@Tuesday",order.Tuesday); command.Parameters.AddWithValue("@Wednesday",order.Wednesday); command.Parameters.AddWithValue("@Thursday",order.Thursday); command.Parameters.AddWithValue("@Friday",order.Friday); command.Parameters.AddWithValue("@Saturday",order.Saturday); command.Parameters.AddWithValue("@Sunday",order.Sunday); command.ExecuteNonQuery(); } }
        /// <summary>
        /// All rows share one connection and one ClosedDate captured before the loop.
        /// GetHistoryOrders groups on that value and GetHistoryOrderDetails matches it, so taking
        /// the time per row would split one archive into several. Unit is not archived.
        /// </summary>
        public void ArchiveWeek(List<OrderRow> orders, DateTime weekStart)
        {
            using var connection = DbConnectionFactory.CreateConnection();
            connection.Open();

            // Local time, stored to the second; two archives closed within the same second share a
            // ClosedDate and merge in the history listings.
            DateTime now = DateTime.Now;
            foreach (OrderRow order in orders)
            {
                // Declared inside the loop, so each row's command is disposed at the end of its
                // iteration.
                using var command = connection.CreateCommand();
                command.CommandText = @"
INSERT INTO WeeklyOrderHistory
(
    ProductId,
    ProductName,
    SupplierId,
    SupplierName,
    DepartmentId,
    WeekStart,
    ClosedDate,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday,
    Sunday
)
VALUES
(
    @ProductId,
    @ProductName,
    @SupplierId,
    @SupplierName,
    @DepartmentId,
    @WeekStart,
    @ClosedDate,
    @Monday,
    @Tuesday,
    @Wednesday,
    @Thursday,
    @Friday,
    @Saturday,
    @Sunday
);";

command.Parameters.AddWithValue("@ProductId",order.ProductId);
command.Parameters.AddWithValue("@ProductName",order.ProductName);
command.Parameters.AddWithValue("@SupplierId",order.SupplierId);
command.Parameters.AddWithValue("@SupplierName",order.SupplierName);
command.Parameters.AddWithValue("@DepartmentId",order.DepartmentId);
command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd"));
command.Parameters.AddWithValue("@ClosedDate",now.ToString("yyyy-MM-dd HH:mm:ss"));
command.Parameters.AddWithValue("@Monday",order.Monday);
command.Parameters.AddWithValue("@Tuesday",order.Tuesday);
command.Parameters.AddWithValue("@Wednesday",order.Wednesday);
command.Parameters.AddWithValue("@Thursday",order.Thursday);
command.Parameters.AddWithValue("@Friday",order.Friday);
command.Parameters.AddWithValue("@Saturday",order.Saturday);
command.Parameters.AddWithValue("@Sunday",order.Sunday);

// Each insert is handled on its own. A failure shows the exception text and moves on to the next
// row, so an archive can end up partial. Success also shows a message box, once per row, and each
// box blocks until the user closes it.
try
{
    int rowsAffected = command.ExecuteNonQuery();

    MessageBox.Show(
        $"Righe inserite: {rowsAffected}"
    );
}
catch(Exception ex)
{
    MessageBox.Show(
        ex.ToString(),
        "ERRORE SQLITE"
    );
}
            }
        }
        /// <summary>
        /// Returns every archived row, newest close first, then by supplier and product. The LEFT
        /// JOIN leaves DepartmentName empty when the department row no longer exists. Both dates
        /// are parsed from the text written by ArchiveWeek.
        /// </summary>
        public List<HistoryRow> GetHistory()
        {
            List<HistoryRow> history=new();
            using var connection=DbConnectionFactory.CreateConnection();
            connection.Open();
            string sql=@"
SELECT
    H.ProductId,
    H.ProductName,
    H.SupplierId,
    H.SupplierName,
    H.DepartmentId,
    D.Name,
    H.WeekStart,
    H.ClosedDate,
    H.Monday,
    H.Tuesday,
    H.Wednesday,
    H.Thursday,
    H.Friday,
    H.Saturday,
    H.Sunday
FROM WeeklyOrderHistory H
LEFT JOIN Departments D
ON D.Id = H.DepartmentId
ORDER BY H.ClosedDate DESC, H.SupplierName, H.ProductName;";
            using var command=connection.CreateCommand();
            command.CommandText=sql;
            using var reader=command.ExecuteReader();
            while(reader.Read()) { history.Add(new HistoryRow { ProductId=reader.GetInt32(0), ProductName=reader.GetString(1), SupplierId=reader.GetInt32(2), SupplierName=reader.GetString(3), DepartmentId=reader.GetInt32(4), DepartmentName= reader.IsDBNull(5) ? "" : reader.GetString(5), WeekStart=DateTime.Parse(reader.GetString(6)), ClosedDate=DateTime.Parse(reader.GetString(7)), Monday=reader.GetDouble(8), Tuesday=reader.GetDouble(9), Wednesday=reader.GetDouble(10), Thursday=reader.GetDouble(11), Friday=reader.GetDouble(12), Saturday=reader.GetDouble(13), Sunday=reader.GetDouble(14) }); } return history; }
        /// <summary>
        /// Returns one summary row per archive, department and supplier, with ProductCount counting
        /// its archived product rows. Example: one archive holding 3 products from supplier A and 2
        /// from B in one department yields two rows, with counts 3 and 2.
        /// </summary>
        public List<HistoryOrder> GetHistoryOrders()
        {
            List<HistoryOrder> orders=new();
            using var connection=DbConnectionFactory.CreateConnection();
            connection.Open();
            string sql=@"
SELECT
    H.WeekStart,
    H.ClosedDate,
    H.DepartmentId,
    D.Name,
    H.SupplierId,
    H.SupplierName,
    COUNT(*) AS ProductCount

FROM WeeklyOrderHistory H

LEFT JOIN Departments D
ON D.Id = H.DepartmentId

GROUP BY
    H.WeekStart,
    H.ClosedDate,
    H.DepartmentId,
    D.Name,
    H.SupplierId,
    H.SupplierName

ORDER BY
    H.ClosedDate DESC,
    H.SupplierName;";
            using var command=connection.CreateCommand();
            command.CommandText=sql;
            using var reader=command.ExecuteReader();
            while(reader.Read())
            {
                // Dates are parsed back from the stored strings, so ClosedDate keeps second
                // precision and re-formats to the same text in GetHistoryOrderDetails.
                orders.Add(new HistoryOrder
                {
                    WeekStart=DateTime.Parse(
                        reader.GetString(0)),

                    ClosedDate=DateTime.Parse(
                        reader.GetString(1)),

                    DepartmentId=reader.GetInt32(2),

                    DepartmentName=
                        reader.IsDBNull(3)
                        ? ""
                        : reader.GetString(3),

                    SupplierId=reader.GetInt32(4),

                    SupplierName=
                        reader.GetString(5),

                    ProductCount=
                        reader.GetInt32(6)

                });
            }
            // Shows the number of archives found in a blocking message box before the list is
            // returned.
            MessageBox.Show(
    $"Ordini trovati: {orders.Count}"
);

return orders;
        }
        /// <summary>
        /// The detail filter uses WeekStart, ClosedDate, department and supplier, so a week archived
        /// more than once returns only the rows of the archive that GetHistoryOrders listed.
        /// </summary>
        public List<HistoryRow> GetHistoryOrderDetails(HistoryOrder order)
        {
            List<HistoryRow> rows = new();
            using var connection = DbConnectionFactory.CreateConnection();
            connection.Open();
            string sql = @"
SELECT
    H.ProductId,
    H.ProductName,
    H.SupplierId,
    H.SupplierName,
    H.DepartmentId,
    D.Name,
    H.WeekStart,
    H.ClosedDate,
    H.Monday,
    H.Tuesday,
    H.Wednesday,
    H.Thursday,
    H.Friday,
    H.Saturday,
    H.Sunday

FROM WeeklyOrderHistory H

LEFT JOIN Departments D
ON D.Id = H.DepartmentId

WHERE
    H.WeekStart = @WeekStart
AND H.ClosedDate = @ClosedDate
AND H.DepartmentId = @DepartmentId
AND H.SupplierId = @SupplierId

ORDER BY H.ProductName;";
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            // These strings must be formatted exactly as ArchiveWeek stored them, because the
            // WHERE clause compares text for equality.
            command.Parameters.AddWithValue("@WeekStart",order.WeekStart.ToString("yyyy-MM-dd"));
            command.Parameters.AddWithValue("@ClosedDate",order.ClosedDate.ToString("yyyy-MM-dd HH:mm:ss"));
            command.Parameters.AddWithValue("@DepartmentId",order.DepartmentId);
            command.Parameters.AddWithValue("@SupplierId",order.SupplierId);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                rows.Add(new HistoryRow
                {
                    ProductId=reader.GetInt32(0),
                    ProductName=reader.GetString(1),
                    SupplierId=reader.GetInt32(2),
                    SupplierName=reader.GetString(3),
                    DepartmentId=reader.GetInt32(4),
                    DepartmentName=
                        reader.IsDBNull(5)
                        ? ""
                        : reader.GetString(5),

                    WeekStart=DateTime.Parse(
                        reader.GetString(6)),

                    ClosedDate=DateTime.Parse(
                        reader.GetString(7)),

                    Monday=reader.GetDouble(8),
                    Tuesday=reader.GetDouble(9),
                    Wednesday=reader.GetDouble(10),
                    Thursday=reader.GetDouble(11),
                    Friday=reader.GetDouble(12),
                    Saturday=reader.GetDouble(13),
                    Sunday=reader.GetDouble(14)

                });
            }
            return rows;
        }
        /// <summary>
        /// Sets every quantity for the week to 0 across all departments but keeps the rows, so a
        /// later SaveWeeklyOrders updates them instead of inserting. Products with no row for the
        /// week are untouched.
        /// </summary>
        public void ClearWeek(DateTime weekStart)
        {
            using var connection=DbConnectionFactory.CreateConnection();
            connection.Open();
            string sql=@"
UPDATE WeeklyOrders
SET
    Monday = 0,
    Tuesday = 0,
    Wednesday = 0,
    Thursday = 0,
    Friday = 0,
    Saturday = 0,
    Sunday = 0
WHERE WeekStart = @WeekStart;";
            using var command=connection.CreateCommand();
            command.CommandText=sql;
            command.Parameters.AddWithValue("@WeekStart",weekStart.ToString("yyyy-MM-dd"));
            command.ExecuteNonQuery();
        }
    }
}
