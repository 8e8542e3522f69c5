using System;
using System.Collections.Generic;

namespace TORRILOR.Util
{
    /// <summary>
    /// The list of log channels, and shortcuts that log to <see cref="DefaultChannel"/>.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Name of the default channel.
        /// </summary>
        public const string DEFAULT_CHANNEL_NAME = "Default";

        private static readonly object s_Lock = new object();
        private static readonly List<LogChannel> s_Channels = new List<LogChannel>();
        private static readonly LogChannel s_DefaultChannel;

        static Log()
        {
            s_DefaultChannel = new LogChannel(DEFAULT_CHANNEL_NAME);
            s_Channels.Add(s_DefaultChannel);
        }

        /// <summary>
        /// The channel the static Info/Warning/Error methods write to; always at index 0.
        /// </summary>
        public static LogChannel DefaultChannel
        {
            get { return s_DefaultChannel; }
        }

        /// <summary>
        /// Number of channels added.
        /// </summary>
        public static int ChannelCount
        {
            get
            {
                lock (s_Lock)
                {
                    return s_Channels.Count;
                }
            }
        }

        /// <summary>
        /// The channel at an index, or null if the index is out of range.
        /// </summary>
        public static LogChannel GetChannelAt(int index)
        {
            lock (s_Lock)
            {
                return index >= 0 && index < s_Channels.Count ? s_Channels[index] : null;
            }
        }

        /// <summary>
        /// Adds a channel so that it can be found by name; adding it twice has no effect.
        /// </summary>
        public static void Add(LogChannel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            lock (s_Lock)
            {
                if (!s_Channels.Contains(channel))
                {
                    s_Channels.Add(channel);
                }
            }
        }

        /// <summary>
        /// The first channel with the name (case-insensitive), or null.
        /// </summary>
        public static LogChannel Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            lock (s_Lock)
            {
                return s_Channels.Find(ch => string.Equals(ch.Name, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The channel with the name, created and added if there is none.
        /// </summary>
        public static LogChannel FindOrCreate(string name)
        {
            lock (s_Lock)
            {
                LogChannel channel = Find(name);
                if (channel == null)
                {
                    channel = new LogChannel(name);
                    s_Channels.Add(channel);
                }
                return channel;
            }
        }

        /// <summary>
        /// Logs an informational message to the default channel.
        /// </summary>
        public static void Info(string message, string category = null)
        {
            s_DefaultChannel.Info(message, category);
        }

        /// <summary>
        /// Logs a warning to the default channel.
        /// </summary>
        public static void Warning(string message, string category = null)
        {
            s_DefaultChannel.Warning(message, category);
        }

        /// <summary>
        /// Logs an exception as a warning to the default channel.
        /// </summary>
        public static void Warning(Exception exception, string message = null, string category = null)
        {
            s_DefaultChannel.Warning(exception, message, category);
        }

        /// <summary>
        /// Logs an error to the default channel.
        /// </summary>
        public static void Error(string message, string category = null)
        {
            s_DefaultChannel.Error(message, category);
        }

        /// <summary>
        /// Logs an exception as an error to the default channel.
        /// </summary>
        public static void Error(Exception exception, string message = null, string category = null)
        {
            s_DefaultChannel.Error(exception, message, category);
        }
    }
}
