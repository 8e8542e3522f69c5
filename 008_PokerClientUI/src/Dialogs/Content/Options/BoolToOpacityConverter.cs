/*
 * Value converter from bool to opacity: true gives full opacity 1.0 and false gives 0.5;
 * converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
namespace PokerClient.UI.Dialogs.Content.Options
{
	public class BoolToOpacityConverter : IValueConverter 
	{
			public virtual object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				return (bool)value ? 1.0 : 0.5;
			}
			public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException();
			}
    }
}
