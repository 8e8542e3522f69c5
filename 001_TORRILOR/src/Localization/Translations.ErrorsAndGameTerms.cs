/*
 * Defines the application's user-facing texts as read-only static properties, grouped by name
 * prefix. The groups are theme options, lobby errors, hand strengths and card ranks, currencies,
 * game limits and types, time units, ordinal suffixes, tournament buy-in, entry and state labels,
 * prize pool, list view, relative-time formatting, message boxes, crash reports and filters. Every
 * getter does the same thing: it passes the TranslationId member whose name equals the property
 * name to the class's Translate method and returns the result unchanged. Nothing in this part of
 * the partial class is stored, so each read calls Translate again and no getter depends on
 * another.
 */
namespace TORRILOR.Localization {
    public static partial class Translations {

        /// <summary>
        /// Shows the shape every property below repeats: no backing field, no null check and no
        /// caching. The getter hands
        /// TranslationId.ThemeOptions_EditThemeCategoryCheckBox_Tournaments to Translate and
        /// returns whatever string comes back. A second read calls Translate again instead of
        /// reusing the first result, so the text reflects whatever Translate yields at the moment
        /// of each read.
        /// </summary>
        public static string ThemeOptions_EditThemeCategoryCheckBox_Tournaments {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_Tournaments);
            }
        }

        /// <summary>
        /// The SitAndGo checkbox label is its own id, separate from
        /// ThemeOptions_ThemeCategoryName_SitAndGo further down. The checkbox text and the category
        /// name can therefore be translated differently, and editing one entry leaves the other
        /// untouched.
        /// </summary>
        public static string ThemeOptions_EditThemeCategoryCheckBox_SitAndGo {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_SitAndGo);
            }
        }

        /// <summary>
        /// The All checkbox has no counterpart among the ThemeCategoryName entries at 41–59, which
        /// cover only Ringgames, Tournaments, PlayMoney and SitAndGo. The getter treats it like any
        /// other id.
        /// </summary>
        public static string ThemeOptions_EditThemeCategoryCheckBox_All {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_All);
            }
        }

        /// <summary>
        /// ThisTable also exists only as a checkbox entry. As elsewhere, the property name and the
        /// TranslationId member name are identical. Renaming the enum member without updating this
        /// reference breaks the build, while renaming only the property changes the public name
        /// callers use.
        /// </summary>
        public static string ThemeOptions_EditThemeCategoryCheckBox_ThisTable {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_ThisTable);
            }
        }

        public static string ThemeOptions_EditThemeCategoryCheckBox_PlayMoney {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeCategoryCheckBox_PlayMoney);
            }
        }

        /// <summary>
        /// Returns the label for applying theme edits. Like its neighbours, it takes no arguments,
        /// so the returned text contains nothing filled in by this code.
        /// </summary>
        public static string ThemeOptions_EditThemeApplyOptionsButton {
            get {
                return Translate(TranslationId.ThemeOptions_EditThemeApplyOptionsButton);
            }
        }

        /// <summary>
        /// This is the first of four category-name entries. The spelling Ringgames is taken as it
        /// stands from the TranslationId member. These names are distinct ids from the checkbox
        /// labels above, even where both mention the same category.
        /// </summary>
        public static string ThemeOptions_ThemeCategoryName_Ringgames {
            get {
                return Translate(TranslationId.ThemeOptions_ThemeCategoryName_Ringgames);
            }
        }

        public static string ThemeOptions_ThemeCategoryName_Tournaments {
            get {
                return Translate(TranslationId.ThemeOptions_ThemeCategoryName_Tournaments);
            }
        }

        public static string ThemeOptions_ThemeCategoryName_PlayMoney {
            get {
                return Translate(TranslationId.ThemeOptions_ThemeCategoryName_PlayMoney);
            }
        }

        public static string ThemeOptions_ThemeCategoryName_SitAndGo {
            get {
                return Translate(TranslationId.ThemeOptions_ThemeCategoryName_SitAndGo);
            }
        }

        /// <summary>
        /// Returns the label for deleting a theme. The confirmation dialog texts that follow come
        /// as separate message and title ids rather than one combined string.
        /// </summary>
        public static string ThemeOptions_DeleteThemeLabel {
            get {
                return Translate(TranslationId.ThemeOptions_DeleteThemeLabel);
            }
        }

        /// <summary>
        /// Message and title are read as two properties, ThemeOptions_DeleteComfirmationMessage and
        /// ThemeOptions_DeleteComfirmationTitle, and each read calls Translate once. The spelling
        /// Comfirmation is shared by the property and the TranslationId member and has to match on
        /// both sides for the reference to resolve.
        /// </summary>
        public static string ThemeOptions_DeleteComfirmationMessage {
            get {
                return Translate(TranslationId.ThemeOptions_DeleteComfirmationMessage);
            }
        }

        public static string ThemeOptions_DeleteComfirmationTitle {
            get {
                return Translate(TranslationId.ThemeOptions_DeleteComfirmationTitle);
            }
        }

        /// <summary>
        /// This is another message and title pair, for applying category changes. It uses the same
        /// Comfirmation spelling, matched between property and enum member.
        /// </summary>
        public static string ThemeOptions_ApplyThemeCategoryChangesComfirmationMessage {
            get {
                return Translate(TranslationId.ThemeOptions_ApplyThemeCategoryChangesComfirmationMessage);
            }
        }

        public static string ThemeOptions_ApplyThemeCategoryChangesComfirmationTitle {
            get {
                return Translate(TranslationId.ThemeOptions_ApplyThemeCategoryChangesComfirmationTitle);
            }
        }

        /// <summary>
        /// The save-theme confirmation pair follows the same message-plus-title layout as the
        /// delete and apply pairs above.
        /// </summary>
        public static string ThemeOptions_SaveThemeComfirmationMessage {
            get {
                return Translate(TranslationId.ThemeOptions_SaveThemeComfirmationMessage);
            }
        }

        public static string ThemeOptions_SaveThemeComfirmationTitle {
            get {
                return Translate(TranslationId.ThemeOptions_SaveThemeComfirmationTitle);
            }
        }

        /// <summary>
        /// This pair is spelled Confirmation, unlike the three pairs above. A search for one
        /// spelling will not find the other, so both spellings must be matched exactly when editing
        /// these ids.
        /// </summary>
        public static string ThemeOptions_CannotModifyThemeConfirmationMessage {
            get {
                return Translate(TranslationId.ThemeOptions_CannotModifyThemeConfirmationMessage);
            }
        }

        public static string ThemeOptions_CannotModifyThemeConfirmationTitle {
            get {
                return Translate(TranslationId.ThemeOptions_CannotModifyThemeConfirmationTitle);
            }
        }

        /// <summary>
        /// The theme-name prompt has a message and title pair, followed by three error texts at
        /// 131–143 for an empty name, a name too long and a duplicate name. These getters take no
        /// name as input and test nothing. They only return text for whichever case the caller
        /// decides to show.
        /// </summary>
        public static string ThemeOptions_SpecifyThemeNameMessage {
            get {
                return Translate(TranslationId.ThemeOptions_SpecifyThemeNameMessage);
            }
        }

        public static string ThemeOptions_SpecifyThemeNameTitle {
            get {
                return Translate(TranslationId.ThemeOptions_SpecifyThemeNameTitle);
            }
        }

        public static string ThemeOptions_SpecifyThemeName_ErrorEmptyName {
            get {
                return Translate(TranslationId.ThemeOptions_SpecifyThemeName_ErrorEmptyName);
            }
        }

        /// <summary>
        /// The spelling ToLong is part of both the property and the TranslationId member and is
        /// kept exactly as it stands. No length limit is expressed in this code.
        /// </summary>
        public static string ThemeOptions_SpecifyThemeName_ErrorNameToLong {
            get {
                return Translate(TranslationId.ThemeOptions_SpecifyThemeName_ErrorNameToLong);
            }
        }

        public static string ThemeOptions_SpecifyThemeName_ErrorDuplicateName {
            get {
                return Translate(TranslationId.ThemeOptions_SpecifyThemeName_ErrorDuplicateName);
            }
        }

        /// <summary>
        /// The save-failure message and title are two ids. No exception text or other detail is
        /// appended by the getter.
        /// </summary>
        public static string ThemeOptions_SaveTheme_ErrorMessage {
            get {
                return Translate(TranslationId.ThemeOptions_SaveTheme_ErrorMessage);
            }
        }

        public static string ThemeOptions_SaveTheme_ErrorTitle {
            get {
                return Translate(TranslationId.ThemeOptions_SaveTheme_ErrorTitle);
            }
        }

        /// <summary>
        /// Returns the loading text as a plain string with nothing appended.
        /// </summary>
        public static string ThemeOptions_Loading {
            get {
                return Translate(TranslationId.ThemeOptions_Loading);
            }
        }

        /// <summary>
        /// Returns the error text for a custom image that failed to load. The getter takes no
        /// arguments, so no file name or error detail is inserted into it by this code.
        /// </summary>
        public static string ThemeOptions_ErrorLoadingCustomImage {
            get {
                return Translate(TranslationId.ThemeOptions_ErrorLoadingCustomImage);
            }
        }

        /// <summary>
        /// There are six theme preset names: Simple, Classic and Oval, plus a FourColor variant of
        /// each at 191–203. Each variant is its own id rather than a base name joined to a suffix
        /// in code, so a translation can word the four-colour form however the language needs.
        /// </summary>
        public static string ThemeOptions_Simple {
            get {
                return Translate(TranslationId.ThemeOptions_Simple);
            }
        }

        public static string ThemeOptions_Classic {
            get {
                return Translate(TranslationId.ThemeOptions_Classic);
            }
        }

        public static string ThemeOptions_Oval {
            get {
                return Translate(TranslationId.ThemeOptions_Oval);
            }
        }

        public static string ThemeOptions_SimpleFourColor {
            get {
                return Translate(TranslationId.ThemeOptions_SimpleFourColor);
            }
        }

        public static string ThemeOptions_ClassicFourColor {
            get {
                return Translate(TranslationId.ThemeOptions_ClassicFourColor);
            }
        }

        public static string ThemeOptions_OvalFourColor {
            get {
                return Translate(TranslationId.ThemeOptions_OvalFourColor);
            }
        }

        /// <summary>
        /// Errors_UnknownError and Errors_UnknownAlert are separate ids. Neither getter falls back
        /// to the other, so each needs its own translated text.
        /// </summary>
        public static string Errors_UnknownError {
            get {
                return Translate(TranslationId.Errors_UnknownError);
            }
        }

        public static string Errors_UnknownAlert {
            get {
                return Translate(TranslationId.Errors_UnknownAlert);
            }
        }

        /// <summary>
        /// A title with a related name, MessageBox_OneInstanceDlgTitle, sits further down under its
        /// own id. Each of the two is read separately through Translate.
        /// </summary>
        public static string Errors_OnlyOneInstanceAllowed {
            get {
                return Translate(TranslationId.Errors_OnlyOneInstanceAllowed);
            }
        }

        /// <summary>
        /// The LobbyError entries start here and run to 449. They are plain strings. Nothing in
        /// this file maps a server code or status to one of them, and LobbyError_Default at 293 is
        /// just another id that nothing here selects automatically.
        /// </summary>
        public static string LobbyError_MachineBlocked {
            get {
                return Translate(TranslationId.LobbyError_MachineBlocked);
            }
        }

        public static string LobbyError_TooManyLoginAttempts {
            get {
                return Translate(TranslationId.LobbyError_TooManyLoginAttempts);
            }
        }

        public static string LobbyError_EmailNotValidated {
            get {
                return Translate(TranslationId.LobbyError_EmailNotValidated);
            }
        }

        public static string LobbyError_InvalidLoginNamePassword {
            get {
                return Translate(TranslationId.LobbyError_InvalidLoginNamePassword);
            }
        }

        /// <summary>
        /// Account-related errors follow: already exists, locked, too many accounts, IP blocked and
        /// bonus code. Each is an independent id with no parameters passed.
        /// </summary>
        public static string LobbyError_AccountAlreadyExists {
            get {
                return Translate(TranslationId.LobbyError_AccountAlreadyExists);
            }
        }

        public static string LobbyError_AccountLocked {
            get {
                return Translate(TranslationId.LobbyError_AccountLocked);
            }
        }

        public static string LobbyError_TooManyAccounts {
            get {
                return Translate(TranslationId.LobbyError_TooManyAccounts);
            }
        }

        public static string LobbyError_IPBlocked {
            get {
                return Translate(TranslationId.LobbyError_IPBlocked);
            }
        }

        public static string LobbyError_InvalidBonusCode {
            get {
                return Translate(TranslationId.LobbyError_InvalidBonusCode);
            }
        }

        public static string LobbyError_YourNewAccountCannotBeCreated {
            get {
                return Translate(TranslationId.LobbyError_YourNewAccountCannotBeCreated);
            }
        }

        public static string LobbyError_NotInWhiteList {
            get {
                return Translate(TranslationId.LobbyError_NotInWhiteList);
            }
        }

        public static string LobbyError_Default {
            get {
                return Translate(TranslationId.LobbyError_Default);
            }
        }

        public static string LobbyError_LoggedFromAnotherLocation {
            get {
                return Translate(TranslationId.LobbyError_LoggedFromAnotherLocation);
            }
        }

        /// <summary>
        /// TnUsrRegCancelled, TnRegClosed and TnWillStartSoon use their short prefix exactly as in
        /// TranslationId. TnRegClosed and TournamentRegistrationClosed at 407 are distinct ids with
        /// their own texts, so changing one does not change the other.
        /// </summary>
        public static string LobbyError_TnUsrRegCancelled {
            get {
                return Translate(TranslationId.LobbyError_TnUsrRegCancelled);
            }
        }

        public static string LobbyError_TnRegClosed {
            get {
                return Translate(TranslationId.LobbyError_TnRegClosed);
            }
        }

        public static string LobbyError_TnWillStartSoon {
            get {
                return Translate(TranslationId.LobbyError_TnWillStartSoon);
            }
        }

        public static string LobbyError_UserPlayLocked {
            get {
                return Translate(TranslationId.LobbyError_UserPlayLocked);
            }
        }

        /// <summary>
        /// Session, operator, ticket-cash and site errors are each returned as fixed text. No
        /// session id, site name or amount is inserted by these getters.
        /// </summary>
        public static string LobbyError_SessionInvalidOrExpired {
            get {
                return Translate(TranslationId.LobbyError_SessionInvalidOrExpired);
            }
        }

        public static string LobbyError_ActionNotAllowedForOperator {
            get {
                return Translate(TranslationId.LobbyError_ActionNotAllowedForOperator);
            }
        }

        public static string LobbyError_TicketcashNotAllowed {
            get {
                return Translate(TranslationId.LobbyError_TicketcashNotAllowed);
            }
        }

        public static string LobbyError_InvalidSiteForTournament {
            get {
                return Translate(TranslationId.LobbyError_InvalidSiteForTournament);
            }
        }

        public static string LobbyError_UserHasNoRealMoneyAccount {
            get {
                return Translate(TranslationId.LobbyError_UserHasNoRealMoneyAccount);
            }
        }

        public static string LobbyError_NotAllowedForPlayMoneyUsers {
            get {
                return Translate(TranslationId.LobbyError_NotAllowedForPlayMoneyUsers);
            }
        }

        public static string LobbyError_InvalidTournamentEntryAmount {
            get {
                return Translate(TranslationId.LobbyError_InvalidTournamentEntryAmount);
            }
        }

        /// <summary>
        /// There are three limit-exceeded entries, for buy-in, loss and time. Each is its own
        /// message id, and none receives the limit value, so a figure such as a buy-in cap is not
        /// part of what this getter produces.
        /// </summary>
        public static string LobbyError_TournamentBuyinLimitsExceeded {
            get {
                return Translate(TranslationId.LobbyError_TournamentBuyinLimitsExceeded);
            }
        }

        public static string LobbyError_TournamentLossLimitsExceeded {
            get {
                return Translate(TranslationId.LobbyError_TournamentLossLimitsExceeded);
            }
        }

        public static string LobbyError_TournamentTimeLimitsExceeded {
            get {
                return Translate(TranslationId.LobbyError_TournamentTimeLimitsExceeded);
            }
        }

        /// <summary>
        /// Gold card and gold chip errors cover a redeem refusal, an entry mismatch and an
        /// insufficient balance. Each is a separate id returned without any count.
        /// </summary>
        public static string LobbyError_GoldCardsChipsRedeemNotAllowed {
            get {
                return Translate(TranslationId.LobbyError_GoldCardsChipsRedeemNotAllowed);
            }
        }

        public static string LobbyError_TournamentEntryGoldChipsMismatch {
            get {
                return Translate(TranslationId.LobbyError_TournamentEntryGoldChipsMismatch);
            }
        }

        public static string LobbyError_NotEnoughGoldChips {
            get {
                return Translate(TranslationId.LobbyError_NotEnoughGoldChips);
            }
        }

        public static string LobbyError_TournamentRegistrationClosed {
            get {
                return Translate(TranslationId.LobbyError_TournamentRegistrationClosed);
            }
        }

        public static string LobbyError_TournamentPasswordInvalid {
            get {
                return Translate(TranslationId.LobbyError_TournamentPasswordInvalid);
            }
        }

        public static string LobbyError_PrivateTournamentAccessDenied {
            get {
                return Translate(TranslationId.LobbyError_PrivateTournamentAccessDenied);
            }
        }

        public static string LobbyError_InvalidTournamentTicketType {
            get {
                return Translate(TranslationId.LobbyError_InvalidTournamentTicketType);
            }
        }

        public static string LobbyError_TournamentFull {
            get {
                return Translate(TranslationId.LobbyError_TournamentFull);
            }
        }

        /// <summary>
        /// This is the first of three already-registered messages, keyed by user, machine id and IP
        /// address at 437–449. All three are independent ids, so each can be worded differently.
        /// </summary>
        public static string LobbyError_UserAlreadyRegisteredForTournament {
            get {
                return Translate(TranslationId.LobbyError_UserAlreadyRegisteredForTournament);
            }
        }

        public static string LobbyError_TournamentMachineIdAlreadyRegistered {
            get {
                return Translate(TranslationId.LobbyError_TournamentMachineIdAlreadyRegistered);
            }
        }

        public static string LobbyError_TournamentIpAddressAlreadyRegistered {
            get {
                return Translate(TranslationId.LobbyError_TournamentIpAddressAlreadyRegistered);
            }
        }

        /// <summary>
        /// The hand-strength names run from RoyalFlush down to HighCard, followed by two kicker
        /// entries. The order of these properties has no effect at runtime, and no hand ranking is
        /// encoded by the getters themselves.
        /// </summary>
        public static string HandStrength_RoyalFlush {
            get {
                return Translate(TranslationId.HandStrength_RoyalFlush);
            }
        }

        public static string HandStrength_StraightFlush {
            get {
                return Translate(TranslationId.HandStrength_StraightFlush);
            }
        }

        public static string HandStrength_FourofaKind {
            get {
                return Translate(TranslationId.HandStrength_FourofaKind);
            }
        }

        public static string HandStrength_FullHouse {
            get {
                return Translate(TranslationId.HandStrength_FullHouse);
            }
        }

        public static string HandStrength_Flush {
            get {
                return Translate(TranslationId.HandStrength_Flush);
            }
        }

        public static string HandStrength_Straight {
            get {
                return Translate(TranslationId.HandStrength_Straight);
            }
        }

        public static string HandStrength_ThreeofaKind {
            get {
                return Translate(TranslationId.HandStrength_ThreeofaKind);
            }
        }

        public static string HandStrength_TwoPairs {
            get {
                return Translate(TranslationId.HandStrength_TwoPairs);
            }
        }

        /// <summary>
        /// HandStrength_Pairof keeps its name as in TranslationId. The getter receives no rank, so
        /// the returned text contains no rank added by this code. Any rank word has to be combined
        /// with it elsewhere.
        /// </summary>
        public static string HandStrength_Pairof {
            get {
                return Translate(TranslationId.HandStrength_Pairof);
            }
        }

        public static string HandStrength_HighCard {
            get {
                return Translate(TranslationId.HandStrength_HighCard);
            }
        }

        /// <summary>
        /// SingleKicker and MultiKicker are two separate ids. Choosing between them by kicker
        /// count, for example one kicker versus three, is not done in these getters.
        /// </summary>
        public static string HandStrength_SingleKicker {
            get {
                return Translate(TranslationId.HandStrength_SingleKicker);
            }
        }

        public static string HandStrength_MultiKicker {
            get {
                return Translate(TranslationId.HandStrength_MultiKicker);
            }
        }

        /// <summary>
        /// Card ranks come in plural and singular pairs, plural first, for each rank from two to
        /// ace, giving 13 pairs and 26 properties. Neither form is derived from the other. Adding a
        /// rank therefore means two TranslationId members and two properties.
        /// </summary>
        public static string CardRank_Twos {
            get {
                return Translate(TranslationId.CardRank_Twos);
            }
        }

        public static string CardRank_Two {
            get {
                return Translate(TranslationId.CardRank_Two);
            }
        }

        public static string CardRank_Threes {
            get {
                return Translate(TranslationId.CardRank_Threes);
            }
        }

        public static string CardRank_Three {
            get {
                return Translate(TranslationId.CardRank_Three);
            }
        }

        public static string CardRank_Fours {
            get {
                return Translate(TranslationId.CardRank_Fours);
            }
        }

        public static string CardRank_Four {
            get {
                return Translate(TranslationId.CardRank_Four);
            }
        }

        public static string CardRank_Fives {
            get {
                return Translate(TranslationId.CardRank_Fives);
            }
        }

        public static string CardRank_Five {
            get {
                return Translate(TranslationId.CardRank_Five);
            }
        }

        /// <summary>
        /// Sixes shows why each form is looked up directly rather than built by adding a suffix to
        /// the singular: the plural text comes whole from its own id.
        /// </summary>
        public static string CardRank_Sixes {
            get {
                return Translate(TranslationId.CardRank_Sixes);
            }
        }

        public static string CardRank_Six {
            get {
                return Translate(TranslationId.CardRank_Six);
            }
        }

        public static string CardRank_Sevens {
            get {
                return Translate(TranslationId.CardRank_Sevens);
            }
        }

        public static string CardRank_Seven {
            get {
                return Translate(TranslationId.CardRank_Seven);
            }
        }

        public static string CardRank_Eights {
            get {
                return Translate(TranslationId.CardRank_Eights);
            }
        }

        public static string CardRank_Eight {
            get {
                return Translate(TranslationId.CardRank_Eight);
            }
        }

        public static string CardRank_Nines {
            get {
                return Translate(TranslationId.CardRank_Nines);
            }
        }

        public static string CardRank_Nine {
            get {
                return Translate(TranslationId.CardRank_Nine);
            }
        }

        public static string CardRank_Tens {
            get {
                return Translate(TranslationId.CardRank_Tens);
            }
        }

        public static string CardRank_Ten {
            get {
                return Translate(TranslationId.CardRank_Ten);
            }
        }

        public static string CardRank_Jacks {
            get {
                return Translate(TranslationId.CardRank_Jacks);
            }
        }

        public static string CardRank_Jack {
            get {
                return Translate(TranslationId.CardRank_Jack);
            }
        }

        public static string CardRank_Queens {
            get {
                return Translate(TranslationId.CardRank_Queens);
            }
        }

        public static string CardRank_Queen {
            get {
                return Translate(TranslationId.CardRank_Queen);
            }
        }

        public static string CardRank_Kings {
            get {
                return Translate(TranslationId.CardRank_Kings);
            }
        }

        public static string CardRank_King {
            get {
                return Translate(TranslationId.CardRank_King);
            }
        }

        /// <summary>
        /// Aces and Ace close the rank pairs. The getters carry no rank order, so whether ace
        /// counts high or low is not decided here.
        /// </summary>
        public static string CardRank_Aces {
            get {
                return Translate(TranslationId.CardRank_Aces);
            }
        }

        public static string CardRank_Ace {
            get {
                return Translate(TranslationId.CardRank_Ace);
            }
        }

        /// <summary>
        /// Returns the text for an audio initialisation failure without any error detail, since the
        /// getter takes no arguments.
        /// </summary>
        public static string Audio_InitializationFailed {
            get {
                return Translate(TranslationId.Audio_InitializationFailed);
            }
        }

        /// <summary>
        /// There are currency display names for three codes: USD, RMB and AUD. Another currency
        /// code has no entry in this group, so supporting one means adding both a TranslationId
        /// member and a matching property.
        /// </summary>
        public static string Currency_DisplayName_USD {
            get {
                return Translate(TranslationId.Currency_DisplayName_USD);
            }
        }

        public static string Currency_DisplayName_RMB {
            get {
                return Translate(TranslationId.Currency_DisplayName_RMB);
            }
        }

        public static string Currency_DisplayName_AUD {
            get {
                return Translate(TranslationId.Currency_DisplayName_AUD);
            }
        }

        /// <summary>
        /// These are the long limit names. The _Short ids at 725–737 are separate entries, not
        /// truncations of these, so the short text is exactly what the translation data holds for
        /// those ids.
        /// </summary>
        public static string GameLimits_NoLimit {
            get {
                return Translate(TranslationId.GameLimits_NoLimit);
            }
        }

        public static string GameLimits_PotLimit {
            get {
                return Translate(TranslationId.GameLimits_PotLimit);
            }
        }

        public static string GameLimits_FixedLimit {
            get {
                return Translate(TranslationId.GameLimits_FixedLimit);
            }
        }

        /// <summary>
        /// The short limit names are looked up on their own. Nothing checks that they are shorter
        /// than the long forms at 707–719.
        /// </summary>
        public static string GameLimits_Short_NoLimit {
            get {
                return Translate(TranslationId.GameLimits_Short_NoLimit);
            }
        }

        public static string GameLimits_Short_PotLimit {
            get {
                return Translate(TranslationId.GameLimits_Short_PotLimit);
            }
        }

        public static string GameLimits_Short_FixedLimit {
            get {
                return Translate(TranslationId.GameLimits_Short_FixedLimit);
            }
        }

        /// <summary>
        /// There are six game-type names. The HiLo variants are their own ids rather than a base
        /// name plus a HiLo suffix joined in code.
        /// </summary>
        public static string GameTypes_TexasHoldem {
            get {
                return Translate(TranslationId.GameTypes_TexasHoldem);
            }
        }

        public static string GameTypes_Omaha {
            get {
                return Translate(TranslationId.GameTypes_Omaha);
            }
        }

        public static string GameTypes_OmahaHiLo {
            get {
                return Translate(TranslationId.GameTypes_OmahaHiLo);
            }
        }

        public static string GameTypes_Telesina {
            get {
                return Translate(TranslationId.GameTypes_Telesina);
            }
        }

        public static string GameTypes_SevenCardStud {
            get {
                return Translate(TranslationId.GameTypes_SevenCardStud);
            }
        }

        public static string GameTypes_SevenCardStudHiLo {
            get {
                return Translate(TranslationId.GameTypes_SevenCardStudHiLo);
            }
        }

        /// <summary>
        /// Returns the start-time text as a plain string. No time value is inserted by the getter,
        /// since it takes no argument.
        /// </summary>
        public static string DateTime_SitnGoStartTime {
            get {
                return Translate(TranslationId.DateTime_SitnGoStartTime);
            }
        }

        /// <summary>
        /// Time units come as singular and plural pairs for second, minute, hour and day. Translate
        /// receives only the id, never a count, so choosing Second for 1 and Seconds for 5 is the
        /// caller's job.
        /// </summary>
        public static string DateTime_Second {
            get {
                return Translate(TranslationId.DateTime_Second);
            }
        }

        public static string DateTime_Seconds {
            get {
                return Translate(TranslationId.DateTime_Seconds);
            }
        }

        public static string DateTime_Minute {
            get {
                return Translate(TranslationId.DateTime_Minute);
            }
        }

        public static string DateTime_Minutes {
            get {
                return Translate(TranslationId.DateTime_Minutes);
            }
        }

        public static string DateTime_Hour {
            get {
                return Translate(TranslationId.DateTime_Hour);
            }
        }

        public static string DateTime_Hours {
            get {
                return Translate(TranslationId.DateTime_Hours);
            }
        }

        public static string DateTime_Day {
            get {
                return Translate(TranslationId.DateTime_Day);
            }
        }

        public static string DateTime_Days {
            get {
                return Translate(TranslationId.DateTime_Days);
            }
        }

        /// <summary>
        /// Returns the Today text as its own id, separate from the unit names above.
        /// </summary>
        public static string DateTime_Today {
            get {
                return Translate(TranslationId.DateTime_Today);
            }
        }

        /// <summary>
        /// There are four ordinal suffix entries: ST, ND, RD and TH. No number is passed in, so
        /// deciding which suffix belongs after a value such as 1, 2, 3 or 11 is not done by these
        /// getters.
        /// </summary>
        public static string Numbers_Trailing_ST {
            get {
                return Translate(TranslationId.Numbers_Trailing_ST);
            }
        }

        public static string Numbers_Trailing_ND {
            get {
                return Translate(TranslationId.Numbers_Trailing_ND);
            }
        }

        public static string Numbers_Trailing_RD {
            get {
                return Translate(TranslationId.Numbers_Trailing_RD);
            }
        }

        public static string Numbers_Trailing_TH {
            get {
                return Translate(TranslationId.Numbers_Trailing_TH);
            }
        }

        /// <summary>
        /// The buy-in labels start with Freeroll and Ticket. Gold chip and gold card then each come
        /// in four forms at 875–917: singular, singular short, plural and plural short. All are
        /// independent ids, so a short form need not be a prefix of its long form.
        /// </summary>
        public static string TournamentBuyIn_Freeroll {
            get {
                return Translate(TranslationId.TournamentBuyIn_Freeroll);
            }
        }

        public static string TournamentBuyIn_Ticket {
            get {
                return Translate(TranslationId.TournamentBuyIn_Ticket);
            }
        }

        public static string TournamentBuyIn_GoldChip {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldChip);
            }
        }

        public static string TournamentBuyIn_GoldChipShort {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldChipShort);
            }
        }

        public static string TournamentBuyIn_GoldChips {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldChips);
            }
        }

        public static string TournamentBuyIn_GoldChipsShort {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldChipsShort);
            }
        }

        public static string TournamentBuyIn_GoldCard {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldCard);
            }
        }

        public static string TournamentBuyIn_GoldCardShort {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldCardShort);
            }
        }

        public static string TournamentBuyIn_GoldCards {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldCards);
            }
        }

        public static string TournamentBuyIn_GoldCardsShort {
            get {
                return Translate(TranslationId.TournamentBuyIn_GoldCardsShort);
            }
        }

        /// <summary>
        /// The entry labels cover ticket, cash, rebuy in short, single, double, multi and plain
        /// forms, and addon in short and plain forms. A re-entry confirmation and title pair
        /// follows at 977–983.
        /// </summary>
        public static string TournamentEntry_TicketEntry {
            get {
                return Translate(TranslationId.TournamentEntry_TicketEntry);
            }
        }

        public static string TournamentEntry_CashEntry {
            get {
                return Translate(TranslationId.TournamentEntry_CashEntry);
            }
        }

        public static string TournamentEntry_ShortCashRebuy {
            get {
                return Translate(TranslationId.TournamentEntry_ShortCashRebuy);
            }
        }

        public static string TournamentEntry_SingleCashRebuy {
            get {
                return Translate(TranslationId.TournamentEntry_SingleCashRebuy);
            }
        }

        public static string TournamentEntry_DoubleCashRebuy {
            get {
                return Translate(TranslationId.TournamentEntry_DoubleCashRebuy);
            }
        }

        public static string TournamentEntry_MultiRebuy {
            get {
                return Translate(TranslationId.TournamentEntry_MultiRebuy);
            }
        }

        public static string TournamentEntry_CashRebuy {
            get {
                return Translate(TranslationId.TournamentEntry_CashRebuy);
            }
        }

        public static string TournamentEntry_ShortCashAddon {
            get {
                return Translate(TranslationId.TournamentEntry_ShortCashAddon);
            }
        }

        public static string TournamentEntry_CashAddon {
            get {
                return Translate(TranslationId.TournamentEntry_CashAddon);
            }
        }

        /// <summary>
        /// The re-entry confirmation message and its title are separate ids. The getter inserts no
        /// amount or tournament name into the message.
        /// </summary>
        public static string TournamentEntry_ReEntryConfirmation {
            get {
                return Translate(TranslationId.TournamentEntry_ReEntryConfirmation);
            }
        }

        public static string TournamentEntry_ReEntryTitle {
            get {
                return Translate(TranslationId.TournamentEntry_ReEntryTitle);
            }
        }

        /// <summary>
        /// There are thirteen tournament state labels between 989 and 1061. The getters do not map
        /// any state value to a label. They only return the text for the id each one names.
        /// </summary>
        public static string TournamentState_Registering {
            get {
                return Translate(TranslationId.TournamentState_Registering);
            }
        }

        public static string TournamentState_Announced {
            get {
                return Translate(TranslationId.TournamentState_Announced);
            }
        }

        public static string TournamentState_Running {
            get {
                return Translate(TranslationId.TournamentState_Running);
            }
        }

        public static string TournamentState_Completed {
            get {
                return Translate(TranslationId.TournamentState_Completed);
            }
        }

        /// <summary>
        /// Cancelled and Canceling at 1049 are distinct ids, so the finished state and the
        /// in-progress state each keep their own text.
        /// </summary>
        public static string TournamentState_Cancelled {
            get {
                return Translate(TranslationId.TournamentState_Cancelled);
            }
        }

        public static string TournamentState_OnBreak {
            get {
                return Translate(TranslationId.TournamentState_OnBreak);
            }
        }

        /// <summary>
        /// There are three late-registration entries: one named for less than one minute, a plain
        /// one and a long one. None receives the remaining time, so no minute count is placed into
        /// the text by these getters.
        /// </summary>
        public static string TournamentState_LateRegistrationLessThanOneMinute {
            get {
                return Translate(TranslationId.TournamentState_LateRegistrationLessThanOneMinute);
            }
        }

        public static string TournamentState_LateRegistration {
            get {
                return Translate(TranslationId.TournamentState_LateRegistration);
            }
        }

        public static string TournamentState_LateRegistrationLong {
            get {
                return Translate(TranslationId.TournamentState_LateRegistrationLong);
            }
        }

        public static string TournamentState_Seating {
            get {
                return Translate(TranslationId.TournamentState_Seating);
            }
        }

        public static string TournamentState_Canceling {
            get {
                return Translate(TranslationId.TournamentState_Canceling);
            }
        }

        public static string TournamentState_Paused {
            get {
                return Translate(TranslationId.TournamentState_Paused);
            }
        }

        public static string TournamentState_Full {
            get {
                return Translate(TranslationId.TournamentState_Full);
            }
        }

        /// <summary>
        /// The prize-pool group holds a label, three plural entries for gold chips, gold cards and
        /// tickets, and singular entries for gold card and ticket. The group has no singular gold
        /// chip entry.
        /// </summary>
        public static string PrizePool_Label {
            get {
                return Translate(TranslationId.PrizePool_Label);
            }
        }

        public static string PrizePool_GoldChips {
            get {
                return Translate(TranslationId.PrizePool_GoldChips);
            }
        }

        public static string PrizePool_GoldCards {
            get {
                return Translate(TranslationId.PrizePool_GoldCards);
            }
        }

        public static string PrizePool_Tickets {
            get {
                return Translate(TranslationId.PrizePool_Tickets);
            }
        }

        public static string PrizePool_GoldCard {
            get {
                return Translate(TranslationId.PrizePool_GoldCard);
            }
        }

        public static string PrizePool_Ticket {
            get {
                return Translate(TranslationId.PrizePool_Ticket);
            }
        }

        /// <summary>
        /// Returns the player-list texts for a round bye and for finished, each under its own id.
        /// </summary>
        public static string TournamentPlayersLists_RoundBye {
            get {
                return Translate(TranslationId.TournamentPlayersLists_RoundBye);
            }
        }

        public static string TournamentPlayersLists_Finished {
            get {
                return Translate(TranslationId.TournamentPlayersLists_Finished);
            }
        }

        /// <summary>
        /// The list-view texts are an empty-list message, a column-chooser menu item, and long and
        /// short column-header tooltips. Each is returned as is.
        /// </summary>
        public static string ListView_NoItemsToDisplay {
            get {
                return Translate(TranslationId.ListView_NoItemsToDisplay);
            }
        }

        public static string ListView_SelectColumnsMenuItem {
            get {
                return Translate(TranslationId.ListView_SelectColumnsMenuItem);
            }
        }

        /// <summary>
        /// The tooltip is returned as the raw text. If the translation data holds placeholders,
        /// nothing here fills them in, because the getter has no values to supply.
        /// </summary>
        public static string ListView_ColumnHeaderTooltip {
            get {
                return Translate(TranslationId.ListView_ColumnHeaderTooltip);
            }
        }

        public static string ListView_ShortColumnHeaderTooltip {
            get {
                return Translate(TranslationId.ListView_ShortColumnHeaderTooltip);
            }
        }

        public static string MessageBox_OneInstanceDlgTitle {
            get {
                return Translate(TranslationId.MessageBox_OneInstanceDlgTitle);
            }
        }

        /// <summary>
        /// Returns the expand and close texts for the promotion control, two separate ids read
        /// independently.
        /// </summary>
        public static string PromotionControl_ExpandNewsCtrl {
            get {
                return Translate(TranslationId.PromotionControl_ExpandNewsCtrl);
            }
        }

        public static string PromotionControl_CloseExpandedNewsCtrl {
            get {
                return Translate(TranslationId.PromotionControl_CloseExpandedNewsCtrl);
            }
        }

        /// <summary>
        /// The relative-time texts cover less than a minute, about a minute, some minutes, some
        /// hours, and long and short formats. The getters pass no elapsed time, so a number such as
        /// 5 in a five-minutes-ago message is never inserted by this code.
        /// </summary>
        public static string FormatUtilities_LessThanOneMinuteAgo {
            get {
                return Translate(TranslationId.FormatUtilities_LessThanOneMinuteAgo);
            }
        }

        public static string FormatUtilities_AboutMinuteAgo {
            get {
                return Translate(TranslationId.FormatUtilities_AboutMinuteAgo);
            }
        }

        public static string FormatUtilities_SomeMinutesAgo {
            get {
                return Translate(TranslationId.FormatUtilities_SomeMinutesAgo);
            }
        }

        public static string FormatUtilities_SomeHoursAgo {
            get {
                return Translate(TranslationId.FormatUtilities_SomeHoursAgo);
            }
        }

        /// <summary>
        /// The long and short formats are separate ids. One is not derived from the other, so each
        /// needs its own translated text.
        /// </summary>
        public static string FormatUtilities_SomeTimeAgoLongFormat {
            get {
                return Translate(TranslationId.FormatUtilities_SomeTimeAgoLongFormat);
            }
        }

        public static string FormatUtilities_SomeTimeAgoShortFormat {
            get {
                return Translate(TranslationId.FormatUtilities_SomeTimeAgoShortFormat);
            }
        }

        /// <summary>
        /// There are two validation messages for a days-to-keep setting, one for a wrong value and
        /// one for a negative value, and a title entry follows at 1205. These getters perform no
        /// validation, so a value such as -3 is never examined here.
        /// </summary>
        public static string MessageBox_DaysToKeepHandHistoriesIsWrong {
            get {
                return Translate(TranslationId.MessageBox_DaysToKeepHandHistoriesIsWrong);
            }
        }

        public static string MessageBox_DaysToKeepHandHistoriesIsNegative {
            get {
                return Translate(TranslationId.MessageBox_DaysToKeepHandHistoriesIsNegative);
            }
        }

        public static string MessageBox_DataValidationFailedMsgBoxTitle {
            get {
                return Translate(TranslationId.MessageBox_DataValidationFailedMsgBoxTitle);
            }
        }

        /// <summary>
        /// Keeps the DrariRos prefix exactly as the TranslationId member has it. Like every other
        /// getter, it returns the text unchanged.
        /// </summary>
        public static string DrariRos_CompletedDrariRoMessage {
            get {
                return Translate(TranslationId.DrariRos_CompletedDrariRoMessage);
            }
        }

        /// <summary>
        /// The crash-report title and message are two ids. No error details are appended to either
        /// by the getter.
        /// </summary>
        public static string CrashReport_MessageBoxTitle {
            get {
                return Translate(TranslationId.CrashReport_MessageBoxTitle);
            }
        }

        public static string CrashReport_UnrecoverableErrorMessage {
            get {
                return Translate(TranslationId.CrashReport_UnrecoverableErrorMessage);
            }
        }

        /// <summary>
        /// There are three stakes-range labels: Low, Medium and High. They carry no numeric bounds,
        /// so the stake values each label stands for are not defined in this code.
        /// </summary>
        public static string Filter_StakesRange_Low {
            get {
                return Translate(TranslationId.Filter_StakesRange_Low);
            }
        }

        public static string Filter_StakesRange_Medium {
            get {
                return Translate(TranslationId.Filter_StakesRange_Medium);
            }
        }

        public static string Filter_StakesRange_High {
            get {
                return Translate(TranslationId.Filter_StakesRange_High);
            }
        }

        /// <summary>
        /// The filter limit labels cover the same three limits as GameLimits but under separate
        /// ids. Filter text and game-limit text can therefore differ, and editing one never changes
        /// the other.
        /// </summary>
        public static string Filter_Limits_NoLimit {
            get {
                return Translate(TranslationId.Filter_Limits_NoLimit);
            }
        }

        public static string Filter_Limits_PotLimit {
            get {
                return Translate(TranslationId.Filter_Limits_PotLimit);
            }
        }

        public static string Filter_Limits_FixedLimit {
            get {
                return Translate(TranslationId.Filter_Limits_FixedLimit);
            }
        }

        /// <summary>
        /// Returns the real-money and play-money filter labels, each a plain id with no currency
        /// code supplied.
        /// </summary>
        public static string Filter_Currency_RealMoney {
            get {
                return Translate(TranslationId.Filter_Currency_RealMoney);
            }
        }

        public static string Filter_Currency_PlayMoney {
            get {
                return Translate(TranslationId.Filter_Currency_PlayMoney);
            }
        }

        /// <summary>
        /// The game-type filters cover four game types plus All. The two stud entries from
        /// GameTypes have no filter counterpart in this list.
        /// </summary>
        public static string Filter_GameType_TexasHoldem {
            get {
                return Translate(TranslationId.Filter_GameType_TexasHoldem);
            }
        }

        public static string Filter_GameType_Omaha {
            get {
                return Translate(TranslationId.Filter_GameType_Omaha);
            }
        }

        public static string Filter_GameType_OmahaHiLo {
            get {
                return Translate(TranslationId.Filter_GameType_OmahaHiLo);
            }
        }

        public static string Filter_GameType_Telesina {
            get {
                return Translate(TranslationId.Filter_GameType_Telesina);
            }
        }

        public static string Filter_GameType_All {
            get {
                return Translate(TranslationId.Filter_GameType_All);
            }
        }

        /// <summary>
        /// The tournament category filters are All, Satellite, Gold, Event and Private, and they
        /// are the last properties in this part of the class. A new entry follows the same get-only
        /// pattern, with a TranslationId member of the identical name.
        /// </summary>
        public static string Filter_TournamentCategory_All {
            get {
                return Translate(TranslationId.Filter_TournamentCategory_All);
            }
        }

        public static string Filter_TournamentCategory_Satellite {
            get {
                return Translate(TranslationId.Filter_TournamentCategory_Satellite);
            }
        }

        public static string Filter_TournamentCategory_Gold {
            get {
                return Translate(TranslationId.Filter_TournamentCategory_Gold);
            }
        }

        public static string Filter_TournamentCategory_Event {
            get {
                return Translate(TranslationId.Filter_TournamentCategory_Event);
            }
        }

        public static string Filter_TournamentCategory_Private {
            get {
                return Translate(TranslationId.Filter_TournamentCategory_Private);
            }
        }
    }
}
