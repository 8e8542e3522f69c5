using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// True when the bound enum value is one of the members the parameter names (an enum value,
    /// or text naming members separated by ',' or '|'); negated on request. Back, true gives the
    /// parameter's member.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        private readonly bool m_Negate;

        /// <summary>
        /// True for a match.
        /// </summary>
        public EnumToBooleanConverter() : this(false)
        {
        }

        /// <summary>
        /// True for a match, or for a mismatch when negate is set.
        /// </summary>
        public EnumToBooleanConverter(bool negate)
        {
            m_Negate = negate;
        }

        /// <summary>
        /// Whether value is an enum member that the parameter names.
        /// </summary>
        public static bool Matches(object value, object parameter)
        {
            if (!(value is Enum) || parameter == null)
            {
                return false;
            }
            if (parameter is Enum)
            {
                return value.Equals(parameter);
            }
            string name = value.ToString();
            foreach (string part in parameter.ToString().Split(',', '|'))
            {
                if (string.Equals(part.Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the value matches the parameter (false when negated).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Matches(value, parameter) != m_Negate;
        }
        /// <summary>
        /// The parameter's member when the target is checked; nothing otherwise.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = value is bool && (bool)value;
            if (flag == m_Negate || parameter == null)
            {
                return Binding.DoNothing;
            }
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return parameter is Enum ? parameter : Enum.Parse(type, parameter.ToString().Split(',', '|')[0].Trim(), true);
        }
    }
}
