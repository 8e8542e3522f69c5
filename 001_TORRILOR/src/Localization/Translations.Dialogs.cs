/*
 * Exposes localized text for chat lines, in-game notices, player status labels and several dialogs
 * as read-only static properties on the partial Translations class. Every getter here works the
 * same way: it passes one TranslationId member to Translate and returns the result. No getter
 * keeps a field, a cache or a branch of its own. Since nothing is stored, each read does a new
 * lookup, so callers always get whatever Translate returns at that moment. Each property name
 * matches its TranslationId member exactly, so readers can ask for text by property and never
 * touch the enum.
 */
using System.Windows;

namespace TORRILOR.Localization
{
    public static partial class Translations
    {
        /// <summary>
        /// Chat-line strings start here. This getter holds no text itself; the string it returns is
        /// whatever Translate maps this id to. The variant below, with ChatDisabled added to the
        /// name, is a separate id and a separate lookup, not a suffix joined at run time, so the
        /// two messages can be worded independently.
        /// </summary>
        public static string ChatMessage_TournamentHandForHandInEffect
        {
            get { return Translate(TranslationId.ChatMessage_TournamentHandForHandInEffect); }
        }

        public static string ChatMessage_TournamentHandForHandInEffectChatDisabled
        {
            get { return Translate(TranslationId.ChatMessage_TournamentHandForHandInEffectChatDisabled); }
        }

        /// <summary>
        /// Paused and resumed are two independent ids rather than one message with a state flag.
        /// The getters take no argument, so the caller picks which property to read from the
        /// table's state.
        /// </summary>
        public static string ChatMessage_TablePaused
        {
            get { return Translate(TranslationId.ChatMessage_TablePaused); }
        }

        public static string ChatMessage_TableResumed
        {
            get { return Translate(TranslationId.ChatMessage_TableResumed); }
        }

        public static string ChatMessage_NewGameStartingShortly
        {
            get { return Translate(TranslationId.ChatMessage_NewGameStartingShortly); }
        }

        /// <summary>
        /// This is a separate id from NewGameStartingShortly, and neither getter takes an argument.
        /// Any number of seconds is not supplied here; if the translated text is to show one, the
        /// caller must add it after the lookup.
        /// </summary>
        public static string ChatMessage_NewGameStartingInSecs
        {
            get { return Translate(TranslationId.ChatMessage_NewGameStartingInSecs); }
        }

        public static string ChatMessage_ChatEnabled
        {
            get { return Translate(TranslationId.ChatMessage_ChatEnabled); }
        }

        /// <summary>
        /// Chat-disabled messages come in separate ids for each audience (player or observer) and
        /// each condition (final table, in the money, whole tournament). The next several getters
        /// cover those combinations one by one, so a new condition needs a matching pair of
        /// TranslationId members and properties for both audiences.
        /// </summary>
        public static string ChatMessage_AllInChatdisabled
        {
            get { return Translate(TranslationId.ChatMessage_AllInChatdisabled); }
        }

