// Stand-in for the third-party schedule library's ReminderCollection (missing from the first
// commit): the reminders of one appointment; adding one links it to the appointment.
using System.Collections.ObjectModel;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Collection of an appointment's reminders.
    /// </summary>
    public class ReminderCollection : Collection<Reminder>
    {
        private readonly Appointment m_Owner;

        internal ReminderCollection(Appointment owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Links the reminder to the appointment.
        /// </summary>
        protected override void InsertItem(int index, Reminder item)
        {
            item.Appointment = m_Owner;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Links the reminder to the appointment.
        /// </summary>
        protected override void SetItem(int index, Reminder item)
        {
            item.Appointment = m_Owner;
            base.SetItem(index, item);
        }
    }
}
