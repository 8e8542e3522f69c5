// Stand-in for the game's lobby server: a TCP server on 127.0.0.1 only that speaks the client's
// message format through TORRILOR's own PokerNetConnection (hand-shake, cipher, framing, Ping/Pong).
// It answers one LobbyRequest at a time per connection: the start-up requests the lobby controller
// sends after connecting, and LoginUser against the accounts file ("login;password;nickname" lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORRILOR.Net;
using TORRILOR.Net.Impl;

namespace GameServer
{
    /// <summary>
    /// The lobby server stand-in.
    /// </summary>
    public class LobbyStandIn : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly Dictionary<string, string[]> m_Accounts = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly List<PokerNetConnection> m_Clients = new List<PokerNetConnection>();
        private readonly HashSet<PokerNetConnection> m_LoggedIn = new HashSet<PokerNetConnection>();

        /// <summary>
        /// Reads the accounts and starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port).
        /// </summary>
        public LobbyStandIn(int port, string accountsFile)
        {
            foreach (string line in File.ReadAllLines(accountsFile))
            {
                string[] fields = line.Trim().Split(';');
                if (fields.Length >= 3 && !fields[0].StartsWith("#", StringComparison.Ordinal))
                {
                    m_Accounts[fields[0]] = fields;
                }
            }

            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>Gets the port it listens on.</summary>
        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        /// <summary>Raised with a line about each request served.</summary>
        public event Action<string> Served;

        /// <summary>Closes every client connection, as a server going down does.</summary>
        public void DropClients()
        {
            foreach (PokerNetConnection client in Clients())
            {
                client.Close("server dropped the connection");
            }
        }

        /// <summary>Stops listening and closes the connections.</summary>
        public void Dispose()
        {
            m_Listener.Stop();
            DropClients();
        }

        private PokerNetConnection[] Clients()
        {
            lock (m_Clients)
            {
                return m_Clients.ToArray();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = new PokerNetConnection(m_Listener.AcceptSocket());
                    client.OnReceive += OnReceive;
                    client.OnDisconnect += (c, reason) => Forget((PokerNetConnection)c);
                    lock (m_Clients)
                    {
                        m_Clients.Add(client);
                    }

                    ThreadPool.QueueUserWorkItem(_ => Start(client));
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        private void Start(PokerNetConnection client)
        {
            try
            {
                client.Connect();
            }
            catch (Exception e)
            {
                Served?.Invoke("hand-shake failed: " + e.Message);
                Forget(client);
                client.Dispose();
            }
        }

        private void Forget(PokerNetConnection client)
        {
            lock (m_Clients)
            {
                m_Clients.Remove(client);
                m_LoggedIn.Remove(client);
            }
        }

        private void OnReceive(IConnection connection, IEnumerable<IMsgReadable> msgs)
        {
            var client = (PokerNetConnection)connection;
            foreach (IMsgReadable msg in msgs)
            {
                switch (msg.MsgID)
                {
                    case PokerMsg.LobbyRequest:
                        Answer(client, msg);
                        break;
                    case PokerMsg.LobbyDisconnect:
                        client.Close("client left");
                        break;
                }
            }
        }

        /// <summary>
        /// A request is (request id, request type, arguments...). The answer repeats the id first.
        /// </summary>
        private void Answer(PokerNetConnection client, IMsgReadable request)
        {
            if (request.ParamCount < 2)
            {
                return;
            }

            string reqId = request[0].ToString(string.Empty);
            string type = request[1].ToString(string.Empty);
            string[] args = new string[request.ParamCount - 2];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = request[i + 2].ToString(string.Empty);
            }

            Served?.Invoke(type);
            switch (type)
            {
                case "SetSiteSkinID":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId);
                    break;
                case "GetServerTime":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    break;
                case "GetLobbyStats":
                    int players;
                    lock (m_Clients)
                    {
                        players = m_LoggedIn.Count;
                    }

                    Reply(client, PokerMsg.LobbyResponseLast, reqId, players.ToString(CultureInfo.InvariantCulture), "0");
                    break;
                case "GetIPLocationCountry":
                    // A loopback address has no country.
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, "0");
                    break;
                case "GetSupportedCurrencies":
                    // One row per currency (code, symbol, rate, decimals, rounding), then the end.
                    Reply(client, PokerMsg.LobbyResponseMore, reqId, "USD", "$", "1", "2", "RoundUpToNearest");
                    Reply(client, PokerMsg.LobbyResponseMore, reqId, "EUR", "EUR", "0.92", "2", "RoundUpToNearest");
                    Reply(client, PokerMsg.LobbyResponseLast, reqId);
                    break;
                case "GetSupportedFeaturesForSite":
                    // No feature of the site is switched on.
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, "None");
                    break;
                case "LoginUser":
                    string[] account;
                    if (args.Length < 2 || !m_Accounts.TryGetValue(args[0], out account) || account[1] != args[1])
                    {
                        Reply(client, PokerMsg.LobbyError, reqId, "ErrLoginFailed", "Wrong user name or password");
                        break;
                    }

                    lock (m_Clients)
                    {
                        m_LoggedIn.Add(client);
                    }

                    Reply(
                        client,
                        PokerMsg.LobbyResponseLast,
                        reqId,
                        Guid.NewGuid().ToString("N"),
                        account[2],
                        Guid.NewGuid().ToString("N"),
                        account.Length > 3 ? account[3] : Guid.NewGuid().ToString(),
                        DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    break;
                default:
                    Reply(client, PokerMsg.LobbyError, reqId, "ErrInvalidRequest", type + " is not served by the stand-in");
                    break;
            }
        }

        private static void Reply(PokerNetConnection client, PokerMsg id, params string[] parameters)
        {
            IMsgWriteable msg = client.CreateMsg(id, SessionID.Empty);
            msg.AddParams(parameters);
            client.Send(msg);
        }
    }
}
