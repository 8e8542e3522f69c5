// Stand-in for the third-party editors library's SelectableControl (missing from the first
// commit): a control with an IsSelected state that raises Selector.Selected/Unselected, which
// ColorItemSelector's class handlers listen for. A left click selects it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Control that can be selected by a click.
    /// </summary>
    public class SelectableControl : Control
    {
        /// <summary>
        /// Identifies the IsSelected dependency property (shared with Selector.IsSelected).
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = Selector.IsSelectedProperty.AddOwner(typeof(SelectableControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender, OnIsSelectedChanged));

        /// <summary>
        /// Gets or sets whether the control is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void OnIsSelectedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SelectableControl c = (SelectableControl)o;
            c.RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? Selector.SelectedEvent : Selector.UnselectedEvent, c));
        }

        /// <summary>
        /// Selects the control when it is clicked.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            IsSelected = true;
            e.Handled = true;
        }
    }
}
