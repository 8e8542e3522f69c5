// Stand-in for the third-party schedule library's ScheduleSettings (missing from the first
// commit): the culture the schedule controls use and the height of a time slot.
using System.Globalization;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Settings shared by the schedule controls.
    /// </summary>
    public static class ScheduleSettings
    {
        private static CultureInfo m_ActiveCulture;
        private static double m_TimeSlotSliceHeight = 23;

        /// <summary>
        /// Gets or sets the culture the schedule uses; null means the current culture of the thread.
        /// </summary>
        public static CultureInfo ActiveCulture
        {
            get { return m_ActiveCulture; }
            set { m_ActiveCulture = value; }
        }

        /// <summary>
        /// Returns the culture the schedule uses: ActiveCulture when set, otherwise the current culture.
        /// </summary>
        public static CultureInfo GetActiveCulture()
        {
            return m_ActiveCulture ?? CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Gets or sets the height in pixels of one time slot in the day views (23 by default).
        /// </summary>
        public static double TimeSlotSliceHeight
        {
            get { return m_TimeSlotSliceHeight; }
            set { m_TimeSlotSliceHeight = value; }
        }
    }
}
