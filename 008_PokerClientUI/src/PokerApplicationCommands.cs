#region Using Directives

using System.Windows.Input;

#endregion

namespace PokerClient.UI
{
    /// <summary>
    /// Each field is a single shared RoutedUICommand instance that carries no behaviour of its own.
    /// When a control invokes one, WPF routes Executed and CanExecute up the element tree from the
    /// command target until it finds a CommandBinding for that instance. If no element on that
    /// route binds the command, CanExecute is false and any button or menu item using it is shown
    /// disabled. Bindings match by object identity, not by the name string, so a handler must
    /// reference these exact fields, typically through x:Static in XAML. Because the fields are
    /// static readonly, every window and table shares the same instance. A binding in one window
    /// therefore reacts to any invocation that routes through that window.
    /// </summary>
    public static class PokerApplicationCommands
    {
        // Main menu
        public static readonly ICommand DisplayPlayerStatistics = new RoutedUICommand("DisplayPlayerStatistics", "DisplayPlayerStatistics", typeof(PokerApplicationCommands));

        // Account submenu
        public static readonly ICommand DisplayCashier = new RoutedUICommand("Cashier", "DisplayCashier", typeof(PokerApplicationCommands));
        /// <summary>
        /// The first constructor argument is the Text property. A MenuItem bound to the command
        /// with no Header of its own shows this text as its label, so changing it changes the
        /// visible wording. The second argument is the Name, which identifies the command but plays
        /// no part in routing.
        /// </summary>
        public static readonly ICommand DisplayMyAccount = new RoutedUICommand("My Account", "DisplayMyAccount", typeof(PokerApplicationCommands));
        /// <summary>
        /// Several commands use the same string for Text and Name. Any control that shows Text with
        /// no Header or label of its own shows that identifier to the user as it stands.
        /// </summary>
        public static readonly ICommand DisplayBankrollProtection = new RoutedUICommand("DisplayBankrollProtection", "DisplayBankrollProtection", typeof(PokerApplicationCommands));
        /// <summary>
        /// This command is distinct from DisplayBankrollProtection. Because each is its own
        /// instance, a window can bind one without the other. An element that binds only
        /// DisplayBankrollProtection does not handle this command on that element.
        /// </summary>
        public static readonly ICommand DisableBankrollProtection = new RoutedUICommand("DisableBankrollProtection", "DisableBankrollProtection", typeof(PokerApplicationCommands));

        // Help submenu
        public static readonly ICommand DisplayHelp = new RoutedUICommand( "Help", "DisplayHelp", typeof( PokerApplicationCommands ) );
        /// <summary>
        /// This command has the same Text, "Help", as DisplayHelp. It is still a separate instance
        /// with its own Name, so the two need separate CommandBindings, and handling one never
        /// triggers the other.
        /// </summary>
        public static readonly ICommand DisplayHelpLink = new RoutedUICommand( "Help", "DisplayHelpLink", typeof( PokerApplicationCommands ) );

        // Other tabs
        public static readonly ICommand DisplayRewards = new RoutedUICommand("Rewards", "DisplayRewards", typeof(PokerApplicationCommands));
        /// <summary>
        /// Text strings here are plain literals passed straight to the constructor. Anything shown
        /// from Text is not run through a translation lookup in this class.
        /// </summary>
        public static readonly ICommand DisplayOptions = new RoutedUICommand( "Options", "DisplayOptions", typeof( PokerApplicationCommands ) );
        public static readonly ICommand DisplayAbout = new RoutedUICommand( "About", "DisplayAbout", typeof( PokerApplicationCommands ) );

        // Account tabs
        public static readonly ICommand DisplayFirstTime = new RoutedUICommand("FirstTime", "DisplayFirstTime", typeof(PokerApplicationCommands));
        /// <summary>
        /// The Text is "OptionsEditTheme" while the Name is "DisplayOptionsEditTheme", so the two
        /// strings differ. Code that looks a command up by its Name must use the second argument,
        /// not the first.
        /// </summary>
        public static readonly ICommand DisplayOptionsEditTheme = new RoutedUICommand("OptionsEditTheme", "DisplayOptionsEditTheme", typeof(PokerApplicationCommands));

