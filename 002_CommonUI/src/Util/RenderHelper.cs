using System.Windows;
using System.Windows.Media;

namespace CommonUI.Util
{
    /// <summary>
    /// Readies bitmaps and elements for drawing.
    /// </summary>
    public static class RenderHelper
    {
        /// <summary>
        /// Sets the bitmap scaling and edge modes of the target (high quality or fast, low quality),
        /// and freezes it where it is a freezable that can be frozen, so drawing needs no copies.
        /// </summary>
        /// <param name="target">A visual or a freezable such as a bitmap.</param>
        /// <param name="highQuality">True for smooth scaling, false for speed.</param>
        public static void PrepareForRender(this DependencyObject target, bool highQuality)
        {
            if (target == null)
            {
                return;
            }
            Freezable freezable = target as Freezable;
            if (freezable != null)
            {
                if (!freezable.IsFrozen && freezable.CanFreeze)
                {
                    freezable.Freeze();
                }
                return;
            }
            RenderOptions.SetBitmapScalingMode(target, highQuality ? BitmapScalingMode.HighQuality : BitmapScalingMode.LowQuality);
            RenderOptions.SetEdgeMode(target, highQuality ? EdgeMode.Unspecified : EdgeMode.Aliased);
        }
    }
}
