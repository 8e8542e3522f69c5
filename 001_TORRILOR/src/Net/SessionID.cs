using System;

namespace TORRILOR.Net
{
    /// <summary>
    /// The id the servers give a session (a login, a table seat, a registration). Empty until one
    /// is given; compared as ordinal text.
    /// </summary>
    public struct SessionID : IEquatable<SessionID>
    {
        private readonly string m_ID;

        /// <summary>
        /// Wraps the id text; surrounding blanks are dropped, null or blank text gives Empty.
        /// </summary>
        public SessionID(string id)
        {
            m_ID = string.IsNullOrWhiteSpace(id) ? null : id.Trim();
        }

        /// <summary>No id.</summary>
        public static readonly SessionID Empty = new SessionID(null);

        /// <summary>True when the session has an id.</summary>
        public bool IsValid
        {
            get { return m_ID != null; }
        }

        public bool Equals(SessionID other)
        {
            return string.Equals(m_ID, other.m_ID, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is SessionID && Equals((SessionID)obj);
        }

        public override int GetHashCode()
        {
            return m_ID == null ? 0 : StringComparer.Ordinal.GetHashCode(m_ID);
        }

        public static bool operator ==(SessionID a, SessionID b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(SessionID a, SessionID b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// The id text, an empty string for Empty.
        /// </summary>
        public override string ToString()
        {
            return m_ID ?? string.Empty;
        }
    }
}
