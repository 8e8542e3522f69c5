using System;
using System.Windows.Data;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;

namespace PokerClient.UI.Converters
{
    /// <summary>  
    /// The converter is used in the tournament overview control where amongs all tournament information   
    /// the tournament entry amount will have to be ajusted within its currency.   
    /// If tournament entry is for gold cards, and if the EntryGoldCards string contains an 'a' 
    /// character, "(a=any)" is appended to the entry string.   
    /// </summary>  
    public class EntryToStringWithGoldDescriptiontConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value is sourse and im converting to string   
            var tournamentEntry = (TournamentEntry)value;

            // do not proceed if we have a null reference, so return null in direction   
            if (null == tournamentEntry)
            {
                return null;
            }

            // if we have an instance to be converted to string - do it! Culture we use is not   
            // ultimately defined by TORRILOR, it is defeined by every individual calling the framework,   
            // here we make no difference   
            String strCurrency = System.Convert.ToString(tournamentEntry, culture);

            // now, if tournament entry fee is payed with gold cards, append the card description hint   
            if (tournamentEntry.EntryType == EntryType.GOLDCARDS)
            {
                // the card description string may be null   
                if (tournamentEntry.EntryGoldCards != null && tournamentEntry.EntryGoldCards.Contains("a"))
                {
                    // The hint is appended with no separating space.
                    strCurrency = strCurrency + "(a=any)";
                }
            }

            return strCurrency;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Edits are ignored, so the source is never written.
            return Binding.DoNothing;
        }

        #endregion
    }
}
