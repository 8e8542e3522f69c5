using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents day name label in MonthCalendar control.
    /// </summary>
    public class MonthCalendarDayNameLabel : Label
    {
        #region Constructor
        /// <summary>            
        /// Static constructor.       
        /// </summary>            
        static MonthCalendarDayNameLabel()
        {
            // Points the default style key at this type, so its own theme style applies instead of
            // the style for Label.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarDayNameLabel), new FrameworkPropertyMetadata(typeof(MonthCalendarDayNameLabel)));
        }
        #endregion
    }
}
