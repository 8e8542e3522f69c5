using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using TORRILOR.Game.Assets;
using CommonUI.Util;

namespace CommonUI.Controls
{
    /// <summary>
    /// Holds the brush of a skin asset and tells its bindings when the asset (or the skin) changes it.
    /// </summary>
    public class SkinBrushWrapper : INotifyPropertyChanged
    {
        private readonly WeakReference m_Target;
        private string m_AssetId;
        private Asset m_Asset;
        private Brush m_Brush;
        private Size m_SourceSize = new Size(0, 0);

        /// <summary>A wrapper with no target element.</summary>
        public SkinBrushWrapper()
            : this(null)
        {
        }

        /// <summary>A wrapper whose cache settings come from the target element (may be null).</summary>
        public SkinBrushWrapper(DependencyObject target)
        {
            m_Target = new WeakReference(target);
        }

        /// <summary>Raised when Brush or SourceSize changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The asset ID; setting it loads the asset's brush.</summary>
        public string AssetId
        {
            get { return m_AssetId; }
            set
            {
                m_AssetId = value;
                DependencyObject target = m_Target.Target as DependencyObject;
                SkinImageLoader.LoadAsset(value, false, AssetHelper.GetCacheOption(target), AssetHelper.GetCacheTimeToLive(target), OnAssetLoaded);
            }
        }

        /// <summary>The asset's brush, or null while none is loaded.</summary>
        public Brush Brush
        {
            get { return m_Brush; }
        }

        /// <summary>The size of the asset's content.</summary>
        public Size SourceSize
        {
            get { return m_SourceSize; }
        }

        private void OnAssetLoaded(AssetManager source, Asset asset, string assetId, int progress, bool hasError, string details, object state)
        {
            if (assetId != m_AssetId)
            {
                return;
            }
            if (m_Asset != null)
            {
                m_Asset.OnUpdated -= OnAssetUpdated;
            }
            m_Asset = hasError ? null : asset;
            if (m_Asset != null)
            {
                m_Asset.OnUpdated += OnAssetUpdated;
            }
            Update();
        }

        private void OnAssetUpdated(object sender, AssetUpdatedEventArgs e)
        {
            if (e.ReplacementAsset != null)
            {
                AssetId = e.ReplacementAsset.ID;
                return;
            }
            SkinImageLoader.GlobalImageCache.Remove(m_Asset.ID);
            Update();
        }

        private void Update()
        {
            Brush brush;
            Size size;
            if (!SkinImageLoader.CreateBrushFromAsset(null, m_Asset, out brush, out size))
            {
                brush = null;
                size = new Size(0, 0);
            }
            m_Brush = brush;
            m_SourceSize = size.IsEmpty ? new Size(0, 0) : size;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("Brush"));
                handler(this, new PropertyChangedEventArgs("SourceSize"));
            }
        }
    }
}
