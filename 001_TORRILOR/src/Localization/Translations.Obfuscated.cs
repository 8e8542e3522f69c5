/*
 * Exposes each piece of interface text as a static read-only string property that passes one
 * TranslationId member to Translate and returns the result unchanged. No getter here stores
 * anything, so every read calls Translate again and gets whatever Translate yields at that moment.
 * Callers may read the properties in any order, and no setters exist. Each property name is
 * spelled exactly like the id it passes. Nothing else here ties a property to its id, so a getter
 * that named a different but existing member would still compile and quietly return the other
 * text.
 */
namespace TORRILOR.Localization
{
	public static partial class Translations
	{


		/// <summary>
		/// Even this entry is looked up through Translate like every other one rather than returned
		/// as a literal, so its text is whatever Translate gives for TranslationId.EmptyString.
		/// </summary>
		public static string EmptyString {
			get {
				return Translate(TranslationId.EmptyString);
			}
		}

		/// <summary>
		/// Like every getter here it takes no parameters, so it can only yield the single lookup
		/// for its own id and cannot wrap or forward a string supplied by a caller.
		/// </summary>
		public static string PassThrough {
			get {
				return Translate(TranslationId.PassThrough);
			}
		}

		/// <summary>
		/// Main-menu roots use the MenuMain_Root prefix and entries under a root use
		/// MenuMain_Section_Item, for example MenuMain_Lobby_Login under MenuMain_RootLobby. The
		/// grouping exists only in the names, because each getter is an independent lookup with no
		/// reference to its root.
		/// </summary>
		public static string MenuMain_RootLobby {
			get {
				return Translate(TranslationId.MenuMain_RootLobby);
			}
		}

		/// <summary>
		/// Reading Translations.MenuMain_Lobby_Login runs
		/// Translate(TranslationId.MenuMain_Lobby_Login) and hands that string back as is. A caller
		/// that keeps the result in a field holds the text from the moment of that read, while a
		/// caller that reads the property again gets a fresh lookup.
		/// </summary>
		public static string MenuMain_Lobby_Login {
			get {
				return Translate(TranslationId.MenuMain_Lobby_Login);
			}
		}

		public static string MenuMain_Lobby_MyTournaments {
			get {
				return Translate(TranslationId.MenuMain_Lobby_MyTournaments);
			}
		}

		public static string MenuMain_Lobby_ManageWaitlist {
			get {
				return Translate(TranslationId.MenuMain_Lobby_ManageWaitlist);
			}
		}

		public static string MenuMain_Lobby_PlayerStatistics {
			get {
				return Translate(TranslationId.MenuMain_Lobby_PlayerStatistics);
			}
		}

		public static string MenuMain_Lobby_IntroPage {
			get {
				return Translate(TranslationId.MenuMain_Lobby_IntroPage);
			}
		}

		public static string MenuMain_Lobby_Exit {
			get {
				return Translate(TranslationId.MenuMain_Lobby_Exit);
			}
		}

		public static string MenuMain_RootAccount {
			get {
				return Translate(TranslationId.MenuMain_RootAccount);
			}
		}

		public static string MenuMain_Account_CreateAccount {
			get {
				return Translate(TranslationId.MenuMain_Account_CreateAccount);
			}
		}

		public static string MenuMain_Account_MyAccount {
			get {
				return Translate(TranslationId.MenuMain_Account_MyAccount);
			}
		}

		public static string MenuMain_Account_ChangeNickname {
			get {
				return Translate(TranslationId.MenuMain_Account_ChangeNickname);
			}
		}

		public static string MenuMain_Account_ChangeEmail {
			get {
				return Translate(TranslationId.MenuMain_Account_ChangeEmail);
			}
		}

		/// <summary>
		/// This entry sits among the Account entries and uses a different brace layout, but neither
		/// affects behaviour. Members of a class have no order dependence, so the property can be
		/// moved anywhere in the class with the same result.
		/// </summary>
		public static string MenuMain_CasinoButton
		{
			get {
				return Translate(TranslationId.MenuMain_CasinoButton);
			}
		}

		public static string MenuMain_Account_ChangePersonalDetails {
			get {
				return Translate(TranslationId.MenuMain_Account_ChangePersonalDetails);
			}
		}

		public static string MenuMain_Account_ChangePassword {
			get {
				return Translate(TranslationId.MenuMain_Account_ChangePassword);
			}
		}

