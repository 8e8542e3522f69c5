using System;
using System.Collections.Generic;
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
    /// Sums the cash prizes of a tournament's payout list: the prize pool as a decimal.
    /// </summary>
    public class TournamentPayoutsToPrizePoolConverter : IValueConverter
    {
        /// <summary>
        /// The prize pool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IEnumerable<TournamentPayout> payouts = value as IEnumerable<TournamentPayout>;
            if (payouts == null)
            {
                return 0m;
            }
            return payouts.SelectMany(payout => payout.Prizes).Where(prize => prize.WinType == WinType.CASH).Sum(prize => prize.Amount.Amount);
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
