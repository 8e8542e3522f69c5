// Stand-in for the third-party editors library's EditColors (missing from the first commit): the
// colour scheme of the editor controls, kept as brushes in the application's resources under the
// keys below. Themes/Generic.xaml gives their defaults.
using System.Windows;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Colour scheme of the editor controls.
    /// </summary>
    public static class EditColors
    {
        /// <summary>
        /// Resource key of the brush that draws the editors' borders.
        /// </summary>
        public static readonly ComponentResourceKey BorderBrushKey = new ComponentResourceKey(typeof(EditColors), "BorderBrush");
        /// <summary>
        /// Resource key of the brush that marks a selected item (color swatch, calendar day).
        /// </summary>
        public static readonly ComponentResourceKey SelectionBrushKey = new ComponentResourceKey(typeof(EditColors), "SelectionBrush");

        private static eEditorsVisualStyle m_VisualStyle = eEditorsVisualStyle.Office2007Blue;

        /// <summary>
        /// Gets the colour scheme last chosen with ChangeColorScheme.
        /// </summary>
        public static eEditorsVisualStyle VisualStyle
        {
            get { return m_VisualStyle; }
        }

        /// <summary>
        /// Switches the editors of the running application to the given colour scheme.
        /// </summary>
        /// <param name="style">The visual style to use.</param>
        public static void ChangeColorScheme(eEditorsVisualStyle style)
        {
            m_VisualStyle = style;
            Color border, selection;
            switch (style)
            {
                case eEditorsVisualStyle.Office2007Black:
                    border = Color.FromRgb(0x4C, 0x4C, 0x4C);
                    selection = Color.FromRgb(0xFF, 0xC7, 0x70);
                    break;
                case eEditorsVisualStyle.Office2007Silver:
                    border = Color.FromRgb(0xA5, 0xAC, 0xB5);
                    selection = Color.FromRgb(0xFF, 0xD9, 0x8F);
                    break;
                default: // Office2007, Office2007Blue
                    border = Color.FromRgb(0x7F, 0x9D, 0xB9);
                    selection = Color.FromRgb(0xFF, 0xD9, 0x8F);
                    break;
            }
            if (Application.Current == null)
                return;
            ResourceDictionary resources = Application.Current.Resources;
            resources[BorderBrushKey] = Frozen(border);
            resources[SelectionBrushKey] = Frozen(selection);
        }

        private static Brush Frozen(Color c)
        {
            SolidColorBrush b = new SolidColorBrush(c);
            b.Freeze();
            return b;
        }
    }
}
