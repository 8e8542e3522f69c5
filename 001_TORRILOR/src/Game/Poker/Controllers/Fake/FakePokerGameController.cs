using System;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Model;
using TORRILOR.Net;

namespace TORRILOR.Game.Poker.Controllers.Fake
{
    /// <summary>
    /// Controller of a fake table (the theme preview and the test tables): it never connects and
    /// feeds the table made-up server messages, a table state and a seat state for each seat of
    /// the <see cref="FakePokerGameHeader"/>, with cards dealt from a shuffled deck.
    /// </summary>
    public class FakePokerGameController : PokerGameController
    {
        /// <summary>The controller's registered name.</summary>
        public const string CONTROLLER_NAME = "FakePokerGameController";

        private readonly PokerSessionData m_SessionData = new PokerSessionData();

        /// <summary>A fake table is always connected.</summary>
        public override SessionStateInfo SessionState
        {
            get { return SessionStateInfo.AlwaysConnected; }
        }

        /// <summary>The fake table's own session data.</summary>
        protected override PokerSessionData SessionData
        {
            get { return m_SessionData; }
        }

        /// <summary>Commands change nothing at a fake table.</summary>
        public override void ExecuteGameCommand(GameCommand cmd, params object[] args)
        {
        }

        /// <summary>Feeds the table its made-up state.</summary>
        protected override void DoStart()
        {
            base.DoStart();
            FakeTableHeader table = Zone.Header as FakeTableHeader;
            PokerGameHeader game = Zone.Game.Header as PokerGameHeader;
            int seats = game == null ? 10 : game.MaxSeats;
            int players = table == null ? seats : Math.Min(seats, table.PlayerCount);
            int dealer = table == null ? 0 : table.DealerPosition;

            Random random = new Random();
            string[] deck = new string[52];
            for (int i = 0; i < 52; ++i)
                deck[i] = Card.RankList[i % 13].ToString() + Card.SuitList[i / 13];
            for (int i = deck.Length - 1; i > 0; --i)
            {
                int j = random.Next(i + 1);
                string t = deck[i]; deck[i] = deck[j]; deck[j] = t;
            }
            int next = 0;

            using (DummyMsg state = new DummyMsg(PokerMsg.TableSeatState))
            {
                for (int seat = 0; seat < seats; ++seat)
                {
                    bool taken = seat < players;
                    string cards = taken ? deck[next++] + " " + deck[next++] : string.Empty;
                    // seat|state|name|money|bet|action|actionAmount|cards|id|city|avatar
                    state.AddParam(String.Join("|", new string[] {
                        seat.ToString(), ((int)(taken ? PokerSeatState.Playing : PokerSeatState.Empty)).ToString(),
                        taken ? "Player" + (seat + 1) : string.Empty, taken ? "1000" : "0", "0",
                        ((int)PokerPlayerActions.None).ToString(), "0", cards, (seat + 1).ToString(), string.Empty, string.Empty }));
                }
                Feed(state);
            }
        }

        private void Feed(DummyMsg msg)
        {
            IMsgParameter[] p = new IMsgParameter[msg.ParamCount];
            for (int i = 0; i < p.Length; ++i)
                p[i] = msg[i];
            HandleIMsg(new Net.Impl.ReadOnlyNetMsg(null, msg.MsgID, p, null));
        }
    }
}
