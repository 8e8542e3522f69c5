namespace CommonUI.AssetExtensions
{
  using System;
  using System.IO;
  using System.Windows;

  using TORRILOR.Game.Assets;
  using TORRILOR.Util;
  using System.Windows.Baml2006;
  using System.Xaml;
  using System.Reflection;

  /// <summary>
  /// Xaml loader context.
  /// </summary>
  public class WPFXamlLoaderContext : AssetLoaderContext
  {
    /// <summary>
    /// The instance which we loaded.
    /// If the instance is null, but the source is valid, then 
    /// we have to attempt to create the elements.
    /// </summary>
    private object m_LoadedInstance;

    /// <summary>
    /// The load baml.
    /// </summary>
    private static MethodInfo m_LoadBamlMethod;

    static WPFXamlLoaderContext()
    {
      // This runs once per type. If the lookup fails, the field stays null and BAML assets yield
      // no instance. The method is only tested for null; parsing goes through Baml2006Reader.
      try
      {
        // Get the hidden XamlReader.LoadBaml( stream, rootInstance, xamlTypeSchemaContext, skipJournaledProperties ) method via reflection
        m_LoadBamlMethod = typeof(System.Windows.Markup.XamlReader).GetMethod("LoadBaml", BindingFlags.Static | BindingFlags.NonPublic);
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
        ExceptionUtil.Swallow(ex);
      }
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="WPFXamlLoaderContext"/> class.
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
    public WPFXamlLoaderContext(WPFXamlLoader loader, AssetRecord rec, Stream source)
        : base(loader, rec, source)
    {
    }

    /// <summary>
    /// Gets an instance from the loaded resource.
    /// </summary>
    /// <typeparam name="T">The loaded type.</typeparam>
    /// <returns>The loaded instance.</returns>
    public T GetInstance<T>()
    {
      // A cached instance is returned as is. The cast throws if T does not match the loaded root.
      if (this.m_LoadedInstance != null)
      {
        return (T)this.m_LoadedInstance;
      }

      object result = null;
      try
      {
        DebugUtil.Assert(this.Asset.LoaderContext as WPFXamlLoaderContext == this, "unexpected different instances");
        if (Asset.Record.AssetType == AssetType.XAML)
        {
          // Parsing a copy leaves Source unread, so the same stream can be parsed again after the
          // cache is cleared.
          result = System.Windows.Markup.XamlReader.Load(Source.Copy()); // always a copy because we may want to re-use the stream
          this.SetInstance(result);
          this.Asset.SetLastLoadResult(AssetRecordLoadResultCode.OK, string.Empty);
        }
        else if (Asset.Record.AssetType == AssetType.BAML)
        {
          if (m_LoadBamlMethod != null)
          {
            // BAML is read from Source itself, so it must be rewound before every parse.
            this.Source.EnsureAtStart();
            var reader = new Baml2006Reader(Source);
            var writer = new XamlObjectWriter(reader.SchemaContext);
            while (reader.Read())
            {
              writer.WriteNode(reader);
            }
            result = writer.Result;
            this.SetInstance(writer.Result);
            this.Asset.SetLastLoadResult(AssetRecordLoadResultCode.OK, string.Empty);
          }
          else
          {
            DebugUtil.Assert(false, "failed to find loadBaml method via reflection!");
          }
        }
      }
      catch (Exception ex)
      {
        Log.Error(ex, Asset.ID + " : " + ex.Message);
        this.Asset.SetLastLoadResult(AssetRecordLoadResultCode.ResourceLoadException, ex.Message);
        // The failure is logged and recorded on the asset, then rethrown.
        throw;
      }

      // For any other asset type, result stays null and nothing is cached, so every call tries
      // again.
      DebugUtil.Assert(this.Source.CanRead, "source should be valid");
      return (T)result;
    }

    public override bool UpdateSource(Stream source)
    {
      // The cached instance belongs to the old source, so it is dropped before the source changes.
      this.SetInstance(null);
      var result = base.UpdateSource(source);

      DebugUtil.Assert(this.Source.CanRead, "source should be valid");
      return result;
    }

    /// <summary>
    /// Sets Instance.
    /// </summary>
    /// <param name="instance">
    /// The instance.
    /// </param>
    public void SetInstance(object instance)
    {
      this.m_LoadedInstance = instance;
    }
  }
}
