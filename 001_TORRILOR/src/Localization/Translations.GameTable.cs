/*
 * Exposes the text for the game table, hand history, table chat and player statistics as read-only
 * static properties of the partial Translations class. Each property passes the TranslationId
 * member with its own name to Translate and returns that call's result unchanged. Nothing is
 * computed, checked or stored in this class body, so every read goes straight to Translate.
 * Callers read a property such as Translations.GameActions_Fold at the moment they need the text
 * instead of handling ids themselves. The name prefix groups the properties by the window, tab or
 * message stream that uses them.
 */
using System.Collections.Concurrent;

namespace TORRILOR.Localization
{
    public static partial class Translations
    {
        /// <summary>
        /// The pattern repeated through the whole class: a getter with no setter that calls
        /// Translate on every read and caches nothing here. A caller that stores the returned
        /// string keeps that value, and only reading the property again picks up whatever Translate
        /// returns at that moment. The property name and the TranslationId member must stay
        /// identical. The compiler only checks that the member exists, so a pasted getter that
        /// points at a different but valid id still builds and shows the wrong text. Names such as
        /// LessThen25Option are used exactly as spelled, because the enum member carries the same
        /// spelling.
        /// </summary>
        public static string PlayerStatsWindow_LessThen25Option
        {
            get { return Translate(TranslationId.PlayerStatsWindow_LessThen25Option); }
        }

        /// <summary>
        /// Pair, suited and offsuit are three separate ids, so each can be worded on its own.
        /// Changing the text of one never changes the other two.
        /// </summary>
        public static string PlayerStatsWindow_AcePair
        {
            get { return Translate(TranslationId.PlayerStatsWindow_AcePair); }
        }

        public static string PlayerStatsWindow_AceKingSuited
        {
            get { return Translate(TranslationId.PlayerStatsWindow_AceKingSuited); }
        }

        public static string PlayerStatsWindow_AceKingOffsuit
        {
            get { return Translate(TranslationId.PlayerStatsWindow_AceKingOffsuit); }
        }

        /// <summary>
        /// Reading this only fetches explanatory text. The getter builds no table and inspects no
        /// cards.
        /// </summary>
        public static string PlayerStatsWindow_CardsTableExplained
        {
            get { return Translate(TranslationId.PlayerStatsWindow_CardsTableExplained); }
        }

        /// <summary>
        /// Text for a file-read failure. The getter itself reads no file and cannot throw for a
        /// missing one. Whatever Translate does for this id is the whole behaviour.
        /// </summary>
        public static string PlayerStatsWindow_DidyouKnowReadFileError
        {
            get { return Translate(TranslationId.PlayerStatsWindow_DidyouKnowReadFileError); }
        }

        /// <summary>
        /// The No and Yes tooltips are distinct ids. Choosing between them by selection state is
        /// left to the caller, and this class simply returns whichever one is read.
        /// </summary>
        public static string PlayerStatsWindow_NoSelectionTooltip
        {
            get { return Translate(TranslationId.PlayerStatsWindow_NoSelectionTooltip); }
        }

        public static string PlayerStatsWindow_YesSelectionTooltip
        {
            get { return Translate(TranslationId.PlayerStatsWindow_YesSelectionTooltip); }
        }

        /// <summary>
        /// Two different empty-result texts. NoSessionMessage and SessionsFilteredOut are separate
        /// ids, which lets a caller tell "nothing exists" apart from "everything was filtered out".
        /// </summary>
        public static string PlayerStatsWindow_NoSessionMessage
        {
            get { return Translate(TranslationId.PlayerStatsWindow_NoSessionMessage); }
        }

        public static string PlayerStatsWindow_SessionsFilteredOut
        {
            get { return Translate(TranslationId.PlayerStatsWindow_SessionsFilteredOut); }
        }

        /// <summary>
        /// The cards and actions button captions are separate ids. Renaming one button's text
        /// leaves the other as it was.
        /// </summary>
        public static string PlayerStatsWindow_SeeYourCardsBtn
        {
            get { return Translate(TranslationId.PlayerStatsWindow_SeeYourCardsBtn); }
        }

        public static string PlayerStatsWindow_SeeYourActionsBtn
        {
            get { return Translate(TranslationId.PlayerStatsWindow_SeeYourActionsBtn); }
        }

        /// <summary>
        /// MoreInfo and LessInfo help texts form a pair. A caller that toggles between them reads
        /// one property or the other on each switch.
        /// </summary>
        public static string PlayerStatsWindow_MoreInfoHelpText
        {
            get { return Translate(TranslationId.PlayerStatsWindow_MoreInfoHelpText); }
        }

        public static string PlayerStatsWindow_LessInfoHelpText
        {
            get { return Translate(TranslationId.PlayerStatsWindow_LessInfoHelpText); }
        }

        /// <summary>
        /// This id is separate from Game_StatsTab_ShowdownsWon and Game_StatsTab_SDsWon further
        /// down. Editing the stats window text does not affect the in-table stats tab.
        /// </summary>
        public static string PlayerStatsWindow_ShowdownWon
        {
            get { return Translate(TranslationId.PlayerStatsWindow_ShowdownWon); }
        }

