/*
 * Keeps vertical scrolling from leaving empty space below the last item. It remembers the tallest
 * viewport seen since the viewport size last changed and clamps the offset against it.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Controls
{
        public class CustomVirtualizingStackPanel : VirtualizingStackPanel
        {
                /// <summary>
                /// Reset to zero whenever the viewport size changes.
                /// </summary>
                private double m_MaxViewportHeight;
                
                protected override void OnViewportOffsetChanged(Vector oldViewportOffset, Vector newViewportOffset)
                {
                    base.OnViewportOffsetChanged(oldViewportOffset, newViewportOffset);
                    
                    if (ViewportHeight > m_MaxViewportHeight)
                        m_MaxViewportHeight = ViewportHeight;

                    // The whole content fits, so the view is held at the top.
                    if (ViewportHeight >= ExtentHeight)
                    {
                        ScrollOwner.ScrollToVerticalOffset(0);
                        return;
                    }

                    // With an extent of 500 and a largest viewport of 200, an offset of 350 gives
                    // 550, which is over 500, so the offset becomes 300.
                    if (newViewportOffset.Y + m_MaxViewportHeight > ExtentHeight)
                        ScrollOwner.ScrollToVerticalOffset(ExtentHeight - m_MaxViewportHeight);
                }

                protected override void OnViewportSizeChanged(Size oldViewportSize, Size newViewportSize)
                {
                    base.OnViewportSizeChanged(oldViewportSize, newViewportSize);

                    m_MaxViewportHeight = 0;
                }
        }
}
