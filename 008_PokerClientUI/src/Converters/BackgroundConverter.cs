using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace PokerClient.UI.Converters {
    /// <summary>
    /// Given an item of in a ListView, determine what its background should be
    /// </summary>
    public sealed class BackgroundConverter : IValueConverter {
        /// <summary>
        /// Fallback brush for odd rows when the list supplies no themed alternate brush.
        /// </summary>
        private readonly Brush AltBrush = new SolidColorBrush(Color.FromArgb(0xff, 0xf2, 0xee, 0xe1));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The value is expected to be the item container itself; anything not hosted in a
            // ListView gets a transparent background.
            var listViewItem = ItemsControl.ItemsControlFromItemContainer((DependencyObject)value) as ListView;
            if (listViewItem == null) {
                return Brushes.Transparent;
            }

            if (listViewItem.SelectedItems.Contains(value)) {
                // Selected rows hand back the value unchanged instead of a brush.
                return value;
            }

            // Row parity comes from the container index, so rows 1, 3, 5 and so on take the
            // alternate brush and even rows stay transparent.
            if (listViewItem.ItemContainerGenerator.IndexFromContainer((DependencyObject)value) % 2 != 0) {
                // use alternating background for odd rows, doing in this way to allow styling from theme manager
                var alt = listViewItem.Resources.FindName("ListView_AlternateItemBrush");

                if (alt != null) {
                    return alt;
                }
                else {
                    return AltBrush;
                }
            }

            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
