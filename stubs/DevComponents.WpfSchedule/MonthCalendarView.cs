// Stand-in for the third-party schedule library's MonthCalendarView (missing from the first
// commit): the month view of CalendarView, six MonthWeekParts from the week that holds StartDate's
// first day. Each week shows an AppointmentView for every appointment of the model that overlaps
// it; the views follow the model's Appointments, and flash when an appointment whose
// StartTimeAction is Flash starts.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents the month view of the calendar.
    /// </summary>
    public class MonthCalendarView : UniformGrid
    {
        private readonly List<MonthWeekPart> m_Weeks = new List<MonthWeekPart>();
        private CalendarModel m_AttachedModel;

        /// <summary>
        /// Identifies the StartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(MonthCalendarView),
            new FrameworkPropertyMetadata(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), OnStartDateChanged, OnCoerceStartDate));

        /// <summary>
        /// Gets or sets the month shown (coerced to its first day).
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        private static object OnCoerceStartDate(DependencyObject o, object value)
        {
            DateTime d = (DateTime)value;
            return new DateTime(d.Year, d.Month, 1);
        }

        private static void OnStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((MonthCalendarView)o).Rebuild();
        }

        /// <summary>
        /// Identifies the CalendarModel dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarModelProperty = DependencyProperty.Register("CalendarModel", typeof(CalendarModel), typeof(MonthCalendarView),
            new FrameworkPropertyMetadata(null, OnCalendarModelChanged));

        /// <summary>
        /// Gets or sets the model whose appointments are shown.
        /// </summary>
        public CalendarModel CalendarModel
        {
            get { return (CalendarModel)GetValue(CalendarModelProperty); }
            set { SetValue(CalendarModelProperty, value); }
        }

        private static void OnCalendarModelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthCalendarView view = (MonthCalendarView)o;
            if (view.IsLoaded)
                view.AttachModel();
            view.Rebuild();
        }

        /// <summary>
        /// Initializes a new instance of the MonthCalendarView class.
        /// </summary>
        public MonthCalendarView()
        {
            Rows = 6;
            Columns = 1;
            Brush inactive = new SolidColorBrush(Color.FromRgb(0xE6, 0xED, 0xF7));
            inactive.Freeze();
            for (int i = 0; i < 6; i++)
            {
                MonthWeekPart week = new MonthWeekPart();
                week.MonthCalendarView = this;
                week.InactiveDayBackground = inactive;
                m_Weeks.Add(week);
                Children.Add(week);
            }
            // The model's events are followed only while the view is shown, so a closed window's
            // view is not kept alive by a long-lived model.
            Loaded += delegate { AttachModel(); Rebuild(); };
            Unloaded += delegate { DetachModel(); };
            Rebuild();
        }

        /// <summary>
        /// Gets the appointment views of all weeks.
        /// </summary>
        public IEnumerable<AppointmentView> AppointmentViews
        {
            get
            {
                foreach (MonthWeekPart week in m_Weeks)
                    foreach (UIElement child in week.Children)
                        if (child is AppointmentView)
                            yield return (AppointmentView)child;
            }
        }

        private void AttachModel()
        {
            if (m_AttachedModel == CalendarModel)
                return;
            DetachModel();
            m_AttachedModel = CalendarModel;
            if (m_AttachedModel == null)
                return;
            m_AttachedModel.Appointments.CollectionChanged += OnAppointmentsChanged;
            m_AttachedModel.AppointmentStartTimeReached += OnAppointmentStartTimeReached;
        }

        private void DetachModel()
        {
            if (m_AttachedModel == null)
                return;
            m_AttachedModel.Appointments.CollectionChanged -= OnAppointmentsChanged;
            m_AttachedModel.AppointmentStartTimeReached -= OnAppointmentStartTimeReached;
            m_AttachedModel = null;
        }

        private void OnAppointmentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void OnAppointmentStartTimeReached(object sender, AppointmentEventArgs e)
        {
            if (e.Appointment.StartTimeAction != eStartTimeAction.Flash)
                return;
            foreach (AppointmentView view in AppointmentViews)
                if (view.Appointment == e.Appointment)
                    view.Flash();
        }

        /// <summary>
        /// Sets the weeks' dates and recreates the appointment views, keeping the selection.
        /// </summary>
        private void Rebuild()
        {
            HashSet<Appointment> selected = new HashSet<Appointment>();
            foreach (AppointmentView view in AppointmentViews)
                if (view.IsSelected && view.Appointment != null)
                    selected.Add(view.Appointment);

            DateTime month = StartDate;
            int firstDay = (int)ScheduleSettings.GetActiveCulture().DateTimeFormat.FirstDayOfWeek;
            DateTime start = month.AddDays(-(((int)month.DayOfWeek - firstDay + 7) % 7));
            CalendarModel model = CalendarModel;
            for (int i = 0; i < m_Weeks.Count; i++)
            {
                MonthWeekPart week = m_Weeks[i];
                DateTime weekStart = start.AddDays(7 * i);
                week.FirstDayOfWeek = weekStart;
                for (int c = week.Children.Count - 1; c >= 0; c--)
                    week.Children.Remove(week.Children[c]);
                if (model == null)
                    continue;
                foreach (Appointment a in model.Appointments)
                {
                    if (DateHelper.TimePeriodsOverlap(a.StartTime, a.EndTime, weekStart, weekStart.AddDays(7)))
                        week.Children.Add(new AppointmentView { Appointment = a, IsSelected = selected.Contains(a) });
                }
            }
        }
    }
}
