using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a number as text, with an empty string in place of zero.
    /// </summary>
    public class ZeroToEmptyStringConverter : ZeroToDashConverter
    {
        /// <summary>
        /// Zero shows as an empty string.
        /// </summary>
        protected override string ZeroText
        {
            get { return string.Empty; }
        }
    }
}
