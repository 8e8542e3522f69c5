using System;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Localization;
using TORRILOR.View;

namespace CommonUI.Dialogs.Content
{
    /// <summary>
    /// A message with the buttons a PMessageBoxButton names; each button closes the dialog with its
    /// result.
    /// </summary>
    public class MessageBoxContent : DialogContentBase
    {
        private readonly StackPanel m_Buttons = new StackPanel();
        private Button m_OkButton;

        /// <summary>
        /// Builds the message box.
        /// </summary>
        public MessageBoxContent(TranslatedText message, TranslatedText caption, PMessageBoxButton buttons)
        {
            Title = caption == null ? string.Empty : caption.Translation;
            AllowResize = false;
            MinWidth = 280;

            TextBlock text = new TextBlock();
            text.Text = message == null ? string.Empty : message.Translation;
            text.TextWrapping = TextWrapping.Wrap;
            text.MaxWidth = 480;
            text.Margin = new Thickness(12);

            m_Buttons.Orientation = Orientation.Horizontal;
            m_Buttons.HorizontalAlignment = HorizontalAlignment.Right;
            m_Buttons.Margin = new Thickness(8);

            switch (buttons)
            {
                case PMessageBoxButton.OKCancel:
                    m_OkButton = AddButton("OK", PDialogResult.OK, true, false);
                    AddButton("Cancel", PDialogResult.Cancel, false, true);
                    break;
                case PMessageBoxButton.OkCancelRetry:
                    m_OkButton = AddButton("OK", PDialogResult.OK, true, false);
                    AddButton("Cancel", PDialogResult.Cancel, false, true);
                    AddButton("Retry", PDialogResult.Retry, false, false);
                    break;
                case PMessageBoxButton.YesNoCancel:
                    AddButton(new TranslatedText(TranslationId.Yes).Translation, PDialogResult.Yes, true, false);
                    AddButton(new TranslatedText(TranslationId.No).Translation, PDialogResult.No, false, false);
                    AddButton("Cancel", PDialogResult.Cancel, false, true);
                    break;
                case PMessageBoxButton.YesNo:
                    AddButton(new TranslatedText(TranslationId.Yes).Translation, PDialogResult.Yes, true, false);
                    AddButton(new TranslatedText(TranslationId.No).Translation, PDialogResult.No, false, true);
                    break;
                case PMessageBoxButton.YesOnly:
                    AddButton(new TranslatedText(TranslationId.Yes).Translation, PDialogResult.Yes, true, true);
                    break;
                default:
                    m_OkButton = AddButton("OK", PDialogResult.OK, true, true);
                    break;
            }

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(m_Buttons, Dock.Bottom);
            panel.Children.Add(m_Buttons);
            panel.Children.Add(text);
            Content = panel;
        }

        /// <summary>
        /// The OK button, or null when the box has none.
        /// </summary>
        public Button GetOkButton()
        {
            return m_OkButton;
        }

        private Button AddButton(string text, PDialogResult result, bool isDefault, bool isCancel)
        {
            Button button = new Button();
            button.Content = text;
            button.MinWidth = 75;
            button.Margin = new Thickness(4, 0, 0, 0);
            button.IsDefault = isDefault;
            button.IsCancel = isCancel;
            button.Click += (sender, e) => Close(result);
            m_Buttons.Children.Add(button);
            return button;
        }
    }
}
