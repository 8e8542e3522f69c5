using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Lobby.Controllers;
using TORRILOR.Lobby.Filters;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.View;

namespace TORRILOR.Lobby
{
    /// <summary>
    /// The lobby service: fronts the lobby controller (and the partner lobby's, the flobby) and
    /// keeps the collection of game headers the lobby has heard of. Each request hands on to the
    /// controller that does the work.
    /// </summary>
    public partial class GameLobby : BaseTORRILORService<GameLobby>
    {
        private const int REFRESH_WAIT_MS = 22000;

        private readonly DefaultLobbyController m_Lobby;
        private readonly FlobbyController m_Flobby;
        private readonly GameCollection m_Games;
        private readonly Dictionary<string, IGameFilter> m_DefaultFilters = new Dictionary<string, IGameFilter>(StringComparer.OrdinalIgnoreCase);
        private bool m_bFlobbyEnabled;

        /// <summary>
        /// Creates the lobby and its controllers; the game collection listens to the lobby's updates.
        /// </summary>
        public GameLobby()
            : base(true)
        {
            m_Lobby = new DefaultLobbyController();
            m_Flobby = new FlobbyController();
            m_Games = new GameCollection();
            m_Lobby.AddUpdateListener(m_Games);
        }

        #region State

        /// <summary>True when the lobby connection is up and ready.</summary>
        public bool IsConnected { get { return m_Lobby.IsConnected; } }

        /// <summary>True when a user is logged in to the lobby.</summary>
        public bool IsLoggedIn { get { return m_Lobby.IsLoggedIn; } }

        /// <summary>True while no user is logged in (the lobby session is anonymous).</summary>
        public bool IsAnonymous { get { return !m_Lobby.IsLoggedIn; } }

        /// <summary>True when the partner lobby's connection is up.</summary>
        public bool IsFlobbyConnected { get { return m_Flobby.IsConnected; } }

        /// <summary>True when a user is logged in to the partner lobby.</summary>
        public bool IsFlobbyLoggedIn { get { return m_Flobby.IsLoggedIn; } }

        /// <summary>True once the partner lobby has been asked to connect.</summary>
        public bool IsFlobbyEnabled { get { return m_bFlobbyEnabled; } }

        /// <summary>The logged-in user (empty while anonymous).</summary>
        public User User { get { return m_Lobby.User; } }

        /// <summary>The lobby session's id.</summary>
        public SessionID SessionID { get { return m_Lobby.SessionID; } }

        /// <summary>The lobby session's state.</summary>
        public SessionStateInfo SessionState { get { return m_Lobby.SessionState; } }

        /// <summary>The lobby server's clock.</summary>
        public GameClock GameClock { get { return m_Lobby.GameClock; } }

        /// <summary>The lobby's statistics (players, tables...).</summary>
        public LobbyStats Statistics { get { return m_Lobby.Statistics; } }

        /// <summary>The gold exchange state.</summary>
        public GoldExchange GoldExchange { get { return m_Lobby.GoldExchange; } }

        /// <summary>The tournaments' dynamic payouts.</summary>
        public BindableList<TournamentDynamicPayout> DynamicPayouts { get { return m_Lobby.DynamicPayouts; } }

        /// <summary>
        /// The dynamic payout with the given prize set id, or null when it has not been fetched.
        /// </summary>
        /// <param name="psid">The prize set id.</param>
        /// <returns>The payout, or null.</returns>
        public TournamentDynamicPayout GetDynamicPayout(int psid)
        {
            foreach (TournamentDynamicPayout payout in DynamicPayouts)
            {
                if (payout.PSID == psid)
                {
                    return payout;
                }
            }
            return null;
        }

        /// <summary>Raised when the user logs in or out.</summary>
        public event EventHandler LoggedInChanged
        {
            add { m_Lobby.LoggedInChanged += value; }
            remove { m_Lobby.LoggedInChanged -= value; }
        }

        /// <summary>Raised when a registration for a game succeeded.</summary>
        public event EventHandler RegisteredForGame
        {
            add { m_Lobby.RegisteredForGame += value; }
            remove { m_Lobby.RegisteredForGame -= value; }
        }

        /// <summary>Raised when an unregistration from a game succeeded.</summary>
        public event EventHandler UnRegisteredForGame
        {
            add { m_Lobby.UnRegisteredForGame += value; }
            remove { m_Lobby.UnRegisteredForGame -= value; }
        }

        #endregion

        #region Connection and login

