/*
 * Declares one shared set of WPF routed commands that the client's menus, tabs, lobbies, tables,
 * window tools and developer tools can raise. Each field is a RoutedUICommand built from a display
 * text, a name and this class as owner. No input gestures are passed, so no keyboard shortcut
 * comes from this list. Raising a command does no work by itself: WPF routes PreviewExecuted and
 * Executed from the command target up the element tree until a CommandBinding for the same
 * instance handles it, and CanExecute is asked the same way to enable or disable the source.
 * Bindings match by object reference, so senders and handlers must use these exact static fields.
 */
#region Using Directives

using System.Windows.Input;

#endregion

namespace PokerClient.UI
{
    /// <summary>
    /// Static, so each command exists once per AppDomain; the field initializers run in source
    /// order when the type is first initialized, before any field is read. Adding a command means
    /// adding a field here and a CommandBinding wherever it should act. Renaming a field breaks
    /// XAML that refers to it by member name, even though the Name string passed to the constructor
    /// would stay the same.
    /// </summary>
    public static class PokerApplicationCommands
    {
        // Main menu
        public static readonly RoutedUICommand DisplayPlayerStatistics = new RoutedUICommand("DisplayPlayerStatistics", "DisplayPlayerStatistics", typeof(PokerApplicationCommands));

        // Account submenu
        public static readonly RoutedUICommand DisplayCashier = new RoutedUICommand("Cashier", "DisplayCashier", typeof(PokerApplicationCommands));
        /// <summary>
        /// The first constructor argument becomes the Text property, which a MenuItem shows as its
        /// header when none is set, so this entry reads "My Account" while its Name stays
        /// DisplayMyAccount. In this group only DisplayCashier and DisplayMyAccount have a readable
        /// text; the two bankroll commands repeat their name.
        /// </summary>
        public static readonly RoutedUICommand DisplayMyAccount = new RoutedUICommand("My Account", "DisplayMyAccount", typeof(PokerApplicationCommands));
        /// <summary>
        /// Display and Disable differ by one word but are distinct instances, so a binding for one
        /// never fires for the other.
        /// </summary>
        public static readonly RoutedUICommand DisplayBankrollProtection = new RoutedUICommand("DisplayBankrollProtection", "DisplayBankrollProtection", typeof(PokerApplicationCommands));
        /// <summary>
        /// Text equals Name here, so a control that falls back to the command's text would show
        /// this identifier as it stands.
        /// </summary>
        public static readonly RoutedUICommand DisableBankrollProtection = new RoutedUICommand("DisableBankrollProtection", "DisableBankrollProtection", typeof(PokerApplicationCommands));

        // Help submenu
        public static readonly RoutedUICommand DisplayHelp = new RoutedUICommand( "Help", "DisplayHelp", typeof( PokerApplicationCommands ) );
        /// <summary>
        /// DisplayHelp and DisplayHelpLink both carry the text "Help", so a menu that labels items
        /// from Text cannot tell them apart; routing still keeps them separate because bindings
        /// compare instances, not strings.
        /// </summary>
        public static readonly RoutedUICommand DisplayHelpLink = new RoutedUICommand( "Help", "DisplayHelpLink", typeof( PokerApplicationCommands ) );

        // Other tabs
        public static readonly RoutedUICommand DisplayRewards = new RoutedUICommand("Rewards", "DisplayRewards", typeof(PokerApplicationCommands));
        /// <summary>
        /// Options and About follow the readable-text style of the Rewards entry above, unlike most
        /// commands in this class.
        /// </summary>
        public static readonly RoutedUICommand DisplayOptions = new RoutedUICommand( "Options", "DisplayOptions", typeof( PokerApplicationCommands ) );
        /// <summary>
        /// Text is a literal string fixed at construction; a source that needs a label in another
        /// language must set its own header or content.
        /// </summary>
        public static readonly RoutedUICommand DisplayAbout = new RoutedUICommand( "About", "DisplayAbout", typeof( PokerApplicationCommands ) );

        // Account tabs
        public static readonly RoutedUICommand DisplayFirstTime = new RoutedUICommand("FirstTime", "DisplayFirstTime", typeof(PokerApplicationCommands));
        /// <summary>
        /// Text and Name differ only by the Display prefix, as with DisplayFirstTime above.
        /// </summary>
        public static readonly RoutedUICommand DisplayOptionsEditTheme = new RoutedUICommand("OptionsEditTheme", "DisplayOptionsEditTheme", typeof(PokerApplicationCommands));

