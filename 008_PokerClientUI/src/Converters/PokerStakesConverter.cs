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
    /// Shows a table's stakes as "small/big (ante)", e.g. "2000/4000 (200)"; fixed limit ring games show
    /// the low and high bets. Bound to a Stake (with its own limit) or, in a multi-binding, to the Stake,
    /// the PokerLimitType and whether it is a tournament table.
    /// </summary>
    public class PokerStakesConverter : IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// The stakes' text; tournament chips show without a currency.
        /// </summary>
        protected static string FormatStakes(Stake stake, PokerLimitType limit, bool isTournament)
        {
            bool fixedLimit = limit == PokerLimitType.FixedLimit && !isTournament;
            CurrencyFormat format = isTournament ? CurrencyFormat.WithoutConversion : CurrencyFormat.UserSettings;
            System.Func<decimal, string> money = amount => FormatUtil.FormatCurrency(stake.Currency, amount, format);
            string text = money(fixedLimit ? stake.Low : stake.SmallBlind) + "/" + money(fixedLimit ? stake.High : stake.Low);
            if (stake.Ante > 0)
            {
                text += " (" + money(stake.Ante) + ")";
            }
            return text;
        }

        /// <summary>
        /// The stakes' text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Stake stake = value as Stake;
            return stake != null ? FormatStakes(stake, stake.Limit, parameter is bool && (bool)parameter) : string.Empty;
        }

        /// <summary>
        /// The stakes' text from the Stake, the limit and the tournament flag.
        /// </summary>
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Stake stake = values != null && values.Length > 0 ? values[0] as Stake : null;
            if (stake == null)
            {
                return string.Empty;
            }
            PokerLimitType limit = values.Length > 1 && values[1] is PokerLimitType ? (PokerLimitType)values[1] : stake.Limit;
            return FormatStakes(stake, limit, values.Length > 2 && values[2] is bool && (bool)values[2]);
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Not supported: the combined value cannot be split back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
