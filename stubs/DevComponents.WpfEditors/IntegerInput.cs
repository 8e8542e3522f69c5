// Stand-in for the third-party editors library's IntegerInput (missing from the first commit): the
// integer entry control of the color dialog, the EditorIntegerInput primitive with a border.
using System.Windows;
using System.Windows.Media;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Control for entering an integer.
    /// </summary>
    public class IntegerInput : EditorIntegerInput
    {
        /// <summary>
        /// Initializes a new instance of the IntegerInput class.
        /// </summary>
        public IntegerInput()
        {
            MinWidth = 40;
            Margin = new Thickness(2);
            Background = Brushes.White;
        }

        /// <summary>
        /// Draws the value and a one pixel border around it.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            Brush border = TryFindResource(EditColors.BorderBrushKey) as Brush ?? SystemColors.ControlDarkBrush;
            Rect r = new Rect(RenderSize);
            r.Inflate(-0.5, -0.5);
            if (r.Width > 0 && r.Height > 0)
                dc.DrawRectangle(null, new Pen(border, 1), r);
        }
    }
}
