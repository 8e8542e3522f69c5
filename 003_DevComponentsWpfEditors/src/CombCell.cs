using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// A selectable swatch cell whose background shows its Color. The default Color is black.
    /// </summary>
    public class CombCell : SelectableControl
    {
        /// <summary>
        /// Identifies the Color dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(CombCell), new UIPropertyMetadata(Colors.Black, new PropertyChangedCallback(OnColorChanged)));
        /// <summary>
        /// ColorProperty property changed handler.
        /// </summary>
        /// <param name="o">CombCell that changed its Color.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CombCell obj = o as CombCell;
            if (obj != null)
                obj.OnColorChanged((Color)e.OldValue, (Color)e.NewValue);
        }
        /// <summary>
        /// Called when Color property changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnColorChanged(Color oldValue, Color newValue)
        {
            // The background is replaced on each change, so a cell always paints exactly its
            // current Color.
            Background = new SolidColorBrush(newValue);
        }
        /// <summary>
        /// Gets or sets the color represented by this cell.
        /// </summary>
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        static CombCell()
        {
            // This lets the theme supply a default style keyed on CombCell.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CombCell), new FrameworkPropertyMetadata(typeof(CombCell)));
        }
    }
}
