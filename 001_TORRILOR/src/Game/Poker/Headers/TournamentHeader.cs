/*
 * Holds the client-side model of one poker tournament and keeps it current from ORMValueTable
 * batches passed to UpdateValues, raising property-change notifications so bound views refresh.
 * Running-clock data and rule settings sit in two nested ORM children, ExtendedHeader and
 * RulesHeader, which notify through this header. Lists of tables, players, rounds, payouts and
 * satellites are registered under paths built from this header's id in InitORM. Many properties
 * are worked out on each read from State, the late-registration countdown and the payout list, so
 * each batch ends by raising the state-dependent names again. The prize-pool text is built by a
 * queued background-priority action and cached.
 */
using System;
using System.ComponentModel;
using System.Windows;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Headers {
	#region TournamentHeader

	/// <summary>
	/// Besides the tournament data, supplies the factories for table, round and blind objects; each
	/// factory builds the object with this header as its owner.
	/// </summary>
	public sealed class TournamentHeader : PokerGameHeader, IORMCreateHelper<TournamentTableHeader>, IORMCreateHelper<TournamentRound>, IORMCreateHelper<TournamentBlind> {
		#region Embedded Classes

		// Used internally, due to hierarchy pattern in TournamentHeader class.
		// Nested class is not intended to have sub classes as this could truly complict
		// with watching / invalidating properties based on values in the ORMValueTable.
		private class ExtendedHeader : ORMBase {
			//-----------------
			// Private Members
			//-----------------
			private readonly TournamentHeader m_Tournament;
			/// <summary>
			/// Backing values for the running-clock data. UpdateValues writes each one only when
			/// AssignValue returns true for its key, so keys missing from a batch leave the old
			/// value in place.
			/// </summary>
			private int m_AddonCount;
			private TimeSpan m_BlindLevel;
			private DateTime m_BreakEnds;
			private DateTime m_BreakStarts;
			private TimeSpan m_BreakTime;
			private string m_CurrentBlindLevel;
			private int m_CurrentRound;
			private int m_CurrentRoundNumber;
			private TimeSpan m_Length;
			private string m_NextBlindLevel;
			private DateTime m_NextBlindLevelStarts;
			private TimeSpan m_PlayTime;
			private int m_RebuyCount;

			//---------------
			// Constructors 
			//---------------
			public ExtendedHeader(TournamentHeader tournament) {
				// Back-reference used only to raise notifications on the parent, because views
				// bind to the parent's forwarding properties (AddonCount, BlindLevelTime and so
				// on), not to this object.
				m_Tournament = tournament;
			}

			#region ORM overrides

			/// <summary>
			/// Reports ClearOnly as this child's delete mode to the ORM layer; what that mode does
			/// is defined by ORMBase.
			/// </summary>
			public override ORMDeleteMode DeleteMode {
				get {
					return ORMDeleteMode.ClearOnly;
				}
			}
			#endregion

			//----------------
			// Public Methods
			//----------------
			public int AddonCount {
				get {
					return m_AddonCount;
				}
			}
			public TimeSpan BlindLevelTime {
				get {
					return m_BlindLevel;
				}
			}
			public DateTime BreakEnds {
				get {
					return m_BreakEnds;
				}
			}
			public DateTime BreakStarts {
				get {
					return m_BreakStarts;
				}
			}
			public TimeSpan BreakTime {
				get {
					return m_BreakTime;
				}
			}
			public string CurrentBlindLevel {
				get {
					return m_CurrentBlindLevel;
				}
			}
			public int CurrentRound {
				get {
					return m_CurrentRound;
				}
			}
			public int CurrentRoundNumber {
				get {
					return m_CurrentRoundNumber;
				}
			}
			public TimeSpan LengthTime {
				get {
					return m_Length;
				}
			}
			public string NextBlindLevel {
				get {
					return m_NextBlindLevel;
				}
			}
			public DateTime NextBlindLevelStarts {
				get {
					return m_NextBlindLevelStarts;
				}
			}
			public TimeSpan PlayTime {
				get {
					return m_PlayTime;
				}
			}
			public int RebuyCount {
				get {
					return m_RebuyCount;
				}
			}
			//---------------------
			// Overridden Methods
			//---------------------
			public override void UpdateValues(ORMValueTable values, IORMTransaction tx) {
				base.UpdateValues(values, tx);

				// Scratch values shared by every key below. A field is copied from its scratch
				// value only inside a branch where AssignValue returned true, so a value left over
				// from an earlier key is never stored under a later one.
				int intVal = 0;
				string stringVal = String.Empty;
				DateTime dateVal = new DateTime();
				if (ORMHelper.AssignValue(this, "AddonCount", values, ref intVal, "AddonCount", false, false)) {
					m_AddonCount = intVal;
					// Each name passed to InvalidateProperty must match a forwarding property on
					// TournamentHeader exactly; renaming either side without the other stops that
					// binding from refreshing.
					m_Tournament.InvalidateProperty("AddonCount");
				}
				if (ORMHelper.AssignValue(this, "BlindLevelMins", values, ref intVal, "BlindLevelTime", false, false)) {
					// Server minutes become a TimeSpan, e.g. BlindLevelMins 15 gives 00:15:00.
					// BreakTimeMins, LengthMins and PlayTimeMins are converted the same way.
					m_BlindLevel = TimeSpan.FromMinutes(intVal);
					m_Tournament.InvalidateProperty("BlindLevelTime");
				}
				if (ORMHelper.AssignValue(this, "BreakEnds", values, ref dateVal, "BreakEnds", false, false)) {
					m_BreakEnds = dateVal;
					m_Tournament.InvalidateProperty("BreakEnds");
				}
				if (ORMHelper.AssignValue(this, "BreakStarts", values, ref dateVal, "BreakStarts", false, false)) {
					m_BreakStarts = dateVal;
					m_Tournament.InvalidateProperty("BreakStarts");
				}
				if (ORMHelper.AssignValue(this, "BreakTimeMins", values, ref intVal, "BreakTime", false, false)) {
					m_BreakTime = TimeSpan.FromMinutes(intVal);
					m_Tournament.InvalidateProperty("BreakTime");
				}
				if (ORMHelper.AssignValue(this, "CurrentBlindLevel", values, ref stringVal, "CurrentBlindLevel", false, false)) {
					m_CurrentBlindLevel = stringVal;
					m_Tournament.InvalidateProperty("CurrentBlindLevel");
				}
				if (ORMHelper.AssignValue(this, "CurrentRound", values, ref intVal, "CurrentRound", false, false)) {
					m_CurrentRound = intVal;
					m_Tournament.InvalidateProperty("CurrentRound");
				}
				if (ORMHelper.AssignValue(this, "CurrentRoundNumber", values, ref intVal, "CurrentRoundNumber", false, false)) {
					m_CurrentRoundNumber = intVal;
					m_Tournament.InvalidateProperty("CurrentRoundNumber");
				}
				if (ORMHelper.AssignValue(this, "LengthMins", values, ref intVal, "LengthTime", false, false)) {
					m_Length = TimeSpan.FromMinutes(intVal);
					m_Tournament.InvalidateProperty("LengthTime");
				}
				if (ORMHelper.AssignValue(this, "NextBlindLevel", values, ref stringVal, "NextBlindLevel", false, false)) {
					m_NextBlindLevel = stringVal;
					m_Tournament.InvalidateProperty("NextBlindLevel");
				}
				if (ORMHelper.AssignValue(this, "NextBlindLevelStarts", values, ref dateVal, "NextBlindLevelStarts", false, false)) {
					m_NextBlindLevelStarts = dateVal;
					m_Tournament.InvalidateProperty("NextBlindLevelStarts");
				}
				if (ORMHelper.AssignValue(this, "PlayTimeMins", values, ref intVal, "PlayTime", false, false)) {
					m_PlayTime = TimeSpan.FromMinutes(intVal);
					m_Tournament.InvalidateProperty("PlayTime");
				}
				if (ORMHelper.AssignValue(this, "RebuyCount", values, ref intVal, "RebuyCount", false, false)) {
					m_RebuyCount = intVal;
					m_Tournament.InvalidateProperty("RebuyCount");
				}
					
				// Raised on every batch, whatever keys arrived, because these three flags combine
				// rebuy availability, the tournament State and the remaining rebuy period, all
				// held on the parent and able to change independently of the keys above.
				m_Tournament.InvalidateProperty("ShowRebuyTime");
				m_Tournament.InvalidateProperty("ShowRebuyTimeRemaining");
				m_Tournament.InvalidateProperty("ShowTimeToAddonBreak");
			}
		}
		private class RulesHeader : ORMBase {
			//-----------------
			// Private Members
			//-----------------
			private readonly TournamentHeader m_Parent;
			/// <summary>
			/// Rule settings in server units, seconds or minutes as the names show. Each field is
			/// written only when its key is present.
			/// </summary>
			private int m_ActionTimeoutSecs;
			private int m_CakePointRate;
			private int m_DisableUnregBeforeStartMin;
			private int m_RebuyTimeSecs;

			#region public properties

			public int ActionTimeoutSecs {
				get {
					return m_ActionTimeoutSecs;
				}
			}

			public int CakePointRate {
				get {
					return m_CakePointRate;
				}
			}

			public int DisableUnregBeforeStartMin {
				get {
					return m_DisableUnregBeforeStartMin;
				}
			}

			public int RebuyTimeSecs {
				get {
					return m_RebuyTimeSecs;
				}
			}
			#endregion public properties
			//---------------
			// Constructors 
			//---------------
			public RulesHeader(TournamentHeader parent) {
				// Parent kept so changes can be announced under the parent's property names.
				m_Parent = parent;
			}

			public override void UpdateValues(ORMValueTable values, IORMTransaction tx) {
				base.UpdateValues(values, tx);
				// Unlike ExtendedHeader, values go straight into the fields by ref, and the parent
				// is notified under the same name only when AssignValue returns true.
				if (ORMHelper.AssignValue(this, "ActionTimeoutSecs", values, ref m_ActionTimeoutSecs, "ActionTimeoutSecs", false, false)) {
					m_Parent.InvalidateProperty("ActionTimeoutSecs");
				}
				if (ORMHelper.AssignValue(this, "CakePointRate", values, ref m_CakePointRate, "CakePointRate", false, false)) {
					m_Parent.InvalidateProperty("CakePointRate");
				}
				if (ORMHelper.AssignValue(this, "DisableUnregBeforeStartMin", values, ref m_DisableUnregBeforeStartMin, "DisableUnregBeforeStartMin", false, false)) {
					m_Parent.InvalidateProperty("DisableUnregBeforeStartMin");
				}
				if (ORMHelper.AssignValue(this, "RebuyTimeSecs", values, ref m_RebuyTimeSecs, "RebuyTimeSecs", false, false)) {
					m_Parent.InvalidateProperty("RebuyTimeSecs");
				}

			}
		}

		#endregion

		//-----------------
		// Private Members
		//-----------------
		private int m_TournamentID;
		private int m_TSID;
		private TournamentState m_State;
		private DateTime m_StartDate;
		private DateTime m_ActualStartDate;
		private DateTime m_EndDate;
		private DateTime m_OpenRegistrationTime;
		private DateTime m_CloseRegistrationTime;
		/// <summary>
		/// Minutes before StartDate at which registration opens; only OpenRegistrationTime reads
		/// it.
		/// </summary>
		private int m_OpenRegistrationMins;
		private int m_CloseRegistrationSecs;
		private bool m_bIsPrivate;
		private bool m_bShootoutTournament;
		private bool m_bKamikazeTournament;
		private bool m_bIsLateRegistration;
		private bool m_bIsReEntryAllowed;
		private bool m_bShared;
		private bool m_bHideAnnounced;
		private bool m_bIsBounty;
		private bool m_bIsShootout;
		private bool m_bAllowRedeemTickets;
		private bool m_bOnBreak;
		private bool m_bSyncroBreak;
		/// <summary>
		/// Remaining rebuy period in seconds, read by RebuyTimeRemaining and the Show* flags that
		/// depend on it.
		/// </summary>
		private int m_RemainingRebuyPeriod;
		/// <summary>
		/// Child lists; they have no ORM identity until InitORM registers them under this header's
		/// id.
		/// </summary>
		private readonly ORMBindableList<TournamentTableHeader> m_TournTables;
		private readonly ORMBindableList<PlayerInformation> m_TournPlayers;
		private readonly TournamentEntry m_Entry;
		private readonly TournamentAddon m_Addon;
		private readonly TournamentRebuy m_Rebuy;
		private WinType m_WinType;
		private int m_WinTicketTSID;
		private int m_WinTicketCount;
		private string m_WinDescription;
		private string m_Description;
		private int m_DynamicPSID;
		private int m_ActivePlayers;
		private int m_RegisteredPlayers;
		private int m_MinPlayers;
		private int m_MaxPlayers;
		private decimal m_InitialChipCount;
		private int m_ExtraTimeSecs;
		private int m_ExtraTimeAwardedSecs;
		private int m_ExtraTimeMaxSecs;		
		private int m_QuickTimeSecs;
		private decimal m_KOPAwarded;
		private int m_EstimatedLengthMins;
		private int m_LateRegistrationMins;
		/// <summary>
		/// Late-registration countdown in seconds. -1 means no value has arrived, and every reader
		/// tests for a value above 0, so -1 reads the same as an expired countdown.
		/// </summary>
		private int m_LateRegSecondsRemaining = -1;
		private int m_ReEntryMaxCount;
        private string m_SalesPitch = string.Empty;
		private string m_SalesPitchUrl = string.Empty;
		private Money m_BountyAmount;
		/// <summary>
		/// Cached prize-pool text returned by PrizePool; the busy flag stops more than one
		/// calculation from being queued at a time.
		/// </summary>
		private string m_CalculatedPrizePool = string.Empty;
		private bool m_bCalculatePrizePoolBusy;
		/// <summary>
		/// Display filter flags taken from the server; together with the entry type and privacy
		/// they make up DisplayFlags.
		/// </summary>
		private bool m_bDisplayFilterSatellite;
		private bool m_bDisplayFilterGold;
		private bool m_bDisplayFilterFreeroll;
		private bool m_bDisplayFilterPrivate;
		private bool m_bDisplayFilterEvent;
		private bool m_bDisplayFilterScheduled;
		private bool m_bMaxReEnteredTimesReached;
		private DisplayInfo m_DisplayInfo;
		/// <summary>
		/// Nested children created in the constructor. Their values reach views only through the
		/// forwarding properties on this class.
		/// </summary>
		private readonly ExtendedHeader m_ExtendInfo;
		private readonly RulesHeader m_Rules;

		private GoldExchangeHeader m_GoldExchangeHeader;
		private readonly ORMBindableList<TournamentRound> m_Rounds;
		private readonly ORMBindableList<TournamentPayout> m_Payouts;
		private readonly ORMBindableList<TournamentEntrySatellite> m_SatelliteIds;
		/// <summary>
		/// Zone headers are created in InitORM, so they stay null until that call has run.
		/// </summary>
		private TournamentLobbyHeader m_TournLobby;
		private RegistrationZoneHeader m_RegisterationZoneHeader;

		/// <summary>
		/// Lobby service resolved once at construction; every CanUser* property checks its
		/// IsConnected.
		/// </summary>
		private GameLobby m_lobby;

		//---------------
		// Constructors 
		//---------------
		#region constructor
		public TournamentHeader() {
			// Only the tables and rounds lists get this header as an argument; this header
			// implements IORMCreateHelper for those element types.
			m_TournTables = new ORMBindableList<TournamentTableHeader>(this);
			m_TournPlayers = new ORMBindableList<PlayerInformation>();
			m_SatelliteIds = new ORMBindableList<TournamentEntrySatellite>();
			m_ExtendInfo = new ExtendedHeader(this);
			m_Rules = new RulesHeader(this);
			m_Rounds = new ORMBindableList<TournamentRound>(this);
			m_Payouts = new ORMBindableList<TournamentPayout>();
			// GameLobby has to be registered with ServiceLocator before any TournamentHeader is
			// constructed.
			m_lobby = ServiceLocator.Get<GameLobby>();

			// Defaults used until the first UpdateValues; ids of -1 and State Unknown mark a
			// header that has not yet received server data.
			m_State = TournamentState.Unknown;
			m_Entry = new TournamentEntry();
			m_Addon = new TournamentAddon();
			m_Rebuy = new TournamentRebuy();
			m_TournamentID = -1;
			m_TSID = -1;
			// StartDate at MinValue makes IsSitnGo true until a start date arrives.
			m_StartDate = DateTime.MinValue;
			m_ActualStartDate = DateTime.MinValue;
			m_EndDate = DateTime.MinValue;
			m_GameType = PokerGameType.Unknown;
			m_Limit = PokerLimitType.Unknown;
			m_OpenRegistrationTime = DateTime.MinValue;
			m_RegisteredPlayers = 0;
			m_bIsPrivate = false;
			m_bIsLateRegistration = false;
			m_bIsReEntryAllowed = false;
			m_bMaxReEnteredTimesReached = false;
			m_bShared = false;
			m_bHideAnnounced = false;
			m_Description = String.Empty;
			m_LateRegSecondsRemaining = -1;
			m_bOnBreak = false;
			m_bSyncroBreak = false;
			m_MaxSeats = 0;
			m_MinPlayers = 0;
			// MaxPlayers starts at Int32.MaxValue until the server sends a value; IsDoubleUp and
			// BountyPrizePool read it.
			m_MaxPlayers = Int32.MaxValue;
			m_bIsShootout = false;
			m_bAllowRedeemTickets = false;
			m_CloseRegistrationTime = DateTime.MaxValue;
			m_ExtraTimeSecs = 45;
			m_ExtraTimeAwardedSecs = 1;
			m_ExtraTimeMaxSecs = 60;
			m_QuickTimeSecs = 5;
			m_KOPAwarded = 150;
            m_SalesPitch = String.Empty;
			m_SalesPitchUrl = String.Empty;
			m_EstimatedLengthMins = 0;
			m_ReEntryMaxCount = 0;
			m_InitialChipCount = 0;
			m_bIsBounty = false;
			// Built with whatever Currency the base header holds at this point; UpdateValues
			// rebuilds it with the current Currency whenever a BountyAmount key arrives.
			m_BountyAmount = new Money(Currency, 0);
			m_CalculatedPrizePool = String.Empty;
			m_bCalculatePrizePoolBusy = false;
			m_DisplayInfo = new DisplayInfo();
			m_DisplayInfo.Weight = "Normal";
			// -1 is the same value UpdateValues stores when the server sends DisplayColor 0.
			m_DisplayInfo.RawColorRGB = -1;
			m_bDisplayFilterSatellite = false;
			m_bDisplayFilterGold = false;
			m_bDisplayFilterFreeroll = false;
			m_bDisplayFilterPrivate = false;
			m_bDisplayFilterEvent = false;
			m_bDisplayFilterScheduled = false;
		}
		#endregion constructor

		#region ORM overrides
		public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx) {
			// Each child is registered under this header's id plus a fixed suffix; an id T gives
			// T/Tables, T/Players, T/Rounds and so on. FindOrCreateTable writes to
			// ObjectID/Tables/..., so the /Tables suffix here and there must stay the same.
			base.InitORM(id, parent, tx);

			// Initialize the contained lists
			m_TournTables.InitORM(id + "/Tables", this, tx);
			m_TournPlayers.InitORM(id + "/Players", this, tx);

			m_Rounds.InitORM(id + "/Rounds", this, tx);
			m_Payouts.InitORM(id + "/Payouts", this, tx);

			m_ExtendInfo.InitORM(id + "/Extended", this, tx);
			m_Rules.InitORM(id + "/Rules", this, tx);

			m_SatelliteIds.InitORM(id + "/Satellites", this, tx);

			// The zone headers are built here rather than in the constructor. DefaultZone and
			// RegistrationZone return null before the first InitORM, and each later call replaces
			// them with new instances.
			m_TournLobby = new TournamentLobbyHeader(this);
			m_TournLobby.InitORM(id + "/LOBBYZONE", this, tx);

			m_RegisterationZoneHeader = new RegistrationZoneHeader(this);
			m_RegisterationZoneHeader.InitORM(id + "/REGISTRATIONZONE", this, tx);
		}
		#endregion ORM overrides

		#region public properties

		public int TournamentID {
			get {
				return m_TournamentID;
			}
			protected set {
				m_TournamentID = value;
			}
		}

		public int TSID {
			get {
				return m_TSID;
			}
			protected set {
				m_TSID = value;
			}
		}

		public ORMBase ExtendedInfo {
			get {
				return m_ExtendInfo;
			}
		}

		public ORMBase RulesInfo {
			get {
				return m_Rules;
			}
		}

		public string Description {
			get {
				return m_Description;
			}
			protected set {
				m_Description = value;
			}
		}

		public DateTime StartDate {
			get {
				return m_StartDate;
			}
			protected set {
				m_StartDate = value;
			}
		}

		public DateTime ActualStartDate {
			get {
				return m_ActualStartDate;
			}
			protected set {
				m_ActualStartDate = value;
			}
		}

		public DateTime EndDate {
			get {
				return m_EndDate;
			}
			protected set {
				m_EndDate = value;
			}
		}

		public decimal InitialChipCount {
			get {
				return m_InitialChipCount;
			}
			protected set {
				m_InitialChipCount = value;
			}
		}

		public DateTime OpenRegistrationTime {
			get {
				// Worked back from StartDate, e.g. StartDate 20:00 with OpenRegMins 30 gives
				// 19:30. A header with no start date, which counts as a Sit-n-Go, returns
				// MinValue.
				if (m_StartDate != DateTime.MinValue) {
					return m_StartDate.AddMinutes(0 - m_OpenRegistrationMins);
				}
				return DateTime.MinValue;
			}
			protected set {
				m_OpenRegistrationTime = value;
			}
		}

		public int ActivePlayers {
			get {
				// Counts players in the player list who have no finishing place yet. When that
				// count is 0, because the list is empty or every player has a place, it falls back
				// to the server's PlayerCount value. Example: 9 listed with 3 placed gives 6.
				int activeCount = 0;
				foreach (PlayerInformation scan in this.PlayerInfo) {
					if (!scan.HasPlace) {
						activeCount++;
					}
				}
				
				if (activeCount == 0) {
					return m_ActivePlayers;
				}
				return activeCount;
			}
		}

		public int RegisteredPlayers {			
			get {
				return m_RegisteredPlayers;
			}
		}

		public TournamentState State {
			get {
				return m_State;
			}
			protected set {
				// Notifications are raised only when the value actually changes;
				// ForceSetTournamentState is the path that raises them regardless.
				if (m_State != value) {
					m_State = value;
					RaiseStatePropertyChanged();
				}
			}
		}

		public bool IsAnnouncedOrRegistering {
			get {
				return (State == TournamentState.Announced || State == TournamentState.Registering);
			}
		}
		public bool IsRegistering {
			get {
				return State == TournamentState.Registering;
			}
		}
        public bool IsCancelledOrComplete {
            get {
                // Canceling counts as cancelled or complete, together with the two final states.
                return (State == TournamentState.Cancelled || State == TournamentState.Completed || State == TournamentState.Canceling);
            }
        }

		public void ForceSetTournamentState(TournamentState state) {
			// The setter raises only on change, so TouchState follows to raise the state-dependent
			// names even when the same state is forced again.
			this.State = state;
			TouchState();
		}

		public override bool IsUserRegistered {
			get {
				return base.IsUserRegistered;
			}
			set {
				// Raised on every assignment, even when the value is unchanged, together with the
				// three permissions that depend on registration.
				base.IsUserRegistered = value;
				RaisePropertyChanged("IsUserRegistered");
				RaisePropertyChanged("CanUserRegister");
				RaisePropertyChanged("CanUserUnRegister");
				RaisePropertyChanged("CanUserTakeSeat");
			}
		}

		public override bool IsUserSeated {
			get {
				return base.IsUserSeated;
			}
			set {
				// Notifications go out only when the value differs from the base value.
				if (base.IsUserSeated != value) {
					base.IsUserSeated = value;
					RaisePropertyChanged("IsUserSeated");
					RaisePropertyChanged("CanUserTakeSeat");
					RaisePropertyChanged("CanUserReEnter");
				}
			}
		}

		public bool CanUserRegister {
			get {
				// Registration is allowed while Registering, or while Running with late
				// registration active for a user who is not eliminated. Paused does not qualify
				// for late registration here.
				return m_lobby.IsConnected && !IsUserRegistered &&
					(State == TournamentState.Registering ||
					(State == TournamentState.Running && IsLateRegistrationActive && !IsUserEliminated));
			}
		}
		public bool CanUserUnRegister {
			get {
				return m_lobby.IsConnected && IsUserRegistered && State == TournamentState.Registering;
			}
		}
		public bool CanUserTakeSeat {
			get {
				// Needs a registered, unseated, non-eliminated user and a state in which tables
				// exist: Paused, Running or Seating.
				return m_lobby.IsConnected && IsUserRegistered && !IsUserSeated && !IsUserEliminated &&
					(State == TournamentState.Paused || State == TournamentState.Running || State == TournamentState.Seating);
			}
		}
		public bool CanUserReEnter { 
			get {
				// Re-entry needs an eliminated user, re-entry enabled, the cap not reached, a
				// playing state and an active late-registration window. Example: Running with 200
				// seconds of late registration left gives true; the same tournament with 0 seconds
				// left gives false.
				return  m_lobby.IsConnected && IsUserEliminated && IsReEntryAllowed && !MaxReEnteredTimesReached && 
					(State == TournamentState.Paused || State == TournamentState.Running || State == TournamentState.Seating) &&
					IsLateRegistrationActive;
			}
		}
		/// <summary>
		/// Setting this raises no notification; CanUserReEnter is read again only when one of the
		/// names that cover it is raised.
		/// </summary>
		public bool MaxReEnteredTimesReached {
			get {
				return m_bMaxReEnteredTimesReached;
			}
			set {
				m_bMaxReEnteredTimesReached = value;
			}
		}

		public string StateString {
			get {				
				// Late registration takes priority over a break. Minutes come from integer
				// division, so 125 seconds shows 2 and 59 seconds uses the less-than-one-minute
				// text. Outside Running and Paused, the formatted State is returned.
				if (IsRunning) {
					if (IsLateRegistration && LateRegistrationSecondsRemaining > 0) {						
						if (LateRegistrationSecondsRemaining < 60) {
							return Translator.Translate(TranslationId.TournamentState_LateRegistrationLessThanOneMinute);
						}
							return Translator.Translate(TranslationId.TournamentState_LateRegistration, LateRegistrationSecondsRemaining / 60);
					}
					if (IsOnBreak) {
						return Translator.Translate(TranslationId.TournamentState_OnBreak);
					}
				}
				
				return FormatUtil.FormatTournamentState(State);
			}
		}

		public string LongStateString {
			get {
				if (IsRunning) {
					// Same order of checks as StateString, but without the minute count.
					if (IsLateRegistration && LateRegistrationSecondsRemaining > 0) {                        
						return Translator.Translate(TranslationId.TournamentState_LateRegistrationLong);
					}
					if (IsOnBreak) {
						return Translator.Translate(TranslationId.TournamentState_OnBreak);
					}
				}
				return FormatUtil.FormatTournamentState(State);
			}
		}

		public int LateRegistrationSecondsRemaining {
			get {
				return m_LateRegSecondsRemaining;
			}
			protected set {
				// Raises only when the value changes. UpdateValues writes the field directly, so
				// that path skips these four notifications; TouchState at the end of UpdateValues
				// raises CanUserRegister and CanUserReEnter through RaiseStatePropertyChanged.
				if (m_LateRegSecondsRemaining != value) {
					m_LateRegSecondsRemaining = value;
					RaisePropertyChanged("IsLateRegistrationActive"); //Late Registration Active is dependent on this because there could be cases it can expire even when late registration is enabled
					RaisePropertyChanged("LateRegistrationSecondsRemaining");
					RaisePropertyChanged("CanUserRegister");
					RaisePropertyChanged("CanUserReEnter");
				}
			}
		}

		public int ReEntryMaxCount {
			get {
				return m_ReEntryMaxCount;
			}
			protected set {
				m_ReEntryMaxCount = value;
			}
		}

		public bool IsSitnGo {
			get {
				// A tournament with no start date counts as a Sit-n-Go, so a freshly constructed
				// header reads as one until StartDate arrives.
				return StartDate.Equals(DateTime.MinValue);
			}
		}

		public bool IsPrivate {
			get {
				return m_bIsPrivate;
			}
			protected set {
				m_bIsPrivate = value;
			}
		}

		public bool IsShootoutTournament {
			get {
				return m_bShootoutTournament;
			}
			protected set {
				m_bShootoutTournament = value;
			}
		}

        public bool IsKamikazeTournament
        {
            get
            {
                return m_bKamikazeTournament;
            }
            protected set
            {
                m_bKamikazeTournament = value;
            }
        }

		public bool IsSatellite {
			// Satellite status comes from the display filter flag, which UpdateValues fills from
			// either of its two keys.
			get {
				return m_bDisplayFilterSatellite;
			}
		}

		public bool IsLateRegistration {
			get {
				return m_bIsLateRegistration;
			}
			protected set {
				m_bIsLateRegistration = value;
				// The setter raises both names on every assignment. UpdateValues writes the field
				// directly instead.
				RaisePropertyChanged("IsLateRegistrationActive");
				RaisePropertyChanged("CanUserRegister");
			}
		}
		public bool IsLateRegistrationActive {
			get {
				// Active only after the pre-start phase and while the countdown is positive.
				// Example: enabled, Running, 300 seconds gives true; Registering gives false
				// whatever the countdown; 0 or -1 gives false.
				return IsLateRegistration && !IsAnnouncedOrRegistering && LateRegistrationSecondsRemaining > 0;
			}
		}

		public bool IsReEntryAllowed {
			get {
				return m_bIsReEntryAllowed;
			}
			protected set {
				m_bIsReEntryAllowed = value;
				RaisePropertyChanged("IsReEntryAllowed");
				RaisePropertyChanged("CanUserReEnter");
			}
		}

		public bool IsOnBreak {
			get {
				return m_bOnBreak;
			}
			protected set {
				m_bOnBreak = value;
			}
		}

		public bool IsSyncroBreak {
			get {
				return m_bSyncroBreak;
			}
			protected set {
				m_bSyncroBreak = value;
			}
		}

		public bool IsShared {
			get {
				return m_bShared;
			}
			protected set {
				m_bShared = value;
			}
		}

		public bool IsHideAnnounced {
			get {
				return m_bHideAnnounced;
			}
			protected set {
				m_bHideAnnounced = value;
			}
		}

		public bool IsDoubleUp {
			get {
				bool found = false;

				// Only 6- or 10-player tables qualify, and they need MaxPlayers / 2 payouts whose
				// first prizes are all equal and non-zero. Example: 10 players and 5 payouts of 20
				// each gives true; one payout of 30 gives false. Payouts without prizes are
				// skipped in the loop.
				if ((MaxPlayers == 6) || (MaxPlayers == 10)) {
					if ((Payouts != null) && (Payouts.Count == (MaxPlayers / 2))) {

						decimal firstCashPrize = 0;
						if ((Payouts[0].Prizes != null) &&
							(Payouts[0].Prizes.Count > 0)) {
							firstCashPrize = Payouts[0].Prizes[0].Amount.Amount;
						}

						foreach (TournamentPayout scanPayout in Payouts) {
							if ((scanPayout.Prizes != null) &&
								(scanPayout.Prizes.Count > 0)) {
								if ((firstCashPrize != scanPayout.Prizes[0].Amount.Amount) ||
									(firstCashPrize == 0)) {
									return false;
								}
							}
						}
						
						found = true;
					}
				}

				return found;
			}
		}

		public TournamentAddon Addon {
			get {
				return m_Addon;
			}
		}

		public TournamentEntry Entry {
			get {
				return m_Entry;
			}
		}

		public TournamentRebuy Rebuy {
			get {
				return m_Rebuy;
			}
		}

		public WinType WinType {
			get {
				return m_WinType;
			}
			protected set {
				m_WinType = value;
			}
		}

		public int MinPlayers {
			get {
				return m_MinPlayers;
			}
			protected set {
				m_MinPlayers = value;
			}
		}

		/// <summary>
		/// Example: DynamicPSID 7, WinType TICKET, entry type CASH and state Registering gives
		/// true; the same tournament once Running gives false.
		/// </summary>
		public bool IsDynamicPayouts {
			get {
				// tournament state must be: FULL, ANNOUNCED, or REGISTERING to receive updated values
				// now need to consider cake slices tournaments
				// Register always show what it is
				return ((m_DynamicPSID > 0) && (((m_WinType == WinType.CASH) || ((m_Entry.EntryType == EntryType.CASH || m_Entry.EntryType == EntryType.CAKESLICES) && (m_WinType == WinType.TICKET))) &&
					((m_State == TournamentState.Full || m_State == TournamentState.Announced || m_State == TournamentState.Registering))));
				
			}
		}

		public int DynamicPSID {
			get {
				return m_DynamicPSID;
			}
		}

		public int MaxPlayers {
			get {
				return m_MaxPlayers;
			}
			protected set {
				m_MaxPlayers = value;
			}
		}

		public decimal RebuyCost {
			get { return m_Rebuy.RebuyCost; }
		}

		public decimal AddonCost {
			get { return m_Addon.AddonCost; }
		}

		public int RebuyMaxCount {
			get { return m_Rebuy.RebuyMaxCount; }
		}

		public bool RebuyUnlimited {
			get { return m_Rebuy.RebuyUnlimited; }
		}

		public int RebuyMaxAmount {
			get { return m_Rebuy.RebuyMaxAmount; }
		}

		public int AddonMaxAmount {
			get { return m_Addon.AddonMaxAmount; }
		}

		public int AddonMaxCount {
			get { return m_Addon.AddonMaxCount; }
		}

		/// <summary>
		/// RebuyPeriod is in seconds, so 600 gives 00:10:00.
		/// </summary>
		public TimeSpan RebuyTime {
			get { return TimeSpan.FromSeconds(m_Rebuy.RebuyPeriod); }
		}

		/// <summary>
		/// Available when rebuys are unlimited, the maximum count is positive, or the count is -1.
		/// A count of 0 or below -1 means no rebuys.
		/// </summary>
		public bool IsRebuyAvailable {
			get {
				// Rebuyable - if rebuy max amount is 0, or negative number then the tournament isn't rebuyable.
				return (m_Rebuy.RebuyUnlimited || m_Rebuy.RebuyMaxCount > 0 || m_Rebuy.RebuyMaxCount == -1);
			}
		}

		public bool IsAddonAvailable {
			// Only a positive AddonMaxAmount makes an add-on available.
			get { return m_Addon.AddonMaxAmount > 0; }
		}

		public bool IsBounty {
			get {
				return m_bIsBounty;
			}
			protected set {
				m_bIsBounty = value;
			}
		}

		public Money BountyAmount {
			get {
				return m_BountyAmount;
			}
			protected set {
				m_BountyAmount = value;
			}
		}

        public string SalesPitch
        {
            get
            {
                return m_SalesPitch;
            }
            protected set
            {
                m_SalesPitch = value;
            }
        }

		public string SalesPitchUrl {
			get {
				return m_SalesPitchUrl;
			}
			protected set {
				m_SalesPitchUrl = value;
			}
		}

        public int ExtraTimeSecs
        {
            get
            {
                return m_ExtraTimeSecs;
            }
            protected set
            {
                m_ExtraTimeSecs = value;
            }
        }

		public int ExtraTimeAwardedSecs {
			get {
				return m_ExtraTimeAwardedSecs;
			}
			set {
				m_ExtraTimeAwardedSecs = value;
			}
		}
		public int ExtraTimeMaxSecs {
			get {
				return m_ExtraTimeMaxSecs;
			}
			set {
				m_ExtraTimeMaxSecs = value;
			}
		}
		public int QuickTimeSecs {
			get {
				return m_QuickTimeSecs;
			}
			set {
				m_QuickTimeSecs = value;
			}
		}
		public decimal KOPAwarded {
			get {
				return m_KOPAwarded;
			}
			set {
				m_KOPAwarded = value;
			}
		}

		public int LateRegistrationMins {
			get {
				return m_LateRegistrationMins;
			}
			protected set {
				m_LateRegistrationMins = value;
			}
		}
        
		public int AddonCount {
			get {
				// From here to PlayTime the values come from ExtendedHeader, which raises their
				// notifications under these same names; LengthTime instead works its value out
				// from the dates.
				return m_ExtendInfo.AddonCount;
			}
		}

		public int RebuyCount {
			get {
				return m_ExtendInfo.RebuyCount;
			}
		}

		public TimeSpan BlindLevelTime {
			get {
				return m_ExtendInfo.BlindLevelTime;
			}
		}

		public DateTime BreakEnds {
			get {
				return m_ExtendInfo.BreakEnds;
			}
		}

		public DateTime BreakStarts {
			get {
				return m_ExtendInfo.BreakStarts;
			}
		}

		public TimeSpan BreakTime {
			get {
				return m_ExtendInfo.BreakTime;
			}
		}
		
		public string CurrentBlindLevel {
			get {
				return m_ExtendInfo.CurrentBlindLevel;
			}
		}
		public int CurrentRound {
			get {
				return m_ExtendInfo.CurrentRound;
			}
		}
		public int CurrentRoundNumber {
			get {
				return m_ExtendInfo.CurrentRoundNumber;
			}
		}
		public TimeSpan LengthTime {
			get {
				// Worked from the dates. With no actual start the result is zero. While Running or
				// Paused it is the time elapsed until now in UTC. Otherwise it is EndDate minus
				// ActualStartDate, e.g. 10:00 to 12:30 gives 2:30. A negative span or one longer
				// than a day gives zero.
				if (ActualStartDate == DateTime.MinValue) {
					return TimeSpan.Zero;
				}
				
				if ((State == TournamentState.Running) || (State == TournamentState.Paused)) {
					return DateTime.UtcNow - ActualStartDate;
				}

				TimeSpan timeVal = EndDate - ActualStartDate;
				if ((timeVal < TimeSpan.Zero) || (timeVal > TimeSpan.FromDays(1))) {
					return TimeSpan.Zero;
				}
				return timeVal;
			}
		}

		public string NextBlindLevel {
			get {
				return m_ExtendInfo.NextBlindLevel;
			}
		}

		public DateTime NextBlindLevelStarts {
			get {
				return m_ExtendInfo.NextBlindLevelStarts;
			}
		}

		public TimeSpan PlayTime {
			get {
				return m_ExtendInfo.PlayTime;
			}
		}

		public int ActionTimeoutSecs {
			get {
				return m_Rules.ActionTimeoutSecs;
			}
		}

		public decimal FPPAwarded {
			get {
				// Recomputed on every read from the lobby service's point rates for this currency
				// and the entry fee; no notification is raised when those inputs change.
				return BaseTORRILORService<GameLobby>.FromService.GetCakePointRatesInfo(Currency).CalculatePointsForTournament(Entry.EntryFee);
			}
		}

		public int DisableUnregBeforeStartMin {
			get {
				return m_Rules.DisableUnregBeforeStartMin;
			}
		}

		public int RebuyTimeSecs {
			get {
				return m_Rules.RebuyTimeSecs;
			}
		}

		//this returns the gc ask price of the gold exchange currency
		public decimal GCAskPrice {
			get {
				// Returns 0 when no gold-exchange header can be found for this tournament.
				GoldExchangeHeader currencyGoldExchangeHeader = GetGoldExchangeHeader();
				if (currencyGoldExchangeHeader == null) {
					return 0.0M;
				}
				return currencyGoldExchangeHeader.GCAskPrice;
			}
		}

		public TournamentFilterFlag DisplayFlags {
			get {
				// The flags are OR-ed together. Scheduled is set for every non-Sit-n-Go, and for a
				// Sit-n-Go only when its scheduled filter is on. Freeroll and GoldCards also
				// follow from the entry type for public tournaments, and Private follows from
				// either flag. Example: a public Sit-n-Go freeroll gives SitnGo | Freeroll.
				return (
					(TournamentFilterFlag)(byte)(
						(IsSitnGo ? TournamentFilterFlag.SitnGo : TournamentFilterFlag.None) |
						(IsSitnGo && !m_bDisplayFilterScheduled ? TournamentFilterFlag.None : TournamentFilterFlag.Scheduled) |
						(m_bDisplayFilterSatellite ? TournamentFilterFlag.Satellite : TournamentFilterFlag.None) |
						(m_bDisplayFilterFreeroll || (Entry.EntryType == EntryType.FREEROLL && !IsPrivate) ? TournamentFilterFlag.Freeroll : TournamentFilterFlag.None) |
						(m_bDisplayFilterGold || (!IsPrivate && (Entry.EntryType == EntryType.CAKESLICES || Entry.EntryType == EntryType.GOLDCARDS)) ? TournamentFilterFlag.GoldCards : TournamentFilterFlag.None) |
						(m_bDisplayFilterEvent ? TournamentFilterFlag.Event : TournamentFilterFlag.None) |
						((m_bDisplayFilterPrivate || IsPrivate) ? TournamentFilterFlag.Private : TournamentFilterFlag.None)
					)
				);
			}
		}

		public DisplayInfo DisplayInfo {
			get {
				return m_DisplayInfo;
			}
		}

		public ReadOnlyBindableList<PlayerInformation> PlayerInfo {
			get {
				// Callers get read-only views; the lists themselves change only through the ORM
				// layer.
				return m_TournPlayers.ReadOnly;
			}
		}

		public ReadOnlyBindableList<TournamentTableHeader> TableInfo {
			get {
				return m_TournTables.ReadOnly;
			}
		}

		public ReadOnlyBindableList<TournamentPayout> Payouts {
			get {
				return m_Payouts.ReadOnly;
			}
		}

		public bool ShowRebuyTime {
			get {
				// Shown before start; ExtendedHeader raises this and the next two flags after
				// every batch.
				return IsRebuyAvailable && IsBeforeStart;
			}
		}

		public bool ShowRebuyTimeRemaining {
			get {
				// After start, the remaining rebuy time is shown only while rebuys exist and some
				// period is left.
				return IsRebuyAvailable && !IsBeforeStart && RebuyTimeRemaining > TimeSpan.Zero;
			}
		}

		public TimeSpan RebuyTimeRemaining {
			get {
				TimeSpan remainingRebuyTime = TimeSpan.FromSeconds(m_RemainingRebuyPeriod);
				// Negative server values are clamped, so -30 seconds gives zero.
				return remainingRebuyTime > TimeSpan.Zero ? remainingRebuyTime : TimeSpan.Zero;
			}
		}

		public bool ShowTimeToAddonBreak {
			get {
				// Covers add-on-only tournaments: no rebuys, started, and a positive remaining
				// period.
				return IsAddonAvailable && !IsRebuyAvailable && !IsBeforeStart && RebuyTimeRemaining > TimeSpan.Zero;
			}
		}

		public bool ShowTournamentRound {
			get {
				return IsShootoutTournament && !IsBeforeStart;
			}
		}

		public bool ShowBlindLevels {
			get {
				// Blind levels stay hidden while the late-registration countdown is shown.
				return State == TournamentState.Running && !ShowRegistrationTimeRemaining ;
			}
		}

		public bool IsBeforeStart {
			get {
				return State == TournamentState.Announced || State == TournamentState.Registering || State == TournamentState.Full;
			}
		}

		public bool IsRunning {
			get {
				return State == TournamentState.Running || State == TournamentState.Paused;
			}
		}

		public bool ShowRunTime {
			get {
				return State == TournamentState.Running || State == TournamentState.Paused || State == TournamentState.Completed || State == TournamentState.Cancelled || State == TournamentState.Canceling;
			}
		}

		public bool ShowRegistrationTime {
			get {
				// The last clause stops this flag and ShowRegistrationTimeRemaining from both
				// being true, which could otherwise happen in the Full state.
				return IsLateRegistration && (State == TournamentState.Announced || State == TournamentState.Registering || State == TournamentState.Full) && !ShowRegistrationTimeRemaining;
			}
		}

		public bool ShowRegistrationTimeRemaining {
			get {
				return IsLateRegistration && !IsCancelledOrComplete && IsLateRegistrationActive && LateRegistrationSecondsRemaining > 0;
			}
		}

		// These values compute dynamically based on number of players registered
		public Money BountyPrizePool {
			get {
				// A Sit-n-Go pays out on the full field, a scheduled tournament on registrations
				// so far. Example: bounty 5 with MaxPlayers 6 gives 30; with 40 registered players
				// on a scheduled event it gives 200.
				if (IsSitnGo) {
					return new Money(BountyAmount.Currency, BountyAmount.Amount * MaxPlayers);
				}
				else {
					return new Money(BountyAmount.Currency, BountyAmount.Amount * RegisteredPlayers);
				}
			}
		}

		public Money TotalPrizePool {
			get {
				// Sums cash prizes only and takes the currency of the last cash prize seen,
				// Unknown when there is none. The bounty pool's amount is then added as a plain
				// number.
				decimal cashPrizeSum = 0;
				CurrencyCode currencyCode = CurrencyCode.Unknown;

				foreach (TournamentPayout payout in m_Payouts) {
					foreach (TournamentPrize prize in payout.Prizes) {
						if (prize.WinType == WinType.CASH) {
							cashPrizeSum += prize.Amount.Amount;
							currencyCode = prize.Currency;
						}
					}
				}

				cashPrizeSum += BountyPrizePool.Amount;

				return new Money(currencyCode, cashPrizeSum);
			}
		}

		public string PrizePool {
			get {
				// Lazy: the first read queues CalculatePrizePool at background priority and
				// returns the cached text, which is empty until that calculation has run. The busy
				// flag stops more than one calculation from being queued.
				if (!m_bCalculatePrizePoolBusy) {
					m_bCalculatePrizePoolBusy = true;
					EventHelper.RaiseAsync(SynchronizationPriority.Background, new TORRILOR.Util.Action(CalculatePrizePool));
				}
				return m_CalculatedPrizePool;
			}
		}
		private void CalculatePrizePool() {
			// Each ticket prize counts as one ticket, gold prizes add their GoldChips, and cash
			// prizes add their amounts. Example: two ticket prizes and one cash prize of 50 give
			// the ticket text for 2, a comma, then 50 formatted in that prize's currency.
			int ticketCount = 0;
			int goldCount = 0;
			decimal cashSum = 0;
			CurrencyCode currencyCode = CurrencyCode.Unknown;

			foreach (TournamentPayout payout in m_Payouts) {
				foreach (TournamentPrize prize in payout.Prizes) {
					if (prize.WinType == WinType.TICKET) {
						ticketCount += 1;
					}
					else if (prize.WinType == WinType.CAKESLICES) {
						goldCount += prize.GoldChips;
					}
					else if (prize.WinType == WinType.CASH) {
						cashSum += prize.Amount.Amount;
						currencyCode = prize.Currency;
					}
				}
			}

			string prizePool = string.Empty;
			if (ticketCount > 0) {
				prizePool = new TranslatedText(TranslationId.PrizePool_Tickets, ticketCount);
			}
			if (cashSum > 0) {
				if (!string.IsNullOrEmpty(prizePool)) {
					prizePool += ", ";
				}
				prizePool += FormatUtil.FormatCurrency(currencyCode, cashSum);
			}
			if (goldCount > 0) {
				if (!string.IsNullOrEmpty(prizePool)) {
					prizePool += ", ";
				}
				prizePool += new TranslatedText(TranslationId.PrizePool_GoldChips, goldCount);
			}
			// Case: Dynamic tournament not yet refined.
			if (ticketCount == 0 && cashSum == 0 && goldCount == 0 && (WinType == WinType.CASH || (WinType == WinType.TICKET && IsDynamicPayouts))) {
				prizePool = FormatUtil.FormatCurrency(Currency, cashSum);
			}
			else if (ticketCount == 0 && cashSum == 0 && goldCount == 0) {
				if (WinType == WinType.TICKET) {
					prizePool = new TranslatedText(TranslationId.PrizePool_Tickets, ticketCount);
				}
				else if (WinType == WinType.CAKESLICES) {
					prizePool += new TranslatedText(TranslationId.PrizePool_GoldChips, goldCount);
				}
			}

			// The flag is cleared before the notification, so the binding's re-read can queue a
			// fresh pass. That pass produces the same text and raises nothing, which ends the
			// cycle.
			m_bCalculatePrizePoolBusy = false;
			if (!m_CalculatedPrizePool.MatchText(prizePool)) {
				m_CalculatedPrizePool = prizePool;
				RaisePropertyChanged("PrizePool");
			}
		}
		public ReadOnlyBindableList<TournamentRound> Rounds {
			get {
				return m_Rounds.ReadOnly;
			}
		}

		public ReadOnlyBindableList<TournamentEntrySatellite> SatelliteIds {
			get {
				return m_SatelliteIds.ReadOnly;
			}
		}
		#endregion public properties

		#region HomeHeader overrides
		public override ZoneHeader DefaultZone {
			get {
				return m_TournLobby;
			}
		}

		public override RegistrationZoneHeader RegistrationZone {
			get {
				return m_RegisterationZoneHeader;
			}
		}

		public override string Title {
			get {
				// Example: tournament 42 gives the translated lobby title followed by ": 42".
				return String.Format("{0}: {1}", Translations.WindowTournamentLobby_WindowTitle, this.m_TournamentID);
			}
		}
		#endregion HomeHeader overrides

		#region PokerGameHeader
		//---------------------
		// Overridden Methods
		//---------------------
		public override void UpdateValues(ORMValueTable values, IORMTransaction tx) {

			// Every AssignValue call below receives this reference as its target object.
			BindableObject instance = this as BindableObject;

			base.UpdateValues(values, tx);

			// Set members based on corresponding values in values, if they exist

			// Standard Attributes
			ORMHelper.AssignValue(instance, "TournamentID", values, ref m_TournamentID);
			ORMHelper.AssignValue(instance, "TSID", values, ref m_TSID);
			ORMHelper.AssignValue(instance, "Description", values, ref m_Description);
			// Stored as the fallback that ActivePlayers returns when the player list gives no
			// count.
			ORMHelper.AssignValue(instance, "PlayerCount", values, ref m_ActivePlayers, "ActivePlayers", false, true);
			// A change in registrations alters the bounty pool only for bounty tournaments, so
			// only those raise the pool names.
			if (ORMHelper.AssignValue(instance, "RegCount", values, ref m_RegisteredPlayers, "RegisteredPlayers", false, true)) {
				if(m_bIsBounty) {
					RaisePropertyChanged("BountyPrizePool");
					RaisePropertyChanged("TotalPrizePool");
				}
			}
			// OpenRegistrationTime is worked out from StartDate, so it has to be announced when
			// StartDate changes.
			if (ORMHelper.AssignValue(instance, "StartDate", values, ref m_StartDate, "StartDate", false, true)) {
				RaisePropertyChanged("OpenRegistrationTime");
			}
			ORMHelper.AssignValue(instance, "ActualStartDate", values, ref m_ActualStartDate, "ActualStartDate", false, true);

			ORMHelper.AssignValue(instance, "LateRegistration", values, ref m_bIsLateRegistration, "IsLateRegistration", false, true);
			ORMHelper.AssignValue(instance, "AllowReEntry", values, ref m_bIsReEntryAllowed, "IsReEntryAllowed", false, true);
			// Currency is read before BountyAmount further down, so the bounty Money built there
			// uses this batch's currency.
			ORMHelper.AssignValue(instance, "Currency", values, ref m_Currency, "Currency", false, true, EnumConverters.CurrencyCodeConverter);
			ORMHelper.AssignValue(instance, "MinPlayers", values, ref m_MinPlayers, "MinPlayers", false, true);
			ORMHelper.AssignValue(instance, "MaxPlayers", values, ref m_MaxPlayers, "MaxPlayers", false, true);
			ORMHelper.AssignValue(instance, "ShootoutTournament", values, ref m_bIsShootout, "IsShootoutTournament", false, true);
			ORMHelper.AssignValue(instance, "GameTypeID", values, ref m_GameType, "GameType", false, true, EnumConverters.PokerGameTypeConverter);
			ORMHelper.AssignValue(instance, "LimitType", values, ref m_Limit, "LimitType", false, true, EnumConverters.PokerLimitTypeConverter);
			ORMHelper.AssignValue(instance, "MaxSeats", values, ref m_MaxSeats, "MaxSeats", false, true);
			ORMHelper.AssignValue(instance, "AllowRedeemTickets", values, ref m_bAllowRedeemTickets, "AllowRedeemTickets", false, true);
			ORMHelper.AssignValue(instance, "TimeBankSecs", values, ref m_ExtraTimeSecs, "TimeBankSecs", false, true);
			ORMHelper.AssignValue(instance, "ExtraTimeAwardedSecs", values, ref m_ExtraTimeAwardedSecs, "ExtraTimeAwardedSecs", false, true);
			ORMHelper.AssignValue(instance, "ExtraTimeMaxSecs", values, ref m_ExtraTimeMaxSecs, "ExtraTimeMaxSecs", false, true);
			ORMHelper.AssignValue(instance, "QuickTimeSecs", values, ref m_QuickTimeSecs, "QuickTimeSecs", false, true);
			ORMHelper.AssignValue(instance, "KOPAwarded", values, ref m_KOPAwarded, "KOPAwarded", false, true);

			// OpenRegMins is what OpenRegistrationTime subtracts from StartDate.
			ORMHelper.AssignValue(instance, "OpenRegMins", values, ref m_OpenRegistrationMins, "RegistrationOpenTime", false, false);
			ORMHelper.AssignValue(instance, "CloseRegSecs", values, ref m_CloseRegistrationSecs, "RegistrationClosingTime", false, false);

			// Each sub-object applies its own keys and returns true when something changed; the
			// whole object name is then raised.
			if (m_Entry.UpdateValues(values)) {
				RaisePropertyChanged("Entry");
			}
			if (m_Addon.UpdateValues(values)) {
				RaisePropertyChanged("Addon");
			}
			if (m_Rebuy.UpdateValues(values)) {
				RaisePropertyChanged("Rebuy");
			}

			ORMHelper.AssignValue(instance, "LateRegistrationMins", values, ref m_LateRegistrationMins, "LateRegistrationMins", false, true);
			ORMHelper.AssignValue(instance, "WinType", values, ref m_WinType, "WinType", false, true, EnumConverters.WinTypeConverter);
			ORMHelper.AssignValue(instance, "WinTicketTSID", values, ref m_WinTicketTSID, "WinTicketTSID", false, true);
			ORMHelper.AssignValue(instance, "WinTicketCount", values, ref m_WinTicketCount, "WinTicketCount", false, true);
			ORMHelper.AssignValue(instance, "WinDescription", values, ref m_WinDescription, "WinDescription", false, true);

			ORMHelper.AssignValue(instance, "SalesPitch", values, ref m_SalesPitch, "SalesPitch", false, true);
			ORMHelper.AssignValue(instance, "SalesPitchUrl", values, ref m_SalesPitchUrl, "SalesPitchUrl", false, true);
			ORMHelper.AssignValue(instance, "EndDate", values, ref m_EndDate, "EndDate", false, true);
			ORMHelper.AssignValue(instance, "EstLengthMins", values, ref m_EstimatedLengthMins, "EstimatedLengthMins", false, true);
				
			ORMHelper.AssignValue(instance, "ReEntryMaxCount", values, ref m_ReEntryMaxCount, "ReEntryMaxCount", false, true);
			ORMHelper.AssignValue(instance, "ChipCount", values, ref m_InitialChipCount, "InitialChipCount", false, true);
				
			ORMHelper.AssignValue(instance, "DynamicPSID", values, ref m_DynamicPSID, "DynamicPSID", false, true);
			// The pool names are raised only when the flag was assigned and is now true.
			if(ORMHelper.AssignValue(instance, "Bounty", values, ref m_bIsBounty, "IsBountyTournament", false, true) && m_bIsBounty) {
				RaisePropertyChanged("BountyPrizePool");
				RaisePropertyChanged("TotalPrizePool");
			}

			// Read into a local copy so the Money value can be rebuilt with the current Currency
			// when the key arrives.
			decimal bountyAmount = m_BountyAmount.Amount;
			if (ORMHelper.AssignValue(instance, "BountyAmount", values, ref bountyAmount, "BountyAmount", false, false)) {
				m_BountyAmount = new Money(Currency, bountyAmount);
				RaisePropertyChanged("BountyAmount");
				RaisePropertyChanged("BountyPrizePool");
				RaisePropertyChanged("TotalPrizePool");
			}

			// Two keys can carry privacy. Because || stops at the first true, the second key is
			// not read when the first one succeeds. Whenever either succeeds, the stored flag
			// becomes the OR of both copies.
			bool isPrivate = m_bIsPrivate;
			bool isPrivate2 = m_bIsPrivate;
			if (ORMHelper.AssignValue(instance, "Private", values, ref isPrivate, "IsPrivate", false, false) ||
				ORMHelper.AssignValue(instance, "IsPrivate", values, ref isPrivate2, "IsPrivate", false, false)) {
				RaisePropertyIFChanged(ref m_bIsPrivate, (isPrivate || isPrivate2), "IsPrivate");
			}

			ORMHelper.AssignValue(instance, "HideAnnounced", values, ref m_bHideAnnounced, "HideAnnounced", false, true);
			ORMHelper.AssignValue(instance, "Turbo", values, ref m_bTurbo, "IsTurbo", false, true);
			ORMHelper.AssignValue(instance, "ShootoutTournament", values, ref m_bShootoutTournament, "IsShootoutTournament", false, true);
			ORMHelper.AssignValue(instance, "KamikazeTournament", values, ref m_bKamikazeTournament, "IsKamikazeTournament", false, true);
			ORMHelper.AssignValue(instance, "OnBreak", values, ref m_bOnBreak, "IsOnBreak", false, true);
			ORMHelper.AssignValue(instance, "AutoSync", values, ref m_bSyncroBreak, "IsSyncroBreak", false, true);
			ORMHelper.AssignValue(instance, "RemainingRebuyPeriod", values, ref m_RemainingRebuyPeriod, "RebuyTimeRemaining", false, true);

			// Written directly to the field, so the setter's change notifications are not part of
			// this path.
			ORMHelper.AssignValue(instance, "RemainingLateRegistration", values, ref m_LateRegSecondsRemaining, "LateRegistrationSecondsRemaining", false, true);

			String stringVal = string.Empty;

			if (ORMHelper.AssignValue(instance, "DisplayStyle", values, ref stringVal, "DisplayInfo", false, false)) {
				// An empty or missing style falls back to Normal.
				m_DisplayInfo.Weight = (String.IsNullOrEmpty(stringVal) ? "Normal" : stringVal);
				RaisePropertyChanged("DisplayInfo");
			}

			// DisplayColor 0 is stored as -1, the same default the constructor sets; any other
			// value is kept as a raw RGB value.
			int intVal = -1;

			if (ORMHelper.AssignValue(instance, "DisplayColor", values, ref intVal, "DisplayInfo", false, false)) {
				if (intVal == 0) {
					m_DisplayInfo.RawColorRGB = -1;
				}
				else {
					m_DisplayInfo.RawColorRGB = intVal;
				}
				RaisePropertyChanged("DisplayInfo");
			}

			// State changes raise the whole family of state-dependent names.
			if (ORMHelper.AssignValue(instance, "Status", values, ref m_State, "State", false, true, EnumConverters.TournamentStateConverter)) {
				RaiseStatePropertyChanged();
			}

			ORMHelper.AssignValue(instance, "Shared", values, ref m_bShared, "IsSharedTable", false, true);

			bool displayFlagsDirty = false;

			// Special Case: Some of the display filters are refined at a lower "Header" level, yet need to
			// be cached at the outer header level so that they persist between zone moves. This is because
			// the zone-headers are recreated when switching zones by design.
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterSatellite", values, ref m_bDisplayFilterSatellite, String.Empty, false, false);
			// Each filter has two possible keys that write the same field, so when both arrive the
			// second one wins. The dirty flag is set if either one returns true.
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "Satellite", values, ref m_bDisplayFilterSatellite, String.Empty, false, false);

			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterGold", values, ref m_bDisplayFilterGold, String.Empty, false, false);
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "Gold", values, ref m_bDisplayFilterGold, String.Empty, false, false);

			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterFreeroll", values, ref m_bDisplayFilterFreeroll, String.Empty, false, false);
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "Freeroll", values, ref m_bDisplayFilterFreeroll, String.Empty, false, false);

			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterPrivate", values, ref m_bDisplayFilterPrivate, String.Empty, false, false);
			// The IsPrivate key is read a second time here, into the private display filter,
			// separately from the IsPrivate property above.
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "IsPrivate", values, ref m_bDisplayFilterPrivate, String.Empty, false, false);

			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterEvent", values, ref m_bDisplayFilterEvent, String.Empty, false, false);
			displayFlagsDirty |= ORMHelper.AssignValue(instance, "Event", values, ref m_bDisplayFilterEvent, String.Empty, false, false);

			displayFlagsDirty |= ORMHelper.AssignValue(instance, "DisplayFilterScheduled", values, ref m_bDisplayFilterScheduled, String.Empty, false, false);

			if (displayFlagsDirty) {
				RaisePropertyChanged("DisplayFlags");
			}
   
			// Runs last so that every state-derived property is read again after the whole batch
			// has been applied.
			TouchState();
		}
		#endregion Overridden Methods

		//--------------------
		// Non-Public Methods
		//--------------------
		private void RaiseStatePropertyChanged() {
			// for late registration
			RaisePropertyChanged("State"); // event
			// Any new property that depends on State, registration or late registration has to be
			// added to this list, or its bindings will go stale.
			RaisePropertyChanged("StateString");
			RaisePropertyChanged("LongStateString");
			RaisePropertyChanged("IsAnnouncedOrRegistering");
			RaisePropertyChanged("IsRegistering");
			RaisePropertyChanged("IsCancelledOrComplete");
			RaisePropertyChanged("IsUserRegistered");
			RaisePropertyChanged("CanUserRegister");
			RaisePropertyChanged("CanUserReEnter");
			RaisePropertyChanged("CanUserUnRegister");
			RaisePropertyChanged("CanUserTakeSeat");
			RaisePropertyChanged("StartDate"); //For Sit-n-Go notice

			RaisePropertyChanged("ShowRunTime");
			RaisePropertyChanged("ShowBlindLevels");
			RaisePropertyChanged("IsBeforeStart");
			RaisePropertyChanged("IsRunning");
			RaisePropertyChanged("ShowRegistrationTime");
			RaisePropertyChanged("ShowRegistrationTimeRemaining");
		}

		public TournamentTableHeader FindTable(string tableID) {
			// Linear search comparing ids with MatchText; returns null when no table matches.
			DebugUtil.AssertNotNullOrEmpty(tableID);

			DebugUtil.AssertNotNull(m_TournTables);

			foreach (TournamentTableHeader scan in m_TournTables) {
				if (tableID.MatchText(scan.TableID)) {
					return scan;
				}
			}
			return null;
		}

		public TournamentTableHeader FindOrCreateTable(string tableID) {
			// When the table is missing, writes an empty value table at ObjectID/Tables/tableID in
			// its own transaction, then searches again. There are at most three attempts, with a
			// sleep before the second and third. If all three fail, table is still null and is
			// returned once the assertion has reported it.
			DebugUtil.Assert(IsObjectIDValid, "unexpected invalid tournament header");
			DebugUtil.AssertNotNullOrEmpty(tableID);
			DebugUtil.Assert(tableID != "-1", "unexpected invalid table id");

			TournamentTableHeader table = FindTable(tableID);
			if (table == null) {
				//-- create the table.
				int i = 0;
				do {
					if (i > 0) {
						ThreadUtil.NormalSleep(111);
					}

					ORMManager manager = ServiceLocator.Get<ORMManager>();
					ORMValueTable emptyTable = ORMValueTable.Empty;
					using (IORMTransaction tx = manager.Begin()) {
						tx.Update(string.Format("{0}/Tables/{1}", this.ObjectID, tableID), emptyTable);
					}

					table = FindTable(tableID);

					i++;
				} while (table == null && i < 3);

				DebugUtil.AssertNotNull(table);
			}

			return table;
		}

		#region Re-Entrant Scheduling

		private void TouchState() {
			// With late registration enabled, the countdown goes through its change-checking
			// setter; the state names are then raised without condition.
			if (IsLateRegistration) {
				LateRegistrationSecondsRemaining = LateRegistrationSecondsRemaining;
			}
			RaiseStatePropertyChanged();
		}
		#endregion Re-Entrant Scheduling

		#region SatellitePrizes
		private GoldExchangeHeader GetGoldExchangeHeader() {
			// Looked up by tournament id under the GX path and cached only when found, so a miss
			// is retried on the next call. Caching keeps the PropertyChanged handler to a single
			// subscription, and that handler forwards every exchange property name as this
			// header's own.
			if (m_GoldExchangeHeader == null) {
				GoldExchangeHeader goldExchange = ServiceLocator.Get<ORMManager>().FindObject(string.Concat("/TN/Tournaments/", this.TournamentID, "/GX")) as GoldExchangeHeader;
				if (goldExchange != null) {
					goldExchange.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) {
						RaisePropertyChanged(e.PropertyName);
					};
					m_GoldExchangeHeader = goldExchange;
				}
			}
			return m_GoldExchangeHeader;
		}
		#endregion

		#region Helpers for ORMBindableList
		TournamentTableHeader IORMCreateHelper<TournamentTableHeader>.Create() {
			// Called to create list elements; each new object gets this header as its owner.
			return new TournamentTableHeader(this);
		}

		TournamentRound IORMCreateHelper<TournamentRound>.Create() {
			return new TournamentRound(this);
		}

		TournamentBlind IORMCreateHelper<TournamentBlind>.Create() {
			return new TournamentBlind(this);
		}

		#endregion Helpers for ORMBindableList

	}

	#endregion TournamentHeader
}
