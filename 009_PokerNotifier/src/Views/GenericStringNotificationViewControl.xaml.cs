/*
 * Code-behind for a user control that adds no behaviour. Its only member, the constructor, loads
 * the control's XAML markup through InitializeComponent.
 */
namespace PokerNotifier.Views {
    #region Using Directives

    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for GenericStringNotificationViewControl.xaml.
    /// </summary>
    public partial class GenericStringNotificationViewControl : UserControl {

        #region Init

        public GenericStringNotificationViewControl() {
            InitializeComponent();
        }

        #endregion
	}
}
