/*
 * Declares the contracts between the lobby controller and its consumers: controller interfaces
 * that issue server requests, a game filter, and listeners for game-list and connection changes.
 * Most requests return a LobbyRequestHandle. Callers wait on its Completed handle or poll
 * IsCompleted, then read IsError and LastErrorCode. Listeners attach through AddUpdateListener and
 * AddConnectionListener, and a filter is passed to RefreshGames. Only the filter, its event
 * delegate and the two listener interfaces are public; the rest stay internal to the assembly.
 */
namespace TORRILOR.Lobby {
    using TORRILOR.Model;
    using TORRILOR.Net;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Narrower controller surface covering only connection, login and ping; unlike
    /// ILobbyController it connects from a host list only and is not IDisposable.
    /// </summary>
    interface IFlobbyController {
        bool IsConnected { get; }
        bool IsLoggedIn { get; }

        event EventHandler LoggedInChanged;
        event EventHandler IsConnectedChanged;
        void AddConnectionListener(ILobbyConnectionListener listener);
        void RemoveConnectionListener(ILobbyConnectionListener listener);
        LobbyRequestHandle Connect(HostAndPort[] hostList, SiteIdentification ident);
        void Disconnect();
        void RestartConnection();
        LobbyRequestHandle Login(string user, string pass);
        LobbyRequestHandle Ping();
    }

    /// <summary>
    /// Passes the filter that changed, so one handler can serve several filters.
    /// </summary>
    public delegate void GameFilterEvent(IGameFilter filter);
    public interface IGameFilter {
        event GameFilterEvent OnChanged;
        bool AutoRefresh { get; }
        bool Persistent { get; }
        /// <summary>
        /// Judges one header at a time; a true result means that game passes the filter.
        /// </summary>
        bool Include(GameHeader header);
        void BeginFilterPass();
        void EndFilterPass();
        /// <summary>
        /// Yields the filter's query form as two strings through out parameters, a query and a
        /// clause, instead of a return value.
        /// </summary>
        void GetLobbyQuery(out string query, out string clause);
    }

    /// <summary>
    /// The listener for game list updates.
    /// </summary>
    public interface IGameUpdateListener {
        void OnBeginUpdate();
        void OnUpdated(GameHeader details);
        void OnDeleted(GameHeader details);
        /// <summary>
        /// Delivers created, modified and deleted headers as three separate sequences in one call,
        /// whereas OnUpdated and OnDeleted carry one header each.
        /// </summary>
        void OnBatchUpdate(IEnumerable<GameHeader> created, IEnumerable<GameHeader> modified, IEnumerable<GameHeader> deleted);
        void OnEndUpdate();
    }

    /// <summary>
    /// The listener for lobby connection changes.
    /// </summary>
    public interface ILobbyConnectionListener {
        /// <summary>
        /// The success flag lets this one callback report either outcome of a connection attempt,
        /// alongside the session and host information.
        /// </summary>
        void OnConnect(bool success, Session session, HostAndPort hostInfo);
        void OnDisconnected(Session session);
        void OnSessionStateChanged(Session session, SessionStateInfo newState);
    }

    internal interface ILobbyController : IDisposable {
        event EventHandler LoggedInChanged;
        event EventHandler RegisteredForGame;
        event EventHandler UnRegisteredForGame;
        event LobbySystemMessageEvent OnSystemMessage;

        bool IsConnected { get; }
        bool IsLoggedIn { get; }
        HostAndPort HostInfo { get; }
        SessionStateInfo SessionState { get; }
        SessionID SessionID { get; }
        User User { get; }
        RewardsReader Rewards { get; }

        LobbyStats Statistics { get; }
        LobbyDebugStats DebugStats { get; }
        GameClock GameClock { get; }
        SiteIdentification Site { get; }

        BindableDictionary<string,BaseNotificationItem> Notifications { get; }
        BindableList<Game.Poker.Headers.TournamentDynamicPayout> DynamicPayouts { get; }
        GoldExchange GoldExchange { get; }

        void AddUpdateListener(IGameUpdateListener listener);
        void AddConnectionListener(ILobbyConnectionListener listener);
        void RemoveConnectionListener(ILobbyConnectionListener listener);

        /// <summary>
        /// Two connect overloads: a single host and port, or an array of HostAndPort entries; both
        /// take the site identification.
        /// </summary>
        LobbyRequestHandle Connect(string host, int port, SiteIdentification ident);
        LobbyRequestHandle Connect(HostAndPort[] hostList, SiteIdentification ident);
        void Disconnect();

        LobbyRequestHandle Login(string user, string pass);
        LobbyRequestHandle ForgotPassword(string nickname, string email);
        LobbyRequestHandle CreateBasicAccount(LoginCredential userPass, string nickname, string bonusCode, string referEmail, DateTime birthDate, bool subscribeToNews, int classicAvatarId);

        LobbyRequestHandle JoinGame(GameHeader details, ZoneHeader area);
        /// <summary>
        /// IsRegistered and GetRegisteredGames answer at once, returning a bool and a list rather
        /// than a request handle.
        /// </summary>
        bool IsRegistered(GameHeader gameHdr);
        List<GameHeader> GetRegisteredGames();
        /// <summary>
        /// Registration carries a password and a ticket flag; UnRegister needs only the game
        /// header.
        /// </summary>
        LobbyRequestHandle RegisterForGame(GameHeader descriptor, string pass, bool ticket);
        LobbyRequestHandle UnRegister(GameHeader descriptor);

