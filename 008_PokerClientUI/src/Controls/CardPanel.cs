using System;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Util;

namespace PokerClient.UI.Controls {
    /// <summary>
    /// Lays cards out left to right, either side by side with a 2 pixel gap or stacked with fixed
    /// offsets when the CardLayoutMode flags request overlap.
    /// </summary>
    public class CardPanel : Panel {
        /// <summary>
        /// Measure and arrange of both this panel and its parent are invalidated, so a containing
        /// layout resizes when the mode changes.
        /// </summary>
        public static DependencyProperty OverlappedModeProperty =
            DependencyProperty.Register("OverlapMode", 
                                        typeof(CardLayoutMode), 
                                        typeof(CardPanel),
                                        new FrameworkPropertyMetadata(CardLayoutMode.None,
                                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public CardLayoutMode OverlapMode {
            get { return (CardLayoutMode) GetValue(OverlappedModeProperty); }
            set { SetValue(OverlappedModeProperty, value); }
        }

        /// <summary>
        /// Step in pixels between card origins along X, used only when OverlapX is set.
        /// </summary>
        public static DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", 
                                        typeof(double), 
                                        typeof(CardPanel),
                                        new FrameworkPropertyMetadata(16.0,
                                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public double HorizontalOffset {
            get { return (double) GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// Step in pixels between card origins along Y, used only when OverlapY is set.
        /// </summary>
        public static DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", 
                                        typeof(double), 
                                        typeof(CardPanel),
                                        new FrameworkPropertyMetadata(8.0,
                                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                                                                     FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public double VerticalOffset {
            get { return (double) GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// With three cards 71 wide, OverlapX and offset 16, the width is 71 + 2 * 16 = 103.
        /// Without OverlapX it is 3 * (71 + 2) = 219. An empty panel measures 0 by 0.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) {
            // Track the cumulative size of all the children.
            Size size = new Size();
            double actualHorizontalOffset = 0;
            double actualVerticalOffset = 0;

            // Are we partially overlapping the children in either dimension?
            bool isOverlappedX = OverlapMode.Contains(CardLayoutMode.OverlapX);
            bool isOverlappedY = OverlapMode.Contains(CardLayoutMode.OverlapY);

            // A zero offset lets the loop add it unconditionally while the panel grows along only
            // one axis.
            actualHorizontalOffset = (isOverlappedX) ? HorizontalOffset : 0;
            actualVerticalOffset = (isOverlappedY) ? VerticalOffset : 0;

            try {
                bool isFirstChild = true;
                // Determine the panel's size, i.e., the size required to host the visual
                // children according to their layout.
                foreach (UIElement child in InternalChildren) {
                    // Allow each child its requested size.
                    child.Measure(availableSize);

                    if (isOverlappedX) {
                        // First child? You get the entire width, everyone else only adds the offset.
                        if (isFirstChild) {
                            size.Width = child.DesiredSize.Width;
                        }
                        else {
                            // Everyone after the first child adds the horizontal offset
                            // to the total.
                            size.Width += actualHorizontalOffset;
                        }
                    }
                    else {
                        size.Width += child.DesiredSize.Width + 2;
                    }

                    // Height is the first card's height plus one vertical offset per later card.
                    // For example, 96 + 2 * 8 = 112 for three cards.
                    if (isFirstChild) {
                        size.Height = child.DesiredSize.Height;
                    }
                    else {
                        size.Height += actualVerticalOffset;
                    }

                    isFirstChild = false;
                }
            }
            catch (Exception e) {
                // A failing child is logged and skipped, and the size accumulated so far is still
                // returned so layout can continue.
                Log.Error(e);
                e.Swallow();
            }

            return size;
        }

        /// <summary>
        /// Must step through the children the same way MeasureOverride sums them, or cards overflow
        /// or leave gaps in the measured size.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {
            // If we are overlapping the cards then figure out our x, y offsets that
            // we will increment for each card.  Stating this explicitly reduces the
            // amount of complexity in the card layout loop.
            double actualHorizontalOffset = 0;
            double actualVerticalOffset = 0;

            if (OverlapMode.Contains(CardLayoutMode.OverlapX)) {
                actualHorizontalOffset = HorizontalOffset;
            }

            if (OverlapMode.Contains(CardLayoutMode.OverlapY)) {
                actualVerticalOffset = VerticalOffset;
            }

            // Keep track of where we are currently setting the card.
            double cardX = 0;
            double cardY = 0;

            try {
                // Position each of the cards using the horizontal and vertical layout
                // modes specified.
                foreach (UIElement child in InternalChildren) {
                    // Each card keeps its desired size and is placed at the running origin, so
                    // later children draw over earlier ones where they overlap.
                    child.Arrange(new Rect(new Point(cardX, cardY), child.DesiredSize));

                    // Move the card along the desired axis if using a non-overlapped
                    // card layout.
                    if (OverlapMode.Contains(CardLayoutMode.OverlapX)) {
                        cardX += actualHorizontalOffset;
                    }
                    else {
                        // The 2 pixel gap matches the width added per card in MeasureOverride.
                        cardX += child.DesiredSize.Width + 2;
                    }

                    // Without OverlapY this adds zero, so all cards share the top edge.
                    cardY += actualVerticalOffset;
                }
            }
            catch (Exception e) {
                Log.Error(e);
                e.Swallow();
            }

            // The whole final size is reported as used, even when the cards occupy less.
            return finalSize;
        }
    }
}
