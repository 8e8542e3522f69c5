// Stand-in for the third-party schedule library's eStartTimeAction (missing from the first
// commit): what the calendar does when an appointment's start time comes.
namespace DevComponents.WpfSchedule.Model
{
    /// <summary>
    /// Specifies the action taken when an appointment's start time is reached.
    /// </summary>
    public enum eStartTimeAction
    {
        /// <summary>
        /// Nothing beyond the model's AppointmentStartTimeReached event.
        /// </summary>
        None,
        /// <summary>
        /// The appointment's views flash.
        /// </summary>
        Flash
    }
}
