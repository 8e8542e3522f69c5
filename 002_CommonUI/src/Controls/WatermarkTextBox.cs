/*
 * TextBox with a WatermarkText dependency property. The static constructor keys its default style
 * to this type. The class itself only stores the text and draws nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Controls
{
public class WatermarkTextBox : TextBox
{
    public static readonly DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", typeof(string), typeof(WatermarkTextBox));
    public string WatermarkText
    {
        get { return (string)GetValue(WatermarkTextProperty); }
        set { SetValue(WatermarkTextProperty, value); }
    }

    static WatermarkTextBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(WatermarkTextBox), new FrameworkPropertyMetadata(typeof(WatermarkTextBox)));
    }
}
}
