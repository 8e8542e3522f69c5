/*
 * Orders tournament table rows in a grid by table number, player count, or smallest or largest
 * chip stack, and reverses the result for descending sorts. There is no tie-break, so equal keys
 * and unknown column names leave the pair equal.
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
    /// Configurable comparer for tournament tables.
    /// </summary>
    public class TournamentTableHeaderComparer : DataGridViewCustomComparer<TournamentTableHeader>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(TournamentTableHeader x, TournamentTableHeader y, out bool complete)
        {
            complete = false;

            // With no bound column there is no sort key, so 0 is returned before dirFlag is worked
            // out.
            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            switch (this.ThreadSafeSortPropertyName)
            {
                case "Tbl":
                    {                        
                        // TableIDAsInt is compared as an integer, so table 10 follows table 9
                        // rather than table 1.
                        ret = x.TableIDAsInt.CompareTo(y.TableIDAsInt);                        
                    }
                    break;
                
                case "Players":
                    {                          
                        ret = x.PlayerCount.CompareTo(y.PlayerCount);                        
                    }
                    break;

                case "Smallest":
                    {                       
                        ret = x.MinChips.CompareTo(y.MinChips);                        
                    }
                    break;

                case "Largest":
                    {                                             
                        ret = x.MaxChips.CompareTo(y.MaxChips);                        
                    }
                    break;
            }

            // With dirFlag at -1, 5 players against 8 turns -1 into 1, which puts the fuller table
            // first.
            return ret * dirFlag;
        }
    }
}
