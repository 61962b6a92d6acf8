/*
 * Holds a product with the ids of its department and supplier; GetWeeklyOrders lists only active
 * ones.
 */
namespace ChefOrderPro.Models
{
    public class Product
    {
        public int Id { get; set; }

        public string Name { get; set; } = "";

        public int DepartmentId { get; set; }

        public int SupplierId { get; set; }

        public string Unit { get; set; } = "";

        public string Notes { get; set; } = "";

        public bool IsActive { get; set; }
    }
}
