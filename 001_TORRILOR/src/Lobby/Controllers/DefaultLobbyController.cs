using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Authentication;
using System.Text.RegularExpressions;
using System.Threading;
using System.ServiceModel;

using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Util.Patterns;
using TORRILOR.Net;
using TORRILOR.Notifications;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;
using TORRILOR.View;
using TORRILOR.Warden;
using TORRILOR.Threading;
using TORRILOR.Skinning;

namespace TORRILOR.Lobby.Controllers {

/// <summary>
/// Besides the lobby interface, the class listens to ORM commits through OnORMUpdated, owns the
/// lobby session as an ISessionOwner that allows only one session, and collects warden results that
/// it sends back over the same lobby session.
/// </summary>
internal sealed class DefaultLobbyController : DisposableBase, ILobbyController, IORMListener, ISessionOwner, IOwner<Session>, IWardenResultsCollector, ILogChannelHost {

	/// <summary>
	/// Read once when the type is initialised, from the executing assembly's version; it goes to
	/// the server as one of the LoginUser parameters.
	/// </summary>
	static readonly string ASSEMBLY_VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

	/// <summary>
	/// Category used by LogError, LogWarning and LogInfo, while LOG_NAME selects the separate log
	/// channel that the LogChannel property exposes.
	/// </summary>
	const string LogCategory      = "LobbyController";
	const string LOG_NAME         = "Lobby";
	/// <summary>
	/// Timeout of one WaitAll in DoPostSocketConnect; the fourth timeout in a row closes the
	/// connection, so startup waits at most about 4 × 22.5 s = 90 s.
	/// </summary>
	const int LOBBY_CONNECT_TIMEOUT_MS = 22500; //ms
	/// <summary>
	/// After this many minutes the housekeeping tick clears m_SeqNoTable, so later queries for
	/// those paths are sent as full queries instead of deltas.
	/// </summary>
	const int LOBBY_UP_TIME_RESET_MINS = 120;
	/// <summary>
	/// Passed to SendQuery by the refresh methods, so a path that already has a sequence number in
	/// m_SeqNoTable is requested as a delta.
	/// </summary>
	const bool ENABLE_LOBBY_DELTAS = true;
	const bool ENABLE_LOBBY_REC_LOG = true;
	const bool ENABLE_LOBBY_REQUEST_LIMITS = true;
	/// <summary>
	/// Key of the persistent storage entry that holds the catalog id; the server sets it with
	/// SetUserCatalog and it is sent back with SetSiteSkinID on the next startup.
	/// </summary>
	const string CATALOG_STORAGE_ID = "CatalogID";

	/// <summary>
	/// Taken by listener add and remove, Connect, DoAsyncConnect, SendQuery, registration
	/// bookkeeping, lookup-table rebuilds and warden sends; OnReceive enters and leaves it before
	/// handling a batch.
	/// </summary>
	SyncLock                                  m_Lock;
	/// <summary>
	/// Set while ProcessConnectedGames runs so an overlapping task returns at once;
	/// RefreshConnectedGames also reads it before starting its own local run.
	/// </summary>
	volatile bool                             m_bProcessingConnectedGames;
	/// <summary>
	/// Keeps DoPostSocketConnect from running twice at once; a second call returns false, which
	/// DoCompleteNewConnection treats as a failed startup.
	/// </summary>
	volatile bool							  m_bPerformingPostSocketConnection;
	/// <summary>
	/// Makes SetupORMMappings, and with it SetupLimits, run once per controller, even though
	/// DoPostSocketConnect calls it on every connection.
	/// </summary>
	bool                                      m_bORMSetup;
	List<IGameUpdateListener>                 m_UpdateListeners;
	List<ILobbyConnectionListener>            m_ConnectionListeners;
	/// <summary>
	/// Holds the pending requests, query and request rate limits, aliases and subscriptions; every
	/// outgoing request and query is queued through it.
	/// </summary>
	RequestAccountant                         m_RequestAccountant;
	/// <summary>
	/// Shared handle returned whenever a call sends nothing: refused by a limit, not connected, or
	/// missing data.
	/// </summary>
	NullLobbyRequestHandle                    m_NullRequestHandle;
	/// <summary>
	/// Time of the last sequence-number reset, compared against LOBBY_UP_TIME_RESET_MINS on each
	/// housekeeping tick.
	/// </summary>
	DateTime                                  m_LastResetAt;
	SafeTimer                                 m_HouseKeepingTimer;
	SafeTimer                                 m_CurrencyTimer;
	/// <summary>
	/// Maps an exact query path to the highest sequence number seen for it; SendQuery turns a query
	/// into a delta when its path is present. Ordinal keys, with room for 1024 paths before it
	/// grows.
	/// </summary>
	Dictionary<string, uint>                  m_SeqNoTable;
	/// <summary>
	/// Key table sent by the server in LobbyUpdateRequestLookupTable; LobbyResults values with
	/// numeric keys are looked up in it by index.
	/// </summary>
	StringLookupTable                         m_LookupTable;
	/// <summary>
	/// Holds only the newest subscription made by RefreshZone; earlier ones stay registered with
	/// the accountant.
	/// </summary>
	LobbySubscription                         m_Subscription;
	LogChannel                                m_LobbyLog;
	/// <summary>
	/// True until the first startup batch is sent; that first batch alone also asks for the site's
	/// feature codes, and the flag is cleared when the request is sent, not when it succeeds.
	/// </summary>
	bool                                      m_bFirstConnection = true;
	Session                                   m_LobbySession;
	SiteIdentification                        m_SiteIdent;
	/// <summary>
	/// Set only when the startup batch has succeeded (or the host is the stub host); IsConnected
	/// also needs the session itself to be connected.
	/// </summary>
	bool                                      m_bConnectedAndReady;
	LobbyStats                                m_Stats;
	LobbyDebugStats                           m_DebugStats;
	GameClock                                 m_Clock;
	readonly User                             m_User;
	RewardsReader                             m_Rewards;
	SiteInformation                           m_SiteInformation;
	
	/// <summary>
	/// Keyed by ORM object id; filled and emptied from OnORMUpdated and pruned of expired items by
	/// the housekeeping tick.
	/// </summary>
	BindableDictionary<string, BaseNotificationItem> m_Notifications;
	BindableList<TournamentDynamicPayout>     m_DynamicPayouts;
	GoldExchange                              m_GoldExchange;
	/// <summary>
	/// Cache filled by the feature responses and read by IsFeatureSupportedForSite; each entry
	/// carries its own refresh time and timeout.
	/// </summary>
	Dictionary<FeatureCode, Feature>          m_Features;
	GameOptionsProfile        m_Options;
	bool                                      m_bFirstUserTickets = false;
	/// <summary>
	/// Set at each login; the first non-empty tournament-token answer after it posts a ticket-count
	/// notification and clears it.
	/// </summary>
	bool                                      m_bFirstTournamentTokens = false;
	string									  m_CatalogID;

	/// <summary>
	/// One record per tournament the user is registering for or registered in: PendingRequest is
	/// set while a register request is in flight and RegisteredSessionID once the server answers.
	/// </summary>
	Dictionary<GameHeader, RegistrationRecord> m_RegisteredGames;

	/// <summary>
	/// Credentials kept from Login until the LoginUser response copies them into the User.
	/// </summary>
	string                                    m_PendingLoginUserID;
	string                                    m_PendingLoginUserPassword;

	/// <summary>
	/// Handle returned by Connect; while it is non-null a second Connect throws. It is completed or
	/// failed by the connect path and cleared in every outcome.
	/// </summary>
	LobbyConnectRequest                       m_CurConnectRequest;

	public event EventHandler                 LoggedInChanged;
	public event EventHandler                 IsConnectedChanged;
	public event EventHandler                 RegisteredForGame;
	public event EventHandler                 UnRegisteredForGame;
	public event LobbySystemMessageEvent      OnSystemMessage;

	/// <summary>
	/// Only builds state; nothing is sent until Connect. GameOptionsManager must already be
	/// registered with the ServiceLocator, because the default options profile is read here.
	/// </summary>
	public DefaultLobbyController()
	{
		m_Lock                    = new SyncLock("Lobby Lock");
		m_bProcessingConnectedGames = false;
		m_bORMSetup               = false;
		m_UpdateListeners         = new List<IGameUpdateListener>();
		m_ConnectionListeners     = new List<ILobbyConnectionListener>();
		m_RegisteredGames         = new Dictionary<GameHeader, RegistrationRecord>();
		m_Notifications           = new BindableDictionary<string, BaseNotificationItem>();
		m_DynamicPayouts          = new BindableList<TournamentDynamicPayout>(true); // enable trimming of bindable dynamic payout items to avoid leaking listeners
		m_Features                = new Dictionary<FeatureCode, Feature>();
        m_GoldExchange            = new GoldExchange();

		m_NullRequestHandle       = NullLobbyRequestHandle.Instance;
		m_RequestAccountant       = new RequestAccountant(this);
		// Ordinal comparison because paths are compared exactly as sent; a path that differs only
		// in case gets its own sequence number.
		m_SeqNoTable              = new Dictionary<string, uint>(1024, StringComparer.Ordinal);
		m_LookupTable             = new StringLookupTable();
		m_LastResetAt             = DateTime.Now;

		m_Stats                   = new LobbyStats();
		m_DebugStats              = new LobbyDebugStats();
		m_Clock                   = new GameClock();
		m_User                    = new User();
		m_Rewards                 = new RewardsReader();

		m_SiteIdent               = SiteIdentification.Empty;
		m_LobbyLog				  = Log.FindOrCreate(LOG_NAME);

		m_Options                 = ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>().Default;
	}

	void SetupORMMappings()
	{
		if (m_bORMSetup)
			return;

		// Set before registering so that the early return covers later connections even if
		// registration below throws.
		m_bORMSetup = true;
		ORMManager ormManager = ServiceLocator.Get<ORMManager>();

		//Bindable items and listeners
		ormManager.AddListener(this);

		//// Game lobby mappings
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/TexasHoldem(/?))$"));
		// Each variant's list path, with or without a trailing slash, maps to a bindable list of
		// RingGameHeader; the anchors stop deeper paths such as a table under the variant from
		// matching these list maps.
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/Omaha(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/OmahaHiLo(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/Telesina(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/SevenCardStud(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/SevenCardStudHiLo(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/Razz(/?))$"));
		ormManager.RegisterTypeMap(typeof(ORMBindableList<RingGameHeader>), new Regex(@"(^/RG/HORSE(/?))$"));
		// Data contexts give a name to a sub-path under an object; Refresh queries the object and
		// each of its contexts, RefreshZone queries one of them by name.
		ormManager.RegisterTypeDataContext(typeof(RingGameTableHeader), "Players", "/Players/*");
		ormManager.RegisterTypeDataContext(typeof(RingGameTableHeader), "WaitList", "/WaitList/*");

		//// Lobby Mappings
		ormManager.RegisterTypeMap(typeof(ORMBindableList<TournamentHeader>), new Regex(@"(^/TN/Tournaments(/?))$"));
		ormManager.RegisterTypeMap(typeof(GoldExchangeHeader), new Regex(@"^/TN/Tournaments/([0-9]+)/GX"));
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "Payouts", "/Payouts/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "Rounds", "/Rounds/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "Extended", "/Extended");
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "Tables", "/Tables/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "Players", "/Players/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentLobbyHeader), "EntrySatellites", "/Satellites/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentTableHeader), "Players", "/p/*");
		ormManager.RegisterTypeDataContext(typeof(TournamentRound), "Blinds", "/Blinds/*");

		//// Payouts mappings
		ormManager.RegisterTypeMap(typeof(TournamentDynamicPayout), new Regex(@"(^/TN/Payouts/([A-Za-z0-9]+)(/?))$"));

		//request limits
		SetupLimits();
	}

	void SetupLimits()
	{
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/RG/([A-Za-z0-9]+)/\*")                   , 1, TimeSpan.FromSeconds(15));			// 1 per 15 seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/RG/([A-Za-z0-9]+)/([A-Za-z0-9]+)/\*")    , 1, TimeSpan.FromSeconds(3));				// 1 per 3 seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/RG/([A-Za-z0-9]+)/([0-9]+)")             , 1, TimeSpan.FromSeconds(3));				// 1 per 3 seconds

		// Two full tournament-list queries are allowed per 15 s, so the startup and a first user
		// refresh can both go through.
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/\*")                      , 2, TimeSpan.FromSeconds(15));				// 2 per 15 seconds

		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/\*")       , 1, TimeSpan.FromSeconds(15));

		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([0-9]+)")                , 1, TimeSpan.FromSeconds(15));

		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Tables/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10 seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Tables/([0-9]+)/p/\*"), 1, TimeSpan.FromSeconds(5));	    // 1 per 5  seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Players/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10 seconds

		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Payouts/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10  seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Payouts/([A-Za-z0-9]+)/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10  seconds
		
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Rounds/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10  seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Rounds/([A-Za-z0-9]+)/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10  seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Tournaments/([A-Za-z0-9]+)/Rounds/([A-Za-z0-9]+)/Blinds/\*"), 1, TimeSpan.FromSeconds(10));			// 1 per 10  seconds

		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Payouts/\*")                          , 1, TimeSpan.FromSeconds(60));			// 1 per 60 seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Payouts/([A-Za-z0-9]+)/\*")           , 1, TimeSpan.FromSeconds(30));			// 1 per 30 seconds
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/TN/Payouts/([A-Za-z0-9]+)/([A-Za-z0-9]+)/\*"), 1, TimeSpan.FromSeconds(30));	// 1 per 30 seconds

		//cake
		m_RequestAccountant.DefineQueryLimit(new Regex(@"^/Cake/Extended/\*")                       , 1, TimeSpan.FromSeconds(30));			// 1 per 30 seconds

		//additional requests
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserTickets            , 1, TimeSpan.FromSeconds(4));			// 1 per 4 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetTournamentTokens       , 1, TimeSpan.FromSeconds(4));			// 1 per 4 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetLobbyStats             , 1, TimeSpan.FromSeconds(120));		// 1 per 120 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetConnectedTables        , 1, TimeSpan.FromSeconds(4));			// 1 per 4 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserCakePoints         , 1, TimeSpan.FromSeconds(30));			// 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserGoldChips          , 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserDrariRoLevel     , 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserGoldChipProgress   , 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserReferAFriendProgress, 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserIsRakeBack         , 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserCurrentLoyaltyLevel, 1, TimeSpan.FromSeconds(10));         // 1 per 10 seconds
		// The loyalty level of a specific level may be asked for once per second, much faster than
		// the current-level rule above.
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserSpecificLoyaltyLevel, 1, TimeSpan.FromSeconds(1));         // 1 per 1 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserLoyaltyLevelHistory, 1, TimeSpan.FromSeconds(30));         // 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserPendingBonusProgress, 1, TimeSpan.FromSeconds(30));        // 1 per 30 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserPendingBonusTotalAvailable, 1, TimeSpan.FromSeconds(30));  // 1 per 30 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserPendingBonusAvailableDetails, 1, TimeSpan.FromSeconds(30)); // 1 per 30 seconds
        m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserPendingBonusExpiredDetails, 1, TimeSpan.FromSeconds(30));   // 1 per 30 seconds
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetUserGCCollection       , 1, TimeSpan.FromSeconds(10));            // 1 per 10 seconds
		
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetAvatarID               , 1, TimeSpan.FromSeconds(5));             //1 per 5 seconds
		
		m_RequestAccountant.DefineLimit(LobbyRequestType.GetIPLocationCountry      , 1, TimeSpan.FromSeconds(30));			// 1 per 30 seconds

		m_RequestAccountant.DefineLimit(LobbyRequestType.GetServerTime             , 1, TimeSpan.FromSeconds(2));			// 1 per 2 seconds
	}

	/// <summary>
	/// Releases only the housekeeping and currency timers; the lobby session is disposed by
	/// Disconnect.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		SafeDispose(ref m_HouseKeepingTimer);
		SafeDispose(ref m_CurrencyTimer);
		base.Dispose(disposing);
	}

	#region Properties
	/// <summary>
	/// log channel used for lobby events
	/// </summary>
	public LogChannel LogChannel {get{return m_LobbyLog;}}

	/// <summary>
	/// Indicates whether the socket is connected
	/// and the server side session is established.
	/// </summary>
	public bool IsConnected
	{
		// All three must hold: the startup batch succeeded, a session exists and its socket is
		// connected. A socket that reconnects on its own therefore reads false until
		// DoCompleteNewConnection finishes again.
		get { return m_bConnectedAndReady && m_LobbySession != null && m_LobbySession.IsConnected; }
		private set
		{
			// The event is raised on every assignment, even when the value does not change; a new
			// connection sets false and then true, so listeners see two events.
			m_bConnectedAndReady = value;
			EventHelper.RaiseAsync(IsConnectedChanged, this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Indicates whether the session is logged in, 
	/// or if partial state information has been sent
	/// back to the user.
	/// </summary>
	public bool IsLoggedIn { get { return m_LobbySession != null && IsConnected && !m_LobbySession.IsAnonymous; } }

	public HostAndPort HostInfo
	{
		// These getters return empty values while no session exists, e.g. before the first Connect
		// or after Disconnect.
		get { return m_LobbySession == null ? default(HostAndPort) : m_LobbySession.HostInfo; }
	}

	public SessionStateInfo SessionState
	{
		get { return m_LobbySession == null ? SessionStateInfo.Empty : m_LobbySession.State; }
	}

	public SessionID SessionID
	{
		get { return m_LobbySession == null ? TORRILOR.Net.SessionID.Empty : m_LobbySession.ID; }
	}

	public User User { get { return m_User; } }

	public RewardsReader Rewards { get { return m_Rewards; } }

	public LobbyStats Statistics { get { return m_Stats; } }

	public LobbyDebugStats DebugStats { get { return m_DebugStats; } }

	public GameClock GameClock { get { return m_Clock; } }

	public SiteIdentification Site { get { return m_SiteIdent; } }

	public BindableDictionary<string, BaseNotificationItem> Notifications { get { return m_Notifications; } }

	public BindableList<TournamentDynamicPayout> DynamicPayouts { get { return m_DynamicPayouts; } }

   	public GoldExchange GoldExchange { get { return m_GoldExchange; } }

	public GameOptionsProfile Options { get { return m_Options; } }

	#endregion

	#region ILobby Members

	/// <summary>
	/// Add a listener to get notified of up-link updates 
	/// (table or zone changes), without having to 
	/// directly request a refresh.
	/// </summary>
	public void AddUpdateListener(IGameUpdateListener listener)
	{
		// The lock keeps an add from racing with code that copies or walks the listener lists.
		using (m_Lock.SafeEnter())
			m_UpdateListeners.Add(listener);
	}

	/// <summary>
	/// Add a listener to get notified of down-link updates 
	/// (connection and disconnect events)
	/// </summary>
	public void AddConnectionListener(ILobbyConnectionListener listener)
	{
		using (m_Lock.SafeEnter())
			m_ConnectionListeners.Add(listener);
	}

	/// <summary>
	/// Remove connection listener
	/// </summary>
	public void RemoveConnectionListener(ILobbyConnectionListener listener)
	{
		using (m_Lock.SafeEnter())
			m_ConnectionListeners.Remove(listener);
	}

	/// <summary>
	/// XCC connect sequence
	/// </summary>
	public LobbyRequestHandle Connect(string host, int port, SiteIdentification ident)
	{
		// Wraps one host and port in a one-element list for the list overload.
		return Connect(new HostAndPort[] { new HostAndPort(host, port) }, ident);
	}

	/// <summary>
	/// Returns at once with a handle; the socket connect runs on a TaskManager task
	/// (DoAsyncConnect) and the handle is completed or failed later by DoCompleteNewConnection,
	/// DoPostSocketConnect or the retry loop.
	/// </summary>
	public LobbyRequestHandle Connect(HostAndPort[] hostList, SiteIdentification ident)
	{
		using (m_Lock.SafeEnter())
		{
			// connecting state
			if (m_LobbySession != null && m_LobbySession.IsConnected)
				throw new LobbyConnectionException("Already connected, or connection is progress. Disconnect first");

			if (m_CurConnectRequest != null)
				throw new LobbyConnectionException("Connection already in progress");

			// The site identity stored here is used by the notification maps below, the startup
			// SetSiteSkinID request and later site-scoped queries.
			m_SiteIdent = ident;

			ORMManager ormManager = ServiceLocator.Get<ORMManager>();
			// Probes with a sample path to see whether this site's notification maps exist; they
			// are registered once per site id, so reconnecting to the same site adds nothing.
			if (ormManager.FindRegisteredType(String.Format(@"/{0}/Notifications/A", m_SiteIdent.SiteID)) == null)
			{
				ormManager.RegisterTypeMap (typeof(NotificationItem), new Regex(String.Format(@"^/{0}/Notifications/([A-Za-z0-9]+)", m_SiteIdent.SiteID)));
				ormManager.RegisterTypeMap (typeof(NotificationItem), new Regex(String.Format(@"^/{0}/Notifications/([A-Za-z0-9]+)/\*", m_SiteIdent.SiteID)));
				ormManager.RegisterTypeMap (typeof(NotificationItem), new Regex(String.Format(@"^/{0}/Users/([A-Za-z0-9]+)/([A-Za-z0-9]+)", m_SiteIdent.SiteID)));
				ormManager.RegisterTypeMap (typeof(NotificationItem), new Regex(String.Format(@"^/{0}/Users/([A-Za-z0-9]+)/([A-Za-z0-9]+)/\*", m_SiteIdent.SiteID)));
				ormManager.RegisterTypeMap (typeof(TORRILOR.Model.BannerItem), new Regex(String.Format(@"^/Campaigns/([A-Za-z0-9]+)/([A-Za-z0-9]+)/Banner")));
				ormManager.RegisterTypeMap (typeof(TORRILOR.Model.NewsItem), new Regex(String.Format(@"^/Campaigns/([A-Za-z0-9]+)/([A-Za-z0-9]+)/News")));
			}
			
			// Created before the task is queued, so a second Connect made meanwhile already sees a
			// connect in progress and throws.
			m_CurConnectRequest = new LobbyConnectRequest(hostList, m_SiteIdent.SkinID, m_SiteIdent.SiteID);

			TaskManager taskManager = ServiceLocator.Get<TaskManager>();
			DebugUtil.AssertNotNull(taskManager);
			// The host list travels to DoAsyncConnect as the task state.
			taskManager.CreateTask(this, "Lobby Connect", new TaskCallback(DoAsyncConnect), hostList);

			return m_CurConnectRequest;
		}
	}

	/// <summary>
	/// Gets the session from the SessionManager with this controller as owner; the label identifies
	/// the caller.
	/// </summary>
	Session CreateSession()
	{
		return ServiceLocator.Get<SessionManager>().FindFirst(this, true, "DefaultLobbyController.CreateSession");
	}

	/// <summary>
	/// Runs on a task and holds m_Lock for the whole retry loop, sleeps included, so other locked
	/// calls wait until it ends. An AuthenticationException stops at once and flags the request as
	/// an SSL certificate validation failure; other exceptions are retried, and the sixth failure
	/// (Tries 6 &gt; MAX_RETRIES 5) fails the request.
	/// </summary>
	void DoAsyncConnect(Task task, object state)
	{
		using (m_Lock.SafeEnter())
		{
			HostAndPort[] list = (HostAndPort[])state;
			DebugUtil.AssertNotNull(list);

			LogChannel.Info("Lobby Connecting... list=" + StringUtil.PrintArray(list), null);

			// The session is created and its events wired only once; later reconnects reuse it
			// until Disconnect disposes it and sets the field to null.
			if (m_LobbySession == null)
			{
				m_LobbySession = CreateSession();
				m_LobbySession.Name = "Lobby Session";
				m_LobbySession.OnConnected += OnNewConnection;
				m_LobbySession.OnDisconnect += OnEndConnection;
				m_LobbySession.OnReceive += OnReceive;
				m_LobbySession.OnSend += OnSend;
				m_LobbySession.OnStateChanged += OnSessionStateChanged;
			}

			const int MAX_RETRIES = 5;
			int Tries = 0;
			// Carried by reference into SteppedRandomSleep so each wait between attempts builds on
			// the previous one, within 300 to 2500 ms.
			float PreviousRandom = 0.75f;

			// Stops when the task or the connect request is cancelled, or when the request has
			// been cleared by another path.
			while (!task.IsCanceled && m_CurConnectRequest != null && !m_CurConnectRequest.IsCanceled)
			{
				try
				{
					m_LobbySession.Connect(list, true);
					// On success m_CurConnectRequest is left set; DoCompleteNewConnection
					// completes and clears it once the startup batch has run.
					return;
				}
				catch (AuthenticationException exc)
				{
					LogChannel.Warning("Lobby Connect FAILED! " + exc.Message, null);
					// Cleared before failing the handle so that a caller reacting to the error can
					// call Connect again.
					var req               = m_CurConnectRequest;
					m_CurConnectRequest   = null;
					req.IsSslCertificateValidationError = true;
					req.HandleError(LobbyErrorCode.Exception, exc.Message);
					ExceptionUtil.Swallow(exc);
					return;
				}
				catch (Exception exc)
				{
					LogChannel.Warning("Lobby Connect FAILED! " + exc.Message, null);
					++ Tries;
					if (Tries > MAX_RETRIES)
					{
						var req               = m_CurConnectRequest;
						m_CurConnectRequest   = null;
						req.HandleError(LobbyErrorCode.Exception, exc.Message);
						ExceptionUtil.Swallow(exc);
						return;
					}
				}
				// sleep and try again
				ThreadUtil.SteppedRandomSleep(300, 2500, ref PreviousRandom);
			}

			// Reached only by cancellation; clearing the request lets a new Connect start.
			m_CurConnectRequest = null;
		}
	}

	/// <summary>
	/// Events from a session other than the current lobby session are ignored.
	/// </summary>
	void OnNewConnection(object source, Session session)
	{
		if (m_LobbySession != session)
			return;

		// Sends the origin IP first so it goes out ahead of the startup requests.
		Send_OriginIP();
		LogChannel.Info("Socket connected...", null);
		// Marks the lobby not ready until the startup batch finishes; the rest runs on a work item
		// so the waits in DoPostSocketConnect do not run inside the session's connect event.
		IsConnected = false;
		ServiceLocator.Get<TaskManager>().QueueWorkItem(DoCompleteNewConnection, null);
	}

	/// <summary>
	/// Finishes a connection: runs the startup batch, completes the connect handle, tells listeners
	/// on the UI thread, restarts the housekeeping timer and subscribes to gold-exchange nodes. The
	/// finally clears m_CurConnectRequest in every outcome, so a later Connect is allowed.
	/// </summary>
	void DoCompleteNewConnection(object state)
	{
		try
		{
			// A host that StringUtil.MatchText matches with "stub" skips the startup batch and is
			// marked ready at once.
			if (StringUtil.MatchText(m_LobbySession.HostInfo.Host,"stub"))
			{
				IsConnected = true;
			}
			else
			{
				IsConnected = DoPostSocketConnect();
				if (!m_bConnectedAndReady)
				{
					// DoPostSocketConnect may already have failed the handle in its catch; the
					// IsError check keeps it from being failed twice.
					if (m_CurConnectRequest != null && !m_CurConnectRequest.IsError)
						m_CurConnectRequest.HandleError(LobbyErrorCode.Exception, "Lobby startup requests failed");
					return;
				}
			}
			if (m_CurConnectRequest != null)
				m_CurConnectRequest.HandleCompletion();

			LogChannel.Info("Lobby Connected and Ready", null);
			EventHelper.RaiseAsync(new UIAction(delegate()
			{
				foreach (ILobbyConnectionListener listener in m_ConnectionListeners)
					listener.OnConnect(true, m_LobbySession, m_LobbySession.HostInfo);
			}));

			SafeDispose(ref m_HouseKeepingTimer);
			// A 10 s tick with Ignore reentrancy, so a slow tick is not overlapped by the next
			// one; it is recreated on every successful connection.
			m_HouseKeepingTimer = new GenericSafeTimer("Lobby House Cleaning", OnDoHouseKeepingTick, TimeSpan.FromSeconds(10));
			m_HouseKeepingTimer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;
			m_HouseKeepingTimer.EnableLogging = false;

			// Marked global so CancelAllSubscriptions leaves it in place; it is added again on
			// each successful connection.
			AddSubscription("/TN/Tournaments/*/GX/", true);
		}
		finally
		{
			m_CurConnectRequest                   = null;
		}
	}

