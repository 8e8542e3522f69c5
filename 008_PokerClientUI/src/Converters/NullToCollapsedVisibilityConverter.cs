using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A non-null value gives Visible, null gives Collapsed.
    /// </summary>
    public class NullToCollapsedVisibilityConverter : NullToVisibilityConverter
    {
        /// <summary>
        /// A non-null value gives Visible, null gives Collapsed.
        /// </summary>
        public NullToCollapsedVisibilityConverter() : base(false, Visibility.Collapsed)
        {
        }
    }
}
