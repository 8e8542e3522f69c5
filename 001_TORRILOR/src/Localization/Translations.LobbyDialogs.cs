/*
 * Exposes the lobby's dialog, error, notification, splash screen, message box, wait list, buy-in
 * and quick seat texts as read-only static string properties. Each property passes one
 * TranslationId value to the class's Translate method and returns the result. Nothing is cached or
 * stored here, so every read makes a fresh Translate call and gets whatever Translate yields at
 * that moment. No property depends on another, and reads need no order. The class is static and
 * partial, so these properties are members of the same Translations type as Translate, and callers
 * reach them as Translations.Name.
 */
using System.Resources;

namespace TORRILOR.Localization
{
    public static partial class Translations
    {
        /// <summary>
        /// Every getter follows one pattern: the property name equals, character for character, the
        /// TranslationId member it passes. Keep that match when adding or renaming an entry. A
        /// TranslationId member that does not exist stops the build. Passing a different member
        /// that does exist still compiles and quietly shows the wrong text, so check both names
        /// together.
        /// </summary>
        public static string DialogWarningLowFunds_Description { get { return Translate(TranslationId.DialogWarningLowFunds_Description); } }

        /// <summary>
        /// Numbered and unnumbered variants such as Description and Description2 are separate ids.
        /// Each makes its own Translate call and returns its own string, and no getter here joins
        /// them.
        /// </summary>
        public static string DialogWarningLowFunds_Description2 { get { return Translate(TranslationId.DialogWarningLowFunds_Description2); } }

        public static string DialogWarningLowFunds_NickNameZeroBalance { get { return Translate(TranslationId.DialogWarningLowFunds_NickNameZeroBalance); } }

        public static string DialogWarningLowFunds_LowFundsZeroBalance { get { return Translate(TranslationId.DialogWarningLowFunds_LowFundsZeroBalance); } }

        public static string DialogWarningLowFunds_LowFundsZeroBalance2 { get { return Translate(TranslationId.DialogWarningLowFunds_LowFundsZeroBalance2); } }

        public static string DialogWarningLowFunds_DescriptionZeroBalance { get { return Translate(TranslationId.DialogWarningLowFunds_DescriptionZeroBalance); } }

        public static string DialogWarningLowFunds_DescriptionZeroBalance2 { get { return Translate(TranslationId.DialogWarningLowFunds_DescriptionZeroBalance2); } }

        /// <summary>
        /// No property takes an argument, so nothing here maps an entry kind to its text. The
        /// caller must choose which of these getters to read for the kind it has.
        /// </summary>
        public static string EntryType_Ticket { get { return Translate(TranslationId.EntryType_Ticket); } }

        public static string EntryType_Freeroll { get { return Translate(TranslationId.EntryType_Freeroll); } }

        public static string EntryType_Cash { get { return Translate(TranslationId.EntryType_Cash); } }

        public static string EntryType_GoldChip { get { return Translate(TranslationId.EntryType_GoldChip); } }

        public static string EntryType_MultipleGoldChip { get { return Translate(TranslationId.EntryType_MultipleGoldChip); } }

        /// <summary>
        /// Some names carry spellings that differ from ordinary English. They must stay exactly as
        /// they are, because each must match its TranslationId member, and callers refer to the
        /// property by the same spelling. Renaming one side alone breaks the build.
        /// </summary>
        public static string Tournament_Error_FailedToOpenTournamentTable { get { return Translate(TranslationId.Tournament_Error_FailedToOpenTournamentTable); } }

        public static string Lobby_Error_AccessDenied { get { return Translate(TranslationId.Lobby_Error_AccessDenied); } }

        public static string Lobby_Error_TournamentForcedBankrollProtection { get { return Translate(TranslationId.Lobby_Error_TournamentForcedBankrollProtection); } }

        public static string Lobby_Error_TournamentBankrollProtection { get { return Translate(TranslationId.Lobby_Error_TournamentBankrollProtection); } }

        public static string Lobby_Error_TournamentRegisterationFailed { get { return Translate(TranslationId.Lobby_Error_TournamentRegisterationFailed); } }

        /// <summary>
        /// A Title entry is a separate id from its message entry. A dialog that shows both a
        /// caption and a body reads two properties, which means two independent Translate calls.
        /// </summary>
        public static string Lobby_Error_TournamentRegisterationFailedTitle { get { return Translate(TranslationId.Lobby_Error_TournamentRegisterationFailedTitle); } }

        public static string Lobby_Error_TournamentUnregisterationFailed { get { return Translate(TranslationId.Lobby_Error_TournamentUnregisterationFailed); } }