        /// <summary>
        /// The column alignment in this block is cosmetic. Renaming a field here breaks every XAML
        /// x:Static reference to it, and the compiler does not catch those until the markup is
        /// built.
        /// </summary>
        public static readonly ICommand DisplayAccountValidateEmail     = new RoutedUICommand("DisplayAccountValidateEmail", "DisplayAccountValidateEmail", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountVIPStatus         = new RoutedUICommand("DisplayAccountVIPStatus", "DisplayAccountVIPStatus", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountChangeAvatar      = new RoutedUICommand("DisplayAccountChangeAvatar", "DisplayAccountChangeAvatar", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountChangeNickname    = new RoutedUICommand("DisplayAccountChangeNickname", "DisplayAccountChangeNickname", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountChangeEmail        = new RoutedUICommand("DisplayAccountChangeEmail", "DisplayAccountChangeEmail", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountChangePersonalDetails = new RoutedUICommand("DisplayAccountChangePersonalDetails", "DisplayAccountChangePersonalDetails", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayAccountChangePassword    = new RoutedUICommand("DisplayAccountChangePassword", "DisplayAccountChangePassword", typeof(PokerApplicationCommands));

        // Intro Page
        public static readonly ICommand DisplayIntroPage = new RoutedUICommand("DisplayIntroPage", "DisplayIntroPage", typeof(PokerApplicationCommands));
        /// <summary>
        /// RecoverNotes sits under the intro page heading, but like every field here it is bound
        /// wherever a CommandBinding is placed. The grouping comments do not limit where a command
        /// can be handled.
        /// </summary>
        public static readonly ICommand RecoverNotes = new RoutedUICommand("RecoverNotes", "RecoverNotes", typeof(PokerApplicationCommands));
        
        


        // Lobby tabs
        public static readonly ICommand DisplayTournamentsLobby = new RoutedUICommand("DisplayTournamentsLobby", "DisplayTournamentsLobby", typeof(PokerApplicationCommands));
        /// <summary>
        /// The lobby tab commands are separate instances. A tab strip that switches on which
        /// command fired needs one binding per field, or one shared handler that compares e.Command
        /// against these fields.
        /// </summary>
        public static readonly ICommand DisplayRinggamesLobby   = new RoutedUICommand("DisplayRinggamesLobby", "DisplayRinggamesLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplaySitnGoLobby      = new RoutedUICommand("DisplaySitnGoLobby", "DisplaySitnGoLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCeeloLobby       = new RoutedUICommand("DisplayCeeloLobby", "DisplayCeeloLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayBlackJackLobby   = new RoutedUICommand("DisplayBlackJackLobby", "DisplayBlackJackLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayJackPotLobby = new RoutedUICommand("DisplayJackPotLobby", "DisplayJackPotLobby", typeof(PokerApplicationCommands));
        /// <summary>
        /// This field is grouped with the lobby tabs, and it routes and binds like every other
        /// command here.
        /// </summary>
        public static readonly ICommand DisplayFenveroBlackJack = new RoutedUICommand("DisplayFenveroBlackJack", "DisplayFenveroBlackJack", typeof(PokerApplicationCommands));

        

        // Cashier tabs
        public static readonly ICommand DisplayCashierSummary         = new RoutedUICommand("DisplayCashierSummary", "DisplayCashierSummary", typeof(PokerApplicationCommands));
        /// <summary>
        /// The cashier tab commands are routed, not direct calls. A binding placed only on the
        /// cashier view handles them only when the command target lies inside that view or routes
        /// through it. Invoking one from elsewhere in the element tree reaches no handler.
        /// </summary>
        public static readonly ICommand DisplayCashierDeposit         = new RoutedUICommand("DisplayCashierDeposit", "DisplayCashierDeposit", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCashierCashOut         = new RoutedUICommand("DisplayCashierCashOut", "DisplayCashierCashOut", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCashierHistory         = new RoutedUICommand("DisplayCashierHistory", "DisplayCashierHistory", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCashierDepositLimits   = new RoutedUICommand("DisplayCashierDepositLimits", "DisplayCashierDepositLimits", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCashierTransfer        = new RoutedUICommand("DisplayCashierTransfer", "DisplayCashierTransfer", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayCashierResponsibleGaming = new RoutedUICommand("DisplayCashierResponsibleGaming", "DisplayCashierResponsibleGaming", typeof(PokerApplicationCommands));

        // Rewards tabs
        public static readonly ICommand DisplayRewardsSummary      = new RoutedUICommand("DisplayRewardsSummary", "DisplayRewardsSummary", typeof(PokerApplicationCommands));
        /// <summary>
        /// The rewards tab commands follow the same routing rule. Their Text equals their Name, so
        /// a header taken from Text shows the identifier.
        /// </summary>
        public static readonly ICommand DisplayRewardsFpp          = new RoutedUICommand("DisplayRewardsFpp", "DisplayRewardsFpp", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsDailyLottery = new RoutedUICommand("DisplayRewardsDailyLottery", "DisplayRewardsDailyLottery", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsGoldCards    = new RoutedUICommand("DisplayRewardsGoldCards", "DisplayRewardsGoldCards", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsMatchAndWin  = new RoutedUICommand("DisplayRewardsMatchAndWin", "DisplayRewardsMatchAndWin", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsGoldCardRace = new RoutedUICommand("DisplayRewardsGoldCardRace", "DisplayRewardsGoldCardRace", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsGoldChips    = new RoutedUICommand("DisplayRewardsGoldChips", "DisplayRewardsGoldChips", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsDrariRos   = new RoutedUICommand("DisplayRewardsDrariRos", "DisplayRewardsDrariRos", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsExchange     = new RoutedUICommand("DisplayRewardsExchange", "DisplayRewardsExchange", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsPendingBonus = new RoutedUICommand("DisplayRewardsPendingBonus", "DisplayRewardsPendingBonus", typeof(PokerApplicationCommands));
        /// <summary>
        /// DisplayRewardsHome and DisplayRewardsSummary are separate commands. A handler for one
        /// does not receive invocations of the other.
        /// </summary>
        public static readonly ICommand DisplayRewardsHome = new RoutedUICommand("DisplayRewardsHome", "DisplayRewardsHome", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayRewardsGoldCardCollection = new RoutedUICommand("DisplayRewardsGoldCardCollection", "DisplayRewardsGoldCardCollection", typeof(PokerApplicationCommands));

        // Refer a friend tab
        public static readonly ICommand DisplayReferAFriend = new RoutedUICommand("DisplayReferAFriend", "DisplayReferAFriend", typeof(PokerApplicationCommands));

        // Submit bug tabs
        public static readonly ICommand DisplaySubmitBug = new RoutedUICommand("DisplaySubmitBug", "DisplaySubmitBug", typeof(PokerApplicationCommands));

        /// <summary>
        /// OpenCasinoGame and OpenExternalGame are independent instances. Any parameter a handler
        /// needs arrives through CommandParameter on the invoking control, because the command
        /// object holds no data.
        /// </summary>
        public static readonly ICommand OpenCasinoGame = new RoutedUICommand("OpenCasinoGame", "OpenCasinoGame", typeof(PokerApplicationCommands));

        // Special commands
        public static readonly ICommand DisplayWebLink                  = new RoutedUICommand("DisplayWebLink", "DisplayWebLink", typeof(PokerApplicationCommands));
        /// <summary>
        /// DisplayWebLink and DisplayWebLinkNewWindow share no state. Which one is raised decides
        /// which handler runs. The link itself must come from CommandParameter, since the command
        /// object carries nothing.
        /// </summary>
        public static readonly ICommand DisplayWebLinkNewWindow         = new RoutedUICommand("DisplayWebLinkNewWindow", "DisplayWebLinkNewWindow", typeof(PokerApplicationCommands));
        /// <summary>
        /// ProcessUri and ProcessLicense do nothing by themselves. What they do depends entirely on
        /// the CommandBinding that handles them.
        /// </summary>
        public static readonly ICommand ProcessUri                      = new RoutedUICommand("ProcessUri", "ProcessUri", typeof(PokerApplicationCommands));
        public static readonly ICommand ProcessLicense                  = new RoutedUICommand("ProcessLicense", "ProcessLicense", typeof(PokerApplicationCommands));
        public static readonly ICommand ToggleSlideOutPane              = new RoutedUICommand("ToggleSlideOutPane", "ToggleSlideOutPane", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenWaitListDialog              = new RoutedUICommand("OpenWaitListDialog", "OpenWaitListDialog", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenMyTournamentsDialog         = new RoutedUICommand("OpenMyTournamentsDialog", "OpenMyTournamentsDialog", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenTournamentLobby             = new RoutedUICommand("OpenTournamentLobby", "OpenTournamentLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenTSLobby                     = new RoutedUICommand("OpenTSLobby", "OpenTSLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand RemindMe                        = new RoutedUICommand("RemindMe", "RemindMe", typeof(PokerApplicationCommands));
        /// <summary>
        /// Commands invoked from code through RoutedCommand.Execute need an explicit target, or a
        /// focused element whose route reaches a binding. Without one the call has no effect.
        /// </summary>
        public static readonly ICommand TakeMySeat                      = new RoutedUICommand("TakeMySeat", "TakeMySeat", typeof(PokerApplicationCommands));

        // Login / Account management commands
        public static readonly ICommand Login                           = new RoutedUICommand("Login", "Login", typeof(PokerApplicationCommands));
        /// <summary>
        /// Login, Register, ReEnter and UnRegister are plain routed commands. Any enabling or
        /// disabling, such as while a request is in flight, comes only from the CanExecute handler
        /// of the binding.
        /// </summary>
        public static readonly ICommand Register                        = new RoutedUICommand("Register", "Register", typeof(PokerApplicationCommands));
        public static readonly ICommand ReEnter                         = new RoutedUICommand("ReEnter", "ReEnter", typeof(PokerApplicationCommands));
        public static readonly ICommand UnRegister                      = new RoutedUICommand("UnRegister", "UnRegister", typeof(PokerApplicationCommands));
        public static readonly ICommand CreateAccount                   = new RoutedUICommand("CreateAccount", "CreateAccount", typeof(PokerApplicationCommands));
        public static readonly ICommand ForgotPassword                  = new RoutedUICommand("ForgotPassword", "ForgotPassword", typeof(PokerApplicationCommands));
        public static readonly ICommand TermsAndConditions              = new RoutedUICommand("TermsAndConditions", "TermsAndConditions", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayNow                         = new RoutedUICommand("PlayNow", "PlayNow", typeof(PokerApplicationCommands));

        // Lobby commands
        public static readonly ICommand ConfigQuickSeatRingGame         = new RoutedUICommand("ConfigQuickSeatRingGame", "ConfigQuickSeatRingGame", typeof(PokerApplicationCommands));
        /// <summary>
        /// The lobby configuration and sort commands are only as available as their bindings make
        /// them. WPF re-queries CanExecute on input events, or when
        /// CommandManager.InvalidateRequerySuggested is called.
        /// </summary>
        public static readonly ICommand ConfigQuickSeatSitAndGo         = new RoutedUICommand("ConfigQuickSeatSitAndGo", "ConfigQuickSeatSitAndGo", typeof(PokerApplicationCommands));
        public static readonly ICommand EditRingGameSortOrder           = new RoutedUICommand("EditRingGameSortOrder", "EditRingGameSortOrder", typeof(PokerApplicationCommands));
        public static readonly ICommand EditTournamentSortOrder         = new RoutedUICommand("EditTournamentSortOrder", "EditTournamentSortOrder", typeof(PokerApplicationCommands));
        public static readonly ICommand ResetFiltersToDefault           = new RoutedUICommand("ResetFiltersToDefault", "ResetFiltersToDefault", typeof(PokerApplicationCommands));
      
        // MainGameLobby commands
        public static readonly ICommand OpenExternalGame = new RoutedUICommand("OpenExternalGame", "OpenExternalGame", typeof(PokerApplicationCommands));


        // Main commands
        public static readonly ICommand PlayerRequestSeat               = new RoutedUICommand("PlayerRequestSeat", "PlayerRequestSeat", typeof(PokerApplicationCommands));
        /// <summary>
        /// The seat and table commands are raised from table windows. With several tables open,
        /// each window needs its own CommandBinding, or the handler must use the sender or
        /// parameter to tell tables apart, because the command instance is shared.
        /// </summary>
        public static readonly ICommand PlayerSetPreferredSeat          = new RoutedUICommand("PlayerSetPreferredSeat", "PlayerSetPreferredSeat", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerSetAlwaysPreferredSeat    = new RoutedUICommand("PlayerSetAlwaysPreferredSeat", "PlayerSetAlwaysPreferredSeat", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerRotatePreferredSeat       = new RoutedUICommand("PlayerRotatePreferredSeat", "PlayerRotatePreferredSeat", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerToggleShareDrariRoLevel = new RoutedUICommand("PlayerToggleShareDrariRoLevel", "PlayerToggleShareDrariRoLevel", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayLastHand                 = new RoutedUICommand("DisplayLastHand", "DisplayLastHand", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayReplay                   = new RoutedUICommand("DisplayReplay", "DisplayReplay", typeof(PokerApplicationCommands));
        public static readonly ICommand CopyReplay                      = new RoutedUICommand("CopyReplay", "CopyReplay", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerSitOutNextHand            = new RoutedUICommand("PlayerSitOutNextHand", "PlayerSitOutNextHand", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerSitOutOnNextBigBlind      = new RoutedUICommand("PlayerSitOutOnNextBigBlind", "PlayerSitOutOnNextBigBlind", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerAutoPostBlinds            = new RoutedUICommand("PlayerAutoPostBlinds", "PlayerAutoPostBlinds", typeof(PokerApplicationCommands));
        /// <summary>
        /// PlayerApplySettingsToAllTables is one instance like the others. Reaching every table is
        /// up to its handler, not the routing.
        /// </summary>
        public static readonly ICommand PlayerApplySettingsToAllTables  = new RoutedUICommand("PlayerApplySettingsToAllTables", "PlayerApplySettingsToAllTables", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerRebuy                     = new RoutedUICommand("PlayerRebuy", "PlayerRebuy", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerAddOn                     = new RoutedUICommand("PlayerAddOn", "PlayerAddOn", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerStandUpTable              = new RoutedUICommand("PlayerStandUpTable", "PlayerStandUpTable", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerLeaveTable                = new RoutedUICommand("PlayerLeaveTable", "PlayerLeaveTable", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerChat                      = new RoutedUICommand("PlayerChat", "PlayerChat", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerResetStats                = new RoutedUICommand("PlayerResetStats", "PlayerResetStats", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenZone                        = new RoutedUICommand("OpenZone", "OpenZone", typeof(PokerApplicationCommands));
        public static readonly ICommand ShowGameLobby                   = new RoutedUICommand("ShowGameLobby", "ShowGameLobby", typeof(PokerApplicationCommands));
        public static readonly ICommand TablePlus                       = new RoutedUICommand("TablePlus", "TablePlus", typeof(PokerApplicationCommands));
        public static readonly ICommand DetachGameTabs                  = new RoutedUICommand("DetachGameTabs", "DetachGameTabs", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayNotesGameTab             = new RoutedUICommand("DisplayNotesGameTab", "DisplayNotesGameTab", typeof(PokerApplicationCommands));
        public static readonly ICommand ShowPlaySettingsTab             = new RoutedUICommand("ShowPlaySettingsTab", "ShowPlaySettingsTab", typeof(PokerApplicationCommands));
        /// <summary>
        /// CancelPlaySettingsTabTimer is separate from ShowPlaySettingsTab. Handling one does not
        /// imply the other.
        /// </summary>
        public static readonly ICommand CancelPlaySettingsTabTimer      = new RoutedUICommand("CancelPlaySettingsTabTimer", "CancelPlaySettingsTabTimer", typeof(PokerApplicationCommands));
        public static readonly ICommand ReconnectAllGameWindows         = new RoutedUICommand("ReconnectAllGameWindows", "ReconnectAllGameWindows", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerNotesIgnore = new RoutedUICommand("PlayerNotesIgnore", "PlayerNotesIgnore", typeof(PokerApplicationCommands));
        public static readonly ICommand PlayerNotesClearText = new RoutedUICommand("PlayerNotesClearText", "PlayerNotesClearText", typeof(PokerApplicationCommands));
        /// <summary>
        /// PlayerNotesDeleteAll has no confirmation built into the command. Any prompt must live in
        /// its handler.
        /// </summary>
        public static readonly ICommand PlayerNotesDeleteAll = new RoutedUICommand("PlayerNotesDeleteAll", "PlayerNotesDeleteAll", typeof(PokerApplicationCommands));

        // Development commands
        public static readonly ICommand ReloadTranslations              = new RoutedUICommand("ReloadTranslations", "ReloadTranslations", typeof(PokerApplicationCommands));
        /// <summary>
        /// The development commands are defined unconditionally. Whether they are reachable depends
        /// only on which windows add CommandBindings for them.
        /// </summary>
        public static readonly ICommand ReloadAssets                    = new RoutedUICommand("ReloadAssets", "ReloadAssets", typeof(PokerApplicationCommands));
        public static readonly ICommand ReloadFonts                     = new RoutedUICommand("ReloadFonts", "ReloadFonts", typeof(PokerApplicationCommands));
        public static readonly ICommand SetAssetsSource                 = new RoutedUICommand("SetAssetsSource", "SetAssetsSource", typeof(PokerApplicationCommands));
        public static readonly ICommand BrowseAssetsSource              = new RoutedUICommand("BrowseAssetsSource", "BrowseAssetsSource", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayTranslationEditor        = new RoutedUICommand("DisplayTranslationEditor", "DisplayTranslationEditor", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplaySkinAssetViewer          = new RoutedUICommand("DisplaySkinAssetViewer", "DisplaySkinAssetViewer", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayConsole                  = new RoutedUICommand("DisplayConsole", "DisplayConsole", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayDebugWindow              = new RoutedUICommand("DisplayDebugWindow", "DisplayDebugWindow", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayMetricsViewer            = new RoutedUICommand("DisplayMetricsViewer", "DisplayMetricsViewer", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayUITestDialog             = new RoutedUICommand("DisplayUITestDialog", "DisplayUITestDialog", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayDirectInputTest          = new RoutedUICommand("DisplayDirectInputTest", "DisplayDirectInputTest", typeof(PokerApplicationCommands));
        public static readonly ICommand DisplayImageCacheWindow         = new RoutedUICommand("DisplayImageCacheWindow", "DisplayImageCacheWindow", typeof(PokerApplicationCommands));
        public static readonly ICommand CreateMemoryDump                = new RoutedUICommand("CreateMemoryDump", "CreateMemoryDump", typeof(PokerApplicationCommands));
        /// <summary>
        /// ThrowException is declared like any other command here. What happens when it runs is
        /// decided solely by its binding.
        /// </summary>
        public static readonly ICommand ThrowException                  = new RoutedUICommand("ThrowException", "ThrowException", typeof(PokerApplicationCommands));
        public static readonly ICommand RestoreDefaultSettings          = new RoutedUICommand("RestoreDefaultSettings", "RestoreDefaultSettings", typeof(PokerApplicationCommands));
        public static readonly ICommand SendNotifierMessage             = new RoutedUICommand("SendNotifierMessage", "SendNotifierMessage", typeof(PokerApplicationCommands));
        public static readonly ICommand SendRegisterForDummyTournament  = new RoutedUICommand("SendRegisterForDummyTournament", "SendRegisterForDummyTournament", typeof(PokerApplicationCommands));
        public static readonly ICommand SendTournamentBlastMessage      = new RoutedUICommand("SendTournamentBlastMessage", "SendTournamentBlastMessage", typeof(PokerApplicationCommands));
        public static readonly ICommand SendSystemMessage               = new RoutedUICommand("SendSystemMessage", "SendSystemMessage", typeof(PokerApplicationCommands));
        public static readonly ICommand AwardGoldCard                   = new RoutedUICommand("AwardGoldCard", "AwardGoldCard", typeof(PokerApplicationCommands));
        public static readonly ICommand ForceSmallMainLobbyMode         = new RoutedUICommand("ForceSmallMainLobbyMode", "ForceSmallMainLobbyMode", typeof(PokerApplicationCommands));

        // Testing commands
        public static readonly ICommand OpenTestWindow                  = new RoutedUICommand("OpenTestWindow", "OpenTestWindow", typeof(PokerApplicationCommands));
        /// <summary>
        /// The testing commands route the same way. Without a binding on the active window,
        /// controls that use them stay disabled.
        /// </summary>
        public static readonly ICommand OpenWebTestWindow               = new RoutedUICommand("OpenWebTestWindow", "OpenWebTestWindow", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenTestWindowGame              = new RoutedUICommand("OpenTestWindowGame", "OpenTestWindowGame", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenTestWindowOmaha             = new RoutedUICommand("OpenTestWindowOmaha", "OpenTestWindowOmaha", typeof(PokerApplicationCommands));
        public static readonly ICommand OpenTestWindowTelesina          = new RoutedUICommand("OpenTestWindowTelesina", "OpenTestWindowTelesina", typeof(PokerApplicationCommands));

        // Window Management commands
        public static readonly ICommand SaveWindowLayout                = new RoutedUICommand("SaveWindowLayout", "SaveWindowLayout", typeof(PokerApplicationCommands));
        /// <summary>
        /// The window management commands act on many windows from one invocation. Routing reaches
        /// only one binding, so the handler that receives the command must iterate the windows
        /// itself.
        /// </summary>
        public static readonly ICommand ManageWindowLayouts             = new RoutedUICommand("ManageWindowLayouts", "ManageWindowLayouts", typeof(PokerApplicationCommands));
        public static readonly ICommand ChangeWindow                    = new RoutedUICommand("ChangeWindow", "ChangeWindow", typeof(PokerApplicationCommands));
        public static readonly ICommand ChangeWindowLayout              = new RoutedUICommand("ChangeWindowLayout", "ChangeWindowLayout", typeof(PokerApplicationCommands));
        public static readonly ICommand AllWindowsToMinSize             = new RoutedUICommand("AllWindowsToMinSize", "AllWindowsToMinSize", typeof(PokerApplicationCommands));
        public static readonly ICommand AllWindowsToDefaultSize         = new RoutedUICommand("AllWindowsToDefaultSize", "AllWindowsToDefaultSize", typeof(PokerApplicationCommands));
        public static readonly ICommand AllWindowsToMaximumSize         = new RoutedUICommand("AllWindowsToMaximumSize", "AllWindowsToMaximumSize", typeof(PokerApplicationCommands));
        public static readonly ICommand CloseAllGames                   = new RoutedUICommand("CloseAllGames", "CloseAllGames", typeof(PokerApplicationCommands));
        public static readonly ICommand RestoreAllGames                 = new RoutedUICommand("RestoreAllGames", "RestoreAllGames", typeof(PokerApplicationCommands));
        /// <summary>
        /// MinimizeAllGames, RestoreAllGames and CloseAllGames are distinct instances. A single
        /// handler can serve all three by checking e.Command against these fields.
        /// </summary>
        public static readonly ICommand MinimizeAllGames                = new RoutedUICommand("MinimizeAllGames", "MinimizeAllGames", typeof(PokerApplicationCommands));
    }
}
