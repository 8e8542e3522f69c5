// Stand-in for the game's table server: a TCP server on 127.0.0.1 only that speaks the client's
// message format through TORRILOR's own PokerNetConnection. Ring tables of plain rules, each with
// the stakes, limit, game, currency, buy-ins and seats the lobby data gives it, its seats numbered
// by the places PokerGameOptions.SeatMappings gives a table of its size, its other places
// unavailable: a house player sits at the last seat; a client that connects gets the table's state
// and seats, can take a seat and buy in, and is then dealt a hand (blinds, two cards from a shuffled
// deck, four at Omaha, the deal message, the dealer's HoleCards message, its turn).
// The house folds to any chips put in; a fold gives the house the pot. Then the hand ends.
// A player who stands up keeps watching and may sit again; chat goes back to the table. A wait-list
// request (seat -1, or a "W" connect) gets the first free seat, or the next one to free up.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using TORRILOR.Game.Poker;
using TORRILOR.Net;
using TORRILOR.Net.Impl;

namespace GameServer
{
    /// <summary>
    /// The table server stand-in: its ring tables, seats kept per client connection.
    /// </summary>
    public class TableStandIn : IDisposable
    {
        private const string HOUSE_NAME = "House";
        private const decimal HOUSE_CHIPS = 1000m;
        private const int BUYIN_TIMEOUT = 60;
        private const int TURN_TIMEOUT = 15;

        /// <summary>Stands at each place where a table has no seat.</summary>
        private static readonly Seat s_Unavailable = new Seat();

        private readonly TcpListener m_Listener;
        private readonly object m_Sync = new object();
        private readonly List<PokerNetConnection> m_Clients = new List<PokerNetConnection>();
        private readonly Dictionary<int, Table> m_Tables = new Dictionary<int, Table>();
        private readonly Table m_First;
        private long m_HandNo = 100000;

        /// <summary>
        /// Starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port) for the
        /// no-limit Hold'em ring table <paramref name="tableId"/>, blinds <paramref name="smallBlind"/>/<paramref name="bigBlind"/>,
        /// buy-ins of 20 to 100 big blinds.
        /// </summary>
        public TableStandIn(int port, int tableId, decimal smallBlind, decimal bigBlind, int maxSeats)
            : this(port, new[] { new Table(tableId, "Stand-in table " + tableId, smallBlind, bigBlind, bigBlind * 2, bigBlind * 20, bigBlind * 100, maxSeats, "NoLimit", "TexasHoldem", "USD") })
        {
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port) for each
        /// ring table (a node under /RG/) of the lobby data file, with the TableID, TableName,
        /// SmallBlind, LoStake (the big blind), HiStake, MinBuyIn, MaxBuyIn, MaxSeats, LimitType,
        /// GameTypeID and Currency its line gives.
        /// </summary>
        public TableStandIn(int port, string lobbyDataFile)
            : this(port, LobbyStandIn.ReadLines(lobbyDataFile).Where(f => f[0] == "node" && f.Length >= 3 && f[1].StartsWith("/RG/", StringComparison.OrdinalIgnoreCase)).Select(Table.FromNode).ToArray())
        {
        }

        private TableStandIn(int port, Table[] tables)
        {
            foreach (Table table in tables)
            {
                m_Tables[table.ID] = table;
            }

            m_First = tables[0];
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            ConnectionListener.Start(m_Listener, Accepted, Start);
        }

        /// <summary>Gets the port it listens on.</summary>
        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        /// <summary>Gets the id of its first table.</summary>
        public int TableID => m_First.ID;

        /// <summary>Gets the small blind of its first table.</summary>
        public decimal SmallBlind => m_First.SmallBlind;

        /// <summary>Gets the big blind of its first table.</summary>
        public decimal BigBlind => m_First.BigBlind;

        /// <summary>Gets the smallest buy-in of its first table.</summary>
        public decimal MinBuyIn => m_First.MinBuyIn;

        /// <summary>Gets the largest buy-in of its first table.</summary>
        public decimal MaxBuyIn => m_First.MaxBuyIn;

        /// <summary>Raised with a line about each message served.</summary>
        public event Action<string> Served;

