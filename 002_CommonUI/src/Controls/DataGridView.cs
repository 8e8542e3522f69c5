using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TORRILOR.Localization;
using CommonUI.Util;

namespace CommonUI.Controls
{
    /// <summary>
    /// The list grid: a ListView over a GridView of <see cref="DataGridViewColumn"/>s, sorted by
    /// one or more columns (through the comparer chain when a Comparer is set, otherwise by each
    /// column's SortPropertyName), with deferred updates and a loading overlay.
    /// </summary>
    public class DataGridView : ListView
    {
        private readonly ObservableCollection<DataGridViewColumn> m_Columns = new ObservableCollection<DataGridViewColumn>();
        private readonly List<DataGridViewColumn> m_SortColumns = new List<DataGridViewColumn>();
        private IDataGridViewCustomComparer m_Comparer;
        private int m_UpdateCount;
        private bool m_SortPending;
        private LoadingAdorner m_Loading;

        /// <summary>Creates an empty grid; header clicks sort by the clicked column.</summary>
        public DataGridView()
        {
            m_Columns.CollectionChanged += OnColumnsChanged;
            AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(OnHeaderClick));
        }

        /// <summary>The columns; the grid makes a GridView of them when it has no view.</summary>
        public ObservableCollection<DataGridViewColumn> Columns
        {
            get { return m_Columns; }
        }

        /// <summary>The first comparer of the sort chain; null sorts by property names.</summary>
        public IDataGridViewCustomComparer Comparer
        {
            get { return m_Comparer; }
            set { m_Comparer = value; Sort(); }
        }

        /// <summary>Defers sorting until the matching <see cref="EndUpdate"/>.</summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        /// <summary>Ends one <see cref="BeginUpdate"/>; the last one applies a deferred sort.</summary>
        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_SortPending)
            {
                ApplySort();
            }
        }

        /// <summary>Sorts again by the columns that have a sort order (in that order).</summary>
        public void Sort()
        {
            m_SortColumns.Clear();
            m_SortColumns.AddRange(GridColumns.Where(c => c.SortOrder >= 0).OrderBy(c => c.SortOrder));
            ApplySort();
        }

        /// <summary>Sorts by one column, alone (clearOthers) or after the current sort columns.</summary>
        public void Sort(DataGridViewColumn column, bool clearOthers)
        {
            List<DataGridViewColumn> columns = clearOthers ? new List<DataGridViewColumn>() : new List<DataGridViewColumn>(m_SortColumns);
            columns.Remove(column);
            columns.Add(column);
            Sort(columns);
        }

        /// <summary>Sorts by the columns in the given order; other columns lose their sort order.</summary>
        public void Sort(IList<DataGridViewColumn> columns)
        {
            m_SortColumns.Clear();
            m_SortColumns.AddRange(columns);
            foreach (DataGridViewColumn column in GridColumns)
            {
                column.SortOrder = m_SortColumns.IndexOf(column);
            }
            ApplySort();
        }

        /// <summary>Rebuilds the shown rows from the items (filter and sort run again).</summary>
        public void RefreshView()
        {
            if (ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(ItemsSource).Refresh();
            }
            else
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Shows (or hides) a loading overlay with the text over the grid; it goes away by itself
        /// once the wait handle is set.
        /// </summary>
        public void DisplayLoadingIndicator(bool display, WaitHandle waitHandle, TranslatedText text)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (!display || layer == null)
            {
                if (m_Loading != null)
                {
                    m_Loading.Loading.Visibility = Visibility.Collapsed;
                }
                return;
            }
            if (m_Loading == null || VisualTreeHelper.GetParent(m_Loading) == null)
            {
                m_Loading = new LoadingAdorner(this);
                layer.Add(m_Loading);
            }
            m_Loading.Loading.DisplayAndWait(waitHandle, text);
        }

        /// <summary>Sorts the new items like the old.</summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplySort();
        }

        private IEnumerable<DataGridViewColumn> GridColumns
        {
            get
            {
                GridView grid = View as GridView;
                return grid == null ? Enumerable.Empty<DataGridViewColumn>() : grid.Columns.OfType<DataGridViewColumn>();
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GridView grid = View as GridView;
            if (grid == null)
            {
                View = grid = new GridView();
            }
            if (e.OldItems != null)
            {
                foreach (DataGridViewColumn column in e.OldItems)
                {
                    grid.Columns.Remove(column);
                }
            }
            if (e.NewItems != null)
            {
                foreach (DataGridViewColumn column in e.NewItems)
                {
                    grid.Columns.Add(column);
                }
            }
        }

        private void OnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            DataGridViewColumn column = header != null ? header.Column as DataGridViewColumn : null;
            if (column == null || header.Role == GridViewColumnHeaderRole.Padding)
            {
                return;
            }
            if (m_SortColumns.Count > 0 && m_SortColumns[m_SortColumns.Count - 1] == column)
            {
                column.SortDirection = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }
            else
            {
                column.SortDirection = column.FirstSortDirection;
            }
            bool add = DataGridViewColumnHelper.GetAllowMultipleSortColumns(this) && (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            Sort(column, !add);
        }

        private void ApplySort()
        {
            if (m_UpdateCount > 0)
            {
                m_SortPending = true;
                return;
            }
            m_SortPending = false;
            ICollectionView view = ItemsSource != null ? CollectionViewSource.GetDefaultView(ItemsSource) : Items;
            if (view == null)
            {
                return;
            }
            ListCollectionView list = view as ListCollectionView;
            if (list != null && m_Comparer != null && m_SortColumns.Count > 0)
            {
                IDataGridViewCustomComparer link = m_Comparer;
                link.Column = m_SortColumns[0];
                for (int i = 1; i < m_SortColumns.Count; i++)
                {
                    link.CreateNext();
                    link = link.Next;
                    link.Column = m_SortColumns[i];
                }
                link.Next = null;
                m_Comparer.EndBuild();
                list.CustomSort = m_Comparer;
                return;
            }
            if (list != null && list.CustomSort != null)
            {
                list.CustomSort = null;
            }
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                foreach (DataGridViewColumn column in m_SortColumns)
                {
                    string property = column.SortPropertyName;
                    if (string.IsNullOrEmpty(property) && column.DisplayMemberBinding is Binding)
                    {
                        property = ((Binding)column.DisplayMemberBinding).Path.Path;
                    }
                    if (!string.IsNullOrEmpty(property))
                    {
                        view.SortDescriptions.Add(new SortDescription(property, column.SortDirection));
                    }
                }
            }
        }

        /// <summary>
        /// The loading overlay over the grid.
        /// </summary>
        private class LoadingAdorner : Adorner
        {
            public readonly LoadingCtrl Loading = new LoadingCtrl();

            public LoadingAdorner(UIElement adorned)
                : base(adorned)
            {
                AddVisualChild(Loading);
            }

            protected override int VisualChildrenCount { get { return 1; } }

            protected override Visual GetVisualChild(int index) { return Loading; }

            protected override Size ArrangeOverride(Size finalSize)
            {
                Loading.Arrange(new Rect(AdornedElement.RenderSize));
                return finalSize;
            }
        }
    }
}
