/*
 * Stores a window's rectangle as an offset from its owner's top-left corner, so applying the
 * record puts the window at the same place relative to the owner even after the owner has moved. A
 * window without an owner is stored and applied in absolute screen coordinates. Creating a record
 * and handling a move perform the same conversion, and applying reverses it, clamps the result to
 * the screen, and records it as LayoutRect. Unlike the base version, applying leaves Rect holding
 * the offset and does not change the window state.
 */
using System.Drawing;

using System.Security.Permissions;
using System.Windows;

using CommonUI.Windows;
using TORRILOR.Service;
using TORRILOR;
using TORRILOR.Util;

// Logic: This screen layout persists to disk, and attempts to reproduce windows
// where they have been left since the last instance.

namespace CommonUI.Layouts
{
    internal class RelativeToParentLayout : Layout
    {
        #region Constructors (2)
        public RelativeToParentLayout()
            : this("RelativeToParentLayout")
        {
        }
        public RelativeToParentLayout(string name) : base(name)
        {
            this.IsPersistent = true;
        }
        #endregion Constructors

        #region Methods (3)
        protected override LayoutRecord CreateLayoutRecord(BaseWindow window, int position)
        {
            DebugUtil.AssertNotNull(window);

            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.ActualWidth, (int)window.ActualHeight);//override, since we are saving parents information.
            if (window.Owner != null)
            {
                System.Drawing.Rectangle ownerRect = new System.Drawing.Rectangle((int)window.Owner.Left, (int)window.Owner.Top, (int)window.Owner.ActualWidth, (int)window.Owner.ActualHeight);
                // Example: a window at (500,300) with an owner at (400,200) is stored as
                // (100,100). The width and height stay absolute.
                rect.X = rect.X - ownerRect.X;
                rect.Y = rect.Y - ownerRect.Y;
            }

            return new LayoutRecord(window.WindowLayoutIdentifier, position, rect);//override, since we are saving parents information.
        }
        protected override void ApplyLayoutRecord(BaseWindow window, LayoutRecord record)
        {
            var rect = record.Rect;
            if (window.Owner != null)//override, since we are saving parents information.
            {
                // Reverses the stored offset. Example: offset (100,100) with the owner now at
                // (50,60) places the window at (150,160) before clamping.
                rect.X += (int)window.Owner.Left;
                rect.Y += (int)window.Owner.Top;
            }
            System.Drawing.Rectangle rect2 = EnsureScreenRectIsSafe(rect);

            // Only LayoutRect gets the clamped screen position; Rect keeps the owner-relative
            // offset.
            record.LayoutRect = rect2;
            window.MoveWindow(record.LayoutRect);

            window.Visibility = Visibility.Visible;
        }
        public override void NotifyWindowMoved(BaseWindow window)
        {
            DebugUtil.AssertNotNull(window);


            LayoutRecord record = this.GetLayoutRecord(window.WindowLayoutIdentifier);
            if (record != null)
            {
                // This matches the conversion in CreateLayoutRecord, so a moved window is stored
                // as a new offset from its owner.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.ActualWidth, (int)window.ActualHeight);//override, since we are saving parents information.

                if (window.Owner != null)//override, since we are saving parents information.
                {
                    System.Drawing.Rectangle ownerRect = new System.Drawing.Rectangle((int)window.Owner.Left, (int)window.Owner.Top, (int)window.Owner.ActualWidth, (int)window.Owner.ActualHeight);
                    rect.X = rect.X - ownerRect.X;
                    rect.Y = rect.Y - ownerRect.Y;
                }

                record.SetPosition(record.Position, rect);
            }
        }
        #endregion Methods
    }
}
