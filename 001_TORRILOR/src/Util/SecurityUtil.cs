using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// Hashing and machine identification. The machine id is a random id written once into the
    /// installation folder by MachineIDImprinter (<see cref="SaveMachineID"/>) and read back from
    /// there by the client (<see cref="GetMachineID"/>); the machine signature is a hash of the
    /// hardware.
    /// </summary>
    public static class SecurityUtil
    {
        /// <summary>
        /// Name of the machine id file in the installation folder.
        /// </summary>
        public const string MACHINE_ID_FILE_NAME = "MachineID.dat";

        /// <summary>
        /// When true, downloads check the server's SSL certificate with the caller's
        /// <see cref="CertificateValidationCallback"/>.
        /// </summary>
        public const bool CERTIFICATE_VALIDATION_WARNING = true;

        /// <summary>
        /// Decides whether the certificate a server presented is acceptable for the host.
        /// </summary>
        /// <param name="certificate">The certificate of the connection.</param>
        /// <param name="host">The host name that was requested.</param>
        /// <returns>True to accept the certificate.</returns>
        public delegate bool CertificateValidationCallback(X509Certificate certificate, string host);

        private static readonly object s_Lock = new object();
        private static string s_MachineID;
        private static string s_MachineSignature;
        private static string s_VirtualMachineId;

        #region Hashes

        /// <summary>
        /// Upper-case hex SHA-256 of the UTF-8 text; null hashes like an empty string.
        /// </summary>
        public static string GeneralHash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
            }
        }

        /// <summary>
        /// True when the file's hash equals <paramref name="expectedHash"/>. The hash may be given
        /// as hex (MD5, SHA-1, SHA-256 or SHA-512, chosen by its length, case ignored) or as
        /// Base64 of those. False when the file cannot be read or the hash is empty.
        /// </summary>
        public static bool VerifiyFileHash(string filePath, string expectedHash)
        {
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(expectedHash))
                return false;

            expectedHash = expectedHash.Trim();
            byte[] expected = FromHex(expectedHash);
            if (expected == null || !(expected.Length == 16 || expected.Length == 20 || expected.Length == 32 || expected.Length == 64))
            {
                try
                {
                    expected = Convert.FromBase64String(expectedHash);
                }
                catch (FormatException)
                {
                    return false;
                }
            }

            HashAlgorithm algorithm = CreateHashAlgorithm(expected.Length);
            if (algorithm == null)
                return false;

            try
            {
                using (algorithm)
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return algorithm.ComputeHash(fs).SequenceEqual(expected);
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Account hash for SIA web links: hex MD5 of the UTF-8 login id followed by the password.
        /// </summary>
        public static string SIAaccountHash(string loginId, string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes((loginId ?? string.Empty) + (password ?? string.Empty))));
            }
        }

        /// <summary>
        /// Account hash for BrileLia web links: hex SHA-1 of the UTF-8 text "login:password".
        /// </summary>
        public static string BrileLiaAccountHash(string loginId, string password)
        {
            using (SHA1 sha = SHA1.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes((loginId ?? string.Empty) + ":" + (password ?? string.Empty))));
            }
        }

        /// <summary>
        /// Account hash for Zaltatra web links: hex SHA-256 of the UTF-8 login id followed by the
        /// password.
        /// </summary>
        public static string ZaltatraAccountHash(string loginId, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes((loginId ?? string.Empty) + (password ?? string.Empty))));
            }
        }

        #endregion

        #region Machine identification

        /// <summary>
        /// Writes a new random machine id (32 hex digits) into <see cref="MACHINE_ID_FILE_NAME"/>
        /// in <paramref name="folder"/>, unless the file there already holds one, which is kept.
        /// Returns the id in the file. Errors writing the file are thrown.
        /// </summary>
        public static string SaveMachineID(string folder)
        {
            string path = Path.Combine(folder, MACHINE_ID_FILE_NAME);
            string id = ReadMachineID(path);
            if (id == null)
            {
                id = Guid.NewGuid().ToString("N").ToUpperInvariant();
                Directory.CreateDirectory(folder);
                File.WriteAllText(path, id, Encoding.ASCII);
            }
            return id;
        }

        /// <summary>
        /// The machine id read from <see cref="MACHINE_ID_FILE_NAME"/> in the installation folder
        /// (the folder of this assembly, where MachineIDImprinter writes it). When the file is
        /// missing it is written there now; when that fails too (a read-only folder), an id
        /// derived from <see cref="GetMachineSignature"/> is used, which is the same on every run
        /// on this machine. Read once and cached.
        /// </summary>
        public static string GetMachineID()
        {
            lock (s_Lock)
            {
                if (s_MachineID == null)
                {
                    string folder = FileFolderUtil.GetInstallationDirectory();
                    string id = ReadMachineID(Path.Combine(folder, MACHINE_ID_FILE_NAME));
                    if (id == null)
                    {
                        try
                        {
                            id = SaveMachineID(folder);
                        }
                        catch (Exception)
                        {
                            id = GetMachineSignature().Substring(0, 32);
                        }
                    }
                    s_MachineID = id;
                }
                return s_MachineID;
            }
        }

        /// <summary>
        /// Upper-case hex SHA-1 of this machine's hardware facts: processor, board and BIOS serials
        /// where Windows reports them, the physical network addresses, the processor count and the
        /// machine name. Computed once and cached.
        /// </summary>
        public static string GetMachineSignature()
        {
            lock (s_Lock)
            {
                if (s_MachineSignature == null)
                {
                    var facts = new List<string>();
                    facts.Add(QueryWmi("Win32_Processor", "ProcessorId"));
                    facts.Add(QueryWmi("Win32_BaseBoard", "SerialNumber"));
                    facts.Add(QueryWmi("Win32_BIOS", "SerialNumber"));
                    facts.Add(string.Join(",", GetPhysicalAddresses()));
                    facts.Add(Environment.ProcessorCount.ToString());
                    facts.Add(Environment.MachineName);

                    using (SHA1 sha = SHA1.Create())
                    {
                        s_MachineSignature = ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", facts))));
                    }
                }
                return s_MachineSignature;
            }
        }

        /// <summary>
        /// The name of the virtual machine product this client runs in ("VMware", "VirtualBox",
        /// "Hyper-V", "QEMU", "KVM", "Xen", "Parallels", "Bochs"), or an empty string on real
        /// hardware or when it cannot be told. Detected once from the system maker and model.
        /// </summary>
        public static string VirtualMachineId
        {
            get
            {
                lock (s_Lock)
                {
                    if (s_VirtualMachineId == null)
                        s_VirtualMachineId = DetectVirtualMachine();
                    return s_VirtualMachineId;
                }
            }
        }

        private static string DetectVirtualMachine()
        {
            string description = string.Join(" ",
                QueryWmi("Win32_ComputerSystem", "Manufacturer"),
                QueryWmi("Win32_ComputerSystem", "Model"),
                QueryWmi("Win32_BIOS", "Version"),
                ReadSysFile("/sys/class/dmi/id/sys_vendor"),
                ReadSysFile("/sys/class/dmi/id/product_name"));

            string[][] products =
            {
                new[] { "VMware", "vmware" },
                new[] { "VirtualBox", "virtualbox", "innotek", "vbox" },
                new[] { "Hyper-V", "virtual machine" },
                new[] { "QEMU", "qemu" },
                new[] { "KVM", "kvm" },
                new[] { "Xen", "xen" },
                new[] { "Parallels", "parallels" },
                new[] { "Bochs", "bochs" },
            };
            foreach (string[] product in products)
            {
                for (int i = 1; i < product.Length; ++i)
                {
                    if (StringUtil.ContainsText(description, product[i]))
                        return product[0];
                }
            }
            return string.Empty;
        }

        private static string ReadMachineID(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return null;
                string id = File.ReadAllText(path, Encoding.ASCII).Trim();
                return id.Length > 0 && id.All(char.IsLetterOrDigit) ? id : null;
            }
            catch (Exception)
            {
                return null;
            }
        }


        private static IEnumerable<string> GetPhysicalAddresses()
        {
            var addresses = new List<string>();
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                        continue;
                    string mac = nic.GetPhysicalAddress().ToString();
                    if (mac.Length > 0 && mac.Any(c => c != '0'))
                        addresses.Add(mac);
                }
            }
            catch (Exception)
            {
                // No interface information; the other facts still count.
            }
            addresses.Sort(StringComparer.Ordinal);
            return addresses;
        }

        private static string QueryWmi(string wmiClass, string property)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return string.Empty;
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    foreach (ManagementBaseObject obj in searcher.Get())
                    {
                        object value = obj[property];
                        if (value != null)
                            return value.ToString().Trim();
                    }
                }
            }
            catch (Exception)
            {
                // WMI unavailable; the fact is left out.
            }
            return string.Empty;
        }

        private static string ReadSysFile(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion

        private static HashAlgorithm CreateHashAlgorithm(int hashLength)
        {
            switch (hashLength)
            {
                case 16: return MD5.Create();
                case 20: return SHA1.Create();
                case 32: return SHA256.Create();
                case 64: return SHA512.Create();
                default: return null;
            }
        }

        private static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        private static byte[] FromHex(string hex)
        {
            if (hex.Length == 0 || hex.Length % 2 != 0)
                return null;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; ++i)
            {
                int high = Uri.IsHexDigit(hex[2 * i]) ? Uri.FromHex(hex[2 * i]) : -1;
                int low = Uri.IsHexDigit(hex[2 * i + 1]) ? Uri.FromHex(hex[2 * i + 1]) : -1;
                if (high < 0 || low < 0)
                    return null;
                bytes[i] = (byte)(high * 16 + low);
            }
            return bytes;
        }
    }
}
