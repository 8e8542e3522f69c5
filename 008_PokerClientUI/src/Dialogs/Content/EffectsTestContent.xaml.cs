/*
 * Dialog content that holds the game view passed to its constructor. Of its five click handlers,
 * only the fifth has a body: it reads the view's Control as a ContentControl and that control's
 * Content as a Grid.
 */
using System.ServiceModel;

using TORRILOR;
using TORRILOR.View;
using CommonUI.Dialogs.Content;
using System.Windows;
using System.Windows.Controls;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for EffectsTestContent.xaml
    /// </summary>
    public partial class EffectsTestContent : DialogContentBase
    {
        IGameView m_View;

        public EffectsTestContent(IGameView view)
		{
			m_View = view;
			InitializeComponent();
		}

        private void button1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            // If the view's Control is not a ContentControl, the handler returns without doing
            // anything.
            ContentControl content = m_View.Control as ContentControl;
            if (content == null) return;

            Grid view = content.Content as Grid;
        }
    }
}
