#pragma warning disable 1591

namespace PokerClient.UI.Dialogs.Content {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.View;
    using CommonUI.Controls;
    using CommonUI.Dialogs.Content;
    using PokerClient.UI.LobbyViews;
    
    
    /// <summary>
    /// QuickSeatSitAndGoConfigurationContent
    /// </summary>
    public partial class QuickSeatSitAndGoConfigurationContent : DialogContentBase {
        
        public static readonly DependencyProperty TableProperty = DependencyProperty.Register("Table", typeof(BasicTable), typeof(QuickSeatSitAndGoConfigurationContent), new PropertyMetadata(null, OnTablePropertyChanged));
        
        /// <summary>
        /// QuickSeatSitAndGoConfigurationContent Constructor
        /// </summary>
        public QuickSeatSitAndGoConfigurationContent(BasicTable table) : 
                base(new CommonUI.Layouts.WindowLayoutIdentifier("QuickSeatSitAndGoConfigurationContent", true)) {
            // The XAML must load first so the combo boxes exist. They are filled before the
            // selection calls, so those calls have items to match.
            this.InitializeComponent();
            Table = table;
            Table.MarkAsModified();
            InitializeBuyInDropDowns();
            // Selecting an item raises SelectionChanged, which writes the item's whole-number
            // amount back. For example, a MinBuyIn of 15.00 is rewritten as 15.
            SelectMoneyValue(minBuyinCombo, Table.MinBuyIn);
            SelectMoneyValue(maxBuyinCombo, Table.MaxBuyIn);
        }
        
        /// <summary>
        /// Items are the currency symbol followed by a whole number. Substring(1) relies on the
        /// symbol being one character. The amount is rounded with Convert.ToInt32, so 15.00 matches
        /// "15" and 2.5 becomes 2 (round half to even). With no match, the selection is left
        /// unchanged.
        /// </summary>
        private void SelectMoneyValue(ComboBox buyinCombo, Money money) {
            if (((buyinCombo.Items == null) 
                        || (buyinCombo.Items.Count == 0))) {
                return;
            }
            foreach (var item in buyinCombo.Items) {
                if ((item.ToString().Substring(1) == Convert.ToInt32(money.Amount).ToString())) {
                    buyinCombo.SelectedItem = item;
                    return;
                }
            }
        }
        
        /// <summary>
        /// Closes the window using the given result.
        /// </summary>
        public override void Close(PDialogResult result) {
            // Non-cash entries always leave with a zero buy-in range. For cash entries, only a
            // side with no selection is zeroed; a selected side keeps the value its
            // SelectionChanged handler wrote. The currency is kept in every case.
            if (Table.EntryType != EntryType.CASH) {
                Table.MinBuyIn = new Money(Table.MinBuyIn.Currency, Convert.ToDecimal(0));
                Table.MaxBuyIn = new Money(Table.MaxBuyIn.Currency, Convert.ToDecimal(0));
            }
            else {
                if ((minBuyinCombo.SelectedItem == null)) {
                    Table.MinBuyIn = new Money(Table.MinBuyIn.Currency, Convert.ToDecimal(0));
                }
                if ((maxBuyinCombo.SelectedItem == null)) {
                    Table.MaxBuyIn = new Money(Table.MaxBuyIn.Currency, Convert.ToDecimal(0));
                }
            }
            Table.MarkAsModified();
            // The table is settled before the close is announced (DialogClosed).
            base.Close(result);
        }
        
        private void btnOk_Click(object sender, RoutedEventArgs e) {
            Close(PDialogResult.OK);
        }
        
        /// <summary>
        /// Gets a value indicating whether to allow multiple instances of this dialog.
        /// </summary>
        public override bool AllowMultipleInstances {
            // Only one instance of this dialog may be open at a time.
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Gets or sets the Table property. 
        /// </summary>
        public BasicTable Table {
            get {
                return ((BasicTable)(this.GetValue(TableProperty)));
            }
            set {
                this.SetValue(TableProperty, value);
            }
        }
        
        private void InitializeBuyInDropDowns() {
            // Clearing first keeps the lists from doubling if this runs again. Clearing also nulls
            // the selection, which the SelectionChanged handlers ignore.
            minBuyinCombo.Items.Clear();
            maxBuyinCombo.Items.Clear();
            string symbol = ServiceLocator.Get<CurrencyConversionService>().GetCurrencySymbol();
            // Both lists get the same 14 amounts. Each is formatted as symbol plus amount, e.g.
            // "$20" when the symbol is "$".
            var values = new System.Collections.Generic.List<int> {0, 1, 2, 5, 10, 15, 20, 30, 40, 50, 100, 200, 500, 1000};
            foreach (var v in values) {
                minBuyinCombo.Items.Add(string.Format("{0}{1}", symbol, v));
                maxBuyinCombo.Items.Add(string.Format("{0}{1}", symbol, v));
            }
        }
        
        private static void OnTablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        }
        
