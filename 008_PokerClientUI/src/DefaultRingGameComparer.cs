using System;
using System.ComponentModel;

using CommonUI.Util;

using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using TORRILOR.Util;

namespace PokerClient.UI
{
    /// <summary>
    /// Default configurable ring game comparer that is enabled only when the default column sorting method is enabled.
    /// </summary>
    public class DefaultRingGameComparer : RingGameComparer
    {
        /// <summary>
        /// True only when the chain is PlayersPlaying, then Stakes, then PlayersWaiting; it is set
        /// in EndBuild.
        /// </summary>
        private bool m_bIsDefaultConfig;

        /// <summary>
        /// Signals the comparer the configuration is done.
        /// </summary>
        public override void EndBuild()
        {
            // This comparer is used only if the default configuration is set.

            if (this.Column == null)
                return;

            // Each link is null-checked before its column is read, so a shorter chain simply
            // leaves the flag false.
            m_bIsDefaultConfig = StringUtil.MatchText(this.Column.SortPropertyName, "PlayersPlaying") &&
                                 (this.Next != null) &&
                                 StringUtil.MatchText(this.Next.Column.SortPropertyName, "Stakes") &&
                                 (this.Next.Next != null) &&
                                 StringUtil.MatchText(this.Next.Next.Column.SortPropertyName, "PlayersWaiting");
        }

        protected override int CompareInternal(RingGameHeader x, RingGameHeader y, out bool complete)
        {
            // Any other column order falls back to the generic per-column comparison.
            if (!m_bIsDefaultConfig)
                return base.CompareInternal(x, y, out complete);

            // Complete is set because this method alone resolves the full key order, down to the
            // table ID.
            complete = true;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            // FUN tables > REAL in all sorts.

            if ((x.Currency != y.Currency) && ((x.Currency == CurrencyCode.XXX) || (y.Currency == CurrencyCode.XXX)))
            {
                if (!CurrencyUtil.IsRealMoney(x.Currency))
                    return 1;
                else
                    return -1;
            }

            CurrencyConversionService service = ServiceLocator.Get<CurrencyConversionService>();

            ret = x.PlayersPlaying.CompareTo(y.PlayersPlaying);

            if (ret == 0)
                ret = x.MaxSeats.CompareTo(y.MaxSeats);

            if (ret == 0)
            {
                // Each table is read by its own kind, a single-table tournament by its ante and any
                // other by its low limit or small blind, as the generic comparer does for a mixed
                // pair, so both orders of a pair agree.
                decimal xAmount = x.GameType == PokerGameType.TournamentSNG ? service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Ante) : x.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Low) : service.ConvertToCompare(x.Stakes.Currency, x.Stakes.SmallBlind);
                decimal yAmount = y.GameType == PokerGameType.TournamentSNG ? service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Ante) : y.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Low) : service.ConvertToCompare(y.Stakes.Currency, y.Stakes.SmallBlind);
                // Unlike the generic comparer, equal converted stakes do not fall back to
                // currency rate.
                ret = xAmount > yAmount ? 1 : xAmount == yAmount ? 0 : -1;
            }

            if (ret == 0)
                ret = x.PlayersWaiting > y.PlayersWaiting ? 1 : x.PlayersWaiting == y.PlayersWaiting ? 0 : -1;

            if (ret == 0)
                ret = x.TableID.CompareTo(y.TableID);

            return ret * dirFlag;
        }

        /// <summary>
        /// Creates the comparer chain.
        /// </summary>
        public override void CreateNext()
        {
            this.Next = new RingGameComparer();
        }
    }
}
