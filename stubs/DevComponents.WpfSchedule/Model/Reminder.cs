// Stand-in for the third-party schedule library's Reminder (missing from the first commit): a
// time at which CalendarModel raises ReminderNotification for its appointment.
using System;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Represents a reminder of an appointment.
    /// </summary>
    public class Reminder
    {
        private readonly DateTime m_ReminderTime;

        /// <summary>
        /// Initializes a new instance of the Reminder class.
        /// </summary>
        /// <param name="reminderTime">Local time at which the reminder is due.</param>
        public Reminder(DateTime reminderTime)
        {
            m_ReminderTime = reminderTime;
        }

        /// <summary>
        /// Gets the local time at which the reminder is due.
        /// </summary>
        public DateTime ReminderTime
        {
            get { return m_ReminderTime; }
        }

        /// <summary>
        /// Gets the appointment the reminder belongs to; set when it is added to the appointment's Reminders.
        /// </summary>
        public Appointment Appointment { get; internal set; }

        /// <summary>
        /// Gets whether ReminderNotification was raised for this reminder.
        /// </summary>
        public bool IsNotified { get; internal set; }
    }
}
