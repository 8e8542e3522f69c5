// Stand-in for the third-party editors library's ColorItem (missing from the first commit): one
// selectable swatch of ColorItemSelector's palette; its background shows its Color.
using System.Windows;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// A selectable color swatch.
    /// </summary>
    public class ColorItem : SelectableControl
    {
        /// <summary>
        /// Identifies the Color dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(ColorItem),
            new FrameworkPropertyMetadata(Colors.Transparent, OnColorChanged));

        /// <summary>
        /// Gets or sets the color of the swatch.
        /// </summary>
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        private static void OnColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((ColorItem)o).Background = new SolidColorBrush((Color)e.NewValue);
        }

        static ColorItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorItem), new FrameworkPropertyMetadata(typeof(ColorItem)));
        }

        /// <summary>
        /// Initializes a new instance of the ColorItem class.
        /// </summary>
        public ColorItem()
        {
            Background = Brushes.Transparent;
        }
    }
}
