using System;
using System.IO;
using System.Text;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Util.Logging
{
    /// <summary>
    /// Appends every entry of a log channel to a text file, one entry a line, until disposed. The
    /// file is opened for append and shared for reading, and each entry is flushed at once so the
    /// file is complete after a crash.
    /// </summary>
    public class FileLogger : DisposableBase, ILogListener
    {
        private readonly object m_Lock = new object();
        private readonly string m_FilePath;
        private readonly LogChannel m_Channel;
        private StreamWriter m_Writer;

        /// <summary>
        /// Opens (or creates) the file, creating its folder if needed, and starts listening.
        /// </summary>
        /// <param name="filePath">The file to write.</param>
        /// <param name="channel">The channel to write.</param>
        public FileLogger(string filePath, LogChannel channel)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            m_FilePath = Path.GetFullPath(filePath);
            m_Channel = channel;

            string folder = Path.GetDirectoryName(m_FilePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            FileStream stream = new FileStream(m_FilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            m_Writer = new StreamWriter(stream, new UTF8Encoding(false));
            m_Writer.AutoFlush = true;
            m_Channel.AddListener(this);
        }

        /// <summary>
        /// Writes to the file the default channel of <see cref="Log"/>.
        /// </summary>
        /// <param name="filePath">The file to write.</param>
        public FileLogger(string filePath)
            : this(filePath, Log.DefaultChannel)
        {
        }

        /// <summary>
        /// The full path of the file.
        /// </summary>
        public string FilePath
        {
            get { return m_FilePath; }
        }

        /// <summary>
        /// The channel written.
        /// </summary>
        public LogChannel Channel
        {
            get { return m_Channel; }
        }

        /// <see cref="ILogListener.Logged"/>
        public void Logged(LogEntry entry)
        {
            lock (m_Lock)
            {
                if (m_Writer != null)
                {
                    m_Writer.WriteLine(entry.ToString());
                }
            }
        }

        /// <summary>
        /// Stops listening and closes the file.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_Channel.RemoveListener(this);
            lock (m_Lock)
            {
                if (m_Writer != null)
                {
                    m_Writer.Dispose();
                    m_Writer = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
