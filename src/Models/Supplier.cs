/*
 * Holds a supplier's contacts and notes. The WhatsApp value may contain spaces, dashes and a plus;
 * the wa.me link keeps only its digits.
 */
namespace ChefOrderPro.Models
{
    public class Supplier
    {
        public int Id { get; set; }

        public string Name { get; set; } = "";

        public string Phone { get; set; } = "";

        public string WhatsApp { get; set; } = "";

        public string Email { get; set; } = "";

        public string Notes { get; set; } = "";

        public bool IsActive { get; set; }
    }
}
