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
    /// Describes a game for its header details: stakes (ring games), limit and game type, e.g.
    /// "$1/$2 NL Hold'em".
    /// </summary>
    public class GameHeaderDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// The header's description.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PokerGameHeader header = value as PokerGameHeader;
            if (header == null)
            {
                return string.Empty;
            }
            RingGameHeader ring = header as RingGameHeader;
            Stake stake = ring != null ? ring.Stakes : null;
            var parts = new System.Collections.Generic.List<string>();
            if (stake != null)
            {
                parts.Add(FormatUtil.FormatStake(stake, stake.Limit, false, CurrencyFormat.UserSettings, true));
                parts.Add(FormatUtil.FormatShortLimitType(stake.Limit));
            }
            parts.Add(FormatUtil.FormatShortGameType(header.GameType));
            return string.Join(" ", parts.Where(part => !string.IsNullOrEmpty(part)));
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
