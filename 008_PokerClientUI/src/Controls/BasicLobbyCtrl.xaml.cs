/*
 * Shows a translated welcome line and links pointer hover to table selection: entering a table's
 * element selects that table in the BasicLobbyView, and leaving it deselects the table.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TORRILOR.Localization;
using PokerClient.UI.LobbyViews;
using TORRILOR.Skinning;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Interaction logic for BasicLobbyCtrl.xaml
    /// </summary>
    public partial class BasicLobbyCtrl : UserControl
    {
        public BasicLobbyCtrl()
        {
            InitializeComponent();
            // One-way binding to the Translation property of a TranslatedText built from the
            // welcome text id and the skin's application title.
            tbWelcomeMessage.SetBinding(TextBlock.TextProperty, 
                new Binding
                {
                    Source = new TranslatedText(TranslationId.Lobby_WelcomeLabel_Text, Skin.Current.ApplicationTitle),
                    Path = new PropertyPath("Translation"),
                    BindsDirectlyToSource = true,
                    Mode = BindingMode.OneWay
                });
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            var btn = sender as FrameworkElement;
            if (btn == null)
            {
                return;
            }

            // Hover does nothing unless the control's DataContext is a BasicLobbyView and the
            // element's DataContext is a BasicTable.
            var view = this.DataContext as BasicLobbyView;
            var item = btn.DataContext as BasicTable;

            if (view != null && item != null)
            {
                view.SelectTable(item);
            }
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            var btn = sender as FrameworkElement;
            if (btn == null)
            {
                return;
            }

            var view = this.DataContext as BasicLobbyView;
            var item = btn.DataContext as BasicTable;

            if (view != null && item != null)
            {
                view.DeselectTable(item);
            }
        }
    }
}
