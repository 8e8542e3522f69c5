/*
 * Maps an InfoWindowLayout value to the key string of a background resource, picking the footer
 * variant only for FooterAcceptDecline. Conversion runs one way only.
 */
namespace PokerClient.UI.Windows
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Data;
    using TORRILOR.Rewards;

    public class InfoBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any input that is not an InfoWindowLayout, including null, falls through to this
            // default key.
            string background = "DialogTemplate/InfoWindowBackground";
            if (value is InfoWindowLayout)
            {
                InfoWindowLayout layout = (InfoWindowLayout)value;
                if (layout == InfoWindowLayout.FooterAcceptDecline)
                {
                    background = "DialogTemplate/InfoWithFooterWindowBackground";
                }
            }
            return background;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back throws, so this converter only suits bindings that never push values
            // back to the source.
            throw new NotSupportedException();
        }
    }
}
