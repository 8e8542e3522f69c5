/*
 * Supplies simple tournament filter parts: a plain tournament filter, category pickers for
 * scheduled and sit'n'go tournaments, a hide-running-and-completed option, and gold-card and
 * gold-chip lists. Each Include rejects headers that are not TournamentHeader and applies its own
 * test. Where it keeps the header, it hands it on to base.Include. The category pickers build
 * translated child options, enable only the first, and read the chosen category from the Value of
 * the first enabled child.
 */
using System;
using TORRILOR.Localization;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;

namespace TORRILOR.Lobby.Filters
{	
	[Serializable]
	public class BasicTournyFilter : GameFilterPart
	{
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			return base.Include(header);
		}

		/// <summary>
		/// Returns a fixed query path with an empty clause, whatever the filter state.
		/// </summary>
		public override void GetLobbyQuery(out string query, out string clause)
		{
			query = "/TN/Tournaments/*";
			clause = string.Empty;
		}
	}

	[Serializable]
	public class TournyCategoryFilter : GameFilterPart
	{
		public TournyCategoryFilter()
			: base()
		{
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_All),
				TournamentFilterFlag.Scheduled));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_Satellite),
				TournamentFilterFlag.Satellite));
			// The gold option carries a feature state on NO_GOLDCARDS, and Freeroll is marked as
			// the last item.
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_Gold),
				TournamentFilterFlag.GoldCards))
				.RelatedFeature = new FeatureState(FeatureCode.NO_GOLDCARDS, false);
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_Event),
				TournamentFilterFlag.Event));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_Private),
				TournamentFilterFlag.Private));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_TournamentCategory_Freeroll),
				TournamentFilterFlag.Freeroll)).IsLastItem = true;

			// All options start disabled except the first, so the Scheduled category is the
			// initial selection.
			SetChildrenEnabled(false);
			this.GetChildAt(0).IsEnabled = true;
		}
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			// Sit'n'go tournaments are left to SitnGoTournyCategoryFilter.
			if (tHeader.IsSitnGo)
				return false;

			// With no enabled child, only the sit'n'go and base checks apply.
			GameFilterPart enabledFilter = FindFirstEnabledChild();

			if (enabledFilter != null)
			{
				TournamentFilterFlag flag = (TournamentFilterFlag)enabledFilter.Value;
				// A header is rejected when the chosen flag shares no bit with its DisplayFlags; a
				// child whose Value is the default flag filters nothing at this step.
				if ((flag != default(TournamentFilterFlag)) && ((flag & tHeader.DisplayFlags) == default(TournamentFilterFlag)))
					return false;

				// special case for filter "Scheduled tournies" - we want to exclude Gold and Satellite tournaments - these have their own filters
				if (flag == TournamentFilterFlag.Scheduled
					&& ((TournamentFilterFlag.Satellite & tHeader.DisplayFlags) != default(TournamentFilterFlag))
					&& ((TournamentFilterFlag.NoCashOrCash & tHeader.DisplayFlags) == default(TournamentFilterFlag))
					)
					return false;
			}
			
			return base.Include(header);
		}
	}

	[Serializable]
	public class SitnGoTournyCategoryFilter : GameFilterPart
	{
		public SitnGoTournyCategoryFilter()
			: base()
		{
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_All),
				SitnGoTournyFilterFlags.All));

			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_OneTable),
				SitnGoTournyFilterFlags.OneTable));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_MultiTable),
				SitnGoTournyFilterFlags.MultiTable));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_HeadsUp),
				SitnGoTournyFilterFlags.HeadsUp));
			AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_Satellite),
				SitnGoTournyFilterFlags.Satellite));
			GameFilterPart goldPart = AddChild(new GameFilterPart(
				new TranslatedText(TranslationId.Filter_SitnGoCategory_Gold),
				SitnGoTournyFilterFlags.Gold));
			goldPart.RelatedFeature = new FeatureState(FeatureCode.NO_GOLDCARDS, false);
			goldPart.IsLastItem = true;

			SetChildrenEnabled(false);
			this.GetChildAt(0).IsEnabled = true;
		}
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			// Only sit'n'go headers are considered here, the mirror image of TournyCategoryFilter.
			if (!tHeader.IsSitnGo)
				return false;

			GameFilterPart enabledFilter = FindFirstEnabledChild();

			if (enabledFilter != null)
			{
				switch ((SitnGoTournyFilterFlags)enabledFilter.Value)
				{
					// Example: 9 players on 9 seats is one table and passes here; 18 players on 9
					// seats passes only MultiTable; 2 seats passes only HeadsUp. Flag values not
					// listed pass this switch.
					case SitnGoTournyFilterFlags.OneTable:
						if (tHeader.MaxPlayers > tHeader.MaxSeats || tHeader.MaxSeats == 2) // one-table sit'n'go has at least 3 seats
							return false;
						break;
					case SitnGoTournyFilterFlags.MultiTable:
						if (tHeader.MaxPlayers <= tHeader.MaxSeats || tHeader.MaxSeats <= 2)
							return false;
						break;
					case SitnGoTournyFilterFlags.HeadsUp:
						if (tHeader.MaxSeats > 2)
							return false;
						break;
					case SitnGoTournyFilterFlags.Satellite:
						if ((TournamentFilterFlag.Satellite & tHeader.DisplayFlags) == default(TournamentFilterFlag))
							return false;
						break;
					case SitnGoTournyFilterFlags.Gold:
						// special case for gold filter
						if ((TournamentFilterFlag.GoldCards & tHeader.DisplayFlags) == default(TournamentFilterFlag))
							return false;
						break;
					case SitnGoTournyFilterFlags.All:
						// special case for filter "ALL" - we want to exclude gold tournaments
						if ((TournamentFilterFlag.GoldCards & tHeader.DisplayFlags) != default(TournamentFilterFlag))
							return false;
						break;
				}
			}

			return base.Include(header);
		}
	}

	[Serializable]
	public class CompletedRunningFilter : GameFilterPart
	{        
        public CompletedRunningFilter()
		{
			// Allowing no enabled children lets the single hide option start, and stay, switched
			// off.
			AllowNoChildrenEnabled = true;
			AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_HideRunningAndCompleted), true)).IsEnabled = false;
		}

		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			// When the hide option is on, keeps tournaments that are neither completed nor
			// running, plus running ones with late registration open; this branch returns without
			// consulting base.Include.
			if (IsChildEnabled(true))
				return tHeader.State != TournamentState.Completed && (tHeader.State != TournamentState.Running || tHeader.IsLateRegistrationActive);
			else
				return base.Include(header);
		}
	}

	[Serializable]
	public class RegisteringGoldCardTournamentFilter : BasicTournyFilter
	{
		/// <summary>
		/// Keeps non-sit'n'go gold-card tournaments that are registering, or running with late
		/// registration active; base.Include then runs the BasicTournyFilter checks.
		/// </summary>
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			if (tHeader.IsSitnGo)
				return false;

			EntryType entryType = tHeader.Entry.EntryType;
			if (entryType == EntryType.GOLDCARDS)
			{
				switch (tHeader.State)
				{
					case TournamentState.Running:
						if (!tHeader.IsLateRegistrationActive)
							return false;
						// goto case sends a running tournament with open late registration down
						// the Registering path; every other state is rejected.
						goto case TournamentState.Registering;
					case TournamentState.Registering:
						return base.Include(header);
					default:
						return false;
				}
			}
			else
				return false;
		}
	}

	[Serializable]
	public class GoldCardTournamentFilter : BasicTournyFilter
	{
		/// <summary>
		/// Keeps non-sit'n'go gold-card tournaments in any state.
		/// </summary>
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			if (tHeader.IsSitnGo)
				return false;

			EntryType entryType = tHeader.Entry.EntryType;
			if (entryType == EntryType.GOLDCARDS)
			{
				return base.Include(header);
			}
			else
				return false;
		}
	}

	[Serializable]
	public class GoldChipTournamentFilter : BasicTournyFilter
	{
		/// <summary>
		/// Same state rule as the registering gold-card filter, but for CAKESLICES entries and with
		/// no sit'n'go check, so sit'n'go gold-chip tournaments are kept too.
		/// </summary>
		public override bool Include(TORRILOR.Model.GameHeader header)
		{
			TournamentHeader tHeader = header as TournamentHeader;
			if (tHeader == null)
				return false;

			EntryType entryType = tHeader.Entry.EntryType;
			if (entryType == EntryType.CAKESLICES)
			{
				switch (tHeader.State)
				{
					case TournamentState.Running:
						if (!tHeader.IsLateRegistrationActive)
							return false;
						goto case TournamentState.Registering;
					case TournamentState.Registering:
						return base.Include(header);
					default:
						return false;
				}
			}
			else
				return false;
		}
	}
}
