/*
 * Binding converter that reports whether the bound value equals the converter parameter,
 * optionally negated, and converts back by turning the parameter into the target type.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    public class EqualCheckConverter : IValueConverter
    {
        private readonly bool m_Negate;

        public EqualCheckConverter()
        {
        }

        public EqualCheckConverter(bool negate)
        {
            m_Negate = negate;
        }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null on either side returns false before the negate flag is applied, so even a
            // negated converter gives false here.
            if (value == null || parameter == null)
            {
                return false;
            }
            var retval = false;
            // When the types differ, the parameter is first coerced to the value's type, so a
            // string parameter "3" matches an int value 3.
            if (value.GetType() == parameter.GetType())
            {
                retval = value.Equals(parameter);
            }
            else
            {
                try
                {
                    retval = value.Equals(System.Convert.ChangeType(parameter, value.GetType()));
                } catch (Exception e)
                {
                    // A failed conversion leaves retval false, which the negate flag then turns
                    // into true.
                    DebugUtil.Assert( false, "type conversion error " + e.Message );
                }
            }
            return m_Negate ? !retval : retval;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return System.Convert.ChangeType(parameter, targetType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
