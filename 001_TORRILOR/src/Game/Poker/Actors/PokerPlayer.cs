/*
 * Represents one seat at a poker table for the UI: who sits there, their chips, current bet,
 * cards, avatar and turn status. SetState pushes server data in as a PlayerState. SetState
 * rebuilds the Money values from that state and loads its cards. It then raises change
 * notifications inside a batch bracketed by EnableChangeNotifies. SetTurnState marks whether the
 * given PlayerTurn belongs to this seat and arms the action timer. The timer is then advanced by
 * Update each frame while an action is required. Several properties are derived from the state,
 * such as IsOccupied, IsOpponent, RebuyAllowed and MyNote. SetState raises their notifications
 * alongside the fields they depend on.
 */
using System;
using TORRILOR.Util;
using TORRILOR.Net;
using TORRILOR.Util.Patterns;
using TORRILOR.Model;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Zones;

namespace TORRILOR.Game.Poker.Actors
{
    public class PokerPlayer : Actor
    {
        #region Constructors

        /// <summary>
        /// The owner must be a PokerTableZone. Both Money values take its DisplayCurrency here, and
        /// SetState keeps that currency when it rebuilds them.
        /// </summary>
        public PokerPlayer(PokerTableZone owner)
            : base(owner)
        {
            // Validate
            var pokerZone = owner;
            DebugUtil.AssertNotNull(pokerZone);

            m_State = new PlayerState();
            // The bet and the stack start at zero until the first SetState supplies the real
            // amounts.
            m_CurrentBet = new Money(pokerZone.DisplayCurrency, decimal.Zero);
            m_Money = new Money(pokerZone.DisplayCurrency, decimal.Zero);
            m_Cards = new CardCollection(string.Empty, 5);
            m_FoldedCards = new CardCollection(string.Empty, 5);
            m_ActionRequired = false;
            m_ActionRequiredTimeout = new TimeOut();

            // Random avatar
            m_RandomClassicAvatar = RandomUtil.Next(20);
            // This and the classic avatar pick above are made once per instance. They serve as
            // fallbacks while the server sends a negative avatar ID, so the same seat keeps the
            // same fallback picture.
            m_RandomDynamicAvatar = RandomUtil.Next(20);
            m_IsVisible = true;
            m_IsMyTurn = false;
            m_IsGoldCardWinner = false;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns null unless PlayerID is positive, so empty seats and players without an ID have
        /// no note.
        /// </summary>
        public PlayerNote MyNote
        {
            get
            {
                if (this.PlayerID > 0)
                {
                    // The cached note is fetched again if it is missing, has been deleted, or
                    // belongs to a different player ID. SetState raises MyNote when the ID
                    // changes, so bindings re-read it.
                    if (m_CachedNote == null || m_CachedNote.IsDeleted || m_CachedNote.PlayerID != m_State.PlayerID)
                    {
                        m_CachedNote = PlayerNotesManager.FromService.FindOrCreate(this.PlayerID);
                    }

                    return m_CachedNote;
                }
                return null;
            }
        }

        public bool IsGoldCardWinner
        {
            get
            {
                return m_IsGoldCardWinner;
            }
            set
            {
                RaisePropertyIFChanged(ref m_IsGoldCardWinner, value, s_IsGoldCardWinnerProperty);
            }
        }
        public bool IsMe
        {
            get
            {
                return m_State.IsMe;
            }
        }
        /// <summary>
        /// True for any occupied seat that is not the local player. Like IsOccupied, it treats
        /// every state except Empty and Unavailable as occupied.
        /// </summary>
        public bool IsOpponent
        {
            get
            {
                return !m_State.IsMe && m_State.State != PokerSeatState.Empty && m_State.State != PokerSeatState.Unavailable;
            }
        }
        /// <summary>
        /// EmptyWaiting counts as occupied here, while RebuyAllowed excludes it explicitly.
        /// </summary>
        public bool IsOccupied
        {
            get
            {
                return m_State.State != PokerSeatState.Empty && m_State.State != PokerSeatState.Unavailable;
            }
        }
        public bool IsVisible
        {
            get
            {
                return m_IsVisible;
            }
            set
            {
                RaisePropertyIFChanged(ref m_IsVisible, value, s_IsVisibleProperty);
            }
        }
        /// <summary>
        /// Only SetTurnState changes this, through the private setter.
        /// </summary>
        public bool IsMyTurn
        {
            get
            {
                return m_IsMyTurn;
            }
            private set
            {
                RaisePropertyIFChanged(ref m_IsMyTurn, value, s_IsMyTurnProperty);
            }
        }

        public int SeatNo
        {
            get
            {
                return m_State.SeatNo;
            }
        }

        public PokerSeatState State
        {
            get
            {
                return m_State.State;
            }
        }

        public string PlayerName
        {
            get
            {
                return m_State.PlayerName;
            }
        }

        public Money Money
        {
            get
            {
                return m_Money;
            }
        }

        public Money CurrentBet
        {
            get
            {
                return m_CurrentBet;
            }
        }

        public CardCollection Cards
        {
            get
            {
                return m_Cards;
            }
        }
        public CardCollection FoldedCards
        {
            get
            {
                return m_FoldedCards;
            }
        }

        public int PlayerID
        {
            get
            {
                return m_State.PlayerID;
            }
        }

        public string PlayerCity
        {
            get
            {
                return m_State.PlayerCity;
            }
        }

        /// <summary>
        /// Negative levels from the server are shown as 0. IsShareDrariRoLevel reads the raw value
        /// to tell whether other players share it.
        /// </summary>
        public int DrariRoLevel
        {
            get
            {
                return Math.Max(0, m_State.DrariRoLevel);
            }
        }

        /// <summary>
        /// Writing only has an effect for the local player. The request goes to the GameLobby, and
        /// the change notification is tied to the command's Completed. That way bindings re-read
        /// the lobby's user status after the server has processed it.
        /// </summary>
        public bool IsShareDrariRoLevel
        {
            set
            {
                if (IsMe)
                {
                    var gameLobby = ServiceLocator.Get<GameLobby>();
                    var command = gameLobby.SetUserShareDrariRoStatus(value);
                    EventHelper.RaiseAsync(command.Completed, new UIAction(() =>
                    {
                        RaisePropertyChanged(s_IsShareDrariRoLevelProperty);
                    }));
                }
            }
            get
            {
                // Reads the local player's value from the lobby user and other players' values
                // from the seat data. For others, a raw level of 0 or more means shared and a
                // negative level means not shared.
                if (m_State.IsMe)
                {
                    return ServiceLocator.Get<GameLobby>().User.ShareDrariRoStatus;
                }
                else
                {
                    return m_State.DrariRoLevel >= 0;
                }
            }
        }

        public int ConnectionQuality
        {
            get
            {
                return m_State.ConnectionQuality;
            }
            // Writes straight into the current PlayerState, so the next SetState overwrites it
            // with whatever the server sends.
            internal set
            {
                if (m_State.ConnectionQuality != value)
                {
                    m_State.ConnectionQuality = value;
                    RaisePropertyChanged(s_ConnectionQualityProperty);
                }
            }
        }

        public decimal LastActionAmount
        {
            get
            {
                return m_State.LastActionAmount;
            }
        }

        public PokerPlayerActions LastAction
        {
            get
            {
                return m_State.LastAction;
            }
            // Like ConnectionQuality, this changes only the current state object, and the next
            // SetState replaces it.
            internal set
            {
                if (m_State.LastAction != value)
                {
                    m_State.LastAction = value;
                    RaisePropertyChanged(s_LastActionProperty);
                }
            }
        }

        /// <summary>
        /// A negative server value means no avatar was sent. The random pick made in the
        /// constructor is used until a real ID arrives.
        /// </summary>
        public int AvatarID
        {
            get
            {
                // Got data from server?
                if (m_State.AvatarID >= 0)
                {
                    return m_State.AvatarID;
                }

                // No, use random classic avatar 
                return m_RandomClassicAvatar;
            }
        }

        public int DynamicAvatarID
        {
            get
            {
                // Got data from server?
                if (m_State.DynamicAvatarID >= 0)
                {
                    return m_State.DynamicAvatarID;
                }

                // No, use random dynamic avatar 
                return m_RandomDynamicAvatar;
            }
        }

        /// <summary>
        /// In tournaments the server's flag decides. At cash tables only the local player may
        /// rebuy, and only while seated with a seat number and in a state other than Empty,
        /// EmptyWaiting or Unavailable.
        /// </summary>
        public bool RebuyAllowed
        {
            get
            {
                if (((PokerTableZone)this.Owner).IsTournament)
                {
                    return m_State.RebuyAllowed;
                }
                else
                {
                    return this.IsMe && SeatNo != -1 && m_State.State != PokerSeatState.Empty && m_State.State != PokerSeatState.EmptyWaiting && m_State.State != PokerSeatState.Unavailable;
                }
            }
        }
        public bool AddonAllowed
        {
            get
            {
                return m_State.AddonAllowed;
            }
        }

        public bool ActionRequired
        {
            get
            {
                return m_ActionRequired;
            }
            set
            {
                RaisePropertyIFChanged(ref m_ActionRequired, value, s_ActionRequiredProperty);
            }
        }

        /// <summary>
        /// SetTurnState changes the timer by writing its Value, not by replacing the object, so
        /// this setter's notification fires only when a different TimeOut instance is assigned.
        /// </summary>
        public TimeOut ActionRequiredTimeout
        {
            get
            {
                return m_ActionRequiredTimeout;
            }

            set
            {
                RaisePropertyIFChanged(ref m_ActionRequiredTimeout, value, s_ActionRequiredTimeoutProperty);
            }
        }

        public DateTime SeatedSince
        {
            get
            {
                return m_State.SeatedSince;
            }
        }
        #endregion
      
        #region Internal

        /// <summary>
        /// Swaps in the server's seat state and rebuilds the Money values with the new amounts,
        /// keeping their existing currency. It loads the cards, then raises notifications for what
        /// changed.
        /// </summary>
        internal void SetState(PlayerState state)
        {
            // Set state
            PlayerState oldState = m_State;
            m_State = state;

            // New Money instances are created on every call, which is why Money and CurrentBet are
            // raised below without a comparison.
            m_CurrentBet = new Money(m_CurrentBet.Currency, m_State.CurrentBet);
            m_Money = new Money(m_Money.Currency, m_State.Money);

            if (oldState.State == PokerSeatState.Empty)
            {
                m_Cards.Set(m_State.Cards, true);
            }
            else
            {
                m_Cards.Set(m_State.Cards, true);
            }

            // Fire notifications
            EnableChangeNotifies(false, true);
            // The notifications are bracketed by EnableChangeNotifies. The closing call sits in
            // finally, so it runs even if a handler throws part-way through.
            try
            {
                if (oldState.LastAction != m_State.LastAction)
                {
                    RaisePropertyChanged(s_LastActionProperty);
                }

                RaisePropertyChanged(s_MoneyProperty);
                RaisePropertyChanged(s_CurrentBetProperty);

                if (!StringUtil.MatchTextAndCase(oldState.PlayerName, m_State.PlayerName))
                {
                    RaisePropertyChanged(s_PlayerNameProperty);
                }

                if (oldState.DynamicAvatarID != this.DynamicAvatarID)
                {
                    RaisePropertyChanged(s_DynamicAvatarIDProperty);
                }

                if (oldState.AvatarID != this.AvatarID)
                {
                    RaisePropertyChanged(s_AvatarIDProperty);
                }

                // A seat state change also raises IsOccupied and IsOpponent, since both are
                // computed from it.
                if (oldState.State != m_State.State)
                {
                    RaisePropertyChanged(s_StateProperty);
                    RaisePropertyChanged(s_IsOccupiedProperty);
                    RaisePropertyChanged(s_IsOpponentProperty);
                }

                // MyNote is keyed by the player ID, so an ID change raises it too and the getter
                // refreshes its cache.
                if (oldState.PlayerID != m_State.PlayerID)
                {
                    RaisePropertyChanged(s_PlayerIDProperty);
                    RaisePropertyChanged(s_MyNoteProperty);
                }

                if (oldState.PlayerCity != m_State.PlayerCity)
                {
                    RaisePropertyChanged(s_PlayerCityProperty);
                }

                if (oldState.LastActionAmount != m_State.LastActionAmount)
                {
                    RaisePropertyChanged(s_LastActionAmountProperty);
                }

                // IsOpponent depends on IsMe as well as on the seat state, so it is raised here
                // too.
                if (oldState.IsMe != m_State.IsMe)
                {
                    RaisePropertyChanged(s_IsMeProperty);
                    RaisePropertyChanged(s_IsOpponentProperty);
                }

                if (oldState.RebuyAllowed != m_State.RebuyAllowed)
                {
                    RaisePropertyChanged(s_RebuyAllowedProperty);
                }

                if (oldState.AddonAllowed != m_State.AddonAllowed)
                {
                    RaisePropertyChanged(s_AddonAllowedProperty);
                }

                // IsShareDrariRoLevel is derived from the raw level for other players, so it
                // refreshes together with DrariRoLevel.
                if (oldState.DrariRoLevel != m_State.DrariRoLevel)
                {
                    RaisePropertyChanged(s_DrariRoLevelProperty);
                    RaisePropertyChanged(s_IsShareDrariRoLevelProperty);
                }

                if (oldState.SeatedSince != m_State.SeatedSince)
                {
                    RaisePropertyChanged(s_SeatedSinceProperty);
                }
            }
            finally
            {
                EnableChangeNotifies(true, false);
            }
        }

        /// <summary>
        /// A null turn, or a turn for another seat, clears the turn flags and zeroes the timer. A
        /// turn for this seat's number sets both flags and arms the timer.
        /// </summary>
        internal void SetTurnState(PlayerTurn turn)
        {
            if (turn != null && turn.SeatNo == SeatNo)
            {
                IsMyTurn = true;
                ActionRequired = true;
                // The allowance is the base timeout plus the extra time, both in seconds. For
                // example, Timeout 15 and ExtraTimeout 10 give 25 seconds.
                this.ActionRequiredTimeout.Value = TimeSpan.FromSeconds(turn.Timeout) + TimeSpan.FromSeconds(turn.ExtraTimeout);
            }
            else
            {
                IsMyTurn = false;
                ActionRequired = false;
                this.ActionRequiredTimeout.Value = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Updates the shown bet locally, keeping its currency. The next SetState replaces it with
        /// the server's amount.
        /// </summary>
        internal void UpdateCurrentBet(decimal newAmount)
        {
            m_CurrentBet = new Money(m_CurrentBet.Currency, newAmount);

            RaisePropertyChanged(s_CurrentBetProperty);
        }

        /// <summary>
        /// The action timer advances only while ActionRequired is set. Once SetTurnState clears the
        /// flag, the timer stops being driven.
        /// </summary>
        internal override void Update()
        {
            base.Update();

            if (m_ActionRequired)
            {
                var band = this.ActionRequiredTimeout.Band;

                // The timer advances by the owner zone's TimeDelta, so it runs at the same pace as
                // the table's own updates.
                ActionRequiredTimeout.Update(this.Owner.TimeDelta);
            }
        }

        public override string ToString()
        {
            return "PokerPlayer: " + base.ToString();
        }
        #endregion
      
        #region Identifying values
        
        /// <summary>
        /// Replaced as a whole by each SetState. The internal setters of ConnectionQuality and
        /// LastAction write into it between pushes.
        /// </summary>
        private PlayerState m_State;
        private Money m_Money;
        private Money m_CurrentBet;
        private readonly CardCollection m_Cards;
				private readonly CardCollection m_FoldedCards;
        private bool m_ActionRequired;
        private TimeOut m_ActionRequiredTimeout;
        private bool m_IsVisible;
        private bool m_IsGoldCardWinner;
        private bool m_IsMyTurn;
        private PlayerNote m_CachedNote;

        private readonly int m_RandomClassicAvatar;
        private readonly int m_RandomDynamicAvatar;
        #endregion

        #region Properties
        static private readonly BindableObjectProperty s_IsShareDrariRoLevelProperty = BindableObjectProperty.Create("IsShareDrariRoLevel");
        static private readonly BindableObjectProperty s_ConnectionQualityProperty = BindableObjectProperty.Create("ConnectionQuality");
        static private readonly BindableObjectProperty s_LastActionProperty = BindableObjectProperty.Create("LastAction");
        static private readonly BindableObjectProperty s_MoneyProperty = BindableObjectProperty.Create("Money");
        static private readonly BindableObjectProperty s_CurrentBetProperty = BindableObjectProperty.Create("CurrentBet");
        static private readonly BindableObjectProperty s_MyNoteProperty = BindableObjectProperty.Create("MyNote");
        static private readonly BindableObjectProperty s_PlayerNameProperty = BindableObjectProperty.Create("PlayerName");
        static private readonly BindableObjectProperty s_DynamicAvatarIDProperty = BindableObjectProperty.Create("DynamicAvatarID");
        static private readonly BindableObjectProperty s_AvatarIDProperty = BindableObjectProperty.Create("AvatarID");
        static private readonly BindableObjectProperty s_StateProperty = BindableObjectProperty.Create("State");
        static private readonly BindableObjectProperty s_IsOccupiedProperty = BindableObjectProperty.Create("IsOccupied");
        static private readonly BindableObjectProperty s_IsOpponentProperty = BindableObjectProperty.Create("IsOpponent");
        static private readonly BindableObjectProperty s_PlayerIDProperty = BindableObjectProperty.Create("PlayerID");
        static private readonly BindableObjectProperty s_PlayerCityProperty = BindableObjectProperty.Create("PlayerCity");
        static private readonly BindableObjectProperty s_LastActionAmountProperty = BindableObjectProperty.Create("LastActionAmount");
        static private readonly BindableObjectProperty s_IsMeProperty = BindableObjectProperty.Create("IsMe");
        static private readonly BindableObjectProperty s_RebuyAllowedProperty = BindableObjectProperty.Create("RebuyAllowed");
        static private readonly BindableObjectProperty s_AddonAllowedProperty = BindableObjectProperty.Create("AddonAllowed");
        static private readonly BindableObjectProperty s_DrariRoLevelProperty = BindableObjectProperty.Create("DrariRoLevel");
        static private readonly BindableObjectProperty s_IsVisibleProperty = BindableObjectProperty.Create("IsVisible");
        static private readonly BindableObjectProperty s_IsMyTurnProperty = BindableObjectProperty.Create("IsMyTurn");
        static private readonly BindableObjectProperty s_ActionRequiredProperty = BindableObjectProperty.Create("ActionRequired");
        static private readonly BindableObjectProperty s_ActionRequiredTimeoutProperty = BindableObjectProperty.Create("ActionRequiredTimeout");
        static private readonly BindableObjectProperty s_IsGoldCardWinnerProperty = BindableObjectProperty.Create("IsGoldCardWinner");
        static private readonly BindableObjectProperty s_SeatedSinceProperty = BindableObjectProperty.Create("SeatedSince");
        #endregion
    }
}
