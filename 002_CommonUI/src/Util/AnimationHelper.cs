using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace CommonUI.Util
{
    /// <summary>
    /// Builds the storyboards the windows and table use, and keeps which kinds of animation
    /// ("Button", "Card", "Chip"...) the user has turned off.
    /// </summary>
    public static class AnimationHelper
    {
        #region Animation kinds

        /// <summary>
        /// The kind of animation an element plays, inherited by its children.
        /// </summary>
        public static readonly DependencyProperty AnimationTypeProperty = DependencyProperty.RegisterAttached(
            "AnimationType", typeof(string), typeof(AnimationHelper),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        private static readonly Dictionary<string, bool> s_Enabled = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private static readonly object s_Lock = new object();

        /// <summary>
        /// Gets the element's animation kind.
        /// </summary>
        public static string GetAnimationType(DependencyObject element)
        {
            return (string)element.GetValue(AnimationTypeProperty);
        }

        /// <summary>
        /// Sets the element's animation kind.
        /// </summary>
        public static void SetAnimationType(DependencyObject element, string type)
        {
            element.SetValue(AnimationTypeProperty, type);
        }

        /// <summary>
        /// Turns a kind of animation on or off.
        /// </summary>
        public static void SetAnimationsEnabled(string type, bool enabled)
        {
            lock (s_Lock)
            {
                s_Enabled[type ?? string.Empty] = enabled;
            }
        }

        /// <summary>
        /// False when the element's animation kind has been turned off; kinds never set, and
        /// elements with no kind, animate.
        /// </summary>
        public static bool GetIsAnimationEnabled(DependencyObject element)
        {
            string type = element == null ? null : GetAnimationType(element);
            if (type == null)
            {
                return true;
            }
            lock (s_Lock)
            {
                bool enabled;
                return !s_Enabled.TryGetValue(type, out enabled) || enabled;
            }
        }

        #endregion Animation kinds

        #region Storyboards

        /// <summary>
        /// A storyboard animating a double property of the element from one value to another.
        /// </summary>
        /// <param name="element">The animated element.</param>
        /// <param name="path">The property, as a path from the element.</param>
        /// <param name="from">The start value.</param>
        /// <param name="to">The end value.</param>
        /// <param name="durationMs">The length in milliseconds.</param>
        /// <param name="beginWith">The delay before it starts, in milliseconds.</param>
        public static Storyboard DoubleAnimation(DependencyObject element, PropertyPath path, double from, double to, int durationMs, int beginWith = 0)
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, new Duration(TimeSpan.FromMilliseconds(durationMs)));
            animation.BeginTime = TimeSpan.FromMilliseconds(beginWith);
            Storyboard.SetTargetProperty(animation, path);
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            storyboard.FillBehavior = FillBehavior.HoldEnd;
            return storyboard;
        }

        /// <summary>
        /// Fades the element in from transparent, making it visible first.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="durationMs">The length in milliseconds.</param>
        /// <param name="beginTime">The delay before it starts.</param>
        /// <param name="begin">True to start it now.</param>
        public static Storyboard FadeIn(FrameworkElement element, int durationMs = FadeMs, TimeSpan? beginTime = null, bool begin = true)
        {
            element.Visibility = Visibility.Visible;
            Storyboard storyboard = DoubleAnimation(element, new PropertyPath(UIElement.OpacityProperty), 0.0, 1.0, durationMs);
            storyboard.Children[0].BeginTime = beginTime ?? TimeSpan.Zero;
            if (begin)
            {
                Begin(element, storyboard);
            }
            return storyboard;
        }

        /// <summary>
        /// Fades the element out, then gives it the visibility asked for.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="beginMs">The delay before it starts, in milliseconds.</param>
        /// <param name="visibilityAfter">The visibility it ends with.</param>
        /// <param name="begin">True to start it now.</param>
        public static Storyboard FadeOut(FrameworkElement element, int beginMs = 0, Visibility visibilityAfter = Visibility.Collapsed, bool begin = true)
        {
            Storyboard storyboard = DoubleAnimation(element, new PropertyPath(UIElement.OpacityProperty), 1.0, 0.0, FadeMs, beginMs);
            ObjectAnimationUsingKeyFrames visibility = new ObjectAnimationUsingKeyFrames();
            visibility.KeyFrames.Add(new DiscreteObjectKeyFrame(visibilityAfter, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(FadeMs))));
            visibility.BeginTime = TimeSpan.FromMilliseconds(beginMs);
            Storyboard.SetTargetProperty(visibility, new PropertyPath(UIElement.VisibilityProperty));
            storyboard.Children.Add(visibility);
            if (begin)
            {
                Begin(element, storyboard);
            }
            return storyboard;
        }

        /// <summary>
        /// Moves the element along a straight path between two offsets through a matrix transform.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="from">The start offset.</param>
        /// <param name="to">The end offset.</param>
        /// <param name="completed">Called when the move ends; may be null.</param>
        /// <param name="begin">True to start it now.</param>
        /// <param name="duration">The length; 400 ms when not given.</param>
        /// <param name="beginTime">The delay before it starts.</param>
        /// <param name="holdEnd">True to stay at the end offset, false to go back when done.</param>
        public static Storyboard Translate(FrameworkElement element, Point from, Point to, EventHandler completed, bool begin = true,
            TimeSpan? duration = null, TimeSpan? beginTime = null, bool holdEnd = true)
        {
            PathGeometry path = new PathGeometry();
            if (from != to)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = from;
                figure.Segments.Add(new LineSegment(to, false));
                path.Figures.Add(figure);
            }
            path.Freeze();

            UpdateRenderTransform(element, new MatrixTransform(), true);
            MatrixAnimationUsingPath animation = new MatrixAnimationUsingPath();
            animation.PathGeometry = path;
            animation.Duration = new Duration(duration ?? TimeSpan.FromMilliseconds(400));
            animation.BeginTime = beginTime ?? TimeSpan.Zero;
            Storyboard.SetTargetProperty(animation, new PropertyPath("(UIElement.RenderTransform).(MatrixTransform.Matrix)"));

            Storyboard storyboard = new Storyboard();
            storyboard.FillBehavior = holdEnd ? FillBehavior.HoldEnd : FillBehavior.Stop;
            storyboard.Children.Add(animation);
            if (completed != null)
            {
                storyboard.Completed += completed;
            }
            if (begin)
            {
                Begin(element, storyboard);
            }
            return storyboard;
        }

        /// <summary>
        /// Puts the storyboards' animations into one storyboard, each keeping its own begin time,
        /// so one Completed marks the end of all.
        /// </summary>
        public static Storyboard Combine(FrameworkElement element, bool begin, params Storyboard[] storyboards)
        {
            Storyboard combined = new Storyboard();
            combined.FillBehavior = FillBehavior.HoldEnd;
            foreach (Storyboard storyboard in storyboards)
            {
                foreach (Timeline timeline in storyboard.Children)
                {
                    combined.Children.Add(timeline.Clone());
                }
            }
            if (begin)
            {
                Begin(element, combined);
            }
            return combined;
        }

        /// <summary>
        /// Gives the element a new render transform; with stopAnimations, the animations running on
        /// the old one are removed first.
        /// </summary>
        public static void UpdateRenderTransform(UIElement element, Transform transform, bool stopAnimations)
        {
            if (stopAnimations)
            {
                element.BeginAnimation(UIElement.RenderTransformProperty, null);
                if (element.RenderTransform != null && !element.RenderTransform.IsFrozen)
                {
                    element.RenderTransform.ApplyAnimationClock(MatrixTransform.MatrixProperty, null);
                }
            }
            element.RenderTransform = transform;
        }

        /// <summary>
        /// Grows the control into place from the edges given: a side that is set slides out from the
        /// opposite one (left and right scale the width, top and bottom the height).
        /// </summary>
        public static Storyboard GrowControl(FrameworkElement control, bool left, bool top, bool right, bool bottom)
        {
            double originX = left && !right ? 1.0 : (right && !left ? 0.0 : 0.5);
            double originY = top && !bottom ? 1.0 : (bottom && !top ? 0.0 : 0.5);
            control.RenderTransformOrigin = new Point(originX, originY);
            UpdateRenderTransform(control, new ScaleTransform(1.0, 1.0), true);

            Storyboard storyboard = new Storyboard();
            if (left || right)
            {
                DoubleAnimation x = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromMilliseconds(FadeMs)));
                Storyboard.SetTargetProperty(x, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleX)"));
                storyboard.Children.Add(x);
            }
            if (top || bottom)
            {
                DoubleAnimation y = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromMilliseconds(FadeMs)));
                Storyboard.SetTargetProperty(y, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleY)"));
                storyboard.Children.Add(y);
            }
            Begin(control, storyboard);
            return storyboard;
        }

        /// <summary>
        /// A rectangle painted with a snapshot of the control, the size of the control, to animate in
        /// its place.
        /// </summary>
        public static Rectangle RenderCtrlAsRectangle(FrameworkElement ctrl)
        {
            int width = Math.Max(1, (int)Math.Ceiling(ctrl.ActualWidth));
            int height = Math.Max(1, (int)Math.Ceiling(ctrl.ActualHeight));
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(ctrl), null, new Rect(0, 0, ctrl.ActualWidth, ctrl.ActualHeight));
            }
            bitmap.Render(visual);
            bitmap.Freeze();

            Rectangle rectangle = new Rectangle();
            rectangle.Width = ctrl.ActualWidth;
            rectangle.Height = ctrl.ActualHeight;
            rectangle.Fill = new ImageBrush(bitmap);
            rectangle.IsHitTestVisible = false;
            return rectangle;
        }

        #endregion Storyboards

        private const int FadeMs = 300;

        /// <summary>
        /// Starts the storyboard on the element, jumping to its end when its kind is turned off.
        /// </summary>
        private static void Begin(FrameworkElement element, Storyboard storyboard)
        {
            storyboard.Begin(element, true);
            if (!GetIsAnimationEnabled(element))
            {
                storyboard.SkipToFill(element);
            }
        }
    }
}
