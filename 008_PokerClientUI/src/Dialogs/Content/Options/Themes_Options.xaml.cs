using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Skinning;
using TORRILOR.Skinning.Theme;
using TORRILOR.Threading;

using CommonUI.Util;
using CommonUI.Service;
using CommonUI.Windows;
using CommonUI.Controls;

using PokerClient.UI.GameViews;
using PokerClient.UI.Windows;
using System.Drawing;
using System.Drawing.Imaging;

namespace PokerClient.UI.Dialogs.Content.Options
{
    /// <summary>
    /// Interaction logic for Themes_Options.xaml
    /// </summary>
    public partial class Themes_Options : UserControl, IOptions
    {
        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty ModifiedThemeCategoriesProperty = DependencyProperty.Register("ModifiedThemeCategories", typeof(bool), typeof(Themes_Options), new PropertyMetadata(false));
        public static readonly DependencyProperty ModifiedThemeProperty = DependencyProperty.Register("ModifiedTheme", typeof(bool), typeof(Themes_Options), new PropertyMetadata(false));


        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty ThemesCollectionProperty = DependencyProperty.Register("ThemesCollection", typeof(ObservableCollection<ThemeItem>), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty RinggamesThemeCategoryProperty = DependencyProperty.Register("RinggamesThemeCategory", typeof(ThemeCategory), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty TournamentsThemeCategoryProperty = DependencyProperty.Register("TournamentsThemeCategory", typeof(ThemeCategory), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty PlayMoneyThemeCategoryProperty = DependencyProperty.Register("PlayMoneyThemeCategory", typeof(ThemeCategory), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty SitnGoThemeCategoryProperty = DependencyProperty.Register("SitnGoThemeCategory", typeof(ThemeCategory), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty SelectedThemeProperty = DependencyProperty.Register("SelectedTheme", typeof(ThemeItem), typeof(Themes_Options), new PropertyMetadata(OnSelectedThemeChanged));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty DecksCollectionProperty = DependencyProperty.Register("DecksCollection", typeof(ObservableCollection<Deck>), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty CardBacksCollectionProperty = DependencyProperty.Register("CardBacksCollection", typeof(ObservableCollection<CardBack>), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty FeltsCollectionProperty = DependencyProperty.Register("FeltsCollection", typeof(ObservableCollection<TableFelt>), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty BackgroundsCollectionProperty = DependencyProperty.Register("BackgroundsCollection", typeof(ObservableCollection<TableBackground>), typeof(Themes_Options));

        /// <summary>
        /// Dependency Property that gets registered.  
        /// </summary>
        public static readonly DependencyProperty TargetGameViewProperty = DependencyProperty.Register("TargetGameView", typeof(BaseView), typeof(Themes_Options));

        /// <summary>
        /// Routed commands, handled by the CommandBindings added in the constructor, so buttons
        /// inside item templates can reach this control.
        /// </summary>
        public static readonly ICommand NextTheme = new RoutedCommand("NextTheme", typeof(Themes_Options));
        public static readonly ICommand PrevTheme = new RoutedCommand("PrevTheme", typeof(Themes_Options));
        public static readonly ICommand DeleteTheme = new RoutedCommand("DeleteTheme", typeof(Themes_Options));
        public static readonly ICommand ApplyDefaultThemes = new RoutedCommand("ApplyDefaultThemes", typeof(Themes_Options));
        PropertyChangeNotifier m_SelectionChangedNotifier = null;

        /// <summary>
        /// 
        /// </summary>
        public Themes_Options()
        {
            // The categories must exist before InitializeComponent, because the XAML binds the
            // selector rows and checkbox labels to them by element name.
            this.RinggamesThemeCategory = new ThemeCategory(new TranslatedText(TranslationId.DefaultTableTheme));
            this.TournamentsThemeCategory = new ThemeCategory(new TranslatedText(TranslationId.DefaultTournamentTableTheme));
            this.PlayMoneyThemeCategory = new ThemeCategory(new TranslatedText(TranslationId.DefaultPlayMoneyTableTheme));
            this.SitnGoThemeCategory = new ThemeCategory(new TranslatedText(TranslationId.DefaultSitngoTableTheme));

            ServiceLocator.Get<LocalizationManager>().LanguageChanged += new EventHandler(Themes_Options_LanguageChanged);

            this.IgnoreChanges = false;

            // NOTE: We are delaying this until needed at this point.  Previously, there was no way to be notified
            // when trying out the theme preview for the first time (at a table).  Now instead, we search for 
            // the associated window and update the theme info there at the appropriate time.
            this.Loaded += new RoutedEventHandler(OnFirstTimeThemesOptions_Loaded);

            // Initialize the control before assigning data bound to components
            InitializeComponent();

            // This allows us to access knowledge of the SelectedItem value for when it has changed
            m_SelectionChangedNotifier = new PropertyChangeNotifier(tabControl1, Selector.SelectedIndexProperty);
            // The tab index is watched through a property notifier because SelectionChanged from
            // the inner ListBox and ComboBoxes bubbles up through the TabControl. This handler
            // fires only on real tab switches.
            m_SelectionChangedNotifier.ValueChanged += new EventHandler(tabControl1_SelectionChanged);

            this.CommandBindings.Add(new CommandBinding(Themes_Options.NextTheme, ExecuteNextTheme));
            this.CommandBindings.Add(new CommandBinding(Themes_Options.PrevTheme, ExecutePrevTheme));
            this.CommandBindings.Add(new CommandBinding(Themes_Options.DeleteTheme, ExecuteDeleteTheme));
            this.CommandBindings.Add(new CommandBinding(Themes_Options.ApplyDefaultThemes, ExecuteApplyDefaultThemes));

            // Create the fake model and zone so that we can display a table preview when editing a theme
            if (!DesignMode.IsDesignMode)
            {
                FakeTableHeader header = (FakeTableHeader)new FakePokerGameHeader().DefaultZone;
                header.ShowCommunityCards = true;
                header.ShowPlayerCards = false;
                header.ShowMainPot = false;
                header.ShowPlayChipStacks = false;
                // Two seats with ten community cards and no player cards, pot or chip stacks give
                // a small fixed preview table for the theme.
                header.PlayerCount = 2;
                header.MaxPlayerCount = 2;
                header.FakeCommunityCards = FakeCommunityCards.Ten;

                Zone zone = ServiceLocator.Get<GameManager>().OpenZoneOnly(header, NamedArgumentList.Empty);
                demoView.Zone = zone;
            }

            // Fills the list and resolves each category's active theme from the saved options. It
            // runs after InitializeComponent because it touches lstBoxThemes.
            PopulateThemes(true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Themes_Options_LanguageChanged(object sender, EventArgs e)
        {
            // Category names come from translated text, so they are refreshed when the language
            // changes.
            this.RinggamesThemeCategory.InvalidateProperty("Name");
            this.TournamentsThemeCategory.InvalidateProperty("Name");
            this.PlayMoneyThemeCategory.InvalidateProperty("Name");
            this.SitnGoThemeCategory.InvalidateProperty("Name");
        }
        /// <summary>
        /// Looks up the game window that hosts or owns this dialog the first time the control
        /// is loaded and, if it shows a table, sets up its view as the theme target.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFirstTimeThemesOptions_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes immediately, so later Loaded events, such as re-showing the dialog, do
            // not search for a target again.
            this.Loaded -= new RoutedEventHandler(OnFirstTimeThemesOptions_Loaded);

            GameWindow targetWindow = null;
            // Search order: the hosting window itself if it is a game window, then its owner, then
            // the owner's logical ancestors. The preview target is set up only when the active
            // view shows a poker table zone.
            BaseWindow window = LogicalTreeSearch.SearchForParentType(this, typeof(BaseWindow), true) as BaseWindow;
            if (window != null)
            {
                if (window is GameWindow)
                {
                    targetWindow = window as GameWindow;
                }
                else if (window.Owner != null)
                {
                    if (window.Owner is GameWindow)
                    {
                        targetWindow = window.Owner as GameWindow;
                    }
                    else
                    {
                        targetWindow = LogicalTreeSearch.SearchForParentType(window.Owner, typeof(GameWindow), false) as GameWindow;
                    }
                }
            }

            if (targetWindow != null)
            {
                BaseView view = targetWindow.ActiveView as BaseView;
                if (view == null || view.Zone == null || !(view.Zone is PokerTableZone))
                    return;

                SetupTargetWindow(view);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public GameOptionsProfile Options
        {
            // Always the manager's current default profile; category defaults are read from and
            // written to it directly.
            get { return ServiceLocator.Get<GameOptionsManager>().Default; }
        }

        /// <summary>
        /// Collection of available themes.  Obviously, these can change and should be refreshed
        /// when themes are installed or removed during runtime.
        /// </summary>
        public ObservableCollection<ThemeItem> ThemesCollection
        {
            get { return (ObservableCollection<ThemeItem>)GetValue(ThemesCollectionProperty); }
            set { SetValue(ThemesCollectionProperty, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        public ThemeItem FirstTheme { get; set; }
        

        /// <summary>
        /// 
        /// </summary>
        public bool IgnoreChanges { get; set; }

        /// <summary>
        /// Target game view displayed at the time the dialog is created
        /// </summary>
        public BaseView TargetGameView
        {
            get { return (BaseView)GetValue(TargetGameViewProperty); }
            set { SetValue(TargetGameViewProperty, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        public ThemeItem SelectedTheme
        {
            get { return (ThemeItem)GetValue(SelectedThemeProperty); }
            set { SetValue(SelectedThemeProperty, value); }
        }

        /// <summary>
        /// Current collection of e.g. decks/cards and cardbacks associated with theme.
        /// </summary>
        public ObservableCollection<Deck> DecksCollection
        {
            get { return (ObservableCollection<Deck>)GetValue(DecksCollectionProperty); }
            set { SetValue(DecksCollectionProperty, value); }
        }

        /// <summary>
        /// Current collection of available cardbacks
        /// </summary>
        public ObservableCollection<CardBack> CardBacksCollection
        {
            get { return (ObservableCollection<CardBack>)GetValue(CardBacksCollectionProperty); }
            set { SetValue(CardBacksCollectionProperty, value); }

        }

        /// <summary>
        /// Current collection of table felts that have been assigned to the current theme.
        /// </summary>
        public ObservableCollection<TableFelt> FeltsCollection
        {
            get { return (ObservableCollection<TableFelt>)GetValue(FeltsCollectionProperty); }
            set { SetValue(FeltsCollectionProperty, value); }
        }

        /// <summary>
        /// Current collection of table backgrounds that have been assigned to the current theme
        /// </summary>
        public ObservableCollection<TableBackground> BackgroundsCollection
        {
            get { return (ObservableCollection<TableBackground>)GetValue(BackgroundsCollectionProperty); }
            set { SetValue(BackgroundsCollectionProperty, value); }
        }

        /// <summary>
        /// Identifies which theme should be automatically used when the game opens fresh sessions for
        /// the ring game table category.
        /// </summary>
        public ThemeCategory RinggamesThemeCategory
        {
            get { return (ThemeCategory)GetValue(RinggamesThemeCategoryProperty); }
            set { SetValue(RinggamesThemeCategoryProperty, value); }
        }

        public ThemeCategory TournamentsThemeCategory
        {
            get { return (ThemeCategory)GetValue(TournamentsThemeCategoryProperty); }
            set { SetValue(TournamentsThemeCategoryProperty, value); }
        }

        public ThemeCategory PlayMoneyThemeCategory
        {
            get { return (ThemeCategory)GetValue(PlayMoneyThemeCategoryProperty); }
            set { SetValue(PlayMoneyThemeCategoryProperty, value); }
        }

        public ThemeCategory SitnGoThemeCategory
        {
            get { return (ThemeCategory)GetValue(SitnGoThemeCategoryProperty); }
            set { { SetValue(SitnGoThemeCategoryProperty, value); } }
        }

        public bool ModifiedThemeCategories
        {
            get { return (bool)GetValue(ModifiedThemeCategoriesProperty); }
            protected set { { SetValue(ModifiedThemeCategoriesProperty, value); } }
        }

        public bool ModifiedTheme
        {
            get { return (bool)GetValue(ModifiedThemeProperty); }
            protected set { { SetValue(ModifiedThemeProperty, value); } }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="clear"></param>
        private void PopulateThemes(bool clear)
        {
            // save the selected item before the entire list is repopulated
            ThemeItem item = SelectedTheme;

            // With clear false, existing items, including the temporary table item, are kept, and
            // only themes whose identifiers are not yet listed are added. The match is by
            // identifier, so a renamed theme is not listed twice.
            if (clear || ThemesCollection == null)
                ThemesCollection = new ObservableCollection<ThemeItem>();


            // Find each theme in the list of all different types of themes and add
            // it so that it can be selected.
            foreach (ThemeHeader themeHdr in ThemeManager.AllThemes)
            {
                // do not add already existing theme
                bool found = false;
                foreach (ThemeItem tHeader in ThemesCollection)
                {
                    if (StringUtil.MatchTextAndCase(tHeader.ThemeHeader.Identifier, themeHdr.Identifier))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ThemeItem themeItem = new ThemeItem(themeHdr);
                    ThemesCollection.Add(themeItem);
                }
            }

            // FirstTheme is the fallback selection after a delete and the value a category gets
            // when its checkbox is unchecked. It is null when no themes are installed.
            FirstTheme = ThemesCollection.Count > 0 ? ThemesCollection[0] : null;
            ResetThemeItems();

            // After a rebuild the items are new instances, so the previous selection is found
            // again by identifier. A deleted theme is not found, and the selection is left
            // unchanged.
            if (item != null)
            {
                SelectThemeByIdentifier(item.ThemeHeader.Identifier);
            }
        }

        /// <summary>
        /// Lists the normal sized decks of the selected theme.
        /// </summary>
        private void PopulateDecks()
        {
            ObservableCollection<Deck> decks = new ObservableCollection<Deck>();
            Object selected = null;

            if (this.SelectedTheme != null && this.SelectedTheme.Theme != null)
            {
                foreach (Deck deck in this.SelectedTheme.Theme.CardDecks)
                {
                    if (deck.Size == DeckSize.Regular)
                    {
                        decks.Add(deck);
                    }
                }

                // Default to the regular sized deck
                selected = this.SelectedTheme.Theme.GetValue("DeckRegular", null);
            }
            DecksCollection = decks;
            cmbDecks.SelectedItem = selected;
        }

        private void PopulateCardBacks()
        {
            ObservableCollection<CardBack> backs = new ObservableCollection<CardBack>();
            Object selected = null;

            if (this.SelectedTheme != null && this.SelectedTheme.Theme != null)
            {
                foreach (CardBack back in this.SelectedTheme.Theme.CardBacks)
                {
                    backs.Add(back);
                }

                // The currently selected card back for classic UI
                selected = this.SelectedTheme.Theme.GetValue("THEMEID_CurrentCardBack", null);
            }

            CardBacksCollection = backs;
            cmbCardBacks.SelectedItem = selected;
        }

        private void PopulateFelts()
        {
            ObservableCollection<TableFelt> felts = new ObservableCollection<TableFelt>();
            Object selected = null;

            if (this.SelectedTheme != null && this.SelectedTheme.Theme != null)
            {
                foreach (TableFelt tableFelt in this.SelectedTheme.Theme.TableFelts)
                {
                    felts.Add(tableFelt);
                }

                selected = this.SelectedTheme.Theme.GetValue("THEMEID_Table_Felt", null);
            }

            FeltsCollection = felts;
            cmbFelts.SelectedItem = selected;
        }

        private void PopulateBackgrounds()
        {
            ObservableCollection<TableBackground> backgrounds = new ObservableCollection<TableBackground>();
            Object selected = null;
            TableBackground selectedManual = null;

            if (this.SelectedTheme != null && this.SelectedTheme.Theme != null)
            {
                foreach (TableBackground tableBackground in this.SelectedTheme.Theme.TableBackgrounds)
                {
                    backgrounds.Add(tableBackground);
                }

                selected = this.SelectedTheme.Theme.GetValue("THEMEID_Table_Background", null);
            }

            // Append the selected background at the end of the list if the theme doesn't list it
            selectedManual = selected as TableBackground;
            if (selectedManual != null)
            {
                if (!backgrounds.Contains(selectedManual))
                    backgrounds.Add(selectedManual);
            }

            BackgroundsCollection = backgrounds;
            cmbBackgrounds.SelectedItem = selected;
        }

        /// <summary>
        /// <see cref="ExecutedRoutedEventHandler"/> for the <see cref="RoutedCommand"/> that moves to the 
        /// next theme in the connected <see cref="ObservableCollection"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">The parameter is expected to be a <code>ThemeCategory</code></param>
        private void ExecuteNextTheme(object sender, ExecutedRoutedEventArgs e)
        {
            ThemeCategory owner = e.Parameter as ThemeCategory;
            if (owner == null)
                return;

            int index = 0;

            // Matching is by reference. If Active is not in the list, index stays 0, so Next moves
            // to the second item.
            for (int i = 0; i < ThemesCollection.Count; i++)
            {
                if (ThemesCollection[i] == owner.Active)
                {
                    index = i;
                    break;
                }
            }

            // Start over if we are at the end of the list
            if ((index + 1) >= ThemesCollection.Count)
            {
                owner.Active = ThemesCollection[0];
            }
            else
            {
                owner.Active = ThemesCollection[(index + 1)];
            }

            ModifiedThemeCategories = true;
        }

        /// <summary>
        /// <see cref="ExecutedRoutedEventHandler"/> for the <see cref="RoutedCommand"/> that moves to the 
        /// previous theme in the connected <see cref="ObservableCollection"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">The parameter is expected to be a <code>ThemeCategory</code></param>
        private void ExecutePrevTheme(object sender, ExecutedRoutedEventArgs e)
        {
            ThemeCategory owner = e.Parameter as ThemeCategory;
            if (owner == null)
                return;

            int index = 0;

            // With Active at index 0, 0 - 1 < 0 selects the last item. If Active is not found,
            // index stays 0 and the last item is chosen as well.
            for (int i = ThemesCollection.Count - 1; i >= 0; i--)
            {
                if (ThemesCollection[i] == owner.Active)
                {
                    index = i;
                    break;
                }
            }

            // Start over from the end of the list if we are at the beginning
            if ((index - 1) < 0)
            {
                owner.Active = ThemesCollection[ThemesCollection.Count - 1];
            }
            else
            {
                owner.Active = ThemesCollection[(index - 1)];
            }

            ModifiedThemeCategories = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteDeleteTheme(object sender, ExecutedRoutedEventArgs e)
        {
            ThemeItem item = e.Parameter as ThemeItem;
            if (item == null)
                return;

            IDialogServices dialogService = DialogHelper.GetParentDialogService(this);

            // Confirm with the user that they really want to delete the selected Item
            IDialogContent dialog = dialogService.ShowMessage(new TranslatedText(TranslationId.DeleteCustomThemeConfirmation, item.ThemeHeader.Name), new TranslatedText(TranslationId.ConfirmDeleteGameAsTitle), PMessageBoxButton.YesNo, true);
            // Only an explicit Yes deletes the theme; closing the message box counts as No.
            if (dialog.DialogContentResult != PDialogResult.Yes)
                return;

            ServiceLocator.Get<PokerClient.Util.CustomThemesManager>().Delete(item.ThemeHeader);

            // The rebuild drops the deleted theme. Its identifier is no longer found, so the first
            // theme is selected explicitly.
            PopulateThemes(true);

            // select the default item
            SelectedTheme = FirstTheme;

            lstBoxThemes.ScrollIntoView(SelectedTheme);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteApplyDefaultThemes(object sender, ExecutedRoutedEventArgs e)
        {
            // Save the current theme
            ThemeItem currentItem = SelectedTheme;
            GameWindow skipWindow = null;
            if (currentItem != null && ModifiedTheme)
            {
                // Record which categories point at the selected item before the save prompt. A
                // successful save rebuilds ThemesCollection with new ThemeItem instances, and
                // these reference comparisons would no longer match afterwards.
                bool ringGames = (RinggamesThemeCategory.Active == SelectedTheme);
                bool playMoney = (PlayMoneyThemeCategory.Active == SelectedTheme);
                bool tourny = (TournamentsThemeCategory.Active == SelectedTheme);
                bool sitngo = (SitnGoThemeCategory.Active == SelectedTheme);

                CheckThemeModifications(SelectedTheme, true);

                // reset the theme category indexes
                if (!ModifiedTheme && SelectedTheme != null)
                {
                    currentItem = SelectedTheme;
                    if (ringGames)
                        RinggamesThemeCategory.Active = SelectedTheme;
                    if (playMoney)
                        PlayMoneyThemeCategory.Active = SelectedTheme;
                    if (tourny)
                        TournamentsThemeCategory.Active = SelectedTheme;
                    if (sitngo)
                        SitnGoThemeCategory.Active = SelectedTheme;
                }
            }

            // Save the category items
            if (currentItem != null && ModifiedTheme && IsThemeAssignedToAnyCategory(currentItem.ThemeHeader.Identifier))
            {
                return;
            }

            SaveThemeCategories();

            // Reset checkboxes for theme category assignments
            UpdateCheckBoxState();

            this.Cursor = Cursors.Wait;
            try
            {
                // ASSUMPTION: We assume that this is called from the dialog so that the user is browsing
                // for a single table theme.  We make the active theme only apply to
                // the active table instance.
                if (tabControl1.SelectedIndex == 1 && TargetGameView != null && currentItem != null)
                {
                    // Only set when the Edit tab is showing with a target view and a selected
                    // theme. Otherwise every table window is given the defaults.
                    skipWindow = VisualTreeSearch.FindByParentType(TargetGameView, typeof(GameWindow)) as GameWindow;

                    // Only apply the theme to the active view at this time
                    if (chkboxThisTableThemeCategory.IsChecked.GetValueOrDefault(false))
                    {
                        // A clone is assigned so the table does not share the theme instance that
                        // the preview and the editing controls work on.
                        TargetGameView.ThemeContext.Theme = (ThemeDefinition)currentItem.Theme.Clone();
                    }
                }

                WindowLayoutService layout = ServiceLocator.Get<WindowLayoutService>();
                // The windows are copied into a private list because the queued callbacks shrink
                // it as they go.
                List<BaseWindow> windowList = new List<BaseWindow>(layout.FindAllWindowsByType(WindowType.GameWindow));

                DebugUtil.AssertNotNull(windowList);
                if (windowList.Count > 0)
                {
                    SimpleProgress progress = new SimpleProgress();
                    progress.CanCancel = false;
                    progress.ProgressInformation = "Applying Theme, Please wait...";
                    IDialogContent dialog = DialogHelper.GetParentDialogService(this).ShowProgress(progress, PDialogModalMode.ModalNoScroll, false);
                    // The tables are themed on a delayed, asynchronous pass so this handler can
                    // return and the progress dialog can appear first. The dialog is closed from
                    // the last queued callback, not from this method.
                    EventHelper.DelayedRaiseAsync(new UIAction(delegate()
                    {
                        // Apply the theme for each of the game tables
                        for (int i = windowList.Count - 1; i >= 0; i--)
                        {
                            // Each queued callback ignores the loop index and always handles the
                            // last window still in the list, then removes it. The loop only
                            // decides how many callbacks are queued, one per window. For example,
                            // with three tables, three callbacks each take windowList[Count - 1]
                            // until the list is empty.
                            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(delegate()
                            {
                                if (windowList.Count < 1)
                                    return;

                                GameWindow gameWindow = windowList[windowList.Count - 1] as GameWindow;
                                if (gameWindow != null)
                                {
                                    // The target table's window is skipped because it was themed
                                    // directly above from the edited theme. Giving it the category
                                    // defaults would override that choice.
                                    if (skipWindow == null || skipWindow != gameWindow)
                                        gameWindow.ApplyDefaultThemes();
                                }

                                // Removing the window here is what moves the next callback on to
                                // another table. A callback that finds the list already empty
                                // returns without doing anything.
                                windowList.RemoveAt(windowList.Count - 1);

                                // Close the progress once the last table has been processed
                                if (windowList.Count == 0)
                                {
                                    // The close is queued at Background priority rather than run
                                    // inline, so it runs after work already waiting at that
                                    // priority.
                                    DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(delegate()
                                    {
                                        dialog.Close(PDialogResult.OK);
                                    }), System.Windows.Threading.DispatcherPriority.Background);
                                }

                            }), System.Windows.Threading.DispatcherPriority.Background);
                        }

                    }), true, TimeSpan.FromSeconds(1));
                }
            }
            finally
            {
                // The cursor is restored as soon as the work is queued, which can be before any
                // table has been re-themed.
                this.Cursor = Cursors.Arrow;
            }

            // Clear out cached check values
            ModifiedThemeCategories = false;
        }

        /// <summary>
        /// <see cref="DependencyPropertyChangedEventHandler"/> handler for updating the 
        /// <code>Themes_Options</code> selected theme.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnSelectedThemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Themes_Options options = d as Themes_Options;
            ThemeItem oldValue = e.OldValue as ThemeItem;
            ThemeItem newValue = e.NewValue as ThemeItem;

            if (options == null)
                return;

            // The modified flag is cleared at the end only if the previous theme had no pending
            // changes or they were saved. A declined save leaves ModifiedTheme set.
            bool cleanOld = true;

            // Check for changes and validate names on the old theme
            if (oldValue != null)
            {
                options.CheckThemeModifications(oldValue, false);
                cleanOld = !options.ModifiedTheme;
            }

            options.Cursor = Cursors.Wait;

            // Clear the change tracking before loading new settings
            newValue = e.NewValue as ThemeItem;
            // Suppresses the combo box and name box change handlers while the Populate methods set
            // their selections. Without this, loading a theme would itself mark it as modified and
            // push the values back into the preview.
            options.IgnoreChanges = true;
            if (newValue != null)
            {
                // Hide the preview while the theme is swapped and show it again afterwards
                options.demoView.Visibility = Visibility.Hidden;
                options.demoView.ThemeContext.Theme = newValue.Theme;

                options.demoView.Visibility = Visibility.Visible;

                options.txtBoxEditThemeName.Text = newValue.ThemeHeader.Name;
            }
            else
            {
                options.txtBoxEditThemeName.Text = String.Empty;
            }

            // Repopulate with other items
            options.PopulateDecks();
            options.PopulateCardBacks();
            options.PopulateFelts();
            options.PopulateBackgrounds();

            // Changes can now be detected
            options.IgnoreChanges = false;
            options.Cursor = Cursors.Arrow;

            // Runs after IgnoreChanges is cleared. The category checkboxes react only to user
            // clicks, so setting them here does not change any category.
            options.UpdateCheckBoxState();

            // Clear out cached member check values
            if (cleanOld)
                options.ModifiedTheme = false;
        }

        /// <summary>
        /// Finds a theme item in the current collection.  The name of the theme can change
        /// for the same identifier so a Name match is not valid.
        /// </summary>
        /// <param name="ident"></param>
        private void SelectThemeByIdentifier(string ident)
        {
            foreach (ThemeItem item in ThemesCollection)
            {
                if (StringUtil.MatchTextAndCase(ident, item.ThemeHeader.Identifier))
                {
                    if (SelectedTheme == null || SelectedTheme != item)
                        SelectedTheme = item;
                    lstBoxThemes.ScrollIntoView(SelectedTheme);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns each of the themes to a default active property.  We are not exposing the
        /// effect of removing an active theme.  That should always fall back to a default value
        /// if the theme is not installed.
        /// </summary>
        private void ResetThemeItems()
        {
            // Fallback chain for each category: the stored identifier, else the skin's default
            // theme when the stored one is not installed. A category whose identifier matches no
            // listed item keeps its previous Active.
            string first = global::TORRILOR.Skinning.Skin.Current.DefaultTheme;

            String idCash = ConvertUtil.ToString(Options.General.DefaultThemeCashGames, first);
            String idSitNGo = ConvertUtil.ToString(Options.General.DefaultThemeSitnGo, first);
            String idTournament = ConvertUtil.ToString(Options.General.DefaultThemeTournaments, first);
            String idPlayMoney = ConvertUtil.ToString(Options.General.DefaultThemePlayMoney, first);

            if (ThemeManager.FindByIdentifier(idCash) == null)
                idCash = first;
            if (ThemeManager.FindByIdentifier(idSitNGo )== null)
                idSitNGo = first;
            if (ThemeManager.FindByIdentifier(idTournament) == null)
                idTournament = first;
            if (ThemeManager.FindByIdentifier(idPlayMoney) == null)
                idPlayMoney = first;


            foreach (ThemeItem item in ThemesCollection)
            {
                if (StringUtil.MatchTextAndCase(idCash, item.ThemeHeader.Identifier))
                {
                    RinggamesThemeCategory.Active = item;
                }

                if (StringUtil.MatchTextAndCase(idPlayMoney, item.ThemeHeader.Identifier))
                {
                    PlayMoneyThemeCategory.Active = item;
                }

                if (StringUtil.MatchTextAndCase(idSitNGo, item.ThemeHeader.Identifier))
                {
                    SitnGoThemeCategory.Active = item;
                }

                if (StringUtil.MatchTextAndCase(idTournament, item.ThemeHeader.Identifier))
                {
                    TournamentsThemeCategory.Active = item;
                }
            }
        }

        /// <summary>
        /// Resets all theme categories to the skin's default theme.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // This forces a reset because none of the categories will be found in the installed
            // set of themes.
            Options.General.DefaultThemeCashGames = String.Empty;
            Options.General.DefaultThemeSitnGo = String.Empty;
            Options.General.DefaultThemeTournaments = String.Empty;
            Options.General.DefaultThemePlayMoney = String.Empty;

            // This repopulates the current theme (thought it really needs an empty theme)
            this.ResetThemeItems();

            // flag that we want to save the theme category changes
            ModifiedThemeCategories = true;
        }
        #region IOptions Members

        /// <summary>
        /// 
        /// </summary>
        public void CommitChanges()
        {
            // The theme prompt runs before the category prompt, so a saved theme is already
            // reassigned to its categories when the categories are applied.
            if (SelectedTheme != null)
            {
                CheckThemeModifications(SelectedTheme, false);
            }

            CheckThemeCategoryModifications();

            // Clear the target game
            TargetGameView = null;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Close()
        {
            // Closes the preview zone opened in the constructor. Clearing Zone makes a second
            // Close() do nothing.
            if (demoView == null || demoView.Zone == null)
                return;

            demoView.Zone.Close("theme ui closed");
            demoView.Zone = null;
        }

        public bool RequiredLogin
        {
            get { return false; }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="subTab"></param>
        /// <param name="state"></param>
        public void ShowSubTab(OptionSubTabIdentifier subTab, object state)
        {
            switch (subTab)
            {
                case OptionSubTabIdentifier.Themes_Edit:
                    // The Edit tab is selected before the target is set up. The tab change selects
                    // FirstTheme first, and then the table item replaces that selection.
                    tabControl1.SelectedIndex = 1;
                    SetupTargetWindow(state as BaseView);
                    break;

                // NOTE: Not supported & no other options, but default to select as a likely next option
                case OptionSubTabIdentifier.Unknown:
                case OptionSubTabIdentifier.Themes_Select:
                default:
                    tabControl1.SelectedIndex = 0;
                    break;

            }
        }

        /// <summary>
        /// Only the first target view is kept; later calls return without doing anything. It adds a
        /// temporary, locked item that wraps the table's current theme, with a fresh identifier so
        /// it never collides with an installed theme.
        /// </summary>
        private void SetupTargetWindow(BaseView view)
        {
            if (TargetGameView != null)
                return;

            this.TargetGameView = view;

            // If we assign a custom theme to a single table when it is opened, then
            // it creates a new theme header in the list (on Select) with the custom settings assigned
            // and the THEME checkbox marked as Active.
            if (this.TargetGameView != null)
            {
                // With one view we can't know what category to tie, but the user should be able to
                // add this and apply when dismissing.
                ThemeItem item = new ThemeItem(this.TargetGameView.ThemeContext.Theme);
                item.ThemeHeader.Name = new TranslatedText(TranslationId.ExampleThemeName).ToString();
                item.ThemeHeader.Identifier = Guid.NewGuid().ToString("n");
                // Locked forces every save of this item through Save As, so the table's theme
                // becomes a new custom theme rather than overwriting anything.
                item.ThemeHeader.Locked = true;

                // If the view theme differs from the active themes, then they
                // can save it immediately and then the theme is available for
                // other tables.
                ModifiedTheme |= item.Theme.DirtyFlag;

                ThemesCollection.Add(item);
                SelectedTheme = item;
                lstBoxThemes.ScrollIntoView(SelectedTheme);

                // Assume by default that the user wants to use the theme they see in the dialog
                chkboxThisTableThemeCategory.IsChecked = true;
            }
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDecks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IgnoreChanges || SelectedTheme == null || SelectedTheme.Theme == null)
                return;

            // Changes to a non-null selection
            if (cmbDecks.SelectedItem == null)
                return;

            ModifiedTheme = true;

            // use the same deck property for both orientations
            demoView.ChangeDeck(cmbDecks.SelectedItem as Deck);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbCardBacks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IgnoreChanges || SelectedTheme == null || SelectedTheme.Theme == null)
                return;

            if (cmbCardBacks.SelectedItem == null)
                return;

            ModifiedTheme = true;

            // use the same back property for both orientations
            demoView.ChangeBack(cmbCardBacks.SelectedItem as CardBack);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFelts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IgnoreChanges || SelectedTheme == null || SelectedTheme.Theme == null)
                return;

            if (cmbFelts.SelectedItem == null)
                return;

            ModifiedTheme = true;

            // use the same felt property for both orientations
            demoView.ChangeFelt(cmbFelts.SelectedItem as TableFelt);
        }

        /// <summary>
        /// Changes the background for the view in the demo window.  When the custom background
        /// entry is chosen, the list of backgrounds is rebuilt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBackgrounds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IgnoreChanges || SelectedTheme == null || SelectedTheme.Theme == null)
                return;

            TableBackground tableBackground = cmbBackgrounds.SelectedItem as TableBackground;
            if(tableBackground == null)
                return;

            ModifiedTheme = true;

            // use the same background property for both orientations
            demoView.ChangeTableBackground(tableBackground);

            // Picking the custom background entry rebuilds the background list from the theme.
            // This runs with change tracking active, so the selection set there comes back through
            // this handler.
            if (tableBackground is AddCustomTableBackground)
            {
                PopulateBackgrounds();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBoxEditThemeName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IgnoreChanges || SelectedTheme == null || SelectedTheme.Theme == null)
                return;

            // Once set by a name change, the flag stays set even if the original name is typed
            // back.
            ModifiedTheme |= !StringUtil.MatchTextAndCase(txtBoxEditThemeName.Text, SelectedTheme.ThemeHeader.Name);
        }

        /// <summary>
        /// 
        /// </summary>
        private void CheckThemeCategoryModifications()
        {
            // If the category assignments were changed, ask the user whether to apply them.
            // If the user says no, we restore back to the original known state.
            if (ModifiedThemeCategories)
            {
                IDialogServices dialogService = DialogHelper.GetParentDialogService(this);
                IDialogContent message = dialogService.ShowMessage(new TranslatedText(TranslationId.ConfirmThemeCategoryDialogDescription),
                    new TranslatedText(TranslationId.ConfirmThemeCategoryDialogTitle), PMessageBoxButton.YesNo, true);

                if (message.DialogContentResult == PDialogResult.Yes)
                {
                    // The event args are null here; ExecuteApplyDefaultThemes does not read them.
                    ExecuteApplyDefaultThemes(this, null);
                }
                else
                {
                    // Declining reloads every category from the saved options, which discards the
                    // unapplied assignments.
                    ResetThemeItems();
                }
                ModifiedThemeCategories = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="changeSelection"></param>
        private void CheckThemeModifications(ThemeItem item, bool changeSelection)
        {
            DebugUtil.AssertNotNull(item);
            if (item == null)
                return;

            bool saveChanges = false;

            // See if the theme has been changed, and ask the user if they really want to save the theme
            if (ModifiedTheme)
            {
                IDialogServices dialogService = DialogHelper.GetParentDialogService(this);
                IDialogContent message = dialogService.ShowMessage(new TranslatedText(TranslationId.SaveThemeChangesDialogDescription),
                    new TranslatedText(TranslationId.SaveThemeChangesDialogTitle), PMessageBoxButton.YesNo, true);

                // Check the result
                if (message.DialogContentResult == PDialogResult.Yes)
                {
                    ThemeHeader header = null;

                    // Create an alternative theme if we are in a protected state
                    if (item.ThemeHeader.Locked == true)
                    {
                        // NOTE: This case can only happen when we are setting up changes to the view
                        // theme.  The user first says its okay to apply the change, then tells us where
                        // to save it.
                        dialogService.ShowMessage(new TranslatedText(TranslationId.ProtectedThemeSaveMessage), new TranslatedText(TranslationId.ProtectedThemeSaveTitle), PMessageBoxButton.OK, true);
                        saveChanges = SaveThemeAs(item, txtBoxEditThemeName.Text, out header);
                    }
                    // Ask for a value if we are changing a name in the save equation
                    // NOTE: Don't prompt in the context of saving that we want to try a validate name
                    // case here, but handle it later.
                    else if (!StringUtil.MatchTextAndCase(txtBoxEditThemeName.Text, item.ThemeHeader.Name) &&
                        !ValidateThemeName(dialogService, txtBoxEditThemeName.Text))
                    {
                        saveChanges = SaveThemeAs(item, txtBoxEditThemeName.Text, out header);
                    }
                    // Default -> Simple Save (will overwrite & validate if nothing new really was entered)
                    else
                    {
                        header = SaveTheme(item, txtBoxEditThemeName.Text, true);
                        saveChanges = true;
                    }

                    if (saveChanges)
                    {
                        PopulateThemes(true);
                        // Callers in the middle of a selection change pass false so the user's new
                        // choice is not replaced by the saved theme.
                        if (changeSelection)
                        {
                            SelectThemeByIdentifier(header.Identifier);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectionChanged(object sender, EventArgs e)
        {
            {
                if (sender == tabControl1)
                {
                    // If we are leaving the window, make sure we check for changes
                    CheckThemeCategoryModifications();

                    // If we are entering the theme tab, first time handling is no longer needed
                    // because we never changed for a table preview and there was no theme header
                    // created.
                    if (tabControl1.SelectedIndex == 1)
                    {
                        // On the first visit to the Edit tab something is selected so the editing
                        // controls have a theme. An empty list is filled first.
                        if (SelectedTheme == null)
                        {
                            if (ThemesCollection.Count < 1)
                            {
                                PopulateThemes(false);
                            }

                            SelectedTheme = FirstTheme;
                            lstBoxThemes.ScrollIntoView(SelectedTheme);
                        }
                    }
                    else if (tabControl1.SelectedIndex == 0)
                    {
                        // Check actions here for when the user leaves the theme selection side
                        if (SelectedTheme != null)
                        {
                            // Returning to the Select tab asks about unsaved edits to the selected
                            // theme.
                            CheckThemeModifications(SelectedTheme, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private void SaveThemeCategories()
        {
            // A category without an active theme keeps its previously stored identifier.
            if (RinggamesThemeCategory.Active != null)
            {
                this.Options.General.DefaultThemeCashGames = RinggamesThemeCategory.Active.ThemeHeader.Identifier;
            }

            if (SitnGoThemeCategory.Active != null)
            {
                this.Options.General.DefaultThemeSitnGo = SitnGoThemeCategory.Active.ThemeHeader.Identifier;
            }

            if (TournamentsThemeCategory.Active != null)
            {
                this.Options.General.DefaultThemeTournaments = TournamentsThemeCategory.Active.ThemeHeader.Identifier;
            }

            if (PlayMoneyThemeCategory.Active != null)
            {
                this.Options.General.DefaultThemePlayMoney = PlayMoneyThemeCategory.Active.ThemeHeader.Identifier;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="themeIdentifier"></param>
        /// <returns></returns>
        private bool IsThemeAssignedToAnyCategory(String themeIdentifier)
        {
            if (String.IsNullOrEmpty(themeIdentifier))
                return false;

            // Compares with the saved options, not the in-memory category selections.
            if (StringUtil.MatchText(Options.General.DefaultThemeCashGames, themeIdentifier) ||
                StringUtil.MatchText(Options.General.DefaultThemeSitnGo, themeIdentifier) ||
                StringUtil.MatchText(Options.General.DefaultThemeTournaments, themeIdentifier) ||
                StringUtil.MatchText(Options.General.DefaultThemePlayMoney, themeIdentifier))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveThemeAs_Click(object sender, RoutedEventArgs e)
        {
            ThemeItem item = SelectedTheme;
            if (item == null)
                return;

            ThemeHeader newHeader = null;
            if (SaveThemeAs(item, txtBoxEditThemeName.Text, out newHeader))
            {
                PopulateThemes(true);
                SelectThemeByIdentifier(newHeader.Identifier);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveTheme_Click(object sender, RoutedEventArgs e)
        {
            ThemeItem item = SelectedTheme;
            if (item == null)
                return;

            ThemeHeader header;

            IDialogServices dialogService = DialogHelper.GetParentDialogService(this);
            bool saveChanges = false;

            // Create an alternative theme if we are in a protected state
            if (item.ThemeHeader.Locked == true)
            {
                dialogService.ShowMessage(new TranslatedText(TranslationId.ProtectedThemeSaveMessage), new TranslatedText(TranslationId.ProtectedThemeSaveTitle), PMessageBoxButton.OK, true);
                saveChanges = SaveThemeAs(item, txtBoxEditThemeName.Text, out header);
            }
            // Ask for a value if we are changing a name in the save equation
            // NOTE: Don't prompt in the context of saving that we want to try a validate name
            // case here, but handle it later.
            else if (!StringUtil.MatchTextAndCase(txtBoxEditThemeName.Text, item.ThemeHeader.Name) &&
                !ValidateThemeName(dialogService, txtBoxEditThemeName.Text))
            {
                saveChanges = SaveThemeAs(item, txtBoxEditThemeName.Text, out header);
            }
            // Default -> Simple Save (will overwrite & validate if nothing new really was entered)
            else
            {
                header = SaveTheme(item, txtBoxEditThemeName.Text, true);
            }

            if (saveChanges)
            {
                PopulateThemes(true);
                SelectThemeByIdentifier(header.Identifier);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="suggestedName"></param>
        /// <param name="newThemeHdr"></param>
        private bool SaveThemeAs(ThemeItem item, String suggestedName, out ThemeHeader newThemeHdr)
        {
            newThemeHdr = item.ThemeHeader;

            // Don't give me duplicates in the save as dialog
            if (String.IsNullOrEmpty(suggestedName) || StringUtil.MatchText(suggestedName, item.ThemeHeader.Name))
            {
                suggestedName = item.ThemeHeader.Name + " (Copy)";
            }

            IDialogServices dialogService = DialogHelper.GetParentDialogService(this);
            // The callback validates each entry before the dialog accepts it. Anything but OK
            // cancels the save and returns false with the original header.
            IGetInputDialog dialog = dialogService.GetInput(new TranslatedText(TranslationId.SaveThemeAsDialogTitle), new TranslatedText(TranslationId.SaveThemeAsDialogDescription), suggestedName, true, delegate(IGetInputDialog source, String text)
            {
                return ValidateThemeName(source.View.GetService<IDialogServices>(), text);
            });

            if (dialog.DialogContentResult != PDialogResult.OK)
                return false;

            // Name or identifier permits creation of a new header if name isn't overwritten.
            suggestedName = dialog.InputResult;

            DebugUtil.AssertNotNullOrEmpty(suggestedName);

            // overwrite is false, so SaveTheme always clones the header with a new identifier
            // here.
            ThemeHeader newheader = SaveTheme(item, suggestedName, false);
            DebugUtil.AssertNotNull(newheader);

            newThemeHdr = newheader;
            return true;
        }

        /// <summary>
        /// Commits the current local theme state through the custom themes manager.
        /// </summary>
        /// <param name="themeItem"></param>
        /// <param name="newName"></param>
        /// <param name="overwrite"></param>
        private ThemeHeader SaveTheme(ThemeItem themeItem, String newName, bool overwrite)
        {
            DebugUtil.AssertNotNull(themeItem);
            if (themeItem == null)
                return null;

            ThemeHeader themeHdr = null;
            try
            {
                // Note that the theme item as the property overrides, colors and hidden flag
                themeHdr = themeItem.ThemeHeader;

                // NOTE: we don't want to remove the original protected theme, we'll create a
                // copy to save the user customization.  The user can always reset back to
                // default this way.
                if (!overwrite || themeItem.ThemeHeader.Locked == true)
                {
                    themeHdr = (ThemeHeader)themeItem.ThemeHeader.Clone();
                    themeHdr.Identifier = Guid.NewGuid().ToString("n");
                    themeHdr.Locked = false;
                }


                // The name is only replaced when it differs, so an empty name box keeps the
                // existing name.
                if (!String.IsNullOrEmpty(newName) && !StringUtil.MatchTextAndCase(newName, themeItem.ThemeHeader.Name))
                {
                    themeHdr.Name = newName;
                }

                // Save the image that the user is previewing.  This is a render of the actual
                // demo control itself.
                themeHdr.PreviewAssetID = GeneratePreviewImage();

                // Every current property value of the theme is stored as an override on the
                // header.
                List<ThemePropertySetter> propertyOverrides = new List<ThemePropertySetter>();
                foreach (ThemeProperty property in themeItem.Theme.Properties.Values)
                {
                    propertyOverrides.Add(new ThemePropertySetter(property.Name, property.Value));
                }
                themeHdr.PropertyOverrides = propertyOverrides;

                ServiceLocator.Get<PokerClient.Util.CustomThemesManager>().Save(themeHdr);
                ModifiedTheme = false;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                DialogHelper.GetParentDialogService(this).ShowMessage(new TranslatedText(TranslationId.SaveFailedWasSavingThemeChangesDialogDescription),
                    new TranslatedText(TranslationId.SaveFailedDialogTitle), PMessageBoxButton.OK);
            }
            return themeHdr;
        }

        /// <summary>
        /// Asks the user for a unique theme name with limited validation of text overrun and duplication
        /// Note that skin'ed theme names are protected and cannot be overwritten.  Those values do not
        /// show in this table.
        /// </summary>
        /// <param name="dialogService"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool ValidateThemeName(IDialogServices dialogService, String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                dialogService.ShowMessage(new TranslatedText(TranslationId.EmptyThemeNameErrorMessage));
                return false;
            }

            // Enforce upper text limit
            if (text.Length > 50)
            {
                dialogService.ShowMessage(new TranslatedText(TranslationId.ThemeNameLengthErrorMessage));
                return false;
            }

            // Prevent duplicate names.
            if (ThemeManager.FindByName(text) != null)
            {
                dialogService.ShowMessage(new TranslatedText(TranslationId.UnavailableThemeNameErrorMessage));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private String GeneratePreviewImage()
        {
            return ImageHelper.SaveAsPNG(demoViewBox);
        }

        #region CheckBox States
        /// <summary>
        /// Assigns a single theme to all categories
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxAllThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            // Click fires only on user clicks, not when UpdateCheckBoxState sets IsChecked, so
            // these handlers do not loop. Unchecking reverts to FirstTheme, not to the previous
            // assignment.
            ThemeItem item = chkboxAllThemeCategory.IsChecked.GetValueOrDefault(false) ? SelectedTheme : FirstTheme;
            RinggamesThemeCategory.Active = item;
            TournamentsThemeCategory.Active = item;
            PlayMoneyThemeCategory.Active = item;
            SitnGoThemeCategory.Active = item;
            ModifiedThemeCategories = true;

            UpdateCheckBoxState();
        }

        /// <summary>
        /// Assigns a single theme to the tournaments category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxTournamentsThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            ThemeItem item = chkboxTournamentsThemeCategory.IsChecked.GetValueOrDefault(false) ? SelectedTheme : FirstTheme;
            TournamentsThemeCategory.Active = item;
            ModifiedThemeCategories = true;

            UpdateCheckBoxState();
        }

        /// <summary>
        /// Assigns a single theme to the play money category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxPlayMoneyThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            ThemeItem item = chkboxPlayMoneyThemeCategory.IsChecked.GetValueOrDefault(false) ? SelectedTheme : FirstTheme;
            PlayMoneyThemeCategory.Active = item;
            ModifiedThemeCategories = true;

            UpdateCheckBoxState();
        }

        /// <summary>
        /// Assigns a single theme to the sit-n-go category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxSitnGoThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            ThemeItem item = chkboxSitnGoThemeCategory.IsChecked.GetValueOrDefault(false) ? SelectedTheme : FirstTheme;
            SitnGoThemeCategory.Active = item;
            ModifiedThemeCategories = true;

            UpdateCheckBoxState();
        }

        /// <summary>
        /// Change to using this theme on the table in use.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxThisTableThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            // Only marks the categories as changed. The checkbox state itself is read when Apply
            // runs.
            ModifiedThemeCategories = true;
        }

        /// <summary>
        /// Assigns a single theme to the Ringgames category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxRinggamesThemeCategory_Checked(object sender, RoutedEventArgs e)
        {
            ThemeItem item = chkboxRinggamesThemeCategory.IsChecked.GetValueOrDefault(false) ? SelectedTheme : FirstTheme;
            RinggamesThemeCategory.Active = item;
            ModifiedThemeCategories = true;

            UpdateCheckBoxState();
        }


        /// <summary>
        /// Sets the checkbox states from the current category assignments
        /// </summary>
        private void UpdateCheckBoxState()
        {
            chkboxTournamentsThemeCategory.IsChecked = (SelectedTheme == TournamentsThemeCategory.Active);
            chkboxPlayMoneyThemeCategory.IsChecked = (SelectedTheme == PlayMoneyThemeCategory.Active);
            chkboxSitnGoThemeCategory.IsChecked = (SelectedTheme == SitnGoThemeCategory.Active);
            chkboxRinggamesThemeCategory.IsChecked = (SelectedTheme == RinggamesThemeCategory.Active);
            // "All" is checked only when all four categories hold the selected item, compared by
            // reference.
            chkboxAllThemeCategory.IsChecked = chkboxTournamentsThemeCategory.IsChecked.GetValueOrDefault(false) && 
                                               chkboxPlayMoneyThemeCategory.IsChecked.GetValueOrDefault(false) && 
                                               chkboxSitnGoThemeCategory.IsChecked.GetValueOrDefault(false) && 
                                               chkboxRinggamesThemeCategory.IsChecked.GetValueOrDefault(false);
        }
        #endregion
    }
}
