namespace TORRILOR.Lobby {
    using TORRILOR.Game.Common;
    using TORRILOR.Localization;
    using TORRILOR.Model;
    using TORRILOR.Model.ORM;
    using TORRILOR.Net;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;
    using System;
    using System.Runtime.Serialization.Json;
    using System.Threading;

    /// <summary>
    /// None is 0 and the rest count up from 1; the NO_ and REMOVE entries name a feature turned off
    /// rather than on.
    /// </summary>
    public enum FeatureCode{
        None=0,
        DRARIROS,
        MATCHANDWIN,
        TWOFORMONEY,
        GCRACE,
        RAF,
        GOLDEXCHANGE,
        SHOP,
        BLACKJACK,
        WAR,
        NO_GOLDCARDS,
        AUTOSENDCRASHLOGS,
        PENDINGBONUS,
        FASTFOLDEM,
        REMOVEDEPOSIT,
        REMOVECASHOUT,
        REWARDS,
        NO_GOLDCHIPS,
        NO_PLAYMONEY,
        NO_REALMONEY,
        NO_FPP,
        NO_TELESINA,
        AUTOMUCK,
        AUTOPOSTBLINDS,
        Facebook,
        ExtendedAwards,
        CasinoPromotions,
        VALDARIA_4657,
    }

    /// <summary>
    /// All requests related to lobby server communications are declared here.
    /// </summary>
    public interface LobbyRequestHandle : IDisposable {
        bool IsCompleted { get; }
        bool IsError { get; }
        bool IsCanceled { get; }
        WaitHandle Completed { get; }
        /// <summary>
        /// Separates a certificate validation failure from other errors so it can be reported on
        /// its own.
        /// </summary>
        bool IsSslCertificateValidationError { get; }
        LobbyErrorCode LastErrorCode { get; }
        string LastErrorDetails { get; }
        /// <summary>
        /// Free slot for caller data carried with the request.
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// Cancel should leave IsCanceled set.
        /// </summary>
        void Cancel();
    }

    /// <summary>
    /// Unknown is -1 so that None stays 0 and the failure codes count up from 1.
    /// </summary>
    public enum LobbyGoldExchangeErrorCode{
        Unknown=-1,
        None=0,
        ExchangeNotAvailable,
        InvalidPropositionId,
        CannotFulfillProposition,
        UserBlocked,
        InsufficientFunds,
        InternalError,
        ExceedsGoldCardLimit
    }
    
    /// <summary>
    /// All potential lobby server side error codes are declared here.
    /// </summary>
    public enum LobbyErrorCode {
        #region << Custom Lobbby Error codes >>
        /// <summary>
        /// An error happened during a request.
        /// </summary>
        Exception,
        #endregion
        #region ** LobbyServer basic request error codes. **
        //00011(002) -- INVALID_REQUEST
        ErrInvalidRequest,
        //01111(002) -- SESSION_EXPIRED
        ErrSessionExpired,
        //00111(002) -- ACCESS_DENIED
        ErrAccessDenied,
        //11111(002) -- LOGIN_REQUIRED
        ErrLoginRequired,
        //21111(002) -- LOGIN_BLOCKED
        ErrLoginBlocked,
        //31111(002) -- LOGIN_FAILED
        ErrLoginFailed,
        //41111(002) -- LOGIN_TOO_MANY_ATTEMPTS
        ErrLoginTooManyAttempts,
        //51111(002) -- NOT_REGISTERED
        ErrNotRegistered,
        //61111(002) -- DUP_ASYNC_REQ_ID
        ErrDupAsyncReqID,
        //71111(002) -- ASYNC_PENDING
        ErrAsyncPending,
        //81111(002) -- REG_EMAIL_NOT_VALIDATED
        ErrEmailNotValidated,
        //91111(002) -- REG_NICKNAME_NOT_FOUND
        ErrNickNameNotFound,
        //0.1111(002) -- REG_REFER_EMAIL_NOT_FOUND
        ErrReferEmailNotFound,
        //1.1111(002) -- REG_DUP_EMAIL
        ErrDuplicateEmail,
        //2.1111(002) -- REG_EMAIL_NOT_FOUND
        ErrEmailNotFound,
        //3.1111(002) -- REG_CREATE_USER
        ErrCreateUser,
        //4.1111(002) -- REG_ACCT_LOCKED
        ErrAccountLocked,
        //5.1111(002) -- REG_ACCT_REQUIRED
        ErrAccountRequired,
        //6.1111(002) -- REG_ACCT_TOO_MANY
        ErrTooManyAccounts,
        //7.1111(002) -- REG_CANCEL
        ErrRegCancel,
        //0.01111(002) -- REG_ROLLBACK
        ErrRegRollback,
        //1.01111(002) -- REQ_TABLE
        ErrTable,
        //2.01111(002) -- REG_IP_BLOCKED
        ErrIPBlocked,
        //3.01111(002) -- REG_MACHINEID_BLOCKED
        ErrMachineIDBlocked,
        //4.01111(002) -- REG_INVALID_BONUS_CODE
        ErrInvalidBonusCode,
        //5.01111(002) -- REG_SIGNATURE_REQUIRED
        ErrSignatureRequired,
        //6.01111(002) -- ERR_333
        ErrCode333,
        //7.01111(002) -- ERR_334
        ErrCode334,
        //8.01111(002) -- REG_RESTRICTED_COUNTRY
        ErrRestrictedCountry,
        //9.01111(002) -- REG_ACCT_UPGRADED
        ErrAccountUpgraded,
        //.1.1111(002) -- TN_NOT_IN_WHITE_LIST
        ErrNotInWhiteList,
        //.2.1111(002) -- TN_USR_REG_CANCELLED
        ErrTnUsrRegCancelled,
        //.3.1111(002) -- TN_REG_CLOSED
        ErrTnRegClosed,
        //.4.1111(002) -- TN_WILL_START_SOON
        ErrTnWillStartSoon,
        //.5.1111(002) -- USER_PLAY_LOCKED
        ErrUserPlayLocked,
        //.6.1111(002) -- SESSION_INVALID_OR_EXPIRED
        ErrSessionInvalidOrExpired,
        //.7.1111(002) -- ACTION_NOT_ALLOWED_FOR_OPERATOR
        ErrActionNotAllowedForOperator,
        //.8.1111(002) -- TICKETTCASH_NOT_ALLOWED
        ErrTicketcashNotAllowed,
        //.9.1111(002) -- INVALID_SITE_FOR_TOURNAMENT
        ErrInvalidSiteForTournament,
        
