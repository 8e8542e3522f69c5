using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Checks the bound value's type against the parameter (a Type, or a type's name or full name; base
    /// types and interfaces count): Visible/Collapsed, or a bool when created with toBool.
    /// </summary>
    public class TypeCheckConverter : IValueConverter
    {
        private readonly bool m_ToBool;

        /// <summary>
        /// Gives Visible or Collapsed.
        /// </summary>
        public TypeCheckConverter() : this(false)
        {
        }

        /// <summary>
        /// Gives a bool when toBool is set, otherwise Visible or Collapsed.
        /// </summary>
        public TypeCheckConverter(bool toBool)
        {
            m_ToBool = toBool;
        }

        /// <summary>
        /// Whether the value is of the parameter's type.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool match = false;
            Type wanted = parameter as Type;
            string name = parameter as string;
            for (Type type = value != null ? value.GetType() : null; type != null && !match; type = type.BaseType)
            {
                match = wanted != null ? wanted.IsAssignableFrom(type) : type.Name == name || type.FullName == name;
            }
            if (!match && value != null && name != null)
            {
                foreach (Type iface in value.GetType().GetInterfaces())
                {
                    match |= iface.Name == name || iface.FullName == name;
                }
            }
            if (m_ToBool)
            {
                return match;
            }
            return match ? Visibility.Visible : Visibility.Collapsed;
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
