/*
 * Derives an identifier for this computer by hashing the registry MachineGuid joined with the
 * machine name into a 64-character uppercase hex SHA-256 string, which LicenseService stores and
 * compares.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace ChefOrderPro.Licensing
{
    public static class MachineIdService
    {
        public static string GetMachineId()
        {
            try
            {
                string machineGuid = "";

                using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\Cryptography"))
                {
                    // A missing key or value gives an empty GUID, so the hash covers only "|" plus
                    // the machine name.
                    machineGuid = key?.GetValue("MachineGuid")?.ToString() ?? "";
                }

                string machineName = Environment.MachineName;

                string rawValue = machineGuid + "|" + machineName;

                using SHA256 sha = SHA256.Create();

                byte[] hash = sha.ComputeHash(
                    Encoding.UTF8.GetBytes(rawValue)
                );

                return Convert.ToHexString(hash);
            }
            catch
            {
                // The bare machine name returned here differs from the hashed form, so a license
                // bound to the hash stops matching.
                return Environment.MachineName;
            }
        }
    }
}
