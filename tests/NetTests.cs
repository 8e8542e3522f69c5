namespace Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using GameServer;
    using TORRILOR.Net;
    using TORRILOR.Net.Impl;
    using Xunit;

    /// <summary>
    /// The client's sessions (001 Net) against the lobby stand-in on 127.0.0.1.
    /// </summary>
    public class NetTests : IDisposable
    {
        private readonly string m_Accounts = Path.GetTempFileName();
        private readonly SessionManager m_Manager = new SessionManager();
        private readonly LobbyStandIn m_Lobby;

        public NetTests()
        {
            // The login test sends the first two fields of this line as its credentials.
            File.WriteAllLines(m_Accounts, new[] { "alice;alice-pass;Alice" });
            // Port 0 lets the system pick a free port, and the Lobby property reads the chosen
            // port back from m_Lobby.Port.
            m_Lobby = new LobbyStandIn(0, m_Accounts);
            m_Manager.Initialize();
        }

        public void Dispose()
        {
            m_Manager.Dispose();
            m_Lobby.Dispose();
            File.Delete(m_Accounts);
        }

        private HostAndPort Lobby => new HostAndPort("127.0.0.1", m_Lobby.Port);

        [Fact]
        public void SessionSendsALobbyRequestAndReceivesTheAnswer()
        {
            Session session = m_Manager.FindFirst(new Owner(), true, "test");
            var received = new BlockingCollection<IMsgReadable>();
            // Every received message goes into a blocking collection, so the test thread can wait
            // for the answer with a timeout.
            session.OnReceive += (s, msgs) => { foreach (var m in msgs) received.Add(m); };

            session.Connect(new[] { Lobby }, false);
            // This assertion relies on Connect having finished connecting before it returns.
            Assert.Equal(SessionStateValue.Connected, session.State.State);

            // The lobby request carries the command name LoginUser and the credentials from the
            // account file.
            session.Send(PokerMsg.LobbyRequest, "#1", "LoginUser", "alice", "alice-pass");
            IMsgReadable answer;
            Assert.True(received.TryTake(out answer, 10000), "no answer");

            // Once the server's id is the session's, the messages carry it.
            m_Manager.UpdateSessionID(session, new SessionID(answer[1].ToString(string.Empty)));
            Assert.False(session.IsAnonymous);
            Assert.Same(session, m_Manager.Find(session.ID));
            Assert.Equal(session.ID.ToString(), session.CreateMsg(PokerMsg.LobbyRequest).SessionID);
        }

        [Fact]
        public void DroppedConnectionReconnectsWhenAutoReconnectIsOn()
        {
            Session session = m_Manager.FindFirst(new Owner(), true, "test");
            var states = new ConcurrentQueue<SessionStateValue>();
            int disconnects = 0;
            // Every state change is queued, so the whole sequence can be compared after the
            // reconnect.
            session.OnStateChanged += (o, s) => states.Enqueue(s.State.State);
            session.OnDisconnect += (o, s) => Interlocked.Increment(ref disconnects);
            session.Connect(new[] { Lobby }, true);

            m_Lobby.DropClients();

            Wait.For(() => states.Contains(SessionStateValue.Reconnecting), "the session did not start reconnecting", 10);
            // Four states are expected in all: Connecting and Connected from the first connect,
            // then Reconnecting and Connected again. The disconnect event fires once, for the
            // drop.
            Wait.For(() => states.Count == 4, "the session did not reconnect", 10);
            Assert.True(session.IsConnected);
            Assert.Equal(
                new[] { SessionStateValue.Connecting, SessionStateValue.Connected, SessionStateValue.Reconnecting, SessionStateValue.Connected },
                states.ToArray());
            Assert.Equal(1, disconnects);
            Assert.Equal(SessionStateValue.Reconnecting, session.State.PreviousState);
        }

        [Fact]
        public void DroppedConnectionPausesWhenTheServerStaysAway()
        {
            Session session = m_Manager.FindFirst(new Owner(), true, "test");
            session.Connect(new[] { Lobby }, true);

            m_Lobby.Dispose();

            Wait.For(() => session.State.State == SessionStateValue.Reconnecting, "the session did not start reconnecting", 10);
            // The sleep gives the reconnect attempts time to run out before the paused state is
            // expected. A paused session refuses Send with a SessionException.
            Thread.Sleep(8000);
            Wait.For(() => session.State.State == SessionStateValue.ReconnectingPaused, "the session did not pause", 10);
            Assert.Throws<SessionException>(() => session.Send(PokerMsg.LobbyRequest, "#2", "GetServerTime"));
        }

        [Fact]
        public void ClosedConnectionStaysDisconnected()
        {
            Session session = m_Manager.FindFirst(new Owner(), true, "test");
            session.Connect(new[] { Lobby }, true);

            // CloseConnection is a deliberate close, so the session is expected to stay
            // Disconnected even with auto reconnect on. The sleep leaves time for any reconnect
            // that would otherwise start.
            session.CloseConnection("test");

            Thread.Sleep(1500);
            Assert.False(session.IsConnected);
            Assert.Equal(SessionStateValue.Disconnected, session.State.State);
            Assert.Equal(SessionStateValue.Connected, session.State.PreviousState);
        }

        [Fact]
        public void TypedParametersCrossTheCipherUnchanged()
        {
            // A bare listener on a free loopback port stands in for the server, so the client's
            // messages are read back by a PokerNetConnection over the accepted socket.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new BlockingCollection<IMsgReadable>();
            // The server side is set up on a pool thread because AcceptSocket blocks until the
            // session below connects.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                var server = new PokerNetConnection(listener.AcceptSocket());
                server.OnReceive += (c, msgs) => { foreach (var m in msgs) received.Add(m); };
                server.Connect();
            });

            Session session = m_Manager.FindFirst(new Owner(), true, "test");
            session.Connect(new[] { new HostAndPort("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port) }, false);
            // Two identical messages are sent, so the second must also decode correctly after the
            // first has gone through the connection.
            for (int i = 0; i < 2; i++)
            {
                IMsgWriteable msg = session.CreateMsg(PokerMsg.PlayerBet);
                // The parameters cover one of each kind: a negative int, a uint above
                // int.MaxValue, a long beyond 32 bits, a decimal with a fraction, false, an empty
                // string, and key-value pairs with a byte key and with a string key.
                msg.AddParam(-40000);
                msg.AddParam(3000000000u);
                msg.AddParam(1L << 40);
                msg.AddParam(12.5m);
                msg.AddParam(false);
                msg.AddParam(string.Empty);
                msg.AddKeyValueParam(7, "seven");
                msg.AddKeyValueParam("name", 1);
                session.Send(msg);
            }

            // Stopping the listener closes only the listening socket. The connection already
            // accepted keeps delivering messages.
            listener.Stop();
            foreach (int i in Enumerable.Range(0, 2))
            {
                IMsgReadable msg;
                Assert.True(received.TryTake(out msg, 10000), "message " + i + " did not arrive");
                Assert.Equal(-40000, msg[0].ToInt(0));
                Assert.Equal(3000000000u, msg[1].ToUInt(0));
                // The long, 1L << 40, which is 1099511627776, is compared through its string form.
                Assert.Equal((1L << 40).ToString(), msg[2].ToString(string.Empty));
                Assert.Equal(12.5m, msg[3].ToDecimal(0));
                Assert.False(msg[4].ToBool(true));
                // An empty string parameter reads back as the fallback passed to ToString.
                Assert.Equal("x", msg[5].ToString("x"));
                byte key;
                IMsgParameter value;
                msg[6].ToKeyValue(out key, out value);
                Assert.Equal(7, key);
                Assert.Equal("seven", value.ToString(string.Empty));
                string name, text;
                // The pair that was added with the value 1 reads back with the text "1".
                msg[7].ToKeyValue_String(out name, out text);
                Assert.Equal("name", name);
                Assert.Equal("1", text);
            }
        }

        [Fact]
        public void TypedParametersCrossUnchangedUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Setting the default culture as well covers pool threads, such as the one running
                // the server side, where 12.5 would format as 12,5.
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                TypedParametersCrossTheCipherUnchanged();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                // Null makes threads without a culture of their own follow the system culture
                // again.
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        [Fact]
        public void HostAndPortReadsServiceUrls()
        {
            Assert.Equal(new HostAndPort("lobby.example", 2020), HostAndPort.Parse(" tcp://lobby.example:2020/ "));
            Assert.Throws<FormatException>(() => HostAndPort.Parse("lobby.example"));
            Assert.Throws<FormatException>(() => HostAndPort.Parse("lobby.example:70000"));
        }

        /// <summary>
        /// A minimal owner that does not allow multiple sessions and owns none, which is all
        /// FindFirst needs here.
        /// </summary>
        private sealed class Owner : ISessionOwner
        {
            public bool AllowMultiple => false;

            public IEnumerable<Session> OwnershipList => Enumerable.Empty<Session>();

            public void Send_OriginIP()
            {
            }
        }
    }
}
