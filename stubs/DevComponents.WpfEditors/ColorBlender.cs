// Stand-in for the third-party editors library's ColorBlender (missing from the first commit):
// the color dialog's column of shades of BaseColor, made by soft-light blending a gray ramp with it
// (ColorBlendFactory).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Picker of shades of a base color, from black through the color to white.
    /// </summary>
    public class ColorBlender : ColorCellsControl
    {
        /// <summary>
        /// Identifies the BaseColor dependency property.
        /// </summary>
        public static readonly DependencyProperty BaseColorProperty = DependencyProperty.Register("BaseColor", typeof(Color?), typeof(ColorBlender),
            new FrameworkPropertyMetadata(null, OnBaseColorChanged));

        /// <summary>
        /// Gets or sets the color whose shades are offered; null offers grays.
        /// </summary>
        public Color? BaseColor
        {
            get { return (Color?)GetValue(BaseColorProperty); }
            set { SetValue(BaseColorProperty, value); }
        }

        private static void OnBaseColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorBlender b = (ColorBlender)o;
            if (b.IsInitialized)
                b.RebuildCells();
        }

        /// <summary>
        /// One column.
        /// </summary>
        protected override int Columns
        {
            get { return 1; }
        }

        /// <summary>
        /// Twelve shades: a gray ramp from light to dark blended with the base color.
        /// </summary>
        protected override IEnumerable<Color> GetColors()
        {
            ColorBlendFactory factory = new ColorBlendFactory(BaseColor ?? Color.FromRgb(128, 128, 128));
            for (int i = 0; i < 12; i++)
            {
                int v = 255 - i * 255 / 11;
                yield return factory.GetColor((v << 16) | (v << 8) | v);
            }
        }
    }
}
