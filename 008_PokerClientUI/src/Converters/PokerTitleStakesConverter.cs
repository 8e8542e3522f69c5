using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Builds a table window title from a multi-binding of the title, the current Stake, the
    /// PokerLimitType and whether it is a tournament: "title - 2000/4000 (200)", or the title alone
    /// while there are no stakes.
    /// </summary>
    public class PokerTitleStakesConverter : PokerStakesConverter
    {
        /// <summary>
        /// The title with the stakes.
        /// </summary>
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string title = values != null && values.Length > 0 ? values[0] as string ?? string.Empty : string.Empty;
            string stakes = values != null && values.Length > 1 ? (string)base.Convert(values.Skip(1).ToArray(), targetType, parameter, culture) : string.Empty;
            return stakes.Length == 0 ? title : title.Length == 0 ? stakes : title + " - " + stakes;
        }
    }
}
