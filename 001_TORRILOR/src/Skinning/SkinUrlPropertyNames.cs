/*
 * Enumerates the named URLs a skin can supply, grouped by shared prefixes for update, help,
 * rewards, cashier, account, casino and other pages. No member has an explicit value, so each one
 * equals its ordinal: Unknown is 0, Update is 1, UpdateBackup is 2, and so on.
 */
namespace TORRILOR.Skinning
{
  public enum SkinUrlPropertyNames
  {
    /// <summary>
    /// Zero value, so an unset field of this type reads as Unknown.
    /// </summary>
    Unknown,
    Update,
    UpdateBackup,
    UpdateEULA,
    /// <summary>
    /// Help pages run from the general entry through to bug submission.
    /// </summary>
    Help,
    HelpRulesOfPoker,
    HelpFAQ,
    HelpSupport,
    HelpKnownIssues,
    HelpNetworkStatus,
    HelpResponsibleGaming,
    HelpSubmitBug,
    RewardsStore,
    RewardsDrariRos,
    RewardsGoldChips,
    RewardsGoldCardRace,
    RewardsGoldCards,
    RewardsDailyLottery,
    RewardsSummary,
    RewardsExchangeHome,
    RewardsExchangeLogin,
    RewardsDiamondMine,
    RewardsMatchAndWin,
    RewardsFpp,
    RewardsLoyatyLevels,
    RewardsPendingBonus,
    /// <summary>
    /// Cashier pages cover limits, transfers, history, cash-out and deposit.
    /// </summary>
    CashierResponsibleGaming,
    CashierDepositLimits,
    CashierTransfer,
    CashierHistory,
    CashierCashOut,
    CashierDeposit,
    CashierSummary,
    WalletManager,
    ReferAFriend,
    LiveSupport,
    MyBalance,
    IntroPage,
    LoggedInIntroPage,    
    AccountSummary,
    AccountChangePassword,
    AccountChangePersonalDetails,
    AccountChangeEmail,
    AccountChangeNickname,
    AccountVIPStatus,
    AccountChangeAvatar,
    AccountValidateEmail,
    AccountLogout,
    CreateAccount,
    ForgotPassword,
    TermsConditions,
    DisplayBankrollProtection,
    DisableBankrollProtection,
    HandHistory,
    RequestAvatar,
    Repository,  
    ReleaseNotes,  
    /// <summary>
    /// Casino entry point followed by its game category pages.
    /// </summary>
    Casino,
    CasinoCardGames,
    CasinoSlotGames,
    Casino3DSlotGames,
    CasinoMiniGames,
    CasinoTableGames,
    CasinoVideoPoker,
    CasinoArcadeGames,
    CasinoGamesAndKeno,    
    CasinoLogout,
    CasinoGameLauncher,
    WMCasinoGamesTest,
    WMCasinoGamesTestJP,
    WMCasinoGamesTestPlay,
    WMCasinoGamesDevTest,
    WMCasinoGamesDevTestPlay,
    FenveroWar,
    FenveroWarRingTable,
    FenveroWarRingTablePlay,
    FenveroWarTournaments,
    FenveroWarSitAndGo,
    FenveroWarBlackJack,
    FenveroWarRoullete,
    FenveroWarRoulletePlay,
    FenveroDice,
    FenveroDiceCeelo,
    FenveroDiceCeeloPlay,
    FenveroDice1424,
    FenveroDice1424Play,
    FenveroWarService,
    FenveroRoullete,
    FenveroBlackJack,
    FenveroMiniBlackJack,
    FenveroMiniBlackJackPlay,
    FenveroBlackJackInLobby,
    GnetBlackjack,
    BeanTree,
    WMCasino,
    WMCasinoGames,
    WMCasinoPlay,
    WMCasinoGamesPlay,
    TopJack,
    MainLobbyBanner,
    FastFoldem,
    ApplicationManagement,
    LiveChat,
    TestWebPage,
    WebViewLogin,
    CashierMobileDepositing,
    URL_RMHELP,
    AdDisplayCasino,
    /// <summary>
    /// Values follow declaration order, so QuickBalance is 108; inserting a member anywhere above
    /// it raises its value and the value of every member in between by one, which breaks anything
    /// that stored the numbers.
    /// </summary>
    QuickBalance
  }
}
