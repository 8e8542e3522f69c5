using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>  
    /// The converter is used in the ExpandableSeat ctrl whereby a boolean SeatStateCode 
    /// value is mapped to a Visibility as expected as SeatDetailsPnl.Visibility property   
    /// </summary>  
    public class CanExpandConverter : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, CultureInfo culture)
        {
            // Throws if the value is not a boolean; false maps to Hidden, not Collapsed, so the
            // panel keeps its layout space.
            return (Boolean)o ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
