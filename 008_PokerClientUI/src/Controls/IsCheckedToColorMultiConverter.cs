/*
 * Picks a brush from a boolean flag in values[0] and a brush in values[1], with the converter
 * parameter choosing a background or foreground role. When set, background shows the bound brush
 * and foreground turns white; when clear, background becomes transparent and foreground takes the
 * bound brush. Design mode always yields white, and ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using TORRILOR.Util;

namespace PokerClient.UI.Controls {
    public class IsCheckedToColorMultiConverter : IMultiValueConverter {
        public object Convert(object[] values, 
                              Type targetType, 
                              object parameter, 
                              System.Globalization.CultureInfo culture) {

            if (DesignMode.IsDesignMode) {
                return new SolidColorBrush(Colors.White);
            }

            // values[0] must be a boxed bool or the cast throws; a true flag with a non-Brush
            // values[1] drops to the else branch.
            if ((bool) values[0] && values[1] is Brush) {
                if ((string)parameter == "background") {
                    return (Brush)values[1];
                }
                else if ((string)parameter == "foreground") {
                    return new SolidColorBrush(Colors.White);
                }
                else {
                    // Any other parameter, including null, gets the bound brush unchanged.
                    return (Brush)values[1];
                }
            }
            else {
                if ((string)parameter == "background") {
                    return new SolidColorBrush(Colors.Transparent);
                }
                else if ((string)parameter == "foreground") {
                    return values[1] as Brush;
                }

                return values[1] as Brush;
            }
        }

        public object[] ConvertBack(object value, 
                                    Type[] targetTypes, 
                                    object parameter, 
                                    System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
