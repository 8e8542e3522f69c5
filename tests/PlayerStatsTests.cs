/*
 * Tests the player statistics store. Each test points the static PlayerStats.SessionsFile at a
 * file in a fresh temp folder, and Dispose clears it along with the Refresh callback. One test
 * writes two sessions to an export file, imports them one by one, loads them into a PlayerStats
 * instance and then deletes one. The other test writes only a header with a higher file version
 * and expects Load to leave SessionList null.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using Xunit;

    /// <summary>
    /// The player statistics the statistics window reads: sessions stored as a FileHeader followed
    /// by PlayerSessions, imported from an exported file, loaded, deleted.
    /// </summary>
    public class PlayerStatsTests : IDisposable
    {
        /// <summary>
        /// This is only a path at first. The version test creates the folder before writing to it,
        /// and Dispose deletes the folder only if it exists.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "pstats-" + Guid.NewGuid().ToString("N"));

        public PlayerStatsTests()
        {
            PlayerStats.SessionsFile = Path.Combine(m_Folder, "sessions.dat");
        }

        public void Dispose()
        {
            // SessionsFile and Refresh are static, so both are reset to keep later tests from
            // writing to this folder or calling this test's counter.
            PlayerStats.SessionsFile = null;
            PlayerStats.Refresh = null;
            if (Directory.Exists(m_Folder))
                Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Builds a session holding one hand in the cutoff with ace and king as hole cards. The
        /// hand's actions come from the caller, and the table name tells the sessions apart.
        /// </summary>
        private static PlayerSession Session(string table, params PokerActionType[] actions)
        {
            var hand = new PlayerHand { PlayerPosition = PlayerPositionType.Cutoff, Suited = 1 };
            hand.HoleCard[0] = Rank.Ace;
            hand.HoleCard[1] = Rank.King;
            hand.PlayerActionList.AddRange(actions);
            var session = new PlayerSession { TableDesc = table, StartTime = new DateTime(2011, 3, 4, 20, 15, 0), BuyIn = "$1/$2", EventType = PokerEventType.Ring, GameType = PokerGameType.Omaha, MaxPlayersPerTable = 6 };
            session.PlayerHandList.Add(hand);
            return session;
        }

        [Fact]
        public void ExportedSessionsImportLoadAndDelete()
        {
            string export = Path.Combine(m_Folder, "export.pst");
            PlayerStats.WriteSessions(export, new List<PlayerSession> { Session("Oak/7", PokerActionType.PreFlop, PokerActionType.Raise, PokerActionType.Muck), Session("Elm/9", PokerActionType.Fold) });
            int refreshed = 0;
            // Refresh is counted to check that it fires once per imported session: two imports
            // give two calls.
            PlayerStats.Refresh = () => refreshed++;

            foreach (PlayerSession session in PlayerStats.ReadSessions(export))
                PlayerStats.ImportSession(session);
            var stats = new PlayerStats(false);
            stats.Load();

            Assert.Equal(2, refreshed);
            Assert.Equal(new[] { "Oak/7", "Elm/9" }, new[] { stats.SessionList[0].TableDesc, stats.SessionList[1].TableDesc });
            PlayerHand hand = stats.SessionList[0].PlayerHandList[0];
            Assert.Equal(new[] { PokerActionType.PreFlop, PokerActionType.Raise, PokerActionType.Muck }, hand.PlayerActionList.ToArray());
            Assert.Equal(PlayerPositionType.Cutoff, hand.PlayerPosition);
            Assert.Equal(PokerGameType.Omaha, stats.SessionList[0].GameType);
            // ConvertRankToString receives the king first and still writes the ace first, giving
            // AK.
            Assert.Equal("AK", stats.ConvertRankToString((int)hand.HoleCard[1], (int)hand.HoleCard[0]));

            // DeleteSessions changes the file itself, so the second Load reads back only Elm/9.
            PlayerStats.DeleteSessions(new List<PlayerSession> { stats.SessionList[0] });
            stats.Load();
            Assert.Equal("Elm/9", Assert.Single(stats.SessionList).TableDesc);
        }

        [Fact]
        public void FileOfANewerVersionIsNotLoaded()
        {
            Directory.CreateDirectory(m_Folder);
            using (var fs = File.Create(PlayerStats.SessionsFile))
                new BinaryFormatter().Serialize(fs, new FileHeader { FileVersion = PlayerStats.FileVersion + 1 });
            var stats = new PlayerStats(false);

            stats.Load();

            Assert.Null(stats.SessionList);
        }
    }
}
