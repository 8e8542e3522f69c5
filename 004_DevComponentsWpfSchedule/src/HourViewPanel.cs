using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents control that renders specific position within hour container.
    /// </summary>
    public class HourViewPanel : Panel
    {
        #region Constructor

        static HourViewPanel()
        {
            DisplaySelectionProperty = DependencyProperty.Register("DisplaySelection", typeof(bool), typeof(HourViewPanel), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
            HourBorderBrushProperty = DependencyProperty.Register("HourBorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            HalfHourBorderBrushProperty = DependencyProperty.Register("HalfHourBorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            SelectionBackgroundProperty = DependencyProperty.Register("SelectionBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            WorkHoursBackgroundProperty = DependencyProperty.Register("WorkHoursBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null));
            BusyTimeBackgroundProperty = DependencyProperty.Register("BusyTimeBackground", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            HalfHourSliceHeightProperty = DependencyProperty.Register("HalfHourSliceHeight", typeof(double), typeof(HourViewPanel), new FrameworkPropertyMetadata(23.0));
            BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(HourViewPanel), new FrameworkPropertyMetadata(null));
            PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(HourViewPanel), new FrameworkPropertyMetadata(new Thickness()));
            WorkTimeStartProperty = DependencyProperty.Register("WorkTimeStart", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(8, 0), FrameworkPropertyMetadataOptions.AffectsRender));
            WorkTimeEndProperty = DependencyProperty.Register("WorkTimeEnd", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(17, 0), FrameworkPropertyMetadataOptions.AffectsRender));
            BusyTimeStartProperty = DependencyProperty.Register("BusyTimeStart", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(), FrameworkPropertyMetadataOptions.AffectsRender));
            BusyTimeEndProperty = DependencyProperty.Register("BusyTimeEnd", typeof(WorkHour), typeof(HourViewPanel), new FrameworkPropertyMetadata(new WorkHour(), FrameworkPropertyMetadataOptions.AffectsRender));

            DisplayedDatePropertyKey = DependencyProperty.RegisterReadOnly("DisplayedDate", typeof(DateTime), typeof(HourViewPanel), new FrameworkPropertyMetadata(DateTime.MinValue));
            DisplayedDateProperty = DisplayedDatePropertyKey.DependencyProperty;

            DateSelectionStartProperty = DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            DateSelectionEndProperty = DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(HourViewPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

            // Snapping is on by default so the 1 pixel slice and border lines render without blur.
            SnapsToDevicePixelsProperty.OverrideMetadata(typeof(HourViewPanel), new FrameworkPropertyMetadata(true));

            // Shares the CalendarView property and inherits its value down the tree. A change
            // rebuilds the slice list and triggers new measure, arrange and render passes.
            TimeSlotDurationProperty = CalendarView.TimeSlotDurationProperty.AddOwner(typeof(HourViewPanel),
                                                                                      new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnTimeSlotDurationChanged,OnCoerceTimeSlotDuration));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Identifies the DisplaySelection dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplaySelectionProperty;
        /// <summary>
        /// Gets or sets whether selection is displayed.
        /// </summary>
        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            set { SetValue(DisplaySelectionProperty, value); }
        }

        /// <summary>
        /// Identifies the HourBorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty HourBorderBrushProperty;
        /// <summary>
        /// Gets or sets border brush used to render hour border.
        /// </summary>
        public Brush HourBorderBrush
        {
            get { return (Brush)GetValue(HourBorderBrushProperty); }
            set { SetValue(HourBorderBrushProperty, value); }
        }

        /// <summary>
        /// Identifies the HalfHourBorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty HalfHourBorderBrushProperty;
        /// <summary>
        /// Gets or sets border brush used to render half hour border.
        /// </summary>
        public Brush HalfHourBorderBrush
        {
            get { return (Brush)GetValue(HalfHourBorderBrushProperty); }
            set { SetValue(HalfHourBorderBrushProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectionBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBackgroundProperty;
        /// <summary>
        /// Gets or sets selection background brush.
        /// </summary>
        public Brush SelectionBackground
        {
            get { return (Brush)GetValue(SelectionBackgroundProperty); }
            set { SetValue(SelectionBackgroundProperty, value); }
        }

        /// <summary>
        /// Identifies the WorkHoursBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty WorkHoursBackgroundProperty;
        /// <summary>
        /// Gets or sets work hours background.
        /// </summary>
        public Brush WorkHoursBackground
        {
            get { return (Brush)GetValue(WorkHoursBackgroundProperty); }
            set { SetValue(WorkHoursBackgroundProperty, value); }
        }

        /// <summary>
        /// Identifies the BusyTimeBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty BusyTimeBackgroundProperty;
        /// <summary>
        /// Gets or sets busy time background.
        /// </summary>
        public Brush BusyTimeBackground
        {
            get { return (Brush)GetValue(BusyTimeBackgroundProperty); }
            set { SetValue(BusyTimeBackgroundProperty, value); }
        }

        /// <summary>
        /// Identifies the HalfHourSliceHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty HalfHourSliceHeightProperty;
        /// <summary>
        /// Gets or sets half hour slice height that is used to calculate half hour rendering.
        /// </summary>
        [Browsable(false)]
        public double HalfHourSliceHeight
        {
            get { return (double)GetValue(HalfHourSliceHeightProperty); }
            set { SetValue(HalfHourSliceHeightProperty, value); }
        }

        /// <summary>
        /// Identifies the BorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty;
        /// <summary>
        /// Gets or sets the border brush.
        /// </summary>
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        /// <summary>
        /// Identifies the Padding dependency property.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty;
        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Identifies the WorkTimeStart dependency property.
        /// </summary>
        public static readonly DependencyProperty WorkTimeStartProperty;
        /// <summary>
        /// Gets or sets starting work time.
        /// </summary>
        public WorkHour WorkTimeStart
        {
            get { return (WorkHour)GetValue(WorkTimeStartProperty); }
            set { SetValue(WorkTimeStartProperty, value); }
        }

        /// <summary>
        /// Identifies the WorkTimeEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty WorkTimeEndProperty;
        /// <summary>
        /// Gets or sets ending work time.
        /// </summary>
        public WorkHour WorkTimeEnd
        {
            get { return (WorkHour)GetValue(WorkTimeEndProperty); }
            set { SetValue(WorkTimeEndProperty, value); }
        }

        /// <summary>
        /// Identifies the BusyTimeStart dependency property.
        /// </summary>
        public static readonly DependencyProperty BusyTimeStartProperty;
        /// <summary>
        /// Gets or sets starting busy work time.
        /// </summary>
        public WorkHour BusyTimeStart
        {
            get { return (WorkHour)GetValue(BusyTimeStartProperty); }
            set { SetValue(BusyTimeStartProperty, value); }
        }

        /// <summary>
        /// Identifies the BusyTimeEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty BusyTimeEndProperty;
        /// <summary>
        /// Gets or sets ending busy work time.
        /// </summary>
        public WorkHour BusyTimeEnd
        {
            get { return (WorkHour)GetValue(BusyTimeEndProperty); }
            set { SetValue(BusyTimeEndProperty, value); }
        }


        private static readonly DependencyPropertyKey DisplayedDatePropertyKey;
        /// <summary>
        /// Identifies the DisplayedDate dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayedDateProperty;
        /// <summary>
        /// Gets currently displayed date.
        /// </summary>
        public DateTime DisplayedDate
        {
            get { return (DateTime)GetValue(DisplayedDateProperty); }
            internal set { SetValue(DisplayedDatePropertyKey, value); }
        }

        /// <summary>
        /// Identifies the DateSelectionStart dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionStartProperty;
        /// <summary>
        /// Gets or sets selection start.
        /// </summary>
        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        /// <summary>
        /// Identifies the DateSelectionEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionEndProperty;
        /// <summary>
        /// Gets or sets selection end.
        /// </summary>
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        /// <summary>
        /// Identifies the TimeSlotDuration dependency property. This field is read-only.
        /// </summary>
        /// <returns>
        /// The identifier for the <see cref="P:DevComponents.WpfSchedule.HourViewPanel.TimeSlotDuration"/> dependency property.
        /// </returns>
        public static readonly DependencyProperty TimeSlotDurationProperty;
        /// <summary>
        /// Gets or sets the slots displayed within hour view cell.
        /// </summary>
        /// <returns>The duration property. The default is 30 minutes.</returns>
        public int TimeSlotDuration
        {
            get { return (int)GetValue(TimeSlotDurationProperty); }
            set
            {
                SetValue(TimeSlotDurationProperty, value);
            }
        }

        #endregion

        #region Internal implementation

        private static void OnTimeSlotDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((HourViewPanel) o).OnTimeSlotDurationChanged((int) e.OldValue, (int) e.NewValue);
        }

        private void OnTimeSlotDurationChanged(int oldValue, int newValue)
        {
            // Relies on coercion through VerifyTimeSlotDuration to keep the duration nonzero,
            // because a zero value would throw here. A duration that does not divide 60 loses the
            // remainder: 45 gives one slot per hour.
            int slots = 60/newValue;
            _HalfHourRectangles = new List<Rect>(slots*24);
        }
        private static object OnCoerceTimeSlotDuration(DependencyObject o, object value)
        {
            HourViewPanel hv = o as HourViewPanel;
            if (hv != null)
                return hv.OnCoerceTimeSlotDuration((int)value);
            return value;
        }
        protected virtual int OnCoerceTimeSlotDuration(int value)
        {
            return CalendarView.VerifyTimeSlotDuration(value);
        }

        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            return new HourViewPanelUIElementCollection(this, logicalParent);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // The rectangles are rebuilt on every render, and GetTimeAt reads them. Until the
            // first render, or when the render area is empty, GetTimeAt finds no rectangle and
            // returns null.
            _HalfHourRectangles.Clear();
            const double halfPixel = 0.5;
            Rect renderRect = new Rect(RenderSize);
            if (BorderBrush != null)
            {
                Pen p = new Pen(BorderBrush, 1);
                Rect r = renderRect;
                // A 1 pixel pen centred on a whole coordinate straddles two device pixels. The
                // half pixel offset keeps the border line sharp.
                r.Offset(halfPixel, 0);
                dc.DrawRectangle(null, p, r);
                // Shrinks the area by the border width on every side, so slices are drawn inside
                // the border and do not overwrite it.
                renderRect.Inflate(-1, -1);
            }
            if (renderRect.IsEmpty)
                return;

            // The half pixel shift lines up the horizontal separator lines with device pixels, for
            // the same reason as the border offset.
            double top = renderRect.Y + halfPixel;
            double left = renderRect.X;
            double sliceHeight = HalfHourSliceHeight;
            Pen hourPen = null;
            if (HourBorderBrush != null)
                hourPen = new Pen(HourBorderBrush, 1);
            Pen halfHourPen = null;
            if (HalfHourBorderBrush != null)
                halfHourPen = new Pen(HalfHourBorderBrush, 1);

            // Calculate the slot size
            int slotSize = TimeSlotDuration;
            // The first slice of each hour is drawn before this inner count, so this is the number
            // of extra slices per hour. A 30 minute duration gives 1 and a 15 minute duration
            // gives 3.
            int slots = 60/slotSize - 1;
            
            for (int i = 0; i < 24; i++) // For each hour in day
            {
                Rect r = new Rect(left, top, renderRect.Width, sliceHeight);
                Brush b = GetSliceBrush(i, 0);
                if (b != null)
                    dc.DrawRectangle(b, null, r);
                // No hour line is drawn above hour 0, because the top edge already has the border
                // or the panel edge.
                if (i > 0 && hourPen != null)
                    dc.DrawLine(hourPen, r.TopLeft, r.TopRight);
                // Rectangles are added strictly in time order, one per slot. GetTimeAt depends on
                // this because it treats index k as k * TimeSlotDuration minutes after midnight.
                _HalfHourRectangles.Add(r);
                for (int slot = 0; slot < slots; slot++)
                {
                    top += sliceHeight;
                    r.Y = top;
                    // The minute passed is the start of the slice. With 15 minute slots the extra
                    // slices of hour 9 are checked at 9:15, 9:30 and 9:45.
                    b = GetSliceBrush(i, (slot+1)*slotSize);
                    if (b != null)
                        dc.DrawRectangle(b, null, r);
                    if (halfHourPen != null)
                        dc.DrawLine(halfHourPen, r.TopLeft, r.TopRight);

                    _HalfHourRectangles.Add(r);
                }
                top += sliceHeight;
            }


            if (DateHelper.KeyValidated == false)
            {
                FormattedText ft = new FormattedText("License not found. See Customer Only web site for activation details.", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 9d, Brushes.Maroon);
                dc.DrawText(ft, new Point((RenderSize.Width - ft.Width) / 2, (RenderSize.Height - ft.Height) / 2));
            }
        }

        /// <summary>
        /// Returns time at specific point in relative coordinates. If there is no hour cell at the specificed point null is returned.
        /// </summary>
        /// <param name="p">Point relative to this control</param>
        /// <returns>Date and time that represents the time at given point if available otherwise null is returned.</returns>
        public DateTime? GetTimeAt(Point p)
        {
            return GetTimeAt(p.X, p.Y);
        }
        /// <summary>
        /// Returns time at specific point in relative coordinates. If there is no hour cell at the specificed point null is returned.
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <returns>Date and time that represents the time at given point if available otherwise null is returned.</returns>
        public DateTime? GetTimeAt(double x, double y)
        {
            DateTime time = DateTimeHelper.BeginningOfDay(DisplayedDate);
            int slotSize = TimeSlotDuration;
            // Walks the rectangles in the order OnRender added them. With 30 minute slots, a point
            // inside the third rectangle (index 2) returns 01:00 of DisplayedDate. The first
            // rectangle that contains the point wins.
            foreach (Rect r in _HalfHourRectangles)
            {
                if (r.Contains(x, y))
                    return time;
                time = time.AddMinutes(slotSize);
            }

            return null;
        }

        private Brush GetSliceBrush(int hour, int minute)
        {
            // Selection background takes first preference and overrides all other backgrounds
            if (DisplaySelection)
            {
                if (DateSelectionStart != null && DateSelectionEnd != null)
                {
                    DateTime current = new DateTime(DisplayedDate.Year, DisplayedDate.Month, DisplayedDate.Day, hour, minute, 0);
                    // The selection covers its start and excludes its end. A slice is selected
                    // only when its start time falls in the range, and only if both ends are set.
                    // The slice time is built on DisplayedDate, so a selection on another day
                    // never matches.
                    if (current >= DateSelectionStart.GetValueOrDefault() && current < DateSelectionEnd.GetValueOrDefault())
                        return SelectionBackground;
                }
            }
            // Check busy time
            if (!(BusyTimeStart.IsEmpty && BusyTimeEnd.IsEmpty))
            {
                if (hour * 60 + minute >= BusyTimeStart.Hour * 60 + BusyTimeStart.Minute && hour * 60 + minute < BusyTimeEnd.Hour * 60 + BusyTimeEnd.Minute)
                    return BusyTimeBackground;
            }

            // Check work time
            double currentTime = hour + (minute / 60d);
            // Converts to fractional hours so hour and minute compare as one value. For example,
            // 8:30 becomes 8.5. The work range includes its start and excludes its end, so with
            // the 8:00 to 17:00 defaults the 17:00 slice is not shaded.
            double workStart = WorkTimeStart.Hour + WorkTimeStart.Minute / 60d;
            double workEnd = WorkTimeEnd.Hour + WorkTimeEnd.Minute / 60d;
            if (currentTime >= workStart && currentTime < workEnd)
                return WorkHoursBackground;


            return null;
        }
        #region Measure/Arrange Layout

        /// <summary>
        /// The starting capacity of 48 fits the default 30 minute slots. OnTimeSlotDurationChanged
        /// replaces the list with one sized for the new duration.
        /// </summary>
        private List<Rect> _HalfHourRectangles = new List<Rect>(48);

        /// <summary>
        /// Column and ColumnCount are 1 based. SharedTimes collects the times of deferred
        /// appointments placed against this slot.
        /// </summary>
        private class AppointmentSlot
        {
            public UIElement Appointment;
            public int ColumnCount;
            public int Column;
            public AppointmentTime Time;
            public List<AppointmentTime> SharedTimes;

            public AppointmentSlot(UIElement appointment)
            {
                Appointment = appointment;
                ColumnCount = 1;
                Column = 1;
                Time = new AppointmentTime(appointment);
                SharedTimes = new List<AppointmentTime>();
            }
        }

        private struct AppointmentTime
        {
            public DateTime StartTime;
            public DateTime EndTime;

            /// <summary>
            /// A missing start or end stays DateTime.MinValue, so such an appointment is placed at
            /// midnight of the minimum date and overlap tests run on that value.
            /// </summary>
            public AppointmentTime(UIElement appointment)
            {
                StartTime = DateTime.MinValue;
                EndTime = DateTime.MinValue;

                DateTime? start, end;
                if (appointment is AppointmentView)
                {
                    start = ((AppointmentView)appointment).StartTime;
                    end = ((AppointmentView)appointment).EndTime;
                }
                else
                {
                    start = CalendarView.GetStartTime(appointment);
                    end = CalendarView.GetEndTime(appointment);    
                }
                
                if (start != null)
                    StartTime = start.Value;
                if (end != null)
                    EndTime = end.Value;
            }

            public bool Overlaps(List<AppointmentTime> sharedTimes)
            {
                foreach(AppointmentTime t in sharedTimes)
                {
                    if (this.Overlaps(t))
                        return true;
                }
                return false;
            }

            public bool Overlaps(AppointmentTime time)
            {
                return DateHelper.TimePeriodsOverlap(StartTime, EndTime, time.StartTime, time.EndTime);
            }
        }

        /// <summary>
        /// The narrowest an appointment may be measured or arranged. Its value is also reserved
        /// from the panel width.
        /// </summary>
        const int MinAppointmentWidth = 6; // min pixels

        #region StartTimeComparer

        private class StartTimeComparer : IComparer<UIElement>
        {
            public int Compare(UIElement x, UIElement y)
            {
                DateTime xs, ys;
                DateTime xe, ye;
                if (x is AppointmentView)
                {
                    // Assumes an AppointmentView always has both times set. Other elements are
                    // read through the CalendarView attached times.
                    xs = ((AppointmentView) x).StartTime.Value;
                    xe = ((AppointmentView) x).EndTime.Value;
                }
                else
                {
                    DateTime? start = CalendarView.GetStartTime(x);
                    if (start != null)
                        xs = start.Value;
                    else
                        return 1;
                    start = CalendarView.GetEndTime(x);
                    if (start != null)
                        xe = start.Value;
                    else
                        return 1;
                    
                }
                if (y is AppointmentView)
                {
                    ys = ((AppointmentView) y).StartTime.Value;
                    ye = ((AppointmentView) y).EndTime.Value;
                }
                else
                {
                    DateTime? start = CalendarView.GetStartTime(y);
                    if (start != null)
                        ys = start.Value;
                    else
                        return 1;
                    start = CalendarView.GetEndTime(y);
                    if (start != null)
                        ye = start.Value;
                    else
                        return 1;
                }

                // Equal starts order the longer appointment first. Equal starts and equal ends
                // compare as equal.
                if (xs == ys)
                {
                    if (xe > ye)
                        return -1;
                    if (xe < ye)
                        return 1;
                    return 0;
                }
                if (xs < ys)
                    return -1;

                return 1;
            }
        }

        #endregion
        
        private StartTimeComparer _StartTimeComparer;
        private List<AppointmentSlot> _Slots;

        protected override Size MeasureOverride(Size availableSize)
        {
            // Calculate the slot size
            int slotSize = TimeSlotDuration;
            // The number of slices in a day. With 30 minute slots this is 24 * 2 = 48, and with
            // the default slice height of 23 the panel asks for 48 * 23 = 1104 pixels.
            int slots = 24 * (60 / slotSize);

            // An unbounded, NaN or zero width falls back to 800. Otherwise the width loses room
            // for a minimum width appointment, 2 border pixels and the horizontal padding, and is
            // clamped at 0.
            Size baseSize = new Size(
                System.Math.Max(0, double.IsInfinity(availableSize.Width) || double.IsNaN(availableSize.Width) || availableSize.Width == 0 ? 800 : System.Math.Round(availableSize.Width - (MinAppointmentWidth + 2 + Padding.Left + Padding.Right))),
                HalfHourSliceHeight * slots);
            List<UIElement> appointments = new List<UIElement>(InternalChildren.Count);
            foreach (UIElement element in InternalChildren)
            {
                appointments.Add(element);
            }


            // Sorting puts earlier starts first. On equal starts, the longer appointment comes
            // first, so it claims the earlier column.
            appointments.Sort(GetStartTimeComparer());
            // To calulate the column count we perform the following:
            // An items displayed column count will be the MAXIMUM of ALL entries it conflicts with
            // When a conflict occures it needs to update ALL of it's dependents.

            List<AppointmentSlot> layoutSlots = new List<AppointmentSlot>(appointments.Count);
            List<AppointmentSlot> islandSlots = new List<AppointmentSlot>(appointments.Count);

            // Loop over every appointment
            foreach (UIElement appointment in appointments)
            {
                AppointmentTime t = new AppointmentTime(appointment);
                AppointmentSlot slot = new AppointmentSlot(appointment);
                if (TimeOveralaps(layoutSlots, t)) // This appointment overlaps slot
                {
                    islandSlots.Add(slot);
                    continue;
                }
                layoutSlots.Add(slot);
            }

            // Deferred appointments are placed from the last to the first. Each one is inserted
            // next to what it overlaps, so the layout list stays grouped by conflict.
            for (int i = islandSlots.Count - 1; i >= 0; i--)
            {
                SlotAppointmentIn(layoutSlots, islandSlots[i]); // Try to slot it into existing layout
            }

            foreach (AppointmentSlot slot in layoutSlots)
            {
                // Each child is measured with its share of the width for its column count, but
                // never narrower than MinAppointmentWidth. It gets the full day height to grow
                // into.
                slot.Appointment.Measure(new Size(System.Math.Max((double)MinAppointmentWidth, baseSize.Width / slot.ColumnCount), baseSize.Height));
            }


            // Stored so ArrangeOverride uses the same column assignment that was measured. Arrange
            // therefore assumes Measure has run first.
            _Slots = layoutSlots;
            return baseSize;
        }

        private void SlotAppointmentIn(List<AppointmentSlot> layoutSlots, AppointmentSlot item)
        {
            int index = -1;
            // Scans backwards from the latest start. Once a slot that starts earlier than the item
            // does not overlap it, the scan stops. Slots before that point are taken as unable to
            // overlap the item.
            for (int i = layoutSlots.Count - 1; i >= 0; i--)
            {
                AppointmentSlot slot = layoutSlots[i];
                if (slot.Time.Overlaps(item.Time))
                {
                    // A slot gains a column only when it has no shared times yet, or when the item
                    // also overlaps something already sharing it. An item that only overlaps this
                    // slot, inside a gap between its other sharers, reuses the existing column
                    // count.
                    if(slot.SharedTimes.Count==0 || item.Time.Overlaps(slot.SharedTimes)) // This is part of the same island, this is not just being nested
                        slot.ColumnCount++;
                    slot.SharedTimes.Add(item.Time);
                    
                    item.ColumnCount = System.Math.Max(slot.ColumnCount, item.ColumnCount);
                    // The item takes the highest column count seen among the slots it overlaps, so
                    // it lands in the rightmost column of its group.
                    item.Column = System.Math.Max(slot.ColumnCount, item.Column);
                    if (index < 0)
                        index = i;
                    SyncSharedColumnCounts(layoutSlots, slot, item);
                }
                else if (slot.Time.StartTime < item.Time.StartTime)
                {
                    break;
                }
            }
            // Inserts the item after the overlapping slot found last in the list, which keeps it
            // next to its group. An item that overlaps nothing during this scan is never added, so
            // it is neither measured nor arranged.
            if (index >= 0)
                layoutSlots.Insert(index + 1, item);
        }

        /// <summary>
        /// Gives the grown column count to the slot's other overlap partners that do not themselves
        /// overlap the new item. This keeps widths consistent across one side by side group.
        /// </summary>
        private void SyncSharedColumnCounts(List<AppointmentSlot> layoutSlots, AppointmentSlot slot, AppointmentSlot excludeSlot)
        {
            // slot is the slot that we just added item to.
            // All members of the slot that the added item overlaps must have column counts that correspond with the duplicated slot to ensure
            // no overlap occures.

            foreach (AppointmentSlot sharedSlot in layoutSlots)
            {
                if (slot != sharedSlot && sharedSlot != excludeSlot && !sharedSlot.Time.Overlaps(excludeSlot.Time) &&
                    slot.Time.Overlaps(sharedSlot.Time) && slot.ColumnCount > sharedSlot.ColumnCount)
                {
                    sharedSlot.ColumnCount = slot.ColumnCount;
                }
            }
        }

        private bool TimeOveralaps(List<AppointmentSlot> layoutSlots, AppointmentTime time)
        {
            foreach (AppointmentSlot slot in layoutSlots)
            {
                if (slot.Time.Overlaps(time))
                    return true;
            }
            return false;
        }

        private IComparer<UIElement> GetStartTimeComparer()
        {
            if (_StartTimeComparer == null)
                _StartTimeComparer = new StartTimeComparer();
            return _StartTimeComparer;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Uses the same width reduction as MeasureOverride, so measured and arranged column
            // widths match.
            double width = System.Math.Max(0, finalSize.Width - (MinAppointmentWidth + 2 + Padding.Left + Padding.Right));
            double left = Padding.Left + 1;
            int slotSize = TimeSlotDuration;

            foreach (AppointmentSlot slot in _Slots)
            {
                AppointmentTime time = slot.Time;

                Rect r = new Rect();
                // The offset from midnight of the appointment's own start date. With 30 minute
                // slots and a slice height of 23, a 9:30 start gives 570 / 30 * 23 = 437.
                TimeSpan tsOffset = time.StartTime.Subtract(time.StartTime.Date);
                // Use the slot size to make sure that appointment is always aligned with layout
                r.Y = System.Math.Round(tsOffset.TotalMinutes / slotSize * HalfHourSliceHeight);
                
                // If this is not AppointmentView that means that it was auto-generated so we need to manually arrange it to be minimal
                if (slot.Appointment is AppointmentView == false)
                {
                    // The height scales by the settings slice height, not by HalfHourSliceHeight,
                    // and is at least one slice. For example, a 90 minute item with 30 minute
                    // slots is three of those slices tall.
                    double minSlotHeight = ScheduleSettings.TimeSlotSliceHeight;
                    TimeSpan ts = time.EndTime.Subtract(time.StartTime);
                    double slotHeight = System.Math.Max(minSlotHeight, System.Math.Round(ts.TotalMinutes / slotSize * minSlotHeight));
                    // The height is set only when the desired height is smaller. Otherwise it
                    // stays 0 and the element is arranged with zero height.
                    if (slot.Appointment.DesiredSize.Height < slotHeight)
                        r.Height = slotHeight;
                }
                else
                    r.Height = slot.Appointment.DesiredSize.Height;
                // Columns are numbered from 1, and each column width is rounded down. With a width
                // of 301 and two columns, column 2 starts at left + 150.
                r.X = (left) + ((slot.Column - 1) * System.Math.Floor(width / slot.ColumnCount));
                r.Width = System.Math.Max((double)MinAppointmentWidth, System.Math.Floor(width / slot.ColumnCount));

                slot.Appointment.Arrange(r);
            }
            return base.ArrangeOverride(finalSize);
        }

        #endregion

        internal void SetLogicalParent(UIElement element)
        {
            base.AddLogicalChild(element);
        }
        internal void ClearLogicalParent(UIElement element)
        {
            base.RemoveLogicalChild(element);
        }

        /// <summary>
        /// Only AppointmentView children are reported as logical children. This matches the
        /// collection, which parents only those elements logically.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                ArrayList _LogicalChildren = new ArrayList();
                IEnumerator orgEnumerator = base.LogicalChildren;
                orgEnumerator.Reset();
                while (orgEnumerator.MoveNext())
                {
                    if (orgEnumerator.Current is AppointmentView)
                        _LogicalChildren.Add(orgEnumerator.Current);

                }
                return _LogicalChildren.GetEnumerator();
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents working hour.
    /// </summary>
    public struct WorkHour
    {
        /// <summary>
        /// Gets or sets hour.
        /// </summary>
        public int Hour;
        /// <summary>
        /// Gets or sets minutes.
        /// </summary>
        public int Minute;

        public WorkHour(int hour, int minute)
        {
            Hour = hour;
            Minute = minute;
        }

        /// <summary>
        ///  Gets whether hour is empty (not set).
        /// </summary>
        public bool IsEmpty
        {
            // 00:00 cannot be told apart from an unset value, so a midnight work hour reads as
            // empty.
            get { return this.Hour == 0 && this.Minute == 0; }
        }
    }

    #region HourViewPanelUIElementCollection

    public class HourViewPanelUIElementCollection : UIElementCollection
    {
        private HourViewPanel _LogicalParent;

        /// <summary>
        /// A null logical parent is passed to the base, so the base collection does no logical
        /// parenting. Add and Remove do it themselves, and only for AppointmentView.
        /// </summary>
        public HourViewPanelUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            : base(visualParent, null)
        {
            _LogicalParent = logicalParent as HourViewPanel;
        }

        public override int Add(UIElement element)
        {
            if (_LogicalParent != null && element is AppointmentView)
            {
                _LogicalParent.SetLogicalParent(element);
            }
            return base.Add(element);
        }

        public override void Remove(UIElement element)
        {
            // The element is removed from the visual collection before its logical link is
            // cleared. This is the reverse of the order in Add.
            base.Remove(element);
            if (_LogicalParent != null && element is AppointmentView)
            {
                _LogicalParent.ClearLogicalParent(element);
            }
        }
    }

#endregion
}
