using System;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Util;
using CommonUI.Util;
using CommonUI.Windows;

namespace CommonUI.Docking
{
    /// <summary>
    /// Represents a frame to hold dockable windows.
    /// </summary>
    public class DockFrame : TabControl
    {
        #region Constructors (1)
        public DockFrame()
        {
            m_bCanFloat = true;
        }
        #endregion Constructors
        #region Properties (3)
        /// <summary>
        /// Gets or sets a value indicating whether this frame can float the tab items.
        /// </summary>
        public bool CanFloat
        {
            get { return m_bCanFloat; }
            set { m_bCanFloat = value; }
        }
        public int LastIndex
        {
            // Never negative: it is 0 both for an empty frame and for one with a single tab.
            get { return Math.Max(0, this.Items.Count - 1); }
        }
        #endregion Properties
        #region Methods (2)
        public static bool GetAllowFloating(DependencyObject obj)
        {
            return (bool) obj.GetValue(AllowFloatingProperty);
        }
        public static void SetAllowFloating(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowFloatingProperty, value);
        }
        #endregion Methods
        #region Fields (3)

        
        // Using a DependencyProperty as the backing store for AllowFloating.
        //   This enables animation, styling, binding, etc...
        // This dependency property indicates whether the view can switch frames.
        public static readonly DependencyProperty AllowFloatingProperty =
            DependencyProperty.RegisterAttached(
                "AllowFloating", typeof(bool), typeof(DockFrame),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits)
                );

        /// <summary>
        /// Decides tab order when tabs move between frames; lower comes first. The default -1 puts
        /// unset tabs first.
        /// </summary>
        public static readonly DependencyProperty DockOrderProperty =
            DependencyProperty.RegisterAttached(
                "DockOrder", typeof(int), typeof(DockFrame),
                new FrameworkPropertyMetadata(-1,
                    FrameworkPropertyMetadataOptions.Inherits));

        private bool m_bCanFloat;

        #endregion Fields

        public static int GetDockOrder(DependencyObject obj)
        {
            return (int) obj.GetValue(DockOrderProperty);
        }
        public static void SetDockOrder(DependencyObject obj, int value)
        {
            obj.SetValue(DockOrderProperty, value);
        }
    }
}
