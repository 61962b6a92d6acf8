/*
 * Groups the per-supplier orders that belong to one named day.
 */
using System.Collections.Generic;

namespace ChefOrderPro.Models
{
    public class DayOrder
    {
        public string DayName { get; set; } = "";

        public List<SupplierOrder> Suppliers { get; set; } = new();
    }
}
