using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Null gives Visible, a non-null value gives Collapsed.
    /// </summary>
    public class NullCollapsedVisibilityConverter : NullToVisibilityConverter
    {
        /// <summary>
        /// Null gives Visible, a non-null value gives Collapsed.
        /// </summary>
        public NullCollapsedVisibilityConverter() : base(true, Visibility.Collapsed)
        {
        }
    }
}
