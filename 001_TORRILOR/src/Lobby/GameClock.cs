using System;

namespace TORRILOR.Lobby
{
    /// <summary>
    /// The lobby server's clock as seen from this machine: the server time last received and the
    /// local time it arrived at give the offset between game (server) time and local time.
    /// </summary>
    public class GameClock
    {
        private readonly object m_Lock = new object();
        private DateTime m_LastServerTime = DateTime.MinValue;
        private TimeSpan m_Offset = TimeSpan.Zero;

        /// <summary>
        /// The server time last set, or DateTime.MinValue before the first.
        /// </summary>
        public DateTime LastServerTime
        {
            get { lock (m_Lock) { return m_LastServerTime; } }
        }

        /// <summary>
        /// The current time on the game server's clock.
        /// </summary>
        public DateTime GameTime
        {
            get { return LocalToGame(DateTime.Now); }
        }

        /// <summary>
        /// The current local time.
        /// </summary>
        public DateTime LocalTime
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Takes a time the server reported as its now; the offset to the local clock follows.
        /// </summary>
        public void SetServerTime(DateTime serverTime)
        {
            lock (m_Lock)
            {
                m_LastServerTime = serverTime;
                m_Offset = serverTime - DateTime.Now;
            }
        }

        /// <summary>
        /// Converts a game (server) time to local time.
        /// </summary>
        public DateTime GameToLocal(DateTime gameTime)
        {
            lock (m_Lock)
            {
                return Shift(gameTime, -m_Offset);
            }
        }

        /// <summary>
        /// Converts a local time to game (server) time.
        /// </summary>
        public DateTime LocalToGame(DateTime localTime)
        {
            lock (m_Lock)
            {
                return Shift(localTime, m_Offset);
            }
        }

        private static DateTime Shift(DateTime time, TimeSpan by)
        {
            if (by > TimeSpan.Zero && DateTime.MaxValue - time < by)
            {
                return DateTime.MaxValue;
            }
            if (by < TimeSpan.Zero && time - DateTime.MinValue < by.Negate())
            {
                return DateTime.MinValue;
            }
            return time + by;
        }
    }
}
