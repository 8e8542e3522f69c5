/*
 * Sorts poker games into low, medium and high stake bands and passes a game only if the child
 * switch for its band is enabled. The constructor adds the three band children. Include rejects
 * non-poker headers, sends everything to the base filter while no band is enabled, and routes ring
 * games and tournaments to their own checks. Each check picks one amount, looks up the band bounds
 * for its currency in a static table with USD as fallback, and lets MidRange classify it,
 * converting currencies when the bounds' currency differs. Poker headers that are neither ring
 * games nor tournaments are rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Lobby.Filters
{
    [Serializable]
    public class StakeRangeFilter : GameFilterPart
    {
        /// <summary>
        /// USD.
        /// </summary>
        private const CurrencyCode FallbackCurrency = CurrencyCode.USD;

        /// <summary>
        /// Tournament bands by buy-in: in USD, under 30 is low, 30 up to but not including 100 is
        /// medium, and 100 and above is high. ToDictionary throws if a currency appears twice.
        /// </summary>
        private static readonly Dictionary<CurrencyCode, MidRange> TournamentRanges = new[]
        {
            new MidRange(CurrencyCode.USD, 30, 100), 
            new MidRange(CurrencyCode.INR, 50, 400), 
        }.ToDictionary(r => r.Currency);
        /// <summary>
        /// Ring bands apply to the amount IncludeRingGame picks: in USD, 0.25 is low, 0.50 is
        /// medium and 10 is high.
        /// </summary>
        private static readonly Dictionary<CurrencyCode, MidRange> RingRanges = new[]
        {
            new MidRange(CurrencyCode.XXX, 10, 50),
            new MidRange(CurrencyCode.USD, 0.50m, 10), 
            new MidRange(CurrencyCode.INR, 20, 200), 
        }.ToDictionary(r => r.Currency);



        #region Constructors

        public StakeRangeFilter()
        {
            this.AllowMultiChildEnable = true;
            this.AllowNoChildrenEnabled = false;

            // The children carry the PokerStakeRange values that IncludeRingGame and
            // IncludeTournament later pass to IsChildEnabled.
            this.AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_StakesRange_Low, new object[0]), PokerStakeRange.Low));
            this.AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_StakesRange_Medium, new object[0]), PokerStakeRange.Medium));
            this.AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_StakesRange_High, new object[0]), PokerStakeRange.High));
        }

        #endregion Constructors

        #region Implementation Of GameFilter

        public override bool Include(GameHeader gameHeader)
        {
            if (gameHeader is PokerGameHeader == false)
            {
                return false;
            }

            if (IsAnyChildEnabled() == false)
            {
                // nothing to check, always include.
                return base.Include(gameHeader);
            }

            RingGameHeader ringHeader = gameHeader as RingGameHeader;
            if (ringHeader != null)
            {
                return IncludeRingGame(ringHeader);
            }

            TournamentHeader tournamentHeader = gameHeader as TournamentHeader;
            if (tournamentHeader != null)
            {
                return IncludeTournament(tournamentHeader);
            }

            // A poker header that is neither a ring game nor a tournament is rejected once any
            // band is enabled.
            return false;
        }

        private bool IncludeRingGame(RingGameHeader gameHeader)
        {
            // The amount to classify is the Ante for ante-only games, the High stake for
            // fixed-limit games, and otherwise the Low stake; for example, a fixed-limit USD 2/4
            // game is classified by 4, which is medium.
            bool bHasAnteStake = gameHeader.Stakes.High <= 0m && gameHeader.Stakes.Low <= 0m && gameHeader.Stakes.Ante > 0m;
            bool bIsFixedLimit = gameHeader.Limit == PokerLimitType.FixedLimit;

            decimal compareValue;
            if (bHasAnteStake)
            {
                compareValue = gameHeader.Stakes.Ante;
            }
            else if (bIsFixedLimit)
            {
                compareValue = gameHeader.Stakes.High;
            }
            else
            {
                compareValue = gameHeader.Stakes.Low;
            }

            // The amount is classified in its own currency when the table has bounds for that
            // currency; otherwise it is compared with the USD bounds after conversion.
            PokerStakeRange stakeRangeType = GetRingMidRange(gameHeader.Stakes.Currency).GetStakeRangeType(compareValue, gameHeader.Stakes.Currency);

            if (this.IsChildEnabled(stakeRangeType) == false)
            {
                return false;
            }

            return base.Include(gameHeader);
        }

        private bool IncludeTournament(TournamentHeader gameHeader)
        {
            if (gameHeader.Entry.EntryType.IsCashOrTicketcach() == false)
            {
                // not having a cash amount, always include.
                return base.Include(gameHeader);
            }

            // Classified by EntryBuyIn alone: a USD 100 buy-in hits the exclusive upper bound and
            // is high.
            PokerStakeRange stakeRangeType = GetTournamentMidRange(gameHeader.Entry.Currency).GetStakeRangeType(gameHeader.Entry.EntryBuyIn, gameHeader.Entry.Currency);

            if (this.IsChildEnabled(stakeRangeType) == false)
            {
                return false;
            }

            return base.Include(gameHeader);
        }

        /// <summary>
        /// Gets the tournament range for the currency, falling back to USD.
        /// </summary>
        /// <param name="tournamentCurrency">tournament currency.</param>
        /// <returns>MidRange object.</returns>
        private static MidRange GetTournamentMidRange(CurrencyCode tournamentCurrency)
        {
            MidRange value;
            // A currency without its own bounds gets the USD entry, which GetStakeRangeType then
            // converts for comparison.
            if (!TournamentRanges.TryGetValue(tournamentCurrency, out value))
            {
                return TournamentRanges[FallbackCurrency];
            }

            return value;
        }

        private static MidRange GetRingMidRange(CurrencyCode ringCurrency)
        {
            MidRange value;
            if (!RingRanges.TryGetValue(ringCurrency, out value))
            {
                return RingRanges[FallbackCurrency];
            }

            return value;
        }

        #endregion Implementation Of GameFilter

        #region Inner Classes

        /// <summary>
        /// Represents a definition of low vs medium vs high, for a specified currency.
        /// </summary>
        private class MidRange
        {
            public MidRange(CurrencyCode currency, decimal lowInclusive, decimal highExclusive)
            {
                // Equal bounds are allowed and leave no medium band; only a low bound above the
                // high bound throws.
                if (lowInclusive > highExclusive)
                {
                    throw new ArgumentOutOfRangeException();
                }

                this.Currency = currency;
                this.LowInclusive = lowInclusive;
                this.HighExclusive = highExclusive;
            }

            public CurrencyCode Currency { get; private set; }

            public decimal LowInclusive { get; private set; }

            public decimal HighExclusive { get; private set; }

            public PokerStakeRange GetStakeRangeType(decimal value, CurrencyCode valueCurrency)
            {
                decimal lowInclusive;
                decimal highExclusive;
                // Same currency: the bounds are compared directly, with no call to the conversion
                // service.
                if (valueCurrency == this.Currency)
                {
                    lowInclusive = this.LowInclusive;
                    highExclusive = this.HighExclusive;
                }
                else
                {
                    // Conversion needed.
                    CurrencyConversionService conversion = BaseTORRILORService<CurrencyConversionService>.FromService;

                    // The amount and both bounds all pass through ConvertToCompare, so the three
                    // are compared on one scale, for example an amount in an unlisted currency
                    // checked against the USD bounds.
                    value = conversion.ConvertToCompare(valueCurrency, value);
                    lowInclusive = conversion.ConvertToCompare(this.Currency, this.LowInclusive);
                    highExclusive = conversion.ConvertToCompare(this.Currency, this.HighExclusive);
                }

                // Half-open bands: below LowInclusive is low, from LowInclusive up to but
                // excluding HighExclusive is medium, and everything else is high.
                if (value < lowInclusive)
                {
                    return PokerStakeRange.Low;
                }

                if (value < highExclusive)
                {
                    return PokerStakeRange.Medium;
                }

                return PokerStakeRange.High;
            }
        }

        #endregion Inner Classes
    }
}
