/*
 * Shows an element (Visible) when the bound value equals the ConverterParameter, and collapses it
 * otherwise. Because the result is Collapsed rather than Hidden, a non-matching element also gives
 * up its layout space.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using TORRILOR.Util;

    public class EqualToCollapsedVisibilityConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType,
                                      object parameter, CultureInfo culture)
        {
            // A missing value or a missing parameter can never match.
            if (value == null || parameter == null)
                return Visibility.Collapsed;
            bool result = false;
            // When the types differ, the parameter is first turned into the value's type. A string
            // parameter is parsed as an enum member name for enum values. Anything else goes
            // through Convert.ChangeType, so an int 3 compared with the string "3" matches.
            if (value.GetType() == parameter.GetType())
            {
                result = value.Equals(parameter);
            }
            else
            {
                try
                {
                    if (value.GetType().IsEnum && (parameter is string))
                        result = value.Equals(Enum.Parse(value.GetType(), (string)parameter));
                    else
                        result = value.Equals(System.Convert.ChangeType(parameter, value.GetType()));
                }
                catch (Exception e)
                {
                    // When conversion throws, the error goes to DebugUtil.Assert and result stays
                    // false, which gives Collapsed.
                    DebugUtil.Assert(false, "type conversion error " + e.Message);
                }
            }

            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        public virtual object ConvertBack(object value, Type targetType,
                                          object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
