/*
 * Shows a separate window that takes over the floatable tabs of a DockFrame while it is open and
 * returns them when it closes. When the template is applied, the window finds its own
 * PART_DockFrame, sizes itself from the base frame, hooks the LocationChanged event of the window
 * containing the base frame, and moves every item whose AllowFloating is true into the local
 * frame. On closing, every item moves back, whatever its flag. While the window is open, each move
 * of the base frame's window shifts this window by the same distance.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using TORRILOR.Util;


using CommonUI.Util;
using CommonUI.Windows;


namespace CommonUI.Docking
{
    /// <summary>
    /// Provides an owner window for a floating tabs.
    /// </summary>
    public class FloatingDockWindow : CustomFrameWindow
    {
        static FloatingDockWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingDockWindow), new FrameworkPropertyMetadata(typeof(FloatingDockWindow)));
        }

        public FloatingDockWindow(DockFrame baseFrame)
            : base(WindowType.FloatingDockWindow)
        {
            m_BaseFrame = baseFrame;
            m_LocalFrame = null;
            m_bSyncWindowDragging = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // m_LocalFrame stays null until the template is applied, and OnClosing moves items out
            // of it.
            m_LocalFrame = (DockFrame)this.Template.FindName("PART_DockFrame", this);
            DebugUtil.AssertNotNull(m_LocalFrame);
            // Tabs already in this floating frame are marked as not floatable again.
            m_LocalFrame.CanFloat = false;

            // Store old window position
            if (LogicalTreeSearch.SearchForParentType(m_BaseFrame, typeof(Window), true) is Window parentWindow)
            {
                // Removing the handler before adding it keeps a second template application from
                // subscribing twice.
                parentWindow.LocationChanged -= new EventHandler(parentWindow_LocationChanged);
                parentWindow.LocationChanged += new EventHandler(parentWindow_LocationChanged);
                // This starting point is the baseline for the distance computed in
                // parentWindow_LocationChanged.
                m_OldWindowPosition = new Point(parentWindow.Left, parentWindow.Top);
            }

            // The window is sized as the base frame's current rendered size plus fixed extras of
            // 15 wide and 30 tall.
            this.Width = m_BaseFrame.ActualWidth + 15;
            this.Height = m_BaseFrame.ActualHeight + 30;

            MoveItems(m_BaseFrame, m_LocalFrame, true);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // With floating false, the AllowFloating filter is skipped, so every item goes back to
            // the base frame.
            MoveItems(m_LocalFrame, m_BaseFrame, false);
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            if (LogicalTreeSearch.SearchForParentType(m_BaseFrame, typeof(Window), true) is Window parentWindow)
            {
                // Detaching stops a closed window from being moved by its former parent.
                parentWindow.LocationChanged -= new EventHandler(parentWindow_LocationChanged);
            }
            base.OnClosed(e);
        }

        private void parentWindow_LocationChanged(object sender, EventArgs e)
        {
            if (sender is not Window window) return;

            if (!m_bSyncWindowDragging) return;

            // Move me as owner was moved, by the same distance
            if (!double.IsNaN(m_OldWindowPosition.X) && !double.IsNaN(m_OldWindowPosition.Y))
            {
                // Example: the parent moves from (100,100) to (130,90), so this window moves by
                // +30 and -10.
                Left += window.Left - m_OldWindowPosition.X;
                Top += window.Top - m_OldWindowPosition.Y;
            }

            // Store old window position
            m_OldWindowPosition = new Point(window.Left, window.Top);
        }

        /// <summary>
        /// Items already in the target are kept and merged with the moved items, and the whole set
        /// is re-sorted by DockOrder, where the default of -1 sorts first. The source's selected
        /// item is carried over.
        /// </summary>
        private void MoveItems(DockFrame source, DockFrame target, bool floating)
        {
            object selected = source.SelectedItem;

            // The existing items are copied before Clear so that they can be re-added in sorted
            // order.
            ArrayList shiftingItems = new ArrayList(target.Items);
            target.Items.Clear();

            // The loop iterates over a copy because it removes items from source.Items.
            ArrayList allItems = new ArrayList(source.Items);
            foreach (FrameworkElement frameworkElement in allItems)
            {
                if (!floating || DockFrame.GetAllowFloating(frameworkElement))
                {
                    source.Items.Remove(frameworkElement);
                    shiftingItems.Add(frameworkElement);
                }
            }

            shiftingItems.Sort(new DockFrameOrderComparer());

            // At this point the item is not yet in the target's collection; the deferred call
            // below sets the selection again after the items are added.
            target.SelectedItem = selected;

            foreach (object obj in shiftingItems)
            {
                target.Items.Add(obj);
            }


            // Input priority runs this after the pending layout work on the target's dispatcher.
            DispatcherHelper.BeginInvoke(target.Dispatcher, new TORRILOR.Util.Action(() =>
            {
                target.SelectedItem = selected;
            }), DispatcherPriority.Input);
        }

        private DockFrame m_BaseFrame;
        private DockFrame m_LocalFrame;
        private bool m_bSyncWindowDragging;
        private Point m_OldWindowPosition;

        #region Nested Types

        /// <summary>
        /// Compares items by their attached DockOrder value; the casts throw if an item is not a
        /// DependencyObject.
        /// </summary>
        private class DockFrameOrderComparer : IComparer
        {
            #region IComparer Members
            public int Compare(object x, object y)
            {
                DependencyObject itemX = (DependencyObject)x;
                DependencyObject itemY = (DependencyObject)y;

                return DockFrame.GetDockOrder(itemX).CompareTo(DockFrame.GetDockOrder(itemY));
            }
            #endregion IComparer Members
        }

        #endregion Nested Types
    }
}