	/// <summary>
	/// The SiteInformation created here is kept so that RefreshNotifications can refresh it and its
	/// campaign content too.
	/// </summary>
	public void RefreshSiteNotifications() {
	m_SiteInformation = new SiteInformation( this, Site.SiteID );
		Refresh( m_SiteInformation );
	}

	/// <summary>
	/// Sends the startup batch and blocks until every reply arrives. Failure of the first four
	/// (site and skin id, server time, lobby stats, IP country) clears the session id and closes
	/// the connection; failures of the currency and feature requests are tolerated. Returns true
	/// only when all replies arrived and none of the required ones failed.
	/// </summary>
	bool DoPostSocketConnect()
	{
		if (m_bPerformingPostSocketConnection)
			return false;
		m_bPerformingPostSocketConnection = true;

		// Five fixed requests, plus the feature-code request on the first connection only.
		int cHandleCount = 5;
		if (m_bFirstConnection)
			cHandleCount += 1;

		var waitHandles            = new WaitHandle[cHandleCount];
		var handles                = new LobbyRequestHandle[cHandleCount];
		var callback               = new LobbyRequestCallback(OnHandleResponse);
		var ignoreErrorsfor        = new bool[cHandleCount];

		try
		{
			// Maps and limits must exist before any reply is parsed.
			SetupORMMappings();

			// Startup requests pass false to skip the rate limits; the third argument is the
			// stored catalog id, an empty string when none was saved or reading it failed.
			handles[0]            = SendRequest(LobbyRequestType.SetSiteSkinID, callback, false, m_SiteIdent.SiteID, m_SiteIdent.SkinID, LoadCatalogIDFromLocalStorage());
			waitHandles[0]        = handles[0].Completed;
			ignoreErrorsfor[0]    = false;

			// Query Server Time
			handles[1]            = SendRequest(LobbyRequestType.GetServerTime, callback, false);
			waitHandles[1]        = handles[1].Completed;
			ignoreErrorsfor[1]    = false;

			// Query Lobby Stats
			handles[2]            = SendRequest(LobbyRequestType.GetLobbyStats, callback, false);
			waitHandles[2]        = handles[2].Completed;
			ignoreErrorsfor[2]    = false;

			// Query Country Based IP
			handles[3]            = SendRequest(LobbyRequestType.GetIPLocationCountry, callback, false);
			waitHandles[3]        = handles[3].Completed;
			ignoreErrorsfor[3]    = false;

			// Query Currency Conversion Info
			SafeDispose(ref m_CurrencyTimer);
			var csvc              = ServiceLocator.Get<CurrencyConversionService>();
			csvc.Clear();

			var currencyStr       = TORRILOR.Skinning.Skin.Current.GetValue<string>("BaseCurrency", string.Empty);
			// The skin's "BaseCurrency" value is parsed as a CurrencyCode; a missing or unknown
			// value falls back to the service's FallbackCurrency.
			csvc.BaseCurrency     = ConvertUtil.ToEnum<CurrencyCode>(currencyStr, csvc.FallbackCurrency);

			handles[4]            = SendRequest(LobbyRequestType.GetSupportedCurrencies, new LobbyRequestCallback(OnHandleResponse), false, m_SiteIdent.SiteID, "");
			waitHandles[4]        = handles[4].Completed;
			ignoreErrorsfor[4]    = true;

			if (m_bFirstConnection)
			{
				// Query Feature Codes
				handles[5]        = SendRequest(LobbyRequestType.GetSupportedFeaturesForSite, new LobbyRequestCallback(OnHandleResponse), m_SiteIdent.SiteID);
				waitHandles[5]    = handles[5].Completed;
				ignoreErrorsfor[5]= true;
				// Cleared as soon as the request is sent, so a reconnect never asks for the full
				// feature list again; later checks go through IsFeatureSupportedForSite.
				m_bFirstConnection = false;
			}

			int timeout = 0;
			// WaitAll must see every handle completed; each timeout only logs until the fourth,
			// when the connection is closed.
			while (!SyncUtil.WaitAll(waitHandles, LOBBY_CONNECT_TIMEOUT_MS, false))
			{
				timeout++;
				LogChannel.Warning("Timeout waiting for response from lobby..", null);
				if (timeout > 3)
				{
					DebugUtil.AssertNotNull(m_LobbySession);
					if(m_LobbySession != null)
						m_LobbySession.CloseConnection("DoPostSocketConnect: too many attempts");
					return false;
				}
			}

			// A reply counts as an error here only when its slot is not marked to be ignored.
			for (int i = 0; i< handles.Length ; ++i)
			{
				if (handles[i].IsError && !ignoreErrorsfor[i])
				{
					ServiceLocator.Get<SessionManager>().ClearSessionID(m_LobbySession);
					DebugUtil.AssertNotNull(m_LobbySession);
					if(m_LobbySession != null)
						m_LobbySession.CloseConnection("DoPostSocketConnect: error response");
					return false;
				}
			}

			return true;
		}
		catch (Exception exc)
		{
			LogChannel.Error(exc, "Connection error", null);
			if (m_CurConnectRequest != null)
				m_CurConnectRequest.HandleError(LobbyErrorCode.Exception, exc.Message);
			ExceptionUtil.Swallow(exc);
			return false;
		}
		finally
		{
			// The guard is released and every wait handle is closed whatever the outcome.
			m_bPerformingPostSocketConnection = false;

			for (int i = 0; i < waitHandles.Length; i++)
			{
				waitHandles[i].Close();
				waitHandles[i] = null;
			}
		}
	}

	/// <summary>
	/// Runs when the current session's socket ends: under the lock it marks the lobby not ready,
	/// drops all sequence numbers so the next queries are full, cancels pending requests, removes
	/// the subscriptions the predicate selects (the global ones) and forgets registration records;
	/// listeners are told afterwards, each on the UI thread, from a copy taken under the lock.
	/// </summary>
	void OnEndConnection(object source, Session session)
	{
		if (m_LobbySession != session)
			return;

		LogChannel.Info("Connection End...", null);
		List<ILobbyConnectionListener> list = null;
		using (m_Lock.SafeEnter())
		{
			IsConnected = false;
			m_SeqNoTable.Clear();
			m_RequestAccountant.CancelPendingRequests();
			m_RequestAccountant.RemoveSubscriptions(delegate(LobbySubscription sub)
			{
				return sub.IsGlobal;
			});
			m_RegisteredGames.Clear();
			list = new List<ILobbyConnectionListener>(m_ConnectionListeners);
		}

		if (list != null)
		{
			foreach (ILobbyConnectionListener listener in list)
			{
				EventHelper.RaiseAsync(new UIAction(delegate()
				{
					listener.OnDisconnected(m_LobbySession);
				}));
			}
		}
	}

	/// <summary>
	/// Sends a ProxyConnected message with the origin IP from the application's update information;
	/// nothing is sent when that value is empty. It runs on each new connection and before each
	/// login.
	/// </summary>
	public void Send_OriginIP()
	{
		if (string.IsNullOrEmpty(TORRILORApplication.Current.UpdateInformation.OriginIP))
			return;
		DebugUtil.AssertNotNull(m_LobbySession);
		var msg = m_LobbySession.CreateMsg(PokerMsg.ProxyConnected);
		msg.AddParam(TORRILORApplication.Current.UpdateInformation.OriginIP);
		m_LobbySession.Send(msg);
	}

	/// <summary>
	/// Forwards every session state change to each connection listener on the UI thread.
	/// </summary>
	private void OnSessionStateChanged(object source, Session session)
	{
		foreach (ILobbyConnectionListener listener in m_ConnectionListeners)
		{
			EventHelper.RaiseAsync(new UIAction(delegate()
			{
				listener.OnSessionStateChanged(session, session.State);
			}));
		}
	}

	/// <summary>
	/// Disconnect
	/// </summary>
	public void Disconnect()
	{
		if (m_LobbySession != null)
		{
			LogChannel.Info("Called Disconnect...", null);

			if (this.IsConnected)
			{
				m_LobbySession.Send(m_LobbySession.CreateMsg(PokerMsg.LobbyDisconnect));
			}
			ThreadUtil.NormalSleep(500);
			m_LobbySession.Dispose();
			m_LobbySession = null;
		}
	}

	/// <summary>
	/// Throws if the lobby is not ready or a LoginUser request is still pending. The user id and
	/// password are kept for the response handler, which copies them into the User when the server
	/// accepts the login.
	/// </summary>
	public LobbyRequestHandle Login(string user, string pass)
	{
        VerifyLobbyIsReady();
		Send_OriginIP();
		VerifySinglePendingRequest(LobbyRequestType.LoginUser);
		m_PendingLoginUserID       = user;
		m_PendingLoginUserPassword = pass;

		var localizationManager = ServiceLocator.Get<TORRILOR.Localization.LocalizationManager>();
		// Parameter order: user, password, machine id, local IP, machine signature, upper-case
		// two-letter language code, assembly version, virtual machine id.
		return SendRequest(LobbyRequestType.LoginUser, OnHandleResponse
			, user
			, pass
			, SecurityUtil.GetMachineID()
			, NetUtil.GetLocalIPString()
			, SecurityUtil.GetMachineSignature()
			, localizationManager.TwoLetterLanguageCode.ToUpper()
			, ASSEMBLY_VERSION
			, SecurityUtil.VirtualMachineId);
	}

	/// <summary>
	/// Does something only for a non-anonymous session: clears its session id, disconnects if
	/// ready, resets the user's login fields, raises LoggedInChanged and then reconnects
	/// anonymously with the current skin's site and skin ids. It runs when the server reports an
	/// expired or invalid session and at the end of a server-ordered logout.
	/// </summary>
	private void Logout()
	{
		if (m_LobbySession != null && !m_LobbySession.IsAnonymous)
		{
			ServiceLocator.Get<SessionManager>().ClearSessionID(m_LobbySession);
			if (IsConnected)
				Disconnect();
			m_User.NickName = String.Empty;
			m_User.LoginID = String.Empty;
			m_User.IsLoggedIn = false;
			EventHelper.RaiseAsync(LoggedInChanged, this, EventArgs.Empty);

			// reconnect as anonymous user
			SiteIdentification ident = new SiteIdentification(Skin.Current.SiteID, Skin.Current.SkinID);
			Connect(TORRILORApplication.Current.LobbyHostList, ident);
		}
	}

	/// <summary>
	/// The OnHandleResponse switch discards the CreateBasicUser reply, so callers read success or
	/// failure from the returned handle. One pending CreateBasicUser at a time.
	/// </summary>
	public LobbyRequestHandle CreateBasicAccount(
		LoginCredential userPass, string nickname, string bonusCode, string referEmail,
		DateTime birthDate, bool subscribeToNews, int classicAvatarId)
	{
		VerifyLobbyIsReady();
		VerifySinglePendingRequest(LobbyRequestType.CreateBasicUser);
		// Invariant culture and a fixed pattern, e.g. the 7th of March is sent as "07/03/…" with
		// day before month.
		var formattedDate = birthDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		LogChannel.Info(String.Format("Create Basic Account Date: {0}", formattedDate));

		return SendRequest(LobbyRequestType.CreateBasicUser, OnHandleResponse
			, userPass.Username
			, userPass.Password
			, nickname
			, bonusCode
			, referEmail
			, formattedDate
			, subscribeToNews ? "1" : "0"
			, SecurityUtil.GetMachineID()
			, classicAvatarId.ToString()
		);
	}

	/// <summary>
	/// The email is sent before the nickname, the reverse of the parameter order of this method.
	/// </summary>
	public LobbyRequestHandle ForgotPassword(string nickname, string email)
	{
		VerifyLobbyIsReady();
		VerifySinglePendingRequest(LobbyRequestType.ForgotPassword);

		return SendRequest(LobbyRequestType.ForgotPassword, OnHandleResponse
			, email
			, nickname
			);
	}

	/// <param name="zoneHdr">an optional table zone</param>
	public LobbyRequestHandle JoinGame(GameHeader gameHdr, ZoneHeader zoneHdr)
	{
		// The answer is handled once the request's zone is set (see OnReceive).
		using (m_Lock.SafeEnter())
		{
			return SendJoinGame(gameHdr, zoneHdr);
		}
	}

