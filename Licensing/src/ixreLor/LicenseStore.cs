using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ixreLor
{
    /// <summary>
    /// The licence cache in the registry: the serial number registered for each product key, the
    /// activated soft licences, the revoked ones, the licensed features and the owner's details.
    /// A new store reads the cache as it is now; each change is written at once.
    /// </summary>
    internal class LicenseStore
    {
        internal const string CachePath = @"HKEY_CURRENT_USER\Software\ixreLor\ixreLorCache";
        private const char ListSeparator = ';';

        public string ownerName;
        public string ownerCompany;
        public string ownerEmail;
        /// <summary>Product key to serial number.</summary>
        public Dictionary<string, string> LicCache = new Dictionary<string, string>();
        public List<string> featureList;

        public LicenseStore()
        {
            ownerName = Read("OwnerName");
            ownerCompany = Read("OwnerCompany");
            ownerEmail = Read("OwnerEmail");
            featureList = ReadList("Features");
            foreach (string entry in ReadList("Licenses"))
            {
                int separator = entry.IndexOf('=');
                if (separator > 0) LicCache[entry.Substring(0, separator)] = entry.Substring(separator + 1);
            }
        }

        /// <summary>The owner the operating system was registered to, else the user's name.</summary>
        public static string getOwnerName()
        {
            object owner = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "RegisteredOwner", null);
            return owner == null || owner.ToString().Length == 0 ? Environment.UserName : owner.ToString();
        }

        /// <summary>The serial number registered for the product key, or an empty string.</summary>
        public string GetSerialNumber(string ProductKey)
        {
            string serial;
            return LicCache.TryGetValue(ProductKey.Substring(0, Math.Min(8, ProductKey.Length)), out serial) ? serial : "";
        }

        public void AddLicenseToCache(string ProductKey, string SerialNumber)
        {
            LicCache[ProductKey] = SerialNumber;
            WriteList("Licenses", LicCache.Select(pair => pair.Key + "=" + pair.Value).ToList());
        }

        public bool LicenseInCache()
        {
            return LicCache.Count > 0 && ReadList("SoftLicenses").Count > 0;
        }

        public void ExportFeatureCache()
        {
            WriteList("Features", featureList);
        }

        public void SaveSoftLicense(string SoftLicense)
        {
            List<string> licenses = ReadList("SoftLicenses");
            if (!licenses.Contains(SoftLicense)) licenses.Add(SoftLicense);
            WriteList("SoftLicenses", licenses);
            List<string> revoked = ReadList("Revoked");
            if (revoked.Remove(SoftLicense)) WriteList("Revoked", revoked);
        }

        public void setSoftLicenseInvalid(string SoftLicense)
        {
            List<string> licenses = ReadList("SoftLicenses");
            if (licenses.Remove(SoftLicense)) WriteList("SoftLicenses", licenses);
            List<string> revoked = ReadList("Revoked");
            if (!revoked.Contains(SoftLicense)) revoked.Add(SoftLicense);
            WriteList("Revoked", revoked);
        }

        /// <summary>True when the licence was activated here and has not been revoked since.</summary>
        public bool LicValidateSoftwareKey(string SoftLicense)
        {
            return ReadList("SoftLicenses").Contains(SoftLicense) && !ReadList("Revoked").Contains(SoftLicense);
        }

        private static string Read(string Name)
        {
            object value = Registry.GetValue(CachePath, Name, null);
            return value == null ? "" : value.ToString();
        }

        private static List<string> ReadList(string Name)
        {
            return Read(Name).Split(new[] { ListSeparator }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static void WriteList(string Name, List<string> Values)
        {
            Registry.SetValue(CachePath, Name, string.Join(ListSeparator.ToString(), Values));
        }
    }
}