        /// <summary>Stops listening and closes the connections.</summary>
        public void Dispose()
        {
            m_Listener.Stop();
            PokerNetConnection[] clients;
            lock (m_Sync)
            {
                clients = m_Clients.ToArray();
            }

            foreach (PokerNetConnection client in clients)
            {
                client.Close("server stopped");
            }
        }

        private void Accepted(PokerNetConnection client)
        {
            client.OnReceive += OnReceive;
            client.OnDisconnect += (c, reason) => Leave((PokerNetConnection)c);
            lock (m_Sync)
            {
                m_Clients.Add(client);
            }
        }

        private void Start(PokerNetConnection client)
        {
            try
            {
                client.Connect();
                Send(client, PokerMsg.TableHello);
            }
            catch (Exception e)
            {
                Served?.Invoke("hand-shake failed: " + e.Message);
                Leave(client);
            }
        }

        private void OnReceive(IConnection connection, IEnumerable<IMsgReadable> msgs)
        {
            var client = (PokerNetConnection)connection;
            foreach (IMsgReadable msg in msgs)
            {
                Served?.Invoke(msg.MsgID.ToString());
                lock (m_Sync)
                {
                    Handle(client, msg);
                }
            }
        }

        private void Handle(PokerNetConnection client, IMsgReadable msg)
        {
            Table table = m_Tables.Values.FirstOrDefault(t => t.Watchers.Contains(client));
            if (msg.MsgID == PokerMsg.PlayerConnect)
            {
                // table id, "R" (ring game) or "W" (its wait list), ...
                string kind = msg.ParamCount < 2 ? string.Empty : msg[1].ToString(string.Empty);
                if (!m_Tables.TryGetValue(msg.ParamCount < 2 ? -1 : msg[0].ToInt(-1), out table) || (kind != "R" && kind != "W"))
                {
                    Send(client, PokerMsg.TableError, "GenericError", "no such table");
                    return;
                }

                if (!table.Watchers.Contains(client))
                {
                    table.Watchers.Add(client);
                }

                Send(client, PokerMsg.TableConnected, table.Name, Text(table.MinBuyIn), Text(table.MaxBuyIn), Text(table.BigBlind), Text(table.HiStake),
                    table.Limit, table.MaxSeats.ToString(CultureInfo.InvariantCulture), table.Game, table.Currency, table.Hand != null ? table.Hand.ID : string.Empty,
                    Text(table.SmallBlind), "0", "0", "100");
                SendState(table, client);
                if (kind == "W")
                {
                    // A wait-list connect asks for a seat at the table: the first free one, or the next to free up.
                    table.ViaWaitList.Add(client);
                    RequestSeat(table, client, "-1");
                }

                return;
            }

            if (table == null)
            {
                Send(client, PokerMsg.TableError, "GenericError", "not connected to a table");
                return;
            }

            switch (msg.MsgID)
            {
                case PokerMsg.PlayerUpdateState:
                    SendState(table, client);
                    break;
                case PokerMsg.PlayerReqSeat:
                    RequestSeat(table, client, msg[0].ToString(string.Empty));
                    break;
                case PokerMsg.PlayerBuyIn:
                    BuyIn(table, client, msg[0].ToDecimal(-1));
                    break;
                case PokerMsg.PlayerFold:
                case PokerMsg.PlayerCheck:
                case PokerMsg.PlayerCall:
                case PokerMsg.PlayerRaise:
                case PokerMsg.PlayerAllIn:
                    Act(table, client, msg);
                    break;
                case PokerMsg.PlayerLeaveTable:
                    // The player stands up: the seat is freed, the connection keeps watching the table.
                    FreeSeatOf(table, client, true);
                    Send(client, PokerMsg.TablePlayerLeave);
                    break;
                case PokerMsg.PlayerChat:
                    Chat(table, client, msg[0].ToString(string.Empty));
                    break;
                case PokerMsg.PlayerDisconnect:
                    client.Close("client left");
                    break;
            }
        }

