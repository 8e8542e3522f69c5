/*
 * Edits the advanced part of a main lobby filter. The constructor snapshots the XAML-defined
 * visibility, grid rows and buy-in enabled state so they can be restored later. Assigning Filter
 * moves the OnChanged subscription from the old filter to the new one and queues a refresh. Each
 * refresh rebuilds the title and calls FilterTypes, which switches between a tournament layout
 * (ante-only stakes, buy-in disabled) and the default layout (blind stakes). The reset button
 * restores the advanced defaults and reselects a minimum and maximum stake. A multi-value
 * converter ANDs two booleans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using CommonUI.Controls;
using CommonUI.Dialogs.Content;
using PokerClient.UI.Filters;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for AdvancedFilterContent.xaml
    /// </summary>
    public partial class AdvancedFilterContent : DialogContentBase
    {
        /// <summary>
        /// The change callback runs on every assignment, including null, so event wiring always
        /// follows the current filter.
        /// </summary>
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(MainLobbyFilter), typeof(AdvancedFilterContent), new PropertyMetadata(null, OnFilterPropertyChanged));

        public MainLobbyFilter Filter
        {
            get { return (MainLobbyFilter)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        /// <summary>
        /// These are defaults captured from XAML. The non-tournament branch of FilterTypes uses
        /// them to undo the tournament layout.
        /// </summary>
        private Visibility defaultTrnTableSize4Visibility, defaultTrnTableSize10Visibility, defaultRngTableSize4Visibility, defaultRngTableSize9Visibility;
        private int defaultTrnTableSize6Row, defaultRngTableSize6Row;
        private bool defaultBuyInEnabled;

        public AdvancedFilterContent()
            : base(new CommonUI.Layouts.WindowLayoutIdentifier("AdvancedFilterContent", true))
        {
            InitializeComponent();
            InitializeBuyInDropDowns();
            // The snapshot must come after InitializeComponent, because the controls exist only
            // from then on, and before any filter has altered them.
            defaultTrnTableSize4Visibility = chkTrnTableSize4.Visibility;
            defaultTrnTableSize10Visibility = chkTrnTableSize10.Visibility;
            defaultRngTableSize4Visibility = chkRngTableSize4.Visibility;
            defaultRngTableSize9Visibility = chkRngTableSize9.Visibility;
            defaultTrnTableSize6Row = Grid.GetRow(chkTrnTableSize6);
            defaultRngTableSize6Row = Grid.GetRow(chkRngTableSize6);
            defaultBuyInEnabled = grdBuyIn.IsEnabled;
        }

        public override bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Clearing first keeps a repeated call from duplicating entries. Each combo gets its own
        /// Money instance for each of the 14 amounts, from 0 to 1000, in the base currency.
        /// </summary>
        private void InitializeBuyInDropDowns()
        {
            minBuyinCombo.Items.Clear();
            maxBuyinCombo.Items.Clear();

            CurrencyCode baseCurrency = ServiceLocator.Get<CurrencyConversionService>().BaseCurrency;

            foreach (int i in new List<int> { 0, 1, 2, 5, 10, 15, 20, 30, 40, 50, 100, 200, 500, 1000 })
            {
                minBuyinCombo.Items.Add(new Money(baseCurrency, i));
                maxBuyinCombo.Items.Add(new Money(baseCurrency, i));
            }
        }
        /// <summary>
        /// The passed filter argument is not read. The current Filter property is used instead.
        /// </summary>
        private void OnFilterChanged(IGameFilter filter)
        {
            MainLobbyFilter mainLobbyFilter = Filter;
            TranslatedText activeViewText = new TranslatedText(TranslationId.HeadingFiltersAdvanced);
            if (mainLobbyFilter != null && mainLobbyFilter.ActiveView != null && mainLobbyFilter.GameTypes != null)
            {
                GameFilterPart firstEnabledChild = mainLobbyFilter.GameTypes.FindFirstEnabledChild();
                TranslatedText gameTypeText = (firstEnabledChild != null) ? firstEnabledChild.Text : TranslatedText.Empty;

                // The title is formatted as "{view} {heading} ({game type})". When no game type
                // child is enabled, TranslatedText.Empty fills the parentheses.
                Title = string.Format("{0} {1} ({2})", mainLobbyFilter.ActiveView.Text, activeViewText, gameTypeText);

                FilterTypes(firstEnabledChild, mainLobbyFilter);
            }
            else
            {
                // Without an active view and game types, only the heading is shown. FilterTypes is
                // not called, so the controls keep their current layout.
                Title = activeViewText.ToString();
            }
        }

        private void FilterTypes(GameFilterPart part, MainLobbyFilter lobbyFilter)
        {
            TranslatedText tournamentText = new TranslatedText(TranslationId.PageTournamentsName);
            BindableList<StakeRecord> items = AdvancedRingGameFilter.AvailableStakes.Items;
            // A tournament is detected by comparing the translated text of the first enabled child
            // with the tournaments page name. A null part always takes the default branch.
            if (part != null && part.Text.Translation == tournamentText.Translation)
            {
                // This is an exact type check, so a subclass of AdvancedTournamentFilter takes the
                // ring-game branch.
                if (lobbyFilter.Advanced.GetType() == typeof(AdvancedTournamentFilter))
                {
                    chkTrnTableSize4.Visibility = Visibility.Visible;
                    // The six-seat checkbox moves to row 3, next to the four-seat box that has
                    // just been made visible.
                    chkTrnTableSize6.SetValue(Grid.RowProperty, 3);
                    chkTrnTableSize10.Visibility = Visibility.Collapsed;
                    grdBuyIn.IsEnabled = false;
                }
                else
                {
                    chkRngTableSize4.Visibility = Visibility.Visible;
                    chkRngTableSize6.SetValue(Grid.RowProperty, 3);
                    chkRngTableSize9.Visibility = Visibility.Collapsed;
                    grdBuyIn.IsEnabled = false;
                }
                // Tournament stakes are those with no blinds and a positive ante. Where is
                // deferred, so each combo evaluates the query when it enumerates its items.
                MinStakesCombo.ItemsSource = items.Where(s => s.High == 0 && s.Low == 0 && s.Ante > 0);
                MaxStakesCombo.ItemsSource = items.Where(s => s.High == 0 && s.Low == 0 && s.Ante > 0);
            }
            else
            {
                chkTrnTableSize4.Visibility = defaultTrnTableSize4Visibility;
                chkTrnTableSize6.SetValue(Grid.RowProperty, defaultTrnTableSize6Row);
                chkTrnTableSize10.Visibility = defaultTrnTableSize10Visibility;
                chkRngTableSize4.Visibility = defaultRngTableSize4Visibility;
                chkRngTableSize6.SetValue(Grid.RowProperty, defaultRngTableSize6Row);
                chkRngTableSize9.Visibility = defaultRngTableSize9Visibility;
                grdBuyIn.IsEnabled = defaultBuyInEnabled;
                // Default stakes need both blinds to be positive. The ante is not checked here,
                // unlike in ResetStakes, which also requires a zero ante.
                MinStakesCombo.ItemsSource = items.Where(s => s.High > 0 && s.Low > 0);
                MaxStakesCombo.ItemsSource = items.Where(s => s.High > 0 && s.Low > 0);
            }
        }
        /// <summary>
        /// The old filter is unsubscribed before the new one is subscribed, so the dialog listens
        /// only to the current filter. The refresh is then queued through EventHelper even when
        /// newFilter is null, so the title falls back to the heading alone.
        /// </summary>
        private static void OnFilterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MainLobbyFilter oldFilter = e.OldValue as MainLobbyFilter;
            MainLobbyFilter newFilter = e.NewValue as MainLobbyFilter;

            if (oldFilter != null)
            {
                oldFilter.OnChanged -= ((AdvancedFilterContent)d).OnFilterChanged;
            }
            if (newFilter != null)
            {
                newFilter.OnChanged += ((AdvancedFilterContent)d).OnFilterChanged;
            }

            EventHelper.RaiseAsync(new GameFilterEvent(((AdvancedFilterContent)d).OnFilterChanged), newFilter);
        }

        private void btnResetToDefaults_Click(object sender, RoutedEventArgs e)
        {
            // With no filter set, the button does nothing.
            if (Filter != null)
            {
                Filter.Advanced.ResetToDefaults();
                ResetStakes();
            }
        }

        /// <summary>
        /// Called only after Filter has been checked for null. The default candidates are blind
        /// stakes with a zero ante, and tournaments switch to ante-only stakes. The minimum is the
        /// first candidate in list order. The maximum is the last candidate in the same currency as
        /// that first one. For example, with USD 0.01/0.02, USD 1/2 and EUR 0.5/1, the minimum is
        /// USD 0.01/0.02 and the maximum is USD 1/2. If nothing matches, the selections are left
        /// unchanged.
        /// </summary>
        private void ResetStakes()
        {
            GameFilterPart firstEnabledChild = Filter.GameTypes.FindFirstEnabledChild();
            TranslatedText gameTypeText = (firstEnabledChild != null) ? firstEnabledChild.Text : TranslatedText.Empty;
            TranslatedText TournamentTypeText = new TranslatedText(TranslationId.PageTournamentsName);
            BindableList<StakeRecord> items = AdvancedRingGameFilter.AvailableStakes.Items;
            if (items.Count > 0)
            {
                var stakes = items.Where(s => s.High > 0 && s.Low > 0 && s.Ante == 0);
                if (firstEnabledChild != null && firstEnabledChild.Text.Translation == TournamentTypeText.Translation)
                {
                    stakes = items.Where(s => s.High == 0 && s.Low == 0 && s.Ante > 0);
                }
                if (stakes.Any())
                {
                    StakeRecord firstStake = stakes.First();
                    MinStakesCombo.SelectedItem = firstStake;

                    stakes = stakes.Where(s => s.Currency == firstStake.Currency);
                    if (stakes.Any())
                    {
                        StakeRecord lastStake = stakes.Last();
                        MaxStakesCombo.SelectedItem = lastStake;
                    }
                }
            }
        }
    } // class AdvancedFilterContent



    /// <summary>
    /// Returns true only when the first two bound values are both true. It requires at least two
    /// boolean items, and any further items are ignored.
    /// </summary>
    public class IsEnabledConverter : System.Windows.Data.IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool s = (bool)values[0];
            bool r = (bool)values[1];
            return s && r;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way only, so a back conversion is rejected.
            throw new NotSupportedException();
        } 

        #endregion
    } // class IsEnabledConverter 
} // namespace PokerClient.UI.Dialogs.Content
