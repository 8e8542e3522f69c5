// Stand-in for the third-party editors library's SingleMonthCalendar (missing from the first
// commit): one month of days. Its template (Themes/Generic.xaml) holds the day name labels and 42
// MonthCalendarDayLabels in PART_Days; clicking a day selects it when AutoSelect is on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Calendar that shows a single month.
    /// </summary>
    public class SingleMonthCalendar : Control
    {
        private readonly List<MonthCalendarDayLabel> m_Days = new List<MonthCalendarDayLabel>();
        private readonly List<MonthCalendarDayNameLabel> m_DayNames = new List<MonthCalendarDayNameLabel>();
        private bool m_Updating;

        /// <summary>
        /// Identifies the AutoSelect dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoSelectProperty = DependencyProperty.Register("AutoSelect", typeof(bool), typeof(SingleMonthCalendar), new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Gets or sets whether a clicked day becomes the selected date.
        /// </summary>
        public bool AutoSelect
        {
            get { return (bool)GetValue(AutoSelectProperty); }
            set { SetValue(AutoSelectProperty, value); }
        }

        /// <summary>
        /// Identifies the DisplayMonth dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayMonthProperty = DependencyProperty.Register("DisplayMonth", typeof(DateTime), typeof(SingleMonthCalendar),
            new FrameworkPropertyMetadata(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), OnDaysChanged, OnCoerceDisplayMonth));
        /// <summary>
        /// Gets or sets the month shown (any date in it).
        /// </summary>
        public DateTime DisplayMonth
        {
            get { return (DateTime)GetValue(DisplayMonthProperty); }
            set { SetValue(DisplayMonthProperty, value); }
        }
        private static object OnCoerceDisplayMonth(DependencyObject o, object value)
        {
            DateTime d = (DateTime)value;
            return new DateTime(d.Year, d.Month, 1);
        }

        /// <summary>
        /// Identifies the SelectedDate dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register("SelectedDate", typeof(DateTime?), typeof(SingleMonthCalendar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDaysChanged));
        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        private static void OnDaysChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((SingleMonthCalendar)o).UpdateDays();
        }

        static SingleMonthCalendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SingleMonthCalendar), new FrameworkPropertyMetadata(typeof(SingleMonthCalendar)));
        }

        /// <summary>
        /// Initializes a new instance of the SingleMonthCalendar class.
        /// </summary>
        public SingleMonthCalendar()
        {
            AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(OnDayChecked));
            AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(OnDayUnchecked));
        }

        /// <summary>
        /// Collects the day labels of the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_Days.Clear();
            m_DayNames.Clear();
            Panel days = GetTemplateChild("PART_Days") as Panel;
            if (days != null)
            {
                foreach (UIElement child in days.Children)
                {
                    if (child is MonthCalendarDayLabel)
                        m_Days.Add((MonthCalendarDayLabel)child);
                    else if (child is MonthCalendarDayNameLabel)
                        m_DayNames.Add((MonthCalendarDayNameLabel)child);
                }
            }
            UpdateDays();
        }

        private void UpdateDays()
        {
            DateTimeFormatInfo format = EditorsSettings.GetActiveCulture().DateTimeFormat;
            int firstDay = (int)format.FirstDayOfWeek;
            DateTime month = DisplayMonth;
            DateTime start = month.AddDays(-(((int)month.DayOfWeek - firstDay + 7) % 7));
            m_Updating = true;
            try
            {
                for (int i = 0; i < m_DayNames.Count; i++)
                    m_DayNames[i].Content = format.ShortestDayNames[(firstDay + i) % 7];
                for (int i = 0; i < m_Days.Count; i++)
                {
                    DateTime d = start.AddDays(i);
                    MonthCalendarDayLabel label = m_Days[i];
                    label.Date = d;
                    label.IsTrailing = d.Month != month.Month;
                    label.IsToday = d == DateTime.Today;
                    label.IsChecked = SelectedDate.HasValue && SelectedDate.Value.Date == d;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void OnDayChecked(object sender, RoutedEventArgs e)
        {
            MonthCalendarDayLabel label = e.OriginalSource as MonthCalendarDayLabel;
            if (label == null || m_Updating)
                return;
            e.Handled = true;
            SelectedDate = label.Date;
        }

        private void OnDayUnchecked(object sender, RoutedEventArgs e)
        {
            MonthCalendarDayLabel label = e.OriginalSource as MonthCalendarDayLabel;
            if (label == null || m_Updating)
                return;
            e.Handled = true;
            if (SelectedDate.HasValue && SelectedDate.Value.Date == label.Date)
                SelectedDate = null;
        }
    }
}
