namespace TORRILOR.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Orders notification items by priority or effective date
    /// </summary>
    public class NotificationComparer : IComparer<BaseNotificationItem>
    {
        /// <summary>
        /// Compare two BaseNotificationItems
        /// </summary>
        /// <param name="x">the first item</param>
        /// <param name="y">the second item</param>
        /// <returns>the comparison result value</returns>
        public int Compare(BaseNotificationItem x, BaseNotificationItem y)
        {
            // The same reference, including two nulls, compares as equal before any type checks
            // run.
            if ((object)x == (object)y)
            {
                return 0;
            }

            // A null item sorts first.
            if (x == null || y == null)
            {
                return x == null ? -1 : 1;
            }

            if (x is SecondGenerationNotificationItem && y is SecondGenerationNotificationItem)
            {
                // A lower Priority value sorts first.
                return ((SecondGenerationNotificationItem)x).Priority.CompareTo(((SecondGenerationNotificationItem)y).Priority);
            }
            else if (x is NotificationItem && y is NotificationItem)
            {
                // Plain notifications sort by EffectiveDate, oldest first.
                return ((NotificationItem)x).EffectiveDate.CompareTo(((NotificationItem)y).EffectiveDate);
            }

            // Fallback - x and y are of the two different kinds; second-generation items sort first.
            return x is SecondGenerationNotificationItem ? -1 : 1;
        }
    }
}
