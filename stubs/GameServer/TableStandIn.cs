// Stand-in for the game's table server: a TCP server on 127.0.0.1 only that speaks the client's
// message format through TORRILOR's own PokerNetConnection. One ring table of plain rules: a
// house player sits at the last seat; a client that connects gets the table's state and seats,
// can take a seat and buy in, and is then dealt a hand (blinds, two cards from a shuffled deck,
// its turn). The house folds to any chips put in; a fold gives the house the pot. Then the hand ends.
// A player who stands up keeps watching and may sit again; chat goes back to the table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using TORRILOR.Net;
using TORRILOR.Net.Impl;

namespace GameServer
{
    /// <summary>
    /// The table server stand-in: one table, seats kept per client connection.
    /// </summary>
    public class TableStandIn : IDisposable
    {
        private const string HOUSE_NAME = "House";
        private const decimal HOUSE_CHIPS = 1000m;
        private const int BUYIN_TIMEOUT = 60;
        private const int TURN_TIMEOUT = 15;

        private readonly TcpListener m_Listener;
        private readonly object m_Sync = new object();
        private readonly List<PokerNetConnection> m_Clients = new List<PokerNetConnection>();
        private readonly Seat[] m_Seats;
        private readonly int m_HouseSeat;
        private long m_HandNo = 100000;
        private Hand m_Hand;

        /// <summary>
        /// Starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port) for the
        /// ring table <paramref name="tableId"/>, blinds <paramref name="smallBlind"/>/<paramref name="bigBlind"/>.
        /// </summary>
        public TableStandIn(int port, int tableId, decimal smallBlind, decimal bigBlind, int maxSeats)
        {
            TableID = tableId;
            SmallBlind = smallBlind;
            BigBlind = bigBlind;
            m_Seats = new Seat[maxSeats];
            m_HouseSeat = maxSeats - 1;
            m_Seats[m_HouseSeat] = new Seat { Name = HOUSE_NAME, Chips = HOUSE_CHIPS };

            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            ConnectionListener.Start(m_Listener, Accepted, Start);
        }

        /// <summary>Gets the port it listens on.</summary>
        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        /// <summary>Gets the table's id.</summary>
        public int TableID { get; }

        /// <summary>Gets the small blind.</summary>
        public decimal SmallBlind { get; }

        /// <summary>Gets the big blind.</summary>
        public decimal BigBlind { get; }

        /// <summary>Gets the smallest buy-in (20 big blinds).</summary>
        public decimal MinBuyIn => BigBlind * 20;

        /// <summary>Gets the largest buy-in (100 big blinds).</summary>
        public decimal MaxBuyIn => BigBlind * 100;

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
            switch (msg.MsgID)
            {
                case PokerMsg.PlayerConnect:
                    if (msg.ParamCount < 2 || msg[0].ToInt(-1) != TableID || msg[1].ToString(string.Empty) != "R")
                    {
                        Send(client, PokerMsg.TableError, "GenericError", "no such table");
                        break;
                    }

                    Send(client, PokerMsg.TableConnected, "Stand-in table " + TableID, Text(MinBuyIn), Text(MaxBuyIn), Text(BigBlind), Text(BigBlind * 2),
                        "NoLimit", m_Seats.Length.ToString(CultureInfo.InvariantCulture), "TexasHoldem", "USD", m_Hand != null ? m_Hand.ID : string.Empty,
                        Text(SmallBlind), "0", "0", "100");
                    SendState(client);
                    break;
                case PokerMsg.PlayerUpdateState:
                    SendState(client);
                    break;
                case PokerMsg.PlayerReqSeat:
                    RequestSeat(client, msg[0].ToString(string.Empty));
                    break;
                case PokerMsg.PlayerBuyIn:
                    BuyIn(client, msg[0].ToDecimal(-1));
                    break;
                case PokerMsg.PlayerFold:
                case PokerMsg.PlayerCheck:
                case PokerMsg.PlayerCall:
                case PokerMsg.PlayerRaise:
                case PokerMsg.PlayerAllIn:
                    Act(client, msg);
                    break;
                case PokerMsg.PlayerLeaveTable:
                    // The player stands up: the seat is freed, the connection keeps watching the table.
                    FreeSeatOf(client, true);
                    Send(client, PokerMsg.TablePlayerLeave);
                    break;
                case PokerMsg.PlayerChat:
                    Chat(client, msg[0].ToString(string.Empty));
                    break;
                case PokerMsg.PlayerDisconnect:
                    client.Close("client left");
                    break;
            }
        }

