/*
 * Checks an RSA signature over license fields using a PEM public key read from a Security folder
 * under the application's base directory. VerifyLicense returns false instead of throwing for
 * blank fields, a missing key file, a signature that is not Base64, or any other error.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ChefOrderPro.Licensing
{
    public static class LicenseVerifier
    {
        private static readonly string PublicKeyPath = Path.Combine(
            AppContext.BaseDirectory,
            "Security",
            "public_key.pem"
        );

        public static bool VerifyLicense(
            string licenseKey,
            string customerName,
            string machineId,
            string licenseType,
            DateTime? expirationDate,
            string signature)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(licenseKey) ||
                    string.IsNullOrWhiteSpace(machineId) ||
                    string.IsNullOrWhiteSpace(licenseType) ||
                    string.IsNullOrWhiteSpace(signature))
                {
                    return false;
                }

                if (!File.Exists(PublicKeyPath))
                    return false;

                // The customer name is not part of the payload. With key "K1", machine "AB12",
                // type "Pro" and no expiration, the signed text is "K1|AB12|Pro|", because a null
                // date formats as an empty string.
                string payload =
                    $"{licenseKey}|{machineId}|{licenseType}|{expirationDate:yyyy-MM-dd HH:mm:ss}";

                byte[] payloadBytes = Encoding.UTF8.GetBytes(payload);
                byte[] signatureBytes = Convert.FromBase64String(signature);

                using RSA rsa = RSA.Create();
                rsa.ImportFromPem(File.ReadAllText(PublicKeyPath));

                // The signer must use SHA-256 with PKCS#1 v1.5 padding over these exact UTF-8
                // bytes, or verification fails.
                return rsa.VerifyData(
                    payloadBytes,
                    signatureBytes,
                    HashAlgorithmName.SHA256,
                    RSASignaturePadding.Pkcs1
                );
            }
            catch
            {
                return false;
            }
        }
    }
}
