/*
 * Collects action strings in a list and shows them in actionList when DisplayActions is called.
 * The list is filled through ClearData and AddAction. The window hides itself right after
 * construction, so callers show it when needed. ActionData and CardData are plain data holders
 * with no behaviour.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace PokerClient.UI.Windows
{
    public class ActionData
    {
        public int Count { get; set; }
        public int Count2 { get; set; }
        public int row;
        public int col;
        public System.Windows.Media.Brush BckgBrush;
        public System.Windows.Media.Brush BckgBrush2;
    }
    public class CardData
    {
        public string ImagePath;
        public System.Windows.Media.SolidColorBrush BckgBrush;
        public string HoleCards;
        public bool Suited;
        public int Count;
        public int WinCount;
        public bool IsPair;
    }

    public partial class TestWnd : Window
    {
        List<string> Actions = new List<string>();
        
        public void ClearData()
        {
            Actions.Clear();
        }

        public void AddAction(string action)
        {
            Actions.Add(action);
        }

        public void DisplayActions()
        {
            this.actionList.ItemsSource = Actions;
            // The list raises no change notifications, and reassigning the same list does not
            // re-read it, so the default view is refreshed explicitly to show added or cleared
            // items.
            System.Windows.Data.CollectionViewSource.GetDefaultView(this.actionList.ItemsSource).Refresh();
        }

        public TestWnd()
        {
            InitializeComponent();

            this.Hide();
        }
        
    }
}
