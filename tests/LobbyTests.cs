/*
 * Checks three lobby helpers without starting the application: the game clock's offset from server
 * time and its conversions, how the string lookup table numbers and finds strings, and the order
 * NotificationComparer sorts notifications in.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Util.Collections;
using Xunit;

namespace Tests
{
    public class LobbyTests
    {
        [Fact]
        public void GameClockFollowsTheServerTimeAndConvertsBothWays()
        {
            var clock = new GameClock();
            DateTime server = DateTime.Now.AddHours(-3);
            // The server time is set three hours behind the local clock. The -1..5 second range
            // allows for time passing between this call and reading GameTime.
            clock.SetServerTime(server);

            Assert.Equal(server, clock.LastServerTime);
            Assert.InRange((clock.GameTime - server).TotalSeconds, -1, 5);
            DateTime local = new DateTime(2020, 5, 1, 12, 0, 0);
            // Converting game time to local adds that three-hour offset back: game 12:00 gives
            // about local 15:00. Converting back returns the exact value.
            Assert.InRange((clock.GameToLocal(local) - local.AddHours(3)).TotalSeconds, -5, 1);
            Assert.Equal(local, clock.LocalToGame(clock.GameToLocal(local)));
            // DateTime.MaxValue passes through unchanged. Adding three hours to it would throw
            // instead.
            Assert.Equal(DateTime.MaxValue, clock.GameToLocal(DateTime.MaxValue));
        }

        [Fact]
        public void LookupTableNumbersStringsInArrivalOrderAndKeepsRepeats()
        {
            var table = new StringLookupTable();
            uint id;
            Assert.True(table.Add("TableID", out id));
            Assert.Equal(0u, id);
            Assert.True(table.Add("Name", out id));
            // Re-adding "TableID" returns false and the existing id 0. Count staying at 2 shows no
            // second entry is made.
            Assert.False(table.Add("TableID", out id));
            Assert.Equal(0u, id);

            Assert.Equal(2, table.Count);
            Assert.Equal("Name", table.LookupAndReturn(1));
            Assert.Equal(1, table.LookupAndReturn("Name", 0));
            // A string that was never added, or one looked up after Clear, gives -1.
            Assert.Equal(-1, table.LookupAndReturn("Seats", 0));
            table.Clear();
            Assert.Equal(-1, table.LookupAndReturn("Name", 0));
        }

        [Fact]
        public void NotificationsSortAMissingOneFirstThenNewsThenNotices()
        {
            var notice = new NotificationItem();
            var news = new NewsItem();
            var items = new List<BaseNotificationItem> { notice, null, news, notice };

            items.Sort(new NotificationComparer());

            // The null item sorts before everything else and news before notices. The two
            // references to the same notice end up adjacent at the end.
            Assert.Equal(new BaseNotificationItem[] { null, news, notice, notice }, items);
        }
    }
}
