/*
 * Holds one stored license record: the key, the machine it is tied to, its type and dates, an
 * activation flag and a signature. GetLicense returns it.
 */
using System;

namespace ChefOrderPro.Licensing
{
    public class LicenseInfo
    {
        public int Id { get; set; }

        public string CustomerName { get; set; } = "";

        public string LicenseKey { get; set; } = "";

        public string MachineId { get; set; } = "";

        public string LicenseType { get; set; } = "";

        public DateTime? ActivationDate { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public bool IsActivated { get; set; }

        public string Signature { get; set; } = "";
    }
}
