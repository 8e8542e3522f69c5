using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A tournament payout list with places gives Visible; an empty list or none gives Collapsed.
    /// </summary>
    public class TournamentPaidPlacesToCollapsedVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible when places are paid.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ICollection payouts = value as ICollection;
            return payouts != null && payouts.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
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
