using System;
using System.ComponentModel;

using CommonUI.Util;

using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using TORRILOR.Util;

namespace PokerClient.UI
{
    /// <summary>
    /// Tournament payout comparer.
    /// </summary>
    public class TournamentDynamicPayoutComparer : DataGridViewCustomComparer<DynamicPayoutPrizeRange>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(DynamicPayoutPrizeRange x, DynamicPayoutPrizeRange y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            // Any column other than Place returns 0, leaving rows unsorted.
            switch (this.ThreadSafeSortPropertyName)
            {
                case "Place":
                    {
                        // Ranges are ordered by their first place only, so two ranges starting at
                        // the same place are equal.
                        ret = x.From.CompareTo(y.From);
                        break;
                    }
            }

            return ret * dirFlag;
        }
    }
}
