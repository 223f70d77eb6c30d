using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;

namespace ixreLor
{
    /// <summary>The code that identifies this machine to the licence service.</summary>
    internal static class MachineIdentity
    {
        /// <summary>
        /// A hash of the machine's name, processor count and the hardware addresses of its
        /// network adapters, in groups of five.
        /// </summary>
        public static string GetPCMachineCode()
        {
            string addresses = string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(adapter => adapter.GetPhysicalAddress().ToString())
                .Where(address => address.Length > 0)
                .OrderBy(address => address));
            string identity = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + addresses;
            return LicenseHelper.FormatGroup(LicenseHelper.md5_ansi2unicode(identity).Substring(0, 20), 5);
        }

        /// <summary>Logs which process on which machine checks its licence.</summary>
        public static void ProcessHelper()
        {
            Process process = Process.GetCurrentProcess();
            LicenseHelper.SaveLog(process.ProcessName + " (" + process.Id + ") on " + GetPCMachineCode());
        }
    }
}
