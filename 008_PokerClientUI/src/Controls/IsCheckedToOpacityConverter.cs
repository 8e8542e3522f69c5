/*
 * Turns a boolean into opacity: true gives 1 and false gives 0.5, so unchecked elements render
 * half transparent, while the designer always sees 1. ConvertBack throws NotSupportedException, so
 * only one-way binding works.
 */
using System;
using System.Windows.Data;

using TORRILOR.Util;

namespace PokerClient.UI.Controls {
    public class IsCheckedToOpacityConverter : IValueConverter {
        public object Convert(object value, 
                              Type targetType, 
                              object parameter, 
                              System.Globalization.CultureInfo culture) {

            if (DesignMode.IsDesignMode) {
                return 1;
            }

            // The value must be a boxed bool or this cast throws.
            if ((bool) value) {
                return 1;
            }
            else {
                return 0.5;
            }
        }

        public object ConvertBack(object value, 
                                  Type targetTypes, 
                                  object parameter, 
                                  System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