        private void RequestSeat(Table table, PokerNetConnection client, string seatText)
        {
            int seatNo;
            if (seatText == "cancel")
            {
                table.Waiting.Remove(client);
                FreeSeatOf(table, client, true);
                return;
            }

            if (seatText == "-1" && SeatOf(table, client) < 0)
            {
                // A wait-list request: the first free seat, else the client waits for one.
                seatNo = Array.IndexOf(table.Seats, null);
                if (seatNo < 0)
                {
                    if (!table.Waiting.Contains(client))
                    {
                        table.Waiting.Add(client);
                    }

                    return;
                }

                seatText = seatNo.ToString(CultureInfo.InvariantCulture);
            }

            if (!int.TryParse(seatText, NumberStyles.Integer, CultureInfo.InvariantCulture, out seatNo)
                || seatNo < 0 || seatNo >= table.Seats.Length || table.Seats[seatNo] != null || SeatOf(table, client) >= 0)
            {
                Send(client, PokerMsg.TableReqSeatDenied, "SeatDenied");
                return;
            }

            table.Seats[seatNo] = new Seat { Client = client, Name = "Player" + (seatNo + 1), Reserved = true };
            Broadcast(table, PokerMsg.TableSeatState, SeatRecord(table, seatNo, null));
            var reserved = new List<string> { seatNo.ToString(CultureInfo.InvariantCulture), BUYIN_TIMEOUT.ToString(CultureInfo.InvariantCulture), Text(table.MinBuyIn), Text(table.MaxBuyIn) };
            if (table.ViaWaitList.Contains(client))
            {
                // A wait-list connection learns the table it is seated at: its id, blinds and ante, and no rat-hole rule.
                reserved.AddRange(new[] { table.ID.ToString(CultureInfo.InvariantCulture), Text(table.SmallBlind), Text(table.BigBlind), "0", "0" });
            }

            Send(client, PokerMsg.TableSeatReserved, reserved.ToArray());
        }

        private void BuyIn(Table table, PokerNetConnection client, decimal amount)
        {
            int seatNo = SeatOf(table, client);
            if (seatNo < 0)
            {
                Send(client, PokerMsg.TableError, "GenericError", "no seat reserved");
                return;
            }

            if (amount < 0)
            {
                FreeSeatOf(table, client, true);
                return;
            }

            if (amount < table.MinBuyIn || amount > table.MaxBuyIn)
            {
                Send(client, PokerMsg.TableError, "GenericError", "buy-in out of range");
                return;
            }

            Seat seat = table.Seats[seatNo];
            seat.Reserved = false;
            seat.Chips += amount;
            Broadcast(table, PokerMsg.TableSeatState, SeatRecord(table, seatNo, null));
            if (table.Hand == null)
            {
                Deal(table, seatNo);
            }
        }

        /// <summary>
        /// A hand between the seat (small blind, dealer) and the house (big blind).
        /// </summary>
        private void Deal(Table table, int seatNo)
        {
            var deck = new List<string>();
            foreach (char rank in "23456789TJQKA")
            {
                foreach (char suit in "shdc")
                {
                    deck.Add(new string(new[] { rank, suit }));
                }
            }

            using (var random = RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                for (int i = deck.Count - 1; i > 0; i--)
                {
                    random.GetBytes(bytes);
                    int j = (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(i + 1));
                    string card = deck[i];
                    deck[i] = deck[j];
                    deck[j] = card;
                }
            }

            Seat player = table.Seats[seatNo];
            Seat house = table.Seats[table.HouseSeat];
            table.Hand = new Hand { ID = (++m_HandNo).ToString(CultureInfo.InvariantCulture), Player = seatNo };
            int cards = table.Game.StartsWith("Omaha", StringComparison.OrdinalIgnoreCase) ? 4 : 2;
            player.Cards = string.Join(" ", Enumerable.Range(0, cards).Select(i => deck[2 * i]));
            house.Cards = string.Join(" ", Enumerable.Range(0, cards).Select(i => deck[2 * i + 1]));
            Post(table, player, table.SmallBlind, "PostSB");
            Post(table, house, table.BigBlind, "PostBB");

            Broadcast(table, PokerMsg.TableHandStart, table.Hand.ID);
            SendAllStates(table);
            Broadcast(table, PokerMsg.TableDealCards);
            Broadcast(table, PokerMsg.TableDealerChat, "HoleCards");
            decimal toCall = table.BigBlind - table.SmallBlind;
            decimal pot = table.Hand.Pot;
            decimal potBet = pot + toCall * 2;

            // The largest raise: all chips at no limit, the pot at pot limit, one bet at fixed limit.
            decimal maxBet = player.Chips + player.Bet;
            if (table.Limit == "PotLimit")
            {
                maxBet = Math.Min(maxBet, potBet);
            }
            else if (table.Limit == "FixedLimit")
            {
                maxBet = Math.Min(maxBet, table.BigBlind * 2);
            }

            table.Hand.MaxBet = maxBet;
            SendTo(player.Client, PokerMsg.TablePlayerTurn, seatNo.ToString(CultureInfo.InvariantCulture), "Fold,Call,Raise",
                Text(player.Bet), Text(house.Bet), Text(table.BigBlind * 2), Text(potBet), Text(maxBet), Text(table.BigBlind),
                "0", TURN_TIMEOUT.ToString(CultureInfo.InvariantCulture), "0", Text((pot + toCall) / 2), Text(Math.Round((pot + toCall) * 2 / 3, 2)));
        }

