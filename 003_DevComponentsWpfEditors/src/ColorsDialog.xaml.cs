/*
 * Hosts a modal color picker where a comb, a blender, a contrast control and three R, G, B number
 * inputs all edit one nullable SelectedColor. Each source writes into SelectedColor, whose change
 * callback rebuilds the preview brush and pushes the channels back into the inputs. The channel
 * handlers ignore values the color already holds, so that round trip settles. CurrentColor is a
 * separate color that only feeds its own brush. OK and Cancel set DialogResult, and a caller such
 * as ColorItemSelector reads SelectedColor only when the result is true.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Represent color selector dialog.
    /// </summary>
    public partial class ColorsDialog : Window
    {
        /// <summary>
        /// Gets or sets the current color represented by PreviousColorControl
        /// </summary>
        public Color CurrentColor
        {
            get { return (Color)GetValue(CurrentColorProperty); }
            set { SetValue(CurrentColorProperty, value); }
        }

        /// <summary>
        /// Identifies the CurrentColor dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentColorProperty = DependencyProperty.Register("CurrentColor", typeof(Color), typeof(ColorsDialog), new UIPropertyMetadata(Colors.White, new PropertyChangedCallback(OnCurrentColorChanged)));
        /// <summary>
        /// CurrentColorProperty property changed handler.
        /// </summary>
        /// <param name="o">ColorsDialog that changed its CurrentColor.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnCurrentColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorsDialog obj = o as ColorsDialog;
            if (obj != null)
                obj.OnCurrentColorChanged((Color)e.OldValue, (Color)e.NewValue);
        }
        /// <summary>
        /// Called when CurrentColor property changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnCurrentColorChanged(Color oldValue, Color newValue)
        {
            // A new brush is built on each change. The callback runs only when the value differs,
            // so CurrentColorBrush stays null while CurrentColor keeps its White default, and
            // setting it to White changes nothing.
            CurrentColorBrush = new SolidColorBrush(newValue);
        }

        private static readonly DependencyPropertyKey CurrentColorBrushPropertyKey = DependencyProperty.RegisterReadOnly("CurrentColorBrush", typeof(Brush), typeof(ColorsDialog), new UIPropertyMetadata(null));
        /// <summary>
        /// Identifies the CurrentColorBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentColorBrushProperty = CurrentColorBrushPropertyKey.DependencyProperty;
        /// <summary>
        /// Gets current color brush.
        /// </summary>
        public Brush CurrentColorBrush
        {
            // Read-only to outside code; within this class only OnCurrentColorChanged sets it.
            get { return (Brush)GetValue(CurrentColorBrushProperty); }
            internal set { SetValue(CurrentColorBrushPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the selected color.
        /// </summary>
        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectedColor dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorsDialog), new UIPropertyMetadata(null, new PropertyChangedCallback(OnSelectedColorChanged)));
        /// <summary>
        /// SelectedColorProperty property changed handler.
        /// </summary>
        /// <param name="o">ColorsDialog that changed its SelectedColor.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ColorsDialog obj = o as ColorsDialog;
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
            // Null empties both the preview and the inputs, and the channel handlers then treat
            // that as nothing to apply.
            if (newValue == null)
            {
                SelectedColorBrush = null;
                RedInput.Value = null;
                GreenInput.Value = null;
                BlueInput.Value = null;
            }
            else
            {
                SelectedColorBrush = new SolidColorBrush(newValue.Value);
                // Channels are copied in as bytes 0 to 255. Alpha has no input and is kept only in
                // SelectedColor.
                RedInput.Value = newValue.Value.R;
                GreenInput.Value = newValue.Value.G;
                BlueInput.Value = newValue.Value.B;
            }
        }

        private static readonly DependencyPropertyKey SelectedColorBrushPropertyKey = DependencyProperty.RegisterReadOnly("SelectedColorBrush", typeof(Brush), typeof(ColorsDialog), new UIPropertyMetadata(null));
        /// <summary>
        /// Identifies the SelectedColorBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedColorBrushProperty = SelectedColorBrushPropertyKey.DependencyProperty;
        /// <summary>
        /// Gets selected color brush.
        /// </summary>
        public Brush SelectedColorBrush
        {
            // Set only by OnSelectedColorChanged within this class, and null while no color is
            // selected.
            get { return (Brush)GetValue(SelectedColorBrushProperty); }
            internal set { SetValue(SelectedColorBrushPropertyKey, value); }
        }

        /// <summary>
        /// Initializes a new instance of the ColorsDialog class.
        /// </summary>
        public ColorsDialog()
        {
            // Builds the XAML tree that creates RedInput, GreenInput, BlueInput and the picker
            // controls. The callbacks above dereference those fields, so SelectedColor must not
            // change before this runs.
            InitializeComponent();
        }

        /// <summary>
        /// The picker handlers copy the child control's color into SelectedColor. They only read
        /// the child and never write back to it.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void ColorComb_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            SelectedColor = ColorComb1.SelectedColor;
        }

        [Obfuscation(Exclude = true)]
        public void ColorBlender1_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            SelectedColor = ColorBlender1.SelectedColor;
        }

        [Obfuscation(Exclude = true)]
        public void ColorContrast1_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            SelectedColor = ColorContrast1.SelectedColor;
        }

        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog closes it and makes ShowDialog
        /// return this value.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// False closes the dialog, and ColorItemSelector then leaves its color unchanged.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// Red input changed.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void RedInputValueChanged(object sender, RoutedEventArgs e)
        {
            // The sender is cast directly, so this handler must be wired only to an IntegerInput.
            IntegerInput input = (IntegerInput)sender;
            if (SelectedColor == null && input.Value == null)
                return;
            // With no color yet, editing one channel starts from opaque white. For example,
            // setting Red to 10 yields ARGB (255, 10, 255, 255), which then fills Green and Blue
            // with 255.
            Color c = SelectedColor == null ? Color.FromArgb(255, 255, 255, 255) : SelectedColor.Value;
            // An empty input leaves the color alone. A value equal to the current channel, such as
            // one just copied in by OnSelectedColorChanged, changes nothing, so the round trip
            // ends here.
            if (input.Value != null && input.Value != c.R)
            {
                // Only red is replaced; alpha, green and blue are carried over.
                SelectedColor = Color.FromArgb(c.A, (byte)input.Value.Value, c.G, c.B);
            }
        }
        /// <summary>
        /// Blue input changed.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void BlueInputValueChanged(object sender, RoutedEventArgs e)
        {
            // Follows the same steps as the red handler, applied to the blue channel.
            IntegerInput input = (IntegerInput)sender;
            if (SelectedColor == null && input.Value == null)
                return;
            Color c = SelectedColor == null ? Color.FromArgb(255, 255, 255, 255) : SelectedColor.Value;
            if (input.Value != null && input.Value != c.B)
            {
                // Alpha, red and green are kept from the current color.
                SelectedColor = Color.FromArgb(c.A, c.R, c.G, (byte)input.Value.Value);
            }
        }
        /// <summary>
        /// Green input changed.
        /// </summary>
        [Obfuscation(Exclude = true)]
        public void GreenInputValueChanged(object sender, RoutedEventArgs e)
        {
            // Follows the same steps as the red handler, applied to the green channel.
            IntegerInput input = (IntegerInput)sender;
            if (SelectedColor == null && input.Value == null)
                return;
            Color c = SelectedColor == null ? Color.FromArgb(255, 255, 255, 255) : SelectedColor.Value;
            if (input.Value != null && input.Value != c.G)
            {
                // Alpha, red and blue are kept from the current color.
                SelectedColor = Color.FromArgb(c.A, c.R, (byte)input.Value.Value, c.B);
            }
        }
    }
}
