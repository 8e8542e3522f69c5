using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CommonUI.AssetExtensions;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives the image brush of the skin image asset whose ID is bound; null when there is no such image.
    /// </summary>
    public class AssetIDToBrushConverter : IValueConverter
    {
        /// <summary>
        /// The asset's brush.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string assetId = value as string;
            var manager = AssetManager.FromService;
            if (string.IsNullOrEmpty(assetId) || manager == null)
            {
                return null;
            }
            ImageAsset asset = manager.GetAsset(assetId) as ImageAsset;
            return asset != null ? AssetHelpers.ImageAssetToImageBrush(asset) : null;
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
