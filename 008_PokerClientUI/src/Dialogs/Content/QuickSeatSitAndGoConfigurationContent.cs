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
    public class QuickSeatSitAndGoConfigurationContent : DialogContentBase, System.Windows.Markup.IComponentConnector {
        
        public static readonly DependencyProperty TableProperty = DependencyProperty.Register("Table", typeof(BasicTable), typeof(QuickSeatSitAndGoConfigurationContent), new PropertyMetadata(null, OnTablePropertyChanged));
        
        internal System.Windows.Controls.Grid pnlRoot;
        
        internal System.Windows.Controls.Grid pnlTournaments;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTablesAll;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTables1;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTablesMulti;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTableSizeAll;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTableSizeHeadsUp;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTableSize6Max;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTableSize9Max;
        
        internal CommonUI.Controls.SkinRadioButton chkTrnTableSize10Max;
        
        internal CommonUI.Controls.SkinRadioButton chkGameHoldem;
        
        internal CommonUI.Controls.SkinRadioButton chkGameOmaha;
        
        internal CommonUI.Controls.SkinRadioButton chkGameOmahaHighLow;
        
        internal CommonUI.Controls.SkinRadioButton chkGameTelesina;
        
        internal CommonUI.Controls.SkinRadioButton chkNoLimit;
        
        internal CommonUI.Controls.SkinRadioButton chkPotLimit;
        
        internal CommonUI.Controls.SkinRadioButton chkFixedLimit;
        
        internal CommonUI.Controls.SkinRadioButton chkCash;
        
        internal System.Windows.Controls.ComboBox minBuyinCombo;
        
        internal System.Windows.Controls.ComboBox maxBuyinCombo;
        
        internal CommonUI.Controls.SkinRadioButton chkGoldChips;
        
        internal CommonUI.Controls.SkinRadioButton chkTicket;
        
        internal CommonUI.Controls.SkinRadioButton chkStandard;
        
        internal CommonUI.Controls.SkinRadioButton chkCoinFlip;
        
        internal CommonUI.Controls.SkinRadioButton chkDoubleUp;
        
        internal CommonUI.Controls.SkinRadioButton chkTurbo;
        
        internal CommonUI.Controls.SkinRadioButton chkKamikazi;
        
        internal CommonUI.Controls.SkinRadioButton chkSatellite;
        
        internal CommonUI.Controls.SkinRadioButton chkShootout;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// QuickSeatSitAndGoConfigurationContent Constructor
        /// </summary>
        public QuickSeatSitAndGoConfigurationContent(BasicTable table) : 
                base(new CommonUI.Layouts.WindowLayoutIdentifier("QuickSeatSitAndGoConfigurationContent", true)) {
            this.InitializeComponent();
            Table = table;
            Table.MarkAsModified();
            InitializeBuyInDropDowns();
            SelectMoneyValue(minBuyinCombo, Table.MinBuyIn);
            SelectMoneyValue(maxBuyinCombo, Table.MaxBuyIn);
        }
        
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
            base.Close(result);
            if (Table.EntryType != EntryType.Cash) {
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
        }
        
        /// <summary>
        /// Gets a value indicating whether to allow multiple instances of this dialog.
        /// </summary>
        public override bool AllowMultipleInstances {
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
            minBuyinCombo.Items.Clear();
            maxBuyinCombo.Items.Clear();
            string symbol = ServiceLocator.Get<CurrencyConversionService>().GetCurrencySymbol();
            var values = new System.Collections.Generic.List<int> {0, 1, 2, 5, 10, 15, 20, 30, 40, 50, 100, 200, 500, 1000};
            foreach (var v in values) {
                minBuyinCombo.Items.Add(string.Format("{0}{1}", symbol, v));
                maxBuyinCombo.Items.Add(string.Format("{0}{1}", symbol, v));
            }
        }
        
        private static void OnTablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        }
        
        private void MinBuyinCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((minBuyinCombo.SelectedItem == null)) {
                return;
            }
            Table.MinBuyIn = new Money(Table.MinBuyIn.Currency, Convert.ToDecimal(minBuyinCombo.SelectedItem.ToString().Substring(1)));
        }
        
        private void MaxBuyinCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((maxBuyinCombo.SelectedItem == null)) {
                return;
            }
            Table.MaxBuyIn = new Money(Table.MaxBuyIn.Currency, Convert.ToDecimal(maxBuyinCombo.SelectedItem.ToString().Substring(1)));
        }
        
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
                Table.GameType = PokerGameType.Holdem;
            }
            else {
                if ((name == "chkGameOmaha")) {
                    Table.GameType = PokerGameType.Omaha;
                }
                else {
                    if ((name == "chkGameOmahaHighLow")) {
                        Table.GameType = PokerGameType.OmahaHighLow;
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
        
        private void ChkEntry_OnClick(object sender, RoutedEventArgs e) {
            (sender as SkinRadioButton).IsChecked = new bool?(true);
            string name = (sender as SkinRadioButton).Name;
            if ((name == "chkCash")) {
                Table.EntryType = EntryType.Cash;
            }
            else {
                if ((name == "chkGoldChips")) {
                    Table.EntryType = EntryType.GoldCHIPS;
                }
                else {
                    if ((name == "chkTicket")) {
                        Table.EntryType = EntryType.Ticket;
                    }
                }
            }
        }
        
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
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PokerClient;component/ui/dialogs/content/quickseatsitandgoconfigurationcon" +
                    "tent.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.pnlRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.pnlTournaments = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.chkTrnTablesAll = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTablesAll.Click += new System.Windows.RoutedEventHandler(this.ChkTableGroup_OnClick);
            return;
            case 4:
            this.chkTrnTables1 = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTables1.Click += new System.Windows.RoutedEventHandler(this.ChkTableGroup_OnClick);
            return;
            case 5:
            this.chkTrnTablesMulti = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTablesMulti.Click += new System.Windows.RoutedEventHandler(this.ChkTableGroup_OnClick);
            return;
            case 6:
            this.chkTrnTableSizeAll = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTableSizeAll.Click += new System.Windows.RoutedEventHandler(this.ChkTableSize_OnClick);
            return;
            case 7:
            this.chkTrnTableSizeHeadsUp = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTableSizeHeadsUp.Click += new System.Windows.RoutedEventHandler(this.ChkTableSize_OnClick);
            return;
            case 8:
            this.chkTrnTableSize6Max = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTableSize6Max.Click += new System.Windows.RoutedEventHandler(this.ChkTableSize_OnClick);
            return;
            case 9:
            this.chkTrnTableSize9Max = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTableSize9Max.Click += new System.Windows.RoutedEventHandler(this.ChkTableSize_OnClick);
            return;
            case 10:
            this.chkTrnTableSize10Max = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTrnTableSize10Max.Click += new System.Windows.RoutedEventHandler(this.ChkTableSize_OnClick);
            return;
            case 11:
            this.chkGameHoldem = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkGameHoldem.Click += new System.Windows.RoutedEventHandler(this.ChkGameGroup_OnClick);
            return;
            case 12:
            this.chkGameOmaha = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkGameOmaha.Click += new System.Windows.RoutedEventHandler(this.ChkGameGroup_OnClick);
            return;
            case 13:
            this.chkGameOmahaHighLow = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkGameOmahaHighLow.Click += new System.Windows.RoutedEventHandler(this.ChkGameGroup_OnClick);
            return;
            case 14:
            this.chkGameTelesina = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkGameTelesina.Click += new System.Windows.RoutedEventHandler(this.ChkGameGroup_OnClick);
            return;
            case 15:
            this.chkNoLimit = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkNoLimit.Click += new System.Windows.RoutedEventHandler(this.ChkLimit_OnClick);
            return;
            case 16:
            this.chkPotLimit = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkPotLimit.Click += new System.Windows.RoutedEventHandler(this.ChkLimit_OnClick);
            return;
            case 17:
            this.chkFixedLimit = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkFixedLimit.Click += new System.Windows.RoutedEventHandler(this.ChkLimit_OnClick);
            return;
            case 18:
            this.chkCash = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkCash.Click += new System.Windows.RoutedEventHandler(this.ChkEntry_OnClick);
            return;
            case 19:
            this.minBuyinCombo = ((System.Windows.Controls.ComboBox)(target));
            this.minBuyinCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.MinBuyinCombo_SelectionChanged);
            return;
            case 20:
            this.maxBuyinCombo = ((System.Windows.Controls.ComboBox)(target));
            this.maxBuyinCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.MaxBuyinCombo_SelectionChanged);
            return;
            case 21:
            this.chkGoldChips = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkGoldChips.Click += new System.Windows.RoutedEventHandler(this.ChkEntry_OnClick);
            return;
            case 22:
            this.chkTicket = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTicket.Click += new System.Windows.RoutedEventHandler(this.ChkEntry_OnClick);
            return;
            case 23:
            this.chkStandard = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkStandard.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 24:
            this.chkCoinFlip = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkCoinFlip.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 25:
            this.chkDoubleUp = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkDoubleUp.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 26:
            this.chkTurbo = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkTurbo.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 27:
            this.chkKamikazi = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkKamikazi.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 28:
            this.chkSatellite = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkSatellite.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            case 29:
            this.chkShootout = ((CommonUI.Controls.SkinRadioButton)(target));
            this.chkShootout.Click += new System.Windows.RoutedEventHandler(this.ChkFormat_OnClick);
            return;
            }
            this._contentLoaded = true;
        }
    }
}