        private void RequestSeat(PokerNetConnection client, string seatText)
        {
            int seatNo;
            if (seatText == "cancel")
            {
                FreeSeatOf(client, true);
                return;
            }

            if (!int.TryParse(seatText, NumberStyles.Integer, CultureInfo.InvariantCulture, out seatNo)
                || seatNo < 0 || seatNo >= m_Seats.Length || m_Seats[seatNo] != null || SeatOf(client) >= 0)
            {
                Send(client, PokerMsg.TableReqSeatDenied, "SeatDenied");
                return;
            }

            m_Seats[seatNo] = new Seat { Client = client, Name = "Player" + (seatNo + 1), Reserved = true };
            Broadcast(PokerMsg.TableSeatState, SeatRecord(seatNo, null));
            Send(client, PokerMsg.TableSeatReserved, seatNo.ToString(CultureInfo.InvariantCulture), BUYIN_TIMEOUT.ToString(CultureInfo.InvariantCulture), Text(MinBuyIn), Text(MaxBuyIn));
        }

        private void BuyIn(PokerNetConnection client, decimal amount)
        {
            int seatNo = SeatOf(client);
            if (seatNo < 0)
            {
                Send(client, PokerMsg.TableError, "GenericError", "no seat reserved");
                return;
            }

            if (amount < 0)
            {
                FreeSeatOf(client, true);
                return;
            }

            if (amount < MinBuyIn || amount > MaxBuyIn)
            {
                Send(client, PokerMsg.TableError, "GenericError", "buy-in out of range");
                return;
            }

            Seat seat = m_Seats[seatNo];
            seat.Reserved = false;
            seat.Chips += amount;
            Broadcast(PokerMsg.TableSeatState, SeatRecord(seatNo, null));
            if (m_Hand == null)
            {
                Deal(seatNo);
            }
        }

        /// <summary>
        /// A hand between the seat (small blind, dealer) and the house (big blind).
        /// </summary>
        private void Deal(int seatNo)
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

            Seat player = m_Seats[seatNo];
            Seat house = m_Seats[m_HouseSeat];
            m_Hand = new Hand { ID = (++m_HandNo).ToString(CultureInfo.InvariantCulture), Player = seatNo };
            player.Cards = deck[0] + " " + deck[2];
            house.Cards = deck[1] + " " + deck[3];
            Post(player, SmallBlind, "PostSB");
            Post(house, BigBlind, "PostBB");

