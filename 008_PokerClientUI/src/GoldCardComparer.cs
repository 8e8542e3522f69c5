using System;
using System.ComponentModel;

using TORRILOR.Util;
using CommonUI.Util;
using TORRILOR.Model;

namespace PokerClient.UI
{
    /// <summary>
    /// Gold Card comparer.
    /// </summary>
    public class GoldCardComparer : DataGridViewCustomComparer<GoldCard>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        protected override int CompareInternal(GoldCard x, GoldCard y, out bool complete)
        {
            complete = false;

            if (this.Column == null)
                return 0;

            // Invert the sorting if needed.
            int dirFlag = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

            int ret = 0;

            // Unknown columns return 0 and there is no ID tie-break, so equal rows may appear in
            // any order.
            switch (this.ThreadSafeSortPropertyName)
            {
                case "Card":
                    // Cards are compared by their string form, so the order is text order, not the
                    // order of the card values.
                    ret = (x.Card.ToString().CompareTo(y.Card.ToString()));
                    break;
                case "Series":
                    ret = (x.Series.CompareTo(y.Series));
                    break;
                case "Quantity":
                    ret = (x.Quantity.CompareTo(y.Quantity));
                    break;
                case "Used":
                    ret = (x.Used.CompareTo(y.Used));
                    break;
            }

            return ret * dirFlag;
        }
    }
}
