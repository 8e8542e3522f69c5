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
    /// Formats a gold card exchange amount in the currency's native form with its code, so the currency is unambiguous.
    /// </summary>
    public class GoldCardExchangeDecimalMoneyFormatConverter : DecimalMoneyFormatConverter
    {
        /// <summary>
        /// Formats natively with the currency code.
        /// </summary>
        public GoldCardExchangeDecimalMoneyFormatConverter() : base(CurrencyFormat.ForceNativeWithCode)
        {
        }
    }
}
