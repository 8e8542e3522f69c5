using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using PokerClient.UI.GameViews;
using TORRILOR.Game;
using TORRILOR.Game.Audio;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.View;
using CommonUI.Markup;
using CommonUI.Util;
using PokerClient.Util;

namespace PokerClient.UI.Controls {
	/// <summary>
	/// Represents a table with the layout depending on the current game.
	/// </summary>
	public class TableCtrl : UserControl {
		#region dependency properties

		public static readonly DependencyProperty AnimationPointProperty = DependencyProperty.RegisterAttached("AnimationPoint",
			typeof (AnimationPoint), typeof (TableCtrl), new FrameworkPropertyMetadata(AnimationPoint.None));

		/// <summary>
		/// Represents the <see cref="CurrentDeck"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CurrentDeckProperty = DependencyProperty.Register("CurrentDeck", typeof (Deck),
			typeof (TableCtrl), new FrameworkPropertyMetadata(new GenericDeck()));

		/// <summary>
		/// Represents the <see cref="CurrentPlayerTurn"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CurrentPlayerTurnProperty = DependencyProperty.Register("CurrentPlayerTurn",
			typeof(int), typeof(TableCtrl), new FrameworkPropertyMetadata(-1));

		/// <summary>
		/// Represents the <see cref="CurrentTableMessage"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CurrentTableMessageProperty = DependencyProperty.Register("CurrentTableMessage",
			typeof(string), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="DealerButton"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DealerButtonProperty = DependencyProperty.Register("DealerButton",
			typeof(int), typeof(TableCtrl), new FrameworkPropertyMetadata(-1));

		/// <summary>
		/// Represents the Display4ColourCardsOnMiniView dependency property.
		/// </summary>
		public static readonly DependencyProperty Display4ColourCardsOnMiniViewProperty = DependencyProperty.Register("Display4ColourCardsOnMiniView",
			typeof(bool), typeof(TableCtrl), new FrameworkPropertyMetadata(true, OnIsMiniViewChanged));

		/// <summary>
		/// Represents the DisplayAvatar dependency property.
		/// </summary>
		public static readonly DependencyProperty DisplayAvatarProperty = DependencyProperty.Register("DisplayAvatar",
			typeof(Visibility), typeof(TableCtrl), new FrameworkPropertyMetadata(Visibility.Visible));

		/// <summary>
		/// Represents the DisplayBetAmount dependency property.
		/// </summary>
		public static readonly DependencyProperty DisplayBetAmountProperty = DependencyProperty.Register("DisplayBetAmount",
			typeof(bool), typeof(TableCtrl), new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Represents the DisplayPotAmount dependency property.
		/// </summary>
		public static readonly DependencyProperty DisplayPotAmountProperty = DependencyProperty.Register("DisplayPotAmount",
			typeof(bool), typeof(TableCtrl), new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Represents the <see cref="GoldCard"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GoldCardProperty = DependencyProperty.Register("GoldCard",
			typeof(Card), typeof(TableCtrl), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Represents the <see cref="GoldCardDeck"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GoldCardDeckProperty = DependencyProperty.Register("GoldCardDeck",
			typeof(Deck), typeof(TableCtrl), new FrameworkPropertyMetadata(new GoldDeck()));

		/// <summary>
		/// Represents the <see cref="IsMiniView"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsMiniViewProperty = DependencyProperty.Register("IsMiniView",
			typeof(bool), typeof(TableCtrl), new FrameworkPropertyMetadata(false, OnIsMiniViewChanged));

		/// <summary>
		/// Represents the <see cref="MainPot"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MainPotProperty = DependencyProperty.Register("MainPot",
			typeof(Pot), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="MaxSeats"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxSeatsProperty = DependencyProperty.Register("MaxSeats",
			typeof(int), typeof(TableCtrl), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Represents the <see cref="Player0"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player0Property = DependencyProperty.Register("Player0",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player1"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player1Property = DependencyProperty.Register("Player1",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player2"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player2Property = DependencyProperty.Register("Player2",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player3"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player3Property = DependencyProperty.Register("Player3",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player4"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player4Property = DependencyProperty.Register("Player4",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player5"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player5Property = DependencyProperty.Register("Player5",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player6"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player6Property = DependencyProperty.Register("Player6",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player7"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player7Property = DependencyProperty.Register("Player7",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player8"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player8Property = DependencyProperty.Register("Player8",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Player9"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Player9Property = DependencyProperty.Register("Player9",
			typeof(PokerPlayer), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="PreferredSeat"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PreferredSeatProperty = DependencyProperty.Register("PreferredSeat",
			typeof(int), typeof(TableCtrl), new FrameworkPropertyMetadata(-1, OnPreferredSeatChanged));

		/// <summary>
		/// Represents the <see cref="RakeStack"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RakeStackProperty = DependencyProperty.Register("RakeStack",
			typeof(Pot), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="SeatingPlan"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SeatingPlanProperty = DependencyProperty.Register("SeatingPlan",
			typeof(SeatingPlan), typeof(TableCtrl), new FrameworkPropertyMetadata(SeatingPlan.Classic,
				OnSeatingPlanChanged));

		/// <summary>
		/// Represents the <see cref="SidePot"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SidePotProperty = DependencyProperty.Register("SidePot",
			typeof(PotCollection), typeof(TableCtrl));

		/// <summary>
		/// Represents the <see cref="Table"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TableProperty = DependencyProperty.Register("Table",
			typeof (PokerTableZone), typeof (TableCtrl), new FrameworkPropertyMetadata(null, OnTableChanged));

		/// <summary>
		/// Represents the <see cref="CustomGamesMenu"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CustomGamesMenuProperty = DependencyProperty.Register("CustomGamesMenu",
		    typeof(IEnumerable), typeof(TableCtrl), new FrameworkPropertyMetadata(null));

		#endregion

		#region private members

		private Panel m_ChipButtonLayer;

		/// <summary>
		/// Mapping of maxseats and actual seatno => (effective seatno, player, chipstack)
		/// </summary>
		private Dictionary<int /*actual seatNo*/, int[] /*virtual seatNo,player*/> m_ActualSeatHash = new Dictionary<int, int[]>();

		/// <summary>
		/// The ctrls that represent the animate pots.
		/// </summary>
		private FrameworkElement[] m_AnimatePots = new FrameworkElement[10];

		/// <summary>
		/// The animated dealer button control.
		/// </summary>
		private FrameworkElement m_DealerButton;

		/// <summary>
		/// The static dealer button position controls.
		/// </summary>
		private FrameworkElement[] m_DealerButtonPositions = new FrameworkElement[10];

		/// <summary>
		/// The dealer position element.
		/// </summary>
		private FrameworkElement m_DealerPosition;

		/// <summary>
		/// The control that represents the gold card
		/// </summary>
		private CardCtrl m_GoldCard;

		/// <summary>
		/// Holds a reference to the current gold card animation instance
		/// </summary>
		private Storyboard m_GoldCardStoryboard;

		/// <summary>
		/// Return true if dealer has dealt cards to players
		/// </summary>
		private bool m_IsDealingCards;

		/// <summary>
		/// The ctrls that PokerChipStack players bets are displayed on.
		/// </summary>
		private FrameworkElement[] m_ChipStacks = new FrameworkElement[10];

		/// <summary>
		/// The panel that holds that PokerChipStack
		/// </summary>
		private FrameworkElement m_MainPot;

		/// <summary>
		/// The panel that holds that PokerChipStack
		/// </summary>
		private FrameworkElement m_SidePot;


		/// <summary>
		/// The table message ctrl.
		/// </summary>
		private FrameworkElement m_TableMessageBox;

		/// <summary>
		/// The ctrls that represent the players on the table.
		/// </summary>
		private FrameworkElement[] m_Players = new FrameworkElement[10];

		/// <summary>
		/// The amount to skew all seatnos when redering the table.
		/// </summary>
		private int m_SeatSkew;

		/// <summary>
		/// The first seat which was dealt cards, used for playing sounds.
		/// </summary>
		private int m_FirstSeat;

		/// <summary>
		/// The last card dealt, used for playing sounds during.
		/// </summary>
		private int m_LastCard;

		/// <summary>
		/// The last dealer button position.
		/// </summary>
		private int m_LastDealerButtonPos;

		/// <summary>
		/// The last seat that received cards, used for playing sounds.
		/// </summary>
		private int m_LastSeat;

		/// <summary>
		/// New preferred seat.
		/// </summary>
		private int m_NewPreferredSeat = -1;

		/// <summary>
		/// true if the first template has been applied.
		/// </summary>
		private bool m_FirstTemplateApplied;

		/// <summary>
		/// The currency conversion service
		/// </summary>
		private CurrencyConversionService m_CurrencyService;
		#endregion

		#region attached properties

		public static AnimationPoint GetAnimationPoint(DependencyObject d) {
			return (AnimationPoint)d.GetValue(AnimationPointProperty);
		}

		public static void SetAnimationPoint(DependencyObject d, AnimationPoint value) {
			d.SetValue(AnimationPointProperty, value);
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets/sets the CustomGamesMenu property.
		/// </summary>
		/// <value>The customerGamesMenu.</value>
		public IEnumerable CustomGamesMenu {
			get {
				return (IEnumerable)GetValue(CustomGamesMenuProperty);
			}
			set {
				SetValue(CustomGamesMenuProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets the CurrentDeck property.
		/// </summary>
		/// <value>The index.</value>
		public Deck CurrentDeck {
			get {
				return (Deck)GetValue(CurrentDeckProperty);
			}
			set {
				SetValue(CurrentDeckProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets the CurrentPlayerturn property.
		/// </summary>
		/// <value>The index.</value>
		public int CurrentPlayerTurn {
			get { return (int)GetValue(CurrentPlayerTurnProperty); }
			set { SetValue(CurrentPlayerTurnProperty, value); }
		}

		/// <summary>
		/// Gets/sets the CurrentTableMessage property.
		/// </summary>
		/// <value>The index.</value>
		public string CurrentTableMessage {
			get { return (string)GetValue(CurrentTableMessageProperty); }
			set { SetValue(CurrentTableMessageProperty, value); }
		}

		/// <summary>
		/// Gets/sets the DealerButton property.
		/// </summary>
		/// <value>The index.</value>
		public int DealerButton {
			get { return (int)GetValue(DealerButtonProperty); }
			private set { SetValue(DealerButtonProperty, value); }
		}

		/// <summary>
		/// Gets/sets the dealer position element property.
		/// If the game options has Enable Dealer Chat turned on and this is set,
		/// dealer chat messages will be rendered from this element's location.
		/// </summary>
		/// <value>The index.</value>
		public FrameworkElement DealerPosition {
			get { return m_DealerPosition; }
			set { m_DealerPosition = value; }
		}

		/// <summary>
		/// Gets/sets the gold card
		/// </summary>
		public Card GoldCard {
			get { return (Card)GetValue(GoldCardProperty); }
			set { SetValue(GoldCardProperty, value); }
		}

		/// <summary>
		/// Gets/sets the gold card deck
		/// </summary>
		public Deck GoldCardDeck {
			get { return (Deck)GetValue(GoldCardDeckProperty); }
			set { SetValue(GoldCardDeckProperty, value); }
		}

		/// <summary>
		/// Gets/sets the IsMiniView property.
		/// </summary>
		/// <value>The index.</value>
		public bool IsMiniView {
			get { return (bool)GetValue(IsMiniViewProperty); }
			set { SetValue(IsMiniViewProperty, value); }
		}

		/// <summary>
		/// Gets/sets the MainPot property.
		/// </summary>
		/// <value>The index.</value>
		public Pot MainPot {
			get { return (Pot)GetValue(MainPotProperty); }
			set { SetValue(MainPotProperty, value); }
		}

		/// <summary>
		/// Gets/sets the MaxSeats property.
		/// </summary>
		/// <value>The index.</value>
		public int MaxSeats {
			get { return (int)GetValue(MaxSeatsProperty); }
			set { SetValue(MaxSeatsProperty, value); }
		}

		/// <summary>
		/// Gets/sets the Player0 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player0 {
			get { return (PokerPlayer)GetValue(Player0Property); }
			set { SetValue(Player0Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player1 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player1 {
			get { return (PokerPlayer)GetValue(Player1Property); }
			set { SetValue(Player1Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player2 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player2 {
			get { return (PokerPlayer)GetValue(Player2Property); }
			set { SetValue(Player2Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player3 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player3 {
			get { return (PokerPlayer)GetValue(Player3Property); }
			set { SetValue(Player3Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player4 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player4 {
			get { return (PokerPlayer)GetValue(Player4Property); }
			set { SetValue(Player4Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player5 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player5 {
			get { return (PokerPlayer)GetValue(Player5Property); }
			set { SetValue(Player5Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player6 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player6 {
			get { return (PokerPlayer)GetValue(Player6Property); }
			set { SetValue(Player6Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player7 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player7 {
			get { return (PokerPlayer)GetValue(Player7Property); }
			set { SetValue(Player7Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player8 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player8 {
			get { return (PokerPlayer)GetValue(Player8Property); }
			set { SetValue(Player8Property, value); }
		}

		/// <summary>
		/// Gets/sets the Player9 property.
		/// </summary>
		/// <value>The index.</value>
		public PokerPlayer Player9 {
			get { return (PokerPlayer)GetValue(Player9Property); }
			set { SetValue(Player9Property, value); }
		}

		/// <summary>
		/// Gets/sets the PreferredSeat property.
		/// </summary>
		/// <value>The index.</value>
		public int PreferredSeat {
			get { return (int)GetValue(PreferredSeatProperty); }
			set { SetValue(PreferredSeatProperty, value); }
		}

		/// <summary>
		/// Gets/sets the RakeStack property.
		/// </summary>
		public Pot RakeStack {
			get { return (Pot)GetValue(RakeStackProperty); }
			set { SetValue(RakeStackProperty, value); }
		}

		/// <summary>
		/// Gets/sets the SeatingPlan property.
		/// </summary>
		/// <value>The index.</value>
		public SeatingPlan SeatingPlan {
			get { return (SeatingPlan)GetValue(SeatingPlanProperty); }
			set { SetValue(SeatingPlanProperty, value); }
		}

		/// <summary>
		/// Gets/sets the SidePot property.
		/// </summary>
		/// <value>The index.</value>
		public PotCollection SidePot {
			get { return (PotCollection)GetValue(SidePotProperty); }
			set { SetValue(SidePotProperty, value); }
		}

		/// <summary>
		/// Gets/sets the Table property.
		/// </summary>
		/// <value>The index.</value>
		public PokerTableZone Table {
			get { return (PokerTableZone)GetValue(TableProperty); }
			set { SetValue(TableProperty, value); }
		}
		#endregion

		#region constructors

		/// <summary>
		/// Initializes the <see cref="TableCtrl"/> class.
		/// </summary>
		static TableCtrl() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TableCtrl), new FrameworkPropertyMetadata(typeof(TableCtrl)));

			//register all seat command bindings to all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof (ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerSetPreferredSeat, StaticExecuteSetPreferredSeat, CanExecutePreferredSeatCommands));
			CommandManager.RegisterClassCommandBinding(
				typeof (ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerSetAlwaysPreferredSeat, StaticExecuteSetAlwaysPreferredSeat, CanExecutePreferredSeatCommands));
			CommandManager.RegisterClassCommandBinding(
				typeof (ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerRotatePreferredSeat, StaticExecuteRotatePreferredSeat, CanExecutePreferredSeatCommands));

			//register the toggle gold stack level command binding to all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerToggleShareDrariRoLevel, StaticExecutePlayerToggleShareDrariRoLevel, CanExecutePlayerToggleShareDrariRoLevelCommands));

			//register all notes menu button command events
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerNotesIgnore, ExecuteIgnorePlayer, CanExecuteIgnorePlayer));

			#region player menu commands to TableCtrl, and context menu
			//register the PlayerSitOutNextHand command binding to this and all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof(TableCtrl),
				new CommandBinding(PokerApplicationCommands.PlayerSitOutNextHand, StaticExecutePlayerSitOutNextHand));

			//register the PlayerSitOutOnNextBigBlind command binding to this and all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof(TableCtrl),
				new CommandBinding(PokerApplicationCommands.PlayerSitOutOnNextBigBlind, StaticExecutePlayerSitOutOnNextBigBlind));

			//register the PlayerAutoPostBlinds command binding to this and all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof(TableCtrl),
				new CommandBinding(PokerApplicationCommands.PlayerAutoPostBlinds, StaticExecutePlayerAutoPostBlinds));

			//register the PlayerApplySettingsToAllTables command binding
			CommandManager.RegisterClassCommandBinding(
				typeof(TableCtrl),
				new CommandBinding(PokerApplicationCommands.PlayerApplySettingsToAllTables, StaticExecutePlayerApplySettingsToAllTables));
			//context menu
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerSitOutNextHand, StaticExecutePlayerSitOutNextHand));

			//register the PlayerSitOutOnNextBigBlind command binding to this and all context menus
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerSitOutOnNextBigBlind, StaticExecutePlayerSitOutOnNextBigBlind));

			//register the PlayerAutoPostBlinds command binding to this and context menu
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerAutoPostBlinds, StaticExecutePlayerAutoPostBlinds));

			//register the PlayerApplySettingsToAllTables command binding
			CommandManager.RegisterClassCommandBinding(
				typeof(ContextMenu),
				new CommandBinding(PokerApplicationCommands.PlayerApplySettingsToAllTables, StaticExecutePlayerApplySettingsToAllTables));

			#endregion
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TableCtrl"/> class.
		/// </summary>
		public TableCtrl() {
			Loaded += TableCtrl_Loaded;
			//wire up events
			if (!DesignMode.IsDesignMode) {
				ServiceLocator.Get<LocalizationManager>().LanguageChanged += LocalizationManager_LanguageChanged;
			}
			m_CurrencyService = ServiceLocator.Get<CurrencyConversionService>();
			m_CurrencyService.OnDisplayCurrencyChanged += m_CurrencyService_OnDisplayCurrencyChanged;
		}
		#endregion

		#region event handlers

		private void TableCtrl_Loaded(object sender, RoutedEventArgs e) {
			Loaded -= TableCtrl_Loaded;
			SetupMenus();
		}

		/// <summary>
		/// A display currency change only needs the pot total recomputed, so the bound amounts
		/// re-render.
		/// </summary>
		void m_CurrencyService_OnDisplayCurrencyChanged(object sender, EventArgs e) {
			if (Table == null || Table.TableState == null) return;
			//invalidate visuals
			Table.TableState.RefreshTotalPot(); // Ensure the Table's TotalPot is up-to-date.
		}

		#endregion

		private void LocalizationManager_LanguageChanged(object sender, EventArgs e) {
			SetupMenus();
		}
		/// <summary>
		/// Custom game menus come from the skin and are skipped in design mode or with the console
		/// design.
		/// </summary>
		private void SetupMenus() {
			if (!DesignMode.IsDesignMode && !Skin.Current.UseGameConsoleDesign) {
				CustomGamesMenu = MenuHelper.BuildMenuItems(Skin.Current.GetValue("CustomGamesTableMenu", null) as SkinMenu,
					this.FindByParentType(typeof(CommonUI.Windows.BaseWindow)), true);
			}
		}

		#region private methods

		/// <summary>
		/// Removes the mappings that where applied to a players index.
		/// </summary>
		/// <param name="maxSeats">The current max seats.</param>
		/// <param name="seatNo">The seat to derive the unapplied results from.</param>
		/// <param name="skew">The skew to use when finding the inverse.</param>
		/// <returns>An integer representing seatNo without the mappings applied.</returns>
		private static int ApplySeatSkew(int maxSeats, int seatNo, int skew) {
			DebugUtil.Assert(maxSeats > 0, "Max seats can't be less than 1");

			if (maxSeats <= 0 || !PokerGameOptions.SeatMappings.ContainsKey(maxSeats)) {
				return seatNo;
			}

			// If no mapping value matches, the seat number itself is used as the logical position.
			int actualpos = seatNo;

			foreach (KeyValuePair<int, int> seatMapping in PokerGameOptions.SeatMappings[maxSeats].Select((v, i) => new KeyValuePair<int, int>(i, v))) {
				if (seatMapping.Value == seatNo) {
					actualpos = seatMapping.Key;
					break;
				}
			}

			// A logical position beyond the table size cannot be shown, so the raw seat number is
			// returned instead of a mapped one.
			if (actualpos > maxSeats - 1) {
				return seatNo;
			}

			skew = actualpos - skew;
			if (skew == 0 && maxSeats == 0) {
				skew = 0;
			}
			else if (skew > maxSeats - 1) {
				skew = skew % maxSeats;
			}
			else if (skew < 0) {
				while (skew < 0) {
					skew = maxSeats + skew;
				}
			}

			return PokerGameOptions.SeatMappings[maxSeats][skew];
		}

		/// <summary>
		/// Applies the mappings that skews seat numbers by an amount.
		/// </summary>
		/// <param name="maxSeats">The current max seats.</param>
		/// <param name="seatNo">The seat to derive the applied results from.</param>
		/// <param name="skew">The skew to use when finding the calculating the effective seat no.</param>
		/// <returns>An integer representing seatNo with the mappings applied.</returns>
		private static int RemoveSeatSkew(int maxSeats, int seatNo, int skew) {
			DebugUtil.Assert(maxSeats > 0, "Max seats can't be less than 1");

			if (maxSeats <= 0) {
				return seatNo;
			}
			seatNo += skew;

			if (skew == 0 && maxSeats == 0) {
				skew = 0;
			}
			else if (seatNo > maxSeats - 1) {
				seatNo = seatNo % maxSeats;
			}
			else if (seatNo < 0) {
				seatNo = maxSeats + seatNo;
			}

			return seatNo;
		}

		/// <summary>
		/// Clears the bindings.
		/// </summary>
		private void ClearPlayerBindings() {
			for (int i = 0; i < 10; i++) {
				SetPlayer(i, null);
			}
		}

		/// <summary>
		/// Communities the cards_ collection changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void CommunityCards_CollectionChanged(object sender, EventArgs e) {
			IEnumerable list = sender as IEnumerable;
			DebugUtil.AssertNotNull(list);
			if (list == null) {
				return;
			}
			foreach (Card card in list) {
				if (card.IsValid) {
					card.IsDealt = true;
				}
			}
		}
		#region player menu command handlers

		#region gold stack level commands

		/// <summary>
		/// Checks if the player can toggle player gold stack levels
		/// </summary>
		private static void CanExecutePlayerToggleShareDrariRoLevelCommands(object sender, CanExecuteRoutedEventArgs e) {
			e.CanExecute = false;
			ContextMenu cm = sender as ContextMenu;
			if (cm == null || cm.PlacementTarget == null) {
				return;
			}
			DependencyObject obj = cm.PlacementTarget;
			if (obj == null) {
				return;
			}
			TableCtrl ctrl = obj.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			if (ctrl == null || ctrl.Table == null) {
				return;
			}
			e.CanExecute = ctrl.Table.IsSeatAssigned;
			e.Handled = true;
		}

		/// <summary>
		/// Static version of ExecutePlayerToggleShareDrariRoLevel.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecutePlayerToggleShareDrariRoLevel(object sender, ExecutedRoutedEventArgs e) {
			GameLobby lobby = ServiceLocator.Get<GameLobby>();
			if (lobby == null) return;
			if (lobby.IsAnonymous) return;
			lobby.SetUserShareDrariRoStatus(!lobby.User.ShareDrariRoStatus);
		}

		/// <summary>
		/// Execute command that toggles the player gold stack level
		/// </summary>
		private void ExecutePlayerToggleShareDrariRoLevel(object sender, ExecutedRoutedEventArgs e) {
			GameLobby lobby = ServiceLocator.Get<GameLobby>();
			if (lobby == null) return;
			if (lobby.IsAnonymous) return;
			lobby.SetUserShareDrariRoStatus(!lobby.User.ShareDrariRoStatus);
		}
		#endregion


		#region sit out next hand commands

		/// <summary>
		/// Static version of ExecuteSitOutNextHand.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecutePlayerSitOutNextHand(object sender, ExecutedRoutedEventArgs e) {
			TableCtrl ctrl = sender as TableCtrl;
			if (ctrl == null) {
				ContextMenu cm = sender as ContextMenu;
				DebugUtil.AssertNotNull(cm);
				if (cm == null) {
					return;
				}
				ctrl = cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			}
			if (ctrl != null) {
				ctrl.ExecutePlayerSitOutNextHand(ctrl, e);
			}
		}

		/// <summary>
		/// Execute command that toggles the player sitting out the next hand.
		/// </summary>
		private void ExecutePlayerSitOutNextHand(object sender, ExecutedRoutedEventArgs e) {
			((RoutedUICommand) PokerApplicationCommands.CancelPlaySettingsTabTimer).Execute(null,this);
			if (Table == null) {
				return;
			}

			// The parameter must be a bool, or the cast throws. Sitting out next hand clears the
			// big-blind sit-out, so the two options never both hold. Coming back posts any pending
			// bet.
			bool sitOut = (bool) e.Parameter;
			if (sitOut) {
				Table.QueueGameCommand(new Poker_SitOutNextHandCmd(sitOut));
				Table.PokerGame.InstanceOptions.SitOutOnNextBigBlind = false;
			}
			else {
				Table.QueueGameCommand(new Poker_SitOutNextHandCmd(false));
				Table.DoAction(PokerPlayerActions.PostPendingBet, 0);
			}
			e.Handled = true;
		}
		#endregion

		#region sit out on next big blind commands

		/// <summary>
		/// Static version of ExecuteSitOutOnNextBigBlind.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecutePlayerSitOutOnNextBigBlind(object sender, ExecutedRoutedEventArgs e) {
			TableCtrl ctrl = sender as TableCtrl;
			if (ctrl == null) {
				ContextMenu cm = sender as ContextMenu;
				DebugUtil.AssertNotNull(cm);
				if (cm == null) {
					return;
				}
				ctrl = cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			}
			if (ctrl != null) {
				ctrl.ExecutePlayerSitOutOnNextBigBlind(ctrl, e);
			}
		}

		/// <summary>
		/// Execute command that toggles the player sitting out on the next big blind.
		/// </summary>
		private void ExecutePlayerSitOutOnNextBigBlind(object sender, ExecutedRoutedEventArgs e) {
			((RoutedUICommand)PokerApplicationCommands.CancelPlaySettingsTabTimer).Execute(null, this);
			if (Table == null) {
				return;
			}

			// Choosing to sit out on the big blind clears the next-hand option, keeping the two
			// exclusive.
			bool sitOut = (bool)e.Parameter;
			if (sitOut) {
				Table.PokerGame.InstanceOptions.SitOutOnNextHand = false;
			}

			e.Handled = true;
		}
		#endregion

		#region auto-post blinds commands

		/// <summary>
		/// Static version of ExecuteAutoPostBlinds.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecutePlayerAutoPostBlinds(object sender, ExecutedRoutedEventArgs e) {
			TableCtrl ctrl = sender as TableCtrl;
			if (ctrl == null) {
				ContextMenu cm = sender as ContextMenu;
				DebugUtil.AssertNotNull(cm);
				if (cm == null) {
					return;
				}
				ctrl = cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			}
			if (ctrl != null) {
				ctrl.ExecutePlayerAutoPostBlinds(ctrl, e);
			}
		}

		/// <summary>
		/// Execute command that toggles auto posting blinds.
		/// </summary>
		private void ExecutePlayerAutoPostBlinds(object sender, ExecutedRoutedEventArgs e) {
			((RoutedUICommand)PokerApplicationCommands.CancelPlaySettingsTabTimer).Execute(null, this);
			if (Table == null) {
				return;
			}

			// Auto-posting blinds is exclusive with sitting out on the big blind.
			bool autoPost = (bool)e.Parameter;
			if (autoPost) {
				Table.PokerGame.InstanceOptions.SitOutOnNextBigBlind = false;
			}

			e.Handled = true;
		}
		#endregion

		#region apply settings to all tables

		/// <summary>
		/// Static version of ExecuteApplySettingsToAllTables.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecutePlayerApplySettingsToAllTables(object sender, ExecutedRoutedEventArgs e) {
			TableCtrl ctrl = sender as TableCtrl;
			if (ctrl == null) {
				ContextMenu cm = sender as ContextMenu;
				DebugUtil.AssertNotNull(cm);
				if (cm == null) {
					return;
				}
				ctrl = cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			}
			if (ctrl != null) {
				ctrl.ExecutePlayerApplySettingsToAllTables(ctrl, e);
			}
		}

		/// <summary>
		/// Execute command that applies the player instance options to all tables.
		/// </summary>
		private void ExecutePlayerApplySettingsToAllTables(object sender, ExecutedRoutedEventArgs e) {
			((RoutedUICommand)PokerApplicationCommands.CancelPlaySettingsTabTimer).Execute(null, this);
			GameManager gameMgr = ServiceLocator.Get<GameManager>();
			DebugUtil.AssertNotNull(gameMgr);
			if (gameMgr == null) {
				return;
			}

			var currentTable = Table;
			if (currentTable == null || currentTable.PokerGame == null || currentTable.PokerGame.InstanceOptions == null) {
				return;
			}

			IList<GameManager.ActiveGameRecord> activeTables = gameMgr.GetActiveGameList();
			if (activeTables == null) {
				return;
			}

			foreach (GameManager.ActiveGameRecord record in activeTables) {
				if (record.Game == null) {
					continue;
				}
				for (int i = 0; i < record.Game.ZoneCount; ++i) {
					// Ignore the current table being applied from...
					PokerTableZone table = record.Game.GetZoneAt(i) as PokerTableZone;
					if (table == null || table == currentTable ||
						table.PokerGame == null || table.PokerGame.InstanceOptions == null) {
						continue;
					}

					bool orgSitOutNextHand = table.PokerGame.InstanceOptions.SitOutOnNextHand;
					table.PokerGame.InstanceOptions.SitOutOnNextHand = currentTable.PokerGame.InstanceOptions.SitOutOnNextHand;

					bool orgSitOutOnNextBigBlind = table.PokerGame.InstanceOptions.SitOutOnNextBigBlind;
					table.PokerGame.InstanceOptions.SitOutOnNextBigBlind = currentTable.PokerGame.InstanceOptions.SitOutOnNextBigBlind;

					RoutedUICommand cmdSitOutHand = PokerApplicationCommands.PlayerSitOutNextHand as RoutedUICommand;
					RoutedUICommand cmdSitOutBB = PokerApplicationCommands.PlayerSitOutOnNextBigBlind as RoutedUICommand;

					if (cmdSitOutHand != null || cmdSitOutBB != null) {
						IList<IGameView> views = gameMgr.FindAllViews(table);
						if (views != null) {
							foreach (IGameView gameView in views) {
								ClassicView view = gameView as ClassicView;
								if (view != null && view.tableCtrl != null && view.tableCtrl != null) {
									if (table.PokerGame.InstanceOptions.SitOutOnNextHand != orgSitOutNextHand && cmdSitOutHand != null) {
										cmdSitOutHand.Execute(table.PokerGame.InstanceOptions.SitOutOnNextHand, view.tableCtrl);
									}
									if (table.PokerGame.InstanceOptions.SitOutOnNextBigBlind != orgSitOutOnNextBigBlind && cmdSitOutBB != null) {
										cmdSitOutBB.Execute(table.PokerGame.InstanceOptions.SitOutOnNextBigBlind, view.tableCtrl);
									}
								}
							}
						}

					}

				}
			}
		}
		#endregion

		#region ignore player note commands

		/// <summary>
		/// Determines whether this instance [can ignore player] the specified sender.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
		private static void CanExecuteIgnorePlayer(object sender, CanExecuteRoutedEventArgs e) {
			GameLobby lobby = BaseTORRILORService<GameLobby>.FromService;
			if (lobby == null || lobby.IsAnonymous) {
				e.CanExecute = false;
				return;
			}
			e.CanExecute = lobby.User.IsLoggedIn;
		}

		/// <summary>
		/// Static method that executes ignoring/unignoring a player.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void ExecuteIgnorePlayer(object sender, ExecutedRoutedEventArgs e) {
			PlayerNote playerNote = e.Parameter as PlayerNote;
			if (playerNote == null) return;
			playerNote.Ignore = !playerNote.Ignore;
		}
		#endregion

		#region preferred seat commands


		/// <summary>
		/// Can execute the preferred command.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
		private static void CanExecutePreferredSeatCommands(object sender, CanExecuteRoutedEventArgs e) {
			e.CanExecute = false;
			ContextMenu cm = sender as ContextMenu;
			if (cm == null || cm.PlacementTarget == null) {
				return;
			}

			DependencyObject obj = cm.PlacementTarget;
			if (obj == null) {
				return;
			}
			TableCtrl ctrl = obj.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			if (ctrl == null || ctrl.Table == null) {
				return;
			}
			e.CanExecute = !ctrl.Table.IsTournament || ctrl.Table.IsSeatAssigned;
			e.Handled = true;
		}

		/// <summary>
		/// Static version of ExecuteRotatePreferredSeat.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecuteRotatePreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			ContextMenu cm = sender as ContextMenu;
			DebugUtil.AssertNotNull(cm);
			if (cm == null) {
				return;
			}

			TableCtrl ctrl =
				cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			if (ctrl != null) {
				ctrl.ExecuteRotatePreferredSeat(sender, e);
			}
		}

		/// <summary>
		/// Called when [execute rotate].
		/// </summary>
		private void ExecuteRotatePreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			if (Table == null) {
				return;
			}

			int direction = 1;
			if (e.Parameter is string && !string.IsNullOrEmpty((string) e.Parameter) &&
			    (PlayerRotatePreferredSeatDirection) Enum.Parse(typeof (PlayerRotatePreferredSeatDirection), (string) e.Parameter) ==
			    PlayerRotatePreferredSeatDirection.CounterClockwise) {
				direction = -1;
			}

			SetPreferredSeat(direction);
			e.Handled = true;
		}

		/// <summary>
		/// Static version of ExecuteSetAlwaysPreferredSeat.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecuteSetAlwaysPreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			ContextMenu cm = sender as ContextMenu;
			DebugUtil.AssertNotNull(cm);
			if (cm == null) {
				return;
			}

			TableCtrl ctrl =
				cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			if (ctrl != null) {
				ctrl.ExecuteSetAlwaysPreferredSeat(sender, e);
			}
		}

		/// <summary>
		/// Executes the set always preferred seat command.
		/// </summary>
		private void ExecuteSetAlwaysPreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			ExecuteSetPreferredSeat(sender, e);
			Table.PokerGame.Options.AlwaysSeatMeInSeatEnabled = true;
			Table.PokerGame.Options.SetPreferredSeat(SeatingPlan, MaxSeats, PreferredSeat + 1);
			e.Handled = true;
		}

		/// <summary>
		/// Static version of ExecuteSetPreferredSeat.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private static void StaticExecuteSetPreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			ContextMenu cm = sender as ContextMenu;
			DebugUtil.AssertNotNull(cm);
			if (cm == null) {
				return;
			}

			TableCtrl ctrl =
				cm.PlacementTarget.FindByParentType(typeof(TableCtrl)) as TableCtrl;
			if (ctrl != null) {
				ctrl.ExecuteSetPreferredSeat(sender, e);
			}
		}

		/// <summary>
		/// Executes the set preferred seat command.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void ExecuteSetPreferredSeat(object sender, ExecutedRoutedEventArgs e) {
			if (Table == null) {
				return;
			}

			if (e.Parameter == null || !(e.Parameter is int) || !m_ActualSeatHash.ContainsKey((int)e.Parameter))
				return;

			int seatNo = m_ActualSeatHash[(int) e.Parameter][1];
			foreach (KeyValuePair<int, int> seatMapping in PokerGameOptions.SeatMappings[MaxSeats].Select((v, i) => new KeyValuePair<int, int>(i, v))) {
				if (seatMapping.Value == seatNo) {
					seatNo = seatMapping.Key;
					break;
				}
			}

			// When the user has no seat yet, the preference is stored first and the first
			// Available seat in PlayersList is requested. The rotation then applies once the
			// server assigns that seat. With no open seat a message is shown and nothing changes.
			if (!Table.IsSeatAssigned) {
				int openSeat = -1;
				for (int i = 0; i < Table.PlayersList.Count; ++i) {
					if (Table.PlayersList[i].State == PokerSeatState.Empty) {
						openSeat = i;
						break;
					}
				}
				if (openSeat != -1) {
					PreferredSeat = seatNo;
					((RoutedUICommand)PokerApplicationCommands.PlayerRequestSeat).Execute(openSeat, this);
				}
				else {
					this.GetParentDialogService().ShowMessage(new TranslatedText(TranslationId.WindowGame_ErrorNoEmptySeats));
					return;
				}
			}

			// The direction is the distance from the current preference, or from the user's
			// current display index when none is set. SetPreferredSeat adds it back, so the net
			// effect is to land on seatNo.
			if (seatNo >= 0 && seatNo < 10) {
				int direction = 0;
				if (PreferredSeat != -1)
				{
					direction = seatNo - PreferredSeat;
				} else {
					PokerPlayer player = Table.GetMe();
					if (player == null || !m_ActualSeatHash.ContainsKey(player.SeatNo)) {
						return;
					}
					direction = seatNo - m_ActualSeatHash[player.SeatNo][1];
				}
				SetPreferredSeat(direction);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Sets the preferred seat of the player.
		/// </summary>
		/// <param name="direction">The direction to move from the current seat position.</param>
		private void SetPreferredSeat(int direction) {
			PokerPlayer player = Table?.GetMe();
			if (player == null) {
				return;
			}

			int current = PreferredSeat;
			if (current != -1) {
				current += direction;
			}
			else if (Table.IsSeatAssigned) {
				current = player.SeatNo + direction;
			}

			if (current > MaxSeats - 1) {
				current = current%MaxSeats;
			}
			else if (current < 0) {
				current = MaxSeats + current;
			}

			// While cards are being dealt the change is only recorded in m_NewPreferredSeat. This
			// keeps the seats from rotating mid-deal, and -1 there means nothing is pending.
			if (m_IsDealingCards) {
				m_NewPreferredSeat = current;
			}
			else {
				m_NewPreferredSeat = -1;
				PreferredSeat = current;
			}
		}
		#endregion

		#endregion

		private void MoveDealerButton(int seatNo, bool animate) {
			if (Table == null || Table.PokerController == null) {
				return;
			}
			if (Table.PokerController.CurrentPokerGameType == PokerGameType.Zag) {
				// solid rows of cards in zag dont use the dealer button
				// they have separate images depending on wherther row is face up or down
				return;
			}

			if (m_DealerButton == null) {
				DealerButton = (seatNo < 0 || seatNo >= m_DealerButtonPositions.Length ? DealerButton : seatNo);
				return;
			}

			Point zero = new Point(0, 0);
			DebugUtil.AssertNotNull(m_DealerButton);
			if (m_DealerButton == null || seatNo < 0 || seatNo >= m_DealerButtonPositions.Length) {
				return;
			}

			// With animation the button is placed at the old slot in the chip layer and translated
			// by the offset to the new slot. DealerButton is only committed in
			// OnMoveDealerButtonComplete, through the seat stored in Tag.
			if (DealerButton != -1 && animate && AnimationHelper.GetIsAnimationEnabled(m_DealerButton)) {
				FrameworkElement oldPos = m_DealerButtonPositions[DealerButton];
				DebugUtil.AssertNotNull(oldPos);
				FrameworkElement newPos = m_DealerButtonPositions[seatNo];
				DebugUtil.AssertNotNull(newPos);
				DebugUtil.AssertNotNull(m_ChipButtonLayer);
				if (m_ChipButtonLayer == null || oldPos == null || newPos == null) {
					return;
				}
				Point old = oldPos.TransformToVisual(m_ChipButtonLayer).Transform(zero);
				Point offset = newPos.TransformToVisual(oldPos).Transform(zero);
				// When the old and new slots coincide, the offset is recomputed from the button's
				// actual location. If that is also zero the button is already in place and no
				// animation starts.
				if (offset.Equals(zero)) {
					old = m_DealerButton.TransformToVisual(m_ChipButtonLayer).Transform(zero);
					offset = newPos.TransformToVisual(m_DealerButton).Transform(zero);
					if (offset.Equals(zero)) {
						return;
					}
				}
				Canvas.SetLeft(m_DealerButton, old.X);
				Canvas.SetTop(m_DealerButton, old.Y);
				m_DealerButton.Tag = seatNo;
				AnimationHelper.Translate(m_DealerButton, zero, offset, OnMoveDealerButtonComplete);
			}
			else {
				// The non-animated path commits the seat immediately and snaps the button to the
				// slot's position in the chip layer.
				DealerButton = seatNo;
				FrameworkElement pos = m_DealerButtonPositions[seatNo];
				DebugUtil.AssertNotNull(pos);
				Point offset = pos.TransformToVisual(m_ChipButtonLayer).Transform(zero);
				Canvas.SetLeft(m_DealerButton, offset.X);
				Canvas.SetTop(m_DealerButton, offset.Y);
			}
		}

		private void OnMoveDealerButtonComplete(object sender, EventArgs e) {
			if (m_DealerButton.Tag is int) {
				DealerButton = (int) m_DealerButton.Tag;
				m_DealerButton.Tag = null;
			}
		}

		private void MovePot(FrameworkElement ctrl, FrameworkElement target) {
			DebugUtil.AssertNotNull(m_ChipButtonLayer);
			if (m_ChipButtonLayer == null) {
				return;
			}

			Rectangle pot = AnimationHelper.RenderCtrlAsRectangle(ctrl);
			RenderHelper.PrepareForRender(pot, false);
			AnimationHelper.SetAnimationType(pot, "Chip");
			pot.Name = ctrl.Name + "Animation";
			Point ctrlOffset = ctrl.TransformToVisual(m_ChipButtonLayer).Transform(new Point(0, 0));
			Point potOffset = target.TransformToVisual(ctrl).Transform(new Point(0, 0));
			m_ChipButtonLayer.Children.Add(pot);
			Canvas.SetLeft(pot, ctrlOffset.X);
			Canvas.SetTop(pot, ctrlOffset.Y);
			AnimationHelper.Translate(pot, new Point(0, 0), potOffset, (a, b) => {
				m_ChipButtonLayer.Children.Remove(pot);
			});
		}

		private void MovePot(ChipStackCtrl pot, ChipStackCtrl source, ChipStackCtrl target) {
			Point potOffset = target.TransformToVisual(pot).Transform(new Point(0, 0));
			switch (GetAnimationPoint(target)) {
				case AnimationPoint.Center:
					potOffset.X -= (pot.ActualWidth - target.ActualWidth)/2.0d;
					potOffset.Y -= (pot.ActualHeight - target.ActualHeight)/2.0d;
					break;

				case AnimationPoint.TopCenter:
					potOffset.X -= (pot.ActualWidth - target.ActualWidth)/2.0d;
					break;

				case AnimationPoint.TopRight:
					potOffset.X -= pot.ActualWidth - target.ActualWidth;
					break;

				case AnimationPoint.RightCenter:
					potOffset.X -= pot.ActualWidth - target.ActualWidth;
					potOffset.Y -= (pot.ActualHeight - target.ActualHeight)/2.0d;
					break;

				case AnimationPoint.BottomRight:
					potOffset.X -= pot.ActualWidth - target.ActualWidth;
					potOffset.Y -= pot.ActualHeight - target.ActualHeight;
					break;

				case AnimationPoint.BottomCenter:
					potOffset.X -= (pot.ActualWidth - target.ActualWidth)/2.0d;
					potOffset.Y -= pot.ActualHeight - target.ActualHeight;
					break;

				case AnimationPoint.BottomLeft:
					potOffset.Y -= pot.ActualHeight - target.ActualHeight;
					break;

				case AnimationPoint.LeftCenter:
					potOffset.Y -= (pot.ActualHeight - target.ActualHeight)/2.0d;
					break;
			}
			AnimationHelper.Translate(source, new Point(0, 0), potOffset, null);
		}

		#endregion
		/// <summary>
		/// Entering the mini view with four-colour cards enabled saves the current deck name in the
		/// theme and switches to the four-colour deck. Leaving restores the saved name, and an
		/// empty saved name leaves the deck alone.
		/// </summary>
		static void OnIsMiniViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if (d is TableCtrl) {
				TableCtrl ctrl = d as TableCtrl;
				ctrl.UpdateChipAndAvatarLabelVisibility();
				ThemeContext themeCtx = ThemeAttachment.GetContext(ctrl);
				if (themeCtx == null) { return; } // Nothing to do here
				ThemeDefinition themeDef = themeCtx.Theme;
				if (themeDef == null) { return; } // Nothing to do here
				string deckname = string.Empty;
				if (ctrl.IsMiniView && ServiceLocator.Get<GameOptionsManager>().Default.Graphics.Enable4ColourCardsOnMiniView) {
					themeDef.SetValue("BeforeMiniViewDeckName", ctrl.CurrentDeck != null ? ctrl.CurrentDeck.Name : string.Empty);
					deckname = "Simple Four Color";
				} else {
					deckname = themeDef.GetValue("BeforeMiniViewDeckName", string.Empty);
				}
				if (string.IsNullOrEmpty(deckname)) { return; } // Nothing to do here
				Deck newDeck = themeDef.FindDeck(deckname, DeckSize.Regular);
				if (newDeck != null) {
					themeDef.SetValue("DeckRegular", newDeck);
				}
			}
		}

		/// <summary>
		/// A new preference rotates every seat, so the bindings are rebuilt and the turn marker and
		/// dealer button are remapped. The button move is animated to its new display slot.
		/// </summary>
		private static void OnPreferredSeatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TableCtrl ctrl = d as TableCtrl;
			if (ctrl == null) return;
			ctrl.SetupPlayerBindings();
			if (ctrl.Table != null && ctrl.Table.CurrentTurn.SeatNo >= 0 && ctrl.m_ActualSeatHash.ContainsKey(ctrl.Table.CurrentTurn.SeatNo)) {
				ctrl.CurrentPlayerTurn = ctrl.m_ActualSeatHash[ctrl.Table.CurrentTurn.SeatNo][1];
			}

			if (ctrl.Table != null && ctrl.Table.TableState != null && ctrl.m_ActualSeatHash.ContainsKey(ctrl.Table.TableState.DealerButton)) {
				ctrl.MoveDealerButton(ctrl.m_ActualSeatHash[ctrl.Table.TableState.DealerButton][1], true);
			}
		}

		/// <summary>
		/// Called when the table receives a dealer chat event.
		/// </summary>
		/// <param name="args"></param>
		private void OnReceivedDealerChat(object sender, PokerDealerChatArgs args) {
			if (Table == null) {
				return;
			}
			PokerTable table = Table.TableState;
			string[] prms = args.Parameters;
			DealerChatType chat = args.ChatType;
			switch (chat) {
				case DealerChatType.DisplayCards:
					if (m_MainPot != null) {
						m_MainPot.Visibility = Visibility.Visible;
					}
					if (m_SidePot != null) {
						m_SidePot.Visibility = Visibility.Visible;
					}
					m_LastCard = 0;
					m_FirstSeat = -1;
					m_LastSeat = -1;
					int playersCount = 0;
					foreach (PokerPlayer player in Table.PlayersList) {
						if (Table.IsTournament || player.State == PokerSeatState.Playing || player.State == PokerSeatState.WaitBB) {
							++playersCount;
						}
					}
					// The deal delay is spread over every hole card dealt and capped at 50.
					// Example: 6 counted players with 2 hole cards divide DealDelay by 12. In
					// tournaments every listed seat is counted, whatever its state.
					double dealTiming = 50;
					PokerGameHeader hdr = Table.Header.GameHeader as PokerGameHeader;
					DebugUtil.AssertNotNull(hdr);
					if (hdr != null && playersCount > 0) {
						dealTiming = Math.Min(dealTiming,
						                      PokerGameRules.DealDelay/Math.Max(1, playersCount*PokerGameRules.GetNumberOfHoleCards(hdr.GameType)));
					}
					break;

				case DealerChatType.EndingWinner:
				case DealerChatType.PotWinner:
				case DealerChatType.PotWinnerShowdown:
					// The first parameter is the winner's seat. The win sound plays only for this
					// user's seat, and an unparsable value gives -1, which matches no seat.
					if (ConvertUtil.ToIntInvariant(prms[0], -1) == table.MySeatNo) {
						Table.PlaySound(SoundConstants.winSound);
					}
					break;

				case DealerChatType.EachPlayerBlind:
					Table.PlaySound(SoundConstants.smallSound);
					break;

				case DealerChatType.CollectBets:
					DebugUtil.AssertNotNull(m_MainPot);
					if (m_MainPot == null || !m_MainPot.IsVisible) {
						break;
					}
					bool moveChips = false;
					bool largeSound = false;
					// A bet counts as large above 30 big blinds in cash games or 300 in
					// tournaments. Example: big blind 2 in a cash game makes any bet over 60 play
					// the large sound.
					int maxBigBlinds = Table.IsTournament ? 300 : 30;
					for (int i = 0; i < Table.PlayersList.Count; i++) {
						if (Table.PlayersList[i].CurrentBet.Amount <= 0 || !m_ActualSeatHash.ContainsKey(i)) {
							continue;
						}
						// Server seat i is mapped to its display index so the chips fly from the
						// stack drawn at that position.
						int seat = m_ActualSeatHash[i][1];
						if (m_ChipStacks.Length >= seat && m_ChipStacks[seat] != null) {
							moveChips = true;
							largeSound = largeSound || (Table.PlayersList[i].CurrentBet.Amount > maxBigBlinds * Table.BigBlind);
							MovePot(m_ChipStacks[seat], m_MainPot);
						}
					}
					if (moveChips) {
						Table.PlaySound(largeSound ? SoundConstants.largeSound : SoundConstants.smallSound);
					}
					break;

				case DealerChatType.Fold:
					Table.PlaySound(SoundConstants.foldSound);
					break;

				case DealerChatType.Check:
					Table.PlaySound(SoundConstants.checkSound);
					break;

				case DealerChatType.Call:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.Raise_:
					Table.PlaySound(SoundConstants.raiseSound);
					break;

				case DealerChatType.Deal:
					Table.PlaySound(SoundConstants.dealSound);
					break;

				case DealerChatType.DealBoardCards:
					Table.PlaySound(SoundConstants.dealSound);
					break;

				case DealerChatType.DealBurnCards:
					Table.PlaySound(SoundConstants.dealSound);
					break;

				case DealerChatType.Bet:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.Addon:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.Rebuy:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.AllIn:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.Straddle:
					Table.PlaySound(SoundConstants.betSound);
					break;

				case DealerChatType.GoldCardAffecting:
					// The gold card is shown only when the site does not report the feature code.
					// Parameter 0 is the seat and parameter 2 the card text.
					if (!BaseTORRILORService<GameLobby>.FromService.IsFeatureSupportedForSite(FeatureCode.NO_GOLDCARDS)) {
						int seatNo = ConvertUtil.ToIntInvariant(prms[0], -1);
						ShowGoldCard(seatNo, prms[2]);
					}
					break;
			}
		}

		/// <summary>
		/// Hides the pots that have been animated during the round.
		/// </summary>
		private void HideAnimatePots() {
			for (int i = 0; i < 10; ++i) {
				if (m_ActualSeatHash.ContainsKey(i)) {
					int seatNo = m_ActualSeatHash[i][1];
					if (seatNo > -1 && seatNo < m_AnimatePots.Length && m_AnimatePots[seatNo] != null) {
						m_AnimatePots[seatNo].Visibility = Visibility.Hidden;
					}
				}
			}
		}

		/// <summary>
		/// Handles the dealer to table OnShowdown event.
		/// </summary>
		/// <param name="args">The event args.</param>
		private void OnReceivedTableShowdown(object sender, PokerTableShowdownArgs args) {
			if (Table == null || args == null) {
				return;
			}
			List<PotWinnerInfo> potWinners = new List<PotWinnerInfo>(args.HiWinnerInfo);
			potWinners.AddRange(args.LoWinnerInfo);

			Pot pot = Table.TableState.MainPot;
			ChipStackCtrl source = m_MainPot as ChipStackCtrl;
			// Pot 0 is the main pot. Side pots are numbered from 1, hence the -1 index, and an
			// out-of-range number leaves the main pot model in use.
			if (args.PotNumber != 0) {
				source = m_SidePot as ChipStackCtrl;
				if (Table.TableState.SidePots != null && Table.TableState.SidePots.Count >= args.PotNumber) {
					pot = Table.TableState.SidePots[args.PotNumber - 1];
				}
			}
			DebugUtil.AssertNotNull(source);
			if (source == null) {
				return;
			}

			bool largeSound = false;
			int maxBigBlinds = Table.IsTournament ? 300 : 30;
			foreach (PotWinnerInfo info in potWinners) {
				if (m_ActualSeatHash.ContainsKey(info.SeatNo)) {
					int seat = m_ActualSeatHash[info.SeatNo][1];
					ChipStackCtrl target = m_ChipStacks[seat] as ChipStackCtrl;
					DebugUtil.AssertNotNull(target);
					// A missing template part stops processing of all remaining winners, not just
					// this one.
					if (target == null) {
						break;
					}

					ChipStackCtrl animate = m_AnimatePots[seat] as ChipStackCtrl;
					DebugUtil.AssertNotNull(animate);
					if (animate == null) {
						break;
					}
					Canvas.SetLeft(animate, Canvas.GetLeft(source));
					Canvas.SetBottom(animate, Canvas.GetBottom(source));
					animate.Visibility = Visibility.Visible;
					animate.Amount = info.Amount;
					pot.Amount -= info.Amount;

					if (info.Cards.IsValid) {
						UpdateWinningCards(info.SeatNo, info.Cards);
					}
					largeSound = largeSound || (info.Amount > maxBigBlinds * Table.BigBlind);

					MovePot(source, animate, target);
				}
			}

			// One sound plays for the whole pot. It is large if any single share exceeded the
			// big-blind threshold.
			if (potWinners.Count > 0) {
				Table.PlaySound(largeSound ? SoundConstants.largeSound : SoundConstants.smallSound);
			}
		}

		private void OnReceivedTableTournamentReEnter(object sender, PokerTableTournamentReEnterArgs args) {
			TournamentHeader hdr = null;
			string tournID = args.TournamentID.ToString();
			string tableID = args.TableID.ToString();

			GameLobby lobby = ServiceLocator.Get<GameLobby>();
			if (lobby == null || lobby.IsAnonymous) {
				return;
			}
			if (!String.IsNullOrEmpty(tournID) && tournID != "-1") {
				hdr = lobby.Find(tournID, typeof(TournamentHeader)) as TournamentHeader;
			}
			if (hdr != null && hdr.IsLateRegistrationActive && hdr.State != TournamentState.Completed) {
				EventHelper.Raise(new UIAction(() => {
					IDialogServices dlgServices = this.GetParentDialogService();
					IDialogContent dlgContent =
						dlgServices.ShowMessage(new TranslatedText(TranslationId.PokerTable_ProceedToLateReg, args.TournamentID), new TranslatedText(TranslationId.PokerTable_Proceed),
						                        PMessageBoxButton.YesNo, false);
					// Whatever the answer, every view of the old tournament table is marked for
					// deletion. Errors there are logged so that the choice is still honoured.
					dlgContent.DialogClosed += (s, e) => {
						try {
							GameManager gameMgr = ServiceLocator.Get<GameManager>();
							TournamentTableHeader tournTable = hdr.FindOrCreateTable(tableID);
							IList<IGameView> views = gameMgr.FindAllViews(tournTable);
							if (views != null && views.Count > 0) {
								foreach (IGameView view in views) {
									gameMgr.MarkViewForDeletion(view);
								}
							}
						}
						catch (Exception ex) {
							Log.Error(ex);
						}
						// OK triggers the ReEnter command with the original args. Any other result
						// only refreshes the lobby's connected games.
						if (dlgContent.DialogContentResult == PDialogResult.OK) {
							if (PokerApplicationCommands.ReEnter != null && PokerApplicationCommands.ReEnter as RoutedUICommand != null) {
								((RoutedUICommand) PokerApplicationCommands.ReEnter).Execute(args, this);
							}
						}
						else {
							if (lobby != null) lobby.RefreshConnectedGames();
						}
					};
				}));
			}
		}

		/// <summary>
		/// Called when the hand ends, used to hide the PokerChipStack animating bets.
		/// </summary>
		/// <param name="sender">The table that ended the hand.</param>
		/// <param name="args">The hand event args.</param>
		private void OnReceivedTableHandEnd(object sender, PokerTableHandArgs args) {
			HideAnimatePots();
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Called when the player sits down on the server.
		/// </summary>
		/// <param name="sender">The table that received the server update.</param>
		/// <param name="args">Event args.</param>
		private void OnReceivedTableSeatState(object sender, EventArgs args) {
			if (Table == null || Table.TableState == null) {
				if(Table != null) Table.ReceivedTableSeatState -= OnReceivedTableSeatState;
				return;
			}

			SetupPlayerBindings();
			// Note: dealer button is +1 from the actual position
			int actualDealerButtonPos = -1;
			int seatNo = Table.TableState.DealerButton;
			lock (m_ActualSeatHash) {
				// The dealer button is placed by display index (slot [1] of the mapping), not by
				// server seat number. The lock is taken on the dictionary that SetupPlayerBindings
				// just installed.
				if (m_DealerButton != null && m_ActualSeatHash.ContainsKey(seatNo) &&
				    m_ActualSeatHash[seatNo].Length >= 2) {
					actualDealerButtonPos = m_ActualSeatHash[seatNo][1]; // Note: The second item in the int[] is the actual seatposition
				}
			}
			// If the dealer seat is unmapped or the template is missing, -1 is passed, which
			// MoveDealerButton treats as out of range and ignores.
			MoveDealerButton(actualDealerButtonPos, true);
			Table.ReceivedTableSeatState -= OnReceivedTableSeatState;
		}

		private static void OnSeatingPlanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TableCtrl ctrl = d as TableCtrl;
			if (ctrl == null || ctrl.Table == null) {
				return;
			}

			// A stored value above 10 is treated as no usable preference, and PreferredSeat is
			// left as is.
			if (ctrl.Table.PokerGame.Options.AlwaysSeatMeInSeatEnabled) {
				int prefSeat = ctrl.Table.PokerGame.Options.GetPreferredSeat(ctrl.SeatingPlan, ctrl.MaxSeats);
				if (prefSeat <= 10) {
					ctrl.PreferredSeat = prefSeat - 1;
				}
			}
			ctrl.SetupPlayerBindings();
		}

		private static void OnTableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((TableCtrl) d).SetTable(e.NewValue as PokerTableZone, e.OldValue as PokerTableZone);
		}

		private void OnTable_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (Table == null) {
				return;
			}

			int currentTurn = Table.CurrentTurn.SeatNo;
			int prevDealerButton = Table.TableState.DealerButton;
			Dictionary<int, int[]> actualSeatHash;
			// A seat change can change the skew, so bindings are rebuilt first and the turn marker
			// and dealer button are then re-placed without animation.
			if (e.PropertyName == "MySeatNo" || e.PropertyName == "IsSeatAssigned") {
				SetupPlayerBindings();
				#region thread-safty
				actualSeatHash = m_ActualSeatHash;
				bool lockTaken = false;
				try {
					Monitor.Enter(actualSeatHash, ref lockTaken);
				#endregion

					if (currentTurn >= 0 && m_ActualSeatHash.ContainsKey(currentTurn) &&
							m_ActualSeatHash[currentTurn].Length >= 2) {
						// Note: The second item in the int[] is the actual seatposition
						CurrentPlayerTurn = m_ActualSeatHash[currentTurn][1];
					}
					if (m_DealerButton != null && m_ActualSeatHash.ContainsKey(prevDealerButton) &&
							m_ActualSeatHash[prevDealerButton].Length >= 2) {
						MoveDealerButton(m_ActualSeatHash[prevDealerButton][1], false); // Note: The second item in the int[] is the actual seatposition
					}
				#region thread-safty
				}
				finally {
					if (lockTaken) Monitor.Exit(actualSeatHash);
				}
				#endregion
			}
			else if (e.PropertyName == "DealerButton") {
				#region thread-safty
				actualSeatHash = m_ActualSeatHash;
				bool lockTaken = false;
				try {
					Monitor.Enter(actualSeatHash, ref lockTaken);
				#endregion

					if (m_DealerButton != null && m_ActualSeatHash.ContainsKey(prevDealerButton) &&
					    m_ActualSeatHash[prevDealerButton].Length >= 2) {
						// Note: The second item in the int[] is the actual seatposition
						MoveDealerButton(m_ActualSeatHash[prevDealerButton][1], true);
					}
				#region thread-safty
				}
				finally {
					if (lockTaken) Monitor.Exit(actualSeatHash);
				}
				#endregion
			}
			else if (e.PropertyName == "CurrentTurnPlayer") {
				#region thread-safty
				actualSeatHash = m_ActualSeatHash;
				bool lockTaken = false;
				try {
					Monitor.Enter(actualSeatHash, ref lockTaken);
				#endregion

					if (m_ActualSeatHash.ContainsKey(currentTurn) && m_ActualSeatHash[currentTurn].Length >= 2) {
						// Note: The second item in the int[] is the actual seatposition
						CurrentPlayerTurn = m_ActualSeatHash[currentTurn][1];
					}
				#region thread-safty
				}
				finally {
					if (lockTaken) Monitor.Exit(actualSeatHash);
				}
				#endregion
			}
			else if(e.PropertyName == "Rake") {
				// The rake stack is shown only while the rake is positive, and cleared otherwise.
				if (Table.TableState.Rake > 0) {
					RakeStack = Table.TableState.RakeStack;
				} else {
					RakeStack = null;
				}
			}
		}

		private void SetTable(PokerTableZone zone, PokerTableZone oldZone) {
			if (DesignMode.IsDesignMode) {
				return;
			}

			bool change = true;
			// All handlers are removed from the old zone before any are added to the new one, so a
			// table swap never leaves this control reacting to two tables.
			if (oldZone != null) {
				oldZone.TableState.PropertyChanged -= OnTable_PropertyChanged;
				oldZone.ReceivedDealerChat -= OnReceivedDealerChat;
				oldZone.ReceivedTableShowdown -= OnReceivedTableShowdown;
				oldZone.TableState.Community.CardsChanged -= CommunityCards_CollectionChanged;
				oldZone.ReceivedTableSeatState -= OnReceivedTableSeatState;
				oldZone.TableState.Community.CardsChanged -= CommunityCards_CollectionChanged;
				oldZone.ReceivedTableTournamentReEnter -= OnReceivedTableTournamentReEnter;
				if (zone != null && zone.Game == oldZone.Game && zone.MaxSeats == oldZone.MaxSeats) {
					change = false;
				}
			}

			ClearPlayerBindings();
			if (change) {
				PreferredSeat = -1;
			}

			if (zone == null) {
				return;
			}

			// The map is reset before MaxSeats changes, so no lookup uses entries built for
			// another table size.
			m_ActualSeatHash = new Dictionary<int, int[]>();
			MaxSeats = Table.MaxSeats;
			// Ten is the number of Player properties and template part slots.
			DebugUtil.Assert(MaxSeats > 0 && MaxSeats <= 10, "invalid value for maxseats");
			if (change && zone.PokerGame.Options.AlwaysSeatMeInSeatEnabled) {
				int prefSeat = zone.PokerGame.Options.GetPreferredSeat(SeatingPlan, MaxSeats);
				if (prefSeat <= 10) {
					PreferredSeat = prefSeat - 1;
				}
			}
			SetupPlayerBindings();
			// Events are subscribed only after the bindings exist, so every handler finds
			// m_ActualSeatHash populated for this table.
			Table.TableState.PropertyChanged += OnTable_PropertyChanged;
			Table.ReceivedDealerChat += OnReceivedDealerChat;
			Table.ReceivedTableShowdown += OnReceivedTableShowdown;
			Table.ReceivedTableHandEnd += OnReceivedTableHandEnd;
			Table.ReceivedTableSeatState += OnReceivedTableSeatState;
			Table.ReceivedTableTournamentReEnter += OnReceivedTableTournamentReEnter;
			MainPot = Table.TableState.MainPot;
			SidePot = Table.TableState.SidePots;
			Table.TableState.Community.CardsChanged += CommunityCards_CollectionChanged;
		}

		/// <summary>
		/// Shows the mark goldcard holder for a short time.
		/// </summary>
		/// <param name="seat">The seat that should hold the card.</param>
		/// <param name="card">The card to mark.</param>
		private void ShowGoldCard(int seat, string card) {
			PokerPlayer player = Table.FindPlayerAtSeat(seat);
			if (player == null) {
				return;
			}
			player.IsGoldCardWinner = true;

			// The gold-card shown to a spectator will be concealed, unless that all active players are all-in.
			// Note -- only active players can reveal the gold-card.
			GoldCard = (player.IsMe || player.Cards.ContainsFaceUpCard) ? Card.Parse(card) : new Card(Rank.Unknown, Suit.Unknown);
			if (m_ActualSeatHash.ContainsKey(seat)) {
				EventHelper.RaiseAsync(new UIAction(() => AnimateGoldCard(m_ActualSeatHash[seat][1])));
			}
		}

		/// <summary>
		/// Animates the gold card marking the user on the left.
		/// </summary>
		/// <param name="state">The state.</param>
		private void AnimateGoldCard(object state) {
			DebugUtil.AssertNotNull(m_GoldCard);
			if (m_GoldCard == null) {
				return;
			}

			if (!(state is int)) {
				return;
			}
			int seatNo = (int) state;
			ResetGoldCard(false);

			DebugUtil.AssertRange(0, m_Players.Length, seatNo);
			if (seatNo < 0 || seatNo >= m_Players.Length) {
				return;
			}
			FrameworkElement target = m_Players[seatNo];
			DebugUtil.AssertNotNull(target);
			if (target == null) {
				return;
			}

			// Stop any previous animations
			if (m_GoldCardStoryboard != null) {
				m_GoldCardStoryboard.SkipToFill(m_GoldCard);
				m_GoldCardStoryboard.Stop(m_GoldCard);
				m_GoldCardStoryboard = null;
			}

			Point offset = target.TransformToVisual(m_GoldCard).Transform(new Point(0, 0));
			offset.X -= (m_GoldCard.ActualWidth - target.ActualWidth)/2.0d;
			// When either offset coordinate is zero no animation is started and the card stays
			// hidden from the reset above.
			if (offset.X != 0 && offset.Y != 0) {
				Storyboard fadeIn = AnimationHelper.FadeIn(m_GoldCard, 1000, TimeSpan.FromSeconds(0.0d), false);
				Storyboard translate = AnimationHelper.Translate(m_GoldCard, new Point(0, 0), offset, null, false, TimeSpan.FromMilliseconds(500),
				                                                 TimeSpan.FromMilliseconds(2000), false);
				Storyboard fadeOut = AnimationHelper.FadeOut(m_GoldCard, 3000, Visibility.Hidden, false);
				bool skipAnims = false;

				foreach (Timeline t in translate.Children) {
					if (t is MatrixAnimationUsingPath) {
						MatrixAnimationUsingPath mat = (MatrixAnimationUsingPath)t;
						skipAnims = (mat.PathGeometry == null || mat.PathGeometry.IsEmpty());
					}
				}

				m_GoldCardStoryboard = AnimationHelper.Combine(m_GoldCard, false, fadeIn, translate, fadeOut);
				m_GoldCardStoryboard.Completed += OnAnimateGoldCardComplete;
				m_GoldCardStoryboard.Begin(m_GoldCard, true);
				// With animations disabled or an empty path the storyboard jumps to its end, which
				// still raises Completed and clears the winners.
				if (!AnimationHelper.GetIsAnimationEnabled(m_GoldCard) || skipAnims) {
					m_GoldCardStoryboard.SkipToFill(m_GoldCard);
				}
			}
		}

		/// <summary>
		/// Handles the completion of the gold-card animation.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnAnimateGoldCardComplete(object sender, EventArgs args) {
			if (Table == null) {
				return;
			}
			EventHelper.RaiseAsync(new UIAction(() => ResetGoldCard(true)));
		}

		/// <summary>
		/// Resets the gold card.
		/// </summary>
		/// <param name="state">if set to true, clear gold players, otherwise false.</param>
		private void ResetGoldCard(object state) {
			if (m_GoldCard == null) {
				return;
			}

			TransformGroup group = new TransformGroup();
			MatrixTransform identity = new MatrixTransform(new Matrix());
			group.Children.Add(identity);
			AnimationHelper.UpdateRenderTransform(m_GoldCard, group, true);
			
			m_GoldCard.Visibility = Visibility.Hidden;
			if (state is bool && ((bool) state)) {
				foreach (PokerPlayer player in Table.PlayersList) {
					player.IsGoldCardWinner = false;
				}

				GoldCard = new Card(Rank.Unknown, Suit.Unknown);
			}
		}
		#region misc methods

		/// <summary>
		/// Sets a player at a seat on the table.
		/// </summary>
		/// <param name="index">The position.</param>
		/// <param name="value">The player to set.</param>
		private void SetPlayer(int index, PokerPlayer value) {
			// Indices outside 0..9 are ignored.
			switch (index) {
				default:
					break;
				case 0:
					Player0 = value;
					break;
				case 1:
					Player1 = value;
					break;
				case 2:
					Player2 = value;
					break;
				case 3:
					Player3 = value;
					break;
				case 4:
					Player4 = value;
					break;
				case 5:
					Player5 = value;
					break;
				case 6:
					Player6 = value;
					break;
				case 7:
					Player7 = value;
					break;
				case 8:
					Player8 = value;
					break;
				case 9:
					Player9 = value;
					break;
			}
		}

		/// <summary>
		/// Initialies the player binding maps between actual seat positions
		/// and those representing the 10 dependency properties.
		/// </summary>
		private void SetupPlayerBindings() {
			if (Table == null) {
				ClearPlayerBindings();
				return;
			}

			m_SeatSkew = 0;
			if (PreferredSeat != -1 && Table.IsSeatAssigned) {
				PokerPlayer me = Table.GetMe();
				if (me != null) {
					DebugUtil.Assert(me.SeatNo != -1, "Invalid seat no");
					int actualpos = me.SeatNo;
					// Reverse lookup: SeatMappings maps logical position to server seat, so the
					// key whose value equals the user's seat is the user's logical position.
					foreach (KeyValuePair<int, int> seatMapping in PokerGameOptions.SeatMappings[MaxSeats].Select((v, i) => new KeyValuePair<int, int>(i, v))) {
						if (seatMapping.Value == me.SeatNo) {
							actualpos = seatMapping.Key;
							break;
						}
					}
					m_SeatSkew = actualpos - PreferredSeat;
				}
			}

			// The lock is taken on the old dictionary and the field is then replaced. Readers that
			// lock must therefore capture the reference first, as OnTable_PropertyChanged does.
			// PlayersList is read at indices 0..9, so it must hold at least ten entries.
			lock (m_ActualSeatHash) {
				m_ActualSeatHash = new Dictionary<int, int[]>();
				int setupPlayer = 0;

				for (int i = 0; i < 10; i++) {
					//bump all players down an index if playerPosition is set greater than 0
					int index = ApplySeatSkew(MaxSeats, Table.PlayersList[i].SeatNo, m_SeatSkew);
					SetPlayer(index, Table.PlayersList[i]);
					// Slot [0] is a running count over non-empty seats only, and stays -1 for
					// empty ones. Slot [1] is the display index. Dictionary.Add throws if two
					// players report the same SeatNo.
					int[] values = new[] {-1, index};
					//if we're connected to a tournament, include all players
					//otherwise only include players that are actively sitting
					//at a table
					if (Table.PlayersList[i].State != PokerSeatState.Empty) {
						values[0] = setupPlayer;
						++setupPlayer;
					}
					m_ActualSeatHash.Add(Table.PlayersList[i].SeatNo, values);
				}
			}
			// Rebinding resets the rake stack. It is set again on the next "Rake" property change.
			RakeStack = null;
			// Seat availability drives CanExecute of the seat commands, so WPF is asked to requery
			// them.
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Marks which cards form the winning hand. All flags are first reset to null, then the
		/// community cards and the winner's cards are set to true or false. winSeat indexes
		/// PlayersList directly, as a server seat number.
		/// </summary>
		private void UpdateWinningCards(int winSeat, CardCollection winningCards) {
			foreach (Card card in Table.TableState.Community) {
				card.IsPartOfWinningHand = null;
			}
			foreach (PokerPlayer player in Table.PlayersList) {
				if (player.Cards != null && player.Cards.Count > 0) {
					foreach (Card card in player.Cards) {
						card.IsPartOfWinningHand = null;
					}
				}
			}
			foreach (Card card in Table.TableState.Community) {
				foreach (Card winCard in winningCards) {
					if (card.Equals(winCard)) {
						card.IsPartOfWinningHand = true;
						break;
					}
				}
				if (card.IsPartOfWinningHand != true) {
					card.IsPartOfWinningHand = false;
				}
			}
			foreach (Card card in Table.PlayersList[winSeat].Cards) {
				foreach (Card winCard in winningCards) {
					if (card.Equals(winCard)) {
						card.IsPartOfWinningHand = true;
						break;
					}
				}
				if (card.IsPartOfWinningHand != true) {
					card.IsPartOfWinningHand = false;
				}
			}
		}
		#endregion

		#region framework methods

		/// <summary>
		/// <see cref="FrameworkElement.OnApplyTemplate"/>
		/// </summary>
		public override void OnApplyTemplate() {
			try {
				base.OnApplyTemplate();
				ServiceLocator.Get<GameOptionsManager>().GameOptionsChanged += manager_GameOptionsChanged;

				DebugUtil.AssertNotNull(Template, "Template is null");
				for (int i = 0; i < 10; ++i) {
					m_AnimatePots[i] = Template.FindName(String.Format("PART_AnimatePot_{0}", i), this) as FrameworkElement;
					DebugUtil.AssertNotNull(m_AnimatePots[i], String.Format("PART_AnimatePot_{0} could not be found in the template.", i));

					m_ChipStacks[i] = Template.FindName(String.Format("PART_ChipStack_{0}", i), this) as FrameworkElement;
					DebugUtil.AssertNotNull(m_ChipStacks[i], String.Format("PART_ChipStack_{0} could not be found in the template.", i));

					m_DealerButtonPositions[i] = Template.FindName(String.Format("PART_DealerPos_{0}", i), this) as FrameworkElement;
					DebugUtil.AssertNotNull(m_DealerButtonPositions[i], String.Format("PART_DealerPos_{0} could not be found in the template.", i));

					m_Players[i] = Template.FindName(String.Format("PART_Player{0}", i), this) as FrameworkElement;
					DebugUtil.AssertNotNull(m_Players[i], String.Format("PART_Player{0} could not be found in the template.", i));
				}

				m_ChipButtonLayer = Template.FindName("PART_ChipButtonLayer", this) as Panel;
				DebugUtil.AssertNotNull(m_ChipButtonLayer, "PART_ChipButtonLayer could not be found in the template.");

				m_DealerButton = Template.FindName("PART_DealerButton", this) as FrameworkElement;
				DebugUtil.AssertNotNull(m_DealerButton, "PART_DealerButton could not be found in the template.");

				DealerPosition = Template.FindName("PART_DealerPosition", this) as FrameworkElement;
				DebugUtil.AssertNotNull(DealerPosition, "PART_DealerPosition could not be found in the template.");

				m_GoldCard = Template.FindName("PART_GoldCard", this) as CardCtrl;
				DebugUtil.AssertNotNull(m_GoldCard, "PART_GoldCard could not be found in the template.");

				m_MainPot = Template.FindName("PART_MainPot", this) as FrameworkElement;
				DebugUtil.AssertNotNull(m_MainPot, "PART_MainPot could not be found in the template.");
				m_SidePot = Template.FindName("PART_SidePot", this) as FrameworkElement;
				DebugUtil.AssertNotNull(m_SidePot, "PART_SidePot could not be found in the template.");

				m_TableMessageBox = Template.FindName("PART_TableMessageBox", this) as FrameworkElement;
				DebugUtil.AssertNotNull(m_TableMessageBox, "PART_TableMessageBox could not be found in the template.");

				UpdateChipAndAvatarLabelVisibility();

				m_FirstTemplateApplied = true;
				InitDialerButton();
			}
			catch (Exception ex) {
				// Only a disposed table is treated as recoverable. Any other failure propagates.
				if (Table?.IsDisposed ?? false) {
					Log.Warning(ex, "Could not create the table view, table object is disposed.");

					BaseView parentView = Parent as BaseView;
					if (parentView == null) {
						return;
					}
					parentView.CloseGameView();
					return;
				}
				throw;
			}
		}

		private void InitDialerButton() {
			// Check for null fields
			if (Table == null) {
				throw new InvalidOperationException("Table is null");
			}
			if (Table.PokerController == null) {
				throw new InvalidOperationException("Table.PokerController is null.");
			}

			// Background priority defers the move until higher-priority dispatcher work, such as
			// layout, has run, so the slot transforms are measured. Zag hides the button and sets
			// it to -1.
			if (Table.PokerController.CurrentPokerGameType != PokerGameType.Zag) {
				// solid rows of cards in zag dont use the dealer button
				// they have separate images depending on wherther row is face up or down
				Dispatcher.BeginInvoke(new TORRILOR.Util.Action(() => MoveDealerButton(DealerButton, false)), System.Windows.Threading.DispatcherPriority.Background);
			}
			else {
				DealerButton = -1;
				m_DealerButton.Visibility = Visibility.Collapsed;
			}
		}
		#endregion

		#region Game Options Manager

		[UISynchronizationRequired]
		private void manager_GameOptionsChanged(object sender, EventArgs e) {
			UpdateChipAndAvatarLabelVisibility();
		}

		/// <summary>
		/// Applies the graphics options to the dependency properties and reconfigures audio
		/// playback. It runs on options changes, on mini-view changes and when the template is
		/// applied.
		/// </summary>
		[UISynchronizationRequired]
		private void UpdateChipAndAvatarLabelVisibility() {
			GraphicsOptions opts = BaseTORRILORService<GameOptionsManager>.FromService.Default.Graphics;
			this.SetValue(DisplayBetAmountProperty, opts.DisplayBetAmount);
			this.SetValue(DisplayPotAmountProperty, opts.DisplayPotAmount);
			this.SetValue(DisplayAvatarProperty, opts.DisplayAvatars ? Visibility.Visible : Visibility.Collapsed);

			// Now that the user has changed the audio options, ensure the new player is being used.
			ServiceLocator.Get<AudioManager>().ConfigurePlayer(BaseTORRILORService<GameOptionsManager>.FromService.Default.Audio.PlaybackSystem);
		}
		#endregion
	}
}
