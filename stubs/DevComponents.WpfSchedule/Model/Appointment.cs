// Stand-in for the third-party schedule library's Appointment (missing from the first commit): one
// entry of CalendarModel.Appointments, shown by AppointmentView.
using System;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Represents an appointment.
    /// </summary>
    public class Appointment
    {
        private readonly ReminderCollection m_Reminders;

        /// <summary>
        /// Initializes a new instance of the Appointment class.
        /// </summary>
        public Appointment()
        {
            m_Reminders = new ReminderCollection(this);
        }

        /// <summary>
        /// Gets or sets the caller's identifier of the appointment.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the text shown for the appointment.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the local start time.
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the local end time.
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the category color: a color name or #RRGGBB, used as the view's background.
        /// </summary>
        public string CategoryColor { get; set; }

        /// <summary>
        /// Gets or sets what happens when the start time is reached.
        /// </summary>
        public eStartTimeAction StartTimeAction { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the Style applied to the appointment's views.
        /// </summary>
        public object StyleResourceName { get; set; }

        /// <summary>
        /// Gets or sets data of the caller.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets the reminders of the appointment.
        /// </summary>
        public ReminderCollection Reminders
        {
            get { return m_Reminders; }
        }

        /// <summary>
        /// Gets whether the model raised AppointmentStartTimeReached for the appointment.
        /// </summary>
        public bool IsStartTimeReached { get; internal set; }
    }
}
