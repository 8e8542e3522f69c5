/*
 * Cycles a grid's children so that one is in view at a time: a dispatcher timer calls MoveNext
 * every WaitTime seconds, and loading the panel shows the first child. MoveNext offers each
 * candidate in turn to CurrentItemChanging handlers, shows the first one not cancelled through
 * Show, and raises CurrentItemChanged with the same event args. Show leaves the old and new
 * children visible while the change animates. m_CurrentIndex is the state these share: -1 until a
 * child is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CommonUI.Controls
{
    /// <summary>
    /// Shows its children one at a time, each for WaitTime seconds, then moves to the next one
    /// that no CurrentItemChanging handler cancels, with the chosen animation.
    /// </summary>
    public class AnimatingPanel : Grid
    {
        /// <summary>The change between children.</summary>
        public static readonly DependencyProperty AnimationProperty = DependencyProperty.Register("Animation", typeof(DefaultAnimation), typeof(AnimatingPanel),
            new FrameworkPropertyMetadata(DefaultAnimation.Fade));

        /// <summary>
        /// The timer belongs to the panel's own dispatcher, so Tick, and the MoveNext it calls, run
        /// on the UI thread.
        /// </summary>
        private readonly DispatcherTimer m_Timer;
        private int m_WaitTime = 5;
        /// <summary>
        /// This may point past the last child after children are removed; CurrentChild's bounds
        /// check and MoveNext's modulo both cope with that.
        /// </summary>
        private int m_CurrentIndex = -1;

        /// <summary>Creates the panel; it starts cycling once loaded.</summary>
        public AnimatingPanel()
        {
            m_Timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher);
            m_Timer.Tick += delegate { MoveNext(); };
            // Only a load with nothing shown yet calls MoveNext; a later load after Unloaded keeps
            // the current child.
            Loaded += delegate { if (m_CurrentIndex < 0) { MoveNext(); } };
            Unloaded += delegate { m_Timer.Stop(); };
        }

        /// <summary>Raised before a child is shown; Cancel skips it.</summary>
        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanging;

        /// <summary>Raised once a child is shown.</summary>
        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged;

        /// <summary>The change between children.</summary>
        public DefaultAnimation Animation
        {
            get { return (DefaultAnimation)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        /// <summary>The child shown now, or null.</summary>
        public UIElement CurrentChild
        {
            get { return m_CurrentIndex >= 0 && m_CurrentIndex < Children.Count ? Children[m_CurrentIndex] : null; }
        }

        /// <summary>Seconds the current child stays; setting it restarts the wait, and 0 or less moves on now.</summary>
        public int WaitTime
        {
            get { return m_WaitTime; }
            set
            {
                m_WaitTime = value;
                m_Timer.Stop();
                if (value <= 0)
                {
                    // MoveNext restarts the timer only for a positive wait, so this moves on once
                    // and then cycling stops.
                    MoveNext();
                }
                else if (IsLoaded)
                {
                    // Before loading only the value is kept; the MoveNext run on Loaded starts the
                    // timer with it.
                    m_Timer.Interval = TimeSpan.FromSeconds(value);
                    m_Timer.Start();
                }
            }
        }

        /// <summary>Shows the next child that is not cancelled (at most one full turn).</summary>
        public void MoveNext()
        {
            m_Timer.Stop();
            UIElement previous = CurrentChild;
            // With no children the loop never runs, so the modulo below never divides by zero; if
            // every candidate is cancelled, nothing changes.
            for (int step = 1; step <= Children.Count; step++)
            {
                // With 3 children and index 2, steps 1, 2, 3 try 0, 1, then 2 itself; with index
                // -1 the first step tries 0.
                int index = (Math.Max(m_CurrentIndex, -1) + step) % Children.Count;
                CurrentItemChangedEventArgs args = new CurrentItemChangedEventArgs(Children[index], previous);
                if (CurrentItemChanging != null)
                {
                    CurrentItemChanging(this, args);
                }
                if (!args.Cancel)
                {
                    Show(index, previous);
                    if (CurrentItemChanged != null)
                    {
                        CurrentItemChanged(this, args);
                    }
                    break;
                }
            }
            // With one child or a wait of 0 or less, the timer stays stopped.
            if (m_WaitTime > 0 && Children.Count > 1)
            {
                m_Timer.Interval = TimeSpan.FromSeconds(m_WaitTime);
                m_Timer.Start();
            }
        }

        private void Show(int index, UIElement previous)
        {
            m_CurrentIndex = index;
            UIElement current = Children[index];
            foreach (UIElement child in Children)
            {
                // The previous child stays visible as well, so the transition can draw both
                // children together.
                child.Visibility = child == current || child == previous ? Visibility.Visible : Visibility.Collapsed;
            }
            TimeSpan length = TimeSpan.FromMilliseconds(400);
            // A single child coming round to itself gives previous == current, so nothing is
            // animated.
            if (previous == null || previous == current || Animation == DefaultAnimation.None || Animation == DefaultAnimation.Custom)
            {
                if (previous != null && previous != current)
                {
                    previous.Visibility = Visibility.Collapsed;
                }
                return;
            }
            DoubleAnimation hide = new DoubleAnimation(1, 0, length);
            // If the panel has moved back to previous before this completes, it stays shown;
            // otherwise it is collapsed and its opacity and transform are reset.
            hide.Completed += delegate { if (CurrentChild != previous) { previous.Visibility = Visibility.Collapsed; previous.BeginAnimation(OpacityProperty, null); previous.RenderTransform = Transform.Identity; } };
            if (Animation == DefaultAnimation.Fade)
            {
                previous.BeginAnimation(OpacityProperty, hide);
                current.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, length));
                return;
            }
            // For RollDown with ActualHeight 200, the new child moves from -200 to 0 and the old
            // one from 0 to 200; any other value rolls the other way.
            double height = ActualHeight * (Animation == DefaultAnimation.RollDown ? 1 : -1);
            TranslateTransform inMove = new TranslateTransform();
            TranslateTransform outMove = new TranslateTransform();
            current.RenderTransform = inMove;
            previous.RenderTransform = outMove;
            inMove.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(-height, 0, length));
            DoubleAnimation roll = new DoubleAnimation(0, height, length);
            roll.Completed += delegate { hide.BeginTime = null; previous.BeginAnimation(OpacityProperty, hide); };
            outMove.BeginAnimation(TranslateTransform.YProperty, roll);
        }
    }
}