		/// <summary>
		/// ImportNotes and RecoverNotes follow the MenuMain prefix directly, with no Root or
		/// section part in the name. Where they appear in a menu is decided by the code that reads
		/// them, not by anything in these getters.
		/// </summary>
		public static string MenuMain_ImportNotes {
			get {
				return Translate(TranslationId.MenuMain_ImportNotes);
			}
		}

		public static string MenuMain_RecoverNotes {
			get {
				return Translate(TranslationId.MenuMain_RecoverNotes);
			}
		}

		public static string MenuMain_RootCashier {
			get {
				return Translate(TranslationId.MenuMain_RootCashier);
			}
		}

		public static string MenuMain_RootRewards {
			get {
				return Translate(TranslationId.MenuMain_RootRewards);
			}
		}

		/// <summary>
		/// The Rewards entries from Summary through PendingBonus are a run of separate ids. A new
		/// reward entry needs both a new TranslationId member and a new property, and the build
		/// fails if the member is missing, because the getter names it directly.
		/// </summary>
		public static string MenuMain_Rewards_Summary {
			get {
				return Translate(TranslationId.MenuMain_Rewards_Summary);
			}
		}

		public static string MenuMain_Rewards_DailyLottery {
			get {
				return Translate(TranslationId.MenuMain_Rewards_DailyLottery);
			}
		}

		public static string MenuMain_Rewards_GoldCards {
			get {
				return Translate(TranslationId.MenuMain_Rewards_GoldCards);
			}
		}

		public static string MenuMain_Rewards_Exchange {
			get {
				return Translate(TranslationId.MenuMain_Rewards_Exchange);
			}
		}

		public static string MenuMain_Rewards_GoldCardRace {
			get {
				return Translate(TranslationId.MenuMain_Rewards_GoldCardRace);
			}
		}

		public static string MenuMain_Rewards_GoldChips {
			get {
				return Translate(TranslationId.MenuMain_Rewards_GoldChips);
			}
		}

		/// <summary>
		/// DrariRos is used exactly as spelled. Renaming only the property breaks its callers, and
		/// renaming only the TranslationId member breaks this getter, so both must change together.
		/// </summary>
		public static string MenuMain_Rewards_DrariRos {
			get {
				return Translate(TranslationId.MenuMain_Rewards_DrariRos);
			}
		}

		public static string MenuMain_Rewards_GoldGloves {
			get {
				return Translate(TranslationId.MenuMain_Rewards_GoldGloves);
			}
		}

		public static string MenuMain_Rewards_Store {
			get {
				return Translate(TranslationId.MenuMain_Rewards_Store);
			}
		}

		public static string MenuMain_Rewards_ReferAFriend {
			get {
				return Translate(TranslationId.MenuMain_Rewards_ReferAFriend);
			}
		}

		public static string MenuMain_Rewards_TwoForTheMoney {
			get {
				return Translate(TranslationId.MenuMain_Rewards_TwoForTheMoney);
			}
		}

		public static string MenuMain_Rewards_MatchAndWin {
			get {
				return Translate(TranslationId.MenuMain_Rewards_MatchAndWin);
			}
		}

		public static string MenuMain_Rewards_DiamondMine {
			get {
				return Translate(TranslationId.MenuMain_Rewards_DiamondMine);
			}
		}

		public static string MenuMain_Rewards_Fpp {
			get {
				return Translate(TranslationId.MenuMain_Rewards_Fpp);
			}
		}

		public static string MenuMain_Rewards_LoyaltyLevels {
			get {
				return Translate(TranslationId.MenuMain_Rewards_LoyaltyLevels);
			}
		}

		public static string MenuMain_Rewards_PendingBonus {
			get {
				return Translate(TranslationId.MenuMain_Rewards_PendingBonus);
			}
		}

		public static string MenuMain_RootOptions {
			get {
				return Translate(TranslationId.MenuMain_RootOptions);
			}
		}

		public static string MenuMain_RootHelp {
			get {
				return Translate(TranslationId.MenuMain_RootHelp);
			}
		}

		public static string MenuMain_Help_HelpPage {
			get {
				return Translate(TranslationId.MenuMain_Help_HelpPage);
			}
		}

		public static string MenuMain_Help_SubmitBug {
			get {
				return Translate(TranslationId.MenuMain_Help_SubmitBug);
			}
		}

		public static string MenuMain_Help_About {
			get {
				return Translate(TranslationId.MenuMain_Help_About);
			}
		}

