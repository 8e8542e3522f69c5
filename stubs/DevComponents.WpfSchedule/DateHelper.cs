// Stand-in for the third-party schedule library's DateHelper (missing from the first commit):
// period overlap, and KeyValidated, the library's licence check. No licence key exists here, so
// the check answers false and the panels paint their "License not found" text.
using System;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Date helper methods.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// Gets whether the library's licence key was validated. No key is installed: always false.
        /// </summary>
        public static bool KeyValidated
        {
            get { return false; }
        }

        /// <summary>
        /// Returns whether two periods overlap. Ends are exclusive; periods with the same start
        /// always overlap, so an empty period overlaps one that starts with it.
        /// </summary>
        public static bool TimePeriodsOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            if (start1 == start2)
                return true;
            if (start1 < start2)
                return end1 > start2;
            return end2 > start1;
        }
    }
}
