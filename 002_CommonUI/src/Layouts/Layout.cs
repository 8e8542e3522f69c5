/*
 * Keeps an ordered list of layout records, each pairing a window identifier with a slot number and
 * a rectangle, and uses them to place windows. A window is found by its identifier. If no record
 * exists and creation is requested, the window reuses the lowest-numbered emptied slot, or else a
 * new record is appended at the lowest unused position with the window's current bounds. Applying
 * a record clamps its rectangle to the screen and moves the window. NotifyWindowMoved writes the
 * window's new bounds back, and RemoveWindow empties records that are not shared so their slots
 * can be reused. Subclasses override the create, apply and move methods to change how rectangles
 * are stored.
 */
using System.Collections.Generic;
using System.Linq;

using System.Security.Permissions;
using System.Windows;


using TORRILOR.Util;
using CommonUI.Windows;

namespace CommonUI.Layouts
{
    
    public class Layout
    {
        #region Fields (1)
        #endregion Fields

        #region Constructors (1)
        /// <summary>
        /// The name must be non-empty. New layouts are system layouts and not persistent, and
        /// subclasses change these flags.
        /// </summary>
        public Layout(string name)
        {
            DebugUtil.AssertNotNullOrEmpty(name);

            this.ApplyOnWindowAdd = false;
            this.AutoResizeWindows = false;
            this.Name = name;
            this.UseMultipleDisplays = true;
            // By default all Layouts are System Layouts, and shouldn't be saved to disk.
            this.IsSystem = true;
            this.IsPersistent = false;
        }
        #endregion Constructors
        #region Properties (7)
        public bool AutoResizeWindows { get; private set; }
        public bool ApplyOnWindowAdd { get; protected set; }
        public bool IsPersistent { get; protected set; }
        public bool IsSystem { get; protected set; }
        public string Name { get; protected set; }
        public bool UseMultipleDisplays { get; private set; }
        // Informational layout records in order.
        public List<LayoutRecord> Records { get; internal set; } = new List<LayoutRecord>();
        #endregion Properties
        #region Methods (16)
        /// <summary>
        /// A record counts as free only if it has a real slot (Position of 0 or more) and its
        /// identifier matches Empty. Records built without a position carry -1 and are never
        /// reused.
        /// </summary>
        private static bool IsLayoutRecordEmpty(LayoutRecord layoutRecord)
        {
            if (layoutRecord.Position > -1)
            {
                if (layoutRecord.Id.Equals(WindowLayoutIdentifier.Empty))
                {
                    return true;
                }
            }
            return false;
        }
        private LayoutRecord GetFirstEmptyLayoutRecord()
        {
            // The lowest free position wins, whatever the record's place in the list.
            return (from r in this.Records
                    where IsLayoutRecordEmpty(r)
                    orderby r.Position
                    select r).FirstOrDefault();
        }
        public LayoutRecord GetLayoutRecord(WindowLayoutIdentifier id)
        {
            // Returns the first record whose identifier text matches, or null.
            return (from record in this.Records
                    where record.Id.Equals(id)
                    select record).FirstOrDefault();
        }
        public LayoutRecord GetLayoutRecord(BaseWindow window, bool createIfNotFound)
        {
            LayoutRecord record = this.GetLayoutRecord(window.WindowLayoutIdentifier);

            if (record == null && createIfNotFound)
            {
                // A reused slot keeps its stored rectangle and gets the window's identifier.
                record = this.GetFirstEmptyLayoutRecord();
                if (record != null)
                {
                    record.Id = window.WindowLayoutIdentifier;
                    if (CommonUI.Service.WindowLayoutService.FromService.OpenWindowsMinSize == true)
                    {
                        // With the service's minimum-size option set, the location is kept and the
                        // size becomes the window's minimum. Example: a slot at (10,20) with
                        // MinWidth 300 and MinHeight 200 becomes (10,20,300,200).
                        record.Rect = new System.Drawing.Rectangle(record.Rect.Left, record.Rect.Top, (int)window.MinWidth, (int)window.MinHeight);
                    }
                    return record;
                }

                // No free slot exists, so a new record is appended with the window's current
                // bounds.
                int nextPosition = GetNextAvailablePosition();
                record = this.CreateLayoutRecord(window, nextPosition);
                this.Records.Add(record);
            }

            return record;
        }
        /// <summary>
        /// Linear search from 0. Example: taken positions {0,1,3} give 2. A position of -1 never
        /// blocks any slot.
        /// </summary>
        private int GetNextAvailablePosition()
        {
            int position = 0;
            while (!this.IsPositionAvailable(position))
            {
                position++;
            }

            return position;
        }
        private bool IsPositionAvailable(int position)
        {
            return this.Records.All(record => record.Position != position);
        }
        protected virtual void ApplyLayoutRecord(BaseWindow window, LayoutRecord record)
        {
            // The clamped rectangle is written back, and LayoutRect is set equal to it, so
            // HasMovedSinceLayoutPass is false until the window moves.
            record.Rect = EnsureScreenRectIsSafe(record.Rect);
            record.LayoutRect = record.Rect;

            // The window is restored to the normal state before the move.
            if (window.WindowState == WindowState.Minimized || window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.MoveWindow(record.Rect);
            window.Visibility = Visibility.Visible;
        }
        protected virtual LayoutRecord CreateLayoutRecord(BaseWindow window, int position)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException("window");
            }

