/*
 * IComparer that also carries a sort-by string, a sort direction and a Next comparer.
 */
using System.Collections;
using System.ComponentModel;

namespace PokerClient.UI.Controls {
	public interface IListViewCustomComparer : IComparer {
		string SortBy { get; set; }
		ListSortDirection SortDirection { get; set; }
		IListViewCustomComparer Next { get; set; }
	}
}
