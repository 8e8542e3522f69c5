/*
 * Hosts game views such as poker tables and lobbies in a top-level window, switches which one is
 * active, and builds the chrome around it: an actions panel for poker tables, skin-driven menus,
 * theme submenus and a console game list. Views arrive through AddChildView, which registers close
 * and action-required callbacks, places the view's control in the main panel according to the
 * current ViewMode, and then calls SetActiveView. SetActiveView switches audio, creates or removes
 * the ActionsPanelCtrl and refreshes the balance. Window events update shared state: size changes
 * choose a mini or normal layout and pass that size to the active view, activation sets the game
 * mode and audio, and closing tears down every view. Tournament blast notifications are taken one
 * at a time under m_Lock, and each is shown by an enter-hold-exit storyboard whose completion
 * starts the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TORRILOR.Game.Audio;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.View;
using TORRILOR.Web;
using CommonUI.Controls;
using CommonUI.Dialogs;
using CommonUI.Layouts;
using CommonUI.Markup;
using CommonUI.Util;
using CommonUI.Windows;
using PokerClient.UI.Controls;
using PokerClient.UI.GameViews;
using PokerClient.Util;

namespace PokerClient.UI.Windows
{
    /// <summary>
    /// GameWindow represents the top level window for the entire application.  It contains a notification area at the
    /// top for logging, a small menu area for various quick actions, and an area to display game zones and the children
    /// of game zones as appropriate.
    /// </summary>
    public partial class GameWindow : CustomFrameWindow, GameViewContainer
    {
        private const double MINIVIEW_CUTOFF = 50.0;
        private const double DEFAULT_HEIGHT = 600.0;
        private const double DEFAULT_WIDTH = 800.0;
        private const double CAPTION_BAR_SIZE = 28.0;
        private const string SKIN_PROP_VISIBILITY_GAMECONSOLE_GAMELIST = "VisibilityGameConsoleList";
        /// <summary>
        /// Pixels per millisecond used when a blast text is wider than its strip: a 120-pixel
        /// overflow scrolls in 1000 ms, capped at half the display duration.
        /// </summary>
        private const double BLAST_ANIMATION_SPEED = 0.12; // The higher the number the faster the speed will get. 

        /// <summary>
        /// Command handlers created with this window as their target; OnDialogCreated creates the
        /// same class for each dialog window.
        /// </summary>
        private DefaultCommandHandlers m_Handlers;
        /// <summary>
        /// Serializes DisplayNextTournamentBlast's reads and removals on the notification queue and
        /// its changes to m_IsTournamentBlastVisible.
        /// </summary>
        private readonly TORRILOR.Threading.SyncLock m_Lock = new TORRILOR.Threading.SyncLock("GameWindow");

        /// <summary>
        /// Every view this container owns; AddChildView appends, RemoveChildView removes, and
        /// SetActiveView refuses any view not in it. In Single mode SetViewMode places only the
        /// first entry on screen.
        /// </summary>
        private List<IGameView> m_Views;
        /// <summary>
        /// Stored once so RemoveChildView unsubscribes the same delegate instances that
        /// AddChildView subscribed.
        /// </summary>
        private EventHandler<EventArgs> m_GameViewCloseCallback;
        private EventHandler<EventArgs> m_OnActionRequiredCallback;

        /// <summary>
        /// Starts as Unknown in the constructor, so the first SetViewMode call goes ahead and skips
        /// removing an old panel from viewPanel.
        /// </summary>
        private ViewMode m_ViewMode;
        /// <summary>
        /// Panel inserted at index 0 of viewPanel by SetViewMode; in Single mode it is a Grid whose
        /// first child is either a Viewbox wrapping a resizable view or the view control itself.
        /// </summary>
        private IAddChild m_MainPanel;

        /// <summary>
        /// Skin menu for the console game list, read once in the constructor;
        /// CreateTableConsoleGames works on clones of it, so each rebuild starts from the skin's
        /// items.
        /// </summary>
        private SkinMenu tableGameConsoleSkinMenu;
        /// <summary>
        /// True while a blast animation is on screen; CreateBlastAnimation sets it, and
        /// DisplayNextTournamentBlast(false) clears it when it drops the item that was shown.
        /// </summary>
        private bool m_IsTournamentBlastVisible;
        /// <summary>
        /// Kept so OnGameWindow_Closed can unsubscribe the handler added in OnGameWindow_Loaded;
        /// null until the window has loaded.
        /// </summary>
        private CurrencyConversionService m_CurrencyService;

        #region Events

        /// <summary>
        /// Occurs when GameViewContainer closes.
        /// </summary>
        public event GameViewContainerEvent GameViewContainerClosedEvent;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// ActiveView property
        /// </summary>
        public static readonly DependencyProperty ActiveViewProperty = DependencyProperty.Register(
            "ActiveView", typeof(IGameView), typeof(GameWindow));

        /// <summary>
        /// CustomMenuItemsGameProperty property
        /// </summary>
        public static readonly DependencyProperty CustomMenuItemsGameProperty = DependencyProperty.Register(
            "CustomMenuItemsGame", typeof(IEnumerable), typeof(GameWindow));

        /// <summary>
        /// TableActionCustomButtonsProperty property
        /// </summary>
        public static readonly DependencyProperty TableActionCustomButtonsProperty = DependencyProperty.Register(
            "TableActionCustomButtons", typeof(IEnumerable), typeof(GameWindow));

        /// <summary>
        /// UseGameConsoleDesignProperty property
        /// </summary>
        public static readonly DependencyProperty UseGameConsoleDesignProperty = DependencyProperty.Register(
            "UseGameConsoleDesign", typeof(bool), typeof(GameWindow));

        /// <summary>
        /// TableGameConsoleListProperty property
        /// </summary>
        public static readonly DependencyProperty TableGameConsoleListProperty = DependencyProperty.Register(
            "TableGameConsoleList", typeof(IEnumerable), typeof(GameWindow));

        /// <summary>
        /// MenuItemNumberProperty property
        /// </summary>
        public static readonly DependencyProperty MenuItemNumberProperty = DependencyProperty.Register(
            "MenuItemNumber", typeof (double), typeof (GameWindow));

        /// <summary>
        /// ShowGoldChipsProperty property
        /// </summary>
        public static readonly DependencyProperty ShowGoldChipsProperty = DependencyProperty.Register(
            "ShowGoldChips",typeof (bool),typeof (GameWindow));
        /// <summary>
        /// Balance label for tournament action panel.
        /// </summary>
        public static readonly DependencyProperty PlayerBalanceProperty = DependencyProperty.Register(
    "PlayerBalance", typeof(Money), typeof(ActionsPanelCtrl));

        #endregion

        #region Construction

        /// <summary>
        /// Class-level bindings make DisplayNotesGameTab work from any ContextMenu or button in the
        /// application, not only inside this window's tree; the static handlers then find the
        /// owning GameWindow themselves.
        /// </summary>
        static GameWindow()
        {
            CommandManager.RegisterClassCommandBinding(typeof(ContextMenu), new CommandBinding(
                PokerApplicationCommands.DisplayNotesGameTab, StaticExecuteDisplayNotesGameTab, StaticCanExecuteDisplayNotesGameTab));

            CommandManager.RegisterClassCommandBinding(typeof(ButtonBase), new CommandBinding(
                PokerApplicationCommands.DisplayNotesGameTab, StaticExecuteDisplayNotesGameTab, StaticCanExecuteDisplayNotesGameTab));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameWindow"/> class.
        /// </summary>
        public GameWindow()
            : this(WindowType.GameWindow)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameWindow"/> class.
        /// </summary>
        /// <param name="windowType">A value representing the type of this window.</param>
        public GameWindow(WindowType windowType)
            : base(windowType)
        {
            // Handlers are created before InitializeComponent, so they exist before any view or
            // XAML part is built.
            m_Handlers = new DefaultCommandHandlers(this);

            // Callbacks are cached here, before any view can be added, so every AddChildView
            // subscribes the same instances.
            this.m_GameViewCloseCallback = OnGameViewClosed;
            this.m_OnActionRequiredCallback = OnActionRequired;

            this.m_ViewMode = ViewMode.Unknown;
            this.m_Views = new List<IGameView>();

            // InitializeComponent must run before SetViewMode and the later setup, because they
            // use named parts such as viewPanel and actionsPanelContainer.
            this.InitializeComponent();

            this.AddCommandBindings(this);

            // First view-mode call: m_ViewMode is Unknown, so this inserts an empty Grid as
            // m_MainPanel and clears ViewFactory's default container if it was this window.
            this.SetViewMode(ViewMode.Single);
            
            // The lobby's game mode is captured now and reapplied to GameModeManager each time the
            // window is activated.
            this.TableGameMode = ServiceLocator.Get<GameModeManager>().LobbyGameMode;

            //Minimum size fo the console game window not set
            UseGameConsoleDesign = Skin.Current.UseGameConsoleDesign ;
            // The dependency property's name is used as the skin key; the result is null when the
            // skin defines no such menu, which turns off the console list.
            tableGameConsoleSkinMenu = Skin.Current.GetValue(TableGameConsoleListProperty.Name, explicitDefault: null) as SkinMenu;
            // Size limits and a starting height are applied only for the classic layout; with
            // console design this constructor leaves the window size unchanged.
            if (!UseGameConsoleDesign)
            {
                this.MinHeight = 360;
                this.MaxHeight = DEFAULT_WIDTH;
                this.Height = DEFAULT_HEIGHT;
            }
           
            // Gold chips show only if the skin allows them (default true) and the site does not
            // support the casino promotions feature.
            ShowGoldChips = Skin.Current.GetValue("VisibilityGoldChipGameConsole", defaultValue: true)
                            && !Lobby.IsFeatureSupportedForSite(FeatureCode.CasinoPromotions);

            Loaded += OnGameWindow_Loaded;
            this.Closed += OnGameWindow_Closed;
            this.Activated += OnGameWindow_Activated;
            this.Deactivated += OnGameWindow_Deactivated;
            this.SizeChanged += OnGameWindow_SizeChanged;

            // The balance feed is wired only when the skin shows balances; OnGameWindow_Closed
            // removes the handler either way, which has no effect when it was never added.
            if (TORRILOR.Skinning.SkinSettings.ShowBalanceInLobbies)
            {
                Lobby.User.BalanceChanged += User_BalanceChanged;
                RefreshBalance();
            }
        }

        /// <summary>
        /// Registers the window-level command handlers on the given element; DetachGameTabs is
        /// forwarded to the actions panel and DisplayLastHand opens a browser.
        /// </summary>
        private void AddCommandBindings(UIElement element)
        {
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.DetachGameTabs, ExecuteDetachGameTabs));
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.DisplayLastHand, ExecuteDisplayLastHand, CanExecuteDisplayLastHand));
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.DisplayReplay, ExecuteDisplayReplay));
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.ShowPlaySettingsTab, ExecuteShowPlaySettingsTab));
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.CancelPlaySettingsTabTimer, ExecuteCancelPlaySettingsTabTimer));
        }

        /// <summary>
        /// Puts a view made with no parent, when no default container is set either, into a game
        /// window of its own; the game manager then shows that window.
        /// </summary>
        /// <param name="view">The view the view factory made.</param>
        /// <param name="parent">The container the view was opened in, if any.</param>
        /// <returns>The view.</returns>
        public static IGameView PlaceInOwnWindow(IGameView view, GameViewContainer parent)
        {
            // A view that has a parent, or that has a default container to go to, is returned
            // unchanged; otherwise a new GameWindow adopts it through AddChildView, which also
            // makes it the active view.
            if (parent == null && ServiceLocator.Get<ViewFactory>().GetDefaultContainer() == null)
                new GameWindow().AddChildView(view);
            return view;
        }
        #endregion

        #region Properties

        public GameLobby Lobby
        {
            // Resolved from ServiceLocator on each access, never cached.
            get { return ServiceLocator.GameLobby; }
        }
        /// <summary>
        /// Backing value for the balance shown in the actions panel; RefreshBalance writes it.
        /// </summary>
        public Money PlayerBalance
        {
            get { return (Money)GetValue(PlayerBalanceProperty); }

            set { SetValue(PlayerBalanceProperty, value); }
        }
        /// <summary>
        /// Gets or sets the default game mode for the entire client.
        /// </summary>
        /// <value>A <see cref="GameMode" /> which represents the current game mode.</value>
        /// <remarks>
        /// This property represents the default game mode for the entire client.  
        /// Any views (tables, lobbies, etc) should use this
        /// property as the starting point for their <see cref="GameMode" />.
        /// Changing this property will not affect the game mode used for the higher level windows inside
        /// the client -- namely, this game window itself (which uses the default game mode, in order to
        /// perform database access at startup), or the lobby or user account window (which required their
        /// own database game mode, in order to perform database access while in table or tournament mode).
        /// </remarks>
        public GameMode TableGameMode { get; set; }

        /// <summary>
        /// Gets or sets the currently active game view.
        /// </summary>
        /// <value>The current game view.</value>
        public IGameView ActiveView
        {
            get
            {
                return (IGameView)GetValue(ActiveViewProperty);
            }
            set
            {
                SetValue(ActiveViewProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the custom menu item definitions for the menu
        /// </summary>
        /// <value>list of menu items</value>
        public IEnumerable CustomMenuItemsGame
        {
            get
            {
                return (IEnumerable)GetValue(CustomMenuItemsGameProperty);
            }
            set
            {
                SetValue(CustomMenuItemsGameProperty, value);
            }
        }
        /// <summary>
        /// Skin-defined action buttons, built once in OnGameWindow_Loaded.
        /// </summary>
        public IEnumerable TableActionCustomButtons
        {
            get
            {
                return (IEnumerable)GetValue(TableActionCustomButtonsProperty);
            }
            set
            {
                SetValue(TableActionCustomButtonsProperty, value);
            }
        }

        /// <summary>
        /// Console game items built by CreateTableConsoleGames, with separator icons from the
        /// second item on.
        /// </summary>
        public IEnumerable TableGameConsoleList
        {
            get
            {
                return (IEnumerable)GetValue(TableGameConsoleListProperty);
            }
            set
            {
                SetValue(TableGameConsoleListProperty, value);
            }
        }

        /// <summary>
        /// Copied from the skin in the constructor; it controls the size limits, console list
        /// creation and SetTableControlForTheme.
        /// </summary>
        public bool UseGameConsoleDesign
        {
            get
            {
                return (bool)GetValue(UseGameConsoleDesignProperty);
            }
            set
            {
                SetValue(UseGameConsoleDesignProperty, value);
            }
        }
        /// <summary>
        /// Number of console items after the six-item cap, stored as a double because the property
        /// is registered as double.
        /// </summary>
        public double MenuItemNumber
        {
            get
            {
                return (double)GetValue(MenuItemNumberProperty);
            }
            set
            {
                SetValue(MenuItemNumberProperty, value);
            }
        }
        public bool ShowGoldChips
        {
            get
            {
                return (bool)GetValue(ShowGoldChipsProperty);
            }
            set
            {
                SetValue(ShowGoldChipsProperty, value);
            }
        }

        /// <summary>
        /// True only when the skin flag (default false) is set and the console menu exists with at
        /// least one item; the size handler uses it to choose which console list control to show.
        /// </summary>
        private bool ShouldShowGameConsoleMenu => Skin.Current.GetValue(SKIN_PROP_VISIBILITY_GAMECONSOLE_GAMELIST,defaultValue
            :false) && tableGameConsoleSkinMenu != null &&  tableGameConsoleSkinMenu.Items != null && 
            tableGameConsoleSkinMenu.Items.Count> 0 ;

        /// <summary>
        /// The type test alone already excludes a null ActiveView; the explicit null check adds
        /// nothing.
        /// </summary>
        private bool IsPokerTableView
        {
            get { return ActiveView != null && ActiveView is BasePokerTableView; }
        }

        #endregion

        private void User_BalanceChanged(object sender, EventArgs e)
        {
            RefreshBalance();
        }

        /// <summary>
        /// Chooses which balance to show, then writes it both to PlayerBalance and directly into
        /// the text block in the actions panel's template.
        /// </summary>
        private void RefreshBalance()
        {
            if (!TORRILOR.Skinning.SkinSettings.ShowBalanceInLobbies)
            {
                return;
            }

            // Outside play mode, a table whose header currency is Chips shows the ChipsVIP
            // balance; every other case, including no active view, uses the user's default
            // balance.
            if (ServiceLocator.GameModeManager.CurrentGameMode != GameMode.Play && this.ActiveView?.Zone.Game.Header is PokerGameHeader && ((PokerGameHeader)ActiveView?.Zone.Game.Header).Currency == CurrencyCode.Chips)
            {
                Money playerMoneyBalance = Lobby.User.Balance(CurrencyCode.ChipsVIP);
                PlayerBalance = playerMoneyBalance ;
            }
            else
            {
                PlayerBalance = Lobby.User.Balance();
            }
            try
            {
                // The text block lives in the tabsFrame template, so it can only be found after
                // the control has loaded; any exception from the lookup or the formatting is
                // swallowed, so a balance event never throws from here.
                if (actionsPanelContainer != null && actionsPanelContainer.Content != null)
                {
                    var ctrl = (ActionsPanelCtrl)actionsPanelContainer.Content;
                    if (ctrl.IsLoaded)
                    {
                        var player = (TextBlock)ctrl.tabsFrame.Template.FindName("txtPlayerBalance", ctrl.tabsFrame);
                        player.Text = FormatUtil.FormatCurrency(PlayerBalance.Currency, PlayerBalance.Amount);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

        }

        #region GameViewContainer Members

        /// <summary>
        /// The work is queued on the window's dispatcher; nothing is done for a null view or once
        /// the window is closing or closed.
        /// </summary>
        public void BringViewToTop(IGameView view)
        {
            if (IsClosingOrClosed || view == null)
                return;

            DispatcherHelper.BeginInvoke(this.Dispatcher, new UIAction(delegate
                {
                    SetActiveView(view);

                    if (DialogManager.IsApplicationModalDialogActive)
                        return;

                    // Topmost is raised and then dropped in a later dispatcher pass, which brings
                    // the window in front of others without leaving it on top. While an
                    // application-modal dialog is active this step is skipped.
                    Topmost = true;
                    DispatcherHelper.BeginInvoke(this.Dispatcher, new UIAction(delegate
                        {
                            Topmost = false;
                        }), DispatcherPriority.Normal);
                }));
        }

        /// <summary>
        /// Enabled only when the active view's zone is a poker table with a non-empty last-hand ID;
        /// every other case leaves CanExecute false.
        /// </summary>
        private void CanExecuteDisplayLastHand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (ActiveView == null)
                return;

            PokerTableZone zone = ActiveView.Zone as PokerTableZone;

            if (zone == null)
                return;

            e.CanExecute = !String.IsNullOrEmpty(zone.TableState.LastHandID);
        }

        private static void StaticCanExecuteDisplayNotesGameTab(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ServiceLocator.Get<GameLobby>().IsLoggedIn;
        }

        /// <summary>
        /// The sender may be a ContextMenu, whose PlacementTarget is inside the window's tree while
        /// the menu itself is not, or any element inside the window. When neither search finds a
        /// GameWindow, the target of the nearest enclosing ContextMenu is tried. The command is
        /// then forwarded to that window's actions panel if one exists.
        /// </summary>
        private static void StaticExecuteDisplayNotesGameTab(object sender, ExecutedRoutedEventArgs e)
        {
            GameWindow me = null;

            if (sender is ContextMenu && ((ContextMenu)sender).PlacementTarget != null)
                me = VisualTreeSearch.FindByParentType(((ContextMenu)sender).PlacementTarget, typeof(GameWindow)) as GameWindow;
            else if (sender is DependencyObject)
                me = VisualTreeSearch.FindByParentType(sender as DependencyObject, typeof(GameWindow)) as GameWindow;

            if (me == null)
            {
                ContextMenu menu = VisualTreeSearch.FindByParentType(sender as DependencyObject, typeof(ContextMenu)) as ContextMenu;
                if (menu != null)
                {
                    me = VisualTreeSearch.FindByParentType(menu.PlacementTarget, typeof(GameWindow)) as GameWindow;
                }
            }

            if (me == null || me.Lobby == null)
                return;

            if (me.actionsPanelContainer.Content != null)
            {
                ((ActionsPanelCtrl)me.actionsPanelContainer.Content).ExecuteDisplayNotesGameTab(sender, e);
            }
        }

        /// <summary>
        /// Forwarded only when an actions panel exists, which SetActiveView ensures only for poker
        /// table views.
        /// </summary>
        private void ExecuteDetachGameTabs(object sender, ExecutedRoutedEventArgs e)
        {
            if (actionsPanelContainer.Content != null)
            {
                ((ActionsPanelCtrl)actionsPanelContainer.Content).ExecuteDetachGameTabs(sender, e);
            }
        }

        private void CanExecuteDisplayNotesGameTab(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.Lobby.IsLoggedIn;
        }

        /// <summary>
        /// Opens the hand history for the active poker table in a new browser window titled with
        /// the table name.
        /// </summary>
        private void ExecuteDisplayLastHand(object sender, ExecutedRoutedEventArgs e)
        {
            if (ActiveView == null)
                return;

            PokerTableZone zone = ActiveView.Zone as PokerTableZone;

            if (zone == null)
                return;

            string deckName = null;
            if (ActiveView != null && ActiveView is BasePokerTableView)
            {
                deckName = ((BasePokerTableView)ActiveView).CurrentDeckName;
            }

            // The four-colour history is requested when the current deck name contains "Four
            // Color"; a view that is not a BasePokerTableView leaves deckName null, which gives
            // false.
            var showFourColor = !string.IsNullOrEmpty(deckName) && deckName.ContainsText("Four Color");

            // The URL is built from the table's first hand ID, its hand ID history, the
            // four-colour flag and the zone currency.
            WebLink url = WebViewUtil.GetHandHistroyUrl(zone.TableState.FirstHandID, zone.TableState.HandIDHistory, showFourColor, zone.Currency);

            IWebBrowser browser = ServiceLocator.Get<IWebBrowserService>().CreateNew(new TranslatedText(TranslationId.WindowsLastHandTitle, zone.Header.Title));

            DebugUtil.AssertNotNull(browser);

            browser.Navigate(url);
        }

        private void ExecuteDisplayReplay(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ExecuteShowPlaySettingsTab(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ExecuteCancelPlaySettingsTabTimer(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// A single view refusing stops the close; views are asked in the order they were added,
        /// and the base check runs only if all of them agree.
        /// </summary>
        public override bool CanClose()
        {
            foreach (IGameView view in this.m_Views)
            {
                if (!view.CanCloseGameView())
                    return false;
            }

            return base.CanClose();
        }

        /// <summary>
        /// Same order as CanClose, but TryCloseGameView is called on each view; when one refuses,
        /// the views before it have already been asked.
        /// </summary>
        public override bool TryClose()
        {
            foreach (IGameView view in this.m_Views)
            {
                if (!view.TryCloseGameView())
                    return false;
            }

            return base.TryClose();
        }

        /// <summary>
        /// Called when this game view is closed.
        /// </summary>
        private void OnGameWindow_Closed(object sender, EventArgs e)
        {
            // A snapshot is iterated because closing a view raises GameViewClosedEvent, whose
            // handler can remove views from m_Views.
            foreach (IGameView view in this.m_Views.ToArray())
            {
                view.CloseGameView();
            }

            // Cleared after the loop so the window owns no views once closed; listeners are then
            // told the container is gone.
            this.m_Views.Clear();

            this.GameViewContainerClosedEvent?.Invoke(this);

            // Null when the window never loaded, because the currency service is only fetched in
            // OnGameWindow_Loaded.
            if (this.m_CurrencyService != null)
                this.m_CurrencyService.OnDisplayCurrencyChanged -= this.m_CurrencyService_OnDisplayCurrencyChanged;

            Lobby.User.BalanceChanged -= User_BalanceChanged;
            ServiceLocator.Get<LocalizationManager>().LanguageChanged -= this.MLocalizationServiceOnLanguageChanged;
            // Drops the window's references to the last view and to its actions panel.
            ActiveView = null;
            actionsPanelContainer.Content = null;
        }

        /// <summary>
        /// Runs once: the handler removes itself first, then builds the skin menus, subscribes to
        /// currency and language changes, builds the console list, sets the carpet and hooks the
        /// notification queue.
        /// </summary>
        private void OnGameWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= OnGameWindow_Loaded;

            // The custom menu is built from the skin menu keyed by the property name and set as
            // ItemsSource of the mnuGameCustomization resource.
            this.CustomMenuItemsGame = MenuHelper.BuildMenuItems(Skin.Current.GetValue(CustomMenuItemsGameProperty.Name, explicitDefault: null) as SkinMenu, this);
            ((CollectionWrapper)this.FindResource("mnuGameCustomization")).ItemsSource = this.CustomMenuItemsGame;

            this.TableActionCustomButtons = MenuHelper.BuildMenuItems(Skin.Current.GetValue(TableActionCustomButtonsProperty.Name, explicitDefault: null) as SkinMenu, this);

            m_CurrencyService = ServiceLocator.Get<CurrencyConversionService>();
            m_CurrencyService.OnDisplayCurrencyChanged += m_CurrencyService_OnDisplayCurrencyChanged;

            ServiceLocator.Get<LocalizationManager>().LanguageChanged += this.MLocalizationServiceOnLanguageChanged;
            CreateTableConsoleGames();
            SetThemeCarpetBackground();

            // Removing the handler before adding it keeps a single subscription even if this
            // collection was already hooked.
            ObservableCollection<BaseNotificationItem> m_NotificationItems = NotificationItemHelper.GetNotificationItems(this);
            if (m_NotificationItems != null)
            {
                m_NotificationItems.CollectionChanged -= TournamentBlastNotifications_CollectionChanged;
                m_NotificationItems.CollectionChanged += TournamentBlastNotifications_CollectionChanged;
            }
        }

        /// <summary>
        /// Builds two lists from a copy of the skin menu capped at six items: a header list built
        /// before any change, and TableGameConsoleList, where items from index 1 get a left
        /// separator icon. Example: eight skin items become six, items 1 to 5 get the separator
        /// icon, and MenuItemNumber is 6.
        /// </summary>
        private void CreateTableConsoleGames()
        {
            if (UseGameConsoleDesign && tableGameConsoleSkinMenu != null)
            {
                var result = (SkinMenu)tableGameConsoleSkinMenu.Clone();
                // With exactly six items Take(6) keeps them all; a menu with fewer than six is
                // kept as it is.
                if (result.Items.Count >= 6)
                    result.Items = result.Items.Take(6).ToList();
                // The header list is built here, before the loop below sets separator icons.
                var resultHeader = (SkinMenu)result.Clone();
                ((CollectionWrapper)this.FindResource("mnuGameConsoleList")).ItemsSource = MenuHelper.BuildMenuItems(resultHeader,this);
                for (int i = 1; i < result.Items.Count; i++)
                {
                    result.Items[i].IconPath = "Icons/GameConsoleSeparatorGames";
                    result.Items[i].IconPosition = MenuIconPosition.Left;
                }
                TableGameConsoleList = MenuHelper.BuildMenuItems(result,this);
                MenuItemNumber = result.Items.Count;

            }           
        }

        /// <summary>
        /// Both console lists are rebuilt whenever the language changes.
        /// </summary>
        private void MLocalizationServiceOnLanguageChanged(object sender, EventArgs eventArgs)
        {
            CreateTableConsoleGames();
        }

        /// <summary>
        /// When the display currency changes, only the active view's zone refreshes its players'
        /// state.
        /// </summary>
        void m_CurrencyService_OnDisplayCurrencyChanged(object sender, EventArgs e)
        {
            if (ActiveView == null || ActiveView.Zone == null)
            {
                return;
            }

            ActiveView.Zone.RefreshPlayersState();
        }

        /// <summary>
        /// Only additions start a blast; the call is queued at Background priority, so it runs
        /// after the collection change has finished.
        /// </summary>
        private void TournamentBlastNotifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(delegate
                                                                    {
                                                                        DisplayNextTournamentBlast(true);

                                                                    }), DispatcherPriority.Background);
        }

        /// <summary>
        /// isNew is true for a newly added item and false after a blast animation completes. In the
        /// false case the head item, which is the one just shown, is removed first. The loop then
        /// drops expired heads, shows the next head in the actions panel, and either starts a popup
        /// animation, which marks a blast as visible and ends the loop, or removes that head and
        /// goes on.
        /// </summary>
        private void DisplayNextTournamentBlast(bool isNew)
        {
            if (IsClosingOrClosed)
                return;

            ObservableCollection<BaseNotificationItem> m_NotificationItems = NotificationItemHelper.GetNotificationItems(this);
            if (m_NotificationItems == null || m_NotificationItems.Count <= 0)
            {
                return;
            }

            using (m_Lock.SafeEnter())
            {
                // When isNew is true and a blast is already on screen, nothing is removed and the
                // loop below does not run, so the new item waits until the current animation
                // completes.
                if (m_IsTournamentBlastVisible && !isNew)
                {
                    m_NotificationItems.RemoveAt(0);
                    m_IsTournamentBlastVisible = false;
                }

                while (!m_IsTournamentBlastVisible && m_NotificationItems.Count > 0)
                {
                    var notification = m_NotificationItems[0] as NotificationItem;
                    // Expiry is compared with the game clock; expired items are dropped without
                    // being shown anywhere.
                    if (notification != null && notification.ExpiryDate < GameLobby.FromService.GameClock.GameTime)
                    {
                        m_NotificationItems.RemoveAt(0);
                        continue;
                    }

                    // Every non-expired head, popup or not, is passed to the actions panel; a head
                    // that is not a NotificationItem is passed as null.
                    if (actionsPanelContainer.Content != null)
                    {
                        ((ActionsPanelCtrl)actionsPanelContainer.Content).DisplayTournamentBlast(notification);
                    }

                    // The sliding popup is used only for items flagged PopupWindow while the
                    // active view is at normal size; otherwise the item is removed right after the
                    // actions panel receives it.
                    if (notification != null && notification.PopupWindow && ActiveView != null && ActiveView.ViewSize == GameViewSize.Normal)
                    {
                        CreateBlastAnimation(notification);
                    }
                    else
                    {
                        m_NotificationItems.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the blast button and runs two storyboards. One slides TournamentBlastGrid down,
        /// holds it for the item's duration and slides it back up. The other runs only for text
        /// wider than the grid and scrolls the button sideways within the same time.
        /// </summary>
        private void CreateBlastAnimation(NotificationItem notificationItem)
        {
            if (TournamentBlastButton == null || TournamentBlastGrid == null)
                return;

            // Line breaks become spaces so the text fits on one line.
            TournamentBlastButton.Content = notificationItem.Text.Replace(Environment.NewLine, " ");

            // The button becomes a link to the tournament lobby only when the item names a
            // tournament and asks for a link.
            if (notificationItem.TournamentID > 0 && notificationItem.TournamentLink)
            {
                TournamentBlastButton.Command = PokerApplicationCommands.OpenTournamentLobby;
                TournamentBlastButton.CommandTarget = this;
                TournamentBlastButton.CommandParameter = notificationItem.TournamentID;
                TournamentBlastButton.Cursor = Cursors.Hand;
            }

            TournamentBlastButton.InvalidateMeasure();
            // Measured with unlimited space so DesiredSize reflects the content's natural size.
            TournamentBlastButton.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            Size buttonSize = TournamentBlastButton.DesiredSize;

            // Duration is in seconds and converted to milliseconds with a floor of one second: 0
            // or a negative value gives 1000 ms, and 5 gives 5000 ms.
            int duration = Math.Max(1, notificationItem.Duration) * 1000;

            // Slight offset at the start to let the tile enter fully. Going in medium speed. 
            AnimationHelper.FadeIn(TournamentBlastGrid);
            // The enter slide moves TranslateTransform.Y from minus the grid's height to 0 over
            // 500 ms; the property path needs the grid's RenderTransform to be a TransformGroup
            // whose first child is a TranslateTransform.
            Storyboard storyboardEnter = AnimationHelper.DoubleAnimation(TournamentBlastGrid, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"),
                                                                          TournamentBlastGrid.ActualHeight * -1,
                                                                          0.0,
                                                                          500);

            // Slight offset to avoid collision. go in super slow.
            Storyboard storyboardWait = AnimationHelper.DoubleAnimation(TournamentBlastGrid, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"),
                                                                        0.0,
                                                                        0.0,
                                                                        duration,
                                                                        beginWith: 500);

            // Slight offset at the end to let the tile fully disappear. Going out medium speed.
            Storyboard storyboardExit = AnimationHelper.DoubleAnimation(TournamentBlastGrid, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"),
                                                                         0.0,
                                                                         TournamentBlastGrid.ActualHeight * -1,
                                                                         500,
                                                                         beginWith: duration + 500); // +500 Skips the slight offset at the beginning of the tile entering.  

            // The combined timeline lasts duration + 1000 ms: for 5000 ms it enters from 0 to 500,
            // holds from 500 to 5500 and exits from 5500 to 6000.
            Storyboard storyboard = AnimationHelper.Combine(TournamentBlastGrid, false, storyboardEnter, storyboardWait, storyboardExit);

            Typeface tf = new Typeface(TournamentBlastButton.FontFamily,
                                       TournamentBlastButton.FontStyle,
                                       TournamentBlastButton.FontWeight,
                                       TournamentBlastButton.FontStretch);

            FormattedText fmt = new FormattedText((string)TournamentBlastButton.Content,
                                                  CultureInfo.CurrentUICulture,
                                                  FlowDirection.LeftToRight,
                                                  tf, TournamentBlastButton.FontSize,
                                                  TournamentBlastButton.Foreground);

            // The measured text width is padded by 3% below 100 pixels and by 2% otherwise: 80
            // becomes 82.4 and 200 becomes 204.
            double buttonTextToButtonWidthRatio = fmt.Width < 100 ? fmt.Width * 1.03 : fmt.Width * 1.02;

            // The text button is longer than the parent's width. Moving it sideways. Scrolling right needs to be at a slower pase then scrolling right. 
            Storyboard storyboardLeft = null;
            // Text that fits is centred: a 204-wide text in a 400-wide grid gets Canvas.Left = 200
            // - 102 = 98.
            if (buttonTextToButtonWidthRatio <= TournamentBlastGrid.ActualWidth)
            {
                Canvas.SetLeft(TournamentBlastButton, TournamentBlastGrid.ActualWidth / 2 - buttonTextToButtonWidthRatio / 2);
            }
            else
            {
                double widthDiff = buttonTextToButtonWidthRatio - TournamentBlastGrid.ActualWidth;

                // The scroll takes widthDiff / 0.12 ms, capped at half the duration; the rest of
                // the duration is split into a hold before the scroll and a hold after it.
                // Example: duration 5000 and widthDiff 120 give scrollLeftTime 1000,
                // scrollRightTime 2000 and endWaitTime 2000.
                int scrollLeftTime = (int)Math.Round(Math.Min(duration / 2.0, widthDiff / BLAST_ANIMATION_SPEED));
                int scrollRightTime = (int)Math.Round((duration - scrollLeftTime) / 2.0);
                int endWaitTime = duration - (scrollRightTime + scrollLeftTime);

                // Each hold is lengthened by 500 ms to cover the enter and exit slides. In the
                // example the button holds at 0 until 2500 ms, moves to -120 from 2500 to 3500 and
                // holds there until 6000, matching the grid's timeline.
                scrollRightTime += 500; // Avoids collision with tile entering. 
                endWaitTime += 500; // Avoids collision with tile exiting. 

                Storyboard storyboardWaitLeft = AnimationHelper.DoubleAnimation(TournamentBlastButton, new PropertyPath("(Canvas.Left)"), 0.0, 0.0, scrollRightTime, 0);
                Storyboard storyboardSlowRight = AnimationHelper.DoubleAnimation(TournamentBlastButton, new PropertyPath("(Canvas.Left)"), 0.0, 0.0 - widthDiff, scrollLeftTime, beginWith: scrollRightTime);
                Storyboard storyboardWaitRight = AnimationHelper.DoubleAnimation(TournamentBlastButton, new PropertyPath("(Canvas.Left)"), 0.0 - widthDiff, 0.0 - widthDiff, endWaitTime, beginWith: scrollRightTime + scrollLeftTime);

                storyboardLeft = AnimationHelper.Combine(TournamentBlastButton, false, storyboardWaitLeft, storyboardSlowRight, storyboardWaitRight);
            }

            // Completion of the grid storyboard drives the queue; the button scroll has no handler
            // of its own.
            storyboard.Completed += OnBlastAnimationCompleted;
            storyboard.Begin(TournamentBlastGrid, true);
            // When animation is disabled for the element, the storyboard jumps to its final
            // values.
            if (!AnimationHelper.GetIsAnimationEnabled(TournamentBlastGrid))
            {
                storyboard.SkipToFill(TournamentBlastGrid);
            }

            if (storyboardLeft != null)
            {
                storyboardLeft.Begin(TournamentBlastButton, true);
                if (!AnimationHelper.GetIsAnimationEnabled(TournamentBlastButton))
                {
                    storyboardLeft.SkipToFill(TournamentBlastButton);
                }
            }

            // Set last, after both storyboards have started, which ends
            // DisplayNextTournamentBlast's loop.
            m_IsTournamentBlastVisible = true;
        }

        /// <summary>
        /// Hides the strip, then queues DisplayNextTournamentBlast(false), which drops the item
        /// just shown and shows the next one; if no new blast became visible, the button's text,
        /// command and hand cursor are reset.
        /// </summary>
        private void OnBlastAnimationCompleted(object sender, EventArgs e)
        {
            TournamentBlastGrid.Visibility = Visibility.Hidden;
            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(delegate
                                                                    {
                                                                        this.DisplayNextTournamentBlast(false);

                                                                        if (!m_IsTournamentBlastVisible)
                                                                        {
                                                                            TournamentBlastButton.Content = string.Empty;
                                                                            TournamentBlastButton.Command = null;
                                                                            TournamentBlastButton.CommandTarget = null;
                                                                            TournamentBlastButton.CommandParameter = null;
                                                                            TournamentBlastButton.Cursor = Cursors.Arrow;
                                                                        }

                                                                    }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Only Single mode reacts. The layout is mini when both height and width are at or below
        /// the midpoint between their minimum and their default: with MinHeight 360 the height
        /// cutoff is (360 + 600) / 2 = 480, and with MinWidth 0 the width cutoff is 400.
        /// </summary>
        private void OnGameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_ViewMode == ViewMode.Single)
            {
                if (this.ActualHeight <= (this.MinHeight + DEFAULT_HEIGHT) * 0.5 && this.ActualWidth <= (this.MinWidth + DEFAULT_WIDTH) * 0.5)
                {
                    TournamentBlastGrid.Visibility = Visibility.Collapsed;
                    miniTableControls.Visibility = Visibility.Visible;
                    largeTableControls.Visibility = Visibility.Collapsed;
                    gridGameConsoleGameList.Visibility = Visibility.Collapsed;
                    controlgridGameConsoleListMenu.Visibility = ShouldShowGameConsoleMenu ? Visibility.Visible : Visibility.Collapsed;
                    tableControlMiniGameConsoleLayer.Visibility = UseGameConsoleDesign && IsPokerTableView ? Visibility.Visible : Visibility.Collapsed;
                    gridHandIDGameConsole.Visibility = Visibility.Collapsed;
                    viewMenuItem.Visibility = Visibility.Visible; 
                    LastHandButton.Visibility = Visibility.Visible;
                    GridGameConsole.Visibility = Visibility.Collapsed;
                    if (actionsPanelContainer.Content != null)
                    {
                        ((ActionsPanelCtrl)actionsPanelContainer.Content).SetPromotionsVisibility(Visibility.Collapsed);
                    }

                    // The mini layout shrinks the actions panel to 90, hides the blast strip,
                    // console grids and promotions, and shows the console mini layer only with
                    // console design on a poker table.
                    actionsPanelContainer.Height = 90;
                    if (ActiveView != null)
                    {
                        ActiveView.ViewSize = GameViewSize.Mini;
                    }
                }
                else
                {
                    miniTableControls.Visibility = Visibility.Collapsed;
                    largeTableControls.Visibility = Visibility.Visible;
                    gridGameConsoleGameList.Visibility = ShouldShowGameConsoleMenu ? Visibility.Visible : Visibility.Collapsed;
                    controlgridGameConsoleListMenu.Visibility = Visibility.Collapsed;
                    tableControlMiniGameConsoleLayer.Visibility = Visibility.Collapsed;

                    // At normal size the console design replaces the view menu and last-hand
                    // button with the console grids; the actions panel grows to 115 in both
                    // designs.
                    if (Skin.Current.UseGameConsoleDesign)
                    {
                        viewMenuItem.Visibility = Visibility.Collapsed;
                        LastHandButton.Visibility = Visibility.Collapsed;
                        GridGameConsole.Visibility = gridHandIDGameConsole.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        viewMenuItem.Visibility = Visibility.Visible;
                        LastHandButton.Visibility = Visibility.Visible;
                        GridGameConsole.Visibility = gridHandIDGameConsole.Visibility = Visibility.Collapsed;
                    }
                    if (actionsPanelContainer.Content != null)
                    {
                        ((ActionsPanelCtrl)actionsPanelContainer.Content).SetPromotionsVisibility(Visibility.Visible);
                    }
                    actionsPanelContainer.Height = 115;
                    if (ActiveView != null)
                    {
                        ActiveView.ViewSize = GameViewSize.Normal;
                    }
                }

                // Passes the chosen ViewSize on to the actions panel tabs, then adjusts the view
                // margin and carpet for the theme.
                UpdateGameTabsViewSize();

                SetTableControlForTheme();
            }
        }

        /// <summary>
        /// Copies the active view's ViewSize to the actions panel; nothing happens without an
        /// active view or a panel.
        /// </summary>
        public void UpdateGameTabsViewSize()
        {
            if (ActiveView == null)
                return;

            GameViewSize viewSize = ActiveView.ViewSize;
            if (actionsPanelContainer.Content != null)
            {
                ((ActionsPanelCtrl)actionsPanelContainer.Content).SetGameViewSize(viewSize);
            }
        }

        /// <summary>
        /// Each tab's Tag holds its view; a Tag that is not an IGameView gives null, which
        /// SetActiveView ignores.
        /// </summary>
        private void OnTabViewCtrlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            SetActiveView((tabControl.SelectedItem as TabItem).Tag as IGameView);
        }

        /// <summary>
        /// Makes the main panel visible and asks every owned view to show itself.
        /// </summary>
        private void ShowAllViews()
        {
            if (IsClosingOrClosed)
                return;

            ((UIElement)m_MainPanel).Visibility = Visibility.Visible;
            foreach (IGameView view in m_Views)
            {
                view.ShowGameView();
            }
        }

        /// <summary>
        /// Tears down the children (table games, lobbies, etc) of the current view mode.
        /// </summary>
        private void TearDownChildViews()
        {
            // In Single mode the view is first taken out of its Viewbox, so the control has no
            // parent and can be placed again; then the panel is emptied.
            switch (m_ViewMode)
            {
                case ViewMode.Single: // Currently, single viewmode is just another multi view where there is only 1 view in the container
                    Viewbox viewbox = ((Grid)m_MainPanel).Children[0] as Viewbox;

                    if (viewbox != null)
                    {
                        viewbox.Child = null;
                    }

                    ((Grid)m_MainPanel).Children.Clear();
                    break;
                case ViewMode.Multi:
                    ((Panel)m_MainPanel).Children.Clear();
                    break;
            }

            // Each view's render transform origin is reset to the top-left corner.
            foreach (var view in m_Views)
            {
                if (((FrameworkElement)view.Control).RenderTransform != null)
                {
                    ((FrameworkElement)view.Control).RenderTransform.Value.SetIdentity();
                }

                ((FrameworkElement)view.Control).RenderTransformOrigin = new Point(0, 0);
            }
        }

        /// <summary>
        /// None only logs and returns. Other modes are queued on the dispatcher, where a closing
        /// window is skipped; ShowNoActivate shows the window through Win32 without activating it
        /// or changing its z-order and then calls Show, while other modes show and activate it.
        /// </summary>
        public void Show(GameViewShowMode showMode)
        {
            if (showMode == GameViewShowMode.None)
            {
                if (this.ActiveView is BasePokerTableView)
                {
                    Log.Info("GameWindow - showmode == none, so it cannot open the view for: " + ((BasePokerTableView)ActiveView).Zone.Header.Title);
                }
                else
                {
                    Log.Info("GameWindow - showmode == none, so it cannot open the view");
                }

                return;
            }

            DispatcherHelper.BeginInvoke(this.Dispatcher, new UIAction(delegate
                                                              {
                                                                  if (this.IsClosingOrClosed)
                                                                  {
                                                                      if (this.ActiveView is BasePokerTableView)
                                                                      {
                                                                          Log.Info("GameWindow - is Closing or Closed, so it cannot open the view for: " + ((BasePokerTableView)ActiveView).Zone.Header.Title);
                                                                      }
                                                                      else
                                                                      {
                                                                          Log.Info("GameWindow - is Closing or Closed, so it cannot open the view");
                                                                      }

                                                                      return;
                                                                  }

                                                                  if (showMode == GameViewShowMode.ShowNoActivate)
                                                                  {
                                                                      // http://msdn2.microsoft.com/en-us/library/ms632595.aspx
      Win32.ShowWindowNoActivateNoZOrder(new System.Windows.Interop.WindowInteropHelper(this).Handle);
                                                                      this.Show();
                                                                  }
                                                                  else
                                                                  {
                                                                      this.Show();
                                                                      this.Activate();
                                                                  }
                                                              }), DispatcherPriority.Normal);
        }

        /// <summary>
        /// Each view is registered once: a duplicate only triggers the debug assertion and then
        /// SetActiveView. In Single mode the control replaces whatever the main grid held; in other
        /// modes the view is only registered here.
        /// </summary>
        public void AddChildView(IGameView view)
        {
            DebugUtil.Assert(!this.m_Views.Contains(view), "duplicate child view added to container");

            if (IsClosingOrClosed)
                return;

            if (!this.m_Views.Contains(view))
            {
                view.SetViewContainer(this);
                view.GameViewClosedEvent += this.m_GameViewCloseCallback;
                view.ActionRequiredChanged += this.m_OnActionRequiredCallback;

                this.m_Views.Add(view);
                switch (m_ViewMode)
                {
                    case ViewMode.Single: // Currently, single viewmode is just another multi view where there is only 1 view in the container

                        var mainGrid = (Grid)m_MainPanel;
                        // An existing Viewbox at index 0 is reused for resizable views, so
                        // switching views does not rebuild the wrapper.
                        var viewBox = mainGrid.Children.Count > 0 ? mainGrid.Children[0] as Viewbox : null;
                        if (view.CanResize)
                        {
                            if (viewBox == null)
                            {
                                mainGrid.Children.Clear();
                                viewBox = new Viewbox();
                                mainGrid.Children.Add(viewBox);
                            }

                            // Stretch.Fill scales the view to the grid without keeping its aspect
                            // ratio.
                            viewBox.Stretch = Stretch.Fill;
                            viewBox.Child = (UIElement)view.Control;
                        }
                        else
                        {
                            // A fixed-size view replaces the grid's content directly and is not
                            // scaled.
                            mainGrid.Children.Clear();
                            mainGrid.Children.Add((UIElement)view.Control);
                        }

                        if (view is BasePokerTableView)
                        {
                            // Poker tables share the window's GameViewContextMenu resource, which
                            // is pointed at the newest table through its DataContext.
                            var contextMenu = TryFindResource("GameViewContextMenu") as ContextMenu;
                            if (contextMenu != null)
                            {
                                contextMenu.DataContext = view;
                            }

                            ((BasePokerTableView)view).ContextMenu = contextMenu;
                        }
                        ((UIElement)this.m_MainPanel).Visibility = Visibility.Visible;
                        view.ShowGameView();
                        // A view that asks for a hidden menu collapses the main menu; nothing here
                        // makes it visible again.
                        if (view.MenuMode == MenuMode.Hidden)
                        {
                            mainMenu.Visibility = Visibility.Collapsed;
                        }

                        var resizeMode = GameViewHelpers.GameViewResizeModeToWindowsResizeMode(view.ResizeMode);
                        switch (resizeMode)
                        {
                            // Fixed-size views pin the window: it stays CanResize but its minimum
                            // equals its maximum. Example: a view with MinWidth 790 and MinHeight
                            // 550 and a 28-pixel title bar gives width 805 and height 550 + 20 +
                            // 28 = 598; 18 is used when there is no title bar.
                            case ResizeMode.CanMinimize:
                            case ResizeMode.NoResize:
                                ResizeMode = System.Windows.ResizeMode.CanResize;
                                MaxWidth = Math.Max(1, view.MinWidth) + 15;
                                MinWidth = MaxWidth;
                                var captionBarSize = this._titleBar != null ? this._titleBar.ActualHeight : 18;
                                MaxHeight = Math.Max(1, view.MinHeight) + 20 + captionBarSize;
                                MinHeight = MaxHeight;
                                break;
                            default:
                                // Other modes are applied as converted, and the current size
                                // limits are left unchanged.
                                this.ResizeMode = resizeMode;
                                break;
                        }

                        break;
                }
            }

            // Called even for a duplicate; SetActiveView returns early when the view is already
            // active.
            SetActiveView(view);
        }

        /// <summary>
        /// Accepts only registered views and returns when the view is already active. It disables
        /// the previous view's audio, shows the new view and makes it ActiveView, and sets the
        /// layout identifier from its zone header. It then creates the actions panel for poker
        /// tables or removes it for anything else, and ends by refreshing the balance, which
        /// depends on the active table's currency.
        /// </summary>
        public void SetActiveView(IGameView view)
        {
            if (this.IsClosingOrClosed)
                return;

            if (view == null)
                return;

            DebugUtil.Assert(this.m_Views.Contains(view), "invalid view for activation");
            if (!this.m_Views.Contains(view))
                return;

            IGameView oldView = ActiveView;
            if (oldView == view)
                return;

            IGameView previousActiveView = oldView;
            if (previousActiveView != null)
            {
                // Only the old zone's audio is switched off here; UpdateAudioEnabled, queued on
                // activation and deactivation, enables audio for the active zone.
                ServiceLocator.Get<AudioManager>().EnableForSource(ActiveView.Zone, false);
            }

            ActiveView = view;

            oldView = view;
            view.ShowGameView();
            // The layout identifier uses the zone header's ObjectID, so the view must have a Zone
            // and a Header.
            this.WindowLayoutIdentifier = new WindowLayoutIdentifier(oldView.Zone.Header.ObjectID);

            // Tournament lobbies change the window type; this method never sets it back for later
            // views.
            if (oldView is TournamentLobby)
                WindowType = WindowType.TournamentLobby;

            if (oldView == null || !(oldView is BasePokerTableView))
            {
                if (actionsPanelContainer.Content != null)
                {
                    actionsPanelContainer.Content = null;
                }

                actionsPanelContainer.Visibility = Visibility.Collapsed;
                tableControlsLayer.Visibility = Visibility.Collapsed;
                tableControlMiniGameConsoleLayer.Visibility = Visibility.Collapsed ;
            }
            else
            {
                // The panel is created only when none exists, with this window as its DataContext,
                // so bindings inside it resolve against this window's properties.
                if (actionsPanelContainer.Content == null)
                {
                    //cmdbindings for epic hand needs to pass via basewindow
                    var actionsPanelCtrl = new ActionsPanelCtrl(this)
                                              {
                                                  VerticalAlignment = VerticalAlignment.Stretch,
                                                  HorizontalAlignment = HorizontalAlignment.Stretch
                                              };
                    actionsPanelContainer.Content = actionsPanelCtrl;
                    actionsPanelCtrl.DataContext = this;
                }

                actionsPanelContainer.Visibility = Visibility.Visible;
            }

            RefreshBalance();
        }

        /// <summary>
        /// Audio for the active zone is on only when the window is visible and it or one of its
        /// owned windows is active; design mode, a closing window, a missing zone or a missing
        /// AudioManager leave audio unchanged.
        /// </summary>
        public void UpdateAudioEnabled()
        {
            if (DesignMode.IsDesignMode)
                return;

            if (IsClosingOrClosed)
                return;

            if (ActiveView == null || ActiveView.Zone == null)
                return;

            AudioManager audio = ServiceLocator.Get<AudioManager>();
            if (audio == null)
                return;

            bool active = this.IsActive;
            if (!active)
            {
                foreach (Window window in OwnedWindows)
                {
                    active = active || window != null && window.IsActive;
                }
            }

            audio.EnableForSource(ActiveView.Zone, this.IsVisible && active);
        }

        /// <summary>
        /// Forces each BaseView back to its zone's default theme and refreshes the carpet after
        /// each one.
        /// </summary>
        public void ApplyDefaultThemes()
        {
            foreach (IGameView view in this.m_Views)
            {
                if (view is BaseView)
                {
                    ((BaseView)view).ApplyDefaultThemeForZone(force: true);
                    SetThemeCarpetBackground();
                }
            }
        }

        /// <summary>
        /// Sets the way to display game views in the container.
        /// </summary>
        /// <param name="mode">A <see cref="ViewMode" /> which represents the desired mode.</param>
        /// <remarks>
        /// Setting the <see cref="ViewMode" />  will result in a refresh of the user interface.
        /// </remarks>
        public void SetViewMode(ViewMode mode)
        {
            // Repeating the current mode is ignored. A change tears down the placed controls,
            // removes the old panel from viewPanel (except on the first call, from Unknown) and
            // builds the new one.
            if (m_ViewMode == mode)
                return;

            TearDownChildViews();
            if (m_ViewMode != ViewMode.Unknown)
            {
                this.viewPanel.Children.RemoveAt(0);
            }

            switch (mode)
            {
                case ViewMode.Single:
                    {
                        // The main game window is no longer the default place to create views.
                        if (ServiceLocator.Get<ViewFactory>().GetDefaultContainer() == this)
                            ServiceLocator.Get<ViewFactory>().SetDefaultContainer(null);

                        // Single mode keeps only the first view; the others are unregistered and
                        // reopened through the lobby from their zone headers. The list is copied
                        // because RemoveChildView changes m_Views.
                        IGameView gameView = null;
                        if (m_Views.Count > 0)
                        {
                            gameView = m_Views[0];

                            if (m_Views.Count > 1)
                            {
                                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                                List<IGameView> detachedGameViews = new List<IGameView>(m_Views);
                                for (int i = 1; i < detachedGameViews.Count; i++)
                                {
                                    IGameView detachedGameView = detachedGameViews[i];
                                    ZoneHeader zoneHeader = detachedGameView.Zone.Header;
                                    this.RemoveChildView(detachedGameView);
                                    lobby.Open(zoneHeader);
                                }
                            }
                        }

                        // The new Grid takes index 0, the slot the removal above emptied.
                        m_MainPanel = new Grid();
                        this.viewPanel.Children.Insert(0, (UIElement)m_MainPanel);

                        if (gameView != null)
                        {
                            if (gameView.CanResize)
                            {
                                Viewbox viewbox = new Viewbox();
                                viewbox.Stretch = Stretch.Fill;
                                viewbox.Child = (UIElement)gameView.Control;
                                m_MainPanel.AddChild(viewbox);
                            }
                            else
                            {
                                m_MainPanel.AddChild(gameView.Control);
                            }

                            if (gameView is BasePokerTableView)
                            {
                                var contextMenu = TryFindResource("GameViewContextMenu") as ContextMenu;
                                if (contextMenu != null)
                                {
                                    contextMenu.DataContext = gameView;
                                }

                                ((BasePokerTableView)gameView).ContextMenu = contextMenu;
                            }
                        }

                        ShowAllViews();
                    }
                    break;
                case ViewMode.Multi:

                    break;
            }

            // The mode is stored only after the new panel exists, so the next TearDownChildViews
            // works on the layout that was actually built.
            m_ViewMode = mode;

            // Same actions-panel rule as SetActiveView: the panel exists and is visible only for a
            // poker table view.
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
            {
                actionsPanelContainer.Visibility = Visibility.Collapsed;
                actionsPanelContainer.Content = null;
            }
            else
            {
                if (actionsPanelContainer.Content == null)
                {
                    //cmdbindings for epic hand needs to pass via basewindow
                    var actionsPanelCtrl = new ActionsPanelCtrl(this)
                                              {
                                                  VerticalAlignment = VerticalAlignment.Stretch,
                                                  HorizontalAlignment = HorizontalAlignment.Stretch
                                              };
                    actionsPanelContainer.Content = actionsPanelCtrl;
                    actionsPanelCtrl.DataContext = this;
                }

                actionsPanelContainer.Visibility = Visibility.Visible;
            }

            this.viewPanel.InvalidateMeasure();
            this.viewPanel.InvalidateArrange();
        }

        /// <summary>
        /// Handles a view closing on its own. While the window is closing the list is left to
        /// OnGameWindow_Closed; otherwise the view is unregistered and the first remaining view
        /// becomes ActiveView, or the window closes when no views remain.
        /// </summary>
        private void OnGameViewClosed(object sender, EventArgs args)
        {
            IGameView view = sender as IGameView;
            DebugUtil.AssertNotNull(view);
            if (view == null)
                return;

            if (IsClosing)
                return;

            this.RemoveChildView(view);

            if (this.m_Views.Count > 0)
            {
                // The property is set directly, so SetActiveView's audio, actions-panel and
                // balance steps do not run here.
                ActiveView = this.m_Views[0];
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// The audio update is queued at Background priority, so it runs after pending
        /// higher-priority work; the global game mode is reset while this window is inactive.
        /// </summary>
        private void OnGameWindow_Deactivated(object sender, EventArgs e)
        {
            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(this.UpdateAudioEnabled), DispatcherPriority.Background);

            ServiceLocator.Get<GameModeManager>().ResetCurrentGameMode();
        }

        /// <summary>
        /// Activation makes this window's table game mode the current one.
        /// </summary>
        private void OnGameWindow_Activated(object sender, EventArgs e)
        {
            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(this.UpdateAudioEnabled), DispatcherPriority.Background);

            ServiceLocator.Get<GameModeManager>().CurrentGameMode = TableGameMode;
        }

        /// <summary>
        /// Each dialog window that is a BaseWindow gets its own DefaultCommandHandlers.
        /// </summary>
        protected override void OnDialogCreated(DialogRecord dialogRecord)
        {
            BaseWindow window = dialogRecord.Window as BaseWindow;
            if (window != null)
            {
                new DefaultCommandHandlers(window);
            }
        }

        /// <summary>
        /// When a view needs action, an inactive window flashes and ActionRequiredTimeout is taken
        /// from the active view, which may not be the sender: the local player's timeout on a poker
        /// table (null when GetMe finds no player), or GetActionRequiredTimeOut on another
        /// BaseView. When action is no longer needed, the flash and the timeout are cleared.
        /// </summary>
        private void OnActionRequired(object sender, EventArgs args)
        {
            IGameView view = sender as IGameView;
            DebugUtil.AssertNotNull(view);
            if (view == null)
                return;

            if (view.ActionRequired)
            {
                if (!this.IsActive)
                {
                    this.FlashWindow(true);
                }

                var activeView = ActiveView;
                var activePokerTableView = activeView as BasePokerTableView;
                var activeBaseView = activeView as BaseView;
                if (activePokerTableView != null)
                {
                    DebugUtil.AssertNotNull(activePokerTableView.Table);
                    if (activePokerTableView.Table != null)
                    {
                        PokerPlayer myself = activePokerTableView.Table.GetMe();

                        ActionRequiredTimeout = myself != null ? myself.ActionRequiredTimeout : null;
                    }
                }
                else if (activeBaseView != null)
                {
                    this.ActionRequiredTimeout = activeBaseView.GetActionRequiredTimeOut();
                }
            }
            else
            {
                this.FlashWindow(false);
                this.ActionRequiredTimeout = null;
            }
        }

        /// <summary>
        /// Unsubscribing happens only for a registered view, so removing an unknown view does
        /// nothing beyond the null assertion. The view's control is not taken out of the panel
        /// here.
        /// </summary>
        public void RemoveChildView(IGameView view)
        {
            DebugUtil.AssertNotNull(view);

            if (this.m_Views.Remove(view))
            {
                view.GameViewClosedEvent -= this.m_GameViewCloseCallback;
                view.ActionRequiredChanged -= this.m_OnActionRequiredCallback;
            }
        }

        /// <summary>
        /// Gets the child windows for this game view.
        /// </summary>
        /// <value>The child windows</value>
        public IEnumerator<IGameView> ChildViews
        {
            get
            {
                // The enumerator walks the live list, so adding or removing views while it is in
                // use invalidates it.
                return this.m_Views.GetEnumerator();
            }
        }

        /// <summary>
        /// Gets the child windows for this game view as a list.
        /// </summary>
        /// <value>The child windows</value>
        public List<IGameView> ChildViewsList
        {
            get
            {
                // Returns the internal list itself, not a copy; changes made through it bypass
                // AddChildView and RemoveChildView.
                return this.m_Views;
            }
        }
        #endregion

        #region Menu and menu item events

        /// <summary>
        /// Rebuilt on every open from the active view's theme; only small decks are offered, each
        /// item tagged with its Deck for the click handler.
        /// </summary>
        private void viewCardDeck_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || ActiveView.ThemeContext == null || ActiveView.ThemeContext.Theme == null)
                return;

            MenuItem menuItem = sender as MenuItem;

            ThemeDefinition theme = ActiveView.ThemeContext.Theme;
            DebugUtil.AssertNotNull(theme);

            List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();
            foreach (Deck deck in theme.CardDecks)
            {
                if (deck.Size == DeckSize.Small)
                {
                    items.Add(new KeyValuePair<object, object>(deck, deck));
                }
            }

            this.BuildMenuItems(menuItem, items, this.viewChangeCardDeck_Click, true);
        }

        /// <summary>
        /// Lists every card back of the active theme, rebuilt on each open.
        /// </summary>
        private void viewCardBack_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || ActiveView.ThemeContext == null || ActiveView.ThemeContext.Theme == null)
                return;

            MenuItem menuItem = sender as MenuItem;

            ThemeDefinition theme = ActiveView.ThemeContext.Theme;
            DebugUtil.AssertNotNull(theme);

            List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();
            foreach (CardBack cardBack in theme.CardBacks)
            {
                items.Add(new KeyValuePair<object, object>(cardBack, cardBack));
            }

            this.BuildMenuItems(menuItem, items, this.viewChangeCardBack_Click, true);
        }

        /// <summary>
        /// Lists every table felt of the active theme, rebuilt on each open.
        /// </summary>
        private void viewTableFelt_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || ActiveView.ThemeContext == null || ActiveView.ThemeContext.Theme == null)
                return;

            MenuItem menuItem = sender as MenuItem;

            ThemeDefinition theme = ActiveView.ThemeContext.Theme;
            DebugUtil.AssertNotNull(theme);

            List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();
            foreach (TableFelt tableFelt in theme.TableFelts)
            {
                items.Add(new KeyValuePair<object, object>(tableFelt, tableFelt));
            }

            this.BuildMenuItems(menuItem, items, this.viewChangeTableFelt_Click, true);
        }

        /// <summary>
        /// Lists every table background of the active theme, rebuilt on each open.
        /// </summary>
        private void viewTableBackground_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || ActiveView.ThemeContext == null || ActiveView.ThemeContext.Theme == null)
                return;

            MenuItem menuItem = sender as MenuItem;

            ThemeDefinition theme = ActiveView.ThemeContext.Theme;
            DebugUtil.AssertNotNull(theme);

            List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();
            foreach (TableBackground tableBackground in theme.TableBackgrounds)
            {
                items.Add(new KeyValuePair<object, object>(tableBackground,tableBackground));
            }

            this.BuildMenuItems(menuItem, items, this.viewChangeTableBackground_Click, true);
        }

        /// <summary>
        /// Locked themes that are not debug-only fill the menu first; if any theme is unlocked, a
        /// separator and the unlocked themes are appended without clearing.
        /// </summary>
        private void viewThemes_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;

            List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();

            List<ThemeHeader> themes = ThemeManager.AllThemes;
            foreach (ThemeHeader theme in themes)
            {
                // Themes are keyed by name, so no header template applies and the header shows the
                // name text.
                if (theme.Locked == true && !theme.ShowDebugOnly)
                {
                    items.Add(new KeyValuePair<object, object>(theme.Name, theme));
                }
            }

            this.BuildMenuItems(menuItem, items, this.viewChangeTheme_Click, true);

            if (themes.Any(t => t.Locked == false))
            {
                menuItem.Items.Add(new Separator());

                items = new List<KeyValuePair<object, object>>();

                foreach (ThemeHeader theme in themes)
                {
                    if (theme.Locked == false)
                    {
                        items.Add(new KeyValuePair<object, object>(theme.Name, theme));
                    }
                }

                this.BuildMenuItems(menuItem, items, this.viewChangeTheme_Click, clearMenu: false);
            }
        }

        /// <summary>
        /// The key becomes the Header and the value the Tag, and a data template is chosen by the
        /// key's type. A menu left empty gets one "None" item with no click handler.
        /// </summary>
        private void BuildMenuItems(MenuItem parent, List<KeyValuePair<object, object>> items, RoutedEventHandler handler, bool clearMenu)
        {
            DebugUtil.AssertNotNull(parent);
            DebugUtil.AssertNotNull(items);

            if (clearMenu)
            {
                parent.Items.Clear();
            }

            foreach (KeyValuePair<object, object> pair in items)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = pair.Key;
                menuItem.Tag = pair.Value;
                if (pair.Key is CardBack)
                    menuItem.HeaderTemplate = FindResource("DefaultCardBackDataTemplate") as DataTemplate;
                if (pair.Key is Deck)
                    menuItem.HeaderTemplate = FindResource("DefaultDeckDataTemplate") as DataTemplate;
                if (pair.Key is TableFelt)
                    menuItem.HeaderTemplate = FindResource("DefaultTableFeltDataTemplate") as DataTemplate;
                if (pair.Key is TableBackground)
                    menuItem.HeaderTemplate = FindResource("DefaultTableBackgroundDataTemplate") as DataTemplate;

                if (handler != null)
                    menuItem.Click += handler;
                parent.Items.Add(menuItem);
            }

            if (parent.Items.Count < 1)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = new TranslatedText(TranslationId.WindowsNone);
                parent.Items.Add(menuItem);
            }

            parent.InvalidateVisual();
            parent.InvalidateArrange();
        }

        /// <summary>
        /// If loading fails, an error message is shown and the current theme stays; on success the
        /// theme is set on the active view's context and the margins and carpet are updated.
        /// </summary>
        private void viewChangeTheme_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null)
                return;

            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            ThemeHeader themeHeader = item.Tag as ThemeHeader;
            if (themeHeader == null)
                return;

            ThemeDefinition theme = ThemeManager.Load(themeHeader);
            if (theme == null)
            {
                ShowMessage(new TranslatedText(TranslationId.WindowsChangeThemeError, themeHeader.Name));
                return;
            }

            ActiveView.ThemeContext.Theme = theme;

            this.SetTableControlForTheme();
            this.SetThemeCarpetBackground();
        }

        /// <summary>
        /// Console design only: at normal size the view panel's top margin depends on the theme
        /// name, 20 for Simple or Oval with the carpet shown, 32 for Classic with the carpet
        /// hidden, and 0 in every other case.
        /// </summary>
        private void SetTableControlForTheme()
        {
            if (!UseGameConsoleDesign)
                return;

            // Thickness is a struct, so it is copied, edited and assigned back.
            Thickness tempThik = this.viewPanel.Margin;
            if (ActiveView.ViewSize == GameViewSize.Normal && (ActiveView.ThemeContext.Theme.Name == "Simple" || ActiveView.ThemeContext.Theme.Name == "Oval"))
            {
                tempThik.Top = 20;
                this.carpetBackground.Visibility = this.carpetBackgroundMenu.Visibility = Visibility.Visible;
            }
            else if (ActiveView.ViewSize == GameViewSize.Normal && ActiveView.ThemeContext.Theme.Name == "Classic")
            {
                tempThik.Top = 32;
                this.carpetBackground.Visibility = this.carpetBackgroundMenu.Visibility = Visibility.Collapsed;
            }
            else
            {
                tempThik.Top = 0;
                this.carpetBackground.Visibility = this.carpetBackgroundMenu.Visibility = Visibility.Visible;
            }
            this.viewPanel.Margin = tempThik;
        }

        /// <summary>
        /// Applies the deck name from the clicked item's Tag to the active poker table; clicks
        /// without a poker table or a Deck tag are ignored.
        /// </summary>
        private void viewChangeCardDeck_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
                return;

            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            Deck deck = item.Tag as Deck;
            if (deck == null)
                return;

            ((BasePokerTableView)ActiveView).ChangeDeck(deck.Name);
        }

        /// <summary>
        /// Same pattern as the deck handler, for the card back named in the Tag.
        /// </summary>
        private void viewChangeCardBack_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
                return;

            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            CardBack cardBack = item.Tag as CardBack;
            if (cardBack == null)
                return;

            ((BasePokerTableView)ActiveView).ChangeBack(cardBack.Name);
        }

        /// <summary>
        /// Same pattern, for the table felt named in the Tag.
        /// </summary>
        private void viewChangeTableFelt_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
                return;

            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            TableFelt tableFelt = item.Tag as TableFelt;
            if (tableFelt == null)
                return;

            ((BasePokerTableView)ActiveView).ChangeFelt(tableFelt.Name);
        }

        /// <summary>
        /// Same pattern, for the table background named in the Tag.
        /// </summary>
        private void viewChangeTableBackground_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
                return;

            MenuItem item = sender as MenuItem;
            if (item == null)
                return;

            TableBackground tableBackground = item.Tag as TableBackground;
            if (tableBackground == null)
                return;

            ((BasePokerTableView)ActiveView).ChangeTableBackground(tableBackground.Name);
            // The carpet depends on the table background, so it is refreshed after the change.
            this.SetThemeCarpetBackground();
        }

        /// <summary>
        /// Sets the carpet background based on theme
        /// </summary>
        public void SetThemeCarpetBackground()
        {
            // With a TableBackground in the theme, the root panel turns transparent so the carpet
            // image shows through; without one it turns black and the image path is cleared. The
            // image path is reassigned only when the asset changes.
            if (ActiveView == null || !(ActiveView is BasePokerTableView))
                return;

            ThemeDefinition theme = ThemeAttachment.GetContext(((BasePokerTableView)ActiveView)).Theme;
            if (theme == null)
                return;

            object tableBackgroundObject = theme.GetValue("THEMEID_Table_Background", null);
            if (tableBackgroundObject == null || !(tableBackgroundObject is TableBackground))
            {
                rootPanel.Background = Brushes.Black;
                this.carpetBackground.ImagePath = string.Empty;
                return;
            }

            rootPanel.Background = Brushes.Transparent;

            if (!((TableBackground)tableBackgroundObject).AssetID.Equals(carpetBackground.ImagePath))
            {
                carpetBackground.ImagePath = ((TableBackground)tableBackgroundObject).AssetID;
            }
        }

        /// <summary>
        /// Exceptions handler for Gameview
        /// </summary>
        public bool DefaultViewExceptionHandler(IGameView view, Exception exception)
        {
            // Returns true only for an exception that is both a LobbyException and a
            // LobbyLoginRequiredException; all others return false.
            if (exception is LobbyException && exception is LobbyLoginRequiredException )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tab key presses are marked handled, so no later handler acts on them.
        /// </summary>
        private void thisControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
