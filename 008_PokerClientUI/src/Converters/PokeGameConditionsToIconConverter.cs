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
    /// Gives the asset ID of a game's condition icon: turbo or fold-or-all-in tables; none for others.
    /// </summary>
    public class PokeGameConditionsToIconConverter : IValueConverter
    {
        /// <summary>
        /// The icon's asset ID.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PokerGameHeader header = value as PokerGameHeader;
            RingGameHeader ring = header as RingGameHeader;
            if (ring != null && ring.IsFoldOrAllIn)
            {
                return "Icons/FoldOrAllInIcon";
            }
            return header != null && header.IsTurbo ? "Icons/TurboIcon" : string.Empty;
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
