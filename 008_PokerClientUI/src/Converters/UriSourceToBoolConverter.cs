using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// True when a source address is given: a non-empty Uri or text.
    /// </summary>
    public class UriSourceToBoolConverter : IValueConverter
    {
        /// <summary>
        /// True for a non-empty address.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Uri uri = value as Uri;
            return uri != null ? !string.IsNullOrEmpty(uri.OriginalString) : !string.IsNullOrEmpty(value as string);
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
