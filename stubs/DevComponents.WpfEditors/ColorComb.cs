// Stand-in for the third-party editors library's ColorComb (missing from the first commit): the
// color dialog's main picker, twelve hues in six lightness steps.
using System.Collections.Generic;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Picker of colors over the hue range.
    /// </summary>
    public class ColorComb : ColorCellsControl
    {
        /// <summary>
        /// Twelve columns, one per hue.
        /// </summary>
        protected override int Columns
        {
            get { return 12; }
        }

        /// <summary>
        /// Each row is one lightness step, from light to dark, across the twelve hues.
        /// </summary>
        protected override IEnumerable<Color> GetColors()
        {
            for (int row = 0; row < 6; row++)
                for (int hue = 0; hue < 12; hue++)
                    yield return FromHsl(hue * 30, 1, 0.85 - row * 0.13);
        }
    }
}
