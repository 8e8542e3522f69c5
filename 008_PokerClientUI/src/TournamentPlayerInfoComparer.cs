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
    /// Tournament player information comparer.
    /// </summary>
    public class TournamentPlayerInfoComparer : DataGridViewCustomComparer<PlayerInformation>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(PlayerInformation x, PlayerInformation y, out bool complete)
        {
            complete = false;

            // Returns 0 with no column, leaving the order to the sort itself.
            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            switch (this.ThreadSafeSortPropertyName)
            {
                case "Rank":
                {
                    ret = PlayerInformation.RankComparer(x, y);
                    break;
                }

                case "Player":
                {
                    ret = StringUtil.Compare(x.NickName, y.NickName);
                    break;
                }

                case "Chips":
                {
                    ret = x.Chips.CompareTo(y.Chips);

                    // When both have zero chips, players with a bye sort first.
                    if (ret == 0 && x.Chips.IsZero)
                    {
                        // For zero chips, show players with a bye first.

                        if (x.IsBye)
                        {
                            // These returns skip the direction flag, so bye players come first in
                            // both directions.
                            if (!y.IsBye)
                                return -1;
                        }
                        else
                        {
                            if (y.IsBye)
                                return 1;
                        }

                        // With zero chips and the same bye status, this returns 0 before any other
                        // key is tried.
                        return 0;
                    }
                    break;
                }
            }

            return ret * dirFlag;
        }
    }
}
