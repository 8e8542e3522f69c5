// Stand-in for the third-party schedule library's eScheduleVisualStyle (missing from the first
// commit): the colour schemes ScheduleColors.ChangeColorScheme knows.
namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Specifies the visual style of the schedule controls.
    /// </summary>
    public enum eScheduleVisualStyle
    {
        /// <summary>
        /// Indicates the Office 2007 visual style.
        /// </summary>
        Office2007
    }
}
