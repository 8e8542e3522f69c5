using System.Windows;
using System.Windows.Controls;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Shows a stack of chips worth <see cref="Amount"/> (a seat's bet or a pot); hidden while the
    /// amount is zero.
    /// </summary>
    public class ChipStackCtrl : Control
    {
        /// <summary>
        /// The amount the stack is worth.
        /// </summary>
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register(
            "Amount", typeof(decimal), typeof(ChipStackCtrl), new FrameworkPropertyMetadata(0M));

        /// <summary>
        /// Which side of the stack the amount is shown on.
        /// </summary>
        public static readonly DependencyProperty AlignmentProperty = DependencyProperty.Register(
            "Alignment", typeof(ChipStackAlignment), typeof(ChipStackCtrl), new FrameworkPropertyMetadata(ChipStackAlignment.Center));

        static ChipStackCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChipStackCtrl), new FrameworkPropertyMetadata(typeof(ChipStackCtrl)));
        }

        /// <summary>
        /// Gets or sets the amount the stack is worth.
        /// </summary>
        public decimal Amount
        {
            get { return (decimal)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        /// <summary>
        /// Gets or sets which side of the stack the amount is shown on.
        /// </summary>
        public ChipStackAlignment Alignment
        {
            get { return (ChipStackAlignment)GetValue(AlignmentProperty); }
            set { SetValue(AlignmentProperty, value); }
        }
    }
}
