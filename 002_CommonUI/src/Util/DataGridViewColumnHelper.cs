/*
 * Saves per-grid column settings under a storage key attached to a DataGridView and reapplies them
 * when the grid's view is a GridView. The settings are visibility, sort direction, sort order, the
 * sort-by-relation flag and width. RefreshColumnRecords matches each GridView column to a saved
 * record by sort property name, pushes the record's values onto the column and subscribes change
 * handlers; it then hides columns and re-sorts. Two static dictionaries are shared by every grid:
 * records per storage key, and the record per column object. The change handlers update a column's
 * record, then write its key's whole list back through DataGridViewColumnService.
 */
namespace CommonUI.Util
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Windows;
  using CommonUI.Controls;
  using System.Windows.Controls;
  using TORRILOR.Service;
  using CommonUI.Service;

  /// <summary>
  /// DataGridViewColumn Helper Class, it's used to modify the header text in WPF's GridViewColumnHeader
  /// </summary>
  public static class DataGridViewColumnHelper
  {
    /// <summary>
    /// Empty by default. A null or empty key makes RefreshColumnRecords return at once, so such a
    /// grid gets no restored settings, no handlers and no saving.
    /// </summary>
    public static readonly DependencyProperty StorageKeyProperty = DependencyProperty.RegisterAttached(
      "StorageKey", typeof(string), typeof(DataGridViewColumnHelper), new FrameworkPropertyMetadata(""));

    public static readonly DependencyProperty AllowMultipleSortColumnsProperty = DependencyProperty.RegisterAttached(
      "AllowMultipleSortColumns", typeof(bool), typeof(DataGridViewColumnHelper), new FrameworkPropertyMetadata(false));

    public static bool GetAllowMultipleSortColumns(DependencyObject d)
    {
      return (bool)d.GetValue(AllowMultipleSortColumnsProperty);
    }

    public static void SetAllowMultipleSortColumns(DependencyObject d, bool value)
    {
      d.SetValue(AllowMultipleSortColumnsProperty, value);
    }

    public static string GetStorageKey(DependencyObject d)
    {
      return (string)d.GetValue(StorageKeyProperty);
    }

    public static void SetStorageKey(DependencyObject d, string value)
    {
      d.SetValue(StorageKeyProperty, value);
    }

    /// <summary>
    /// Occurs when ListView's View changed  
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void DataGridView_ViewChanged(object sender, EventArgs e)
    {
      DataGridView listView = sender as DataGridView;
      if (listView == null)
      {
        return;
      }

      // when the new view is GridView, it needs to update its relative settings, 
      // such as sort directions and column's widths.
      if (listView.View is GridView)
      {
        // Only a GridView view holds the columns this helper restores; other views are left
        // untouched.
        LoadColumnRecords(listView);
      }
    }

    /// <summary>
    /// Occurs when column's properties changed 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void DataGridViewColumn_DependencyPropertyChanged(object sender,
      DependencyPropertyChangedEventArgs e)
    {
      DataGridViewColumn column = sender as DataGridViewColumn;
      // Columns that RefreshColumnRecords has not registered are ignored, so changes made before
      // the first refresh are not saved.
      if (column == null || !m_AllColumnRecords.ContainsKey(column))
      {
        return;
      }

      // A change to any other property updates no record field but still falls through to the save
      // below.
      if (e.Property == DataGridViewColumn.IsVisibleProperty)
      {
        m_AllColumnRecords[column].IsVisible = (bool)e.NewValue;
      }
      else if (e.Property == DataGridViewColumn.SortDirectionProperty)
      {
        m_AllColumnRecords[column].SortDirection = (ListSortDirection)e.NewValue;
      }
      else if (e.Property == DataGridViewColumn.SortOrderProperty)
      {
        m_AllColumnRecords[column].SortOrder = (int)e.NewValue;
      }
      else if (e.Property == DataGridViewColumn.IsSortedByRelationProperty)
      {
        m_AllColumnRecords[column].IsSortedByRelation = (bool)e.NewValue;
      }

      SaveColumnChanges(column);
    }

    private static void DataGridViewColumn_WidthChanged(object sender, EventArgs e)
    {
      DataGridViewColumn column = sender as DataGridViewColumn;
      if (column == null || !m_AllColumnRecords.ContainsKey(column))
      {
        return;
      }

      // The width is read from the column itself, not from the event arguments.
      m_AllColumnRecords[column].Width = column.Width;
      SaveColumnChanges(column);
    }

    /// <summary>
    /// Reloads the column records of the grid and resorts it within one update
    /// </summary>
    /// <param name="dataGridView"></param>
    private static void LoadColumnRecords(DataGridView dataGridView)
    {
      dataGridView.BeginUpdate();
      RefreshColumnRecords(dataGridView);
      dataGridView.EndUpdate();
    }

    private static void SaveColumnChanges(DataGridViewColumn column)
    {
      if (!m_AllColumnRecords.ContainsKey(column))
      {
        return;
      }

      // Finds the first storage key whose list contains this column's record, using List.Contains
      // and thus the record's Equals. That entire list is saved, and the loop stops at that key.
      foreach (string key in m_ColumnRecords.Keys)
      {
        if (m_ColumnRecords[key].Contains(m_AllColumnRecords[column]))
        {
          ServiceLocator.Get<DataGridViewColumnService>().SetDataGridViewColumnRecords(key, m_ColumnRecords[key]);
          break;
        }
      }
    }

    /// <summary>
    /// Load/Update all the column record definition in data service 
    /// </summary>
    /// <param name="dataGridView"></param>
    public static void RefreshColumnRecords(DataGridView dataGridView)
    {
      string storageKey = GetStorageKey(dataGridView);
      if (string.IsNullOrEmpty(storageKey))
      {
        return;
      }

      List<DataGridViewColumnRecord> savedColumnRecords;
      // On a key's first refresh an empty list is cached and the persisted records are only read.
      // They join the cached list one at a time as columns match below, so persisted records that
      // match no column are not kept.
      if (!m_ColumnRecords.ContainsKey(storageKey))
      {
        // no column records, so load it from persistence
        m_ColumnRecords.Add(storageKey, new List<DataGridViewColumnRecord>());
        savedColumnRecords = ServiceLocator.Get<DataGridViewColumnService>().GetDataGridViewColumnRecords(
          GetStorageKey(dataGridView));
      }
      else
      {
        // it's already there, use the cached value.
        savedColumnRecords = m_ColumnRecords[storageKey];
      }

      Collection<DataGridViewColumn> sortColumns = new Collection<DataGridViewColumn>();
      List<DataGridViewColumnRecord> hiddenColumns = new List<DataGridViewColumnRecord>();
      // Requires the view to be a GridView, because the cast throws for any other view type.
      foreach (DataGridViewColumn column in ((GridView)dataGridView.View).Columns)
      {
        bool bMatched = false;
        if (savedColumnRecords != null && savedColumnRecords.Count > 0)
        {
          foreach (DataGridViewColumnRecord record in savedColumnRecords)
          {
            // Matching by SortPropertyName ignores case. The break at the end of this region means
            // only the first matching record is applied.
            if (!column.SortPropertyName.Equals(record.SortPropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
              continue;
            }

            bMatched = true;

            #region update column properties according to the record.
            record.Column = column;
            column.SortDirection = record.SortDirection;
            column.SortOrder = record.SortOrder;
            column.IsSortedByRelation = record.IsSortedByRelation;
            // Restored widths are at least 30, so a saved width of 10 comes back as 30 while 120
            // stays 120.
            column.Width = Math.Max(30, record.Width);

            // Hiding waits until every column has been processed; it is done in the loop after
            // this one.
            if (!record.IsVisible)
            {
              hiddenColumns.Add(record);
            }

            // save all the sorted columns
            if (column.SortOrder >= 0)
            {
              // Only columns with a non-negative sort order join the explicit sort list.
              sortColumns.Add(column);
            }

            // if this column haven't is not in the records yet, append it.
            if (!m_AllColumnRecords.ContainsKey(column))
            {
              // On the first refresh the cached list starts empty, so each matched persisted
              // record is added once. On later refreshes the records come from that list and are
              // already in it.
              if (!m_ColumnRecords[storageKey].Contains(record))
              {
                m_ColumnRecords[storageKey].Add(record);
              }
              m_AllColumnRecords.Add(column, record);
            }
            else
            {
              // A column seen on an earlier refresh is pointed at the record just matched.
              m_AllColumnRecords[column] = record;
            }

            break;
            #endregion
          }
        }

        // update handlers
        column.IsSortedByRelationChanged -= DataGridViewColumn_DependencyPropertyChanged;
        // Removing each handler before adding it leaves exactly one subscription per event, even
        // when the same column is refreshed repeatedly.
        column.IsVisibleChanged -= DataGridViewColumn_DependencyPropertyChanged;
        column.SortDirectionChanged -= DataGridViewColumn_DependencyPropertyChanged;
        column.SortOrderChanged -= DataGridViewColumn_DependencyPropertyChanged;
        column.WidthChanged -= DataGridViewColumn_WidthChanged;

        column.IsSortedByRelationChanged += DataGridViewColumn_DependencyPropertyChanged;
        column.IsVisibleChanged += DataGridViewColumn_DependencyPropertyChanged;
        column.SortDirectionChanged += DataGridViewColumn_DependencyPropertyChanged;
        column.SortOrderChanged += DataGridViewColumn_DependencyPropertyChanged;
        column.WidthChanged += DataGridViewColumn_WidthChanged;

        // A column with no saved record gets a new record built from its current state. The record
        // joins the key's list, so the column is saved from then on.
        if (!bMatched && !m_AllColumnRecords.ContainsKey(column))
        {
          var record = new DataGridViewColumnRecord(column);
          m_ColumnRecords[storageKey].Add(record);
          m_AllColumnRecords.Add(column, record);
        }
      }

      // set the invisible columns after sorted
      foreach (DataGridViewColumnRecord record in hiddenColumns)
      {
        // record.Column was set when the record matched, so this hides the live column.
        record.Column.IsVisible = false;
      }

      // resort
      if (sortColumns.Count > 0)
      {
        // Sorts by the restored columns; if none had a non-negative order, the grid's
        // parameterless Sort is used.
        dataGridView.Sort(sortColumns);
      }
      else
      {
        dataGridView.Sort();
      }
    }

    /// <summary>
    /// Comparison ignores case, so storage keys differing only in letter case share one record
    /// list.
    /// </summary>
    static Dictionary<string, List<DataGridViewColumnRecord>> m_ColumnRecords =
      new Dictionary<string, List<DataGridViewColumnRecord>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Maps each column object to its current record so that the change handlers can find which
    /// record to update.
    /// </summary>
    static Dictionary<DataGridViewColumn, DataGridViewColumnRecord> m_AllColumnRecords =
      new Dictionary<DataGridViewColumn, DataGridViewColumnRecord>();
  }

}
