namespace CommonUI.AssetProviders
{
  using System;
  using System.IO;
  using System.Resources;
  using System.Windows;
  using System.Windows.Resources;

  using TORRILOR.Game.Assets;
  using TORRILOR.Skinning;
  using TORRILOR.Util;
  using TORRILOR.Util.Patterns;

  /// <summary>
  /// Loading assets here involves getting at Resource streams.
  /// </summary>
  public class EmbeddedResourceProvider : DisposableBase, IAssetProvider
  {
    /// <summary>
    /// The resource scheme.
    /// </summary>
    private const string EmbeddedResourceScheme = "resource";

    /// <summary>
    /// The manager.
    /// </summary>
    private readonly AssetManager _manager;

    /// <summary>
    /// Initializes a new instance of the <see cref="EmbeddedResourceProvider"/> class.
    /// </summary>
    /// <param name="manager">
    /// The manager.
    /// </param>
    public EmbeddedResourceProvider(AssetManager manager)
    {
      if (manager == null)
      {
        throw new ArgumentNullException("manager");
      }

      this._manager = manager;
    }

    #region Implementation of IAssetProvider

    /// <summary>
    /// Checks if we can load an asset from this path.
    /// </summary>
    ///<param name="assetRec">
    /// The asset rec.
    /// </param>
    ///<param name="cacheOptions">
    /// The cache Options.
    /// </param>
    /// <returns>
    /// True if we can load it.
    /// </returns>
    public bool SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOptions)
    {
      try
      {
        var rootUri = assetRec.Uri;
        // Only absolute URIs with the "resource" or "pack" scheme are claimed. Relative URIs, and
        // any exception while reading the URI, give false.
        if (rootUri.IsAbsoluteUri)
        {
          return StringUtil.MatchText(rootUri.Scheme, EmbeddedResourceScheme) || StringUtil.MatchText(rootUri.Scheme, "pack");
        }
      }
      catch
      {
        return false;
      }

      return false;
    }

    /// <summary>
    /// Requests an asset for the path provided.
    /// </summary>
    /// <param name="assetRec">
    /// The asset Rec.
    /// </param>
    /// <returns>
    /// The asset.
    /// </returns>
    public Asset Request(AssetRecord assetRec)
    {
      Stream stream = null;

      try
      {
        if (!assetRec.Uri.IsAbsoluteUri)
        {
          return null;
        }

        string path = assetRec.ResolvedPath;
        bool useResourceKey = path.StartsWith(EmbeddedResourceScheme + "://");
        string resourceKey = null;

        if (useResourceKey)
        {
          resourceKey = path.Substring(EmbeddedResourceScheme.Length + 3).ToLowerInvariant();
        }

        SkinDefinition skinDefinition = Skin.Current;
        // The lookup walks from the current skin through each BaseSkin, and the first skin that
        // yields a stream wins.
        do
        {
          if (useResourceKey)
          {
            stream = GetAssetStreamByKey(resourceKey, skinDefinition);
            // A .xaml key missing from the resources is retried as .baml, since compiled XAML is
            // stored that way. WPFXamlLoaderContext loads both.
            if (stream == null && resourceKey.EndsWith(".xaml"))
            {
              stream = GetAssetStreamByKey(Path.ChangeExtension(resourceKey, ".baml"), skinDefinition);
            }
          }
          else
          {
            stream = GetAssetStream(assetRec, skinDefinition);
          }

          if (stream != null)
          {
            break;
          }

          skinDefinition = skinDefinition?.BaseSkin;
        } while (skinDefinition != null);

        // A resource found in no skin is only a warning, and the result is null rather than an
        // exception.
        if (stream == null)
        {
          this._manager.LogChannel.Warning("Error failed to read embedded resource - " + assetRec.ResolvedPath);
          return null;
        }
      }
      catch (Exception ex)
      {
        // Any exception is logged and also yields null, so callers only ever see null on failure.
        this._manager.LogChannel.Error(ex, "Error failed to read embedded resource - " + assetRec.ResolvedPath);
        return null;
      }

      return AssetFactory.Create(assetRec, stream, this._manager);
    }