	/// <summary>
	/// Must be called under m_Lock (JoinGame takes it). Ring games send the table id, machine id
	/// and "True" when the zone is a wait list, otherwise "False"; tournaments need login and a
	/// TournamentTableHeader and send the tournament and table ids, or return the null handle when
	/// no table was given.
	/// </summary>
	LobbyRequestHandle SendJoinGame(GameHeader gameHdr, ZoneHeader zoneHdr)
	{
		VerifyLobbyIsReady();

		LobbyRequest request = null;
		if (gameHdr is RingGameHeader)
		{
			var hdr = (RingGameHeader)gameHdr;
			if (zoneHdr is WaitListZoneHeader)
				request = (LobbyRequest)SendRequest(LobbyRequestType.JoinRingTable, OnHandleResponse
					, hdr.TableID.ToString()
				, SecurityUtil.GetMachineID()
					, Boolean.TrueString);
			else
				request = (LobbyRequest)SendRequest(LobbyRequestType.JoinRingTable, OnHandleResponse
					, hdr.TableID.ToString()
				, SecurityUtil.GetMachineID()
					, Boolean.FalseString);
		}
		else if (gameHdr is TournamentHeader)
		{
			VerifyLoggedIn();

			var hdr   = gameHdr as TournamentHeader;
			var table = zoneHdr as TournamentTableHeader;
			DebugUtil.AssertNotNull(table);
			if(table != null)
				request = (LobbyRequest)SendRequest(LobbyRequestType.JoinTournamentTable, OnHandleResponse
					, hdr.TournamentID.ToString()
					, table.TableID);
			else
				return m_NullRequestHandle;
		}
		else
		{
			DebugUtil.Assert(false, "unexpected header types");
		}
		// The zone travels with the request; the join response handler looks up the session for
		// this zone and gives it the session id the server returned.
		request.Tag2 = zoneHdr;
		return request;
	}

	/// <summary>
	/// True only when a record exists and holds a valid registered session id; a registration still
	/// waiting for its reply returns false.
	/// </summary>
	public bool IsRegistered(GameHeader gameHdr)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		using (m_Lock.SafeEnter())
		{
			RegistrationRecord record;
			if (m_RegisteredGames.TryGetValue(gameHdr, out record))
			{
				var sessionId = record.RegisteredSessionID;
				return sessionId.IsValid;
			}
		}

		return false;
	}

    /// <summary>
    /// Copies the keys and keeps those IsRegistered accepts; the index moves on only when an item
    /// is kept, since RemoveAt shifts the rest down.
    /// </summary>
    public List<GameHeader> GetRegisteredGames()
    {
        VerifyLoggedIn();

        using (m_Lock.SafeEnter())
        {
            var regGames = new List<GameHeader>(m_RegisteredGames.Keys);
			for (int i = 0; i < regGames.Count;)
			{
				if (!IsRegistered(regGames[i]))
					regGames.RemoveAt(i);
				else
					++i;
			}
			return regGames;
        }
    }

