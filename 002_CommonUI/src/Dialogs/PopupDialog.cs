using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using CommonUI.Windows;
using TORRILOR.View;

namespace CommonUI.Dialogs
{
    /// <summary>
    /// A window showing one dialog content. Its title and resizing follow the content; closing the
    /// window closes the content (as Cancel) and the content closing closes the window.
    /// </summary>
    public class PopupDialog : CustomFrameWindow
    {
        private IDialogContent m_Content;

        static PopupDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupDialog), new FrameworkPropertyMetadata(typeof(PopupDialog)));
        }

        /// <summary>
        /// Creates an empty dialog window.
        /// </summary>
        public PopupDialog()
            : base(WindowType.Dialog)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// The content shown.
        /// </summary>
        public IDialogContent DialogContent
        {
            get { return m_Content; }
        }

        /// <summary>
        /// Shows the content in this window.
        /// </summary>
        public void SetContent(IDialogContent content)
        {
            if (m_Content != null)
            {
                m_Content.DialogClosed -= OnContentClosed;
            }
            m_Content = content;
            if (content == null)
            {
                Content = null;
                return;
            }

            if (content.View == null)
            {
                content.View = this;
            }
            Content = content.Control;
            Title = content.Title;
            ResizeMode = content.AllowResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            ShowCloseButton = content.ShowCloseButton;
            content.DialogClosed += OnContentClosed;

            // The title follows the content's, which may be bound to a translation.
            Content.DialogContentBase contentBase = content.Control as Content.DialogContentBase;
            if (contentBase != null)
            {
                SetBinding(TitleProperty, new System.Windows.Data.Binding("Title") { Source = contentBase });
                // A content with its own layout slot keeps its place across openings.
                if (!contentBase.WindowLayoutIdentifier.Equals(CommonUI.Layouts.WindowLayoutIdentifier.Empty))
                {
                    WindowLayoutIdentifier = contentBase.WindowLayoutIdentifier;
                }
            }
        }

        /// <summary>
        /// A dialog closes only when its content allows it.
        /// </summary>
        public override bool CanClose()
        {
            return (m_Content == null || m_Content.IsClosed || m_Content.CanClose()) && base.CanClose();
        }

        /// <summary>
        /// Closing the window closes an open content as cancelled.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (m_Content != null && !m_Content.IsClosed)
            {
                m_Content.DialogClosed -= OnContentClosed;
                m_Content.Close(PDialogResult.Cancel);
            }
        }

        private void OnContentClosed(object sender, EventArgs e)
        {
            m_Content.DialogClosed -= OnContentClosed;
            if (!IsClosingOrClosed)
            {
                Close();
            }
        }
    }
}