        /// <summary>
        /// Caption for the filter entry with no restriction. The filtering itself is decided by
        /// callers, not here.
        /// </summary>
        public static string PlayerStatsWindow_FilterOptionAll
        {
            get { return Translate(TranslationId.PlayerStatsWindow_FilterOptionAll); }
        }

        /// <summary>
        /// Browser-window texts: an unexpected-exception message, a notice about opening the
        /// default browser, and a Flash restart message. All three are plain lookups like every
        /// other property in this class.
        /// </summary>
        public static string WindowBrowser_UnExpectedExceptionMessage
        {
            get { return Translate(TranslationId.WindowBrowser_UnExpectedExceptionMessage); }
        }

        public static string WindowBrowser_OpeningDefaultBrowserMessage
        {
            get { return Translate(TranslationId.WindowBrowser_OpeningDefaultBrowserMessage); }
        }

        public static string WindowBrowser_FlashRestartMessage
        {
            get { return Translate(TranslationId.WindowBrowser_FlashRestartMessage); }
        }

        /// <summary>
        /// Game-window error texts for a theme that failed to load and for a table with no empty
        /// seats. Detecting either condition happens elsewhere, and these getters only return the
        /// wording.
        /// </summary>
        public static string WindowGame_ErrorThemeFailedToLoad
        {
            get { return Translate(TranslationId.WindowGame_ErrorThemeFailedToLoad); }
        }

        public static string WindowGame_ErrorNoEmptySeats
        {
            get { return Translate(TranslationId.WindowGame_ErrorNoEmptySeats); }
        }

        /// <summary>
        /// The table button and the game-console button for the lobby use separate ids. The two
        /// captions can therefore differ even though both lead to the lobby.
        /// </summary>
        public static string WindowGame_TableButton_Lobby
        {
            get { return Translate(TranslationId.WindowGame_TableButton_Lobby); }
        }

        public static string WindowGame_TableGameConsoleButton_Lobby
        {
            get { return Translate(TranslationId.WindowGame_TableGameConsoleButton_Lobby); }
        }

        /// <summary>
        /// The View and Games console captions sit next to the console Lobby caption and follow the
        /// same one-id-per-caption rule.
        /// </summary>
        public static string WindowGame_TableGameConsoleButton_View
        {
            get { return Translate(TranslationId.WindowGame_TableGameConsoleButton_View); }
        }

        public static string WindowGame_TableGameConsoleButton_Games
        {
            get { return Translate(TranslationId.WindowGame_TableGameConsoleButton_Games); }
        }

        /// <summary>
        /// WindowGame_TableButton_Leave and GameActions_Leave are different ids. Changing one
        /// caption does not change the other.
        /// </summary>
        public static string WindowGame_TableButton_Leave
        {
            get { return Translate(TranslationId.WindowGame_TableButton_Leave); }
        }

        public static string WindowGame_TableButton_LiveSupport
        {
            get { return Translate(TranslationId.WindowGame_TableButton_LiveSupport); }
        }

        /// <summary>
        /// Balance and TablePlus button captions are independent ids, read the same way as the
        /// other table buttons.
        /// </summary>
        public static string WindowGame_TableButton_MyBalance
        {
            get { return Translate(TranslationId.WindowGame_TableButton_MyBalance); }
        }

        public static string WindowGame_TableButton_TablePlus
        {
            get { return Translate(TranslationId.WindowGame_TableButton_TablePlus); }
        }

        /// <summary>
        /// Title of the hand history window. It is kept apart from the Game_HandHistory line texts
        /// that follow.
        /// </summary>
        public static string WindowGame_HandHistoryWindowTitle
        {
            get { return Translate(TranslationId.WindowGame_HandHistoryWindowTitle); }
        }

        /// <summary>
        /// Hand-history lines start here. Chat and ChatObserver are distinct ids, so lines from
        /// seated players and from observers can be worded differently.
        /// </summary>
        public static string Game_HandHistory_ChatObserver
        {
            get { return Translate(TranslationId.Game_HandHistory_ChatObserver); }
        }

        public static string Game_HandHistory_Chat
        {
            get { return Translate(TranslationId.Game_HandHistory_Chat); }
        }

