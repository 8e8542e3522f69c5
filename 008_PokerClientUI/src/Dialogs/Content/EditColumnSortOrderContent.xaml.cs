/*
 * Lets the user pick up to three visible columns of a DataGridView, each with a direction, and
 * applies them as a multi-level sort. Assigning DataGridView builds Columns and ColumnsWithNone
 * from the grid's GridView and preselects the three combo boxes from each record's SortOrder.
 * Loaded rebuilds them again. ComboBox_SelectionChanged keeps the three choices apart through
 * SelectNextAvailableItem. The OK handler clears every record's level, numbers the chosen ones in
 * box order, sorts the grid between BeginUpdate and EndUpdate, and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using CommonUI.Dialogs.Content;
using CommonUI.Controls;
using TORRILOR.Util;
using CommonUI.Service;
using System.Collections.ObjectModel;

namespace PokerClient.UI.Dialogs.Content
{
    public partial class EditColumnSortOrderContent : DialogContentBase
    {
        #region Dependency Properties

        /// <summary>
        /// Both lists are registered without metadata, so they stay null until
        /// ResetColumnCollections assigns fresh ones. ColumnsWithNone holds the same record
        /// instances as Columns, plus a leading record with a null Column.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(List<DataGridViewColumnRecord>), typeof(EditColumnSortOrderContent));
        public static readonly DependencyProperty ColumnsWithNoneProperty = DependencyProperty.Register("ColumnsWithNone", typeof(List<DataGridViewColumnRecord>), typeof(EditColumnSortOrderContent));

        #endregion

        #region Properties

        public List<DataGridViewColumnRecord> Columns
        {
            get { return (List<DataGridViewColumnRecord>)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }
        public List<DataGridViewColumnRecord> ColumnsWithNone
        {
            get { return (List<DataGridViewColumnRecord>)GetValue(ColumnsWithNoneProperty); }
            set { SetValue(ColumnsWithNoneProperty, value); }
        }

        DataGridView m_DataGridView = null;
        /// <summary>
        /// A non-null grid has its GridView captured and the lists rebuilt at once; rebuilding
        /// again on Loaded is harmless because the lists are replaced first.
        /// </summary>
        public DataGridView DataGridView
        {
            get { return m_DataGridView; }
            set
            {
                m_DataGridView = value;
                if (m_DataGridView != null)
                {
                    m_GridView = ((ListView)m_DataGridView).View as GridView;
                    LoadGridViewColumns();
                }
            }
        }

        #endregion

        #region Constructors

        public EditColumnSortOrderContent()
		{
			InitializeComponent();
		}


        #endregion

        private GridView m_GridView = null;

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            m_DataGridView.BeginUpdate();
            Collection<DataGridViewColumn> columnsToSortedBy = new Collection<DataGridViewColumn>();
            
            // 1. Reset all sort orders
            foreach (DataGridViewColumnRecord col in Columns)
            {
                // Clearing every record to -1 first means a column that had a level but is not
                // picked now ends with none.
                col.SortOrder = -1;
            }

            // The levels are nested: box 2 is read only when box 1 has a non-null SelectedValue,
            // and box 3 only when box 2 does. A box holding the record with no column adds no
            // level but leaves its level number unused, so the chosen levels may skip a number.
            if (cboColumn1.SelectedValue != null)
            {
                DataGridViewColumnRecord colInfo = (cboColumn1.SelectedItem as DataGridViewColumnRecord);
                // The "None" record carries no column and is no sort choice.
                if (colInfo != null && colInfo.Column != null)
                {
                    colInfo.SortOrder = 0;
                    // The direction goes both to the record and to the live column.
                    // IsSortedByRelation is cleared so that LoadGridViewColumns preselects this
                    // column at levels 1 and 2 next time.
                    colInfo.Column.SortDirection = colInfo.SortDirection = (rdoAscending1.IsChecked.Value == true ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    colInfo.IsSortedByRelation = false;
                    columnsToSortedBy.Add(colInfo.Column);
                }

                if (cboColumn2.SelectedValue != null)
                {
                    colInfo = (cboColumn2.SelectedItem as DataGridViewColumnRecord);
                    if (colInfo != null && colInfo.Column != null)
                    {
                        colInfo.SortOrder = 1;
                        colInfo.Column.SortDirection = colInfo.SortDirection = (rdoAscending2.IsChecked.Value == true ? ListSortDirection.Ascending : ListSortDirection.Descending);
                        colInfo.IsSortedByRelation = false;
                        columnsToSortedBy.Add(colInfo.Column);
                    }

                    if (cboColumn3.SelectedValue != null)
                    {
                        colInfo = (cboColumn3.SelectedItem as DataGridViewColumnRecord);
                        if (colInfo != null && colInfo.Column != null)
                        {
                            colInfo.SortOrder = 2;
                            colInfo.Column.SortDirection = colInfo.SortDirection = (rdoAscending3.IsChecked.Value == true ? ListSortDirection.Ascending : ListSortDirection.Descending);
                            colInfo.IsSortedByRelation = false;
                            columnsToSortedBy.Add(colInfo.Column);
                        }
                    }
                }
            }

            // A single choice uses the single-column Sort overload; zero or several choices go to
            // the collection overload in level order.
            if (columnsToSortedBy.Count == 1)
            {
                m_DataGridView.Sort(columnsToSortedBy[0], true);
            }
            else
            {
                m_DataGridView.Sort(columnsToSortedBy);
            }
            m_DataGridView.EndUpdate();

            this.Close(TORRILOR.View.PDialogResult.OK);
        }

        /// <summary>
        /// When the changed box now holds the same record instance as another box, that other box
        /// is moved to an item held by neither the changed box nor the third box. Only the first
        /// clash is handled. The moved box raises this handler again, and it finds no clash because
        /// its new item differs from both others or it has no selection.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cboChange = sender as ComboBox;
            DebugUtil.AssertNotNull(cboChange);
            if (cboChange == null) return;

            switch (cboChange.Name)
            {
                case "cboColumn1":
                    if (cboColumn1.SelectedValue != null)
                    {
                        if (cboColumn1.SelectedItem == cboColumn2.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn2, cboColumn1.SelectedItem, cboColumn3.SelectedItem);
                        }
                        else if (cboColumn1.SelectedItem == cboColumn3.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn3, cboColumn1.SelectedItem, cboColumn2.SelectedItem);
                        }
                    }
                    break;
                case "cboColumn2":
                    if (cboColumn2.SelectedValue != null)
                    {
                        if (cboColumn2.SelectedItem == cboColumn1.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn1, cboColumn2.SelectedItem, cboColumn3.SelectedItem);
                        }
                        else if (cboColumn2.SelectedItem == cboColumn3.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn3, cboColumn2.SelectedItem, cboColumn1.SelectedItem);
                        }
                    }
                    break;
                case "cboColumn3":
                    if (cboColumn3.SelectedValue != null)
                    {
                        if (cboColumn3.SelectedItem == cboColumn1.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn1, cboColumn3.SelectedItem, cboColumn2.SelectedItem);
                        }
                        else if (cboColumn3.SelectedItem == cboColumn2.SelectedItem)
                        {
                            SelectNextAvailableItem(cboColumn2, cboColumn3.SelectedItem, cboColumn1.SelectedItem);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Looks for an index whose item is neither item1 nor item2, searching upward from the
        /// current index. Past the end, it restarts below the current index going down. Below zero,
        /// it restarts going up. Example: items [None, A, B, C], current index 3, exclusions A and
        /// B. Index 4 is past the end, so the search tests 2 (B, skipped), then 1 (A, skipped),
        /// then 0 (None), and selects 0.
        /// </summary>
        private void SelectNextAvailableItem(ComboBox cboChange, object item1, object item2)
        {
            bool isItemSelected = false;
            int searchChange = 1;
            int searchIndex = cboChange.SelectedIndex + searchChange;
            int position = 0; // For safety
            while (!isItemSelected)
            {
                if (searchIndex < 0)
                {
                    searchChange = 1;
                    searchIndex = cboChange.SelectedIndex + searchChange;
                }
                else if (searchIndex >= cboChange.Items.Count)
                {
                    // The search restarts from SelectedIndex - 1 rather than the failed index, so
                    // the items above the current one are not searched twice.
                    searchChange = -1;
                    searchIndex = cboChange.SelectedIndex + searchChange;
                }
                else
                {
                    if (cboChange.Items[searchIndex] != item1 && cboChange.Items[searchIndex] != item2)
                    {
                        isItemSelected = true;
                    }
                    if (!isItemSelected)
                    {
                        searchIndex = searchIndex + searchChange;
                    }
                }
                position++;
                // More than twice Items.Count steps means no item qualifies, so the index becomes
                // -1 and the box ends with no selection.
                if (position > cboChange.Items.Count * 2)
                {
                    searchIndex = -1;
                    break;
                }
            }
            cboChange.SelectedIndex = searchIndex;
        }

        /// <summary>
        /// With no grid assigned, nothing is loaded and both lists stay null.
        /// </summary>
        private void EditColumnSortOrderContent_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_DataGridView != null)
            {
                LoadGridViewColumns();
            }
        }

        /// <summary>
        /// Needs m_GridView, which only the DataGridView setter assigns. Hidden columns get no
        /// record, so they are neither offered nor cleared by the OK handler.
        /// </summary>
        private void LoadGridViewColumns()
        {
            ResetColumnCollections();
            
            foreach (GridViewColumn c in m_GridView.Columns)
            {
                DataGridViewColumn dgvColumn = c as DataGridViewColumn;
                if (dgvColumn != null)
                {
                    if (dgvColumn.IsVisible)
                    {
                        DataGridViewColumnRecord colInfo = new DataGridViewColumnRecord(dgvColumn);
                        Columns.Add(colInfo);
                        ColumnsWithNone.Add(colInfo);

                        // Level 0 is preselected whatever IsSortedByRelation holds, but levels 1
                        // and 2 are preselected only when it is false. If two records share a
                        // level, the later column takes the box.
                        if (colInfo.SortOrder == 0)
                        {
                            cboColumn1.SelectedItem = colInfo;
                            rdoAscending1.IsChecked = (colInfo.SortDirection == ListSortDirection.Ascending);
                            rdoDescending1.IsChecked = (colInfo.SortDirection == ListSortDirection.Descending);
                        }
                        else if (colInfo.SortOrder == 1 && colInfo.IsSortedByRelation == false)
                        {
                            cboColumn2.SelectedItem = colInfo;
                            rdoAscending2.IsChecked = (colInfo.SortDirection == ListSortDirection.Ascending);
                            rdoDescending2.IsChecked = (colInfo.SortDirection == ListSortDirection.Descending);
                        }
                        else if (colInfo.SortOrder == 2 && colInfo.IsSortedByRelation == false)
                        {
                            cboColumn3.SelectedItem = colInfo;
                            rdoAscending3.IsChecked = (colInfo.SortDirection == ListSortDirection.Ascending);
                            rdoDescending3.IsChecked = (colInfo.SortDirection == ListSortDirection.Descending);
                        }
                    }
                }
            }
            // Level rows beyond the number of visible columns are disabled. For example, two
            // visible columns disable only grdSort3.
            if (Columns.Count < 1)
            {
                grdSort1.IsEnabled = false;
            }
            if (Columns.Count < 2)
            {
                grdSort2.IsEnabled = false;
            }
            if (Columns.Count < 3)
            {
                grdSort3.IsEnabled = false;
            }

            // Select None
            if (cboColumn1.SelectedIndex == -1)
            {
                cboColumn1.SelectedIndex = 0;
            }

            if (cboColumn2.SelectedIndex == -1)
            {
                cboColumn2.SelectedIndex = 0;
            }

            if (cboColumn3.SelectedIndex == -1)
            {
                cboColumn3.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// New lists are assigned, so a repeated load never duplicates records. The record built
        /// with null goes only into ColumnsWithNone, at index 0; the OK handler skips it through
        /// its null Column check.
        /// </summary>
        private void ResetColumnCollections()
        {
            Columns = new List<DataGridViewColumnRecord>();
            ColumnsWithNone = new List<DataGridViewColumnRecord>();
            DataGridViewColumnRecord noneColumn = new DataGridViewColumnRecord(null);
            this.ColumnsWithNone.Add(noneColumn);
        }
    }
}
