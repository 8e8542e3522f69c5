/*
 * Hosts one poker table zone in a view. When a zone is attached, it subscribes to the table's
 * seat-reserved, error and wait-list events, queues a state update and binds the window title to
 * header, stakes, limit and tournament flag. Buy-in dialogs open from three paths: the
 * seat-reserved event, an active buy-in found once the view is loaded and running, and the rebuy
 * or add-on commands. Their close handlers queue the matching game command back to the table.
 * CanCloseGameView and TryCloseGameView share one pending confirmation dialog, and a theme change
 * reapplies deck, card back, felt, background and seating plan by writing named values into the
 * current theme definition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Win32;
using PokerClient.UI.Dialogs.Content;
using TORRILOR;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Skinning.Theme;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Controls;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using CommonUI.Windows;
using PokerClient.UI.Converters;

namespace PokerClient.UI.GameViews
{
    /// <summary>
    /// Table view that holds at most one referenced ring-game buy-in dialog and one tournament
    /// rebuy or add-on dialog at a time. Close handlers compare their sender against these fields
    /// before acting.
    /// </summary>
    public class BasePokerTableView : BaseView
    {
        /// <summary>
        /// Backs the Table property, which the title bindings address by path. No default metadata
        /// is given, so the value is null until a zone is attached.
        /// </summary>
        public static readonly DependencyProperty TableProperty = DependencyProperty.Register(
            "Table",
            typeof(PokerTableZone),
            typeof(BasePokerTableView));
        /// <summary>
        /// Ring-game buy-in or rebuy dialog currently shown. PerformBuyIn cancels a still-open one
        /// before replacing it. The close handlers clear it only when the closing sender is this
        /// same instance.
        /// </summary>
        private BuyInContent m_BuyInView;
        /// <summary>
        /// Tournament rebuy or add-on dialog. OnTournamentBuyInViewClosed reads its mode and
        /// options to choose the command to queue.
        /// </summary>
        private TournamentBuyInContent m_TournamentBuyInView;
        /// <summary>
        /// Pending leave confirmation shared by CanCloseGameView and TryCloseGameView. While it is
        /// open both return false. Once it is closed, whichever code reads it first takes its
        /// result and resets the field to null.
        /// </summary>
        protected IDialogContent m_ActiveCanCloseDialog;


        /// <summary>
        /// Kept so the title binding can be rebuilt whenever the display currency changes.
        /// </summary>
        private CurrencyConversionService m_CurrencyService;

        /// <summary>
        /// Delegates with an empty argument list, so both constructors run the same setup.
        /// </summary>
        public BasePokerTableView() : this(NamedArgumentList.Empty)
        {
        }

        /// <summary>
        /// Name passed to the last ChangeDeck(string) call that got past its null-theme check. It
        /// is recorded even if no deck of that name was found, and stays empty until then.
        /// </summary>
        string m_CurrentDeckName = String.Empty;

        /// <summary>
        /// Command bindings and the Loaded handler are registered before any zone is attached.
        /// Commands routed to this view therefore reach the handlers below, which check Table
        /// themselves. The currency service lookup runs outside the design-mode check.
        /// </summary>
        public BasePokerTableView(NamedArgumentList args)
            : base(args)
        {
            // Loaded is one of three triggers for CheckForActiveBuyIn, since a buy-in may already
            // be pending before the view finishes loading.
            Loaded += OnLoaded;

            // Seat requests carry the seat number as an int parameter, which
            // ExecutePlayerSeatRequest checks.
            CommandBindings.Add(new CommandBinding(PokerApplicationCommands.PlayerRequestSeat,
                                                   ExecutePlayerSeatRequest));
            CommandBindings.Add(new CommandBinding(PokerApplicationCommands.PlayerRebuy, ExecutePlayerRebuy));
            CommandBindings.Add(new CommandBinding(PokerApplicationCommands.PlayerAddOn, ExecutePlayerAddon));
            // Chat commands carry the message text as a string parameter.
            CommandBindings.Add(new CommandBinding(PokerApplicationCommands.PlayerChat,
                                                   ExecutePlayerChat));

            if (!DesignMode.IsDesignMode)
            {
                //ensure that the currency format is setup first!
                var gameOptions = ServiceLocator.Get<GameOptionsManager>();
            }
            m_CurrencyService = ServiceLocator.Get<CurrencyConversionService>();
            // A change of display currency rebuilds the title binding so the converter formats the
            // stakes again.
            m_CurrencyService.OnDisplayCurrencyChanged += m_CurrencyService_OnDisplayCurrencyChanged;
        }

        /// <summary>
        /// Set only by OnAttachedZone and OnDetachedZone. It is null whenever no poker zone is
        /// attached, which is why the handlers test it before use.
        /// </summary>
        public PokerTableZone Table
        {
            get { return (PokerTableZone) GetValue(TableProperty); }
            private set { SetValue(TableProperty, value); }
        }

        internal string CurrentDeckName
        {
            get { return m_CurrentDeckName; }
        }

        /// <summary>
        /// Unsubscribes from the same three table events that OnAttachedZone subscribed to before
        /// Table is cleared. After that, a detached zone can no longer drive this view. Base
        /// cleanup runs last.
        /// </summary>
        protected override void OnDetachedZone()
        {
            // any events connections
            if (Table != null)
            {
                Table.ReceivedSeatReserved -= OnReceivedSeatReserved;
                Table.ReceivedTableError -= OnReceivedTableError;
                Table.ShowWaitList -= OnShowWaitList;
            }

            Table = null;

            base.OnDetachedZone();
        }

        /// <summary>
        /// Base attach runs first so that Zone is set before it is cast to the poker table.
        /// </summary>
        protected override void OnAttachedZone()
        {
            base.OnAttachedZone();

            // The as cast yields null for any other zone type, which the debug assert reports. The
            // subscriptions below assume the cast succeeded.
            Table = Zone as PokerTableZone;
            TORRILOR.Util.DebugUtil.AssertNotNull(Table);
            // Makes the property system re-evaluate Table, so anything bound to it sees the new
            // zone.
            InvalidateProperty(TableProperty);

            // events
            Table.ReceivedSeatReserved += OnReceivedSeatReserved;
            Table.ReceivedTableError += OnReceivedTableError;
            Table.ShowWaitList += OnShowWaitList;
            // Queues an update-state command for the newly attached table.
            Table.QueueGameCommand(new Poker_UpdateStateCmd());

            BindTitle();

            // handle the possibility of an existing buyin situation (e.g. loaded into an existing/populated table window)
            CheckForActiveBuyIn();
        }

        /// <summary>
        /// Combines header title, current stakes, limit and tournament flag through
        /// PokerTitleStakesConverter into the view's title. Any change in one of the four paths
        /// updates the title.
        /// </summary>
        private void BindTitle()
        {
            MultiBinding mb = new MultiBinding();
            mb.Converter = new PokerTitleStakesConverter();
            mb.Bindings.Add(new Binding("Table.Header.Title"));
            mb.Bindings.Add(new Binding("Table.TableState.CurrentStakes"));
            mb.Bindings.Add(new Binding("Table.Limit"));
            mb.Bindings.Add(new Binding("Table.IsTournament"));

            // Removes the previous value or binding of the title before the new multi-binding is
            // applied. This matters because the method is called again on every currency change.
            ClearValue(BaseView.TitleProperty);
            SetBinding(BaseView.TitleProperty, mb);
        }

        private void m_CurrencyService_OnDisplayCurrencyChanged(
            object sender, EventArgs e)
        {
            BindTitle();
        }

        /// <summary>
        /// Picks a theme id from game options by game type: sit-and-go, other tournament, play
        /// money (currency XXX or Points) or real-money cash game. An empty id, or one ThemeManager
        /// cannot find, falls back to the skin's default theme looked up by name, and then to an
        /// empty string if that is missing too. Example: a Points cash table whose
        /// DefaultThemePlayMoney is empty returns the identifier of Skin.Current.DefaultTheme.
        /// </summary>
        protected override string GetDefaultThemeIdentifier(Zone zone)
        {
            var table = zone as PokerTableZone;
            TORRILOR.Util.DebugUtil.AssertNotNull(table);

            var themeId = String.Empty;
            if (table == null)
                return themeId;

            var options = ServiceLocator.Get<GameOptionsManager>();

            if (table.IsTournament)
            {
                // The direct cast requires a tournament table's game header to be a
                // TournamentHeader, and throws for any other header type.
                if(((TournamentHeader)table.Game.Header).IsSitnGo)
                    themeId = options.Default.General.DefaultThemeSitnGo;
                else
                    themeId = options.Default.General.DefaultThemeTournaments;
            }
            else
            {
                var currency = table.Currency;
                if (currency == CurrencyCode.XXX ||
                    currency == CurrencyCode.Points)
                {
                    themeId = options.Default.General.DefaultThemePlayMoney;
                }
                else
                {
                    themeId = options.Default.General.DefaultThemeCashGames;
                }
            }

            if (string.IsNullOrEmpty(themeId) || ThemeManager.FindByIdentifier(themeId) == null)
            {
                var header = ThemeManager.FindByName(Skin.Current.DefaultTheme);
                return header == null ? String.Empty : header.Identifier;
            }
            else
                return themeId;
        }

        /// <summary>
        /// Any change of the view's game state re-checks for a pending buy-in, because
        /// CheckForActiveBuyIn acts only while the state is Running.
        /// </summary>
        protected override void OnGameViewStateChanged(BaseView view)
        {
            base.OnGameViewStateChanged(view);
            CheckForActiveBuyIn();
        }

        /// <summary>
        /// Covers a table that already holds an active buy-in before the view finishes loading.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CheckForActiveBuyIn();
        }

        /// <summary>
        /// Opens the buy-in dialog for a buy-in already recorded in the table state. It acts only
        /// when the view is loaded, Running and attached to a table, and each of its three callers
        /// supplies one of those conditions. The dialog is raised asynchronously through
        /// EventHelper, not inline.
        /// </summary>
        private void CheckForActiveBuyIn()
        {

            if (IsLoaded && GameViewState == GameViewState.Running )
            {
                if (Table != null)
                {
                    if (Table.TableState.ActiveBuyIn != null)
                    {
                        DebugUtil.Assert(m_BuyInView == null || m_BuyInView.IsClosed,
                                         "should only be a single buyin active!");
                        // The lambda reads Table.TableState.ActiveBuyIn when it runs, not when it
                        // is queued.
                        EventHelper.RaiseAsync((UIAction)(() => PerformBuyIn(Table.TableState.ActiveBuyIn.Value)));
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the view may close without prompting. It returns true when there is no
        /// table, the table is closing, closed or disposed, or the session is missing or not
        /// connected. Otherwise a pending confirmation decides: false while it is open, and its Yes
        /// or No once closed. With no confirmation pending, tournaments allow closing only when the
        /// header is missing, the tournament is cancelled or complete, or no seat is assigned. Ring
        /// games allow closing only when unseated. This method never opens a dialog.
        /// </summary>
        public override bool CanCloseGameView()
        {
            if(Table == null)
                return true;
            if (Table.IsClosingOrClosed || Table.IsDisposed)
                return true;
            if (Table.SessionState == null ||
                !Table.SessionState.Check(SessionStateValue.Connected))
                return true;

            var dialogs = GetService<IDialogServices>();
            if (m_ActiveCanCloseDialog != null)
            {
                if (!m_ActiveCanCloseDialog.IsClosed)
                    return false;
                // we have a result, so return it
                var retVal = m_ActiveCanCloseDialog.DialogContentResult;
                // Reset before returning, so the next close attempt starts fresh instead of
                // reusing this answer.
                m_ActiveCanCloseDialog = null;
                return retVal == PDialogResult.Yes;
            }

            // make sure we check with the user(s) first, if necessary
            if (Table.IsTournament)
            {
                // check tournament
                var tournament = Table.Game.Header as TournamentHeader;
                if (tournament == null)
                    return true;

                // check if finished or not
                if (tournament.IsCancelledOrComplete)
                    return true;

                if( Table.IsSeatAssigned )
                {
                    return false;
                }
            } 
            else
            {
                if( Table.IsSeatAssigned == false )
                {
                    // if we're not seated, close the view
                    return true;
                }

                // A seated ring-game player is refused here whether or not a hand is in progress,
                // since both exits below return false.
                PokerPlayer me = Table.GetMe();
                if( Table.IsInHand == true && me != null && me.Cards != null )
                {
                    // check if in hand, and one or more cards are dealt
                    bool invalid = me.Cards.IsValid;
                    return false;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Has the same early exits as CanCloseGameView. Where that method refuses, this one opens
        /// a Yes/No confirmation with a 30-second timeout, stores it in m_ActiveCanCloseDialog and
        /// returns false at once. If the user chooses Yes, the close action clears the field and
        /// calls CloseGameView. Seated tournament players, ring-game players holding valid cards in
        /// a hand, and other seated ring-game players each get their own message.
        /// </summary>
        public override bool TryCloseGameView()
        {
            if (Table == null)
                return true;
            if (Table.IsClosingOrClosed || Table.IsDisposed)
                return true;

            if (Table.SessionState == null ||
                !Table.SessionState.Check(SessionStateValue.Connected))
                return true;

            var dialogs = GetService<IDialogServices>();
            if (m_ActiveCanCloseDialog != null)
            {
                if (!m_ActiveCanCloseDialog.IsClosed)
                    return false;
                // we have a result, so return it
                var retVal = m_ActiveCanCloseDialog.DialogContentResult;
                m_ActiveCanCloseDialog = null;
                return retVal == PDialogResult.Yes;
            }

            // make sure we check with the user(s) first, if necessary
            if (Table.IsTournament)
            {
                // check tournament
                var tournament = Table.Game.Header as TournamentHeader;
                if (tournament == null)
                    return true;

                // check if finished or not
                if (tournament.IsCancelledOrComplete)
                    return true;

                if (Table.IsSeatAssigned)
                {
                    // show user dialog
                    m_ActiveCanCloseDialog = dialogs.ShowMessage(Resx.TournamentLeaveTitle,
                                                       Resx.TournamentLeaveMessage,
                                                       PMessageBoxButton.YesNo, false, TimeSpan.FromSeconds(30));
                    // Does nothing if the field was already cleared, for example by
                    // CanCloseGameView taking the result first. Otherwise it takes the result
                    // itself and closes only on Yes.
                    m_ActiveCanCloseDialog.AddCloseAction(() =>
                    {
                        if (m_ActiveCanCloseDialog == null)
                            return;
                        var retVal = m_ActiveCanCloseDialog.DialogContentResult;
                        m_ActiveCanCloseDialog = null;
                        if (retVal == PDialogResult.Yes)
                            this.CloseGameView();
                    });
                    return false;
                }
            }
            else
            {
                if (!Table.IsSeatAssigned)
                {
                    // if we're not seated, close the view
                    return true;
                }

                PokerPlayer me = Table.GetMe();
                // The stronger warning appears only during a hand in which this player holds valid
                // cards. A seated player in any other situation gets the plain leave prompt in the
                // else branch.
                if (Table.IsInHand && me != null && me.Cards != null && me.Cards.IsValid)
                {
                    // check if in hand, and one or more cards are dealt
                    // show user dialog, if any cards are dealt
                    m_ActiveCanCloseDialog = dialogs.ShowMessage(Resx.PokerTablePlayerActionLeaveTitle,
                                                                 Resx.PokerTablePlayerActionLeaveWarning,
                                                                 PMessageBoxButton.YesNo, false, TimeSpan.FromSeconds(30));
                    m_ActiveCanCloseDialog.AddCloseAction(() =>
                    {
                        if (m_ActiveCanCloseDialog == null)
                            return;
                        var retVal = m_ActiveCanCloseDialog.DialogContentResult;
                        m_ActiveCanCloseDialog = null;
                        if (retVal == PDialogResult.Yes)
                            this.CloseGameView();
                    });
                    return false;
                }
                else
                {
                    m_ActiveCanCloseDialog = dialogs.ShowMessage(Resx.PokerTablePlayerLeaveTitle,
                                                                 Resx.PokerTablePlayerLeaveMessage,
                                                                 PMessageBoxButton.YesNo, false, TimeSpan.FromSeconds(30));
                    m_ActiveCanCloseDialog.AddCloseAction(() =>
                    {
                        if (m_ActiveCanCloseDialog == null)
                            return;
                        var retVal = m_ActiveCanCloseDialog.DialogContentResult;
                        m_ActiveCanCloseDialog = null;
                        if (retVal == PDialogResult.Yes)
                        {
                            this.CloseGameView();
                        }
                    });
                    return false;
                }
            }

            return  true;
        }

        /// <summary>
        /// Turns a table error into a dialog. The parameters are scanned first: the three
        /// recognised texts each open their own dialog and end handling, and any other text is
        /// collected for the generic message. The error code then selects a message, with
        /// SeatDenied and UserLimitsExceeded handled separately.
        /// </summary>
        private void OnReceivedTableError(object sender, PokerTableErrorArgs args)
        {
            // it's possible to get an error before the window has been shown AND loaded.
            if (!IsLoaded)
            {
                // Re-posts itself to the dispatcher and returns. This repeats until the view
                // reports IsLoaded.
                DispatcherHelper.BeginInvoke(Dispatcher, (TORRILOR.Util.Action) (() => OnReceivedTableError(sender, args)));
                return;
            }

            // Each unmatched parameter is appended with a trailing space. For example, parameters
            // "a" and "b" give "a b " for ServerErrorMessage.
            string parameterTexts = String.Empty;
            IDialogServices dialogs = ViewContainer.GetService<IDialogServices>();

            if (args.Parameters != null)
            {
                foreach (var param in args.Parameters)
                {
                    // The forced text is tested before the plain bankroll-protection text, so a
                    // parameter matching both opens the dialog in forced mode.
                    if (StringUtil.MatchText(param, "Forced bankroll protection"))
                    {
                        var dialogsBankrollProtetion = ViewContainer.GetService<IDialogServices>();
                        var bankrollProtectioncontent = new BankrollProtectionDlg();
                        bankrollProtectioncontent.IsForced = true;
                        bankrollProtectioncontent.IsTournament = Table.IsTournament;
                        dialogsBankrollProtetion.ShowDialog(bankrollProtectioncontent, TORRILOR.View.PDialogModalMode.Modal);
                        // Returning here ignores any later parameters and skips the error-code
                        // message entirely.
                        return;
                    }
                    else if (StringUtil.MatchText(param, "Bankroll protection"))
                    {
                        var dialogsBankrollProtetion = ViewContainer.GetService<IDialogServices>();
                        var bankrollProtectioncontent = new BankrollProtectionDlg();
                        bankrollProtectioncontent.IsForced = false;
                        bankrollProtectioncontent.IsTournament = Table.IsTournament;
                        dialogsBankrollProtetion.ShowDialog(bankrollProtectioncontent, TORRILOR.View.PDialogModalMode.Modal);
                        return;
                    }
                    else if (StringUtil.MatchText(param, "Email not validated"))
                    {
                        var dlg = dialogs.ShowMessage(Resx.SeatDeniedErrorReconnectionTimedOut,
                                                                 Resx.BuyInErrorTitle,
                                                                 PMessageBoxButton.YesNoCancel);
                        // Yes opens the cashier; any other result only closes the box.
                        dlg.AddCloseAction(() =>
                        {
                            if (dlg.DialogContentResult == PDialogResult.Yes)
                                PokerApplicationCommands.DisplayCashier.Execute(null, null);
                        });
                        return;
                    }
                    else
                        parameterTexts += param + " ";
                }
            }

            // Codes the switch does not list, SeatDenied and UserLimitsExceeded among them, keep
            // TranslatedText.Empty.
            TranslatedText displayMessage = TranslatedText.Empty;

            switch (args.ErrorCode)
            {
                case TableErrorCode.InvalidSession:
                    displayMessage = Resx.PokerErrorNotLoggedIn;
                    break;
                case TableErrorCode.GameIsNotOpen:
                    displayMessage = Resx.PokerErrorGameNotOpen;
                    break;
                case TableErrorCode.GameIsFull:
                    displayMessage = Resx.PokerErrorGameFull;
                    break;
                case TableErrorCode.ActionOutOfTurn:
                    displayMessage = Resx.PokerErrorActionOutOfTurn;
                    break;
                case TableErrorCode.ActionMaintenance:
                    displayMessage = Resx.PokerErrorActionMaintenance;
                    break;
                case TableErrorCode.InvalidAction:
                    displayMessage = Resx.PokerErrorActionInvalid;
                    break;

                case TableErrorCode.GenericError:
                    displayMessage = Resx.ServerErrorMessage(parameterTexts);
                    break;

                case TableErrorCode.GameClosed:
                    displayMessage = Resx.PokerErrorGameClosed;
                    // GameClosed also closes the table, passing the same resource text as a
                    // string, before the message box further down is shown.
                    this.Table.Close((string)Resx.PokerErrorGameClosed);
                    break;
            }

            // Reads the seat-denied reason from the second parameter (index 1), so Parameters
            // needs at least two entries here. Every case returns, so the code after this block
            // runs only when the code is not SeatDenied or Parameters is null.
            if (args.ErrorCode == TableErrorCode.SeatDenied && args.Parameters != null)
            {
                var seatDeniedError = EnumValueConverter<SeatDeniedError>.Instance.Convert(args.Parameters[1]);
                switch (seatDeniedError)
                {
                    case SeatDeniedError.TableBusyTryAgainLater:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorTableBusyTryAgainLater, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.ConnectionTimedOut:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorConnectionTimedOut, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.ReconnectionPeriodExceeded:
                        var dialog = dialogs.ShowMessage(Resx.SeatDeniedErrorReconnectionTimedOut, Resx.BuyInErrorTitle, PMessageBoxButton.YesNoCancel);
                        dialog.AddCloseAction(() =>
                                                  {
                                                      if (dialog.DialogContentResult == PDialogResult.Yes)
                                                      {
                                                          PokerApplicationCommands.DisplayCashier.Execute(null, null);
                                                      }
                                                          
                                                  }
                                              );
                        return;
                    case SeatDeniedError.BalanceValidation:
                        // The skin value CanCreateRealMoneyAccount, defaulting to true, decides
                        // whether the low-balance message offers the cashier.
                        if(Skin.Current.GetValue("CanCreateRealMoneyAccount", true))
                        {
                            var dlg = dialogs.ShowMessage(Resx.SeatDeniedErrorLowBalance, Resx.BuyInErrorTitle,
                                                               PMessageBoxButton.YesNoCancel);
                                dlg.AddCloseAction(() =>
                                                       {
                                                           if (dlg.DialogContentResult == PDialogResult.Yes)
                                                           {
                                                               PokerApplicationCommands.DisplayCashier.Execute(null, null);
                                                           }
                                                   
                                                       }
                                                   );
                            return;
                        }
                        else
                        {
                            dialogs.ShowMessage(Resx.SeatDeniedErrorLowBalanceWithoutCashier, Resx.BuyInErrorTitle,
                                                               PMessageBoxButton.OK);
                            return;
                        }

                    case SeatDeniedError.TableAtMaxPlayers:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorGameFull(Table.MaxSeats), Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.AlreadySeated:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorAlreadySeated, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;

                    case SeatDeniedError.CardRoomClosed:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorCardRoomClosed1, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;

                    case SeatDeniedError.LoginIntoAnotherLocation:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorLoginMultipleLocations, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.ForcedManualSeatingNoPreferedSeat:
                        dialogs.ShowMessage(Resx.SeatDeniedForcedManualSeatingNoPreferedSeat, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.AccountRestricted:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorAccountRestricted, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.CountryRestricted:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorCountryRestricted, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.OverRiskLimit:
                        // This box has only OK, so its button is turned into a cashier button
                        // before the box is shown (it waits until closed). The skin bindings are
                        // cleared first so they don't overwrite the new content and command.
                        var dlgResult = new MessageBoxContent(Resx.SeatDeniedErrorOverRiskLimit, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        if(dlgResult.Control is MessageBoxContent)
                        {
                            var button = ((MessageBoxContent) dlgResult.Control).GetOkButton();
                            System.Windows.Data.BindingOperations.ClearBinding(button, System.Windows.Controls.ContentControl.ContentProperty);
                            System.Windows.Data.BindingOperations.ClearBinding(button, System.Windows.Controls.Primitives.ButtonBase.CommandProperty);
                            button.Click += (sender2,e) => PokerApplicationCommands.DisplayCashier.Execute(null, null);
                            button.Content = Resx.Settings_Cashier_Sidebar_label.ToString();
                        }
                        dialogs.ShowDialog(dlgResult, PDialogModalMode.Modal);
                        return;
                    case SeatDeniedError.InvalidPreferredSeat:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorInvalidPreferredSeat, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.SeatingOutsideLobbyNotAllowed:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorSeatingOutsideLobbyNotAllowed, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.SeatingOutsidePreLobbyNotAllowed:
                        dialogs.ShowMessage(Resx.SeatDeniedErrorSeatingOutsidePreLobbyNotAllowed, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.InvalidBuyin:
                        dialogs.ShowMessage(Resx.SeatDeniedInvalidBuyin, Resx.BuyInErrorTitle,
                                                           PMessageBoxButton.OK);
                        return;
                    case SeatDeniedError.UserLimitsExceeded:
                        // Passing true makes the limit message use the buy-in error title.
                        HandleUserLimitsError(args, dialogs, true);
                        return;
                    case SeatDeniedError.None:
                    default:
                        dialogs.ShowMessage(displayMessage, Resx.BuyInErrorTitle,
                                            PMessageBoxButton.OK);
                        return;
                }
            }

            // Reached for SeatDenied only when Parameters is null, since the block above returns
            // in every other SeatDenied case.
            if (args.ErrorCode == TableErrorCode.SeatDenied)
            {
                dialogs.ShowMessage(displayMessage, Resx.BuyInErrorTitle, PMessageBoxButton.OK);
                return;
            }
            else if (args.ErrorCode == TableErrorCode.UserLimitsExceeded)
            {
                // A standalone limit error passes false, so the limit error title is used.
                HandleUserLimitsError(args, dialogs, false);
                return;
            }

            // Every remaining code is shown with a title built from the error code, including
            // codes the switch mapped and unmapped codes with an empty message.
            dialogs.ShowMessage(displayMessage, Resx.PokerTableActionGenericErrorTitle(args.ErrorCode),
                                PMessageBoxButton.OK);

        }

        /// <summary>
        /// Converts the first parameter (index 0) to a LimitsError, so Parameters must be non-null
        /// with at least one entry. Buy-in, session time and break limits each have their own text,
        /// and every other value shows the self-excluded message. isSeatDenied only chooses between
        /// the two titles.
        /// </summary>
        private static void HandleUserLimitsError(PokerTableErrorArgs args, IDialogServices dialogs, bool isSeatDenied)
        {
            var userLimitError = EnumValueConverter<LimitsError>.Instance.Convert(args.Parameters[0]);

            var title = isSeatDenied ? Resx.BuyInErrorTitle : Resx.LimitErrorTitle;
            if ((userLimitError) == LimitsError.BuyIn)
            {
                dialogs.ShowMessage(Resx.SeatDeniedErrorBuyInLimit, title, PMessageBoxButton.OK);
            }
            else if ((userLimitError) == LimitsError.Time)
            {
                dialogs.ShowMessage(Resx.SeatDeniedErrorTimeSessionLimit, title, PMessageBoxButton.OK);
            }
            else if ((userLimitError) == LimitsError.BreakLimitReached)
            {
                dialogs.ShowMessage(Resx.SeatDeniedErrorTimeBreakLimit, title, PMessageBoxButton.OK);
            }
            else
            {
                dialogs.ShowMessage(Resx.SeatDeniedErrorSelfExcluded, title, PMessageBoxButton.OK);
            }
        }

        #region Deck Change

        /// <summary>
        /// The object overloads forward just the name, so every lookup is done by name in the
        /// current theme.
        /// </summary>
        public void ChangeDeck(Deck deck)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(deck);
            if (deck != null)
                ChangeDeck(deck.Name);
        }

        /// <summary>
        /// Finds the currently skinned deck, change the shared instance
        /// out with the new deck image.
        /// </summary>
        public void ChangeDeck(String deckName)
        {
            // Looks up decks of this name in both regular and small sizes in the current theme,
            // and updates each size only if it is found. The regular size also records its name
            // under BeforeMiniViewDeckName.
            TORRILOR.Util.DebugUtil.AssertNotNullOrEmpty(deckName);
            if (string.IsNullOrEmpty(deckName))
                return;

            var table = ThemeContext.Theme;
            if (table == null)
                return;

            var deck = table.FindDeck(deckName, DeckSize.Regular);
            if (deck != null)
            {
                // Writing the Default key as well means OnThemeContextChanged, which reads
                // DefaultDeckRegular, reapplies this deck later.
                table.SetValue("DeckRegular", deck);
                table.SetValue("DefaultDeckRegular", deck);
                table.SetValue("BeforeMiniViewDeckName", deck.Name);
            }
            deck = table.FindDeck(deckName, DeckSize.Small);
            if (deck != null)
            {
                table.SetValue("DeckSmall", deck);
            }

            m_CurrentDeckName = deckName;
        }
        #endregion

        #region Felt Change

        public void ChangeFelt(TableFelt felt)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(felt);
            if (felt != null)
                ChangeFelt(felt.Name);
        }

        /// <summary>
        /// Finds the currently skinned Felt, change the shared instance
        /// out with the new Felt image.
        /// </summary>
        public void ChangeFelt(String feltName)
        {
            // There is no early return for an empty name; whether the lookup finds a felt decides
            // everything.
            TORRILOR.Util.DebugUtil.AssertNotNullOrEmpty(feltName);
            var table = ThemeContext.Theme;
            if (table == null)
                return;

            var felt = table.FindTableFelt(feltName);
            if (felt == null)
                return;

            // Both keys are written so the choice survives OnThemeContextChanged, which reads
            // DefaultTableFelt.
            table.SetValue("THEMEID_Table_Felt", felt);
            table.SetValue("DefaultTableFelt", felt);
        }

        #endregion

        #region Back Change

        public void ChangeBack(CardBack cardBack)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(cardBack);
            if (cardBack != null)
                ChangeBack(cardBack.Name);
        }

        public void ChangeBack(string cardBackName)
        {
            // Sets the back on the theme, then on every deck in CardDecks and on the deck stored
            // under DeckRegular. Finally it invalidates both deck keys so anything reading them
            // picks up the change.
            TORRILOR.Util.DebugUtil.AssertNotNullOrEmpty(cardBackName);
            var table = ThemeContext.Theme;
            if (table == null)
                return;

            var tableCardBack = table.FindCardBack(cardBackName);
            if (tableCardBack == null)
                return;

            table.SetValue("THEMEID_CurrentCardBack", tableCardBack);
            table.SetValue("DefaultCardBack", tableCardBack);

            foreach (var deck in table.CardDecks)
            {
                deck.CardBack = tableCardBack;
            }

            var cardDeck = table.GetValue("DeckRegular", null) as Deck;
            if (cardDeck != null)
            {
                cardDeck.CardBack = tableCardBack;
            }
            
            // Invalidated only after every deck has its new back, so readers of these keys never
            // see a partly updated set.
            table.InvalidateValue("DeckRegular");
            table.InvalidateValue("DeckSmall");
        }

        #endregion

        #region TableBackground

        public void ChangeTableBackground(TableBackground tableBack)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(tableBack);
            if (tableBack != null)
                ChangeTableBackground(tableBack.Name);
        }

        /// <summary>
        /// Applies a named background. The special AddCustomTableBackground entry instead asks for
        /// an image file, decodes it at 740 by 430 pixels, saves it as PNG through ImageHelper,
        /// adds it to the theme's backgrounds under a "(Custom) " name and applies it. Cancelling
        /// the file dialog, or a file that no longer exists, leaves everything unchanged.
        /// </summary>
        public void ChangeTableBackground(string name)
        {
            TORRILOR.Util.DebugUtil.AssertNotNullOrEmpty(name);
            var table = ThemeContext.Theme;
            if (table == null)
                return;

            var tableBackground = table.FindTableBackground(name);
            if (tableBackground == null)
                return;

            if (tableBackground is AddCustomTableBackground)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = false;
                dlg.Filter = "Image files (*.bmp, *.jpg, *.png)|*.bmp;*.png;*.jpg";
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.Title = Resx.Settings_CustomBackground_label.ToString();
                var rv = dlg.ShowDialog();
                if (!rv.GetValueOrDefault())
                    return;
                if (!System.IO.File.Exists(dlg.FileName))
                    return;

                var dialogShowService = this.GetParentDialogService();
                var foreverProgress = new ForeverProgress();
                foreverProgress.ProgressInformation = Resx.Texrures_Loading.ToString();
                // Modal progress box for the load. The finally block closes it and restores the
                // arrow cursor even when decoding or saving throws.
                IDialogContent progressDialog = dialogShowService.ShowProgress(foreverProgress, PDialogModalMode.Modal, true);
                try
                {
                    Cursor = System.Windows.Input.Cursors.Wait;
                    var background = new CustomTableBackground();
                    background.Name = "(Custom) " + System.IO.Path.GetFileName(dlg.FileName);

                    //Create Bitmap with resized datastream and store this as a file
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.DecodePixelWidth = 740;
                    bitmap.DecodePixelHeight = 430;
                    // OnLoad reads the whole image during EndInit, so the bitmap does not keep the
                    // file open afterwards.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.UriSource = new System.Uri(dlg.FileName);
                    bitmap.EndInit();

                    // The custom background keeps the saved asset id, not the chosen file path.
                    background.AssetID = ImageHelper.SaveAsPNG(bitmap);

                    table.TableBackgrounds.Add(background);
                    tableBackground = background;

                    table.SetValue("THEMEID_Table_Background", tableBackground);
                    table.SetValue("DefaultTableBackground", tableBackground);
                }
                catch (Exception e)
                {
                    // A failure is logged and reported. The background list changes only after
                    // SaveAsPNG succeeds, because Add comes after it.
                    TORRILOR.Util.Log.Error(e);
                    dialogShowService.ShowMessage(Resx.Settings_Error_Texture);
                }
                finally
                {
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    progressDialog.Close(TORRILOR.View.PDialogResult.OK);
                }
            }
            else
            {
                // A normal background is applied by two synchronous writes to the active and
                // default keys.
                Cursor = System.Windows.Input.Cursors.Wait;
                table.SetValue("THEMEID_Table_Background", tableBackground);
                table.SetValue("DefaultTableBackground", tableBackground);
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region SeatingPlan

        /// <summary>
        /// Writes only the active seating-plan key; unlike the other theme values there is no
        /// Default key here.
        /// </summary>
        private void ChangeSeatingPlan(SeatingPlan seatingPlan)
        {
            ThemeDefinition theme = this.ThemeContext.Theme;
            if (theme == null)
                return;

            theme.SetValue("THEMEID_SeatingPlan", seatingPlan);
        }

        #endregion

        /// <summary>
        /// Reapplies theme defaults whenever the theme context changes, in this order: seating
        /// plan, deck, card back, felt, background. Each value reads its Default key, falls back to
        /// the first item of the matching list, and is skipped when neither exists.
        /// </summary>
        public override void OnThemeContextChanged()
        {
            if (ThemeContext == null)
                return;

            ThemeDefinition table = ThemeContext.Theme;
            if (table == null)
                return;

            ChangeSeatingPlan(table.SeatingPlan);

            // do the deck change
            var deckObj = table.GetValue<object>("DefaultDeckRegular",
                                         table.CardDecks.Count > 0 ? table.CardDecks[0] : null);
            // DefaultDeckRegular may hold either a name string or a Deck, and both routes end in
            // ChangeDeck(string).
            if (deckObj is string)
                ChangeDeck((string)deckObj);
            else if (deckObj is Deck)
                ChangeDeck((Deck)deckObj);

            // back
            var defCardBack = table.GetValue<CardBack>("DefaultCardBack",
                                                       table.CardBacks.Count > 0 ? table.CardBacks[0] : null);
            if (defCardBack != null)
                ChangeBack(defCardBack);

            // felt
            var defTableFelt = table.GetValue<TableFelt>("DefaultTableFelt",
                                                         table.TableFelts.Count > 0 ? table.TableFelts[0] : null);
            if (defTableFelt != null)
                ChangeFelt(defTableFelt);

            // tablebackgrounds
            var defTableBackground = table.GetValue<TableBackground>("DefaultTableBackground",
                                                                     table.TableBackgrounds.Count > 0
                                                                         ? table.TableBackgrounds[0]
                                                                         : null);
            // Because the default goes through ChangeTableBackground, a default that is an
            // AddCustomTableBackground would open the file dialog here.
            if (defTableBackground != null)
                ChangeTableBackground(defTableBackground);
        }

        [UISynchronizationRequired]
        private void OnShowWaitList(object sender, EventArgs args)
        {
            // Re-posts itself until the view is loaded. It then executes OpenWaitListDialog with
            // the sending zone's header, targeting this view.
            if (!IsLoaded)
            {
                DispatcherHelper.BeginInvoke(Dispatcher, (TORRILOR.Util.Action)(() => OnShowWaitList(sender, args)));
                return;
            }

            // The sender is expected to be a Zone; its header is what the wait-list command
            // receives.
            var zone = sender as Zone;
            ((RoutedUICommand)PokerApplicationCommands.OpenWaitListDialog).Execute(zone.Header, this);
        }

        [UISynchronizationRequired]
        private void OnReceivedSeatReserved(object sender, PokerTableSeatReservedArgs args)
        {
            DebugUtil.Assert(args.Zone == Table, "unexpected source");
            // A reservation can arrive before the view has loaded, so the call is re-posted until
            // IsLoaded is true.
            if (!IsLoaded)
            {
                DispatcherHelper.BeginInvoke(Dispatcher, (UIAction)(() => OnReceivedSeatReserved(sender, args)));
                return;
            }

            DebugUtil.Assert(IsLoaded, "view not loaded");
            PerformBuyIn(args.BuyIn);
        }

        /// <summary>
        /// Opens the ring-game buy-in dialog and does nothing for tournaments. A previous dialog is
        /// detached from m_BuyInView before it is cancelled, so its close handler sees a sender
        /// that no longer matches and queues nothing. An invalid buy-in stops right after that
        /// cleanup.
        /// </summary>
        [UISynchronizationRequired]
        private void PerformBuyIn(BuyinInfo buyIn)
        {
            DebugUtil.AssertNotNull(buyIn);
            if (Table.IsTournament)
                return;

            if (m_BuyInView != null)
            {
                var previousBuyInView = m_BuyInView;
                // clear out immediately
                m_BuyInView = null;

                if (!previousBuyInView.IsClosed)
                {
                    // close the existing buyin view
                    previousBuyInView.Close(PDialogResult.Cancel);
                }
            }

            if (!buyIn.IsValid)
                return;


            var header = this.Zone.Game.Header as RingGameHeader;
            DebugUtil.AssertNotNull(header);

            var dialogsSvc = this.GetService<IDialogServices>();
            // The current amount starts at zero. Minimum and maximum come from the reservation in
            // the header's currency, and RatHole is passed through. The dialog times out after
            // BuyInTimeout seconds.
            m_BuyInView = new BuyInContent(header,
                new Money(header.Currency, 0), 
                new Money(header.Currency, buyIn.MinBuyIn), 
                new Money(header.Currency, buyIn.MaxBuyIn),
                buyIn.RatHole, header.Currency);
            DebugUtil.AssertNotNull(m_BuyInView);
            dialogsSvc.ShowDialog(m_BuyInView, PDialogModalMode.Modal,
                TimeSpan.FromSeconds(buyIn.BuyInTimeout)).DialogClosed += OnBuyInViewClosed;
        }

        /// <summary>
        /// On OK, queues a buy-in for the chosen amount in native units and then shows the play
        /// settings tab. Any other result queues Poker_CancelBuyInCmd. Results from a dialog no
        /// longer held in m_BuyInView are ignored.
        /// </summary>
        private void OnBuyInViewClosed(object sender, EventArgs e)
        {
            DebugUtil.AssertNotNull(Table);
            DebugUtil.Assert(m_BuyInView == sender, "unexpected sender");
            if (Table == null)
                return;

            if (m_BuyInView == sender)
            {
                if (m_BuyInView.DialogContentResult == PDialogResult.OK)
                {
                    this.Table.QueueGameCommand(new Poker_BuyInCmd(m_BuyInView.GetBuyInAmountInNative()));
                    ExecuteShowPlaySettingsTabCommand();
                }
                else
                    Table.QueueGameCommand(new Poker_CancelBuyInCmd());

                m_BuyInView = null;
            }
        }

        private void ExecuteShowPlaySettingsTabCommand()
        {
            // The as cast means a command that is not a RoutedUICommand is skipped without error.
            var cmd = PokerApplicationCommands.ShowPlaySettingsTab as RoutedUICommand;
            if (cmd != null)
            {
                cmd.Execute(null, this);
            };
        }

        /// <summary>
        /// Close handler for a ring-game rebuy. Unlike OnBuyInViewClosed, it sends nothing on a
        /// non-OK result and does not switch tabs.
        /// </summary>
        private void OnReBuyRinggameViewClosed(object sender, EventArgs e)
        {
            DebugUtil.AssertNotNull(Table);
            DebugUtil.Assert(m_BuyInView == sender, "unexpected sender");
            if (Table == null)
                return;

            if (m_BuyInView == sender)
            {
                if (m_BuyInView.DialogContentResult == PDialogResult.OK)
                    this.Table.QueueGameCommand(new Poker_BuyInCmd(m_BuyInView.GetBuyInAmountInNative()));
                m_BuyInView = null;
            }
        }

        /// <summary>
        /// Maps the dialog mode to a command. RebuySingle sends 1; RebuyDouble sends 2 if
        /// DoubleRebuy is set, otherwise 1; RebuyMultiple sends the chosen count; any other mode
        /// sends an add-on. Each command includes the gold card string, and a non-OK result sends
        /// nothing.
        /// </summary>
        private void OnTournamentBuyInViewClosed(object sender, EventArgs e)
        {
            DebugUtil.Assert(m_TournamentBuyInView == sender, "unexpected sender");

            if (m_TournamentBuyInView == sender)
            {
                if (m_TournamentBuyInView.DialogContentResult == PDialogResult.OK)
                {
                    if (m_TournamentBuyInView.BuyInMode == TournamentBuyInMode.RebuySingle)
                    {
                        this.Table.QueueGameCommand(new Poker_RebuyCmd(1, m_TournamentBuyInView.RedeemGoldCardString));
                    }
                    else if (m_TournamentBuyInView.BuyInMode == TournamentBuyInMode.RebuyDouble)
                    {
                        this.Table.QueueGameCommand(new Poker_RebuyCmd((m_TournamentBuyInView.DoubleRebuy? 2 : 1), m_TournamentBuyInView.RedeemGoldCardString));
                    }
                    else if (m_TournamentBuyInView.BuyInMode == TournamentBuyInMode.RebuyMultiple)
                    {
                        this.Table.QueueGameCommand(new Poker_RebuyCmd(m_TournamentBuyInView.RebuyMultiple, m_TournamentBuyInView.RedeemGoldCardString));
                    }
                    else
                    {
                        this.Table.QueueGameCommand(new Poker_AddonCmd(m_TournamentBuyInView.RedeemGoldCardString));
                    }
                }

                m_TournamentBuyInView = null;
            }
        }

        private void ExecutePlayerSeatRequest(object sender, ExecutedRoutedEventArgs e)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(Table);
            if (Table == null)
                return;

            // Parameters that are not ints are ignored.
            if (e.Parameter == null || !(e.Parameter is int))
                return;

            int seatNo = (int)e.Parameter;

            var lobby = ServiceLocator.Get<GameLobby>();
            // When not logged in, a modeless login dialog opens. The seat is requested only after
            // an OK result, and through ExecuteGameCommand instead of QueueGameCommand.
            if (!lobby.IsLoggedIn)
            {
                var dialogs = GetService<IDialogServices>();
                var content = dialogs.ShowDialog<UserLoginContent>(TORRILOR.View.PDialogModalMode.Modeless);
                content.AddCloseAction(() =>
                    {
                        if (content.DialogContentResult == TORRILOR.View.PDialogResult.OK)
                            this.Table.ExecuteGameCommand(new Poker_RequestSeatCmd(seatNo));
                    }
                    );
                return;
            }
            Table.QueueGameCommand(new Poker_RequestSeatCmd(seatNo));
        }

        private void ExecuteChangeDeck(object sender, ExecutedRoutedEventArgs e)
        {
        }


        /// <summary>
        /// Non-string parameters are ignored, and the text is passed to the table unchanged.
        /// </summary>
        private void ExecutePlayerChat(object sender, ExecutedRoutedEventArgs e)
        {
            TORRILOR.Util.DebugUtil.AssertNotNull(Table);
            if (Table == null)
                return;

            if (e.Parameter == null || !(e.Parameter is String))
                return;

            string content = (string)e.Parameter;
            this.Table.QueueGameCommand(new Poker_PlayerChatCmd(content));
        }

        /// <summary>
        /// Shows the add-on dialog through the hosting BaseWindow with a 60-second timeout. Nothing
        /// opens when there is no table or the container is not a BaseWindow.
        /// </summary>
        private void ExecutePlayerAddon(object sender, ExecutedRoutedEventArgs e)
        {
            if (Table == null)
            {
                return;
            }
            var baseWindow = ViewContainer as BaseWindow;
            if (baseWindow == null)
            {
                return;
            }

            this.m_TournamentBuyInView = new TournamentBuyInContent(Zone.Game.Header as TournamentHeader, TournamentBuyInMode.Addon);
            baseWindow.ShowDialog(this.m_TournamentBuyInView, PDialogModalMode.Modal,
                              TimeSpan.FromSeconds(60)).DialogClosed += OnTournamentBuyInViewClosed;
        }

        /// <summary>
        /// Tournament rebuys choose a mode: single by default, double when the player has zero
        /// chips and more than one rebuy is allowed, and multiple whenever rebuys are unlimited,
        /// which overrides double. Example: zero chips, RebuyMaxCount 3 and limited rebuys gives
        /// RebuyDouble. Ring-game rebuys open BuyInContent with the player's current money and the
        /// table's limits, with a 30-second timeout.
        /// </summary>
        private void ExecutePlayerRebuy(object sender, ExecutedRoutedEventArgs e)
        {
            if (Table == null)
            {
                return;
            }

            var baseWindow = ViewContainer as BaseWindow;
            if (baseWindow == null)
            {
                return;
            }
            if(Table.IsTournament)
            {
                var me = Table.GetMe();
                // No dialog opens for a tournament when this player is not found at the table.
                if (me != null)
                {
                    var header = this.Zone.Game.Header as TournamentHeader;
                    var mode = TournamentBuyInMode.RebuySingle;
                    if (me.Money.Amount == 0 && header.RebuyMaxCount > 1)
                    {
                        mode = TournamentBuyInMode.RebuyDouble;
                    }
                    if(header.Rebuy.RebuyUnlimited)
                    {
                        mode = TournamentBuyInMode.RebuyMultiple;
                    }
						
                    this.m_TournamentBuyInView = new TournamentBuyInContent(header, mode);
                    baseWindow.ShowDialog(this.m_TournamentBuyInView, PDialogModalMode.Modal,
                                          TimeSpan.FromSeconds(60)).DialogClosed += OnTournamentBuyInViewClosed;
                }
            }
            else
            {
                var header = this.Zone.Game.Header as RingGameHeader;
                // Reuses m_BuyInView, the field PerformBuyIn also uses, but attaches
                // OnReBuyRinggameViewClosed as the close handler.
                this.m_BuyInView = new BuyInContent(header,
                    Table.GetMe().Money,
                    new Money(header.Currency, Table.MinBuyIn),
                    new Money(header.Currency, Table.MaxBuyIn), false,
                    Table.Currency);
                baseWindow.ShowDialog(this.m_BuyInView, PDialogModalMode.Modal, TimeSpan.FromSeconds(30)).DialogClosed += OnReBuyRinggameViewClosed;
            }
        }
    }
}
