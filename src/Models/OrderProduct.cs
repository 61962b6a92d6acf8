/*
 * Holds one product's name, unit and ordered quantity as an order line.
 */
namespace ChefOrderPro.Models
{
    public class OrderProduct
    {
        public string ProductName { get; set; } = "";

        public string Unit { get; set; } = "";

        public double Quantity { get; set; }
    }
}
