/*
 * Holds the client-side state of one poker table for data binding: community cards, main and side
 * pots, hand-progress flags, the player's available actions and pre-actions, raise history and
 * wait-list position. Snapshots come in through SetState (table), SetPlayerTurn (turn) and
 * UpdateActionStates / UpdatePreActionStates (action slots). Each of these, and ResetForNextHand,
 * wraps its writes in EnableChangeNotifies(false, true) and re-enables in a finally block. The
 * override forwards that switch to the turn, the community cards and the side pots. Owner must be
 * a PokerTableZone: Me, the Can* checks and the fold-to-any-bet shortcut are all resolved through
 * it.
 */
using System;
using System.Collections.Generic;

using TORRILOR;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Zones;

namespace TORRILOR.Game.Poker.Actors
{	
	///////////////////////////////////////////////////////
	///// PokerTable
	///
	/// <summary>
	/// Poker Table
	/// </summary>
	public class PokerTable : Actor
	{
		/// <summary>
		/// Gives every reference field an empty instance so getters do not return null before the
		/// first SetState. m_CurrentPlayerTurn and m_ActiveBuyIn keep their defaults until they are
		/// set later.
		/// </summary>
		public PokerTable(PokerTableZone owner) : base(owner)
		{
			m_CurHandID = String.Empty;
			m_LastHandID = String.Empty;
			m_FirstHandID = String.Empty;
			m_Currency = CurrencyCode.Unknown;
			// The total pot starts at zero in CurrencyCode.Unknown. UpdateTotalPot keeps this
			// currency, so it changes only when TotalPot is assigned a new Money.
			m_TotalPot = new Money(m_Currency, decimal.Zero);
			m_bSeatAssigned = false;
			m_State = new TableState();
			m_CurrentStakes = new Stake(decimal.Zero, decimal.Zero, default(CurrencyCode));
			m_CurrentTurn = new PlayerTurn();
			m_Community = new CardCollection(String.Empty, 5);
			m_MainPot = new Pot(decimal.Zero);
			m_SidePots = new PotCollection();
			m_HandIdHistory = new BindableList<string>(true);
			m_RakeStack = new Pot(decimal.Zero, null);
			// -1 makes IsInWaitList false from the start, because that check needs a position
			// above zero.
			m_WaitListPosition = -1;
			m_WaitListLength = 0;
			m_ActivePreAction = PreActions.None;
			
			m_AvailablePreActions = new Set<PreActions>();
			
			// The slot counts, 3 action slots and 6 pre-action slots, bound every loop in
			// ClearActionStates, UpdateActionStates, ClearPreActionStates, UpdatePreActionStates
			// and UpdateActivePreAction.
			m_ActionStates = new ActionStateCollection<PokerPlayerActions, ActionStateIndex>(3, PokerPlayerActions.None);
			m_PreActionStates = new ActionStateCollection<PreActions, PreActionStateIndex>(6, PreActions.None);
			
			m_RaiseCount = 0;
			m_RaiseAmounts = new List<decimal>();
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////////////////
		//// Public Properties
		///
		
		/// <summary>
		/// Community Cards
		/// </summary>
		public CardCollection Community
		{
			get
			{
				return m_Community;
			}
		}

		/// <summary>
		/// Side Pots
		/// </summary>
		public PotCollection SidePots
		{
			get
			{
				return m_SidePots;
			}
		}
		
		/// <summary>
		/// Main Pot
		/// </summary>
		public Pot MainPot
		{
			get
			{
				return m_MainPot;
			}
		}

		public BuyinInfo? ActiveBuyIn
		{
			get
			{
				return m_ActiveBuyIn;
			}
			// Unlike the IF-changed setters, this one raises the notification even when the same
			// value is assigned again.
			internal set
			{
				m_ActiveBuyIn = value;
				RaisePropertyChanged(s_ActiveBuyInProperty);
			}
		}
		
		/// <summary>
		/// Dealer Button
		/// </summary>
		public int DealerButton
		{
			get
			{
				return m_State.DealerButton;
			}
		}
		
		/// <summary>
		/// last dealer action
		/// </summary> 
		public string DealerAction 
		{ 
		    get 
		    { 
		        return m_State.DealerAction; 
		    } 
		}
	            
        /// <summary>
	    /// Rake Amount per round
	    /// </summary>
        public decimal Rake
        {
            get
            {
                return m_State.Rake;
            }
        }
        
        /// Rake pot for the round
        public Pot RakeStack
        {
            get
            {
                return m_RakeStack;
            }
        }
        
        /// <summary>
        /// tournament state.
        /// </summary>
        public string TournamentState
        {
            get
            {
                return m_State.TournamentState;
            }
        }

        /// <summary>
        /// Less Than Break Timer Seconds
        /// </summary>
        public int Secs
        {
            get
            {
                return m_State.Secs;
            }
        }
        
        /// <summary>
        /// Extra tiem in seconds
        /// </summary>        
        public int PlayerExtraTimeSecs
        {
            get
            {
                return m_State.PlayerExtraTimeSecs;
            }
        }
        
        /// <summary>
        /// Player in Deep Thinking Time
        /// </summary>        
        public int PlayerDETSecs
        {
            get
            {
                return m_State.PlayerDETSecs;
            }
        }
        
        /// <summary>
        /// my seat number 
        /// </summary>
		public int MySeatNo
		{
		    get
		    {
		        return m_State.MySeatNo;
		    }
		}

		#region Action States
		/// <summary>
		/// True when the player's stack covers the half-pot bet minus what they have already bet.
		/// Example: HalfPotBetAmount 30, CurrentBet 10 and Money 20 gives 20 &gt;= 20, so true.
		/// False when Me is null.
		/// </summary>
		public bool CanHalfPotBet
		{
			get
			{
				DebugUtil.AssertNotNull((PokerTableZone)Owner);
				if (Me != null && Me.Money.Amount >= (CurrentTurn.HalfPotBetAmount - Me.CurrentBet.Amount)) return true;
				return false;
			}
		}
		
		/// <summary>
		/// Same test as CanHalfPotBet, but against TwoThirdsBetAmount from the current turn.
		/// </summary>
		public bool CanTwoThirdsPotBet
		{
			get
			{
				DebugUtil.AssertNotNull((PokerTableZone)Owner);
				if (Me != null && Me.Money.Amount >= (CurrentTurn.TwoThirdsBetAmount - Me.CurrentBet.Amount)) return true;
				return false;
			}
		}
		
		/// <summary>
		/// Same test against the full PotBetAmount. At pot-limit tables CanMaxLimitBet is its
		/// complement whenever Me is not null.
		/// </summary>
		public bool CanPotBet
		{
			get
			{
				DebugUtil.AssertNotNull((PokerTableZone)Owner);
				if (Me != null && Me.Money.Amount >= (CurrentTurn.PotBetAmount - Me.CurrentBet.Amount)) return true;
				return false;
			}
		}

		/// <summary>
		/// True only at pot-limit tables when the stack cannot cover a full pot bet. Example:
		/// PotBetAmount 100, CurrentBet 0 and Money 60 gives 60 &lt; 100, so true. Other limit
		/// types always give false.
		/// </summary>
		public bool CanMaxLimitBet
		{
			get
			{
				PokerTableZone tableZone = (PokerTableZone)Owner;
				DebugUtil.AssertNotNull(tableZone);

				if (tableZone.Limit == PokerLimitType.PotLimit && Me != null)
				{
					if (Me.Money.Amount < (CurrentTurn.PotBetAmount - Me.CurrentBet.Amount)) return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// The checks run in order. No player gives false. Pot limit gives false whatever the
		/// stack. Fixed limit gives true whatever the stack. Otherwise all-in is offered when
		/// MaximumBetAmount reaches the stack: maximum 500 with Money 300 gives true, and maximum
		/// 200 with Money 300 gives false.
		/// </summary>
		public bool CanAllIn
		{
			get
			{
				PokerTableZone pokerZone = (PokerTableZone)Owner;
				DebugUtil.AssertNotNull(pokerZone);
				if (Me == null)
				{
					return false;
				}
				else if (pokerZone.Limit == PokerLimitType.PotLimit)
				{
					return false;
				}
				else if (pokerZone.Limit == PokerLimitType.FixedLimit)
				{
					return true;
				}
				else if (CurrentTurn.MaximumBetAmount >= Me.Money.Amount)
				{
					return true;
				}
				return false;
			}
		}
		#endregion
		
        /// <summary>
        /// Looked up through the owner zone on every read, so it can be null when no seat is taken.
        /// SetState raises the Me notification alongside MySeatNo for that reason.
        /// </summary>
        public PokerPlayer Me
        {
            get
            {
                return ((PokerTableZone) Owner).GetMe();
            }
        }

		/// <summary>
		/// Current Turn Player
		/// </summary>
		public PokerPlayer CurrentTurnPlayer
		{
			get
			{
				// Assigned only in SetPlayerTurn. It is not cleared by ResetForNextHand.
				return m_CurrentPlayerTurn;
			}
		}
		
		public PlayerTurn CurrentTurn
		{
		    get
		    {
		        return m_CurrentTurn;
		    }
		}

		/// <summary>
		/// Current Hand ID
		/// </summary>
		public string CurrentHandID
		{
			get
			{
				return m_CurHandID;
			}
			// Null or empty values are ignored, so the previous hand id survives an empty update.
			// LastHandID and FirstHandID accept empty values.
			internal set
			{
				if (!String.IsNullOrEmpty(value))
				{
				    RaisePropertyIFChanged(ref m_CurHandID, value, s_CurrentHandIDProperty);
				}
			}
		}

		/// <summary>
		/// Last Hand ID
		/// </summary>
		public string LastHandID
		{
			get
			{
				return m_LastHandID;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_LastHandID, value, s_LastHandIDProperty);
			}
		}

		/// <summary>
		/// First Hand ID
		/// </summary>
		public string FirstHandID
		{
			get
			{
				return m_FirstHandID;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_FirstHandID, value, s_FirstHandIDProperty);
			}
		}
		
		/// <summary>
		/// Hand ID History
		/// </summary>
		public BindableList<string> HandIDHistory
		{
			get
			{
				return m_HandIdHistory;
			}
		}
		
		/// <summary>
		/// Stakes for this table.
		/// </summary>
		public Stake CurrentStakes
		{
		    get
		    {
		        return m_CurrentStakes;
		    }
		    internal set
		    {
                m_CurrentStakes = value;
                RaisePropertyChanged(s_CurrentStakesProperty);
    		}
		}
		
		/// <summary>
		/// currency for this table
		/// </summary>
		public CurrencyCode Currency
		{
		    get
		    {
		        return m_Currency;
    		}
		    // Changing the currency does not rebuild m_TotalPot. The total pot keeps its old
		    // currency until TotalPot is assigned.
		    internal set
		    {
		        if (m_Currency != value)
		        {
                    m_Currency = value;
                    RaisePropertyChanged(s_CurrencyProperty);
                }
    		}
		}
		
		/// <summary>
		/// Total Pot = Main Pot + Side Pots
		/// </summary>
		public Money TotalPot
		{
		    get
		    {
		        return m_TotalPot;
		    }
	        // Public, and it notifies even when the value is unchanged.
	        set
	        {
	            m_TotalPot = value;
	            RaisePropertyChanged(s_TotalPotProperty);
	        }
		}
		
		/// <summary>
		/// Replaces only the amount and keeps the pot's current currency. Equal amounts raise no
		/// notification. Example: total 40, then UpdateTotalPot(40) does nothing, while
		/// UpdateTotalPot(55) rebuilds the Money and notifies.
		/// </summary>
		public void UpdateTotalPot(decimal amount)
		{
			if (m_TotalPot.Amount != amount)
			{
				m_TotalPot = new Money(m_TotalPot.Currency, amount);
				RaisePropertyChanged(s_TotalPotProperty);
			}
		}
		
		/// <summary>
		/// Re-raises the TotalPot notification without changing the value, for callers that mutated
		/// related data and need bindings to re-read.
		/// </summary>
		public void RefreshTotalPot()
		{
			RaisePropertyChanged(s_TotalPotProperty);
		}
		
		
		/// <summary>
		/// flag_is_seat_assigned
		/// </summary>
		public bool IsSeatAssigned
		{
			get
			{
				return m_bSeatAssigned;
			}
			internal set
			{
                RaisePropertyIFChanged(ref m_bSeatAssigned, value, s_IsSeatAssignedProperty);
    		}
		}

		#region Hand Progress
		/// <summary>
		/// Hand Started
		/// </summary>
		public bool HandStarted
		{
			get
			{
				return m_bHandStarted;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bHandStarted, value, s_HandStartedProperty);
			}
		}

		/// <summary>
		/// Hand Dealt
		/// </summary>
		public bool HandDealt
		{
			get
			{
				return m_bHandDealt;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bHandDealt, value, s_HandDealtProperty);
			}
		}

