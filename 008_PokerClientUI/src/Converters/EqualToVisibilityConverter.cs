/*
 * Shows an element (Visible) when the bound value equals the ConverterParameter, and otherwise
 * hides it with Hidden, so the element keeps its layout space. The NotEqual converters derive from
 * this class.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using TORRILOR.Util;

    public class EqualToVisibilityConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType,
                                      object parameter, CultureInfo culture)
        {
            // A null value or null parameter never matches and yields Hidden.
            if (value == null||parameter==null)
                return Visibility.Hidden;
            bool result = false;
            if (value.GetType() == parameter.GetType())
            {
                result=value.Equals(parameter);
            }
            else
            {
                try
                {
                    // The parameter is converted to the value's type before comparing. Strings
                    // become enum members for enum values, and other types go through
                    // Convert.ChangeType, so "3" matches an int 3.
                    if (value.GetType().IsEnum && (parameter is string))
                        result = value.Equals(Enum.Parse(value.GetType(), (string) parameter));
                    else
                        result = value.Equals(System.Convert.ChangeType(parameter, value.GetType()));
                }
                catch (Exception e)
                {
                    // When conversion fails, result stays false, so the outcome is Hidden.
                    DebugUtil.Assert(false, "type conversion error " + e.Message);
                }
            }

            return result? Visibility.Visible : Visibility.Hidden;
        }

        public virtual object ConvertBack(object value, Type targetType,
                                          object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