    #endregion // Implementation of IAssetProvider

    #region Private Data Members

    /// <summary>
    /// Gets the asset stream by key.
    /// </summary>
    /// <param name="resourceKey">
    /// The resource key.
    /// </param>
    /// <param name="skin">
    /// The skin.
    /// </param>
    /// <returns>
    /// The asset stream.
    /// </returns>
    private static Stream GetAssetStreamByKey(string resourceKey, SkinDefinition skin)
    {
      // A skin without the key returns null, so the caller moves on to the base skin.
      if (!skin.ResourceKeys.Contains(resourceKey))
      {
        return null;
      }

      // Compiled WPF resources live in the manifest resource named "<assembly name>.g.resources".
      string resourceName = skin.Assembly.GetName().Name + ".g.resources";
      using (Stream stream = skin.Assembly.GetManifestResourceStream(resourceName))
      {
        using (ResourceReader resreader = new ResourceReader(stream))
        {
          string resType;
          byte[] data;
          resreader.GetResourceData(resourceKey, out resType, out data);
          // Stream entries start with a 4-byte length before the content. For example, data
          // beginning 16,0,0,0 becomes a 16-byte read-only stream over bytes 4 to 19 of the same
          // array.
          if (resType == "ResourceTypeCode.Stream")
          {
            int dataSize = BitConverter.ToInt32(data, 0);
            return new MemoryStream(data, 4, dataSize, false, true);
          }
          else
          {
            throw new InvalidOperationException("Unsupported resource type: " + resType);
          }
        }
      }
    }

    /// <summary>
    /// Gets the asset stream.
    /// </summary>
    /// <param name="assetRec">
    /// The asset rec.
    /// </param>
    /// <param name="skin">
    /// The skin.
    /// </param>
    /// <returns>
    /// The asset stream.
    /// </returns>
    private static Stream GetAssetStream(AssetRecord assetRec, SkinDefinition skin)
    {
      Uri assetUri = GetAssetUri(GetResolvedPath(skin, assetRec.Path));
      try
      {
        // Only IOException is turned into null here. Other exceptions reach the catch in Request.
        StreamResourceInfo sri = Application.GetResourceStream(assetUri);
        using (sri.Stream)
        {
          return StreamUtil.Copy(sri.Stream);
        }
      }
      catch (IOException ex)
      {
        Console.WriteLine(ex);
        return null;
      }
    }

    /// <summary>
    /// Gets the resolved path.
    /// </summary>
    /// <param name="skin">
    /// The skin.
    /// </param>
    /// <param name="path">
    /// The path.
    /// </param>
    /// <returns>
    /// The resolved path.
    /// </returns>
    private static string GetResolvedPath(SkinDefinition skin, string path)
    {
      // A skin can remap the path. With no skin, or no mapping, the path is used as is.
      return skin?.ResolvePropertyValue(path, null) ?? path;
    }

    /// <summary>
    /// Gets the asset URI.
    /// </summary>
    /// <param name="path">
    /// The path.
    /// </param>
    /// <returns>
    /// The xamlResourceStream.
    /// </returns>
    private static Uri GetAssetUri(string path)
    {
      Uri result;
      if (path.StartsWith("pack://relative:,,,", StringComparison.InvariantCultureIgnoreCase))
      {
        result = new Uri(path.Substring("pack://relative:,,,".Length), UriKind.Relative);
      }
      else if (path.StartsWith("pack://delayed:,,,/", StringComparison.InvariantCultureIgnoreCase))
      {
        var assemblyName = path.Substring("pack://delayed:,,,/".Length);
        assemblyName = assemblyName.LeftOf(";");
        Skin.Current.LoadDelayedAssembly(assemblyName);
        result = new Uri(path.Substring("pack://delayed:,,,".Length), UriKind.Relative);
      }
      else
      {
        result = new Uri(path, UriKind.RelativeOrAbsolute);
      }

      return result;
    }

    #endregion // Private Data Members
  }
}