            // Window coordinates are doubles; the casts truncate toward zero.
            return new LayoutRecord(window.WindowLayoutIdentifier,
                position,
                new System.Drawing.Rectangle((int)window.Left,
                    (int)window.Top,
                    (int)window.ActualWidth,
                    (int)window.ActualHeight));
        }
        protected virtual LayoutRecord UpdateLayoutRecord(BaseWindow window, LayoutRecord record)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException("window");
            }
            if (record == null)
            {
                throw new System.ArgumentNullException("record");
            }
            // After its null checks, this base version returns the record unchanged.
            return record;
        }
        protected System.Drawing.Rectangle EnsureScreenRectIsSafe(System.Drawing.Rectangle rect)
        {
            // Screen.FromRectangle picks the screen that contains most of the rectangle, or the
            // one nearest to it.
            System.Windows.Forms.Screen CurrentScreen = System.Windows.Forms.Screen.FromRectangle(rect);
            if (CurrentScreen != null)
            {
                // Don't allow our window to start below the desktop.
                if (rect.Y > CurrentScreen.WorkingArea.Bottom)
                {
                    rect.Y = CurrentScreen.WorkingArea.Bottom - rect.Height;
                }

                // Don't allow our window to start to the right of the desktop.
                if (rect.X > CurrentScreen.WorkingArea.Right)
                {
                    rect.X = CurrentScreen.WorkingArea.Left;
                }
            }
            else
            {
                rect.Y = 0;
                rect.X = 0;
            }


            // Don't allow our window to start above the desktop.
            if (rect.Y < 0)
            {
                rect.Y = 0;
            }

            // Don't allow our window to start to the left of the desktop.
            if (rect.X < 0)
            {
                rect.X = 0;
            }
            return rect;
        }
        public void Clear()
        {
            // After clearing, new records are numbered again from position 0.
            this.Records.Clear();
        }
        public void AddWindow(BaseWindow window, bool applySize)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException("window");
            }

            // Find the LayoutRecord.
            LayoutRecord layoutRecord = this.GetLayoutRecord(window, true);

            // With applySize false, the window gets a record but is neither moved nor resized.
            if (applySize)
            {
                this.ApplyLayoutRecord(window, layoutRecord);
            }


        }
        public virtual void Apply(BaseWindow[] windows)
        {
            if (windows == null)
            {
                throw new System.ArgumentNullException("windows");
            }
            foreach (BaseWindow window in windows)
            {
                LayoutRecord record = this.GetLayoutRecord(window, true);
                this.ApplyLayoutRecord(window, record);
            }
        }
        public void RemoveWindow(BaseWindow window)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException("window");
            }
            LayoutRecord record = this.GetLayoutRecord(window.WindowLayoutIdentifier);

            // Shared identifiers keep their record, so another window using the same identifier
            // still finds the stored slot and rectangle.
            if (record != null && window.WindowLayoutIdentifier.IsShared == false)
            {
                record.Empty();
            }
        }
        public virtual void NotifyWindowMoved(BaseWindow window)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException("window");
            }

            // Find the record.
            LayoutRecord record = this.GetLayoutRecord(window.WindowLayoutIdentifier);
            if (record != null)
            {
                // The position is kept and only the rectangle changes. LayoutRect is untouched, so
                // the record now reports that it has moved since layout.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.ActualWidth, (int)window.ActualHeight);

                record.SetPosition(record.Position, rect);
            }
        }
        #endregion Methods
    }
}
