/*
 * Lists the saved custom window layouts from WindowLayoutService. The list is refreshed on Loaded
 * and after each removal. Apply switches to the selected layout and closes with OK, Cancel closes
 * with Cancel, and Remove deletes the selected layout by name before rebuilding the list.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Service;
using TORRILOR.Util.Collections;
using CommonUI.Dialogs.Content;
using TORRILOR.View;
using CommonUI.Layouts;
using CommonUI.Service;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for WindowLayoutContent.xaml
    /// </summary>
    public partial class WindowLayoutContent : DialogContentBase
    {
        public WindowLayoutContent()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty SavedLayoutsProperty =
            DependencyProperty.Register("SavedLayouts", typeof(BindableList<Layout>), typeof(WindowLayoutContent));

        public BindableList<Layout> SavedLayouts
        {
            get { return (BindableList<Layout>)GetValue(SavedLayoutsProperty); }
            set { SetValue(SavedLayoutsProperty, value); }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close(PDialogResult.Cancel);
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // The type test also excludes null. With no selection, Apply still closes with OK and
            // leaves the layout unchanged.
            if (lstLayouts.SelectedItem != null && lstLayouts.SelectedItem is Layout)
            {
                Layout selectedLayout = (Layout)lstLayouts.SelectedItem;
                ServiceLocator.Get<WindowLayoutService>().ChangeLayout(selectedLayout, true);
            }
            Close(PDialogResult.OK);
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lstLayouts.SelectedItem != null && lstLayouts.SelectedItem is Layout)
            {
                Layout selectedLayout = (Layout)lstLayouts.SelectedItem;
                // The layout is removed by name, so the service's own records decide what is
                // deleted. The list is refreshed even when nothing was selected.
                ServiceLocator.Get<WindowLayoutService>().RemoveLayout(selectedLayout.Name);
            }
            RefreshLayoutList();
        }

        private void RefreshLayoutList()
        {
            // A fresh list is assigned rather than clearing the old one, so the dependency
            // property changes and bindings pick up the new collection.
            SavedLayouts = new BindableList<Layout>(true);
            foreach (Layout layout in ServiceLocator.Get<WindowLayoutService>().SavedLayouts)
            {
                // Only CustomLayout instances are listed, so other saved layouts never appear here
                // and cannot be applied or removed from this dialog.
                if (layout is CustomLayout)
                {
                    SavedLayouts.Add(layout);
                }
            }
        }

        private void WindowLayoutContent_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshLayoutList();
        }
    }
}
