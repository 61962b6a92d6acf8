/*
 * Holds one activity log entry and derives its display text: a date label relative to today, an
 * Italian title and an icon, each taken from Date, Time and Category.
 */
using System;

namespace ChefOrderPro.Models
{
    public class Activity
    {
        public int Id { get; set; }

        public string Date { get; set; } = "";

        public string Time { get; set; } = "";

        public string Category { get; set; } = "";

        public string Description { get; set; } = "";

        /// <summary>
        /// Date must be exactly dd/MM/yyyy. Today's entry shows "Oggi • " plus Time, yesterday's
        /// shows "Ieri • " plus Time, an older one shows the date then Time, and an unparsable Date
        /// shows Time alone.
        /// </summary>
        public string DisplayDate
        {
            get
            {
                if (DateTime.TryParseExact
                (
                    Date,
                    "dd/MM/yyyy",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out var d
                ))
                {
                    if (d.Date == DateTime.Today)
                        return "Oggi • " + Time;

                    if (d.Date == DateTime.Today.AddDays(-1))
                        return "Ieri • " + Time;

                    return $"{d:dd/MM/yyyy} • {Time}";
                }

                return Time;
            }
        }

        /// <summary>
        /// Any category not listed, including null or empty, gets the generic "Attività" title.
        /// </summary>
        public string Title
        {
            get
            {
                return Category switch
                {
                    "ProductAdded" => "Nuovo prodotto",
                    "ProductUpdated" => "Prodotto modificato",
                    "ProductDeleted" => "Prodotto eliminato",

                    "SupplierAdded" => "Nuovo fornitore",
                    "SupplierUpdated" => "Fornitore modificato",
                    "SupplierDeleted" => "Fornitore eliminato",

                    "DepartmentAdded" => "Nuovo reparto",
                    "DepartmentUpdated" => "Reparto modificato",
                    "DepartmentDeleted" => "Reparto eliminato",

                    "OrdersGenerated" => "Ordini generati",
                    "WhatsAppGenerated" => "Messaggi WhatsApp",
                    "WeekClosed" => "Settimana chiusa",

                    _ => "Attività"
                };
            }
        }

        /// <summary>
        /// Fewer categories have icons than titles: supplier and department updates and deletions
        /// fall back to the default icon. A new category needs an entry in both switches.
        /// </summary>
        public string Icon
        {
            get
            {
                return Category switch
                {
                    "ProductAdded" => "📦",
                    "ProductUpdated" => "✏️",
                    "ProductDeleted" => "🗑️",

                    "SupplierAdded" => "🚚",

                    "DepartmentAdded" => "🏢",

                    "OrdersGenerated" => "📋",

                    "WhatsAppGenerated" => "💬",

                    "WeekClosed" => "📚",

                    _ => "ℹ️"
                };
            }
        }
    }
}
