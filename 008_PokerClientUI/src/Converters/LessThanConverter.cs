using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// True when the first number (the bound value, or the first bound value) is less than the second (the parameter, or the second bound value).
    /// </summary>
    public class LessThanConverter : GreaterThanConverter
    {
        /// <summary>
        /// Passes when the first number is the smaller.
        /// </summary>
        protected override bool Test(int comparison)
        {
            return comparison < 0;
        }
    }
}
