// Stand-in for the third-party schedule library's CalendarModel (missing from the first commit):
// the appointments a CalendarView shows. While it has appointments a timer on the creating
// thread's dispatcher checks every second for due reminders (ReminderNotification, once per
// reminder, until the appointment ends) and start times reached (AppointmentStartTimeReached, for
// appointments that start after they were added).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Represents the data of a calendar.
    /// </summary>
    public class CalendarModel
    {
        private readonly AppointmentCollection m_Appointments = new AppointmentCollection();
        private readonly DispatcherTimer m_Timer;

        /// <summary>
        /// Occurs when an appointment's start time is reached.
        /// </summary>
        public event EventHandler<AppointmentEventArgs> AppointmentStartTimeReached;

        /// <summary>
        /// Occurs when a reminder is due.
        /// </summary>
        public event EventHandler<ReminderEventArgs> ReminderNotification;

        /// <summary>
        /// Initializes a new instance of the CalendarModel class.
        /// </summary>
        public CalendarModel()
        {
            m_Timer = new DispatcherTimer(DispatcherPriority.Normal);
            m_Timer.Interval = TimeSpan.FromSeconds(1);
            m_Timer.Tick += delegate { CheckTimes(DateTime.Now); };
            m_Appointments.CollectionChanged += OnAppointmentsChanged;
        }

        /// <summary>
        /// Gets the appointments.
        /// </summary>
        public AppointmentCollection Appointments
        {
            get { return m_Appointments; }
        }

        private void OnAppointmentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                DateTime now = DateTime.Now;
                // An appointment that has already started raises no start event when it is added.
                foreach (Appointment a in e.NewItems)
                    if (a.StartTime <= now)
                        a.IsStartTimeReached = true;
            }
            m_Timer.IsEnabled = m_Appointments.Count > 0;
        }

        /// <summary>
        /// Raises the events that are due at the given time.
        /// </summary>
        internal void CheckTimes(DateTime now)
        {
            foreach (Appointment a in new List<Appointment>(m_Appointments))
            {
                foreach (Reminder r in a.Reminders)
                {
                    if (!r.IsNotified && r.ReminderTime <= now && a.EndTime > now)
                    {
                        r.IsNotified = true;
                        OnReminderNotification(new ReminderEventArgs(r));
                    }
                }
                if (!a.IsStartTimeReached && a.StartTime <= now)
                {
                    a.IsStartTimeReached = true;
                    OnAppointmentStartTimeReached(new AppointmentEventArgs(a));
                }
            }
        }

        /// <summary>
        /// Raises the ReminderNotification event.
        /// </summary>
        protected virtual void OnReminderNotification(ReminderEventArgs e)
        {
            EventHandler<ReminderEventArgs> h = ReminderNotification;
            if (h != null)
                h(this, e);
        }

        /// <summary>
        /// Raises the AppointmentStartTimeReached event.
        /// </summary>
        protected virtual void OnAppointmentStartTimeReached(AppointmentEventArgs e)
        {
            EventHandler<AppointmentEventArgs> h = AppointmentStartTimeReached;
            if (h != null)
                h(this, e);
        }
    }
}
