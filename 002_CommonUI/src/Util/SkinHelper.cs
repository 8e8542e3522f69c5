using System.Windows;
using System.Windows.Media;
using TORRILOR.Skinning;

namespace CommonUI.Util
{
    /// <summary>
    /// Applies the skin's text settings to the application's windows.
    /// </summary>
    public static class SkinHelper
    {
        /// <summary>
        /// Sets the skin's default font family and its font size adjustment (a factor of the
        /// system's message font size) on every open window; the windows' content inherits them.
        /// </summary>
        public static void ApplyAllTextSettings()
        {
            SkinDefinition skin = Skin.Current;
            if (skin == null || Application.Current == null)
            {
                return;
            }

            FontFamily family = string.IsNullOrEmpty(skin.DefaultFontFamily) ? null : new FontFamily(skin.DefaultFontFamily);
            double size = SystemFonts.MessageFontSize * (skin.FontSizeAdjustment > 0 ? skin.FontSizeAdjustment : 1.0);
            foreach (Window window in Application.Current.Windows)
            {
                if (family != null)
                {
                    window.FontFamily = family;
                }
                window.FontSize = size;
            }
        }
    }
}
