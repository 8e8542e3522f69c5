using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CommonUI.Controls
{
    /// <summary>
    /// Places its children along a path: each child at its PathPosition (a fraction 0..1 of the
    /// path's length) moved by PathOffset (device-independent units along the path), aligned on
    /// that point by its Horizontal/VerticalPathAlignment. The path is scaled to the panel's size.
    /// </summary>
    public class PathPanel : Panel
    {
        /// <summary>The path, in units of the panel (scaled to its size when PathIsRelative).</summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(Geometry), typeof(PathPanel),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>True: the path's bounds are stretched over the panel.</summary>
        public static readonly DependencyProperty PathIsRelativeProperty = DependencyProperty.Register("PathIsRelative", typeof(bool), typeof(PathPanel),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>The fraction of the path's length where the child sits.</summary>
        public static readonly DependencyProperty PathPositionProperty = DependencyProperty.RegisterAttached("PathPosition", typeof(double), typeof(PathPanel),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>A distance along the path added to the position.</summary>
        public static readonly DependencyProperty PathOffsetProperty = DependencyProperty.RegisterAttached("PathOffset", typeof(double), typeof(PathPanel),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>Which side of the child lies on the point, across.</summary>
        public static readonly DependencyProperty HorizontalPathAlignmentProperty = DependencyProperty.RegisterAttached("HorizontalPathAlignment", typeof(HorizontalPathAlignment), typeof(PathPanel),
            new FrameworkPropertyMetadata(HorizontalPathAlignment.Center, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>Which side of the child lies on the point, down.</summary>
        public static readonly DependencyProperty VerticalPathAlignmentProperty = DependencyProperty.RegisterAttached("VerticalPathAlignment", typeof(VerticalPathAlignment), typeof(PathPanel),
            new FrameworkPropertyMetadata(VerticalPathAlignment.Center, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>The path.</summary>
        public Geometry Path
        {
            get { return (Geometry)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        /// <summary>True: the path is stretched over the panel.</summary>
        public bool PathIsRelative
        {
            get { return (bool)GetValue(PathIsRelativeProperty); }
            set { SetValue(PathIsRelativeProperty, value); }
        }

        /// <summary>Gets a child's position fraction.</summary>
        public static double GetPathPosition(DependencyObject element) { return (double)element.GetValue(PathPositionProperty); }

        /// <summary>Sets a child's position fraction.</summary>
        public static void SetPathPosition(DependencyObject element, double value) { element.SetValue(PathPositionProperty, value); }

        /// <summary>Gets a child's offset along the path.</summary>
        public static double GetPathOffset(DependencyObject element) { return (double)element.GetValue(PathOffsetProperty); }

        /// <summary>Sets a child's offset along the path.</summary>
        public static void SetPathOffset(DependencyObject element, double value) { element.SetValue(PathOffsetProperty, value); }

        /// <summary>Gets a child's horizontal alignment on its point.</summary>
        public static HorizontalPathAlignment GetHorizontalPathAlignment(DependencyObject element) { return (HorizontalPathAlignment)element.GetValue(HorizontalPathAlignmentProperty); }

        /// <summary>Sets a child's horizontal alignment on its point.</summary>
        public static void SetHorizontalPathAlignment(DependencyObject element, HorizontalPathAlignment value) { element.SetValue(HorizontalPathAlignmentProperty, value); }

        /// <summary>Gets a child's vertical alignment on its point.</summary>
        public static VerticalPathAlignment GetVerticalPathAlignment(DependencyObject element) { return (VerticalPathAlignment)element.GetValue(VerticalPathAlignmentProperty); }

        /// <summary>Sets a child's vertical alignment on its point.</summary>
        public static void SetVerticalPathAlignment(DependencyObject element, VerticalPathAlignment value) { element.SetValue(VerticalPathAlignmentProperty, value); }

        /// <summary>Children take their own size; the panel takes what it is given (or nothing when unbounded).</summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        /// <summary>Puts each child on its point of the path.</summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            PathGeometry path = Path != null ? Path.GetFlattenedPathGeometry() : null;
            Rect bounds = path != null ? path.Bounds : Rect.Empty;
            if (path != null && PathIsRelative && !bounds.IsEmpty && bounds.Width > 0 && bounds.Height > 0)
            {
                path = path.Clone();
                TransformGroup fit = new TransformGroup();
                fit.Children.Add(new TranslateTransform(-bounds.X, -bounds.Y));
                fit.Children.Add(new ScaleTransform(finalSize.Width / bounds.Width, finalSize.Height / bounds.Height));
                path.Transform = fit;
                path = path.GetFlattenedPathGeometry();
            }
            double length = path != null ? Length(path) : 0;
            foreach (UIElement child in InternalChildren)
            {
                Point point = new Point(finalSize.Width / 2, finalSize.Height / 2);
                if (path != null && length > 0)
                {
                    double fraction = GetPathPosition(child) + GetPathOffset(child) / length;
                    fraction -= Math.Floor(fraction);
                    Point tangent;
                    path.GetPointAtFractionLength(fraction, out point, out tangent);
                }
                Size size = child.DesiredSize;
                HorizontalPathAlignment horizontal = GetHorizontalPathAlignment(child);
                VerticalPathAlignment vertical = GetVerticalPathAlignment(child);
                double x = horizontal == HorizontalPathAlignment.Left ? point.X : horizontal == HorizontalPathAlignment.Right ? point.X - size.Width : point.X - size.Width / 2;
                double y = vertical == VerticalPathAlignment.Top ? point.Y : vertical == VerticalPathAlignment.Bottom ? point.Y - size.Height : point.Y - size.Height / 2;
                child.Arrange(new Rect(new Point(x, y), size));
            }
            return finalSize;
        }

        private static double Length(PathGeometry path)
        {
            double length = 0;
            foreach (PathFigure figure in path.Figures)
            {
                Point last = figure.StartPoint;
                foreach (PathSegment segment in figure.Segments)
                {
                    PolyLineSegment poly = segment as PolyLineSegment;
                    LineSegment line = segment as LineSegment;
                    if (poly != null)
                    {
                        foreach (Point p in poly.Points)
                        {
                            length += (p - last).Length;
                            last = p;
                        }
                    }
                    else if (line != null)
                    {
                        length += (line.Point - last).Length;
                        last = line.Point;
                    }
                }
                if (figure.IsClosed)
                {
                    length += (figure.StartPoint - last).Length;
                }
            }
            return length;
        }
    }
}
