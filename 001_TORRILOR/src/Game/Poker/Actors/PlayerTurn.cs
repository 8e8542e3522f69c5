/*
 * Holds the betting options of the seat whose turn it is and exposes them as bindable properties
 * for the UI. Internal code pushes each new TurnState through SetState, and Reset clears it.
 * SetState swaps in the new state and resets MinimumBetAmount to the state's RaiseBetAmount. It
 * raises a change for each field that differs from the previous state, and always raises
 * MinimumBetAmount and CurrentBetAmount. The UI writes CurrentBetAmount, and the setter pulls that
 * value into the allowed betting range before storing it in the shared state.
 */
using System;
using TORRILOR.Util;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Lobby;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Game.Poker.Controllers.Fake;

namespace TORRILOR.Game.Poker.Actors
{
    public class PlayerTurn : BindableObject
    {
        #region Constructors

        /// <summary>
        /// Starts with an empty TurnState and a zero minimum, the same minimum Reset restores.
        /// MinimumBetAmount stays zero until the first SetState.
        /// </summary>
        public PlayerTurn()
        {
            m_State = new TurnState();
            m_MinBet = decimal.Zero;
        }

        #endregion

        #region Public Properties

        public int SeatNo
        {
            get
            {
                return m_State.SeatNo;
            }
        }

        public PokerPlayerActions AvailableActions
        {
            get
            {
                return m_State.AvailableActions;
            }
        }

        public decimal PreviousBetAmount
        {
            get
            {
                return m_State.PreviousBetAmount;
            }
        }

        /// <summary>
        /// The getter returns whatever the current TurnState holds. SetState stores an incoming
        /// amount without passing it through the clamp below; only writes through this setter are
        /// bounded.
        /// </summary>
        public decimal CurrentBetAmount
        {
            get
            {
                return m_State.CurrentBetAmount;
            }
            set
            {
                // First lifts the value to at least RaiseBetAmount, then passes it to
                // MathUtil.Clamp between MinimumBetAmount and MaximumBetAmount. For example, with
                // RaiseBetAmount 20, a requested 10 becomes 20 before the bounds are applied.
                decimal a = MathUtil.Clamp(
                    MinimumBetAmount,
                    Math.Max(value, RaiseBetAmount),
                    MaximumBetAmount
                    );

                // Notifies only when the bounded amount actually changes, so repeated writes that
                // clamp to the same value stay silent.
                if (m_State.CurrentBetAmount != a)
                {
                    m_State.CurrentBetAmount = a;
                    RaisePropertyChanged(s_CurrentBetAmountProperty);
                }
            }
        }

        public decimal RaiseBetAmount
        {
            get
            {
                return m_State.RaiseBetAmount;
            }
        }

        public decimal PotBetAmount
        {
            get
            {
                return m_State.PotBetAmount;
            }
        }

        public decimal HalfPotBetAmount
        {
            get
            {
                return m_State.HalfPotBetAmount;
            }
        }

        public decimal TwoThirdsBetAmount
        {
            get
            {
                return m_State.TwoThirdsBetAmount;
            }
        }

        /// <summary>
        /// Backed by the state's MaxBetAmount; SetState notifies this property when that field
        /// changes.
        /// </summary>
        public decimal MaximumBetAmount
        {
            get
            {
                return m_State.MaxBetAmount;
            }
        }

        /// <summary>
        /// Kept in its own field rather than in TurnState, so Reset and SetState can change it
        /// independently of the state object.
        /// </summary>
        public decimal MinimumBetAmount
        {
            get
            {
                return m_MinBet;
            }
        }

        public decimal RaiseIncrement
        {
            get
            {
                return m_State.RaiseIncrement;
            }
        }

        public int RaiseCount
        {
            get
            {
                return m_State.RaiseCount;
            }
        }

        public int Timeout
        {
            get
            {
                return m_State.Timeout;
            }
        }

        public int ExtraTimeout
        {
            get
            {
                return m_State.ExtraTimeout;
            }
        }
        #endregion
      
        #region Internal