	/// <summary>
	/// Indicates whether a tournament has been registered
	/// and whether the lobby is awaiting a response 
	/// from the server
	/// </summary>
	public bool IsRegisterPending(GameHeader gameHdr)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		using (m_Lock.SafeEnter())
		{
			// will only return true if a registration game is in progress.
			return m_RegisteredGames.ContainsKey(gameHdr);
		}
	}


	/// <summary>
	/// Only tournaments are handled; other headers get the null handle. While a register request
	/// for the same header is pending its handle is returned again, so repeated clicks send one
	/// request. The record is created on the first call and the request is sent and tagged under
	/// the lock, so the response handler, which also takes m_Lock, always finds both.
	/// </summary>
	public LobbyRequestHandle RegisterForGame(GameHeader gameHdr, string pass, bool ticket)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		DebugUtil.AssertNotNull(gameHdr);
		var hdr = gameHdr as TournamentHeader;
		DebugUtil.AssertNotNull(hdr);
		if(hdr == null)
			return m_NullRequestHandle;	// nothing for ringgames yet

		StringUtil.ForceNotNull(ref pass);
		LobbyRequest   request = null;
		RegistrationRecord record = null;
		using (m_Lock.SafeEnter())
		{
			if (m_RegisteredGames.TryGetValue(gameHdr, out record))
			{
				if (record.PendingRequest != null)
				{
					// Already registering/registered..
					return record.PendingRequest;
				}
			}
			else
			{
				record = new RegistrationRecord(gameHdr);
				m_RegisteredGames.Add(gameHdr, record);
			}

			// Builds the buy-in string the server expects for the entry type, e.g. CASH with a
			// buy-in of 10.5 gives "CASH,10.5,0", FREEROLL gives "FREEROLL".
			string entryType = string.Empty;
			switch (hdr.Entry.EntryType)
			{
			case EntryType.TICKETCASH:
				entryType = ticket ? "TICKET" : "CASH" + "," + hdr.Entry.EntryBuyIn.ToString(CultureInfo.InvariantCulture) + ",0";
				break;
			
			case EntryType.CASH:
				entryType = "CASH" + "," + hdr.Entry.EntryBuyIn.ToString(CultureInfo.InvariantCulture) + ",0";
				break;
			
			case EntryType.FREEROLL:
				entryType = "FREEROLL";
				break;
			
			case EntryType.CAKESLICES:
				entryType = "CAKESLICES" + "," + hdr.Entry.EntryGoldChips.ToString(CultureInfo.InvariantCulture);
				break;
			
			case EntryType.GOLDCARDS:
				// A gold-card choice made by the user is sent as it stands; otherwise the count is
				// formatted, e.g. 3 cards gives "GOLDCARDS,3".
				if (!string.IsNullOrEmpty(hdr.Entry.UserChosenGoldCardsForEntry))
				    //In case of optional gold cards is used
				    entryType = hdr.Entry.UserChosenGoldCardsForEntry;
				else entryType = string.Format(CultureInfo.InvariantCulture, "GOLDCARDS,{0}", hdr.Entry.EntryGoldCards);
				break;
			
			case EntryType.TICKET:
				entryType = "TICKET";
				break;

			default:
				DebugUtil.Assert(false, "unhandled tourny buyin type");
				break;
			}

			// The pending request is stored in the record and tagged with the header, which the
			// success and error handlers use to find the record again.
			record.PendingRequest = request = (LobbyRequest)SendRequest(LobbyRequestType.RegisterTournamentUser, OnHandleResponse
				, hdr.TournamentID.ToString()
				, entryType
				, pass
				, SecurityUtil.GetMachineID());

			request.Tag2 = hdr;
		}
		return request;
	}

	/// <summary>
	/// Unregisters a tournament only while its game is open in the GameManager. The session id
	/// comes from the registration zone's session when it has a valid id; otherwise a ticket
	/// refresh is sent and the id is read from the user's current active-game record for the
	/// tournament. With no id found, nothing is sent and the null handle is returned.
	/// </summary>
	public LobbyRequestHandle UnRegister(GameHeader descriptor)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		DebugUtil.AssertNotNull(descriptor);
		DebugUtil.AssertType<TournamentHeader>(descriptor);

		var sessionManger = ServiceLocator.Get<SessionManager>();
		DebugUtil.AssertNotNull(sessionManger);

		var hdr = descriptor as TournamentHeader;
		if (hdr != null)
		{
			// Need to fall back on session ID from active games if current view isn't open
			string sessionId = string.Empty;

			if (ServiceLocator.Get<GameManager>().Find(hdr) == null)
			{
				// The game has already been closed. Abort unregister and
				// do not tell the server to proceed. Mass exodus occurs 
				// as XCC clients disconnect.
				LogWarning("Could not find requested game for tournament unregister " + hdr.TournamentID);
				return m_NullRequestHandle;
			}
 
			// Looks up an existing session for the registration zone; this lookup does not pass
			// the extra flags that the response handlers pass.
			Session session = sessionManger.FindFirst(hdr.RegistrationZone, "DefaultLobbyController.UnRegister");

			if (session == null || !session.ID.IsValid)
			{
				RefreshGameTickets();
				GameActiveRecord record = User.FindActiveGame("TournamentID", hdr.TournamentID.ToString());
				if(record != null)
					sessionId = record.GetValue("TableSessionID", string.Empty);
			}
			else
			{
				sessionId = session.ID.ToString();
			}

			if (string.IsNullOrEmpty(sessionId))
			{
				LogWarning("Could not find requested game for tournament unregister " + hdr.TournamentID);
				return m_NullRequestHandle;
			}

			using (m_Lock.SafeEnter())
			{
				// Sent and tagged under the lock so the response handler sees the header in Tag2.
				var r = (LobbyRequest)SendRequest(LobbyRequestType.UnregisterTournamentUser, OnHandleResponse
					, hdr.TournamentID.ToString()
					, sessionId);
				r.Tag2 = hdr;
				return r;
			}
		}
		return m_NullRequestHandle;
	}

	/// <summary>
	/// Refreshes all the sub game types that are enabled in the game type filter.
	/// Since we don't know what views are currently visible, we must get all data so that we're
	/// up to date whenever one of these games is visible.
	/// </summary>
	public void RefreshAllGameTypes(GameTypeFilter filter)
	{
		DebugUtil.AssertNotNull(filter);
		VerifyLobbyIsReady();

		// Start at 1 to skip the "all game types" entry.
		for (int i = 1; i < filter.ChildrenCount; ++i)
		{
			string path, where;
			filter.GetLobbyQueryAt(i, out path, out where);
			if (!string.IsNullOrEmpty(path))
				SendQuery(path, where, ENABLE_LOBBY_DELTAS);
		}
	}

	/// <summary>
	/// Sends the filter's single query; a filter that yields no path returns null rather than the
	/// null request handle.
	/// </summary>
	public LobbyRequestHandle RefreshGames(IGameFilter filter)
	{
		DebugUtil.AssertNotNull(filter);
		VerifyLobbyIsReady();

		string path;
		string where;
		filter.GetLobbyQuery(out path, out where);
		if (string.IsNullOrEmpty(path))
			return null;
		return SendQuery(path, where, ENABLE_LOBBY_DELTAS);
	}


	public LobbyRequestHandle RefreshZone(ZoneHeader zoneHeader, string dataContext, bool subscribeForChanges)
	{
		return RefreshZone(zoneHeader, dataContext, true, subscribeForChanges);
	}

	LobbyRequestHandle RefreshZone(ZoneHeader zoneHeader, string dataContext, bool checkLimits, bool subscribeForChanges)
	{
		VerifyLobbyIsReady();
		DebugUtil.AssertNotNull(zoneHeader);

		var ormManager                     = ServiceLocator.Get<ORMManager>();
		LobbyRequestHandle result          = null;
		var zoneId                         = ormManager.GetQuerySafeObjectId(zoneHeader);
		var path                           = string.Empty;

		if (string.IsNullOrEmpty(dataContext))
		{
			path                   = StringUtil.ForceEndWith(zoneId, "/*");
			result                 = SendQuery(path, string.Empty, ENABLE_LOBBY_DELTAS, checkLimits);
		}
		else
		{
			path                   = ormManager.FindTypeDataContext(zoneHeader.GetType(), dataContext);
			
			if (!string.IsNullOrEmpty(path))
			{
				path               = StringUtil.Combine(zoneId, "/", path);
				result             = SendQuery(path, string.Empty, ENABLE_LOBBY_DELTAS);
			}
			else
			{
				return m_NullRequestHandle; // no delta zone sub will be used						
			}
		}

		// subscription
		if (subscribeForChanges)
		{
			if (m_Subscription != null)
				m_Subscription = null;
			m_Subscription = AddSubscription(path);
		}
		return result;
	}


	/// <summary>
	/// For a logged-in user also queries the user's own notification path under the site, and
	/// refreshes the site information once RefreshSiteNotifications has created it. Only the
	/// site-wide notification query's handle is returned; these paths match the notification maps
	/// registered in Connect.
	/// </summary>
	public LobbyRequestHandle RefreshNotifications()
	{
		VerifyLobbyIsReady();
		if (IsLoggedIn)
			SendQuery("/" + m_SiteIdent.SiteID + "/Users/" + User.UserGuid + "/*", string.Empty, ENABLE_LOBBY_DELTAS);
		if( m_SiteInformation != null ) {
			Refresh( m_SiteInformation );
			m_SiteInformation.RefreshCampaignContent();
		}
		return SendQuery("/" + m_SiteIdent.SiteID + "/Notifications/*", string.Empty, ENABLE_LOBBY_DELTAS);
	}

	public LobbyRequestHandle RefreshDynamicPayouts()
	{
		VerifyLobbyIsReady();
		return SendQuery("/TN/Payouts/*", string.Empty, ENABLE_LOBBY_DELTAS);
	}

	public LobbyRequestHandle RefreshDynamicPayouts(int dynamicPayoutID)
	{
		VerifyLobbyIsReady();
		return SendQuery(string.Format("/TN/Payouts/{0}/*", dynamicPayoutID), string.Empty, ENABLE_LOBBY_DELTAS);
	}

	/// <summary>
	/// refresh an entire object including all components including
	/// sub lists and left/right outer join data types
	/// </summary>
	public LobbyRequestHandle Refresh(IORMEnabled obj)
	{
		DebugUtil.AssertNotNull(obj);
		if(!IsConnected) return m_NullRequestHandle;
		VerifyLobbyIsReady();

		var ormManager = TORRILORApplication.Current.GetService<ORMManager>();
		var path       = ormManager.GetQuerySafeObjectId(obj);
		LobbyRequestHandle result = null;

		var queriesToSend = new List<string>();
		queriesToSend.Add(path);

		var types = ormManager.GetAllTypeDataContexts(obj.GetType());
		foreach (var dataContext in types)
		{
			queriesToSend.Add(StringUtil.Combine(path, "/", dataContext));
		}

		foreach (var query in queriesToSend)
		{
			result = SendQuery(StringUtil.ForceEndWith(query, "/*"), string.Empty, ENABLE_LOBBY_DELTAS);			
		}		

		return result;
	}

	public LobbyRequestHandle RefreshBankrollProtectionStatus()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserBankrollProtectionStatus, OnHandleResponse);
	}

	/// <summary>
	/// Returns the null handle when not ready instead of throwing, so it can be called from timers;
	/// the same holds for RefreshSupportedCurrencies and RefreshServerTime.
	/// </summary>
	public LobbyRequestHandle RefreshStatistics()
	{
		if(!IsConnected) return m_NullRequestHandle;
		return SendRequest(LobbyRequestType.GetLobbyStats, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshSupportedCurrencies()
	{
		if(!IsConnected) return m_NullRequestHandle;
		// The currency timer calls this every 60 minutes after a good reply, or every minute after
		// a failed one.
		return SendRequest(LobbyRequestType.GetSupportedCurrencies, OnHandleResponse, m_SiteIdent.SiteID, "");
	}

	public LobbyRequestHandle RefreshConnectedGames()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetConnectedTables, OnHandleResponse);
	}

	/// <summary>
	/// Tags the request with the header so the reply's ProcessConnectedGames run handles that
	/// tournament only. When a limit refuses the request and no run is going on, a local run starts
	/// at once with a copy of the current active games standing in as the old records.
	/// </summary>
	public LobbyRequestHandle RefreshConnectedGames(GameHeader descriptor)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		LobbyRequestHandle request;
		using (m_Lock.SafeEnter())
		{
			request = SendRequest(LobbyRequestType.GetConnectedTables, OnHandleResponse);
			if (request is LobbyRequest)
				((LobbyRequest)request).Tag2 = descriptor;
		}

		if (request == m_NullRequestHandle && !m_bProcessingConnectedGames)
		{
			var activeGames = new GameActiveRecord[User.ActiveGames.Count];
			User.ActiveGames.CopyTo(activeGames, 0);

			object[] taskState = new object[] { descriptor, activeGames };
			ServiceLocator.Get<TaskManager>().CreateTask(this, "ProcessConnectedGames", ProcessConnectedGames, taskState);
		}
		return request;
	}

	public LobbyRequestHandle RefreshTournamentTokens()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetTournamentTokens, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshGameTickets()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserTickets, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshUserBalance(CurrencyCode currency)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		using (m_Lock.SafeEnter())
		{
			// The currency travels in Tag2 so the reply updates the balance of that currency; the
			// second parameter is always "0".
			var r = (LobbyRequest)SendRequest(LobbyRequestType.GetUserBalance, OnHandleResponse, currency.ToString(), 0.ToString());
			r.Tag2 = currency;
			return r;
		}
	}

	public LobbyRequestHandle RefreshExternalSessionID()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return (LobbyRequest)SendRequest(LobbyRequestType.GetExternalUserSessionID, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshUserCakePoints()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserCakePoints, OnHandleResponse);
	}
	
	public LobbyRequestHandle RefreshUserGoldChips()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserGoldChips, OnHandleResponse);
	}

	/// <summary>
	/// Needs only a ready lobby, not a login, as do the loyalty progress, refer-a-friend and
	/// rake-back refreshes below.
	/// </summary>
	public LobbyRequestHandle RefreshUserGoldChipProgress()
	{
		VerifyLobbyIsReady();
		return SendRequest(LobbyRequestType.GetUserGoldChipProgress, OnHandleResponse);
	}

   	/// <summary>
   	/// Sends the same request type as RefreshUserCurrentLoyaltyLevel but without the login check;
   	/// both fill CurrentLevelDetails.
   	/// </summary>
   	public LobbyRequestHandle RefreshUserLoyaltyLevelProgress()
    {
        VerifyLobbyIsReady();
        return SendRequest(LobbyRequestType.GetUserCurrentLoyaltyLevel, OnHandleResponse);
    }

	public LobbyRequestHandle RefreshUserPendingBonusProgress()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserPendingBonusProgress, OnHandleResponse);
	}
    public LobbyRequestHandle RefreshUserPendingTotalAvailable()
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserPendingBonusTotalAvailable, OnHandleResponse);
    }
	
	public LobbyRequestHandle RefreshUserPendingBonusAvailableDetails()
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserPendingBonusAvailableDetails, OnHandleResponse);
    }
	
	public LobbyRequestHandle RefreshUserPendingBonusExpiredDetails()
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserPendingBonusExpiredDetails, OnHandleResponse);
    }

	/// <summary>
	/// Both bounds are converted to UTC and sent in the universal sortable "u" format, which ends
	/// in "Z".
	/// </summary>
	public LobbyRequestHandle RefreshUserLoyaltyLevelHistory(DateTime from, DateTime to)
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserLoyaltyLevelHistory, OnHandleResponse, 
		from.ToUniversalTime().ToString("u"), to.ToUniversalTime().ToString("u"));
    }

	public LobbyRequestHandle RefreshUserCurrentLoyaltyLevel()
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserCurrentLoyaltyLevel, OnHandleResponse);
    }

	public LobbyRequestHandle RefreshUserSpecificLoyaltyLevel(int level)
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserSpecificLoyaltyLevel, OnHandleResponse, level.ToString());
    }

    public LobbyRequestHandle RefreshUserReferAFriendProgress()
    {
        VerifyLobbyIsReady();
        return SendRequest(LobbyRequestType.GetUserReferAFriendProgress, OnHandleResponse);
    }

	public LobbyRequestHandle RefreshUserUserIsRakeBack()
    {
        VerifyLobbyIsReady();
        return SendRequest(LobbyRequestType.GetUserIsRakeBack, OnHandleResponse);
    }

	public LobbyRequestHandle RefreshUserDrariRoLevel()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserDrariRoLevel, OnHandleResponse);
	}

    public LobbyRequestHandle RefreshUserShareDrariRoStatus()
    {
        VerifyLobbyIsReady();
        VerifyLoggedIn();
        return SendRequest(LobbyRequestType.GetUserShareDrariRoStatus, OnHandleResponse);
    }

    public LobbyRequestHandle RefreshUserGoldCardCollection()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.GetUserGCCollection, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshIPLocationCountry()
	{
	    VerifyLobbyIsReady();
		return SendRequest(LobbyRequestType.GetIPLocationCountry, OnHandleResponse);
	}

	public LobbyRequestHandle RefreshServerTime()
	{
		if(!IsConnected) return m_NullRequestHandle;
		return SendRequest(LobbyRequestType.GetServerTime, OnHandleResponse);
	}

	/// <summary>
	/// The reply carries a code; codes 1 to 3 turn the completed request into an error with a
	/// translated reason.
	/// </summary>
	public LobbyRequestHandle TopUpUserPlayMoney()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();
		return SendRequest(LobbyRequestType.TopUpUserPlayMoney, OnHandleResponse);
	}

	/// <summary>
	/// Ask if email exists on the server
	/// </summary>
	public LobbyRequestHandle QueryEmailExists(string email)
	{
		DebugUtil.AssertNotNullOrEmpty(email);
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		var request = SendRequest(LobbyRequestType.QueryEmailExists, OnHandleResponse, email);
		return request;
	}

	/// <summary>
	/// Ask if signup code exists on the server
	/// </summary>
	public LobbyRequestHandle QuerySignupCodeExists(string bonusCode)
	{
		DebugUtil.AssertNotNullOrEmpty(bonusCode);
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		var request = SendRequest(LobbyRequestType.QuerySignupCodeExists, OnHandleResponse, bonusCode);
		return request;
	}

	/// <summary>
	/// Asks the server whether the given nickname is unique.
	/// The result object is filled in once the response arrives.
	/// </summary>
	public LobbyRequestHandle IsNickNameUnique(string nickName, out IsNickNameUniqueResult result)
	{
		DebugUtil.AssertNotNullOrEmpty(nickName);
		VerifyLobbyIsReady();

		result	   = new IsNickNameUniqueResult();
		var request = (LobbyRequest)SendRequest(LobbyRequestType.IsNickNameUnique, OnHandleResponse, nickName);
		request.Tag2 = result;
		return request;
	}

	/// <summary>
	/// Asks the server to update the avatar ID.
	/// </summary>
	public LobbyRequestHandle UpdateAvatarID(int newClasicAvatarId)
	{
	    VerifyLobbyIsReady();
		VerifyLoggedIn();

		return SendRequest(LobbyRequestType.UpdateAvatarID, OnHandleResponse, newClasicAvatarId.ToString());
	}

	/// <summary>
	/// Asks the server to update the share gold stack status.
	/// </summary>
	public LobbyRequestHandle SetUserShareDrariRoStatus(bool share)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		var request = (LobbyRequest)SendRequest(LobbyRequestType.SetUserShareDrariRoStatus, OnHandleResponse, share ? "1" : "0");
		request.Tag2 = share;
		return request;
	}

	/// <summary>
	/// Asks the server for the currently available avatar IDs
	/// </summary>
	public LobbyRequestHandle RefreshAvatarIDs()
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		return SendRequest(LobbyRequestType.GetAvatarID, OnHandleResponse);
	}

	/// <summary>
	/// The proposition goes along in Tag2; the reply writes its error code and, on success, its id
	/// and price, then stores it in the GoldExchange.
	/// </summary>
	public LobbyRequestHandle GetGoldExchangeProposition(GoldExchangeProposition proposition)
	{
        VerifyLobbyIsReady();
        VerifyLoggedIn();

		var r = (LobbyRequest)SendRequest(LobbyRequestType.GetGXProposition, OnHandleResponse, proposition.GoldCard.ToServerString(true));
		r.Tag2 = proposition;

	    return r;
	}		

	public LobbyRequestHandle PostGoldExchangeBuyProposition(GoldExchangeProposition proposition)
	{
        VerifyLobbyIsReady();
        VerifyLoggedIn();

		var r = (LobbyRequest)SendRequest(LobbyRequestType.PostGXBuyProposition, OnHandleResponse, proposition.PropositionId.ToString());
		r.Tag2 = proposition;

	    return r;
	}

	/// <summary>
	/// Asks the server for the user's security token
	/// </summary>
	public LobbyRequestHandle GenerateUserSecurityToken(string category)
	{
		VerifyLobbyIsReady();
		VerifyLoggedIn();

		return SendRequest(LobbyRequestType.GenerateUserSecurityToken, OnHandleResponse, category);
	}

	/// <summary>
	/// Answers from the cache and, when the entry is missing or older than its timeout, also sends
	/// a refresh whose reply updates the cache for later calls; an unknown feature therefore reads
	/// false until then. With no connection every feature reads true.
	/// </summary>
	public bool IsFeatureSupportedForSite(FeatureCode featureCode)
	{
		if (featureCode == FeatureCode.None)
			return true;

		bool refresh = true;
		bool isEnabled = false;

		if (m_Features.ContainsKey(featureCode))
		{
			var feature = m_Features[featureCode];
			isEnabled = feature.IsEnabled;
			// A cached entry is refreshed only after LastRefresh plus its Timeout has passed.
			refresh = DateTime.UtcNow > feature.LastRefresh + feature.Timeout;
		}

		// No connection to lobby, return true until we will can do a proper check
		if (!IsConnected)
			return true;

		if (refresh)
		{
			var request = SendRequest(LobbyRequestType.IsFeatureSupportedForSite, OnHandleResponse, featureCode.ToString(), m_SiteIdent.SiteID);
			if(request is LobbyRequest)
			    ((LobbyRequest)request).Tag2 = featureCode;
		}

		if (isEnabled)
		{
		    // These features also depend on NO_GOLDCARDS being off, and DRARIROS also needs
		    // REWARDS. The disabled NO_ codes report the opposite of REWARDS. These rules apply
		    // recursively, and each call can send its own request.
		    if ( featureCode == FeatureCode.GCRACE || featureCode == FeatureCode.MATCHANDWIN || featureCode == FeatureCode.GOLDEXCHANGE)
		        return !IsFeatureSupportedForSite(FeatureCode.NO_GOLDCARDS);
		}
		// E.g. GOLDEXCHANGE cached enabled, NO_GOLDCARDS cached disabled and REWARDS enabled:
		// NO_GOLDCARDS reads !true = false, so GOLDEXCHANGE reads true; with REWARDS disabled
		// NO_GOLDCARDS reads true and GOLDEXCHANGE false.
		if (!isEnabled)
		{
		    if (featureCode == FeatureCode.NO_GOLDCARDS || featureCode == FeatureCode.NO_GOLDCHIPS)
		        return !IsFeatureSupportedForSite(FeatureCode.REWARDS);
		}
        if (isEnabled && featureCode == FeatureCode.DRARIROS)
        {
            return IsFeatureSupportedForSite(FeatureCode.REWARDS);
        }
		return isEnabled;
	}

    /// <summary>
    /// Blocks the calling thread up to 5 s: answers from the static cache if it can, otherwise
    /// sends the request, waits for its completion and reads the cache that the response handler
    /// filled. On timeout or failure it returns Empty.
    /// </summary>
    public CakePointRatesInfo GetCakePointRatesInfo(CurrencyCode currency)
    {
        //collect info about Gold Chips to cake point rates
        VerifyLobbyIsReady();

        CakePointRatesInfo ret;
        if (CakePointRatesInfo.TryGetFromCache(currency, out ret))
            return ret;

        var request = SendRequest(LobbyRequestType.GetCakePointRatesInfo, OnHandleResponse, currency.ToString(), Site.SiteID);
        // The currency goes in Tag, which the response handler uses as the cache key.
        request.Tag = currency;
        if (!SyncUtil.WaitOne(request.Completed, 5000, false))
            LogWarning(String.Format("Timeout waiting for GetCakePointRatesInfo"));

        if (CakePointRatesInfo.TryGetFromCache(currency, out ret))
            return ret;

        return CakePointRatesInfo.Empty;
    }

    public LobbyRequestHandle ReportUserAction(string metricName)
    {
        if (IsConnected)
        {
            return SendRequest(LobbyRequestType.ReportUserAction, OnHandleResponse, metricName);
        }
        return NullLobbyRequestHandle.Instance;
    }

    /// <summary>
    /// Each pair is sent as "name=value", e.g. a count of 3 for "opens" becomes "opens=3"; nothing
    /// is sent when not ready.
    /// </summary>
    public LobbyRequestHandle UpdateUserMetrics(IDictionary<string, int> metrics)
    {
        if (IsConnected)
        {
            var args = new List<string>();
            foreach (var kvp in metrics)
            {
                // No equals or comma allowed in user metric names
                args.Add(kvp.Key + "=" + kvp.Value);
            }
            return SendRequest(LobbyRequestType.UpdateUserMetrics, OnHandleResponse, args.ToArray());
        }
        return NullLobbyRequestHandle.Instance;
    }

	/// <summary>
	/// If the socket is up but the startup batch has not finished, the calling thread sleeps in 500
	/// ms steps, at most 10 times, before deciding. Throws LobbyConnectionException if the lobby is
	/// still not ready.
	/// </summary>
	void VerifyLobbyIsReady()
	{
		// If we're still connecting, give connection up to 5 seconds to catch up
		if (!this.IsConnected && m_LobbySession != null && m_LobbySession.IsConnected)
		{
			for (int attempts = 0; !this.IsConnected && attempts < 10; ++attempts)
				Thread.Sleep(500);
		}

		if (!this.IsConnected)
			throw new LobbyConnectionException("Lobby is not connected");
	}

	void VerifyLoggedIn()
	{
		if (!this.IsLoggedIn)
			throw new LobbyLoginRequiredException("Operations Requires Login");
	}

	/// <summary>
	/// Throws LobbyException when a request of this type is still pending in the accountant; used
	/// by Login, CreateBasicAccount and ForgotPassword.
	/// </summary>
	void VerifySinglePendingRequest(LobbyRequestType type)
	{
		if (m_RequestAccountant.IsPending(type))
			throw new LobbyException("Duplicate request type found - " + type.ToString());
	}

	/// <summary>
	/// Throws LobbyException when the message has fewer parameters than needed; OnReceive catches
	/// it and skips that message.
	/// </summary>
	void CheckMinimumParameterCount(IMsgReadable msg, int count)
	{
		DebugUtil.AssertNotNull(msg);
		if (msg.ParamCount < count)
			throw new LobbyException(string.Format("Unexpected number of IMsg parameters {0}: expected {1} found {2}",
		                                       msg.MsgID, count, msg.ParamCount));
	}

	/// <summary>
	/// Called by the ORM manager after each committed transaction and directly by the RefreshRG
	/// command. New and deleted notifications and payouts are applied to the bindable collections
	/// inside Begin/EndUpdate so their listeners get one batch; modified items need no action here.
	/// Game headers from all three lists are then forwarded to every update listener, but only when
	/// at least one list holds a header.
	/// </summary>
	public void OnORMUpdated(ReadOnlyCollection<IORMEnabled> Created, ReadOnlyCollection<IORMEnabled> Modified, ReadOnlyCollection<IORMEnabled> Deleted)
	{
		DebugUtil.AssertNotNull(Created);
		DebugUtil.AssertNotNull(Modified);
		DebugUtil.AssertNotNull(Deleted);

		m_Notifications.BeginUpdate();
		m_DynamicPayouts.BeginUpdate();
		try
		{
			if (Created != null)
			{
				foreach (var o in Created)
				{
					if (o is BaseNotificationItem)
					{
						m_Notifications.Add(o.ObjectID, o as BaseNotificationItem);
					}
					else if (o is TournamentDynamicPayout)
					{
						TournamentDynamicPayout payout = o as TournamentDynamicPayout;
						DebugUtil.Assert(!m_DynamicPayouts.Contains(payout), "dup key");
						m_DynamicPayouts.Add(payout);
					}
				}
			}

			if (Deleted != null)
			{
				foreach (var o in Deleted)
				{
					if (o is BaseNotificationItem)
					{
						m_Notifications.Remove(o.ObjectID);
					}
					else if (o is TournamentDynamicPayout)
					{
						TournamentDynamicPayout payout = o as TournamentDynamicPayout;
						m_DynamicPayouts.Remove(payout);
					}
				}
			}
		}
		catch (Exception exc)
		{
			LogError("Error updating notifications : " + exc.Message);
			// EndUpdate still runs in the finally before the exception leaves.
			throw;
		}
		finally
		{
			m_Notifications.EndUpdate();
			m_DynamicPayouts.EndUpdate();
		}

		// Forward new / modified / deleted items down to view listeners
		IEnumerable<GameHeader> addedHdrs = new List<GameHeader>();
		IEnumerable<GameHeader> modifiedHdrs = new List<GameHeader>();
		IEnumerable<GameHeader> remHdrs   = new List<GameHeader>();

		// Each list is reduced to its game headers with GameHeader.IsGameHeader; a null list
		// leaves an empty one.
		if (Created != null)
			addedHdrs = new FilterEnumerator<GameHeader, IORMEnabled>(Created, GameHeader.IsGameHeader).ToList();
		if (Modified != null)
			modifiedHdrs = new FilterEnumerator<GameHeader, IORMEnabled>(Modified, GameHeader.IsGameHeader).ToList();
		if (Deleted != null)
			remHdrs   = new FilterEnumerator<GameHeader, IORMEnabled>(Deleted, GameHeader.IsGameHeader).ToList();

		if (addedHdrs.FirstOrDefault() != null ||
			modifiedHdrs.FirstOrDefault() != null ||
			remHdrs.FirstOrDefault() != null)
		{
			foreach (var listener in m_UpdateListeners)
			{
				listener.OnBeginUpdate();
				try
				{
					listener.OnBatchUpdate(addedHdrs, modifiedHdrs, remHdrs);
				}
				finally
				{
					listener.OnEndUpdate();
				}
			}
		}
	}

	/// <summary>
	/// Builds a LobbyRequest message of request id, request type name and the given parameters, and
	/// queues it with the accountant, which decides when it goes out; OnReceive calls
	/// SendNextRequest after each batch. The handle is returned at once and the callback runs when
	/// the request completes, errors or is cancelled. A refused limit check returns the
	/// accountant's request or the null handle without sending.
	/// </summary>
	LobbyRequestHandle SendRequest(LobbyRequestType requestCode, LobbyRequestCallback callback, bool validateLimits, params string[] parameters)
	{
		LobbyRequest request = null;
		if (validateLimits && !m_RequestAccountant.CheckLimits(requestCode, out request))
			return request == null ? (LobbyRequestHandle)m_NullRequestHandle : request;

		request = new LobbyRequest(string.Empty, requestCode);
		request.Callback = callback;
		var msg = m_LobbySession.CreateMsg(PokerMsg.LobbyRequest);
		msg.AddParam(request.ReqID);
		msg.AddParam(requestCode.ToString());
		msg.AddParams(parameters);

		m_RequestAccountant.QueueRequest(request, msg, m_LobbySession);
		return request;
	}

	LobbyRequestHandle SendRequest(LobbyRequestType requestCode, LobbyRequestCallback callback, params string[] parameters)
	{
		return SendRequest(requestCode, callback, true, parameters);
	}

	internal LobbyRequestHandle SendQuery(string path, string whereClause, bool enableDeltas)
	{
		return SendQuery(path, whereClause, enableDeltas, true);
	}
	
	LobbyRequestHandle SendQuery(string path, string whereClause, bool enableDeltas, bool checklimits)
	{
		LobbyQuery request = null;
		if (checklimits && !m_RequestAccountant.CheckQueryLimits(path, out request))
			return request==null? (LobbyRequestHandle)m_NullRequestHandle: request;

		IMsgWriteable msg = null;
		request = new LobbyQuery();
		request.Path = path;
		using (m_Lock.SafeEnter())
		{
			if (enableDeltas && m_SeqNoTable.ContainsKey(path))
			{
				msg = m_LobbySession.CreateMsg(PokerMsg.LobbyQueryDelta);
				msg.AddParam(request.ReqID);
				msg.AddParam(request.Path);
				msg.AddParam(m_SeqNoTable[path].ToString());
				msg.AddParam(whereClause);
			}
			else
			{
				msg = m_LobbySession.CreateMsg(PokerMsg.LobbyQuery);
				msg.AddParam(request.ReqID);
				msg.AddParam(request.Path);
				msg.AddParam(whereClause);
			}
		}

		m_RequestAccountant.QueueRequest(request, msg, m_LobbySession);
		return request;
	}

	LobbySubscription AddSubscription(string path)
	{
		return AddSubscription(path, false);
	}

	/// <summary>
	/// Sends LobbySubscribeView with the subscription's request id and path straight away through
	/// SendMsg rather than the request queue. The accountant keeps it so later results with its id
	/// reach it; LobbyResults completes a subscription per row but never removes it.
	/// </summary>
	LobbySubscription AddSubscription(string path, bool global)
	{
		DebugUtil.AssertNotNullOrEmpty(path);
		LobbySubscription subscription = new LobbySubscription(global);
		subscription.Path = path;
		var msg = m_LobbySession.CreateMsg(PokerMsg.LobbySubscribeView);
		msg.AddParam(subscription.ReqID);
		msg.AddParam(subscription.Path);

		m_RequestAccountant.AddSubscription(subscription);
		SendMsg(msg);
		return subscription;
	}

	/// <summary>
	/// Unsubscribes by request id; sent straight away and dropped with a warning when not
	/// connected.
	/// </summary>
	void RemoveSubscription(LobbySubscription req)
	{
		DebugUtil.AssertNotNull(req);
		var msg = m_LobbySession.CreateMsg(PokerMsg.LobbyUnsubscribeView);
		msg.AddParam(req.ReqID);

		m_RequestAccountant.RemoveSubscription(req);
		SendMsg(msg);
	}

	/// <summary>
	/// Removes every subscription that is not global, stopping as soon as the lobby is no longer
	/// ready; errors are logged and swallowed.
	/// </summary>
	public void CancelAllSubscriptions()
	{
		try
		{
			IEnumerable<LobbySubscription> subscriptions = m_RequestAccountant.GetAllSubscriptions();
			foreach (var request in subscriptions)
			{
				if(!IsConnected) return; // this is safe because we are on the connection thread
				if(!request.IsGlobal)
					RemoveSubscription(request);
			}
		}
		catch(Exception exc)
		{
			LogChannel.Error(exc, "Error cancelling subscriptions", null);
			ExceptionUtil.Swallow(exc);
		}
	}

	/// <summary>
	/// Sends directly on the session; when not connected the message is dropped with only a
	/// warning.
	/// </summary>
	void SendMsg(IMsgWriteable msg)
	{
		if (m_LobbySession != null && m_LobbySession.IsConnected)
			m_LobbySession.Send(msg);
		else
			LogChannel.Warning("SendMsg FAILED! Not connected to the game lobby", null);
	}

	/// <summary>
	/// Only checks in debug builds that outgoing messages come from the lobby session.
	/// </summary>
	void OnSend(Session source, IMsgWriteable msg)
	{
		DebugUtil.AssertNotNull(source);
		DebugUtil.AssertNotNull(msg);
		DebugUtil.Assert(source == m_LobbySession, "sent msg from unexpected session");
	}

	#endregion

	#region Msg Receive Handlers

	/// <summary>
	/// Handles one batch of messages from the lobby session. Each message is processed inside its
	/// own try, so a malformed one is logged and skipped without stopping the rest.
	/// Property-changed notifications raised while the batch is parsed are cached between Begin and
	/// EndThreadPropertyChangedCache.
	/// </summary>
	void OnReceive(Session source, IEnumerable<IMsgReadable> msglist)
	{
		DebugUtil.AssertNotNull(source);
		DebugUtil.Assert(source == m_LobbySession, "Received msg from unexpected session");

		// A request whose sender sets its tags after sending it is sent under m_Lock: its answer
		// is handled once the tags are set.
		using (m_Lock.SafeEnter())
		{
		}

		BindableObject.BeginThreadPropertyChangedCache();
		foreach (IMsgReadable msg in msglist)
		{
			DebugUtil.AssertNotNull(msg);
			try
			{
				switch (msg.MsgID)
				{
					case PokerMsg.LobbyResultNodeList:
						{
							// A node list carries request id, sub-path, sequence number and child
							// ids; it lists the children that exist under the query's path.
							CheckMinimumParameterCount(msg, 1);
							string reqid = msg[0].ToString(String.Empty);
							var req = m_RequestAccountant.FindPendingRequest(reqid);
							if (req == null)
								break;
							m_RequestAccountant.UpdateRequestProgress(req);
							if (req is LobbyQuery && msg.ParamCount>1)
							{
								LobbyQuery q = (LobbyQuery)req;
								string path = q.Path;

								msg[2].ToUInt(0);

								if (msg[1].ToString(String.Empty) != String.Empty)
									path = path.TrimEnd('*') + msg[1];
								else
									path = path.TrimEnd('*', '/', '\\');
                                ORMManager ormManager = ServiceLocator.Get<ORMManager>();

								// The ORM transaction is begun on the first message for a query
								// and kept on it for later messages.
								if (q.Transaction == null)
									q.Transaction = ormManager.Begin();
								
								// build id list
								int s = 3;
								List<string> ids = null;
                                if (msg.ParamCount > 3)
								{
                                    // A last parameter of "..." marks a partial list: the ids
                                    // before it are stored as a response and the next list for
                                    // this request adds them in.
                                    if (msg.ParamCount > 4 && StringUtil.MatchText((msg[msg.ParamCount - 1]).ToString(), "..."))
                                    {
                                        req.AddResponse(msg.CopyParams(s, msg.ParamCount - s - 1));
                                        break;
                                    }
                                    ids = new List<string>(ConvertUtil.ToString(msg.CopyParams(s, msg.ParamCount - s )));
								}
								else
								{
                                    ids = new List<string>();
								}

								// sneak this into the delete list so the ORM manager doesn't purge it as it calls add/delete
								if (req.HasResponse)
								{
									foreach (var responseParamArray in req.Response)
									{
										foreach (var param in responseParamArray)
										{
											ids.Add(param.ToString());
										}
									}
								}

								ORMValueTable emptyData = ORMValueTable.Empty;
								for (int i = 0; i < ids.Count; ++i)
								{
									// Each id becomes a full path, e.g. "12" under "/RG/Omaha"
									// becomes "/RG/Omaha/12", and gets an empty update so the
									// object exists in the transaction.
									ids[i] = path + "/" + ids[i];
									q.Transaction.Update(ids[i], emptyData);
								}

								// The complete id list, including ids carried over from partial
								// lists, is passed with DeleteMode.Include.
								q.Transaction.Delete(path, ids, ORMManager.DeleteMode.Include);								
							}
						}
						break;

					case PokerMsg.LobbyResultAlias:
						CheckMinimumParameterCount(msg, 2);
						// Hands the two ids from the message to the accountant's alias table.
						m_RequestAccountant.AddRequestAlias(msg[0].ToString(String.Empty), msg[1].ToString(String.Empty));
						break;

					case PokerMsg.LobbyUpdateRequestLookupTable:
						using (m_Lock.SafeEnter())
						{
							// The table is rebuilt from scratch under the lock; the first
							// parameter is skipped and each later value is added in order, so a
							// value's position sets its numeric key.
							m_LookupTable.Clear();
							// Inside the switch, continue moves on to the next message of the
							// batch.
							if (msg.ParamCount < 1)
								continue;
							uint id;
							// first parameter is the use id
							if (msg[0] is KeyValueMsgParameter)
							{
								// strongly typed
								
								// fields after that are key-value pairs
								for (int i = 1; i < msg.ParamCount; ++i)
								{
									byte proto; IMsgParameter value;
									msg[i].ToKeyValue(out proto, out value);
									m_LookupTable.Add(value.ToString(), out id);
								}
							}
							else
							{
								// fields after that are key-value pairs
								for (int i = 1; i < msg.ParamCount; ++i)
								{
									string proto, value;
									msg[i].ToKeyValue_String(out proto, out value);
									m_LookupTable.Add(value.ToString(), out id);
								}
							}
						}
						break;

					case PokerMsg.LobbyResponseLast:
						{
							// Final reply: the request leaves the pending list, the parameters
							// after the request id become its last response row, and
							// HandleCompletion runs its callback, normally OnHandleResponse.
							CheckMinimumParameterCount(msg, 1);
							string reqid = msg[0].ToString(String.Empty);
							var req      = m_RequestAccountant.FindPendingRequest(reqid);
							if (req == null)
								break;
							m_RequestAccountant.UpdateRequestProgress(req);
							m_RequestAccountant.RemovePendingRequest(req);
							if(msg.ParamCount>1)
								req.AddResponse(msg.CopyParams(1, msg.ParamCount-1));

							req.HandleCompletion();
						}
						break;

					case PokerMsg.LobbyResponseMore:
						{
							// Partial reply: one response row per message, empty when only the
							// request id came; the request stays pending. Handlers that read many
							// rows, such as tickets, currencies or connected tables, walk these
							// rows.
							CheckMinimumParameterCount(msg, 1);
							string reqid = msg[0].ToString(String.Empty);
							var req      = m_RequestAccountant.FindPendingRequest(reqid);
							if (req == null)
								break;
							m_RequestAccountant.UpdateRequestProgress(req);
							if (msg.ParamCount > 1)
								req.AddResponse(msg.CopyParams(1, msg.ParamCount - 1));
							else
								req.AddResponse(new IMsgParameter[0]);
						}
						break;

					case PokerMsg.LobbyError:
						{
							// An error carries request id, error code and details. When the id
							// text itself is "ErrInvalidSession" the code is taken from it;
							// otherwise the second parameter is parsed, falling back to Exception.
							LogChannel.Warning(msg.ToString(), null);
							CheckMinimumParameterCount(msg, 2);
							string reqid = msg[0].ToString(String.Empty);
							DebugUtil.AssertNotNullOrEmpty(reqid);
							LobbyErrorCode errorCode = LobbyErrorCode.Exception;
							if (StringUtil.MatchText(reqid, "ErrInvalidSession"))
								errorCode = LobbyErrorCode.ErrInvalidSession;
							else
								errorCode = msg[1].ToEnum<LobbyErrorCode>(LobbyErrorCode.Exception);

							var req = m_RequestAccountant.FindPendingRequest(reqid);
							if (req != null)
							{
								CheckMinimumParameterCount(msg, 3);
								m_RequestAccountant.UpdateRequestProgress(req);
							}

							bool ignore = false;
							switch (errorCode)
							{
								// ErrAsyncPending leaves the request pending so its real answer
								// can still arrive.
								case LobbyErrorCode.ErrAsyncPending:
									ignore = true;
									break;
								case LobbyErrorCode.ErrSessionExpired:
								case LobbyErrorCode.ErrInvalidSession:
									// Logout clears the session and reconnects anonymously.
									Logout();
									break;
								case LobbyErrorCode.ErrAccessDenied:
									// Access denied stops reconnects and clears the session id;
									// after 15 s a message shows for 10 s, and at 25 s the client
									// asks to shut down.
									m_LobbySession.EnableAutoReconnect = false;
									ServiceLocator.Get<SessionManager>().ClearSessionID(m_LobbySession);
									EventHelper.DelayedRaiseAsync(new UIAction(() =>
									{
										EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_AccessDenied), TimeSpan.FromSeconds(10));
									}), true, TimeSpan.FromSeconds(15));
									
									EventHelper.DelayedRaiseAsync(new UIAction(TORRILORApplication.Current.RequestClientShutdown), true, TimeSpan.FromSeconds(25));

									break;
							}

							// Other errors, and errors handled above, fail the matched request
							// with the third parameter as details and then remove it.
							if (!ignore && req != null)
							{
								req.HandleError(errorCode, msg[2].ToString(String.Empty));
								m_RequestAccountant.RemovePendingRequest(req);
							}
						}
						break;

					case PokerMsg.LobbyResults:
						{
							// A results message carries request id, sub-path, sequence number and
							// key/value pairs; one with only the request id marks the end of the
							// query.
							if (msg.ParamCount == 0)
							{
								LogWarning("invalid parameter count in lobby result. expecting > 0");
								continue;
							}

							CheckMinimumParameterCount(msg, 1);
							string reqid = msg[0].ToString(String.Empty);
							var req      = m_RequestAccountant.FindPendingRequest(reqid);
							if (req == null)
								break;

							m_RequestAccountant.UpdateRequestProgress(req);
							if (!(req is LobbyQuery))
								break;

							LobbyQuery Query = (LobbyQuery)req;
							if (msg.ParamCount > 1)
							{
								string path;
								if (Query.Path.Contains("/*/"))
									path = msg[1].ToString(String.Empty); //full path provided
								else if (msg[1].ToString(String.Empty) != String.Empty)
									path = Query.Path.TrimEnd('*') + msg[1];
								else
									path = Query.Path.TrimEnd('*', '/', '\\');
								
								if (msg.ParamCount > 2)
								{
									uint seqNo = msg[2].ToUInt(0);
									bool useLookupTable = msg.UsesLookupTable;
									
									ORMValueTable table = null;
									
									// lock during parsing to prevent changes to table while reading
									using (useLookupTable ? m_Lock.SafeEnter() : null)
									{
										if(useLookupTable)
											table = new LookupTableBasedORMValueTable(m_LookupTable, msg.CopyParams(3, msg.ParamCount - 3));
										else
										{
											
											var values = new Dictionary<string,object>(StringComparer.Ordinal);
											table      = new DictionaryBasedORMValueTable(values);
											for (int i = 3; i < msg.ParamCount; ++i)
											{
												// data may be full string or hi-bit encoded
												if (msg[i] is KeyValueMsgParameter)
												{
													KeyValueMsgParameter kvmsg = (KeyValueMsgParameter)msg[i];
													// Numeric keys are indexes into the lookup table;
													// keys outside the table are dropped.
													if(kvmsg.Key >= 0 && kvmsg.Key < m_LookupTable.Count)
														values.Add(m_LookupTable.LookupAndReturn((int)kvmsg.Key), kvmsg.Value.ToString());
												}
												else if (msg[i] is StringKeyValueMsgParameter)
												{
													StringKeyValueMsgParameter skvmsg = (StringKeyValueMsgParameter)msg[i];
													values.Add(skvmsg.Key, skvmsg.Value.ToString());
												}
												else
												{
													string key, value;
													msg[i].ToKeyValue_String(out key, out value);

													int table_key;
													if (useLookupTable && int.TryParse(key, out table_key) && table_key >= 0 && table_key < m_LookupTable.Count)
														values.Add(m_LookupTable.LookupAndReturn(table_key), value);														
													else
														values.Add(key, value);
												}
											}
										}
									}

									if (Query.Transaction == null)
									{										
										ORMManager ormManager = ServiceLocator.Get<ORMManager>();
										Query.Transaction = ormManager.Begin();
									}

									if(table != null)
										Query.Transaction.Update(path, table);
									// Keeps the highest sequence number seen, e.g. rows with 40,
									// 57 and 52 leave 57.
									Query.SeqNo = Math.Max(Query.SeqNo, seqNo);
								}
								// A subscription completes on every row, so its callback runs for
								// each change pushed to it.
								if (req is LobbySubscription)
									req.HandleCompletion();
								continue;
							}

							// Update the seq no table for subsequent deltas
							if (Query.SeqNo > 0)
							{
								using (m_Lock.SafeEnter())
								{
									if (!m_SeqNoTable.ContainsKey(Query.Path))
										m_SeqNoTable.Add(Query.Path, Query.SeqNo);
									else
										m_SeqNoTable[Query.Path] = Query.SeqNo;								
								}
								m_DebugStats.LastSeqNo = Query.SeqNo;
							}
							// remove the request if it's not a subscription
							if (req is LobbySubscription)
								continue;

							m_RequestAccountant.RemovePendingRequest(req);
							req.HandleCompletion();
						}
						break;

					case PokerMsg.LobbyDeletedNode:
						{
							CheckMinimumParameterCount(msg, 1);
							string reqid = msg[0].ToString(String.Empty);
							var req = m_RequestAccountant.FindPendingRequest(reqid);
							if (req == null)
								break; // ignore delete if no query pending
							if(msg.ParamCount <= 1)
								break; // must have a key value
							m_RequestAccountant.UpdateRequestProgress(req);
							
							if (req is LobbyQuery)
							{
								LobbyQuery Query = (LobbyQuery)req;
								ORMManager ormManager = ServiceLocator.Get<ORMManager>();
								string path = Query.Path;
								path = path.TrimEnd('*') + msg[1];

								using (IORMTransaction tx = ormManager.Begin())
								{
									tx.Delete(path);
									req.HandleCompletion();
								}
							}
						}
						break;

					case PokerMsg.LobbyRequest:
						{
							// A server command: the first parameter names the command, later ones
							// are its arguments.
							CheckMinimumParameterCount(msg, 1);

							LobbyClientCommands cmd = msg[0].ToEnum<LobbyClientCommands>(LobbyClientCommands.Unknown);
							switch (cmd)
							{
								case LobbyClientCommands.LoginSessionInvalid:
									// The session is not reconnected; a message shows for 15 s and
									// the client asks to shut down after the same 15 s.
									if (this.m_LobbySession != null)
										this.m_LobbySession.EnableAutoReconnect = false;
									LogInfo("User has logged in from another location. This session will be terminated in 15 seconds.");
                                    
									EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.LobbyError_LoggedFromAnotherLocation), TimeSpan.FromSeconds(15));
									EventHelper.DelayedRaiseAsync(new UIAction(TORRILORApplication.Current.RequestClientShutdown), true, TimeSpan.FromSeconds(15));
									break;
								case LobbyClientCommands.LoginDuplicateSessionClosed:
									LogInfo("User was logged in at another location. The other session has been terminated.");
									break;
								case LobbyClientCommands.MsgAlert:
									{
										string strMsg = msg[1].ToString(String.Empty);
										if (!String.IsNullOrEmpty(strMsg))
										{
											EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Errors_UnknownAlert, strMsg), TimeSpan.FromSeconds(60));
										}
									}
									break;
								// Turns off table chat through the shared options profile.
								case LobbyClientCommands.DisableAllTableChat:
									Options.General.GlobalChatEnabled = false;
									break;

                                case LobbyClientCommands.CloseClientNow:
                                    EventHelper.RaiseAsync(new UIAction(delegate()
                                    {
                                        // in case we've been frozen...
                                        TORRILORApplication.Current.RequestClientShutdown();
                                    }));
                                    break;

                                case LobbyClientCommands.LogOutUser:
                                    // args : count_in_mins
                                    int Mins = 2;
                                    Int32.TryParse(msg[1].ToString(String.Empty), out Mins);
									Stopwatch sw = new Stopwatch();
									sw.Start();
                                    EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.WindowMainLobby_SessionToBeEnded, Mins.ToString()), TimeSpan.FromSeconds(Mins * 60));
									while (sw.Elapsed < TimeSpan.FromSeconds(Mins * 60))
									{
										System.Threading.Thread.Sleep(500);
									}
									sw.Stop();
									Logout();
                                    break;
								case LobbyClientCommands.RefreshRG:
									// Drops four ring-game lists from the ORM, tells update
									// listeners of the deleted objects through OnORMUpdated, and
									// re-queries those four lists with deltas and limits off so
									// full lists come back at once.
									ORMManager ormManager = ServiceLocator.Get<ORMManager>();
									var deletedRGames = new ReadOnlyCollection<IORMEnabled>(ormManager.DeleteObjectByPath("/RG/TexasHoldem")
										.Union(ormManager.DeleteObjectByPath("/RG/Omaha")
										.Union(ormManager.DeleteObjectByPath("/RG/OmahaHiLo")
										.Union(ormManager.DeleteObjectByPath("/RG/Telesina")))).ToList());
									OnORMUpdated(null, null, deletedRGames);
									SendQuery("/RG/TexasHoldem/*", string.Empty, false, false);
									SendQuery("/RG/Omaha/*", string.Empty, false, false);
									SendQuery("/RG/OmahaHiLo/*", string.Empty, false, false);
									SendQuery("/RG/Telesina/*", string.Empty, false, false);

									break;
								case LobbyClientCommands.SetUserCatalog:
									// The catalog id is saved for the SetSiteSkinID request of the
									// next connection.
									CheckMinimumParameterCount(msg, 2);
									SaveCatalogIDInLocalStorage(msg[1].ToString());
									break;
							}
							
						}
						break;

					case PokerMsg.WardenCommand:
						{
							// A warden command carries request id, command and arguments; it is
							// passed to the IWardenAgent when one is registered, and results come
							// back through CreateResults and AddResult.
							CheckMinimumParameterCount(msg, 2);

							IWardenAgent agent = ServiceLocator.Get<IWardenAgent>();
							if (agent != null)
							{
								string requestId  = msg[0].ToString();
								WardenCommand cmd = msg[1].ToEnum<WardenCommand>(WardenCommand.Unknown);
								string[] args = ConvertUtil.ToString(msg.CopyParams(2, msg.ParamCount - 2));
								agent.Perform(this, requestId, cmd, args);								
							}
						}
						break;
				}
			}
			catch (Exception exc)
			{
				LogError(exc, "Lobby rec error: " + exc.Message);
				ExceptionUtil.Swallow(exc);		// make sure we keep going
			}
		}

		BindableObject.EndThreadPropertyChangedCache();

		if (m_LobbySession != null && m_LobbySession.IsConnected && !m_LobbySession.IsClosing)
		{
			// Since LobbySession does not support MsgAssembler, we must ensure that all data 
			// from a single BEGIN/END pair has been parsed above before sending the next request.
			// There is no good way to associate a particular response with a particular request.
			// If we accidentally do this, there will be 2 responses that are indistinguishable from each other,
			// as we will never overlap.
			m_RequestAccountant.SendNextRequest(m_LobbySession);
		}
	}

	#endregion

	#region Lobby Reset


	/// <summary>
	/// Runs every 10 s while connected: drops timed-out requests, clears all sequence numbers and
	/// runs PlayerInformationWatcher cleanup once LOBBY_UP_TIME_RESET_MINS have passed, and evicts
	/// expired notifications.
	/// </summary>
	void OnDoHouseKeepingTick (object state)
	{
		if(m_LobbySession == null || m_RequestAccountant == null || !m_LobbySession.IsConnected || m_LobbySession.IsClosing)
			return; // due to threading, this could happen any time.

		m_RequestAccountant.RemoveTimedOutRequests();
		// every so often, clear the sequence numbers so that subsequent
		// queries return full results instead of deltas

		if (DateTime.Now - m_LastResetAt > TimeSpan.FromMinutes(LOBBY_UP_TIME_RESET_MINS))
		{
			m_LastResetAt = DateTime.Now;
			using (m_Lock.SafeEnter())
			{
				if(m_SeqNoTable != null)
					m_SeqNoTable.Clear();
				TORRILOR.Game.Poker.Headers.PlayerInformation.PlayerInformationWatcher.CleanUp();
			}
		}

		// Go through the list of cached notifications and evict items which are expired.
		m_Notifications.BeginUpdate ();

		// The keys are copied first because items are removed while walking them.
		List<string> keys = new List<string> (m_Notifications.Keys);
		foreach (string key in keys) {
			if (m_Notifications.ContainsKey (key)) {
				SecondGenerationNotificationItem notification = m_Notifications [key] as SecondGenerationNotificationItem;
				// Second-generation items expire by EndDate and older items by ExpiryDate, both
				// compared with the game clock.
				if (notification != null && notification.EndDate < GameClock.GameTime) {
					m_Notifications.Remove (key);
					continue;
				}
				
				NotificationItem oldNotification = m_Notifications [key] as NotificationItem;
				if (oldNotification != null && oldNotification.ExpiryDate < GameClock.GameTime) {
					m_Notifications.Remove (key);
					continue;
				}
			}
		}
		
		m_Notifications.EndUpdate();
	}

	#endregion

	#region Response Handlers

	/// <summary>
	/// Checks the length of the first response row, which for single-row replies is the same row
	/// the handlers read as lastResponse; a short or missing row throws LobbyException.
	/// </summary>
	void CheckResponseLength(LobbyRequest req, int expected)
	{
		DebugUtil.AssertNotNull(req);
		DebugUtil.Assert(expected >= 0, "invalid range");
		if (!req.HasResponse || req.Response[0].Length < expected)
			throw new LobbyException(req.ReqID + " Unexpected number of response parameters");
	}

	/// <summary>
	/// Callback for every request sent through SendRequest. Errors go to OnHandleResponseError and
	/// cancellations to OnHandleResponseCancel; otherwise the reply updates state by request type.
	/// Any exception, including a length check, is logged and swallowed, so a bad reply leaves
	/// state as it was.
	/// </summary>
	void OnHandleResponse(LobbyRequest request)
	{
		DebugUtil.AssertNotNull(request);
		try
		{
			LobbyRequestType     reqType    = request.ReqType;
			List<IMsgParameter[]> response   = request.Response;
			// lastResponse is the final row or an empty array, and response is never null below.
			var lastResponse                 = (request.HasResponse) ? request.Response[request.Response.Count - 1] : new IMsgParameter[0];
			if (!request.HasResponse)
				response = new List<IMsgParameter[]>();

			// Handle error
			if (request.IsError)
			{
                OnHandleResponseError(request, reqType, response, lastResponse);
				return;
			}

			// Handle cancellation
			if (request.IsCanceled)
			{
                OnHandleResponseCancel(request, reqType, response, lastResponse);
				return;
			}
			switch (reqType)
			{
			case LobbyRequestType.GetUserBalance:
				{
					CheckResponseLength(request, 2);
					CurrencyCode currency = (CurrencyCode)request.Tag2;
					// Two decimals from the reply, with the currency from Tag2.
					m_User.UpdateBalance(currency, lastResponse[0].ToDecimal(0), lastResponse[1].ToDecimal(0));
				}
				break;
			case LobbyRequestType.GetUserBankrollProtectionStatus:
				m_User.BankrollProtectStatus = (BankrollProtectionStatus)lastResponse[0].ToInt(0);
				break;
			case LobbyRequestType.GetAvatarID:
				CheckResponseLength(request, 2);
                m_User.AvatarID = lastResponse[0].ToInt(-1);
				m_User.DynamicAvatarID = lastResponse[1].ToInt(-1);
				break;

            case LobbyRequestType.GetUserShareDrariRoStatus:
			case LobbyRequestType.SetUserShareDrariRoStatus:
				CheckResponseLength(request, 1);
				m_User.ShareDrariRoStatus = lastResponse[0].ToBool(false);
				break;
			case LobbyRequestType.GetExternalUserSessionID:
				CheckResponseLength(request, 1);
				m_User.ExternalSessionID = new SessionID(lastResponse[0].ToString(string.Empty));
				break;
			case LobbyRequestType.TopUpUserPlayMoney:
				// Make sure the server operation completed successfully
				int respCode = Convert.ToInt32(lastResponse[0].ToDecimal(0));
				switch (respCode)
				{
					case 1:
						request.HandleError(LobbyErrorCode.ErrTopUpPlayMoneyVerifyEmail, (string)new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TopUpPlayMoneyVerifyEmail24Hours));
						break;
					case 2:
						request.HandleError(LobbyErrorCode.ErrTopUpPlayMoneyVerifyEmail, (string)new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TopUpPlayMoneyVerifyEmail));
						break;
					case 3:
						string error = (string)new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TopUpPlayMoneyReplentishTime, lastResponse[2].ToDecimal(0), lastResponse[1].ToDecimal(0));
						request.HandleError(LobbyErrorCode.ErrTopUpPlayMoneyVerifyEmail, error);
						break;
					default:
						break;
				}
				break;
			case LobbyRequestType.GetUserCakePoints:
				CheckResponseLength(request, 1);
				m_User.CakePoints = lastResponse[0].ToDecimal(0);
				break;
			case LobbyRequestType.GetUserGoldChips:
				CheckResponseLength(request, 1);
				// Do not remove line below 
				m_User.CakeSlices = lastResponse[0].ToInt(0);
				// Both fields take the same first reply value.
				m_Rewards.GoldChip.NumberOfChips = lastResponse[0].ToInt(0);
				break;
			case LobbyRequestType.GetUserGoldChipProgress:
				CheckResponseLength(request, 2);
				m_Rewards.GoldChip.NextGoldChipProgress.Current = lastResponse[0].ToDecimal(0);
				m_Rewards.GoldChip.NextGoldChipProgress.Target = lastResponse[1].ToDecimal(0);
				break;
			case LobbyRequestType.GetUserPendingBonusProgress:
				CheckResponseLength(request, 4);
				m_Rewards.PendingBonus.IsActive = true;
				m_Rewards.PendingBonus.Progress.Current = lastResponse[0].ToDecimal(0);
				m_Rewards.PendingBonus.Progress.Target = lastResponse[1].ToDecimal(0);
				// The end date is parsed with DateTime.Parse in the current culture; the prize is
				// in the service's base currency.
				m_Rewards.PendingBonus.EndDate = DateTime.Parse(lastResponse[2].ToString());
				m_Rewards.PendingBonus.Prize = new Money(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, lastResponse[3].ToDecimal(0));
				break;
            case LobbyRequestType.GetUserPendingBonusTotalAvailable:
                CheckResponseLength(request, 1);
                m_Rewards.PendingBonus.IsActive = true;
                m_Rewards.PendingBonus.TotalAvailable = new Money(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, lastResponse[0].ToDecimal(0));
                break;
	        case LobbyRequestType.GetUserPendingBonusAvailableDetails:
	            CheckResponseLength(request, 1);
	            m_Rewards.PendingBonus.IsActive = true;
				m_Rewards.PendingBonus.AvailableDetails = ParseBonusDetails(lastResponse[0].ToString(string.Empty));
	            break;
	        case LobbyRequestType.GetUserPendingBonusExpiredDetails:
	            CheckResponseLength(request, 1);
	            m_Rewards.PendingBonus.IsActive = true;
				m_Rewards.PendingBonus.ExpiredDetails = ParseBonusDetails(lastResponse[0].ToString(string.Empty));
	            break;
			case LobbyRequestType.GetUserCurrentLoyaltyLevel:
				// Twelve values in fixed order, parsed by ParseLoyaltyLevelDetails.
				CheckResponseLength(request, 12);
                m_Rewards.LoyaltyLevel.CurrentLevelDetails = ParseLoyaltyLevelDetails(lastResponse);
				break;
			case LobbyRequestType.GetUserSpecificLoyaltyLevel:
				CheckResponseLength(request, 12);
                m_Rewards.LoyaltyLevel.SpecificLevelDetails = ParseLoyaltyLevelDetails(lastResponse);
				break;
			case LobbyRequestType.GetUserLoyaltyLevelHistory:
                CheckResponseLength(request, 1);
                m_Rewards.LoyaltyLevel.History = ParseLoyaltyLevelHistory(lastResponse[0].ToString(string.Empty));
                break;

			case LobbyRequestType.GetUserReferAFriendProgress:
				CheckResponseLength(request, 4);
				m_Rewards.ReferAFriend.IsActive = true;
				m_Rewards.ReferAFriend.Progress.Current = lastResponse[0].ToDecimal(0);
				m_Rewards.ReferAFriend.Progress.Target = lastResponse[1].ToDecimal(0);
				m_Rewards.ReferAFriend.ExpireDate = DateTime.Parse(lastResponse[2].ToString(string.Empty));
				m_Rewards.ReferAFriend.Prize = new Money(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, lastResponse[3].ToDecimal(0));
				break;
			case LobbyRequestType.GetUserIsRakeBack:
				CheckResponseLength(request, 1);
				m_User.IsRakeBackPlayer = lastResponse[0].ToBool(false);
				break;
            case LobbyRequestType.GetUserDrariRoLevel:
				CheckResponseLength(request, 1);
				m_User.DrariRoLevel = lastResponse[0].ToInt(0);
                break;
			case LobbyRequestType.GetUserGCCollection:
				CheckResponseLength(request, 1);
				m_User.ParseGoldCards(lastResponse[0].ToString(string.Empty));
				break;
			case LobbyRequestType.GetServerTime:
				CheckResponseLength(request, 1);
				// A date that cannot be parsed falls back to the clock's last server time.
				m_Clock.SetServerTime(ConvertUtil.PokerNetDateStringToDateTime(lastResponse[0].ToString(string.Empty), m_Clock.LastServerTime));
				break;
			case LobbyRequestType.GetLobbyStats:
				CheckResponseLength(request, 2);
				m_Stats.TotalPlayers = lastResponse[0].ToInt(0);
				m_Stats.TotalGames = lastResponse[1].ToInt(0);
				break;
			case LobbyRequestType.GetSupportedCurrencies:
				var rcsvc  = ServiceLocator.Get<CurrencyConversionService>();

				// no currency conversions supported, run from native mode
				if (response.Count < 1)
				{
					rcsvc.IsNativeMode       = true;
					rcsvc.DisplayConversion  = false;
				}
				else
				{
					for (int j = 0; j < response.Count; j++)
					{
						// Only rows with exactly five fields are read: code, symbol, rate, decimal
						// places, rounding mode.
						if (response[j].Count() == 5)
						{
							var param = response[j];
							string	   codeText	   = param[0].ToString("Invalid");
							string	   symbol     = param[1].ToString("Invalid");
							decimal    rate      = param[2].ToDecimal(0.1M);
							int        decimalPlaces  = param[3].ToInt(2);
							var        roundingMode   = param[4].ToEnum<RoundingMode>(RoundingMode.RoundUpToNearest);

							CurrencyCode convCode   = ConvertUtil.ToEnum<CurrencyCode>(codeText, CurrencyCode.Unknown);
							DebugUtil.Assert(convCode != CurrencyCode.Unknown, "undefined currency not supported! - "+ codeText);
							// perform some basic error checking
							if (convCode != CurrencyCode.Unknown && rate != 0.1M)
							{
								rcsvc.AddCurrency(convCode, convCode.ToString(), symbol, roundingMode, decimalPlaces, rate);
							}
						}
					}
	
					// refresh after 60 minutes or so
					TimeSpan dueIn = (DateTime.UtcNow.AddMinutes(60) - DateTime.UtcNow);
					if (m_CurrencyTimer == null)
					{
						m_CurrencyTimer						   = new GenericSafeTimer ("CurrencyTimer", delegate(object x) {RefreshSupportedCurrencies();}, null, dueIn, dueIn);
						m_CurrencyTimer.Behaviour			   = SafeTimer.ReentrantBehaviour.Ignore;
						m_CurrencyTimer.EnableLogging          = false;
					} 
					else
					{
						m_CurrencyTimer.Change(dueIn, dueIn);
					}
	
					// Native mode when nothing converts or the skin forces it. With a skin default
					// currency, a user with no display currency, or one the skin forbids changing,
					// sees the skin default; a user whose display currency is not supported falls
					// back to native mode with their own conversion setting.
					if (rcsvc.ContainsConversions == false || Skin.Current.GetValue<bool>("ForceCurrencyNativeMode", false))
					{
						rcsvc.IsNativeMode                     = true;
						rcsvc.DisplayCurrency                  = CurrencyCode.Unknown;
						rcsvc.DisplayConversion                = false;
					}
					else
					{
						if (Skin.Current.DefaultCurrency != CurrencyCode.Unknown)
						{
							var cc = ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayCurrency;
							if (cc == CurrencyCode.Unknown || Skin.Current.GetValue<bool>("EnableDisplayCurrencyChange", true) == false)
							{
								rcsvc.IsNativeMode                 = false;
								rcsvc.DisplayCurrency              = Skin.Current.DefaultCurrency;
								rcsvc.DisplayConversion            = false;
							}
							else if (!rcsvc.SupportsCurrency(cc))
							{
								rcsvc.IsNativeMode                 = true;
								rcsvc.DisplayCurrency              = CurrencyCode.Unknown;
								rcsvc.DisplayConversion            = ServiceLocator.Get<GameOptionsManager>().Default.General.DisplayConversion;
							}
						}
					}
	
					if (rcsvc.ContainsConversions)
					{
						rcsvc.SetBaseCurrencyTo1To1Rate();
					}
				}
				break;
			case LobbyRequestType.LoginUser:
				CheckResponseLength(request, 2);
				// The reply holds session id, nickname, external session id, user GUID and, when a
				// fifth value is present, the last login time; the session id is given to the
				// lobby session through the SessionManager.
				ServiceLocator.Get<SessionManager>().UpdateSessionID(m_LobbySession, new SessionID(lastResponse[0].ToString(string.Empty)));
				m_User.NickName = lastResponse[1].ToString(string.Empty);
				m_User.ExternalSessionID = new SessionID(lastResponse[2].ToString(string.Empty));
				m_User.UserGuid = lastResponse[3].ToString(string.Empty);
				m_User.LoginID = m_PendingLoginUserID;
				m_User.LastPassword = m_PendingLoginUserPassword;
				if (lastResponse.Length >= 5)
				{
					m_User.LastLoginTime = ConvertUtil.PokerNetDateStringToDateTime(lastResponse[4].ToString(string.Empty), DateTime.MinValue);
				}
				m_User.IsLoggedIn = true;
				ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>().Default.User.LastUserNickName = m_User.NickName;

				m_bFirstUserTickets = true;
				m_bFirstTournamentTokens = true;

				// A login starts twelve refreshes, each subject to its own rate limit.
				RefreshConnectedGames();
				RefreshTournamentTokens();
				RefreshGameTickets();
                RefreshUserCakePoints();
				RefreshUserGoldChips();
				RefreshUserGoldCardCollection();
                RefreshUserDrariRoLevel();
				RefreshAvatarIDs();
                RefreshUserShareDrariRoStatus();
				RefreshUserUserIsRakeBack();
				RefreshNotifications();
				RefreshBankrollProtectionStatus();

				EventHelper.RaiseAsync(LoggedInChanged, this, EventArgs.Empty);
				break;
			case LobbyRequestType.IsNickNameUnique:
				CheckResponseLength(request, 1);
				// Only a true reply with an IsNickNameUniqueResult tag sets the result; otherwise
				// it stays false.
				if(lastResponse[0].ToBool(false) && request.Tag2 is IsNickNameUniqueResult)
					((IsNickNameUniqueResult)request.Tag2).Result = true;
				break;
			case LobbyRequestType.ForgotPassword:
				CheckResponseLength(request, 1);
				if (StringUtil.MatchText("OK", lastResponse[0].ToString(string.Empty))) {
					break;
				}
				break;
			case LobbyRequestType.GetIPLocationCountry:
				CheckResponseLength(request, 1);
				// The first value says whether a location was found; four values give three
				// location fields, three give two, and a false reply stores an empty IPLocation.
				if (lastResponse[0].ToBool(false))
				{
				    if (lastResponse.Length == 4)
				    {
				        CheckResponseLength(request, 4);
				        m_User.IPLocation = new IPLocation(lastResponse[1].ToString(string.Empty),
				            lastResponse[2].ToString(string.Empty),
				            lastResponse[3].ToString(string.Empty),
				            string.Empty);
				    }
				    else
				    {
				        CheckResponseLength(request, 3);
				        m_User.IPLocation = new IPLocation(lastResponse[1].ToString(string.Empty),
				            lastResponse[2].ToString(string.Empty),
				            string.Empty,
				            string.Empty);
				    }
				}
				else
				{
					m_User.IPLocation = new IPLocation();
				}
				break;
			case LobbyRequestType.GetTournamentTokens:
				{
					// find all tournament tickets
					var tickets = User.TicketsWithAvailableTournaments;
					tickets.BeginUpdate();
					try
					{
						// Clear the existing user ticket list
						tickets.Clear();
						if (response != null)
						{
							for (int i = 0; i < response.Count; ++i)
							{
								var fields = BuildKeyPairList(response[i]);
								GameTicket desc = new GameTicket();
								foreach (var item in fields)
								{
									if (StringUtil.MatchText(item.Key, "TSID"))
									{
										desc.TSID = ConvertUtil.ToIntInvariant(item.Value, -1);
										DebugUtil.Assert(desc.TSID != -1, "invalid TSID");
									}
									else if (StringUtil.MatchText(item.Key, "TournamentID"))
									{
										desc.TicketID = item.Value;
										DebugUtil.Assert(desc.TicketID != "-1", "invalid TicketID");
									}
								}
								if (desc.IsValid)
									tickets.Add(desc);
							}
						}
					}
					finally
					{
						tickets.EndUpdate();
						User.InvalidateProperty("TicketsWithAvailableTournaments");
						// Counts distinct TSIDs, e.g. tokens with TSIDs 5, 5 and 9 give 2.
						User.TicketsCount = tickets.Select(t => t.TSID).Distinct().Count();
					}

					if (m_bFirstTournamentTokens && tickets.Count > 0)
					{
						m_bFirstTournamentTokens = false;
						AddUserNotification(new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Notification_TournamentTicketCount, tickets.Count));
					}
				}
				break;
			case LobbyRequestType.GetUserTickets:
				{
					BindableList<GameTicket> tickets = User.AllTickets;
					tickets.BeginUpdate();
					try
					{
						tickets.Clear();
						// Each row is ticket id then TSID.
						for (int i = 0; i < response.Count; ++i)
						{
							GameTicket desc = new GameTicket();
							desc.TicketID	  = response[i][0].ToString(string.Empty);
							desc.TSID		  = response[i][1].ToInt(-1);
							DebugUtil.Assert(desc.TSID != -1, "invalid TSID");
							DebugUtil.Assert(desc.TicketID != "-1", "invalid TicketID");
							if (desc.IsValid)
								tickets.Add(desc);
						}
					}
					finally
					{
						tickets.EndUpdate();
						User.InvalidateProperty("AllTickets");
					}
				}
				break;
			case LobbyRequestType.GetConnectedTables:
				// take these game active records out of the bindable list
				GameActiveRecord[] oldActiveRecords    = new GameActiveRecord[User.ActiveGames.Count];
				BindableList<GameActiveRecord> activeGames         = User.ActiveGames;
				activeGames.BeginUpdate();
				try
				{
					// The old records are kept so ProcessConnectedGames can compare them with the
					// rebuilt list.
					activeGames.CopyTo(oldActiveRecords,0);
					activeGames.Clear();
					for (int i = 0; i < response.Count; ++i)
					{
						var list                     = BuildKeyPairList(response[i]);
						var r                        = new GameActiveRecord();
						r.UpdateValues(list);
						var sessionId                = r.GetValue("TableSessionID", SessionID.Empty.ToString());
						var host                     = r.GetValue("HostName", string.Empty);
						var port                     = r.GetValue("PortNo", -1);

						DebugUtil.Assert(!string.IsNullOrEmpty(host), "invalid host");
						DebugUtil.Assert(port != -1, "invalid port");

						// Only records with a session id, host and port are kept; others are
						// logged and dropped.
						if (!string.IsNullOrEmpty(sessionId) && port != -1 && !string.IsNullOrEmpty(host))
						{
							r.SessionID		     = new SessionID(sessionId);
							r.HostInfo		     = new HostAndPort(host, port);
							activeGames.Add(r);
						}
						else
						{
							LogWarning("Invalid data for connected table response: " + StringUtil.PrintArray(list));
						}
					}
				}
				finally
				{
					activeGames.EndUpdate();

					// kick off a connected game process task to re-jig game windows
					object[] taskState = new object[] { request.Tag2, oldActiveRecords };
					// Started in the finally so the game windows are reconciled even if a row
					// failed to parse; the tag is the header given to RefreshConnectedGames, or
					// null.
					ServiceLocator.Get<TaskManager>().CreateTask(this, "ProcessConnectedGames", ProcessConnectedGames, taskState);
				}
				break;
			case LobbyRequestType.JoinRingTable:
				{
					CheckResponseLength(request, 1);
					ZoneHeader tableZone = request.Tag2 as ZoneHeader;
					var sessionManager = ServiceLocator.Get<SessionManager>();
					// Finds or makes the session for the zone from Tag2 and gives it the session
					// id from the reply; the tournament case below does the same.
					var session = sessionManager.FindFirst(tableZone, true, true, LobbyRequestType.JoinRingTable.ToString());
					var sessionId = new SessionID(((object)lastResponse[0]).ToString());
					sessionManager.UpdateSessionID(session, sessionId);
				}
				break;

			case LobbyRequestType.JoinTournamentTable:
				{
					CheckResponseLength(request, 1);
					ZoneHeader tableZone2 = request.Tag2 as ZoneHeader;
					var sessionManager2 = ServiceLocator.Get<SessionManager>();
					var session2 = sessionManager2.FindFirst(tableZone2, true, true, LobbyRequestType.JoinTournamentTable.ToString());
					var sessionId2 = new SessionID(((object)lastResponse[0]).ToString());
					sessionManager2.UpdateSessionID(session2, sessionId2);
				}
				break;

			case LobbyRequestType.RegisterTournamentUser:
				{
					CheckResponseLength(request, 1);

					GameHeader hdr = request.Tag2 as GameHeader;
					DebugUtil.AssertNotNull(hdr);

					RegistrationRecord record = null;
					// Clears the pending request and stores the registered session id; if the
					// record is gone, e.g. cleared by a disconnect, the reply is only logged.
					using (m_Lock.SafeEnter())
					{
						if (m_RegisteredGames.TryGetValue(hdr, out record))
						{
							record.PendingRequest = null;
							record.RegisteredSessionID = new SessionID(lastResponse[0].ToString());
						}
						else
						{
							LogWarning("Register user response, but reg record not found! " + hdr.Title);
							return;
						}
					}

					bool startedTournament = true;
					if (hdr is TournamentHeader)
					{
						TournamentHeader tournament = (TournamentHeader)hdr;
						// Only a tournament still in Registering state gets its registration
						// session id and opens its game and registration zone.
						if (tournament.State != TournamentState.Registering)
						{
							startedTournament = false;
						}
					}

					if (startedTournament)
					{
						var sessionManager = ServiceLocator.Get<TORRILOR.Net.SessionManager>();
						var registrationSession = sessionManager.FindFirst(hdr.RegistrationZone, true, true, LobbyRequestType.RegisterTournamentUser.ToString());
						DebugUtil.AssertNotNull(registrationSession);
						sessionManager.UpdateSessionID(registrationSession, record.RegisteredSessionID);
						var gameManager = ServiceLocator.Get<TORRILOR.Game.GameManager>();
						gameManager.OpenGameOnly(hdr, NamedArgumentList.Empty);
						gameManager.Open(hdr, hdr.RegistrationZone, TORRILOR.View.GameViewShowMode.None, NamedArgumentList.Empty);
					}

					hdr.IsUserRegistered  = true;

					LogChannel.Info("DefaultLobbyController::OnHandleResponse. Registered user for : " + hdr.Title + "(IsUSerRegistered:true)");

					// Refreshes the tournament, its player list, tokens and connected games, then
					// posts a notification and raises RegisteredForGame.
					Refresh(hdr);
					RefreshZone(hdr.DefaultZone, "Players", false);
					RefreshTournamentTokens();
					RefreshConnectedGames();

					string text = ".";
					if (hdr is TournamentHeader)
					{
						text = " " + ((TournamentHeader)hdr).Description + ".";
                        ((TournamentHeader)hdr).IsUserEliminated = false;
						LogChannel.Info("DefaultLobbyController::OnHandleResponse. Registered user for : " + hdr.Title + "(IsUserEliminated:true)");
					}
                    AddGameNotification(hdr, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Notification_TournamentRegistrationSuccess, text), GameNotification.GameNotificationType.TournamentRegistration);
					var tournyArgs = new TournamentRegistrationEventArgs(hdr as TournamentHeader);
					EventHelper.RaiseAsync(RegisteredForGame, this, tournyArgs);
				}
				break;

			case LobbyRequestType.UnregisterTournamentUser:
				{
					GameHeader hdr = request.Tag2 as GameHeader;
					DebugUtil.AssertNotNull(hdr);

					using (m_Lock.SafeEnter())
					{
						RegistrationRecord record;
						// The record is removed and the header marked unregistered under the lock.
						if (m_RegisteredGames.TryGetValue(hdr, out record))
						{
							m_RegisteredGames.Remove(hdr);
							hdr.IsUserRegistered = false;
						}
					}

					// When not logged in we specifically pass an Anonymous session
					// id as a parameter. Prevent this from closing non-owned sessions
					bool clearedSessions = false;
					var gameManager = ServiceLocator.Get<GameManager>();
					var sessionManager = ServiceLocator.Get<SessionManager>();

					GameBase game = gameManager.Find(hdr);
					if (game != null)
					{
						bool zoneClosed = false;

						int i = 0;
						// Zones with no open views are closed, clearing their sessions first; the
						// index moves on only for kept zones, and the loop stops if closing a zone
						// disposed the game.
						while (i < game.ZoneCount)
						{
							var zone = game.GetZoneAt(i);
							if (zone == null || gameManager.FindAllViews(zone).Count > 0)
							{
								++i;
								continue;
							}

							zoneClosed = true;
							foreach (var session in sessionManager.Find(zone.Header))
							{
								sessionManager.ClearSessionID(session);
								clearedSessions = true;
							}

							zone.Close("no views open in unregister tournament");

							if (game.IsDisposed)
								break;
						}

						// When every zone still had views, the registration zone's sessions are
						// cleared and that zone alone is closed.
						if (!zoneClosed)
						{
							foreach (var session in sessionManager.Find(hdr.RegistrationZone))
							{
								sessionManager.ClearSessionID(session);
								clearedSessions = true;
							}

							Zone registrationZone;
							{
								registrationZone = game.FindZone(hdr.RegistrationZone);
								if (registrationZone != null) {
									registrationZone.Close("closing registration zone fron unregistertournament handler");
								}
							}
						}
					}
					DebugUtil.Assert(clearedSessions, "session not cleared correctly");

					Refresh(hdr);
					RefreshZone(hdr.DefaultZone, "Players", false);
					RefreshGameTickets();
					RefreshTournamentTokens();
					RefreshConnectedGames();

					string text = ".";
					if (hdr is TournamentHeader)
					{
						text = " " + ((TournamentHeader)hdr).Description + ".";
					}
                    AddGameNotification(hdr, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Notification_TournamentUnregistrationSuccess, text), GameNotification.GameNotificationType.TournamentUnregistration);
					EventHelper.RaiseAsync(UnRegisteredForGame, this, EventArgs.Empty);
				}
				break;

			case LobbyRequestType.IsFeatureSupportedForSite:
				if (request.Tag2 != null)
				{
					// The feature code in Tag2 is parsed back by name; the entry is created if
					// missing and marked enabled when the first value is non-zero, with
					// LastRefresh set to now.
					FeatureCode code = (FeatureCode)Enum.Parse(typeof(FeatureCode), request.Tag2.ToString());
					Feature feature = new Feature(code);
					if (!m_Features.ContainsKey(code))
					{
						m_Features.Add(code, feature);
					}
					else
					{
						feature = m_Features[code];
					}
					feature.IsEnabled = Convert.ToBoolean(lastResponse[0].ToInt(0));
					feature.LastRefresh = DateTime.UtcNow;
					m_Features[code] = feature;
				}
				break;

			case LobbyRequestType.GetSupportedFeaturesForSite:
				CheckResponseLength(request, 1);
				// Every FeatureCode value is enabled exactly when its name appears in the first
				// row, e.g. a reply of REWARDS and GCRACE enables those two and disables all
				// others, all with LastRefresh set to now.
				foreach (FeatureCode featureCodeItem in Enum.GetValues(typeof(FeatureCode)).Cast<FeatureCode>())
				{
					Feature feature = new Feature(featureCodeItem);
					if (!m_Features.ContainsKey(featureCodeItem))
					{
						m_Features.Add(featureCodeItem, feature);
					}
					else
					{
						feature = m_Features[featureCodeItem];
					}
					feature.IsEnabled = request.Response[0].Any(f => f.ToString().Equals(featureCodeItem.ToString()));
					feature.LastRefresh = DateTime.UtcNow;
					m_Features[featureCodeItem] = feature;
				}
				break;
            case LobbyRequestType.GetGXProposition:
            {
                CheckResponseLength(request, 1);
                var proposition = request.Tag2 as GoldExchangeProposition;
                
                DebugUtil.AssertNotNull(proposition);
                proposition.ErrorCode = lastResponse[0].ToEnum<LobbyGoldExchangeErrorCode>(LobbyGoldExchangeErrorCode.Unknown);
                // Id and price are read only when the error code is None, and need three values.
                if (proposition.ErrorCode == LobbyGoldExchangeErrorCode.None)
                {
                    CheckResponseLength(request, 3);
                    proposition.PropositionId = lastResponse[1].ToInt(-1);
                    proposition.Price = lastResponse[2].ToDecimal(-1.0M);
                }

                m_GoldExchange.AddOrUpdateProposition(proposition);
                
            }
            break;
            case LobbyRequestType.PostGXBuyProposition:
                {
                    CheckResponseLength(request, 1);
                    var proposition = request.Tag2 as GoldExchangeProposition;

                    DebugUtil.AssertNotNull(proposition);
                    proposition.ErrorCode = lastResponse[0].ToEnum<LobbyGoldExchangeErrorCode>(LobbyGoldExchangeErrorCode.Unknown);
                    m_GoldExchange.AddOrUpdateProposition(proposition);
                   
                }
                break;
			case LobbyRequestType.GenerateUserSecurityToken:
				CheckResponseLength(request, 1);
				m_User.SecurityToken = lastResponse[0].ToString(String.Empty);
				break;
            case LobbyRequestType.GetCakePointRatesInfo:
            {
                CheckResponseLength(request, 3);

                var currency = (CurrencyCode) request.Tag;
                
                // Each target defaults to -1 when unreadable; the info is cached under the
                // currency from Tag so the waiting caller can read it.
                var minTournyRakeTarget = lastResponse[0].ToDecimal(decimal.MinusOne);
                var minSatelliteRakeTarget = lastResponse[1].ToDecimal(decimal.MinusOne);
                var minCapReductionTarget = lastResponse[2].ToDecimal(decimal.MinusOne);

                CakePointRatesInfo.Cache(new CakePointRatesInfo(currency, minTournyRakeTarget, minSatelliteRakeTarget, minCapReductionTarget));
                break;
            }

			// Throw away unhandled responses
			case LobbyRequestType.SetSiteSkinID:
			case LobbyRequestType.CRMLogin:
			case LobbyRequestType.CRMClientCommand:
			case LobbyRequestType.CRMQueryClientConnected:
			case LobbyRequestType.CRMBanUserChat:
			case LobbyRequestType.CreateBasicUser:
			case LobbyRequestType.QueryEmailExists:
            case LobbyRequestType.QuerySignupCodeExists:
			case LobbyRequestType.GetUserCakeSlices:
			case LobbyRequestType.UpdateAvatarID:
            case LobbyRequestType.RegisterTournamentUserAsync:
            case LobbyRequestType.CancelTournamentRegistration:
				break;
			}
		}
		catch (Exception exc)
		{
            LogChannel.Error(exc, null, null);
			ExceptionUtil.Swallow(exc);
		}
	}

	/// <summary>
	/// Reads twelve values by position; the prize type is parsed by enum name and the start date in
	/// the current culture, so bad text throws and is caught by OnHandleResponse.
	/// </summary>
	LoyaltyLevelDetails ParseLoyaltyLevelDetails(IMsgParameter[] details)
	{
		LoyaltyLevelDetails result = new LoyaltyLevelDetails
		{
            Level = details[0].ToInt(0),
			TiersRequired = details[1].ToInt(0),
			TiersCompleted = details[2].ToInt(0),
			FppRequired = details[3].ToDecimal(0),
			FppCompleted = details[4].ToDecimal(0),
            PrizeType = (PrizeType)Enum.Parse(typeof(PrizeType), details[5].ToString()),
			StartDate = DateTime.Parse(details[6].ToString()),
			SuperTurboPrize = details[7].ToDecimal(0),
			SuperTurboPrizeDays = details[8].ToInt(0),
			TurboPrize = details[9].ToDecimal(0),
			TurboPrizeDays = details[10].ToInt(0),
			GuaranteedPrize = details[11].ToDecimal(0)
		};
        return result;
	}

    /// <summary>
    /// Records are separated by '|' and fields by ','; seven fields per record: bonus type,
    /// completion date (invariant), level, prize, prize type, tiers completed, tiers required. E.g.
    /// level "3" and prize "25.5" give Level 3 and 25.5 in the base currency, converted to the
    /// display currency unless the prize type is GoldChips.
    /// </summary>
    BindableList<LoyaltyLevelPrize> ParseLoyaltyLevelHistory(string details)
    {
        var result = new BindableList<LoyaltyLevelPrize>(true);
        if (String.IsNullOrEmpty(details))
            return result;

        var levelLines = details.Split(new [] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var line in levelLines)
        {
            var parts = line.Split(',');
            var prize = new LoyaltyLevelPrize
            {
                BonusType = (BonusType) Enum.Parse(typeof (BonusType), parts[0]),
                DateCompleted = DateTime.Parse(parts[1], CultureInfo.InvariantCulture),
                Level = Int32.Parse(parts[2]),
                Prize = new Money(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, Decimal.Parse(parts[3], CultureInfo.InvariantCulture)),
                PrizeType = (PrizeType) Enum.Parse(typeof (PrizeType), parts[4]),
                TiersCompleted = Int32.Parse(parts[5]),
                TiersRequired = Int32.Parse(parts[6])
            };
            // prizes other than gold chips are shown in the display currency
            if (prize.PrizeType != PrizeType.GoldChips)
            {
                prize.Prize = BaseTORRILORService<CurrencyConversionService>.FromService.Convert(
                    BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency,
                    BaseTORRILORService<CurrencyConversionService>.FromService.DisplayCurrency,
                    Decimal.Parse(parts[3], CultureInfo.InvariantCulture));
            }
            result.Add(prize);
        }

        return result;
    }

    /// <summary>
    /// Same '|' and ',' layout with five fields: bonus code, expiry date (current culture), paid
    /// amount, bonus amount and remaining points. The query is deferred, so parsing happens when it
    /// is enumerated while adding to the result.
    /// </summary>
    BindableList<PendingBonusDetails> ParseBonusDetails(string details)
    {
        if (String.IsNullOrEmpty(details))
            return new BindableList<PendingBonusDetails>(true);

        var parsedDetails = from line in details.Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)
                            let parts = line.Split(',')
                            select new PendingBonusDetails
                                       {
                                           BonusCode = parts[0],
                                           ExpireDate = DateTime.Parse(parts[1]),
                                           PaidAmount = new Money(
											   BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, 
											   Decimal.Parse(parts[2], CultureInfo.InvariantCulture)),
                                           BonusAmount = new Money(BaseTORRILORService<CurrencyConversionService>.FromService.BaseCurrency, Decimal.Parse(parts[3], CultureInfo.InvariantCulture)),
                                           FppRemaining = Decimal.Parse(parts[4], CultureInfo.InvariantCulture),
                                       };
		var result = new BindableList<PendingBonusDetails>(true);
		result.Add(parsedDetails);
		return result;
    }


	/// <summary>
	/// Splits each parameter into key and value; the result has one pair per parameter, in order.
	/// </summary>
	private KeyValuePair<string, string>[] BuildKeyPairList(IMsgParameter[] array)
	{
		KeyValuePair<string, string>[] list = new KeyValuePair<string, string>[array.Length];
		for (int i = 0; i < array.Length; ++i)
		{
			string idx; string val;
			array[i].ToKeyValue_String(out idx, out val);
			list[i] = new KeyValuePair<string, string>(idx, val);
		}
		return list;
	}

	/// <summary>
	/// Logs every failed reply, then handles the request types that need more than that.
	/// </summary>
	void OnHandleResponseError(LobbyRequest request, LobbyRequestType reqType, List<IMsgParameter[]> response, IMsgParameter[] lastResponse)
	{
		LogError(string.Format("Lobby Response Error! - {0} (Code-> {1} : Desc-> {2}) - {3}",
			request.ReqID, request.LastErrorCode, request.LastErrorDetails, ArrayHelper.ElementsToString(lastResponse)));

		switch (reqType)
		{
		case LobbyRequestType.RegisterTournamentUser:
			{
				GameHeader hdr = request.Tag2 as GameHeader;
				DebugUtil.AssertNotNull(hdr);

				using (m_Lock.SafeEnter())
				{
					RegistrationRecord record;
					if (m_RegisteredGames.TryGetValue(hdr, out record))
					{
						// Clearing the pending request lets the next RegisterForGame send a new
						// request instead of returning this failed one.
						record.PendingRequest = null;
					}
				}

				// ErrAsyncPending shows nothing; bankroll protection failures get their own system
				// messages, others a dialog.
				if(request.LastErrorCode != LobbyErrorCode.ErrAsyncPending)
					switch(request.LastErrorCode)
					{
						case LobbyErrorCode.Exception:
							ShowErrorMessage(ErrorFormatUtil.FormatMessage(request), new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentRegisterationFailedTitle));
							break;
						case LobbyErrorCode.ErrForcedBankrollProtectionFailure:
							EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentForcedBankrollProtection), TimeSpan.FromSeconds(15));
							break;
						case LobbyErrorCode.ErrBankrollProtectionFailure:
							EventHelper.RaiseAsync(OnSystemMessage, new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentBankrollProtection), TimeSpan.FromSeconds(15));
							break;
						default:
							var existingErrorMessage = (string)new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentRegisterationFailedTitle) + Environment.NewLine + Environment.NewLine + 
								(string)ErrorFormatUtil.FormatMessage(request);
							ShowErrorMessage(TranslatedText.FromString(existingErrorMessage), new TranslatedText(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentRegisterationFailedTitle));
							break;
					}
			}
			break;
		case LobbyRequestType.UnregisterTournamentUser:
			// Ticket and token lists are refreshed after a failed unregister; a generic Exception
			// code gets a plain failure dialog, other codes add the formatted error.
			RefreshGameTickets();
			RefreshTournamentTokens();
			if ((request.LastErrorCode == LobbyErrorCode.Exception))
			{
				// Generic .Net error. Don't tell the user their internet dropped.
                ShowErrorMessage(new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.DialogUserMessages_FailedTournamentUnRegistration));
				return;
			}
			TranslatedText messageHeader = TranslatedText.FromString(TORRILOR.Localization.Translator.Translate(TORRILOR.Localization.TranslationId.Lobby_Error_TournamentUnregisterationFailed, string.Empty, string.Empty) + "\r\n\r\n" + (string)ErrorFormatUtil.FormatMessage(request));
			ShowErrorMessage(messageHeader);
			break;

        case LobbyRequestType.GetSupportedCurrencies:
            var rcsvc              = ServiceLocator.Get<CurrencyConversionService>();
            rcsvc.IsNativeMode     = true;
            rcsvc.DisplayConversion = false;
            LogChannel.Warning("GetSupportedCurrencies lobby response failed. Retry in 1 minute");

            // try this again after a minute
			var dueIn = (DateTime.UtcNow.AddMinutes(1) - DateTime.UtcNow);
			if (m_CurrencyTimer == null)
			{
				m_CurrencyTimer = new GenericSafeTimer("CurrencyTimer", delegate (object x) { RefreshSupportedCurrencies(); }, null, dueIn, dueIn);
				m_CurrencyTimer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;
				m_CurrencyTimer.EnableLogging = false;
			}
			else
			{
				m_CurrencyTimer.Change(dueIn, dueIn);
			}

            break;

		}
	}

	/// <summary>
	/// centralise all logging so that we can add features easily
	/// </summary>
	void LogError(Exception exc, string message)
	{
		Log.Error(exc, message, LogCategory);
	}
	void LogError(string message)
	{
		Log.Error(message, LogCategory);
	}

	void LogWarning(string message)
	{
		Log.Warning(message, LogCategory);
	}

	void LogInfo(string message)
	{
		Log.Info(message, LogCategory);
	}

	/// <summary>
	/// Logs the text and shows an OK dialog on the UI thread through the default dialog services;
	/// without that service nothing is shown.
	/// </summary>
	void ShowErrorMessage(TranslatedText message, TranslatedText caption = null)
	{
        caption = caption ?? new TranslatedText(TORRILOR.Localization.TranslationId.MessageBox_Title_Default);

		LogInfo("Show Lobby Message=> " + message.ToString());
		EventHelper.RaiseAsync(new UIAction(delegate()
		{
			// Let the lobby's MessageServices handle the error alert dialog. 
			IDialogServices dlg = (IDialogServices)ServiceLocator.Get<IDefaultDialogServices>();
			if ( dlg != null ) // may not exist in all applications
				dlg.ShowMessage( message, caption, TORRILOR.View.PMessageBoxButton.OK );
		}));
	}

	/// <summary>
	/// Adds a notification when an IUserNotificationService is registered, and does nothing
	/// otherwise; the game variant below also links the header.
	/// </summary>
	void AddUserNotification(TranslatedText message)
	{
		IUserNotificationService userSvc = ServiceLocator.Get<IUserNotificationService>();
		if (userSvc != null)
			userSvc.Add(new UserNotification(message.ToString()));
	}

	void AddGameNotification(GameHeader hdr, TranslatedText message, GameNotification.GameNotificationType notificationType)
	{
		IUserNotificationService userSvc = ServiceLocator.Get<IUserNotificationService>();
		if (userSvc != null)
			userSvc.Add(new GameNotification(hdr, message.ToString()) { NotificationType = notificationType });
	}

	void OnHandleResponseCancel(LobbyRequest request, LobbyRequestType reqType, List<IMsgParameter[]> response, IMsgParameter[] lastResponse)
	{
	}

	/// <summary>
	/// Only one lobby session may be owned by this controller.
	/// </summary>
	bool ISessionOwner.AllowMultiple { get { return false; } }

	IEnumerable<Session> IOwner<Session>.OwnershipList
	{
		get { return ServiceLocator.Get<SessionManager>().Find((ISessionOwner)this); }
	}

	#endregion

	#region Connected games

	/// <summary>
	/// Runs on a task: reconciles the user's active games after a connected-tables reply, first
	/// clearing flags taken from the old records and then opening or tagging games for the current
	/// ones. Returns at once if another run is going on or the GameLobby is not connected. The
	/// state array holds the requested TournamentHeader or null, then the old records.
	/// </summary>
	void ProcessConnectedGames(Task task, object state)
	{
		if (m_bProcessingConnectedGames)
			return;
		m_bProcessingConnectedGames = true;

		LogChannel.Info("ProcessConnectedGames started");

		try
		{
			var lobby = ServiceLocator.Get<GameLobby>();
			if (!lobby.IsConnected)
				return;

			object[] args = state as object[];
			DebugUtil.AssertNotNull(args);
			DebugUtil.Assert(args != null && args.Length >= 2, "invalid number of parameters");
			if (args == null || args.Length < 2)
				return;
			var requestHdr        = args[0] as TournamentHeader;
			var oldActiveRecords  = args[1] as GameActiveRecord[];

			//Proccess game active records
			UpdateActiveGames(lobby, oldActiveRecords);
			ProcessActiveGames(lobby, requestHdr);
		}
		catch (Exception exc)
		{
			LogChannel.Error(exc," ProcessConnectedGames Exception ");
		}
		finally
		{
			m_bProcessingConnectedGames = false;
		}
	}

	/// <summary>
	/// For each old record whose session id is still among the current active games, tournament
	/// headers lose their registration record (unless a register request is pending) and their
	/// seated and registered flags, while ring headers lose their seated flag. Then every
	/// registration record whose tournament has no active record is removed and its header marked
	/// unregistered.
	/// </summary>
	private void UpdateActiveGames(GameLobby lobby, GameActiveRecord[] oldActiveRecords)
	{
		try
		{
			if (oldActiveRecords != null)
			{
				LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - Games number: " + oldActiveRecords.Length);
				// Clear out the isgameactive bits in headers
				for (int i = 0; i < oldActiveRecords.Length; ++i)
				{
					if (m_User.ActiveGames.FindAll((r) => r.SessionID.Equals(oldActiveRecords[i].SessionID)).Count > 0)
					{
						var oldTournamentID = oldActiveRecords[i].GetValue<int>("TournamentID", -1);
						var oldTableID = oldActiveRecords[i].GetValue<int>("TableID", -1);
	
						LogChannel.Info(String.Format("ProcessConnectedGames-UpdateActiveGames - TournamentID: {0} and TableID: {1}",oldTournamentID,oldTableID));
	
						if (oldTournamentID != -1)
						{
							var oldTourneyHdr = lobby.Find(oldTournamentID.ToString(), typeof(TournamentHeader)) as TournamentHeader;
							DebugUtil.AssertNotNull(oldTourneyHdr);
							if (oldTourneyHdr != null)
							{
								LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - Header found in lobby: " + oldTourneyHdr.Title);
	
								using (m_Lock.SafeEnter())
								{
									if (m_RegisteredGames.ContainsKey(oldTourneyHdr) && m_RegisteredGames[oldTourneyHdr].PendingRequest == null)
									{
										m_RegisteredGames.Remove(oldTourneyHdr);
										LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - m_RegisteredGames.ContainsKey(header) . Deleting header");
									}
								}
	
								oldTourneyHdr.IsUserSeated = false;
								oldTourneyHdr.IsUserRegistered = false;
								LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - (IsUserSeated:false/IsUserRegistered:false)");
							}
						}
						else
						{
							var oldRingGameHeader = lobby.Find(oldTableID.ToString(), typeof(RingGameHeader)) as RingGameHeader;
							DebugUtil.AssertNotNull(oldRingGameHeader);
							if (oldRingGameHeader != null)
							{
								// Was already open previously...
								oldRingGameHeader.IsUserSeated = false; // set state quietly
							}
						}
					}
				}
			}
	
			using (m_Lock.SafeEnter())
			{
				var oldRegHdrs = new List<GameHeader>(m_RegisteredGames.Keys);
				foreach (var oldRegHdr in oldRegHdrs)
				{
					// The keys are cast to TournamentHeader, as RegisterForGame and
					// ProcessActiveGames only add tournament headers.
					if (m_User.ActiveGames.FindAll((r) => ((TournamentHeader)oldRegHdr).TournamentID == r.GetValue<int>("TournamentID", -1)).Count == 0)
					{
						m_RegisteredGames.Remove(oldRegHdr);
						LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - Removing old registered game: " + oldRegHdr.Title);
						oldRegHdr.IsUserRegistered = false; // set state quietly
						LogChannel.Info("ProcessConnectedGames-UpdateActiveGames - After Removing old registered game: " + oldRegHdr.Title + ".IsUSerRegistered: false");
					}
				}
			}
		}
		catch (Exception exc)
		{
			LogChannel.Error(exc,"ProcessConnectedGames-UpdateActiveGames Exception");
		}
	}

	/// <summary>
	/// Walks the current active games, stopping as soon as the lobby is disconnected or logged out,
	/// and skipping records without a valid session id. A tournament record restores the
	/// registration record and flag and opens its table or registration zone; a ring record opens
	/// the table. With a requested header, only that tournament is handled and ring games are
	/// skipped.
	/// </summary>
	private void ProcessActiveGames(GameLobby lobby, TournamentHeader requestHdr)
	{
		bool openedheader = false;
		try
		{
			for (int i = 0; i < m_User.ActiveGames.Count; ++i)
			{
				if (!lobby.IsConnected || !lobby.IsLoggedIn) {
					LogChannel.Info("ProcessConnectedGames-ProcessActiveGames. Return because the lobby is not connected 1");
					return;
				}

				var activeGameRecord = m_User.ActiveGames[i];
				DebugUtil.AssertNotNull(activeGameRecord);

				var newTournamentID = activeGameRecord.GetValue<int>("TournamentID", -1);
				var newTableID = activeGameRecord.GetValue<int>("TableID", -1);

				LogChannel.Info(String.Format("ProcessConnectedGames-ProcessActiveGames - loop useractive games.Current TournamentID: {0} and TableID: {1}", newTournamentID, newTableID));

				if (!activeGameRecord.SessionID.IsValid)
				{
					LogChannel.Warning("ProcessConnectedGames-ProcessActiveGames - Active game record has invalid session id, skipping");
					continue;
				}
	
				if (newTournamentID != -1)
				{
					TournamentHeader tournyHdr = lobby.Find(newTournamentID.ToString(), typeof(TournamentHeader)) as TournamentHeader;
					if (tournyHdr == null)
					{
						LogChannel.Info("ProcessConnectedGames-ProcessActiveGames - On the loop of useractive games. Tournament header not found:"+ newTournamentID);
						// If the connected table doesn't exist in the lobby, try force-loading it before we do anything else
						if (!lobby.IsConnected || !lobby.IsLoggedIn) {
							LogChannel.Info("ProcessConnectedGames-ProcessActiveGames return because the lobby is not connected 2");
							return;
						}
						// The third argument asks the lobby to load the header it does not have;
						// the tournament is then refreshed, waiting up to 5 s.
						tournyHdr = lobby.Find(newTournamentID.ToString(), typeof(TournamentHeader), true) as TournamentHeader;
						DebugUtil.AssertNotNull(tournyHdr);
						if (tournyHdr == null)
						{
							LogWarning("ProcessConnectedGames-ProcessActiveGames - Couldn't find tournament " + newTournamentID + ". Failed to open connected game");
							continue;
						}
						if (!SyncUtil.WaitOne(Refresh(tournyHdr).Completed, 5000, false))
							LogWarning("ProcessConnectedGames-ProcessActiveGames - Timeout waiting for single tournament refresh");
					}

					// Make sure the tournament header is valid and in registration or table sets
					// Stop processing of other tournaments only once we've updated the active opened tournament state for tracking states.
					if (requestHdr != null)
					{
						if (requestHdr.TournamentID != tournyHdr.TournamentID) 
						{
							LogChannel.Info(String.Format("ProcessConnectedGames-ProcessActiveGames - On the loop of useractive games CONTINUE TournamentID: {0} and TableID: {1}", newTournamentID, newTableID));
							continue;
						}
					}
					else
					{
						openedheader = true;
					}

					using (m_Lock.SafeEnter())
					{
						RegistrationRecord regRecord = null;
						if (!m_RegisteredGames.TryGetValue(tournyHdr, out regRecord))
						{
							LogChannel.Info("ProcessConnectedGames-ProcessActiveGames - No registered games for the tournament. Adding a registration record for header:"+tournyHdr.Title);
							regRecord = new RegistrationRecord(tournyHdr);
							m_RegisteredGames.Add(tournyHdr, regRecord);
						}
						
						// The registration record is created if needed and given the record's
						// session id, so IsRegistered reads true.
						regRecord.RegisteredSessionID = activeGameRecord.SessionID;
						tournyHdr.IsUserRegistered    = true;
						LogChannel.Info("ProcessConnectedGames-ProcessActiveGames - No registered games for the tournament. After adding a registration record for header:"+tournyHdr.Title + " IsUserRegistered:true ");
					}


					// Note that we can fall to this stage if user relogs to lobby while they are in a close wait state
					// Need to terminate this game and remove it from our active games list!
					// Otherwise the bad xcc will keep reopening this tournament window.
					var windowManager = ServiceLocator.Get<TORRILOR.Game.IWindowManager>();
					// A running tournament whose window was recently closed and that allows no
					// re-entry is not reopened.
					if (tournyHdr.State == TournamentState.Running && windowManager.IsRecentlyClosed(tournyHdr) && !tournyHdr.IsReEntryAllowed)
					{
						LogChannel.Info(String.Format("ProcessConnectedGames-ProcessActiveGames - Do not open tournament becaused recently closed. Tourny:{0} - {1}", tournyHdr.Title, tournyHdr.TournamentID));
						continue;
					}
	
					if (newTableID != -1)
					{
						OpenTournamentTable(lobby, tournyHdr, activeGameRecord.SessionID, newTournamentID, newTableID);
					}
					else if (newTableID == -1 || tournyHdr.State == TournamentState.Registering)
					{
						OpenRegistrationZone(tournyHdr, activeGameRecord.SessionID);
					}
					else
					{
						OpenTournamentTable(lobby, tournyHdr, activeGameRecord.SessionID, newTournamentID, newTableID);
					}
				}
				else
				{
					// Ring games...
					if (requestHdr != null)
					{
						LogChannel.Info(String.Format("ProcessConnectedGames-ProcessActiveGames - Refresh request is coming for a tournament lobby ignore ring games! Tournamentid: {0} and Tableid: {1}", newTournamentID, newTableID));
						continue; // Asking to re-open just a tourny, ignore ring games
					}
	
					OpenRingGameTable(lobby, newTableID);
				}
			}
			return;
		}
		catch (Exception exc)
		{
			LogChannel.Error(exc, " ProcessConnectedGames-ProcessActiveGames Exception ");
			return;
		}
		finally
		{
			if (requestHdr != null && !openedheader)
			{
				requestHdr.IsUserRegistered = false;
				requestHdr.IsUserSeated = false;
				LogChannel.Info("ProcessActiveGames - Inside the finally (IsUserRegistered:false/IsUserSeated:false)");
			}
		}
		
	}

	/// <summary>
	/// Opens the tournament game, finds or makes the registration zone's session and gives it the
	/// session id only when no session holds that id already, then opens the registration zone.
	/// </summary>
	private void OpenRegistrationZone(TournamentHeader tournyHdr, SessionID sessionID) {
		LogChannel.Info(String.Format("ProcessConnectedGames-OpenRegistrationZone - No table provided or registering. Tournament: {0} and TournamentId: {1}",tournyHdr.Title, tournyHdr.TournamentID));
			
		var gameManager									= ServiceLocator.Get<GameManager>();
		DebugUtil.AssertNotNull(gameManager.OpenGameOnly(tournyHdr, NamedArgumentList.Empty));

		var sessionManager = ServiceLocator.Get<SessionManager>();
		// Open the registration zone, open the game if not already open
		// Transfer the session ownership by finding first existing NULL owned session for
		// the registration zone	

		var regSession = sessionManager.FindFirst(tournyHdr.RegistrationZone, true , true, "DefaultLobbyController.OpenRegistrationZone");
		DebugUtil.AssertNotNull(regSession);
		if (sessionManager.Find(sessionID) == null)
		{
			sessionManager.UpdateSessionID(regSession, sessionID);
			LogChannel.Info(String.Format("ProcessConnectedGames-OpenRegistrationZone - Session manager not found a session id for the registration. Executed UpdateSessionID"));
		}
		gameManager.OpenZoneOnly(tournyHdr.RegistrationZone, NamedArgumentList.Empty);

		LogChannel.Info(String.Format("ProcessConnectedGames-OpenRegistrationZone - After OpenZoneOnly. Tournament: {0} and TournamentId: {1}", tournyHdr.Title, tournyHdr.TournamentID));
	}

	/// <summary>
	/// Gets or creates the table header and closes an open registration zone, so the registration
	/// session ending later cannot close the table the user moved to. An existing session with this
	/// id is handed to the table if another owner holds it; otherwise a session is looked up for
	/// the table with that id. The table view then opens at background priority without taking
	/// focus.
	/// </summary>
	private void OpenTournamentTable(GameLobby lobby, TournamentHeader tournyHdr, SessionID sessionID, int tournamentID, int tableID)
	{
		// If we have a table number, get the table and trigger the post registration login state
		var tourneyTable = tournyHdr.FindOrCreateTable(tableID.ToString());
		if (tourneyTable == null)
		{
			LogWarning("ProcessConnectedGames - Failed to find table for tourny: " + tableID);
			tournyHdr.IsUserSeated = false;
			LogChannel.Info("ProcessConnectedGames - (IsUserSeated:false)");
			return;
		}

		LogChannel.Info(String.Format("ProcessConnectedGames-OpenTournamentTable - Tournament and Table <> 1. TournamentTableHeader created. Tournamentid: {0} and TableId: {1}", tournamentID, tableID));

		//Close registration zone for this tournament if there is one open
		//The register XCC can wait to terminate the session until the user switch tables in the tournamen
		//We should close it so we let user to change table without get closed.
		var registrationZone = ServiceLocator.Get<GameManager>().Find(tournyHdr.RegistrationZone);
		if (registrationZone != null && !registrationZone.IsClosingOrClosed)
		{
			registrationZone.Close("Closing registration zone from ProcessConnectedGames for tourny: " + tournamentID);
		}

		//Transfer the session ownership
		var sessionManager = ServiceLocator.Get<SessionManager>();
		var session = sessionManager.Find(sessionID);
		if (session != null)
		{
			if (!session.Owner.Equals(tourneyTable))
			{
				sessionManager.ChangeOwnership(session, tourneyTable);
			}
		}
		else
		{
			if (session == null)
			{
				session = sessionManager.Find(tourneyTable, sessionID, true, true);
			}
		}

		EventHelper.RaiseAsync(SynchronizationPriority.Background, new UIAction(delegate()
		{
			LogChannel.Info(string.Format("ProcessConnectedGames-OpenTournamentTable - Calling lobby.Open. Tournament: {0} and TableId: {1}", tourneyTable.Title, tableID));
			lobby.Open(tourneyTable , GameViewShowMode.ShowNoActivate, NamedArgumentList.Empty);
		}));
	}

	/// <summary>
	/// Opens the ring table's default zone without taking focus, unless the header is unknown or
	/// its window was recently closed.
	/// </summary>
	private void OpenRingGameTable(GameLobby lobby, int tableID)
	{
		RingGameHeader header = lobby.Find(tableID.ToString(), typeof(RingGameHeader)) as RingGameHeader;
		if (header == null)
		{
			LogWarning(string.Format("ProcessConnectedGames-OpenRingGameTable - Couldn't find ring game: {0}. Failed to open connected game", tableID));
			return;
		}

		// Query games to open based on view showmode
		var windowManager = ServiceLocator.Get<TORRILOR.Game.IWindowManager>();
		if (windowManager.IsRecentlyClosed(header))
		{
			LogChannel.Info(String.Format("ProcessConnectedGames-OpenRingGameTable - Do not open game becaused recently closed. TableId: {0}", header.Title));
			return;
		}

		EventHelper.RaiseAsync(SynchronizationPriority.Background, new UIAction(delegate()
		{
			LogChannel.Info(String.Format("ProcessConnectedGames-OpenRingGameTable - Calling lobby.Open. Game: {0}", header.Title));
			lobby.Open(header.DefaultZone, GameViewShowMode.ShowNoActivate, NamedArgumentList.Empty);
		}));
	}

	#endregion


	#region IWardenResultsCollector implementation

	public int WardenUploadRate { get; set; }

	/// <summary>
	/// Results created here report back through AddResult and SendAlert on this controller.
	/// </summary>
	public WardenResults CreateResults(string requestId, bool isAutoDetect)
	{
		return new LobbyWardenResults(requestId, this, isAutoDetect);
	}


	public class LobbyWardenResults : StringWardenResults
	{
		public LobbyWardenResults(string requestId, IWardenResultsCollector owner, bool isAutoDetect)
			: base(requestId, owner, isAutoDetect)
		{}
	}
	

	/// <summary>
	/// Sends the results' XML under their request id. Under 1024 characters it goes as one
	/// WardenResponseLast through SendMsg; longer text goes out of band in 4096-character chunks,
	/// WardenResponseMore for all but the last, e.g. 9000 characters send 4096, 4096 and then 808
	/// as the last chunk. A disconnect during chunking throws GameException.
	/// </summary>
	public void AddResult(WardenResults results)
	{
		if (!(results is StringWardenResults))
			return;

		string       requestId = ((StringWardenResults)results).RequestId;
		string       xml       = ((StringWardenResults)results).ToXml();

		const int    chunkSize = 4096;
		using (m_Lock.SafeEnter())
		{
			if (xml.Length < 1024)
			{
				var result = m_LobbySession.CreateMsg(PokerMsg.WardenResponseLast); 
				result.AddParam(requestId);
				result.AddParam(xml);
				SendMsg(result);
			}
			else
			{
				int i=0;
				while (i < xml.Length)
				{
					int size = Math.Min(chunkSize, xml.Length - i);
					
					IMsgWriteable result = null;
					if (i + size < xml.Length)
						result = m_LobbySession.CreateMsg(PokerMsg.WardenResponseMore);
					else
						result = m_LobbySession.CreateMsg(PokerMsg.WardenResponseLast);

					result.AddParam(requestId);
					result.AddParam(xml.Substring(i, size));

					if(m_LobbySession == null || !m_LobbySession.IsConnected)
						throw new GameException("Not connected to the game lobby");
					m_LobbySession.SendOutOfBand(result);
					i += size;
				}
			}
		}
	}


	/// <summary>
	/// Sends the alert's XML as a single WardenAlert message through SendMsg.
	/// </summary>
	public void SendAlert(WardenResults results)
	{
		if (!(results is StringWardenResults))
			return;

		string xml = ((StringWardenResults)results).ToXml();

		using (m_Lock.SafeEnter())
		{
			var result = m_LobbySession.CreateMsg(PokerMsg.WardenAlert);
			result.AddParam(xml);
			SendMsg(result);
		}
	}

	#endregion

    #region Catalog Id

	/// <summary>
	/// Writes the id as a length-prefixed string with BinaryWriter, storing a null id as empty;
	/// failures are logged and swallowed.
	/// </summary>
	private void SaveCatalogIDInLocalStorage(string catalogID)
    {
        try
        {
			string key = CATALOG_STORAGE_ID;
			using (TORRILOR.IO.IStorageProvider provider = TORRILOR.IO.StorageProviderFactory.Instance.Create(key, TORRILOR.IO.StorageProviderFactory.StorageType.Persistent))
            {
				using (Stream stream = provider.Create())
                {
                    BinaryWriter writer = new BinaryWriter(stream);
					writer.Write(catalogID ?? string.Empty);
					writer.Flush();
                    stream.Close();
                }
            }
        }
        catch (Exception exc)
        {
			LogError(exc, "CatalogId persist save failed");
            ExceptionUtil.Swallow(exc);
        }
    }

	/// <summary>
	/// Returns the stored string, or empty when the entry is empty or reading fails.
	/// </summary>
	private string LoadCatalogIDFromLocalStorage()
    {
        try
        {
			string key = CATALOG_STORAGE_ID;
			using (TORRILOR.IO.IStorageProvider provider = TORRILOR.IO.StorageProviderFactory.Instance.Create(key, TORRILOR.IO.StorageProviderFactory.StorageType.Persistent))
            {
				using (Stream stream = provider.Open())
                {
					if (stream.Length > 0)
                    {
						BinaryReader reader = new BinaryReader(stream);
						return reader.ReadString();
                    }
                }
            }
            return string.Empty;
        }
        catch (Exception exc)
        {
            LogError(exc, "QuickSeat configuration load failed");
            ExceptionUtil.Swallow(exc);
			return string.Empty;
        }
    }

    #endregion
}

}