        /// <summary>
        /// Connects to the first lobby host of the list that answers, as the current skin's site.
        /// </summary>
        public LobbyRequestHandle Connect(HostAndPort[] hostList)
        {
            return m_Lobby.Connect(hostList, CurrentSite());
        }

        /// <summary>
        /// Connects to the partner lobby.
        /// </summary>
        public LobbyRequestHandle ConnectFlobby(HostAndPort[] hostList)
        {
            m_bFlobbyEnabled = true;
            return m_Flobby.Connect(hostList, CurrentSite());
        }

        /// <summary>
        /// Closes the lobby connections.
        /// </summary>
        public void Disconnect()
        {
            m_Lobby.Disconnect();
            if (m_Flobby.IsConnected)
            {
                m_Flobby.Disconnect();
            }
        }

        /// <summary>Logs in to the lobby.</summary>
        public LobbyRequestHandle Login(LoginCredential credential)
        {
            return m_Lobby.Login(credential.Username, credential.Password);
        }

        /// <summary>Logs in to the partner lobby.</summary>
        public LobbyRequestHandle LoginFlobby(LoginCredential credential)
        {
            return m_Flobby.Login(credential.Username, credential.Password);
        }

        /// <summary>Creates an account.</summary>
        public LobbyRequestHandle CreateBasicAccount(LoginCredential userPass, string nickname, string bonusCode, string referEmail, DateTime birthDate, bool subscribeToNews, int classicAvatarId)
        {
            return m_Lobby.CreateBasicAccount(userPass, nickname, bonusCode, referEmail, birthDate, subscribeToNews, classicAvatarId);
        }

        /// <summary>Asks whether a nickname is free; the answer fills result.</summary>
        public LobbyRequestHandle IsNickNameUnique(string nickName, out IsNickNameUniqueResult result)
        {
            return m_Lobby.IsNickNameUnique(nickName, out result);
        }

        private static SiteIdentification CurrentSite()
        {
            SkinDefinition skin = Skin.Current;
            return skin == null ? SiteIdentification.Empty : new SiteIdentification(skin.SiteID, skin.SkinID);
        }

        #endregion

        #region Games

        /// <summary>Every game header known.</summary>
        public GameList Games()
        {
            return m_Games.Games(NullGameFilter.Instance);
        }

        /// <summary>The games the filter includes (every game for null), kept up to date.</summary>
        public GameList Games(IGameFilter filter)
        {
            return m_Games.Games(filter ?? NullGameFilter.Instance);
        }

        /// <summary>A snapshot of the games the filter includes (every game for null).</summary>
        public IEnumerable<GameHeader> ReadOnlyGames(IGameFilter filter)
        {
            return m_Games.ReadOnlyGames(filter);
        }

        /// <summary>
        /// The known game of that type whose id (the last part of its object id) is id, or null.
        /// </summary>
        public GameHeader Find(string id, Type type)
        {
            return Find(id, type, false);
        }

        /// <summary>
        /// The known game of that type with that id; when none is known and load is true, a header
        /// for it is made and asked of the server.
        /// </summary>
        public GameHeader Find(string id, Type type, bool load)
        {
            if (string.IsNullOrEmpty(id) || type == null)
            {
                return null;
            }

            GameHeader found = m_Games.Find(id);
            if (found != null && type.IsInstanceOfType(found))
            {
                return found;
            }

            string suffix = "/" + id.Trim('/');
            string parentPath = null;
            foreach (GameHeader header in m_Games.ReadOnlyGames(null))
            {
                if (header.GetType() != type || header.ObjectID == null)
                {
                    continue;
                }
                if (header.ObjectID.TrimEnd('/').EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    return header;
                }
                parentPath = header.ObjectID.TrimEnd('/');
                parentPath = parentPath.Substring(0, parentPath.LastIndexOf('/'));
            }

            if (!load || type.IsAbstract || !typeof(GameHeader).IsAssignableFrom(type))
            {
                return null;
            }
            if (parentPath == null)
            {
                if (!typeof(TournamentHeader).IsAssignableFrom(type))
                {
                    return null;
                }
                parentPath = "/TN/Tournaments";
            }

            GameHeader created = (GameHeader)Activator.CreateInstance(type);
            IORMTransaction tx = ServiceLocator.Get<ORMManager>().Begin();
            created.InitORM(parentPath + suffix, null, tx);
            tx.Add(created);
            tx.End();
            m_Games.OnUpdated(created);
            // OnUpdated opens a batch in every game list; this closes it.
            m_Games.OnEndUpdate();
            if (m_Lobby.IsConnected)
            {
                m_Lobby.Refresh(created);
            }
            return created;
        }