        public static string Lobby_Error_TournamentPlayRestrictions { get { return Translate(TranslationId.Lobby_Error_TournamentPlayRestrictions); } }

        public static string Lobby_Error_RingPlayRestrictions { get { return Translate(TranslationId.Lobby_Error_RingPlayRestrictions); } }

        public static string Lobby_Error_LimitsExceededTitle { get { return Translate(TranslationId.Lobby_Error_LimitsExceededTitle); } }

        /// <summary>
        /// The SeatDenied entries share one title, read from the getter just below. The code picks
        /// each body text only by which property the caller reads; nothing here inspects a denial
        /// reason or chooses among them.
        /// </summary>
        public static string Lobby_Error_SeatDeniedTitle { get { return Translate(TranslationId.Lobby_Error_SeatDeniedTitle); } }

        public static string Lobby_Error_SeatDenied_BankrollProtection { get { return Translate(TranslationId.Lobby_Error_SeatDenied_BankrollProtection); } }

        public static string Lobby_Error_SeatDenied_ForcedBankrollProtection { get { return Translate(TranslationId.Lobby_Error_SeatDenied_ForcedBankrollProtection); } }

        public static string Lobby_Error_SeatDenied_InvalidSiteId { get { return Translate(TranslationId.Lobby_Error_SeatDenied_InvalidSiteId); } }

        public static string Lobby_Error_SeatDenied_TableNotDefined { get { return Translate(TranslationId.Lobby_Error_SeatDenied_TableNotDefined); } }

        public static string Lobby_Error_SeatDenied_UserNotDefined { get { return Translate(TranslationId.Lobby_Error_SeatDenied_UserNotDefined); } }

        public static string Lobby_Error_SeatDenied_EmailNotValidated { get { return Translate(TranslationId.Lobby_Error_SeatDenied_EmailNotValidated); } }

        public static string Lobby_Error_SeatDenied_NotRealMoneyAccount { get { return Translate(TranslationId.Lobby_Error_SeatDenied_NotRealMoneyAccount); } }

        public static string Lobby_Error_SeatDenied_NotRealMoneyAccount_CreationNotAllowed { get { return Translate(TranslationId.Lobby_Error_SeatDenied_NotRealMoneyAccount_CreationNotAllowed); } }

        public static string Lobby_Error_SeatDenied_MaxTablesPerHeadsUpStakes { get { return Translate(TranslationId.Lobby_Error_SeatDenied_MaxTablesPerHeadsUpStakes); } }

        public static string Lobby_Error_SeatDenied_PlayPrivilegeLocked { get { return Translate(TranslationId.Lobby_Error_SeatDenied_PlayPrivilegeLocked); } }

        public static string Lobby_Error_SeatDenied_OperatorsCannotPlay { get { return Translate(TranslationId.Lobby_Error_SeatDenied_OperatorsCannotPlay); } }

        public static string Lobby_Error_SeatDenied_DisallowSitWith { get { return Translate(TranslationId.Lobby_Error_SeatDenied_DisallowSitWith); } }

        public static string Lobby_Error_SeatDenied_PropRestriction { get { return Translate(TranslationId.Lobby_Error_SeatDenied_PropRestriction); } }

        public static string Lobby_Error_SeatDenied_PlayRestriction { get { return Translate(TranslationId.Lobby_Error_SeatDenied_PlayRestriction); } }

        public static string Lobby_Error_SeatDenied_UserLimitsExceeded { get { return Translate(TranslationId.Lobby_Error_SeatDenied_UserLimitsExceeded); } }

        public static string Lobby_Error_SeatDenied_BuyInLimitsExceeded { get { return Translate(TranslationId.Lobby_Error_SeatDenied_BuyInLimitsExceeded); } }

        public static string Lobby_Error_SeatDenied_LossLimitsExceeded { get { return Translate(TranslationId.Lobby_Error_SeatDenied_LossLimitsExceeded); } }

        public static string Lobby_Error_SeatDenied_TimeLimitsExceeded { get { return Translate(TranslationId.Lobby_Error_SeatDenied_TimeLimitsExceeded); } }

        public static string Lobby_Error_SeatDenied_BalanceValidation { get { return Translate(TranslationId.Lobby_Error_SeatDenied_BalanceValidation); } }

        public static string Lobby_Error_SeatDenied_DuplicateReservedSeat { get { return Translate(TranslationId.Lobby_Error_SeatDenied_DuplicateReservedSeat); } }

        public static string Lobby_Error_SeatDenied_TableAtMaxPlayers { get { return Translate(TranslationId.Lobby_Error_SeatDenied_TableAtMaxPlayers); } }

