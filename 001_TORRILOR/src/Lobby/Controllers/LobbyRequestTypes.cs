namespace TORRILOR.Lobby.Controllers {
    using System;
    using TORRILOR.Net;
    using TORRILOR.Util;
    using TORRILOR.Model;
    using TORRILOR.Util.Collections;
    using TORRILOR.Localization;
    using TORRILOR.Lobby.Filters;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Game.Poker;
    using System.Linq;
    using System.Net.Sockets;
    using System.ServiceModel;
    using TORRILOR.IO;
    using TORRILOR.Model.ORM;
    using TORRILOR.Util.Patterns;


    /// <summary>
    /// Well known client commands sent over from the lobby server to the client. These are to be buried deep inside of the lobby controller
    /// and handled via events and such like normally. Don't want to expose these to the client who may interact wrongly with them as these 
    /// are not intended to be for public consumption.
    /// </summary>
    public enum LobbyClientCommands {
        /// <summary>
        /// Unknown is 0, so a command that cannot be matched maps to Unknown.
        /// </summary>
        Unknown,
        LoginSessionInvalid,
        LoginDuplicateSessionClosed,
        CloseClientNow,
        LogOutUser,
        MsgAlert,
        DisableAllTableChat,
        RefreshRG,
        SetUserCatalog
    }
    /// <summary>
    /// Callback invoked with the request once it finishes.
    /// </summary>
    public delegate void LobbyRequestCallback(LobbyRequest handle);
    /// <summary>
    /// Indicates the type of request that is being wrapped
    /// </summary>
    public enum LobbyRequestType {
        /// <summary>
        /// Values up to GetCakePointRatesInfo are numbered implicitly, so adding one in the middle
        /// shifts every later number; Query is pinned at 999.
        /// </summary>
        Unknown,
        //-----
        SetSiteSkinID,
        CRMLogin,
        CRMClientCommand,
        CRMQueryClientConnected,
        CRMBanUserChat,

        GetServerTime,
        GetLobbyStats,

        LoginUser,
        CreateBasicUser,
        ForgotPassword,

        QueryEmailExists,
        QuerySignupCodeExists,
        IsNickNameUnique,

        TopUpUserPlayMoney,

        GetConnectedTables,

        GetUserBalance,
        GetUserTickets,
        GetUserCakePoints,
        GetUserGCCollection,

        /// <summary>
        /// GetUserCakeSlices stays in place so later implicit values keep their numbers.
        /// </summary>
        [Obsolete("Use GetUserGoldChips instead. This is left for compatibility with client 1.")]
        GetUserCakeSlices,
        GetUserDrariRoLevel,
        GetUserBankrollProtectionStatus,

        GetUserShareDrariRoStatus,
        SetUserShareDrariRoStatus,
        UpdateAvatarID,
        GetAvatarID,

        RegisterTournamentUser,
        RegisterTournamentUserAsync,
        CancelTournamentRegistration,
        UnregisterTournamentUser,
        JoinRingTable,
        JoinTournamentTable,
        GetTournamentTokens,

        GetIPLocationCountry,

        GetExternalUserSessionID,

        GetSupportedCurrencies,

        IsFeatureSupportedForSite,
        GetSupportedFeaturesForSite,

        GetGXProposition,
        PostGXBuyProposition,

        GenerateUserSecurityToken,
        GetCakePointRatesInfo,
        //=====
        Query=999,

        #region <<Legacy requests>>

        /// <summary>
        /// Legacy requests use fixed numbers from 50000 so they are not moved by changes to the
        /// implicit block.
        /// </summary>
        UpdateUserMetrics = 50000,
        ReportUserAction = 50001,
        GetUserGoldChips = 50002,
        GetUserGoldChipProgress = 50003,
        GetUserPendingBonusProgress = 50004,
        GetUserPendingBonusTotalAvailable = 50005,
        GetUserPendingBonusAvailableDetails = 50006,
        GetUserPendingBonusExpiredDetails = 50007,
        GetUserSpecificLoyaltyLevel = 50008,
        GetUserCurrentLoyaltyLevel = 50009,
        GetUserLoyaltyLevelHistory = 50010,
        GetUserReferAFriendProgress = 50011,
        GetUserIsRakeBack = 50012,

        #endregion
    }
}
