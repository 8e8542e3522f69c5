// Stand-in for the third-party schedule library's CalendarView (missing from the first commit):
// the calendar control. It shows its CalendarModel's appointments by month (the MonthCalendarView
// of its template, Themes/Generic.xaml), keeps the appointments the user clicked selected (Ctrl
// adds), and owns the time properties its panels share: the attached StartTime/EndTime of
// elements placed in them and the inherited TimeSlotDuration.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents the calendar control.
    /// </summary>
    public class CalendarView : Control
    {
        private MonthCalendarView m_MonthView;

        #region Time properties
        /// <summary>
        /// Identifies the TimeSlotDuration dependency property, inherited by the day panels.
        /// </summary>
        public static readonly DependencyProperty TimeSlotDurationProperty = DependencyProperty.Register("TimeSlotDuration", typeof(int), typeof(CalendarView),
            new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsMeasure, null, OnCoerceTimeSlotDuration));

        /// <summary>
        /// Gets or sets the length in minutes of the time slots of the day views (30 by default).
        /// </summary>
        public int TimeSlotDuration
        {
            get { return (int)GetValue(TimeSlotDurationProperty); }
            set { SetValue(TimeSlotDurationProperty, value); }
        }

        private static object OnCoerceTimeSlotDuration(DependencyObject o, object value)
        {
            return VerifyTimeSlotDuration((int)value);
        }

        /// <summary>
        /// Returns the given time slot duration limited to 1 to 60 minutes.
        /// </summary>
        public static int VerifyTimeSlotDuration(int value)
        {
            return Math.Max(1, Math.Min(60, value));
        }

        /// <summary>
        /// Identifies the StartTime attached property: the start of an element placed in a calendar panel.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty = DependencyProperty.RegisterAttached("StartTime", typeof(DateTime?), typeof(CalendarView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>
        /// Identifies the EndTime attached property: the end of an element placed in a calendar panel.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty = DependencyProperty.RegisterAttached("EndTime", typeof(DateTime?), typeof(CalendarView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>
        /// Gets the start time of an element placed in a calendar panel.
        /// </summary>
        public static DateTime? GetStartTime(UIElement element)
        {
            return (DateTime?)element.GetValue(StartTimeProperty);
        }

        /// <summary>
        /// Sets the start time of an element placed in a calendar panel.
        /// </summary>
        public static void SetStartTime(UIElement element, DateTime? value)
        {
            element.SetValue(StartTimeProperty, value);
        }

        /// <summary>
        /// Gets the end time of an element placed in a calendar panel.
        /// </summary>
        public static DateTime? GetEndTime(UIElement element)
        {
            return (DateTime?)element.GetValue(EndTimeProperty);
        }

        /// <summary>
        /// Sets the end time of an element placed in a calendar panel.
        /// </summary>
        public static void SetEndTime(UIElement element, DateTime? value)
        {
            element.SetValue(EndTimeProperty, value);
        }
        #endregion

        /// <summary>
        /// Identifies the CalendarModel dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarModelProperty = DependencyProperty.Register("CalendarModel", typeof(CalendarModel), typeof(CalendarView), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the model whose appointments are shown.
        /// </summary>
        public CalendarModel CalendarModel
        {
            get { return (CalendarModel)GetValue(CalendarModelProperty); }
            set { SetValue(CalendarModelProperty, value); }
        }

        static CalendarView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarView), new FrameworkPropertyMetadata(typeof(CalendarView)));
        }

        /// <summary>
        /// Finds the month view of the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_MonthView = GetTemplateChild("PART_MonthView") as MonthCalendarView;
        }

        /// <summary>
        /// Gets the selected appointment views, one per appointment, as a snapshot: the model may be
        /// changed while it is enumerated.
        /// </summary>
        public ReadOnlyCollection<AppointmentView> SelectedAppointments
        {
            get
            {
                List<AppointmentView> list = new List<AppointmentView>();
                HashSet<Appointment> seen = new HashSet<Appointment>();
                foreach (AppointmentView view in GetAppointmentViews())
                    if (view.IsSelected && view.Appointment != null && seen.Add(view.Appointment))
                        list.Add(view);
                return list.AsReadOnly();
            }
        }

        private IEnumerable<AppointmentView> GetAppointmentViews()
        {
            return m_MonthView != null ? m_MonthView.AppointmentViews : new AppointmentView[0];
        }

        /// <summary>
        /// Selects the clicked appointment (all its views); Ctrl toggles it and keeps the others.
        /// A click outside the appointments clears the selection.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            AppointmentView clicked = FindView(e.OriginalSource as DependencyObject);
            Appointment appointment = clicked != null ? clicked.Appointment : null;
            bool toggle = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool select = clicked != null && (!toggle || !clicked.IsSelected);
            foreach (AppointmentView view in GetAppointmentViews())
            {
                if (view.Appointment == appointment && appointment != null)
                    view.IsSelected = select;
                else if (!toggle)
                    view.IsSelected = false;
            }
        }

        private static AppointmentView FindView(DependencyObject o)
        {
            while (o != null && !(o is AppointmentView))
                o = o is Visual ? VisualTreeHelper.GetParent(o) : LogicalTreeHelper.GetParent(o);
            return o as AppointmentView;
        }
    }
}
