/*
 * Stores and checks the application's license in the SQLite Licenses table. GetLicense reads only
 * the row with the highest Id. IsLicenseActivated checks that row against this computer's machine
 * id, its expiration and its RSA signature through LicenseVerifier. ActivateLicense verifies a new
 * key and signature for this machine and appends a row, which then becomes the one GetLicense
 * returns; older rows stay in the table but are no longer read.
 */
using ChefOrderPro.Database;
using Microsoft.Data.Sqlite;
using System;

namespace ChefOrderPro.Licensing
{
    public static class LicenseService
    {
        /// <summary>
        /// Returns null when the table is empty. NULL text columns come back as empty strings, and
        /// IsActivated is true only when the stored value is exactly 1.
        /// </summary>
        public static LicenseInfo? GetLicense()
        {
            using var connection = DbConnectionFactory.CreateConnection();
            connection.Open();

            using var command = connection.CreateCommand();
            command.CommandText = @"
SELECT
    Id,
    CustomerName,
    LicenseKey,
    MachineId,
    LicenseType,
    ActivationDate,
    ExpirationDate,
    IsActivated,
    Signature
FROM Licenses
ORDER BY Id DESC
LIMIT 1;";

            using var reader = command.ExecuteReader();

            if (!reader.Read())
                return null;

            return new LicenseInfo
            {
                Id = reader.GetInt32(0),
                CustomerName = reader.IsDBNull(1) ? "" : reader.GetString(1),
                LicenseKey = reader.IsDBNull(2) ? "" : reader.GetString(2),
                MachineId = reader.IsDBNull(3) ? "" : reader.GetString(3),
                LicenseType = reader.IsDBNull(4) ? "" : reader.GetString(4),
                ActivationDate = GetDateTime(reader, 5),
                ExpirationDate = GetDateTime(reader, 6),
                IsActivated = !reader.IsDBNull(7) && reader.GetInt32(7) == 1,
                Signature = reader.IsDBNull(8) ? "" : reader.GetString(8)
            };
        }

        /// <summary>
        /// Each check can end the call with false, so true means the newest row is activated,
        /// belongs to this machine, has not expired and still carries a valid signature.
        /// </summary>
        public static bool IsLicenseActivated()
        {
            var license = GetLicense();

            if (license == null)
                return false;

            if (!license.IsActivated)
                return false;

            var currentMachineId = MachineIdService.GetMachineId();

            // Case-insensitive because machine ids are hex strings whose letter case must not
            // matter.
            if (!string.Equals(
                license.MachineId,
                currentMachineId,
                StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A null expiration means the license never expires; otherwise it is compared with
            // local time.
            if (license.ExpirationDate.HasValue &&
                license.ExpirationDate.Value < DateTime.Now)
            {
                return false;
            }

            // The signature is checked again against the stored fields, so a row whose key,
            // machine id, type or expiration was changed after activation fails here.
            if (!LicenseVerifier.VerifyLicense(
                license.LicenseKey,
                "",
                license.MachineId,
                license.LicenseType,
                license.ExpirationDate,
                license.Signature))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only after the row is inserted; on every false path errorMessage holds a
        /// message for the user. The license is bound to the id MachineIdService gives on this
        /// computer, not to one passed by the caller.
        /// </summary>
        public static bool ActivateLicense(
            string licenseKey,
            string customerName,
            string licenseType,
            DateTime? expirationDate,
            string signature,
            out string errorMessage)
        {
            errorMessage = "";

            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                errorMessage = "Inserisci un codice di licenza.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(signature))
            {
                errorMessage = "Inserisci la firma della licenza.";
                return false;
            }

            var machineId = MachineIdService.GetMachineId();

            // The trimmed key and signature are what get verified and also what get stored, so
            // later calls to IsLicenseActivated see the same strings that passed here.
            bool isValidLicense = LicenseVerifier.VerifyLicense(
                licenseKey.Trim(),
                "",
                machineId,
                licenseType ?? "",
                expirationDate,
                signature.Trim()
            );

            if (!isValidLicense)
            {
                errorMessage = "La firma della licenza non è valida.";
                return false;
            }

            try
            {
                using var connection = DbConnectionFactory.CreateConnection();
                connection.Open();

                var existingLicense = GetLicense();

                // A stored license blocks activation only if it is still fully valid here; one
                // that has expired, belongs to another machine or fails its signature is
                // superseded by the new row.
                if (existingLicense != null && existingLicense.IsActivated)
                {
                    var currentMachineId = MachineIdService.GetMachineId();

                    bool sameMachine = string.Equals(
                        existingLicense.MachineId,
                        currentMachineId,
                        StringComparison.OrdinalIgnoreCase
                    );

                    bool expirationOk =
                        !existingLicense.ExpirationDate.HasValue ||
                        existingLicense.ExpirationDate.Value >= DateTime.Now;

                    bool signatureOk = LicenseVerifier.VerifyLicense(
                        existingLicense.LicenseKey,
                        "",
                        existingLicense.MachineId,
                        existingLicense.LicenseType,
                        existingLicense.ExpirationDate,
                        existingLicense.Signature
                    );

                    if (sameMachine && expirationOk && signatureOk)
                    {
                        errorMessage = "Su questo computer è già presente una licenza attiva.";
                        return false;
                    }
                }

                using var command = connection.CreateCommand();
                command.CommandText = @"
INSERT INTO Licenses
(
    CustomerName,
    LicenseKey,
    MachineId,
    ActivationDate,
    ExpirationDate,
    LicenseType,
    IsActivated,
    Signature
)
VALUES
(
    @CustomerName,
    @LicenseKey,
    @MachineId,
    @ActivationDate,
    @ExpirationDate,
    @LicenseType,
    1,
    @Signature
);";

                command.Parameters.AddWithValue("@CustomerName", customerName ?? "");
                command.Parameters.AddWithValue("@LicenseKey", licenseKey.Trim());
                command.Parameters.AddWithValue("@MachineId", machineId);
                // Both dates are stored as "yyyy-MM-dd HH:mm:ss". The expiration uses the same
                // format as the signed payload, so reading it back through GetDateTime rebuilds
                // the payload that was verified.
                command.Parameters.AddWithValue("@ActivationDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                command.Parameters.AddWithValue(
                    "@ExpirationDate",
                    expirationDate.HasValue
                        ? expirationDate.Value.ToString("yyyy-MM-dd HH:mm:ss")
                        : DBNull.Value
                );
                command.Parameters.AddWithValue("@LicenseType", licenseType ?? "");
                command.Parameters.AddWithValue("@Signature", signature.Trim());

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                // Database errors are caught and returned as text rather than thrown to the
                // caller.
                errorMessage = "Errore durante l'attivazione della licenza:\n\n" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns null for NULL or for text that DateTime.TryParse cannot read under the current
        /// culture; callers treat either case like a license with no expiration.
        /// </summary>
        private static DateTime? GetDateTime(SqliteDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            var value = reader.GetString(index);

            if (DateTime.TryParse(value, out var date))
                return date;

            return null;
        }
    }
}
