// Stand-in for the third-party schedule library's AppointmentCollection (missing from the first
// commit): CalendarModel.Appointments, observable so the views follow it.
using System.Collections.ObjectModel;

namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Collection of the model's appointments.
    /// </summary>
    public class AppointmentCollection : ObservableCollection<Appointment>
    {
    }
}
