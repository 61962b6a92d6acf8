using System;

namespace ChefOrderPro.Models
{
    /// <summary>
    /// An archived OrderRow of a closed week.
    /// </summary>
    public class HistoryRow : OrderRow
    {
        public string DepartmentName { get; set; } = "";

        public DateTime WeekStart { get; set; }

        public DateTime ClosedDate { get; set; }
    }
}
