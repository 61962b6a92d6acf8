/*
 * Lists the ordered products for one supplier, identified by name only.
 */
using System.Collections.Generic;

namespace ChefOrderPro.Models
{
    public class SupplierOrder
    {
        public string SupplierName { get; set; } = "";

        public List<OrderProduct> Products { get; set; } = new();
    }
}
