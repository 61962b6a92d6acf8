namespace ChefOrderPro.Models
{
    /// <summary>
    /// One day's message to one supplier, with its wa.me link.
    /// </summary>
    public class WhatsAppOrder
    {
        public string DayName { get; set; } = "";

        public string SupplierName { get; set; } = "";

        public string WhatsApp { get; set; } = "";

        public string Message { get; set; } = "";

        public string Url { get; set; } = "";
    }
}
