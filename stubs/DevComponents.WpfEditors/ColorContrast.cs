// Stand-in for the third-party editors library's ColorContrast (missing from the first commit):
// the color dialog's column of grays, white to black.
using System.Collections.Generic;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Picker of grays from white to black.
    /// </summary>
    public class ColorContrast : ColorCellsControl
    {
        /// <summary>
        /// One column.
        /// </summary>
        protected override int Columns
        {
            get { return 1; }
        }

        /// <summary>
        /// Twelve grays, from white down to black.
        /// </summary>
        protected override IEnumerable<Color> GetColors()
        {
            for (int i = 0; i < 12; i++)
            {
                byte v = (byte)(255 - i * 255 / 11);
                yield return Color.FromRgb(v, v, v);
            }
        }
    }
}
