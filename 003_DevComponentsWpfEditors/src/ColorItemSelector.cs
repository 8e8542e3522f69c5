using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Control for selecting colors.
    /// </summary>
    public class ColorItemSelector : Control
    {
        /// <summary>
        /// Identifies the SelectedColorItem Read-Only Dependency Property.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedColorItemPropertyKey = DependencyProperty.RegisterReadOnly("SelectedColorItem", typeof(ColorItem), typeof(ColorItemSelector), new UIPropertyMetadata(null, new PropertyChangedCallback(OnSelectedColorItemChanged)));

        /// <summary>
        /// Identifies the SelectedColorItem Dependency Property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorItemProperty = SelectedColorItemPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets selected item.
        /// </summary>
        public ColorItem SelectedColorItem
        {
            get { return (ColorItem)GetValue(SelectedColorItemProperty); }
            internal set { SetValue(SelectedColorItemPropertyKey, value); }
        }

        /// <summary>
        /// SelectedColorItemProperty property changed handler.
        /// </summary>
        /// <param name="o">ColorItemSelector that changed its SelectedColorItem.</param>
        /// <param name="e">Additional information about the event.</param>
        private static void OnSelectedColorItemChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorItemSelector obj = o as ColorItemSelector;
            if (obj != null)
                obj.OnSelectedColorItemChanged((ColorItem)e.OldValue, (ColorItem)e.NewValue);
        }
        /// <summary>
        /// Called when SelectedColorItem property changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnSelectedColorItemChanged(ColorItem oldValue, ColorItem newValue)
        {
            // Clearing the item resets SelectedColor to Transparent rather than null, unless the
            // item was cleared because SelectedColor has no matching swatch. The equality
            // checks stop SelectedColor from being set again when it already matches, which would
            // otherwise re-run UpdateSelectedColor and raise SelectedColorChanged a second time.
            if (newValue == null)
            {
                if(!_KeepSelectedColor && !SelectedColor.Equals(Colors.Transparent))
                    SelectedColor = Colors.Transparent;
            }
            else
            {
                // This only writes when the color differs. The write raises SelectedColorChanged,
                // and its handler finds that SelectedColorItem already matches, so it returns
                // early.
                if(!SelectedColor.Equals(newValue.Color))
                    SelectedColor = newValue.Color;
            }
        }

        /// <summary>
        /// Identifies the SelectedColor dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorItemSelector), new UIPropertyMetadata(null, new PropertyChangedCallback(OnSelectedColorChanged)));
        /// <summary>
        /// SelectedColorProperty property changed handler.
        /// </summary>
        /// <param name="o">ColorItemSelector that changed its SelectedColor.</param>
        /// <param name="e">Additional information about the event.</param>
        private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorItemSelector obj = o as ColorItemSelector;
            if (obj != null)
                obj.OnSelectedColorChanged((Color?)e.OldValue, (Color?)e.NewValue);
        }
        /// <summary>
        /// Called when SelectedColor property changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnSelectedColorChanged(Color? oldValue, Color? newValue)
        {
            // The swatch is synced before the event is raised, so handlers of SelectedColorChanged
            // see the matching IsSelected state.
            UpdateSelectedColor();
            OnSelectedColorChanged();
        }
        /// <summary>
        /// Gets or sets the color that is currently selected in color item selector.
        /// </summary>
        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectedColorChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ColorItemSelector));
        /// <summary>
        /// Occurs when SelectedColor property value is changed.
        /// </summary>
        public event RoutedEventHandler SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        /// <summary>
        /// Raises the SelectedColorChanged event.
        /// </summary>
        protected virtual void OnSelectedColorChanged()
        {
            RoutedEventArgs ev = new RoutedEventArgs(SelectedColorChangedEvent);
            this.RaiseEvent(ev);
        }

        #region Selection Tracking
        /// <summary>
        /// This tracks which swatch containers are selected and keeps single selection unless
        /// MultiSelection is set. The IsSelecting counter lets re-entrant Selected and Unselected
        /// events be told apart from user actions.
        /// </summary>
        private class SelectionManager
        {
            public bool IsSelecting
            {
                // The counter is nested, so it is true while any Select, Deselect or
                // ClearSelection call is still running, including calls made from inside another.
                get { return _IsSelecting > 0; }
            }

            /// <summary>
            /// When true, multiple items can be selected.
            /// </summary>
            public bool MultiSelection
            {
                get { return _MultiSelection; }
                set { _MultiSelection = value; }
            }

            public void Deselect(FrameworkElement elem)
            {
                BeginSelection();
                try
                {
                    if ((bool)elem.GetValue(Selector.IsSelectedProperty))
                        elem.SetValue(Selector.IsSelectedProperty, false);
                    if (_Selection.Contains(elem))
                        _Selection.Remove(elem);
                }
                finally
                {
                    EndSelection();
                }
            }
            public void Select(FrameworkElement elem)
            {
                BeginSelection();
                try
                {
                    // In single mode the earlier selection is cleared first. Its items raise
                    // Unselected while IsSelecting is positive, so NotifyIsSelectedChanged does
                    // not re-enter the manager.
                    if (!_MultiSelection)
                        ClearSelection();

                    if (!(bool)elem.GetValue(Selector.IsSelectedProperty))
                        elem.SetValue(Selector.IsSelectedProperty, true);
                    if (!_Selection.Contains(elem))
                        _Selection.Add(elem);

                }
                finally
                {
                    EndSelection();
                }
            }
            public void ClearSelection()
            {
                BeginSelection();
                try
                {
                    // This sets IsSelected false with no equality check. Items already false raise
                    // no event because the dependency property does not change.
                    foreach (FrameworkElement fe in _Selection)
                    {
                        fe.SetValue(Selector.IsSelectedProperty, false);
                    }

                    _Selection.Clear();
                }
                finally
                {
                    EndSelection();
                }
            }
            private void BeginSelection()
            {
                ++_IsSelecting;
            }
            private void EndSelection()
            {
                --_IsSelecting;
                // A negative counter means Begin and End calls were unbalanced. Throwing here
                // exposes the mismatch instead of letting IsSelecting report false forever.
                if (_IsSelecting < 0)
                    throw new InvalidOperationException("EndSelection called without corresponding BeginSelection");
            }

            public FrameworkElement[] GetSelectedElements()
            {
                FrameworkElement[] elements = new FrameworkElement[_Selection.Count];
                _Selection.CopyTo(elements);
                return elements;
            }

            private bool _MultiSelection = false;
            private List<FrameworkElement> _Selection = new List<FrameworkElement>();
            private int _IsSelecting = 0;
        }
        #endregion

        /// <summary>
        /// Identifies the MoreColorsButtonVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty MoreColorsButtonVisibilityProperty = DependencyProperty.Register("MoreColorsButtonVisibility", typeof(Visibility), typeof(ColorItemSelector), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Gets or sets More Colors button visibility.
        /// </summary>
        public Visibility MoreColorsButtonVisibility
        {
            get { return (Visibility)GetValue(MoreColorsButtonVisibilityProperty); }
            set { SetValue(MoreColorsButtonVisibilityProperty, value); }
        }

        private Grid _ThemeColorsGrid;
        private Grid _StandardColorsGrid;
        private Button _MoreColorsButton;

        static ColorItemSelector()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorItemSelector), new FrameworkPropertyMetadata(typeof(ColorItemSelector)));
            // Class handlers catch Selected and Unselected bubbling up from any swatch in the
            // template. This is how a clicked ColorItem reaches the selection manager.
            EventManager.RegisterClassHandler(typeof(ColorItemSelector), Selector.SelectedEvent, new RoutedEventHandler(OnSelected));
            EventManager.RegisterClassHandler(typeof(ColorItemSelector), Selector.UnselectedEvent, new RoutedEventHandler(OnUnselected));
        }
        /// <summary>
        /// Called when Template is applied to the control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The handler is unhooked before the parts are looked up again, so re-applying a
            // template does not leave a stale subscription on the old button.
            if (_MoreColorsButton != null)
                _MoreColorsButton.Click -= new RoutedEventHandler(MoreColorsButtonClick);
            _ThemeColorsGrid = GetTemplateChild("PART_GridThemeColors") as Grid;
            _StandardColorsGrid = GetTemplateChild("PART_GridStandardColors") as Grid;
            _MoreColorsButton = GetTemplateChild("PART_MoreColorsButton") as Button;
            if (_MoreColorsButton != null)
                _MoreColorsButton.Click += new RoutedEventHandler(MoreColorsButtonClick);
            // A color set before the template existed could not be matched to a swatch, because
            // the grids were null. It is matched here once the grids are available.
            if (SelectedColor.HasValue)
                UpdateSelectedColor();
            base.OnApplyTemplate();
        }

        void MoreColorsButtonClick(object sender, RoutedEventArgs e)
        {
            ColorsDialog dlg = new ColorsDialog();
            if (SelectedColor.HasValue)
                dlg.CurrentColor = SelectedColor.Value;
            // The new color is applied only when OK was pressed, so DialogResult is true. On
            // Cancel or close, SelectedColor stays as it was.
            bool? result = dlg.ShowDialog();
            if (result.HasValue && result.Value)
            {
                SelectedColor = dlg.SelectedColor;
            }
        }

        private void UpdateSelectedColor()
        {
            // A null SelectedColor is treated as Transparent, which matches what
            // OnSelectedColorItemChanged writes when the item is cleared.
            Color c = SelectedColor != null ? SelectedColor.Value : Colors.Transparent;
            // This early return breaks the loop between SelectedColorItem and SelectedColor,
            // because each changed handler sets the other.
            if (SelectedColorItem != null && SelectedColorItem.Color == c)
                return;

            // Theme swatches are searched before standard ones, and the first match wins. If no
            // swatch matches, the current item is cleared and SelectedColor keeps its value.
            if (_ThemeColorsGrid != null)
            {
                foreach (var child in _ThemeColorsGrid.Children)
                {
                    ColorItem item = child as ColorItem;
                    if (item != null && item.Color == c)
                    {
                        // Setting IsSelected raises Selected. The class handler then selects the
                        // item through the manager and updates SelectedColorItem.
                        item.IsSelected = true;
                        return;
                    }
                }
            }
            if (_StandardColorsGrid != null)
            {
                foreach (var child in _StandardColorsGrid.Children)
                {
                    ColorItem item = child as ColorItem;
                    if (item != null && item.Color == c)
                    {
                        item.IsSelected = true;
                        return;
                    }
                }
            }
            Selection.ClearSelection();
            _KeepSelectedColor = true;
            try
            {
                SelectedColorItem = null;
            }
            finally
            {
                _KeepSelectedColor = false;
            }
        }
        #region Panel Item Selection
        private bool _KeepSelectedColor = false;
        private SelectionManager _Selection = new SelectionManager();
        private SelectionManager Selection { get { return _Selection; } }

        private static void OnSelected(object sender, RoutedEventArgs e)
        {
            ((ColorItemSelector)sender).NotifyIsSelectedChanged(
                e.OriginalSource as FrameworkElement, true, e);
        }

        private static void OnUnselected(object sender, RoutedEventArgs e)
        {
            ((ColorItemSelector)sender).NotifyIsSelectedChanged(
                e.OriginalSource as FrameworkElement, false, e);
        }

        internal void NotifyIsSelectedChanged(FrameworkElement container, bool isSelected, RoutedEventArgs e)
        {
            // When IsSelecting is true, the event was caused by the manager itself. In that case
            // the event is only marked handled, so the selection bookkeeping is not changed twice.
            if (!Selection.IsSelecting && container != null)
            {
                // This is called when an UnselectedEvent bubbles.
                // If the selector itself is creating this (using ClearSelection)
                // we don't want to remove the selection, hence the guard clause.
                if (isSelected)
                    Selection.Select(container);
                else
                    Selection.Deselect(container);

                e.Handled = true;   // the event has been interpreted for the owner 
            }
            else
                e.Handled = true;

            // This runs for every Selected and Unselected event, including ones the manager
            // caused. Only Selected events change SelectedColorItem.
            OnSelectionChanged(container, isSelected);
        }

        protected virtual void OnSelectionChanged(FrameworkElement selectedElement, bool isSelected)
        {
            if (!isSelected)
                return;
            if (selectedElement is ColorItem)
                SelectedColorItem = selectedElement as ColorItem;
            else
                SelectedColorItem = null;
        }
        #endregion
    }
}
