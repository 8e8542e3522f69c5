/*
 * Hosts one dialog content object inside this control's own template instead of a separate
 * floating window, and sizes the control around it. OnApplyTemplate must run first: it finds the
 * PART_ContentPlaceHolder panel, and until that panel exists SetContent does nothing. SetContent
 * detaches any previous content, adds the new content's control to the panel, derives minimum
 * sizes from it and subscribes to its DialogClosed event. When the hosted content raises that
 * event, content_CloseDialog removes the control, clears DialogContent and hides this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Util;
using TORRILOR.View;


namespace CommonUI.Dialogs
{
    /// <summary>
    /// EmbeddedDialog Control.
    /// This control is used to display the dialog as a embedded control, as opposed
    /// to the system dialog's default, which is floating. 
    /// This control is intended mostly for collapsible user interface dialogs.
    /// </summary>
    public class EmbeddedDialog : ContentControl
    {
        #region Constructors (2)
        static EmbeddedDialog()
        {
            // The property is registered to affect measure, arrange and render, so replacing the
            // content triggers a new layout pass. The default style key lets the theme style,
            // which supplies the template with the placeholder panel, apply to this type.
            DialogContentProperty = DependencyProperty.Register(
                "IDialogContent", typeof(IDialogContent), typeof(EmbeddedDialog),
                new FrameworkPropertyMetadata((object)null,(
                    FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.AffectsArrange |
                    FrameworkPropertyMetadataOptions.AffectsRender)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EmbeddedDialog),
                new FrameworkPropertyMetadata(typeof(EmbeddedDialog)));
        }

        public EmbeddedDialog()
        {
            // The handler delegate is created once and kept, so SetContent can subscribe and
            // unsubscribe with a matching delegate.
            m_CloseCallback = new EventHandler(content_CloseDialog);
        }
        #endregion Constructors

        #region Properties (1)

        public IDialogContent DialogContent
        {
            get
            {
                return (IDialogContent)this.GetValue(DialogContentProperty);
            }
            // Outside callers cannot set this; it changes only through SetContent and the close
            // handler.
            protected set { SetValue(DialogContentProperty, value); }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (1) 
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // This is null when the template has no Panel by that name, and both SetContent and
            // the close handler then return without doing anything.
            m_contentPlaceHolder = Template.FindName("PART_ContentPlaceHolder", this) as Panel;
        }


        // Private Methods (1) 

        /// <summary>
        /// When our content closes, call this.
        /// </summary>
        private void content_CloseDialog(object sender, EventArgs e)
        {
            // Only the currently hosted content may close the dialog; events from any other sender
            // are ignored.
            if(sender != DialogContent)
                return;

            if (m_contentPlaceHolder == null || DialogContent == null)
                return;

            m_contentPlaceHolder.Children.Remove(DialogContent.Control as Control);
            DialogContent = null;
            
            // Hidden, unlike Collapsed, keeps the control's layout space reserved.
            this.Visibility = Visibility.Hidden;
        }

        #endregion Methods

        #region Fields (4) 

        // Using a DependencyProperty as the backing store for DialogContent.
        // same purpose due to public API's for dialog service.
        public static readonly DependencyProperty DialogContentProperty;

        // The size of the dialogs borders before attempting to render content.
        private const int MIN_WIDTH = 125;
        private const int MIN_HEIGHT = 100;
        private const int BORDER_HEIGHT = 5;
        private const int BORDER_WIDTH = 5;
        private EventHandler m_CloseCallback;
        private Panel m_contentPlaceHolder;

        #endregion Fields 
        /// <summary>
        /// Replaces the hosted content; passing null just removes the current content and leaves
        /// the minimum sizes as they were.
        /// </summary>
        public void SetContent(IDialogContent content)
        {
            if (m_contentPlaceHolder == null)
            {
                return;
            }
            // The old handler is detached before the old control is removed, so closing detached
            // content can no longer affect this dialog.
            if (this.DialogContent != null)
            {
                // cleanup
                DialogContent.DialogClosed -= new EventHandler(m_CloseCallback);
                m_contentPlaceHolder.Children.Remove(DialogContent.Control as Control);

                // don't need it anymore.
                DialogContent = null;
            }
            DialogContent = content;
            if (content != null)
            {
                var c = DialogContent.Control as Control;

                m_contentPlaceHolder.Children.Add(c);

                var size = new Size(0, 0);
                // Measuring fills DesiredSize before it is read below.
                c.Measure(size);

                // The largest of the minimum, desired, actual and explicit sizes is used. An unset
                // Width or Height is NaN, and Math.Max returns NaN whenever either argument is
                // NaN.
                double contentWidth = Math.Max(c.MinWidth, Math.Max(c.DesiredSize.Width, Math.Max(c.ActualWidth, c.Width)));
                double contentHeight = Math.Max(c.MinHeight, Math.Max(c.DesiredSize.Height, Math.Max(c.ActualHeight, c.Height)));

                // NaN or infinite results become 0, so only the fixed minimum and border remain.
                contentWidth = double.IsNaN(contentWidth) ? 0 : contentWidth;
                contentWidth = double.IsInfinity(contentWidth) ? 0 : contentWidth;

                contentHeight = double.IsNaN(contentHeight) ? 0 : contentHeight;
                contentHeight = double.IsInfinity(contentHeight) ? 0 : contentHeight;

                // Example: content 200 wide gives MinWidth max(125, 205) = 205; content 80 wide
                // gives 125.
                this.MinWidth = Math.Max(MIN_WIDTH, contentWidth + BORDER_WIDTH);
                this.MinHeight = Math.Max(MIN_HEIGHT, contentHeight + BORDER_HEIGHT);

                // Subscribing last means a content object that was never added cannot close this
                // dialog.
                DialogContent.DialogClosed += new EventHandler(m_CloseCallback);
            }
        }

    }
}
