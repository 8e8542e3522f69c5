namespace CommonUI.AssetExtensions
{
  using System.IO;
  using System.Windows.Media;

  using TORRILOR.Game.Assets;

  using CommonUI.Util;

  /// <summary>
  /// Image loader context.
  /// </summary>
  public class WPFImageLoaderContext : AssetLoaderContext
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WPFImageLoaderContext"/> class.
    /// </summary>
    /// <param name="loader">
    /// The loader.
    /// </param>
    /// <param name="rec">
    /// The record.
    /// </param>
    /// <param name="source">
    /// The source.
    /// </param>
    public WPFImageLoaderContext(WPFImageLoader loader, AssetRecord rec, Stream source)
        : base(loader, rec, source)
    {
    }

    /// <summary>
    /// Gets the image brush.
    /// </summary>
    public ImageBrush Brush
    {
      get { return this.m_Brush; }

      private set { this.m_Brush = value; }
    }

    /// <summary>
    /// Gets or sets the image.
    /// </summary>
    public ImageSource Image
    {
      get
      {
        return this.m_Image;
      }

      internal set
      {
        // Setting Image always rebuilds Brush, so both refer to the same source.
        this.m_Image = value;
        this.m_Image.PrepareForRender(true);
        this.m_Brush = new ImageBrush(this.m_Image);
        this.m_Brush.PrepareForRender(true);
      }
    }

    #region Protected Members

    /// <summary>
    /// The update source.
    /// </summary>
    /// <param name="source">
    /// The source.
    /// </param>
    /// <returns>
    /// True if the source was updated.
    /// </returns>
    public override bool UpdateSource(Stream source)
    {
      // Clear our data.
      this.m_Image = null;
      // Both fields are cleared so the old image and brush are not served for the new stream until
      // the asset is loaded again.
      this.m_Brush = null;

      // The fields are cleared before the base call, so they stay null whatever the base returns.
      return base.UpdateSource(source);
    }
    #endregion // Protected Members

    /// <summary>
    /// The m_brush.
    /// </summary>
    private ImageBrush m_Brush;

    /// <summary>
    /// The m_image.
    /// </summary>
    private ImageSource m_Image;
  }
}
