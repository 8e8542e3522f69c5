/*
 * Wires the client's application commands to handler methods. The constructor fills one list of
 * WPF CommandBindings, and setting Window appends that whole list to the window's CommandBindings,
 * so commands routed to that window reach these methods. Many handlers resolve a skin URL property
 * to a WebLink and pass it to DisplayWebLink, which may first demand a login and may fetch an
 * external session ID before showing the page. Others open dialogs on Window or act through the
 * GameLobby that ServiceLocator returns on each access. Login-gated handlers give EnforceUserLogin
 * a delegate that calls the same handler again after the login dialog closes, so anything a
 * handler does before its gate runs again on that retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Threading;

using TORRILOR;
using TORRILOR.Model;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Controllers;
using TORRILOR.Service;
using TORRILOR.View;
using TORRILOR.Web;
using TORRILOR.Util;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Game;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Common;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Metrics;
using TORRILOR.Model.ORM;

using CommonUI;
using CommonUI.Controls;
using CommonUI.Debug;
using CommonUI.Service;
using CommonUI.Windows;

using PokerClient.UI;
using PokerClient.UI.Dialogs;
using PokerClient.UI.Filters;
using PokerClient.UI.Windows;
using PokerClient.UI.GameViews;
using PokerClient.UI.LobbyViews;
using PokerClient.UI.Dialogs.Content;
using PokerClient.UI.CommandHandlers;

using TORRILOR.Notifications;
using PokerClient.Services;
using TORRILOR.Rewards;

namespace PokerClient.UI
{
    /// <summary>
    /// One instance holds a single list of bindings. Deriving from DependencyObject lets Window be
    /// a registered dependency property whose change callback installs that list. Implementing
    /// IEnumerable&lt;CommandBinding&gt; lets callers read the same list, including whatever
    /// WindowLayoutCommandHandlers added to it.
    /// </summary>
    public class DefaultCommandHandlers : DependencyObject, IEnumerable<CommandBinding>
    {
        #region Dependency Properties

        /// <summary>
        /// The metadata callback fires only when the stored value actually changes, so assigning
        /// the same window twice adds the bindings once. Assigning a different window adds them
        /// there as well and leaves them on the previous window.
        /// </summary>
        public static readonly DependencyProperty WindowProperty =
            DependencyProperty.Register("Window", typeof(BaseWindow), typeof(DefaultCommandHandlers),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnWindowPropertyChanged)));

        /// <summary>
        /// The CLR wrapper does more than SetValue, because it also hands the window to the layout
        /// handlers. A value that reaches the dependency property some other way, such as a direct
        /// SetValue or a binding, runs the change callback but does not update
        /// _windowLayoutCommandHandlers.Window.
        /// </summary>
        public BaseWindow Window
        {
            get { return (BaseWindow)(GetValue(WindowProperty)); }
            set
            {
                // SetValue runs OnWindowPropertyChanged synchronously when the value changes, so
                // the bindings are already on the new window before the layout handlers hear of
                // it.
                SetValue(WindowProperty, value);
                _windowLayoutCommandHandlers.Window = value;
            }
        }

        /// <summary>
        /// Static change callback for WindowProperty, where d is the owning instance. Clearing
        /// Window to null adds nothing and removes nothing from the window that had the bindings.
        /// </summary>
        private static void OnWindowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DefaultCommandHandlers _this = (DefaultCommandHandlers)d;
            if (_this.Window != null)
            {
                // Adds the entire list in one call, layout bindings included, because Register
                // wrote them into this same list during construction.
                _this.Window.CommandBindings.AddRange(_this._bindings);
            }
        }

        #endregion

        #region Instance Variables

        /// <summary>
        /// Created in the constructor before InitBindings, which calls its Register. Its Window is
        /// kept in step only through this class's Window setter.
        /// </summary>
        private readonly WindowLayoutCommandHandlers _windowLayoutCommandHandlers;

        /// <summary>
        /// Filled once by InitBindings and not changed afterwards. The same list object is added to
        /// windows and returned by both enumerators.
        /// </summary>
        private readonly List<CommandBinding> _bindings=new List<CommandBinding>();

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Window null, so the bindings are built now but reach a window only when Window is
        /// assigned later.
        /// </summary>
        public DefaultCommandHandlers()
            : this(null)
        { }

        /// <summary>
        /// Order matters here. The layout handlers must exist before InitBindings calls Register on
        /// them, and Window is assigned last so the change callback adds the finished list. With a
        /// null window no callback runs, because the value stays at its default of null.
        /// </summary>
        public DefaultCommandHandlers(BaseWindow window)
        {
            // The layout handlers receive the window here and again through the Window setter two
            // lines below.
            _windowLayoutCommandHandlers = new WindowLayoutCommandHandlers(window);
            InitBindings();
            Window = window;
        }
        #endregion

        #region Init Bindings

        /// <summary>
        /// Maps each PokerApplicationCommands entry to its handler. Only four bindings supply a
        /// CanExecute handler: Login, CreateAccount, DisplayAccountValidateEmail and RecoverNotes.
        /// WPF treats a binding that has an Executed handler but no CanExecute handler as enabled.
        /// </summary>
        private void InitBindings()
        {
            // DisplayCashier and DisplayCashierSummary both end at the CashierSummary URL
            // property.
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashier, ExecuteDisplayCashier));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayMyAccount, ExecuteDisplayMyAccount));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayBankrollProtection, ExecuteDisplayBankrollProtection));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisableBankrollProtection, ExecuteDisableBankrollProtection));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayHelp, ExecuteDisplayHelp));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayHelpLink, ExecuteDisplayHelpLink));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayIntroPage, ExecuteDisplayIntroPage));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewards, ExecuteDisplayRewards));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayOptions, ExecuteDisplayOptions));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAbout, ExecuteDisplayAbout));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayFirstTime, ExecuteDisplayFirstTime));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayOptionsEditTheme, ExecuteDisplayOptionsEditTheme));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenCasinoGame, ExecuteOpenCasinoGame));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayWebLink, ExecuteDisplayWebLink));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayWebLinkNewWindow, ExecuteDisplayWebLinkNewWindow));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ProcessUri, ExecuteProcessUri));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ProcessLicense, ExecuteProcessLicense));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ToggleSlideOutPane, ExecuteToggleSlideOutPane));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenWaitListDialog, ExecuteOpenWaitListDialog));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenMyTournamentsDialog, ExecuteOpenMyTournamentsDialog));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTournamentLobby, ExecuteOpenTournamentLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTSLobby, ExecuteOpenTSLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenExternalGame, ExecuteOpenExternalGame));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.RemindMe, ExecuteRemindMe));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.TakeMySeat, ExecuteTakeMySeat));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.Login, ExecuteLogin, CanExecuteLogin));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayPlayerStatistics, ExecuteDisplayPlayerStatistics));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.Register, ExecuteRegister));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ReEnter, ExecuteReEnter));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.UnRegister, ExecuteUnRegister));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.CreateAccount, ExecuteCreateAccount, CanExecuteCreateAccount));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.PlayerRebuy, ExecutePlayerRebuy));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.ForgotPassword, ExecuteDisplayForgotPassword));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.TermsAndConditions, ExecuteDisplayTermsAndConditions));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.PlayNow, ExecutePlayNow));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.ConfigQuickSeatSitAndGo, ExecuteConfigQuickSeatSitAndGo));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ConfigQuickSeatRingGame, ExecuteConfigQuickSeatRingGames));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenZone, ExecuteOpenZone));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ShowGameLobby, ExecuteShowGameLobby));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.PlayerStandUpTable, ExecutePlayerStandUp));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.PlayerLeaveTable, ExecuteLeaveTable));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.TablePlus, ExecuteTablePlus));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ResetFiltersToDefault, ExecuteResetFiltersToDefault));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.EditRingGameSortOrder, ExecuteEditSortOrder));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.EditTournamentSortOrder, ExecuteEditSortOrder));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.ReloadTranslations, ExecuteReloadTranslations));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ReloadAssets, ExecuteReloadAssets));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ReloadFonts, ExecuteReloadFonts));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.SetAssetsSource, ExecuteSetAssetsSource));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.BrowseAssetsSource, ExecuteBrowseAssetsSource));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayTranslationEditor, ExecuteDisplayTranslationEditor));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplaySkinAssetViewer, ExecuteDisplaySkinAssetViewer));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayMetricsViewer, ExecuteDisplayMetricsViewer));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayConsole, ExecuteDisplayConsole));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayUITestDialog, ExecuteDisplayUITestDialog));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayDirectInputTest, ExecuteDisplayDirectInputTest));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayImageCacheWindow, ExecuteDisplayImageCacheWindow));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.CreateMemoryDump, ExecuteCreateMemoryDump));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ThrowException, ExecuteThrowException));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.RestoreDefaultSettings, ExecuteRestoreDefaultSettings));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.SendNotifierMessage, ExecuteSendNotifierMessage));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.SendRegisterForDummyTournament, ExecuteSendRegisterForDummyTournament));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.SendTournamentBlastMessage, ExecuteSendTournamentBlastMessage));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.SendSystemMessage, ExecuteSendSystemMessage));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.AwardGoldCard, ExecuteAwardGoldCard));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.ForceSmallMainLobbyMode, ExecuteForceSmallMainLobbyMode));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTestWindow, ExecuteOpenTestWindow));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTestWindowGame, ExecuteOpenTestWindowGame));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTestWindowOmaha, ExecuteOpenTestWindowOmaha));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenTestWindowTelesina, ExecuteOpenTestWindowTelesina));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.OpenWebTestWindow, ExecuteOpenWebTestWindow));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.ReconnectAllGameWindows, ExecuteReconnectAllGameWindows));

            // Register is handed this same list, so any bindings it adds travel with the rest to
            // every window and through the enumerators.
            this._windowLayoutCommandHandlers.Register(_bindings);

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountValidateEmail, ExecuteDisplayAccountValidateEmail, CanExecuteDisplayAccountValidateEmail));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountVIPStatus, ExecuteDisplayAccountVIPStatus));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountChangeAvatar, ExecuteDisplayAccountChangeAvatar));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountChangeNickname, ExecuteDisplayAccountChangeNickname));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountChangeEmail, ExecuteDisplayAccountChangeEmail));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountChangePersonalDetails, ExecuteDisplayAccountChangePersonalDetails));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayAccountChangePassword, ExecuteDisplayAccountChangePassword));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.RecoverNotes, ExecuteRecoverNotes, CanExecuteRecoverNotes));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayTournamentsLobby, ExecuteDisplayTournamentsLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRinggamesLobby, ExecuteDisplayRinggamesLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplaySitnGoLobby, ExecuteDisplaySitnGoLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCeeloLobby, ExecuteDisplayCeeloLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayBlackJackLobby, ExecuteDisplayBlackJackLobby));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayJackPotLobby, ExecuteDisplayJackPotLobby));
			_bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayFenveroBlackJack, ExecuteDisplayFenveroBlackJack));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierSummary, ExecuteDisplayCashierSummary));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierDeposit, ExecuteDisplayCashierDeposit));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierCashOut, ExecuteDisplayCashierCashOut));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierHistory, ExecuteDisplayCashierHistory));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierDepositLimits, ExecuteDisplayCashierDepositLimits));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierTransfer, ExecuteDisplayCashierTransfer));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayCashierResponsibleGaming, ExecuteDisplayCashierResponsibleGaming));

            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsHome, ExecuteDisplayRewardsHome));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsSummary, ExecuteDisplayRewardsSummary));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsFpp, ExecuteDisplayRewardsFpp));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsDrariRos, ExecuteDisplayRewardsDrariRos));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsDailyLottery, ExecuteDisplayRewardsDailyLottery));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsGoldCards, ExecuteDisplayRewardsGoldCards));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsGoldChips, ExecuteDisplayRewardsGoldChips));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsMatchAndWin, ExecuteDisplayRewardsMatchAndWin));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsGoldCardRace, ExecuteDisplayRewardsGoldCardRace));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsExchange, ExecuteDisplayRewardsExchange));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsPendingBonus, ExecuteDisplayRewardsPendingBonus));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayRewardsGoldCardCollection, ExecuteDisplayRewardsGoldCardCollection));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplayReferAFriend, ExecuteDisplayReferFriend));
            _bindings.Add(new CommandBinding(PokerApplicationCommands.DisplaySubmitBug, ExecuteDisplaySubmitBug));
        }
        #endregion

        #region Simple Accessors

        /// <summary>
        /// Looked up from ServiceLocator on every access rather than cached, so handlers use
        /// whichever GameLobby is registered at that moment. Only the Login and CreateAccount
        /// CanExecute handlers guard against it being null.
        /// </summary>
        protected GameLobby Lobby
        {
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        /// <summary>
        /// Non-blocking login gate. It returns true at once when a user is signed in. Otherwise it
        /// shows the login dialog, attaches successfulLoginAction to it through AddCloseAction, and
        /// returns false so the caller stops. Callers pass a delegate that checks Lobby.IsLoggedIn
        /// before re-running the handler with the same sender and args, so a dialog closed without
        /// signing in leads to nothing more.
        /// </summary>
        private bool EnforceUserLogin(TORRILOR.Util.Action successfulLoginAction)
        {
            if (Lobby.IsLoggedIn) return true;

            // Without a window there is nowhere to show the login dialog, so the caller is told
            // not to proceed and no retry is queued.
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return false;

            IDialogContent content = Window.ShowDialog<UserLoginContent>(PDialogModalMode.ModalChild);
            content.AddCloseAction(successfulLoginAction);
            return false;
        }

        /// <summary>
        /// Blocking form: returns true only if the user was signed in already or the modal login
        /// dialog ended with OK (the login dialog closes with OK once signed in).
        /// </summary>
        private bool EnforceUserLogin()
        {
            if (Lobby.IsLoggedIn) return true;

            DebugUtil.AssertNotNull(Window);
            if (Window == null) return false;

            IDialogContent content = Window.ShowDialog<UserLoginContent>(PDialogModalMode.ModalChild);
            // Any result other than OK, Cancel and None included, returns false. The Ceelo,
            // BlackJack and JackPot lobby handlers then return without switching the view.
            if (content.DialogContentResult != PDialogResult.OK) return false;

            return true;
        }

        #endregion

        #region Executes

        private void ExecuteDisplayCashier(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierSummary);
            e.Handled = true;
        }

        private void ExecuteDisplayMyAccount(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountSummary);
            e.Handled = true;
        }

        private void ExecuteDisplayBankrollProtection(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.DisplayBankrollProtection);
            e.Handled = true;
        }

        private void ExecuteDisableBankrollProtection(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.DisableBankrollProtection);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the same summary page as DisplayRewardsHome and DisplayRewardsSummary, but without
        /// their explicit login gate. Only the link's own RequiresLogin flag can ask for a login
        /// here.
        /// </summary>
        private void ExecuteDisplayRewards(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.RewardsSummary);
        }

        /// <summary>
        /// Prefers the skin's Help URL. A skin that defines none gets a built-in InfoWindow that
        /// carries two help content objects instead.
        /// </summary>
        private void ExecuteDisplayHelp(object sender, ExecutedRoutedEventArgs e)
        {
            if (WebViewUtil.DoesUrlExist(SkinUrlPropertyNames.Help))
            {
                DisplayUrl(SkinUrlPropertyNames.Help);
                e.Handled = true;
            }
            else
            {
                HelpInfoViewModel hvm = new HelpInfoViewModel();
                hvm.Static = new HelpContent();
                hvm.Static2 = new HelpContent2();

                InfoWindow wnd = new InfoWindow(hvm);
                // DisplayInfoView shows the window only when the browser service is the internal
                // one. With another service nothing appears, yet the command is still marked
                // handled below.
                DisplayInfoView(wnd);

                e.Handled = true;
            }
        }

        private void ExecuteDisplayHelpLink(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is the name of a SkinUrlPropertyNames member as a string; for example,
            // "CashierDeposit" parses to SkinUrlPropertyNames.CashierDeposit. A null, empty or
            // non-string parameter returns without handling the command.
            string skinUrlPropStr = e.Parameter as string;
            if (string.IsNullOrEmpty(skinUrlPropStr)) return;
            
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member. A numeric string is also accepted and converted to that value, even if
            // no member has it.
            SkinUrlPropertyNames urlProp = (SkinUrlPropertyNames)Enum.Parse(typeof(SkinUrlPropertyNames), skinUrlPropStr);
             
            DisplayUrl(urlProp);
            e.Handled = true;
        }

        private void ExecuteDisplayIntroPage(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.IntroPage);
            e.Handled = true;
        }

        private void ExecuteDisplayAccountValidateEmail(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountValidateEmail);
            e.Handled = true;
        }

        /// <summary>
        /// Enabled only for a signed-in user whose email is not yet validated. The &amp;&amp; stops
        /// before Lobby.User is read when nobody is signed in.
        /// </summary>
        private void CanExecuteDisplayAccountValidateEmail(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Lobby.IsLoggedIn && !Lobby.User.IsEmailValidated;
        }

        private void ExecuteDisplayAccountVIPStatus(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountVIPStatus);
            e.Handled = true;
        }

        /// <summary>
        /// Unlike the other account items, which are web pages, the avatar change opens the Options
        /// dialog at its Avatar tab and passes the command parameter on to ShowTab.
        /// </summary>
        private void ExecuteDisplayAccountChangeAvatar(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            Window.ShowDialog<OptionsContent>(PDialogModalMode.ModelessChild).ShowTab(OptionTabIdentifier.Avatar, OptionSubTabIdentifier.Unknown, e.Parameter);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the same Options dialog as DisplayOptions, but straight at the theme editor
        /// sub-tab, and forwards the parameter.
        /// </summary>
        private void ExecuteDisplayOptionsEditTheme(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null)
                return;
            Window.ShowDialog<OptionsContent>(PDialogModalMode.ModelessChild).ShowTab(OptionTabIdentifier.Themes, OptionSubTabIdentifier.Themes_Edit, e.Parameter);
            e.Handled = true;
        }

        private void ExecuteDisplayAccountChangeNickname(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountChangeNickname);
            e.Handled = true;
        }

        private void ExecuteDisplayAccountChangeEmail(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountChangeEmail);
            e.Handled = true;
        }

        private void ExecuteDisplayAccountChangePersonalDetails(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountChangePersonalDetails);
            e.Handled = true;
        }

        private void ExecuteDisplayAccountChangePassword(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.AccountChangePassword);
            e.Handled = true;
        }
        #region Recover Notes
        private void CanExecuteRecoverNotes(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when a user is signed in. The execute handler below also requires the
            // window to be the main lobby.
            e.CanExecute = Lobby.IsLoggedIn;
        }

        private void ExecuteRecoverNotes(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            // From any other window type the command does nothing but is still marked handled.
            if (Window is MainLobbyWindow)
                Window.ShowDialog<NotesRecoveryContent>(PDialogModalMode.ModelessChild);
           
            e.Handled = true;
        }
        #endregion

        private void ExecuteDisplayCashierSummary(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierSummary);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierDeposit(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierDeposit);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierCashOut(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierCashOut);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierHistory(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierHistory);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierDepositLimits(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierDepositLimits);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierTransfer(object sender, ExecutedRoutedEventArgs e)
        {
            // The Transfer command maps to the CashierMobileDepositing URL property, not to one
            // named after transfers.
            DisplayUrl(SkinUrlPropertyNames.CashierMobileDepositing);
            e.Handled = true;
        }

        private void ExecuteDisplayCashierResponsibleGaming(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CashierResponsibleGaming);
            e.Handled = true;
        }

        /// <summary>
        /// Login-gated pattern shared by several rewards handlers. When nobody is signed in,
        /// EnforceUserLogin shows the login dialog with a delegate that calls this same method
        /// again with the original sender and args, and this first call returns. On the second call
        /// IsLoggedIn is true, the gate passes and the page opens; the link's own RequiresLogin
        /// check in DisplayWebLink then passes as well.
        /// </summary>
        private void ExecuteDisplayRewardsPendingBonus(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsPendingBonus(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsPendingBonus);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsHome(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsHome(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsSummary);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsSummary(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsSummary(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsSummary);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsFpp(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsFpp(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsFpp);
            e.Handled = true;
        }

        /// <summary>
        /// Not gated here, unlike most rewards pages. It asks for a login only if the skin marks
        /// the link RequiresLogin.
        /// </summary>
        private void ExecuteDisplayRewardsDailyLottery(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.RewardsDailyLottery);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsGoldCards(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsGoldCards(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsGoldCards);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsMatchAndWin(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsMatchAndWin(sender, e);
            }))
                return;

            DisplayUrl(SkinUrlPropertyNames.RewardsMatchAndWin);
            e.Handled = true;
        }

        /// <summary>
        /// Likewise ungated here; only the link's RequiresLogin flag can ask for a login.
        /// </summary>
        private void ExecuteDisplayRewardsGoldCardRace(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.RewardsGoldCardRace);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsGoldChips(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsGoldChips(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsGoldChips);
            e.Handled = true;
        }

        private void ExecuteDisplayRewardsDrariRos(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteDisplayRewardsDrariRos(sender, e);
            }))
                return;
            DisplayUrl(SkinUrlPropertyNames.RewardsDrariRos);
            e.Handled = true;
        }

        /// <summary>
        /// Builds the gold exchange link from one of three parameter shapes. A TournamentEntry has
        /// its EntryGoldCards text parsed into a GoldCard. A KeyValuePair of GoldCard and a flag
        /// supplies the card and the tournament-or-SNG argument. Anything else yields no card and
        /// false. The login state is passed to the URL builder rather than enforced here.
        /// </summary>
        private void ExecuteDisplayRewardsExchange(object sender, ExecutedRoutedEventArgs e)
        {
            object goldCard = null;
            bool TournamentOrSngEntry = false;
            if (e.Parameter != null && e.Parameter is TournamentEntry)
            {
                TournamentEntry entry = (TournamentEntry)e.Parameter;
                // An entry with null or empty EntryGoldCards leaves goldCard null, so the page
                // opens without a card.
                if (!string.IsNullOrEmpty(entry.EntryGoldCards))
                    goldCard = GoldCard.Parse(entry.EntryGoldCards);
            }
            else if (e.Parameter != null && e.Parameter is KeyValuePair<GoldCard, Boolean>)
            {
                // The unboxing cannot fail, because the is-test above matched this exact
                // KeyValuePair<GoldCard, Boolean> type.
                var goldCardPair = (KeyValuePair<GoldCard, Boolean>)e.Parameter;
                goldCard = goldCardPair.Key;
                TournamentOrSngEntry = goldCardPair.Value;
                // goldCard is declared as object so both branches can share it, and it is cast
                // back here to read the card's rank.
                if (((GoldCard)goldCard).Card.Rank == TORRILOR.Game.Common.Rank.Ace)
                {
                    // A card of Ace rank is not passed on as it is. It is replaced by a new
                    // GoldCard built from the constant arguments shown, with the default Rank
                    // value and the Spades suit.
                    goldCard = new GoldCard(1, new TORRILOR.Game.Common.Card(default(TORRILOR.Game.Common.Rank), TORRILOR.Game.Common.Suit.Spades), 0);
                }
            }

            // The final false is what separates this page from the collection page below, which
            // passes true and no card.
            DisplayWebLink(WebViewUtil.GetGoldExchangeUrl(Lobby.IsLoggedIn, goldCard, TournamentOrSngEntry, false));
            e.Handled = true;
        }
        private void ExecuteDisplayRewardsGoldCardCollection(object sender, ExecutedRoutedEventArgs e)
        {
            // Always shows the collection view, passing no card, false for the entry flag and true
            // as the final argument.
            DisplayWebLink(WebViewUtil.GetGoldExchangeUrl(Lobby.IsLoggedIn, null, false, true));
            e.Handled = true;
        }

        private void ExecuteDisplayReferFriend(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.ReferAFriend);
            e.Handled = true;
        }

        /// <summary>
        /// Every skin-URL command funnels through here. The property is resolved to a WebLink at
        /// the moment of the call, so the current skin's value is the one used.
        /// </summary>
        private void DisplayUrl(SkinUrlPropertyNames urlName)
        {
            DisplayWebLink(WebViewUtil.GetUrl(urlName));
        }

        /// <summary>
        /// Shows a WebLink in one of two ways after an optional login gate. Links that need an
        /// external session ID wait for a refresh request and are shown by
        /// OnCompleteRefreshExternalSessionId; all others are displayed at once against Window. The
        /// gate applies only when the link's RequiresLogin is set, and its retry calls this method
        /// again with the same link.
        /// </summary>
        private void DisplayWebLink(WebLink link)
        {
            if (link.RequiresLogin && !EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    DisplayWebLink(link);
            }))
                return;

            // The session-ID path ties the request to the link through req.Tag2, which is set
            // right after the completion callback is hooked to req.Completed.
            // OnCompleteRefreshExternalSessionId reads the link back from the request it receives
            // as state.
            if (link.IsExternalSessionIdRequired())
            {
                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                LobbyRequest req = (LobbyRequest)lobby.RefreshExternalSessionID();
                EventHelper.RaiseAsync(req.Completed, new SendOrPostCallback(OnCompleteRefreshExternalSessionId), req);
                req.Tag2 = link;
            }
            else
            {
                link.Display(Window);
            }
        }

        /// <summary>
        /// New-window variant of DisplayWebLink. It applies the same RequiresLogin gate and fetches
        /// the balance first for the MyBalance page. It then either takes the same external
        /// session-ID path, which ends in link.Display(Window), or opens a fresh BrowserWindow
        /// titled with the skin's application title.
        /// </summary>
        private void DisplayWebLinkNewWindow(WebLink link)
        {
            if (link.RequiresLogin && !EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    DisplayWebLink(link);
            }))
                return;

            MainLobbyWindow win;
            win = Application.Current.MainWindow as MainLobbyWindow;
            // Uri's == operator compares the two URIs by value, so a link built elsewhere for the
            // same address still matches. The balance is fetched only when the application's main
            // window is a MainLobbyWindow.
            if ((link.Uri == WebViewUtil.GetUrl(SkinUrlPropertyNames.MyBalance).Uri) && win != null)
            {
                win.GetPlayersBalance();//get the balance before displayin the balance history window
            }

            if (link.IsExternalSessionIdRequired())
            {
                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                LobbyRequest req = (LobbyRequest)lobby.RefreshExternalSessionID();
                EventHelper.RaiseAsync(req.Completed, new SendOrPostCallback(OnCompleteRefreshExternalSessionId), req);
                req.Tag2 = link;
            }
            else
            {
                // A new BrowserWindow is created on every call, so each execution opens another
                // browser window.
                BrowserWrapper browser = new BrowserWrapper(new BrowserWindow(TORRILOR.Skinning.Skin.Current.ApplicationTitle));
                browser.Navigate(link, Window);
            }
        }

        /// <summary>
        /// Acts only when the registered IWebBrowserService is an InternalWebBrowserService; with
        /// any other service the content is not shown. A null browser from GetBrowser also ends the
        /// call. The browser navigates to the element before its window is shown.
        /// </summary>
        private void DisplayInfoView(UIElement content)
        {
            IWebBrowserService browserService = ServiceLocator.Get<IWebBrowserService>();

            if (browserService is InternalWebBrowserService)
            {
                BrowserWrapper browser = ((InternalWebBrowserService)browserService).GetBrowser(true, true, TORRILOR.Skinning.Skin.Current.ApplicationTitle, string.Empty);
                if (browser == null) return;
                browser.Window.Navigate(content);
                browser.Window.Show();
            }
        }

        /// <summary>
        /// Completion callback for the external session-ID refresh, where state is the LobbyRequest
        /// itself. The WebLink stored in Tag2 is shown against the current Window. If state is not
        /// a LobbyRequest or Tag2 holds no WebLink, nothing happens.
        /// </summary>
        [UISynchronizationRequired]
        private void OnCompleteRefreshExternalSessionId(object state)
        {
            LobbyRequest req = state as LobbyRequest;
            if (req != null)
            {
                WebLink link = req.Tag2 as WebLink;
                if (link != null)
                {
                    link.Display(Window);
                }
            }
        }

        /// <summary>
        /// Launches a casino game page. The parameter must be a string array of exactly two items,
        /// provider then game; for example, {"p1","g7"} sets the launcher link's "provider"
        /// parameter to "p1" and its "game" parameter to "g7". Any other parameter, or a launcher
        /// link without parameters, returns without showing anything.
        /// </summary>
        private void ExecuteOpenCasinoGame(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null) return;
            string[] param = e.Parameter as string[];

            if (param == null || param.Length != 2) return;

            WebLink link = WebViewUtil.GetUrl(SkinUrlPropertyNames.CasinoGameLauncher);
            if (link == null || link.Parameters == null) return;

            foreach (WebLinkParameter p in link.Parameters)
            {
                // Names are matched with string.Equals, which is ordinal and case-sensitive. A
                // launcher link that lacks one of the two names keeps its own values, and the new
                // values are written into the parameter objects of the link GetUrl returned.
                if (p.Name.Equals("provider"))
                    p.Value = param[0];
                if (p.Name.Equals("game"))
                    p.Value = param[1];
            }
            DisplayWebLink(link);
        }

        /// <summary>
        /// The parameter must already be a WebLink; anything else is ignored and left unhandled.
        /// </summary>
        private void ExecuteDisplayWebLink(object sender, ExecutedRoutedEventArgs e)
        {
            WebLink link = e.Parameter as WebLink;
            if (link == null) return;
            DisplayWebLink(link);
        }

        private void ExecuteDisplayWebLinkNewWindow(object sender, ExecutedRoutedEventArgs e)
        {
            WebLink link = e.Parameter as WebLink;
            if (link == null) return;
            DisplayWebLinkNewWindow(link);
        }

        /// <summary>
        /// Accepts a Uri, or a string that is first expanded through the current skin's
        /// ResolvePropertyValue and then parsed with UriUtil.TryParse. An IUriInterceptor gets the
        /// first chance at each non-empty URI. Only when it answers UriInterceptorCommand.None is
        /// the URI shown as a plain web page.
        /// </summary>
        private void ExecuteProcessUri(object sender, ExecutedRoutedEventArgs e)
        {
            Uri uri = e.Parameter as Uri;
            if (uri == null)
            {
                string val = e.Parameter as string;
                if (!string.IsNullOrEmpty(val) && TORRILOR.Skinning.Skin.Current != null)
                {
                    val = TORRILOR.Skinning.Skin.Current.ResolvePropertyValue(val);
                }
                uri = UriUtil.TryParse(val);
            }

            // The && chain calls the interceptor only for a non-null URI with a non-empty
            // OriginalString, so an unparsable or empty value never reaches it.
            if (uri != null && !string.IsNullOrEmpty(uri.OriginalString) && ServiceLocator.Get<IUriInterceptor>().ProcessUri(uri, Window) == UriInterceptorCommand.None)
            {
                WebLink link = new WebLink(uri);
                // The URI is shown as given, with AddDefaultParameters and ShowInternalNavigation
                // both switched off.
                link.AddDefaultParameters = false;
                link.ShowInternalNavigation = false;
                DisplayWebLink(link);
            }
        }

        /// <summary>
        /// Runs a command after a licence check. The parameter is an object array: [0] the
        /// SkinLicense, [1] the ICommand to run, [2] its parameter and an optional [3]
        /// IInputElement target. Fewer than three elements does nothing. [0] and [1] are hard
        /// casts, so wrong types there throw InvalidCastException.
        /// </summary>
        private void ExecuteProcessLicense(object sender, ExecutedRoutedEventArgs e)
        {
            object[] parms = e.Parameter as object[];
            if (parms != null)
            {
                if (parms.Length >= 3)
                {
                    SkinLicense license = (SkinLicense)parms[0];
                    // May be null. Outside the skin-specific branch below, a null URI means the
                    // command is never run.
                    Uri licenseUri = LicenseManager.GetLicenseUri(license.Content);

                    // For this one skin ID no stored acceptance is consulted. The fixed notice is
                    // asked each time, with OK continuing and Cancel stopping.
                    if (Skin.Current.SkinID == "PWRPOKEREU")
                    {
                        if (Window.ShowMessage(TranslatedText.FromString("Please note this product is not licensed in the jurisdiction of Malta. Do you want to continue?"),
                                               TranslatedText.FromString("Licencing Notice"), PMessageBoxButton.OKCancel, true).DialogContentResult == PDialogResult.OK)
                        {
                            ICommand initialCommand = (ICommand)parms[1];
                            // With exactly three elements the command runs through
                            // ICommand.Execute. With four and an IInputElement in [3], it is cast
                            // to RoutedCommand and executed on that target, so routing starts
                            // there. Four elements with another [3], or more than four, run
                            // nothing. The cast throws if the command is not a RoutedCommand.
                            if (parms.Length == 3)
                            {
                                initialCommand.Execute(parms[2]);
                            }
                            else if (parms.Length == 4 && parms[3] is IInputElement)
                            {
                                ((RoutedCommand)initialCommand).Execute(parms[2], parms[3] as IInputElement);
                            }
                        }
                    }
                    else if (licenseUri != null)
                    {
                        // Asks for acceptance only when the licence is not already accepted for
                        // this name and content URI; a licence whose text the skin lacks is never
                        // accepted. The command runs only once the closed dialog's result is
                        // OK or Yes (LicenseContent accepts with Yes).
                        PDialogResult result = ServiceLocator.Get<LicenseManager>().IsLicenseAccepted(license.Name, licenseUri.OriginalString) ? PDialogResult.OK : PDialogResult.Cancel;
                        // Cancel here only means "not accepted yet". The licence dialog is then
                        // shown modally through IDefaultDialogServices rather than Window, and its
                        // result replaces this one.
                        if (result == PDialogResult.Cancel)
                        {

                            IDialogContent lwvm = new LicenseContent((SkinLicense)parms[0]);
                            ServiceLocator.Get<IDefaultDialogServices>().ShowDialog(lwvm, PDialogModalMode.ModalChild);
                            result = lwvm.DialogContentResult;
                        }

                        if (result == PDialogResult.OK || result == PDialogResult.Yes)
                        {
                            // Same execution rules by array length as in the skin-specific branch
                            // above.
                            ICommand initialCommand = (ICommand)parms[1];
                            if (parms.Length == 3)
                            {
                                initialCommand.Execute(parms[2]);
                            }
                            else if (parms.Length == 4 && parms[3] is IInputElement)
                            {
                                ((RoutedCommand)initialCommand).Execute(parms[2], parms[3] as IInputElement);
                            }
                        }
                    }
                }
            }
        }

        private void ExecuteDisplaySubmitBug(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.HelpSubmitBug);
            e.Handled = true;
        }

        #region GameLobby Dialogs
        /// <summary>
        /// Marks the command handled and does nothing else here.
        /// </summary>
        private void ExecuteToggleSlideOutPane(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Opens the wait list dialog for a ring game. Login is enforced first, with a retry. The
        /// target table comes from a RingGameHeader's default zone or from a RingGameTableHeader
        /// parameter. With no table and no wait list dialog already open, a message is shown
        /// instead.
        /// </summary>
        private void ExecuteOpenWaitListDialog(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteOpenWaitListDialog(sender, e);
            }))
                return;

            RingGameTableHeader tableHdr = null;

            if (e.Parameter is RingGameHeader)
            {
                tableHdr = ((RingGameHeader)e.Parameter).DefaultZone as RingGameTableHeader;
            }
            else if (e.Parameter is RingGameTableHeader)
            {
                tableHdr = e.Parameter as RingGameTableHeader;
            }

            // An open wait list dialog allows a call without a table. The dialog is shown again,
            // and its zone is set by the loop below.
            WaitListContent wl = Window.FindDialog<WaitListContent>();
            if (wl == null && tableHdr == null)
            {
                // Brand new wait list but we don't know which ring
                Window.ShowMessage(new TranslatedText(TranslationId.client_cantWaitListForRing));
                return;
            }
            else
            {
                // BasedOnZone is always overwritten. A call without a table therefore resets an
                // open dialog to the first ring game in the lobby's list rather than keeping its
                // earlier zone.
                wl = Window.ShowDialog<WaitListContent>(PDialogModalMode.Modeless);
                wl.BasedOnZone = tableHdr;
                if (wl.BasedOnZone == null)
                {
                    // Find the first ring game we have
                    foreach (GameHeader gameHdr in Lobby.ReadOnlyGames(null))
                    {
                        if (gameHdr is RingGameHeader)
                        {
                            wl.BasedOnZone = ((RingGameHeader)gameHdr).DefaultZone as RingGameTableHeader;
                            break;
                        }
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Options, About and FirstTime all open as modeless child dialogs of Window. A null Window
        /// skips them and leaves the command unhandled.
        /// </summary>
        private void ExecuteDisplayOptions(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            Window.ShowDialog<OptionsContent>(PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        private void ExecuteDisplayAbout(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            Window.ShowDialog<AboutContent>(PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        private void ExecuteDisplayFirstTime(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            Window.ShowDialog<FirstTimeContent>(PDialogModalMode.ModelessChild);
            e.Handled = true;
        }
        #endregion

        #region GameLobbyView Commands
        /// <summary>
        /// Switches the main lobby window's grid view. Window must be non-null and
        /// Application.Current.MainWindow must be a MainLobbyWindow. The view changes on that main
        /// window whichever window raised the command.
        /// </summary>
        private void ExecuteDisplayTournamentsLobby(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView(TORRILOR.Skinning.SkinGridLobbyView.SkinGridLobbyViewType.PokerTournament);
        }

        private void ExecuteDisplayRinggamesLobby(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView(TORRILOR.Skinning.SkinGridLobbyView.SkinGridLobbyViewType.PokerRingGame);
        }

        private void ExecuteDisplaySitnGoLobby(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView(TORRILOR.Skinning.SkinGridLobbyView.SkinGridLobbyViewType.PokerSitAndGo);
        }
        /// <summary>
        /// Uses the blocking login form. If the login dialog ends without OK, the view stays as it
        /// is and no retry follows. The two strings passed to SetNewView are used as given.
        /// </summary>
        private void ExecuteDisplayCeeloLobby(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin())
                return;
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView("FenveroCeeLo", "CeeLo");
        }
        private void ExecuteDisplayBlackJackLobby(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin())
                return;
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView("FenveroBlackJack", "FenveroBJ");
        }
        private void ExecuteDisplayJackPotLobby(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin())
                return;
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            if (Application.Current.MainWindow == null) return;
            if (!(Application.Current.MainWindow is MainLobbyWindow)) return;

            ((MainLobbyWindow)Application.Current.MainWindow).SetNewView("TopJack", "TopJackMoneyGames");
        }

		/// <summary>
		/// sender is the element whose CommandBindings hold this binding, that is, the window these
		/// bindings were added to. Only a GameWindow in Replay mode gets the ...Play URL property;
		/// every other sender gets the plain one. Both go through DisplayWebLink and its login
		/// gate.
		/// </summary>
		private void ExecuteDisplayFenveroBlackJack(object sender, ExecutedRoutedEventArgs e)
        {
			if (sender is GameWindow && ((GameWindow)sender).TableGameMode == GameMode.Replay) {
				DisplayWebLink(WebViewUtil.GetUrl("FenveroMiniBlackJackPlay"));
			} else {
				DisplayWebLink(WebViewUtil.GetUrl("FenveroMiniBlackJack"));
			}
        }

        /// <summary>
        /// Same login-retry pattern as the rewards pages. The returned dialog content is not used
        /// further.
        /// </summary>
        private void ExecuteOpenMyTournamentsDialog(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteOpenMyTournamentsDialog(sender, e);
            }))
                return;

            IDialogContent wl = Window.ShowDialog<MyTournamentsContent>(PDialogModalMode.Modeless);
            e.Handled = true;
        }

        /// <summary>
        /// Opens a tournament's lobby from either a GameHeader or an ID in any form whose ToString
        /// gives the ID. For example, an ID parameter of 1234 becomes "1234" and is looked up with
        /// Lobby.Find; "-1" or an unknown ID ends in the can't-find message. Nothing happens while
        /// the lobby is disconnected or the parameter is null.
        /// </summary>
        private void ExecuteOpenTournamentLobby(object sender, ExecutedRoutedEventArgs e)
        {
            if (!Lobby.IsConnected || e.Parameter == null) return;
            string tourneyID = string.Empty;
            GameHeader gameHeader = e.Parameter as GameHeader;
            if (gameHeader == null)
            {
                tourneyID = e.Parameter.ToString();
                if (!string.IsNullOrEmpty(tourneyID) && tourneyID != "-1")
                {
                    gameHeader = Lobby.Find(tourneyID, typeof(TournamentHeader));
                }
            }

            if (gameHeader != null)
            {
                // A GameHeader parameter is assumed to be a TournamentHeader; the cast throws for
                // any other header type.
                tourneyID = ((TournamentHeader)gameHeader).TournamentID.ToString();
            }

            // Both routes must end with a header and an ID that is neither empty nor "-1" before
            // anything opens.
            if (gameHeader == null || string.IsNullOrEmpty(tourneyID) || tourneyID == "-1")
            {
                Window.ShowMessage(new TranslatedText(TranslationId.client_cantFindTourney));
                return;
            }

            try
            {
                // The wait cursor covers the synchronous Lobby.Open call, and finally resets it
                // even if Open throws. It sets Arrow rather than restoring whatever cursor was
                // there before.
                Window.Cursor = Cursors.Wait;
                Lobby.Open(gameHeader);
            }
            finally
            {
                Window.Cursor = Cursors.Arrow;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens a tournament series lobby by TSID. The search runs in a named task because
        /// FindTournamentGames waits for a lobby refresh, and the task posts its UI work back
        /// through UISynchronizationContext.
        /// </summary>
        private void ExecuteOpenTSLobby(object sender, ExecutedRoutedEventArgs e)
        {
            if (!Lobby.IsConnected || e.Parameter == null) return;
            string tsid = e.Parameter.ToString();
            if (string.IsNullOrEmpty(tsid) || tsid == "-1")
                return;
            if (!string.IsNullOrEmpty(tsid) && tsid != "-1")
            {
                string taskName = "Open TSID";
                TaskManager tmgr = ServiceLocator.Get<TaskManager>();
                Task t = tmgr.DefaultContext.Find(taskName);
                // A pending "Open TSID" task is cancelled so that only the latest request
                // proceeds. Cancellation is checked once, at the start of RunExecuteOpenTSLobby,
                // so a task already past that check still finishes.
                if (t != null) t.Cancel(); //The user click really fast, so we cancel the task.
                // tsid is passed as the task state and read back with ToString in
                // RunExecuteOpenTSLobby.
                tmgr.CreateTask(this, taskName,
                        new TaskCallback(RunExecuteOpenTSLobby),
                        tsid, null);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Returns the tournaments of the "PokerTournament" filter whose TSID, as a string, equals
        /// tsID, with the fullest first. When refresh is true it waits for the lobby to refresh
        /// that filter, which is why it is called from the task. The Where and OrderBy run only
        /// when the caller enumerates the result.
        /// </summary>
        private IEnumerable<GameHeader> FindTournamentGames(bool refresh, string tsID)
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);

            TournamentFilter filter = new TournamentFilter("PokerTournament", new TranslatedText(TranslationId.all), null);

            PredicateGameFilter predicateFilter = new PredicateGameFilter();
            predicateFilter.Persistent = false;
            predicateFilter.Predicate = delegate(GameHeader header)
            {
                // Compares string forms: TSID 12 matches "12" but not "012". The cast assumes the
                // filter yields only tournament headers.
                return ((TournamentHeader)header).TSID.ToString() == tsID;
            };

            // Get the list of tournaments
            if (refresh)
            {
                lobby.RefreshGamesAndWait(filter);
            }

            GameList list = lobby.Games(filter);
            IEnumerable<GameHeader> items = list.Where(x => predicateFilter.Include(x));
            // Sorts by fill ratio so the fullest tournament comes first. For example, 45
            // registered of 50 gives 0.9, ahead of 10 of 100 at 0.1. The filter only yields
            // tournament headers, so the ring game branch is a fallback for the cast. A MaxPlayers
            // of 0 is given a ratio of 0 instead of being divided by.
            IEnumerable<GameHeader> result = items.OrderByDescending<GameHeader, decimal>(x => (x is RingGameHeader) ? (decimal)((RingGameHeader)x).PlayersPlaying : (((TournamentHeader)x).MaxPlayers == 0 ? 0m : (decimal)((TournamentHeader)x).RegisteredPlayers / ((TournamentHeader)x).MaxPlayers));

            return result;
        }

        /// <summary>
        /// Runs inside the "Open TSID" task. A single matching tournament is opened whatever its
        /// state. With several matches, the first in fill order whose state is Registering or
        /// Seating is opened; with none, the can't-find message appears. Example: A at 45/50 in
        /// another state, B at 10/100 Registering and C at 0/0 Registering are ordered A (0.9), B
        /// (0.1), C (0); A is skipped and B opens.
        /// </summary>
        void RunExecuteOpenTSLobby(TORRILOR.Threading.Task task, object state)
        {
            if (task.IsCanceled) return;
            string tsID = state == null ? string.Empty : state.ToString();
            if (string.IsNullOrEmpty(tsID)) return;
            
            bool opened = false;
            // ToList runs the deferred query, including the refresh, exactly once.
            List<GameHeader> items = FindTournamentGames(true, tsID).ToList();
            if (items.Count() == 1 && items[0] is TournamentHeader)
            {
                PokerGameHeader hdr = (PokerGameHeader)items[0];
                // Opening is posted through UISynchronizationContext rather than called here, and
                // GameLobby.FromService supplies the lobby when the post runs.
                UISynchronizationContext.RaiseAsync(new TORRILOR.Util.Action(delegate()
                {
                    GameLobby.FromService.Open(hdr);
                }));
            }
            else
            {
                foreach (PokerGameHeader hdr in items)
                {
                    if (hdr is TournamentHeader)
                    {
                        TournamentHeader t = hdr as TournamentHeader;
                        if (t.State == TournamentState.Registering || t.State == TournamentState.Seating)
                        {
                            // The posted delegate captures this local copy. The loop breaks right
                            // after, so exactly one open is posted.
                            PokerGameHeader hdrToOpen = hdr;
                            UISynchronizationContext.RaiseAsync(new TORRILOR.Util.Action(delegate()
                            {
                                GameLobby.FromService.Open(hdrToOpen);
                            }));
                            opened = true;
                            break;
                        }
                    }
                }
                if (!opened)
                {
                    UISynchronizationContext.RaiseAsync(new TORRILOR.Util.Action(delegate()
                    {
                        // Window is read when the posted delegate runs, not when the task started.
                        Window.ShowMessage(new TranslatedText(TranslationId.client_cantFindTourney));
                    }));
                }
            }
        }

        private void ExecuteOpenExternalGame(object sender, ExecutedRoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Requires a TournamentHeader parameter; any other value only logs a warning. The reminder
        /// is shown only when a NotifierService resolves.
        /// </summary>
        private void ExecuteRemindMe(object sender, ExecutedRoutedEventArgs e)
        {
            TournamentHeader tourney = e.Parameter as TournamentHeader;
            if (tourney != null)
            {
                NotifierService notifier = ServiceLocator.Get<NotifierService>();
                DebugUtil.AssertNotNull(notifier);
                if (notifier != null)
                {
                    notifier.ShowReminder(tourney);
                }
            }
            else
            {
                Log.Warning("RemindMe command expecting a TournamentHeader parameter");
            }
        }

        /// <summary>
        /// Needs a TournamentHeader. ClearClosed on the window manager runs for that tournament
        /// before the lobby refreshes its connected games. Any other parameter only logs a warning.
        /// </summary>
        private void ExecuteTakeMySeat(object sender, ExecutedRoutedEventArgs e)
        {
            TournamentHeader tourney = e.Parameter as TournamentHeader;
            if (tourney != null)
            {
                IWindowManager windowManager = ServiceLocator.Get<IWindowManager>();
                windowManager.ClearClosed(tourney);
                Lobby.RefreshConnectedGames(tourney);
            }
            else
            {
                Log.Warning("TakeMySeat command expecting a TournamentHeader parameter");
            }
        }

        #region Login Dialogs
        /// <summary>
        /// When a user is already signed in, it shows a message naming the current login ID and
        /// leaves the command unhandled. Otherwise the login dialog opens and
        /// LoginContent_DialogClosed is attached to its DialogClosed event.
        /// </summary>
        private void ExecuteLogin(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            if (Lobby.IsLoggedIn)
            {
                Window.ShowMessage(new TranslatedText(TranslationId.client_useDifferentLoginName, Lobby.User.LoginID));

            }
            else
            {
                IDialogContent content = Window.ShowDialog<UserLoginContent>(PDialogModalMode.ModalChild);
                content.DialogClosed += new EventHandler(LoginContent_DialogClosed);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the login dialog closing. The launch page is shown only in a skin that defines
        /// the URL_LaunchPage property, only when the dialog's result is None, and only if that
        /// property holds a WebLink; client shutdown is then requested. Any other result, or a skin
        /// without the property, leaves the client running.
        /// </summary>
        private void LoginContent_DialogClosed(object sender, EventArgs e)
        {
            UserLoginContent content = sender as UserLoginContent;
            if (content == null) return;

            if (Skin.Current.HasProperty("URL_LaunchPage"))
            {
                if (content.DialogContentResult == PDialogResult.None)
                {
                    WebLink link = Skin.Current.GetValue("URL_LaunchPage", null) as WebLink;
                    if (link != null)
                    {
                        link.Display();
                    }
                    // Shutdown is queued with RaiseAsync rather than requested inside the close
                    // handler, and the launch page is displayed before it.
                    EventHelper.RaiseAsync(new UIAction(delegate
                    {
                        TORRILORApplication.Current.RequestClientShutdown();
                    }));
                }
            }
        }

        /// <summary>
        /// Disabled while no GameLobby resolves or while a user is signed in, so bound controls
        /// turn disabled after login.
        /// </summary>
        private void CanExecuteLogin(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Lobby != null && !Lobby.IsLoggedIn;
        }
        #endregion

        /// <summary>
        /// Same rule as Login: account creation is enabled only for a signed-out user.
        /// </summary>
        private void CanExecuteCreateAccount(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Lobby != null && !Lobby.IsLoggedIn;
        }

        /// <summary>
        /// Unlike most gated handlers, the login callback here calls ShowPlayerStatsWindow
        /// directly. That method checks IsLoggedIn itself, so a login dialog closed without signing
        /// in shows nothing.
        /// </summary>
        private void ExecuteDisplayPlayerStatistics(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            if (!Lobby.IsLoggedIn)
            {
                EnforceUserLogin( delegate
                {
                    ShowPlayerStatsWindow();
                });
            }
            else
            {
                ShowPlayerStatsWindow();
            }
        }

        private void ShowPlayerStatsWindow()
        {
            if (Lobby.IsLoggedIn)
            {
                // A non-null PlayerStatsWindow.This is focused instead of opening another window,
                // so repeated executions reuse one window.
                if (PlayerStatsWindow.This == null)
                {
                    Window.ShowDialog<PlayerStatsWindow>(PDialogModalMode.Modeless);
                }
                else
                {
                    PlayerStatsWindow.This.Focus();
                }
            }
        }

        private void ExecuteCreateAccount(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.CreateAccount);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the rebuy dialog for a TournamentHeader parameter; other parameters return
        /// silently. Unlike the register and re-entry dialogs, this one is shown with a 60-second
        /// TimeSpan argument.
        /// </summary>
        private void ExecutePlayerRebuy(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            GameHeader gameHeader = e.Parameter as GameHeader;
            if (gameHeader == null) return;

            if (!(gameHeader is TournamentHeader)) return;

            TournamentHeader header = (TournamentHeader)gameHeader;
            // The mode is chosen in order, with later checks overriding earlier ones. A
            // RebuyMaxCount of 1 keeps RebuySingle, a count of 3 gives RebuyDouble, and
            // RebuyUnlimited gives RebuyMultiple whatever the count.
            TournamentBuyInMode mode = TournamentBuyInMode.RebuySingle;
            if (header.RebuyMaxCount > 1)
                mode = TournamentBuyInMode.RebuyDouble;
            if (header.Rebuy.RebuyUnlimited)
                mode = TournamentBuyInMode.RebuyMultiple;

            TournamentBuyInContent content = new TournamentBuyInContent(header, mode);
            Window.ShowDialog(content, PDialogModalMode.ModelessChild, TimeSpan.FromSeconds(60));

            e.Handled = true;
        }

        /// <summary>
        /// Accepts only a BasicTable of SitAndGo type. The save-on-OK handler is attached before
        /// the dialog is shown, so it is in place when the dialog closes.
        /// </summary>
        private void ExecuteConfigQuickSeatSitAndGo(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            BasicTable sender_BasicTable = e.Parameter as BasicTable;
            if (sender_BasicTable == null) return;
            if (sender_BasicTable.Type != BasicTableType.SitAndGo) return;
            QuickSeatSitAndGoConfigurationContent content = new QuickSeatSitAndGoConfigurationContent(sender_BasicTable);
            SaveQuickSeatOnOK(content, e);
            Window.ShowDialog(content, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }
        /// <summary>
        /// Ring-game counterpart of the handler above. It accepts only a CashGame BasicTable and
        /// uses the same save-on-OK wiring.
        /// </summary>
        private void ExecuteConfigQuickSeatRingGames(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;
            BasicTable sender_BasicTable = e.Parameter as BasicTable;
            if (sender_BasicTable == null) return;
            if (sender_BasicTable.Type != BasicTableType.CashGame) return;
            QuickSeatRingGamesConfigurationContent content = new QuickSeatRingGamesConfigurationContent(sender_BasicTable);
            SaveQuickSeatOnOK(content, e);
            Window.ShowDialog(content, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        /// <summary>
        /// Saves the quick-seat settings of the basic lobby whose table raised the command when its
        /// settings dialog closes with OK.
        /// </summary>
        private static void SaveQuickSeatOnOK(CommonUI.Dialogs.Content.DialogContentBase content, ExecutedRoutedEventArgs e)
        {
            // The lobby control is found now, from the command's OriginalSource, and captured by
            // the close handler. OriginalSource must be a DependencyObject or the cast throws. If
            // it is not inside a BasicLobbyCtrl, nothing is saved on OK. The control's DataContext
            // must be a BasicLobbyView.
            PokerClient.UI.Controls.BasicLobbyCtrl lobbyCtrl = ((DependencyObject)e.OriginalSource).FindParent<PokerClient.UI.Controls.BasicLobbyCtrl>();
            content.DialogClosed += (sender, args) =>
            {
                // Saving happens only for OK; any other result leaves the stored tables as they
                // were.
                if (content.DialogContentResult == PDialogResult.OK && lobbyCtrl != null)
                {
                    ((BasicLobbyView)lobbyCtrl.DataContext).SaveTablesToStorage();
                }
            };
        }

        private void ExecuteDisplayForgotPassword(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.ForgotPassword);
            e.Handled = true;
        }

        private void ExecuteDisplayTermsAndConditions(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayUrl(SkinUrlPropertyNames.TermsConditions);
            e.Handled = true;
        }

        /// <summary>
        /// Registers for a tournament in a fixed order: parameter checks, then a metrics event,
        /// then the login gate with retry, then an already-registered check, and finally the buy-in
        /// dialog in BuyIn mode.
        /// </summary>
        private void ExecuteRegister(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            GameHeader gameHeader = e.Parameter as GameHeader;
            if (gameHeader == null) return;

            if (!(gameHeader is TournamentHeader)) return;

            // Source is the sender's type name, or "Unknown" when sender is null.
            ServiceLocator.Get<IMetricsManager>().Report(new TournamentRegistrationEvent { Source = sender != null ? sender.GetType().Name : "Unknown" });

            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteRegister(sender, e);
            }))
                return;

            // When already registered, it shows a message with the tournament's title and marks
            // the command handled without opening the dialog.
            if (Lobby.IsRegistered(gameHeader))
            {
                Window.ShowMessage(new TranslatedText(TranslationId.client_alreadyRegistered, gameHeader.Title));
                e.Handled = true;
                return;
            }

            TournamentBuyInContent content = new TournamentBuyInContent((TournamentHeader)gameHeader, TournamentBuyInMode.BuyIn);
            Window.ShowDialog(content, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the buy-in dialog in ReEntry mode. The parameter is either
        /// PokerTableTournamentReEnterArgs, whose TournamentID is looked up in the lobby, or the
        /// TournamentHeader itself. Anything else, or an ID of "-1", shows the can't-find message.
        /// Login is enforced, with a retry, before the parameter is read.
        /// </summary>
        private void ExecuteReEnter(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            if (!EnforceUserLogin( delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteReEnter(sender, e);
            }))
                return;

            PokerTableTournamentReEnterArgs args = e.Parameter as PokerTableTournamentReEnterArgs;

            string tourneyID = string.Empty;
            GameHeader gameHeader = null;


            if (args != null)
            {
                tourneyID = args.TournamentID.ToString();
                if (!string.IsNullOrEmpty(tourneyID) && tourneyID != "-1")
                {
                    gameHeader = Lobby.Find(tourneyID, typeof(TournamentHeader));
                }
            }
            else
            {
                TournamentHeader hdr = e.Parameter as TournamentHeader;
                if (hdr != null)
                {
                    tourneyID = hdr.TournamentID.ToString();
                }
                gameHeader = hdr;
            }

            if (gameHeader == null || string.IsNullOrEmpty(tourneyID) || tourneyID == "-1")
            {
                Window.ShowMessage(new TranslatedText(TranslationId.client_cantFindTourney));
                return;
            }

            TournamentBuyInContent content = new TournamentBuyInContent((TournamentHeader)gameHeader, TournamentBuyInMode.ReEntry);
            Window.ShowDialog(content, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        /// <summary>
        /// Unregisters only after several checks: the same checks as Register (a tournament header,
        /// login with retry), then a check that the user is registered, then an OK/Cancel
        /// confirmation. Only OK calls Lobby.UnRegister.
        /// </summary>
        private void ExecuteUnRegister(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            GameHeader gameHeader = e.Parameter as GameHeader;
            if (gameHeader == null) return;

            if (!(gameHeader is TournamentHeader)) return;

            if (!EnforceUserLogin(delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteUnRegister(sender, e);
            }))
                return;

            if (!Lobby.IsRegistered(gameHeader))
            {
                Window.ShowMessage(new TranslatedText(TranslationId.client_notRegistered, gameHeader.Title));
                e.Handled = true;
                return;
            }

            if (Window.ShowMessage(new TranslatedText(TranslationId.client_confirmUnregisterFull),
                                   new TranslatedText(TranslationId.client_QB_confirmUnregister),
                                   PMessageBoxButton.OKCancel, true).DialogContentResult == PDialogResult.OK)
            {
                Lobby.UnRegister(gameHeader);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The login gate runs before the parameter is examined, so a parameter that is not a
        /// BasicTable can still prompt a login. The metrics key is the fixed prefix joined to the
        /// table's TrackingId; for example, TrackingId "7" reports "PlayNow_ButtonItem7".
        /// </summary>
        private void ExecutePlayNow(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin( delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecutePlayNow(sender, e);
            }))
                return;

            BasicTable sender_BasicTable = e.Parameter as BasicTable;
            if (sender_BasicTable == null) return;
            ServiceLocator.Get<TORRILOR.Metrics.IMetricsManager>().Report("PlayNow_ButtonItem" + sender_BasicTable.TrackingId);
            sender_BasicTable.PlayNow();
        }

        /// <summary>
        /// Accepts four parameter shapes. A ZoneHeader opens as it is, and a GameHeader opens at
        /// its DefaultZone. A NamedArgumentList's "GameHeader" entry supplies the header, and its
        /// arguments go on to Lobby.Open. An IEnumerable of GameHeader and ZoneHeader items opens
        /// them one after another. Only that last branch enumerates argsEnum, so any other
        /// parameter type must not reach it.
        /// </summary>
        private void ExecuteOpenZone(object sender, ExecutedRoutedEventArgs e)
        {
            GameHeader gameHdr = e.Parameter as GameHeader;
            ZoneHeader zoneHdr = e.Parameter as ZoneHeader;
            NamedArgumentList argsList = e.Parameter as NamedArgumentList;
            IEnumerable argsEnum = e.Parameter as IEnumerable;
            if (argsList != null)
            {
                gameHdr = ((GameHeader)argsList.Get("GameHeader", null));
            }
            else
            {
                // Without a NamedArgumentList, zones open with NamedArgumentList.Empty, never with
                // null.
                argsList = NamedArgumentList.Empty;
            }
            if (zoneHdr == null && gameHdr != null)
            {
                zoneHdr = gameHdr.DefaultZone;
            }
            if (zoneHdr != null)
            {
                ProcessOpenZone(zoneHdr, argsList);
            }
            else
            {
                List<ZoneHeader> zoneHdrs = new List<ZoneHeader>();
                // Items of other types are skipped, as are GameHeaders whose DefaultZone is null.
                foreach (object hdrRaw in argsEnum)
                {
                    zoneHdr = null;
                    if (hdrRaw is GameHeader)
                    {
                        zoneHdr = ((GameHeader)hdrRaw).DefaultZone;
                    }
                    else if (hdrRaw is ZoneHeader)
                    {
                        zoneHdr = ((ZoneHeader)hdrRaw);
                    }

                    if (zoneHdr != null)
                    {
                        zoneHdrs.Add(zoneHdr);
                    }
                }
                OpenNextZoneInList(zoneHdrs, argsList);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens zones one per dispatcher pass, starting from the end of the list: [A, B, C] opens
        /// C, then B, then A. After each successful open the next is posted at Background priority.
        /// A refused open returns false and stops the rest. The list is consumed in place.
        /// </summary>
        private void OpenNextZoneInList(List<ZoneHeader> lst, NamedArgumentList argList)
        {
            if (lst.Count < 1)
                return;

            ZoneHeader zone = lst[lst.Count - 1];
            lst.RemoveAt(lst.Count - 1);
            if (ProcessOpenZone(zone, argList))
            {
                EventHelper.RaiseAsync(SynchronizationPriority.Background, new UIAction(delegate
                {
                    OpenNextZoneInList(lst, argList);
                }));
            }
        }

        /// <summary>
        /// Tries to open one zone and returns false when the open was refused with a message. The
        /// wait cursor covers the whole attempt, and finally resets it on every return. A zone that
        /// needs login for a signed-out user opens the login dialog with a retry and returns true,
        /// so a list of zones keeps going.
        /// </summary>
        private bool ProcessOpenZone(ZoneHeader zoneHdr, NamedArgumentList argList)
        {
            try
            {
                Window.Cursor = Cursors.Wait;
                if (zoneHdr == null)
                {
                    Window.ShowMessage(new TranslatedText(TranslationId.client_cantFindTable));
                    return false;
                }
                if (!zoneHdr.AllowAnonymousUsers && !Lobby.IsLoggedIn)
                {
                    EnforceUserLogin(delegate()
                    {
                        if (Lobby.IsLoggedIn)
                        {
                            Lobby.Open(zoneHdr);
                        }
                    });
                }
                else if (Lobby.IsConnected)
                {
                    TranslatedText disableReason;
                    // CanOpen supplies its own translated reason, which is shown as it is.
                    if (!zoneHdr.CanOpen(out disableReason))
                    {
                        Window.ShowMessage(disableReason);
                        return false;
                    }
                    else
                    {
                        GameManager gm = ServiceLocator.Get<GameManager>();
                        // Counts ring games, not windows: a ring game adds 1 if any view shows its
                        // default zone. Example: three ring games, two with views open, gives
                        // viewsOpen 2. Other zones of a ring game do not add to the count.
                        GameBase[] rings = gm.FindByType(typeof(RingGameHeader));
                        int viewsOpen = 0;
                        foreach(GameBase ring in rings)
                        {
                            viewsOpen += gm.FindAllViews(ring.Header.DefaultZone).Count > 0 ? 1 : 0;
                        }

                        // Both limits use >=, so a new zone is refused once the count already
                        // equals the limit: a signed-in user with 25 ring games showing cannot
                        // open a 26th. Tournament tables never enter this count.
                        if (!Lobby.IsLoggedIn)
                        {
                            // Anonymous users get at most 4 open ring games. At the 4th (viewsOpen
                            // == 4) the limit message is shown, then the login dialog (both wait
                            // until closed), and the zone is not opened.
                            if (viewsOpen >= 4)
                            {

                                Window.ShowMessage(new TranslatedText(TranslationId.client_cantOpenMoreThanXTablesAsAnon, 4));
                                Window.ShowDialog<UserLoginContent>(PDialogModalMode.ModalChild);
                                return false;
                            }
                        }
                        else if (viewsOpen >= 25)
                        {
                            Window.ShowMessage(new TranslatedText(TranslationId.client_cantOpenMoreThanXTables, 25), new TranslatedText(TranslationId.client_QB_bigTitle), PMessageBoxButton.OK, true);
                            return false;
                        }

                        // Reached only when connected, when CanOpen allows the zone and when the
                        // table limit is not hit.
                        Lobby.Open(zoneHdr, argList);

                    }
                }
                else
                {
                    // Applies when disconnected and the zone either allows anonymous users or the
                    // user is signed in; the other case took the login branch above.
                    Window.ShowMessage(new TranslatedText(TranslationId.client_cantOpenTable));
                    return false;
                }
            }
            finally
            {
                Window.Cursor = Cursors.Arrow;
            }
            return true;
        }

        /// <summary>
        /// Brings up the lobby for a table or game. A tournament table opens its tournament's
        /// default zone, if connected. Any other zone only activates the first lobby window,
        /// restoring it first if minimized. A parameter that is neither a ZoneHeader nor a
        /// GameHeader does nothing.
        /// </summary>
        private void ExecuteShowGameLobby(object sender, ExecutedRoutedEventArgs e)
        {
            ZoneHeader hdr = e.Parameter as ZoneHeader;
            if (hdr == null)
            {
                GameHeader gameHdr = e.Parameter as GameHeader;
                if (gameHdr != null)
                {
                    hdr = gameHdr.DefaultZone;
                }
            }
            if (hdr == null)
                return;

            if (hdr is TournamentTableHeader)
            {
                if (Lobby.IsConnected)
                    Lobby.Open(hdr.GameHeader.DefaultZone);
            }
            else
            {
                BaseWindow win = ServiceLocator.Get<WindowLayoutService>().FindFirstWindowByType(WindowType.LobbyWindow);
                if (win != null)
                {
                    if (win.WindowState == WindowState.Minimized)
                    {
                        win.WindowState = WindowState.Normal;
                    }
                    win.Activate();
                }
            }
        }

        /// <summary>
        /// Stands the player up only when the table is initialized, connected and has a seat
        /// assigned; otherwise nothing happens. While the player's cards are valid or the table
        /// state shows Folded, a message refuses it. LeaveTable is sent before an update-state
        /// command is queued for the table.
        /// </summary>
        private void ExecutePlayerStandUp(object sender, ExecutedRoutedEventArgs e)
        {
            BasePokerTableView gameView = e.Parameter as BasePokerTableView;
            if (gameView == null)
                return;

            PokerTableZone tbl = gameView.Table;
            if (tbl == null)
                return;
            if (tbl.IsInitialized && tbl.SessionState.IsConnected && tbl.IsSeatAssigned)
            {
                PokerPlayer me = tbl.GetMe();
                DebugUtil.AssertNotNull(me);
                if (me == null) return;
                if (me.Cards.IsValid || tbl.TableState.Folded)
                {
                    // The refusal goes through the table view's own dialog service rather than
                    // through Window.
                    gameView.GetService<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.client_cantLeaveSeatWhileInValidHand),
                                                                       new TranslatedText(TranslationId.client_QB_bigTitle),
                                                                       PMessageBoxButton.OK);
                    return;
                }
                tbl.LeaveTable();
                tbl.QueueGameCommand(new Poker_UpdateStateCmd());
            }
        }
        /// <summary>
        /// Closes a table view, with TryCloseGameView deciding whether to go ahead. If it does, the
        /// seat is left only when the table is initialized and connected, and the view is closed in
        /// either case. A false answer leaves both the table and the view untouched.
        /// </summary>
        private void ExecuteLeaveTable(object sender, ExecutedRoutedEventArgs e)
        {
            BasePokerTableView gameView = e.Parameter as BasePokerTableView;

            if (gameView == null)
                return;
            PokerTableZone pBaseTbl = gameView.Table;
            if (pBaseTbl == null) return;
            if (gameView.TryCloseGameView())
            {
                if (pBaseTbl.IsInitialized && pBaseTbl.SessionState.IsConnected)
                {
                    pBaseTbl.LeaveTable();
                    Log.Info(String.Format("User has closed the game window of {0}", pBaseTbl.Header.Title));
                }

                gameView.CloseGameView();
            }
        }


        /// <summary>
        /// Reconnects the active view of each game window through ReconnectAndCloseDialog. Lobby
        /// windows, and game windows whose active view is not a BaseView, are skipped.
        /// </summary>
        private void ExecuteReconnectAllGameWindows(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (BaseWindow wnd in ServiceLocator.Get<WindowLayoutService>().ActiveWindows)
            {
                if (wnd is GameWindow)
                {
                    BaseView view;
                    view = ((GameWindow)wnd).ActiveView as BaseView;
                    if (view != null)
                    {
                        view.ReconnectAndCloseDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Login is enforced, with a retry, before the parameter is checked. The dialog is built
        /// from the selected ring game's limit, game type and stakes.
        /// </summary>
        private void ExecuteTablePlus(object sender, ExecutedRoutedEventArgs e)
        {
            if (!EnforceUserLogin( delegate
            {
                if (Lobby.IsLoggedIn)
                    ExecuteTablePlus(sender, e);
            }))
                return;

            DebugUtil.AssertNotNull(Window);
            if (Window == null || e == null) return;

            // Table+ finds ring tables like this one: at a tournament table it does nothing.
            RingGameHeader selectedTable = e.Parameter as RingGameHeader;
            if (selectedTable == null) return;

            TablePlusContent c = new TablePlusContent(selectedTable.Limit, selectedTable.GameType, selectedTable.Stakes);
            Window.ShowDialog(c, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }


        /// <summary>
        /// Acts only on a MainLobbyWindow; from any other window the command is left unhandled.
        /// </summary>
        private void ExecuteResetFiltersToDefault(object sender, ExecutedRoutedEventArgs e)
        {
            if (Window == null)
            {
                return;
            }
            if (!(Window is MainLobbyWindow))
            {
                return;
            }
            ((MainLobbyWindow)Window).ResetFiltersToDefault();
            e.Handled = true;
        }

        /// <summary>
        /// Both sort-order commands open the column sort dialog for the lobby grid given as the
        /// parameter, or else for the grid the command was raised from (its context menu).
        /// </summary>
        private void ExecuteEditSortOrder(object sender, ExecutedRoutedEventArgs e)
        {
            DataGridView grid = (e.Parameter as DataGridView) ?? (e.OriginalSource as DataGridView);
            if (Window == null || grid == null) return;
            Window.ShowDialog(new EditColumnSortOrderContent { DataGridView = grid }, PDialogModalMode.ModelessChild);
            e.Handled = true;
        }

        /// <summary>
        /// Each translator reloads first, and RefreshAll then runs once after all of them, so
        /// refreshed text comes from the reloaded data.
        /// </summary>
        private void ExecuteReloadTranslations(object seneder, ExecutedRoutedEventArgs e)
        {
            foreach (ITranslate translator in ServiceLocator.Get<LocalizationManager>().Translators)
            {
                translator.Reload();
            }
            RuntimeTranslator.RefreshAll(false);
        }

        /// <summary>
        /// The global image cache is cleared before the reload, so images requested afterwards come
        /// from the reloaded assets rather than from the cache. Font dictionaries are reloaded
        /// last.
        /// </summary>
        private void ExecuteReloadAssets(object seneder, ExecutedRoutedEventArgs e)
        {
            SkinImageLoader.GlobalImageCache.Clear();
            ServiceLocator.Get<AssetManager>().ReloadAssets();
            ((WPFApplication)TORRILORApplication.Current).ReloadFontDictionaries();
        }

        private void ExecuteReloadFonts(object seneder, ExecutedRoutedEventArgs e)
        {
            ((WPFApplication)TORRILORApplication.Current).ReloadFontDictionaries();
        }

        /// <summary>
        /// A string parameter becomes the asset directory, and loading from a directory is enabled
        /// exactly when that string is non-empty, so null or "" switches it off. Unlike the browse
        /// command, this one does not flush the options.
        /// </summary>
        private void ExecuteSetAssetsSource(object seneder, ExecutedRoutedEventArgs e)
        {
            GameOptionsManager mgr = ServiceLocator.Get<GameOptionsManager>();
            mgr.Default.General.AssetDirectory = e.Parameter as string;
            mgr.Default.General.EnableLoadAssetsFromDirectory = !string.IsNullOrEmpty(mgr.Default.General.AssetDirectory);
            SkinImageLoader.GlobalImageCache.Clear();
            ServiceLocator.Get<AssetManager>().ReloadAssets();
            ((WPFApplication)TORRILORApplication.Current).ReloadFontDictionaries();
        }

        /// <summary>
        /// A cancelled folder dialog changes nothing. When a folder is chosen, the directory is
        /// stored, loading from it is enabled and the options are flushed. The image cache, assets
        /// and fonts then reload in the same order as ReloadAssets.
        /// </summary>
        private void ExecuteBrowseAssetsSource(object seneder, ExecutedRoutedEventArgs e)
        {

            GameOptionsManager mgr = ServiceLocator.Get<GameOptionsManager>();
            string dir;
            if (Window.BrowseFolderDialog(out dir, mgr.Default.General.AssetDirectory))
            {
                mgr.Default.General.AssetDirectory = dir;
                mgr.Default.General.EnableLoadAssetsFromDirectory = true;

                mgr.Default.Flush();
                SkinImageLoader.GlobalImageCache.Clear();
                ServiceLocator.Get<AssetManager>().ReloadAssets();
                ((WPFApplication)TORRILORApplication.Current).ReloadFontDictionaries();
            }
        }

        /// <summary>
        /// Each execution creates and shows another modeless instance; the other debug windows
        /// below behave the same way.
        /// </summary>
        private void ExecuteDisplayTranslationEditor(object sender, ExecutedRoutedEventArgs e)
        {
            DebugTranslationWindow dlg = new DebugTranslationWindow();
            dlg.Show();
        }

        private void ExecuteDisplaySkinAssetViewer(object sender, ExecutedRoutedEventArgs e)
        {
            DebugSkinWindow dlg = new DebugSkinWindow();
            dlg.Show();
        }

        private void ExecuteDisplayMetricsViewer(object sender, ExecutedRoutedEventArgs e)
        {
            DebugMetricsWindow dlg = new DebugMetricsWindow();
            dlg.Show();
        }

        private void ExecuteDisplayConsole(object sender, ExecutedRoutedEventArgs e)
        {
            DebugConsoleWindow dlg = new DebugConsoleWindow();
            dlg.Show();
        }

        private void ExecuteDisplayUITestDialog(object sender, ExecutedRoutedEventArgs e)
        {
            Window.ShowDialog<DialogUITestContent>(PDialogModalMode.Modeless);
        }

        private void ExecuteOpenWebTestWindow(object sender, ExecutedRoutedEventArgs e)
        {
            Window.ShowDialog(new WebTestContent(), PDialogModalMode.Modeless);
        }

        private void ExecuteDisplayDirectInputTest(object sender, ExecutedRoutedEventArgs e)
        {
            DebugDirectInputDlg dlg = new DebugDirectInputDlg();
            dlg.Show();
        }

        private void ExecuteDisplayImageCacheWindow(object sender, ExecutedRoutedEventArgs e)
        {
            DebugImageCacheWindow dlg = new DebugImageCacheWindow();
            dlg.Show();
        }


        private void ExecuteCreateMemoryDump(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the standard WPF MessageBox rather than the skinned dialogs, and only Yes
            // writes the dump.
            if (MessageBox.Show("This will create a file around 400-500MB in the logs folder.  The client will appear to freeze while it's creating the dump.  Do you want to continue?", "Memory Dump", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                MemoryDump.WriteMiniDump();
            }
        }

        private void ExecuteThrowException(object sender, ExecutedRoutedEventArgs e)
        {
            // Throws an ApplicationException every time it runs, and the exception propagates out
            // of the command's execution.
            throw new ApplicationException("Debug test exception");
        }

        private void ExecuteRestoreDefaultSettings(object sender, ExecutedRoutedEventArgs e)
        {
            DebugUtil.AssertNotNull(Window);
            if (Window == null) return;

            // Only OK restores the defaults, and a null GameOptionsManager skips the restore
            // without a message.
            if (Window.ShowMessage(new TranslatedText(TranslationId.options_general_areYouSureRestore), new TranslatedText(TranslationId.options_general_restoreTitle), PMessageBoxButton.OKCancel, true).DialogContentResult == PDialogResult.OK)
            {
                GameOptionsManager manager = ServiceLocator.Get<GameOptionsManager>();
                if (manager != null)
                {
                    manager.RestoreDefaults();
                }
            }
        }

        /// <summary>
        /// Waits 2000 ms through ThreadUtil.NormalSleep on whichever thread runs the command. It
        /// then shows a notification whose text ends in a random number, so repeated sends differ.
        /// </summary>
        private void ExecuteSendNotifierMessage(object seneder, ExecutedRoutedEventArgs e)
        {
            // Give the client time to setup before sending notifications
            ThreadUtil.NormalSleep(2000);
            UserNotification n = new UserNotification("Debug test from client " + RandomUtil.Next());
            ServiceLocator.Get<NotifierService>().ShowNotification(n);
        }

        /// <summary>
        /// Builds a throwaway TournamentHeader with a fresh GUID key inside an ORM transaction,
        /// starting 25 minutes from now in UTC. It then shows a register notification for that
        /// tournament. The values are set before the transaction ends.
        /// </summary>
        private void ExecuteSendRegisterForDummyTournament(object seneder, ExecutedRoutedEventArgs e)
        {
            TournamentHeader tourney = new TournamentHeader();
            IORMTransaction transaction = ServiceLocator.Get<ORMManager>().Begin();
            tourney.InitORM(Guid.NewGuid().ToString("n"), null, transaction);
            DictionaryBasedORMValueTable valuesTable = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "StartDate", DateTime.UtcNow.AddMinutes(25) }, { "Name", "Dummy Tournament" }, { "Description", "This is a dummy tournament that is used to test the notifier" } });
            tourney.UpdateValues(valuesTable, transaction);
            transaction.End();

            // The piece inserted into the translated template is a space, the description and a
            // full stop.
            string componentPieces = " " + tourney.Description + ".";
            TranslatedText override_ = new TranslatedText(TranslationId.client_register_for_tourney_notification_message, componentPieces);
            GameNotification gameNotification = new GameNotification(tourney, override_.ToString())
            {
                NotificationType = GameNotification.GameNotificationType.GroupRegisterAdvanced
            };
            ServiceLocator.Get<NotifierService>().ShowNotification(gameNotification);
        }

        /// <summary>
        /// Creates three NotificationItems, each in its own ORM transaction with a fresh GUID key
        /// and a random NotifyID, all in category 128. The first lasts 5 seconds, is marked for
        /// popup and chat, and carries TournamentID 47. The other two last 8 seconds each and are
        /// popup-only, with long texts. Nothing here calls the notifier; the items are only created
        /// and given values.
        /// </summary>
        private void ExecuteSendTournamentBlastMessage(object seneder, ExecutedRoutedEventArgs e)
        {
            //5 seconds - should appear in chat and popup window
            NotificationItem item = new NotificationItem();
            IORMTransaction transaction = ServiceLocator.Get<ORMManager>().Begin();
            item.InitORM(Guid.NewGuid().ToString("n"), null, transaction);
            DictionaryBasedORMValueTable valuesTable = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) {
                { "NotifyID", RandomUtil.Next() },
                { "NotifyCategoryID", 128 },
                { "Duration", 5 },
                { "Text", "This is a short tournament blast message." },
                { "PopupWindow", true },
                { "ChatWindow", true },
                { "TournamentID", 47 }
            });
            item.UpdateValues(valuesTable, transaction);
            transaction.End();

            //8 seconds - should appear in popup window only
            item = new NotificationItem();
            transaction = ServiceLocator.Get<ORMManager>().Begin();
            item.InitORM(Guid.NewGuid().ToString("n"), null, transaction);
            valuesTable = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) {
                { "NotifyID", RandomUtil.Next() },
                { "NotifyCategoryID", 128 },
                { "Duration", 8 },
                { "Text", "This is a long tournament blast message. So I'm going to keep typing until I think the message is long enough to force the message to scroll across the top of the screen. This should be enough now!" },
                { "PopupWindow", true },
                { "ChatWindow", false }
            });
            item.UpdateValues(valuesTable, transaction);
            transaction.End();

            //8 seconds - should appear in popup window only
            item = new NotificationItem();
            transaction = ServiceLocator.Get<ORMManager>().Begin();
            item.InitORM(Guid.NewGuid().ToString("n"), null, transaction);
            valuesTable = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) {
                { "NotifyID", RandomUtil.Next() },
                { "NotifyCategoryID", 128 },
                { "Duration", 8 },
                { "Text", "This is a long tournament blast message. So I'm going to keep typing until I think the message is long enough to force the message to scroll." },
                { "PopupWindow", true },
                { "ChatWindow", false }
            });
            item.UpdateValues(valuesTable, transaction);
            transaction.End();

        }

        /// <summary>
        /// Creates a single category-2 item, marked for popup and chat with a duration of 5, built
        /// the same way as the blast messages.
        /// </summary>
        private void ExecuteSendSystemMessage(object seneder, ExecutedRoutedEventArgs e)
        {
            //5 seconds - should appear in chat and popup window
            NotificationItem item = new NotificationItem();
            IORMTransaction transaction = ServiceLocator.Get<ORMManager>().Begin();
            item.InitORM(Guid.NewGuid().ToString("n"), null, transaction);
            DictionaryBasedORMValueTable valuesTable = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) {
                { "NotifyID", RandomUtil.Next() },
                { "NotifyCategoryID", 2 },
                { "Duration", 5 },
                { "Text", "This is a system notification." },
                { "PopupWindow", true },
                { "ChatWindow", true }
            });
            item.UpdateValues(valuesTable, transaction);
            transaction.End();
        }


        /// <summary>
        /// Simulates a gold card award on the first ring game found. It takes that game's first
        /// zone that is a RingGameTableZone and finds the non-public instance method
        /// PokerController_OnTableDealerChat on the base type of the table's runtime type. It
        /// invokes that method with DealerChatType.GetGC, a random seat and two fixed strings. With
        /// no ring game, no table zone or no such method, nothing is sent.
        /// </summary>
        private void ExecuteAwardGoldCard(object seneder, ExecutedRoutedEventArgs e)
        {
            GameBase[] rings = ServiceLocator.Get<GameManager>().FindByType(typeof(RingGameHeader));
            if (rings.Length == 0)
                return;
            GameBase ring = rings[0];
            for (int zone=0; zone<ring.ZoneCount; ++zone)
            {
                if (ring.GetZoneAt(zone) is RingGameTableZone)
                {
                    RingGameTableZone table = ((RingGameTableZone)ring.GetZoneAt(zone));
                    // Only one level up the hierarchy is searched, so if the table's type derives
                    // further the method is not found and the loop stops.
                    MethodInfo method = ((PokerTableZone)table).GetType().BaseType.GetMethod("PokerController_OnTableDealerChat", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (method == null)
                        break;
                    int seat = RandomUtil.Next(((PokerTableZone)table).MaxSeats);
                    DebugUtil.WriteLine(string.Format("Fake gold card sent to seat {0}", seat));
                    method.Invoke(table, new object[] { DealerChatType.GetGC, new string[] { seat.ToString(), "Player1", "2d" } });
                    // Returns after the first table, so at most one fake award is sent.
                    return;
                }
            }
        }

        /// <summary>
        /// Applies the small-monitor layout only on a MainLobbyWindow; other windows ignore the
        /// command.
        /// </summary>
        private void ExecuteForceSmallMainLobbyMode(object sender, ExecutedRoutedEventArgs e)
        {
            if (Window is MainLobbyWindow)
            {
                ((MainLobbyWindow)Window).SetupWindowForSmallMonitors(true);
            }
        }

        private static class TestClass
        {
            /// <summary>
            /// Cycles through the window list with no exit, so it runs until the process ends. For
            /// each window it moves the mouse to the window's centre and clicks on the UI thread,
            /// waits 150 ms, shows an alert if the window did not become active, and waits another
            /// 50 ms. After the last window it pauses 10.5 seconds and starts again from the first.
            /// </summary>
            public static void WindowActiveTest()
            {
                // Wait for the threads to startup
                List<BaseWindow> windows = ServiceLocator.Get<WindowLayoutService>().ActiveWindows;
                ThreadUtil.NormalSleep(1000);

                int w = 0;

                while (true)
                {
                    BaseWindow wnd = windows[w];
                    // Move to this window and click inside of it.
                    // We need the click to make it active
                    EventHelper.Raise(new UIAction(delegate()
                    {
                        // Centre point example: Left 100, Width 800, Top 50 and Height 600 give
                        // (500, 350), truncated to int.
                        CommonUI.Util.Win32Input.Move((int)(wnd.Left + wnd.Width / 2), (int)(wnd.Top + wnd.Height / 2));
                        CommonUI.Util.Win32Input.Click();
                    }));
                    // Wait a moment to see if we are active
                    ThreadUtil.NormalSleep(150);
                    // Make sure we are active
                    EventHelper.Raise(new UIAction(delegate()
                    {
                        if (!wnd.IsActive)
                        {
                            MessageBox.Show("Active FAIL!!!!!!!!");
                        }
                    }));
                    ThreadUtil.NormalSleep(50);
                    w++;

                    // Move on to the next window
                    if (w >= windows.Count)
                    {
                        ThreadUtil.NormalSleep(10500);
                        w = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Opens five GameWindows titled "Test 0" to "Test 4" and, three seconds later, starts
        /// WindowActiveTest over all active windows.
        /// </summary>
        private void ExecuteOpenTestWindow(object sender, ExecutedRoutedEventArgs e)
        {

            List<BaseWindow> lst = new List<BaseWindow>();
            for (int i = 0; i < 5; i++)
            {
                BaseWindow wnd = new GameWindow();
                wnd.Title = "Test " + i;
                wnd.Show();
                lst.Add(wnd);
            }
            
            EventHelper.DelayedRaiseAsync(new TORRILOR.Util.Action(TestClass.WindowActiveTest), false, TimeSpan.FromSeconds(3));
            GameManager manager = ServiceLocator.Get<GameManager>();
        }

        private void ExecuteOpenTestWindowGame(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter's text is converted to a player count, with 2 as the fallback. That
            // count serves as both the player count and the maximum for one table with dealer
            // position 0.
            var players = ConvertUtil.ToInt(e.Parameter.ToString(), 2);

            for (var i = 0; i < 1; i++)
                OpenFakeTable(players, players, i, PokerGameType.TexasHoldem);
        }

        private void ExecuteOpenTestWindowOmaha(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens nine Omaha tables with 2 through 10 players, each filled to its maximum.
            for (var i = 2; i <= 10; i++)
                OpenFakeTable(i, i, 0, PokerGameType.Omaha);
        }

        private void ExecuteOpenTestWindowTelesina(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens nine Telesina tables with player counts 2 through 10, each given a maximum of
            // 6.
            for (var i = 2; i <= 10; i++)
                OpenFakeTable(i, 6, 0, PokerGameType.Telesina);
        }

        /// <summary>
        /// Builds a fake game header, sets its default zone to show cards, the main pot and chip
        /// stacks with the given counts and dealer position, and opens it with a 2-second
        /// StartDelay named argument. DefaultZone must be a FakeTableHeader, since the as-cast
        /// otherwise yields null and the first assignment throws.
        /// </summary>
        private void OpenFakeTable(int players, int maxPlayers, int dealerPos, PokerGameType pokerGameType)
        {
            var fakePokerGameHeader = new FakePokerGameHeader(maxPlayers, pokerGameType);

            var fakeTableHeader = fakePokerGameHeader.DefaultZone as FakeTableHeader;

            fakeTableHeader.ShowCommunityCards = true;
            fakeTableHeader.ShowPlayerCards = true;
            fakeTableHeader.ShowMainPot = true;
            fakeTableHeader.ShowPlayChipStacks = true;
            fakeTableHeader.PlayerCount = players;
            fakeTableHeader.MaxPlayerCount = maxPlayers;
            fakeTableHeader.DealerPosition = dealerPos;

            Lobby.Open(fakeTableHeader, new NamedArgumentList(new KeyValuePair<string, object>("StartDelay", TimeSpan.FromSeconds(2))));
        }

        #endregion

        #region IEnumerable<CommandBinding> Members

        /// <summary>
        /// Enumerates the same list the windows received, layout bindings included, without copying
        /// it.
        /// </summary>
        public IEnumerator<CommandBinding> GetEnumerator()
        {
            return _bindings.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Non-generic form that returns the same list enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _bindings.GetEnumerator();
        }
        #endregion
    }
}
