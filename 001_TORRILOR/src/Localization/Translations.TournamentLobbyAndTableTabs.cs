/*
 * Exposes the display strings for lobby filters, table tabs, in-game controls and several dialogs
 * and menus as static read-only properties on the partial Translations class. Each getter passes
 * the TranslationId member with the same name as the property to Translate and returns whatever
 * comes back, unchanged. What text an id yields is decided entirely inside Translate, not here.
 * Nothing is cached in this file, so every read of a property makes a new Translate call. A caller
 * that stores a returned string keeps the text as it was at that read.
 */
using System.Windows.Resources;
using System.Windows;


namespace TORRILOR.Localization
{
	public static partial class Translations
	{
		/// <summary>
		/// Tournament-category filter label. Every property in this class follows this pattern: no
		/// setter, and a getter with a single Translate call. Adding a string therefore means
		/// adding a TranslationId member of the same name as well, or this file will not compile.
		/// Renaming only a property leaves its id, and so its text, as it was.
		/// </summary>
		public static string Filter_TournamentCategory_Freeroll
		{
			get { return Translate(TranslationId.Filter_TournamentCategory_Freeroll); }
		}
		/// <summary>
		/// The sit-and-go category labels start here, with All followed by the narrower categories.
		/// Each one is a separate id, so the order the labels appear in a list or menu is set by
		/// the code that reads them, not by their order in this file.
		/// </summary>
		public static string Filter_SitnGoCategory_All
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_All); }
		}
		public static string Filter_SitnGoCategory_OneTable
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_OneTable); }
		}
		public static string Filter_SitnGoCategory_MultiTable
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_MultiTable); }
		}
		public static string Filter_SitnGoCategory_HeadsUp
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_HeadsUp); }
		}
		public static string Filter_SitnGoCategory_Satellite
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_Satellite); }
		}
		public static string Filter_SitnGoCategory_Gold
		{
			get { return Translate(TranslationId.Filter_SitnGoCategory_Gold); }
		}
		/// <summary>
		/// The three hide-filter labels are independent strings. Whether a filter actually hides
		/// running, completed, full or empty entries is decided by whatever reads these labels, not
		/// here.
		/// </summary>
		public static string Filter_HideRunningAndCompleted
		{
			get { return Translate(TranslationId.Filter_HideRunningAndCompleted); }
		}
		public static string Filter_HideFullTables
		{
			get { return Translate(TranslationId.Filter_HideFullTables); }
		}
		public static string Filter_HideEmptyTables
		{
			get { return Translate(TranslationId.Filter_HideEmptyTables); }
		}
		/// <summary>
		/// A heading string only. It is fetched like any other entry and carries no filter state.
		/// </summary>
		public static string Filter_AdvancedFiltersTitle
		{
			get { return Translate(TranslationId.Filter_AdvancedFiltersTitle); }
		}

		// hold'em ui

		public static string GameTab_Information
		{
			// Each getter returns the Translate result directly. Any null or empty result reaches
			// the caller as is, with no substitution in this class.
			get { return Translate(TranslationId.GameTab_Information); }
		}
		/// <summary>
		/// Tab headers for the table window. Promotions, Chat and PlaySettings are listed beside
		/// Information, Statistics and Notes. DetachTabs is kept in the same group even though it
		/// reads as a command rather than a tab title.
		/// </summary>
		public static string GameTab_Statistics
		{
			get { return Translate(TranslationId.GameTab_Statistics); }
		}
		public static string GameTab_Notes
		{
			get { return Translate(TranslationId.GameTab_Notes); }
		}
		public static string GameTab_Promotions
		{
			get { return Translate(TranslationId.GameTab_Promotions); }
		}
		public static string GameTab_Chat
		{
			get { return Translate(TranslationId.GameTab_Chat); }
		}
		public static string GameTab_PlaySettings
		{
			get { return Translate(TranslationId.GameTab_PlaySettings); }
		}
		public static string GameTab_DetachTabs
		{
			get { return Translate(TranslationId.GameTab_DetachTabs); }
		}
		/// <summary>
		/// Labels for the ring-game information tab. HandHistory and Options name sections. The
		/// later entries (Watching, ViewFlop, AvgPot, HandsHr) only label values. The numbers
		/// themselves are not produced in this class.
		/// </summary>
		public static string RingGameInfoTab_HandHistory
		{
			get { return Translate(TranslationId.RingGameInfoTab_HandHistory); }
		}
		public static string RingGameInfoTab_Options
		{
			get { return Translate(TranslationId.RingGameInfoTab_Options); }
		}
		public static string RingGameInfoTab_Watching
		{
			get { return Translate(TranslationId.RingGameInfoTab_Watching); }
		}
		public static string RingGameInfoTab_ViewFlop
		{
			get { return Translate(TranslationId.RingGameInfoTab_ViewFlop); }
		}
		public static string RingGameInfoTab_AvgPot
		{
			get { return Translate(TranslationId.RingGameInfoTab_AvgPot); }
		}
		public static string RingGameInfoTab_HandsHr
		{
			get { return Translate(TranslationId.RingGameInfoTab_HandsHr); }
		}
		/// <summary>
		/// This message is fetched separately from the play-setting labels below it. The choice of
		/// when to show it instead of the settings is made by the caller.
		/// </summary>
		public static string PlaySettingsTab_NotSeatedMsg
		{
			get { return Translate(TranslationId.PlaySettingsTab_NotSeatedMsg); }
		}
		/// <summary>
		/// From here the play-setting labels come in pairs: a short label followed by a property of
		/// the same name with a Tooltip suffix. Each half of a pair has its own id, so changing one
		/// text leaves its partner unchanged.
		/// </summary>
		public static string PlaySettingsTab_SitOut
		{
			get { return Translate(TranslationId.PlaySettingsTab_SitOut); }
		}
		public static string PlaySettingsTab_SitOutTooltip
		{
			get { return Translate(TranslationId.PlaySettingsTab_SitOutTooltip); }
		}
		/// <summary>
		/// The BB variant is a separate id from the plain sit-out pair above, so the two options
		/// can carry different wording and tooltips.
		/// </summary>
		public static string PlaySettingsTab_SitOutBB
		{
			get { return Translate(TranslationId.PlaySettingsTab_SitOutBB); }
		}
		public static string PlaySettingsTab_SitOutBBTooltip
		{
			get { return Translate(TranslationId.PlaySettingsTab_SitOutBBTooltip); }
		}
		public static string PlaySettingsTab_AutoMuck
		{
			get { return Translate(TranslationId.PlaySettingsTab_AutoMuck); }
		}
		public static string PlaySettingsTab_AutoMuckTooltip
		{
			get { return Translate(TranslationId.PlaySettingsTab_AutoMuckTooltip); }
		}
		public static string PlaySettingsTab_AutoPostBlinds
		{
			get { return Translate(TranslationId.PlaySettingsTab_AutoPostBlinds); }
		}
		public static string PlaySettingsTab_AutoPostBlindsTooltip
		{
			get { return Translate(TranslationId.PlaySettingsTab_AutoPostBlindsTooltip); }
		}
		/// <summary>
		/// A single label with no tooltip partner. Whether the settings are actually applied to
		/// several tables depends on the code that handles the control, not on this string.
		/// </summary>
		public static string PlaySettingsTab_ApplyToAllTables
		{
			get { return Translate(TranslationId.PlaySettingsTab_ApplyToAllTables); }
		}
		/// <summary>
		/// The tournament information tab strings start here. InfoMsg is a free-standing message,
		/// and the entries after it label individual fields.
		/// </summary>
		public static string TournamentInfoTab_InfoMsg
		{
			get { return Translate(TranslationId.TournamentInfoTab_InfoMsg); }
		}
		/// <summary>
		/// Level, Current, Next and Time are short column-style labels. CurrentLevel, NextLevel and
		/// TimeNextLevel further down are separate, longer ids, so the two sets can be worded
		/// independently.
		/// </summary>
		public static string TournamentInfoTab_Level
		{
			get { return Translate(TranslationId.TournamentInfoTab_Level); }
		}
		public static string TournamentInfoTab_Current
		{
			get { return Translate(TranslationId.TournamentInfoTab_Current); }
		}
		public static string TournamentInfoTab_Next
		{
			get { return Translate(TranslationId.TournamentInfoTab_Next); }
		}
		public static string TournamentInfoTab_Time
		{
			get { return Translate(TranslationId.TournamentInfoTab_Time); }
		}
		/// <summary>
		/// LevelsUp and Break are distinct ids from NextBreak below, even though the meanings are
		/// close. Editing one leaves the others as they were.
		/// </summary>
		public static string TournamentInfoTab_LevelsUp
		{
			get { return Translate(TranslationId.TournamentInfoTab_LevelsUp); }
		}
		public static string TournamentInfoTab_Break
		{
			get { return Translate(TranslationId.TournamentInfoTab_Break); }
		}
		public static string TournamentInfoTab_Status
		{
			get { return Translate(TranslationId.TournamentInfoTab_Status); }
		}
		public static string TournamentInfoTab_CurrentLevel
		{
			get { return Translate(TranslationId.TournamentInfoTab_CurrentLevel); }
		}
		public static string TournamentInfoTab_NextLevel
		{
			get { return Translate(TranslationId.TournamentInfoTab_NextLevel); }
		}
		public static string TournamentInfoTab_TimeNextLevel
		{
			get { return Translate(TranslationId.TournamentInfoTab_TimeNextLevel); }
		}
		public static string TournamentInfoTab_NextBreak
		{
			get { return Translate(TranslationId.TournamentInfoTab_NextBreak); }
		}
		/// <summary>
		/// These labels only name the placement and active-player values. The counts come from
		/// elsewhere.
		/// </summary>
		public static string TournamentInfoTab_CurrentlyPlaced
		{
			get { return Translate(TranslationId.TournamentInfoTab_CurrentlyPlaced); }
		}
		public static string TournamentInfoTab_ActivePlayers
		{
			get { return Translate(TranslationId.TournamentInfoTab_ActivePlayers); }
		}
		/// <summary>
		/// Strings for the bankroll protection dialog. The message is split into numbered parts
		/// instead of being one whole sentence.
		/// </summary>
		public static string BankrollProtectionDlg_Title
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_Title); }
		}
		/// <summary>
		/// Part 1 comes in a tournament form and a ring-game form, and part 2 comes in a forced
		/// form and a plain form. These are separate properties, so the combination that gets
		/// shown, and any joining with LinkMsgPart, is done by the caller. No concatenation happens
		/// in this file.
		/// </summary>
		public static string BankrollProtectionDlg_TourActiveMsgPart1
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_TourActiveMsgPart1); }
		}
		public static string BankrollProtectionDlg_RingActiveMsgPart1
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_RingActiveMsgPart1); }
		}
		public static string BankrollProtectionDlg_LinkMsgPart
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_LinkMsgPart); }
		}
		public static string BankrollProtectionDlg_ForcedActiveMsgPart2
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_ForcedActiveMsgPart2); }
		}
		public static string BankrollProtectionDlg_ActiveMsgPart2
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_ActiveMsgPart2); }
		}
		/// <summary>
		/// The two button captions are separate ids from the title and the message parts, so button
		/// text can change without touching the dialog body.
		/// </summary>
		public static string BankrollProtectionDlg_DisableProtectionBtn
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_DisableProtectionBtn); }
		}
		public static string BankrollProtectionDlg_CancelBtn
		{
			get { return Translate(TranslationId.BankrollProtectionDlg_CancelBtn); }
		}
		/// <summary>
		/// The error dialog has a title and three numbered message strings. Each number is its own
		/// id and own property. How many of the three are shown, and in what order, is decided
		/// where they are used.
		/// </summary>
		public static string FlashPlayerErrorDlg_Title
		{
			get { return Translate(TranslationId.FlashPlayerErrorDlg_Title); }
		}
		public static string FlashPlayerErrorDlg_ErrorMessage1
		{
			get { return Translate(TranslationId.FlashPlayerErrorDlg_ErrorMessage1); }
		}
		public static string FlashPlayerErrorDlg_ErrorMessage2
		{
			get { return Translate(TranslationId.FlashPlayerErrorDlg_ErrorMessage2); }
		}
		public static string FlashPlayerErrorDlg_ErrorMessage3
		{
			get { return Translate(TranslationId.FlashPlayerErrorDlg_ErrorMessage3); }
		}
		/// <summary>
		/// The logout notice has a title, a message and a button caption. The sixty seconds exist
		/// only in the property name. Nothing in this class counts time, and the number is not
		/// inserted into the text here.
		/// </summary>
		public static string LogoutMessageDlg_Title
		{
			get { return Translate(TranslationId.LogoutMessageDlg_Title); }
		}
		public static string LogoutMessageDlg_LogoutIn60Seconds
		{
			get { return Translate(TranslationId.LogoutMessageDlg_LogoutIn60Seconds); }
		}
		public static string  LogoutMessageDlg_Button
		{
			get { return Translate(TranslationId.LogoutMessageDlg_Button); }
		}
		/// <summary>
		/// Strings for the screen shown on exit. Its title comes first, then the action labels, the
		/// confirmation question and its two answers, and finally two message strings.
		/// </summary>
		public static string GoodbuyScreenDlg_Title
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_Title); }
		}
		public static string GoodbuyScreenDlg_ViewDrariRoStatus
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_ViewDrariRoStatus); }
		}
		public static string GoodbuyScreenDlg_LogIn
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_LogIn); }
		}
		public static string GoodbuyScreenDlg_JoinNow
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_JoinNow); }
		}
		/// <summary>
		/// ConfirmExit, ExitYes and ExitNo are three separate ids. Replacing the question text does
		/// not change the answer captions, and the reverse holds as well.
		/// </summary>
		public static string GoodbuyScreenDlg_ConfirmExit
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_ConfirmExit); }
		}
		public static string GoodbuyScreenDlg_ExitYes
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_ExitYes); }
		}
		public static string GoodbuyScreenDlg_ExitNo
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_ExitNo); }
		}
		/// <summary>
		/// The two message strings are independent. Which one appears, or whether both do, is not
		/// chosen in this class.
		/// </summary>
		public static string GoodbuyScreenDlg_DrariRoMsg
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_DrariRoMsg); }
		}
		public static string GoodbuyScreenDlg_CashMsg
		{
			get { return Translate(TranslationId.GoodbuyScreenDlg_CashMsg); }
		}
		/// <summary>
		/// Waiting-list message fragments for the actions control. There are two parts for the
		/// general message and three parts for the position message. They are fetched one at a
		/// time, so any position number placed between fragments is supplied by the caller, never
		/// by these getters.
		/// </summary>
		public static string ActionsCtrl_WaitListMsg1
		{
			get { return Translate(TranslationId.ActionsCtrl_WaitListMsg1); }
		}
		public static string ActionsCtrl_WaitListMsg2
		{
			get { return Translate(TranslationId.ActionsCtrl_WaitListMsg2); }
		}
		public static string ActionsCtrl_PositionInWaitListMsg1
		{
			get { return Translate(TranslationId.ActionsCtrl_PositionInWaitListMsg1); }
		}
		public static string ActionsCtrl_PositionInWaitListMsg2
		{
			get { return Translate(TranslationId.ActionsCtrl_PositionInWaitListMsg2); }
		}
		public static string ActionsCtrl_PositionInWaitListMsg3
		{
			get { return Translate(TranslationId.ActionsCtrl_PositionInWaitListMsg3); }
		}
		/// <summary>
		/// Bet panel button captions, given as fixed strings. The pot fractions and the all-in
		/// amount are not computed here. These properties return only the captions.
		/// </summary>
		public static string BetPanelCtrl_HalfPot
		{
			get { return Translate(TranslationId.BetPanelCtrl_HalfPot); }
		}
		public static string BetPanelCtrl_TwoThirdsPot
		{
			get { return Translate(TranslationId.BetPanelCtrl_TwoThirdsPot); }
		}
		public static string BetPanelCtrl_Pot
		{
			get { return Translate(TranslationId.BetPanelCtrl_Pot); }
		}
		public static string BetPanelCtrl_AllIn
		{
			get { return Translate(TranslationId.BetPanelCtrl_AllIn); }
		}
		/// <summary>
		/// Player notes tab strings. LoginMsg is a standalone prompt. Ignore and IgnoreChat are
		/// separate option labels, so each can be reworded without affecting the other.
		/// </summary>
		public static string PlayerNotesTab_LoginMsg
		{
			get { return Translate(TranslationId.PlayerNotesTab_LoginMsg); }
		}
		public static string PlayerNotesTab_Ignore
		{
			get { return Translate(TranslationId.PlayerNotesTab_Ignore); }
		}
		public static string PlayerNotesTab_IgnoreChat
		{
			get { return Translate(TranslationId.PlayerNotesTab_IgnoreChat); }
		}
		/// <summary>
		/// EditLabels and its button tooltip are separate ids. The two menu-item captions that
		/// follow are also independent of each other.
		/// </summary>
		public static string PlayerNotesTab_EditLabels
		{
			get { return Translate(TranslationId.PlayerNotesTab_EditLabels); }
		}
		public static string PlayerNotesTab_EditLabelBtnTooltip
		{
			get { return Translate(TranslationId.PlayerNotesTab_EditLabelBtnTooltip); }
		}
		public static string PlayerNotesTab_ClearTextMenuItem
		{
			get { return Translate(TranslationId.PlayerNotesTab_ClearTextMenuItem); }
		}
		public static string PlayerNotesTab_DeleteAllMenuItem
		{
			get { return Translate(TranslationId.PlayerNotesTab_DeleteAllMenuItem); }
		}
		/// <summary>
		/// Chat output control strings. There is an opening message fragment and a tournament
		/// thank-you message, followed by context-menu captions.
		/// </summary>
		public static string ChatOutputControl_OpenMsgPart1
		{
			get { return Translate(TranslationId.ChatOutputControl_OpenMsgPart1); }
		}
		public static string ChatOutputControl_TourThankYouMsg
		{
			get { return Translate(TranslationId.ChatOutputControl_TourThankYouMsg); }
		}
		/// <summary>
		/// AutoScroll and WordWrap caption menu items. No scrolling or wrapping state is kept in
		/// this class.
		/// </summary>
		public static string ChatOutputControl_MenuItemAutoScroll
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemAutoScroll); }
		}
		public static string ChatOutputControl_MenuItemWordWrap
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemWordWrap); }
		}
		/// <summary>
		/// Three dealer-related captions, one after another: Silent, Summary and Everything. Each
		/// is its own id. Nothing here makes them mutually exclusive. That is up to the menu that
		/// uses them.
		/// </summary>
		public static string ChatOutputControl_MenuItemDealerSilent
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemDealerSilent); }
		}
		public static string ChatOutputControl_MenuItemDealerSummary
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemDealerSummary); }
		}
		public static string ChatOutputControl_MenuItemDealerEverything
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemDealerEverything); }
		}
		/// <summary>
		/// Captions for the observer, player and tournament chat menu items, and then Clear All.
		/// Only the text is provided.
		/// </summary>
		public static string ChatOutputControl_MenuItemObserverChat
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemObserverChat); }
		}
		public static string ChatOutputControl_MenuItemPlayerChat
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemPlayerChat); }
		}
		public static string ChatOutputControl_MenuItemTournamentChat
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemTournamentChat); }
		}
		public static string ChatOutputControl_MenuItemClearAll
		{
			get { return Translate(TranslationId.ChatOutputControl_MenuItemClearAll); }
		}
		/// <summary>
		/// The game options dialog strings start with the dialog title. The eight tab captions
		/// follow in the order General, Windows, Game, Avatar, Graphics, Audio, Themes and
		/// HandHistory.
		/// </summary>
		public static string DialogGameOptions_DlgTitle
		{
			get { return Translate(TranslationId.DialogGameOptions_DlgTitle); }
		}
		public static string DialogGameOptions_TabItemGeneral
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGeneral); }
		}
		public static string DialogGameOptions_TabItemWindows
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemWindows); }
		}
		public static string DialogGameOptions_TabItemGame
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGame); }
		}
		public static string DialogGameOptions_TabItemAvatar
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemAvatar); }
		}
		public static string DialogGameOptions_TabItemGraphics
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGraphics); }
		}
		public static string DialogGameOptions_TabItemAudio
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemAudio); }
		}
		public static string DialogGameOptions_TabItemThemes
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemThemes); }
		}
		public static string DialogGameOptions_TabItemHandHistory
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemHandHistory); }
		}
		/// <summary>
		/// Tooltips for the same eight tabs, in the same order as the captions above. Each tooltip
		/// is paired by name with its caption. Adding a tab therefore means adding two properties
		/// and two ids.
		/// </summary>
		public static string DialogGameOptions_TabItemGeneralTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGeneralTooltip); }
		}
		public static string DialogGameOptions_TabItemWindowsTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemWindowsTooltip); }
		}
		public static string DialogGameOptions_TabItemGameTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGameTooltip); }
		}
		public static string DialogGameOptions_TabItemAvatarTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemAvatarTooltip); }
		}
		public static string DialogGameOptions_TabItemGraphicsTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemGraphicsTooltip); }
		}
		public static string DialogGameOptions_TabItemAudioTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemAudioTooltip); }
		}
		public static string DialogGameOptions_TabItemThemesTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemThemesTooltip); }
		}
		public static string DialogGameOptions_TabItemHandHistoryTooltip
		{
			get { return Translate(TranslationId.DialogGameOptions_TabItemHandHistoryTooltip); }
		}
		/// <summary>
		/// Messages for application-level commands. They cover a tournament that cannot be found,
		/// an invalid request, a lobby that is not connected, and a failed stand-up.
		/// </summary>
		public static string PokerApplicationCommands_CannotFindTournament
		{
			get { return Translate(TranslationId.PokerApplicationCommands_CannotFindTournament); }
		}
		public static string PokerApplicationCommands_InvalidRequest
		{
			get { return Translate(TranslationId.PokerApplicationCommands_InvalidRequest); }
		}
		public static string PokerApplicationCommands_LobbyNotConnected
		{
			get { return Translate(TranslationId.PokerApplicationCommands_LobbyNotConnected); }
		}
		public static string PokerApplicationCommands_CannotStandUp
		{
			get { return Translate(TranslationId.PokerApplicationCommands_CannotStandUp); }
		}
		/// <summary>
		/// WarningDlgTitle is a separate title string. Which of the messages above gets shown under
		/// it is decided by the caller.
		/// </summary>
		public static string PokerApplicationCommands_WarningDlgTitle
		{
			get { return Translate(TranslationId.PokerApplicationCommands_WarningDlgTitle); }
		}
		/// <summary>
		/// The confirm-restore text and its dialog title are a pair of separate ids, so the
		/// question and its title can be worded independently.
		/// </summary>
		public static string PokerApplicationCommands_ConfirmRestore
		{
			get { return Translate(TranslationId.PokerApplicationCommands_ConfirmRestore); }
		}
		public static string PokerApplicationCommands_ConfirmRestoreDlgTitle
		{
			get { return Translate(TranslationId.PokerApplicationCommands_ConfirmRestoreDlgTitle); }
		}
		/// <summary>
		/// SelectTable is followed by two maximum-tables messages, one for the logged-in case and
		/// one for the not-logged-in case. The choice between them is made by the caller. Any table
		/// limit used in that choice is not defined here.
		/// </summary>
		public static string PokerApplicationCommands_SelectTable
		{
			get { return Translate(TranslationId.PokerApplicationCommands_SelectTable); }
		}
		public static string PokerApplicationCommands_MaxTableOpenedWhileNotLoggedin
		{
			get { return Translate(TranslationId.PokerApplicationCommands_MaxTableOpenedWhileNotLoggedin); }
		}
		public static string PokerApplicationCommands_MaxTableOpened
		{
			get { return Translate(TranslationId.PokerApplicationCommands_MaxTableOpened); }
		}
		/// <summary>
		/// Close-confirmation strings for the table view. Each case has a message and a title:
		/// still in a tournament, still in a ring game, and a plain close.
		/// </summary>
		public static string BasePokerTableView_CloseWhileStillInTournament
		{
			get { return Translate(TranslationId.BasePokerTableView_CloseWhileStillInTournament); }
		}
		public static string BasePokerTableView_CloseWhileStillInTournamentDlgTitle
		{
			get { return Translate(TranslationId.BasePokerTableView_CloseWhileStillInTournamentDlgTitle); }
		}
		public static string BasePokerTableView_CloseWhileStillInRingGame
		{
			get { return Translate(TranslationId.BasePokerTableView_CloseWhileStillInRingGame); }
		}
		/// <summary>
		/// The property name ends in DlgTile rather than DlgTitle, and its id has the same
		/// spelling. Any code that reads it must use this exact name.
		/// </summary>
		public static string BasePokerTableView_CloseWhileStillInRingGameDlgTile
		{
			get { return Translate(TranslationId.BasePokerTableView_CloseWhileStillInRingGameDlgTile); }
		}
		public static string BasePokerTableView_ConfirmTableClose
		{
			get { return Translate(TranslationId.BasePokerTableView_ConfirmTableClose); }
		}
		public static string BasePokerTableView_ConfirmTableCloseDlgTitle
		{
			get { return Translate(TranslationId.BasePokerTableView_ConfirmTableCloseDlgTitle); }
		}
		/// <summary>
		/// Table error messages covering out-of-turn action, invalid action, bet amount and buy-in
		/// amount, seat denial, duplicate IP, rebuy or add-on denial, session problems, and a
		/// generic error. Each is its own id.
		/// </summary>
		public static string BasePokerTableView_ActionOutOfTurn
		{
			get { return Translate(TranslationId.BasePokerTableView_ActionOutOfTurn); }
		}
		public static string BasePokerTableView_InvalidAction
		{
			get { return Translate(TranslationId.BasePokerTableView_InvalidAction); }
		}
		public static string BasePokerTableView_InvalidBetAmount
		{
			get { return Translate(TranslationId.BasePokerTableView_InvalidBetAmount); }
		}
		public static string BasePokerTableView_InvalidBuyInAmount
		{
			get { return Translate(TranslationId.BasePokerTableView_InvalidBuyInAmount); }
		}
		public static string BasePokerTableView_SeatDenied
		{
			get { return Translate(TranslationId.BasePokerTableView_SeatDenied); }
		}
		public static string BasePokerTableView_DuplicateIP
		{
			get { return Translate(TranslationId.BasePokerTableView_DuplicateIP); }
		}
		public static string BasePokerTableView_RebuyAddonDenied
		{
			get { return Translate(TranslationId.BasePokerTableView_RebuyAddonDenied); }
		}
		public static string BasePokerTableView_InvalidSession
		{
			get { return Translate(TranslationId.BasePokerTableView_InvalidSession); }
		}
		public static string BasePokerTableView_GenericError
		{
			get { return Translate(TranslationId.BasePokerTableView_GenericError); }
		}
		/// <summary>
		/// The title for the table error dialog is one shared string. It is fetched separately from
		/// the individual error messages above.
		/// </summary>
		public static string BasePokerTableView_TableErrorDlgTitle
		{
			get { return Translate(TranslationId.BasePokerTableView_TableErrorDlgTitle); }
		}
		/// <summary>
		/// Title for the image selection dialog. The file dialog itself is opened elsewhere.
		/// </summary>
		public static string BasePokerTableView_SelectImageDlgTitle
		{
			get { return Translate(TranslationId.BasePokerTableView_SelectImageDlgTitle); }
		}
		/// <summary>
		/// Tournament lobby strings begin here with three group headers: General, ExtraTime and
		/// RebuyAddon. The rule labels that follow are each a separate id. Which group a rule is
		/// shown under is not recorded in this class.
		/// </summary>
		public static string TournamentLobby_TournamentRuleGeneralGroupHeader
		{
			get { return Translate(TranslationId.TournamentLobby_TournamentRuleGeneralGroupHeader); }
		}
		public static string TournamentLobby_TournamentRuleExtraTimeGroupHeader
		{
			get { return Translate(TranslationId.TournamentLobby_TournamentRuleExtraTimeGroupHeader); }
		}
		public static string TournamentLobby_TournamentRuleRebuyAddonGroupHeader
		{
			get { return Translate(TranslationId.TournamentLobby_TournamentRuleRebuyAddonGroupHeader); }
		}
		/// <summary>
		/// These are labels for rule values only. Player limits, chips, minutes and seconds are
		/// supplied by the lobby data, and these getters return no numbers.
		/// </summary>
		public static string TournamentLobby_TourRuleMinNumberOfPlayers
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinNumberOfPlayers); }
		}
		public static string TournamentLobby_TourRuleMaxNumberOfPlayers
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMaxNumberOfPlayers); }
		}
		public static string TournamentLobby_TourRuleStartingChips
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleStartingChips); }
		}
		public static string TournamentLobby_TourRuleSyncBreak
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleSyncBreak); }
		}
		public static string TournamentLobby_TourRuleMinutesBeforeBreak
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinutesBeforeBreak); }
		}
		public static string TournamentLobby_TourRuleMinutesOfBreak
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinutesOfBreak); }
		}
		public static string TournamentLobby_TourRuleMinutesPerBlindLevel
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinutesPerBlindLevel); }
		}
		public static string TournamentLobby_TourRuleSecondsToAct
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleSecondsToAct); }
		}
		public static string TournamentLobby_TourRuleMinutesBeforeTournamentStarts
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinutesBeforeTournamentStarts); }
		}
		public static string TournamentLobby_TourRuleMinutesAfterTournamentStarts
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleMinutesAfterTournamentStarts); }
		}
		/// <summary>
		/// NoPrizes and FPPAwarded are plain label strings. Nothing here checks whether a
		/// tournament actually has prizes or awards points.
		/// </summary>
		public static string TournamentLobby_TourRuleNoPrizes
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleNoPrizes); }
		}
		public static string TournamentLobby_TourRuleFPPAwarded
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleFPPAwarded); }
		}
		/// <summary>
		/// RebuyTimeSecs and RebuyTime further down are different ids, so two differently worded
		/// labels can exist for related values.
		/// </summary>
		public static string TournamentLobby_TourRuleRebuyTimeSecs
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleRebuyTimeSecs); }
		}
		public static string TournamentLobby_TourRuleExtraTime
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleExtraTime); }
		}
		public static string TournamentLobby_TourRuleNumberOfRebuys
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleNumberOfRebuys); }
		}
		public static string TournamentLobby_TourRuleRebuyAmount
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleRebuyAmount); }
		}
		public static string TournamentLobby_TourRuleRebuyChips
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleRebuyChips); }
		}
		public static string TournamentLobby_TourRuleRebuyTime
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleRebuyTime); }
		}
		/// <summary>
		/// The add-on labels are three separate strings: Addon, AddonAmount and AddonChips.
		/// </summary>
		public static string TournamentLobby_TourRuleAddon
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleAddon); }
		}
		public static string TournamentLobby_TourRuleAddonAmount
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleAddonAmount); }
		}
		public static string TournamentLobby_TourRuleAddonChips
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleAddonChips); }
		}
		public static string TournamentLobby_TourRulePause
		{
			get { return Translate(TranslationId.TournamentLobby_TourRulePause); }
		}
		/// <summary>
		/// NoPrizesUntilRebuy and UnlimitedRebuy are separate statements. When either one applies
		/// is decided outside this class.
		/// </summary>
		public static string TournamentLobby_TourRuleNoPrizesUntilRebuy
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleNoPrizesUntilRebuy); }
		}
		public static string TournamentLobby_TourRuleUnlimitedRebuy
		{
			get { return Translate(TranslationId.TournamentLobby_TourRuleUnlimitedRebuy); }
		}
		/// <summary>
		/// Strings for the window layout dialog. There is a title, a selection prompt, three button
		/// captions (Remove, Cancel and Apply) and a preview label.
		/// </summary>
		public static string WindowLayoutContent_DialogTitle
		{
			get { return Translate(TranslationId.WindowLayoutContent_DialogTitle); }
		}
		public static string WindowLayoutContent_SelectLayout
		{
			get { return Translate(TranslationId.WindowLayoutContent_SelectLayout); }
		}
		public static string WindowLayoutContent_BtnLabelRemove
		{
			get { return Translate(TranslationId.WindowLayoutContent_BtnLabelRemove); }
		}
		public static string WindowLayoutContent_BtnLabelCancel
		{
			get { return Translate(TranslationId.WindowLayoutContent_BtnLabelCancel); }
		}
		public static string WindowLayoutContent_BtnLabelApply
		{
			get { return Translate(TranslationId.WindowLayoutContent_BtnLabelApply); }
		}
		public static string WindowLayoutContent_Preview
		{
			get { return Translate(TranslationId.WindowLayoutContent_Preview); }
		}
		/// <summary>
		/// Names for the default user labels, from None and Unknown through to EasyMoney. Each name
		/// is a separate id. The list, its order, and which label is used by default are not
		/// defined in this class.
		/// </summary>
		public static string DefaultUserLabel_None
		{
			get { return Translate(TranslationId.DefaultUserLabel_None); }
		}
		public static string DefaultUserLabel_Unknown
		{
			get { return Translate(TranslationId.DefaultUserLabel_Unknown); }
		}
		public static string DefaultUserLabel_Loose
		{
			get { return Translate(TranslationId.DefaultUserLabel_Loose); }
		}
		public static string DefaultUserLabel_Tight
		{
			get { return Translate(TranslationId.DefaultUserLabel_Tight); }
		}
		public static string DefaultUserLabel_Hot
		{
			get { return Translate(TranslationId.DefaultUserLabel_Hot); }
		}
		public static string DefaultUserLabel_VeryGood
		{
			get { return Translate(TranslationId.DefaultUserLabel_VeryGood); }
		}
		public static string DefaultUserLabel_Good
		{
			get { return Translate(TranslationId.DefaultUserLabel_Good); }
		}
		public static string DefaultUserLabel_Fair
		{
			get { return Translate(TranslationId.DefaultUserLabel_Fair); }
		}
		public static string DefaultUserLabel_EasyMoney
		{
			get { return Translate(TranslationId.DefaultUserLabel_EasyMoney); }
		}
		/// <summary>
		/// Window layout menu strings. The button tooltip comes first, then the size commands.
		/// SetToMinSize and AlwaysSetToMinSize are separate ids, so the one-off command and the
		/// persistent option can carry different wording.
		/// </summary>
		public static string WindowLayoutMenu_WindowLayoutBtnTooltip
		{
			get { return Translate(TranslationId.WindowLayoutMenu_WindowLayoutBtnTooltip); }
		}
		public static string WindowLayoutMenu_SetToMinSize
		{
			get { return Translate(TranslationId.WindowLayoutMenu_SetToMinSize); }
		}
		public static string WindowLayoutMenu_SetToDefaultSize
		{
			get { return Translate(TranslationId.WindowLayoutMenu_SetToDefaultSize); }
		}
		public static string WindowLayoutMenu_AlwaysSetToMinSize
		{
			get { return Translate(TranslationId.WindowLayoutMenu_AlwaysSetToMinSize); }
		}
		/// <summary>
		/// Captions for the layout modes: FourCorners, TileWindows, CascadeWindows and
		/// CustomLayout. The actual window arrangement is performed elsewhere.
		/// </summary>
		public static string WindowLayoutMenu_FourCorners
		{
			get { return Translate(TranslationId.WindowLayoutMenu_FourCorners); }
		}
		public static string WindowLayoutMenu_TileWindows
		{
			get { return Translate(TranslationId.WindowLayoutMenu_TileWindows); }
		}
		public static string WindowLayoutMenu_CascadeWindows
		{
			get { return Translate(TranslationId.WindowLayoutMenu_CascadeWindows); }
		}
		public static string WindowLayoutMenu_CustomLayout
		{
			get { return Translate(TranslationId.WindowLayoutMenu_CustomLayout); }
		}
		/// <summary>
		/// The Windows submenu caption, followed by three commands for all game windows: close,
		/// restore and minimise.
		/// </summary>
		public static string WindowLayoutMenu_Windows
		{
			get { return Translate(TranslationId.WindowLayoutMenu_Windows); }
		}
		public static string WindowLayoutMenu_WindowsCloseAllGames
		{
			get { return Translate(TranslationId.WindowLayoutMenu_WindowsCloseAllGames); }
		}
		public static string WindowLayoutMenu_WindowsRestoreAllGames
		{
			get { return Translate(TranslationId.WindowLayoutMenu_WindowsRestoreAllGames); }
		}
		public static string WindowLayoutMenu_WindowsMinimizeAllGames
		{
			get { return Translate(TranslationId.WindowLayoutMenu_WindowsMinimizeAllGames); }
		}
		/// <summary>
		/// A single notifier message for a tournament added to the calendar. Any tournament name or
		/// time shown with it is added by the caller.
		/// </summary>
		public static string NotifierAPI_TournamentAddedToCalendar
		{
			get { return Translate(TranslationId.NotifierAPI_TournamentAddedToCalendar); }
		}
		/// <summary>
		/// Tournament notifier filter captions. All and Bounty are the last entries in this group.
		/// </summary>
		public static string NotifierFilters_AllTournaments
		{
			get { return Translate(TranslationId.NotifierFilters_AllTournaments); }
		}
		public static string NotifierFilters_BountyTournaments
		{
			get { return Translate(TranslationId.NotifierFilters_BountyTournaments); }
		}
	}
}
