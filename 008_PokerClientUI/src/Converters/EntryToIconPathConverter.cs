using System;
using System.Windows.Data;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// The converter is used in the tournament overview control to pick the currency icon
    /// of a tournament entry, or an empty string when there is none.
    /// </summary>
    public sealed class EntryToIconPathConverter : IValueConverter
    {
        /// <summary>
        /// handles 2 cases pass in a tournament entry as the value or pass the EntryType as the value parameter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TournamentEntry entry = null;
            EntryType type = EntryType.Unknown;

            // Accepts either a TournamentEntry or a bare EntryType; any other value falls through
            // as Unknown.
            if (value != null) {
               entry = value as TournamentEntry;
               if (entry != null) {
                   type = entry.EntryType;
               } else if (value is EntryType) {
                   type = (EntryType)value;
               }
            }
            
            switch (type)
            {
                case EntryType.Donation:
                    // Entry types without an icon return an empty string instead of null.
                    return string.Empty;

                case EntryType.Unknown:
                    return string.Empty;

                case EntryType.TICKET:
                    return "Icons/TicketCurrencyIcon";

                case EntryType.GOLDCARDS:
                    return "Icons/GoldCardCurrencyIcon";

                case EntryType.Event:
                    return string.Empty;

                case EntryType.GoldChips:
                    return "Icons/GoldChipCurrencyIcon";

                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
