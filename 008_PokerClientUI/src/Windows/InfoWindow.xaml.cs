/*
 * Hosts an information panel whose title, rewards-navigation flag and data context all come from a
 * view model given at construction. The view model's dynamic items are bound before its values are
 * read and before it becomes the DataContext. In design mode none of this runs, and the properties
 * keep their registered defaults. Double-clicking a list item whose content is a GameHeader hands
 * that header to the OpenZone command.
 */
using TORRILOR;
using TORRILOR.Model;
using TORRILOR.Rewards;
using CommonUI.Controls;
using CommonUI.Util;
using CommonUI.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PokerClient.UI.Windows
{
    using TORRILOR.Skinning;
    using TORRILOR.Web;

    public partial class InfoWindow : UserControl
    {
        #region Constants  
        /// <summary>
        /// Defaults to an empty string, which is what design mode shows because the constructor
        /// skips the assignment there.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty =         
            DependencyProperty.Register("WindowTitle",
                                        typeof(string),
                                        typeof(InfoWindow),
                                        new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ShowRewardsNavigationProperty =
            DependencyProperty.Register("ShowRewardsNavigation",
                                        typeof(bool),
                                        typeof(InfoWindow),
                                        new FrameworkPropertyMetadata(false));

        #region Properties
        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        public bool ShowRewardsNavigation
        {
            get { return (bool)GetValue(ShowRewardsNavigationProperty); }
            set { SetValue(ShowRewardsNavigationProperty, value); }
        }
        #endregion Properties

        #endregion Constants

        public InfoWindow(InfoWindowViewModel viewModel)
        {
            InitializeComponent();
           
            if (!TORRILOR.Util.DesignMode.IsDesignMode)
            {
                viewModel.BindDynamicItems();
                // Both values are copied once; later changes on the view model do not reach these
                // two properties, only bindings that go through the DataContext follow it.
                ShowRewardsNavigation = viewModel.ShowRewardsNavigation;
                WindowTitle = viewModel.WindowTitle;
                DataContext = viewModel;
            }
        }

        private void DataGridViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Senders that are not ListViewItems, and items whose content is not a GameHeader, are
            // ignored without any feedback.
            ListViewItem item = sender as ListViewItem;
            if (item == null)
            {
                return;
            }
            GameHeader header = item.Content as GameHeader;
            if (header == null)
            {
                return;
            }
            // The header is the command parameter, and null is passed as the command target.
            PokerApplicationCommands.OpenZone.Execute(header, null);
        }
    }
}
