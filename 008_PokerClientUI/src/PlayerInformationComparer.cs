/*
 * Orders player rows in a grid and keeps wait-list entries apart from other players. Two wait-list
 * entries are ordered by JoinTime, whatever column is selected. A wait-list entry compares greater
 * than any other player. All other pairs use the selected column: nickname or city as text, chips,
 * or status by its numeric value. The sign is reversed for descending sorts, and that includes
 * where the wait-list entries land.
 */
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
    /// Player information comparer.
    /// </summary>
    public class PlayerInformationComparer : DataGridViewCustomComparer<PlayerInformation>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(PlayerInformation x, PlayerInformation y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            // Comparing by JoinTime puts earlier joiners first in an ascending sort.
            if ((x is WaitListPlayerInformation) && (y is WaitListPlayerInformation))
                ret = ((WaitListPlayerInformation)x).JoinTime.CompareTo(((WaitListPlayerInformation)y).JoinTime);
            else
                if (x is WaitListPlayerInformation)
                    ret = 1;
                else
                    if (y is WaitListPlayerInformation)
                        ret = -1;
                    else
                    {
                        // A property name not listed here leaves ret at 0.
                        switch (this.ThreadSafeSortPropertyName)
                        {
                            case "NickName":
                            {
                                ret = StringUtil.Compare(x.NickName, y.NickName);
                                break;
                            }

                            case "City":
                            {
                                ret = StringUtil.Compare(x.City, y.City);
                                break;
                            }

                            case "Chips":
                            {
                                ret = x.Chips.CompareTo(y.Chips);
                                break;
                            }

                            case "Status":
                            {
                                // Status is cast to int, so the enum's underlying values set the
                                // order.
                                int xStatus = (int)x.Status;
                                int yStatus = (int)y.Status;
                                ret = xStatus > yStatus ? 1 : xStatus == yStatus ? 0 : -1;
                                break;
                            }
                        }
                    }

            return ret * dirFlag;
        }
    }
}
