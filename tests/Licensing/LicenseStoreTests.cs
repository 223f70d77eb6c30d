/*
 * Tests the licence store's registry cache at LicenseStore.CachePath. A new key fails, passes once
 * saved, and fails again once marked invalid. A cached serial is found from a longer name that
 * begins with its product. Each test reads the registry value it changes and writes it back at the
 * end.
 */
using ixreLor;
using Microsoft.Win32;
using Xunit;

namespace Tests.Licensing
{
    public class LicenseStoreTests
    {
        [Fact]
        public void ActivatedLicenceValidatesUntilRevoked()
        {
            // A new GUID makes the key different on each run, so the first check starts with the
            // key unsaved.
            string key = LicenseHelper.md5_ansi2unicode(LicenseHelper.MD5("TEST" + System.Guid.NewGuid()));
            object revoked = Registry.GetValue(LicenseStore.CachePath, "Revoked", "");
            LicenseStore store = new LicenseStore();
            Assert.False(store.LicValidateSoftwareKey(key));

            store.SaveSoftLicense(key);
            Assert.True(new LicenseStore().LicValidateSoftwareKey(key));

            new LicenseStore().setSoftLicenseInvalid(key);
            Assert.False(new LicenseStore().LicValidateSoftwareKey(key));
            Registry.SetValue(LicenseStore.CachePath, "Revoked", revoked ?? "");
        }

        [Fact]
        public void SerialNumbersAreGroupedAndCached()
        {
            Assert.Equal("ABCDE-FGHIJ-KL", LicenseHelper.FormatGroup("ABCDEFGHIJKL", 5));
            string product = "P" + System.Guid.NewGuid().ToString("N").Substring(0, 7).ToUpper();
            object licenses = Registry.GetValue(LicenseStore.CachePath, "Licenses", "");
            new LicenseStore().AddLicenseToCache(product, "SERIAL1");
            Assert.Equal("SERIAL1", new LicenseStore().GetSerialNumber(product + "REST"));
            Registry.SetValue(LicenseStore.CachePath, "Licenses", licenses ?? "");
        }
    }
}
