using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A non-null value gives Visible, null gives Collapsed (NullToCollapsedVisibilityConverter under its XAML name).
    /// </summary>
    public class NotNullCollapsedVisibilityConverter : NullToCollapsedVisibilityConverter
    {

    }
}
