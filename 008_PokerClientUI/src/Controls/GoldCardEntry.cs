using System.Windows.Controls;
using System.Windows.Data;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Shows the gold cards a tournament asks for its entry ("2xAsD1 + KhD2"). It reads the
    /// TournamentDetails of the buy-in content it sits in; hidden when the entry asks for none.
    /// </summary>
    public class GoldCardEntry : TextBlock
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoldCardEntry"/> class.
        /// </summary>
        public GoldCardEntry()
        {
            SetBinding(TextProperty, new Binding("TournamentDetails.GoldCardCollection")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(UserControl), 1),
            });
        }
    }
}