        /// <summary>
        /// The Dealer entries are hand-history lines. They parallel ChatMessage ids further down,
        /// such as DealerBet and ChatMessage_PlayerBets, but they are separate members. Editing the
        /// hand-history wording does not change the live chat wording, and the reverse holds too.
        /// </summary>
        public static string Game_HandHistory_DealerAddon
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerAddon); }
        }

        public static string Game_HandHistory_DealerAllIn
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerAllIn); }
        }

        public static string Game_HandHistory_DealerBet
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerBet); }
        }

        public static string Game_HandHistory_DealerBounty
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerBounty); }
        }

        public static string Game_HandHistory_DealerCalls
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerCalls); }
        }

        public static string Game_HandHistory_DealerChecks
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerChecks); }
        }

        /// <summary>
        /// Close-table and disconnect-observer lines are table-level events rather than player
        /// betting actions, yet they follow the same lookup pattern.
        /// </summary>
        public static string Game_HandHistory_DealerCloseTable
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerCloseTable); }
        }

        public static string Game_HandHistory_DealerDisconnectObserver
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerDisconnectObserver); }
        }

        /// <summary>
        /// Two elimination variants. The NoPlace id exists alongside the one with a place, and
        /// which one fits a given elimination is decided by the caller.
        /// </summary>
        public static string Game_HandHistory_DealerEliminateFromTournament
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerEliminateFromTournament); }
        }

        public static string Game_HandHistory_DealerEliminateFromTournamentNoPlace
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerEliminateFromTournamentNoPlace); }
        }

        /// <summary>
        /// Flop, turn and river lines are three separate ids, not one shared text.
        /// </summary>
        public static string Game_HandHistory_DealerFlop
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerFlop); }
        }

        public static string Game_HandHistory_DealerFolds
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerFolds); }
        }

        public static string Game_HandHistory_DealerMucks
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerMucks); }
        }

        /// <summary>
        /// The posting lines for ante, big blind and dead blind have their own ids. DeadBlind also
        /// has a Local variant.
        /// </summary>
        public static string Game_HandHistory_DealerPostAnte
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostAnte); }
        }

        public static string Game_HandHistory_DealerPostBigBlind
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostBigBlind); }
        }

        public static string Game_HandHistory_DealerPostDeadBlind
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostDeadBlind); }
        }

        /// <summary>
        /// The Local ids are distinct members from their plain counterparts. A caller must read the
        /// Local property explicitly to get that wording.
        /// </summary>
        public static string Game_HandHistory_DealerPostDeadBlindLocal
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostDeadBlindLocal); }
        }

        public static string Game_HandHistory_DealerPostSmallBlindLocal
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostSmallBlindLocal); }
        }

        public static string Game_HandHistory_DealerPostBringInLocal
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerPostBringInLocal); }
        }

        /// <summary>
        /// Raise, rebuy and return-bet lines, each a separate id in the same Dealer series.
        /// </summary>
        public static string Game_HandHistory_DealerRaises
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerRaises); }
        }

        public static string Game_HandHistory_DealerRebuy
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerRebuy); }
        }

        public static string Game_HandHistory_DealerReturnBet
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerReturnBet); }
        }

        public static string Game_HandHistory_DealerRiver
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerRiver); }
        }

        /// <summary>
        /// Three show-cards variants: the full one, NoInfo, and NoCardInfo. Each is its own id, and
        /// the caller picks the one that matches the data it has for that line.
        /// </summary>
        public static string Game_HandHistory_DealerShowCards
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerShowCards); }
        }

        public static string Game_HandHistory_DealerShowCardsNoInfo
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerShowCardsNoInfo); }
        }

        public static string Game_HandHistory_DealerShowCardsNoCardInfo
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerShowCardsNoCardInfo); }
        }

        public static string Game_HandHistory_DealerTableMove
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerTableMove); }
        }

        public static string Game_HandHistory_DealerTurn
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerTurn); }
        }

        /// <summary>
        /// The hi, lo and plain pot wins each come in a NoInfo form as well, which gives six
        /// separate ids. The caller chooses by pot type and by whether it has details to show.
        /// </summary>
        public static string Game_HandHistory_DealerWinHiPot
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinHiPot); }
        }

        public static string Game_HandHistory_DealerWinHiPotNoInfo
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinHiPotNoInfo); }
        }

        public static string Game_HandHistory_DealerWinLoPot
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinLoPot); }
        }

        public static string Game_HandHistory_DealerWinLoPotNoInfo
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinLoPotNoInfo); }
        }

        public static string Game_HandHistory_DealerWinPot
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinPot); }
        }

        public static string Game_HandHistory_DealerWinPotNoInfo
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinPotNoInfo); }
        }

        /// <summary>
        /// Tournament-win line, kept apart from the elimination lines above.
        /// </summary>
        public static string Game_HandHistory_DealerWinTournament
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerWinTournament); }
        }

        /// <summary>
        /// SeatState, NoLowHand and DealerSeat are hand-history texts that record no player action,
        /// read the same way as the others.
        /// </summary>
        public static string Game_HandHistory_SeatState
        {
            get { return Translate(TranslationId.Game_HandHistory_SeatState); }
        }

        public static string Game_HandHistory_NoLowHand
        {
            get { return Translate(TranslationId.Game_HandHistory_NoLowHand); }
        }

        public static string Game_HandHistory_DealerSeat
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerSeat); }
        }

        /// <summary>
        /// Third, fourth and fifth street lines, followed by DealerVela. Each is separate from the
        /// flop, turn and river ids above.
        /// </summary>
        public static string Game_HandHistory_DealerThirdStreet
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerThirdStreet); }
        }

        public static string Game_HandHistory_DealerFourthStreet
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerFourthStreet); }
        }

        public static string Game_HandHistory_DealerFifthStreet
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerFifthStreet); }
        }

        public static string Game_HandHistory_DealerVela
        {
            get { return Translate(TranslationId.Game_HandHistory_DealerVela); }
        }

        /// <summary>
        /// Tooltip labels for a seat or player. The empty and reserved labels here are separate
        /// from GameTable_EmptySeatLabel, GameTable_ReservedLabel and the GameSeatStates ids, so
        /// each place can be worded on its own.
        /// </summary>
        public static string GamePlayerToolTips_EmptySeatLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_EmptySeatLabel); }
        }

        public static string GamePlayerToolTips_ReservedLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_ReservedLabel); }
        }

        public static string GamePlayerToolTips_BalanceLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_BalanceLabel); }
        }

        /// <summary>
        /// GamePlayerToolTips_DrariRosLevelLabel and GameTable_ShareDrariRoLevelMenuItem are
        /// different members with different spellings. Each property must keep pointing at its own
        /// spelling.
        /// </summary>
        public static string GamePlayerToolTips_DrariRosLevelLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_DrariRosLevelLabel); }
        }

        public static string GamePlayerToolTips_LoyaltyLevelLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_LoyaltyLevelLabel); }
        }

        /// <summary>
        /// Connection, note and seated-since labels complete the tooltip set. Each returns only its
        /// label text, and callers supply the values shown beside it.
        /// </summary>
        public static string GamePlayerToolTips_ConnectionLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_ConnectionLabel); }
        }

        public static string GamePlayerToolTips_NoteLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_NoteLabel); }
        }

        public static string GamePlayerToolTips_SeatedSinceLabel
        {
            get { return Translate(TranslationId.GamePlayerToolTips_SeatedSinceLabel); }
        }

        /// <summary>
        /// Captions for actions taken now. They are separate from the GamePreActions ids below, so
        /// GameActions_Call and GamePreActions_Call can differ.
        /// </summary>
        public static string GameActions_Call
        {
            get { return Translate(TranslationId.GameActions_Call); }
        }

        public static string GameActions_Bet
        {
            get { return Translate(TranslationId.GameActions_Bet); }
        }

        public static string GameActions_Raise
        {
            get { return Translate(TranslationId.GameActions_Raise); }
        }

        public static string GameActions_AllIn
        {
            get { return Translate(TranslationId.GameActions_AllIn); }
        }

        public static string GameActions_Fold
        {
            get { return Translate(TranslationId.GameActions_Fold); }
        }

        public static string GameActions_Check
        {
            get { return Translate(TranslationId.GameActions_Check); }
        }

        /// <summary>
        /// BringIn and the four Post captions are separate ids from the hand-history and chat
        /// posting texts above and below.
        /// </summary>
        public static string GameActions_BringIn
        {
            get { return Translate(TranslationId.GameActions_BringIn); }
        }

        public static string GameActions_PostSB
        {
            get { return Translate(TranslationId.GameActions_PostSB); }
        }

        public static string GameActions_PostBB
        {
            get { return Translate(TranslationId.GameActions_PostBB); }
        }

        public static string GameActions_PostDB
        {
            get { return Translate(TranslationId.GameActions_PostDB); }
        }

        public static string GameActions_PostAnte
        {
            get { return Translate(TranslationId.GameActions_PostAnte); }
        }

        /// <summary>
        /// GameActions_SitOut and GameActions_WaitBB are action captions. GameSeatStates_SitOut and
        /// GameSeatStates_WaitBB are the matching seat-state ids, and changing one pair leaves the
        /// other alone.
        /// </summary>
        public static string GameActions_SitOut
        {
            get { return Translate(TranslationId.GameActions_SitOut); }
        }

        public static string GameActions_WaitBB
        {
            get { return Translate(TranslationId.GameActions_WaitBB); }
        }

        /// <summary>
        /// TakeMySeat, PlayNow and Leave captions are independent lookups like the rest.
        /// </summary>
        public static string GameActions_TakeMySeat
        {
            get { return Translate(TranslationId.GameActions_TakeMySeat); }
        }

        public static string GameActions_PlayNow
        {
            get { return Translate(TranslationId.GameActions_PlayNow); }
        }

        public static string GameActions_Leave
        {
            get { return Translate(TranslationId.GameActions_Leave); }
        }

        /// <summary>
        /// Rebuy has a plain caption plus separate Refunded and Completed ids. Nothing here tracks
        /// the rebuy's progress; callers read the id that fits the outcome.
        /// </summary>
        public static string GameActions_Rebuy
        {
            get { return Translate(TranslationId.GameActions_Rebuy); }
        }

        public static string GameActions_RebuyRefunded
        {
            get { return Translate(TranslationId.GameActions_RebuyRefunded); }
        }

        public static string GameActions_RebuyCompleted
        {
            get { return Translate(TranslationId.GameActions_RebuyCompleted); }
        }

        /// <summary>
        /// MuckCards, ShowCards and AlwaysMuckCards are three ids. The Always form is not built
        /// from the plain one.
        /// </summary>
        public static string GameActions_MuckCards
        {
            get { return Translate(TranslationId.GameActions_MuckCards); }
        }

        public static string GameActions_ShowCards
        {
            get { return Translate(TranslationId.GameActions_ShowCards); }
        }

        public static string GameActions_AlwaysMuckCards
        {
            get { return Translate(TranslationId.GameActions_AlwaysMuckCards); }
        }

        /// <summary>
        /// Join and UnJoin wait-list captions are a pair, one id each.
        /// </summary>
        public static string GameActions_JoinWaitList
        {
            get { return Translate(TranslationId.GameActions_JoinWaitList); }
        }

        public static string GameActions_UnJoinWaitList
        {
            get { return Translate(TranslationId.GameActions_UnJoinWaitList); }
        }

        /// <summary>
        /// Winner caption in the action set. It is separate from every Game_HandHistory_DealerWin
        /// id and ChatMessage win id.
        /// </summary>
        public static string GameActions_Winner
        {
            get { return Translate(TranslationId.GameActions_Winner); }
        }

        /// <summary>
        /// Pre-action captions start here: choices set before a player's turn. Each id has its own
        /// wording even where a GameActions id shares the word.
        /// </summary>
        public static string GamePreActions_CheckCallAny
        {
            get { return Translate(TranslationId.GamePreActions_CheckCallAny); }
        }

        public static string GamePreActions_CallAny
        {
            get { return Translate(TranslationId.GamePreActions_CallAny); }
        }

        public static string GamePreActions_BetRaiseAny
        {
            get { return Translate(TranslationId.GamePreActions_BetRaiseAny); }
        }

        public static string GamePreActions_RaiseAny
        {
            get { return Translate(TranslationId.GamePreActions_RaiseAny); }
        }

        /// <summary>
        /// RaiseTo, BetRaiseAllIn and AllIn are separate members. GamePreActions_AllIn does not
        /// share its text with GameActions_AllIn.
        /// </summary>
        public static string GamePreActions_RaiseTo
        {
            get { return Translate(TranslationId.GamePreActions_RaiseTo); }
        }

        public static string GamePreActions_BetRaiseAllIn
        {
            get { return Translate(TranslationId.GamePreActions_BetRaiseAllIn); }
        }

        public static string GamePreActions_AllIn
        {
            get { return Translate(TranslationId.GamePreActions_AllIn); }
        }

        public static string GamePreActions_Bet
        {
            get { return Translate(TranslationId.GamePreActions_Bet); }
        }

        /// <summary>
        /// Call, CallAllIn, Check and CheckFold each have their own id. A combined option never
        /// concatenates two shorter texts here.
        /// </summary>
        public static string GamePreActions_Call
        {
            get { return Translate(TranslationId.GamePreActions_Call); }
        }

        public static string GamePreActions_CallAllIn
        {
            get { return Translate(TranslationId.GamePreActions_CallAllIn); }
        }

        public static string GamePreActions_Check
        {
            get { return Translate(TranslationId.GamePreActions_Check); }
        }

        public static string GamePreActions_CheckFold
        {
            get { return Translate(TranslationId.GamePreActions_CheckFold); }
        }

        public static string GamePreActions_Fold
        {
            get { return Translate(TranslationId.GamePreActions_Fold); }
        }

        /// <summary>
        /// FoldToAnyBet is a separate id from GamePreActions_Fold and GameActions_Fold.
        /// </summary>
        public static string GamePreActions_FoldToAnyBet
        {
            get { return Translate(TranslationId.GamePreActions_FoldToAnyBet); }
        }

        /// <summary>
        /// Seat-state texts begin here. Empty, Unavailable and Reserved are distinct from the
        /// tooltip and table labels with similar names.
        /// </summary>
        public static string GameSeatStates_Empty
        {
            get { return Translate(TranslationId.GameSeatStates_Empty); }
        }

        public static string GameSeatStates_Unavailable
        {
            get { return Translate(TranslationId.GameSeatStates_Unavailable); }
        }

        public static string GameSeatStates_Reserved
        {
            get { return Translate(TranslationId.GameSeatStates_Reserved); }
        }

        public static string GameSeatStates_SitOut
        {
            get { return Translate(TranslationId.GameSeatStates_SitOut); }
        }

        public static string GameSeatStates_WaitBB
        {
            get { return Translate(TranslationId.GameSeatStates_WaitBB); }
        }

        /// <summary>
        /// ReadyForNextHand, Playing and Sat are three states with three ids. Mapping a seat's
        /// actual state to one of them is left to the caller.
        /// </summary>
        public static string GameSeatStates_ReadyForNextHand
        {
            get { return Translate(TranslationId.GameSeatStates_ReadyForNextHand); }
        }

        public static string GameSeatStates_Playing
        {
            get { return Translate(TranslationId.GameSeatStates_Playing); }
        }

        public static string GameSeatStates_Sat
        {
            get { return Translate(TranslationId.GameSeatStates_Sat); }
        }

        /// <summary>
        /// Chat-tab texts. The login-required and temporarily-disabled messages are separate ids,
        /// so a caller can tell the two blocked cases apart.
        /// </summary>
        public static string Game_ChatTab_LoginRequiredForChat
        {
            get { return Translate(TranslationId.Game_ChatTab_LoginRequiredForChat); }
        }

        public static string Game_ChatTab_ChatTemporarilyDisabled
        {
            get { return Translate(TranslationId.Game_ChatTab_ChatTemporarilyDisabled); }
        }

        public static string Game_ChatTab_ChatOptions
        {
            get { return Translate(TranslationId.Game_ChatTab_ChatOptions); }
        }

        /// <summary>
        /// Watermark text for the chat input box, read like any other label.
        /// </summary>
        public static string Game_ChatTab_EnterChatMessageWatermark
        {
            get { return Translate(TranslationId.Game_ChatTab_EnterChatMessageWatermark); }
        }

        /// <summary>
        /// Stats-tab texts begin here, starting with the message for a user who is not seated.
        /// </summary>
        public static string Game_StatsTab_NotSeatedMsg
        {
            get { return Translate(TranslationId.Game_StatsTab_NotSeatedMsg); }
        }

        public static string Game_StatsTab_SawFlopAt
        {
            get { return Translate(TranslationId.Game_StatsTab_SawFlopAt); }
        }

        /// <summary>
        /// SmallBlind, BigBlind, Other and Total are separate row captions. None of them is derived
        /// from another.
        /// </summary>
        public static string Game_StatsTab_SmallBlind
        {
            get { return Translate(TranslationId.Game_StatsTab_SmallBlind); }
        }

        public static string Game_StatsTab_BigBlind
        {
            get { return Translate(TranslationId.Game_StatsTab_BigBlind); }
        }

        public static string Game_StatsTab_Other
        {
            get { return Translate(TranslationId.Game_StatsTab_Other); }
        }

        public static string Game_StatsTab_Total
        {
            get { return Translate(TranslationId.Game_StatsTab_Total); }
        }

        /// <summary>
        /// HandsDealt and Hands are two ids, as are ShowdownsWon and SDsWon. Each appears to give a
        /// longer and a shorter caption, but the property names alone fix which id each one
        /// returns.
        /// </summary>
        public static string Game_StatsTab_HandsDealt
        {
            get { return Translate(TranslationId.Game_StatsTab_HandsDealt); }
        }

        public static string Game_StatsTab_Hands
        {
            get { return Translate(TranslationId.Game_StatsTab_Hands); }
        }

        public static string Game_StatsTab_ShowdownsWon
        {
            get { return Translate(TranslationId.Game_StatsTab_ShowdownsWon); }
        }

        public static string Game_StatsTab_SDsWon
        {
            get { return Translate(TranslationId.Game_StatsTab_SDsWon); }
        }

        /// <summary>
        /// OtherWins, Reset and DetailedStats complete the stats tab. Reset here is only a caption
        /// and clears nothing.
        /// </summary>
        public static string Game_StatsTab_OtherWins
        {
            get { return Translate(TranslationId.Game_StatsTab_OtherWins); }
        }

        public static string Game_StatsTab_Reset
        {
            get { return Translate(TranslationId.Game_StatsTab_Reset); }
        }

        public static string Game_StatsTab_DetailedStats
        {
            get { return Translate(TranslationId.Game_StatsTab_DetailedStats); }
        }

        /// <summary>
        /// Table-surface labels and buttons begin here. GameTable_EmptySeatLabel is a separate
        /// member from the tooltip and seat-state empty texts.
        /// </summary>
        public static string GameTable_EmptySeatLabel
        {
            get { return Translate(TranslationId.GameTable_EmptySeatLabel); }
        }

        public static string GameTable_SitHereButton
        {
            get { return Translate(TranslationId.GameTable_SitHereButton); }
        }

        public static string GameTable_ReservedLabel
        {
            get { return Translate(TranslationId.GameTable_ReservedLabel); }
        }

        /// <summary>
        /// Rebuy, AddOn and BuyChips buttons each have their own id. GameTable_RebuyButton is
        /// separate from GameActions_Rebuy.
        /// </summary>
        public static string GameTable_RebuyButton
        {
            get { return Translate(TranslationId.GameTable_RebuyButton); }
        }

        public static string GameTable_AddOnButton
        {
            get { return Translate(TranslationId.GameTable_AddOnButton); }
        }

        public static string GameTable_BuyChipsButton
        {
            get { return Translate(TranslationId.GameTable_BuyChipsButton); }
        }

        public static string GameTable_TotalPotLabel
        {
            get { return Translate(TranslationId.GameTable_TotalPotLabel); }
        }

        public static string GameTable_EditNotesButton
        {
            get { return Translate(TranslationId.GameTable_EditNotesButton); }
        }

        /// <summary>
        /// Seat context-menu items. SitHereMenuItem and SitHereButton are different ids, and
        /// AlwaysSitHere is another id again, not a prefix added to the first.
        /// </summary>
        public static string GameTable_SitHereMenuItem
        {
            get { return Translate(TranslationId.GameTable_SitHereMenuItem); }
        }

        public static string GameTable_AlwaysSitHereMenuItem
        {
            get { return Translate(TranslationId.GameTable_AlwaysSitHereMenuItem); }
        }

        /// <summary>
        /// The clockwise and counter-clockwise move items are a pair of ids, one for each
        /// direction.
        /// </summary>
        public static string GameTable_MoveClockwiseMenuItem
        {
            get { return Translate(TranslationId.GameTable_MoveClockwiseMenuItem); }
        }

        public static string GameTable_MoveCounterClockwiseMenuItem
        {
            get { return Translate(TranslationId.GameTable_MoveCounterClockwiseMenuItem); }
        }

        public static string GameTable_ShareDrariRoLevelMenuItem
        {
            get { return Translate(TranslationId.GameTable_ShareDrariRoLevelMenuItem); }
        }

        /// <summary>
        /// ShareLoyaltyLevel and Ignore menu items follow the same one-id-per-item rule.
        /// </summary>
        public static string GameTable_ShareLoyaltyLevelMenuItem
        {
            get { return Translate(TranslationId.GameTable_ShareLoyaltyLevelMenuItem); }
        }

        public static string GameTable_IgnoreMenuItem
        {
            get { return Translate(TranslationId.GameTable_IgnoreMenuItem); }
        }

        /// <summary>
        /// Live chat texts begin here. AdminPrefix is a stand-alone id, and any joining with
        /// message text happens in the caller.
        /// </summary>
        public static string ChatMessage_AdminPrefix
        {
            get { return Translate(TranslationId.ChatMessage_AdminPrefix); }
        }

        public static string ChatMessage_DealerHand
        {
            get { return Translate(TranslationId.ChatMessage_DealerHand); }
        }

        /// <summary>
        /// Dealing texts for turn, flop, river and hole cards, followed by the stud streets and
        /// Vela. Each is a separate member from the matching Game_HandHistory id.
        /// </summary>
        public static string ChatMessage_DealerDealingTurn
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingTurn); }
        }

        public static string ChatMessage_DealerDealingFlop
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingFlop); }
        }

        public static string ChatMessage_DealerDealingRiver
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingRiver); }
        }

        public static string ChatMessage_DealerDealingHoleCards
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingHoleCards); }
        }

        public static string ChatMessage_DealerDealingThirdStreet
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingThirdStreet); }
        }

        public static string ChatMessage_DealerDealingFourthStreet
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingFourthStreet); }
        }

        public static string ChatMessage_DealerDealingFifthStreet
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingFifthStreet); }
        }

        public static string ChatMessage_DealerDealingVela
        {
            get { return Translate(TranslationId.ChatMessage_DealerDealingVela); }
        }

        /// <summary>
        /// HandCancelled is a dealer chat line, separate from the hand-history close-table line.
        /// </summary>
        public static string ChatMessage_DealerHandCancelled
        {
            get { return Translate(TranslationId.ChatMessage_DealerHandCancelled); }
        }

        /// <summary>
        /// Player chat lines begin here. They parallel the hand-history Dealer lines but are
        /// different members.
        /// </summary>
        public static string ChatMessage_PlayerAddsOnChips
        {
            get { return Translate(TranslationId.ChatMessage_PlayerAddsOnChips); }
        }

        public static string ChatMessage_PlayerIsAllIn
        {
            get { return Translate(TranslationId.ChatMessage_PlayerIsAllIn); }
        }

        public static string ChatMessage_PlayerBets
        {
            get { return Translate(TranslationId.ChatMessage_PlayerBets); }
        }

        public static string ChatMessage_PlayerMucks
        {
            get { return Translate(TranslationId.ChatMessage_PlayerMucks); }
        }

        /// <summary>
        /// Sit-in and sit-out chat lines are separate from the GameActions and GameSeatStates
        /// sit-out ids.
        /// </summary>
        public static string ChatMessage_PlayerSitin
        {
            get { return Translate(TranslationId.ChatMessage_PlayerSitin); }
        }

        public static string ChatMessage_PlayerSitout
        {
            get { return Translate(TranslationId.ChatMessage_PlayerSitout); }
        }

        public static string ChatMessage_PlayerPostsAnte
        {
            get { return Translate(TranslationId.ChatMessage_PlayerPostsAnte); }
        }

        public static string ChatMessage_PlayerPostsBigBlind
        {
            get { return Translate(TranslationId.ChatMessage_PlayerPostsBigBlind); }
        }

        /// <summary>
        /// BigAndDeadBlind is one combined id, not BigBlind followed by a dead-blind text. A caller
        /// that needs both blinds in one line reads this property.
        /// </summary>
        public static string ChatMessage_PlayerPostsBigAndDeadBlind
        {
            get { return Translate(TranslationId.ChatMessage_PlayerPostsBigAndDeadBlind); }
        }

        public static string ChatMessage_PlayerPostsSmallBlind
        {
            get { return Translate(TranslationId.ChatMessage_PlayerPostsSmallBlind); }
        }

        public static string ChatMessage_PlayerPostsBringIn
        {
            get { return Translate(TranslationId.ChatMessage_PlayerPostsBringIn); }
        }

        public static string ChatMessage_PlayerRaise
        {
            get { return Translate(TranslationId.ChatMessage_PlayerRaise); }
        }

        public static string ChatMessage_PlayerRebuy
        {
            get { return Translate(TranslationId.ChatMessage_PlayerRebuy); }
        }

        public static string ChatMessage_PlayerReturnBet
        {
            get { return Translate(TranslationId.ChatMessage_PlayerReturnBet); }
        }

        /// <summary>
        /// ShowCards and ShowCardsWithHandInfo are two ids, and the caller picks one depending on
        /// whether hand details are available.
        /// </summary>
        public static string ChatMessage_PlayerShowCards
        {
            get { return Translate(TranslationId.ChatMessage_PlayerShowCards); }
        }

        public static string ChatMessage_PlayerShowCardsWithHandInfo
        {
            get { return Translate(TranslationId.ChatMessage_PlayerShowCardsWithHandInfo); }
        }

        /// <summary>
        /// The win lines mirror the hand-history split: low, high and plain pot wins, with NoCards
        /// variants for high and plain. These are separate from the NoInfo ids used in the hand
        /// history.
        /// </summary>
        public static string ChatMessage_PlayerWinLowPot
        {
            get { return Translate(TranslationId.ChatMessage_PlayerWinLowPot); }
        }

        public static string ChatMessage_PlayerWinHighPot
        {
            get { return Translate(TranslationId.ChatMessage_PlayerWinHighPot); }
        }

        public static string ChatMessage_PlayerWinHighPotNoCards
        {
            get { return Translate(TranslationId.ChatMessage_PlayerWinHighPotNoCards); }
        }

        public static string ChatMessage_PlayerWinPot
        {
            get { return Translate(TranslationId.ChatMessage_PlayerWinPot); }
        }

        public static string ChatMessage_PlayerWinPotNoCards
        {
            get { return Translate(TranslationId.ChatMessage_PlayerWinPotNoCards); }
        }

        /// <summary>
        /// Tournament chat lines begin here. The two seconds-left rebuy texts and the fixed-time
        /// text are three ids; which applies is decided by the caller.
        /// </summary>
        public static string ChatMessage_TournamentRebuySecondsLeft
        {
            get { return Translate(TranslationId.ChatMessage_TournamentRebuySecondsLeft); }
        }

        public static string ChatMessage_TournamentPlayersRebuySecondsLeft
        {
            get { return Translate(TranslationId.ChatMessage_TournamentPlayersRebuySecondsLeft); }
        }

        public static string ChatMessage_TournamentRebuyFixedTime
        {
            get { return Translate(TranslationId.ChatMessage_TournamentRebuyFixedTime); }
        }

        /// <summary>
        /// Bounty win and break start and end lines are separate ids from the hand-history bounty
        /// and rebuy lines.
        /// </summary>
        public static string ChatMessage_TournamentBountyWin
        {
            get { return Translate(TranslationId.ChatMessage_TournamentBountyWin); }
        }

        public static string ChatMessage_TournamentBreakHasEnded
        {
            get { return Translate(TranslationId.ChatMessage_TournamentBreakHasEnded); }
        }

        public static string ChatMessage_TournamentBreakHasStart
        {
            get { return Translate(TranslationId.ChatMessage_TournamentBreakHasStart); }
        }

        /// <summary>
        /// The cancelled, paused and resumed lines are separate from one another. No tournament
        /// state is kept here.
        /// </summary>
        public static string ChatMessage_TournamentCancelled
        {
            get { return Translate(TranslationId.ChatMessage_TournamentCancelled); }
        }

        public static string ChatMessage_TournamentPaused
        {
            get { return Translate(TranslationId.ChatMessage_TournamentPaused); }
        }

        public static string ChatMessage_TournamentResumed
        {
            get { return Translate(TranslationId.ChatMessage_TournamentResumed); }
        }

        public static string ChatMessage_TournamentBlindsChanged
        {
            get { return Translate(TranslationId.ChatMessage_TournamentBlindsChanged); }
        }

        /// <summary>
        /// The tournament join, leave and moved lines are distinct from the plain
        /// ChatMessage_JoinTable and ChatMessage_LeaveTable that follow.
        /// </summary>
        public static string ChatMessage_TournamentJoinTable
        {
            get { return Translate(TranslationId.ChatMessage_TournamentJoinTable); }
        }

        public static string ChatMessage_TournamentLeaveTable
        {
            get { return Translate(TranslationId.ChatMessage_TournamentLeaveTable); }
        }

        public static string ChatMessage_TournamentMovedTable
        {
            get { return Translate(TranslationId.ChatMessage_TournamentMovedTable); }
        }

        public static string ChatMessage_JoinTable
        {
            get { return Translate(TranslationId.ChatMessage_JoinTable); }
        }

        public static string ChatMessage_LeaveTable
        {
            get { return Translate(TranslationId.ChatMessage_LeaveTable); }
        }

        /// <summary>
        /// WinRound and Win are two tournament ids, separate from
        /// Game_HandHistory_DealerWinTournament.
        /// </summary>
        public static string ChatMessage_TournamentWinRound
        {
            get { return Translate(TranslationId.ChatMessage_TournamentWinRound); }
        }

        public static string ChatMessage_TournamentWin
        {
            get { return Translate(TranslationId.ChatMessage_TournamentWin); }
        }

        /// <summary>
        /// The disconnect extra-time and plain extra-time lines are two ids. The caller chooses
        /// between them.
        /// </summary>
        public static string ChatMessage_TournamentDisconnectExtraTime
        {
            get { return Translate(TranslationId.ChatMessage_TournamentDisconnectExtraTime); }
        }

        public static string ChatMessage_TournamentExtraTime
        {
            get { return Translate(TranslationId.ChatMessage_TournamentExtraTime); }
        }

        /// <summary>
        /// The last two tournament lines, starting shortly and starting in seconds, are separate
        /// ids like every other property in this class.
        /// </summary>
        public static string ChatMessage_TournamentStartingShortly
        {
            get { return Translate(TranslationId.ChatMessage_TournamentStartingShortly); }
        }

        public static string ChatMessage_TournamentStartingInSecs
        {
            get { return Translate(TranslationId.ChatMessage_TournamentStartingInSecs); }
        }
    }
}
