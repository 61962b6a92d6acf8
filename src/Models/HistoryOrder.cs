/*
 * Summarizes a closed week for one department and supplier: its start and closing dates, their
 * names and how many products it held.
 */
using System;

namespace ChefOrderPro.Models
{
    public class HistoryOrder
    {
        public DateTime WeekStart { get; set; }

        public DateTime ClosedDate { get; set; }

        public int DepartmentId { get; set; }

        public int SupplierId { get; set; }

        public int ProductCount { get; set; }

        public string DepartmentName { get; set; } = "";

        public string SupplierName { get; set; } = "";
    }
}