        /// <summary>
        /// These three top-up texts are independent ids. Choosing between the 24-hour variant and
        /// the others happens wherever the caller decides which property to read, not in this
        /// class.
        /// </summary>
        public static string Lobby_Error_TopUpPlayMoneyVerifyEmail24Hours { get { return Translate(TranslationId.Lobby_Error_TopUpPlayMoneyVerifyEmail24Hours); } }

        public static string Lobby_Error_TopUpPlayMoneyVerifyEmail { get { return Translate(TranslationId.Lobby_Error_TopUpPlayMoneyVerifyEmail); } }

        public static string Lobby_Error_TopUpPlayMoneyReplentishTime { get { return Translate(TranslationId.Lobby_Error_TopUpPlayMoneyReplentishTime); } }

        /// <summary>
        /// The import-notes entries are plain getters like the rest. Reading one never changes any
        /// state, so a caller may read success, failure or close-window text any number of times
        /// without side effects beyond the Translate call itself.
        /// </summary>
        public static string MenuMain_ImportNotesSuccess { get { return Translate(TranslationId.MenuMain_ImportNotesSuccess); } }

        public static string MenuMain_ImportNotesCloseGameWnd { get { return Translate(TranslationId.MenuMain_ImportNotesCloseGameWnd); } }

        public static string MenuMain_ImportNotesFailed { get { return Translate(TranslationId.MenuMain_ImportNotesFailed); } }

        /// <summary>
        /// The notification texts come back exactly as Translate returns them. No number, name or
        /// other value is inserted here, so any filling of a count or tournament name is up to the
        /// caller.
        /// </summary>
        public static string Lobby_Notification_TournamentTicketCount { get { return Translate(TranslationId.Lobby_Notification_TournamentTicketCount); } }

        public static string Lobby_Notification_TournamentRegistrationSuccess { get { return Translate(TranslationId.Lobby_Notification_TournamentRegistrationSuccess); } }

        public static string Lobby_Notification_TournamentUnregistrationSuccess { get { return Translate(TranslationId.Lobby_Notification_TournamentUnregistrationSuccess); } }

        /// <summary>
        /// The splash screen status texts are read each time a status is shown. Because these
        /// getters do not cache, a text read before and after a change in Translate's result can
        /// differ between reads.
        /// </summary>
        public static string Dialog_SplashScreen_LoadingStatus { get { return Translate(TranslationId.Dialog_SplashScreen_LoadingStatus); } }

        public static string Dialog_SplashScreen_FindServersStatus { get { return Translate(TranslationId.Dialog_SplashScreen_FindServersStatus); } }

        public static string Dialog_SplashScreen_LobbyConnectingStatus { get { return Translate(TranslationId.Dialog_SplashScreen_LobbyConnectingStatus); } }

        public static string Dialog_SplashScreen_LobbyConnectionPausedStatus { get { return Translate(TranslationId.Dialog_SplashScreen_LobbyConnectionPausedStatus); } }

        public static string Dialog_SplashScreen_LobbyConnectionDisconnectedStatus { get { return Translate(TranslationId.Dialog_SplashScreen_LobbyConnectionDisconnectedStatus); } }

        public static string Dialog_SplashScreen_ConnectionFailedMessage { get { return Translate(TranslationId.Dialog_SplashScreen_ConnectionFailedMessage); } }

        public static string Dialog_SplashScreen_ConnectionFailedTitle { get { return Translate(TranslationId.Dialog_SplashScreen_ConnectionFailedTitle); } }

        /// <summary>
        /// The validation, update and hash failure messages are separate ids from the matching
        /// titles further down. A caller building a failure dialog pairs the message and title
        /// getters itself.
        /// </summary>
        public static string Dialog_SplashScreen_SslCertificateValidationFailedMessage { get { return Translate(TranslationId.Dialog_SplashScreen_SslCertificateValidationFailedMessage); } }

        public static string Dialog_SplashScreen_UpdateFailedMessage { get { return Translate(TranslationId.Dialog_SplashScreen_UpdateFailedMessage); } }

        public static string Dialog_SplashScreen_DownloadHashFailedMessage { get { return Translate(TranslationId.Dialog_SplashScreen_DownloadHashFailedMessage); } }

        public static string Dialog_SplashScreen_UpdateFailedTitle { get { return Translate(TranslationId.Dialog_SplashScreen_UpdateFailedTitle); } }

        public static string Dialog_SplashScreen_UpdateProgressStatusMessage { get { return Translate(TranslationId.Dialog_SplashScreen_UpdateProgressStatusMessage); } }

        public static string Dialog_SplashScreen_UpdatePleaseWaitMessage { get { return Translate(TranslationId.Dialog_SplashScreen_UpdatePleaseWaitMessage); } }

