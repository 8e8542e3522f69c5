using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TORRILOR.Game.Assets;
using TORRILOR.Util;
using CommonUI.Util;

namespace CommonUI.Controls
{
	/// <summary>
	/// An Image whose Source is loaded from the skin asset named by ImagePath.
	/// </summary>
	public class SimpleImage : Image
	{
		public SimpleImage()
		{
			Loaded += OnLoaded;
		}

		public string ImagePath
		{
			get { return (string)GetValue(ImagePathProperty); }
			set { SetValue(ImagePathProperty, value); }
		}

		public bool LoadAsynchronously
		{
			get;
			set;
		}

		static public readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(string), typeof(SimpleImage),
					new FrameworkPropertyMetadata(null,
					FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
					OnImagePathChanged));

		private string _currentImagePath = null;
		private Asset _currentAsset = null;

		/// <summary>
		/// Loaded can fire more than once. LoadAsset ignores a path it has already requested.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			//only load once when the image is rendered initially 
			LoadAsset(ImagePath);
		}

		private static void OnImagePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SimpleImage imageCtrl = (SimpleImage)d;

			// A path changed before Loaded is only stored; OnLoaded loads it.
			if (imageCtrl.IsLoaded)
			{
				imageCtrl.LoadAsset(e.NewValue as string);
			}
		}

		private void LoadAsset(string imagePath)
		{
			// ignore calls to load the same image path (because it may have already been loaded
			// from the event handler. This should result in only one load per control)
            if (StringUtil.MatchText(this._currentImagePath, imagePath))
			{
				return;
			}

			// remember the image path we were looking for (it may come back null)
			this._currentImagePath = imagePath;

			// Create the default skin loader delegate and a custom callback
			SkinImageLoader.LoadAsset(imagePath,
									  this.LoadAsynchronously,
									  CommonUI.Util.AssetHelper.GetCacheOption(this),
									  CommonUI.Util.AssetHelper.GetCacheTimeToLive(this),
									  new AssetLoadEvent(this.OnAssetLoaded));
		}

		private void OnAssetLoaded(
			AssetManager source,
			Asset asset,
			string assetID,
			int progress,
			bool hasError,
			string details,
			object state)
		{
			// Ignore if the assetID doesn't match the current ImagePath
            if ((null != asset) && !StringUtil.MatchText(this.ImagePath, asset.ID))
			{
				// we didn't ask for this image, ignore the results
				return;
			}

			// save a reference to the asset we replaced (to remove our callback handler)
			this.SetCurrentAsset(asset);

			// A null asset still gets here, so load errors are logged even without an asset.
			if (hasError)
			{
                Log.Error("Image error - " + assetID + " - " + details);
			}
			else
			{
				SetImageSource();
			}
		}

		private void SetImageSource()
		{
			Brush brush;
			System.Windows.Size size;
			if (_currentAsset == null)
				return;
			SkinImageLoader.CreateBrushFromAsset(null, _currentAsset, out brush, out size);
			ImageSource imgSource = BrushToImageSource(brush, size);
			Source = imgSource;
		}

		private void SetCurrentAsset(Asset asset)
		{
			if (this._currentAsset != asset)
			{
				if (null != this._currentAsset)
				{
					this._currentAsset.OnUpdated -= this.OnAssetUpdated;
				}

				this._currentAsset = asset;

				if (null != this._currentAsset)
				{
					this._currentAsset.OnUpdated += this.OnAssetUpdated;
				}
			}
		}

		/// <summary>
		/// A replacement asset is reloaded by its own ID through the same callback. Otherwise the
		/// current asset is redrawn.
		/// </summary>
		private void OnAssetUpdated(object sender, AssetUpdatedEventArgs e)
		{
			if (null != e.ReplacementAsset)
			{
				SkinImageLoader.LoadAsset(e.ReplacementAsset.ID, this.LoadAsynchronously, CommonUI.Util.AssetHelper.GetCacheOption(this), CommonUI.Util.AssetHelper.GetCacheTimeToLive(this), new TORRILOR.Game.Assets.AssetLoadEvent(OnAssetLoaded));
			}
			else
			{
				SetImageSource();
			}
		}
		/// <summary>
		/// An ImageBrush hands back its own source. Any other brush is rasterised at the size
		/// rounded by Convert.ToInt32, which rounds halves to even. For example, 10.5 x 4.6 becomes
		/// an 10 x 5 bitmap at 96 dpi, while the rectangle is drawn at 10.5 x 4.6.
		/// </summary>
		public static ImageSource BrushToImageSource(Brush brush, System.Windows.Size size, int dpi = 96)
		{
			var imageBrush = brush as ImageBrush;
			if (imageBrush != null)
				return imageBrush.ImageSource;

			var pixels = PixelFormats.Pbgra32;
			var renderTargetBitmap = new RenderTargetBitmap(Convert.ToInt32(size.Width), Convert.ToInt32(size.Height), dpi, dpi, pixels);

			var drawingVisual = new DrawingVisual();

			using (var context = drawingVisual.RenderOpen())
			{
				context.DrawRectangle(brush, null, new Rect { Width = size.Width, Height = size.Height });
			}
			renderTargetBitmap.Render(drawingVisual);

			return renderTargetBitmap;
		}
	}
}
