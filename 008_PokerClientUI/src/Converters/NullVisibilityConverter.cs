using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Null gives Visible, a non-null value gives Hidden.
    /// </summary>
    public class NullVisibilityConverter : NullToVisibilityConverter
    {
        /// <summary>
        /// Null gives Visible, a non-null value gives Hidden.
        /// </summary>
        public NullVisibilityConverter() : base(true, Visibility.Hidden)
        {
        }
    }
}
