/*
 * Lays out and draws one week row of a month calendar. It has a header of seven day labels across
 * the top, a side bar with the date range on the left, and a seven-column content area where dated
 * children are stacked as horizontal bars. Setting FirstDayOfWeek fills in the header and side bar
 * text. MeasureOverride and ArrangeOverride both sort the children with one shared comparer and
 * size them by how many of the week's days they cover, which GetDaySpan computes, and
 * ArrangeOverride stacks bars per column so overlapping spans take separate rows. OnRender paints
 * day backgrounds and separators and records each day's bounds, which GetDateAt later reads to map
 * a point back to a date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents week part of month view.
    /// </summary>
    public class MonthWeekPart : Panel
    {
        #region Internal variables

        /// <summary>
        /// Header and side bar are created once in the constructor and are never in
        /// InternalChildren; they are reached through GetVisualChild and LogicalChildren instead.
        /// </summary>
        private MonthWeekPartHeader _Header;
        private MonthWeekPartSideBar _SideBar;
        /// <summary>
        /// Comparer created on the first sort and reused by every later measure and arrange pass.
        /// </summary>
        private MultiDaySorter _MultiDaySorter = null;
        /// <summary>
        /// Month view that owns this week; IsDateInactive compares days against its StartDate, and
        /// while this is null every day counts as inactive.
        /// </summary>
        private MonthCalendarView _MonthCalendarView = null;

        #endregion

        #region DisplaySelection DependencyProperty

        /// <summary>
        /// Identifies the DisplaySelection dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplaySelectionProperty =
            DependencyProperty.Register("DisplaySelection", typeof(bool), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(true,
                    FrameworkPropertyMetadataOptions.AffectsRender, null));
        /// <summary>
        /// Gets or sets whether the calendar displays visual cue for selected days.
        /// </summary>
        public bool DisplaySelection
        {
            get { return (bool)GetValue(DisplaySelectionProperty); }
            set { SetValue(DisplaySelectionProperty, value); }
        }

        #endregion

        #region BorderBrush DependencyProperty

        /// <summary>
        /// Identifies the BorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Gets or sets the brush used as border.
        /// </summary>
        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        #endregion

        #region FirstDayOfWeek DependencyProperty

        /// <summary>
        /// Identifies the FirstDayOfWeek dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty =
            DependencyProperty.Register("FirstDayOfWeek", typeof(DateTime), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(DateTime.MinValue,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnFirstDayOfWeekChanged), new CoerceValueCallback(OnCoerceFirstDayOfWeek)));
        /// <summary>
        /// Gets or sets the first day of the week displayed by this part.
        /// </summary>
        public DateTime FirstDayOfWeek
        {
            get { return (DateTime)GetValue(FirstDayOfWeekProperty); }
            set { SetValue(FirstDayOfWeekProperty, value); }
        }
        /// <summary>
        /// The static callbacks forward to the instance virtuals, so derived classes can override
        /// coercion and change handling.
        /// </summary>
        private static object OnCoerceFirstDayOfWeek(DependencyObject o, object value)
        {
            MonthWeekPart view = o as MonthWeekPart;
            if (view != null)
                return view.OnCoerceFirstDayOfWeek((DateTime)value);
            return value;
        }
        private static void OnFirstDayOfWeekChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            MonthWeekPart view = o as MonthWeekPart;
            if (view != null)
                view.OnFirstDayOfWeekChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }
        /// <summary>
        /// Called to validate the new value of FirstDayOfWeek property and coerce the value if necessary.
        /// </summary>
        /// <param name="value">Value that should be validates and coerced.</param>
        /// <returns>Coerced value.</returns>
        protected virtual DateTime OnCoerceFirstDayOfWeek(DateTime value)
        {
            // Drops the time of day, so every date computation below can treat FirstDayOfWeek as
            // midnight of the week's first day.
            value = value.Date;
            
            return value;
        }
        /// <summary>
        /// Called when the value of FirstDayOfWeek property changes.
        /// </summary>
        /// <param name="oldValue">Old property value</param>
        /// <param name="newValue">New property value</param>
        protected virtual void OnFirstDayOfWeekChanged(DateTime oldValue, DateTime newValue)
        {
            // Starts one day before the week because GetHeaderDayContent advances the date before
            // formatting it; after seven calls lastDate holds the seventh day, which the side bar
            // text uses. Example: newValue Jan 29 gives labels 29, 30, 31, Feb 1, 2, 3, 4 (month
            // names from the active culture), leaves lastDate at Feb 4 and makes the side bar text
            // Jan 29 - Feb 4.
            DateTime lastDate = newValue.AddDays(-1);
            _Header.Day1Content = GetHeaderDayContent(ref lastDate);
            _Header.Day2Content = GetHeaderDayContent(ref lastDate);
            _Header.Day3Content = GetHeaderDayContent(ref lastDate);
            _Header.Day4Content = GetHeaderDayContent(ref lastDate);
            _Header.Day5Content = GetHeaderDayContent(ref lastDate);
            _Header.Day6Content = GetHeaderDayContent(ref lastDate);
            _Header.Day7Content = GetHeaderDayContent(ref lastDate);

            // Set sidebar content
            if (lastDate.Month == newValue.Month)
                _SideBar.Content = GetThreeLetterMonth(newValue) + " " + newValue.Day + " - " + lastDate.Day;
            else
                _SideBar.Content = GetThreeLetterMonth(newValue) + " " + newValue.Day + " - " + GetThreeLetterMonth(lastDate) + " " + lastDate.Day;
        }
        /// <summary>
        /// Advances date by one day through the ref parameter and returns its label: just the day
        /// number, or the month abbreviation plus the day number when the step crossed into a new
        /// month, so the first of a month is marked.
        /// </summary>
        private string GetHeaderDayContent(ref DateTime date)
        {
            string text = "";
            DateTime newDate = date.AddDays(1);
            if (newDate.Month != date.Month)
                text = GetThreeLetterMonth(newDate) + " " + newDate.Day;
            else
                text = newDate.Day.ToString();
            date = newDate;
            return text;
        }
        private string GetThreeLetterMonth(DateTime date)
        {
            // Month names come from the culture ScheduleSettings reports, not from the thread
            // culture.
            return ScheduleSettings.GetActiveCulture().DateTimeFormat.GetAbbreviatedMonthName(date.Month);
        }

        #endregion

        #region DateSelectionStart DependencyProperty

        /// <summary>
        /// Identifies the DateSelectionStart dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionStartProperty =
            DependencyProperty.Register("DateSelectionStart", typeof(DateTime?), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata((DateTime?)null,
                    FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets a value indicating when the selection of days starts.
        /// </summary>
        public DateTime? DateSelectionStart
        {
            get { return (DateTime?)GetValue(DateSelectionStartProperty); }
            set { SetValue(DateSelectionStartProperty, value); }
        }

        #endregion

        #region SelectionEnd DependencyProperty

        /// <summary>
        /// Identifies the DateSelectionEnd dependency property.
        /// </summary>
        public static readonly DependencyProperty DateSelectionEndProperty =
            DependencyProperty.Register("DateSelectionEnd", typeof(DateTime?), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata((DateTime?)null,
                    FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets a value indicating when the selection of days ends.
        /// </summary>
        public DateTime? DateSelectionEnd
        {
            get { return (DateTime?)GetValue(DateSelectionEndProperty); }
            set { SetValue(DateSelectionEndProperty, value); }
        }

        #endregion

        #region SelectionBackground DependencyProperty

        /// <summary>
        /// Identifies the SelectionBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBackgroundProperty =
            DependencyProperty.Register("SelectionBackground", typeof(Brush), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata((Brush)null,
                    FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets the background of the selected days.
        /// </summary>
        public Brush SelectionBackground
        {
            get { return (Brush)GetValue(SelectionBackgroundProperty); }
            set { SetValue(SelectionBackgroundProperty, value); }
        }

        #endregion

        #region InactiveDayBackground DependencyProperty

        /// <summary>
        /// Identifies the InactiveDayBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty InactiveDayBackgroundProperty =
            DependencyProperty.Register("InactiveDayBackground", typeof(Brush), typeof(MonthWeekPart),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets the background of the days that are not in displayed calendar month.
        /// </summary>
        public Brush InactiveDayBackground
        {
            get { return (Brush)GetValue(InactiveDayBackgroundProperty); }
            set { SetValue(InactiveDayBackgroundProperty, value); }
        }

        #endregion

        /// <summary>
        /// Bounds of the seven day columns in this element's coordinates; filled by OnRender only
        /// when BorderBrush is set, and read by GetDateAt.
        /// </summary>
        private Rect[] _DayBounds = new Rect[7];

        /// <summary>
        /// Initializes a new instance of the <b>MonthWeekPart</b> class.
        /// </summary>
        public MonthWeekPart()
        {
            // Binds the border brush to the theme resource key; setting a local BorderBrush value
            // later replaces this reference.
            this.SetResourceReference(BorderBrushProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.MonthWeekDayBorder));

            _Header = new MonthWeekPartHeader();
            // Added as visual and logical children directly because they are not in
            // InternalChildren; VisualChildrenCount and GetVisualChild expose them after the
            // panel's own children.
            this.AddVisualChild(_Header);
            this.AddLogicalChild(_Header);

            _SideBar = new MonthWeekPartSideBar();
            this.AddVisualChild(_SideBar);
            this.AddLogicalChild(_SideBar);

            // Snapping keeps the half-pixel lines drawn in OnRender on device pixels, and clipping
            // hides anything arranged past the element's edges.
            this.SnapsToDevicePixels = true;
            this.ClipToBounds = true;
        }

        /// <summary>
        /// Creates a new instance of UIElement collection
        /// </summary>
        /// <param name="logicalParent"></param>
        /// <returns></returns>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            // The custom collection makes each AppointmentView added to Children a logical child
            // of this part and removes that link on removal; other elements get only a visual
            // parent.
            return new MonthWeekPartUIElementCollection(this, logicalParent);
        }

        /// <summary>
        /// Inset in pixels taken off each end of a bar whose start or end lies inside this week; a
        /// bar continuing from or into another week runs to the column edge on that side.
        /// </summary>
        private int ContentPadding
        {
            get { return 7; }
        }
        #region MeasureOverride

        /// <summary>
        /// Positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"></see> derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent element can give to the child elements.</param>
        /// <returns>The size that this element determines it needs during layout, based on its calculations of child element sizes.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The side bar is measured first because, when the width is finite, its desired width
            // is taken off the width the header may use.
            _SideBar.Measure(availableSize);
            if (double.IsPositiveInfinity(availableSize.Width) == false)
            {
                Size newSize = availableSize;
                newSize.Width -= _SideBar.DesiredSize.Width;
                _Header.Measure(newSize);
            }
            else
                _Header.Measure(availableSize);

            // Children are measured in the comparer's order, the same order ArrangeOverride uses.
            List<UIElement> list = GetSortedChildrenList();

            // Content area is the space left after the side bar's width and the header's height,
            // each rounded up, clamped at zero; an infinite dimension stays infinite.
            Size contentSize = new Size(
                Math.Max(0, availableSize.Width - Math.Ceiling(_SideBar.DesiredSize.Width)),
                Math.Max(0, availableSize.Height - Math.Ceiling(_Header.DesiredSize.Height))
            );

            // With less than 7 pixels in either direction, no child is measured and the base
            // result is returned.
            if (contentSize.Width < 7 || contentSize.Height < 7)
                return base.MeasureOverride(availableSize);

            // Example: 700 pixels of content width gives 100 per day, and a 3-day bar that starts
            // and ends within the week is measured 300 - 7 - 7 = 286 wide.
            double dayWidth = contentSize.Width / 7;
            DateTime start = this.FirstDayOfWeek;
            // end is the last moment of the seventh day: EndOfDay applied to noon of that day.
            DateTime end = start.Date.AddDays(6.5).EndOfDay();

            foreach (UIElement child in list)
            {
                AppointmentView view = child as AppointmentView;
                if (view != null)
                {
                    // These flags later decide whether ArrangeOverride insets the bar at its left
                    // and right ends; a null time leaves the flag's previous value.
                    if (view.StartTime != null)
                        view.StartTimeInView = view.StartTime >= FirstDayOfWeek;
                    if (view.EndTime != null)
                        view.EndTimeInView = view.EndTime <= end;

                    // Appointments that cover none of this week's days, or lack a time, get a span
                    // of 0 and are not measured.
                    int dayDuration = GetDaySpan(view);
                    if (dayDuration > 0)
                    {
                        Size s = new Size(dayDuration*dayWidth, contentSize.Height);
                        if (view.StartTime >= start)
                            s.Width = Math.Max(1, s.Width - this.ContentPadding);
                        if (view.EndTime <= end)
                            s.Width = Math.Max(1, s.Width - this.ContentPadding);
                        view.Measure(s);
                    }
                }
                else if (HasDateAssigned(child))
                {
                    // Elements with attached times follow the same width rule, but a span of 0
                    // measures them at the full content size instead of skipping them.
                    int dayDuration = GetDaySpan(child);
                    if (dayDuration <= 0)
                        child.Measure(contentSize);
                    else
                    {
                        Size s = new Size(dayDuration*dayWidth, contentSize.Height);
                        if (CalendarView.GetStartTime(child) >= start)
                            s.Width = Math.Max(1, s.Width - this.ContentPadding);
                        if (CalendarView.GetEndTime(child) <= end)
                            s.Width = Math.Max(1, s.Width - this.ContentPadding);
                        child.Measure(s);
                    }
                }
                else
                    child.Measure(contentSize);
            }

            // An unbounded dimension is replaced by the side bar size plus the header size; a
            // bounded one is claimed in full whatever the children need.
            Size finalSize = availableSize;
            if (double.IsPositiveInfinity(finalSize.Width))
                finalSize.Width = Math.Ceiling(_SideBar.DesiredSize.Width + _Header.DesiredSize.Width);
            if (double.IsPositiveInfinity(finalSize.Height))
                finalSize.Height = Math.Ceiling(_SideBar.DesiredSize.Height + _Header.DesiredSize.Height);

            return finalSize;
        }

        /// <summary>
        /// True only when both attached times are set; elements without them fill the whole content
        /// area.
        /// </summary>
        private bool HasDateAssigned(UIElement item)
        {
            return (CalendarView.GetStartTime(item) != null &&
                   CalendarView.GetEndTime(item) != null);
        }
        /// <summary>
        /// Counts the week's day columns an element covers: the start is clamped to the week's
        /// first day with its time dropped, the end is clamped to the week's last second, an end
        /// after midnight is moved to its day's end, and the difference is rounded up. A null start
        /// or end gives 0.
        /// </summary>
        private int GetDaySpan(UIElement elem)
        {
            DateTime start;
            DateTime end;
            AppointmentView view = elem as AppointmentView;
            if (view != null)
            {
                if (view.StartTime == null || view.EndTime == null)
                    return 0;
                start = view.StartTime.Value;
                end = view.EndTime.Value;
            }
            else
            {
                DateTime? dt = CalendarView.GetStartTime(elem);
                if (dt != null)
                    start = dt.Value;
                else
                    return 0;
                dt = CalendarView.GetEndTime(elem);
                if (dt != null)
                    end = dt.Value;
                else
                    return 0;
            }

            DateTime nextweek = this.FirstDayOfWeek.Date.AddDays(7).AddSeconds(-1);
            DateTime dtStart = start.Date >= this.FirstDayOfWeek.Date ? start.Date : this.FirstDayOfWeek.Date;
            DateTime dtEnd = end > nextweek ? nextweek : end;

            // Even if end time of activity is 00:00:00 of next day, I wanna display that in as one-day activity.
            if (dtEnd.Hour > 0 || dtEnd.Minute > 0 || dtEnd.Second > 0)
                dtEnd = dtEnd.EndOfDay();

            return (int)Math.Ceiling(dtEnd.Subtract(dtStart).TotalDays);
        }
        #endregion MeasureOverride

        #region ArrangeOverride

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"></see> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this element should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Desired sizes are rounded so header, side bar and content start on whole pixels.
            Size headerSize = new Size(Math.Round(_Header.DesiredSize.Width), Math.Round(_Header.DesiredSize.Height));
            Size sidebarSize = new Size(Math.Round(_SideBar.DesiredSize.Width), Math.Round(_SideBar.DesiredSize.Height));

            // The header starts one pixel left of the side bar's right edge and the side bar one
            // pixel above the header's bottom, so the two share one pixel where they meet.
            _Header.Arrange(new Rect(sidebarSize.Width - 1, 0,
                finalSize.Width - sidebarSize.Width + 1, headerSize.Height));
            _SideBar.Arrange(new Rect(0, headerSize.Height - 1,
                sidebarSize.Width, finalSize.Height - headerSize.Height + 1));

            // Content rectangle below the header and right of the side bar, one pixel narrower
            // than the remaining width.
            Rect rect = new Rect(sidebarSize.Width, headerSize.Height,
                Math.Max(0, finalSize.Width - sidebarSize.Width - 1),
                Math.Max(0, finalSize.Height - headerSize.Height));

            List<UIElement> list = GetSortedChildrenList();

            // Height already used in each of the seven columns during this pass; GetViewRectangle
            // reads and raises these entries, so the sorted order decides which bars sit on top.
            double[] dayOffsets = new double[7];

            foreach (UIElement child in list)
            {
                AppointmentView view = child as AppointmentView;
                if (view != null)
                {
                    // An empty rectangle means the item has no span in this week, and it is not
                    // arranged in this pass.
                    Rect childRect = GetViewRectangle(view, rect, ref dayOffsets);
                    if (childRect.IsEmpty)
                        continue;
                    view.Arrange(childRect);
                }
                else if (HasDateAssigned(child))
                {
                    Rect childRect = GetViewRectangle(child, rect, ref dayOffsets);
                    if (childRect.IsEmpty)
                        continue;
                    child.Arrange(childRect);
                }
                else
                {
                    // Undated elements fill the whole content rectangle and take no part in
                    // stacking.
                    child.Arrange(rect);
                }

                // Stops arranging the remaining children when the content area has no height.
                if (rect.Height <= 0)
                    break;
            }

            // The base implementation returns finalSize, so the whole offered area is used.
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Places an appointment. x comes from its first day column, y from the tallest stack among
        /// the columns it spans, width from the whole spanned columns and height from its desired
        /// size; then those columns are raised by its height. Example: with a day width of 100, a
        /// bar 20 high on columns 0-2 leaves offsets 20,20,20; a next bar on columns 2-3 gets y 20
        /// and leaves 20,20,40,20.
        /// </summary>
        private Rect GetViewRectangle(AppointmentView view, Rect contentRect, ref double[] dayOffsets)
        {
            if (view.StartTime == null || view.EndTime == null)
                return Rect.Empty;

            double dayWidth = contentRect.Width / 7;
            // Days before the week are cut off, so an appointment that started earlier is drawn
            // from column 0.
            DateTime start = (view.StartTime.Value < this.FirstDayOfWeek) ? this.FirstDayOfWeek.Date : view.StartTime.Value.Date;

            int dayDuration = GetDaySpan(view);
            if (dayDuration <= 0)
                return Rect.Empty;

            // Column index of the bar's first visible day, 0 to 6.
            int dayOffset = (int)Math.Ceiling(start.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays);
            Rect resultRect = new Rect(
                contentRect.X + Math.Floor(dayOffset * dayWidth),
                contentRect.Y + GetMaxDayOffsetInRange(ref dayOffsets, dayOffset, dayOffset + dayDuration - 1),
                Math.Floor(dayWidth * dayDuration),
                view.DesiredSize.Height
            );

            // These insets match the widths MeasureOverride subtracted, using the flags it set.
            if (view.StartTimeInView)
            {
                resultRect.X += this.ContentPadding;
                resultRect.Width -= this.ContentPadding;
            }
            if (view.EndTimeInView)
                resultRect.Width -= this.ContentPadding;

            
            IncreaseDayOffsetInSpan(ref dayOffsets, dayOffset, dayOffset + dayDuration - 1, resultRect.Height);

            return resultRect;
        }
        /// <summary>
        /// Same placement for any child, reading the attached CalendarView times when the child is
        /// not an AppointmentView; an element missing either time gets the whole content rectangle
        /// and raises no column.
        /// </summary>
        private Rect GetViewRectangle(UIElement elem, Rect contentRect, ref double[] dayOffsets)
        {
            double dayWidth = contentRect.Width / 7;
            DateTime start;
            AppointmentView view = elem as AppointmentView;
            if (view != null)
            {
                if (view.StartTime == null || view.EndTime == null)
                    return Rect.Empty;
                start = (view.StartTime.Value < this.FirstDayOfWeek) ? this.FirstDayOfWeek.Date : view.StartTime.Value.Date;
                DateTime end = view.EndTime.Value;
            }
            else
            {
                DateTime? dt = CalendarView.GetStartTime(elem);
                if (dt != null)
                    start = (dt.Value < this.FirstDayOfWeek) ? this.FirstDayOfWeek.Date : dt.Value.Date;
                else
                    return contentRect;
                dt = CalendarView.GetEndTime(elem);
                if (dt == null)
                    return contentRect;
            }
            int dayDuration = GetDaySpan(elem);
            if (dayDuration < 0)
                return Rect.Empty;

            int dayOffset = (int)Math.Ceiling(start.Date.Subtract(this.FirstDayOfWeek.Date).TotalDays);
            Rect resultRect = new Rect(
                contentRect.X + Math.Floor(dayOffset * dayWidth),
                contentRect.Y + GetMaxDayOffsetInRange(ref dayOffsets, dayOffset, dayOffset + dayDuration - 1),
                Math.Floor(dayWidth * dayDuration),
                elem.DesiredSize.Height
            );

            if (view != null)
            {
                if (view.StartTimeInView)
                {
                    resultRect.X += this.ContentPadding;
                    resultRect.Width -= this.ContentPadding;
                }
                if (view.EndTimeInView)
                    resultRect.Width -= this.ContentPadding;
            }

            IncreaseDayOffsetInSpan(ref dayOffsets, dayOffset, dayOffset + dayDuration - 1, resultRect.Height);

            return resultRect;
        }
        /// <summary>
        /// Highest used height over columns start to end inclusive; both indices must lie in 0 to
        /// 6.
        /// </summary>
        private double GetMaxDayOffsetInRange(ref double[] dayOffsets, int start, int end)
        {
            double offset = 0f;
            for (int i = start; i <= end; i++)
                offset = Math.Max(offset, dayOffsets[i]);
            return offset;
        }
        /// <summary>
        /// Adds height to each column in the inclusive range, so later bars in those columns sit
        /// below this one.
        /// </summary>
        private void IncreaseDayOffsetInSpan(ref double[] dayOffsets, int start, int end, double height)
        {
            for (int i = start; i <= end; i++)
                dayOffsets[i] += height;
        }

        /// <summary>
        /// Sorts a copy, so the panel's own collection and its visual order stay unchanged.
        /// </summary>
        private List<UIElement> GetSortedChildrenList()
        {
            List<UIElement> list = new List<UIElement>(this.InternalChildren.Count);
            foreach (UIElement elem in this.InternalChildren)
                list.Add(elem);
            list.Sort(GetMultiDaySorter());
            return list;
        }
        private IComparer<UIElement> GetMultiDaySorter()
        {
            if (_MultiDaySorter == null)
                _MultiDaySorter = new MultiDaySorter();
            return _MultiDaySorter;
        }
        /// <summary>
        /// Puts longer durations first and, for equal durations, the earlier start first, so
        /// multi-day bars take the top rows. Any element without both times compares equal to
        /// everything.
        /// </summary>
        private class MultiDaySorter : IComparer<UIElement>
        {
            public int Compare(UIElement x, UIElement y)
            {
                if (x == y)
                    return 0;

                DateTime x1, x2, y1, y2;
                if ((x as AppointmentView) != null)
                {
                    AppointmentView view = x as AppointmentView;
                    if (view.StartTime != null)
                        x1 = view.StartTime.Value;
                    else
                        return 0;
                    if (view.EndTime != null)
                        x2 = view.EndTime.Value;
                    else
                        return 0;
                }
                else
                {
                    DateTime? dt = CalendarView.GetStartTime(x);
                    if (dt != null)
                        x1 = dt.Value;
                    else
                        return 0;
                    dt = CalendarView.GetEndTime(x);
                    if (dt != null)
                        x2 = dt.Value;
                    else
                        return 0;
                }
                if ((y as AppointmentView) != null)
                {
                    AppointmentView view = y as AppointmentView;
                    if (view.StartTime != null)
                        y1 = view.StartTime.Value;
                    else
                        return 0;
                    if (view.EndTime != null)
                        y2 = view.EndTime.Value;
                    else
                        return 0;
                }
                else
                {
                    DateTime? dt = CalendarView.GetStartTime(y);
                    if (dt != null)
                        y1 = dt.Value;
                    else
                        return 0;
                    dt = CalendarView.GetEndTime(y);
                    if (dt != null)
                        y2 = dt.Value;
                    else
                        return 0;
                }


                // Durations use the full times, not the span clipped to the week, so a 3-hour
                // appointment ranks above a 1-hour one on the same day.
                if (x2.Subtract(x1).TotalDays > y2.Subtract(y1).TotalDays)
                    return -1;
                if (x2.Subtract(x1).TotalDays < y2.Subtract(y1).TotalDays)
                    return 1;
                if (x1 < y1)
                    return -1;
                if (x1 > y1)
                    return 1;
                return 0;
            }
        }
        #endregion ArrangeOverride

        #region Visual Children Management

        /// <summary>
        /// Gets a value identifying the number of visual children hosted in the panel.
        /// </summary>
        protected override int VisualChildrenCount
        {
            // Two extra visuals, the header and the side bar, follow the panel's own children.
            get { return base.VisualChildrenCount + 2; }
        }
        /// <summary>
        /// Gets a visual child at specific index.
        /// </summary>
        /// <param name="index">Index of the child</param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // Indices below count go to the panel's children; count and count + 1 are the header
            // and the side bar.
            int count = base.VisualChildrenCount;
            if (index == count)
                return _Header;
            if (index == count + 1)
                return _SideBar;

            return base.GetVisualChild(index);
        }
        #endregion

        #region Rendering

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Clips all drawing below to the area right of the side bar and below the header.
            dc.PushClip(
                new RectangleGeometry(
                    new Rect(_SideBar.RenderSize.Width, _Header.RenderSize.Height, this.RenderSize.Width, this.RenderSize.Height)
                ));

            // Without a Background, the whole element is filled white.
            if (base.Background == null)
                dc.DrawRectangle(Brushes.White, null, new Rect(this.RenderSize));

            // Border lines, day fills, separators and the recording of _DayBounds all need a
            // BorderBrush; with none, neither selection nor inactive days are drawn.
            if (this.BorderBrush != null)
            {
                Pen borderPen = new Pen(this.BorderBrush, 1);
                // Bottom and right edges of the content area; the half-pixel offsets put the
                // 1-pixel pen on device pixels.
                dc.DrawLine(borderPen,
                    new Point(_SideBar.RenderSize.Width - 0.5f, this.RenderSize.Height - 0.4),
                    new Point(this.RenderSize.Width, this.RenderSize.Height - 0.5f)
                );
                dc.DrawLine(borderPen,
                    new Point(this.RenderSize.Width - 0.5f, _Header.RenderSize.Height - 0.5f),
                    new Point(this.RenderSize.Width - 0.5f, this.RenderSize.Height - 0.5f)
                );

                // Draw line separators for days
                Rect rectDays = new Rect(_SideBar.RenderSize.Width, _Header.RenderSize.Height - 1, _Header.RenderSize.Width - 2, this.RenderSize.Height - _Header.RenderSize.Height + 1);
                // Day columns split the header's width minus 2 into seven.
                double dayWidth = rectDays.Width / 7;
                Point start = new Point(rectDays.X, rectDays.Y);
                Point end = new Point(rectDays.X, rectDays.Bottom);
                double x = rectDays.X;

                _DayBounds[0] = new Rect(start.X, start.Y, dayWidth, rectDays.Height);

                // Draw selection for whole week
                DateTime startOfWeek = this.FirstDayOfWeek;
                DateTime? startSelectTime = this.DateSelectionStart;
                DateTime? endSelectTime = this.DateSelectionEnd;
                bool displaySelection = this.DisplaySelection;
                Brush selectBrush = this.SelectionBackground;
                Brush inactiveBrush = this.InactiveDayBackground;
                
                // Fills each day with the selection brush when selection is shown and the day lies
                // between DateSelectionStart and DateSelectionEnd inclusive; otherwise days that
                // IsDateInactive reports get the inactive brush. Selection takes precedence over
                // inactive.
                for(int d=1;d<=7;d++)
                {
                    // Each fill starts 1.5 pixels left of its rounded-up column edge and is half a
                    // pixel wider, so it reaches under the separators.
                    Rect dayRect = new Rect(Math.Ceiling(x) - 1.5f, rectDays.Y, Math.Ceiling(dayWidth) + 0.5f, rectDays.Height - 0.5f);
                    if (displaySelection && selectBrush != null && startSelectTime != null && endSelectTime != null && startOfWeek >= startSelectTime.Value && startOfWeek <= endSelectTime.Value)
                    {
                        dc.DrawRectangle(selectBrush, null, dayRect);
                    }
                    else if(inactiveBrush!=null && IsDateInactive(startOfWeek))
                    {
                        dc.DrawRectangle(inactiveBrush, null, dayRect);
                    }
                    x += dayWidth;
                    startOfWeek = startOfWeek.AddDays(1);
                }
                // Resets x for the separator pass.
                x = rectDays.X;

                // Six separators between the seven days, each at a rounded x minus half a pixel;
                // that same x starts the next entry in _DayBounds.
                for (int d = 1; d < 7; d++)
                {
                    x += dayWidth;
                    start.X = Math.Round(x) - 0.5f;
                    end.X = start.X;
                    dc.DrawLine(borderPen, start, end);
                    _DayBounds[d] = new Rect(start.X, start.Y, dayWidth, rectDays.Height);
                }
            }

            // When DateHelper.KeyValidated is false, a notice text is drawn centered over the
            // element.
            if (!DateHelper.KeyValidated)
            {
                FormattedText text = new FormattedText("License not found. See Customer Only web site for activation details.",
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Arial"),
                    9.0f,
                    Brushes.Maroon);
                dc.DrawText(text, new Point((this.RenderSize.Width - text.Width) / 2, (this.RenderSize.Height - text.Height) / 2));
            }

            // Matches the PushClip above.
            dc.Pop();
        }

        /// <summary>
        /// A day is inactive when its month or year differs from the month view's StartDate; with
        /// no month view set, every day is inactive.
        /// </summary>
        private bool IsDateInactive(DateTime date)
        {
            if(_MonthCalendarView!=null)
            {
                if (_MonthCalendarView.StartDate.Month == date.Month && _MonthCalendarView.StartDate.Year == date.Year)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the date displayed at specified point.
        /// </summary>
        /// <param name="p">Coordinate relative to element.</param>
        /// <returns></returns>
        public DateTime? GetDateAt(Point p)
        {
            // Returns FirstDayOfWeek plus the index of the first day rectangle containing p, or
            // null; results follow the last render that had a BorderBrush.
            for (int i = 0; i < _DayBounds.Length; i++)
            {
                Rect r = _DayBounds[i];
                if (r.Contains(p))
                    return this.FirstDayOfWeek.AddDays(i);
            }

            return null;
        }

        #endregion

        #region Internal Implementation

        /// <summary>
        /// Set by the owning month view; here only IsDateInactive reads it.
        /// </summary>
        internal MonthCalendarView MonthCalendarView
        {
            get { return _MonthCalendarView; }
            set { _MonthCalendarView = value; }
        }

        internal MonthWeekPartSideBar SideBar
        {
            get { return _SideBar; }
        }

        /// <summary>
        /// Sets the logical parent for the element
        /// </summary>
        /// <param name="element"></param>
        internal void SetLogicalParent(UIElement element)
        {
            // Called by MonthWeekPartUIElementCollection when an AppointmentView is added, so
            // appointments join the logical tree.
            this.AddLogicalChild(element);
        }
        /// <summary>
        /// Clears logical parent from the element.
        /// </summary>
        /// <param name="element"></param>
        internal void ClearLogicalParent(UIElement element)
        {
            // Called by MonthWeekPartUIElementCollection after an AppointmentView is removed.
            this.RemoveLogicalChild(element);
        }


        #endregion

        #region Logical Children
        /// <summary>
        /// Gets an enumerator for logical children.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                // Logical children are the header, the side bar and only the AppointmentView
                // entries of the base enumeration; other children are left out.
                ArrayList list = new ArrayList();
                list.Add(_Header);
                list.Add(_SideBar);

                IEnumerator en = base.LogicalChildren;
                en.Reset();
                while (en.MoveNext())
                {
                    if ((en.Current as AppointmentView) != null)
                        list.Add(en.Current);
                }
                return list.GetEnumerator();
            }
        }
        #endregion
    }
}