        public static string ChatMessage_PlayerChatdisabledAtFinalTable
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatdisabledAtFinalTable); }
        }

        public static string ChatMessage_PlayerChatdisabledWhileInTheMoney
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatdisabledWhileInTheMoney); }
        }

        public static string ChatMessage_PlayerChatdisabledforTournament
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatdisabledforTournament); }
        }

        /// <summary>
        /// These are the observer counterparts of the three player-side condition messages above.
        /// They are separate lookups, so player and observer wording can differ even when the
        /// condition is the same.
        /// </summary>
        public static string ChatMessage_ObserverChatdisabledAtFinalTable
        {
            get { return Translate(TranslationId.ChatMessage_ObserverChatdisabledAtFinalTable); }
        }

        public static string ChatMessage_ObserverChatdisabledWhileInTheMoney
        {
            get { return Translate(TranslationId.ChatMessage_ObserverChatdisabledWhileInTheMoney); }
        }

        public static string ChatMessage_ObserverChatdisabledForTournament
        {
            get { return Translate(TranslationId.ChatMessage_ObserverChatdisabledForTournament); }
        }

        /// <summary>
        /// These are the general player and observer disabled and enabled messages, with no
        /// condition in the name. They sit beside the condition-specific ids above, and nothing in
        /// these getters chooses between the general and the specific form.
        /// </summary>
        public static string ChatMessage_PlayerChatDisabled
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatDisabled); }
        }

        public static string ChatMessage_ObserverChatDisabled
        {
            get { return Translate(TranslationId.ChatMessage_ObserverChatDisabled); }
        }

        public static string ChatMessage_PlayerChatEnabled
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatEnabled); }
        }

        public static string ChatMessage_ObserverChatEnabled
        {
            get { return Translate(TranslationId.ChatMessage_ObserverChatEnabled); }
        }

        /// <summary>
        /// Player action lines start here. Each action (buy-in, call, check, fold and so on) is its
        /// own id. Any player name or amount the text shows is not passed in by these getters.
        /// </summary>
        public static string ChatMessage_PlayerBuyin
        {
            get { return Translate(TranslationId.ChatMessage_PlayerBuyin); }
        }

        public static string ChatMessage_PlayerCalls
        {
            get { return Translate(TranslationId.ChatMessage_PlayerCalls); }
        }

        /// <summary>
        /// This is a separate id from PlayerCalls, not the same text with the amount left out at
        /// run time. The caller reads this property when it has no amount to show.
        /// </summary>
        public static string ChatMessage_PlayerCallsNoAmount
        {
            get { return Translate(TranslationId.ChatMessage_PlayerCallsNoAmount); }
        }

        public static string ChatMessage_PlayerChecks
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChecks); }
        }

        public static string ChatMessage_PlayerFolds
        {
            get { return Translate(TranslationId.ChatMessage_PlayerFolds); }
        }

        public static string ChatMessage_PlayerGetGoldCard
        {
            get { return Translate(TranslationId.ChatMessage_PlayerGetGoldCard); }
        }

        /// <summary>
        /// Suspension of chat has its own id, separate from the disabled messages above, so it is
        /// looked up and worded on its own.
        /// </summary>
        public static string ChatMessage_PlayerChatSuspended
        {
            get { return Translate(TranslationId.ChatMessage_PlayerChatSuspended); }
        }

        public static string ChatMessage_EligibleToPlayAfterButtonPass
        {
            get { return Translate(TranslationId.ChatMessage_EligibleToPlayAfterButtonPass); }
        }

        public static string ChatMessage_TournamentEliminated
        {
            get { return Translate(TranslationId.ChatMessage_TournamentEliminated); }
        }

        /// <summary>
        /// These are four title strings (observer, operator, system, VIP), each a plain lookup.
        /// Nothing here ties a title to a sender; the caller chooses which title to read.
        /// </summary>
        public static string ChatMessage_TitleObserver
        {
            get { return Translate(TranslationId.ChatMessage_TitleObserver); }
        }

        public static string ChatMessage_TitleOperator
        {
            get { return Translate(TranslationId.ChatMessage_TitleOperator); }
        }

        public static string ChatMessage_TitleSystem
        {
            get { return Translate(TranslationId.ChatMessage_TitleSystem); }
        }

        public static string ChatMessage_TitleVIP
        {
            get { return Translate(TranslationId.ChatMessage_TitleVIP); }
        }

        /// <summary>
        /// In-game notice strings start here, under the GameMessage prefix. They still go through
        /// the same Translate call and the same kind of id as the chat strings above; only the
        /// naming groups them.
        /// </summary>
        public static string GameMessage_MovedTable
        {
            get { return Translate(TranslationId.GameMessage_MovedTable); }
        }

        public static string GameMessage_SwitchingServer
        {
            get { return Translate(TranslationId.GameMessage_SwitchingServer); }
        }

        public static string GameMessage_ReceivedRandomByeForRound
        {
            get { return Translate(TranslationId.GameMessage_ReceivedRandomByeForRound); }
        }

        /// <summary>
        /// Tournament and game start messages each come as a pair: a "shortly" form and a plain
        /// start form. That makes four ids in all, and the caller picks one.
        /// </summary>
        public static string GameMessage_TournamentStartShortly
        {
            get { return Translate(TranslationId.GameMessage_TournamentStartShortly); }
        }

        public static string GameMessage_TournamentStart
        {
            get { return Translate(TranslationId.GameMessage_TournamentStart); }
        }

        public static string GameMessage_GameStartShortly
        {
            get { return Translate(TranslationId.GameMessage_GameStartShortly); }
        }

        public static string GameMessage_GameStart
        {
            get { return Translate(TranslationId.GameMessage_GameStart); }
        }

        /// <summary>
        /// The table-closed notice has a player form and a separate observer form, following the
        /// same audience split as the chat-disabled messages.
        /// </summary>
        public static string GameMessage_TableClosed
        {
            get { return Translate(TranslationId.GameMessage_TableClosed); }
        }

        public static string GameMessage_ObserverTableClosed
        {
            get { return Translate(TranslationId.GameMessage_ObserverTableClosed); }
        }

        public static string GameMessage_BlindsIncreasing
        {
            get { return Translate(TranslationId.GameMessage_BlindsIncreasing); }
        }

        /// <summary>
        /// Elimination has two ids: one whose name says WithoutPlace and one that does not. Any
        /// finishing place is not passed here; the caller decides which of the two to read.
        /// </summary>
        public static string GameMessage_ElimiatedFromTournament
        {
            get { return Translate(TranslationId.GameMessage_ElimiatedFromTournament); }
        }

        public static string GameMessage_ElimiatedFromTournamentWithoutPlace
        {
            get { return Translate(TranslationId.GameMessage_ElimiatedFromTournamentWithoutPlace); }
        }

        public static string GameMessage_TournamentPaused
        {
            get { return Translate(TranslationId.GameMessage_TournamentPaused); }
        }

        public static string GameMessage_TournamentResumed
        {
            get { return Translate(TranslationId.GameMessage_TournamentResumed); }
        }

        /// <summary>
        /// Winning the tournament, an opponent winning it, and winning a round are three distinct
        /// ids. A caller that shows one of them must pick it from its own result data.
        /// </summary>
        public static string GameMessage_WinTournament
        {
            get { return Translate(TranslationId.GameMessage_WinTournament); }
        }

        public static string GameMessage_OppenentWinTournament
        {
            get { return Translate(TranslationId.GameMessage_OppenentWinTournament); }
        }

        public static string GameMessage_WinRound
        {
            get { return Translate(TranslationId.GameMessage_WinRound); }
        }

        public static string GameMessage_CancelTournament
        {
            get { return Translate(TranslationId.GameMessage_CancelTournament); }
        }

        /// <summary>
        /// Hand-aborted and rollback-resuming are separate notices, each one lookup with no state
        /// kept between them.
        /// </summary>
        public static string GameMessage_HandAborted
        {
            get { return Translate(TranslationId.GameMessage_HandAborted); }
        }

        public static string GameMessage_TournamentHandRollbackResuming
        {
            get { return Translate(TranslationId.GameMessage_TournamentHandRollbackResuming); }
        }

        public static string GameMessage_TournamentWaitForRoundStart
        {
            get { return Translate(TranslationId.GameMessage_TournamentWaitForRoundStart); }
        }

        /// <summary>
        /// Break notices begin here. Five ids name a kind of break: rebuy, addon, rebuy plus addon,
        /// regular and synchronized. The combined rebuy-addon form is its own id, not the two texts
        /// joined, so its wording can stand alone.
        /// </summary>
        public static string GameMessage_BreakRebuy
        {
            get { return Translate(TranslationId.GameMessage_BreakRebuy); }
        }

        public static string GameMessage_BreakAddon
        {
            get { return Translate(TranslationId.GameMessage_BreakAddon); }
        }

        public static string GameMessage_BreakRebuyAddon
        {
            get { return Translate(TranslationId.GameMessage_BreakRebuyAddon); }
        }

        public static string GameMessage_BreakRegular
        {
            get { return Translate(TranslationId.GameMessage_BreakRegular); }
        }

        public static string GameMessage_BreakSynchronized
        {
            get { return Translate(TranslationId.GameMessage_BreakSynchronized); }
        }

        /// <summary>
        /// Starting and started each come in three forms: plain, Final and FinalExtended. That
        /// makes six ids through the started-final-extended getter below, and no logic here picks
        /// among them.
        /// </summary>
        public static string GameMessage_BreakStarting
        {
            get { return Translate(TranslationId.GameMessage_BreakStarting); }
        }

        public static string GameMessage_BreakStartingFinal
        {
            get { return Translate(TranslationId.GameMessage_BreakStartingFinal); }
        }

        public static string GameMessage_BreakStartingFinalExtended
        {
            get { return Translate(TranslationId.GameMessage_BreakStartingFinalExtended); }
        }

        public static string GameMessage_BreakStarted
        {
            get { return Translate(TranslationId.GameMessage_BreakStarted); }
        }

        public static string GameMessage_BreakStartedFinal
        {
            get { return Translate(TranslationId.GameMessage_BreakStartedFinal); }
        }

        public static string GameMessage_BreakStartedFinalExtended
        {
            get { return Translate(TranslationId.GameMessage_BreakStartedFinalExtended); }
        }

        /// <summary>
        /// The base seconds-left notice and the one for the time before extra time are separate
        /// ids. Any seconds value is not inserted by these getters.
        /// </summary>
        public static string GameMessage_SecondsLeftToAct
        {
            get { return Translate(TranslationId.GameMessage_SecondsLeftToAct); }
        }

        public static string GameMessage_SecondsLeftToActBeforeExtraTime
        {
            get { return Translate(TranslationId.GameMessage_SecondsLeftToActBeforeExtraTime); }
        }

        /// <summary>
        /// These are the two player status labels, playing and waiting. Each is a plain lookup with
        /// no tie to any player object in this class.
        /// </summary>
        public static string GamePlayerStatus_Playing
        {
            get { return Translate(TranslationId.GamePlayerStatus_Playing); }
        }

        public static string GamePlayerStatus_Waiting
        {
            get { return Translate(TranslationId.GamePlayerStatus_Waiting); }
        }

        /// <summary>
        /// Login dialog text starts here. It covers titles, field labels and watermarks, check
        /// boxes, buttons, links, errors and disclaimers, each its own id.
        /// </summary>
        public static string DialogLogin_Title
        {
            get { return Translate(TranslationId.DialogLogin_Title); }
        }

        public static string DialogLogin_UserFieldLabel
        {
            get { return Translate(TranslationId.DialogLogin_UserFieldLabel); }
        }

        public static string DialogLogin_UserFieldWatermark
        {
            get { return Translate(TranslationId.DialogLogin_UserFieldWatermark); }
        }

        public static string DialogLogin_PasswordLabel
        {
            get { return Translate(TranslationId.DialogLogin_PasswordLabel); }
        }

        public static string DialogLogin_SavePasswordCheckBox
        {
            get { return Translate(TranslationId.DialogLogin_SavePasswordCheckBox); }
        }

        public static string DialogLogin_AutoLoginCheckBox
        {
            get { return Translate(TranslationId.DialogLogin_AutoLoginCheckBox); }
        }

        public static string DialogLogin_LoginButton
        {
            get { return Translate(TranslationId.DialogLogin_LoginButton); }
        }

        public static string DialogLogin_ForgotPasswordQuestion
        {
            get { return Translate(TranslationId.DialogLogin_ForgotPasswordQuestion); }
        }

        public static string DialogLogin_ForgotPasswordLink
        {
            get { return Translate(TranslationId.DialogLogin_ForgotPasswordLink); }
        }

        public static string DialogLogin_NewPlayerHeader
        {
            get { return Translate(TranslationId.DialogLogin_NewPlayerHeader); }
        }

        public static string DialogLogin_NewPlayerQuestion
        {
            get { return Translate(TranslationId.DialogLogin_NewPlayerQuestion); }
        }

        public static string DialogLogin_SignUpButton
        {
            get { return Translate(TranslationId.DialogLogin_SignUpButton); }
        }

        public static string DialogLogin_CancelButton
        {
            get { return Translate(TranslationId.DialogLogin_CancelButton); }
        }

        /// <summary>
        /// The cancel-request button is an id distinct from the plain cancel button, so the two can
        /// show different captions.
        /// </summary>
        public static string DialogLogin_CancelRequestButton
        {
            get { return Translate(TranslationId.DialogLogin_CancelRequestButton); }
        }

        /// <summary>
        /// These are only the empty-field error messages. No field content is checked in these
        /// getters; they return the text whenever they are read.
        /// </summary>
        public static string DialogLogin_UserFieldEmptyError
        {
            get { return Translate(TranslationId.DialogLogin_UserFieldEmptyError); }
        }

        public static string DialogLogin_PasswordFieldEmptyError
        {
            get { return Translate(TranslationId.DialogLogin_PasswordFieldEmptyError); }
        }

        public static string DialogLogin_ProcessingMessage
        {
            get { return Translate(TranslationId.DialogLogin_ProcessingMessage); }
        }

        /// <summary>
        /// The connection error and the duplicate-request error are separate ids. Which one is
        /// shown depends on the caller, not on anything here.
        /// </summary>
        public static string DialogLogin_ErrorConnection
        {
            get { return Translate(TranslationId.DialogLogin_ErrorConnection); }
        }

        public static string DialogLogin_ErrorDuplicateRequest
        {
            get { return Translate(TranslationId.DialogLogin_ErrorDuplicateRequest); }
        }

        /// <summary>
        /// The age disclaimer is split across two ids, numbered 1 and 2. Joining or ordering the
        /// parts is left to the reader of these properties.
        /// </summary>
        public static string DialogLogin_AgeDisclaimer1
        {
            get { return Translate(TranslationId.DialogLogin_AgeDisclaimer1); }
        }

        public static string DialogLogin_AgeDisclaimer2
        {
            get { return Translate(TranslationId.DialogLogin_AgeDisclaimer2); }
        }

        /// <summary>
        /// Text for the list of the user's tournaments starts here: title, registration heading,
        /// refresh controls, unregister and ticket entries.
        /// </summary>
        public static string MyTournaments_Title
        {
            get { return Translate(TranslationId.MyTournaments_Title); }
        }

        public static string MyTournaments_CurrentlyRegistered
        {
            get { return Translate(TranslationId.MyTournaments_CurrentlyRegistered); }
        }

        public static string MyTournaments_Refresh
        {
            get { return Translate(TranslationId.MyTournaments_Refresh); }
        }

        /// <summary>
        /// This is the last-refresh label only. No time value is stored or formatted by this
        /// getter.
        /// </summary>
        public static string MyTournaments_LastRefresh
        {
            get { return Translate(TranslationId.MyTournaments_LastRefresh); }
        }

        public static string MyTournaments_Unregister
        {
            get { return Translate(TranslationId.MyTournaments_Unregister); }
        }

        public static string MyTournaments_Ticket
        {
            get { return Translate(TranslationId.MyTournaments_Ticket); }
        }
		
        public static string MyTournaments_TicketDetails
        {
            get { return Translate(TranslationId.MyTournaments_TicketDetails); }
        }		
		
        public static string MyTournaments_UseTicket
        {
            get { return Translate(TranslationId.MyTournaments_UseTicket); }
        }
        /// <summary>
        /// The message for this dialog is split into two line ids, read separately and laid out by
        /// the caller.
        /// </summary>
        public static string Dialog_TablePlus_MessageLine1
        {
            get { return Translate(TranslationId.Dialog_TablePlus_MessageLine1); }
        }

        public static string Dialog_TablePlus_MessageLine2
        {
            get { return Translate(TranslationId.Dialog_TablePlus_MessageLine2); }
        }

        /// <summary>
        /// Tournament buy-in text starts here. Four modes appear: addon, rebuy, registration and
        /// re-entry. Each mode has its own title here, its own caption further down and its own
        /// button, so a new mode needs entries at all three places.
        /// </summary>
        public static string Dialog_TournamentBuyin_AddonTitle
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_AddonTitle); }
        }

        public static string Dialog_TournamentBuyin_RebuyTitle
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_RebuyTitle); }
        }

        public static string Dialog_TournamentBuyin_RegistrationTitle
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_RegistrationTitle); }
        }

        public static string Dialog_TournamentBuyin_ReEntryTitle
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_ReEntryTitle); }
        }

        /// <summary>
        /// The buy-in error messages are insufficient funds, insufficient gold chips, insufficient
        /// gold cards and no ticket. They are four separate ids, and no balance is checked in these
        /// getters.
        /// </summary>
        public static string Dialog_TournamentBuyin_InsufficientFundsError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_InsufficientFundsError); }
        }

        public static string Dialog_TournamentBuyin_InsufficientGoldChipsError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_InsufficientGoldChipsError); }
        }

        public static string Dialog_TournamentBuyin_InsufficientGoldCardsError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_InsufficientGoldCardsError); }
        }

        public static string Dialog_TournamentBuyin_NoTicketError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_NoTicketError); }
        }

        /// <summary>
        /// These are the caption counterparts of the four mode titles above, ordered registration,
        /// re-entry, rebuy and addon. They are distinct ids from the titles.
        /// </summary>
        public static string Dialog_TournamentBuyin_TournamentRegistrationCaption
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentRegistrationCaption); }
        }

        public static string Dialog_TournamentBuyin_TournamentReEntryCaption
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentReEntryCaption); }
        }

        public static string Dialog_TournamentBuyin_TournamentRebuyCaption
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentRebuyCaption); }
        }

        public static string Dialog_TournamentBuyin_TournamentAddonCaption
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentAddonCaption); }
        }

        public static string Dialog_TournamentBuyin_TournamentDescriptionLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentDescriptionLabel); }
        }

        public static string Dialog_TournamentBuyin_BuyInAmountLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_BuyInAmountLabel); }
        }

        public static string Dialog_TournamentBuyin_BalanceLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_BalanceLabel); }
        }

        /// <summary>
        /// These gold-card and exchange entries use the Dialog_TournamentBuyIn_ prefix with a
        /// capital I. C# names are case-sensitive, so the property and enum member must keep that
        /// exact casing to keep compiling.
        /// </summary>
        public static string Dialog_TournamentBuyIn_BuyGoldCardButton
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyIn_BuyGoldCardButton); }
        }

        public static string Dialog_TournamentBuyIn_BuyGoldCardsLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyIn_BuyGoldCardsLabel); }
        }

        /// <summary>
        /// The link's display text and its content are two separate ids. Both go through Translate,
        /// so the content can differ by language just as the text does.
        /// </summary>
        public static string Dialog_TournamentBuyIn_ExhcangeLinkText
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyIn_ExhcangeLinkText); }
        }

        public static string Dialog_TournamentBuyIn_ExhcangeLinkContent
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyIn_ExhcangeLinkContent); }
        }

        public static string Dialog_TournamentBuyIn_SelectGoldCardsLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyIn_SelectGoldCardsLabel); }
        }

        /// <summary>
        /// These two messages, one saying rebuys or addons are not allowed and one saying they are,
        /// are separate lookups. Nothing here reads tournament settings to choose between them.
        /// </summary>
        public static string Dialog_TournamentBuyin_DisAllowsRebuysOrAddons
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_DisAllowsRebuysOrAddons); }
        }

        public static string Dialog_TournamentBuyin_AllowsRebuysOrAddonsMessage
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_AllowsRebuysOrAddonsMessage); }
        }

        /// <summary>
        /// These are the buttons for the four buy-in modes, matching the titles and captions above.
        /// Each is its own id.
        /// </summary>
        public static string Dialog_TournamentBuyin_ReEnterButton
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_ReEnterButton); }
        }

        public static string Dialog_TournamentBuyin_RegisterButton
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_RegisterButton); }
        }

        public static string Dialog_TournamentBuyin_RebuyButton
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_RebuyButton); }
        }

        public static string Dialog_TournamentBuyin_AddonButton
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_AddonButton); }
        }

        public static string Dialog_TournamentBuyin_TournamentPasswordLabel
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_TournamentPasswordLabel); }
        }

        /// <summary>
        /// These are the three column headers for the gold-card table: series, balance and used.
        /// The column values themselves are not produced here.
        /// </summary>
        public static string Dialog_TournamentBuyin_GoldCardSeriesColumnHeader
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_GoldCardSeriesColumnHeader); }
        }

        public static string Dialog_TournamentBuyin_GoldCardBalanceColumnHeader
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_GoldCardBalanceColumnHeader); }
        }

        public static string Dialog_TournamentBuyin_GoldCardUsedColumnHeader
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_GoldCardUsedColumnHeader); }
        }

        /// <summary>
        /// The exchange failure texts are insufficient funds, not available, and a general error.
        /// They are three ids, with no mapping from a failure cause to a message in this class.
        /// </summary>
        public static string Dialog_TournamentBuyin_ExchangeInsufficientFundsError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_ExchangeInsufficientFundsError); }
        }

        public static string Dialog_TournamentBuyin_ExchangeNotAvailable
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_ExchangeNotAvailable); }
        }

        public static string Dialog_TournamentBuyin_ExchangeError
        {
            get { return Translate(TranslationId.Dialog_TournamentBuyin_ExchangeError); }
        }

        /// <summary>
        /// The EULA dialog has a title plus accept and cancel button labels.
        /// </summary>
        public static string Dialog_Eula_Title
        {
            get { return Translate(TranslationId.Dialog_Eula_Title); }
        }

        public static string Dialog_Eula_AcceptButton
        {
            get { return Translate(TranslationId.Dialog_Eula_AcceptButton); }
        }

        public static string Dialog_Eula_CancelButton
        {
            get { return Translate(TranslationId.Dialog_Eula_CancelButton); }
        }

        /// <summary>
        /// About dialog text starts here. It covers labels, buttons, an update result message and a
        /// set of system-information labels.
        /// </summary>
        public static string Dialog_About_Title
        {
            get { return Translate(TranslationId.Dialog_About_Title); }
        }

        public static string Dialog_About_ApplicationNameLabel
        {
            get { return Translate(TranslationId.Dialog_About_ApplicationNameLabel); }
        }

        public static string Dialog_About_CurrentVersionLabel
        {
            get { return Translate(TranslationId.Dialog_About_CurrentVersionLabel); }
        }

        public static string Dialog_About_WebsiteLabel
        {
            get { return Translate(TranslationId.Dialog_About_WebsiteLabel); }
        }

        /// <summary>
        /// The website link goes through Translate like every other entry, so the link can differ
        /// by language rather than being fixed in code.
        /// </summary>
        public static string Dialog_About_WebsiteLink
        {
            get { return Translate(TranslationId.Dialog_About_WebsiteLink); }
        }

        public static string Dialog_About_CheckUpdatesButton
        {
            get { return Translate(TranslationId.Dialog_About_CheckUpdatesButton); }
        }

        public static string Dialog_About_ReleaseNotesButton
        {
            get { return Translate(TranslationId.Dialog_About_ReleaseNotesButton); }
        }

        public static string Dialog_About_NetworkButton
        {
            get { return Translate(TranslationId.Dialog_About_NetworkButton); }
        }

        public static string Dialog_About_LogFilesButton
        {
            get { return Translate(TranslationId.Dialog_About_LogFilesButton); }
        }

        public static string Dialog_About_SystemInformationLabel
        {
            get { return Translate(TranslationId.Dialog_About_SystemInformationLabel); }
        }

        public static string Dialog_About_NoUpdateFoundResult
        {
            get { return Translate(TranslationId.Dialog_About_NoUpdateFoundResult); }
        }

        /// <summary>
        /// The system-information entries come in groups: client, memory, OS and drive headers,
        /// each followed by item labels. These getters return only the labels; no system value is
        /// read here.
        /// </summary>
        public static string Dialog_About_SysInfo_ClientInfo
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_ClientInfo); }
        }

        public static string Dialog_About_SysInfo_ClientVersion
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_ClientVersion); }
        }

        public static string Dialog_About_SysInfo_ApplicationVersion
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_ApplicationVersion); }
        }

        public static string Dialog_About_SysInfo_SilverLight
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_SilverLight); }
        }

        public static string Dialog_About_SysInfo_Desktop
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_Desktop); }
        }

        public static string Dialog_About_SysInfo_MemoryInfo
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_MemoryInfo); }
        }

        public static string Dialog_About_SysInfo_TotalMemory
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_TotalMemory); }
        }

        public static string Dialog_About_SysInfo_AvailableMemory
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_AvailableMemory); }
        }

        public static string Dialog_About_SysInfo_WorkingSet
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_WorkingSet); }
        }

        public static string Dialog_About_SysInfo_OSInfo
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_OSInfo); }
        }

        public static string Dialog_About_SysInfo_OS
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_OS); }
        }

        public static string Dialog_About_SysInfo_CLRVersion
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_CLRVersion); }
        }

        public static string Dialog_About_SysInfo_NetVersion
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_NetVersion); }
        }

        public static string Dialog_About_SysInfo_Language
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_Language); }
        }

        public static string Dialog_About_SysInfo_RenderCapability
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_RenderCapability); }
        }

        public static string Dialog_About_SysInfo_DriveInfo
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_DriveInfo); }
        }

        public static string Dialog_About_SysInfo_RootDirectory
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_RootDirectory); }
        }

        public static string Dialog_About_SysInfo_TotalSize
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_TotalSize); }
        }

        public static string Dialog_About_SysInfo_FreeSpace
        {
            get { return Translate(TranslationId.Dialog_About_SysInfo_FreeSpace); }
        }

        /// <summary>
        /// Gold-card purchase dialog text starts here: title, caption, balance, card and total
        /// labels, two disclaimer parts, buttons and an error.
        /// </summary>
        public static string Dialog_BuyGoldCards_Title
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_Title); }
        }

        public static string Dialog_BuyGoldCards_Caption
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_Caption); }
        }

        public static string Dialog_BuyGoldCards_YourBalanceLabel
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_YourBalanceLabel); }
        }

        public static string Dialog_BuyGoldCards_CardsLabel
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_CardsLabel); }
        }

        public static string Dialog_BuyGoldCards_TotalLabel
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_TotalLabel); }
        }

        public static string Dialog_BuyGoldCards_DisclaimerLabel
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_DisclaimerLabel); }
        }

        /// <summary>
        /// The disclaimer is split into two ids, the plain label and this numbered one. The caller
        /// decides how the two are shown together.
        /// </summary>
        public static string Dialog_BuyGoldCards_DisclaimerLabel2
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_DisclaimerLabel2); }
        }

        public static string Dialog_BuyGoldCards_ConfirmButton
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_ConfirmButton); }
        }

        public static string Dialog_BuyGoldCards_CancelButton
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_CancelButton); }
        }

        /// <summary>
        /// This insufficient-funds message is its own id, separate from the buy-in dialog's
        /// insufficient-funds error, so the two dialogs can word it differently.
        /// </summary>
        public static string Dialog_BuyGoldCards_InsufficientFundsError
        {
            get { return Translate(TranslationId.Dialog_BuyGoldCards_InsufficientFundsError); }
        }

        /// <summary>
        /// Account-creation dialog text starts here. It covers labels, a screen-name watermark, a
        /// submit button, a success message and several error messages.
        /// </summary>
        public static string Dialog_CreateApiAccount_Title
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_Title); }
        }

        public static string Dialog_CreateApiAccount_ContentLabel
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_ContentLabel); }
        }

        public static string Dialog_CreateApiAccount_ScreenNameLabel
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_ScreenNameLabel); }
        }

        public static string Dialog_CreateApiAccount_ScreenNameWatermark
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_ScreenNameWatermark); }
        }

        public static string Dialog_CreateApiAccount_SubmitButton
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_SubmitButton); }
        }

        public static string Dialog_CreateApiAccount_SuccessMessage
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_SuccessMessage); }
        }

        /// <summary>
        /// There is one id for each error kind (timeout, screen name not unique, below minimum
        /// length, email already exists, too many accounts from one address, invalid bonus code)
        /// plus DefaultError. Matching a failure to one of these happens outside these getters.
        /// </summary>
        public static string Dialog_CreateApiAccount_TimeoutError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_TimeoutError); }
        }

        public static string Dialog_CreateApiAccount_NotUniqueScreenNameError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_NotUniqueScreenNameError); }
        }

        public static string Dialog_CreateApiAccount_LessThanMinimumLengthError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_LessThanMinimumLengthError); }
        }

        public static string Dialog_CreateApiAccount_EmailExistsError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_EmailExistsError); }
        }

        public static string Dialog_CreateApiAccount_TooManyAccountFromAddressError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_TooManyAccountFromAddressError); }
        }

        public static string Dialog_CreateApiAccount_InvalidBonusCodeError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_InvalidBonusCodeError); }
        }

        public static string Dialog_CreateApiAccount_DefaultError
        {
            get { return Translate(TranslationId.Dialog_CreateApiAccount_DefaultError); }
        }

        /// <summary>
        /// The license dialog has two title ids, a default one and a casino one. It also has two
        /// accept buttons, one of which adds a do-not-show-again choice, and nothing here keeps
        /// that preference.
        /// </summary>
        public static string Dialog_License_TitleDefault
        {
            get { return Translate(TranslationId.Dialog_License_TitleDefault); }
        }

        public static string Dialog_License_TitleCasino
        {
            get { return Translate(TranslationId.Dialog_License_TitleCasino); }
        }

        public static string Dialog_License_AcceptButton
        {
            get { return Translate(TranslationId.Dialog_License_AcceptButton); }
        }

        public static string Dialog_License_AcceptAndDoNotShowAgainButton
        {
            get { return Translate(TranslationId.Dialog_License_AcceptAndDoNotShowAgainButton); }
        }

        /// <summary>
        /// Low-funds warning text starts here. Most entries come as an OnLogin form and a plain
        /// form, and some have a second part marked with 2. Each combination is its own id, so the
        /// caller picks the form and joins the parts.
        /// </summary>
        public static string DialogWarningLowFunds_Title
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_Title); }
        }

        public static string DialogWarningLowFunds_NickNameOnLogin
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_NickNameOnLogin); }
        }

        public static string DialogWarningLowFunds_NickName
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_NickName); }
        }

        public static string DialogWarningLowFunds_LowFundsOnLogin
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_LowFundsOnLogin); }
        }

        public static string DialogWarningLowFunds_LowFundsOnLogin2
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_LowFundsOnLogin2); }
        }

        public static string DialogWarningLowFunds_LowFunds
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_LowFunds); }
        }

        public static string DialogWarningLowFunds_LowFunds2
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_LowFunds2); }
        }

        public static string DialogWarningLowFunds_DescriptionOnLogin
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_DescriptionOnLogin); }
        }

        public static string DialogWarningLowFunds_DescriptionOnLogin2
        {
            get { return Translate(TranslationId.DialogWarningLowFunds_DescriptionOnLogin2); }
        }
    }
}
