using System;
using System.Collections.Generic;

namespace TORRILOR.Util
{
    /// <summary>
    /// A named log. Every entry is handed to each listener added to the channel; a listener that
    /// throws does not stop the others or the caller.
    /// </summary>
    public class LogChannel
    {
        private readonly string m_Name;
        private readonly object m_Lock = new object();
        private ILogListener[] m_Listeners = new ILogListener[0];

        /// <summary>
        /// Creates a channel. It is found through <see cref="Log"/> only after <see cref="Log.Add"/>.
        /// </summary>
        /// <param name="name">The channel name.</param>
        public LogChannel(string name)
        {
            m_Name = name ?? string.Empty;
        }

        /// <summary>
        /// The channel name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Adds a listener; adding one twice has no effect.
        /// </summary>
        public void AddListener(ILogListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            lock (m_Lock)
            {
                if (Array.IndexOf(m_Listeners, listener) < 0)
                {
                    List<ILogListener> listeners = new List<ILogListener>(m_Listeners);
                    listeners.Add(listener);
                    m_Listeners = listeners.ToArray();
                }
            }
        }

        /// <summary>
        /// Removes a listener, if it was added.
        /// </summary>
        public void RemoveListener(ILogListener listener)
        {
            lock (m_Lock)
            {
                List<ILogListener> listeners = new List<ILogListener>(m_Listeners);
                if (listeners.Remove(listener))
                {
                    m_Listeners = listeners.ToArray();
                }
            }
        }

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        public void Info(string message, string category = null)
        {
            Write(LogLevel.Info, message, null, category);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public void Warning(string message, string category = null)
        {
            Write(LogLevel.Warn, message, null, category);
        }

        /// <summary>
        /// Logs an exception as a warning.
        /// </summary>
        public void Warning(Exception exception, string message = null, string category = null)
        {
            Write(LogLevel.Warn, message, exception, category);
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public void Error(string message, string category = null)
        {
            Write(LogLevel.Error, message, null, category);
        }

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        public void Error(Exception exception, string message = null, string category = null)
        {
            Write(LogLevel.Error, message, exception, category);
        }

        /// <summary>
        /// Logs an exception as a fatal error.
        /// </summary>
        public void Fatal(Exception exception, string message = null, string category = null)
        {
            Write(LogLevel.Fatal, message, exception, category);
        }

        /// <summary>
        /// Builds the entry and hands it to every listener.
        /// </summary>
        protected virtual void Write(LogLevel level, string message, Exception exception, string category)
        {
            ILogListener[] listeners = m_Listeners;
            if (listeners.Length == 0)
            {
                return;
            }

            LogEntry entry = new LogEntry(m_Name, level, message, exception, category);
            foreach (ILogListener listener in listeners)
            {
                try
                {
                    listener.Logged(entry);
                }
                catch (Exception)
                {
                    // A failing listener must not break logging for the caller or the others.
                }
            }
        }

        /// <summary>
        /// The channel name.
        /// </summary>
        public override string ToString()
        {
            return m_Name;
        }
    }
}
