/*
 * Delays building its content. The element type in ContentType is instantiated with
 * Activator.CreateInstance only when IsContentDisplayed becomes true, and only if there is no
 * content yet. The instance is therefore made once and kept when the property turns false again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Util;

namespace PokerClient.UI.Controls
{
    class LazyUIContainer : ContentControl
    {
        public static readonly DependencyProperty IsContentDisplayedProperty = DependencyProperty.Register("IsContentDisplayed", typeof(bool), typeof(LazyUIContainer),
            new FrameworkPropertyMetadata(OnIsContentDisplayed));

        public LazyUIContainer()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Stretch;
        }

        public bool IsContentDisplayed
        {
            get { return (bool)GetValue(IsContentDisplayedProperty); }
            set { SetValue(IsContentDisplayedProperty, value); }
        }

        public Type ContentType
        {
            get;
            set;
        }

        /// <summary>
        /// Runs only when the value changes, so a ContentType set after IsContentDisplayed is
        /// already true is not built until the property goes false and then true again.
        /// </summary>
        static void OnIsContentDisplayed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ((LazyUIContainer)d).CreateContent();
            }
        }

        private void CreateContent()
        {
            if (Content == null && ContentType != null)
            {
                try
                {
                    var uie = Activator.CreateInstance(ContentType) as FrameworkElement;
                    uie.HorizontalAlignment = this.HorizontalContentAlignment;
                    uie.VerticalAlignment = this.VerticalContentAlignment;

                    Content = uie;
                }
                catch(Exception e)
                {
                    // Creation failures are logged and leave Content empty; this includes a
                    // ContentType that is not a FrameworkElement.
                    Log.Error(e);
                }
            }
        }
    }
}
