/*
 * Renders WPF visuals to frozen 96-DPI bitmaps and writes bitmaps out as PNG files. A brush is
 * rendered by filling a Rectangle laid out at the requested size; an element is rendered at its
 * current actual size. The PNG overloads chain together: an element is rendered first, and a
 * bitmap given no path gets a GUID-based name in the user images folder. The final overload
 * creates the target directory if needed and returns the written path.
 */
namespace CommonUI.Util
{
  using System;
  using System.Windows;
  using System.Windows.Media.Imaging;
  using TORRILOR.Util;
  using System.Windows.Shapes;
  using System.Windows.Media;
  using System.IO;

  public static class ImageHelper
  {
    private const double dpiX = 96;
    private const double dpiY = 96;

    /// <summary>
    /// Renders the Brush to an image
    /// </summary>
    /// <param name="brush">Brush fill to render of Rectangle</param>
    /// <param name="size">Size of Rectangle that is rendered</param>
    /// <returns>Image of Brush fill</returns>
    public static RenderTargetBitmap CreateImageFromBrush(Brush brush, Size size)
    {
      DebugUtil.AssertNotNull(brush);

      var rectangle = new Rectangle();
      rectangle.Fill = brush;
      rectangle.Measure(size);
      rectangle.Arrange(new Rect(0, 0, size.Width, size.Height));

      // Fractional sizes round up, so a 10.2 x 5.5 size gives an 11 x 6 pixel bitmap.
      RenderTargetBitmap rtb = new RenderTargetBitmap((int)Math.Ceiling(size.Width),
                                                      (int)Math.Ceiling(size.Height),
                                                      dpiX, dpiY,
                                                      PixelFormats.Pbgra32);
      rtb.Clear();
      rtb.Render(rectangle);
      // Freezing makes the bitmap read-only, which lets it be used from threads other than the one
      // that created it.
      rtb.Freeze();
      return rtb;
    }

    public static RenderTargetBitmap RenderBitmap(FrameworkElement element)
    {
      DebugUtil.AssertNotNull(element);

      var pixelFormat = PixelFormats.Default;
      // Each side is at least 1 pixel, since an element not yet laid out has an actual size of 0.
      // The int cast below truncates, so a width of 99.7 renders 99 pixels wide.
      var rect = new Rect(0, 0, Math.Max(1, element.ActualWidth), Math.Max(1, element.ActualHeight));

      Visual visual = element;
      RenderTargetBitmap rtb = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, dpiX, dpiY, pixelFormat);
      rtb.Clear();
      rtb.Render(visual);
      rtb.Freeze();
      return rtb;
    }

    public static string SaveAsPNG(FrameworkElement element)
    {
      DebugUtil.AssertNotNull(element);
      return SaveAsPNG(ImageHelper.RenderBitmap(element));
    }

    public static string SaveAsPNG(BitmapSource source)
    {
      DebugUtil.AssertNotNull(source);

      // The "n" format gives the GUID as 32 hex digits without hyphens, followed here by
      // "img.png".
      String filePath = Guid.NewGuid().ToString("n") + "img.png";
      filePath = System.IO.Path.Combine(FileFolderUtil.GetUserImagesFileDirectory(), filePath);

      filePath = FileFolderUtil.GetUniqueFileName(filePath);

      return SaveAsPNG(source, filePath);
    }

    public static string SaveAsPNG(BitmapSource source, string destinationPath)
    {
      DebugUtil.AssertNotNull(source);
      DebugUtil.AssertNotNullOrEmpty(destinationPath);

      PngBitmapEncoder encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(source));

      // Creating the folder first lets File.Create succeed when the destination directory does not
      // exist yet.
      if (!Directory.Exists(System.IO.Path.GetDirectoryName(destinationPath)))
      {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath));
      }

      // save to disk
      using (Stream stream = File.Create(destinationPath))
      {
        encoder.Save(stream);
      }

      return destinationPath;
    }
  }
}
