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
    public class TournamentPayoutComparer : DataGridViewCustomComparer<TournamentPayout>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(TournamentPayout x, TournamentPayout y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            switch (this.ThreadSafeSortPropertyName)
            {
                // Place is the only sortable column; any other column leaves all rows equal.
                case "Place":
                {
                    ret = x.PlaceNumber.CompareTo(y.PlaceNumber);
                    break;
                }
            }

            return ret * dirFlag;
        }
    }
}
