namespace PokerClient.UI.Dialogs.Content.Options
{
    #region Using Statements

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.Skinning.Theme;

    #endregion

    /// <summary>
    ///   Interaction logic for the poker game options page.
    /// </summary>
    public partial class Game_Options
    {
        #region Static Fields

        /// <summary>
        ///   Identifies the ClassicSeats dependency property.
        /// </summary>
        public static readonly DependencyProperty ClassicSeatsProperty =
            DependencyProperty.Register(
                "ClassicSeats", typeof(TableSeat[]), typeof(Game_Options));

        /// <summary>
        ///   Identifies the SimpleSeats dependency property.
        /// </summary>
        public static readonly DependencyProperty SimpleSeatsProperty =
            DependencyProperty.Register(
                "SimpleSeats", typeof(TableSeat[]), typeof(Game_Options));

        /// <summary>
        ///   Identifies the AutoRebuyFixedLimitUseTableMinimum dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoRebuyFixedLimitUseTableMinimumProperty =
            DependencyProperty.Register(
                "AutoRebuyFixedLimitUseTableMinimum",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(true, OnAutoRebuyFixedLimitUseTableMinimumChanged));

        /// <summary>
        ///   Identifies the AutoRebuyNoLimitAndPotLimitUseTableMax dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoRebuyNoLimitAndPotLimitUseTableMaxProperty =
            DependencyProperty.Register(
                "AutoRebuyNoLimitAndPotLimitUseTableMax",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(true, OnAutoRebuyNoLimitAndPotLimitUseTableMaxChanged));

        /// <summary>
        ///   Identifies the AutoRebuyNoLimitAndPotLimitUseTableMinimum dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoRebuyNoLimitAndPotLimitUseTableMinimumProperty =
            DependencyProperty.Register(
                "AutoRebuyNoLimitAndPotLimitUseTableMinimum",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(false, OnAutoRebuyNoLimitAndPotLimitUseTableMinimumChanged));

        /// <summary>
        ///   Identifies the CustomBuyinFixedLimitUseTableMinimum dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomBuyinFixedLimitUseTableMinimumProperty =
            DependencyProperty.Register(
                "CustomBuyinFixedLimitUseTableMinimum",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(true, OnCustomBuyinFixedLimitUseTableMinimumChanged));

        /// <summary>
        ///   Identifies the CustomBuyinNoLimitAndPotLimitUseTableMax dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomBuyinNoLimitAndPotLimitUseTableMaxProperty =
            DependencyProperty.Register(
                "CustomBuyinNoLimitAndPotLimitUseTableMax",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(true, OnCustomBuyinNoLimitAndPotLimitUseTableMaxChanged));

