/*
 * Extends a grid view column with sort, filter and visibility settings held as dependency
 * properties, so they can be set in XAML or bound. A change to IsSortedByRelation, IsVisible,
 * SortDirection or SortOrder goes to a static callback that recovers the owning column. That
 * callback raises the column's matching event from its own WeakEvent field, and the event
 * accessors only add and remove handlers on that field. A PropertyChangeNotifier built on
 * WidthProperty in the constructor has its ValueChanged forwarded as WidthChanged. The string
 * properties and FirstSortDirection have no callback and raise nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using TORRILOR.Util;

namespace CommonUI.Controls
{
    /// <summary>
    /// Adds settings only; it overrides nothing from GridViewColumn, so layout and cell rendering
    /// stay those of the base column.
    /// </summary>
    public class DataGridViewColumn : GridViewColumn
    {
        /// <summary>
        /// Defaults to false. On a change, the callback hands the old and new value to
        /// IsSortedByRelationChanged subscribers.
        /// </summary>
        public static readonly DependencyProperty IsSortedByRelationProperty = DependencyProperty.Register(
            "IsSortedByRelation",
            typeof(bool),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(false, OnIsSortedByRelationChanged));

        public bool IsSortedByRelation
        {
            get { return (bool)GetValue(IsSortedByRelationProperty); }
            set { SetValue(IsSortedByRelationProperty, value); }
        }

         /// <summary>
         /// The callback is static because it is registered once for the type. The cast recovers
         /// the instance, and the null check makes a non-column sender a no-op.
         /// </summary>
         private static void OnIsSortedByRelationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var column = d as DataGridViewColumn;
            if (column == null)
                return;

            column.m_IsSortedByRelationChanged.Raise(column, e);
        }

        /// <summary>
        /// The custom accessors keep handlers in the WeakEvent field rather than a generated
        /// delegate field, so Raise in the callback reaches every handler added here.
        /// </summary>
        public event DependencyPropertyChangedEventHandler IsSortedByRelationChanged
        {
            add { m_IsSortedByRelationChanged.Add(value); }
            remove { m_IsSortedByRelationChanged.Remove(value); }
        }
        /// <summary>
        /// Initialized with the instance, so it exists before any value can change, including
        /// values set from XAML after construction.
        /// </summary>
        private WeakEvent<DependencyPropertyChangedEventArgs> m_IsSortedByRelationChanged = new WeakEvent<DependencyPropertyChangedEventArgs>();

        /// <summary>
        /// Defaults to true, so columns start visible. This class does not hide anything itself; it
        /// only reports the change through IsVisibleChanged.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible",
            typeof(bool),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(true, OnIsVisibleChanged));

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var column = d as DataGridViewColumn;
            if (column == null)
                return;

            column.m_IsVisibleChanged.Raise(column, e);
        }

        public event DependencyPropertyChangedEventHandler IsVisibleChanged
        {
            add { m_IsVisibleChanged.Add(value); }
            remove { m_IsVisibleChanged.Remove(value); }
        }
        private WeakEvent<DependencyPropertyChangedEventArgs> m_IsVisibleChanged = new WeakEvent<DependencyPropertyChangedEventArgs>();

        /// <summary>
        /// Defaults to Ascending. Unlike FirstSortDirection, this property reports its changes
        /// through SortDirectionChanged.
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty = DependencyProperty.Register(
            "SortDirection",
            typeof(ListSortDirection),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(ListSortDirection.Ascending, OnSortDirectionChanged));

        public ListSortDirection SortDirection
        {
            get { return (ListSortDirection)GetValue(SortDirectionProperty); }
            set { SetValue(SortDirectionProperty, value); }
        }

        private static void OnSortDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var col = d as DataGridViewColumn;
            if (col == null)
                return;

            col.m_SortDirectionChanged.Raise(col, e);
        }

        public event DependencyPropertyChangedEventHandler SortDirectionChanged
        {
            add { m_SortDirectionChanged.Add(value); }
            remove { m_SortDirectionChanged.Remove(value); }
        }
        private WeakEvent<DependencyPropertyChangedEventArgs> m_SortDirectionChanged = new WeakEvent<DependencyPropertyChangedEventArgs>();

        /// <summary>
        /// Defaults to -1. The value is not range-checked: any int is stored and reported through
        /// SortOrderChanged.
        /// </summary>
        public static readonly DependencyProperty SortOrderProperty = DependencyProperty.Register(
            "SortOrder",
            typeof(int),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(-1, OnSortOrderChanged));

        public int SortOrder
        {
            get { return (int)GetValue(SortOrderProperty); }
            set { SetValue(SortOrderProperty, value); }
        }

        private static void OnSortOrderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var col = d as DataGridViewColumn;
            if (col == null)
                return;

            col.m_SortOrderChanged.Raise(col, e);
        }

        public event DependencyPropertyChangedEventHandler SortOrderChanged
        {
            add { m_SortOrderChanged.Add(value); }
            remove { m_SortOrderChanged.Remove(value); }
        }
        private WeakEvent<DependencyPropertyChangedEventArgs> m_SortOrderChanged = new WeakEvent<DependencyPropertyChangedEventArgs>();

        /// <summary>
        /// Empty string by default rather than null, and no change callback, so a reader must fetch
        /// the current value when it needs it.
        /// </summary>
        public static readonly DependencyProperty SortPropertyNameProperty = DependencyProperty.Register(
            "SortPropertyName",
            typeof(string),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(String.Empty));

        public string SortPropertyName
        {
            get { return (string)GetValue(SortPropertyNameProperty); }
            set { SetValue(SortPropertyNameProperty, value); }
        }

        /// <summary>
        /// DataGridViewFilteringCtrl uses this as the name of the item property to look up by
        /// reflection. An empty value finds no property there, so every item passes that filter.
        /// </summary>
        public static readonly DependencyProperty FilterPropertyNameProperty = DependencyProperty.Register(
            "FilterPropertyName",
            typeof(string),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(String.Empty));

        public string FilterPropertyName
        {
            get { return (string)GetValue(FilterPropertyNameProperty); }
            set { SetValue(FilterPropertyNameProperty, value); }
        }

        /// <summary>
        /// Defaults to Ascending, and it has no callback.
        /// </summary>
        public static readonly DependencyProperty FirstSortDirectionProperty = DependencyProperty.Register(
            "FirstSortDirection",
            typeof(ListSortDirection),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(ListSortDirection.Ascending));

        public ListSortDirection FirstSortDirection
        {
            get { return (ListSortDirection)GetValue(FirstSortDirectionProperty); }
            set { SetValue(FirstSortDirectionProperty, value); }
        }

        /// <summary>
        /// Held as one string, empty by default, with no change callback.
        /// </summary>
        public static readonly DependencyProperty RelatedSortPropertyNamesProperty = DependencyProperty.Register(
            "RelatedSortPropertyNames",
            typeof(string),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(String.Empty));

        public string RelatedSortPropertyNames
        {
            get { return (string)GetValue(RelatedSortPropertyNamesProperty); }
            set { SetValue(RelatedSortPropertyNamesProperty, value); }
        }

        /// <summary>
        /// Defaults to true. The value is only stored; there is no callback.
        /// </summary>
        public static readonly DependencyProperty AllowUserVisiblityToggleProperty = DependencyProperty.Register(
            "AllowUserVisiblityToggle",
            typeof(bool),
            typeof(DataGridViewColumn),
            new UIPropertyMetadata(true));

        public bool AllowUserVisiblityToggle
        {
            get { return (bool)GetValue(AllowUserVisiblityToggleProperty); }
            set { SetValue(AllowUserVisiblityToggleProperty, value); }
        }

        /// <summary>
        /// Readonly and held for the column's lifetime, so the notifier and its attached handler
        /// stay referenced as long as the column is.
        /// </summary>
        private readonly PropertyChangeNotifier m_WidthChangedNotifier;

        public DataGridViewColumn()
            : base()
        {
            // Built per instance because it needs this. The handler is attached straight after,
            // before any caller can set Width.
            m_WidthChangedNotifier = new PropertyChangeNotifier(this, WidthProperty);
            m_WidthChangedNotifier.ValueChanged += OnWidthChanged;
        }

        private void OnWidthChanged(object sender, EventArgs e)
        {
            // Passes the column as sender, not the notifier, and forwards the notifier's EventArgs
            // unchanged.
            m_WidthChanged.Raise(this, e);
        }

        /// <summary>
        /// A plain EventHandler, unlike the other events, so subscribers get no old or new width
        /// and must read Width themselves.
        /// </summary>
        public event EventHandler WidthChanged
        {
            add { m_WidthChanged.Add(value); }
            remove { m_WidthChanged.Remove(value); }
        }
        private WeakEvent m_WidthChanged = new WeakEvent();
    }
}
