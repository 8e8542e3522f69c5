/*
 * Hosts the dialog content for entering a tournament, re-entering it, rebuying or taking an
 * add-on, and decides which of these the player can afford. The constructor either registers a
 * public points tournament at once and closes, or sets up the mode, title and button text. When
 * the control is loaded, UpdateAllBalances clears every eligibility flag, picks the entry, rebuy
 * or add-on terms for the mode, and sends one lobby refresh request chosen by the entry type. Each
 * request's Completed handle is raised asynchronously to a matching handler, which reads the
 * handle stored in a field and sets the CanUserBuyIn flags and ErrorMessage. Gold-card entries can
 * add a price lookup, a purchase confirmation and a bounded re-poll of the card collection, all
 * sharing m_Proposition. ConfirmButton_Click registers with the lobby only for buy-in and allowed
 * re-entry.
 */
namespace PokerClient.UI.Dialogs.Content {
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Threading;
    using TORRILOR.Util;
    using TORRILOR.Lobby;
    using TORRILOR.View;
    using TORRILOR.Localization;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Game.Poker;
    using TORRILOR.Model;
    using TORRILOR.Game.Common;
    using TORRILOR.Util.Collections;
    using TORRILOR.Service;
    using CommonUI.Dialogs.Content;
    using CommonUI.Util;

    /// <summary>
    /// Interaction logic for TournamentBuyInContent
    /// </summary>
    public partial class TournamentBuyInContent {
        /// <summary>
        /// Largest number of times the gold-card collection is polled again after a confirmed
        /// purchase while the cards still do not show up.
        /// </summary>
        private const int GOLDCARD_REFRESH_COUNT_MAX = 10;
        /// <summary>
        /// Milliseconds slept before each such poll, so at most 10 × 500 = 5000 ms are spent
        /// sleeping before the polling gives up.
        /// </summary>
        private const int GOLDCARD_REFRESH_WAIT = 500;
        
