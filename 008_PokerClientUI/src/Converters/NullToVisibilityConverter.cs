using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Maps a value by whether it is null: by default a non-null value gives Visible and null gives
    /// Hidden. The derived converters choose Collapsed or show the element for null instead.
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter
    {
        private readonly bool m_VisibleWhenNull;
        private readonly Visibility m_FalseVisibility;

        /// <summary>
        /// Visible for a non-null value, Hidden for null.
        /// </summary>
        public NullToVisibilityConverter() : this(false, Visibility.Hidden)
        {
        }

        /// <summary>
        /// Creates the converter with which side is visible and what the other side gives.
        /// </summary>
        protected NullToVisibilityConverter(bool visibleWhenNull, Visibility falseVisibility)
        {
            m_VisibleWhenNull = visibleWhenNull;
            m_FalseVisibility = falseVisibility;
        }

        /// <summary>
        /// The visibility for the value's null state.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value == null) == m_VisibleWhenNull ? Visibility.Visible : m_FalseVisibility;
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
