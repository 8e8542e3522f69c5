// Stand-in for the third-party schedule library's AppointmentEventArgs (missing from the first
// commit): data of CalendarModel's appointment events.
using System;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Provides data for appointment events.
    /// </summary>
    public class AppointmentEventArgs : EventArgs
    {
        private readonly Appointment m_Appointment;

        /// <summary>
        /// Initializes a new instance of the AppointmentEventArgs class.
        /// </summary>
        public AppointmentEventArgs(Appointment appointment)
        {
            m_Appointment = appointment;
        }

        /// <summary>
        /// Gets the appointment concerned.
        /// </summary>
        public Appointment Appointment
        {
            get { return m_Appointment; }
        }
    }
}