        /// <summary>
        /// The filter the lobby lists a kind of game with: "Tournaments" for tournaments, ring
        /// games otherwise. The same filter is handed out each time.
        /// </summary>
        public IGameFilter GetDefaultFilterForGameType(string gameType)
        {
            lock (m_DefaultFilters)
            {
                string key = gameType ?? string.Empty;
                IGameFilter filter;
                if (!m_DefaultFilters.TryGetValue(key, out filter))
                {
                    filter = string.Equals(key, "Tournaments", StringComparison.OrdinalIgnoreCase)
                        ? (IGameFilter)new BasicTournyFilter()
                        : new BasicRinggameFilter();
                    m_DefaultFilters.Add(key, filter);
                }
                return filter;
            }
        }

        /// <summary>Asks the server for the games the filter queries.</summary>
        public LobbyRequestHandle RefreshGames(IGameFilter filter)
        {
            return m_Lobby.RefreshGames(filter);
        }

        /// <summary>
        /// Asks the server for the games the filter queries and waits for the answer; false when
        /// none came in time.
        /// </summary>
        public bool RefreshGamesAndWait(IGameFilter filter)
        {
            LobbyRequestHandle handle = m_Lobby.RefreshGames(filter);
            return handle == null || handle.Completed.WaitOne(REFRESH_WAIT_MS, false);
        }

        /// <summary>Asks the server for a zone's details.</summary>
        public LobbyRequestHandle RefreshZone(ZoneHeader zoneHeader)
        {
            return m_Lobby.RefreshZone(zoneHeader, string.Empty, false);
        }

        /// <summary>Asks the server for one data context of a zone (Players, Tables...).</summary>
        public LobbyRequestHandle RefreshZone(ZoneHeader zoneHeader, string dataContext)
        {
            return m_Lobby.RefreshZone(zoneHeader, dataContext, false);
        }

        /// <summary>Asks the server for a zone's details and keeps receiving its changes.</summary>
        public LobbyRequestHandle RefreshZone(ZoneHeader zoneHeader, string dataContext, bool subscribeForChanges)
        {
            return m_Lobby.RefreshZone(zoneHeader, dataContext, subscribeForChanges);
        }

        /// <summary>Asks the server for the games the user sits at.</summary>
        public LobbyRequestHandle RefreshConnectedGames()
        {
            return m_Lobby.RefreshConnectedGames();
        }

        /// <summary>Asks the server for the user's tables in one game.</summary>
        public LobbyRequestHandle RefreshConnectedGames(GameHeader header)
        {
            return m_Lobby.RefreshConnectedGames(header);
        }

        /// <summary>Asks the server for an object and everything under it.</summary>
        public LobbyRequestHandle Refresh(IORMEnabled obj)
        {
            return m_Lobby.Refresh(obj);
        }

        #endregion

        #region Join, register

        /// <summary>Asks to join a zone (a table) of its game.</summary>
        public LobbyRequestHandle JoinGame(ZoneHeader zoneHeader)
        {
            return m_Lobby.JoinGame(zoneHeader.GameHeader, zoneHeader);
        }

        /// <summary>Registers the user for a game (a tournament).</summary>
        public LobbyRequestHandle Register(GameHeader header, string password, bool ticket)
        {
            return m_Lobby.RegisterForGame(header, password, ticket);
        }

        /// <summary>Unregisters the user from a game.</summary>
        public LobbyRequestHandle UnRegister(GameHeader header)
        {
            return m_Lobby.UnRegister(header);
        }

        /// <summary>True when the user is registered for the game.</summary>
        public bool IsRegistered(GameHeader header)
        {
            return m_Lobby.IsRegistered(header);
        }

        #endregion

        #region Account

        /// <summary>Asks the server for the user's balance in a currency.</summary>
        public LobbyRequestHandle RefreshUserBalance(CurrencyCode currency) { return m_Lobby.RefreshUserBalance(currency); }

        /// <summary>Asks the server for the user's tournament tickets.</summary>
        public LobbyRequestHandle RefreshGameTickets() { return m_Lobby.RefreshGameTickets(); }

        /// <summary>Asks the server for the user's tournament tokens.</summary>
        public LobbyRequestHandle RefreshTournamentTokens() { return m_Lobby.RefreshTournamentTokens(); }

