using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a tournament's rebuy cost as text; the parameter gives how many rebuys at once (1 when none).
    /// </summary>
    public class TournamentRebuyToStringConverter : IValueConverter
    {
        /// <summary>
        /// The rebuy's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TournamentRebuy rebuy = value as TournamentRebuy;
            int multiple;
            if (parameter == null || !int.TryParse(parameter.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out multiple))
            {
                multiple = 1;
            }
            return rebuy != null ? FormatUtil.FormatTournamentRebuyCost(rebuy, multiple, CurrencyFormat.UserSettings) : string.Empty;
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