        public static string Dialog_SplashScreen_UpdateCheckingMessage { get { return Translate(TranslationId.Dialog_SplashScreen_UpdateCheckingMessage); } }

        public static string Dialog_SplashScreen_UpdateDownloadCompleteMessage { get { return Translate(TranslationId.Dialog_SplashScreen_UpdateDownloadCompleteMessage); } }

        public static string Dialog_SplashScreen_NetworkButton { get { return Translate(TranslationId.Dialog_SplashScreen_NetworkButton); } }

        /// <summary>
        /// Section_ entries are ordinary ids passed to Translate like any other. This class treats
        /// them no differently from message or label entries.
        /// </summary>
        public static string Section_Dialog_AdvancedFilters { get { return Translate(TranslationId.Section_Dialog_AdvancedFilters); } }

        public static string MessageBox_CloseGameWindowsBeforeChangingTheme { get { return Translate(TranslationId.MessageBox_CloseGameWindowsBeforeChangingTheme); } }

		

		/// <summary>
		/// This getter follows the same name-equals-id pattern as its neighbour above. The two are
		/// distinct ids, one for the message body and one for the title.
		/// </summary>
		public static string MessageBox_CloseGameWindowsBeforeChangingThemeTitle { get { return Translate(TranslationId.MessageBox_CloseGameWindowsBeforeChangingThemeTitle); } }

        /// <summary>
        /// The game connection message, interrupted text and caption are three separate ids.
        /// Choosing between the message and interrupted variants is left to whoever reads them.
        /// </summary>
        public static string MessageBox_ErrorGameConnectionMessage { get { return Translate(TranslationId.MessageBox_ErrorGameConnectionMessage); } }

        public static string MessageBox_ErrorGameConnectionInterrupted { get { return Translate(TranslationId.MessageBox_ErrorGameConnectionInterrupted); } }

        public static string MessageBox_ErrorGameConnectionCaption { get { return Translate(TranslationId.MessageBox_ErrorGameConnectionCaption); } }

        /// <summary>
        /// The Title, SystemTitle, button and caption entries here are general message box texts,
        /// separate from the dialog-specific titles elsewhere in this class. Reading one does not
        /// affect any other.
        /// </summary>
        public static string MessageBox_Title_Confirm { get { return Translate(TranslationId.MessageBox_Title_Confirm); } }

        public static string MessageBox_Title_CloseGame { get { return Translate(TranslationId.MessageBox_Title_CloseGame); } }

        public static string MessageBox_Title_Default { get { return Translate(TranslationId.MessageBox_Title_Default); } }

        public static string MessageBox_SystemTitle_Default { get { return Translate(TranslationId.MessageBox_SystemTitle_Default); } }

        /// <summary>
        /// Each button label is its own getter, so a message box with several buttons reads several
        /// properties and makes one Translate call per label.
        /// </summary>
        public static string MessageBox_OKButton { get { return Translate(TranslationId.MessageBox_OKButton); } }

        public static string MessageBox_YesButton { get { return Translate(TranslationId.MessageBox_YesButton); } }

        public static string MessageBox_NoButton { get { return Translate(TranslationId.MessageBox_NoButton); } }

        public static string MessageBox_CancelButton { get { return Translate(TranslationId.MessageBox_CancelButton); } }

        public static string MessageBox_ErrorCaption { get { return Translate(TranslationId.MessageBox_ErrorCaption); } }
 

        /// <summary>
        /// The DialogUserMessages entries are separate ids from the Lobby_Notification and
        /// Lobby_Error entries above, even where they cover related tournament events. Reading one
        /// never returns the text of another.
        /// </summary>
        public static string DialogUserMessages_ConfirmUnRegisterFromTournament { get { return Translate(TranslationId.DialogUserMessages_ConfirmUnRegisterFromTournament); } }

        public static string DialogUserMessages_NotRegisteredError { get { return Translate(TranslationId.DialogUserMessages_NotRegisteredError); } }

        public static string DialogUserMessages_AlreadyRegisteredError { get { return Translate(TranslationId.DialogUserMessages_AlreadyRegisteredError); } }

        public static string DialogUserMessages_FailedTournamentUnRegistration { get { return Translate(TranslationId.DialogUserMessages_FailedTournamentUnRegistration); } }

        public static string DialogUserMessages_SuccessfulTournamentUnRegistration { get { return Translate(TranslationId.DialogUserMessages_SuccessfulTournamentUnRegistration); } }

        public static string DialogUserMessages_AlreadyLoggedInError { get { return Translate(TranslationId.DialogUserMessages_AlreadyLoggedInError); } }

