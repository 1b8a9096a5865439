// Stand-in for the licence check library. It holds no licences: CheckLicense always refuses and
// says why. No key, setting or date makes it accept.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace ConsultancyLicensing
{
    public static class ConsultancyLicensing
    {
        /// <summary>
        /// Always false: no licence is valid here.
        /// </summary>
        public static bool CheckLicense(string configPath, string productId, string licenseFile, string licenseKey,
            out int licenseNum, out string licensee, out DateTime expirationDate, out string errorDescription)
        {
            licenseNum = 0;
            licensee = string.Empty;
            expirationDate = DateTime.MinValue;
            errorDescription = string.Format("No licence for {0}: this licence check is a stand-in that refuses every product.", productId);
            return false;
        }

        /// <summary>
        /// The MAC addresses of this machine's network interfaces that have one.
        /// </summary>
        public static List<string> GetSystemMACAddresses()
        {
            List<string> macs = new List<string>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = nic.GetPhysicalAddress().ToString();
                if (mac.Length > 0 && mac.Trim('0').Length > 0)
                {
                    macs.Add(mac);
                }
            }
            return macs;
        }
    }
}
