using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents week number label in MonthCalendar control.
    /// </summary>
    public class MonthCalendarWeekLabel : Label
    {
        #region Constructor
        /// <summary>            
        /// Static constructor.       
        /// </summary>            
        static MonthCalendarWeekLabel()
        {
            // Points the default style key at this type, so its own theme style applies instead of
            // the style for Label.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarWeekLabel), new FrameworkPropertyMetadata(typeof(MonthCalendarWeekLabel)));
        }
        #endregion
    }
}