		public static string MenuMain_RootSupport {
			get {
				return Translate(TranslationId.MenuMain_RootSupport);
			}
		}

		public static string MenuMain_Support_ResponsibleGaming {
			get {
				return Translate(TranslationId.MenuMain_Support_ResponsibleGaming);
			}
		}

		public static string MenuMain_Support_Disputes {
			get {
				return Translate(TranslationId.MenuMain_Support_Disputes);
			}
		}

		public static string MenuMain_Support_PrivacyPolicy {
			get {
				return Translate(TranslationId.MenuMain_Support_PrivacyPolicy);
			}
		}

		public static string MenuMain_Support_TermsConditions {
			get {
				return Translate(TranslationId.MenuMain_Support_TermsConditions);
			}
		}

		public static string MenuMain_Support_Contact {
			get {
				return Translate(TranslationId.MenuMain_Support_Contact);
			}
		}

		public static string MenuMain_Support_CompanyInformation {
			get {
				return Translate(TranslationId.MenuMain_Support_CompanyInformation);
			}
		}

		/// <summary>
		/// Game-window entries follow the same Root and Section_Item pattern under the
		/// MenuGameWindow prefix. Because each has its own id, MenuGameWindow_Game_Options and
		/// MenuMain_RootOptions are looked up separately and need not return the same text.
		/// </summary>
		public static string MenuGameWindow_RootGame {
			get {
				return Translate(TranslationId.MenuGameWindow_RootGame);
			}
		}

		public static string MenuGameWindow_Game_OpenLobby {
			get {
				return Translate(TranslationId.MenuGameWindow_Game_OpenLobby);
			}
		}

		public static string MenuGameWindow_Game_Options {
			get {
				return Translate(TranslationId.MenuGameWindow_Game_Options);
			}
		}

		public static string MenuGameWindow_Game_Close {
			get {
				return Translate(TranslationId.MenuGameWindow_Game_Close);
			}
		}

		public static string MenuGameWindow_RootView {
			get {
				return Translate(TranslationId.MenuGameWindow_RootView);
			}
		}