        /// <summary>
        /// These names are kept exactly as written because each must equal its TranslationId
        /// member. Changing the spelling on only one side fails to compile.
        /// </summary>
        public static string DialogUserMessages_ForgotPasswordNicknameNotFoundFoundError { get { return Translate(TranslationId.DialogUserMessages_ForgotPasswordNicknameNotFoundFoundError); } }

        public static string DialogUserMessages_ForgotPasswordEmailNotFoundFoundError { get { return Translate(TranslationId.DialogUserMessages_ForgotPasswordEmailNotFoundFoundError); } }

        public static string DialogUserMessages_ForgotPasswordSuccess { get { return Translate(TranslationId.DialogUserMessages_ForgotPasswordSuccess); } }

        public static string DialogUserMessages_ConfirmCloseApplication { get { return Translate(TranslationId.DialogUserMessages_ConfirmCloseApplication); } }

        public static string DialogUserMessages_CloseApplicationRequireSitnGoUnRegisterError { get { return Translate(TranslationId.DialogUserMessages_CloseApplicationRequireSitnGoUnRegisterError); } }

        public static string DialogUserMessages_ConfirmLeaveTournament { get { return Translate(TranslationId.DialogUserMessages_ConfirmLeaveTournament); } }

        /// <summary>
        /// Entries whose names include Title_ are separate ids from their message counterparts just
        /// above. A confirmation dialog reads both to get its caption and its body.
        /// </summary>
        public static string DialogUserMessages_Title_ConfirmLeaveTournament { get { return Translate(TranslationId.DialogUserMessages_Title_ConfirmLeaveTournament); } }

        public static string DialogUserMessages_TimeLimitsExceeded { get { return Translate(TranslationId.DialogUserMessages_TimeLimitsExceeded); } }

        public static string DialogUserMessages_Title_TimeLimitsExceeded { get { return Translate(TranslationId.DialogUserMessages_Title_TimeLimitsExceeded); } }
 

        /// <summary>
        /// The sort-order labels are independent getters with no ordering between them. The caller
        /// decides which label goes where.
        /// </summary>
        public static string EditColumnSortOrder_SortBy { get { return Translate(TranslationId.EditColumnSortOrder_SortBy); } }

        public static string EditColumnSortOrder_ThenBy { get { return Translate(TranslationId.EditColumnSortOrder_ThenBy); } }

        public static string EditColumnSortOrder_Ascending { get { return Translate(TranslationId.EditColumnSortOrder_Ascending); } }

        public static string EditColumnSortOrder_Descending { get { return Translate(TranslationId.EditColumnSortOrder_Descending); } }

        public static string EditColumnSortOrder_OK { get { return Translate(TranslationId.EditColumnSortOrder_OK); } }
 

        /// <summary>
        /// The offer-seat section, title, button, link and label texts are each a single Translate
        /// lookup. The long and short expired labels at the end of this group are separate ids, and
        /// choosing between them is the caller's job.
        /// </summary>
        public static string Section_Dialog_OfferSeat { get { return Translate(TranslationId.Section_Dialog_OfferSeat); } }

        public static string Dialog_OfferSeat_Title { get { return Translate(TranslationId.Dialog_OfferSeat_Title); } }

        public static string Dialog_OfferSeat_NotYetButton { get { return Translate(TranslationId.Dialog_OfferSeat_NotYetButton); } }

        public static string Dialog_OfferSeat_ItemLabel { get { return Translate(TranslationId.Dialog_OfferSeat_ItemLabel); } }

        public static string Dialog_OfferSeat_CancelLink { get { return Translate(TranslationId.Dialog_OfferSeat_CancelLink); } }

        public static string Dialog_OfferSeat_StakesLabel { get { return Translate(TranslationId.Dialog_OfferSeat_StakesLabel); } }

        public static string Dialog_OfferSeat_PlayersLabel { get { return Translate(TranslationId.Dialog_OfferSeat_PlayersLabel); } }

        public static string Dialog_OfferSeat_AveragePotLabel { get { return Translate(TranslationId.Dialog_OfferSeat_AveragePotLabel); } }

        public static string Dialog_OfferSeat_HandsPerHourLabel { get { return Translate(TranslationId.Dialog_OfferSeat_HandsPerHourLabel); } }

        public static string Dialog_OfferSeat_TakeSeatButton { get { return Translate(TranslationId.Dialog_OfferSeat_TakeSeatButton); } }

        public static string Dialog_OfferSeat_LongExpiredLabel { get { return Translate(TranslationId.Dialog_OfferSeat_LongExpiredLabel); } }

