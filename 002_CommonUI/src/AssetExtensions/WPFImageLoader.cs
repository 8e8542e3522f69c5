/*
 * Loads images through WPF imaging. Create checks the stream's format and builds either a GIF
 * asset with an animated loader context or a plain image asset, tagging it with the detected type.
 * Load calls ReLoad with the source kept in the asset's context. ReLoad decodes from the given
 * stream, or from the record's resolved path when there is no stream. It stores the result on the
 * loader context and sets the asset's load result code; an exception is recorded before it is
 * rethrown.
 */
namespace CommonUI.AssetExtensions
{
  using System;
  using System.IO;
  using System.Windows.Media.Imaging;

  using TORRILOR.Game.Assets;
  using TORRILOR.Game.Assets.Loaders;
  using TORRILOR.Game.Assets.Types;
  using TORRILOR.Util;

  /// <summary>
  /// The WPF image loading.
  /// </summary>
  public class WPFImageLoader : ImageLoader
  {
    public override Asset Create(AssetManager owner, AssetRecord rec, Stream source)
    {
      // The detected type chooses the asset class, and only GIF gets the animated context whose
      // frame list ReLoad fills.
      AssetImageType type = this.VerifyData(source);
      ImageAsset asset;
      if (type == AssetImageType.GIF)
      {
        asset = new GifAsset(owner, new WPFAnimatedImageLoaderContext(this, rec, source));
      }
      else
      {
        asset = new ImageAsset(owner, new WPFImageLoaderContext(this, rec, source));
      }

      asset.ImageType = type;
      return asset;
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
      this.ReLoad(asset, asset.LoaderContext.Source);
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
      try
      {
        base.ReLoad(asset, source);
        // Both contexts from Create pass this check; any other context throws, and the catch below
        // records that failure.
        var ldrContext = asset.LoaderContext as WPFImageLoaderContext;
        if (ldrContext == null)
        {
          throw new InvalidOperationException("unexpected loader context");
        }

        // With no stream and no path there is nothing to decode, so it reports InvalidPath and
        // returns without throwing.
        if (source == null && string.IsNullOrEmpty(ldrContext.Record.ResolvedPath))
        {
          asset.SetLastLoadResult(AssetRecordLoadResultCode.InvalidPath, string.Empty);
          return;
        }
        else if (asset is GifAsset)
        {
          WPFAnimatedImageLoaderContext animatedLdrCtxt = ldrContext as WPFAnimatedImageLoaderContext;
          // An earlier read may have moved the stream, and decoding must start at the beginning.
          if (source != null && source.CanSeek && source.Position != 0)
          {
            source.Position = 0;
          }

          GifBitmapDecoder decoder = null;
          if (source == null)
          {
            // OnLoad reads the whole image into memory when it loads, so the decoded frames do not
            // depend on the file or stream staying open.
            decoder = new GifBitmapDecoder(
                new Uri(ldrContext.Record.ResolvedPath),
                BitmapCreateOptions.IgnoreColorProfile,
                BitmapCacheOption.OnLoad);
          }
          else
          {
            decoder = new GifBitmapDecoder(source, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.OnLoad);
          }

          // Clearing first makes a reload replace the frames rather than append. Each FrameTimes
          // value is multiplied by 10 to give milliseconds, so 5 becomes 50 ms.
          animatedLdrCtxt.Frames.Clear();
          for (var i = 0; i < ((GifAsset)asset).FrameCount; i++)
          {
            animatedLdrCtxt.AddFrame(
                new AnimatedImageFrame
                    {
                      Source = decoder.Frames[i],
                      Delay = TimeSpan.FromMilliseconds(((GifAsset)asset).FrameTimes[i] * 10),
                    });
          }

          // The first frame serves as the still image; with no frames, Image keeps its old value.
          if (animatedLdrCtxt.Frames.Count > 0)
          {
            ldrContext.Image = animatedLdrCtxt.Frames[0].Source;
          }
        }
        else if (asset is ImageAsset)
        {
          // Properties are set between BeginInit and EndInit, and EndInit loads the image.
          BitmapImage img = new BitmapImage();
          img.BeginInit();
          img.CacheOption = BitmapCacheOption.OnLoad;
          img.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
          if (source == null)
          {
            img.UriSource = new Uri(ldrContext.Record.ResolvedPath);
          }
          else
          {
            if (source.CanSeek && source.Position != 0)
            {
              source.Position = 0;
            }

            img.StreamSource = source;
          }

          img.EndInit();
          ldrContext.Image = img;

          ((ImageAsset)asset).SetSourceSize(img.PixelWidth, img.PixelHeight);
        }
        else
        {
          // Unknown asset types are reported as a failed load but do not throw.
          DebugUtil.Assert(false, "unexpected asset type");
          asset.SetLastLoadResult(AssetRecordLoadResultCode.ResourceLoadException, "unexpected asset type");
          return;
        }

        asset.SetLastLoadResult(AssetRecordLoadResultCode.OK, string.Empty);
      }
      catch (Exception ex)
      {
        // The message is recorded before rethrowing, so the asset shows the failure and the caller
        // still gets the exception.
        asset.SetLastLoadResult(AssetRecordLoadResultCode.ResourceLoadException, ex.Message);
        throw;
      }
    }
  }
}