        /// <summary>
        /// The account-page commands that follow all use identical Text and Name; the extra spaces
        /// before the equals signs only align the declarations and do not touch the strings.
        /// </summary>
        public static readonly RoutedUICommand DisplayAccountValidateEmail     = new RoutedUICommand("DisplayAccountValidateEmail", "DisplayAccountValidateEmail", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayAccountVIPStatus         = new RoutedUICommand("DisplayAccountVIPStatus", "DisplayAccountVIPStatus", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayAccountChangeAvatar      = new RoutedUICommand("DisplayAccountChangeAvatar", "DisplayAccountChangeAvatar", typeof(PokerApplicationCommands));
        /// <summary>
        /// Each page command is its own instance, so a host can enable or disable pages one by one
        /// through separate CanExecute handlers.
        /// </summary>
        public static readonly RoutedUICommand DisplayAccountChangeNickname    = new RoutedUICommand("DisplayAccountChangeNickname", "DisplayAccountChangeNickname", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayAccountChangeEmail        = new RoutedUICommand("DisplayAccountChangeEmail", "DisplayAccountChangeEmail", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayAccountChangePersonalDetails = new RoutedUICommand("DisplayAccountChangePersonalDetails", "DisplayAccountChangePersonalDetails", typeof(PokerApplicationCommands));
        /// <summary>
        /// A new account page needs a new field; reusing an existing instance would send both pages
        /// to the same handler.
        /// </summary>
        public static readonly RoutedUICommand DisplayAccountChangePassword    = new RoutedUICommand("DisplayAccountChangePassword", "DisplayAccountChangePassword", typeof(PokerApplicationCommands));

        // Intro Page
        public static readonly RoutedUICommand DisplayIntroPage = new RoutedUICommand("DisplayIntroPage", "DisplayIntroPage", typeof(PokerApplicationCommands));
        /// <summary>
        /// RecoverNotes is grouped with the intro page, yet nothing ties it to that page; any
        /// element whose route reaches a matching binding can raise it.
        /// </summary>
        public static readonly RoutedUICommand RecoverNotes = new RoutedUICommand("RecoverNotes", "RecoverNotes", typeof(PokerApplicationCommands));
        
        


        // Lobby tabs
        public static readonly RoutedUICommand DisplayTournamentsLobby = new RoutedUICommand("DisplayTournamentsLobby", "DisplayTournamentsLobby", typeof(PokerApplicationCommands));
        /// <summary>
        /// The lobby-tab commands share one pattern; the spacing differs from field to field only
        /// for alignment.
        /// </summary>
        public static readonly RoutedUICommand DisplayRinggamesLobby   = new RoutedUICommand("DisplayRinggamesLobby", "DisplayRinggamesLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplaySitnGoLobby      = new RoutedUICommand("DisplaySitnGoLobby", "DisplaySitnGoLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayCeeloLobby       = new RoutedUICommand("DisplayCeeloLobby", "DisplayCeeloLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayBlackJackLobby   = new RoutedUICommand("DisplayBlackJackLobby", "DisplayBlackJackLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayJackPotLobby = new RoutedUICommand("DisplayJackPotLobby", "DisplayJackPotLobby", typeof(PokerApplicationCommands));
        /// <summary>
        /// Adding a lobby tab needs a new field here; two tabs sharing one instance could not be
        /// told apart by their handlers except through CommandParameter.
        /// </summary>
        public static readonly RoutedUICommand DisplayFenveroBlackJack = new RoutedUICommand("DisplayFenveroBlackJack", "DisplayFenveroBlackJack", typeof(PokerApplicationCommands));

        

        // Cashier tabs
        public static readonly RoutedUICommand DisplayCashierSummary         = new RoutedUICommand("DisplayCashierSummary", "DisplayCashierSummary", typeof(PokerApplicationCommands));
        /// <summary>
        /// The cashier tab commands are separate instances from DisplayCashier in the account
        /// submenu; raising DisplayCashierDeposit does not raise DisplayCashier, so if a tab needs
        /// the cashier shown first, its handler has to do that.
        /// </summary>
        public static readonly RoutedUICommand DisplayCashierDeposit         = new RoutedUICommand("DisplayCashierDeposit", "DisplayCashierDeposit", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayCashierCashOut         = new RoutedUICommand("DisplayCashierCashOut", "DisplayCashierCashOut", typeof(PokerApplicationCommands));
        /// <summary>
        /// Like every command here, these tabs hold no data of their own; anything a tab needs
        /// travels in the CommandParameter passed with Execute.
        /// </summary>
        public static readonly RoutedUICommand DisplayCashierHistory         = new RoutedUICommand("DisplayCashierHistory", "DisplayCashierHistory", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayCashierDepositLimits   = new RoutedUICommand("DisplayCashierDepositLimits", "DisplayCashierDepositLimits", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayCashierTransfer        = new RoutedUICommand("DisplayCashierTransfer", "DisplayCashierTransfer", typeof(PokerApplicationCommands));
        /// <summary>
        /// Name is a plain string with no uniqueness check; two fields with the same Name would
        /// still be distinct commands, so unique names are a convention this class follows, not a
        /// rule WPF enforces.
        /// </summary>
        public static readonly RoutedUICommand DisplayCashierResponsibleGaming = new RoutedUICommand("DisplayCashierResponsibleGaming", "DisplayCashierResponsibleGaming", typeof(PokerApplicationCommands));

        // Rewards tabs
        public static readonly RoutedUICommand DisplayRewardsSummary      = new RoutedUICommand("DisplayRewardsSummary", "DisplayRewardsSummary", typeof(PokerApplicationCommands));
        /// <summary>
        /// The rewards tabs repeat the Display-prefixed pattern, with Text equal to Name throughout
        /// the group.
        /// </summary>
        public static readonly RoutedUICommand DisplayRewardsFpp          = new RoutedUICommand("DisplayRewardsFpp", "DisplayRewardsFpp", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsDailyLottery = new RoutedUICommand("DisplayRewardsDailyLottery", "DisplayRewardsDailyLottery", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsGoldCards    = new RoutedUICommand("DisplayRewardsGoldCards", "DisplayRewardsGoldCards", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsMatchAndWin  = new RoutedUICommand("DisplayRewardsMatchAndWin", "DisplayRewardsMatchAndWin", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsGoldCardRace = new RoutedUICommand("DisplayRewardsGoldCardRace", "DisplayRewardsGoldCardRace", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsGoldChips    = new RoutedUICommand("DisplayRewardsGoldChips", "DisplayRewardsGoldChips", typeof(PokerApplicationCommands));
        /// <summary>
        /// The field name and both strings are kept exactly as written; bindings and XAML
        /// references depend on the field name, not on its spelling making sense.
        /// </summary>
        public static readonly RoutedUICommand DisplayRewardsDrariRos   = new RoutedUICommand("DisplayRewardsDrariRos", "DisplayRewardsDrariRos", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsExchange     = new RoutedUICommand("DisplayRewardsExchange", "DisplayRewardsExchange", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsPendingBonus = new RoutedUICommand("DisplayRewardsPendingBonus", "DisplayRewardsPendingBonus", typeof(PokerApplicationCommands));
        /// <summary>
        /// DisplayRewardsHome and the collection command after it are declared without the
        /// alignment padding used above; apart from formatting they are built like the other
        /// rewards tabs.
        /// </summary>
        public static readonly RoutedUICommand DisplayRewardsHome = new RoutedUICommand("DisplayRewardsHome", "DisplayRewardsHome", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayRewardsGoldCardCollection = new RoutedUICommand("DisplayRewardsGoldCardCollection", "DisplayRewardsGoldCardCollection", typeof(PokerApplicationCommands));

        // Refer a friend tab
        public static readonly RoutedUICommand DisplayReferAFriend = new RoutedUICommand("DisplayReferAFriend", "DisplayReferAFriend", typeof(PokerApplicationCommands));

        // Submit bug tabs
        public static readonly RoutedUICommand DisplaySubmitBug = new RoutedUICommand("DisplaySubmitBug", "DisplaySubmitBug", typeof(PokerApplicationCommands));

        /// <summary>
        /// A command that must know which game to open gets that from the CommandParameter, since
        /// the command object holds only Text, Name, owner type and an empty gesture collection.
        /// </summary>
        public static readonly RoutedUICommand OpenCasinoGame = new RoutedUICommand("OpenCasinoGame", "OpenCasinoGame", typeof(PokerApplicationCommands));

        // Special commands
        public static readonly RoutedUICommand DisplayWebLink                  = new RoutedUICommand("DisplayWebLink", "DisplayWebLink", typeof(PokerApplicationCommands));
        /// <summary>
        /// DisplayWebLink and DisplayWebLinkNewWindow are separate commands, so the behaviour is
        /// chosen by which instance the source raises, with any target data travelling in
        /// CommandParameter.
        /// </summary>
        public static readonly RoutedUICommand DisplayWebLinkNewWindow         = new RoutedUICommand("DisplayWebLinkNewWindow", "DisplayWebLinkNewWindow", typeof(PokerApplicationCommands));
        /// <summary>
        /// These special commands carry no state; whatever they act on must come from
        /// CommandParameter or from the context of the element that handles them.
        /// </summary>
        public static readonly RoutedUICommand ProcessUri                      = new RoutedUICommand("ProcessUri", "ProcessUri", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ProcessLicense                  = new RoutedUICommand("ProcessLicense", "ProcessLicense", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ToggleSlideOutPane              = new RoutedUICommand("ToggleSlideOutPane", "ToggleSlideOutPane", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenWaitListDialog              = new RoutedUICommand("OpenWaitListDialog", "OpenWaitListDialog", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenMyTournamentsDialog         = new RoutedUICommand("OpenMyTournamentsDialog", "OpenMyTournamentsDialog", typeof(PokerApplicationCommands));
        /// <summary>
        /// OpenTournamentLobby and OpenTSLobby are different instances; a source bound to one is
        /// not enabled by a CanExecute handler written for the other.
        /// </summary>
        public static readonly RoutedUICommand OpenTournamentLobby             = new RoutedUICommand("OpenTournamentLobby", "OpenTournamentLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenTSLobby                     = new RoutedUICommand("OpenTSLobby", "OpenTSLobby", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand RemindMe                        = new RoutedUICommand("RemindMe", "RemindMe", typeof(PokerApplicationCommands));
        /// <summary>
        /// CanExecute for commands like RemindMe and TakeMySeat is re-evaluated whenever WPF
        /// requeries commands, which can happen often, so handlers' checks should stay cheap.
        /// </summary>
        public static readonly RoutedUICommand TakeMySeat                      = new RoutedUICommand("TakeMySeat", "TakeMySeat", typeof(PokerApplicationCommands));

        // Login / Account management commands
        public static readonly RoutedUICommand Login                           = new RoutedUICommand("Login", "Login", typeof(PokerApplicationCommands));
        /// <summary>
        /// The login and account commands use identical Text and Name, so any visible label for
        /// them must be set on the control.
        /// </summary>
        public static readonly RoutedUICommand Register                        = new RoutedUICommand("Register", "Register", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ReEnter                         = new RoutedUICommand("ReEnter", "ReEnter", typeof(PokerApplicationCommands));
        /// <summary>
        /// ReEnter and UnRegister differ from Register only in their strings and instance; case and
        /// spelling in these strings play no part in routing.
        /// </summary>
        public static readonly RoutedUICommand UnRegister                      = new RoutedUICommand("UnRegister", "UnRegister", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand CreateAccount                   = new RoutedUICommand("CreateAccount", "CreateAccount", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ForgotPassword                  = new RoutedUICommand("ForgotPassword", "ForgotPassword", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand TermsAndConditions              = new RoutedUICommand("TermsAndConditions", "TermsAndConditions", typeof(PokerApplicationCommands));
        /// <summary>
        /// PlayNow, like the rest of this group, only raises routed events and does no account work
        /// itself.
        /// </summary>
        public static readonly RoutedUICommand PlayNow                         = new RoutedUICommand("PlayNow", "PlayNow", typeof(PokerApplicationCommands));

        // Lobby commands
        public static readonly RoutedUICommand ConfigQuickSeatRingGame         = new RoutedUICommand("ConfigQuickSeatRingGame", "ConfigQuickSeatRingGame", typeof(PokerApplicationCommands));
        /// <summary>
        /// The quick-seat configuration is split by game type into separate commands rather than
        /// one command with a parameter, so each type needs its own binding.
        /// </summary>
        public static readonly RoutedUICommand ConfigQuickSeatSitAndGo         = new RoutedUICommand("ConfigQuickSeatSitAndGo", "ConfigQuickSeatSitAndGo", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand EditRingGameSortOrder           = new RoutedUICommand("EditRingGameSortOrder", "EditRingGameSortOrder", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand EditTournamentSortOrder         = new RoutedUICommand("EditTournamentSortOrder", "EditTournamentSortOrder", typeof(PokerApplicationCommands));
        /// <summary>
        /// Which filters ResetFiltersToDefault resets depends on where it is raised and which
        /// binding handles it first, since routing stops at the first handler that marks the event
        /// handled.
        /// </summary>
        public static readonly RoutedUICommand ResetFiltersToDefault           = new RoutedUICommand("ResetFiltersToDefault", "ResetFiltersToDefault", typeof(PokerApplicationCommands));
      
        // MainGameLobby commands
        public static readonly RoutedUICommand OpenExternalGame = new RoutedUICommand("OpenExternalGame", "OpenExternalGame", typeof(PokerApplicationCommands));


        // Main commands
        public static readonly RoutedUICommand PlayerRequestSeat               = new RoutedUICommand("PlayerRequestSeat", "PlayerRequestSeat", typeof(PokerApplicationCommands));
        /// <summary>
        /// The seat commands are distinct instances, so setting a preferred seat once and setting
        /// it always can be enabled, handled and bound separately.
        /// </summary>
        public static readonly RoutedUICommand PlayerSetPreferredSeat          = new RoutedUICommand("PlayerSetPreferredSeat", "PlayerSetPreferredSeat", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerSetAlwaysPreferredSeat    = new RoutedUICommand("PlayerSetAlwaysPreferredSeat", "PlayerSetAlwaysPreferredSeat", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerRotatePreferredSeat       = new RoutedUICommand("PlayerRotatePreferredSeat", "PlayerRotatePreferredSeat", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerToggleShareDrariRoLevel = new RoutedUICommand("PlayerToggleShareDrariRoLevel", "PlayerToggleShareDrariRoLevel", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayLastHand                 = new RoutedUICommand("DisplayLastHand", "DisplayLastHand", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayReplay                   = new RoutedUICommand("DisplayReplay", "DisplayReplay", typeof(PokerApplicationCommands));
        /// <summary>
        /// CopyReplay is a custom command, not ApplicationCommands.Copy, so the standard copy
        /// shortcut does not raise it.
        /// </summary>
        public static readonly RoutedUICommand CopyReplay                      = new RoutedUICommand("CopyReplay", "CopyReplay", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerSitOutNextHand            = new RoutedUICommand("PlayerSitOutNextHand", "PlayerSitOutNextHand", typeof(PokerApplicationCommands));
        /// <summary>
        /// Two sit-out commands exist, each its own instance, so a UI offering both needs a binding
        /// for each.
        /// </summary>
        public static readonly RoutedUICommand PlayerSitOutOnNextBigBlind      = new RoutedUICommand("PlayerSitOutOnNextBigBlind", "PlayerSitOutOnNextBigBlind", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerAutoPostBlinds            = new RoutedUICommand("PlayerAutoPostBlinds", "PlayerAutoPostBlinds", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerApplySettingsToAllTables  = new RoutedUICommand("PlayerApplySettingsToAllTables", "PlayerApplySettingsToAllTables", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerRebuy                     = new RoutedUICommand("PlayerRebuy", "PlayerRebuy", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerAddOn                     = new RoutedUICommand("PlayerAddOn", "PlayerAddOn", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerStandUpTable              = new RoutedUICommand("PlayerStandUpTable", "PlayerStandUpTable", typeof(PokerApplicationCommands));
        /// <summary>
        /// PlayerStandUpTable and PlayerLeaveTable are separate; a RoutedCommand with no binding
        /// found along its route reports CanExecute as false, so binding only one leaves the
        /// other's sources disabled.
        /// </summary>
        public static readonly RoutedUICommand PlayerLeaveTable                = new RoutedUICommand("PlayerLeaveTable", "PlayerLeaveTable", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerChat                      = new RoutedUICommand("PlayerChat", "PlayerChat", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerResetStats                = new RoutedUICommand("PlayerResetStats", "PlayerResetStats", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenZone                        = new RoutedUICommand("OpenZone", "OpenZone", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ShowGameLobby                   = new RoutedUICommand("ShowGameLobby", "ShowGameLobby", typeof(PokerApplicationCommands));
        /// <summary>
        /// TablePlus and DetachGameTabs are built the same way as the table commands around them
        /// and route like any other command.
        /// </summary>
        public static readonly RoutedUICommand TablePlus                       = new RoutedUICommand("TablePlus", "TablePlus", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DetachGameTabs                  = new RoutedUICommand("DetachGameTabs", "DetachGameTabs", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayNotesGameTab             = new RoutedUICommand("DisplayNotesGameTab", "DisplayNotesGameTab", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ShowPlaySettingsTab             = new RoutedUICommand("ShowPlaySettingsTab", "ShowPlaySettingsTab", typeof(PokerApplicationCommands));
        /// <summary>
        /// CancelPlaySettingsTabTimer pairs by name with ShowPlaySettingsTab, but the two are
        /// unrelated objects and nothing here links them.
        /// </summary>
        public static readonly RoutedUICommand CancelPlaySettingsTabTimer      = new RoutedUICommand("CancelPlaySettingsTabTimer", "CancelPlaySettingsTabTimer", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ReconnectAllGameWindows         = new RoutedUICommand("ReconnectAllGameWindows", "ReconnectAllGameWindows", typeof(PokerApplicationCommands));
        /// <summary>
        /// The notes commands use single-space declarations but are built the same way as the rest
        /// of the group.
        /// </summary>
        public static readonly RoutedUICommand PlayerNotesIgnore = new RoutedUICommand("PlayerNotesIgnore", "PlayerNotesIgnore", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand PlayerNotesClearText = new RoutedUICommand("PlayerNotesClearText", "PlayerNotesClearText", typeof(PokerApplicationCommands));
        /// <summary>
        /// PlayerNotesDeleteAll is an ordinary routed command; any confirmation before deleting has
        /// to come from its handler.
        /// </summary>
        public static readonly RoutedUICommand PlayerNotesDeleteAll = new RoutedUICommand("PlayerNotesDeleteAll", "PlayerNotesDeleteAll", typeof(PokerApplicationCommands));

        // Development commands
        public static readonly RoutedUICommand ReloadTranslations              = new RoutedUICommand("ReloadTranslations", "ReloadTranslations", typeof(PokerApplicationCommands));
        /// <summary>
        /// The development commands are declared without any conditional compilation, so they exist
        /// in every build; whether a user can reach them depends on which elements expose or bind
        /// them.
        /// </summary>
        public static readonly RoutedUICommand ReloadAssets                    = new RoutedUICommand("ReloadAssets", "ReloadAssets", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ReloadFonts                     = new RoutedUICommand("ReloadFonts", "ReloadFonts", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand SetAssetsSource                 = new RoutedUICommand("SetAssetsSource", "SetAssetsSource", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand BrowseAssetsSource              = new RoutedUICommand("BrowseAssetsSource", "BrowseAssetsSource", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayTranslationEditor        = new RoutedUICommand("DisplayTranslationEditor", "DisplayTranslationEditor", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplaySkinAssetViewer          = new RoutedUICommand("DisplaySkinAssetViewer", "DisplaySkinAssetViewer", typeof(PokerApplicationCommands));
        /// <summary>
        /// Each viewer or window command here is a separate instance, so one handler can serve
        /// several only if it is registered for each of them.
        /// </summary>
        public static readonly RoutedUICommand DisplayConsole                  = new RoutedUICommand("DisplayConsole", "DisplayConsole", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayDebugWindow              = new RoutedUICommand("DisplayDebugWindow", "DisplayDebugWindow", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayMetricsViewer            = new RoutedUICommand("DisplayMetricsViewer", "DisplayMetricsViewer", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayUITestDialog             = new RoutedUICommand("DisplayUITestDialog", "DisplayUITestDialog", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayDirectInputTest          = new RoutedUICommand("DisplayDirectInputTest", "DisplayDirectInputTest", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand DisplayImageCacheWindow         = new RoutedUICommand("DisplayImageCacheWindow", "DisplayImageCacheWindow", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand CreateMemoryDump                = new RoutedUICommand("CreateMemoryDump", "CreateMemoryDump", typeof(PokerApplicationCommands));
        /// <summary>
        /// Creating this field has no effect; only executing it reaches whatever handler is bound
        /// for it.
        /// </summary>
        public static readonly RoutedUICommand ThrowException                  = new RoutedUICommand("ThrowException", "ThrowException", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand RestoreDefaultSettings          = new RoutedUICommand("RestoreDefaultSettings", "RestoreDefaultSettings", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand SendNotifierMessage             = new RoutedUICommand("SendNotifierMessage", "SendNotifierMessage", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand SendRegisterForDummyTournament  = new RoutedUICommand("SendRegisterForDummyTournament", "SendRegisterForDummyTournament", typeof(PokerApplicationCommands));
        /// <summary>
        /// The Send commands hold no message content; any text or target must arrive through
        /// CommandParameter.
        /// </summary>
        public static readonly RoutedUICommand SendTournamentBlastMessage      = new RoutedUICommand("SendTournamentBlastMessage", "SendTournamentBlastMessage", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand SendSystemMessage               = new RoutedUICommand("SendSystemMessage", "SendSystemMessage", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand AwardGoldCard                   = new RoutedUICommand("AwardGoldCard", "AwardGoldCard", typeof(PokerApplicationCommands));
        /// <summary>
        /// ForceSmallMainLobbyMode closes the development group and follows the same
        /// text-equals-name pattern.
        /// </summary>
        public static readonly RoutedUICommand ForceSmallMainLobbyMode         = new RoutedUICommand("ForceSmallMainLobbyMode", "ForceSmallMainLobbyMode", typeof(PokerApplicationCommands));

        // Testing commands
        public static readonly RoutedUICommand OpenTestWindow                  = new RoutedUICommand("OpenTestWindow", "OpenTestWindow", typeof(PokerApplicationCommands));
        /// <summary>
        /// The testing commands are split by game variant rather than taking a parameter, so each
        /// variant needs its own binding.
        /// </summary>
        public static readonly RoutedUICommand OpenWebTestWindow               = new RoutedUICommand("OpenWebTestWindow", "OpenWebTestWindow", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenTestWindowGame              = new RoutedUICommand("OpenTestWindowGame", "OpenTestWindowGame", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand OpenTestWindowOmaha             = new RoutedUICommand("OpenTestWindowOmaha", "OpenTestWindowOmaha", typeof(PokerApplicationCommands));
        /// <summary>
        /// As elsewhere, these test commands have no gestures attached, so they are reached only
        /// from sources that name them.
        /// </summary>
        public static readonly RoutedUICommand OpenTestWindowTelesina          = new RoutedUICommand("OpenTestWindowTelesina", "OpenTestWindowTelesina", typeof(PokerApplicationCommands));

        // Window Management commands
        public static readonly RoutedUICommand SaveWindowLayout                = new RoutedUICommand("SaveWindowLayout", "SaveWindowLayout", typeof(PokerApplicationCommands));
        /// <summary>
        /// The window-management commands carry no window or layout themselves; which layout to
        /// save or change must come from CommandParameter or the handler's context.
        /// </summary>
        public static readonly RoutedUICommand ManageWindowLayouts             = new RoutedUICommand("ManageWindowLayouts", "ManageWindowLayouts", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ChangeWindow                    = new RoutedUICommand("ChangeWindow", "ChangeWindow", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand ChangeWindowLayout              = new RoutedUICommand("ChangeWindowLayout", "ChangeWindowLayout", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand AllWindowsToMinSize             = new RoutedUICommand("AllWindowsToMinSize", "AllWindowsToMinSize", typeof(PokerApplicationCommands));
        /// <summary>
        /// The three size commands are distinct instances, so each size option needs its own
        /// binding even if one handler serves all three.
        /// </summary>
        public static readonly RoutedUICommand AllWindowsToDefaultSize         = new RoutedUICommand("AllWindowsToDefaultSize", "AllWindowsToDefaultSize", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand AllWindowsToMaximumSize         = new RoutedUICommand("AllWindowsToMaximumSize", "AllWindowsToMaximumSize", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand CloseAllGames                   = new RoutedUICommand("CloseAllGames", "CloseAllGames", typeof(PokerApplicationCommands));
        public static readonly RoutedUICommand RestoreAllGames                 = new RoutedUICommand("RestoreAllGames", "RestoreAllGames", typeof(PokerApplicationCommands));
        /// <summary>
        /// CloseAllGames, RestoreAllGames and MinimizeAllGames act on every game only if their
        /// handlers do so; the commands themselves name no target.
        /// </summary>
        public static readonly RoutedUICommand MinimizeAllGames                = new RoutedUICommand("MinimizeAllGames", "MinimizeAllGames", typeof(PokerApplicationCommands));
    }
}
