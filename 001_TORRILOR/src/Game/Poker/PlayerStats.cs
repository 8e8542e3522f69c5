using System;
using System.Collections.Generic;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Zones;

namespace TORRILOR.Game.Poker
{
    /// <summary>
    /// The local player's statistics: sessions of hands, each hand a list of actions. In
    /// simulator mode the sessions come from a <see cref="GameActionSimulator"/> script.
    /// </summary>
    public class PlayerStats
    {
        private readonly List<PlayerSession> m_Sessions = new List<PlayerSession>();
        private readonly GameActionSimulator m_ActionSimulator;
        private readonly bool m_SimulatorMode;
        private PlayerSession m_CurrentSession;
        private PlayerHand m_CurrentHand;

        /// <summary>
        /// Creates empty statistics; <paramref name="simulatorMode"/> makes sessions come from the simulator.
        /// </summary>
        public PlayerStats(bool simulatorMode)
        {
            m_SimulatorMode = simulatorMode;
            m_ActionSimulator = new GameActionSimulator(this);
        }

        /// <summary>True when the statistics are fed by the action simulator.</summary>
        public bool SimulatorMode
        {
            get { return m_SimulatorMode; }
        }

        /// <summary>The simulator that feeds sample hands in simulator mode.</summary>
        public GameActionSimulator ActionSimulator
        {
            get { return m_ActionSimulator; }
        }

        /// <summary>
        /// True when no session is open, so the next hand needs a new session first.
        /// </summary>
        public bool IsNewSession()
        {
            return m_CurrentSession == null;
        }

        /// <summary>
        /// Opens a session; false when one is already open or none is given.
        /// </summary>
        public bool StartSession(PlayerSession session)
        {
            if (session == null || m_CurrentSession != null)
                return false;
            m_CurrentSession = session;
            m_Sessions.Add(session);
            return true;
        }

        /// <summary>
        /// Starts a hand in the open session; ignored when no session is open.
        /// </summary>
        public void StartHand(PlayerHand hand)
        {
            if (m_CurrentSession == null || hand == null)
                return;
            m_CurrentHand = hand;
            m_CurrentSession.PlayerHandList.Add(hand);
        }

        /// <summary>
        /// Adds an action to the current hand; ignored when no hand is open.
        /// </summary>
        public void AddNewAction(PokerActionType action)
        {
            if (m_CurrentHand != null)
                m_CurrentHand.PlayerActionList.Add(action);
        }

        /// <summary>
        /// Closes the open session, if any; its hands stay recorded.
        /// </summary>
        public void EndSession()
        {
            if (m_CurrentSession != null)
                m_CurrentSession.IsFinished = true;
            m_CurrentSession = null;
            m_CurrentHand = null;
        }

        /// <summary>
        /// The local player's position relative to the dealer button among the occupied seats:
        /// Dealer, SmallBlind, BigBlind, Cutoff (the seat before the button), then Early for the
        /// first half of the rest and Late for the others. Unknown when not seated or heads-up
        /// order cannot be told.
        /// </summary>
        public PlayerPositionType GetPlayerPositionType(PokerTableZone zone)
        {
            PokerPlayer me = zone == null ? null : zone.GetMe();
            if (me == null)
                return PlayerPositionType.Unknown;

            int dealer = zone.TableState.DealerButton;
            List<int> seats = new List<int>();
            foreach (PokerPlayer p in zone.PlayersList)
            {
                if (p.IsOccupied)
                    seats.Add(p.SeatNo);
            }
            seats.Sort();
            if (seats.Count < 2 || !seats.Contains(me.SeatNo) || !seats.Contains(dealer))
                return PlayerPositionType.Unknown;

            // Distance from the button clockwise, 0 for the button itself.
            int count = seats.Count;
            int distance = (seats.IndexOf(me.SeatNo) - seats.IndexOf(dealer) + count) % count;
            if (distance == 0)
                return PlayerPositionType.Dealer;
            if (distance == 1)
                return count == 2 ? PlayerPositionType.BigBlind : PlayerPositionType.SmallBlind;
            if (distance == 2)
                return PlayerPositionType.BigBlind;
            if (distance == count - 1)
                return PlayerPositionType.Cutoff;

            int others = count - 4;
            return (distance - 3) < (others + 1) / 2 ? PlayerPositionType.Early : PlayerPositionType.Late;
        }
    }
}
