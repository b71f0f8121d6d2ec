using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Thermal
{
    /// <summary>
    /// 注册校验: this computer's machine code, and the check of a registration code against it.
    /// A registration code is "yyyy-MM-dd#signature": the last day it is valid, then the Base64
    /// RSA (SHA-256) signature of "machine code#yyyy-MM-dd" made with the maker's private key.
    /// It is verified with the public key in resources.Keys.
    /// </summary>
    public static class DeviceHelperClient
    {
        /// <summary>
        /// 机器码: four groups of four hex digits from a hash of the machine's identity.
        /// </summary>
        public static string GetMachineCode()
        {
            string id = Environment.MachineName + "|" + Environment.ProcessorCount;
            foreach (string file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(file))
                {
                    id += "|" + File.ReadAllText(file).Trim();
                    break;
                }
            }
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(id));
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
            return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
        }

        /// <summary>
        /// Returns the signed time stamp of a registration code (the code without blanks) and gives
        /// its expiry date in oTime, valid through that whole day. An unreadable code returns "" and
        /// leaves oTime as it was.
        /// </summary>
        public static string ExtractTimeStamp(string registration, ref DateTime oTime)
        {
            if (registration == null)
                return "";
            string stamp = registration.Trim();
            int sep = stamp.IndexOf('#');
            DateTime day;
            if (sep <= 0 || !DateTime.TryParseExact(stamp.Substring(0, sep), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                return "";
            oTime = day.AddDays(1).AddSeconds(-1);
            return stamp;
        }

        /// <summary>
        /// True when the signature in timestamp was made for this machine code and date with the
        /// private key of publicKey (RSA key XML). Without a public key nothing can be verified.
        /// </summary>
        public static bool CheckCode(string machineCode, string timestamp, string publicKey)
        {
            if (string.IsNullOrEmpty(machineCode) || string.IsNullOrEmpty(timestamp) || string.IsNullOrEmpty(publicKey))
                return false;
            int sep = timestamp.IndexOf('#');
            if (sep <= 0)
                return false;
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(machineCode + "#" + timestamp.Substring(0, sep));
                byte[] signature = Convert.FromBase64String(timestamp.Substring(sep + 1));
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(publicKey);
                    return rsa.VerifyData(data, CryptoConfig.MapNameToOID("SHA256"), signature);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
