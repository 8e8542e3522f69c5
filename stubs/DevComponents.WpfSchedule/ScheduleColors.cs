// Stand-in for the third-party schedule library's ScheduleColors (missing from the first commit):
// resource ids of the schedule's brushes, used with ComponentResourceKey(typeof(ScheduleColors), id),
// and ChangeColorScheme, which puts the brushes of a scheme into the application's resources.
// Themes/Generic.xaml gives their defaults.
using System.Windows;
using System.Windows.Media;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Colour scheme of the schedule controls.
    /// </summary>
    public sealed class ScheduleColors
    {
        /// <summary>
        /// Resource id of the brush of the day borders in the month view.
        /// </summary>
        public const string MonthWeekDayBorder = "MonthWeekDayBorder";

        private static eScheduleVisualStyle m_VisualStyle = eScheduleVisualStyle.Office2007;

        private ScheduleColors()
        {
        }

        /// <summary>
        /// Gets the colour scheme last chosen with ChangeColorScheme.
        /// </summary>
        public static eScheduleVisualStyle VisualStyle
        {
            get { return m_VisualStyle; }
        }

        /// <summary>
        /// Switches the schedule controls of the running application to the given colour scheme.
        /// </summary>
        /// <param name="style">The visual style to use.</param>
        public static void ChangeColorScheme(eScheduleVisualStyle style)
        {
            m_VisualStyle = style;
            Color dayBorder;
            switch (style)
            {
                default: // Office2007
                    dayBorder = Color.FromRgb(0x8D, 0xAE, 0xD9);
                    break;
            }
            if (Application.Current == null)
                return;
            SolidColorBrush b = new SolidColorBrush(dayBorder);
            b.Freeze();
            Application.Current.Resources[new ComponentResourceKey(typeof(ScheduleColors), MonthWeekDayBorder)] = b;
        }
    }
}
