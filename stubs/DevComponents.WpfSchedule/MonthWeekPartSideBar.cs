// Stand-in for the third-party schedule library's MonthWeekPartSideBar (missing from the first
// commit): the vertical bar left of a week in the month view, showing the week's date range.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Side bar of a <see cref="MonthWeekPart"/>.
    /// </summary>
    public class MonthWeekPartSideBar : ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the MonthWeekPartSideBar class: its text reads bottom to top.
        /// </summary>
        public MonthWeekPartSideBar()
        {
            LayoutTransform = new RotateTransform(-90);
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Padding = new Thickness(2, 1, 2, 1);
            FontSize = 10;
            IsTabStop = false;
        }
    }
}
