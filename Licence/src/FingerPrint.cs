using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Licence
{
    /// <summary>
    /// Machine code: the machine's identifiers read through WMI, hashed into a short stable code.
    /// </summary>
    public static class FingerPrint
    {
        private static string fingerPrint = string.Empty;

        public static string Value()
        {
            if (fingerPrint == string.Empty)
            {
                string ids = "CPU >> " + identifier("Win32_Processor", "ProcessorId")
                    + "\nBIOS >> " + identifier("Win32_BIOS", "SerialNumber")
                    + "\nBASE >> " + identifier("Win32_BaseBoard", "SerialNumber")
                    + "\nDISK >> " + identifier("Win32_DiskDrive", "SerialNumber");
                fingerPrint = getHash(ids);
            }
            return fingerPrint;
        }

        /// <summary>
        /// First non-empty value of a WMI property; empty when WMI does not answer.
        /// </summary>
        private static string identifier(string wmiClass, string wmiProperty)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + wmiProperty + " FROM " + wmiClass))
                {
                    foreach (ManagementBaseObject mo in searcher.Get())
                    {
                        object value = mo[wmiProperty];
                        if (value != null && value.ToString().Trim() != string.Empty)
                            return value.ToString().Trim();
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Four groups of four hexadecimal digits taken from the MD5 of the identifiers.
        /// </summary>
        private static string getHash(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
                string hex = string.Concat(hash.Take(8).Select(b => b.ToString("X2")));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 4, 4)));
            }
        }
    }
}
