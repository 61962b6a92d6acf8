/*
 * Joins a product with its supplier's id and name and its department, plus one quantity for each
 * weekday. OrderService loads and saves these rows per week start, and archives them into history.
 */
namespace ChefOrderPro.Models
{
    /// <summary>
    /// One product's quantities for each day of a week.
    /// </summary>
    public class OrderRow
    {
        public int ProductId { get; set; }

        public string ProductName { get; set; } = "";

        public string Unit { get; set; } = "";

        public int SupplierId { get; set; }

        public string SupplierName { get; set; } = "";

        public int DepartmentId { get; set; }

        public double Monday { get; set; }

        public double Tuesday { get; set; }

        public double Wednesday { get; set; }

        public double Thursday { get; set; }

        public double Friday { get; set; }

        public double Saturday { get; set; }

        public double Sunday { get; set; }
    }
}
