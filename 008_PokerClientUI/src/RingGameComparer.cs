/*
 * Sorts ring-game table headers for a grid by one column, as one link in the chain that
 * DefaultRingGameComparer builds through Next. Money amounts are converted with the
 * CurrencyConversionService fetched on each call, and equal converted values are split by
 * CompareByRate on the two currencies. A pair made of a non-real-money table and a real-money one,
 * where one side's currency is XXX, is settled before any column is read, and the sort direction
 * does not change it. Only a link with no Next adds a TableID tie-break, so ties in earlier links
 * stay 0.
 */
using System;
using System.ComponentModel;

using CommonUI.Util;

using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace PokerClient.UI
{
    /// <summary>
    /// Configurable comparer for ring games.
    /// </summary>
    public class RingGameComparer : DataGridViewCustomComparer<RingGameHeader>, IStableSortAware
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(RingGameHeader x, RingGameHeader y, out bool complete)
        {
            // DefaultRingGameComparer sets this true for its fixed key sequence; this per-column
            // path leaves it false.
            complete = false;

            // Without a column there is no key, so every pair compares as equal.
            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            CurrencyConversionService service = ServiceLocator.Get<CurrencyConversionService>();

            // FUN tables > REAL in all sorts.

            if ((x.Currency != y.Currency) && ((x.Currency == CurrencyCode.XXX) || (y.Currency == CurrencyCode.XXX)) && (!CurrencyUtil.IsRealMoney(x.Currency) || !CurrencyUtil.IsRealMoney(y.Currency)))
            {
                if (!CurrencyUtil.IsRealMoney(x.Currency))
                    return 1;
                else
                    return -1;
            }

            // An unknown property name leaves ret at 0, so the pair falls through to TableID when
            // this is the last link.
            switch (this.ThreadSafeSortPropertyName)
            {
                case "Stakes":
                {
                    // If any game is a tornament, use the ante, otherwise the blinds.

                    if ((x.GameType != PokerGameType.TournamentSNG) && (y.GameType != PokerGameType.TournamentSNG))
                    {
                        // Each side is read by its own kind: a single-table tournament by Ante, a
                        // fixed-limit table by Low, and any other table by SmallBlind. The four
                        // branches cover every mix of kinds.
                        decimal xAmount = x.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Low) : service.ConvertToCompare(x.Stakes.Currency, x.Stakes.SmallBlind);
                        decimal yAmount = y.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Low) : service.ConvertToCompare(y.Stakes.Currency, y.Stakes.SmallBlind);
                        // Equal converted amounts, such as 0.5 against 0.5 in two currencies, fall
                        // back to CompareByRate on the stake currencies.
                        ret = xAmount > yAmount ? 1 : (xAmount == yAmount ? service.CompareByRate(x.Stakes.Currency, y.Stakes.Currency) : -1);
                    }
                    else
                    {
                        if ((x.GameType == PokerGameType.TournamentSNG) && (y.GameType == PokerGameType.TournamentSNG))
                        {
                            decimal xAmount = service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Ante);
                            decimal yAmount = service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Ante);
                            ret = xAmount > yAmount ? 1 : (xAmount == yAmount ? service.CompareByRate(x.Stakes.Currency, y.Stakes.Currency) : -1);
                        }
                        else
                            if ((x.GameType != PokerGameType.TournamentSNG) && (y.GameType == PokerGameType.TournamentSNG))
                            {
                                decimal xAmount = x.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Low) : service.ConvertToCompare(x.Stakes.Currency, x.Stakes.SmallBlind);
                                decimal yAmount = service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Ante);
                                ret = xAmount > yAmount ? 1 : (xAmount == yAmount ? service.CompareByRate(x.Stakes.Currency, y.Stakes.Currency) : -1);
                            }
                            else
                            {
                                decimal xAmount = service.ConvertToCompare(x.Stakes.Currency, x.Stakes.Ante);
                                decimal yAmount = y.Limit == PokerLimitType.FixedLimit ? service.ConvertToCompare(y.Stakes.Currency, y.Stakes.Low) : service.ConvertToCompare(y.Stakes.Currency, y.Stakes.SmallBlind);
                                ret = xAmount > yAmount ? 1 : (xAmount == yAmount ? service.CompareByRate(x.Stakes.Currency, y.Stakes.Currency) : -1);
                            }
                    }
                    break;
                }

                case "Limit":
                {
                    int xLimit = (int)x.Limit;
                    int yLimit = (int)y.Limit;
                    // This is reversed: a higher Limit enum value compares lower, so x at 2
                    // against y at 1 gives -1.
                    ret = xLimit > yLimit ? -1 : xLimit == yLimit ? 0 : 1;
                    break;
                }

                case "PlayersPlaying":
                {
                    ret = x.PlayersPlaying.CompareTo(y.PlayersPlaying);
                    // Equal player counts fall back to MaxSeats, so 4 of 6 comes before 4 of 9 in
                    // ascending order.
                    if (ret == 0)
                        ret = x.MaxSeats.CompareTo(y.MaxSeats);                    

                    break;
                }

                case "PlayersWaiting":
                {
                    ret = x.PlayersWaiting > y.PlayersWaiting ? 1 : x.PlayersWaiting == y.PlayersWaiting ? 0 : -1;
                    break;
                }

                case "FlopPercentage":
                {
                    ret = x.FlopPercentage > y.FlopPercentage ? 1 : x.FlopPercentage == y.FlopPercentage ? 0 : -1;
                    break;
                }

                case "AveragePot":
                {
                    // Each average pot is converted in its table's Currency rather than its stakes
                    // currency, and equal results fall back to CompareByRate.
                    ret = service.ConvertToCompare(x.Currency, x.AveragePot) > service.ConvertToCompare(y.Currency, y.AveragePot) ? 1 :
                        service.ConvertToCompare(x.Currency, x.AveragePot) == service.ConvertToCompare(y.Currency, y.AveragePot) ? service.CompareByRate(x.Currency, y.Currency) : -1;

                    break;
                }

                case "HandsPerHour":
                {
                    ret = x.HandsPerHour > y.HandsPerHour ? 1 : x.HandsPerHour == y.HandsPerHour ? 0 : -1;
                    break;                
                }

                case "IsUserInTable":
                {
                    // A table the user sits at compares greater than one the user does not sit at.
                    ret = x.IsUserInTable && !y.IsUserInTable ? 1 : x.IsUserInTable == y.IsUserInTable ? 0 : -1;
                    break;
                }

                case "GameType":
                {
                    ret = x.GameType > y.GameType ? 1 : x.GameType < y.GameType ? -1 : 0;
                    break;
                }

                case "TableName":
                {
                    ret = StringUtil.Compare(x.TableName, y.TableName);
                    break;
                }
            }

            // If no matches have been found, use the table id as the sort key forcing the ring games to be displayed in the
            // same order in all clients.

            if ((ret == 0) && (this.Next == null))
                ret = x.TableID.CompareTo(y.TableID);

            // dirFlag applies to every key here, TableID included, but not to the currency split
            // returned earlier.
            return ret * dirFlag;
        }
    }
}
