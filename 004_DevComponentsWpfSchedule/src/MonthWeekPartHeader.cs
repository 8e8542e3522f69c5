/*
 * Header control for the week row: seven untyped content slots, one per day column, which
 * MonthWeekPart fills with day labels whenever its first day changes. The properties have no
 * change callbacks, so how they appear is set entirely by the control's template, which the static
 * constructor selects by registering this type as its own default style key.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
     /// <summary>
     /// Represents default header for the <see cref="MonthWeekPart"/>
     /// </summary>
    public class MonthWeekPartHeader : System.Windows.Controls.Control
    {
        #region Day1Content Property

        /// <summary>
        /// Holds the first column's label, such as a day number or a month abbreviation with a day
        /// number; Day2Content to Day7Content follow in column order. The type is object, so a
        /// template may show text or other content.
        /// </summary>
        public static readonly DependencyProperty Day1ContentProperty =
            DependencyProperty.Register("Day1Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day1Content
        {
            get { return GetValue(Day1ContentProperty); }
            set { SetValue(Day1ContentProperty, value); }
        }
        #endregion

        #region Day2Content Property

        public static readonly DependencyProperty Day2ContentProperty =
            DependencyProperty.Register("Day2Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day2Content
        {
            get { return GetValue(Day2ContentProperty); }
            set { SetValue(Day2ContentProperty, value); }
        }
        #endregion

        #region Day3Content Property

        public static readonly DependencyProperty Day3ContentProperty =
            DependencyProperty.Register("Day3Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day3Content
        {
            get { return GetValue(Day3ContentProperty); }
            set { SetValue(Day3ContentProperty, value); }
        }
        #endregion

        #region Day4Content Property

        public static readonly DependencyProperty Day4ContentProperty =
            DependencyProperty.Register("Day4Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day4Content
        {
            get { return GetValue(Day4ContentProperty); }
            set { SetValue(Day4ContentProperty, value); }
        }
        #endregion

        #region Day5Content Property

        public static readonly DependencyProperty Day5ContentProperty =
            DependencyProperty.Register("Day5Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day5Content
        {
            get { return GetValue(Day5ContentProperty); }
            set { SetValue(Day5ContentProperty, value); }
        }
        #endregion

        #region Day6Content Property

        public static readonly DependencyProperty Day6ContentProperty =
            DependencyProperty.Register("Day6Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public object Day6Content
        {
            get { return GetValue(Day6ContentProperty); }
            set { SetValue(Day6ContentProperty, value); }
        }
        #endregion

        #region Day7Content Property

        public static readonly DependencyProperty Day7ContentProperty =
            DependencyProperty.Register("Day7Content", typeof(object), typeof(MonthWeekPartHeader),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Last column's label, the seventh day after MonthWeekPart's FirstDayOfWeek counting it as
        /// the first.
        /// </summary>
        public object Day7Content
        {
            get { return GetValue(Day7ContentProperty); }
            set { SetValue(Day7ContentProperty, value); }
        }
        #endregion

        /// <summary>
        /// With this override, WPF looks up a theme style keyed to this type instead of the base
        /// Control style, and that style's template shows the day labels.
        /// </summary>
        static MonthWeekPartHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthWeekPartHeader), new FrameworkPropertyMetadata(typeof(MonthWeekPartHeader)));
        }
    }
}