        private void Post(Table table, Seat seat, decimal amount, string action)
        {
            amount = Math.Min(amount, seat.Chips);
            seat.Chips -= amount;
            seat.Bet = amount;
            seat.Action = action;
            seat.ActionAmount = amount;
            table.Hand.Pot += amount;
        }

        private void Act(Table table, PokerNetConnection client, IMsgReadable msg)
        {
            int seatNo = SeatOf(table, client);
            if (table.Hand == null || seatNo != table.Hand.Player)
            {
                Send(client, PokerMsg.TableError, "GenericError", "not your turn");
                return;
            }

            // The hand's short id comes first, after the amount for a raise.
            string handShort = msg[msg.MsgID == PokerMsg.PlayerRaise ? 1 : 0].ToString(string.Empty);
            if (!table.Hand.ID.EndsWith(handShort, StringComparison.Ordinal) || handShort.Length == 0)
            {
                Send(client, PokerMsg.TableError, "GenericError", "wrong hand");
                return;
            }

            Seat player = table.Seats[seatNo];
            Seat house = table.Seats[table.HouseSeat];
            Seat winner;
            switch (msg.MsgID)
            {
                case PokerMsg.PlayerFold:
                    player.Action = "Fold";
                    player.ActionAmount = 0;
                    player.Cards = string.Empty;
                    winner = house;
                    break;
                case PokerMsg.PlayerCheck:
                    Send(client, PokerMsg.TableError, "GenericError", "check not allowed");
                    return;
                default:
                    decimal target = msg.MsgID == PokerMsg.PlayerRaise ? Math.Min(msg[0].ToDecimal(0), table.Hand.MaxBet)
                        : msg.MsgID == PokerMsg.PlayerAllIn ? player.Chips + player.Bet : house.Bet;
                    decimal add = Math.Min(Math.Max(target - player.Bet, 0), player.Chips);
                    player.Chips -= add;
                    player.Bet += add;
                    table.Hand.Pot += add;
                    player.Action = msg.MsgID.ToString().Substring("Player".Length);
                    player.ActionAmount = add;
                    house.Action = "Fold";
                    house.Cards = string.Empty;
                    winner = player;
                    break;
            }

            Broadcast(table, PokerMsg.TableSeatState, SeatRecord(table, seatNo, null));
            winner.Chips += table.Hand.Pot;
            winner.Action = "Win";
            winner.ActionAmount = table.Hand.Pot;
            table.Hand.Pot = 0;
            foreach (Seat seat in table.Seats.Where(s => s != null))
            {
                seat.Bet = 0;
            }

            string handId = table.Hand.ID;
            SendAllStates(table);
            table.Hand = null;
            foreach (Seat seat in table.Seats.Where(s => s != null))
            {
                seat.Cards = string.Empty;
                seat.Action = "None";
                seat.ActionAmount = 0;
            }

            Broadcast(table, PokerMsg.TableHandEnd, handId);
        }

        private void Leave(PokerNetConnection client)
        {
            lock (m_Sync)
            {
                m_Clients.Remove(client);
                foreach (Table table in m_Tables.Values.Where(t => t.Watchers.Remove(client)))
                {
                    table.Waiting.Remove(client);
                    table.ViaWaitList.Remove(client);
                    FreeSeatOf(table, client, false);
                }
            }
        }

