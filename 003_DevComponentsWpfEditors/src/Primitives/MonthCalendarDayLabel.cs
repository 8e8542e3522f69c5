using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents day label in MonthCalendar control.
    /// </summary>
    public class MonthCalendarDayLabel : System.Windows.Controls.Primitives.ToggleButton
    {
        #region Static fields

        /// <summary>
        /// Date is read-only outside the assembly: only internal code can set it, through this key.
        /// WPF does not run OnDateChanged for the MinValue default, so Content stays unset until a
        /// date is first assigned.
        /// </summary>
        private static readonly DependencyPropertyKey DatePropertyKey = DependencyProperty.RegisterReadOnly("Date", typeof(DateTime), typeof(MonthCalendarDayLabel),
            new UIPropertyMetadata(DateTime.MinValue, OnDateChanged));
        /// <summary>
        /// Identifies the Date dependency property.
        /// </summary>
        public static readonly DependencyProperty DateProperty = DatePropertyKey.DependencyProperty;
        /// <summary>
        /// Identifies the IsToday dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTodayProperty = DependencyProperty.Register("IsToday", typeof(bool), typeof(MonthCalendarDayLabel), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Read-only like Date; outside code can read IsTrailing but only internal code can set it,
        /// through this key.
        /// </summary>
        private static readonly DependencyPropertyKey IsTrailingPropertyKey = DependencyProperty.RegisterReadOnly("IsTrailing", typeof(bool), typeof(MonthCalendarDayLabel), new UIPropertyMetadata(false));
        /// <summary>
        /// Identifies the IsTrailing dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTrailingProperty = IsTrailingPropertyKey.DependencyProperty;
        /// <summary>
        /// Identifies the Selectable dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectableProperty =
            DependencyProperty.Register("Selectable", typeof(bool), typeof(MonthCalendarDayLabel),
            new FrameworkPropertyMetadata(true, OnSelectableChanged));
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the month calendar control date belonging to.
        /// </summary>
        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            internal set { SetValue(DatePropertyKey, value); }
        }
        /// <summary>
        /// The static callback forwards to the virtual instance method, so derived labels can react
        /// to a new date by overriding it.
        /// </summary>
        private static void OnDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarDayLabel c = o as MonthCalendarDayLabel;
            if (c != null)
                c.OnDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }
        /// <summary>
        /// Called when Date property has changed.
        /// </summary>
        /// <param name="oldValue">The old property value.</param>
        /// <param name="newValue">The new property value.</param>
        protected virtual void OnDateChanged(DateTime oldValue, DateTime newValue)
        {
            // The label shows only the day of the month, with no leading zero: the 5th of any
            // month shows "5".
            Content = newValue.Day.ToString();
        }
        /// <summary>
        /// Gets or sets whether item is today's date.
        /// </summary>
        public bool IsToday
        {
            get { return (bool)GetValue(IsTodayProperty); }
            set { SetValue(IsTodayProperty, value); }
        }
        /// <summary>
        /// Gets whether item belongs to the month being displayed but is actually spanning the beginning of a year or end of the year.
        /// </summary>
        [DefaultValue(false)]
        public bool IsTrailing
        {
            get { return (bool)GetValue(IsTrailingProperty); }
            internal set { SetValue(IsTrailingPropertyKey, value); }
        }

        /// <summary>
        /// This forwards to the virtual method, which does nothing here, so derived labels can
        /// react to Selectable changing.
        /// </summary>
        private static void OnSelectableChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarDayLabel w = o as MonthCalendarDayLabel;
            if (w != null)
                w.OnSelectableChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Called when Selectable had changed.
        /// </summary>
        protected virtual void OnSelectableChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets whether label is selectable.
        /// </summary>
        [DefaultValue(true), Description("Indicates whether label is selectable.")]
        public bool Selectable
        {
            get { return (bool)GetValue(SelectableProperty); }
            set { SetValue(SelectableProperty, value); }
        }

        #endregion

        #region Constructor
        /// <summary>            
        /// Static constructor.       
        /// </summary>            
        static MonthCalendarDayLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarDayLabel), new FrameworkPropertyMetadata(typeof(MonthCalendarDayLabel)));
        }

        #endregion
        /// <summary>
        /// Returns whether date is on on weekend.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        internal static bool IsWeekend(DateTime d)
        {
            // Saturday and Sunday count as the weekend whatever the current culture is.
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)
                return true;
            return false;
        }
        /// <summary>
        /// Auto-Toggles the item
        /// </summary>
        protected override void OnToggle()
        {
            // The base call flips IsChecked. Skipping it leaves the checked state unchanged when
            // the label is clicked.
            if (IsAutoToggle())
                base.OnToggle();
        }
        /// <summary>
        /// Inside a SingleMonthCalendar template, both Selectable and the calendar's AutoSelect
        /// must be true. With any other templated parent, or none, Selectable alone decides.
        /// </summary>
        private bool IsAutoToggle()
        {
            SingleMonthCalendar cal = this.TemplatedParent as SingleMonthCalendar;
            if (cal != null)
                return Selectable && cal.AutoSelect;
            return Selectable;
        }
    }
}
