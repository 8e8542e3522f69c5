using TORRILOR.Game.Common;
using TORRILOR.Util;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// Base of the header info sent by the server for ring games and tournaments.
    /// </summary>
    public abstract class PokerGameHeader : GameHeader
    {
        protected PokerLimitType m_Limit;
        protected PokerGameType m_GameType;
        protected CurrencyCode m_Currency;
        protected int m_MaxSeats;
        protected bool m_IsUserSeated;
        protected bool m_IsUserEliminated;
        protected bool m_bTurbo;


        public PokerGameHeader() : base()
        {
            m_GameType = PokerGameType.Unknown;
            m_Limit = PokerLimitType.Unknown;
            // Currency starts as XXX; MaxSeats 0 means unlimited.
            m_Currency = CurrencyCode.XXX;
            m_IsUserSeated = false;
        }

        /// <summary>
        /// The limit type for this game.
        /// </summary>
        public PokerLimitType Limit 
        {
            get { return m_Limit; }
            protected set { m_Limit = value; }
        }

        /// <summary>
        /// The game type for this game.
        /// </summary>
        public PokerGameType GameType
        {
            get { return m_GameType; }
            protected set { m_GameType = value; }
        }

        /// <summary>
        /// The currency in which all monetary units are expressed in.
        /// </summary>
        public CurrencyCode Currency 
        {
            get { return m_Currency; }
            protected set { m_Currency = value; }
        }
        
        /// <summary>
        /// Whether the current user is seated.
        /// </summary>
        public virtual bool IsUserSeated
        {
            get { return m_IsUserSeated; }
            // Raises a change on every set, even when the value is the same.
            set
            {
                m_IsUserSeated = value;
                RaisePropertyChanged("IsUserSeated");
            }
        }

        public virtual bool IsUserEliminated
        {
            get { return m_IsUserEliminated; }
            set
            {
                m_IsUserEliminated = value;
                RaisePropertyChanged("IsUserEliminated");
            }
        }

        /// <summary>
        /// The number of seats for this game (0 if unlimited).
        /// </summary>
        public int MaxSeats
        {
            get { return m_MaxSeats; }
            protected set { m_MaxSeats = value; }
        }

        public bool IsTurbo
        {
            get { return m_bTurbo; }
            protected set { m_bTurbo = value; }
        }
    }
}
