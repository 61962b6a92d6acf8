/*
 * Holds the selected department id and week as static, process-wide properties; the week defaults
 * to today.
 */
using System;

namespace ChefOrderPro.Core
{
    public static class AppState
    {
        public static int SelectedDepartmentId { get; set; }

        public static DateTime SelectedWeek { get; set; } = DateTime.Today;
    }
}
