/*
 * Orders tournament rule rows in a grid by the column named in ThreadSafeSortPropertyName, and
 * reverses the result for descending sorts. If there is no column, or the name is not one handled
 * below, every pair compares equal.
 */
using System.ComponentModel;

using TORRILOR.Util;
using CommonUI.Util;
using PokerClient.UI.GameViews;

namespace PokerClient.UI
{
    public class DisplayTournamentRuleComparer : DataGridViewCustomComparer<DisplayTournamentRule>
    {
        protected override int CompareInternal(DisplayTournamentRule x, DisplayTournamentRule y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            switch (this.ThreadSafeSortPropertyName)
            {
                // Order and Group use numeric three-way tests, while Description and Amount go
                // through StringUtil.Compare.
                case "Order":
                    ret = x.Order > y.Order ? 1 : x.Order == y.Order ? 0 : -1;
                    break;
                case "Description":
                    ret = StringUtil.Compare(x.Description, y.Description);
                    break;
                case "Group":
                    ret = x.Group > y.Group ? 1 : x.Group == y.Group ? 0 : -1;
                    break;
                case "Amount":
                    ret = StringUtil.Compare(x.Amount, y.Amount);
                    break;
            }

            // In a descending sort dirFlag is -1, so Order 5 against Order 3 turns 1 into -1.
            return ret * dirFlag;
        }
    }
}
