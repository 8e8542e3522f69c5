/*
 * Edits the app's active filter list and the close-with-client setting. Each filter change is
 * written to local storage right away as a copied list. The checkbox writes its value back to the
 * app on every click.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PokerNotifier.Filters;
using TORRILOR;
using TORRILOR.Localization;
using PokerNotifier.IO;

namespace PokerNotifier.Windows
{
	public partial class OptionsWindow
	{
		public OptionsWindow()
		{
			InitializeComponent();
			DataContext = ((NotifierApp) TORRILORApplication.Current).ActiveFilters;
			// The checkbox is set from the app setting when the window opens. A nullable IsChecked
			// counts as true only when it is exactly true.
			ShutDownWithClientCheckBox.IsChecked = ((NotifierApp) TORRILORApplication.Current).IsCloseOnClientClose;
		}

		private void ShutDownWithClientCheckBox_Click(object sender, RoutedEventArgs e)
		{
			((NotifierApp) TORRILORApplication.Current).IsCloseOnClientClose = ShutDownWithClientCheckBox.IsChecked == true;
		}

		private void ClearAllButton_Click(object sender, RoutedEventArgs e)
		{
			((NotifierApp) TORRILORApplication.Current).ActiveFilters.Clear();
			// A copy of the now-empty collection is saved, so the stored filter list is cleared as
			// well.
			LocalPersistence.SaveActiveFilters(new List<Filter>(((NotifierApp) TORRILORApplication.Current).ActiveFilters));
		}

		private void ClearSelectedButton_Click(object sender, RoutedEventArgs e)
		{
			// The selection is copied first because removing a filter from the bound collection
			// also drops it from SelectedItems, which would change the collection during
			// enumeration.
			List<Filter> selectedItems = new List<Filter>();
			foreach (object selectedItem in FilterList.SelectedItems)
			{
				if (selectedItem is Filter)
				{
					selectedItems.Add((Filter)selectedItem);
				}
			}
			// When nothing is selected, neither the list nor the saved data is touched.
			if (selectedItems.Count > 0)
			{
				foreach (Filter filter in selectedItems)
				{
					((NotifierApp) TORRILORApplication.Current).ActiveFilters.Remove(filter);
				}
				LocalPersistence.SaveActiveFilters(new List<Filter>(((NotifierApp) TORRILORApplication.Current).ActiveFilters));
				// Clears the selection left after the removals.
				FilterList.SelectedIndex = -1;
			}
		}

    }
}