		/// <summary>
		/// Each View_Change entry is its own lookup. The getter for ChangeThemeForAll shares no id
		/// with ChangeTheme, so the two can carry unrelated texts.
		/// </summary>
		public static string MenuGameWindow_View_ChangeTheme {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeTheme);
			}
		}

		public static string MenuGameWindow_View_ChangeFelt {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeFelt);
			}
		}

		public static string MenuGameWindow_View_ChangeCarpet {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeCarpet);
			}
		}

		public static string MenuGameWindow_View_ChangeCardBack {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeCardBack);
			}
		}

		public static string MenuGameWindow_View_ChangeCardFace {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeCardFace);
			}
		}

		public static string MenuGameWindow_View_ChangeThemeForAll {
			get {
				return Translate(TranslationId.MenuGameWindow_View_ChangeThemeForAll);
			}
		}

		/// <summary>
		/// EmptyMenuItem is a translated entry like any other. Its getter does not produce a blank
		/// of its own; it returns whatever Translate gives for this id.
		/// </summary>
		public static string MenuGameWindow_View_EmptyMenuItem {
			get {
				return Translate(TranslationId.MenuGameWindow_View_EmptyMenuItem);
			}
		}

		/// <summary>
		/// The three size entries are independent text lookups only. Nothing in them carries a
		/// dimension or any link to how a window is actually sized.
		/// </summary>
		public static string MenuGameWindow_View_SmallestSize {
			get {
				return Translate(TranslationId.MenuGameWindow_View_SmallestSize);
			}
		}

		public static string MenuGameWindow_View_DefaultSize {
			get {
				return Translate(TranslationId.MenuGameWindow_View_DefaultSize);
			}
		}

		public static string MenuGameWindow_View_MaximumSize {
			get {
				return Translate(TranslationId.MenuGameWindow_View_MaximumSize);
			}
		}

		/// <summary>
		/// RootHandID keeps the capitalised ID suffix in both the property and the TranslationId
		/// member, so the two spellings must stay identical.
		/// </summary>
		public static string MenuGameWindow_RootHandID {
			get {
				return Translate(TranslationId.MenuGameWindow_RootHandID);
			}
		}

		/// <summary>
		/// The Table root and its Lobby and Leave entries put the opening brace on its own line.
		/// This is only a layout difference, and these getters behave exactly like the rest.
		/// </summary>
		public static string MenuGameWindow_RootTable
		{
			get {
				return Translate(TranslationId.MenuGameWindow_RootTable);
			}
		}

		public static string MenuGameWindow_Table_Lobby
		{
			get {
				return Translate(TranslationId.MenuGameWindow_Table_Lobby);
			}
		}

		public static string MenuGameWindow_Table_Leave
		{
			get {
				return Translate(TranslationId.MenuGameWindow_Table_Leave);
			}
		}

		/// <summary>
		/// The Window_ prefix has no window name after it, unlike WindowMainLobby_ and
		/// WindowTournamentLobby_. These three tooltip ids are separate from any lobby-specific
		/// ids.
		/// </summary>
		public static string Window_MinimizeButtonTooltip {
			get {
				return Translate(TranslationId.Window_MinimizeButtonTooltip);
			}
		}

		public static string Window_MaximizeButtonTooltip {
			get {
				return Translate(TranslationId.Window_MaximizeButtonTooltip);
			}
		}

		public static string Window_CloseButtonTooltip {
			get {
				return Translate(TranslationId.Window_CloseButtonTooltip);
			}
		}

		public static string WindowMainLobby_OptionsButtonTooltip {
			get {
				return Translate(TranslationId.WindowMainLobby_OptionsButtonTooltip);
			}
		}

		/// <summary>
		/// The getter takes no arguments, so it returns only the translated words. Any name or time
		/// shown next to LoggedInAs or LastLoginTime must be combined with this text by the caller.
		/// </summary>
		public static string WindowMainLobby_LoggedInAs {
			get {
				return Translate(TranslationId.WindowMainLobby_LoggedInAs);
			}
		}

		/// <summary>
		/// The session entries are separate ids. The need-login message and its title are read
		/// through two different properties, so changing one text leaves the other as it was.
		/// </summary>
		public static string WindowMainLobby_SessionToBeEnded {
			get {
				return Translate(TranslationId.WindowMainLobby_SessionToBeEnded);
			}
		}

		public static string WindowMainLobby_SessionExpired {
			get {
				return Translate(TranslationId.WindowMainLobby_SessionExpired);
			}
		}

		public static string WindowMainLobby_SessionExpiredNeedLogIn {
			get {
				return Translate(TranslationId.WindowMainLobby_SessionExpiredNeedLogIn);
			}
		}

		public static string WindowMainLobby_SessionExpiredNeedLogInTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_SessionExpiredNeedLogInTitle);
			}
		}

		public static string WindowMainLobby_InactivityLoggedOut {
			get {
				return Translate(TranslationId.WindowMainLobby_InactivityLoggedOut);
			}
		}

		public static string WindowMainLobby_LastLoginTime {
			get {
				return Translate(TranslationId.WindowMainLobby_LastLoginTime);
			}
		}

		public static string WindowMainLobby_NotLoggedIn {
			get {
				return Translate(TranslationId.WindowMainLobby_NotLoggedIn);
			}
		}

		public static string WindowMainLobby_Disconnected {
			get {
				return Translate(TranslationId.WindowMainLobby_Disconnected);
			}
		}

		/// <summary>
		/// This entry's prefix has no Window part, unlike its neighbours. It still maps one to one
		/// to the TranslationId member of the same name.
		/// </summary>
		public static string MainLobbyListView_NoItemsToDisplay {
			get {
				return Translate(TranslationId.MainLobbyListView_NoItemsToDisplay);
			}
		}

		/// <summary>
		/// The ring-game list gets one id per column header. Showing, hiding or reordering columns
		/// therefore needs no change to these getters.
		/// </summary>
		public static string WindowMainLobby_RinggameListView_Column_Name {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_Name);
			}
		}

		/// <summary>
		/// ColumnTooltip_SeatedInTable sits among the Column_ header entries but is a separate id,
		/// so tooltip and header text are looked up independently.
		/// </summary>
		public static string WindowMainLobby_RinggameListView_ColumnTooltip_SeatedInTable {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_ColumnTooltip_SeatedInTable);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_Stakes {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_Stakes);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_Limit {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_Limit);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_Seated {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_Seated);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_Waiting {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_Waiting);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_PlayersPerFlop {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_PlayersPerFlop);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_AveragePot {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_AveragePot);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_HandsPerHour {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_HandsPerHour);
			}
		}

		public static string WindowMainLobby_RinggameListView_Column_GameType {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggameListView_Column_GameType);
			}
		}

		/// <summary>
		/// The tournament list reuses column words such as Name, GameType and Limit from the
		/// ring-game list. Each still has its own id, so the two lists are translated
		/// independently.
		/// </summary>
		public static string WindowMainLobby_TournamentListView_Column_ID {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_ID);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_Date {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_Date);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_Name {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_Name);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_GameType {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_GameType);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_Limit {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_Limit);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_BuyIn {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_BuyIn);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_State {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_State);
			}
		}

		public static string WindowMainLobby_TournamentListView_Column_Enrolled {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentListView_Column_Enrolled);
			}
		}

		/// <summary>
		/// Each lobby game or view button has its own id. Buttons with similar wording, such as
		/// FastFoldemButton and FastFoldButton, never share a lookup.
		/// </summary>
		public static string WindowMainLobby_FastPokerButton {
			get {
				return Translate(TranslationId.WindowMainLobby_FastPokerButton);
			}
		}

		public static string WindowMainLobby_WelcomeGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WelcomeGameButton);
			}
		}

		public static string WindowMainLobby_InstantPlayViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_InstantPlayViewButton);
			}
		}

		public static string WindowMainLobby_PokerGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_PokerGameButton);
			}
		}

		public static string WindowMainLobby_FastFoldemButton {
			get {
				return Translate(TranslationId.WindowMainLobby_FastFoldemButton);
			}
		}

		public static string WindowMainLobby_FastFoldButton {
			get {
				return Translate(TranslationId.WindowMainLobby_FastFoldButton);
			}
		}

		public static string WindowMainLobby_RingGameViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_RingGameViewButton);
			}
		}

		public static string WindowMainLobby_TournamentsViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentsViewButton);
			}
		}

		public static string WindowMainLobby_SitnGoViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_SitnGoViewButton);
			}
		}

		public static string WindowMainLobby_WarGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WarGameButton);
			}
		}

		/// <summary>
		/// RoulleteGameButton and RussianRoulleteGameButton are used as spelled. The TranslationId
		/// members carry the same spelling, so changing the spelling on only one side breaks the
		/// build or its callers.
		/// </summary>
		public static string WindowMainLobby_RoulleteGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_RoulleteGameButton);
			}
		}

		public static string WindowMainLobby_RussianRoulleteGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_RussianRoulleteGameButton);
			}
		}

		public static string WindowMainLobby_MiniBlackjackButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MiniBlackjackButton);
			}
		}

		public static string WindowMainLobby_MiniFenveroBlackjackButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MiniFenveroBlackjackButton);
			}
		}

		public static string WindowMainLobby_GnetGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_GnetGameButton);
			}
		}

		public static string WindowMainLobby_SingleGnetGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_SingleGnetGameButton);
			}
		}

		public static string WindowMainLobby_MultiGnetGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MultiGnetGameButton);
			}
		}

		public static string WindowMainLobby_WarRingTableViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WarRingTableViewButton);
			}
		}

		public static string WindowMainLobby_WarSitnGoViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WarSitnGoViewButton);
			}
		}

		public static string WindowMainLobby_WarTournamentViewButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WarTournamentViewButton);
			}
		}

		public static string WindowMainLobby_WarBlackJackButton {
			get {
				return Translate(TranslationId.WindowMainLobby_WarBlackJackButton);
			}
		}

		public static string WindowMainLobby_BlackjackButton {
			get {
				return Translate(TranslationId.WindowMainLobby_BlackjackButton);
			}
		}

		public static string WindowMainLobby_DiceGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_DiceGameButton);
			}
		}

		public static string WindowMainLobby_CeeLoGameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CeeLoGameButton);
			}
		}

		/// <summary>
		/// The part of the name after the underscore starts with digits. C# allows this because the
		/// full identifier still begins with a letter, and the TranslationId member has to be
		/// spelled the same way.
		/// </summary>
		public static string WindowMainLobby_1424GameButton {
			get {
				return Translate(TranslationId.WindowMainLobby_1424GameButton);
			}
		}

		public static string WindowMainLobby_ExchangeButton {
			get {
				return Translate(TranslationId.WindowMainLobby_ExchangeButton);
			}
		}

		public static string WindowMainLobby_MyBalanceButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MyBalanceButton);
			}
		}

		public static string WindowMainLobby_LiveSupportButton {
			get {
				return Translate(TranslationId.WindowMainLobby_LiveSupportButton);
			}
		}

		/// <summary>
		/// LiveSupport and LiveSupportButton are two different ids, so the button text and the
		/// other text can differ even though the names are close.
		/// </summary>
		public static string WindowMainLobby_LiveSupport {
			get {
				return Translate(TranslationId.WindowMainLobby_LiveSupport);
			}
		}
		/// <summary>
		/// WindowMainLobby_CasinoButton and MenuMain_CasinoButton call Translate with different
		/// ids. Changing the text for one leaves the other unaffected.
		/// </summary>
		public static string WindowMainLobby_CasinoButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoButton);
			}
		}
		public static string WindowMainLobby_LiveCasino {
			get {
				return Translate(TranslationId.WindowMainLobby_LiveCasino);
			}
		}

		public static string WindowMainLobby_LiveDealer {
			get {
				return Translate(TranslationId.WindowMainLobby_LiveDealer);
			}
		}

		/// <summary>
		/// CasinoSubItem1 to CasinoSubItem4 are four fixed properties, not an indexed list. Code
		/// cannot loop over them by number, and a fifth item needs its own TranslationId member and
		/// its own getter.
		/// </summary>
		public static string WindowMainLobby_CasinoSubItem1 {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoSubItem1);
			}
		}

		public static string WindowMainLobby_CasinoSubItem2 {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoSubItem2);
			}
		}

		public static string WindowMainLobby_CasinoSubItem3 {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoSubItem3);
			}
		}

		public static string WindowMainLobby_CasinoSubItem4 {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoSubItem4);
			}
		}

		public static string WindowMainLobby_MiniGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MiniGamesButton);
			}
		}

		public static string WindowMainLobby_SportsButton {
			get {
				return Translate(TranslationId.WindowMainLobby_SportsButton);
			}
		}

		/// <summary>
		/// The SportsSubItem entries work the same way: four named properties with four ids, and no
		/// number a caller can pass in to choose among them.
		/// </summary>
		public static string WindowMainLobby_SportsSubItem1 {
			get {
				return Translate(TranslationId.WindowMainLobby_SportsSubItem1);
			}
		}

		public static string WindowMainLobby_SportsSubItem2 {
			get {
				return Translate(TranslationId.WindowMainLobby_SportsSubItem2);
			}
		}

		public static string WindowMainLobby_SportsSubItem3 {
			get {
				return Translate(TranslationId.WindowMainLobby_SportsSubItem3);
			}
		}

		public static string WindowMainLobby_SportsSubItem4 {
			get {
				return Translate(TranslationId.WindowMainLobby_SportsSubItem4);
			}
		}

		/// <summary>
		/// Each casino category button text is a separate lookup. Names containing digits, such as
		/// Casino3DSlotGamesButton, must match their TranslationId member character for character.
		/// </summary>
		public static string WindowMainLobby_CasinoCardGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoCardGamesButton);
			}
		}

		public static string WindowMainLobby_CasinoSlotGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoSlotGamesButton);
			}
		}

		public static string WindowMainLobby_CasinoMiniGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoMiniGamesButton);
			}
		}

		public static string WindowMainLobby_CasinoTableGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoTableGamesButton);
			}
		}

		public static string WindowMainLobby_CasinoVideoPokerButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoVideoPokerButton);
			}
		}

		public static string WindowMainLobby_CasinoArcadeGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoArcadeGamesButton);
			}
		}

		public static string WindowMainLobby_Casino3DSlotGamesButton {
			get {
				return Translate(TranslationId.WindowMainLobby_Casino3DSlotGamesButton);
			}
		}

		public static string WindowMainLobby_CasinoGamesAndKenoButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CasinoGamesAndKenoButton);
			}
		}

		public static string WindowMainLobby_PlayCasinoButton {
			get {
				return Translate(TranslationId.WindowMainLobby_PlayCasinoButton);
			}
		}
		public static string WindowMainLobby_JackPotsButton {
			get {
				return Translate(TranslationId.WindowMainLobby_JackPotsButton);
			}
		}

		public static string WindowMainLobby_GamblingCommission {
			get {
				return Translate(TranslationId.WindowMainLobby_GamblingCommission);
			}
		}

		public static string WindowMainLobby_WelcomeMessage {
			get {
				return Translate(TranslationId.WindowMainLobby_WelcomeMessage);
			}
		}

		public static string WindowMainLobby_LoginButton {
			get {
				return Translate(TranslationId.WindowMainLobby_LoginButton);
			}
		}

		public static string WindowMainLobby_CreateAccountButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CreateAccountButton);
			}
		}

		public static string WindowMainLobby_CashierButton {
			get {
				return Translate(TranslationId.WindowMainLobby_CashierButton);
			}
		}

		public static string WindowMainLobby_RequestWaitlistButton {
			get {
				return Translate(TranslationId.WindowMainLobby_RequestWaitlistButton);
			}
		}

		public static string WindowMainLobby_GoToTableButton {
			get {
				return Translate(TranslationId.WindowMainLobby_GoToTableButton);
			}
		}

		public static string WindowMainLobby_MyTournamentsButton {
			get {
				return Translate(TranslationId.WindowMainLobby_MyTournamentsButton);
			}
		}

		public static string WindowMainLobby_OpenTournamentLobbyButton {
			get {
				return Translate(TranslationId.WindowMainLobby_OpenTournamentLobbyButton);
			}
		}

		public static string WindowMainLobby_SelectGameTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_SelectGameTitle);
			}
		}

		public static string WindowMainLobby_FiltersTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_FiltersTitle);
			}
		}

		public static string WindowMainLobby_StakesFilterTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_StakesFilterTitle);
			}
		}

		public static string WindowMainLobby_LimitsFilterTitle
		{
			get {
				return Translate(TranslationId.WindowMainLobby_LimitsFilterTitle);
			}
		}

		public static string WindowMainLobby_AdvancedFilterButton {
			get {
				return Translate(TranslationId.WindowMainLobby_AdvancedFilterButton);
			}
		}

		/// <summary>
		/// The player-list column titles are separate ids from the ring-game list column headers,
		/// even where a caller shows them side by side.
		/// </summary>
		public static string WindowMainLobby_RinggamePlayersList_PlayerColumnTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggamePlayersList_PlayerColumnTitle);
			}
		}

		public static string WindowMainLobby_RinggamePlayersList_CityColumnTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggamePlayersList_CityColumnTitle);
			}
		}

		public static string WindowMainLobby_RinggamePlayersList_ChipsColumnTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_RinggamePlayersList_ChipsColumnTitle);
			}
		}

		public static string WindowMainLobby_Summary_TotalTablesLabel {
			get {
				return Translate(TranslationId.WindowMainLobby_Summary_TotalTablesLabel);
			}
		}

		public static string WindowMainLobby_Summary_TotalPlayersLabel {
			get {
				return Translate(TranslationId.WindowMainLobby_Summary_TotalPlayersLabel);
			}
		}

		/// <summary>
		/// These tooltip getters return only their fixed text. No count or level can be passed in,
		/// so any figure shown with a tooltip is added by the caller.
		/// </summary>
		public static string WindowMainLobby_GoldCardsToolTip {
			get {
				return Translate(TranslationId.WindowMainLobby_GoldCardsToolTip);
			}
		}

		public static string WindowMainLobby_TicketsToolTip {
			get {
				return Translate(TranslationId.WindowMainLobby_TicketsToolTip);
			}
		}

		public static string WindowMainLobby_DrariRoLevelToolTip {
			get {
				return Translate(TranslationId.WindowMainLobby_DrariRoLevelToolTip);
			}
		}

		public static string WindowMainLobby_LoyaltyLevelToolTip {
			get {
				return Translate(TranslationId.WindowMainLobby_LoyaltyLevelToolTip);
			}
		}

		public static string WindowMainLobby_GoldChipsToolTip {
			get {
				return Translate(TranslationId.WindowMainLobby_GoldChipsToolTip);
			}
		}

		/// <summary>
		/// The ring-game, tournament and player-list context menus each have their own
		/// SelectColumns and ColumnSortOrder ids. The same words can therefore be translated
		/// differently per list.
		/// </summary>
		public static string WindowMainLobby_RingGameContextMenu_OpenTable {
			get {
				return Translate(TranslationId.WindowMainLobby_RingGameContextMenu_OpenTable);
			}
		}

		public static string WindowMainLobby_RingGameContextMenu_JoinWaitList {
			get {
				return Translate(TranslationId.WindowMainLobby_RingGameContextMenu_JoinWaitList);
			}
		}

		public static string WindowMainLobby_RingGameContextMenu_SelectColumns {
			get {
				return Translate(TranslationId.WindowMainLobby_RingGameContextMenu_SelectColumns);
			}
		}

		public static string WindowMainLobby_RingGameContextMenu_ColumnSortOrder {
			get {
				return Translate(TranslationId.WindowMainLobby_RingGameContextMenu_ColumnSortOrder);
			}
		}

		/// <summary>
		/// The tournament entries use the TournamentContentMenu spelling in both the property and
		/// the TranslationId member, while the ring-game and player-list entries use ContextMenu.
		/// Each pair must be renamed together.
		/// </summary>
		public static string WindowMainLobby_TournamentContentMenu_SelectColumns {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentContentMenu_SelectColumns);
			}
		}

		public static string WindowMainLobby_TournamentContentMenu_ColumnSortOrder {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentContentMenu_ColumnSortOrder);
			}
		}

		public static string WindowMainLobby_TournamentContentMenu_Open {
			get {
				return Translate(TranslationId.WindowMainLobby_TournamentContentMenu_Open);
			}
		}

		public static string WindowMainLobby_PlayerListTitle {
			get {
				return Translate(TranslationId.WindowMainLobby_PlayerListTitle);
			}
		}

		public static string WindowMainLobby_PlayerListContextMenu_SelectColumns {
			get {
				return Translate(TranslationId.WindowMainLobby_PlayerListContextMenu_SelectColumns);
			}
		}

		public static string WindowMainLobby_PlayerListContextMenu_ColumnSortOrder {
			get {
				return Translate(TranslationId.WindowMainLobby_PlayerListContextMenu_ColumnSortOrder);
			}
		}

		public static string WindowMainLobby_RakeRaces {
			get {
				return Translate(TranslationId.WindowMainLobby_RakeRaces);
			}
		}

		public static string WindowMainLobby_Freerolls {
			get {
				return Translate(TranslationId.WindowMainLobby_Freerolls);
			}
		}

		public static string WindowMainLobby_RakeLeaderboard {
			get {
				return Translate(TranslationId.WindowMainLobby_RakeLeaderboard);
			}
		}


		public static string WindowMainLobby_LiveBetting {
			get {
				return Translate(TranslationId.WindowMainLobby_LiveBetting);
			}
		}

		public static string WindowMainLobby_GamblingAwareness {
			get {
				return Translate(TranslationId.WindowMainLobby_GamblingAwareness);
			}
		}

		/// <summary>
		/// The quick-balance message sits under the WindowMainLobby prefix. It is fixed text with
		/// no balance value inside it, because the getter has no input.
		/// </summary>
		public static string WindowMainLobby_QuickBalanceWindow_Message {
			get {
				return Translate(TranslationId.WindowMainLobby_QuickBalanceWindow_Message);
			}
		}

		/// <summary>
		/// Like the other labels, this returns only the label words. The balance figure itself is
		/// never produced by these getters.
		/// </summary>
		public static string WindowMainLobby_PlayerBalanceLabel {
			get {
				return Translate(TranslationId.WindowMainLobby_PlayerBalanceLabel);
			}
		}

		public static string WindowMainLobby_RefreshBalanceIconTooltip {
			get {
				return Translate(TranslationId.WindowMainLobby_RefreshBalanceIconTooltip);
			}
		}

		/// <summary>
		/// Tournament-lobby entries use their own WindowTournamentLobby prefix. The window title
		/// and the four tab titles are five separate lookups.
		/// </summary>
		public static string WindowTournamentLobby_WindowTitle {
			get {
				return Translate(TranslationId.WindowTournamentLobby_WindowTitle);
			}
		}

		public static string WindowTournamentLobby_SummaryTabTitle {
			get {
				return Translate(TranslationId.WindowTournamentLobby_SummaryTabTitle);
			}
		}

		public static string WindowTournamentLobby_PlayersTabTitle {
			get {
				return Translate(TranslationId.WindowTournamentLobby_PlayersTabTitle);
			}
		}

		public static string WindowTournamentLobby_PrizesTabTitle {
			get {
				return Translate(TranslationId.WindowTournamentLobby_PrizesTabTitle);
			}
		}

		public static string WindowTournamentLobby_InfoTabTitle {
			get {
				return Translate(TranslationId.WindowTournamentLobby_InfoTabTitle);
			}
		}

		/// <summary>
		/// To add another entry, declare a TranslationId member and a getter of this same shape
		/// whose name matches it exactly. The getter does nothing beyond the one Translate call.
		/// </summary>
		public static string WindowTournamentLobby_LobbyButton {
			get {
				return Translate(TranslationId.WindowTournamentLobby_LobbyButton);
			}
		}
	}
}
