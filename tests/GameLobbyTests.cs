namespace Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Linq;
    using System.Linq;
    using System.Threading;
    using GameServer;
    using TORRILOR;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Lobby;
    using TORRILOR.Game.Poker;
    using TORRILOR.Lobby.Filters;
    using TORRILOR.Model.ORM;
    using TORRILOR.Net;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Threading;
    using Xunit;

    /// <summary>
    /// The lobby service as the client runs it: the application reads its bootstrap text from the
    /// web stand-in, the lobby connects to the lobby stand-in it names and logs in.
    /// </summary>
    [Collection("Application")]
    public class GameLobbyTests : IDisposable
    {
        private static readonly string s_Folder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly LobbyStandIn m_LobbyServer = new LobbyStandIn(0, Path.Combine(s_Folder, "accounts.txt"), Path.Combine(s_Folder, "lobby.txt"));
        private readonly HttpStandIn m_Web;
        private readonly TestApplication m_App;
        private readonly GameLobby m_Lobby;

        public GameLobbyTests()
        {
            m_App = TestApplication.StartClient(new PoolContext(), m_LobbyServer, out m_Web);
            // The lobby is resolved after StartClient, so it is the instance belonging to the
            // application just started.
            m_Lobby = ServiceLocator.Get<GameLobby>();
        }

        public void Dispose()
        {
            m_Lobby.Disconnect();
            Wait.For(() => !m_Lobby.IsConnected, "the lobby did not disconnect", 30);
            m_App.Shutdown();
            m_LobbyServer.Dispose();
            m_Web.Dispose();
        }

        /// <summary>
        /// Logs alice in, lets the login's follow-ups end and finds the stand-in's tournament 5001.
        /// </summary>
        private TournamentHeader LogInAndFindTournament()
        {
            Wait.ForLogin(m_Lobby, m_App.LobbyHostList, "alice", "alice-pass");
            // The login's list of the user's games is handled first: handling it drops the
            // registrations it does not name.
            Wait.Complete(m_Lobby.RefreshConnectedGames());
            // Waiting until the TaskManager reports no active tasks lets the remaining login
            // follow-ups finish. Otherwise they could still change the registration state after a
            // test has read it.
            Wait.For(() => ServiceLocator.Get<TaskManager>().ActiveTaskCount == 0, "the login's follow-ups did not end", 30);
            Assert.True(m_Lobby.RefreshGamesAndWait(m_Lobby.GetDefaultFilterForGameType("Tournaments")), "no tournaments");
            return (TournamentHeader)m_Lobby.Find("5001", typeof(TournamentHeader));
        }

        [Fact]
        public void BootstrapTextNamesTheLobbyWhereTheUserLogsInAndGetsABalance()
        {
            Assert.Equal(new[] { new HostAndPort("127.0.0.1", m_LobbyServer.Port) }, m_App.LobbyHostList);

            Wait.ForLogin(m_Lobby, m_App.LobbyHostList, "alice", "alice-pass");
            // The balance is requested explicitly after login and awaited. The assertion then
            // reads it from the cached User for USD.
            Wait.Complete(m_Lobby.RefreshUserBalance(CurrencyCode.USD));

            Assert.False(m_Lobby.IsAnonymous);
            Assert.Equal("Alice", m_Lobby.User.NickName);
            Assert.Equal(1500m, m_Lobby.User.Balance(CurrencyCode.USD).Amount);
        }

        [Fact]
        public void WrongPasswordGivesLoginFailed()
        {
            // The connection and the login are made by hand, not through Wait.ForLogin, so the
            // failed login's handle can be inspected. WaitOne(20000) waits at most 20 seconds for
            // Completed.
            Wait.Complete(m_Lobby.Connect(m_App.LobbyHostList));
            LobbyRequestHandle login = m_Lobby.Login(new LoginCredential("alice", "wrong"));
            Assert.True(login.Completed.WaitOne(20000), "no answer");

            // The failure appears only on the request handle. The lobby itself stays logged out.
            Assert.True(login.IsError);
            Assert.Equal(LobbyErrorCode.ErrLoginFailed, login.LastErrorCode);
            Assert.False(m_Lobby.IsLoggedIn);
        }
   
        [Fact]
        public void RingGameFilterListsTheStandInsTablesItIncludes()
        {
            Wait.ForLogin(m_Lobby, m_App.LobbyHostList, "bob", "bob-pass");
            var filter = new BasicRinggameFilter();
            // AddChild returns the added filter, so its "Full" option can be enabled in the same
            // line. As GameListFiltersApplyTheirRules shows, enabling Full drops a 6-of-6 table.
            filter.AddChild(new FullTableFilter()).FindChild("Full").IsEnabled = true;

            Assert.True(m_Lobby.RefreshGamesAndWait(filter), "no games");

            // Bravo is full (6 of 6), Delta is an Omaha table the Hold'em query does not list.
            string[] names = m_Lobby.ReadOnlyGames(filter).Cast<RingGameHeader>().Select(h => h.TableName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Alpha", "Charlie" }, names);
            RingGameHeader alpha = (RingGameHeader)m_Lobby.Find("101", typeof(RingGameHeader));
            Assert.Equal(1m, alpha.Stakes.Low);
            Assert.Equal(m_LobbyServer.Port, alpha.Port);
        }

        [Fact]
        public void RegisteringForATournamentMakesTheUserRegistered()
        {
            TournamentHeader tournament = LogInAndFindTournament();
            // Before the request, the tournament is open for registration and the user is not in
            // it.
            Assert.Equal(TournamentState.Registering, tournament.State);
            Assert.False(m_Lobby.IsRegistered(tournament));

            Wait.Complete(m_Lobby.Register(tournament, string.Empty, false));

            // The connected-games refresh that follows drops and adds the registration again.
            Wait.For(() => m_Lobby.IsRegistered(tournament), "the user is not registered", 10);
        }

        [Fact]
        public void AfterLoginRefreshingTheTournamentsViewsFilterListsTheStandInsTournamentsAndNoRingTable()
        {
            // The node the main lobby's filter tree builds for a tournaments view, from its parts Mono
            // loads (LobbyGameFilter's TournamentFilter holds a WPF type): the tournaments query over the
            // tournament categories. Its grid binds the list when loaded, before the login.
            var tournaments = new BasicTournyFilter();
            tournaments.AddChild(new TournyCategoryFilter());
            // Games returns the list object for this filter before login. The later refreshes fill
            // that same object, which is why listed is asserted without calling Games again.
            GameList listed = m_Lobby.Games(tournaments);
            Wait.ForLogin(m_Lobby, m_App.LobbyHostList, "alice", "alice-pass");

            // Ring tables are refreshed first so ring headers are in the lobby's cache. The
            // tournaments list must still hold none of them, only 5001 and 5002.
            Wait.Complete(m_Lobby.RefreshGames(m_Lobby.GetDefaultFilterForGameType("RingGames")));
            Wait.Complete(m_Lobby.RefreshGames(tournaments));

            Assert.Empty(listed.OfType<RingGameHeader>());
            Assert.Equal(new[] { 5001, 5002 }, listed.Cast<TournamentHeader>().Select(t => t.TournamentID).OrderBy(id => id));
        }

        [Fact]
        public void TournamentPlayersListTheUserWhileRegistered()
        {
            TournamentHeader tournament = LogInAndFindTournament();
            // The predicate re-reads PlayerInfo on every call, so each poll sees the latest
            // players update.
            Func<bool> listed = () => tournament.PlayerInfo.Any(p => p.NickName == "Alice");

            // The tournament lobby's players query, as its zone sends it.
            Wait.Complete(m_Lobby.Register(tournament, string.Empty, false));
            // The Players zone query is sent only after the registration has been answered, so the
            // reply can include the user.
            Wait.Complete(m_Lobby.RefreshZone(tournament.DefaultZone, "Players"));
            Wait.For(listed, "the registered user is not listed", 30);

            // Each poll re-sends the Players query. A single query could return the answer cached
            // from before the unregistration.
            Wait.Complete(m_Lobby.UnRegister(tournament));
            // The client sends this query at most once in 10 seconds; until then it returns the last one.
            Wait.For(
                () =>
                {
                    Wait.Complete(m_Lobby.RefreshZone(tournament.DefaultZone, "Players"));
                    return !listed();
                },
                "the unregistered user is still listed",
                30);
        }

        [Fact]
        public void LobbyRelaysAWardenCommandToTheAgentAndSendsItsResults()
        {
            var answers = new BlockingCollection<IMsgReadable>();
            // The handler is attached before connecting so no answer is missed. The
            // BlockingCollection carries matching messages from whichever thread raises Received
            // to the test thread.
            m_LobbyServer.Received += msg =>
            {
                if (msg.MsgID == PokerMsg.WardenResponseLast)
                {
                    answers.Add(msg);
                }
            };
            Wait.Complete(m_Lobby.Connect(m_App.LobbyHostList));

            m_LobbyServer.Broadcast(PokerMsg.WardenCommand, "w-1", "Kill");

            IMsgReadable answer;
            // TryTake waits at most 60 seconds for a WardenResponseLast message.
            Assert.True(answers.TryTake(out answer, 60000), "no Warden answer");
            // The answer's first field repeats the command id. The second is XML whose root
            // carries the same id and whose UNS element's val holds the command.
            Assert.Equal("w-1", answer[0].ToString(string.Empty));
            XElement xml = XElement.Parse(answer[1].ToString(string.Empty));
            Assert.Equal("w-1", (string)xml.Attribute("id"));
            Assert.Equal("Kill", (string)xml.Element("UNS").Attribute("val"));
        }

        /// <summary>
        /// Numbers are passed as invariant-culture strings, so a value like 0.25 keeps its dot
        /// whatever the machine's culture. maxBuyIn defaults to 0 when a test does not care about
        /// buy-in depth.
        /// </summary>
        private static RingGameHeader Ring(string gameType, string limit, decimal low, decimal high, int seats, int playing, decimal maxBuyIn = 0m)
        {
            var values = new Dictionary<string, object>
            {
                { "SmallBlind", low.ToString(System.Globalization.CultureInfo.InvariantCulture) }, { "MaxBuyIn", maxBuyIn.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "GameTypeID", gameType }, { "LimitType", limit }, { "Currency", "USD" }, { "LoStake", low.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "HiStake", high.ToString(System.Globalization.CultureInfo.InvariantCulture) }, { "MaxSeats", seats.ToString() }, { "PlayersPlaying", playing.ToString() },
            };
            var header = new RingGameHeader();
            header.UpdateValues(new DictionaryBasedORMValueTable(values), null);
            return header;
        }

        [Fact]
        public void GameListFiltersApplyTheirRules()
        {
            // cheap is no-limit 0.25/0.5 with 4 of 9 seated. middle is pot-limit 2/4, full at 6 of
            // 6. fixedHigh is fixed-limit 5/10 with 0 of 9 seated.
            RingGameHeader cheap = Ring("TexasHoldem", "NoLimit", 0.25m, 0.5m, 9, 4);
            RingGameHeader middle = Ring("Omaha", "PotLimit", 2m, 4m, 6, 6);
            RingGameHeader fixedHigh = Ring("TexasHoldem", "FixedLimit", 5m, 10m, 9, 0);

            // Stakes: no-limit games compare the low stake, fixed-limit games the high one.
            var stakes = new StakeRangeFilter();
            // With only Low enabled, cheap passes on its low stake of 0.25 while middle (low 2)
            // does not. With only Medium enabled, middle passes, and fixedHigh, judged on its high
            // stake of 10, is out.
            stakes.FindChild(PokerStakeRange.High).IsEnabled = false;
            stakes.FindChild(PokerStakeRange.Medium).IsEnabled = false;
            Assert.True(stakes.Include(cheap));
            Assert.False(stakes.Include(middle));
            stakes.FindChild(PokerStakeRange.Medium).IsEnabled = true;
            stakes.FindChild(PokerStakeRange.Low).IsEnabled = false;
            Assert.True(stakes.Include(middle));
            Assert.False(stakes.Include(fixedHigh));

            // Game type: All lets every known type through; one type only that type.
            var types = new GameTypeFilter();
            Assert.True(types.Include(cheap) && types.Include(middle));
            // Even with All enabled, a game type the filter does not know is rejected.
            Assert.False(types.Include(Ring("Unknown", "NoLimit", 1m, 2m, 9, 1)));
            types.FindChild(PokerGameType.All).IsEnabled = false;
            types.FindChild(PokerGameType.Omaha).IsEnabled = true;
            Assert.False(types.Include(cheap));
            Assert.True(types.Include(middle));

            // Full and empty tables.
            var seats = new FullTableFilter();
            Assert.True(seats.Include(middle) && seats.Include(fixedHigh));
            // Enabling Full drops middle (6 of 6), and enabling Empty drops fixedHigh (0 playing).
            // cheap, with 4 of 9 seated, passes both.
            seats.FindChild("Full").IsEnabled = true;
            Assert.False(seats.Include(middle));
            seats.FindChild("Empty").IsEnabled = true;
            Assert.False(seats.Include(fixedHigh));
            Assert.True(seats.Include(cheap));

            // Buy-in depth: a largest buy-in under 100 low stakes is shallow; turning a kind off drops that kind.
            RingGameHeader shallow = Ring("TexasHoldem", "NoLimit", 1m, 2m, 9, 4, 40m);
            // The threshold is 100 low stakes, 100 × 1 = 100 here. shallow's largest buy-in of 40
            // is under it; standard's 200 is not.
            RingGameHeader standard = Ring("TexasHoldem", "NoLimit", 1m, 2m, 9, 4, 200m);
            var depth = new AdvancedRingGameFilter { EnableStandardBuyin = false };
            Assert.True(depth.Include(shallow));
            Assert.False(depth.Include(standard));
            depth.EnableStandardBuyin = true;
            depth.EnableShallowBuyin = false;
            Assert.False(depth.Include(shallow));
            Assert.True(depth.Include(standard));
        }
    }
}
