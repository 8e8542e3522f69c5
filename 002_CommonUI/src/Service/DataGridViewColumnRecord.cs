using System;
using System.ComponentModel;

using CommonUI.Controls;

namespace CommonUI.Service
{
    /// <summary>
    /// The stored state of a grid column: which property it sorts by, its sort order and direction,
    /// width and visibility. The column itself is not stored.
    /// </summary>
    [Serializable]
    public class DataGridViewColumnRecord
    {
        [NonSerialized]
        private DataGridViewColumn m_Column;

        /// <summary>
        /// Takes the column's current state; a null column gives the "none" entry (no sort).
        /// </summary>
        public DataGridViewColumnRecord(DataGridViewColumn column)
        {
            SortOrder = -1;
            IsVisible = true;
            Column = column;
            if (column != null)
            {
                SortPropertyName = column.SortPropertyName;
                SortDirection = column.SortDirection;
                SortOrder = column.SortOrder;
                IsSortedByRelation = column.IsSortedByRelation;
                Width = column.Width;
                IsVisible = column.IsVisible;
                Header = column.Header == null ? null : column.Header.ToString();
            }
        }

        /// <summary>The column the record belongs to; null after loading until matched.</summary>
        public DataGridViewColumn Column
        {
            get { return m_Column; }
            set { m_Column = value; }
        }

        /// <summary>The column's header text when recorded.</summary>
        public string Header { get; set; }

        /// <summary>The property the column sorts by; it identifies the column.</summary>
        public string SortPropertyName { get; set; }

        /// <summary>The sort direction.</summary>
        public ListSortDirection SortDirection { get; set; }

        /// <summary>The column's place among the sort columns; -1 when not sorted.</summary>
        public int SortOrder { get; set; }

        /// <summary>True when sorted through a related column.</summary>
        public bool IsSortedByRelation { get; set; }

        /// <summary>The width.</summary>
        public double Width { get; set; }

        /// <summary>Whether the column is shown.</summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The header, for lists of columns; empty for the "none" entry.
        /// </summary>
        public override string ToString()
        {
            return Header ?? SortPropertyName ?? string.Empty;
        }
    }
}
