/*
 * Plain data holders for the lobby: a wrapper for a yes/no answer about nickname uniqueness, and
 * sets of refresh delays with two ready-made presets.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using TORRILOR.Util;

namespace TORRILOR.Lobby
{
    public class IsNickNameUniqueResult
    {
        public bool Result;
    }

    public class RefreshConfiguration
    {
        public TimeSpan RefreshGamesDelay;
        public TimeSpan RefreshStatsDelay;
        public TimeSpan RefreshNotificationsDelay;
        public TimeSpan RefreshConnectedGamesDelay;

        /// <summary>
        /// Games refresh every 15 s, stats every 3 min, notifications every 30 s and connected
        /// games every 15 min.
        /// </summary>
        public static readonly RefreshConfiguration NormalRefreshMode = new RefreshConfiguration()
        {
            RefreshGamesDelay              = TimeSpan.FromSeconds( 15 ),
            RefreshStatsDelay              = TimeSpan.FromSeconds( 180 ),
            RefreshNotificationsDelay      = TimeSpan.FromSeconds( 30 ),
            RefreshConnectedGamesDelay     = TimeSpan.FromMinutes( 15 ),
        };

        /// <summary>
        /// Games refresh every 60 s and notifications every 60 s. Stats refresh every 120 s, which
        /// is shorter than the normal 180 s. Connected games stay at 15 min.
        /// </summary>
        public static readonly RefreshConfiguration ReducedRefreshMode = new RefreshConfiguration()
        {
            RefreshGamesDelay              = TimeSpan.FromSeconds( 60  ),
            RefreshStatsDelay              = TimeSpan.FromSeconds( 120 ),
            RefreshNotificationsDelay      = TimeSpan.FromSeconds( 60 ),
            RefreshConnectedGamesDelay     = TimeSpan.FromMinutes( 15 ),
        };
    }
}
