using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonUI.Debug
{
    /// <summary>
    /// An input test: lists the keys and mouse buttons pressed over the window.
    /// </summary>
    public class DebugDirectInputDlg : Window
    {
        private readonly ListBox m_Events = new ListBox();

        /// <summary>Creates the window.</summary>
        public DebugDirectInputDlg()
        {
            Title = "Input test";
            Width = 400;
            Height = 400;
            Content = m_Events;
            PreviewKeyDown += delegate(object sender, KeyEventArgs e) { Add("Key down: " + (e.Key == Key.System ? e.SystemKey : e.Key) + " " + Keyboard.Modifiers); };
            PreviewKeyUp += delegate(object sender, KeyEventArgs e) { Add("Key up: " + (e.Key == Key.System ? e.SystemKey : e.Key)); };
            PreviewMouseDown += delegate(object sender, MouseButtonEventArgs e) { Add("Mouse down: " + e.ChangedButton + " at " + e.GetPosition(this)); };
            PreviewMouseWheel += delegate(object sender, MouseWheelEventArgs e) { Add("Wheel: " + e.Delta); };
        }

        private void Add(string text)
        {
            m_Events.Items.Add(DateTime.Now.ToString("HH:mm:ss.fff") + "  " + text);
            m_Events.ScrollIntoView(m_Events.Items[m_Events.Items.Count - 1]);
        }
    }
}