        public static string Dialog_OfferSeat_ShortExpiredLabel { get { return Translate(TranslationId.Dialog_OfferSeat_ShortExpiredLabel); } }
 

        /// <summary>
        /// The wait list group starts here. Every member still follows the same rule of one
        /// property, one TranslationId member and one Translate call per read.
        /// </summary>
        public static string Section_Dialog_Waitlist { get { return Translate(TranslationId.Section_Dialog_Waitlist); } }

        public static string DialogWaitlist_Title { get { return Translate(TranslationId.DialogWaitlist_Title); } }

        public static string DialogWaitlist_Header { get { return Translate(TranslationId.DialogWaitlist_Header); } }

        public static string DialogWaitlist_JoinWaitList { get { return Translate(TranslationId.DialogWaitlist_JoinWaitList); } }

        /// <summary>
        /// Entries whose names end in Param or WithParam are returned unchanged, like all the
        /// others. No formatting or substitution happens in this class, so the caller must supply
        /// any values these texts are combined with.
        /// </summary>
        public static string DialogWaitlist_JoinWaitListWithParam { get { return Translate(TranslationId.DialogWaitlist_JoinWaitListWithParam); } }

        

        public static string DialogWaitlist_LimitParam { get { return Translate(TranslationId.DialogWaitlist_LimitParam); } }

        public static string DialogWaitlist_GameParam { get { return Translate(TranslationId.DialogWaitlist_GameParam); } }

        public static string DialogWaitlist_MaxPlayersParam { get { return Translate(TranslationId.DialogWaitlist_MaxPlayersParam); } }

        public static string DialogWaitlist_TableSpeedParam { get { return Translate(TranslationId.DialogWaitlist_TableSpeedParam); } }

        /// <summary>
        /// The turbo and normal speed texts are two separate ids. This class does not map a speed
        /// value to either of them.
        /// </summary>
        public static string DialogWaitlist_TurboSpeed { get { return Translate(TranslationId.DialogWaitlist_TurboSpeed); } }

        public static string DialogWaitlist_NormalSpeed { get { return Translate(TranslationId.DialogWaitlist_NormalSpeed); } }

        public static string DialogWaitlist_TableStakeParam { get { return Translate(TranslationId.DialogWaitlist_TableStakeParam); } }

        public static string DialogWaitlist_MinSeatedPlayersParam { get { return Translate(TranslationId.DialogWaitlist_MinSeatedPlayersParam); } }
 
        

        /// <summary>
        /// The bankroll protection link and warning texts are looked up independently. Reading the
        /// link text does not load the warning text, or the reverse.
        /// </summary>
        public static string DialogWaitlist_BankrollProtectionLink { get { return Translate(TranslationId.DialogWaitlist_BankrollProtectionLink); } }

        public static string DialogWaitlist_BankrollProtectionWarningMessage { get { return Translate(TranslationId.DialogWaitlist_BankrollProtectionWarningMessage); } }

        public static string DialogWaitlist_SubmitRequestButtonText { get { return Translate(TranslationId.DialogWaitlist_SubmitRequestButtonText); } }

        public static string DialogWaitlist_MyCurrentRequestsListLabel { get { return Translate(TranslationId.DialogWaitlist_MyCurrentRequestsListLabel); } }

        public static string DialogWaitlist_RequestsListHeaderID { get { return Translate(TranslationId.DialogWaitlist_RequestsListHeaderID); } }

        public static string DialogWaitlist_RequestsListHeaderGameType { get { return Translate(TranslationId.DialogWaitlist_RequestsListHeaderGameType); } }

        public static string DialogWaitlist_RequestsListHeaderStakes { get { return Translate(TranslationId.DialogWaitlist_RequestsListHeaderStakes); } }

        public static string DialogWaitlist_RequestsListHeaderLimit { get { return Translate(TranslationId.DialogWaitlist_RequestsListHeaderLimit); } }

        public static string DialogWaitlist_RequestsListHeaderMinPlayers { get { return Translate(TranslationId.DialogWaitlist_RequestsListHeaderMinPlayers); } }

        public static string DialogWaitlist_RemoveRequest { get { return Translate(TranslationId.DialogWaitlist_RemoveRequest); } }

        public static string DialogWaitlist_RemoveAllRequests { get { return Translate(TranslationId.DialogWaitlist_RemoveAllRequests); } }

        /// <summary>
        /// The title and message for too many requests are separate ids, like the other title and
        /// message pairs in this class. A dialog shows both by reading both.
        /// </summary>
        public static string DialogWaitlist_TooManyRequestsTitle { get { return Translate(TranslationId.DialogWaitlist_TooManyRequestsTitle); } }

