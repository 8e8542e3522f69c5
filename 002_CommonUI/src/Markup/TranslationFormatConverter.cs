/*
 * Treats the first bound value as a composite format string and the remaining bound values as its
 * arguments. It returns an empty string in design mode, when there are no values, or when the
 * format is empty. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using TORRILOR.Util;
namespace CommonUI.Markup
{
	public class TranslationFormatConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members

		public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			if ( DesignMode.IsDesignMode )
				return string.Empty;

			if ( values != null && values.Length >= 1 )
			{
				string baseString = values[0].ToString();
				if ( string.IsNullOrEmpty( baseString ) )
					return string.Empty;

				// For example, values {"{0} of {1}", 3, 5} copy 3 and 5 into the argument array
				// and format to "3 of 5".
				object[] stringFormatArgs = new object[ values.Length - 1 ];
				if ( stringFormatArgs.Length > 0 )
					Array.Copy( values, 1, stringFormatArgs, 0, values.Length - 1 );

				return string.Format( baseString, stringFormatArgs );
			}

			return string.Empty;
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
