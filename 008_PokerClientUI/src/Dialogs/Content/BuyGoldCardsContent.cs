/*
 * Shows the details of a gold card purchase and checks whether the player can pay for it. The
 * constructor stores the currency and fills read-only dependency properties for the card, its
 * server string, the price as Money and a translated caption. Once initialized, the content asks
 * the lobby to refresh the user's balance in that currency. The completion callback then sets
 * either PlayerBalance or ErrorMessage. The Confirm and Cancel buttons close the dialog with OK or
 * Cancel.
 */
namespace PokerClient.UI.Dialogs.Content
{
  using TORRILOR.Game.Common;
  using TORRILOR.Localization;
  using TORRILOR.Lobby;
  using TORRILOR.Model;
  using TORRILOR.Service;
  using TORRILOR.Util;
  using TORRILOR.View;
  using CommonUI.Dialogs.Content;
  using System.Diagnostics.CodeAnalysis;
  using System.Threading;
  using System.Windows;
  using System;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for BuyGoldCardsContent.xaml
  /// </summary>
  public partial class BuyGoldCardsContent : DialogContentBase
  {
    /// <summary>
    /// This currency is used both to build the price and to choose which balance to refresh and
    /// read.
    /// </summary>
    private CurrencyCode m_Currency;
    /// <summary>
    /// Holds the pending refresh request, which the completion callback reads. Each call to
    /// UpdateUserBalance replaces it.
    /// </summary>
    private LobbyRequestHandle m_UpdateBalanceHandle;

    public BuyGoldCardsContent(GoldCard goldCard, CurrencyCode currency, decimal purchasePrice)
    {
      m_Currency = currency;

      InitializeComponent();

      SetValue(GoldCardProperty, goldCard);
      SetValue(GoldCardEntryProperty, goldCard.ToServerString());
      SetValue(PurchasePriceProperty, new Money(currency, purchasePrice));
      // This must follow the GoldCard SetValue above, because the GoldCard getter reads that
      // property back to get the quantity, rank and suit.
      SetValue(CaptionProperty, new TranslatedText(TranslationId.TransactionDetail, GoldCard.Quantity, GoldCard.Card.CardRankToString(false), GoldCard.Card.Suit));

    }

    #region Properties

    /// <summary>
    /// Resolves the lobby from the service locator on each access rather than caching it.
    /// </summary>
    private GameLobby Lobby
    {
      get
      {
        GameLobby lobby = ServiceLocator.Get<GameLobby>();
        DebugUtil.AssertNotNull(lobby);
        return lobby;
      }
    }

    public TranslatedText Caption
    {
      get { return (TranslatedText)GetValue(CaptionProperty); }
    }

    public string ErrorMessage
    {
      get { return (string)GetValue(ErrorMessageProperty); }
      set { SetValue(ErrorMessageProperty, value); }
    }

    public GoldCard GoldCard
    {
      get { return (GoldCard)GetValue(GoldCardProperty); }
    }

    public string GoldCardEntry
    {
      get { return (string)GetValue(GoldCardEntryProperty); }
    }

    public Money PlayerBalance
    {
      get { return (Money)GetValue(PlayerBalanceProperty); }
      set { SetValue(PlayerBalanceProperty, value); }
    }

    public Money PurchasePrice
    {
      get { return (Money)GetValue(PurchasePriceProperty); }
    }

    #endregion

    #region Event Handlers

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "The parameters are validated by the caller.")]
    private void ConfirmButton_Click(object sender, RoutedEventArgs e)
    {
      Close(PDialogResult.OK);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "The parameters are validated by the caller.")]
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      Close(PDialogResult.Cancel);
    }

    /// <summary>
    /// Called when the refresh balance handler completes.
    /// </summary>
    /// <param name="state">The callback state</param>
    [UISynchronizationRequired]
    private void OnUpdateUserBalanceCompleted(object state)
    {
      // An error is checked before a cancellation. Either outcome writes ErrorMessage and returns
      // without touching PlayerBalance, which keeps its earlier value.
      if (m_UpdateBalanceHandle.IsError)
      {
        SetError(m_UpdateBalanceHandle.LastErrorDetails);
        return;
      }
      if (m_UpdateBalanceHandle.IsCanceled)
      {
        SetError("Process Cancelled");
        return;
      }

      // Update the user's player balance
      PlayerBalance = Lobby.User.Balance(m_Currency);
      // For example, a balance of 5.00 against a price of 10.00 sets the insufficient funds
      // message, while equal amounts leave ErrorMessage unchanged.
      if (PlayerBalance < PurchasePrice)
        SetError(Translator.Translate(TranslationId.InsufficientFunds));
    }

    private void SetError(string text)
    {
      ErrorMessage = text;
    }

    /// <summary>
    /// Updates the user's balance
    /// </summary>
    private void UpdateUserBalance()
    {
      // Starts the refresh for the dialog's currency and keeps the handle so the callback can
      // inspect its outcome.
      m_UpdateBalanceHandle = Lobby.RefreshUserBalance(m_Currency);
      // Hooks OnUpdateUserBalanceCompleted to the handle's Completed signal and passes the handle
      // as state. The callback is marked as needing the UI thread because it sets dependency
      // properties.
      EventHelper.RaiseAsync(m_UpdateBalanceHandle.Completed, new SendOrPostCallback(OnUpdateUserBalanceCompleted), m_UpdateBalanceHandle);
    }

    #endregion

    #region Overrides

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      // Runs after the base initialization, so the balance refresh starts once per content
      // instance.
      UpdateUserBalance();
    }

    #endregion

    #region Data Members

    /// <summary>
    /// Caption defaults to an empty TranslatedText until the constructor replaces it.
    /// </summary>
    public static readonly DependencyProperty CaptionProperty =
      DependencyProperty.Register("Caption", typeof(TranslatedText), typeof(BuyGoldCardsContent), new FrameworkPropertyMetadata(new TranslatedText()));

    public static readonly DependencyProperty ErrorMessageProperty =
      DependencyProperty.Register("ErrorMessage", typeof(string), typeof(BuyGoldCardsContent), new FrameworkPropertyMetadata(string.Empty));

    public static readonly DependencyProperty GoldCardProperty =
        DependencyProperty.Register("GoldCard", typeof(GoldCard), typeof(BuyGoldCardsContent));

    public static readonly DependencyProperty GoldCardEntryProperty =
        DependencyProperty.Register("GoldCardEntry", typeof(string), typeof(BuyGoldCardsContent));

    /// <summary>
    /// PlayerBalance has no registered default, so it stays unset until a refresh succeeds.
    /// </summary>
    public static readonly DependencyProperty PlayerBalanceProperty =
      DependencyProperty.Register("PlayerBalance", typeof(Money), typeof(BuyGoldCardsContent));

    public static readonly DependencyProperty PurchasePriceProperty =
      DependencyProperty.Register("PurchasePrice", typeof(Money), typeof(BuyGoldCardsContent));

    #endregion
  }
}
