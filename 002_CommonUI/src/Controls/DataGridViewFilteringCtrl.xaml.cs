/*
 * Lets the user filter the rows of a target DataGridView by one column's value. On load it fills a
 * combo box with a "No Filtering" entry followed by every column that has a non-empty string
 * header, and keeps a parallel list of those columns' FilterPropertyName values. The first
 * selection change after loading installs FilterListCallback as the Filter of the default
 * collection view of the grid's ItemsSource. After that, the button, later combo changes and, with
 * AutoFilter on, text edits only call Refresh on that view, which runs the callback again for each
 * item. The callback reads the chosen property by reflection and compares it with the typed text,
 * as dates or as strings under MatchCase and PartialMatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

using TORRILOR.Util;

using System.Reflection;
using System.Windows.Input;
using System.ComponentModel;

namespace CommonUI.Controls
{
    /// <summary>
    /// Interaction logic for DataGridViewFilteringCtrl.xaml
    /// </summary>
    public partial class DataGridViewFilteringCtrl : UserControl
    {
        /// <summary>
        /// Loaded builds the column list from this value. Once that list has entries, later changes
        /// to the target are not picked up.
        /// </summary>
        public static readonly DependencyProperty TargetDataGridViewProperty = DependencyProperty.Register("TargetDataGridView", typeof(DataGridView), typeof(DataGridViewFilteringCtrl));
        
        /// <summary>
        /// Parallel to columnCombo's items but shifted by one. Entry i belongs to combo index i+1,
        /// because index 0 holds the No Filtering entry.
        /// </summary>
        private List<string> m_FilterParamNameList = new List<string>();
        private const string NOFILTERING_STR = "No Filtering";
        /// <summary>
        /// Stays true until the first selection change after loading, which is when the filter
        /// callback is attached to the view.
        /// </summary>
        private bool m_FirstTime = true;
        /// <summary>
        /// Blocks columnCombo_SelectionChanged until Loaded has finished filling the combo.
        /// </summary>
        private bool m_Initializing = true;

        public DataGridView TargetDataGridView
        {
            get { return (DataGridView)GetValue(TargetDataGridViewProperty); }
            set { SetValue(TargetDataGridViewProperty, value); }
        }

        /// <summary>
        /// Loaded overwrites all three options with false, true and true, so values set before
        /// loading do not survive.
        /// </summary>
        public Boolean MatchCase { get; set; }
        public Boolean PartialMatch { get; set; }
        public Boolean AutoFilter { get; set; }

        public DataGridViewFilteringCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the view, then returns focus to the text box so the user can keep typing.
        /// </summary>
        private void FilterButton_Click(object sender, RoutedEventArgs e)
        {
            DoFiltering();
            filterText.Focus();
        }

        /// <summary>
        /// Only refreshes the view; the filter itself is attached once in
        /// columnCombo_SelectionChanged. The wait cursor is cleared in finally, so an exception
        /// from Refresh does not leave it showing.
        /// </summary>
        private void DoFiltering()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                if (TargetDataGridView != null)
                {
                    // GetDefaultView returns the same view for the same source, which is how this
                    // reaches the view that holds FilterListCallback.
                    ICollectionView view = CollectionViewSource.GetDefaultView(TargetDataGridView.ItemsSource);
                    if (view != null)
                    {
                        view.Refresh();
                    }
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void OptionsButton_Click(object sender, RoutedEventArgs e)
        {
            popLink.IsOpen = true;
        }

        /// <summary>
        /// Runs only while the parameter list is empty, so a second Loaded does not add the columns
        /// again. With no target it leaves the controls disabled, and the next Loaded tries again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_FilterParamNameList.Count <= 0)
            {
                if (TargetDataGridView != null)
                {
                    // Requires View to be a GridView and every column to be a DataGridViewColumn;
                    // the cast and the typed foreach throw InvalidCastException otherwise.
                    GridView gridView = (GridView)TargetDataGridView.View;

                    columnCombo.Items.Add(NOFILTERING_STR);
                    foreach (DataGridViewColumn column in gridView.Columns)
                    {
                        // A column without a non-empty string header is skipped in both the combo
                        // and the list, which keeps the two aligned.
                        if ((column.Header is string) && ((string)column.Header != string.Empty))
                        {
                            columnCombo.Items.Add((string)column.Header);
                            m_FilterParamNameList.Add(column.FilterPropertyName);
                        }
                    }
                    columnCombo.IsEnabled = true;
                    // The text box and the button stay disabled until a column is chosen.
                    filterText.IsEnabled = false;
                    filterButton.IsEnabled = false;

                    MatchCase = false;
                    PartialMatch = true;
                    AutoFilter = true;
                    popLink.DataContext = this;
                }
                else
                {
                    columnCombo.IsEnabled = false;
                    filterText.IsEnabled = false;
                    filterButton.IsEnabled = false;
                }
                m_Initializing = false;
            }
        }

        /// <summary>
        /// Returning true keeps an item. Items are kept while No Filtering (index 0) is chosen,
        /// while the text is blank, or when the item has no public property of that name. Items
        /// whose value is null are dropped.
        /// </summary>
        private bool FilterListCallback( Object item )
        {
            if (TargetDataGridView != null && columnCombo.SelectedIndex > 0 && filterText.Text.Trim() != string.Empty)
            {
                // Minus one because combo index 0 is No Filtering; for example, combo index 2
                // reads list entry 1.
                String selectedId = m_FilterParamNameList[columnCombo.SelectedIndex-1];
                PropertyInfo p = item.GetType().GetProperty(selectedId);
                if ( p != null )
                {
                    Object val = p.GetValue( item, null );
                    if (val != null )
                    {
                        // we want to do actual datetime compare
                        if (val.GetType() == typeof(DateTime))
                        {
                            // DateTime values are compared exactly, time included. Text that does
                            // not parse drops the item, and an equal date falls through to the
                            // final return true.
                            DateTime dt;
                            if (!ParseDateTime(filterText.Text, out dt))
                                return false;
                            if (dt != (DateTime)val)
                                return false;
                        }
                        else
                        {
                            // Both sides are trimmed and, without MatchCase, upper-cased. For
                            // example, the value " Alpha " and the text "alp" match with
                            // PartialMatch on, but not with it off.
                            String sVal = val.ToString();
                            String checkValue = filterText.Text;
                            sVal = sVal.Trim();
                            checkValue = checkValue.Trim();
                            if (!MatchCase)
                            {
                                sVal = sVal.ToUpper();
                                checkValue = checkValue.ToUpper();
                            }
                            if (PartialMatch)
                                return sVal.Contains(checkValue);
                            else
                                return sVal == checkValue;
                        }
                    }
                    else return false;
                }
           }
            return true;
        }

        /// <summary>
        /// The first selection attaches the filter and enables typing; if the view is null, the
        /// combo is emptied and everything is disabled. Later, choosing No Filtering refreshes so
        /// every item shows again, while choosing a column enables typing and refreshes at once if
        /// there is text and AutoFilter is on.
        /// </summary>
        private void columnCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TargetDataGridView != null && !m_Initializing)
            {
                if (m_FirstTime == true)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    try
                    {                        
                        // Cleared before the view lookup, so a null view is not looked up again on
                        // later selections.
                        m_FirstTime = false;
                        ICollectionView view = CollectionViewSource.GetDefaultView(TargetDataGridView.ItemsSource);
                        if (view != null)
                        {
                            view.Filter = FilterListCallback;
                            filterButton.IsEnabled = true;
                            filterText.IsEnabled = true;
                            filterText.Focus();
                        }
                        else
                        {
                            columnCombo.Items.Clear();
                            columnCombo.IsEnabled = false;
                            filterText.IsEnabled = false;
                            filterButton.IsEnabled = false;
                        }
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                }
                else
                {
                    if (columnCombo.SelectedIndex == 0)
                    {
                        DoFiltering();
                        filterText.IsEnabled = false;
                        filterButton.IsEnabled = false;
                    }
                    else
                    {
                        filterButton.IsEnabled = true;
                        filterText.IsEnabled = true;
                        if (filterText.Text != string.Empty && AutoFilter)
                        {
                            DoFiltering();
                        }
                        filterText.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Tries the current culture with no style, then AssumeLocal, then AssumeLocal with
        /// AdjustToUniversal, then en-US. The first success wins, and false means no attempt
        /// parsed.
        /// </summary>
        private bool ParseDateTime(String dateString, out DateTime dateResult)
        {
            CultureInfo curr = CultureInfo.CurrentCulture;
            DateTimeStyles dimeStyle = DateTimeStyles.None;
            if (DateTime.TryParse(dateString, curr, dimeStyle, out dateResult)) return true;
            dimeStyle = DateTimeStyles.AssumeLocal;
            if (DateTime.TryParse(dateString, curr, dimeStyle, out dateResult)) return true;
            dimeStyle = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal;
            if (DateTime.TryParse(dateString, curr, dimeStyle, out dateResult)) return true;
            curr = CultureInfo.CreateSpecificCulture("en-US");
            dimeStyle = DateTimeStyles.None;
            if (DateTime.TryParse(dateString, curr, dimeStyle, out dateResult)) return true;
            return false;
        }

        /// <summary>
        /// While AutoFilter is on, every text change refreshes the whole view.
        /// </summary>
        private void filterText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (AutoFilter)
                DoFiltering();
        }
    }
}