        /// <summary>
        ///   Identifies the CustomBuyinNoLimitAndPotLimitUseTableMinimum dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomBuyinNoLimitAndPotLimitUseTableMinimumProperty =
            DependencyProperty.Register(
                "CustomBuyinNoLimitAndPotLimitUseTableMinimum",
                typeof(bool),
                typeof(Game_Options),
                new FrameworkPropertyMetadata(false, OnCustomBuyinNoLimitAndPotLimitUseTableMinimumChanged));

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "Game_Options" /> class.
        /// </summary>
        public Game_Options()
        {
            // The arrays must exist before InitializeComponent, because the XAML binds each button
            // to ClassicSeats[i] and SimpleSeats[i] by index. Seat 1 starts selected and all ten
            // start visible until a table size is chosen.
            this.ClassicSeats = new TableSeat[10];
            this.SimpleSeats = new TableSeat[10];
            for (int i = 1; i <= 10; i++)
            {
                this.ClassicSeats[i - 1] = new TableSeat(i.ToString(), i == 1, i, Visibility.Visible); 
                this.SimpleSeats[i - 1] = new TableSeat(i.ToString(), i == 1, i, Visibility.Visible);
            }
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the Game Options profile for Poker. 
        /// </summary>
        /// <value>The game options.</value>
        private PokerGameOptions GameOptions
        {
            // A profile is fetched from the manager on every access rather than cached; this
            // returns null when no GameOptionsManager is registered.
            get
            {
                GameOptionsManager manager = ServiceLocator.Get<GameOptionsManager>();
                return manager == null ? null : manager.CreateProfile<PokerGameOptions>();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto rebuy fixed limit use table minimum].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [auto rebuy fixed limit use table minimum]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoRebuyFixedLimitUseTableMinimum
        {
            get
            {
                return (bool)this.GetValue(AutoRebuyFixedLimitUseTableMinimumProperty);
            }

            set
            {
                this.SetValue(AutoRebuyFixedLimitUseTableMinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto rebuy no limit and pot limit use table max].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [auto rebuy no limit and pot limit use table max]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoRebuyNoLimitAndPotLimitUseTableMax
        {
            get
            {
                return (bool)this.GetValue(AutoRebuyNoLimitAndPotLimitUseTableMaxProperty);
            }

            set
            {
                this.SetValue(AutoRebuyNoLimitAndPotLimitUseTableMaxProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto rebuy no limit and pot limit use table minimum].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [auto rebuy no limit and pot limit use table minimum]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoRebuyNoLimitAndPotLimitUseTableMinimum
        {
            get
            {
                return (bool)this.GetValue(AutoRebuyNoLimitAndPotLimitUseTableMinimumProperty);
            }

            set
            {
                this.SetValue(AutoRebuyNoLimitAndPotLimitUseTableMinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [custom buyin fixed limit use table minimum].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [custom buyin fixed limit use table minimum]; otherwise, <c>false</c>.
        /// </value>
        public bool CustomBuyinFixedLimitUseTableMinimum
        {
            get
            {
                return (bool)this.GetValue(CustomBuyinFixedLimitUseTableMinimumProperty);
            }

            set
            {
                this.SetValue(CustomBuyinFixedLimitUseTableMinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [custom buyin no limit and pot limit use table max].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [custom buyin no limit and pot limit use table max]; otherwise, <c>false</c>.
        /// </value>
        public bool CustomBuyinNoLimitAndPotLimitUseTableMax
        {
            get
            {
                return (bool)this.GetValue(CustomBuyinNoLimitAndPotLimitUseTableMaxProperty);
            }

            set
            {
                this.SetValue(CustomBuyinNoLimitAndPotLimitUseTableMaxProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [custom buyin no limit and pot limit use table minimum].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [custom buyin no limit and pot limit use table minimum]; otherwise, <c>false</c>.
        /// </value>
        public bool CustomBuyinNoLimitAndPotLimitUseTableMinimum
        {
            get
            {
                return (bool)this.GetValue(CustomBuyinNoLimitAndPotLimitUseTableMinimumProperty);
            }

            set
            {
                this.SetValue(CustomBuyinNoLimitAndPotLimitUseTableMinimumProperty, value);
            }
        }

        /// <summary>
        ///   Gets the classic seats.
        /// </summary>
        /// <value>The classic seats.</value>
        public TableSeat[] ClassicSeats
        {
            get
            {
                return (TableSeat[])this.GetValue(ClassicSeatsProperty);
            }

            private set
            {
                this.SetValue(ClassicSeatsProperty, value);
            }
        }

        /// <summary>
        ///   Gets the simple seats.
        /// </summary>
        /// <value>The simple seats.</value>
        public TableSeat[] SimpleSeats
        {
            get
            {
                return (TableSeat[])this.GetValue(SimpleSeatsProperty);
            }

            private set
            {
                this.SetValue(SimpleSeatsProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the Checked event of the ClassicSeat control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The 
        /// <see cref = "System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void ClassicSeat_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            var seat = rb.DataContext as TableSeat;
            if (seat == null)
            {
                return;
            }

            // get the selected Seat mapping view
            if (this.cboClassicView.SelectedIndex < 0)
            {
                return;
            }

            int selectedSeats = (this.cboClassicView.SelectedIndex) + 2;
            // SeatMappings is indexed by table size, so only sizes 2 to 10 are looked up; any
            // extra combo item is ignored here.
            if (selectedSeats < 2 || selectedSeats > 10)
            {
                return;
            }

            // Classic seats are laid out by SeatMappings, so seat number N does not sit at array
            // slot N-1. Each seat other than the checked one is cleared through its mapped slot.
            // This only clears every other button if each mapping row covers the ten slots 0 to 9
            // once.
            for (int seatNo = 1; seatNo <= 10; seatNo++)
            {
                int idx = PokerGameOptions.SeatMappings[selectedSeats][seatNo - 1];
                // seat.SeatNo is the logical seat number written by
                // ClassicComboBox_SelectionChanged, not the button's position in the grid.
                if (seat.SeatNo != seatNo)
                {
                    this.ClassicSeats[idx].IsSelected = false;
                }
            }
            // The chosen seat is saved for this table size only; each size from 2 to 10 keeps its
            // own preferred seat per layout.
            this.GameOptions.SetPreferredSeat(SeatingPlan.Classic, selectedSeats, seat.SeatNo);
        }

        /// <summary>
        /// Handles the Checked event of the SimpleSeat control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The 
        /// <see cref = "System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void SimpleSeat_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            var seat = rb.DataContext as TableSeat;
            if (seat == null)
            {
                return;
            }

            // get the selected Seat mapping view
            if (this.cboSimpleView.SelectedIndex < 0)
            {
                return;
            }

            int selectedSeats = (this.cboSimpleView.SelectedIndex) + 2;
            if (selectedSeats < 2 || selectedSeats > 10)
            {
                return;
            }

            // Simple seats are not remapped: seat number N always lives at SimpleSeats[N - 1].
            for (int seatNo = 1; seatNo <= 10; seatNo++)
            {
                if (seat.SeatNo != seatNo)
                {
                    this.SimpleSeats[seatNo - 1].IsSelected = false;
                }
            }
            this.GameOptions.SetPreferredSeat(SeatingPlan.Simple, selectedSeats, seat.SeatNo);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the ClassicComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The 
        /// <see cref = "System.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void ClassicComboBox_SelectionChanged(
            object sender, SelectionChangedEventArgs e)
        {
            if (this.cboClassicView.SelectedIndex < 0)
            {
                return;
            }

            int selectedSeats = (this.cboClassicView.SelectedIndex) + 2;
            if (selectedSeats < 2 || selectedSeats > 10)
            {
                return;
            }

            // Read before the loop so each seat's IsSelected can be set from the saved preference
            // for this table size.
            int preferredSeat = this.GameOptions.GetPreferredSeat(SeatingPlan.Classic, selectedSeats);

            for (int seatNo = 1; seatNo <= 10; seatNo++)
            {
                // Slot idx in the 2x5 grid receives logical seat seatNo for this table size, so
                // the same button can show a different seat number after the size changes.
                int idx = PokerGameOptions.SeatMappings[selectedSeats][seatNo - 1];
                this.ClassicSeats[idx].Content = this.SetContent(seatNo);
                this.ClassicSeats[idx].SeatNo = seatNo;
                // Hidden rather than Collapsed keeps unused cells in the UniformGrid, so the
                // remaining seats stay at their mapped positions.
                this.ClassicSeats[idx].Visibility = seatNo <= selectedSeats
                                                        ? Visibility.Visible
                                                        : Visibility.Hidden;
                // At most one seat ends up selected; if the saved seat is outside 1 to
                // selectedSeats, none is.
                this.ClassicSeats[idx].IsSelected = preferredSeat == seatNo;
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the SimpleComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The 
        /// <see cref = "System.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void SimpleComboBox_SelectionChanged(
            object sender, SelectionChangedEventArgs e)
        {
            if (this.cboSimpleView.SelectedIndex < 0)
            {
                return;
            }

            int selectedSeats = (this.cboSimpleView.SelectedIndex) + 2;
            if (selectedSeats < 2 || selectedSeats > 10)
            {
                return;
            }

            int preferredSeat = this.GameOptions.GetPreferredSeat(SeatingPlan.Simple, selectedSeats);

            // Content and SeatNo are rewritten on every change, although for the simple layout
            // they always equal the slot position plus one.
            for (int seatNo = 1; seatNo <= 10; seatNo++)
            {
                this.SimpleSeats[seatNo - 1].Content = this.SetContent(seatNo);
                this.SimpleSeats[seatNo - 1].SeatNo = seatNo;
                // Collapsed lets the WrapPanel close up the gaps left by unused seats, unlike the
                // classic grid.
                this.SimpleSeats[seatNo - 1].Visibility = seatNo <= selectedSeats
                                                        ? Visibility.Visible
                                                        : Visibility.Collapsed;
                this.SimpleSeats[seatNo - 1].IsSelected = preferredSeat == seatNo;
            }

            // The spacer sits between the first and second simple seats and is shown only for a
            // 2-seat table.
            this.elSimpleSpacer.Visibility = selectedSeats == 2 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Handles the Loaded event of the GameOptions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void GameOptions_Loaded(object sender, RoutedEventArgs e)
        {
            // Forcing index 0 raises SelectionChanged, which fills the seats for a 2-seat table
            // from the saved preference.
            if (this.cboSimpleView.SelectedIndex < 0)
            {
                this.cboSimpleView.SelectedIndex = 0;
            }

            if (this.cboClassicView.SelectedIndex < 0)
            {
                this.cboClassicView.SelectedIndex = 0;
            }

            // Copying profile values into the dependency properties runs the change callbacks,
            // which write the same values back to the profile. A callback runs only when the value
            // differs from the current one, so values equal to the registered defaults cause no
            // write.
            this.AutoRebuyFixedLimitUseTableMinimum = this.GameOptions.AutoRebuyFixedLimitUseTableMinimum;
            // Max is copied before Minimum. If the profile has both set, the Minimum callback then
            // clears Max, so the pair ends up mutually exclusive.
            this.AutoRebuyNoLimitAndPotLimitUseTableMax = this.GameOptions.AutoRebuyNoLimitAndPotLimitUseTableMax;
            this.AutoRebuyNoLimitAndPotLimitUseTableMinimum = this.GameOptions.AutoRebuyNoLimitAndPotLimitUseTableMinimum;
            this.CustomBuyinFixedLimitUseTableMinimum = this.GameOptions.CustomBuyinFixedLimitUseTableMinimum;
            this.CustomBuyinNoLimitAndPotLimitUseTableMax = this.GameOptions.CustomBuyinNoLimitAndPotLimitUseTableMax;
            this.CustomBuyinNoLimitAndPotLimitUseTableMinimum = this.GameOptions.CustomBuyinNoLimitAndPotLimitUseTableMinimum;
        }

        /// <summary>
        /// Handles the <see cref="E:AutoRebuyFixedLimitUseTableMinimumChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnAutoRebuyFixedLimitUseTableMinimumChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Change callbacks are static because dependency property metadata requires it; d is
            // the page instance whose value changed.
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            options.GameOptions.AutoRebuyFixedLimitUseTableMinimum = (bool)e.NewValue;
        }

        /// <summary>
        /// Handles the <see cref="E:AutoRebuyNoLimitAndPotLimitUseTableMaxChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnAutoRebuyNoLimitAndPotLimitUseTableMaxChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            // Table max and table minimum are exclusive choices for no-limit and pot-limit rebuys.
            // Setting one true clears the other. Setting false clears nothing, so both may be
            // false, which means a custom amount. Clearing re-enters the other callback only with
            // false, so the chain stops after one step.
            var val = (bool)e.NewValue;
            options.GameOptions.AutoRebuyNoLimitAndPotLimitUseTableMax = val;
            if (val)
            {
                options.AutoRebuyNoLimitAndPotLimitUseTableMinimum = false;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:AutoRebuyNoLimitAndPotLimitUseTableMinimumChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnAutoRebuyNoLimitAndPotLimitUseTableMinimumChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            // Mirrors the Max callback: choosing the table minimum clears table max.
            var val = (bool)e.NewValue;
            options.GameOptions.AutoRebuyNoLimitAndPotLimitUseTableMinimum = val;
            if (val)
            {
                options.AutoRebuyNoLimitAndPotLimitUseTableMax = false;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:CustomBuyinFixedLimitUseTableMinimumChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnCustomBuyinFixedLimitUseTableMinimumChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            options.GameOptions.CustomBuyinFixedLimitUseTableMinimum = (bool)e.NewValue;
        }

        /// <summary>
        /// Handles the <see cref="E:CustomBuyinNoLimitAndPotLimitUseTableMaxChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnCustomBuyinNoLimitAndPotLimitUseTableMaxChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            // Same exclusion as the auto-rebuy pair, applied to the custom buy-in amount.
            var val = (bool)e.NewValue;
            options.GameOptions.CustomBuyinNoLimitAndPotLimitUseTableMax = val;
            if (val)
            {
                options.CustomBuyinNoLimitAndPotLimitUseTableMinimum = false;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:CustomBuyinNoLimitAndPotLimitUseTableMinimumChanged" /> event.
        /// </summary>
        /// <param name="d">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnCustomBuyinNoLimitAndPotLimitUseTableMinimumChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var options = d as Game_Options;
            if (options == null || !(e.NewValue is bool))
            {
                return;
            }

            // Choosing the table minimum for custom buy-in clears table max.
            var val = (bool)e.NewValue;
            options.GameOptions.CustomBuyinNoLimitAndPotLimitUseTableMinimum = val;
            if (val)
            {
                options.CustomBuyinNoLimitAndPotLimitUseTableMax = false;
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the nudAutoRebuyNoLimitAndPotLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void nudAutoRebuyNoLimitAndPotLimit_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the amount box means a custom amount is wanted, so both table-limit choices
            // are cleared and saved as false through their callbacks.
            this.AutoRebuyNoLimitAndPotLimitUseTableMinimum = false;
            this.AutoRebuyNoLimitAndPotLimitUseTableMax = false;
        }

        /// <summary>
        /// Handles the GotFocus event of the nudAutoRebuyFixedLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void nudAutoRebuyFixedLimit_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fixed limit has only a table-minimum choice, so focusing its amount box clears just
            // that flag.
            this.AutoRebuyFixedLimitUseTableMinimum = false;
        }

        /// <summary>
        /// Handles the GotFocus event of the nudCustomBuyinNoLimitAndPotLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void nudCustomBuyinNoLimitAndPotLimit_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CustomBuyinNoLimitAndPotLimitUseTableMinimum = false;
            this.CustomBuyinNoLimitAndPotLimitUseTableMax = false;
        }

        /// <summary>
        /// Handles the GotFocus event of the nudCustomBuyinFixedLimit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void nudCustomBuyinFixedLimit_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CustomBuyinFixedLimitUseTableMinimum = false;
        }

        /// <summary>
        ///   Sets the content.
        /// </summary>
        /// <param name = "seatNo">The seat no.</param>
        /// <returns>The translated seat text.</returns>
        private TranslatedText SetContent(int seatNo)
        {
            // Seat numbers outside 1 to 10 fall through to the default case and get an empty
            // TranslatedText.
            var theText = new TranslatedText();
            switch (seatNo)
            {
                case 1:
                    theText = new TranslatedText(TranslationId.OneSeat);
                    break;
                case 2:
                    theText = new TranslatedText(TranslationId.TwoSeats);
                    break;
                case 3:
                    theText = new TranslatedText(TranslationId.ThreeSeats);
                    break;
                case 4:
                    theText = new TranslatedText(TranslationId.FourSeats);
                    break;
                case 5:
                    theText = new TranslatedText(TranslationId.FiveSeats);
                    break;
                case 6:
                    theText = new TranslatedText(TranslationId.SixSeats);
                    break;
                case 7:
                    theText = new TranslatedText(TranslationId.SevenSeats);
                    break;
                case 8:
                    theText = new TranslatedText(TranslationId.EightSeats);
                    break;
                case 9:
                    theText = new TranslatedText(TranslationId.NineSeats);
                    break;
                case 10:
                    theText = new TranslatedText(TranslationId.TenSeats);
                    break;
                default:
                    break;
            }

            return theText;
        }

        #endregion
    }

    /// <summary>
    /// Custom MultiValue Binding Converter for TextBox RadioButton IsChecked
    /// </summary>
    public class TextBoxRadioButtonConverter : IMultiValueConverter
    {
        /// <summary>
        /// One shared instance is exposed through Instance so XAML can reference the converter
        /// statically instead of declaring a resource.
        /// </summary>
        private static TextBoxRadioButtonConverter m_Instance;

        /// <summary>
        /// Initializes static members of the <see cref="TextBoxRadioButtonConverter"/> class.
        /// </summary>
        static TextBoxRadioButtonConverter()
        {
            m_Instance = new TextBoxRadioButtonConverter();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static TextBoxRadioButtonConverter Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Converts to a boolean TRUE value if either of the RadioButtons is set to TRUE.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// An object.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly two bindings, one per table-limit choice. Any other count, or a
            // value that is not a bool (for example UnsetValue while a binding resolves), yields
            // false rather than throwing.
            if (values.Length != 2)
            {
                return false;
            }

            if (!(values[0] is bool) || !(values[1] is bool))
            {
                return false;
            }

            var firstValue = (bool)values[0];
            var secondValue = (bool)values[1];

            // True when either table-limit choice is set; false means a custom amount is in use.
            return (firstValue || secondValue);
        }

        /// <summary>
        /// Converts the back from an object
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// An Object[]
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the first source binding receives the value back; every other entry is left
            // null.
            var returnVal = new object[targetTypes.Length];
            returnVal[0] = value;
            return returnVal;            
        }
    }
}
