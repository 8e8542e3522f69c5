// Stand-in for the third-party schedule library's DateTimeHelper (missing from the first commit):
// beginning and end of a day, also as extension methods.
using System;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// DateTime helper methods.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Returns midnight at the start of the date's day.
        /// </summary>
        public static DateTime BeginningOfDay(this DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// Returns the last tick of the date's day.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }
    }
}
