using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Rounds a decimal down to one decimal (1.99 gives 1.9).
    /// </summary>
    public class RoundDecimalOneConverter : RoundDecimalZeroConverter
    {
        /// <summary>
        /// Rounds down to one decimal (1.99 gives 1.9).
        /// </summary>
        public RoundDecimalOneConverter() : base(1)
        {
        }
    }
}
