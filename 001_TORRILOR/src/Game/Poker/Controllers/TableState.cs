using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// This is the state of the table. It is passed each time
    /// that a table state is requested.
    /// </summary>
    public class TableState
    {
        /// <summary>
        /// The community collection is created with this capacity, so a board never holds more than
        /// five cards.
        /// </summary>
        public const int MAX_COMMUNITYCARDS = 5;

        private CardCollection m_Community = null;
        /// <summary>
        /// -1 marks "no seat"; the same sentinel is used for the current turn and the client's own
        /// seat.
        /// </summary>
        private int m_DealerButton = -1;
        private PotCollection m_Pots = null;
        private string m_DealerAction = string.Empty;
        private string m_TournamentState = string.Empty;
        private int m_Secs = 0;
        private int m_CurrentTurnSeat = -1;
        private int m_PlayerExtraTimeSecs = 0;
        private int m_PlayerDETSecs = 0;
        private int m_WaitListSize = 0;
        private int m_MySeatNo = -1;
        private decimal m_Rake = 0;

        public TableState()
        {
            m_Community = new CardCollection(string.Empty, MAX_COMMUNITYCARDS);
            m_DealerButton = -1;
            m_Pots = new PotCollection();
            m_DealerAction = string.Empty;
            m_TournamentState = string.Empty;
            m_Secs = 0;
            m_CurrentTurnSeat = -1;
            m_MySeatNo = -1;
            m_PlayerExtraTimeSecs = 0;
            m_PlayerDETSecs = 0;
            m_WaitListSize = 0;
            m_Rake = 0;
        }

        /// <summary>
        /// Takes the collections as given with no copy or null check, so a null community or pots
        /// here makes Reset throw.
        /// </summary>
        public TableState(CardCollection community, int dealerButton, PotCollection pots, decimal rake, string dealerAction,
            string tournamentState, int secs, int currentTurnSeat, int playerExtraTimeSecs,
            int playerDETSecs, int waitListSize, int mySeatNo)
        {
            m_Community = community;
            m_DealerButton = dealerButton;
            m_Pots = pots;
            m_DealerAction = dealerAction;
            m_TournamentState = tournamentState;
            m_Secs = secs;
            m_CurrentTurnSeat = currentTurnSeat;
            m_PlayerExtraTimeSecs = playerExtraTimeSecs;
            m_PlayerDETSecs = playerDETSecs;
            m_WaitListSize = waitListSize;
            m_MySeatNo = mySeatNo;
            m_Rake = rake;
        }

        /// <summary>
        /// Clears the existing collections in place rather than replacing them, so any holder of
        /// Community or Pots sees the cleared contents.
        /// </summary>
        internal void Reset()
        {
            m_Community.Clear(false);
            // Unlike the constructors, the button resets to 0 rather than -1, so after a reset it
            // reads as a seat number, not "no seat".
            m_DealerButton = 0;
            m_Pots.Clear();
            m_DealerAction = string.Empty;
            m_TournamentState = string.Empty;
            m_Secs = 0;
            m_CurrentTurnSeat = -1;
            m_PlayerExtraTimeSecs = 0;
            m_PlayerDETSecs = 0;
            m_WaitListSize = 0;
            // Reset forgets the client's seat as well, so it must be set again before
            // seat-relative logic runs.
            m_MySeatNo = -1;
            m_Rake = 0;
        }

        // Community cards
        public CardCollection Community
        {
            get { return m_Community; }
            set { m_Community = value; }
        }

        // Dealer button seat no.
        public int DealerButton
        {
            get { return m_DealerButton; }
            set { m_DealerButton = value; }
        }

        // The pots.
        public PotCollection Pots
        {
            get { return m_Pots; }
            set { m_Pots = value; }
        }

        // Last dealer action
        public string DealerAction
        {
            get { return m_DealerAction; }
            set { m_DealerAction = value; }
        }

        // What the tournament's current state is
        public string TournamentState
        {
            get { return m_TournamentState; }
            set { m_TournamentState = value; }
        }

        // Seconds for the current player until timeout can occur
        public int Secs
        {
            get { return m_Secs; }
            set { m_Secs = value; }
        }

        // The seat no which belongs to the client
        public int MySeatNo
        {
            get { return m_MySeatNo; }
            set { m_MySeatNo = value; }
        }

        // The seat no of the player to go next
        public int CurrentTurnSeat
        {
            get { return m_CurrentTurnSeat; }
            set { m_CurrentTurnSeat = value; }
        }

        // The amount of seconds the player has available extra time
        public int PlayerExtraTimeSecs
        {
            get { return m_PlayerExtraTimeSecs; }
            set { m_PlayerExtraTimeSecs = value; }
        }

        // The amount of seconds the player has available DET Secs 
        public int PlayerDETSecs
        {
            get { return m_PlayerDETSecs; }
            set { m_PlayerDETSecs = value; }
        }

        // The size of the waiting list
        public int WaitListSize
        {
            get { return m_WaitListSize; }
            set { m_WaitListSize = value; }
        }

        // The rake for holdem style games
        public decimal Rake
        {
            get { return m_Rake; }
            set { m_Rake = value; }
        }

        /// <summary>
        /// MySeatNo is left out of this text, so two states differing only in the client's seat
        /// print the same.
        /// </summary>
        public override string ToString()
        {
            return string.Format("community={0},button={1},pots={2},dealer={3},state={4},secs={5},turn={6},extra time={7},det={8},waitlist={9},rake={10}",
                m_Community, m_DealerButton, m_Pots, m_DealerAction, m_TournamentState, m_Secs, m_CurrentTurnSeat,
                m_PlayerExtraTimeSecs, m_PlayerDETSecs, m_WaitListSize, m_Rake);
        }
    }
}
