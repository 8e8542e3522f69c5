/*
 * Sorts tournament headers for a grid by one selected column and reverses the result for
 * descending sorts. Most columns are plain three-way comparisons. State and RegisteredPlayers
 * build their keys first: State folds active late registration into the state order, and
 * RegisteredPlayers uses fill ratios for sit-and-go pairs. As in RingGameComparer, only a comparer
 * with no Next falls back to TournamentID, so earlier links leave ties at 0.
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
    /// Configurable comparer for tournaments games.
    /// </summary>
    public class TournamentGameComparer : DataGridViewCustomComparer<TournamentHeader>, IStableSortAware
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(TournamentHeader x, TournamentHeader y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            switch (this.ThreadSafeSortPropertyName)
            {
                case "TournamentID":
                {
                    ret = x.TournamentID == y.TournamentID ? 0 : x.TournamentID < y.TournamentID ? -1 : 1;
                    break;
                }

                case "StartDate":
                {
                    // StartDate uses its own ordering operators, which put earlier starts first in
                    // ascending order.
                    ret = x.StartDate == y.StartDate ? 0 : x.StartDate < y.StartDate ? -1 : 1;
                    break;
                }

                case "Description":
                {
                    ret = StringUtil.Compare(x.Description, y.Description);
                    break;
                }

                case "GameType":
                {
                    int xGameType = (int)x.GameType;
                    int yGameType = (int)y.GameType;
                    ret = xGameType > yGameType ? 1 : xGameType == yGameType ? 0 : -1;
                    break;
                }

                case "Limit":
                {
                    int xLimit = (int)x.Limit;
                    int yLimit = (int)y.Limit;
                    // This is reversed like the ring-game Limit column: the higher enum value
                    // compares lower.
                    ret = xLimit > yLimit ? -1 : xLimit == yLimit ? 0 : 1;
                    break;
                }

                case "EntryBuyIn":
                {
                    ret = x.Entry.CompareTo(y.Entry);
                    break;
                }
                case "State":
                {
                    int xState = (int)x.State;
                    int yState = (int)y.State;

                    // A registering tournament with late registration active is ranked at the
                    // LateReg value instead of its Registering value.
                    xState = (x.State == TournamentState.Registering && x.IsLateRegistrationActive) ? (int)TournamentState.LateReg : xState;
                    yState = (y.State == TournamentState.Registering && y.IsLateRegistrationActive) ? (int)TournamentState.LateReg : yState;

                    ret = xState > yState ? 1 : xState == yState ? 0 : -1;

                    // Between two LateReg entries, the one with fewer seconds left compares
                    // greater: 30 against 90 gives 1, so it sorts later in ascending order.
                    if (ret == 0 && xState == (int)TournamentState.LateReg)
                        ret = x.LateRegistrationSecondsRemaining == y.LateRegistrationSecondsRemaining ? 0 : x.LateRegistrationSecondsRemaining < y.LateRegistrationSecondsRemaining ? 1 : -1;

                    // When the states tie, a registering tournament on break compares lower than
                    // one that is not on break, and any other pair stays equal. The test reads the
                    // raw State, so it also covers registering tournaments that were mapped to
                    // LateReg.
                    if (ret == 0 && x.State == TournamentState.Registering)
                    {
                        if (x.IsOnBreak && !y.IsOnBreak)
                        {
                            ret = -1;
                        }
                        else if (!x.IsOnBreak && y.IsOnBreak)
                        {
                            ret = 1;
                        }
                    }
					break;
                }
                case "RegisteredPlayers":
                {
                    double registeredX = x.RegisteredPlayers;
                    double registeredY = y.RegisteredPlayers;
                    
                    // The fill ratio is used only when both tournaments are sit-and-go; a mixed
                    // pair compares raw counts. For example, 3 of 6 and 5 of 10 are both 0.5, so
                    // they fall to MaxPlayers and give -1.
                    if (x.IsSitnGo && y.IsSitnGo)
                    {
                        registeredX = (double)x.RegisteredPlayers / (double)x.MaxPlayers;
                        registeredY = (double)y.RegisteredPlayers / (double)y.MaxPlayers;
                    }

                    // Equal keys are split by MaxPlayers, with the smaller field first.
                    if (registeredX == registeredY)
                    {
                        if (x.MaxPlayers == y.MaxPlayers)
                        {
                            ret = 0;
                        }
                        else
                        {
                            ret = x.MaxPlayers < y.MaxPlayers ? -1 : 1;
                        }
                    }
                    else
                    {
                        ret = registeredX < registeredY ? -1 : 1;
                    }

                    break;
                }
            }

            // If no matches have been found, use the tournament id as the sort key forcing the tournaments to be displayed in the
            // same order in all clients.

            if ((ret == 0) && (this.Next == null))
                ret = x.TournamentID.CompareTo(y.TournamentID);

            // Every key, the TournamentID fallback included, is reversed by dirFlag in a
            // descending sort.
            return ret * dirFlag;
        }
    }
}