        public static readonly DependencyProperty BuyInModeProperty = DependencyProperty.Register("BuyInMode", typeof(TournamentBuyInMode), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(TranslatedText), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty PlayerBalanceProperty = DependencyProperty.Register("PlayerBalance", typeof(Money), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty PlayerGoldChipBalanceProperty = DependencyProperty.Register("PlayerGoldChipBalance", typeof(int), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty GoldChipsBuyinProperty = DependencyProperty.Register("GoldChipsBuyin", typeof(bool), typeof(TournamentBuyInContent));
        /// <summary>
        /// The metadata sets no change callback, so replacing the collection only updates bindings.
        /// </summary>
        public static readonly DependencyProperty PlayerGoldCardCollectionProperty = DependencyProperty.Register("PlayerGoldCardCollection", typeof(BindableList<GoldCard>), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty PlayerGoldCardsRequiredProperty = DependencyProperty.Register("PlayerGoldCardsRequired", typeof(int), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// The default TranslatedText given in the metadata is a single instance shared by every
        /// control that has not set its own value.
        /// </summary>
        public static readonly DependencyProperty BuyGoldCardButtonContentProperty = DependencyProperty.Register("BuyGoldCardButtonContent", typeof(TranslatedText), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata(new TranslatedText()));
        public static readonly DependencyProperty BuyGoldCardButtonLabelProperty = DependencyProperty.Register("BuyGoldCardButtonLabel", typeof(TranslatedText), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata(new TranslatedText()));
        public static readonly DependencyProperty TournamentDetailsProperty = DependencyProperty.Register("TournamentDetails", typeof(TournamentHeader), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty TournamentEntryProperty = DependencyProperty.Register("TournamentEntry", typeof(TournamentEntryBase), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty TournamentPasswordProperty = DependencyProperty.Register("TournamentPassword", typeof(string), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty RedeemGoldCardStringProperty = DependencyProperty.Register("RedeemGoldCardString", typeof(string), typeof(TournamentBuyInContent));
        /// <summary>
        /// Changing the chosen gold-card quantity runs OnUserChosenGoldCardQuantityChanged, which
        /// decides whether a single or double buy-in can be paid with the chosen cards.
        /// </summary>
        public static readonly DependencyProperty UserChosenGoldCardQuantityProperty = DependencyProperty.Register("UserChosenGoldCardQuantity", typeof(int), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata(0, OnUserChosenGoldCardQuantityChanged));
        public static readonly DependencyProperty CanUserBuyInGoldCardProperty = DependencyProperty.Register("CanUserBuyInGoldCard", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty CanUserBuyGoldCardsProperty = DependencyProperty.Register("CanUserBuyGoldCards", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty CanUserBuyInTicketProperty = DependencyProperty.Register("CanUserBuyInTicket", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty CanUserBuyInSingleProperty = DependencyProperty.Register("CanUserBuyInSingle", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty CanUserBuyInDoubleProperty = DependencyProperty.Register("CanUserBuyInDouble", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty AllowDoubleRebuyProperty = DependencyProperty.Register("AllowDoubleRebuy", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty AddonProperty = DependencyProperty.Register("Addon", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty BuyInProperty = DependencyProperty.Register("BuyIn", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty DoubleRebuyProperty = DependencyProperty.Register("DoubleRebuy", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty SingleRebuyProperty = DependencyProperty.Register("SingleRebuy", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty MultiRebuyProperty = DependencyProperty.Register("MultiRebuy", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty RebuyMultipleProperty = DependencyProperty.Register("RebuyMultiple", typeof(int), typeof(TournamentBuyInContent));
        /// <summary>
        /// Changing the rebuy chip amount recomputes RebuyMultiple through
        /// OnRebuyMultipleChipsChanged.
        /// </summary>
        public static readonly DependencyProperty RebuyMultipleChipsProperty = DependencyProperty.Register("RebuyMultipleChips", typeof(int), typeof(TournamentBuyInContent), new FrameworkPropertyMetadata(0, OnRebuyMultipleChipsChanged));

        /// <summary>
        /// Defaults to an empty string, so an error display bound to it starts blank rather than
        /// null.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(TournamentBuyInContent), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ShowCashierButtonProperty = DependencyProperty.Register("ShowCashierButton", typeof(bool), typeof(TournamentBuyInContent));
        public static readonly DependencyProperty RegisterButtonProperty = DependencyProperty.Register("RegisterButton", typeof(TranslatedText), typeof(TournamentBuyInContent));

        /// <summary>
        /// Stays false unless the constructor's state check sets it; nothing else in this class
        /// writes it.
        /// </summary>
        public static readonly DependencyProperty IsBuyInOrReEntryProperty = DependencyProperty.Register(
            "IsBuyInOrReEntry",
            typeof(bool),
            typeof(TournamentBuyInContent),
            new PropertyMetadata(false));

        /// <summary>
        /// Gold-card purchase offer that the price lookup, the Buy Now button and the confirmation
        /// handler share; UpdateAllBalances resets it to null.
        /// </summary>
        private GoldExchangeProposition m_Proposition;
        /// <summary>
        /// Set once a purchase is confirmed, so OnUpdateGoldCard treats a remaining shortage as a
        /// server that has not caught up yet and polls again instead of offering another purchase.
        /// </summary>
        private bool m_GoldCardPurchaseComplete;
        /// <summary>
        /// Counts the polls made after a purchase; it is reset to zero only when the limit is
        /// reached.
        /// </summary>
        private int m_GoldCardRefreshCount;

        /// <summary>
        /// Each handler reads its own handle from these fields rather than from the state argument,
        /// so starting a new request of the same kind replaces the handle that the next handler
        /// will see.
        /// </summary>
        private LobbyRequestHandle m_ConfirmGoldExchangeHandle;
        private LobbyRequestHandle m_GetGoldCardPriceHandle;
        private LobbyRequestHandle m_UpdateGoldCardHandle;
        private LobbyRequestHandle m_UpdateBalanceHandle;
        private LobbyRequestHandle m_UpdateGoldChipsBalanceHandle;
        private LobbyRequestHandle m_UpdateTicketHandle;
        
        /// <summary>
        /// details may be null only on the initialization path, because the immediate-registration
        /// branch requires a non-null details.
        /// </summary>
        public TournamentBuyInContent(TournamentHeader details, TournamentBuyInMode mode) {
            // The guard is the negation of "public points tournament in BuyIn mode". That case
            // needs no dialog, so it goes to the else branch, and every other case, as well as the
            // designer, builds the UI.
            if (DesignMode.IsDesignMode ||
                (details != null &&
                details.Entry.EntryType == EntryType.Points &&
                details.IsPrivate == false &&
                mode == TournamentBuyInMode.BuyIn) == false)
            {
                // Assigned before InitializeComponent, so bindings created while loading the
                // markup already find the tournament.
                TournamentDetails = details;
                InitializeComponent();

                if (DesignMode.IsDesignMode == false) {
                    BuyInMode = mode;

                    // A double rebuy is offered only when the dialog was opened in RebuyDouble
                    // mode; the affordability handlers combine this flag with the balance check.
                    AllowDoubleRebuy = (mode == TournamentBuyInMode.RebuyDouble);

                    // Neither rebuy option is chosen at the start; the checkbox handlers at the
                    // end of the class set exactly one of them.
                    SingleRebuy = false;
                    DoubleRebuy = false;

                    ShowCashierButton = false;

                    // Default label of the confirm button; ReEntry mode replaces it with the
                    // re-enter text.
                    RegisterButton = new TranslatedText(TranslationId.CompleteBuyIn);
                    
                    // BuyIn always qualifies. ReEntry qualifies only when the tournament is not
                    // cancelled, timed out, completed or past its final table. In the LateReg
                    // state it also needs IsLateRegistration to be true.
                    if (BuyInMode == TournamentBuyInMode.BuyIn
                        || (BuyInMode == TournamentBuyInMode.ReEntry 
                            && TournamentDetails.State != TournamentState.Cancelled 
                            && TournamentDetails.State != TournamentState.FinalTableComplete 
                            && TournamentDetails.State != TournamentState.Completed 
                            && TournamentDetails.State != TournamentState.TimedOut 
                            && (TournamentDetails.State != TournamentState.LateReg 
                                || TournamentDetails.IsLateRegistration
                                || (TournamentDetails.State == TournamentState.LateReg 
                                    && TournamentDetails.IsLateRegistration
                                    && TournamentDetails.IsLateRegistrationActive)))) {
                        IsBuyInOrReEntry = true;
                    }

                    // Binds the dialog title to a translation chosen by mode, so the title follows
                    // the active language instead of being fixed text.
                    switch (BuyInMode) {
                        case Dialogs.Content.TournamentBuyInMode.Addon:
                            SetBinding(DialogContentBase.TitleProperty, CommonUI.Markup.TranslationBindingExtension.CreateBinding(TranslationId.Addon, this));
                            break;
                        case Dialogs.Content.TournamentBuyInMode.RebuySingle:
                        case Dialogs.Content.TournamentBuyInMode.RebuyDouble:
                        case Dialogs.Content.TournamentBuyInMode.RebuyMultiple:
                            SetBinding(DialogContentBase.TitleProperty, CommonUI.Markup.TranslationBindingExtension.CreateBinding(TranslationId.Rebuy, this));
                            break;
                        case Dialogs.Content.TournamentBuyInMode.ReEntry:
                            SetBinding(DialogContentBase.TitleProperty, CommonUI.Markup.TranslationBindingExtension.CreateBinding(TranslationId.ReEnterTournament, this));

                            RegisterButton = new TranslatedText(TranslationId.Reenter);
                            break;
                        case Dialogs.Content.TournamentBuyInMode.BuyIn:
                        default:
                            SetBinding(DialogContentBase.TitleProperty, CommonUI.Markup.TranslationBindingExtension.CreateBinding(TranslationId.BuyInForATournament, this));

                            if (TournamentDetails != null &&
                                TournamentDetails.Entry != null &&
                                TournamentDetails.Entry.EntryType == EntryType.GOLDCARDS) {
                                // Gold-card entries get a taller minimum size, which applies to
                                // BuyIn and to any mode that falls into the default case.
                                MinHeight = 500.0;
                            }
                            break;
                    }
                }
            }
            else {
                // Registers with no password and with the ticket flag false, then closes with OK
                // before any UI is built.
                Lobby.Register(details, string.Empty, false);
                Close(PDialogResult.OK);
            }
        }

        /// <summary>
        /// Looks up the lobby from the service locator on every access rather than caching it; the
        /// assert only flags a missing service in debug builds.
        /// </summary>
        private GameLobby Lobby {
            get {
                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                DebugUtil.AssertNotNull(lobby);

                return lobby;
            }
        }

        public bool AllowDoubleRebuy {
            get { return (bool)GetValue(AllowDoubleRebuyProperty); }
            set { SetValue(AllowDoubleRebuyProperty, value); }
        }

        public bool Addon {
            get { return (bool)GetValue(AddonProperty); }
            set { SetValue(AddonProperty, value); }
        }

        public bool BuyIn {
            get { return (bool)GetValue(BuyInProperty); }
            set { SetValue(BuyInProperty, value); }
        }

        public bool SingleRebuy {
            get { return (bool)GetValue(SingleRebuyProperty); }
            set { SetValue(SingleRebuyProperty, value); }
        }

        public bool DoubleRebuy {
            get { return (bool)GetValue(DoubleRebuyProperty); }
            set { SetValue(DoubleRebuyProperty, value); }
        }

        public bool MultiRebuy {
            get { return (bool)GetValue(MultiRebuyProperty); }
            set { SetValue(MultiRebuyProperty, value); }
        }

        public int RebuyMultipleChips {
            get { return (int)GetValue(RebuyMultipleChipsProperty); }
            set { SetValue(RebuyMultipleChipsProperty, value); }
        }

        /// <summary>
        /// Only OnRebuyMultipleChipsChanged sets this; outside code can read it but cannot write
        /// it.
        /// </summary>
        public int RebuyMultiple {
            get { return (int)GetValue(RebuyMultipleProperty); }
            private set { SetValue(RebuyMultipleProperty, value); }
        }

        /// <summary>
        /// Computes how many rebuys the chip amount represents. With a rebuy entry whose
        /// RebuyMaxAmount is 5000, 15000 chips give 3 and 12000 give 2, because integer division
        /// truncates. Without a rebuy entry the divisor is 1. The callback runs only when the chip
        /// value actually changes, so assigning the same amount again leaves RebuyMultiple as it
        /// was.
        /// </summary>
        private static void OnRebuyMultipleChipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TournamentBuyInContent content = d as TournamentBuyInContent;
            DebugUtil.AssertNotNull(content);

            content.RebuyMultiple = content.RebuyMultipleChips / (content.TournamentEntry is TournamentRebuy ? ((TournamentRebuy)content.TournamentEntry).RebuyMaxAmount : 1);
        }

        public Money PlayerBalance {
            get { return (Money)GetValue(PlayerBalanceProperty); }
            set { SetValue(PlayerBalanceProperty, value); }
        }

        public int PlayerGoldChipBalance {
            get { return (int)GetValue(PlayerGoldChipBalanceProperty); }
            set { SetValue(PlayerGoldChipBalanceProperty, value); }
        }

        public bool GoldChipsBuyin {
            get { return (bool)GetValue(GoldChipsBuyinProperty); }
            set { SetValue(GoldChipsBuyinProperty, value); }
        }

        /// <summary>
        /// Written once by the constructor; UpdateAllBalances and the confirm button both branch on
        /// it.
        /// </summary>
        public TournamentBuyInMode BuyInMode {
            get { return (TournamentBuyInMode)GetValue(BuyInModeProperty); }
            private set { SetValue(BuyInModeProperty, value); }
        }

        public bool CanUserBuyInGoldCard {
            get { return (bool)GetValue(CanUserBuyInGoldCardProperty); }
            set { SetValue(CanUserBuyInGoldCardProperty, value); }
        }

        public bool CanUserBuyGoldCards {
            get { return (bool)GetValue(CanUserBuyGoldCardsProperty); }
            set { SetValue(CanUserBuyGoldCardsProperty, value); }
        }

        public bool CanUserBuyInTicket {
            get { return (bool)GetValue(CanUserBuyInTicketProperty); }
            set { SetValue(CanUserBuyInTicketProperty, value); }
        }

        public bool CanUserBuyInSingle {
            get { return (bool)GetValue(CanUserBuyInSingleProperty); }
            set { SetValue(CanUserBuyInSingleProperty, value); }
        }

        public bool CanUserBuyInDouble {
            get { return (bool) GetValue(CanUserBuyInDoubleProperty); }
            set { SetValue(CanUserBuyInDoubleProperty, value); }
        }

        public TranslatedText Caption {
            get { return (TranslatedText)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public BindableList<GoldCard> PlayerGoldCardCollection {
            get { return (BindableList<GoldCard>)GetValue(PlayerGoldCardCollectionProperty); }
            set { SetValue(PlayerGoldCardCollectionProperty, value); }
        }

        public int PlayerGoldCardsRequired {
            get { return (int)GetValue(PlayerGoldCardsRequiredProperty); }
            set { SetValue(PlayerGoldCardsRequiredProperty, value); }
        }

        public TranslatedText BuyGoldCardButtonContent {
            get { return (TranslatedText)GetValue(BuyGoldCardButtonContentProperty); }
            set { SetValue(BuyGoldCardButtonContentProperty, value); }
        }

        public TranslatedText BuyGoldCardButtonLabel {
            get { return (TranslatedText)GetValue(BuyGoldCardButtonLabelProperty); }
            set { SetValue(BuyGoldCardButtonLabelProperty, value); }
        }

        public string RedeemGoldCardString {
            get { return (string)GetValue(RedeemGoldCardStringProperty); }
            set { SetValue(RedeemGoldCardStringProperty, value); }
        }

        public TournamentHeader TournamentDetails {
            get { return (TournamentHeader)GetValue(TournamentDetailsProperty); }
            set { SetValue(TournamentDetailsProperty, value); }
        }

        public TournamentEntryBase TournamentEntry {
            get { return (TournamentEntryBase)GetValue(TournamentEntryProperty); }
            set { SetValue(TournamentEntryProperty, value); }
        }

        public string TournamentPassword {
            get { return (string)GetValue(TournamentPasswordProperty); }
            set { SetValue(TournamentPasswordProperty, value); }
        }

        /// <summary>
        /// Set from the bound UI; every change re-evaluates single and double eligibility against
        /// the cards the player has chosen.
        /// </summary>
        public int UserChosenGoldCardQuantity {
            get { return (int)GetValue(UserChosenGoldCardQuantityProperty); }
            set { SetValue(UserChosenGoldCardQuantityProperty, value); }
        }

        public string ErrorMessage {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        public bool ShowCashierButton {
            get { return (bool)GetValue(ShowCashierButtonProperty); }
            set { SetValue(ShowCashierButtonProperty, value); }
        }

        public TranslatedText RegisterButton {
            get { return (TranslatedText)GetValue(RegisterButtonProperty); }
            set { SetValue(RegisterButtonProperty, value); }
        }

        public bool IsBuyInOrReEntry
        {
            get { return (bool)GetValue(IsBuyInOrReEntryProperty); }
            set { SetValue(IsBuyInOrReEntryProperty, value); }
        }

        /// <summary>
        /// Builds a collection from the gold-card series chosen in the redeem control and compares
        /// it with the cards the entry requires. Single buy-in is allowed when MatchUsed returns
        /// the required count. Double is allowed only when double rebuy is enabled and the second
        /// MatchUsed call returns twice that count. For example, if 3 cards are required, single
        /// needs 3 and double needs 6.
        /// </summary>
        private static void OnUserChosenGoldCardQuantityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            TournamentBuyInContent content = d as TournamentBuyInContent;
            DebugUtil.AssertNotNull(content);

            // Skips the work when the callback fires with an unchanged value.
            if (content != null && (int)e.NewValue != (int)e.OldValue) {
                GoldCardCollection cards = new GoldCardCollection(content.ucRedeemGoldCard.ChosenGoldCardSeries);

                int index = cards.MatchUsed(content.TournamentEntry.GoldCardCollection, false);

                content.CanUserBuyInSingle = (content.TournamentEntry.GoldCardCollection.Count == index);

                if ((bool)d.GetValue(AllowDoubleRebuyProperty)) {
                    index = cards.MatchUsed(content.TournamentEntry.GoldCardCollection, true);

                    content.CanUserBuyInDouble = (content.TournamentEntry.GoldCardCollection.Count * 2) == index;
                }
                else {
                    // Clears double eligibility when double rebuy is not allowed, so an earlier
                    // true value cannot remain.
                    content.CanUserBuyInDouble = false;
                }
            }
        }

        /// <summary>
        /// Requires m_Proposition to hold the offer set by the price lookup. Declining the purchase
        /// dialog runs UpdateAllBalances, which clears the offer and every eligibility flag before
        /// checking again.
        /// </summary>
        private void BuyNowButton_Click(object sender, RoutedEventArgs e) {
            BuyGoldCardsContent content = new BuyGoldCardsContent(m_Proposition.GoldCard, TournamentEntry.Currency, m_Proposition.Price);

            if (this.GetParentDialogService().ShowDialog(content, PDialogModalMode.System).DialogContentResult == PDialogResult.OK) {
                // The loading control stays up until the confirmation completes, and
                // OnConfirmGoldExchangeCompleted then handles the result.
                m_ConfirmGoldExchangeHandle = Lobby.PostGoldExchangeBuyProposition(m_Proposition);

                ucLoadingCtrl.DisplayAndWait(m_ConfirmGoldExchangeHandle.Completed, TranslatedText.Empty);

                EventHelper.RaiseAsync(m_ConfirmGoldExchangeHandle.Completed, new SendOrPostCallback(OnConfirmGoldExchangeCompleted), m_ConfirmGoldExchangeHandle);
            }
            else {
                UpdateAllBalances();
            }
        }

        /// <summary>
        /// Only buy-in, and re-entry when the tournament allows it, call Register here; rebuy,
        /// add-on and refused re-entry modes just close with OK.
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e) {
            if ((BuyInMode == TournamentBuyInMode.BuyIn)
                || (BuyInMode == TournamentBuyInMode.ReEntry && TournamentDetails.IsReEntryAllowed)) {
                // Chosen gold cards are copied onto the entry only when the redeem control
                // produced a string; the cast assumes the header's Entry is a TournamentEntry.
                if (string.IsNullOrEmpty(RedeemGoldCardString) == false) {
                    ((TournamentEntry)TournamentDetails.Entry).UserChosenGoldCardsForEntry = RedeemGoldCardString;
                }

                // CanUserBuyInTicket, set by OnUpdateTickets when a valid ticket exists, tells the
                // lobby to register with the ticket.
                Lobby.Register(TournamentDetails, TournamentPassword, CanUserBuyInTicket);
            }

            Close(PDialogResult.OK);
        }

        /// <summary>
        /// Starts the cashier deposit command with the hosting view as target, then closes this
        /// dialog as cancelled.
        /// </summary>
        private void CashierButton_Click(object sender, RoutedEventArgs e) {
            PokerApplicationCommands.DisplayCashierDeposit.Execute(null, View as IInputElement);
            
            Close(PDialogResult.Cancel);
        }

        /// <summary>
        /// Shorthand that shows the message and always hides the cashier button;
        /// SetError(string.Empty) clears the error.
        /// </summary>
        private void SetError(string text) {
            SetError(text, false);
        }

        private void SetError(string text, bool showCashier) {
            ErrorMessage = text;
            ShowCashierButton = showCashier;
        }
        
        /// <summary>
        /// ** NOTE ** Completed events of GameLobby Request Handles are called on a non-UI thread!!!!
        /// GameLobby internal thread
        /// </summary>
        /// <param name="state"></param>
        [UISynchronizationRequired]
        private void OnConfirmGoldExchangeCompleted(object state) {
            // A transport error or cancellation is reported as it is. Otherwise the stored offer
            // is fetched again by tournament and card to read its result code, and it returns
            // without a message if either the old or the refreshed offer is null.
            if (m_ConfirmGoldExchangeHandle.IsError) {
                SetError(m_ConfirmGoldExchangeHandle.LastErrorDetails);
            }
            else if (m_ConfirmGoldExchangeHandle.IsCanceled) {
                SetError("Process Cancelled");
            }
            else {
                if (m_Proposition == null) {
                    return;
                }

                m_Proposition = Lobby.GoldExchange.GetPropostion(m_Proposition.TournamentId, m_Proposition.GoldCard);

                if (m_Proposition == null) {
                    return;
                }

                // Success clears the error, marks the purchase complete and refreshes everything,
                // which leads OnUpdateGoldCard into its polling loop until the new cards appear.
                if (m_Proposition.ErrorCode == LobbyGoldExchangeErrorCode.None) {
                    SetError(string.Empty);
                    m_GoldCardPurchaseComplete = true;
                    UpdateAllBalances();
                }
                else if (m_Proposition.ErrorCode == LobbyGoldExchangeErrorCode.ExceedsGoldCardLimit) {
                    // Only the limit-exceeded result also shows the cashier button.
                    SetError(new TranslatedText(TranslationId.LimitExceededPurchase).ToString(), true);
                }
                else if (m_Proposition.ErrorCode == LobbyGoldExchangeErrorCode.InsufficientFunds) {
                    SetError(new TranslatedText(TranslationId.InsufficentAmountPurchase).ToString());
                }
                else {
                    SetError(new TranslatedText(TranslationId.CannotCompleteTransactionPurchase).ToString());
                }
            }
        }

        /// <summary>
        /// ** NOTE ** Completed events of GameLobby Request Handles are called on a non-UI thread!!!!
        /// GameLobby internal thread
        /// </summary>
        /// <param name="state"></param>
        [UISynchronizationRequired]
        private void OnGetGoldCardPriceCompleted(object state) {
            // On a transport error the whole block is skipped and only the last line runs. Because
            // OnUpdateGoldCard cleared CanUserBuyGoldCards before the request, the gold-card
            // buy-in flag then becomes true unless an earlier lookup had enabled purchasing.
            if (m_GetGoldCardPriceHandle.IsError == false) {
                if (m_GetGoldCardPriceHandle.IsCanceled) {
                    SetError("Process Cancelled");
                }
                else {
                    // These early returns also skip the final assignment, so CanUserBuyInGoldCard
                    // keeps its previous value.
                    if (m_Proposition == null) {
                        return;
                    }

                    m_Proposition = Lobby.GoldExchange.GetPropostion(m_Proposition.TournamentId, m_Proposition.GoldCard);

                    if (m_Proposition == null) {
                        return;
                    }

                    if (m_Proposition.ErrorCode == LobbyGoldExchangeErrorCode.None) {
                        // The button label shows the price in the tournament currency, and the
                        // content shows how many cards the offer covers.
                        BuyGoldCardButtonLabel = new TranslatedText(TranslationId.LabelTextForBuyButtonForGoldCardPurchases, new object[] { new Money(TournamentDetails.Currency, m_Proposition.Price) });
                        BuyGoldCardButtonContent = new TranslatedText(TranslationId.ContentTextForBuyButtonForGoldCardPurchases, new object[] { m_Proposition.GoldCard.Quantity });

                        CanUserBuyGoldCards = true;
                    }
                }
            }

            // Buying cards and entering with gold cards are offered as alternatives: exactly one
            // of the two flags ends up true.
            CanUserBuyInGoldCard = (CanUserBuyGoldCards == false);
        }

        /// <summary>
        /// ** NOTE ** Completed events of GameLobby Request Handles are called on a non-UI thread!!!!
        /// GameLobby internal thread
        /// </summary>
        /// <param name="state"></param>
        [UISynchronizationRequired]
        private void OnUpdateGoldCard(object state) {
            // Leaves every flag as UpdateAllBalances set it when there is no lobby or user.
            if ((Lobby == null) || (Lobby.User == null)) {
                return;
            }

            if (m_UpdateGoldCardHandle.IsError) {
                SetError(m_UpdateGoldCardHandle.LastErrorDetails);
            }
            else if (m_UpdateGoldCardHandle.IsCanceled) {
                SetError("Process Cancelled");
            }
            else {
                // Takes the refreshed collection from the lobby user, then compares it with the
                // entry's requirement.
                PlayerGoldCardCollection = Lobby.User.GoldCards;

                GoldCardCollection userGoldCardCollection = new GoldCardCollection(PlayerGoldCardCollection);
                int index = userGoldCardCollection.Match(TournamentEntry.GoldCardCollection);

                // A negative Match result is read as a shortage of that many cards: for example -2
                // means 2 are missing, and any result of 0 or more means none are missing.
                int goldCardsNeeded = (index < 0) ? -index : 0;

                // A shortage before any purchase shows the error and, where gold exchange is
                // supported, requests a price for each required card that the user's collection
                // does not cover.
                if (m_GoldCardPurchaseComplete == false && goldCardsNeeded > 0) {
                    SetError(Translator.Translate(TranslationId.YouHaveInsufficientGoldCards, goldCardsNeeded));

                    if (Lobby.IsFeatureSupportedForSite(FeatureCode.GOLDEXCHANGE)) {
                        CanUserBuyGoldCards = false;

                        foreach (GoldCard card in TournamentEntry.GoldCardCollection) {
                            // Each required card with a Match result of 0 or less gets its own
                            // request. Every iteration overwrites m_Proposition and
                            // m_GetGoldCardPriceHandle, so each raised handler reads whichever was
                            // assigned last.
                            if (userGoldCardCollection.Match(card) <= 0) {
                                m_Proposition = new GoldExchangeProposition(TournamentDetails.TournamentID, card);

                                m_GetGoldCardPriceHandle = Lobby.GetGoldExchangeProposition(m_Proposition);

                                ucLoadingCtrl.DisplayAndWait(m_GetGoldCardPriceHandle.Completed, TranslatedText.Empty);

                                EventHelper.RaiseAsync(m_GetGoldCardPriceHandle.Completed, new SendOrPostCallback(OnGetGoldCardPriceCompleted), m_GetGoldCardPriceHandle);
                            }
                        }
                    }
                    else {
                        // Without gold exchange the gold-card buy-in flag is still set, while the
                        // insufficient-cards message stays shown.
                        CanUserBuyInGoldCard = true;
                    }
                }
                else {
                    // After a confirmed purchase, a remaining shortage is polled again: the thread
                    // running this handler sleeps 500 ms and then refreshes everything, up to 10
                    // times. After that the counter and purchase flag are reset and no buy-in flag
                    // is set.
                    if (m_GoldCardPurchaseComplete && goldCardsNeeded > 0) {
                        if (m_GoldCardRefreshCount < GOLDCARD_REFRESH_COUNT_MAX)
                        {
                            ++m_GoldCardRefreshCount;
                            Thread.Sleep(GOLDCARD_REFRESH_WAIT);
                            UpdateAllBalances();
                        }
                        else {
                            m_GoldCardRefreshCount = 0;
                            m_GoldCardPurchaseComplete = false;
                        }
                    }
                    else {
                        // No shortage: the redeem control reloads its cards, and entry by gold
                        // card is allowed.
                        ucRedeemGoldCard.Refresh();
                        CanUserBuyInGoldCard = true;
                    }
                }
            }
        }

        [UISynchronizationRequired]
        private void OnUpdateGoldChips(object state) {
            if ((Lobby == null) || (Lobby.User == null)) {
                return;
            }

            if (m_UpdateGoldChipsBalanceHandle.IsError) {
                SetError(m_UpdateGoldChipsBalanceHandle.LastErrorDetails);
            }
            else if (m_UpdateGoldChipsBalanceHandle.IsCanceled) {
                SetError("Process Cancelled");
            }
            else {
                // The gold-chip balance is read from the user's CakeSlices value, and
                // GoldChipsBuyin switches the view to the gold-chip form.
                PlayerGoldChipBalance = Lobby.User.CakeSlices;
                GoldChipsBuyin = true;

                decimal goldChipsBalanceRequired = 0;

                // The cost depends on the entry kind: an entry costs EntryGoldChips plus
                // EntryFeeGoldChips, a rebuy RebuyCost, an add-on AddonCost, and any other kind 0.
                if (TournamentEntry is TournamentEntry) {
                    goldChipsBalanceRequired = ((TournamentEntry)TournamentEntry).EntryGoldChips + ((TournamentEntry)TournamentEntry).EntryFeeGoldChips;
                }
                else if (TournamentEntry is TournamentRebuy) {
                    goldChipsBalanceRequired = ((TournamentRebuy)TournamentEntry).RebuyCost;
                }
                else if (TournamentEntry is TournamentAddon) {
                    goldChipsBalanceRequired = ((TournamentAddon)TournamentEntry).AddonCost;
                }

                // The shortfall message hides the cashier button, unlike the cash-balance case.
                if (PlayerGoldChipBalance < goldChipsBalanceRequired) {
                    SetError(Translator.Translate(TranslationId.YouHaveInsufficientGoldChips), false);
                }

                // For example, a cost of 100 + 10 = 110 against a balance of 250 allows a single
                // entry, and allows a double (220 ≤ 250) only when AllowDoubleRebuy is set.
                CanUserBuyInSingle = goldChipsBalanceRequired <= PlayerGoldChipBalance;
                CanUserBuyInDouble = AllowDoubleRebuy && ((goldChipsBalanceRequired * 2) <= PlayerGoldChipBalance);
            }
        }

        /// <summary>
        /// ** NOTE ** Completed events of GameLobby Request Handles are called on a non-UI thread!!!!
        /// GameLobby internal thread
        /// </summary>
        /// <param name="state"></param>
        [UISynchronizationRequired]
        private void OnUpdateUserBalance(object state) {
            if ((Lobby == null) || (Lobby.User == null)) {
                return;
            }

            if (m_UpdateBalanceHandle.IsError) {
                SetError(m_UpdateBalanceHandle.LastErrorDetails);
            }
            else if (m_UpdateBalanceHandle.IsCanceled) {
                SetError("Process Cancelled");
            }
            else {
                // Reads the balance in the tournament's currency, so balances held in other
                // currencies do not count.
                PlayerBalance = Lobby.User.Balance(TournamentDetails.Currency);

                // A shortfall shows the cashier button so the player can deposit from the dialog.
                if (PlayerBalance.Amount < TournamentEntry.TotalCost) {
                    SetError(Translator.Translate(TranslationId.YouHaveInsufficientFundsToBuyIn), true);
                }

                // Unlike the gold-chip handler, double eligibility here depends only on the
                // balance. For example, a total cost of 11 against a balance of 20 allows single
                // but not double, because 22 > 20.
                CanUserBuyInSingle = TournamentEntry.TotalCost <= PlayerBalance.Amount;
                CanUserBuyInDouble = (TournamentEntry.TotalCost * 2) <= PlayerBalance.Amount;
            }
        }

        /// <summary>
        /// ** NOTE ** Completed events of GameLobby Request Handles are called on a non-UI thread!!!!
        /// GameLobby internal thread
        /// </summary>
        /// <param name="state"></param>
        [UISynchronizationRequired]
        private void OnUpdateTickets(object state) {
            if ((Lobby == null) || (Lobby.User == null)) {
                return;
            }

            if (m_UpdateTicketHandle.IsError) {
                SetError(m_UpdateTicketHandle.LastErrorDetails);
            }
            else if (m_UpdateTicketHandle.IsCanceled) {
                SetError("Process Cancelled");
            }
            else {
                // A valid ticket for this tournament's TSID allows a single entry and marks the
                // registration to use the ticket.
                if (Lobby.User.HasValidTicket(TournamentDetails.TSID, true)) {
                    CanUserBuyInSingle = true;
                    CanUserBuyInTicket = true;
                }
                else {
                    // Without a ticket, a ticket-only entry just shows an error, while a
                    // ticket-or-cash entry falls back to the cash balance check.
                    if (TournamentEntry.EntryType == EntryType.TICKET) {
                        SetError(Translator.Translate(TranslationId.YouDoNotHaveEnoughTickets));
                    }
                    else if (TournamentEntry.EntryType == EntryType.TICKETCASH) {
                        UpdateUserBalance();
                    }
                }
            }
        }

        /// <summary>
        /// Only the gold-card refresh shows the loading control while it waits; the other refresh
        /// methods do not.
        /// </summary>
        private void UpdateGoldCardCollection() {
            m_UpdateGoldCardHandle = Lobby.RefreshUserGoldCardCollection();

            ucLoadingCtrl.DisplayAndWait(m_UpdateGoldCardHandle.Completed, TranslatedText.Empty);

            EventHelper.RaiseAsync(m_UpdateGoldCardHandle.Completed, new SendOrPostCallback(OnUpdateGoldCard), m_UpdateGoldCardHandle);
        }

        private void UpdateGoldChipsBalance() {
            m_UpdateGoldChipsBalanceHandle = Lobby.RefreshUserGoldChips();

            EventHelper.RaiseAsync(m_UpdateGoldChipsBalanceHandle.Completed, new SendOrPostCallback(OnUpdateGoldChips), m_UpdateGoldChipsBalanceHandle);
        }

        /// <summary>
        /// Public, unlike the other refresh methods, so outside code can recheck tickets; its
        /// result still goes through OnUpdateTickets.
        /// </summary>
        public void UpdateTicketCollection() {
            m_UpdateTicketHandle = Lobby.RefreshTournamentTokens();

            EventHelper.RaiseAsync(m_UpdateTicketHandle.Completed, new SendOrPostCallback(OnUpdateTickets), m_UpdateTicketHandle);
        }

        private void UpdateUserBalance() {
            m_UpdateBalanceHandle = Lobby.RefreshUserBalance(TournamentDetails.Currency);

            EventHelper.RaiseAsync(m_UpdateBalanceHandle.Completed, new SendOrPostCallback(OnUpdateUserBalance), m_UpdateBalanceHandle);
        }

        /// <summary>
        /// Balances are checked when the control is loaded, not in the constructor, so the child
        /// controls used by the handlers already exist.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            UpdateAllBalances();
        }

        /// <summary>
        /// Every eligibility flag and the offer are cleared first, so a stale result cannot leave a
        /// buy-in button enabled while the new request is pending.
        /// </summary>
        private void UpdateAllBalances() {
            m_Proposition = null;
            CanUserBuyGoldCards = false;
            CanUserBuyInDouble = false;
            CanUserBuyInGoldCard = false;
            CanUserBuyInSingle = false;
            CanUserBuyInTicket = false;
            // Setting Caption and TournamentEntry to null first means bindings see a change even
            // when the same entry object is assigned again.
            Caption = null;
            TournamentEntry = null;

            switch (BuyInMode) {
                case TournamentBuyInMode.BuyIn:
                    Caption = new TranslatedText(TranslationId.YourTournamentEntryWillIncludeTheFollowing);
                    TournamentEntry = TournamentDetails.Entry;
                    break;

                case TournamentBuyInMode.RebuySingle:
                case TournamentBuyInMode.RebuyDouble:
                case TournamentBuyInMode.RebuyMultiple:
                    Caption = new TranslatedText(TranslationId.YourRebuyWillIncludeTheFollowing);
                    TournamentEntry = TournamentDetails.Rebuy;

                    // Starts the rebuy chip amount at one maximum rebuy. TournamentEntry is
                    // already the rebuy at this point, so the change callback computes
                    // RebuyMultiple as 1.
                    RebuyMultipleChips = TournamentDetails.Rebuy.RebuyMaxAmount;
                    break;

                case TournamentBuyInMode.Addon:
                    Caption = new TranslatedText(TranslationId.TakeAnAddonForExtraChips);
                    TournamentEntry = TournamentDetails.Addon;
                    break;

                case TournamentBuyInMode.ReEntry:
                    Caption = new TranslatedText(TranslationId.YourReEntryWillIncludeTheFollowing);
                    TournamentEntry = TournamentDetails.Entry;
                    break;
            }

            // Assumes the selected mode produced a non-null entry. One refresh is chosen by entry
            // type: gold cards, gold chips, tickets for both ticket types, none for points, and
            // the cash balance otherwise.
            if (TournamentEntry.EntryType == EntryType.GOLDCARDS) {
                UpdateGoldCardCollection();
            }
            else if (TournamentEntry.EntryType == EntryType.GoldChips)
            {
                UpdateGoldChipsBalance();
            }
            else if (TournamentEntry.EntryType == EntryType.TICKET) {
                UpdateTicketCollection();
            }
            else if (TournamentEntry.EntryType == EntryType.TICKETCASH) {
                UpdateTicketCollection();
            }
            else if (TournamentEntry.EntryType == EntryType.Points) {
                // Points entries need no balance check, so the balance panel is hidden and both
                // single and double are allowed at once.
                YourBalancePanel.Visibility = Visibility.Hidden;
                CanUserBuyInSingle = CanUserBuyInDouble = true;
            }
            else {
                UpdateUserBalance();
            }
        }

        /// <summary>
        /// The two single-rebuy checkbox handlers do the same thing; single and double rebuy are
        /// kept mutually exclusive.
        /// </summary>
        private void cbAcceptRebuy_Checked(object sender, RoutedEventArgs e) {
            SingleRebuy = true;
            DoubleRebuy = false;
        }

        private void cbAcceptSingleRebuy_Checked(object sender, RoutedEventArgs e) {
            SingleRebuy = true;
            DoubleRebuy = false;
        }

        /// <summary>
        /// Choosing double clears single, so at most one rebuy option is ever true.
        /// </summary>
        private void cbAcceptDoubleRebuy_Checked(object sender, RoutedEventArgs e) {
            DoubleRebuy = true;
            SingleRebuy = false;
        }
    }
}
