using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Attached behaviour that puts a text box in overtype mode: a typed character replaces the one
    /// after the caret instead of being inserted before it.
    /// </summary>
    public static class TextBoxTextOverrideBehavior
    {
        /// <summary>
        /// Represents the AlwaysOverride attached property.
        /// </summary>
        public static readonly DependencyProperty AlwaysOverrideProperty = DependencyProperty.RegisterAttached("AlwaysOverride",
            typeof(bool), typeof(TextBoxTextOverrideBehavior), new PropertyMetadata(false, OnAlwaysOverrideChanged));

        /// <summary>
        /// Turns overtype mode on or off for the text box.
        /// </summary>
        public static void SetAlwaysOverride(TextBox textBox, bool value)
        {
            textBox.SetValue(AlwaysOverrideProperty, value);
        }

        private static void OnAlwaysOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if (textBox == null)
            {
                return;
            }
            textBox.PreviewTextInput -= OnPreviewTextInput;
            if ((bool)e.NewValue)
            {
                textBox.PreviewTextInput += OnPreviewTextInput;
            }
        }

        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // With no selection, the characters after the caret that the input will cover are
            // selected so the input replaces them.
            if (textBox.SelectionLength == 0 && textBox.CaretIndex < textBox.Text.Length)
            {
                textBox.Select(textBox.CaretIndex, System.Math.Min(e.Text.Length, textBox.Text.Length - textBox.CaretIndex));
            }
        }
    }
}
