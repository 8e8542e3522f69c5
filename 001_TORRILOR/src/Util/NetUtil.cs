using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TORRILOR.Util
{
    /// <summary>
    /// Network facts about this machine.
    /// </summary>
    public static class NetUtil
    {
        /// <summary>
        /// The text of this machine's local IP address: the first IPv4 address of a network
        /// interface that is up and not loopback, else such an IPv6 address (which may carry a
        /// "%" scope id), else "127.0.0.1". Never throws.
        /// </summary>
        public static string GetLocalIPString()
        {
            IPAddress ipv6 = null;
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;

                    foreach (UnicastIPAddressInformation info in nic.GetIPProperties().UnicastAddresses)
                    {
                        IPAddress address = info.Address;
                        if (IPAddress.IsLoopback(address))
                            continue;
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                            return address.ToString();
                        if (ipv6 == null && address.AddressFamily == AddressFamily.InterNetworkV6)
                            ipv6 = address;
                    }
                }
            }
            catch (Exception)
            {
                // Interface enumeration can fail without permissions; fall back below.
            }

            if (ipv6 == null)
            {
                try
                {
                    foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                    {
                        if (!IPAddress.IsLoopback(address) && address.AddressFamily == AddressFamily.InterNetwork)
                            return address.ToString();
                    }
                }
                catch (Exception)
                {
                    // No resolvable host name; fall back below.
                }
            }

            return ipv6 != null ? ipv6.ToString() : IPAddress.Loopback.ToString();
        }
    }
}
