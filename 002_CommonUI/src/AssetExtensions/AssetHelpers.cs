namespace CommonUI.AssetExtensions
{
  using System.Windows.Media;

  using TORRILOR.Game.Assets.Types;

  /// <summary>
  /// Asset extension helpers.
  /// </summary>
  public static class AssetHelpers
  {
    #region Public Methods

    /// <summary>
    /// Converts from an image asset to the WPF image source.
    /// </summary>
    /// <param name="asset">
    /// The asset.
    /// </param>
    /// <returns>
    /// The WPF image source.
    /// </returns>
    public static ImageSource ImageAssetToImageSource(ImageAsset asset)
    {
      // The cast throws if the asset was not created with a WPF image loader context. Image is
      // null until the asset has been loaded.
      return ((WPFImageLoaderContext)asset.LoaderContext).Image;
    }

    /// <summary>
    /// Converts from an image asset to the WPF brush.
    /// </summary>
    /// <param name="asset">
    /// The asset.
    /// </param>
    /// <returns>
    /// The WPF brush.
    /// </returns>
    public static ImageBrush ImageAssetToImageBrush(ImageAsset asset)
    {
      // This uses the same cast as above. Brush is built together with Image, so it is also null
      // before loading and after UpdateSource.
      return ((WPFImageLoaderContext)asset.LoaderContext).Brush;
    }

    #endregion Public Methods
  }
}
