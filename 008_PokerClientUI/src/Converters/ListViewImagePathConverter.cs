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
    /// Gives the image of a list view cell from the skin asset ID bound (the parameter, when given,
    /// is a format the ID goes into, e.g. "Icons/{0}"); null when there is no such image.
    /// </summary>
    public class ListViewImagePathConverter : IValueConverter
    {
        /// <summary>
        /// The asset's image.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || AssetManager.FromService == null)
            {
                return null;
            }
            string assetId = string.Format(CultureInfo.InvariantCulture, parameter as string ?? "{0}", value);
            ImageAsset asset = AssetManager.FromService.GetAsset(assetId) as ImageAsset;
            return asset != null ? AssetHelpers.ImageAssetToImageSource(asset) : null;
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
