using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Controls
{
public class RowExpander : Control
{
    ///<summary>
    /// The static constructor for RowExpander, which overrides
    /// the DefaultStyleKeyProperty with the type of the class, so that
    /// when the default style is chosen, it is filtered by type.
    ///</summary>
    static RowExpander()
    {
        // Without this override the control would resolve to the plain Control style, and the
        // theme style keyed by RowExpander would not apply.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(RowExpander),
        new FrameworkPropertyMetadata(typeof(RowExpander)));
    }
}
}
