/*
 * Holds the user's advanced tournament-lobby choices and decides for each tournament header
 * whether it stays in the list. The choices are groups of boolean switches, a free-text search and
 * a buy-in range. Every setter stores its value, raises a property-changed notification and calls
 * NotifyFilterChanged. The switch setters first re-check their group so that at least one switch
 * in it stays true. Include tests the header against each group in turn, returns false at the
 * first mismatch, and only then hands it to the base filter; the constructor runs ResetToDefaults,
 * so a new instance starts with every switch on and no buy-in limits.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using TORRILOR.Localization;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using TORRILOR.Model;

namespace TORRILOR.Lobby.Filters
{
	/// <summary>
	/// The sit'n'go subclass changes one rule in this class: in the state group its AnnouncedState
	/// is not counted toward the at-least-one-true check.
	/// </summary>
	[Serializable]
	public class AdvancedTournamentFilter : BaseAdvancedGameFilter
	{
		/// <summary>
		/// Game-type switches matched against TournamentHeader.GameType; any game type other than
		/// the four named ones is governed by m_bOtherGames.
		/// </summary>
		private bool m_bTexasHoldem;
		private bool m_bOmaha;
		private bool m_bOmahaHiLo;
		private bool m_bTelesina;
		private bool m_bOtherGames;

		/// <summary>
		/// When enabled and non-empty, the search text must occur in the description, ignoring
		/// case, or in the string form of the tournament id.
		/// </summary>
		private bool m_bEnableSearchString;
		private string m_SearchString;

		/// <summary>
		/// Table-size switches keyed on MaxSeats being exactly 2, 4, 6 or 10; every other seat
		/// count, such as 8 or 9, falls to m_bTableSizeOther.
		/// </summary>
		private bool m_bTableSize2;
		private bool m_bTableSize4;
		private bool m_bTableSize6;
		private bool m_bTableSize10;
		private bool m_bTableSizeOther;

		/// <summary>
		/// Entry-type switches; m_bEntryGoldChips governs CAKESLICES entries, and a TICKETCASH
		/// entry passes if either cash or ticket is on.
		/// </summary>
		private bool m_bEntryFreeroll;
		private bool m_bEntryCash;
		private bool m_bEntryGoldCards;
		private bool m_bEntryGoldChips;
		private bool m_bEntryTicket;

		/// <summary>
		/// State switches; a running tournament can also pass through m_bRegisteringState while its
		/// late registration is active.
		/// </summary>
		private bool m_bAnnouncedState;
		private bool m_bRegisteringState;
		private bool m_bRunningState;
		private bool m_bCompletedState;

		/// <summary>
		/// Freezeout keeps tournaments without rebuy and RebuyAndAddon keeps those with it; the
		/// setters stop both being off at once.
		/// </summary>
		private bool m_bFreezeout;
		private bool m_bRebuyAndAddon;
		/// <summary>
		/// Format switches; Include keeps a tournament when any enabled format matches, with
		/// Standard meaning none of the other four flags is set.
		/// </summary>
		private bool m_bFormatStandard;
		private bool m_bFormatBounty;
		private bool m_bFormatShootout;
		private bool m_bFormatTurbo;
		private bool m_bFormatSatellite;
		
		/// <summary>
		/// The buy-in bounds are stored as indices into GetBuyinFromIndex, not as amounts, and each
		/// bound applies only while its Enable flag is true.
		/// </summary>
		private bool m_EnableMinBuyin;
		private bool m_EnableMaxBuyin;
		private int m_MinBuyin;
		private int m_MaxBuyin;

		#region min - max functions
		/// <summary>
		/// Notifies the filter only when RaisePropertyIFChanged returns true, unlike MinBuyin,
		/// whose setter notifies on every assignment.
		/// </summary>
		public bool EnableMinBuyin
		{
			get
			{
				return m_EnableMinBuyin;
			}
			set
			{
				if (RaisePropertyIFChanged(ref m_EnableMinBuyin, value, "EnableMinBuyin"))
				{
					NotifyFilterChanged();
				}
			}
		}

		/// <summary>
		/// This is an index, not an amount: 4 resolves through GetBuyinFromIndex to 10 in the base
		/// currency. The setter raises and notifies even when the value is unchanged.
		/// </summary>
		public int MinBuyin
		{
			get
			{
				return m_MinBuyin;
			}
			set
			{
				m_MinBuyin = value;
				RaisePropertyChanged("MinBuyin");
				NotifyFilterChanged();
			}
		}

		public bool EnableMaxBuyin
		{
			get
			{
				return m_EnableMaxBuyin;
			}
			set
			{
				if (RaisePropertyIFChanged(ref m_EnableMaxBuyin, value, "EnableMaxBuyin"))
				{
					NotifyFilterChanged();
				}
			}
		}

		/// <summary>
		/// Defaults to 13, the last index of GetBuyinFromIndex (1000), so enabling this bound
		/// without moving it admits every buy-in up to that amount.
		/// </summary>
		public int MaxBuyin
		{
			get
			{
				return m_MaxBuyin;
			}
			set
			{
				m_MaxBuyin = value;
				RaisePropertyChanged("MaxBuyin");
				NotifyFilterChanged();
			}
		}
		#endregion

		#region c'tors
		public AdvancedTournamentFilter()
		{
			ResetToDefaults();
		}
		#endregion

		/// <summary>
		/// Assigns through the properties rather than the fields, so each change raises its
		/// notifications. Because every switch goes to true, the at-least-one rule never has to
		/// step in here.
		/// </summary>
		public override void ResetToDefaults()
		{
			TexasHoldem = true;
			Omaha = true;
			OmahaHiLo = true;
			Telesina = true;
			OtherGames = true;

			TableSize2 = true;
			TableSize4 = true;
			TableSize6 = true;
			TableSize10 = true;
			TableSizeOther = true;

			EnableSearchString = true;
			SearchString = string.Empty;

			EntryCash = EntryFreeroll = EntryGoldCards = EntryGoldChips = EntryTicket = true;

			AnnouncedState = RegisteringState = RunningState = CompletedState = true;

			Freezeout = RebuyAndAddon = true;

			FormatStandard = FormatBounty = FormatShootout = FormatTurbo = FormatSatellite = true;
			EnableMinBuyin = false;
			EnableMaxBuyin = false;
			// Indices 0 and 13 span the whole GetBuyinFromIndex table, from 0 to 1000.
			MinBuyin = 0;
			MaxBuyin = 13;
		}

		/// <summary>
		/// Returns true as soon as one argument is true; an empty argument list gives false. The
		/// group setters pass current getter values, so the value just stored is included.
		/// </summary>
		public bool AnyTrue(params bool[] args)
		{
			foreach (bool b in args)
			{
				if (b)
					return true;
			}
			return false;
		}

		#region Game types

		/// <summary>
		/// Example: with only TexasHoldem on, setting it to false stores false and AnyTrue sees
		/// five falses, so the field is forced back to true. The notification still fires, so
		/// listeners read back true.
		/// </summary>
		public bool TexasHoldem
		{
			get { return m_bTexasHoldem; }
			set
			{
				if (m_bTexasHoldem != value)
				{
					m_bTexasHoldem = value;
					// we must be sure that at least one is true
					m_bTexasHoldem = AnyTrue(TexasHoldem, Omaha, OmahaHiLo, Telesina, OtherGames) ? m_bTexasHoldem : true;
					RaisePropertyChanged("TexasHoldem");
					NotifyFilterChanged();
				}
			}
		}

		public bool Omaha
		{
			get { return m_bOmaha; }
			set
			{
				if (m_bOmaha != value)
				{
					m_bOmaha = value;
					// we must be sure that at least one is true
					m_bOmaha = AnyTrue(TexasHoldem, Omaha, OmahaHiLo, Telesina, OtherGames) ? m_bOmaha : true;
					RaisePropertyChanged("Omaha");
					NotifyFilterChanged();
				}
			}
		}

		public bool OmahaHiLo
		{
			get { return m_bOmahaHiLo; }
			set
			{
				if (m_bOmahaHiLo != value)
				{
					m_bOmahaHiLo = value;
					// we must be sure that at least one is true
					m_bOmahaHiLo = AnyTrue(TexasHoldem, Omaha, OmahaHiLo, Telesina, OtherGames) ? m_bOmahaHiLo : true;
					RaisePropertyChanged("OmahaHiLo");
					NotifyFilterChanged();
				}
			}
		}

		/// <summary>
		/// Reads as false whenever the site lacks Telesina support, whatever the stored field
		/// holds. Include then rejects Telesina tournaments, and this switch does not count toward
		/// the group's at-least-one rule.
		/// </summary>
		public bool Telesina
		{
			get
			{
				// No Telesina button is shown - but we want to force the filter in there
				if (!TelesinaSupported)
					return false;

				return m_bTelesina;
			}
			set
			{
				if (m_bTelesina != value)
				{
					m_bTelesina = value;
					// we must be sure that at least one is true
					m_bTelesina = AnyTrue(TexasHoldem, Omaha, OmahaHiLo, Telesina, OtherGames) ? m_bTelesina : true;
					RaisePropertyChanged("Telesina");
					NotifyFilterChanged();
				}
			}
		}
		/// <summary>
		/// Queried from the GameLobby service on every read; Telesina counts as supported when the
		/// site does not have the NO_TELESINA feature.
		/// </summary>
		public bool TelesinaSupported
		{
			get
			{
				return !BaseTORRILORService<GameLobby>.FromService.IsFeatureSupportedForSite(FeatureCode.NO_TELESINA);
			}
		}


		public bool OtherGames
		{
			get { return m_bOtherGames; }
			set
			{
				if (m_bOtherGames != value)
				{
					m_bOtherGames = value;
					// we must be sure that at least one is true
					m_bOtherGames = AnyTrue(TexasHoldem, Omaha, OmahaHiLo, Telesina, OtherGames) ? m_bOtherGames : true;
					RaisePropertyChanged("OtherGames");
					NotifyFilterChanged();
				}
			}
		}
		/// <summary>
		/// Returns 5 with Telesina supported and 4 without, moving up by one when the Telesina
		/// option is absent.
		/// </summary>
		public int OtherGamesGridRowIndex
		{
			get
			{
				return (TelesinaSupported) ? 5 : 4;
			}
		}
		#endregion

		#region Game size

		/// <summary>
		/// Like the game-type setters, the table-size setters refuse to leave all five sizes off.
		/// </summary>
		public bool TableSize2
		{
			get { return m_bTableSize2; }
			set
			{
				if (m_bTableSize2 != value)
				{
					m_bTableSize2 = value;
					// we must be sure that at least one is true
					m_bTableSize2 = AnyTrue(TableSize2, TableSize4, TableSize6, TableSize10, TableSizeOther) ? m_bTableSize2 : true;
					RaisePropertyChanged("TableSize2");
					NotifyFilterChanged();
				}
			}
		}

		public bool TableSize4
		{
			get { return m_bTableSize4; }
			set
			{
				if (m_bTableSize4 != value)
				{
					m_bTableSize4 = value;
					// we must be sure that at least one is true
					m_bTableSize4 = AnyTrue(TableSize2, TableSize4, TableSize6, TableSize10, TableSizeOther) ? m_bTableSize4 : true;
					RaisePropertyChanged("TableSize4");
					NotifyFilterChanged();
				}
			}
		}

		public bool TableSize6
		{
			get { return m_bTableSize6; }
			set
			{
				if (m_bTableSize6 != value)
				{
					m_bTableSize6 = value;
					// we must be sure that at least one is true
					m_bTableSize6 = AnyTrue(TableSize2, TableSize4, TableSize6, TableSize10, TableSizeOther) ? m_bTableSize6 : true;
					RaisePropertyChanged("TableSize6");
					NotifyFilterChanged();
				}
			}
		}

		public bool TableSize10
		{
			get { return m_bTableSize10; }
			set
			{
				if (m_bTableSize10 != value)
				{
					m_bTableSize10 = value;
					// we must be sure that at least one is true
					m_bTableSize10 = AnyTrue(TableSize2, TableSize4, TableSize6, TableSize10, TableSizeOther) ? m_bTableSize10 : true;
					RaisePropertyChanged("TableSize10");
					NotifyFilterChanged();
				}
			}
		}

		public bool TableSizeOther
		{
			get { return m_bTableSizeOther; }
			set
			{
				if (m_bTableSizeOther != value)
				{
					m_bTableSizeOther = value;
					// we must be sure that at least one is true
					m_bTableSizeOther = AnyTrue(TableSize2, TableSize4, TableSize6, TableSize10, TableSizeOther) ? m_bTableSizeOther : true;
					RaisePropertyChanged("TableSizeOther");
					NotifyFilterChanged();
				}
			}
		}
		#endregion

		#region Entry Type

		/// <summary>
		/// The entry setters enforce the at-least-one rule across all five entry switches.
		/// </summary>
		public bool EntryCash
		{
			get { return m_bEntryCash; }
			set
			{
				if (m_bEntryCash != value)
				{
					m_bEntryCash = value;
					// we must be sure that at least one is true
					m_bEntryCash = AnyTrue(EntryCash, EntryGoldCards, EntryGoldChips, EntryFreeroll, EntryTicket) ? m_bEntryCash : true;
					RaisePropertyChanged("EntryCash");
					NotifyFilterChanged();
				}
			}
		}

		public bool EntryGoldCards
		{
			get { return m_bEntryGoldCards; }
			set
			{
				if (m_bEntryGoldCards != value)
				{
					m_bEntryGoldCards = value;
					// we must be sure that at least one is true
					m_bEntryGoldCards = AnyTrue(EntryCash, EntryGoldCards, EntryGoldChips, EntryFreeroll, EntryTicket) ? m_bEntryGoldCards : true;
					RaisePropertyChanged("EntryGoldCards");
					NotifyFilterChanged();
				}
			}
		}

		public bool EntryGoldChips
		{
			get { return m_bEntryGoldChips; }
			set
			{
				if (m_bEntryGoldChips != value)
				{
					m_bEntryGoldChips = value;
					// we must be sure that at least one is true
					m_bEntryGoldChips = AnyTrue(EntryCash, EntryGoldCards, EntryGoldChips, EntryFreeroll, EntryTicket) ? m_bEntryGoldChips : true;
					RaisePropertyChanged("EntryGoldChips");
					NotifyFilterChanged();
				}
			}
		}

		public bool EntryFreeroll
		{
			get { return m_bEntryFreeroll; }
			set
			{
				if (m_bEntryFreeroll != value)
				{
					m_bEntryFreeroll = value;
					// we must be sure that at least one is true
					m_bEntryFreeroll = AnyTrue(EntryCash, EntryGoldCards, EntryGoldChips, EntryFreeroll, EntryTicket) ? m_bEntryFreeroll : true;
					RaisePropertyChanged("EntryFreeroll");
					NotifyFilterChanged();
				}
			}
		}

		public bool EntryTicket
		{
			get { return m_bEntryTicket; }
			set
			{
				if (m_bEntryTicket != value)
				{
					m_bEntryTicket = value;
					// we must be sure that at least one is true
					m_bEntryTicket = AnyTrue(EntryCash, EntryGoldCards, EntryGoldChips, EntryFreeroll, EntryTicket) ? m_bEntryTicket : true;
					RaisePropertyChanged("EntryTicket");
					NotifyFilterChanged();
				}
			}
		}
		#endregion

		#region Freetext Filter

		/// <summary>
		/// Unlike the switch setters, these two notify on every assignment, even when the value is
		/// unchanged; a null SearchString is tolerated by Include's IsNullOrEmpty test.
		/// </summary>
		public bool EnableSearchString
		{
			get { return m_bEnableSearchString; }
			set { m_bEnableSearchString = value; RaisePropertyChanged("EnableSearchString"); NotifyFilterChanged(); }
		}

		public string SearchString
		{
			get { return m_SearchString; }
			set { m_SearchString = value; RaisePropertyChanged("SearchString"); NotifyFilterChanged(); }
		}
		#endregion

		#region Tournament state

		/// <summary>
		/// For the sit'n'go subclass the state check passes false in place of AnnouncedState, so
		/// one of Registering, Running or Completed must stay on. Example: a sit'n'go filter with
		/// only Announced and Registering on refuses to turn Registering off.
		/// </summary>
		public bool AnnouncedState
		{
			get { return m_bAnnouncedState; }
			set
			{
				if (m_bAnnouncedState != value)
				{
					m_bAnnouncedState = value;
					// we must be sure that at least one is true
					m_bAnnouncedState = AnyTrue((this is AdvancedSitnGoTournamentFilter) ? false : AnnouncedState, RegisteringState, RunningState, CompletedState) ? m_bAnnouncedState : true;
					RaisePropertyChanged("AnnouncedState");
					NotifyFilterChanged();
				}
			}
		}

		public bool RegisteringState
		{
			get { return m_bRegisteringState; }
			set
			{
				if (m_bRegisteringState != value)
				{
					m_bRegisteringState = value;
					// we must be sure that at least one is true
					m_bRegisteringState = AnyTrue((this is AdvancedSitnGoTournamentFilter) ? false : AnnouncedState, RegisteringState, RunningState, CompletedState) ? m_bRegisteringState : true;
					RaisePropertyChanged("RegisteringState");
					NotifyFilterChanged();
				}
			}
		}

		public bool RunningState
		{
			get { return m_bRunningState; }
			set
			{
				if (m_bRunningState != value)
				{
					m_bRunningState = value;
					// we must be sure that at least one is true
					m_bRunningState = AnyTrue((this is AdvancedSitnGoTournamentFilter) ? false : AnnouncedState, RegisteringState, RunningState, CompletedState) ? m_bRunningState : true;
					RaisePropertyChanged("RunningState");
					NotifyFilterChanged();
				}
			}
		}

		public bool CompletedState
		{
			get { return m_bCompletedState; }
			set
			{
				if (m_bCompletedState != value)
				{
					m_bCompletedState = value;
					// we must be sure that at least one is true
					m_bCompletedState = AnyTrue((this is AdvancedSitnGoTournamentFilter) ? false : AnnouncedState, RegisteringState, RunningState, CompletedState) ? m_bCompletedState : true;
					RaisePropertyChanged("CompletedState");
					NotifyFilterChanged();
				}
			}
		}
		#endregion

		#region Buyin Rebuy Addon related Stuff

		/// <summary>
		/// With only two switches in the group, turning one off while the other is already off
		/// forces it back on.
		/// </summary>
		public bool Freezeout
		{
			get { return m_bFreezeout; }
			set
			{
				if (m_bFreezeout != value)
				{
					m_bFreezeout = value;
					// we must be sure that at least one is true
					m_bFreezeout = AnyTrue(Freezeout, RebuyAndAddon) ? m_bFreezeout : true;
					RaisePropertyChanged("Freezeout");
					NotifyFilterChanged();
				}
			}
		}

		public bool RebuyAndAddon
		{
			get { return m_bRebuyAndAddon; }
			set
			{
				if (m_bRebuyAndAddon != value)
				{
					m_bRebuyAndAddon = value;
					// we must be sure that at least one is true
					m_bRebuyAndAddon = AnyTrue(Freezeout, RebuyAndAddon) ? m_bRebuyAndAddon : true;
					RaisePropertyChanged("RebuyAndAddon");
					NotifyFilterChanged();
				}
			}
		}
		#endregion

		#region Specific Formats

		public bool FormatStandard
		{
			get { return m_bFormatStandard; }
			set
			{
				if (m_bFormatStandard != value)
				{
					m_bFormatStandard = value;
					// we must be sure that at least one is true
					m_bFormatStandard = AnyTrue(FormatStandard, FormatBounty, FormatShootout, FormatTurbo, FormatSatellite) ? m_bFormatStandard : true;
					RaisePropertyChanged("FormatStandard");
					NotifyFilterChanged();
				}
			}
		}

		public bool FormatBounty
		{
			get { return m_bFormatBounty; }
			set
			{
				if (m_bFormatBounty != value)
				{
					m_bFormatBounty = value;
					// we must be sure that at least one is true
					m_bFormatBounty = AnyTrue(FormatStandard, FormatBounty, FormatShootout, FormatTurbo, FormatSatellite) ? m_bFormatBounty : true;
					RaisePropertyChanged("FormatBounty");
					NotifyFilterChanged();
				}
			}
		}

		public bool FormatShootout
		{
			get { return m_bFormatShootout; }
			set
			{
				if (m_bFormatShootout != value)
				{
					m_bFormatShootout = value;
					// we must be sure that at least one is true
					m_bFormatShootout = AnyTrue(FormatStandard, FormatBounty, FormatShootout, FormatTurbo, FormatSatellite) ? m_bFormatShootout : true;
					RaisePropertyChanged("FormatShootout");
					NotifyFilterChanged();
				}
			}
		}

		public bool FormatTurbo
		{
			get { return m_bFormatTurbo; }
			set
			{
				if (m_bFormatTurbo != value)
				{
					m_bFormatTurbo = value;
					// we must be sure that at least one is true
					m_bFormatTurbo = AnyTrue(FormatStandard, FormatBounty, FormatShootout, FormatTurbo, FormatSatellite) ? m_bFormatTurbo : true;
					RaisePropertyChanged("FormatTurbo");
					NotifyFilterChanged();
				}
			}
		}

		public bool FormatSatellite
		{
			get { return m_bFormatSatellite; }
			set
			{
				if (m_bFormatSatellite != value)
				{
					m_bFormatSatellite = value;
					// we must be sure that at least one is true
					m_bFormatSatellite = AnyTrue(FormatStandard, FormatBounty, FormatShootout, FormatTurbo, FormatSatellite) ? m_bFormatSatellite : true;
					RaisePropertyChanged("FormatSatellite");
					NotifyFilterChanged();
				}
			}
		}
		#endregion
		/// <summary>
		/// Returns false for anything that is not a TournamentHeader. Each block below can only
		/// reject, and a header that survives them all must still pass base.Include.
		/// </summary>
		public override bool Include(GameHeader header)
		{
			TournamentHeader tour = header as TournamentHeader;
			if (tour == null)
				return false;

			switch (tour.GameType)
			{
				case PokerGameType.TexasHoldem:
					if (!TexasHoldem)
						return false;
					break;
				case PokerGameType.Omaha:
					if (!Omaha)
						return false;
					break;
				case PokerGameType.OmahaHiLo:
					if (!OmahaHiLo)
						return false;
					break;
				case PokerGameType.Telesina:
					if (!Telesina)
						return false;
					break;
				// Every game type not named above is governed by OtherGames.
				default:
					if (!OtherGames)
						return false;
					break;
			}

			switch (tour.MaxSeats)
			{
				case 2:
					if (!TableSize2)
						return false;
					break;
				case 4:
					if (!TableSize4)
						return false;
					break;
				case 6:
					if (!TableSize6)
						return false;
					break;
				case 10:
					if (!TableSize10)
						return false;
					break;
				default:
					if (!TableSizeOther)
						return false;
					break;
			}

			// The tournament's buy-in, in its own currency, and the bound, taken as an amount in
			// the base currency, both go through ConvertToCompare so they are compared on one
			// scale. Example: MinBuyin index 3 gives 5; a buy-in converting below that is
			// excluded, while an equal one passes because the tests are strict.
			CurrencyConversionService ccs = BaseTORRILORService<CurrencyConversionService>.FromService;
			switch (tour.Entry.EntryType)
			{
				case EntryType.CASH:
					if (!this.EntryCash)
						return false;
					if (m_EnableMinBuyin && ccs.ConvertToCompare(tour.Entry.Currency, tour.Entry.EntryBuyIn) < ccs.ConvertToCompare(ccs.BaseCurrency, GetBuyinFromIndex(m_MinBuyin)))
					{
						return false;
					}
					if (m_EnableMaxBuyin && ccs.ConvertToCompare(tour.Entry.Currency, tour.Entry.EntryBuyIn) > ccs.ConvertToCompare(ccs.BaseCurrency, GetBuyinFromIndex(m_MaxBuyin)))
					{
						return false;
					}
					break;
				// Passes when either cash or ticket entry is on, then faces the same buy-in range
				// as cash entries.
				case EntryType.TICKETCASH:
					if (!this.EntryCash && !this.EntryTicket)
						return false;

					if (m_EnableMinBuyin && ccs.ConvertToCompare(tour.Entry.Currency, tour.Entry.EntryBuyIn) < ccs.ConvertToCompare(ccs.BaseCurrency, GetBuyinFromIndex(m_MinBuyin)))
					{
						return false;
					}
					if (m_EnableMaxBuyin && ccs.ConvertToCompare(tour.Entry.Currency, tour.Entry.EntryBuyIn) > ccs.ConvertToCompare(ccs.BaseCurrency, GetBuyinFromIndex(m_MaxBuyin)))
					{
						return false;
					}
					break;
				case EntryType.TICKET:
					if (!this.EntryTicket)
						return false;
					break;
				case EntryType.FREEROLL:
					if (!this.EntryFreeroll)
						return false;
					break;
				// CAKESLICES entries are controlled by the gold-chips switch; entry types not
				// listed in this switch pass this stage unchecked.
				case EntryType.CAKESLICES:
					if (!this.EntryGoldChips)
						return false;
					break;
				case EntryType.GOLDCARDS:
					if (!this.EntryGoldCards)
						return false;
					break;
			}

			switch (tour.State)
			{
				case TournamentState.Announced:
					if (!AnnouncedState)
						return false;
					break;
				// A running tournament also stays when registering ones are wanted and its late
				// registration is still open. Example: Running off, Registering on, late
				// registration active means it is kept.
				case TournamentState.Running:
					if (!RunningState && !(RegisteringState && tour.IsLateRegistrationActive))
						return false;
					break;
				case TournamentState.Completed:
					if (!CompletedState)
						return false;
					break;
				case TournamentState.Registering:
					if (!RegisteringState)
						return false;
					break;
			}

			// Because the setters keep Freezeout or RebuyAndAddon on, at most one of these two
			// tests can reject.
			if (!RebuyAndAddon && tour.IsRebuyAvailable)
				return false;

			if (!Freezeout && !tour.IsRebuyAvailable)
				return false;

			// Rejects only when no enabled format matches: each line is true when its format is
			// off or does not apply, and a standard tournament is one with none of the four
			// special flags. Example: a turbo bounty is kept if FormatTurbo or FormatBounty is on,
			// even with FormatStandard off.
			if (   (!FormatBounty || !tour.IsBounty)
				&& (!FormatTurbo || !tour.IsTurbo)
				&& (!FormatSatellite || !tour.IsSatellite)
				&& (!FormatShootout || !tour.IsShootoutTournament)
				&& (!FormatStandard || tour.IsBounty || tour.IsTurbo || tour.IsSatellite || tour.IsShootoutTournament)
				)
			{
				return false;
			}

			// Description matching ignores case through ToLowerInvariant, while the id is matched
			// as a substring of its string form, so "12" finds id 4123.
			if (EnableSearchString && !string.IsNullOrEmpty(SearchString))
			{
				// we're allowed to search for tournament ids or description
				if (   (!tour.Description.ToLowerInvariant().Contains(SearchString.ToLowerInvariant()))
					&& (!tour.TournamentID.ToString().Contains(SearchString))
					)
					return false;
			}
			return base.Include(header);
		}

		/// <summary>
		/// Maps a buy-in index to an amount in the base currency, ascending from 0 at index 0 to
		/// 1000 at index 13; any other index yields 0.
		/// </summary>
		decimal GetBuyinFromIndex(int index)
		{
			switch (index)
			{
				case 0:
					return 0M;
				case 1:
					return 1M;
				case 2:
					return 2M;
				case 3:
					return 5M;
				case 4:
					return 10M;
				case 5:
					return 15M;
				case 6:
					return 20M;
				case 7:
					return 30M;
				case 8:
					return 40M;
				case 9:
					return 50M;
				case 10:
					return 100M;
				case 11:
					return 200M;
				case 12:
					return 500M;
				case 13:
					return 1000M;
				default:
					return 0M;
			}
		}
	}

	[Serializable]
	public class AdvancedSitnGoTournamentFilter : AdvancedTournamentFilter
	{
		/// <summary>
		/// Declares no members: the type alone changes the state-group rule in the base setters,
		/// and the implicit base constructor call runs ResetToDefaults.
		/// </summary>
		public AdvancedSitnGoTournamentFilter()
		{
		}
	}

	[Serializable]
	public class AdvancedPlayMoneyTournamentFilter : AdvancedTournamentFilter
	{
		/// <summary>
		/// Declares no members; the implicit base constructor call still applies the defaults.
		/// </summary>
		public AdvancedPlayMoneyTournamentFilter()
		{
		}
	}
}
