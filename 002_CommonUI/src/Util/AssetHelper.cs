namespace CommonUI.Util
{
  using System.Windows;
  using TORRILOR.Game.Assets;
  using TORRILOR.Util;

  /// <summary>
  /// attached properties helpers for asset resources.
  /// 
  /// This is used to specify a unique cache option on a resource, otherwise default cache
  /// options for the resource are used.  A default cache option is defined per AssetId.
  /// </summary>
  public static class AssetHelper
  {
    /// <summary>
    /// This property indicates that the specified media resource will be loaded
    /// with the specified cache option.
    /// </summary>
    public static readonly DependencyProperty CacheOptionProperty =
        DependencyProperty.RegisterAttached("CacheOption", typeof(CacheOptions), typeof(AssetHelper), new PropertyMetadata(CacheOptions.Always));

    /// <summary>
    /// A null object yields the registered default rather than throwing, so callers may pass an
    /// unresolved element.
    /// </summary>
    public static CacheOptions GetCacheOption(DependencyObject d)
    {
      if (d == null)
      {
        // Reads the default from metadata so this stays in step with the registration, here
        // PersistentCache.
        return (CacheOptions)CacheOptionProperty.DefaultMetadata.DefaultValue;
      }

      return (CacheOptions)d.GetValue(CacheOptionProperty);
    }

    public static void SetCacheOption(DependencyObject d, CacheOptions value)
    {
      d.SetValue(CacheOptionProperty, value);
    }

    /// <summary>
    /// This property indicates that the specified media resource will be loaded from the cache,
    /// only if the cache is younger than the time to live.
    /// </summary>
    public static readonly DependencyProperty CacheTimeToLiveProperty =
        DependencyProperty.RegisterAttached("CacheTimeToLive", typeof(CacheTimeToLive), typeof(AssetHelper), new PropertyMetadata(CacheTimeToLive.Forever));

    /// <summary>
    /// Same null rule as GetCacheOption; the fallback is the registered default, Persistent.
    /// </summary>
    public static CacheTimeToLive GetCacheTimeToLive(DependencyObject d)
    {
      if (d == null)
      {
        return (CacheTimeToLive)CacheTimeToLiveProperty.DefaultMetadata.DefaultValue;
      }

      return (CacheTimeToLive)d.GetValue(CacheTimeToLiveProperty);
    }

    public static void SetCacheTimeToLive(DependencyObject d, CacheTimeToLive value)
    {
      d.SetValue(CacheTimeToLiveProperty, value);
    }
  }
}