		/// <summary>
		/// Table Small Blind Posted
		/// </summary>
		public bool PostedSB
		{
			get
			{
				return m_bPostedSB;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bPostedSB, value, s_PostedSBProperty);
			}
		}

		/// <summary>
		/// Table Big Blind Posted
		/// </summary>
		public bool PostedBB
		{
			get
			{
				return m_bPostedBB;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bPostedBB, value, s_PostedBBProperty);
			}
		}

		/// <summary>
		/// Dealer Button posted
		/// </summary>
		public bool PostedDB
		{
			get
			{
				return m_bPostedDB;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bPostedDB, value, s_PostedDBProperty);
			}
		}
		
		/// <summary>
		/// Anti posted
		/// </summary>
		public bool PostedAnti
		{
			get
			{
				return m_bPostedAnti;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bPostedAnti, value, s_PostedAntiProperty);
			}
		}	

		/// <summary>
		/// Bring in posted
		/// </summary>
		public bool PostedBringIn
		{
			get
			{
				return m_bPostedBringIn;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bPostedBringIn, value, s_PostedBringInProperty);
			}
		}	
		
		/// <summary>
		/// Table Waiting BB
		/// </summary>
		public bool WaitingBB
		{
			get
			{
				return m_bWaitingBB;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bWaitingBB, value, s_WaitingBBProperty);
			}
		}

		/// <summary>
		/// Table Flopped
		/// </summary>
		public bool Flopped
		{
			get
			{
				return m_bFlopped;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bFlopped, value, s_FloppedProperty);
			}
		}

		/// <summary>
		/// Table Flopped
		/// </summary>
		public bool TableFlopped
		{
			get
			{
				return m_bTableFlopped;
			}
			// A plain field write. It raises no notification, and ResetForNextHand does not clear
			// it, unlike Flopped.
			set
			{
				m_bTableFlopped = value;
			}
		}
		
		/// <summary>
		/// Table Won Hand
		/// </summary>
		public bool WonHand
		{
			get
			{
				return m_bWonHand;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bWonHand, value, s_WonHandProperty);
			}
		}

		/// <summary>
		/// Table Show Down
		/// </summary>
		public bool ShowDown
		{
			get
			{
				return m_bShowDown;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bShowDown, value, s_ShowDownProperty);
			}
		}

		/// <summary>
		/// Table Folded
		/// </summary>
		public bool Folded
		{
			get
			{
				return m_bFolded;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bFolded, value, s_FoldedProperty);
			}
		}	

		/// <summary>
		/// Table Is All In
		/// </summary>
		public bool IsAllIn
		{
			get
			{
				return m_bIsAllIn;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bIsAllIn, value, s_IsAllInProperty);
			}
		}
		
		/// <summary>
		/// Table wait for Rebuy, Addon cycle times with tournament, so it should be defined in Table.
		/// </summary>
		public bool WaitForRebuy
		{
			get
			{
				return m_bWaitForRebuy;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bWaitForRebuy, value, s_WaitForRebuyProperty);
			}
		}
		#endregion Hand Progress
		
		/// <summary>
		/// flag Flags this table has acted this round.
		/// </summary>
		public bool MadeActionThisRound
		{
			get
			{
				return m_bMadeActionThisRound;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bMadeActionThisRound, value, s_MadeActionThisRoundProperty);
			}
		}
		
		/// <summary>
		/// flag Flags this table has acted this turn.
		/// </summary>
		public bool MadeActionThisTurn
		{
			get
			{
				return m_bMadeActionThisTurn;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bMadeActionThisTurn, value, s_MadeActionThisTurnProperty);
			}
		}

		/// <summary>
		/// PreAction Bet Amount
		/// </summary>
		public decimal PreActionBetAmount
		{
			get
			{
				return m_PreActionBetAmount;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_PreActionBetAmount, value, s_PreActionBetAmountProperty);
			}
		}

		/// <summary>
		/// PreAction Call Amount
		/// </summary>
		public decimal PreActionCallAmount
		{
			get
			{
				return m_PreActionCallAmount;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_PreActionCallAmount, value, s_PreActionCallAmountProperty);
			}
		}		
        
		/// <summary>
		/// Some Action Available
		/// </summary>
		public bool AnyAction
		{
			get
			{
				return m_bAnyAction;
			}
			internal set
			{
			    RaisePropertyIFChanged(ref m_bAnyAction, value, s_AnyActionProperty);
			}
		}

		/// <summary>
		/// Some PreAction Available
		/// </summary>
		public bool AnyPreAction
		{
			get
			{
				return m_bAnyPreAction;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bAnyPreAction, value, s_AnyPreActionProperty);
			}
		}
        
		/// <summary>
		/// Some Action to enable bet slider
		/// </summary>
		public bool AnyBetAction
		{
			get
			{
				return m_bAnyBetAction;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bAnyBetAction, value, s_AnyBetActionProperty);
			}
		}
		
		/// <summary>
		/// Bring in and Bet Action Available
		/// </summary>
		public bool BringInAndBetAction
		{
			get
			{
				return m_bBringInAndBetAction;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_bBringInAndBetAction, value, s_BringInAndBetActionProperty);
			}
		}

		/// <summary>
		/// Active PreAction
		/// </summary>
		public PreActions ActivePreAction
		{
			get
			{
				return m_ActivePreAction;
			}
			// The order matters. The new value is stored first, so UpdateActivePreAction and the
			// fold-to-any-bet check both read it. Listeners are notified last, after any automatic
			// action has been sent.
			internal set
			{
				if (m_ActivePreAction != value)
				{
					m_ActivePreAction = value;
					UpdateActivePreAction();
					CheckForFoldToAnyBetSpecialCase();
					RaisePropertyChanged(s_ActivePreActionProperty);
				}
			}
		}
		
		/// <summary>
		/// When FoldToAnyBet is chosen while it is already this player's turn, it acts at once. It
		/// prefers Check when that is valid and falls back to Fold. It does nothing when the owner
		/// is not a PokerTableZone or it is not this player's turn.
		/// </summary>
		private void CheckForFoldToAnyBetSpecialCase()
		{
			if (m_ActivePreAction == PreActions.FoldToAnyBet)
			{
				// Special Case, immediatly trigger the fold or check to any bet pre-action.
				PokerTableZone pokerTableZone = Owner as PokerTableZone;
				if (pokerTableZone != null && pokerTableZone.IsMyTurn)
				{
					if(pokerTableZone.IsValidAction(PokerPlayerActions.Check))
					{
						pokerTableZone.ActionCheck();
					}
					else if(pokerTableZone.IsValidAction(PokerPlayerActions.Fold))
					{
						pokerTableZone.ActionFold();
					}
				}
			}
		}
            
		/// <summary>
		/// Last Taken Amount
		/// </summary>
		public decimal LastActionAmount
		{
			get
			{
				return m_LastActionAmount;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_LastActionAmount, value, s_LastActionAmountProperty);
			}
		}

		/// <summary>
		/// Last Raise Taken Amount
		/// </summary>
		public decimal LastRaiseAmount
		{
			get
			{
				return m_LastRaiseAmount;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_LastRaiseAmount, value, s_LastRaiseAmountProperty);
			}
		}

		/// <summary>
		/// Previous Bet Amount
		/// </summary>
		public decimal PreviousAmount
		{
			get
			{
				return m_PreviousAmount;
			}
			internal set
			{
			
				RaisePropertyIFChanged(ref m_PreviousAmount, value, s_PreviousAmountProperty);
			}
		}

		/// <summary>
		/// Call Amount
		/// </summary>
		public decimal CallAmount
		{
			get
			{
				return m_CallAmount;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_CallAmount, value, s_CallAmountProperty);
			}
		}

		/// <summary>
		/// Bet Slider Amount Changed Increment
		/// </summary>
		public decimal BetSliderIncrement
		{
			get
			{
				return m_BetSliderIncrement;
			}
			internal set
			{
				RaisePropertyIFChanged(ref m_BetSliderIncrement, value, s_BetSliderIncrementProperty);
			}
		}

		/// <summary>
		/// Available PreActions
		/// </summary>
		public Set<PreActions> AvailablePreActions
		{
			get
			{
				return m_AvailablePreActions;
			}
		}
		
		/// <summary>
		/// ActionStates
		/// </summary>
		public ActionStateCollection<PokerPlayerActions,ActionStateIndex> ActionStates
		{
			get
			{
				return m_ActionStates;
			}
		}
		
		/// <summary>
		/// PreActionStates
		/// </summary>
		public ActionStateCollection<PreActions,PreActionStateIndex> PreActionStates
		{
			get
			{
				return m_PreActionStates;
			}
		}

        /// <summary>
        /// current wait list position
        /// </summary>
		public int WaitListPosition
		{
			get
			{
				return m_WaitListPosition;
			}
			internal set
			{
				// The boolean result of RaisePropertyIFChanged gates the dependent IsInWaitList
				// notification, so that notification fires only when the position actually
				// changed.
				if (RaisePropertyIFChanged(ref m_WaitListPosition, value, s_WaitListPositionProperty))
				{
                    RaisePropertyChanged(s_IsInWaitListProperty);
				}
			}
		}

        /// <summary>
        /// current wait list size
        /// </summary>
		public int WaitListLength
		{
			get
			{
				return m_WaitListLength;
			}
			internal set
			{
				// Same pattern: IsWaitListEmpty is re-notified only when the length changed.
				if (RaisePropertyIFChanged(ref m_WaitListLength, value, s_WaitListLengthProperty))
				{
                    RaisePropertyChanged(s_IsWaitListEmptyProperty);
				}
			}
		}
		
		/// <summary>
		/// is owner is in wait list
		/// </summary>
		public bool IsInWaitList
		{
			get
			{
				// Positions count from 1. Both 0 and the initial -1 mean the player is not
				// waiting.
				return WaitListPosition > 0;
			}
		}
		
		/// <summary>
		/// is is wait list empty
		/// </summary>
		public bool IsWaitListEmpty
		{
			get
			{
				// Derived from WaitListLength, which SetState copies from the table snapshot's
				// WaitListSize.
				return WaitListLength < 1;
			}
		}
		
		/// <summary>
		/// raise count for this table.
		/// </summary>
		public int RaiseCount
		{
		    get
		    {
		        // Assigned only by UpdateRaiseIncrements and zeroed by ResetForNextHand.
		        return m_RaiseCount;
		    }
		}
		
		/// <summary>
		/// Current raise amounts for all bet levels (list index is bet level).
		/// </summary>
		public List<decimal> RaiseAmounts
		{
		    get
		    {
		        // UpdateRaiseIncrements swaps in a new list instance, so a reference kept from an
		        // earlier read will not see later increments. ResetForNextHand, by contrast,
		        // clears the current list in place.
		        return m_RaiseAmounts;
		    }
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////////////////
		//// Implementation
		///

		internal  void Reset()
		{
			// Hand fields are cleared first. SetState then compares the old snapshot with a fresh
			// TableState and raises a change for every field that differed.
			ResetForNextHand();
			SetState(new TableState());
		}
		
		/// <summary>
		/// reset only variables attached to poker hands. 
		/// </summary>
		internal void ResetForNextHand()
		{
			// Suppresses notifications with caching requested while the flags are cleared, and
			// re-enables them in finally even if a step throws.
			EnableChangeNotifies(false, true);
			try
			{
	            // Reset Table for Next Hand
				m_Community.Clear(false);
				m_MainPot.Amount = decimal.Zero;
				m_SidePots.Clear();
	
				// Rest Flags and Actions
				HandStarted = false;
	            HandDealt = false;
				PostedSB = false;
				PostedBB = false;
				PostedDB = false;
				PostedAnti = false;
				PostedBringIn = false;
				WaitingBB = false;
				Flopped = false;
				WonHand = false;
				ShowDown = false;
				Folded = false;
				IsAllIn = false;
				// Not every flag is reset here. MadeActionThisTurn, TableFlopped, WaitForRebuy,
				// BringInAndBetAction, the amount properties and the hand ids keep their values
				// into the next hand.
				MadeActionThisRound = false;
				AnyAction = false;
				AnyPreAction = false;
				AnyBetAction = false;
				CurrentTurn.Reset();
				// Goes through the setter, so the pre-action slots' Active flags are recomputed,
				// but only if a pre-action was set. The assignment is a no-op when it is already
				// None.
				ActivePreAction = PreActions.None;		
				AvailablePreActions.Clear();			
				ClearActionStates();
				ClearPreActionStates();
				
				// Reset Raise
				m_RaiseCount = 0;
				// Clears the current list in place and raises no RaiseCount or RaiseAmounts
				// notification here, unlike UpdateRaiseIncrements.
				m_RaiseAmounts.Clear();
			}
			finally
			{
				EnableChangeNotifies(true, false);
			}
		}

		internal void SetState(TableState state)
		{
			EnableChangeNotifies(false, true);
			try
			{
				// The previous snapshot is kept only to compare scalar fields and decide which
				// notifications to raise.
				TableState prevState = m_State;
				// Pots[0] becomes the main pot and the remaining entries, from index 1, become the
				// side pots. An empty Pots list sets the main pot to zero. Community cards are
				// loaded from the same snapshot.
				m_State = state;
				
				// Community
				m_Community.Set(m_State.Community, true);
		
				// Main Pot
				m_MainPot.Amount = (m_State.Pots.Count > 0) ? m_State.Pots[0].Amount : decimal.Zero;
				
				// Side Pots
				m_SidePots.Set(m_State.Pots, 1);
				
		        // Dealer Button
		        if (prevState.DealerButton != state.DealerButton)
		        {
		            RaisePropertyChanged(s_DealerButtonProperty);
		        }
    
		        // Dealer Action
		        if (prevState.DealerAction != state.DealerAction )
		        {
		            RaisePropertyChanged(s_DealerActionProperty);
		        }

    	        // TournamentState
    	        if (prevState.TournamentState != state.TournamentState)
    	        {
    	            RaisePropertyChanged(s_TournamentStateProperty);
    	        }

    	        // Less Than Break Secs
    	        if (prevState.Secs != state.Secs)
    	        {
    	            RaisePropertyChanged(s_SecsProperty);
    	        }
    	        
    	        // Extra Secs
    	        if (prevState.PlayerExtraTimeSecs != state.PlayerExtraTimeSecs)
    	        {
    	            RaisePropertyChanged(s_PlayerExtraTimeSecsProperty);
    	        }
    	        
    	        // Deep Thinking Time
    	        if (prevState.PlayerDETSecs != state.PlayerDETSecs)
    	        {
    	            RaisePropertyChanged(s_PlayerDETSecsProperty);
    	        }
    	        
    	        // Rake
    	        if (prevState.Rake != state.Rake)
    	        {
    	            // The rake stack is rebuilt as a new Pot only when the rake changes. Only the
    	            // Rake notification is raised, so bindings that hold RakeStack must re-read it
    	            // on Rake.
    	            m_RakeStack = new Pot(state.Rake);    	            
    	            RaisePropertyChanged(s_RakeProperty);
    	        }

                // wait list length
                WaitListLength = state.WaitListSize;
    	        
    	        // My Seat No
    	        if (prevState.MySeatNo != state.MySeatNo)
    	        {
    	            // Me is derived from the owner zone's view of the seat, so it is announced
    	            // together with the seat number.
    	            RaisePropertyChanged(s_MySeatNoProperty);
    	            RaisePropertyChanged(s_MeProperty);
    	        }
			} 
			finally 
			{
				EnableChangeNotifies(true, false);
			}
		}
		
		/// <summary>
		/// Stores the acting player, loads the turn snapshot and records the raise increment. It
		/// then raises the whole bet group, because CurrentTurnPlayer and every Can* flag are
		/// derived from the turn.
		/// </summary>
		internal void SetPlayerTurn(PokerPlayer player, TurnState turnState)
		{
			EnableChangeNotifies(false, true);
			try 
			{
				m_CurrentPlayerTurn = player;
				m_CurrentTurn.SetState(turnState);
				UpdateRaiseIncrements(turnState.RaiseCount, turnState.RaiseIncrement);
				RaisePropertyChanged(s_BetPropertiesGroup);
			} 
			finally 
			{
				EnableChangeNotifies(true, false);
			}
		}
		
		internal void ClearActionStates()
		{
			// Every slot is cleared to None and default(Money). This drops its currency, whereas
			// UpdateActionStates keeps the currency when it zeroes a slot.
			for (int i=0; i<m_ActionStates.Count; i++)
			{
				m_ActionStates[i].Action = PokerPlayerActions.None;
				m_ActionStates[i].Amount = default(Money);
			}
            AnyAction = false;
            AnyBetAction = false;
		}
		
		internal void ClearPreActionStates()
		{
			for (int i=0; i<m_PreActionStates.Count; i++)
			{
				m_PreActionStates[i].Action = PreActions.None;
				m_PreActionStates[i].Amount = default(Money);
			}
            AnyPreAction = false;
		}
				
		/// <summary>
		/// Copies the incoming slots by index, up to this table's own three slots. Extra incoming
		/// entries are ignored, and missing ones are zeroed. Example: an info list with two entries
		/// fills slots 0 and 1 and resets slot 2 to None. AnyBetAction turns true when any slot
		/// holds Bet, Raise or Client_BetOrRaiseAllIn.
		/// </summary>
		internal void UpdateActionStates(ActionStateCollection<PokerPlayerActions,ActionStateIndex> info)
		{
            // set any Action available flag.
			bool anyAction = false;
			bool anyBetAction = false;
			for (int i=0; i < m_ActionStates.Count; i++)
			{
                if (info.Count > i)
                {
					m_ActionStates[i].Amount = info[i].Amount;
					m_ActionStates[i].Action = info[i].Action;
					if (info[i].Action != PokerPlayerActions.None)
					{
						anyAction = true;
					}
					
					if (info[i].Action == PokerPlayerActions.Bet ||
						info[i].Action == PokerPlayerActions.Raise ||
						info[i].Action == PokerPlayerActions.Client_BetOrRaiseAllIn)
					{
						anyBetAction = true;
					}
                }
                else
                {
					// Zeroes the amount but keeps the slot's existing currency.
					m_ActionStates[i].Amount = new Money(m_ActionStates[i].Amount.Currency, decimal.Zero);
					m_ActionStates[i].Action = PokerPlayerActions.None;
                }
			}
			// The summary flags are computed from all slots and written once, after the loop, so
			// each raises at most one notification.
			AnyAction = anyAction;
			AnyBetAction = anyBetAction;
		}

		/// <summary>
		/// Same slot-copy rules as UpdateActionStates, over the six pre-action slots. It then
		/// reapplies the chosen pre-action, because the slot holding that action may have moved or
		/// disappeared.
		/// </summary>
		internal void UpdatePreActionStates(ActionStateCollection<PreActions,PreActionStateIndex> info)
		{
            // set any Action available flag.
			bool anyPreAction = false;
			for (int i=0; i < m_PreActionStates.Count; i++)
			{
                if (info.Count > i)
                {
					m_PreActionStates[i].Amount = info[i].Amount;
					m_PreActionStates[i].Action = info[i].Action;
					if (info[i].Action != PreActions.None)
					{
						anyPreAction = true;
					}
                }
                else
                {
					m_PreActionStates[i].Amount = new Money(m_PreActionStates[i].Amount.Currency, decimal.Zero);
					m_PreActionStates[i].Action = PreActions.None;
                }
			}
			AnyPreAction = anyPreAction;
			UpdateActivePreAction();
		}
		
		internal void UpdateActivePreAction()
		{
			for (int i=0; i < m_PreActionStates.Count; i++)
			{
				// A slot is active only when it holds the chosen pre-action. None never marks a
				// slot active, even though empty slots also hold None.
				m_PreActionStates[i].Active = (ActivePreAction != PreActions.None && 
					m_PreActionStates[i].Action == ActivePreAction);
			}
		}
		
		/// <summary>
		/// RaiseAmounts is indexed by raise count. A negative count means no bets or raises and
		/// empties the history. Example: amounts [2, 4] with count 1 and increment 6 gives [2, 6].
		/// Count 2 with increment 8 instead appends, giving [2, 4, 8].
		/// </summary>
		private void UpdateRaiseIncrements(int raiseCount, decimal raiseIncrement)
		{
			// store next raise increment
			List<decimal> raiseAmounts = new List<decimal>(m_RaiseAmounts);
			if (raiseCount >= 0)
			{
				if (raiseAmounts.Count < (raiseCount + 1))
				{
					raiseAmounts.Add(raiseIncrement);
				}
				else
				{
					raiseAmounts[raiseCount] = raiseIncrement;
				}
			}
			else
			{
				// no bets/raises - clear amounts.
				raiseAmounts.Clear();
			}
			
			// Both values are replaced and both notifications are always raised, even if nothing
			// changed.
			m_RaiseCount = raiseCount;
			m_RaiseAmounts = raiseAmounts;
			RaisePropertyChanged(s_RaiseCountProperty);
			RaisePropertyChanged(s_RaiseAmountsProperty);
		}
		
		/// <summary>
		/// manage change notifies.
		/// </summary>
		public override void EnableChangeNotifies(bool enable, bool cacheForLater)
		{
			// Every child object that produces notifications is switched together with the base,
			// so that suppression inside SetState and SetPlayerTurn also covers turn, card and
			// side-pot changes.
			m_CurrentTurn.EnableChangeNotifies(enable, cacheForLater);
			m_Community.EnableChangeNotifies(enable, cacheForLater);
			m_SidePots.EnableChangeNotifies(enable, cacheForLater);
			base.EnableChangeNotifies(enable, cacheForLater);
		}

		/// <summary>
		/// manage change notifies.
		/// </summary>
		public override void FlushSuppressedChangeNotifies(bool raise)
		{
			// Mirrors EnableChangeNotifies and flushes the same three child objects before the
			// base.
			m_CurrentTurn.FlushSuppressedChangeNotifies(raise);
			m_Community.FlushSuppressedChangeNotifies(raise);
			m_SidePots.FlushSuppressedChangeNotifies(raise);
			base.FlushSuppressedChangeNotifies(raise);
		}
		
		/// <summary>
		/// debug.
		/// </summary>
		public override string ToString()
		{
			return "PokerTable: " + base.ToString();
		}
		
		/// <summary>
		/// The latest table snapshot. It is replaced whole by SetState, and properties such as
		/// DealerButton, Rake and MySeatNo read straight from it.
		/// </summary>
		private TableState	m_State;
		private CardCollection	m_Community;
		private Pot			m_MainPot;
		private PotCollection m_SidePots;
		/// <summary>
		/// The player whose turn it is, as given to SetPlayerTurn. It may be null.
		/// </summary>
		private PokerPlayer m_CurrentPlayerTurn;
		private PlayerTurn m_CurrentTurn;
		private Money m_TotalPot;
        /// <summary>
        /// Null until a buy-in is assigned through the internal ActiveBuyIn setter.
        /// </summary>
        private BuyinInfo? m_ActiveBuyIn;
		
		private bool m_bHandStarted;
		private bool m_bHandDealt;
		private bool m_bPostedSB;
		private bool m_bPostedBB;
		private bool m_bPostedDB;
		private bool m_bPostedAnti;
		private bool m_bPostedBringIn;
		private bool m_bWaitingBB;
		private bool m_bFlopped;
		private bool m_bTableFlopped;
		private bool m_bWonHand;
		private bool m_bShowDown;
		private bool m_bFolded;
		private bool m_bMadeActionThisRound;
		private bool m_bMadeActionThisTurn;
		private bool m_bIsAllIn;
		private bool m_bSeatAssigned;
		private bool m_bWaitForRebuy;
		private int m_WaitListPosition;
		private int m_WaitListLength;

		private Stake m_CurrentStakes;
		private CurrencyCode m_Currency;
		
		/// <summary>
		/// The three hand id fields start as empty strings. CurrentHandID never goes back to empty
		/// once set.
		/// </summary>
		private String m_CurHandID;
		private String m_LastHandID;
		private String m_FirstHandID;
	    private BindableList<string> m_HandIdHistory;
		
        private decimal m_PreActionBetAmount;
		private decimal m_PreActionCallAmount;
        private PreActions m_ActivePreAction;
        
        private Set<PreActions> m_AvailablePreActions;
		private ActionStateCollection<PokerPlayerActions,ActionStateIndex> m_ActionStates;
		private ActionStateCollection<PreActions,PreActionStateIndex> m_PreActionStates;

		private bool m_bAnyAction;
		private bool m_bAnyPreAction;
		private bool m_bAnyBetAction;
		private bool m_bBringInAndBetAction;
		private decimal m_LastActionAmount;
		private decimal m_LastRaiseAmount;
		private decimal m_PreviousAmount;
		private decimal m_CallAmount;
		private decimal m_BetSliderIncrement;
		/// <summary>
		/// Rebuilt in SetState whenever the snapshot's rake differs from the previous one.
		/// </summary>
		private Pot m_RakeStack;

		private int m_RaiseCount;
		/// <summary>
		/// Swapped for a new list by UpdateRaiseIncrements and cleared in place by
		/// ResetForNextHand.
		/// </summary>
		private List<decimal> m_RaiseAmounts;
		
		private static readonly BindableObjectProperty s_ActiveBuyInProperty = BindableObjectProperty.Create("ActiveBuyIn");

		private static readonly BindableObjectProperty s_CurrentStakesProperty = BindableObjectProperty.Create("CurrentStakes");
		private static readonly BindableObjectProperty s_CurrencyProperty = BindableObjectProperty.Create("Currency");
		private static readonly BindableObjectProperty s_TotalPotProperty = BindableObjectProperty.Create("TotalPot");
		private static readonly BindableObjectProperty s_BetSliderIncrementProperty = BindableObjectProperty.Create("BetSliderIncrement");

		private static readonly BindableObjectProperty s_WaitListPositionProperty = BindableObjectProperty.Create("WaitListPosition");
		private static readonly BindableObjectProperty s_IsInWaitListProperty = BindableObjectProperty.Create("IsInWaitList");
		private static readonly BindableObjectProperty s_IsWaitListEmptyProperty = BindableObjectProperty.Create("IsWaitListEmpty");
		private static readonly BindableObjectProperty s_WaitListLengthProperty = BindableObjectProperty.Create("WaitListLength");

		private static readonly BindableObjectProperty s_DealerButtonProperty = BindableObjectProperty.Create("DealerButton");
		private static readonly BindableObjectProperty s_DealerActionProperty = BindableObjectProperty.Create("DealerAction");
		private static readonly BindableObjectProperty s_TournamentStateProperty = BindableObjectProperty.Create("TournamentState");
		private static readonly BindableObjectProperty s_SecsProperty = BindableObjectProperty.Create("Secs");
		private static readonly BindableObjectProperty s_PlayerExtraTimeSecsProperty = BindableObjectProperty.Create("PlayerExtraTimeSecs");
		private static readonly BindableObjectProperty s_PlayerDETSecsProperty = BindableObjectProperty.Create("PlayerDETSecs");
		private static readonly BindableObjectProperty s_RakeProperty = BindableObjectProperty.Create("Rake");
		private static readonly BindableObjectProperty s_MySeatNoProperty = BindableObjectProperty.Create("MySeatNo");

		/// <summary>
		/// Raised from SetState when MySeatNo changes, because Me is derived from the seat rather
		/// than stored.
		/// </summary>
		private static readonly BindableObjectProperty s_MeProperty = BindableObjectProperty.Create("Me");
		private static readonly BindableObjectProperty s_ActivePreActionProperty = BindableObjectProperty.Create("ActivePreAction");
		
		// Bet properties group
		private static readonly BindableObjectProperty s_CurrentTurnPlayerProperty = BindableObjectProperty.Create("CurrentTurnPlayer");
		private static readonly BindableObjectProperty s_CanAllInProperty = BindableObjectProperty.Create("CanAllIn");
		private static readonly BindableObjectProperty s_CanTwoThirdsPotBetProperty = BindableObjectProperty.Create("CanTwoThirdsPotBet");
		private static readonly BindableObjectProperty s_CanHalfPotBetProperty = BindableObjectProperty.Create("CanHalfPotBet");
		private static readonly BindableObjectProperty s_CanPotBetProperty = BindableObjectProperty.Create("CanPotBet");
		private static readonly BindableObjectProperty s_CanMaxLimitBetProperty = BindableObjectProperty.Create("CanMaxLimitBet");
		
		/// <summary>
		/// Raised as one group by SetPlayerTurn. Every member depends on the current turn or on its
		/// player, so all are refreshed whenever a new turn arrives.
		/// </summary>
		private static readonly BindableObjectProperty[] s_BetPropertiesGroup = new BindableObjectProperty[]{
			s_CurrentTurnPlayerProperty,
			s_CanAllInProperty,
			s_CanTwoThirdsPotBetProperty,
			s_CanHalfPotBetProperty,
			s_CanPotBetProperty,
			s_CanMaxLimitBetProperty
		};
		
		private static readonly BindableObjectProperty s_RaiseCountProperty = BindableObjectProperty.Create("RaiseCount");
		private static readonly BindableObjectProperty s_RaiseAmountsProperty = BindableObjectProperty.Create("RaiseAmounts");
		private static readonly BindableObjectProperty s_CurrentHandIDProperty = BindableObjectProperty.Create("CurrentHandID");
		private static readonly BindableObjectProperty s_LastHandIDProperty = BindableObjectProperty.Create("LastHandID");
		private static readonly BindableObjectProperty s_FirstHandIDProperty = BindableObjectProperty.Create("FirstHandID");

		private static readonly BindableObjectProperty s_IsSeatAssignedProperty = BindableObjectProperty.Create("IsSeatAssigned");
		private static readonly BindableObjectProperty s_HandStartedProperty = BindableObjectProperty.Create("HandStarted");
		private static readonly BindableObjectProperty s_HandDealtProperty = BindableObjectProperty.Create("HandDealt");
		private static readonly BindableObjectProperty s_PostedSBProperty = BindableObjectProperty.Create("PostedSB");
		private static readonly BindableObjectProperty s_PostedBBProperty = BindableObjectProperty.Create("PostedBB");
		private static readonly BindableObjectProperty s_PostedDBProperty = BindableObjectProperty.Create("PostedDB");
		private static readonly BindableObjectProperty s_PostedAntiProperty = BindableObjectProperty.Create("PostedAnti");
		private static readonly BindableObjectProperty s_PostedBringInProperty = BindableObjectProperty.Create("PostedBringIn");
		private static readonly BindableObjectProperty s_WaitingBBProperty = BindableObjectProperty.Create("WaitingBB");
		private static readonly BindableObjectProperty s_WonHandProperty = BindableObjectProperty.Create("WonHand");
		private static readonly BindableObjectProperty s_ShowDownProperty = BindableObjectProperty.Create("ShowDown");
		private static readonly BindableObjectProperty s_FoldedProperty = BindableObjectProperty.Create("Folded");
		private static readonly BindableObjectProperty s_FloppedProperty = BindableObjectProperty.Create("Flopped");
		private static readonly BindableObjectProperty s_IsAllInProperty = BindableObjectProperty.Create("IsAllIn");
		private static readonly BindableObjectProperty s_WaitForRebuyProperty = BindableObjectProperty.Create("WaitForRebuy");
		private static readonly BindableObjectProperty s_MadeActionThisRoundProperty = BindableObjectProperty.Create("MadeActionThisRound");
		private static readonly BindableObjectProperty s_MadeActionThisTurnProperty = BindableObjectProperty.Create("MadeActionThisTurn");

		private static readonly BindableObjectProperty s_PreActionBetAmountProperty = BindableObjectProperty.Create("PreActionBetAmount");
		private static readonly BindableObjectProperty s_PreActionCallAmountProperty = BindableObjectProperty.Create("PreActionCallAmount");
		
		private static readonly BindableObjectProperty s_AnyActionProperty = BindableObjectProperty.Create("AnyAction");
		private static readonly BindableObjectProperty s_AnyPreActionProperty = BindableObjectProperty.Create("AnyPreAction");
		private static readonly BindableObjectProperty s_AnyBetActionProperty = BindableObjectProperty.Create("AnyBetAction");
		private static readonly BindableObjectProperty s_BringInAndBetActionProperty = BindableObjectProperty.Create("BringInAndBetAction");
		
		private static readonly BindableObjectProperty s_LastActionAmountProperty = BindableObjectProperty.Create("LastActionAmount");
		private static readonly BindableObjectProperty s_LastRaiseAmountProperty = BindableObjectProperty.Create("LastRaiseAmount");
		private static readonly BindableObjectProperty s_PreviousAmountProperty = BindableObjectProperty.Create("PreviousAmount");
		private static readonly BindableObjectProperty s_CallAmountProperty = BindableObjectProperty.Create("CallAmount");
		
	}

}
