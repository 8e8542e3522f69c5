namespace TORRILOR.Model
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	using TORRILOR.Game.Common;
	using TORRILOR.Game.Poker.Headers;
	using TORRILOR.Net;
	using TORRILOR.Service;
	using TORRILOR.Util;
	using TORRILOR.Util.Collections;

	/// <summary>
	/// Represents a user.
	/// </summary>
	public class User : BindableObject
	{
		#region Fields
		private String m_NickName;
		private String m_LastLoginID;
		private String m_LastPassword;
		private String m_UserGuid;
		private Boolean m_bLoggedIn;

		private IPLocation m_Location;

		private Decimal m_CakePoints;
		private Int32 m_CakeSlices;
		private Int32 m_DrariRoLevel;
		private Boolean m_bShareDrariRoStatus;

		/// <summary>
		/// Gold cards are rebuilt in full from the lobby string by ParseGoldCards.
		/// </summary>
		private readonly BindableList<GoldCard> m_GoldCards;
		/// <summary>
		/// Holds one entry per currency. UpdateBalance replaces an entry when it changes.
		/// </summary>
		private readonly Dictionary<CurrencyCode, CurrencyBalance> m_AccountBalances;
		private readonly BindableList<GameActiveRecord> m_ActiveGames;

		public BindableList<GameTicket> TicketsWithAvailableTournaments { get; private set; }
		public BindableList<GameTicket> AllTickets { get; private set; }

		private SessionID m_ExternalSessionID;
		private String m_SecurityToken;
		private Boolean m_bEmailValidated;

		private Int32 m_AvatarID;
		private Int32 m_DynamicAvatarID;

		private Boolean _isRakeBackPlayer;

		private DateTime m_LastLoginTime;

		private Int32 _ticketsCount;

		/// <summary>
		/// A weak event lets subscribers such as views be collected without first unsubscribing
		/// from BalanceChanged.
		/// </summary>
		private readonly WeakEvent _balanceChangedEvent = new WeakEvent();

		#endregion

		#region Initialization
		/// <summary>
		/// User class constructor
		/// </summary>
		public User() 
		{
			// Property changes are delivered asynchronously, so handlers may run after the setter
			// has returned.
			BindingSyncMode = BindingSyncMode.Async;

			m_NickName = String.Empty;
			m_LastLoginID = String.Empty;
			m_LastPassword = String.Empty;
			m_UserGuid = String.Empty;

			m_CakePoints = 0M;
			m_CakeSlices = 0;
			m_DrariRoLevel = 0;
			// Sharing the gold stack status is on until the server says otherwise.
			m_bShareDrariRoStatus = true;

			m_bLoggedIn = false;

			m_bEmailValidated = false;

			m_GoldCards = new BindableList<GoldCard>(autoinit: true);

			m_ActiveGames = new BindableList<GameActiveRecord>(autoinit: true);

			m_AccountBalances = new Dictionary<CurrencyCode, CurrencyBalance>();

			TicketsWithAvailableTournaments = new BindableList<GameTicket>(autoinit: true);
			AllTickets = new BindableList<GameTicket>(autoinit: true);

			m_Location = IPLocation.Empty;

			m_ExternalSessionID = SessionID.Empty;

			m_SecurityToken = String.Empty;

			//Default avatar value
			m_AvatarID = -1;
			m_DynamicAvatarID = -1;
			// MinValue stands for "never logged in" until a login time is set.
			m_LastLoginTime = DateTime.MinValue;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Represents the user's personal nickname.
		/// </summary>
		public String NickName
		{
			get { return m_NickName; }
			internal set
			{
				m_NickName = value;

				RaisePropertyChanged("NickName");
			}
		}

		/// <summary>
		/// Represents the user's login ID.
		/// </summary>
		public String LoginID
		{
			get { return m_LastLoginID; }
			internal set
			{
				m_LastLoginID = value;

				RaisePropertyChanged("LoginID");
			}
		}

		/// <summary>
		/// Represents the user's GUID.
		/// </summary>
		public String UserGuid
		{
			get { return m_UserGuid; }
			internal set
			{
				m_UserGuid = value;

				RaisePropertyChanged("UserGuid");
			}
		}

		/// <summary>
		/// Gets whether the user is logged in or not.
		/// </summary>
		public Boolean IsLoggedIn
		{
			get { return m_bLoggedIn; }
			internal set
			{
				m_bLoggedIn = value;

				RaisePropertyChanged("IsLoggedIn");
			}
		}

		/// <summary>
		/// Gets the last known password of the user, if any.
		/// </summary>
		public String LastPassword
		{
			get { return m_LastPassword; }
			internal set
			{
				m_LastPassword = value;

				RaisePropertyChanged("LastPassword");
			}
		}

		public Boolean IsRakeBackPlayer
		{
			get { return this._isRakeBackPlayer; }
			set { this._isRakeBackPlayer = value; RaisePropertyChanged("IsRakeBackPlayer"); }
		}

		/// <summary>
		/// Represents the location of the user with information retrieved from the IP address.
		/// </summary>
		public IPLocation IPLocation
		{
			get { return m_Location; }
			internal set
			{
				m_Location = value;

				RaisePropertyChanged("IPLocation");
			}
		}

		/// <summary>
		/// Gets the user's total cake points.
		/// </summary>
		public Decimal CakePoints
		{
			get { return m_CakePoints; }
			internal set
			{
				m_CakePoints = value;

				RaisePropertyChanged("CakePoints");
			}
		}

		/// <summary>
		/// Gets the user's total cake slices acquired in the last 24 hours
		/// </summary>
		public int CakeSlices
		{
			get { return this.m_CakeSlices; }
			internal set
			{
				// Raises CakeSlices only when the new value differs from the old one.
				this.RaisePropertyIFChanged(ref m_CakeSlices, value, "CakeSlices");
			}
		}

		public Int32 DrariRoLevel
		{
			get { return this.m_DrariRoLevel; }
			internal set
			{
				this.RaisePropertyIFChanged(ref m_DrariRoLevel, value, "DrariRoLevel");
			}
		}

		public Boolean ShareDrariRoStatus
		{
			get { return this.m_bShareDrariRoStatus; }
			internal set
			{
				this.RaisePropertyIFChanged(ref m_bShareDrariRoStatus, value, "ShareDrariRoStatus");
			}
		}

		/// <summary>
		/// Gets the session ID with an external server.
		/// </summary>
		public SessionID ExternalSessionID
		{
			get { return m_ExternalSessionID; }
			internal set
			{
				m_ExternalSessionID = value;

				RaisePropertyChanged("ExternalSessionID");
			}
		}

		/// <summary>
		/// Gets the user's security token.
		/// </summary>
		public String SecurityToken
		{
			get
			{
				return this.m_SecurityToken;
			}
			internal set
			{
				this.RaisePropertyIFChanged(ref m_SecurityToken, value, "SecurityToken");
			}
		}

		/// <summary>
		/// Gets the user's avatar ID.
		/// </summary>
		public Int32 AvatarID
		{
			get { return this.m_AvatarID; }
			internal set
			{
				this.RaisePropertyIFChanged(ref m_AvatarID, value, "AvatarID");
			}
		}

		/// <summary>
		/// Gets the user's dynamic avatar ID.
		/// </summary>
		public Int32 DynamicAvatarID
		{
			get { return this.m_DynamicAvatarID; }
			internal set
			{
				this.RaisePropertyIFChanged(ref m_DynamicAvatarID, value, "DynamicAvatarID");
			}
		}

		/// <summary>
		/// Gets whether the email is validated or not.
		/// </summary>
		public Boolean IsEmailValidated
		{
			get { return this.m_bEmailValidated; }
			internal set
			{
				this.m_bEmailValidated = value;

				RaisePropertyChanged("IsEmailValidated");
			}
		}

		public DateTime LastLoginTime
		{
			get { return this.m_LastLoginTime; }
			internal set
			{
				this.m_LastLoginTime = value;

				RaisePropertyChanged("LastLoginTime");
			}
		}

		/// <summary>
		/// Returns the balance of the current user in the currency that was made to show in the entire system.
		/// </summary>
		/// <returns>The money balance.</returns>
		public Money Balance()
		{
			var service = CurrencyConversionService.FromService;
			var balance = ServiceLocator.GameLobby.User.Balance(service.BaseCurrency);

			// In native mode the base-currency balance is returned unchanged. Otherwise it is
			// converted to the display currency.
			if (service.IsNativeMode)
			{
				return balance;
			}

			return service.Convert(balance.Currency, service.DisplayCurrency, balance.Amount);
		}

		/// <summary>
		/// Returns the balance of the current user in the specified currency.
		/// </summary>
		/// <param name="currency">Currency code.</param>
		/// <returns>The money balance.</returns>
		public Money Balance(CurrencyCode currency)
		{
			return Balance(currency, false);
		}

		/// <summary>
		/// Looks up the stored balance for the currency first, then falls back to the base
		/// currency's entry.
		/// </summary>
		private Money Balance(CurrencyCode currency, Boolean includeBalanceInPlay)
		{
			CurrencyBalance balance;
			if (m_AccountBalances.TryGetValue(currency, out balance))
			{
				// For example, a Balance of 100 and BalanceInPlay of 25 give 125 when in-play
				// money is included, and 100 otherwise.
				return (includeBalanceInPlay
					? new Money(currency, balance.Balance + balance.BalanceInPlay)
					: new Money(currency, balance.Balance));
			}

			var service = ServiceLocator.Get<CurrencyConversionService>();
			if (m_AccountBalances.TryGetValue(service.BaseCurrency, out balance))
			{
				return service.Convert(service.BaseCurrency, currency, includeBalanceInPlay
					? balance.Balance + balance.BalanceInPlay
					: balance.Balance);
			}

			// When neither the requested nor the base currency has an entry, the result is zero in
			// the requested currency rather than null.
			return new Money(currency, 0M);
		}

		/// <summary>
		/// Gets the number of game tickets acquired so far. 
		/// </summary>
		public Int32 TicketsCount
		{
			get { return this._ticketsCount; }
			set
			{
				this.RaisePropertyIFChanged(ref _ticketsCount, value, "TicketsCount");
			}
		}

		/// <summary>
		/// Returns true if the specified game ticket is available. (Including allocated for scheduled tournaments)
		/// </summary>
		/// <param name="tsid">TSID of the game ticket.</param>
		/// <returns>True if the specified game ticket is available.</returns>
		public bool HasTicket(int tsid)
		{
			// Look up in general tickets list
			if (AllTickets != null)
			{
				foreach (GameTicket ticket in AllTickets)
				{
					if (ticket.TSID == tsid)
					{
						return true;
					}
				}
			}

			// Look up in active tournament tickets
			if (TicketsWithAvailableTournaments != null)
			{
				foreach (GameTicket ticket in TicketsWithAvailableTournaments)
				{
					if (ticket.TSID == tsid)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool HasValidTicket(int tsid)
		{
			return HasValidTicket(tsid, false);
		}

		/// <summary>
		/// Checks tickets tied to available tournaments first, then the general list unless
		/// checkOnlyActiveTournaments is set.
		/// </summary>
		public bool HasValidTicket(int tsid, bool checkOnlyActiveTournaments)
		{
			// Look up in active tournament tickets
			if (TicketsWithAvailableTournaments != null)
			{
				foreach (GameTicket ticket in TicketsWithAvailableTournaments)
				{
					// A ticket counts only if it is also valid, unlike in HasTicket, which accepts
					// any ticket with a matching TSID.
					if (ticket.TSID == tsid && ticket.IsValid)
					{
						return true;
					}
				}
			}

			// When only active tournaments are checked, tickets that exist only in AllTickets are
			// not considered.
			if (!checkOnlyActiveTournaments && AllTickets != null)
			{
				foreach (GameTicket ticket in AllTickets)
				{
					if (ticket.TSID == tsid && ticket.IsValid)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns all active games.
		/// </summary>
		public BindableList<GameActiveRecord> ActiveGames
		{
			get { return m_ActiveGames; }
		}

		public BindableList<GoldCard> GoldCards
		{
			get { return m_GoldCards; }
		}
		#endregion

		public BankrollProtectionStatus BankrollProtectStatus { get; set; }

		public event EventHandler BalanceChanged
		{
			add { _balanceChangedEvent.Add(value); }
			remove { _balanceChangedEvent.Remove(value); }
		}
		#region Methods
		/// <summary>
		/// Finds and returns the active game that the user is playing.
		/// </summary>
		/// <param name="key">The requested key of an active game</param>
		/// <param name="value">The value to be looked up</param>
		/// <returns>A GameActiveRecord corresponding to the specified key and value</returns>
		internal GameActiveRecord FindActiveGame(String key, String value)
		{
			foreach (GameActiveRecord gar in ActiveGames)
			{
				// Returns the first record whose value for key matches. A record lacking the key
				// is compared as an empty string.
				if (StringUtil.MatchText(gar.GetValue<String>(key, String.Empty), value) == true)
				{
					return gar;
				}
			}

			return null;
		}

		/// <summary>
		/// Finds and returns the active game that the user is playing.
		/// </summary>
		/// <param name="hdr">The game header used to match</param>
		/// <returns>A GameActiveRecord corresponding to the specified header</returns>
		internal GameActiveRecord FindActiveGame(GameHeader hdr)
		{
			DebugUtil.AssertNotNull(hdr);
			if (hdr == null)
				return null;

			foreach (GameActiveRecord gar in ActiveGames)
			{
				// A record without a TournamentID reads as "-1", which marks it as a ring game in
				// the branch below.
				String tid = gar.GetValue<String>("TournamentID", "-1");

				if (hdr is TournamentHeader)
				{
					if (StringUtil.MatchText(tid, ((TournamentHeader)hdr).TournamentID.ToString()))
						return gar;

					continue;
				}

				if (hdr is RingGameHeader)
				{
					// A ring-game header never matches a tournament record, even when the table
					// IDs happen to be equal.
					if (!String.IsNullOrEmpty(tid) && tid != "-1")
						continue;

					if (gar.GetValue<Int32>("TableID", -1) != ((RingGameHeader)hdr).TableID)
						continue;

					return gar;
				}

				// Only tournament and ring-game headers are expected, so any other header type
				// matches nothing and the method returns null.
				DebugUtil.Assert(false, "not expected");
			}

			return null;
		}
		#endregion

		internal void UpdateBalance(CurrencyCode currency, decimal amount, decimal inPlay)
		{
			CurrencyBalance existing;
			// The result of TryGetValue is ignored on purpose, because a missing entry leaves
			// existing at its default and the comparison below still works.
			m_AccountBalances.TryGetValue(currency, out existing);

			var current = new CurrencyBalance(currency, amount, inPlay);
			// The new balance is stored before the event is raised, so handlers that read Balance
			// see the updated amount.
			m_AccountBalances[currency] = current;

			// The event fires only when the stored value really differs, so repeated server pushes
			// with the same figures cause no notification. When the currency had no earlier entry,
			// existing is the default struct and any new balance counts as a change, except one
			// whose currency, amount and in-play amount all match that default.
			if (!Equals(current, existing))
			{
				_balanceChangedEvent.Raise(this, null);
			}
		}

		internal void ParseGoldCards(String lobbyString)
		{
			// Notifications are suspended while the list is cleared and refilled, so bound views
			// do not react to the empty list or to each added card. A single GoldCards property
			// change follows once the list is complete.
			m_GoldCards.EnableChangeNotifies(false, suspendCollectionChanged: true);
			m_GoldCards.Clear();

			foreach (GoldCard gc in new GoldCardCollection(lobbyString))
			{
				m_GoldCards.Add(gc);
			}

			// Notifications must be turned back on even when the string yields no cards. Otherwise
			// later edits to the list would go unannounced.
			m_GoldCards.EnableChangeNotifies(true, suspendCollectionChanged: false);

			RaisePropertyChanged("GoldCards");
		}

		/// <summary>
		/// Immutable snapshot of one currency's balance, so each update replaces the dictionary
		/// entry as a whole.
		/// </summary>
		[DebuggerDisplay("Balance: {Currency} {Balance} (in play: {BalanceInPlay})")]
		private struct CurrencyBalance
		{
			public readonly CurrencyCode Currency;
			public readonly Decimal Balance;
			public readonly Decimal BalanceInPlay;

			public CurrencyBalance(CurrencyCode code, Decimal balance, Decimal balanceInPlay)
			{
				Currency = code;
				Balance = balance;
				BalanceInPlay = balanceInPlay;
			}

			/// <summary>
			/// Two balances are equal only when the currency and both amounts match exactly.
			/// </summary>
			public bool Equals(CurrencyBalance other)
			{
				return Currency == other.Currency && Balance == other.Balance &&
						BalanceInPlay == other.BalanceInPlay;
			}

			/// <summary>
			/// A boxed value of another type, or null, is never equal.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj))
				{
					return false;
				}
				return obj is CurrencyBalance && Equals((CurrencyBalance)obj);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					// The currency code and both amounts are mixed with the usual multiply-by-397
					// pattern. Unchecked lets the multiplication wrap instead of throwing on
					// overflow.
					int hashCode = (int)Currency;
					hashCode = (hashCode * 397) ^ Balance.GetHashCode();
					hashCode = (hashCode * 397) ^ BalanceInPlay.GetHashCode();
					return hashCode;
				}
			}
		}
	}
}
