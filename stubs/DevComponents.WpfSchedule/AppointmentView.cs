// Stand-in for the third-party schedule library's AppointmentView (missing from the first
// commit): the control that shows one Appointment in the calendar's panels. It takes the Style
// named by the appointment's StyleResourceName, its category color as background, and can flash
// when the appointment starts.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents the view of an appointment.
    /// </summary>
    public class AppointmentView : Control
    {
        /// <summary>
        /// Identifies the Appointment dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentProperty = DependencyProperty.Register("Appointment", typeof(Appointment), typeof(AppointmentView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange, OnAppointmentChanged));

        /// <summary>
        /// Gets or sets the appointment shown.
        /// </summary>
        public Appointment Appointment
        {
            get { return (Appointment)GetValue(AppointmentProperty); }
            set { SetValue(AppointmentProperty, value); }
        }

        private static void OnAppointmentChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((AppointmentView)o).OnAppointmentChanged((Appointment)e.NewValue);
        }

        /// <summary>
        /// Identifies the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(AppointmentView), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the view is selected in its CalendarView.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        static AppointmentView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AppointmentView), new FrameworkPropertyMetadata(typeof(AppointmentView)));
        }

        /// <summary>
        /// Gets the appointment's start time; null without an appointment.
        /// </summary>
        public DateTime? StartTime
        {
            get { return Appointment != null ? Appointment.StartTime : (DateTime?)null; }
        }

        /// <summary>
        /// Gets the appointment's end time; null without an appointment.
        /// </summary>
        public DateTime? EndTime
        {
            get { return Appointment != null ? Appointment.EndTime : (DateTime?)null; }
        }

        /// <summary>
        /// Gets or sets whether the start time lies inside the period the containing panel shows.
        /// </summary>
        public bool StartTimeInView { get; set; }

        /// <summary>
        /// Gets or sets whether the end time lies inside the period the containing panel shows.
        /// </summary>
        public bool EndTimeInView { get; set; }

        private void OnAppointmentChanged(Appointment appointment)
        {
            if (appointment != null && appointment.StyleResourceName != null)
                SetResourceReference(StyleProperty, appointment.StyleResourceName);
            else
                ClearValue(StyleProperty);

            ClearValue(BackgroundProperty);
            if (appointment != null && !string.IsNullOrEmpty(appointment.CategoryColor))
            {
                try
                {
                    Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(appointment.CategoryColor));
                }
                catch (FormatException)
                {
                    // Not a color name: the style's background stays.
                }
            }
        }

        /// <summary>
        /// Makes the view blink a few times.
        /// </summary>
        public void Flash()
        {
            DoubleAnimation blink = new DoubleAnimation(1, 0.2, TimeSpan.FromMilliseconds(400));
            blink.AutoReverse = true;
            blink.RepeatBehavior = new RepeatBehavior(5);
            BeginAnimation(OpacityProperty, blink);
        }
    }
}
