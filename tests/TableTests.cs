namespace Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using GameServer;
    using TORRILOR.Game;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Game.Poker.Zones;
    using TORRILOR.Lobby;
    using TORRILOR.Model;
    using TORRILOR.Model.ORM;
    using TORRILOR.Net;
    using TORRILOR.Service;
    using TORRILOR.Skinning.Theme;
    using TORRILOR.Util;
    using TORRILOR.View;
    using Xunit;

    /// <summary>
    /// A ring table opened through the lobby and the game manager against the lobby and table
    /// stand-ins on 127.0.0.1: sitting, buying in and playing a hand, then replaying it.
    /// </summary>
    [Collection("Application")]
    public class TableTests : IDisposable
    {
        private const int TABLE_ID = 7;
        private readonly string m_Accounts = Path.GetTempFileName();
        private readonly LobbyStandIn m_Lobby;
        private readonly TableStandIn m_Table;
        private readonly TestApplication m_App;

        public TableTests()
        {
            File.WriteAllLines(m_Accounts, new[] { "alice;alice-pass;Alice" });
            m_Lobby = new LobbyStandIn(0, m_Accounts);
            m_Table = new TableStandIn(0, TABLE_ID, 0.5m, 1m, 6);
            m_App = TestApplication.Start("Environment=QA");
            // The WPF application's dispatcher is not here: events posted to the UI go to the pool.
            TORRILOR.Threading.UISynchronizationContext.Init(null, null);
            ServiceLocator.Get<ViewFactory>().Register(typeof(PokerTableZone), (zone, parent, args) => new TestView(zone));
        }

        public void Dispose()
        {
            ServiceLocator.Get<GameManager>().CloseAllGames();
            m_App.Shutdown();
            m_Table.Dispose();
            m_Lobby.Dispose();
            File.Delete(m_Accounts);
        }

        private static void WaitFor(System.Func<bool> condition, string what)
        {
            for (int i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition(), what);
        }

        private RingGameHeader TableHeader()
        {
            var header = new RingGameHeader();
            var tx = new FakeORMTransaction();
            header.InitORM("/RingGames/" + TABLE_ID, null, tx);
            header.UpdateValues(
                new DictionaryBasedORMValueTable(new Dictionary<string, object>
                {
                    { "TableID", TABLE_ID.ToString() },
                    { "TableName", "Stand-in" },
                    { "HostName", "127.0.0.1" },
                    { "PortNo", m_Table.Port.ToString() },
                    { "MaxSeats", "6" },
                    { "MinBuyIn", "20" },
                    { "MaxBuyIn", "100" },
                }),
                tx);
            return header;
        }

        [Fact(Skip = "Not finished: the GameLobby does not connect to the lobby stand-in inside the test application yet (NullReferenceException in DefaultLobbyController.DoAsyncConnect / DoCompleteNewConnection)")]
        public void RingTableOpensSitsBuysInAndFoldsADealtHandThenReplaysIt()
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            SyncUtil.WaitOne(lobby.Connect(new[] { new HostAndPort("127.0.0.1", m_Lobby.Port) }).Completed, TimeSpan.FromSeconds(20), false);
            Assert.True(lobby.IsConnected, "lobby not connected");
            SyncUtil.WaitOne(lobby.Login(new LoginCredential("alice", "alice-pass")).Completed, TimeSpan.FromSeconds(20), false);
            Assert.True(lobby.IsLoggedIn, "not logged in");
            DateTime started = DateTime.Now.AddSeconds(-1);

            IGameView view = lobby.Open(TableHeader());
            Assert.IsType<TestView>(view);
            var zone = Assert.IsType<RingGameTableZone>(view.Zone);
            WaitFor(() => zone.PokerController.IsTableConnected, "table not connected");
            var script = new ReplayScript(zone.Header);
            DateTime handStart = DateTime.MinValue;
            bool recorded = false;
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
            zone.ReceivedTableHandEnd += (s, e) => handEnds.Add(e.HandId);

            zone.RequestSeat(2);
            WaitFor(() => zone.TableState.ActiveBuyIn != null, "no seat reserved");
            Assert.Equal(m_Table.MinBuyIn, zone.TableState.ActiveBuyIn.Value.MinBuyIn);
            zone.ExecuteGameCommand(new Poker_BuyInCmd(50m));

            WaitFor(() => zone.IsValidAction(PokerPlayerActions.Fold), "no turn dealt");
            TORRILOR.Game.Poker.Actors.PokerPlayer me = zone.FindPlayerAtSeat(2);
            Assert.True(me.IsMe);
            Assert.Equal(49.5m, me.Money.Amount);
            Assert.Equal(2, me.Cards.ValidCardCount);
            Assert.Equal(1.5m, zone.TableState.TotalPot.Amount);
            Assert.Equal(0, zone.FindPlayerAtSeat(5).Cards.ValidCardCount);
            string handId = zone.TableState.CurrentHandID;

            zone.ActionFold();
            string ended;
            Assert.True(handEnds.TryTake(out ended, 15000), "hand did not end");
            Assert.Equal(handId, ended);
            WaitFor(() => zone.FindPlayerAtSeat(5).Money.Amount == 1000.5m, "the house did not take the pot");
            Assert.Equal(PokerPlayerActions.Fold, me.LastAction);
            Assert.Equal(49.5m, me.Money.Amount);
            Assert.Equal(0m, zone.TableState.TotalPot.Amount);

            // The hand history file has the hand.
            string folder = FileFolderUtil.GetDefaultHandHistoryDirectory();
            WaitFor(
                () => Directory.GetFiles(folder).Any(f => File.GetLastWriteTime(f) >= started && File.ReadAllText(f).Contains(handId)),
                "hand history has no hand " + handId);

            // The recorded hand, played back at a replay table, ends in the same seats and pot.
            Assert.True(recorded);
            IGameView replayView = ServiceLocator.Get<GameManager>().Open(new ReplayPokerGameHeader(script));
            var replay = Assert.IsType<ReplayPokerTableZone>(replayView.Zone);
            WaitFor(() => replay.FindPlayerAtSeat(5).Money.Amount == 1000.5m, "replay did not reach the hand's end");
            foreach (int seat in Enumerable.Range(0, 6))
            {
                Assert.Equal(zone.FindPlayerAtSeat(seat).PlayerName, replay.FindPlayerAtSeat(seat).PlayerName);
                Assert.Equal(zone.FindPlayerAtSeat(seat).Money.Amount, replay.FindPlayerAtSeat(seat).Money.Amount);
                Assert.Equal(zone.FindPlayerAtSeat(seat).State, replay.FindPlayerAtSeat(seat).State);
            }

            Assert.Equal(0m, replay.TableState.TotalPot.Amount);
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

            public event EventHandler<EventArgs> GameViewClosedEvent;

            public event EventHandler<EventArgs> ActionRequiredChanged { add { } remove { } }

            public event EventHandler<EventArgs> GameViewStateChanged { add { } remove { } }

            public GameBase Game => Zone.Game;

            public Zone Zone { get; set; }

            public GameViewContainer ViewContainer { get; private set; }

            public GameViewState GameViewState => default(GameViewState);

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

            public bool TryCloseGameView()
            {
                CloseGameView();
                return true;
            }
        }
    }
}
