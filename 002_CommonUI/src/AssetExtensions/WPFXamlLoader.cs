namespace CommonUI.AssetExtensions
{
  using System.IO;
  using System.Windows;

  using TORRILOR.Game.Assets;
  using TORRILOR.Game.Assets.Loaders;
  using TORRILOR.Game.Assets.Types;
  using TORRILOR.Util;

  /// <summary>
  /// Xaml loader.
  /// </summary>
  public class WPFXamlLoader : XamlLoader
  {
    public override Asset Create(AssetManager owner, AssetRecord rec, Stream source)
    {
      return new XamlAsset(owner, new WPFXamlLoaderContext(this, rec, source));
    }

    /// <summary>
    /// Loads the specified asset.
    /// </summary>
    /// <param name="asset">
    /// The asset.
    /// </param>
    public override void Load(Asset asset)
    {
      DebugUtil.AssertNotNull(asset);
      WPFXamlLoaderContext ldrCtxt = asset.LoaderContext as WPFXamlLoaderContext;
      // This uses the stream captured when the context was created.
      this.ReLoad(asset, ldrCtxt.Source);
    }

    /// <summary>
    /// Reloads the asset.
    /// </summary>
    /// <param name="asset">
    /// The asset.
    /// </param>
    /// <param name="source">The stream source. Can be null.</param>
    public override void ReLoad(Asset asset, Stream source)
    {
      DebugUtil.AssertNotNull(asset);

      // Only the base reload runs here. Instances are built lazily by the context on the first
      // GetInstance.
      base.ReLoad(asset, source);
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <typeparam name="T">The instance type.</typeparam>
    /// <param name="asset">The source asset.</param>
    /// <param name="reuse">Re-use the instance or always create a new one.</param>
    /// <returns>The asset instance.</returns>
    public override T GetInstance<T>(Asset asset, bool reuse)
    {
      WPFXamlLoaderContext ldrCtxt = asset.LoaderContext as WPFXamlLoaderContext;
      var result = ldrCtxt.GetInstance<T>();
      // With reuse false, the cached instance is dropped after it is returned, so the next call
      // parses the source again and this caller keeps the only reference.
      if (!reuse)
      {
        ldrCtxt.SetInstance(null);
      }

      return result;
    }
  }
}
