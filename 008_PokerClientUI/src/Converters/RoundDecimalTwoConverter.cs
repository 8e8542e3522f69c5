using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Rounds a decimal down to two decimals (1.999 gives 1.99).
    /// </summary>
    public class RoundDecimalTwoConverter : RoundDecimalZeroConverter
    {
        /// <summary>
        /// Rounds down to two decimals (1.999 gives 1.99).
        /// </summary>
        public RoundDecimalTwoConverter() : base(2)
        {
        }
    }
}