        public static string DialogWaitlist_TooManyRequestsMsg { get { return Translate(TranslationId.DialogWaitlist_TooManyRequestsMsg); } }

        public static string DialogWaitlist_CannotJoinWaitlistTitle { get { return Translate(TranslationId.DialogWaitlist_CannotJoinWaitlistTitle); } }

        /// <summary>
        /// Each wait list error reason has its own getter. Which one applies to a failed request is
        /// decided by the caller, not here.
        /// </summary>
        public static string DialogWaitlist_ErrorDuplicateRequestPending { get { return Translate(TranslationId.DialogWaitlist_ErrorDuplicateRequestPending); } }

        public static string DialogWaitlist_ErrorSeatAlreadyAssigned { get { return Translate(TranslationId.DialogWaitlist_ErrorSeatAlreadyAssigned); } }

        public static string DialogWaitlist_ErrorAlreadyInWaitlistForTable { get { return Translate(TranslationId.DialogWaitlist_ErrorAlreadyInWaitlistForTable); } }

        public static string DialogWaitlist_ErrorGameNotFound { get { return Translate(TranslationId.DialogWaitlist_ErrorGameNotFound); } }

        public static string DialogWaitlist_NoTablesFound { get { return Translate(TranslationId.DialogWaitlist_NoTablesFound); } }

 

        /// <summary>
        /// The buy-in group starts here. As elsewhere, each label, button and status text comes
        /// from one Translate call made on every read, with no stored copy.
        /// </summary>
        public static string DialogBuyIn_Title { get { return Translate(TranslationId.DialogBuyIn_Title); } }

        public static string DialogBuyIn_MinimumBuyIn { get { return Translate(TranslationId.DialogBuyIn_MinimumBuyIn); } }

        public static string DialogBuyIn_MaximumBuyIn { get { return Translate(TranslationId.DialogBuyIn_MaximumBuyIn); } }

        public static string DialogBuyIn_QuestionText { get { return Translate(TranslationId.DialogBuyIn_QuestionText); } }

        public static string DialogBuyIn_MyBalance { get { return Translate(TranslationId.DialogBuyIn_MyBalance); } }

        public static string DialogBuyIn_AllMyChips { get { return Translate(TranslationId.DialogBuyIn_AllMyChips); } }

        public static string DialogBuyIn_BuyInAmount { get { return Translate(TranslationId.DialogBuyIn_BuyInAmount); } }

        public static string DialogBuyIn_OK { get { return Translate(TranslationId.DialogBuyIn_OK); } }

        public static string DialogBuyIn_Cancel { get { return Translate(TranslationId.DialogBuyIn_Cancel); } }

        public static string DialogBuyIn_RequestingBalance { get { return Translate(TranslationId.DialogBuyIn_RequestingBalance); } }

        public static string DialogBuyIn_ExceedsMaximum { get { return Translate(TranslationId.DialogBuyIn_ExceedsMaximum); } }

        public static string DialogBuyIn_ErrorProcessCancelled { get { return Translate(TranslationId.DialogBuyIn_ErrorProcessCancelled); } }

        /// <summary>
        /// AllMyAmount1, AllMyAmount2 and AllMyAmount3 are three distinct ids, each fetched
        /// separately. Nothing here joins them or decides which one is shown.
        /// </summary>
        public static string DialogBuyIn_AllMyAmount1 { get { return Translate(TranslationId.DialogBuyIn_AllMyAmount1); } }

        public static string DialogBuyIn_AllMyAmount2 { get { return Translate(TranslationId.DialogBuyIn_AllMyAmount2); } }

        public static string DialogBuyIn_AllMyAmount3 { get { return Translate(TranslationId.DialogBuyIn_AllMyAmount3); } }
 
        

        /// <summary>
        /// These names are kept exactly as written because each must equal its TranslationId
        /// member. Correcting the spelling on only one side breaks the build, and correcting both
        /// sides breaks every caller that uses the old name.
        /// </summary>
        public static string DialogBuyIn_ErrorWhenBalanceLessThenMin { get { return Translate(TranslationId.DialogBuyIn_ErrorWhenBalanceLessThenMin); } }

        public static string DialogBuyIn_ErrorBayinGreaterThenMax { get { return Translate(TranslationId.DialogBuyIn_ErrorBayinGreaterThenMax); } }

        public static string DialogBuyIn_ErrorBayinLessThenMin { get { return Translate(TranslationId.DialogBuyIn_ErrorBayinLessThenMin); } }
 
        /// <summary>
        /// This success text is a separate id from the top-up error texts in the Lobby_Error group.
        /// Each is read through its own getter.
        /// </summary>
        public static string DialogBuyIn_TopUpPlayMoneySuccess { get { return Translate(TranslationId.DialogBuyIn_TopUpPlayMoneySuccess); } }
 

