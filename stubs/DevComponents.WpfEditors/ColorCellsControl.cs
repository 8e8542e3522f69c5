// Stand-in helper for the third-party editors library's color pickers (ColorComb, ColorContrast,
// ColorBlender, missing from the first commit): a grid of CombCells; picking one sets SelectedColor
// and raises SelectedColorChanged.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Base of the controls that offer colors as a grid of cells.
    /// </summary>
    public abstract class ColorCellsControl : Border
    {
        private readonly UniformGrid m_Cells = new UniformGrid();
        private bool m_Updating;

        /// <summary>
        /// Identifies the SelectedColor dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorCellsControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        /// <summary>
        /// Gets or sets the color picked in the control.
        /// </summary>
        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectedColorChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ColorCellsControl));

        /// <summary>
        /// Occurs when SelectedColor changes.
        /// </summary>
        public event RoutedEventHandler SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorCellsControl c = (ColorCellsControl)o;
            c.SyncCells();
            c.RaiseEvent(new RoutedEventArgs(SelectedColorChangedEvent, c));
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected ColorCellsControl()
        {
            Child = m_Cells;
            Margin = new Thickness(2);
            AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnCellSelected));
        }

        /// <summary>
        /// Gets the number of cell columns.
        /// </summary>
        protected abstract int Columns { get; }

        /// <summary>
        /// Gets the colors offered, in row order.
        /// </summary>
        protected abstract IEnumerable<Color> GetColors();

        /// <summary>
        /// Builds the cells once the control's properties are set.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            RebuildCells();
        }

        /// <summary>
        /// Rebuilds the cells from GetColors.
        /// </summary>
        protected void RebuildCells()
        {
            m_Cells.Children.Clear();
            m_Cells.Columns = Columns;
            foreach (Color c in GetColors())
                m_Cells.Children.Add(new CombCell { Color = c, Width = 14, Height = 14, Margin = new Thickness(1) });
            SyncCells();
        }

        private void SyncCells()
        {
            m_Updating = true;
            try
            {
                foreach (CombCell cell in m_Cells.Children)
                    cell.IsSelected = SelectedColor.HasValue && cell.Color == SelectedColor.Value;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void OnCellSelected(object sender, RoutedEventArgs e)
        {
            CombCell cell = e.OriginalSource as CombCell;
            e.Handled = true;
            if (cell == null || m_Updating)
                return;
            SelectedColor = cell.Color;
        }

        /// <summary>
        /// Returns the color of the given hue (0-360), saturation and lightness (0-1).
        /// </summary>
        internal static Color FromHsl(double h, double s, double l)
        {
            double c = (1 - System.Math.Abs(2 * l - 1)) * s;
            double x = c * (1 - System.Math.Abs(h / 60 % 2 - 1));
            double m = l - c / 2;
            double r = 0, g = 0, b = 0;
            switch ((int)(h / 60) % 6)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            return Color.FromRgb((byte)System.Math.Round((r + m) * 255), (byte)System.Math.Round((g + m) * 255), (byte)System.Math.Round((b + m) * 255));
        }
    }
}
