/*
 * A spin box for decimal values. Value is coerced into Minimum..Maximum, and a change to either
 * bound re-coerces it. Every change of Value rewrites the text box in the current culture. Typed
 * text reaches Value only through Commit, which runs on Enter, on loss of focus and before an
 * arrow-key step. The repeat buttons and arrow keys add or subtract Increment and rely on the same
 * coercion for clamping.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CommonUI.Controls
{
    /// <summary>
    /// A number box with up and down buttons; the value stays between Minimum and Maximum and
    /// moves by Increment (also with the arrow keys).
    /// </summary>
    public class NumericUpDown : UserControl
    {
        /// <summary>The value.</summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        /// <summary>The lowest value.</summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, OnRangeChanged));

        /// <summary>The highest value.</summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(100m, OnRangeChanged));

        /// <summary>The step of the buttons and arrow keys.</summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register("Increment", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(1m));

        private readonly TextBox m_Text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center, MinWidth = 40 };

        /// <summary>Builds the box and its buttons.</summary>
        public NumericUpDown()
        {
            // The buttons never take keyboard focus, so clicking one leaves focus where it was.
            // Holding a button down repeats its Click.
            RepeatButton up = new RepeatButton { Content = "\u25B2", FontSize = 6, Focusable = false };
            RepeatButton down = new RepeatButton { Content = "\u25BC", FontSize = 6, Focusable = false };
            up.Click += delegate { Value += Increment; };
            down.Click += delegate { Value -= Increment; };
            UniformGrid buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(m_Text);
            Content = panel;
            m_Text.LostKeyboardFocus += delegate { Commit(); };
            m_Text.PreviewKeyDown += OnTextKeyDown;
            // The change callback does not run for the default value, so the initial text has to
            // be written here.
            m_Text.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>The value.</summary>
        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>The lowest value.</summary>
        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>The highest value.</summary>
        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>The step.</summary>
        public decimal Increment
        {
            get { return (decimal)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Commits first so the step starts from the typed number: text "5" with Value 3
                // and Increment 1 gives 6 on Up, not 4.
                Commit();
                Value += e.Key == Key.Up ? Increment : -Increment;
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                Commit();
            }
        }

        private void Commit()
        {
            decimal typed;
            // NumberStyles.Number accepts a sign, group separators and a decimal point in the
            // current culture. Text that does not parse leaves Value unchanged.
            if (decimal.TryParse(m_Text.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
            {
                Value = typed;
            }
            // Always rewrites the text, because the change callback does not fire when the coerced
            // value equals the old one. With Maximum 100 and Value already 100, typing 150 leaves
            // Value at 100, and only this line replaces "150" with "100". Unparsable text is reset
            // to the current value the same way.
            m_Text.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            NumericUpDown box = (NumericUpDown)d;
            // Applies Min first, then Max, so if Minimum exceeds Maximum the result is Minimum.
            // For example, Minimum 10, Maximum 5 and value 7 give Max(10, Min(5, 7)) = 10.
            return Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).m_Text.Text = ((decimal)e.NewValue).ToString(CultureInfo.CurrentCulture);
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Re-coercion starts from the value last set, so a value cut by an old bound can come
            // back. Maximum 100 turns a set value of 150 into 100, and raising Maximum to 200
            // brings Value back to 150.
            d.CoerceValue(ValueProperty);
        }
    }
}