        /// <summary>
        /// These calls and RefreshAllGameTypes return void, so callers get no handle to wait on or
        /// cancel.
        /// </summary>
        void RefreshSiteNotifications();
        void CancelAllSubscriptions();

        void RefreshAllGameTypes(Filters.GameTypeFilter filter);

        LobbyRequestHandle RefreshGames(IGameFilter filter);
        /// <summary>
        /// The subscribeForChanges flag is the only subscription option declared here; dataContext
        /// is a plain string.
        /// </summary>
        LobbyRequestHandle RefreshZone(ZoneHeader zoneHdr, string dataContext, bool subscribeForChanges);
        LobbyRequestHandle RefreshNotifications();
        /// <summary>
        /// This pair and the RefreshConnectedGames pair each have a parameterless form and a form
        /// narrowed to one payout ID or one game header.
        /// </summary>
        LobbyRequestHandle RefreshDynamicPayouts();
        LobbyRequestHandle RefreshDynamicPayouts(int dynamicPayoutID);
        LobbyRequestHandle RefreshServerTime();
        LobbyRequestHandle RefreshStatistics();
        LobbyRequestHandle RefreshBankrollProtectionStatus();

        LobbyRequestHandle RefreshConnectedGames();
        LobbyRequestHandle RefreshConnectedGames(GameHeader descriptor);

        LobbyRequestHandle RefreshTournamentTokens();

        LobbyRequestHandle RefreshGameTickets();

        LobbyRequestHandle RefreshUserBalance(TORRILOR.Game.Common.CurrencyCode currency);

        LobbyRequestHandle RefreshUserCakePoints();
        LobbyRequestHandle RefreshUserGoldCardCollection();
        LobbyRequestHandle RefreshUserGoldChips();
        LobbyRequestHandle RefreshUserGoldChipProgress();
        LobbyRequestHandle RefreshUserLoyaltyLevelProgress();
        LobbyRequestHandle RefreshUserReferAFriendProgress();
        LobbyRequestHandle RefreshUserUserIsRakeBack();
        LobbyRequestHandle RefreshUserPendingBonusProgress();
        LobbyRequestHandle RefreshUserPendingTotalAvailable();
        LobbyRequestHandle RefreshUserPendingBonusAvailableDetails();
        LobbyRequestHandle RefreshUserPendingBonusExpiredDetails();
        /// <summary>
        /// The only user refresh in this group that takes arguments, a from and to date range.
        /// </summary>
        LobbyRequestHandle RefreshUserLoyaltyLevelHistory(DateTime from, DateTime to);

        LobbyRequestHandle RefreshUserCurrentLoyaltyLevel();
        LobbyRequestHandle RefreshUserSpecificLoyaltyLevel(int level);

        LobbyRequestHandle RefreshUserDrariRoLevel();

        LobbyRequestHandle RefreshIPLocationCountry();

        LobbyRequestHandle RefreshExternalSessionID();

        LobbyRequestHandle RefreshAvatarIDs();

        LobbyRequestHandle RefreshUserShareDrariRoStatus();

        LobbyRequestHandle RefreshSupportedCurrencies();

        LobbyRequestHandle TopUpUserPlayMoney();

        LobbyRequestHandle QueryEmailExists(string email);

        LobbyRequestHandle QuerySignupCodeExists(string bonusCode);

        /// <summary>
        /// Returns a request handle and also fills an IsNickNameUniqueResult through the out
        /// parameter.
        /// </summary>
        LobbyRequestHandle IsNickNameUnique(string nickName, out IsNickNameUniqueResult result);

        LobbyRequestHandle UpdateAvatarID(int newClasicAvatarId);

        LobbyRequestHandle SetUserShareDrariRoStatus(bool share);

        /// <summary>
        /// Accepts any IORMEnabled object, so one method serves every model object of that kind.
        /// </summary>
        LobbyRequestHandle Refresh(TORRILOR.Model.ORM.IORMEnabled obj);

        /// <summary>
        /// Like IsRegistered, this and GetCakePointRatesInfo return their answer directly instead
        /// of a request handle.
        /// </summary>
        bool IsFeatureSupportedForSite(FeatureCode featureCode);
        LobbyRequestHandle ReportUserAction(string metricName);
        LobbyRequestHandle UpdateUserMetrics(IDictionary<string, int> metrics);

        LobbyRequestHandle GetGoldExchangeProposition(TORRILOR.Model.GoldExchangeProposition proposition);
        LobbyRequestHandle PostGoldExchangeBuyProposition(TORRILOR.Model.GoldExchangeProposition proposition);

        LobbyRequestHandle GenerateUserSecurityToken(string category);

        CakePointRatesInfo GetCakePointRatesInfo(TORRILOR.Game.Common.CurrencyCode currency);
    }

    /// <summary>
    /// Used to provide worker thread tracing from the Lobby/Game Server.
    /// </summary>
    interface ILogChannelHost {
        TORRILOR.Util.LogChannel LogChannel { get; }
    }
}
