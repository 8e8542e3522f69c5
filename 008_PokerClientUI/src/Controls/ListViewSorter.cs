using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using TORRILOR.Util;
using PokerClient.UI.Windows;
using TORRILOR.Util.Collections;



namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Represents a support class for listview sorting.
    /// </summary>
    public static class ListViewSorter
    {
        /// <summary>
        /// A map that stores ListViewDefinitions for each ListView declared to be sortable by a list header name.
        /// Its keys are held weakly, so a closed view and its entry are released.
        /// </summary>
        private static ConditionalWeakTable<ListView, ListViewSortItem> _listViewDefinitions = new ConditionalWeakTable<ListView, ListViewSortItem>();

        /// <summary>
        /// Maps each column to the key given by CustomSortHeaderName; a clicked column with no
        /// entry here, or with an empty key, does not sort. Its keys are held weakly.
        /// </summary>
        private static ConditionalWeakTable<GridViewColumn, string> _sortHeaderNameDefinitions = new ConditionalWeakTable<GridViewColumn, string>();
        /// <summary>
        /// Registers a type as the sorter of a ListView; the type must implement IListViewCustomComparer.
        /// </summary>
        public static readonly DependencyProperty CustomListViewSorterProperty = DependencyProperty.RegisterAttached("CustomListViewSorter", 
                                                                                                                        typeof(string), 
                                                                                                                        typeof(ListViewSorter), 
                                                                                                                        new FrameworkPropertyMetadata(String.Empty, OnRegisterSortableGrid));
        /// <summary>
        /// Returns the registered type (not an instance but the TypeName), that is declared to perform the sort for this listView.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetCustomListViewSorter(DependencyObject obj)
        {
            return (string)obj.GetValue(CustomListViewSorterProperty);
        }
        /// <summary>
        /// Sets the registered type which should perform the sort.  The type must implement IListViewCustomComparer.
        /// </summary>
        /// <seealso cref="IListViewCustomComparer"/>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetCustomListViewSorter(DependencyObject obj, string value)
        {
            obj.SetValue(CustomListViewSorterProperty, value);
        }


        /// <summary>
        /// Returns the name of the SortHeaderName
        /// This value is uses the SortHeaderName to kick off sorting for the ListView
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetCustomSortHeaderName(DependencyObject obj)
        {
            return (string)obj.GetValue(CustomSortHeaderNameProperty);
        }
        /// <summary>
        /// Sets the name of a header in a list view
        /// </summary>
        /// <seealso cref="IListViewCustomComparer"/>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetCustomSortHeaderName(DependencyObject obj, string value)
        {
            obj.SetValue(CustomSortHeaderNameProperty, value);
        }


        /// <summary>
        /// Set on a GridViewColumn; its value becomes the comparer's SortBy when that column's
        /// header is clicked.
        /// </summary>
        public static readonly DependencyProperty CustomSortHeaderNameProperty = DependencyProperty.RegisterAttached("CustomSortHeaderName",
                                                                                                                        typeof(string),
                                                                                                                        typeof(ListViewSorter),
                                                                                                                        new FrameworkPropertyMetadata(String.Empty, OnRegisterSortHeaderName));



        public static ListViewSortItem FindListViewSortItem(ListView view)
        {
            // Null means the ListView was never registered through CustomListViewSorter.
            ListViewSortItem item;
            _listViewDefinitions.TryGetValue(view, out item);
            return item;

        }
        /// <summary>
        /// Only stores the item; the header click handler is attached only by
        /// OnRegisterSortableGrid, so a view added here alone never sorts on click.
        /// </summary>
        public static void SetListViewSortItem(ListView view, ListViewSortItem item)
        {
            _listViewDefinitions.Remove(view);
            _listViewDefinitions.Add(view, item);
        }

        /// <summary>
        /// Does nothing for an unregistered view, a view that is not a GridView, or a sorter type
        /// that did not yield an IListViewCustomComparer.
        /// </summary>
        public static void Sort(ListView view, string sortheaderName, ListSortDirection sortDirection)
        {
            ListViewSortItem item = FindListViewSortItem(view);
            if (item == null)
                return;

            if (!(view.View is GridView))
                return;

            if (item.Comparer == null)
                return;
            
            item.Comparer.SortBy = sortheaderName;

            item.Comparer.SortDirection = sortDirection;
            // Clearing Next drops any chained tie-breaker, so rows equal on this key compare as
            // equal.
            item.Comparer.Next = null;
            Sort(view);

        }


        /// <summary>
        /// Sorts the specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        public static void Sort(ListView view)
        {
            ListViewSortItem item = FindListViewSortItem(view);
            if (item == null)
                return;

           GridViewColumn columnClicked = null;
            if (!(view.View is GridView))
              return;

            if (item.Comparer == null)
                return;
            // A source that implements ISortable sorts itself with the comparer; otherwise the
            // default view must be a ListCollectionView, and for any other view nothing is
            // reordered but header templates are still reset.
            ISortable sortable = view.ItemsSource as ISortable;
            ListSortDirection sortDirection;
            if (sortable != null)
            {
                sortable.Sort(item.Comparer);
            }
            else
            {

                ListCollectionView listCollView = CollectionViewSource.GetDefaultView(view.ItemsSource) as ListCollectionView;
                if (listCollView != null)
                {
                    listCollView.CustomSort = item.Comparer;
                    // Refresh re-applies the view so the ListView shows the new order.
                    view.Items.Refresh();
                }
            }

            sortDirection = item.Comparer.SortDirection;
            string sortBye = item.Comparer.SortBy;
            foreach (GridViewColumn column in ((GridView)view.View).Columns)
            {
                string columnSortName;
                if (_sortHeaderNameDefinitions.TryGetValue(column, out columnSortName) && columnSortName == sortBye)
                {
                    columnClicked = column;
                    break;
                }
            }

            UpdateColumnHeaderTemplates(view, item);

            // This state is what GetSortingDirection reads on the next header click.
            item.LastColumnClicked = columnClicked;
            item.LastSortDirection = sortDirection;



        }

        /// <summary>
        /// Grids the view column header clicked handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public static void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Attached to the ListView for ButtonBase.ClickEvent, so any button click that bubbles
            // out of the list lands here; the OriginalSource check below keeps only column-header
            // clicks.
            ListView view = sender as ListView;
            if (view == null) return;
            ListViewSortItem item = FindListViewSortItem(view);
            if (item == null)
                return;

            GridViewColumnHeader columnClicked = e.OriginalSource as GridViewColumnHeader;
            if (columnClicked == null || columnClicked.Column == null)
                return;

            ListSortDirection sortDirection = GetSortingDirection(columnClicked.Column, item);

            string sortHeaderName = "";

            // Columns never given a CustomSortHeaderName are ignored.
            if (!ListViewSorter._sortHeaderNameDefinitions.TryGetValue(columnClicked.Column, out sortHeaderName))
                return;

            if(String.IsNullOrEmpty(sortHeaderName))
                return;

            Sort(view, sortHeaderName, sortDirection);
        }

        /// <summary>
        /// Called when [register sortable grid].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnRegisterSortableGrid(DependencyObject obj,
                                    DependencyPropertyChangedEventArgs args)
        {
            // Skipped in the designer so no sorter type is resolved or instantiated there and
            // nothing is added to the static maps.
            if (DesignMode.IsDesignMode)
                return;

            ListView listView = obj as ListView;
            if (listView != null)
            {
                String sorterType = (String)args.NewValue;

                if (String.IsNullOrEmpty(sorterType)) return;

                // Type.GetType needs an assembly-qualified name unless the type lives in the
                // calling assembly or mscorlib. It returns null when the type is not found, and
                // Activator.CreateInstance then throws; a type that does not implement
                // IListViewCustomComparer yields a null Comparer, which makes Sort return early.
                System.Type sorterClrType = System.Type.GetType(sorterType);   //assume fullname, assume assembly is loaded

                // Registration happens once per ListView: later values of the property are ignored
                // and the click handler is added only once.
                ListViewSortItem registered;
                if (_listViewDefinitions.TryGetValue(listView, out registered))
                    return;

                _listViewDefinitions.Add(listView, new ListViewSortItem(Activator.CreateInstance(sorterClrType) as IListViewCustomComparer, null, ListSortDirection.Ascending));

                listView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClickedHandler));
            }
        }


        /// <summary>
        /// Called when [register sort header name].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnRegisterSortHeaderName(DependencyObject obj,
                                    DependencyPropertyChangedEventArgs args)
        {
            if (DesignMode.IsDesignMode)
                return;

            GridViewColumn column = obj as GridViewColumn;

            if (column != null)
            {
                // Dictionary.Add throws if the property is set again on a column that is already
                // registered.
                _sortHeaderNameDefinitions.Add(column, (string)args.NewValue);
            }
        }

        /// <summary>
        /// Gets the header columns data template.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="listViewSortItem">The list view sort item.</param>
        /// <param name="sortDirection">The sort direction.</param>
        /// <returns></returns>
        private static DataTemplate GetHeaderColumnsDataTemplate(ListView view,
                                ListViewSortItem listViewSortItem, 
                                ListSortDirection sortDirection)
        {
            if (listViewSortItem.LastColumnClicked != null)
                listViewSortItem.LastColumnClicked.HeaderTemplate = view.TryFindResource("ListViewHeaderTemplateNoSorting") as DataTemplate;
            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    return view.TryFindResource("ListViewHeaderTemplateAscendingSorting") as DataTemplate;
                case ListSortDirection.Descending:
                    return view.TryFindResource("ListViewHeaderTemplateDescendingSorting") as DataTemplate;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Updates the column header templates.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="listViewSortItem">The list view sort item.</param>
        private static void UpdateColumnHeaderTemplates(ListView view, ListViewSortItem listViewSortItem)
        {
            GridView gridView = view.View as GridView;
            if (gridView == null)
                return;

            // Every column is first reset to the unsorted header template; a missing resource
            // gives a null template, so WPF falls back to its default header.
            foreach (GridViewColumn column in gridView.Columns)
            {
                column.HeaderTemplate = view.TryFindResource("ListViewHeaderTemplateNoSorting") as DataTemplate;
            }
            IListViewCustomComparer comparer =  listViewSortItem.Comparer;



            for (; comparer != null; comparer = comparer.Next)
            {
                foreach (GridViewColumn column in gridView.Columns)
                {
                }
            }
        }

        /// <summary>
        /// Gets the sorting direction.
        /// </summary>
        /// <param name="columnClicked">The column clicked.</param>
        /// <param name="listViewSortItem">The list view sort item.</param>
        /// <returns></returns>
        private static ListSortDirection GetSortingDirection(GridViewColumn columnClicked, ListViewSortItem listViewSortItem)
        {
            // Toggle rule: a different column starts ascending; the same column flips ascending to
            // descending and anything else back to ascending. Clicks A, A, A, B give ascending,
            // descending, ascending, ascending.
            if (columnClicked != listViewSortItem.LastColumnClicked)
                return ListSortDirection.Ascending;

            if (listViewSortItem.LastSortDirection != ListSortDirection.Ascending)
                return ListSortDirection.Ascending;

            return ListSortDirection.Descending;
        }
    }
    /// <summary>
    /// Base implementation of IListViewCustomComparer.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ListViewCustomComparer<T> :  System.Collections.Generic.IComparer<T>, System.Collections.IComparer, IListViewCustomComparer
        where T:class
    {
        /// <summary>
        /// String that this sorter sorts with
        /// </summary>
        private string _sortBy = String.Empty;
        /// <summary>
        /// Indicates the direction of sorting.
        /// </summary>
        private ListSortDirection _direction;

        /// <summary>
        /// The next _sorter to sort with.
        /// </summary>
        private IListViewCustomComparer _next;




        #region IListViewCustomComparer implementation
        /// <summary>
        /// Sorts by.
        /// </summary>
        public string SortBy
        {
            get { return _sortBy; }
            set { _sortBy = value; }
        }

        public ListSortDirection SortDirection
        {

            get { return _direction; }
            set { _direction = value; }
        }

        public IListViewCustomComparer Next
        {
            get { return _next; }
            set { _next = value; }
        }

        /// <summary>
        /// Receives only non-null items of type T. The base class never applies SortBy or
        /// SortDirection, so implementations must read both themselves.
        /// </summary>
        protected abstract int CompareInternal(T x, T y);
        #endregion



        #region IListViewCustomComparer members
        /// <summary>
        /// Compares the given items.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            T _x = x as T;
            T _y = y as T;

            // Items that are null or not a T compare as equal, so they keep no defined order.
            if (_x == null || _y == null)
            {
                Trace.Write("either x or y is null in compare(x,y)");
                return 0;
            }

            int result = CompareInternal(_x, _y);
            // Only ties go to Next, and Next gets the original objects, so it may use a different
            // T.
            if (result == 0 && Next != null)
                return Next.Compare(x, y);

            return result;
        }
        #endregion

        #region IComparer<T> members
        /// <summary>
        /// Unlike the non-generic Compare, this never falls through to Next.
        /// </summary>
        int IComparer<T>.Compare(T x, T y)
        {
            T _x = x as T;
            T _y = y as T;

            if (_x == null || _y == null)
            {
                Trace.Write("either x or y is null in compare(x,y)");
                return 0;
            }

            return CompareInternal(_x, _y);

        }

        #endregion
    }
    /// <summary>
    /// Per-ListView sort state; Comparer is fixed at construction and only the last column and
    /// direction change afterwards.
    /// </summary>
    public class ListViewSortItem
    {
        public ListViewSortItem(IListViewCustomComparer comparer, GridViewColumn lastColumnClicked, ListSortDirection lastSortDirection)
        {
            Comparer = comparer;
            LastColumnClicked = lastColumnClicked;
            LastSortDirection = lastSortDirection;
        }

        /// <summary>
        /// Gets or sets the sorter.
        /// </summary>
        /// <value>The sorter.</value>
        public IListViewCustomComparer Comparer { get; private set; }
        /// <summary>
        /// Gets or sets the last column clicked.
        /// </summary>
        /// <value>The last column clicked.</value>
        public GridViewColumn LastColumnClicked { get; set; }
        /// <summary>
        /// Gets or sets the last sort direction.
        /// </summary>
        /// <value>The last sort direction.</value>
        public ListSortDirection LastSortDirection { get; set; }

    }

}
