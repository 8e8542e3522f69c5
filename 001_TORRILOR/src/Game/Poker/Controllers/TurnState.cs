/*
 * Holds the data for one player's turn at a poker table: the seat number, the actions offered,
 * several bet amounts, a raise count and two timeouts. Any code can read the properties, but only
 * code in the same assembly can set them. Reset puts every value back to its starting state, and
 * the constructor calls it, so a new instance and a reset one hold the same values.
 */
namespace TORRILOR.Game.Poker.Controllers
{
	public class TurnState
	{   
		/// <summary>
		/// Reset sets this to -1, not 0, so a turn with no seat assigned differs from one at seat
		/// 0.
		/// </summary>
		private int    m_SeatNo;
		private PokerPlayerActions m_AvailableActions;
		private decimal m_PreviousBetAmount;
		private decimal m_CurrentBetAmount;
		private decimal m_RaiseBetAmount;
		private decimal m_PotBetAmount;
		private decimal m_MaxBetAmount;
		private decimal m_RaiseIncrement;
		private int m_RaiseCount;
		private int m_Timeout;
		private int m_ExtraTimeout;		
		private decimal m_HalfPotBetAmount;
		private decimal m_TwoThirdsBetAmount;





		/// <summary>
		/// Calling Reset keeps the starting values in one place; without it SeatNo would start at 0
		/// instead of -1.
		/// </summary>
		public TurnState()
		{
			Reset();		
		}

		public int SeatNo 
		{
			get{ return m_SeatNo;}
			internal set { m_SeatNo = value; }
		}
	
		public PokerPlayerActions AvailableActions
		{
			get{ return m_AvailableActions;} 
			internal set{ m_AvailableActions = value; }
		}
	
		public decimal PreviousBetAmount
		{
			get { return m_PreviousBetAmount; }
			internal set { m_PreviousBetAmount = value; }
		}

		public decimal CurrentBetAmount
		{
			get { return m_CurrentBetAmount; }
			internal set { m_CurrentBetAmount = value; }
		}
                
                public decimal RaiseBetAmount
                {
                        get { return m_RaiseBetAmount; }
                        internal set { m_RaiseBetAmount = value; }
                }

                public decimal PotBetAmount
                {
                        get { return m_PotBetAmount; }
                        internal set { m_PotBetAmount = value; }
                }

                public decimal MaxBetAmount
                {
                        get { return m_MaxBetAmount; }
                        internal set { m_MaxBetAmount = value; }
                }

                public decimal RaiseIncrement
                {
                        get { return m_RaiseIncrement; }
                        internal set { m_RaiseIncrement = value; }
                }

                public int RaiseCount
                {
                        get { return m_RaiseCount; }
                        internal set { m_RaiseCount = value; }
                }

                public int Timeout
                {
                        get{return m_Timeout;}
                        internal set{m_Timeout = value; }
                }
		public int ExtraTimeout
		{
			get{return m_ExtraTimeout;}
			internal set{m_ExtraTimeout = value;}
		}

		public decimal HalfPotBetAmount
		{
			get { return m_HalfPotBetAmount; }
			internal set { m_HalfPotBetAmount = value; }
		}

		public decimal TwoThirdsBetAmount
		{
			get { return m_TwoThirdsBetAmount; }
			internal set { m_TwoThirdsBetAmount = value; }
		}

		/// <summary>
		/// Because Reset is internal, only code in the same assembly can clear an instance and
		/// reuse it for another turn.
		/// </summary>
		internal void Reset()
		{
			m_SeatNo	=  -1;
			// Until the internal setter supplies other actions, the turn offers None.
			m_AvailableActions = PokerPlayerActions.None;
			m_PreviousBetAmount = 0m;
			m_CurrentBetAmount = 0m;
			m_RaiseBetAmount = 0m;
			m_PotBetAmount = 0m;
			m_MaxBetAmount = 0m;
			m_RaiseIncrement = 0m;
			m_RaiseCount = 0;
			// Both timeouts start at zero until a value is assigned.
			m_Timeout = 0;
			m_ExtraTimeout = 0;
			m_HalfPotBetAmount = 0m;
			m_TwoThirdsBetAmount = 0m;
		}
	}
}
