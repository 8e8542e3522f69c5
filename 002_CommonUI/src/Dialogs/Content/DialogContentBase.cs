using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using CommonUI.Layouts;
using TORRILOR.Util;
using TORRILOR.View;

namespace CommonUI.Dialogs.Content
{
    /// <summary>
    /// Base of the dialog contents: a user control that a window shows in a popup or embedded, that
    /// closes once with a result, and runs its close actions and DialogClosed then.
    /// </summary>
    public class DialogContentBase : UserControl, IDialogContent
    {
        /// <summary>
        /// The dialog's title.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(DialogContentBase), new FrameworkPropertyMetadata(string.Empty));

        private readonly List<TORRILOR.Util.Action> m_CloseActions = new List<TORRILOR.Util.Action>();
        private bool m_bAllowResize = true;
        private bool m_bShowCloseButton = true;
        private bool m_bDialogVisible = true;
        private bool m_bClosed;
        private EventHandler m_DialogClosed;

        /// <summary>
        /// Creates a content with no layout slot of its own.
        /// </summary>
        public DialogContentBase()
            : this(WindowLayoutIdentifier.Empty)
        {
        }

        /// <summary>
        /// Creates a content whose window keeps its place in the window layouts under the id.
        /// </summary>
        public DialogContentBase(WindowLayoutIdentifier windowLayoutIdentifier)
        {
            WindowLayoutIdentifier = windowLayoutIdentifier;
        }

        /// <summary>
        /// Raised once, when the dialog closes; a handler added to a closed dialog runs at once, as
        /// close actions do (a modal dialog has closed when its ShowDialog returns).
        /// </summary>
        public event EventHandler DialogClosed
        {
            add
            {
                if (m_bClosed)
                {
                    value(this, EventArgs.Empty);
                    return;
                }
                m_DialogClosed += value;
            }
            remove { m_DialogClosed -= value; }
        }

        /// <summary>Raised when IsDialogVisible changes.</summary>
        public event EventHandler DialogVisibilityChanged;

        /// <summary>The layout slot of the dialog's window.</summary>
        public WindowLayoutIdentifier WindowLayoutIdentifier { get; private set; }

        /// <summary>The window or service showing the dialog.</summary>
        public IView View { get; set; }

        /// <summary>The control shown: the content itself.</summary>
        public object Control
        {
            get { return this; }
        }

        /// <summary>The dialog's title.</summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>True when the user may resize the dialog.</summary>
        public bool AllowResize
        {
            get { return m_bAllowResize; }
            set { m_bAllowResize = value; }
        }

        /// <summary>False when a window shows at most one dialog of this type.</summary>
        public virtual bool AllowMultipleInstances
        {
            get { return false; }
        }

        /// <summary>The result the dialog closed with; Cancel until then.</summary>
        public PDialogResult DialogContentResult { get; protected set; }

        /// <summary>True when shown as a tool window.</summary>
        public bool IsToolWindow { get; set; }

        /// <summary>True when the dialog shows its close button.</summary>
        public bool ShowCloseButton
        {
            get { return m_bShowCloseButton; }
            set { m_bShowCloseButton = value; }
        }

        /// <summary>Whether the dialog is shown; hiding it does not close it.</summary>
        public bool IsDialogVisible
        {
            get { return m_bDialogVisible; }
            set
            {
                if (m_bDialogVisible == value)
                {
                    return;
                }
                m_bDialogVisible = value;
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                Window window = Window.GetWindow(this);
                if (window != null && window.Content == this)
                {
                    window.Visibility = Visibility;
                }
                EventHandler handler = DialogVisibilityChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>True once the dialog has closed.</summary>
        public bool IsClosed
        {
            get { return m_bClosed; }
        }

        /// <summary>
        /// Returns false to keep the dialog open.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Closes the dialog with the result: the result is kept, the close actions run in the order
        /// added, then DialogClosed is raised. Later calls do nothing.
        /// </summary>
        public virtual void Close(PDialogResult result)
        {
            if (m_bClosed)
            {
                return;
            }
            m_bClosed = true;
            DialogContentResult = result;

            TORRILOR.Util.Action[] actions;
            lock (m_CloseActions)
            {
                actions = m_CloseActions.ToArray();
                m_CloseActions.Clear();
            }
            foreach (TORRILOR.Util.Action action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Dialog close action failed");
                }
            }

            EventHandler handler = m_DialogClosed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds an action to run when the dialog closes; on a closed dialog it runs at once.
        /// </summary>
        public void AddCloseAction(TORRILOR.Util.Action action)
        {
            if (action == null)
            {
                return;
            }
            lock (m_CloseActions)
            {
                if (!m_bClosed)
                {
                    m_CloseActions.Add(action);
                    return;
                }
            }
            action();
        }
    }
}
