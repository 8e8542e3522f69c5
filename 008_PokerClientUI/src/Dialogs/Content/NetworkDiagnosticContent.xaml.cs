/*
 * Runs a set of network checks and shows their results. The constructor builds the test list: a
 * skin website test when one applies, a general web test, and one test per lobby host and port.
 * The first Loaded event starts every test. TestItems is a dependency property, so the XAML can
 * bind to the list.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TORRILOR;
using CommonUI.Controls;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for NetworkDiagnosticContent.xaml
    /// </summary>
    public partial class NetworkDiagnosticContent : DialogContentBase
    {
        public static readonly DependencyProperty TestItemsProperty
            = DependencyProperty.Register("TestItems", typeof(ObservableCollection<NetworkTestItem>), typeof(NetworkDiagnosticContent));

        public NetworkDiagnosticContent()
        {
            this.TestItems = new ObservableCollection<NetworkTestItem>();

            // The website test is added only when the current skin defines a website address.
            if(!string.IsNullOrEmpty(TORRILOR.Skinning.Skin.Current.Website))
            {
                this.TestItems.Add(new WebNetworkTestItem());
            }           
            this.TestItems.Add(new GeneralWebNetworkTestItem("http://www.google.com"));

            // Add the lobby connection test items
            foreach(var hostAndPort in TORRILORApplication.Current.LobbyHostList)
            {
                this.TestItems.Add(new LobbyServerNetworkTestItem(hostAndPort));
            }

            // Subscribed before InitializeComponent; the handler removes itself so the tests start
            // only on the first load, even if the control is loaded again.
            this.Loaded += NetworkDiagnosticContent_Loaded;
            
            this.InitializeComponent();
        }

        void NetworkDiagnosticContent_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= NetworkDiagnosticContent_Loaded;
            this.RunAllTests();
            
        }

        public ObservableCollection<NetworkTestItem> TestItems
        {
            get { return (ObservableCollection<NetworkTestItem>)GetValue(TestItemsProperty); }
            set { SetValue(TestItemsProperty, value); }
        }

        public void RunAllTests()
        {
            // Calls Run on each item in list order; an exception from one item stops the remaining
            // ones.
            foreach(var item in this.TestItems)
            {
                item.Run();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close(TORRILOR.View.PDialogResult.OK);
        }

    }
}
