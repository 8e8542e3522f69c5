/*
 * Displays one seat at a poker table and works out two flags for its template: IsSeatTaken and
 * IsSeatAvailable. Setting Player moves event subscriptions from the old player to the new one:
 * the player's PropertyChanged, its table zone's TableState PropertyChanged, and the zone's
 * OnZoneStateChanged. Each of these events, like a Player change or a template application, ends
 * in UpdateSeatMeButton, which recomputes both flags from the current Player. The template's card,
 * name plate and seat-me parts are looked up by name in OnApplyTemplate.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Util;

namespace PokerClient.UI.Controls
{
    [TemplatePart(Name = "PART_Cards", Type = typeof(CardsCtrl))]
    public class PokerPlayerCtrl : Control
    {
        #region Fields

        public static readonly DependencyProperty CardTemplateProperty;
        public static readonly DependencyProperty PlayerProperty;
        public static readonly DependencyProperty IsSeatTakenProperty;
        public static readonly DependencyProperty IsSeatAvailableProperty;
        
        /// <summary>
        /// Filled in OnApplyTemplate, and null before the template is applied.
        /// </summary>
        private CardsCtrl m_CardsCtrl;
        private Control m_NamePlateCtrl;
        private Control m_SeatMeButtonCtrl;

        #endregion

        #region Ctor

        static PokerPlayerCtrl()
        {
            CardTemplateProperty = DependencyProperty.Register(
                "CardTemplate",
                typeof(DataTemplate),
                typeof(PokerPlayerCtrl));

            PlayerProperty = DependencyProperty.Register(
                "Player",
                typeof(PokerPlayer),
                typeof(PokerPlayerCtrl),
                new FrameworkPropertyMetadata(null, OnPlayerChanged));
            
            IsSeatTakenProperty = DependencyProperty.Register(
                "IsSeatTaken",
                typeof(bool),
                typeof(PokerPlayerCtrl),
                new FrameworkPropertyMetadata(false));

            IsSeatAvailableProperty = DependencyProperty.Register(
                "IsSeatAvailable",
                typeof(bool),
                typeof(PokerPlayerCtrl),
                new FrameworkPropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(PokerPlayerCtrl),
                new FrameworkPropertyMetadata(typeof(PokerPlayerCtrl)));
        }

        #endregion
        
        #region Ctor
        
        public PokerPlayerCtrl()
        {
        }
        
        #endregion

        #region CLR Properties

        public CardsCtrl CardsCtrl
        {
            get { return m_CardsCtrl; }
        }

        public DataTemplate CardTemplate
        {
            get { return (DataTemplate)GetValue(CardTemplateProperty); }
            set { SetValue(CardTemplateProperty, value); }
        }

        public bool IsSeatAvailable
        {
            get { return (bool)GetValue(IsSeatAvailableProperty); }
            set { SetValue(IsSeatAvailableProperty, value); }
        }

        public bool IsSeatTaken
        {
            get { return (bool)GetValue(IsSeatTakenProperty); }
            set { SetValue(IsSeatTakenProperty, value); }
        }

        /// <summary>
        /// Every player set here must have an Owner that is a PokerTableZone, because SetPlayer and
        /// UpdateSeatMeButton cast it.
        /// </summary>
        public PokerPlayer Player
        {
            get { return (PokerPlayer)GetValue(PlayerProperty); }
            set { SetValue(PlayerProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// WPF calls this only when the value actually changes, so setting the same player again
        /// does not subscribe a second time.
        /// </summary>
        private static void OnPlayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PokerPlayerCtrl)d).SetPlayer(e.NewValue as PokerPlayer, e.OldValue as PokerPlayer);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "False positive. sender declared, but is unused.")]
        private void OnPlayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The seat's State, and the table's IsSeatAssigned as the user sits or stands up.
            switch (e.PropertyName)
            {
                case "State":
                case "IsSeatAssigned":
                    UpdateSeatMeButton();
                    break;
            }
        }

        /// <summary>
        /// A zone state change can move ZoneState to or from Running, which IsSeatAvailable checks.
        /// </summary>
        private void OnZoneStateChanged(object sender, EventArgs e)
        {
            UpdateSeatMeButton();
        }

        /// <summary>
        /// Moves the PropertyChanged subscriptions of the player and its table, and the zone state
        /// subscription, from the old player to the new one. Without the unsubscribe, a replaced
        /// player would keep this control alive and keep updating it.
        /// </summary>
        private void SetPlayer(PokerPlayer newValue, PokerPlayer oldValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= OnPlayerPropertyChanged;
                ((PokerTableZone)oldValue.Owner).TableState.PropertyChanged -= OnPlayerPropertyChanged;
                oldValue.Owner.OnZoneStateChanged -= OnZoneStateChanged;
            }
            if (newValue != null)
            {
                // Player already returns newValue inside the change callback, so these subscribe
                // to the new player.
                Player.PropertyChanged += OnPlayerPropertyChanged;
                ((PokerTableZone)Player.Owner).TableState.PropertyChanged += OnPlayerPropertyChanged;
                Player.Owner.OnZoneStateChanged += OnZoneStateChanged;
            }

            // Runs even when both values are null, so clearing Player resets both flags to false.
            UpdateSeatMeButton();
        }

        private void UpdateSeatMeButton()
        {
            // Taken means occupied: any state except Empty and Unavailable. A null Player gives
            // false.
            IsSeatTaken = Player != null && Player.State != PokerSeatState.Empty && Player.State != PokerSeatState.Unavailable;
            // All five must hold: a player, no seat already assigned at this table, an Empty seat,
            // a header that is not a TournamentHeader, and a Running zone. For example, an Empty
            // seat at a running table with a TournamentHeader stays unavailable.
            IsSeatAvailable = Player != null && !((PokerTableZone)Player.Owner).IsSeatAssigned && Player.State == PokerSeatState.Empty &&
                !(Player.Owner.Game.Header is TournamentHeader) && Player.Owner.ZoneState == TORRILOR.Model.ZoneState.Running;
        }

        /// <summary>
        /// Same rule as CardsCtrl: with ClipToBounds false no layout clip is returned, so the
        /// seat's content can draw past its slot.
        /// </summary>
        protected override System.Windows.Media.Geometry GetLayoutClip(System.Windows.Size layoutSlotSize)
        {
            if (!ClipToBounds)
            {
                return null;
            }
            return base.GetLayoutClip(layoutSlotSize);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part leaves its field null, while a part of another type makes the
            // explicit cast throw.
            m_CardsCtrl = (CardsCtrl)Template.FindName("PART_Cards", this);
            m_NamePlateCtrl = (Control)Template.FindName("PART_NamePlate", this);
            m_SeatMeButtonCtrl = (Control)Template.FindName("PART_SeatMeButton", this);

            // Recomputes the flags now that the template's elements exist, since Player may have
            // been set before the template was applied.
            UpdateSeatMeButton();
        }

        #endregion
    }
}