        private void FreeSeatOf(Table table, PokerNetConnection client, bool tell)
        {
            int seatNo = SeatOf(table, client);
            if (seatNo < 0)
            {
                return;
            }

            table.Seats[seatNo] = null;
            string endedHand = null;
            if (table.Hand != null && table.Hand.Player == seatNo)
            {
                table.Seats[table.HouseSeat].Chips += table.Hand.Pot;
                table.Seats[table.HouseSeat].Bet = 0;
                table.Seats[table.HouseSeat].Cards = string.Empty;
                endedHand = table.Hand.ID;
                table.Hand = null;
            }

            if (tell)
            {
                Broadcast(table, PokerMsg.TableSeatState, SeatRecord(table, seatNo, null));
            }

            if (endedHand != null)
            {
                Broadcast(table, PokerMsg.TableHandEnd, endedHand);
            }

            if (table.Waiting.Count > 0)
            {
                // The freed seat goes to the first on the wait list.
                PokerNetConnection next = table.Waiting[0];
                table.Waiting.RemoveAt(0);
                RequestSeat(table, next, "-1");
            }
        }

        /// <summary>
        /// A player's chat line goes back to everyone at the table as player chat (name, text, type:
        /// an observer's as observer chat, as no seat bears its name).
        /// </summary>
        private void Chat(Table table, PokerNetConnection client, string text)
        {
            int seatNo = SeatOf(table, client);
            Broadcast(table, PokerMsg.TableChat, seatNo >= 0 ? table.Seats[seatNo].Name : "Observer", text, seatNo >= 0 ? "PLR" : "OBS");
        }

        private static int SeatOf(Table table, PokerNetConnection client)
        {
            return Array.FindIndex(table.Seats, s => s != null && s.Client == client);
        }

        private static void SendState(Table table, PokerNetConnection client)
        {
            Send(client, PokerMsg.TableState, TableRecord(table));
            Send(client, PokerMsg.TableSeatState, Enumerable.Range(0, table.Seats.Length).Select(i => SeatRecord(table, i, client)).ToArray());
        }

        private static void SendAllStates(Table table)
        {
            foreach (PokerNetConnection client in table.Watchers.ToArray())
            {
                SendState(table, client);
            }
        }

        /// <summary>
        /// board, round flags, pots, total pot, hand id, header, bugaboo rank, dealer, small blind,
        /// big blind and acting seat.
        /// </summary>
        private static string[] TableRecord(Table table)
        {
            // The pots hold what was collected; the bets still in front of the players are not in them.
            Hand hand = table.Hand;
            decimal collected = hand != null ? hand.Pot - table.Seats.Where(seat => seat != null).Sum(seat => seat.Bet) : 0;
            string pot = collected > 0 ? Text(collected) : string.Empty;
            string player = hand != null ? hand.Player.ToString(CultureInfo.InvariantCulture) : "-1";
            return new[]
            {
                string.Empty, "0", pot, hand != null ? Text(hand.Pot) : "0", hand != null ? hand.ID : string.Empty, string.Empty, "0",
                player, player, hand != null ? table.HouseSeat.ToString(CultureInfo.InvariantCulture) : "-1", player,
            };
        }

        /// <summary>
        /// seat|state|name|chips|bet|last action|its amount|cards|player id|city|avatar; the cards
        /// of other players' seats go as backs.
        /// </summary>
        private static string SeatRecord(Table table, int seatNo, PokerNetConnection viewer)
        {
            Seat seat = table.Seats[seatNo];
            if (seat == null || seat == s_Unavailable)
            {
                return seatNo.ToString(CultureInfo.InvariantCulture) + (seat == null ? "|Empty" : "|Unavailable") + "||0|0|None|0||0||0";
            }

            string cards = seat.Cards ?? string.Empty;
            if (cards.Length > 0 && (viewer == null || seat.Client != viewer))
            {
                cards = string.Join(" ", cards.Split(' ').Select(c => "Xx"));
            }

            string state = seat.Reserved ? "Reserved" : table.Hand != null && cards.Length > 0 ? "Playing" : "Sat";
            return string.Join("|", seatNo.ToString(CultureInfo.InvariantCulture), state, seat.Name, Text(seat.Chips), Text(seat.Bet),
                seat.Action ?? "None", Text(seat.ActionAmount), cards, (seatNo + 1).ToString(CultureInfo.InvariantCulture), string.Empty, "0");
        }