        //0.11111(002) -- USER_HAS_NO_REAL_MONEY_ACCOUNT
        ErrUserHasNoRealMoneyAccount,
        //1.11111(002) -- NOT_ALLOWED_FOR_PLAYMONEY_USERS
        ErrNotAllowedForPlayMoneyUsers,
        //2.11111(002) -- INVALID_TOURNAMENT_ENTRY_AMOUNT
        ErrInvalidTournamentEntryAmount,
        //3.11111(002) -- TOURNAMENT_BUYIN_LIMITS_EXCEEDED
        ErrTournamentBuyinLimitsExceeded,
        //4.11111(002) -- TOURNAMENT_LOSS_LIMITS_EXCEEDED
        ErrTournamentLossLimitsExceeded,
        //5.11111(002) -- TOURNAMENT_TIME_LIMITS_EXCEEDED
        ErrTournamentTimeLimitsExceeded,
        //6.11111(002) -- GOLDCARDS_CHIPS_REDEEM_NOT_ALLOWED
        ErrGoldCardsChipsRedeemNotAllowed,
        //7.11111(002) -- TOURNAMENT_ENTRY_GOLDCHIPS_MISMATCH
        ErrTournamentEntryGoldChipsMismatch,
        //8.11111(002) -- NOT_ENOUGH_GOLDCHIPS
        ErrNotEnoughGoldChips,
        //9.11111(002) -- TOURNAMENT_REGISTRATION_CLOSED
        ErrTournamentRegistrationClosed,

        //.0.11111(002) -- TOURNAMENT_PASSWORD_INVALID
        ErrTournamentPasswordInvalid,

        // 1.11111(002) -- PRIVATE_TOURNAMENT_ACCESS_DENIED;
        ErrPrivateTournamentAccessDenied,

        // 2.11111(002) -- INVALID_TOURNAMENT_TICKET_TYPE;
        ErrInvalidTournamentTicketType,
        // 3.11111(002) -- TOURNAMENT_PLAY_RESTRICTIONS;
        ErrTournamentPlayRestrictions,
        // 4.11111(002) -- BANKROLL_PROTECTION_FAILURE
        ErrBankrollProtectionFailure,
        // 5.11111(002) -- FORCED_BANKROLL_PROTECTION_FAILURE
        ErrForcedBankrollProtectionFailure,

        #endregion
        //In 27decimal -- backwards compatitybility for TOURNAMENT FULL
        ErrTournamentFull = 56,
        //In 27decimal -- backwards compatitybility for ErrUserAlreadyRegisteredForTournament
        ErrUserAlreadyRegisteredForTournament = 57,
        //In 27decimal -- backwards compatitybility for ErrTournamentMachineIdAlreadyRegistered
        ErrTournamentMachineIdAlreadyRegistered = 58,
        /// <summary>
        /// Codes 56 to 59 are pinned because the server sends them as fixed numbers; the implicit
        /// codes above must stay below 56, so insert new ones with care.
        /// </summary>
        ErrTournamentIpAddressAlreadyRegistered = 59,

        /// <summary>
        /// Status codes sit far above the server range so they never clash with it; Ok means
        /// success, not an error.
        /// </summary>
        Ok=100010001,
        Cancelled=100010002, 
        Timeout=100010003,
        /// <summary>
        /// Empty is the status for a request that completed but returned no data.
        /// </summary>
        Empty=100010004,

        //6.0.3.102 -- SESSION_INVALID_OR_EXPIRED -- only as the response for Get Lobby Server Time
        ErrInvalidSession=100010005,
        //6.0.3.100 -- TOP_UP_PLAY_MONEY_VERIFY_EMAIL -- only as the responce to Top up play money
        ErrTopUpPlayMoneyVerifyEmail=100010006,
        // client side: the chosen user name is taken (a partner login that needs an account first)
        PROFILE_CREDENTIAL_USERNAME_UNAVAILABLE=100010007,
        // client side: the partner login's credentials are unknown here (the login dialog then offers to create the account)
        InvalidLoginCredentials=100010008
    }

    /// <summary>
    /// Event handler for system messages sent by the lobby server.
    /// </summary>
    /// <param name="msg">The translated message.</param>
    /// <param name="timeout">How long the message is shown.</param>
    public delegate void LobbySystemMessageEvent(TranslatedText msg, TimeSpan timeout);

    #region << Legacy >>
    /// <summary>
    /// Event handler for Lobby Request callbacks.
    /// </summary>
    /// <param name="handle"></param>
    public delegate void LobbyQueryCallback(LobbyRequestHandle handle);
    #endregion
}