        /// <summary>
        /// The quick seat group starts here with its two window titles. Each option label below is
        /// its own lookup, so the caller chooses which label matches each option.
        /// </summary>
        public static string DialogQuickSeat_RingGamesTitle { get { return Translate(TranslationId.DialogQuickSeat_RingGamesTitle); } }

        public static string DialogQuickSeat_SitAndGoTitle { get { return Translate(TranslationId.DialogQuickSeat_SitAndGoTitle); } }

        public static string DialogQuickSeat_TablesGroup { get { return Translate(TranslationId.DialogQuickSeat_TablesGroup); } }

        public static string DialogQuickSeat_TablesAll { get { return Translate(TranslationId.DialogQuickSeat_TablesAll); } }

        public static string DialogQuickSeat_Tables1 { get { return Translate(TranslationId.DialogQuickSeat_Tables1); } }

        public static string DialogQuickSeat_TablesMulti { get { return Translate(TranslationId.DialogQuickSeat_TablesMulti); } }

        public static string DialogQuickSeat_TableSizeGroup { get { return Translate(TranslationId.DialogQuickSeat_TableSizeGroup); } }

        public static string DialogQuickSeat_TableSizeHeadsUp { get { return Translate(TranslationId.DialogQuickSeat_TableSizeHeadsUp); } }

        

        /// <summary>
        /// Each table size label is a separate id. No table size value is passed in or checked
        /// here.
        /// </summary>
        public static string DialogQuickSeat_TableSize6Max { get { return Translate(TranslationId.DialogQuickSeat_TableSize6Max); } }

        public static string DialogQuickSeat_TableSize9Max { get { return Translate(TranslationId.DialogQuickSeat_TableSize9Max); } }

        public static string DialogQuickSeat_TableSize10Max { get { return Translate(TranslationId.DialogQuickSeat_TableSize10Max); } }

        /// <summary>
        /// The game group header and the game names are independent getters. Adding a new game
        /// option needs a matching TranslationId member and a getter of the same name.
        /// </summary>
        public static string DialogQuickSeat_GameGroup { get { return Translate(TranslationId.DialogQuickSeat_GameGroup); } }

        public static string DialogQuickSeat_HoldemGame { get { return Translate(TranslationId.DialogQuickSeat_HoldemGame); } }

        public static string DialogQuickSeat_OmahaGame { get { return Translate(TranslationId.DialogQuickSeat_OmahaGame); } }

        

        public static string DialogQuickSeat_OmahaHighLowGame { get { return Translate(TranslationId.DialogQuickSeat_OmahaHighLowGame); } }

        public static string DialogQuickSeat_TelesinaGame { get { return Translate(TranslationId.DialogQuickSeat_TelesinaGame); } }

        /// <summary>
        /// The limit group header and the no-limit, pot-limit and fixed-limit labels are separate
        /// ids. Choosing which one describes a given table is left to the caller.
        /// </summary>
        public static string DialogQuickSeat_LimitGroup { get { return Translate(TranslationId.DialogQuickSeat_LimitGroup); } }

        public static string DialogQuickSeat_NoLimit { get { return Translate(TranslationId.DialogQuickSeat_NoLimit); } }

        public static string DialogQuickSeat_PotLimit { get { return Translate(TranslationId.DialogQuickSeat_PotLimit); } }

        public static string DialogQuickSeat_FixedLimit { get { return Translate(TranslationId.DialogQuickSeat_FixedLimit); } }

        /// <summary>
        /// The buy-in group header and the cash, gold chip and ticket entry labels here are
        /// separate ids from the EntryType texts near the top of this class. They are looked up on
        /// their own.
        /// </summary>
        public static string DialogQuickSeat_BuyInGroup { get { return Translate(TranslationId.DialogQuickSeat_BuyInGroup); } }

        public static string DialogQuickSeat_EntryCash { get { return Translate(TranslationId.DialogQuickSeat_EntryCash); } }

        public static string DialogQuickSeat_EntryGoldChips { get { return Translate(TranslationId.DialogQuickSeat_EntryGoldChips); } }

        public static string DialogQuickSeat_EntryTicket { get { return Translate(TranslationId.DialogQuickSeat_EntryTicket); } }

        /// <summary>
        /// This last getter follows the same pattern as every other property in the class: one
        /// TranslationId member with a matching name, one Translate call on each read, and the
        /// result returned unchanged.
        /// </summary>
        public static string DialogQuickSeat_Min { get { return Translate(TranslationId.DialogQuickSeat_Min); } }
    }
}
