/*
 * Holds one department: an id, its name and an active flag.
 */
namespace ChefOrderPro.Models
{
    public class Department
    {
        public int Id { get; set; }

        public string Name { get; set; } = "";

        public bool IsActive { get; set; }
    }
}
