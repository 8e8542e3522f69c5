// Stand-in for the third-party schedule library's ReminderEventArgs (missing from the first
// commit): data of CalendarModel.ReminderNotification.
using System;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Provides data for reminder events.
    /// </summary>
    public class ReminderEventArgs : EventArgs
    {
        private readonly Reminder m_Reminder;

        /// <summary>
        /// Initializes a new instance of the ReminderEventArgs class.
        /// </summary>
        public ReminderEventArgs(Reminder reminder)
        {
            m_Reminder = reminder;
        }

        /// <summary>
        /// Gets the reminder that is due.
        /// </summary>
        public Reminder Reminder
        {
            get { return m_Reminder; }
        }
    }
}
