/*
 * Shows a dialog for choosing how much to buy in at a ring-game table, after loading the user's
 * balance from the lobby. The constructor stores the table limits and disables buy-in behind a
 * loading message. On load, a balance refresh is requested, retried every five seconds while
 * disconnected. Its completion runs on the UI thread, where a low play-money balance triggers a
 * top-up and a fresh refresh. Otherwise BuyInHelper decides the suggested amount, limits and
 * whether buy-in is allowed. The amount typed is held in the display currency, while the limits
 * stay in the table currency, so validation and the final amount convert between the two.
 */
namespace PokerClient.UI.Dialogs.Content
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Lobby;
    using TORRILOR.Lobby.Controllers;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Util;
    using TORRILOR.View;

    using CommonUI.Dialogs.Content;
    using CommonUI.Util;

    public partial class BuyInContent : DialogContentBase
    {
        /// <summary>
        /// Play-money balances below this trigger an automatic top-up; for example, 99.50 triggers
        /// one and exactly 100 does not, because the test uses a strict less-than.
        /// </summary>
        public const decimal PLAY_MONEY_MIN = 100m;

        public static readonly DependencyProperty GameHeaderProperty
            = DependencyProperty.Register("GameHeader", typeof(RingGameHeader), typeof(BuyInContent));

        public static readonly DependencyProperty MinimumBuyInProperty
            = DependencyProperty.Register("MinimumBuyIn", typeof(Money), typeof(BuyInContent));

        public static readonly DependencyProperty MaximumBuyInProperty
            = DependencyProperty.Register("MaximumBuyIn", typeof(Money), typeof(BuyInContent));

        public static readonly DependencyProperty BalanceProperty
            = DependencyProperty.Register("Balance", typeof(Money), typeof(BuyInContent));

        public static readonly DependencyProperty BalanceInPlayProperty
            = DependencyProperty.Register("BalanceInPlay", typeof(Money), typeof(BuyInContent));

        /// <summary>
        /// Holds the amount shown in the text box, expressed in InitialDisplayCurrency rather than
        /// the table currency.
        /// </summary>
        public static readonly DependencyProperty BuyInAmountProperty
            = DependencyProperty.Register("BuyInAmount", typeof(decimal), typeof(BuyInContent));

        public static readonly DependencyProperty TableCurrencyProperty
            = DependencyProperty.Register("TableCurrency", typeof(CurrencyCode), typeof(BuyInContent));

        /// <summary>
        /// The currency the user types and reads amounts in; it is chosen once in the constructor
        /// and compared with TableCurrency to decide whether conversions are needed.
        /// </summary>
        public static readonly DependencyProperty InitialDisplayCurrencyProperty
            = DependencyProperty.Register("InitialDisplayCurrency", typeof(CurrencyCode), typeof(BuyInContent));

        public static readonly DependencyProperty ErrorMessageProperty
            = DependencyProperty.Register("ErrorMessage", typeof(TranslatedText), typeof(BuyInContent));

        /// <summary>
        /// Set true only when the balance is below the minimum and the site lacks the REMOVEDEPOSIT
        /// feature; it is the reverse of ShowOkCancelButton in that case.
        /// </summary>
        public static readonly DependencyProperty ShowCashierButtonProperty
            = DependencyProperty.Register("ShowCashierButton", typeof(bool), typeof(BuyInContent));

        public static readonly DependencyProperty ShowOkCancelButtonProperty
            = DependencyProperty.Register("ShowOkCancelButton", typeof(bool), typeof(BuyInContent));

        /// <summary>
        /// Handle of the latest balance refresh; the completion callback reads this field for its
        /// error and cancel state.
        /// </summary>
        private LobbyRequestHandle m_UpdateBalanceHandle;

        /// <summary>
        /// Handle of the latest play-money top-up, read by OnCompleteTopUpPlayMoney.
        /// </summary>
        private LobbyRequestHandle m_TopUpPlayMoneyHandle;

        /// <summary>
        /// Passed through RatHoling to BuyInHelper, which takes it into account when computing the
        /// buy-in details.
        /// </summary>
        private bool m_bRatHoling;

        private CurrencyConversionService m_currencyService;

        public BuyInContent(RingGameHeader gameHeader, Money inPlay, Money minBuyIn, Money maxBuyIn, bool ratHole, CurrencyCode tableCurrency)
        {                        
            this.InitializeComponent();            

            this.GameHeader = gameHeader;
            this.BalanceInPlay = inPlay;
            this.MinimumBuyIn = minBuyIn;
            this.MaximumBuyIn = maxBuyIn;
            this.m_bRatHoling = ratHole;
            this.TableCurrency = tableCurrency;

            this.m_currencyService = CurrencyConversionService.FromService;

            // The conditional applies to the whole || expression: native mode or a play-money
            // table keeps the table currency, and every other case uses the service's display
            // currency.
            this.InitialDisplayCurrency = m_currencyService.IsNativeMode
                                              || this.TableCurrency == CurrencyCode.XXX ? this.TableCurrency : m_currencyService.DisplayCurrency;
            
            this.ShowCashierButton = false;
            this.ShowOkCancelButton = true;

            // Buy-in stays disabled until the balance arrives and OnCompleteUpdateUserBalance
            // calls SetError again with the helper's verdict.
            this.SetError(new TranslatedText(TranslationId.BUY_IN_LOADING), false);
        }

        public RingGameHeader GameHeader
        {            
            get
            {
                return (RingGameHeader)this.GetValue(GameHeaderProperty);
            }

            set
            {
                this.SetValue(GameHeaderProperty, value);
            }
        }

        public Money MinimumBuyIn
        {            
            get { return (Money)this.GetValue(MinimumBuyInProperty); }
            
            set { this.SetValue(MinimumBuyInProperty, value); }
        }

        public Money MaximumBuyIn
        {            
            get { return (Money)this.GetValue(MaximumBuyInProperty); }
            
            set { this.SetValue(MaximumBuyInProperty, value); }
        }

        public Money Balance
        {            
            get { return (Money)this.GetValue(BalanceProperty); }
            
            set { this.SetValue(BalanceProperty, value); }
        }

        public decimal BuyInAmount
        {            
            get { return (decimal)this.GetValue(BuyInAmountProperty); }
            
            set { SetValue(BuyInAmountProperty, value); }
        }

        public Money BalanceInPlay
        {            
            get { return (Money)this.GetValue(BalanceInPlayProperty); }
            
            set { this.SetValue(BalanceInPlayProperty, value); }
        }

        public CurrencyCode TableCurrency
        {            
            get { return (CurrencyCode)this.GetValue(TableCurrencyProperty); }
            
            set { this.SetValue(TableCurrencyProperty, value); }
        }

        public CurrencyCode InitialDisplayCurrency
        {            
            get { return (CurrencyCode)this.GetValue(InitialDisplayCurrencyProperty); }
            
            set { this.SetValue(InitialDisplayCurrencyProperty, value); }
        }

        public TranslatedText ErrorMessage
        {            
            get { return (TranslatedText)this.GetValue(ErrorMessageProperty); }
            
            set { this.SetValue(ErrorMessageProperty, value); }
        }
        
        /// <summary>
        /// True only when the service is set to display conversions and the table currency actually
        /// needs converting; it reads the service afresh on each get.
        /// </summary>
        public bool ShowConversion
        {
            get
            {
                return CurrencyConversionService.FromService.DisplayConversion && CurrencyConversionService.FromService.ConversionRequired(this.TableCurrency);
            }
        }

        public bool ShowCashierButton
        {            
            get { return (bool)this.GetValue(ShowCashierButtonProperty); }
            
            set { this.SetValue(ShowCashierButtonProperty, value); }
        }

        public bool ShowOkCancelButton
        {            
            get { return (bool)this.GetValue(ShowOkCancelButtonProperty); }
            
            set { this.SetValue(ShowOkCancelButtonProperty, value); }
        }

        public bool RatHoling
        {
            get
            {
                return m_bRatHoling;
            }
        }

        private void BuyInContent_Loaded(object sender, RoutedEventArgs e)
        {
            var currencyConversionService = ServiceLocator.Get<CurrencyConversionService>();
            if (currencyConversionService != null)
            {
                // Hidden rather than Collapsed keeps the panel's layout space, so the dialog does
                // not resize between tables that need conversion and tables that do not.
                this.pnlLocalCurrencyBuyInAmount.Visibility = currencyConversionService.ConversionRequired(this.GameHeader.Currency) ? Visibility.Visible : Visibility.Hidden;
            }
            // Starts the balance refresh chain only once the control is loaded, so the loading
            // control and the named parts are available.
            this.UpdateUserBalance();
        }

        private void UpdateUserBalance()
        {
            // Needed because the delayed retry below and the top-up callback can call back here
            // after the dialog has been closed.
            if (this.IsClosed)
            {                
                return;
            }

            var gameLobby = ServiceLocator.Get<GameLobby>();
            // While the lobby is disconnected, this method reschedules itself every five seconds;
            // it stops only once connected or closed.
            if (!gameLobby.IsConnected)
            {
                // Wait until the connection is restored.
                EventHelper.DelayedRaiseAsync(new UIAction(this.UpdateUserBalance), true, TimeSpan.FromSeconds(5));
                return;
            }

            // The request is for the table's currency; the handle is kept in the field so the
            // completion callback can inspect its outcome.
            this.m_UpdateBalanceHandle = gameLobby.RefreshUserBalance(this.GameHeader.Currency);
            // The loading control stays up until the request's Completed signal fires, covering
            // the same wait that the callback below is queued on.
            this.loadingCtrl.DisplayAndWait(
                this.m_UpdateBalanceHandle.Completed, 
                new TranslatedText(TranslationId.BUY_IN_LOADING_USER_BALANCE));

            // Update this.Balance
            EventHelper.RaiseAsync(
                this.m_UpdateBalanceHandle.Completed, 
                new SendOrPostCallback(this.OnCompleteUpdateUserBalance), 
                this.m_UpdateBalanceHandle);
        }

        /// <summary>
        /// Top-Up Play money is complete.
        /// </summary>
        /// <param name="state">The completed request handle.</param>
        [UISynchronizationRequired]
        private void OnCompleteTopUpPlayMoney(object state)
        {
            // The error text comes from the request object passed in as state, which is the same
            // handle stored in the field.
            if (this.m_TopUpPlayMoneyHandle.IsError)
            {
                string message = ((LobbyRequest)state).LastErrorDetails;
                this.SetError(TranslatedText.FromString(message), false);
                return;
            }

            if (this.m_TopUpPlayMoneyHandle.IsCanceled)
            {
                this.SetError(new TranslatedText(TranslationId.BUY_IN_CANCELLED), false);
                return;
            }

            // Confirms the top-up to the user, then refreshes the balance. If the refreshed
            // balance is still under PLAY_MONEY_MIN, the completion logic requests another top-up.
            this.View.GetService<IDialogServices>().ShowMessage(TranslationId.BUY_IN_PLAY_MONEY_TOP_UP);

            // Refresh user balance.
            this.UpdateUserBalance();
        }

        /// <summary>
        /// User update has completed.
        /// </summary>
        /// <param name="state">The completed request handle.</param>
        [UISynchronizationRequired]
        private void OnCompleteUpdateUserBalance(object state)
        {
            // Error?
            if (this.m_UpdateBalanceHandle.IsError)
            {
                // An error or cancel leaves buy-in disabled, and the rest of the method, including
                // the limit updates, is skipped.
                this.SetError(ErrorFormatUtil.FormatMessage(this.m_UpdateBalanceHandle), false);
                return;
            }
            
            // Canceled ?
            if (this.m_UpdateBalanceHandle.IsCanceled)
            {
                this.SetError(new TranslatedText(TranslationId.BUY_IN_CANCELLED), false);
                return;
            }

            var gameLobby = ServiceLocator.Get<GameLobby>();
            var converter = BaseTORRILORService<CurrencyConversionService>.FromService;

            // Play wallet ?
            if (this.GameHeader.Currency == CurrencyCode.XXX)
            {
                // On play-money tables the balance stays in that currency, so no conversion is
                // applied.
                this.Balance = gameLobby.User.Balance(CurrencyCode.XXX);

                // Top up the play money when the balance is too low.
                if (this.Balance.Amount < PLAY_MONEY_MIN)
                {
                    this.m_TopUpPlayMoneyHandle = gameLobby.TopUpUserPlayMoney();
                    EventHelper.RaiseAsync(
                        this.m_TopUpPlayMoneyHandle.Completed,
                        new SendOrPostCallback(this.OnCompleteTopUpPlayMoney),
                        this.m_TopUpPlayMoneyHandle);
                    // Returning here leaves buy-in disabled; the rest of this method runs again
                    // only after the top-up completes and the balance is refreshed.
                    return;
                }
            }
            else
            {
                if (converter.IsNativeMode)
                {
                    // In native mode the balance is kept in the service's base currency,
                    // unconverted.
                    this.Balance = gameLobby.User.Balance(converter.BaseCurrency);
                }
                else
                {
                    // Otherwise the base-currency balance is converted into the display currency,
                    // so Balance can be in a different currency from the table limits.
                    this.Balance = converter.Convert(
                                                 gameLobby.User.Balance(converter.BaseCurrency).Currency, 
                                                 converter.DisplayCurrency, 
                                                 gameLobby.User.Balance(converter.BaseCurrency).Amount);
                }   
            }
            
            // The helper decides the suggested amount, the effective limits, the message and
            // whether buy-in is allowed, from the balance, the chips already in play and the
            // rathole flag.
            BuyInDetails details = BuyInHelper
                .GetBuyInDetails(
                    this.GameHeader, 
                    this.Balance, 
                    this.BalanceInPlay,
                    this.RatHoling, 
                    this.MinimumBuyIn, 
                    this.MaximumBuyIn);

            this.SetError(details.ErrorMessage, details.AllowBuyIn);

            // The helper's suggestion is in the table currency; it is converted only when the text
            // box shows a different currency.
            if (this.InitialDisplayCurrency != this.TableCurrency)
            {
                this.BuyInAmount = m_currencyService.Convert(this.TableCurrency, this.InitialDisplayCurrency, details.BuyInAmount).Amount;
            }
            else
            {
                this.BuyInAmount = details.BuyInAmount;
            }

            // The helper's limit amounts replace the originals but keep their original currency.
            this.MinimumBuyIn = new Money(MinimumBuyIn.Currency, details.MinimumBuyInAmount);
            this.MaximumBuyIn = new Money(MaximumBuyIn.Currency, details.MaximumBuyInAmount);

            // When the balance exceeds the table maximum, "all my amount" can only mean the
            // maximum, so the label shows that instead of the balance.
            if (this.Balance > this.MaximumBuyIn)
            {
                this.AllMyAmountRadioButton.Content = new TranslatedText(
                    TranslationId.BUY_IN_ALL_MY_AMOUNT,
                    FormatUtil.FormatCurrency(this.MaximumBuyIn, CurrencyFormat.ForceNative)).ToString();
            }
            else
            {
                TranslationId text;

                // If the user's balance is the play money display "All your money in play".
                if (this.GameHeader.Currency == CurrencyCode.XXX)
                {
                    text = TranslationId.BUY_IN_ALL_MY_AMOUNT_PLAY;
                }
                else
                {
                    text = TranslationId.BUY_IN_ALL_MY_AMOUNT_REAL;
                }

                this.AllMyAmountRadioButton.Content = new TranslatedText(
                    text,
                    FormatUtil.FormatCurrency(this.Balance, CurrencyFormat.ForceNative)).ToString();                
            }

            // This overrides the SetError call made above: an under-minimum balance always ends
            // with buy-in disabled and an insufficient-funds message naming the minimum.
            if (this.Balance < this.MinimumBuyIn)
            {
                // The cashier button only appears when the site does not have REMOVEDEPOSIT as a
                // feature.
                this.ShowCashierButton = !gameLobby.IsFeatureSupportedForSite(FeatureCode.REMOVEDEPOSIT);
                // Hiding OK and Cancel leaves the cashier button, when shown, as the way forward.
                this.ShowOkCancelButton = false;

                this.SetError(
                    new TranslatedText(
                        TranslationId.BUY_IN_INSUFFICIENT_FUNDS_D0,
                        FormatUtil.FormatCurrency(this.MinimumBuyIn, CurrencyFormat.ForceNative)),
                    false);
            }
            else
            {
                this.ShowCashierButton = false;
                this.ShowOkCancelButton = true;
            }
        }

        /// <summary>
        /// Validate whatever can be validated.
        /// </summary>
        /// <returns>True if validation passed otherwise false.</returns>
        private bool ValidateInput()
        {
            // An empty box counts as zero, which then fails the minimum check below whenever the
            // minimum is above zero.
            if (textBuyInAmount.Text == string.Empty)
            {
                this.BuyInAmount = decimal.Zero;
            }

            // Both sides go through ConvertToCompare from their own currencies, so a
            // display-currency amount can be checked against table-currency limits.
            if (this.m_currencyService.ConvertToCompare(this.InitialDisplayCurrency, this.BuyInAmount) > 
                    this.m_currencyService.ConvertToCompare(this.TableCurrency, this.MaximumBuyIn.Amount))
            {
                // Passing true keeps OK and the radio buttons enabled, so the user can correct the
                // amount and retry.
                this.SetError(new TranslatedText(TranslationId.BUY_IN_MAX_AMOUNT), true);
                return false;
            }

            if (this.m_currencyService.ConvertToCompare(this.InitialDisplayCurrency, this.BuyInAmount) < 
                this.m_currencyService.ConvertToCompare(this.TableCurrency, this.MinimumBuyIn.Amount))
            {
                this.SetError(new TranslatedText(TranslationId.BUY_IN_MIN_AMOUNT), true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passing false disables OK and both amount choices, so no buy-in can be confirmed while
        /// the message stands.
        /// </summary>
        private void SetError(TranslatedText message, bool allowBuyIn)
        {
            this.ErrorMessage = message;

            this.OKButton.IsEnabled = allowBuyIn;
            this.BuyInAmountRadioButton.IsEnabled = allowBuyIn;
            this.AllMyAmountRadioButton.IsEnabled = allowBuyIn;
        }

        #region UI Events

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // An invalid amount keeps the dialog open with the error set by ValidateInput.
            if (this.ValidateInput())
            {
                this.Close(PDialogResult.OK);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close(PDialogResult.Cancel);
        }

        private void CashierButton_Click(object sender, RoutedEventArgs e)
        {
            //
            // Close this dialog and then ask to display the deposit dialog
            // outside of a dialog to avoid the DialogService to warn us that
            // a dialog is open; the dialog's window handles the command.
            //
            PokerApplicationCommands.DisplayCashierDeposit.Execute(null, View as IInputElement);
            this.Close(PDialogResult.Cancel);
        }

        private void BuyInAmountRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.textBuyInAmount != null)
            {
                // Checking the amount option moves focus to the text box; the null check covers
                // the event firing before the box exists during initialisation.
                this.textBuyInAmount.Focus();
            }
        }

        private void AllMyAmountRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if(this.InitialDisplayCurrency != this.TableCurrency)
            {
                // The smaller of the table maximum and the balance is taken after both are
                // converted with ConvertToCompare. The result is then converted from that common
                // currency into the display currency to fill the text box.
                this.BuyInAmount = this.m_currencyService.Convert(this.m_currencyService.FallbackCurrency, this.InitialDisplayCurrency, 
                    Math.Min(
                        this.m_currencyService.ConvertToCompare(this.TableCurrency, this.MaximumBuyIn.Amount), 
                        this.m_currencyService.ConvertToCompare(this.Balance.Currency, this.Balance.Amount))).Amount;
            }
            else
            {
                // Same currency, so no conversion is needed: for example, a maximum of 200 and a
                // balance of 150 give 150, and a balance of 500 gives 200.
                this.BuyInAmount = Math.Min(this.MaximumBuyIn.Amount, this.Balance.Amount);
            }
        }

        private void txtBuyInAmount_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box selects its radio button; together with the Checked handler above,
            // this keeps the two in step.
            this.BuyInAmountRadioButton.IsChecked = true;
        }

        private void TextBuyInAmount_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.txtBuyInConversion != null)
            {
                // Shows the typed amount converted into the table currency with its code, using
                // the same conversion as GetBuyInAmountInNative, so the label matches the amount
                // returned.
                this.txtBuyInConversion.Text = FormatUtil.FormatCurrency(this.TableCurrency, this.m_currencyService.Convert(this.InitialDisplayCurrency, this.TableCurrency, this.BuyInAmount).Amount, CurrencyFormat.ForceNativeWithCode);
            }
        }

        internal decimal GetBuyInAmountInNative()
        {
            // Converts the display-currency amount into the table currency; when the two
            // currencies are the same, the Convert call still wraps it.
            return this.m_currencyService.Convert(this.InitialDisplayCurrency, this.TableCurrency, this.BuyInAmount).Amount;
        }

        private void TextBuyInAmount_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Selecting all on focus lets a new amount replace the old one without manual
            // deletion.
            this.textBuyInAmount.SelectAll();
        }

        private void TextBuyInAmount_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.textBuyInAmount.IsKeyboardFocusWithin)
            {
                this.textBuyInAmount.Focus();
                // Marking the first click as handled stops it from placing the caret, which would
                // undo the SelectAll done when focus arrives.
                e.Handled = true;
            }
        }


        #endregion
    }
}