            Broadcast(PokerMsg.TableHandStart, m_Hand.ID);
            SendAllStates();
            decimal toCall = BigBlind - SmallBlind;
            decimal pot = m_Hand.Pot;
            SendTo(player.Client, PokerMsg.TablePlayerTurn, seatNo.ToString(CultureInfo.InvariantCulture), "Fold,Call,Raise",
                Text(player.Bet), Text(house.Bet), Text(BigBlind * 2), Text(pot + toCall * 2), Text(player.Chips + player.Bet), Text(BigBlind),
                "0", TURN_TIMEOUT.ToString(CultureInfo.InvariantCulture), "0", Text((pot + toCall) / 2), Text(Math.Round((pot + toCall) * 2 / 3, 2)));
        }

        private void Post(Seat seat, decimal amount, string action)
        {
            amount = Math.Min(amount, seat.Chips);
            seat.Chips -= amount;
            seat.Bet = amount;
            seat.Action = action;
            seat.ActionAmount = amount;
            m_Hand.Pot += amount;
        }

        private void Act(PokerNetConnection client, IMsgReadable msg)
        {
            int seatNo = SeatOf(client);
            if (m_Hand == null || seatNo != m_Hand.Player)
            {
                Send(client, PokerMsg.TableError, "GenericError", "not your turn");
                return;
            }

            // The hand's short id comes first, after the amount for a raise.
            string handShort = msg[msg.MsgID == PokerMsg.PlayerRaise ? 1 : 0].ToString(string.Empty);
            if (!m_Hand.ID.EndsWith(handShort, StringComparison.Ordinal) || handShort.Length == 0)
            {
                Send(client, PokerMsg.TableError, "GenericError", "wrong hand");
                return;
            }

            Seat player = m_Seats[seatNo];
            Seat house = m_Seats[m_HouseSeat];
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
                    decimal target = msg.MsgID == PokerMsg.PlayerRaise ? msg[0].ToDecimal(0)
                        : msg.MsgID == PokerMsg.PlayerAllIn ? player.Chips + player.Bet : house.Bet;
                    decimal add = Math.Min(Math.Max(target - player.Bet, 0), player.Chips);
                    player.Chips -= add;
                    player.Bet += add;
                    m_Hand.Pot += add;
                    player.Action = msg.MsgID.ToString().Substring("Player".Length);
                    player.ActionAmount = add;
                    house.Action = "Fold";
                    house.Cards = string.Empty;
                    winner = player;
                    break;
            }

            Broadcast(PokerMsg.TableSeatState, SeatRecord(seatNo, null));
            winner.Chips += m_Hand.Pot;
            winner.Action = "Win";
            winner.ActionAmount = m_Hand.Pot;
            m_Hand.Pot = 0;
            foreach (Seat seat in m_Seats.Where(s => s != null))
            {
                seat.Bet = 0;
            }

            string handId = m_Hand.ID;
            SendAllStates();
            m_Hand = null;
            foreach (Seat seat in m_Seats.Where(s => s != null))
            {
                seat.Cards = string.Empty;
                seat.Action = "None";
                seat.ActionAmount = 0;
            }

            Broadcast(PokerMsg.TableHandEnd, handId);
        }

        private void Leave(PokerNetConnection client)
        {
            lock (m_Sync)
            {
                m_Clients.Remove(client);
                FreeSeatOf(client, false);
            }
        }

        private void FreeSeatOf(PokerNetConnection client, bool tell)
        {
            int seatNo = SeatOf(client);
            if (seatNo < 0)
            {
                return;
            }

            m_Seats[seatNo] = null;
            string endedHand = null;
            if (m_Hand != null && m_Hand.Player == seatNo)
            {
                m_Seats[m_HouseSeat].Chips += m_Hand.Pot;
                m_Seats[m_HouseSeat].Bet = 0;
                m_Seats[m_HouseSeat].Cards = string.Empty;
                endedHand = m_Hand.ID;
                m_Hand = null;
            }

            if (tell)
            {
                Broadcast(PokerMsg.TableSeatState, SeatRecord(seatNo, null));
            }

            if (endedHand != null)
            {
                Broadcast(PokerMsg.TableHandEnd, endedHand);
            }
        }

        /// <summary>
        /// A player's chat line goes back to everyone at the table as player chat (name, text, type).
        /// </summary>
        private void Chat(PokerNetConnection client, string text)
        {
            int seatNo = SeatOf(client);
            Broadcast(PokerMsg.TableChat, seatNo >= 0 ? m_Seats[seatNo].Name : "Observer", text, "PLR");
        }

        private int SeatOf(PokerNetConnection client)
        {
            return Array.FindIndex(m_Seats, s => s != null && s.Client == client);
        }

        private void SendState(PokerNetConnection client)
        {
            Send(client, PokerMsg.TableState, TableRecord());
            Send(client, PokerMsg.TableSeatState, Enumerable.Range(0, m_Seats.Length).Select(i => SeatRecord(i, client)).ToArray());
        }

        private void SendAllStates()
        {
            foreach (PokerNetConnection client in m_Clients.ToArray())
            {
                SendState(client);
            }
        }

        /// <summary>
        /// board, round flags, pots, total pot, hand id, header, bugaboo rank, dealer, small blind,
        /// big blind and acting seat.
        /// </summary>
        private string[] TableRecord()
        {
            // The pots hold what was collected; the bets still in front of the players are not in them.
            decimal collected = m_Hand != null ? m_Hand.Pot - m_Seats.Where(seat => seat != null).Sum(seat => seat.Bet) : 0;
            string pot = collected > 0 ? Text(collected) : string.Empty;
            string player = m_Hand != null ? m_Hand.Player.ToString(CultureInfo.InvariantCulture) : "-1";
            return new[]
            {
                string.Empty, "0", pot, m_Hand != null ? Text(m_Hand.Pot) : "0", m_Hand != null ? m_Hand.ID : string.Empty, string.Empty, "0",
                player, player, m_Hand != null ? m_HouseSeat.ToString(CultureInfo.InvariantCulture) : "-1", player,
            };
        }

        /// <summary>
        /// seat|state|name|chips|bet|last action|its amount|cards|player id|city|avatar; the cards
        /// of other players' seats go as backs.
        /// </summary>
        private string SeatRecord(int seatNo, PokerNetConnection viewer)
        {
            Seat seat = m_Seats[seatNo];
            if (seat == null)
            {
                return seatNo.ToString(CultureInfo.InvariantCulture) + "|Empty||0|0|None|0||0||0";
            }

            string cards = seat.Cards ?? string.Empty;
            if (cards.Length > 0 && (viewer == null || seat.Client != viewer))
            {
                cards = "Xx Xx";
            }

            string state = seat.Reserved ? "Reserved" : m_Hand != null && cards.Length > 0 ? "Playing" : "Sat";
            return string.Join("|", seatNo.ToString(CultureInfo.InvariantCulture), state, seat.Name, Text(seat.Chips), Text(seat.Bet),
                seat.Action ?? "None", Text(seat.ActionAmount), cards, (seatNo + 1).ToString(CultureInfo.InvariantCulture), string.Empty, "0");
        }

        private void Broadcast(PokerMsg id, params string[] parameters)
        {
            foreach (PokerNetConnection client in m_Clients.ToArray())
            {
                if (id == PokerMsg.TableSeatState)
                {
                    // Each client sees its own cards only.
                    int seatNo = ConvertSeat(parameters[0]);
                    Send(client, id, seatNo >= 0 ? SeatRecord(seatNo, client) : parameters[0]);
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
        }
    }
}
