namespace Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using GameServer;
    using TORRILOR;
    using TORRILOR.Game;
    using TORRILOR.Game.Poker;
    using TORRILOR.Game.Poker.Actors;
    using TORRILOR.Game.Poker.Controllers;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Game.Poker.Zones;
    using TORRILOR.Lobby;
    using TORRILOR.Lobby.Filters;
    using TORRILOR.Model;
    using TORRILOR.Net;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Skinning.Theme;
    using TORRILOR.Util;
    using TORRILOR.View;
    using Xunit;

    /// <summary>
    /// A ring table opened through the lobby and the game manager against the lobby and table
    /// stand-ins on 127.0.0.1: sitting, buying in and folding a dealt hand, then replaying it.
    /// </summary>
    [Collection("Application")]
    public class TableTests : IDisposable
    {
        private const int TABLE_ID = 7;
        private static readonly string s_Folder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A temp lobby data file, written in the constructor and deleted in Dispose.
        /// </summary>
        private readonly string m_LobbyData = Path.GetTempFileName();
        private readonly TableStandIn m_Table = new TableStandIn(0, TABLE_ID, 0.5m, 1m, 6);
        private readonly LobbyStandIn m_LobbyServer;
        private readonly HttpStandIn m_Web;
        private readonly UIThread m_UI = new UIThread();
        private readonly TestApplication m_App;
        private readonly GameLobby m_Lobby;

        public TableTests()
        {
            // A balance line, then one node under /RG/TexasHoldem whose HostName and PortNo point
            // at m_Table. Its MinBuyIn of 20 and MaxBuyIn of 100 bound the buy-in of 50 used
            // below.
            File.WriteAllLines(m_LobbyData, new[]
            {
                "balance;USD;1500.00;0",
                "node;/RG/TexasHoldem;" + TABLE_ID + ";TableID=" + TABLE_ID + ";TableName=Stand-in;GameTypeID=TexasHoldem;LimitType=NoLimit;Currency=USD;SmallBlind=0.5;LoStake=1;HiStake=2;"
                    + "MinBuyIn=20;MaxBuyIn=100;MaxSeats=6;PlayersPlaying=1;PlayersWaiting=0;HostName=127.0.0.1;PortNo=" + m_Table.Port,
            });
            m_LobbyServer = new LobbyStandIn(0, Path.Combine(s_Folder, "accounts.txt"), m_LobbyData);

            // The program's UI thread posts in order, as the WPF dispatcher does: the application
            // starts with this thread's context as its UI context.
            m_App = TestApplication.StartClient(m_UI, m_LobbyServer, out m_Web);
            // These services exist only once StartClient has started the application.
            m_Lobby = ServiceLocator.Get<GameLobby>();
            // Table zones are shown through TestView instead of a WPF window, so Open returns a
            // TestView.
            ServiceLocator.Get<ViewFactory>().Register(typeof(PokerTableZone), (zone, parent, args) => new TestView(zone));
        }

        public void Dispose()
        {
            ServiceLocator.Get<GameManager>().CloseAllGames();
            m_Lobby.Disconnect();
            m_App.Shutdown();
            m_Table.Dispose();
            m_LobbyServer.Dispose();
            m_Web.Dispose();
            m_UI.Dispose();
            File.Delete(m_LobbyData);
        }

        [Fact]
        public void RingTableOpensSitsBuysInAndFoldsADealtHandThenReplaysIt()
        {
            LogIn(m_App.LobbyHostList);
            var header = (RingGameHeader)m_Lobby.Find(TABLE_ID.ToString(), typeof(RingGameHeader));
            // One second before now, so a hand history file written during this test has a last
            // write time at or after this value.
            DateTime started = DateTime.Now.AddSeconds(-1);

            IGameView view = m_Lobby.Open(header);
            Assert.IsType<TestView>(view);
            var zone = Assert.IsType<RingGameTableZone>(view.Zone);
            // The test waits for the controller's table connection before it sends any seat
            // request.
            Wait.For(() => zone.PokerController.IsTableConnected, "table not connected", 30);

            // The hand as the table received it, from its start to its end.
            var script = new ReplayScript(zone.Header);
            DateTime handStart = DateTime.MinValue;
            bool recorded = false;
            // Every message from a TableHandStart up to and including the TableHandEnd is added to
            // the script. Each entry holds its delay in milliseconds since the hand start, its id
            // and a copy of all its parameters. After the end the script is closed and recorded is
            // set, so later hands add nothing.
            zone.PokerController.OnRecIMsg += msg =>
            {
                var readable = (IMsgReadable)msg;
                if (readable.MsgID == PokerMsg.TableHandStart)
                {
                    handStart = DateTime.Now;
                }

                if (handStart != DateTime.MinValue && !recorded)
                {
                    script.Add(new ReplayAction(string.Empty, (uint)(DateTime.Now - handStart).TotalMilliseconds, (int)readable.MsgID, readable.CopyParams(0, readable.ParamCount)));
                    if (readable.MsgID == PokerMsg.TableHandEnd)
                    {
                        script.End();
                        recorded = true;
                    }
                }
            };
            var handEnds = new BlockingCollection<string>();
            // Hand ends are queued with their hand ids, to compare against the id read before
            // folding.
            zone.ReceivedTableHandEnd += (s, e) => handEnds.Add(e.HandId);

            // The six seats are at places 0, 1, 3, 5, 6 and 8 (the house's, the last).
            zone.RequestSeat(3);
            // A reserved seat shows up as ActiveBuyIn, which carries the table's minimum buy-in.
            Wait.For(() => zone.TableState.ActiveBuyIn != null, "no seat reserved", 30);
            Assert.Equal(m_Table.MinBuyIn, zone.TableState.ActiveBuyIn.Value.MinBuyIn);
            zone.ExecuteGameCommand(new Poker_BuyInCmd(50m));

            Wait.For(() => zone.IsValidAction(PokerPlayerActions.Fold), "no turn dealt", 30);
            PokerPlayer me = zone.FindPlayerAtSeat(3);
            Assert.True(me.IsMe);
            // After the deal the player holds 49.5 of the 50 bought in, and the pot holds 1.5, so
            // 0.5 of the pot is this player's.
            Assert.Equal(49.5m, me.Money.Amount);
            // Two cards face up (the rest of the five places stay face down); the house's are backs.
            Assert.Equal(2, Enumerable.Range(0, me.Cards.Count).Count(i => me.Cards[i].IsFaceUp));
            Assert.Equal(1.5m, zone.TableState.TotalPot.Amount);
            // The house's cards are dealt, but none of them is face up to this client.
            Assert.False(zone.FindPlayerAtSeat(8).Cards.ContainsFaceUpCard);
            string handId = zone.TableState.CurrentHandID;

            // Folding ends the hand. The house takes the pot, so place 8 reaches 1000.5, this
            // player keeps 49.5 and the pot goes back to 0.
            zone.ActionFold();
            string ended;
            Assert.True(handEnds.TryTake(out ended, 15000), "hand did not end");
            Assert.Equal(handId, ended);
            Wait.For(() => zone.FindPlayerAtSeat(8).Money.Amount == 1000.5m, "the house did not take the pot", 30);
            Assert.Equal(PokerPlayerActions.Fold, me.LastAction);
            Assert.Equal(49.5m, me.Money.Amount);
            Assert.Equal(0m, zone.TableState.TotalPot.Amount);
            // The Stats tab counts the dealt hand, and no flop: the hand ended before the dealer's flop.
            Assert.Equal(1, zone.GameStats[PokerGameStatsType.HandsDealt]);
            Assert.Equal(0, zone.GameStats[PokerGameStatsType.SawFlopTotal]);

            // The hand history file has the hand.
            string folder = FileFolderUtil.GetDefaultHandHistoryDirectory();
            Wait.For(
                () => Directory.GetFiles(folder).Any(f => File.GetLastWriteTime(f) >= started && File.ReadAllText(f).Contains(handId)),
                "hand history has no hand " + handId,
                30);

            // The recorded hand, played back at a replay table, ends in the same seats and pot.
            Wait.For(() => recorded, "the hand was not recorded", 30);
            // As a header the lobby lists, the replay gets its place in the object tree.
            var replayHeader = new ReplayPokerGameHeader(script);
            // A fake transaction is enough to give the header and its default zone ids under
            // /Replays. The zone's InitORM names the header as its parent.
            var tx = new TORRILOR.Model.ORM.FakeORMTransaction();
            replayHeader.InitORM("/Replays/" + handId, null, tx);
            replayHeader.DefaultZone.InitORM("/Replays/" + handId + "/Table", replayHeader, tx);
            // The replay is opened through the game manager directly, not through the lobby, and
            // must give a ReplayPokerTableZone.
            IGameView replayView = ServiceLocator.Get<GameManager>().Open(replayHeader);
            var replay = Assert.IsType<ReplayPokerTableZone>(replayView.Zone);
            // Place 8 reaching 1000.5 marks the end of the replayed hand. After that, each of the
            // ten places must show the same name, money and state as the live table.
            Wait.For(() => replay.FindPlayerAtSeat(8).Money.Amount == 1000.5m, "replay did not reach the hand's end", 30);
            foreach (int seat in Enumerable.Range(0, 10))
            {
                Assert.Equal(zone.FindPlayerAtSeat(seat).PlayerName, replay.FindPlayerAtSeat(seat).PlayerName);
                Assert.Equal(zone.FindPlayerAtSeat(seat).Money.Amount, replay.FindPlayerAtSeat(seat).Money.Amount);
                Assert.Equal(zone.FindPlayerAtSeat(seat).State, replay.FindPlayerAtSeat(seat).State);
            }

            Assert.Equal(0m, replay.TableState.TotalPot.Amount);
        }

        [Fact]
        public void RingTableOfTheShippedLobbyDataOpensAndItsTableConnectsWithItsSeatsAtTheirPlaces()
        {
            // The stand-ins as GameServer.exe starts them: the table part serves lobby.txt's ring tables.
            string data = Path.Combine(s_Folder, "lobby.txt");
            using (var tables = new TableStandIn(0, data))
            using (var lobbyServer = new LobbyStandIn(0, Path.Combine(s_Folder, "accounts.txt"), data, tables.Port))
            {
                LogIn(new[] { new HostAndPort("127.0.0.1", lobbyServer.Port) });
                // 102 is the id of one of lobby.txt's ring tables.
                var bravo = (RingGameHeader)m_Lobby.Find("102", typeof(RingGameHeader));

                var zone = Assert.IsType<RingGameTableZone>(m_Lobby.Open(bravo).Zone);
                Wait.For(() => zone.PokerController.IsTableConnected, "table not connected", 30);

                // The table has the buy-ins of its line, not fixed ones.
                Assert.Equal(bravo.MinBuyIn, zone.MinBuyIn);
                Assert.Equal(bravo.MaxBuyIn, zone.MaxBuyIn);

                // Its six seats are at the first six places of its row (the house at the last), the
                // other four places are unavailable.
                int[] row = PokerGameOptions.SeatMappings[zone.MaxSeats];
                Assert.Equal(6, zone.MaxSeats);
                Wait.For(() => zone.PlayersList.Count(p => p.State == PokerSeatState.Unavailable) == 4, "the places without a seat are not unavailable", 30);
                Assert.Equal(row.Take(6).OrderBy(p => p), zone.PlayersList.Where(p => p.State != PokerSeatState.Unavailable).Select(p => p.SeatNo));
                Assert.Equal("House", zone.FindPlayerAtSeat(row[5]).PlayerName);
                ServiceLocator.Get<GameManager>().CloseAllGames();
                m_Lobby.Disconnect();
            }
        }

        [Fact]
        public void WaitListJoinAtATableWithAFreeSeatOffersTheSeat()
        {
            LogIn(m_App.LobbyHostList);
            var header = (RingGameHeader)m_Lobby.Find(TABLE_ID.ToString(), typeof(RingGameHeader));
            var offers = new BlockingCollection<OfferedSeatRecord>();
            // Offers arrive through the reservation manager's SeatOffered event and are queued for
            // the wait below.
            ServiceLocator.Get<SeatReservationManager>().SeatOffered += offer => offers.Add(offer);

            // As the wait-list dialog joins one table: the game and its table's zone.
            ServiceLocator.Get<WaitListManager>().Add(header, header.DefaultZone, new RingGameWaitListParams { Title = header.Title });

            OfferedSeatRecord offered;
            Assert.True(offers.TryTake(out offered, 30000), "no seat offered");
            Assert.Equal(header.DefaultZone, offered.Header);
            // The offer is for seat 0 at the table's minimum buy-in.
            Assert.Equal(0, offered.BuyIn.SeatNo);
            Assert.Equal(m_Table.MinBuyIn, offered.BuyIn.MinBuyIn);
        }

        [Fact]
        public void EachSeatMappingsRowCoversTheTenPlacesOnceWithTheTablesSeatsFirst()
        {
            // Range(2, 9) covers table sizes 2 to 10. Each row must hold places 0 to 9 exactly
            // once, with its first entries at i * 10 / size. For 6 seats that gives 0, 1, 3, 5, 6,
            // 8, the places used in the tests above.
            foreach (int size in Enumerable.Range(2, 9))
            {
                int[] row = PokerGameOptions.SeatMappings[size];
                Assert.Equal(Enumerable.Range(0, 10), row.OrderBy(p => p));
                Assert.Equal(Enumerable.Range(0, size).Select(i => i * 10 / size), row.Take(size));
            }
        }

        /// <summary>
        /// Logs alice in at the lobby on <paramref name="hosts"/> and lists its ring tables.
        /// </summary>
        private void LogIn(HostAndPort[] hosts)
        {
            Wait.ForLogin(m_Lobby, hosts, "alice", "alice-pass");
            // RefreshGamesAndWait with a basic ring game filter fills the lobby's list, which Find
            // then reads.
            Assert.True(m_Lobby.RefreshGamesAndWait(new BasicRinggameFilter()), "no games");
        }

        /// <summary>
        /// Logs alice in and opens the stand-in's table from the lobby's list, connected.
        /// </summary>
        private RingGameTableZone OpenTable()
        {
            LogIn(m_App.LobbyHostList);
            // The same opening steps as the first test, for tests that need only a connected
            // table.
            var zone = (RingGameTableZone)m_Lobby.Open((RingGameHeader)m_Lobby.Find(TABLE_ID.ToString(), typeof(RingGameHeader))).Zone;
            Wait.For(() => zone.PokerController.IsTableConnected, "table not connected", 30);
            return zone;
        }

        [Fact]
        public void DeniedSeatRaisesATableErrorTheViewCanRead()
        {
            RingGameTableZone zone = OpenTable();
            var errors = new BlockingCollection<PokerTableErrorArgs>();
            zone.ReceivedTableError += (s, e) => errors.Add(e);

            // The house sits at the last seat (place 8), so the stand-in denies it.
            zone.RequestSeat(8);
            PokerTableErrorArgs denied;
            Assert.True(errors.TryTake(out denied, 15000), "the seat was not denied");
            Assert.Equal(TableErrorCode.SeatDenied, denied.ErrorCode);
            // The table view reads the reason from Parameters[1] whenever there are parameters.
            Assert.Null(denied.Parameters);
        }

        [Fact]
        public void PlayedHandIsStoredAsAStatisticsSessionWhenTheTableCloses()
        {
            // Statistics go to a unique temp file set on the static SessionsFile. The finally
            // block deletes the file and resets the property so later tests do not write to it.
            PlayerStats.SessionsFile = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N") + "-sessions.dat");
            try
            {
                RingGameTableZone zone = OpenTable();
                var handEnded = new ManualResetEventSlim();
                zone.ReceivedTableHandEnd += (s, e) => handEnded.Set();
                zone.RequestSeat(3);
                Wait.For(() => zone.TableState.ActiveBuyIn != null, "no seat reserved", 30);
                zone.ExecuteGameCommand(new Poker_BuyInCmd(50m));
                Wait.For(() => zone.IsValidAction(PokerPlayerActions.Fold), "no turn dealt", 30);
                PokerPlayer me = zone.FindPlayerAtSeat(3);
                // The ranks of the first two cards are kept, to compare with the stored hand's
                // hole cards.
                var ranks = new[] { me.Cards[0].Rank, me.Cards[1].Rank };

                zone.ActionFold();
                Assert.True(handEnded.Wait(15000), "hand did not end");
                // The session is expected in the file only after the table closes, so the wait
                // below comes after closing.
                ServiceLocator.Get<GameManager>().CloseAllGames();

                // ReadSessions may give null while the file is missing, and ?. keeps the wait
                // polling until a session appears.
                Wait.For(() => PlayerStats.ReadSessions(PlayerStats.SessionsFile)?.Count > 0, "no session stored", 30);
                PlayerSession session = Assert.Single(PlayerStats.ReadSessions(PlayerStats.SessionsFile));
                Assert.Equal(ranks, Assert.Single(session.PlayerHandList).HoleCard.Take(2).ToArray());
            }
            finally
            {
                File.Delete(PlayerStats.SessionsFile);
                PlayerStats.SessionsFile = null;
            }
        }

        /// <summary>
        /// Stands for the UI thread's dispatcher: one thread that runs what is posted in order.
        /// </summary>
        private sealed class UIThread : SynchronizationContext, IDisposable
        {
            /// <summary>
            /// Work queued by Post and run in order by the one thread. CompleteAdding in Dispose
            /// ends the loop.
            /// </summary>
            private readonly BlockingCollection<System.Action> m_Work = new BlockingCollection<System.Action>();
            private readonly Thread m_Thread;

            public UIThread()
            {
                // The thread makes this context current on itself, so work it runs that posts back
                // through SynchronizationContext.Current lands in the same queue. As a background
                // thread it does not keep the process alive.
                m_Thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (System.Action work in m_Work.GetConsumingEnumerable())
                    {
                        // A failing item is logged and the loop carries on, so one error does not
                        // stop later UI work.
                        try
                        {
                            work();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("UI work failed: " + e);
                        }
                    }
                }) { IsBackground = true, Name = "Test UI" };
                m_Thread.Start();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // After Dispose, new posts are dropped, because BlockingCollection.Add throws once
                // adding is complete.
                if (!m_Work.IsAddingCompleted)
                {
                    m_Work.Add(() => d(state));
                }
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // On the UI thread itself, Send runs the callback directly. Queuing it there would
                // wait on work that cannot run until the current item ends.
                if (Thread.CurrentThread == m_Thread)
                {
                    d(state);
                    return;
                }

                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    // From any other thread, the callback is queued and the caller blocks until it
                    // has run. An exception is carried back and rethrown wrapped in
                    // TargetInvocationException.
                    Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                    done.Wait();
                    if (error != null)
                    {
                        throw new System.Reflection.TargetInvocationException(error);
                    }
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                // The same instance is returned because there is only one queue and one thread to
                // post to.
                return this;
            }

            public void Dispose()
            {
                // Lets the loop finish the queued work and end. The thread is not joined.
                m_Work.CompleteAdding();
            }
        }

        /// <summary>
        /// Stands for the WPF table window: a view that shows nothing.
        /// </summary>
        private sealed class TestView : IGameView
        {
            public TestView(Zone zone)
            {
                Zone = zone;
            }

            /// <summary>
            /// Only this event keeps its handlers, and CloseGameView raises it. The other two
            /// events drop any handler added.
            /// </summary>
            public event EventHandler<EventArgs> GameViewClosedEvent;

            public event EventHandler<EventArgs> ActionRequiredChanged { add { } remove { } }

            public event EventHandler<EventArgs> GameViewStateChanged { add { } remove { } }

            public GameBase Game => Zone.Game;

            public Zone Zone { get; set; }

            public GameViewContainer ViewContainer { get; private set; }

            public GameViewState GameViewState => default(GameViewState);

            /// <summary>
            /// Session state comes from the zone's game controller, so it follows the table's real
            /// connection.
            /// </summary>
            public SessionStateInfo SessionState => Zone.GameController.SessionState;

            public GameViewSize ViewSize { get; set; }

            public bool ActionRequired => false;

            public bool IsPrimaryView => true;

            public ThemeContext ThemeContext => null;

            public object Control => null;

            public MenuMode MenuMode => MenuMode.None;

            public GameViewResizeMode ResizeMode => default(GameViewResizeMode);

            public bool CanResize => false;

            public double MinWidth => 0;

            public double MinHeight => 0;

            public T GetService<T>() where T : class => null;

            public void RefreshThemeBinding(ThemeContext oldValue, ThemeContext newValue)
            {
            }

            public bool CanCloseGameView() => true;

            public void SetViewContainer(GameViewContainer container)
            {
                ViewContainer = container;
            }

            public void BringToTop()
            {
            }

            public void CloseGameView()
            {
                GameViewClosedEvent?.Invoke(this, EventArgs.Empty);
            }

            public void ShowGameView()
            {
            }

            /// <summary>
            /// Closing always succeeds and raises GameViewClosedEvent through CloseGameView.
            /// </summary>
            public bool TryCloseGameView()
            {
                CloseGameView();
                return true;
            }
        }
    }
}