        /// <summary>
        /// Replaces the whole turn state with the one given and compares it, field by field, with
        /// the state it replaces. Bindings refresh only for values that differ, apart from the two
        /// raised unconditionally below.
        /// </summary>
        internal void SetState(TurnState state)
        {
            // Set state

            TurnState oldState = m_State;
            m_State = state;

            // The minimum is re-based on every state push, so the lowest bet the UI can enter
            // always follows the current raise amount.
            m_MinBet = m_State.RaiseBetAmount;
            
            // These two are raised without a comparison. The minimum may have moved, and
            // CurrentBetAmount depends on it for bounding.
            RaisePropertyChanged(s_MinimumBetAmountProperty);
            RaisePropertyChanged(s_CurrentBetAmountProperty);

            // Fire notifications
            if (oldState.AvailableActions != m_State.AvailableActions)
            {
                RaisePropertyChanged(s_AvailableActionsProperty);
            }

            if (oldState.PreviousBetAmount != m_State.PreviousBetAmount)
            {
                RaisePropertyChanged(s_PreviousBetAmountProperty);
            }

            if (oldState.RaiseBetAmount != m_State.RaiseBetAmount)
            {
                RaisePropertyChanged(s_RaiseBetAmountProperty);
            }

            if (oldState.PotBetAmount != m_State.PotBetAmount)
            {
                RaisePropertyChanged(s_PotBetAmountProperty);
            }

            if (oldState.HalfPotBetAmount != m_State.HalfPotBetAmount)
            {
                RaisePropertyChanged(s_HalfPotBetAmountProperty);
            }

            if (oldState.TwoThirdsBetAmount != m_State.TwoThirdsBetAmount)
            {
                RaisePropertyChanged(s_TwoThirdsBetAmountProperty);
            }

            if (oldState.MaxBetAmount != m_State.MaxBetAmount)
            {
                RaisePropertyChanged(s_MaximumBetAmountProperty);
            }

            if (oldState.RaiseIncrement != m_State.RaiseIncrement)
            {
                RaisePropertyChanged(s_RaiseIncrementProperty);
            }

            if (oldState.RaiseCount != m_State.RaiseCount)
            {
                RaisePropertyChanged(s_RaiseCountProperty);
            }

            if (oldState.Timeout != m_State.Timeout)
            {
                RaisePropertyChanged(s_TimeoutProperty);
            }

            if (oldState.ExtraTimeout != m_State.ExtraTimeout)
            {
                RaisePropertyChanged(s_ExtraTimeoutProperty);
            }

            if (oldState.SeatNo != m_State.SeatNo)
            {
                RaisePropertyChanged(s_SeatNoProperty);
            }
        }

        /// <summary>
        /// Resets the current state object in place, not by replacing it, then drops the minimum
        /// back to zero as in the constructor.
        /// </summary>
        internal void Reset()
        {
            // Set state
            m_State.Reset();
            m_MinBet = decimal.Zero;

            // Raises the whole descriptor list in one call, because after a reset any bound value
            // may have changed.
            RaisePropertyChanged(s_AllProperties);
        }
        #endregion
      
        #region Identifying values
        
        private TurnState m_State;
        /// <summary>
        /// Snapshot of RaiseBetAmount taken at the last SetState, or zero after construction or
        /// Reset. It is the lower bound for CurrentBetAmount.
        /// </summary>
        private decimal m_MinBet;
        #endregion

        #region Properties

        /// <summary>
        /// Each descriptor's name string matches the public property it notifies, so bindings can
        /// find it by name.
        /// </summary>
        static private readonly BindableObjectProperty s_AvailableActionsProperty = BindableObjectProperty.Create("AvailableActions");
        static private readonly BindableObjectProperty s_PreviousBetAmountProperty = BindableObjectProperty.Create("PreviousBetAmount");
        static private readonly BindableObjectProperty s_CurrentBetAmountProperty = BindableObjectProperty.Create("CurrentBetAmount");
        static private readonly BindableObjectProperty s_RaiseBetAmountProperty = BindableObjectProperty.Create("RaiseBetAmount");
        static private readonly BindableObjectProperty s_PotBetAmountProperty = BindableObjectProperty.Create("PotBetAmount");
        static private readonly BindableObjectProperty s_HalfPotBetAmountProperty = BindableObjectProperty.Create("HalfPotBetAmount");
        static private readonly BindableObjectProperty s_TwoThirdsBetAmountProperty = BindableObjectProperty.Create("TwoThirdsBetAmount");
        static private readonly BindableObjectProperty s_MaximumBetAmountProperty = BindableObjectProperty.Create("MaximumBetAmount");
        static private readonly BindableObjectProperty s_RaiseIncrementProperty = BindableObjectProperty.Create("RaiseIncrement");
        static private readonly BindableObjectProperty s_RaiseCountProperty = BindableObjectProperty.Create("RaiseCount");
        static private readonly BindableObjectProperty s_TimeoutProperty = BindableObjectProperty.Create("Timeout");
        static private readonly BindableObjectProperty s_ExtraTimeoutProperty = BindableObjectProperty.Create("ExtraTimeout");
        static private readonly BindableObjectProperty s_SeatNoProperty = BindableObjectProperty.Create("SeatNo");

        static private readonly BindableObjectProperty s_MinimumBetAmountProperty = BindableObjectProperty.Create("MinimumBetAmount");
        
        /// <summary>
        /// Lists all fourteen descriptors declared above. Reset raises them together, so a new
        /// property needs its descriptor added here as well as a notification in SetState.
        /// </summary>
        static private readonly BindableObjectProperty[] s_AllProperties = new BindableObjectProperty[] 
        {
            s_AvailableActionsProperty,
            s_PreviousBetAmountProperty,
            s_CurrentBetAmountProperty,
            s_RaiseBetAmountProperty,
            s_PotBetAmountProperty,
            s_HalfPotBetAmountProperty,
            s_TwoThirdsBetAmountProperty,
            s_MaximumBetAmountProperty,
            s_RaiseIncrementProperty,
            s_RaiseCountProperty,
            s_TimeoutProperty,
            s_ExtraTimeoutProperty,
            s_SeatNoProperty,
            s_MinimumBetAmountProperty
        };
        #endregion
    }
}
