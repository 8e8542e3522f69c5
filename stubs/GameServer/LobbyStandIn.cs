// Stand-in for the game's lobby server: a TCP server on 127.0.0.1 only that speaks the client's
// message format through TORRILOR's own PokerNetConnection (hand-shake, cipher, framing, Ping/Pong).
// It answers one LobbyRequest at a time per connection: the start-up requests the lobby controller
// sends after connecting, LoginUser against the accounts file ("login;password;nickname" lines), the
// account requests that follow a login, the lobby tree queries (LobbyQuery/LobbyQueryDelta) from its
// data file (lobby.txt: balances and the ring tables and tournaments with their rounds, blinds and
// payouts), a tournament's players (the users registered), tournament registration and joining a table. Other messages from clients are handed to Received; Broadcast sends to clients.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
        private readonly Dictionary<string, string[]> m_Balances = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string[]> m_Nodes = new List<string[]>();
        private readonly Dictionary<string, string> m_Registrations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<PokerNetConnection, string> m_Logins = new Dictionary<PokerNetConnection, string>();
        private int m_SeqNo;

        /// <summary>
        /// Reads the accounts and starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port).
        /// </summary>
        public LobbyStandIn(int port, string accountsFile)
            : this(port, accountsFile, null)
        {
        }

        /// <summary>
        /// As above, with the lobby's data (balances, ring tables, tournaments) read from
        /// <paramref name="dataFile"/> (none when null); PortNo=@ there is its own port.
        /// </summary>
        public LobbyStandIn(int port, string accountsFile, string dataFile)
            : this(port, accountsFile, dataFile, 0)
        {
        }

        /// <summary>
        /// As above, with PortNo=@ of the ring tables (nodes under /RG/) the port of the table
        /// stand-in that serves them (<paramref name="tablePort"/>; its own port when 0).
        /// </summary>
        public LobbyStandIn(int port, string accountsFile, string dataFile, int tablePort)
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
            foreach (string[] fields in ReadLines(dataFile))
            {
                if (fields[0] == "balance" && fields.Length >= 4)
                {
                    m_Balances[fields[1]] = new[] { fields[2], fields[3] };
                }
                else if (fields[0] == "node" && fields.Length >= 3)
                {
                    for (int i = 3; i < fields.Length; i++)
                    {
                        fields[i] = fields[i] == "HostName=@" ? "HostName=127.0.0.1" : fields[i] == "PortNo=@" ? "PortNo=" + (tablePort != 0 && fields[1].StartsWith("/RG/", StringComparison.OrdinalIgnoreCase) ? tablePort : Port) : fields[i];
                    }

                    m_Nodes.Add(fields);
                }
            }

            ConnectionListener.Start(m_Listener, Accepted, Start);
        }

        /// <summary>Gets the port it listens on.</summary>
        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        /// <summary>
        /// The lines of a lobby data file (none when null), each split into its ';'-separated fields.
        /// </summary>
        internal static IEnumerable<string[]> ReadLines(string dataFile)
        {
            return (dataFile == null ? new string[0] : File.ReadAllLines(dataFile)).Select(line => line.Trim().Split(';'));
        }

        /// <summary>The value of a node line's Field=Value pair, or null.</summary>
        internal static string Field(string[] node, string key)
        {
            string pair = node.Skip(3).FirstOrDefault(f => f.StartsWith(key + "=", StringComparison.Ordinal));
            return pair?.Substring(key.Length + 1);
        }

        /// <summary>Raised with a line about each request served.</summary>
        public event Action<string> Served;

        /// <summary>Raised with each message from a client that is neither a request nor a query (Warden answers...).</summary>
        public event Action<IMsgReadable> Received;

        /// <summary>Sends a message (a WardenCommand...) to every connected client.</summary>
        public void Broadcast(PokerMsg id, params string[] parameters)
        {
            foreach (PokerNetConnection client in Clients())
            {
                Reply(client, id, parameters);
            }
        }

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

        private void Accepted(PokerNetConnection client)
        {
            client.OnReceive += OnReceive;
            client.OnDisconnect += (c, reason) => Forget((PokerNetConnection)c);
            lock (m_Clients)
            {
                m_Clients.Add(client);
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
                m_Logins.Remove(client);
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
                    case PokerMsg.LobbyQuery:
                    case PokerMsg.LobbyQueryDelta:
                        AnswerQuery(client, msg);
                        break;
                    case PokerMsg.LobbyDisconnect:
                        client.Close("client left");
                        break;
                    default:
                        Received?.Invoke(msg);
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
                        m_Logins[client] = account[0];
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
                case "GetUserBalance":
                    // Available and in play, in the currency asked for (args: currency, 0).
                    string[] balance;
                    if (!LoggedIn(client, reqId))
                    {
                        break;
                    }

                    if (!m_Balances.TryGetValue(args.Length > 0 ? args[0] : string.Empty, out balance))
                    {
                        balance = new[] { "0", "0" };
                    }

                    Reply(client, PokerMsg.LobbyResponseLast, reqId, balance[0], balance[1]);
                    break;
                case "GetConnectedTables":
                    // One row (More) per tournament the user is registered for, then the end.
                    string prefix = Login(client) + "|";
                    lock (m_Registrations)
                    {
                        foreach (KeyValuePair<string, string> reg in m_Registrations)
                        {
                            if (reg.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                            {
                                Reply(client, PokerMsg.LobbyResponseMore, reqId, "TournamentID=" + reg.Key.Substring(prefix.Length), "TableID=-1", "TableSessionID=" + reg.Value, "HostName=127.0.0.1", "PortNo=" + Port);
                            }
                        }
                    }

                    Reply(client, PokerMsg.LobbyResponseLast, reqId);
                    break;
                case "GetTournamentTokens":
                case "GetUserTickets":
                    // The account's lists: empty.
                    Reply(client, PokerMsg.LobbyResponseLast, reqId);
                    break;
                case "GetUserCakePoints":
                case "GetUserGoldChips":
                case "GetUserDrariRoLevel":
                case "GetUserShareDrariRoStatus":
                case "SetUserShareDrariRoStatus":
                case "GetUserIsRakeBack":
                case "GetUserBankrollProtectionStatus":
                case "TopUpUserPlayMoney":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, type == "SetUserShareDrariRoStatus" && args.Length > 0 ? args[0] : "0");
                    break;
                case "GetUserGCCollection":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, string.Empty);
                    break;
                case "GetAvatarID":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, "1", "-1");
                    break;
                case "GetExternalUserSessionID":
                    Reply(client, PokerMsg.LobbyResponseLast, reqId, Guid.NewGuid().ToString("N"));
                    break;
                case "RegisterTournamentUser":
                case "UnregisterTournamentUser":
                    // args: tournament id, entry (or the registration's session id), ...
                    if (!LoggedIn(client, reqId))
                    {
                        break;
                    }

                    if (args.Length < 2 || Find("/TN/Tournaments", args[0]) == null)
                    {
                        Reply(client, PokerMsg.LobbyError, reqId, "ErrInvalidRequest", "No such tournament");
                        break;
                    }

                    bool registering = type == "RegisterTournamentUser";
                    string key = Login(client) + "|" + args[0];
                    string sessionId = Guid.NewGuid().ToString("N");
                    bool changed;
                    lock (m_Registrations)
                    {
                        changed = registering ? !m_Registrations.ContainsKey(key) : m_Registrations.Remove(key);
                        if (changed && registering)
                        {
                            m_Registrations.Add(key, sessionId);
                        }
                    }

                    if (!changed)
                    {
                        Reply(client, PokerMsg.LobbyError, reqId, registering ? "ErrUserAlreadyRegisteredForTournament" : "ErrNotRegistered", "Registration unchanged");
                        break;
                    }

                    Reply(client, PokerMsg.LobbyResponseLast, reqId, registering ? sessionId : "OK");
                    break;
                case "JoinRingTable":
                case "JoinTournamentTable":
                    // args: table id (ring game) or tournament id, ...; the answer is the table session's id.
                    if (args.Length < 1 || Find(type == "JoinRingTable" ? "/RG/" : "/TN/Tournaments", args[0]) == null)
                    {
                        Reply(client, PokerMsg.LobbyError, reqId, "ErrInvalidRequest", "No such table");
                        break;
                    }

                    Reply(client, PokerMsg.LobbyResponseLast, reqId, Guid.NewGuid().ToString("N"));
                    break;
                default:
                    Reply(client, PokerMsg.LobbyError, reqId, "ErrInvalidRequest", type + " is not served by the stand-in");
                    break;
            }
        }

        private string Login(PokerNetConnection client)
        {
            string login;
            lock (m_Clients)
            {
                return m_Logins.TryGetValue(client, out login) ? login : string.Empty;
            }
        }

        private bool LoggedIn(PokerNetConnection client, string reqId)
        {
            lock (m_Clients)
            {
                if (m_LoggedIn.Contains(client))
                {
                    return true;
                }
            }

            Reply(client, PokerMsg.LobbyError, reqId, "ErrLoginRequired", "Log in first");
            return false;
        }

        /// <summary>
        /// The node of that id whose parent path starts with parentPrefix and has no further
        /// segment (a table or tournament, not one of its rounds or payouts), or null.
        /// </summary>
        private string[] Find(string parentPrefix, string id)
        {
            return m_Nodes.Find(n => n[1].StartsWith(parentPrefix, StringComparison.OrdinalIgnoreCase) && n[1].IndexOf('/', parentPrefix.Length) < 0 && n[2] == id);
        }

        /// <summary>
        /// The list of a tournament's players (path /TN/Tournaments/id/Players): a node per user
        /// registered for it, named by nickname, with the tournament's starting chips; null for
        /// any other path.
        /// </summary>
        private List<string[]> RegisteredPlayers(string path)
        {
            string[] parts = path.Split('/');
            string[] tournament = parts.Length == 5 && parts[4] == "Players" && path.StartsWith("/TN/Tournaments/", StringComparison.OrdinalIgnoreCase)
                ? Find("/TN/Tournaments", parts[3]) : null;
            if (tournament == null)
            {
                return null;
            }

            string suffix = "|" + parts[3];
            lock (m_Registrations)
            {
                return m_Registrations.Keys.Where(k => k.EndsWith(suffix, StringComparison.Ordinal))
                    .Select(k => new[] { "node", path, m_Accounts[k.Substring(0, k.Length - suffix.Length)][2], "ChipCount=" + Field(tournament, "ChipCount") })
                    .ToList();
            }
        }

        /// <summary>
        /// A query is (request id, path, [sequence number,] where clause). A path ending in "/*"
        /// lists the nodes under it: the node ids (LobbyResultNodeList), one LobbyResults with each
        /// node's fields, one with the fields of each node nested deeper (by its path under the
        /// query's), then a LobbyResults with the request id alone, which ends the answer. A
        /// tournament's players are the users registered for it (an empty list too, so that a user
        /// who unregistered leaves it). A path that names a node itself (with or without "/*", when
        /// nothing is listed under it) answers that node's fields.
        /// </summary>
        private void AnswerQuery(PokerNetConnection client, IMsgReadable query)
        {
            if (query.ParamCount < 2)
            {
                return;
            }

            string reqId = query[0].ToString(string.Empty);
            string path = query[1].ToString(string.Empty);
            Served?.Invoke("query " + path);
            string parent = path.EndsWith("/*", StringComparison.Ordinal) ? path.Substring(0, path.Length - 2) : null;
            List<string[]> nodes = parent != null
                ? m_Nodes.FindAll(n => string.Equals(n[1], parent, StringComparison.OrdinalIgnoreCase))
                : new List<string[]>();
            List<string[]> players = parent != null ? RegisteredPlayers(parent) : null;
            nodes.AddRange(players ?? new List<string[]>());
            string seqNo = Interlocked.Increment(ref m_SeqNo).ToString(CultureInfo.InvariantCulture);
            string[] self = nodes.Count == 0 ? m_Nodes.Find(n => string.Equals(n[1] + "/" + n[2], parent ?? path, StringComparison.OrdinalIgnoreCase)) : null;
            if (self != null)
            {
                SendFields(client, reqId, string.Empty, seqNo, self);
            }
            else if (nodes.Count > 0 || players != null)
            {
                var ids = new List<string> { reqId, string.Empty, seqNo };
                ids.AddRange(nodes.ConvertAll(n => n[2]));
                Reply(client, PokerMsg.LobbyResultNodeList, ids.ToArray());
                foreach (string[] node in nodes)
                {
                    SendFields(client, reqId, node[2], seqNo, node);
                }

                // The nodes nested below those (a round's blinds) follow, by their path under the query's.
                foreach (string[] node in m_Nodes.FindAll(n => n[1].StartsWith(parent + "/", StringComparison.OrdinalIgnoreCase)))
                {
                    SendFields(client, reqId, node[1].Substring(parent.Length + 1) + "/" + node[2], seqNo, node);
                }
            }

            Reply(client, PokerMsg.LobbyResults, reqId);
        }

        /// <summary>
        /// One LobbyResults: request id, the node's id under the query's path (empty for the path
        /// itself), sequence number, then the node's fields.
        /// </summary>
        private static void SendFields(PokerNetConnection client, string reqId, string id, string seqNo, string[] node)
        {
            IMsgWriteable msg = client.CreateMsg(PokerMsg.LobbyResults, SessionID.Empty);
            msg.AddParams(new[] { reqId, id, seqNo });
            for (int i = 3; i < node.Length; i++)
            {
                int sep = node[i].IndexOf('=');
                msg.AddKeyValueParam(node[i].Substring(0, sep), node[i].Substring(sep + 1));
            }

            client.Send(msg);
        }

        private static void Reply(PokerNetConnection client, PokerMsg id, params string[] parameters)
        {
            IMsgWriteable msg = client.CreateMsg(id, SessionID.Empty);
            msg.AddParams(parameters);
            client.Send(msg);
        }
    }
}