        private void MinBuyinCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // A null selection occurs while the items are cleared. Ignoring it keeps the table's
            // value from being touched.
            if ((minBuyinCombo.SelectedItem == null)) {
                return;
            }
            // Parses the text back after the symbol, e.g. "$20" becomes 20. The currency is taken
            // from the existing MinBuyIn.
            Table.MinBuyIn = new Money(Table.MinBuyIn.Currency, Convert.ToDecimal(minBuyinCombo.SelectedItem.ToString().Substring(1)));
        }
        
        private void MaxBuyinCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((maxBuyinCombo.SelectedItem == null)) {
                return;
            }
            Table.MaxBuyIn = new Money(Table.MaxBuyIn.Currency, Convert.ToDecimal(maxBuyinCombo.SelectedItem.ToString().Substring(1)));
        }
        
        /// <summary>
        /// Forcing IsChecked keeps an already checked radio button checked when it is clicked
        /// again. A name that matches nothing leaves the table unchanged. The sender must be a
        /// SkinRadioButton, or the cast yields null and the call throws.
        /// </summary>
        private void ChkTableGroup_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkTrnTablesAll")) {
                Table.TournamentTable = TournamentTable.TablesAll;
            }
            else {
                if ((name == "chkTrnTables1")) {
                    Table.TournamentTable = TournamentTable.Tables1;
                }
                else {
                    if ((name == "chkTrnTablesMulti")) {
                        Table.TournamentTable = TournamentTable.TablesMulti;
                    }
                }
            }
        }
        
        private void ChkTableSize_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkTrnTableSizeAll")) {
                Table.TableSize = PokerClient.UI.LobbyViews.TableSize.TableSizeAll;
            }
            else {
                if ((name == "chkTrnTableSizeHeadsUp")) {
                    // The heads-up option maps to the two-seat size.
                    Table.TableSize = PokerClient.UI.LobbyViews.TableSize.TableSize2;
                }
                else {
                    if ((name == "chkTrnTableSize6Max")) {
                        Table.TableSize = PokerClient.UI.LobbyViews.TableSize.TableSize6;
                    }
                    else {
                        if ((name == "chkTrnTableSize9Max")) {
                            Table.TableSize = PokerClient.UI.LobbyViews.TableSize.TableSize9;
                        }
                        else {
                            if ((name == "chkTrnTableSize10Max")) {
                                Table.TableSize = PokerClient.UI.LobbyViews.TableSize.TableSize10;
                            }
                        }
                    }
                }
            }
        }
        
        private void ChkGameGroup_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkGameHoldem")) {
                Table.GameType = PokerGameType.TexasHoldem;
            }
            else {
                if ((name == "chkGameOmaha")) {
                    Table.GameType = PokerGameType.Omaha;
                }
                else {
                    if ((name == "chkGameOmahaHighLow")) {
                        Table.GameType = PokerGameType.OmahaHiLo;
                    }
                    else {
                        if ((name == "chkGameTelesina")) {
                            Table.GameType = PokerGameType.Telesina;
                        }
                    }
                }
            }
        }
        
        private void ChkLimit_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkNoLimit")) {
                Table.Limit = PokerLimitType.NoLimit;
            }
            else {
                if ((name == "chkPotLimit")) {
                    Table.Limit = PokerLimitType.PotLimit;
                }
                else {
                    if ((name == "chkFixedLimit")) {
                        Table.Limit = PokerLimitType.FixedLimit;
                    }
                }
            }
        }
        
        /// <summary>
        /// Only CASH keeps a buy-in range on close. Choosing either other entry type zeroes both
        /// amounts in Close.
        /// </summary>
        private void ChkEntry_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkCash")) {
                Table.EntryType = EntryType.CASH;
            }
            else {
                if ((name == "chkGoldChips")) {
                    Table.EntryType = EntryType.GoldChips;
                }
                else {
                    if ((name == "chkTicket")) {
                        Table.EntryType = EntryType.TICKET;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the other groups: the button name selects the format, and unknown names
        /// change nothing.
        /// </summary>
        private void ChkFormat_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkStandard")) {
                Table.TournamentFormat = TournamentFormat.Standard;
            }
            else {
                if ((name == "chkCoinFlip")) {
                    Table.TournamentFormat = TournamentFormat.CoinFlip;
                }
                else {
                    if ((name == "chkDoubleUp")) {
                        Table.TournamentFormat = TournamentFormat.DoubleUp;
                    }
                    else {
                        if ((name == "chkTurbo")) {
                            Table.TournamentFormat = TournamentFormat.Turbo;
                        }
                        else {
                            if ((name == "chkKamikazi")) {
                                Table.TournamentFormat = TournamentFormat.Kamikazi;
                            }
                            else {
                                if ((name == "chkSatellite")) {
                                    Table.TournamentFormat = TournamentFormat.Satellite;
                                }
                                else {
                                    if ((name == "chkShootout")) {
                                        Table.TournamentFormat = TournamentFormat.Shootout;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
