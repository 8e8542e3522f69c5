using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Service;
using TORRILOR.Util;
using CommonUI.AssetExtensions;

namespace CommonUI.Controls
{
    /// <summary>
    /// Loads skin assets through the AssetManager and turns them into brushes.
    /// </summary>
    public static class SkinImageLoader
    {
        private static readonly SkinImageCache s_Cache = new SkinImageCache();

        /// <summary>
        /// The brushes made from bitmap assets, by asset ID.
        /// </summary>
        public static SkinImageCache GlobalImageCache
        {
            get { return s_Cache; }
        }

        /// <summary>
        /// The same cache as <see cref="GlobalImageCache"/>.
        /// </summary>
        public static SkinImageCache Cache
        {
            get { return s_Cache; }
        }

        /// <summary>
        /// Loads an asset and calls back on the calling thread's dispatcher (asynchronously) or at
        /// once (synchronously). An empty path calls back with no asset and no error.
        /// </summary>
        public static void LoadAsset(string assetId, bool asynchronous, CacheOptions cacheOption, CacheTimeToLive cacheTTL, AssetLoadEvent onLoaded)
        {
            AssetManager manager = ServiceLocator.Get<AssetManager>();
            if (string.IsNullOrEmpty(assetId) || manager == null)
            {
                onLoaded(manager, null, assetId, 100, false, string.Empty, null);
                return;
            }

            if (asynchronous)
            {
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                manager.BeginGetAsset(assetId, delegate(AssetManager source, Asset asset, string id, int progress, bool hasError, string details, object state)
                {
                    dispatcher.BeginInvoke(onLoaded, source, asset, id, progress, hasError, details, state);
                }, null, cacheOption, cacheTTL);
                return;
            }

            Asset loaded = null;
            string error = null;
            try
            {
                loaded = manager.GetAsset(assetId, cacheOption, cacheTTL);
                if (loaded == null)
                {
                    error = "Asset not found";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            onLoaded(manager, loaded, assetId, 100, error != null, error ?? string.Empty, null);
        }

        /// <summary>
        /// Makes the brush of an asset and the size of its source (bitmap, packed image or XAML
        /// drawing/visual/brush). Bitmap brushes are kept in the cache unless the image asks not to.
        /// Returns false when the asset gives no brush.
        /// </summary>
        public static bool CreateBrushFromAsset(SkinImage image, Asset asset, out Brush brush, out Size size)
        {
            brush = null;
            size = Size.Empty;
            if (asset == null)
            {
                return false;
            }

            bool cache = image == null || CommonUI.Util.AssetHelper.GetCacheOption(image) != CacheOptions.Never;
            ImageBrush cached = s_Cache.Get(asset.ID);
            if (cached != null)
            {
                brush = cached;
            }
            else if (asset is PackedImageAsset)
            {
                brush = CreatePackedBrush((PackedImageAsset)asset);
            }
            else if (asset.LoaderContext is WPFImageLoaderContext)
            {
                brush = ((WPFImageLoaderContext)asset.LoaderContext).Brush;
            }
            else if (asset.LoaderContext is WPFXamlLoaderContext)
            {
                brush = BrushFromObject(((WPFXamlLoaderContext)asset.LoaderContext).GetInstance<object>());
            }
            else if (asset.Source != null)
            {
                brush = DecodeBitmap(asset.Source);
            }

            if (brush == null)
            {
                return false;
            }
            if (cache && cached == null && brush is ImageBrush)
            {
                s_Cache.Set(asset.ID, (ImageBrush)brush);
            }
            size = MeasureBrush(brush, asset as VisualAsset);
            return true;
        }

        private static Brush CreatePackedBrush(PackedImageAsset packed)
        {
            Brush brush = packed.Brush as Brush;
            if (brush != null)
            {
                return brush;
            }
            Brush sheet;
            Size sheetSize;
            if (!CreateBrushFromAsset(null, packed.Owner.GetAsset(packed.PackTarget), out sheet, out sheetSize) || !(sheet is ImageBrush))
            {
                return null;
            }
            ImageBrush part = new ImageBrush(((ImageBrush)sheet).ImageSource);
            part.ViewboxUnits = BrushMappingMode.Absolute;
            part.Viewbox = new Rect(packed.X, packed.Y, packed.Width, packed.Height);
            part.Freeze();
            packed.Brush = part;
            return part;
        }

        private static Brush BrushFromObject(object instance)
        {
            if (instance is Brush)
            {
                return (Brush)instance;
            }
            if (instance is Drawing)
            {
                return new DrawingBrush((Drawing)instance);
            }
            if (instance is ImageSource)
            {
                return new ImageBrush((ImageSource)instance);
            }
            if (instance is Visual)
            {
                return new VisualBrush((Visual)instance);
            }
            return null;
        }

        private static ImageBrush DecodeBitmap(Stream source)
        {
            source.Position = 0;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = source;
            bitmap.EndInit();
            bitmap.Freeze();
            ImageBrush brush = new ImageBrush(bitmap);
            brush.Freeze();
            return brush;
        }

        private static Size MeasureBrush(Brush brush, VisualAsset visual)
        {
            ImageBrush imageBrush = brush as ImageBrush;
            if (imageBrush != null && imageBrush.ViewboxUnits == BrushMappingMode.Absolute && !imageBrush.Viewbox.IsEmpty)
            {
                return imageBrush.Viewbox.Size;
            }
            if (imageBrush != null && imageBrush.ImageSource != null)
            {
                return new Size(imageBrush.ImageSource.Width, imageBrush.ImageSource.Height);
            }
            if (brush is DrawingBrush && ((DrawingBrush)brush).Drawing != null)
            {
                return ((DrawingBrush)brush).Drawing.Bounds.Size;
            }
            FrameworkElement element = brush is VisualBrush ? ((VisualBrush)brush).Visual as FrameworkElement : null;
            if (element != null)
            {
                return new Size(element.Width, element.Height);
            }
            return visual != null ? new Size(visual.Width, visual.Height) : Size.Empty;
        }
    }
}
