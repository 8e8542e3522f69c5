using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Windows
{
    /// <summary>
    /// The title bar of a custom window frame: the title and the minimize, maximize and close
    /// buttons (which send CustomWindowCommands and ApplicationCommands.Close).
    /// </summary>
    public class TitleBarCtrl : Control
    {
        /// <summary>The title shown.</summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TitleBarCtrl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>Whether the minimize button shows.</summary>
        public static readonly DependencyProperty ShowMinimizeButtonProperty =
            DependencyProperty.Register("ShowMinimizeButton", typeof(bool), typeof(TitleBarCtrl), new FrameworkPropertyMetadata(true));

        /// <summary>Whether the maximize button shows.</summary>
        public static readonly DependencyProperty ShowMaximizeButtonProperty =
            DependencyProperty.Register("ShowMaximizeButton", typeof(bool), typeof(TitleBarCtrl), new FrameworkPropertyMetadata(true));

        /// <summary>Whether the close button shows.</summary>
        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(TitleBarCtrl), new FrameworkPropertyMetadata(true));

        static TitleBarCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleBarCtrl), new FrameworkPropertyMetadata(typeof(TitleBarCtrl)));
        }

        /// <summary>The title shown.</summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>Whether the minimize button shows.</summary>
        public bool ShowMinimizeButton
        {
            get { return (bool)GetValue(ShowMinimizeButtonProperty); }
            set { SetValue(ShowMinimizeButtonProperty, value); }
        }

        /// <summary>Whether the maximize button shows.</summary>
        public bool ShowMaximizeButton
        {
            get { return (bool)GetValue(ShowMaximizeButtonProperty); }
            set { SetValue(ShowMaximizeButtonProperty, value); }
        }

        /// <summary>Whether the close button shows.</summary>
        public bool ShowCloseButton
        {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }
    }
}
