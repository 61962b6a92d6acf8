/*
 * Checks LicenseService on an empty Licenses table and on activated rows inserted with raw SQL.
 * Each refused activation returns false with its Italian message and stores no row. A row whose
 * IsActivated flag is set but whose signature is empty is still reported as not activated.
 */
using System;
using ChefOrderPro.Licensing;
using Xunit;

namespace ChefOrderPro.Tests
{
    public class LicenseServiceTests
    {
        public LicenseServiceTests() => TestDatabase.Reset();

        [Fact]
        public void WithNoLicense_NotActivated_AndEachRefusedActivationStoresNothing()
        {
            Assert.False(LicenseService.IsLicenseActivated());

            // A key of only a space is refused with the key message, even though a signature is
            // given.
            Assert.False(LicenseService.ActivateLicense(" ", "", "Lifetime", null, "firma", out string error));
            Assert.Equal("Inserisci un codice di licenza.", error);

            Assert.False(LicenseService.ActivateLicense("K1", "", "Lifetime", null, " ", out error));
            Assert.Equal("Inserisci la firma della licenza.", error);

            // A non-blank signature that does not verify gets the invalid-signature message.
            Assert.False(LicenseService.ActivateLicense("K1", "", "Lifetime", null, "bm90IGEgc2lnbmF0dXJl", out error));
            Assert.Equal("La firma della licenza non è valida.", error);

            Assert.Null(LicenseService.GetLicense());
            Assert.False(LicenseService.IsLicenseActivated());
        }

        /// <summary>
        /// The cases vary the machine id and the expiration; a null machine id uses this machine's
        /// own id, and every case carries an empty signature.
        /// </summary>
        [Theory]
        [InlineData("another-machine", null)]
        [InlineData(null, "2020-01-01 00:00:00")]
        [InlineData(null, null)]
        public void AStoredRowThatDoesNotVerify_IsRefused(string? machineId, string? expiration)
        {
            // An activated row written straight into the table, as a hand edit of the file would;
            // it carries no valid signature.
            TestDatabase.Execute(
                "INSERT INTO Licenses (LicenseKey, MachineId, LicenseType, ExpirationDate, IsActivated, Signature) VALUES (@p0, @p1, @p2, @p3, 1, @p4);",
                "K1", machineId ?? MachineIdService.GetMachineId(), "Lifetime", (object?)expiration ?? DBNull.Value, "");

            // GetLicense returns the stored flag as true, yet IsLicenseActivated reports false.
            Assert.True(LicenseService.GetLicense()!.IsActivated);
            Assert.False(LicenseService.IsLicenseActivated());
        }
    }
}
