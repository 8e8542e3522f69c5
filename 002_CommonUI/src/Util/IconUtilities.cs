using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CommonUI.Util
{
    /// <summary>
    /// Converts Windows Forms icons for WPF.
    /// </summary>
    public static class IconUtilities
    {
        /// <summary>
        /// A frozen WPF image of the icon (at the icon's size), or null for no icon.
        /// </summary>
        public static ImageSource ToImageSource(Icon icon)
        {
            if (icon == null)
            {
                return null;
            }
            BitmapSource image = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            image.Freeze();
            return image;
        }
    }
}
