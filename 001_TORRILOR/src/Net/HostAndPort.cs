/*
 * Holds a server address as a host string and a port, read from "host:port" text by Parse and
 * written back that way by ToString. Equality ignores the case of the host, and the hash is built
 * with the same comparer, so equal addresses hash alike.
 */
using System;
using System.Globalization;

namespace TORRILOR.Net
{
    /// <summary>
    /// A server's address: host name (or IP) and TCP port.
    /// </summary>
    public struct HostAndPort : IEquatable<HostAndPort>
    {
        private readonly string m_Host;
        private readonly int m_Port;

        public HostAndPort(string host, int port)
        {
            m_Host = host;
            m_Port = port;
        }

        /// <summary>No address.</summary>
        public static readonly HostAndPort Empty = new HostAndPort(null, 0);

        public string Host
        {
            // A null host reads as empty, so Empty equals new HostAndPort("", 0).
            get { return m_Host ?? string.Empty; }
        }

        public int Port
        {
            get { return m_Port; }
        }

        /// <summary>
        /// Reads "host:port". A leading "scheme://" and a trailing '/' are ignored, so a URL from
        /// the update information reads as well.
        /// </summary>
        /// <exception cref="FormatException">No host, no port, or a port outside 1..65535.</exception>
        public static HostAndPort Parse(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            string s = text.Trim().TrimEnd('/');
            int scheme = s.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
                s = s.Substring(scheme + 3);

            // The last colon splits, so a host that contains colons keeps them. A sep of 0 (empty
            // host) or -1 (no colon) is rejected.
            int sep = s.LastIndexOf(':');
            int port;
            // NumberStyles.None rejects a sign, spaces or thousands separators in the port.
            if (sep <= 0 || !int.TryParse(s.Substring(sep + 1), NumberStyles.None, CultureInfo.InvariantCulture, out port)
                || port < 1 || port > 65535)
            {
                throw new FormatException("Expected host:port, got \"" + text + "\"");
            }

            return new HostAndPort(s.Substring(0, sep), port);
        }

        public bool Equals(HostAndPort other)
        {
            return m_Port == other.m_Port && string.Equals(Host, other.Host, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return obj is HostAndPort && Equals((HostAndPort)obj);
        }

        public override int GetHashCode()
        {
            // XOR of the case-insensitive host hash and the port.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Host) ^ m_Port;
        }

        public static bool operator ==(HostAndPort a, HostAndPort b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(HostAndPort a, HostAndPort b)
        {
            return !a.Equals(b);
        }

        /// <summary>"host:port".</summary>
        public override string ToString()
        {
            return Host + ":" + m_Port.ToString(CultureInfo.InvariantCulture);
        }
    }
}