        /// <summary>Asks the server for the lobby statistics.</summary>
        public LobbyRequestHandle RefreshStatistics() { return m_Lobby.RefreshStatistics(); }

        /// <summary>Asks the server for its time.</summary>
        public LobbyRequestHandle RefreshServerTime() { return m_Lobby.RefreshServerTime(); }

        /// <summary>Asks the server for the site's and user's notifications.</summary>
        public LobbyRequestHandle RefreshNotifications() { return m_Lobby.RefreshNotifications(); }

        /// <summary>Asks the server for the user's cake points.</summary>
        public LobbyRequestHandle RefreshUserCakePoints() { return m_Lobby.RefreshUserCakePoints(); }

        /// <summary>Asks the server for the user's gold chips.</summary>
        public LobbyRequestHandle RefreshUserGoldChips() { return m_Lobby.RefreshUserGoldChips(); }

        /// <summary>Refreshes the user's gold card collection.</summary>
        public LobbyRequestHandle RefreshUserGoldCardCollection() { return m_Lobby.RefreshUserGoldCardCollection(); }

        /// <summary>Refreshes the user's bankroll protection status.</summary>
        public LobbyRequestHandle RefreshBankrollProtectionStatus() { return m_Lobby.RefreshBankrollProtectionStatus(); }

        /// <summary>Asks the server for the user's loyalty level.</summary>
        public LobbyRequestHandle RefreshUserCurrentLoyaltyLevel() { return m_Lobby.RefreshUserCurrentLoyaltyLevel(); }

        /// <summary>Asks the server for the user's avatar ids.</summary>
        public LobbyRequestHandle RefreshAvatarIDs() { return m_Lobby.RefreshAvatarIDs(); }

        /// <summary>Asks the server for the external session id.</summary>
        public LobbyRequestHandle RefreshExternalSessionID() { return m_Lobby.RefreshExternalSessionID(); }

        /// <summary>Tops up the user's play money.</summary>
        public LobbyRequestHandle TopUpUserPlayMoney() { return m_Lobby.TopUpUserPlayMoney(); }

        /// <summary>Asks the server for every dynamic payout.</summary>
        public LobbyRequestHandle RefreshDynamicPayouts() { return m_Lobby.RefreshDynamicPayouts(); }

        /// <summary>Asks the server for one dynamic payout.</summary>
        public LobbyRequestHandle RefreshDynamicPayouts(int dynamicPayoutID) { return m_Lobby.RefreshDynamicPayouts(dynamicPayoutID); }

        /// <summary>Asks the server for a gold exchange proposition.</summary>
        public LobbyRequestHandle GetGoldExchangeProposition(GoldExchangeProposition proposition) { return m_Lobby.GetGoldExchangeProposition(proposition); }

        /// <summary>Accepts a gold exchange proposition.</summary>
        public LobbyRequestHandle PostGoldExchangeBuyProposition(GoldExchangeProposition proposition) { return m_Lobby.PostGoldExchangeBuyProposition(proposition); }

        /// <summary>Changes the user's avatar.</summary>
        public LobbyRequestHandle UpdateAvatarID(int newClassicAvatarId) { return m_Lobby.UpdateAvatarID(newClassicAvatarId); }

        /// <summary>Sets whether the user shares their promotion status.</summary>
        public LobbyRequestHandle SetUserShareDrariRoStatus(bool share) { return m_Lobby.SetUserShareDrariRoStatus(share); }

        /// <summary>True when the site has the feature.</summary>
        public bool IsFeatureSupportedForSite(FeatureCode featureCode) { return m_Lobby.IsFeatureSupportedForSite(featureCode); }

        /// <summary>Reports a user action metric.</summary>
        public LobbyRequestHandle ReportUserAction(string metricName) { return m_Lobby.ReportUserAction(metricName); }

        /// <summary>Sends user metrics.</summary>
        public LobbyRequestHandle UpdateUserMetrics(IDictionary<string, int> metrics) { return m_Lobby.UpdateUserMetrics(metrics); }

        /// <summary>Asks the server for a security token of a category.</summary>
        public LobbyRequestHandle GenerateUserSecurityToken(string category) { return m_Lobby.GenerateUserSecurityToken(category); }

        /// <summary>The cake point rates for a currency.</summary>
        public CakePointRatesInfo GetCakePointRatesInfo(CurrencyCode currency) { return m_Lobby.GetCakePointRatesInfo(currency); }

        #endregion

        /// <summary>
        /// Disposes the controllers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Lobby.Dispose();
                m_Flobby.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
