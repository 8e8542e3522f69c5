using System;
using System.Globalization;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// One logged message as handed to every <see cref="ILogListener"/> of its channel.
    /// </summary>
    public sealed class LogEntry
    {
        private readonly DateTime m_Time;
        private readonly LogLevel m_Level;
        private readonly string m_ChannelName;
        private readonly string m_Message;
        private readonly Exception m_Exception;
        private readonly string m_Category;
        private readonly int m_ThreadId;

        /// <summary>
        /// Creates an entry stamped with the current local time and thread.
        /// </summary>
        public LogEntry(string channelName, LogLevel level, string message, Exception exception, string category)
        {
            m_Time = DateTime.Now;
            m_ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            m_ChannelName = channelName;
            m_Level = level;
            m_Message = message;
            m_Exception = exception;
            m_Category = category;
        }

        /// <summary>
        /// Local time the entry was made.
        /// </summary>
        public DateTime Time { get { return m_Time; } }

        /// <summary>
        /// Severity of the entry.
        /// </summary>
        public LogLevel Level { get { return m_Level; } }

        /// <summary>
        /// Name of the channel the entry was logged to.
        /// </summary>
        public string ChannelName { get { return m_ChannelName; } }

        /// <summary>
        /// The message, may be null when only an exception was logged.
        /// </summary>
        public string Message { get { return m_Message; } }

        /// <summary>
        /// The exception logged with the message, or null.
        /// </summary>
        public Exception Exception { get { return m_Exception; } }

        /// <summary>
        /// Optional category given by the caller, or null.
        /// </summary>
        public string Category { get { return m_Category; } }

        /// <summary>
        /// Managed id of the thread that logged the entry.
        /// </summary>
        public int ThreadId { get { return m_ThreadId; } }

        /// <summary>
        /// One line (plus the exception text, if any):
        /// "time [level] channel (category) #thread: message".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(m_Time.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            sb.Append(" [").Append(m_Level).Append("] ");
            sb.Append(m_ChannelName);
            if (!string.IsNullOrEmpty(m_Category))
            {
                sb.Append(" (").Append(m_Category).Append(')');
            }
            sb.Append(" #").Append(m_ThreadId).Append(": ");
            if (!string.IsNullOrEmpty(m_Message))
            {
                sb.Append(m_Message);
            }
            if (m_Exception != null)
            {
                if (!string.IsNullOrEmpty(m_Message))
                {
                    sb.Append(Environment.NewLine);
                }
                sb.Append(m_Exception);
            }
            return sb.ToString();
        }
    }
}