        private static void Broadcast(Table table, PokerMsg id, params string[] parameters)
        {
            foreach (PokerNetConnection client in table.Watchers.ToArray())
            {
                if (id == PokerMsg.TableSeatState)
                {
                    // Each client sees its own cards only.
                    int seatNo = ConvertSeat(parameters[0]);
                    Send(client, id, seatNo >= 0 ? SeatRecord(table, seatNo, client) : parameters[0]);
                }
                else
                {
                    Send(client, id, parameters);
                }
            }
        }

        private static int ConvertSeat(string record)
        {
            int seatNo;
            return int.TryParse(record.Split('|')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out seatNo) ? seatNo : -1;
        }

        private static void SendTo(PokerNetConnection client, PokerMsg id, params string[] parameters)
        {
            if (client != null)
            {
                Send(client, id, parameters);
            }
        }

        private static void Send(PokerNetConnection client, PokerMsg id, params string[] parameters)
        {
            try
            {
                IMsgWriteable msg = client.CreateMsg(id, SessionID.Empty);
                msg.AddParams(parameters);
                client.Send(msg);
            }
            catch (Exception)
            {
                // the client has gone
            }
        }

        private static string Text(decimal amount)
        {
            return amount.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private sealed class Seat
        {
            public PokerNetConnection Client;
            public string Name;
            public decimal Chips;
            public decimal Bet;
            public string Action;
            public decimal ActionAmount;
            public string Cards;
            public bool Reserved;
        }

        private sealed class Hand
        {
            public string ID;
            public int Player;
            public decimal Pot;
            public decimal MaxBet;
        }

        /// <summary>
        /// A ring table: its stakes and rules, its ten places with its seats (the house at the last),
        /// hand and the connections watching it.
        /// </summary>
        private sealed class Table
        {
            public readonly int ID;
            public readonly string Name;
            public readonly decimal SmallBlind;
            public readonly decimal BigBlind;
            public readonly decimal HiStake;
            public readonly decimal MinBuyIn;
            public readonly decimal MaxBuyIn;
            public readonly string Limit;
            public readonly string Game;
            public readonly string Currency;
            public readonly int MaxSeats;
            public readonly Seat[] Seats;
            public readonly int HouseSeat;
            public readonly List<PokerNetConnection> Watchers = new List<PokerNetConnection>();
            public readonly List<PokerNetConnection> Waiting = new List<PokerNetConnection>();
            public readonly HashSet<PokerNetConnection> ViaWaitList = new HashSet<PokerNetConnection>();
            public Hand Hand;

            public Table(int id, string name, decimal smallBlind, decimal bigBlind, decimal hiStake, decimal minBuyIn, decimal maxBuyIn, int maxSeats, string limit, string game, string currency)
            {
                ID = id;
                Name = name;
                SmallBlind = smallBlind;
                BigBlind = bigBlind;
                HiStake = hiStake;
                MinBuyIn = minBuyIn;
                MaxBuyIn = maxBuyIn;
                Limit = limit;
                Game = game;
                Currency = currency;
                MaxSeats = maxSeats;
                int[] places = PokerGameOptions.SeatMappings[maxSeats];
                Seats = new Seat[places.Length];
                foreach (int place in places.Skip(maxSeats))
                {
                    Seats[place] = s_Unavailable;
                }

                HouseSeat = places[maxSeats - 1];
                Seats[HouseSeat] = new Seat { Name = HOUSE_NAME, Chips = HOUSE_CHIPS };
            }

            /// <summary>The table of a lobby data node line (node;parent;id;Field=Value...).</summary>
            public static Table FromNode(string[] node)
            {
                Func<string, decimal> number = key => decimal.Parse(LobbyStandIn.Field(node, key), CultureInfo.InvariantCulture);
                return new Table(int.Parse(LobbyStandIn.Field(node, "TableID"), CultureInfo.InvariantCulture), LobbyStandIn.Field(node, "TableName"), number("SmallBlind"), number("LoStake"),
                    number("HiStake"), number("MinBuyIn"), number("MaxBuyIn"), (int)number("MaxSeats"), LobbyStandIn.Field(node, "LimitType"), LobbyStandIn.Field(node, "GameTypeID"), LobbyStandIn.Field(node, "Currency"));
            }
        }
    }
}
