/*
 * Lets a Run's text be set through a bindable dependency property. Whenever BoundText changes, its
 * change callback copies the new string into the Run's inherited Text property.
 */
namespace CommonUI.Util
{
  using System.Windows;
  using TORRILOR.Skinning;
  using System.Windows.Documents;

  public class BindableRun : Run
  {
    public static readonly DependencyProperty BoundTextProperty =
         DependencyProperty.Register("BoundText", typeof(string), typeof(BindableRun), new PropertyMetadata(onBoundTextChanged));

    public string BoundText
    {
      get { return (string)GetValue(BoundTextProperty); }
      set { SetValue(BoundTextProperty, value); }
    }

    private static void onBoundTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((Run)d).Text = (string)e.NewValue;
    }
  }
}
