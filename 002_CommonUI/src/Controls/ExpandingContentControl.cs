/*
 * Hosts content and, when the content is taller than the height offered, shows a toggle button.
 * While the template's popup is open, the content element is moved into the popup's grid, and it
 * is moved back when the popup closes. OnApplyTemplate finds the four named parts; any that is
 * missing stays null, and the behaviour that needs it is skipped.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CommonUI.Controls
{
    /// <summary>
    /// Declares the parts the template should supply. The code looks them up by name and casts with
    /// as, so a part of the wrong type ends up null.
    /// </summary>
    [TemplatePart(Name = "PART_ContentContainer", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_PopupContentContainer", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_ToggleButton",      Type = typeof(ToggleButton))]
    public class ExpandingContentControl : ContentControl
    {
        /// <summary>
        /// ImagePath, LessText and MoreText are only stored; nothing in this class reads them.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(string), typeof(ExpandingContentControl));

        public string ImagePath
        {
            get { return (string)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        public static readonly DependencyProperty LessTextProperty =
            DependencyProperty.Register("LessText", typeof(string), typeof(ExpandingContentControl));

        public string LessText
        {
            get { return (string)GetValue(LessTextProperty); }
            set { SetValue(LessTextProperty, value); }
        }

        public static readonly DependencyProperty MoreTextProperty =
            DependencyProperty.Register("MoreText", typeof(string), typeof(ExpandingContentControl));

        public string MoreText
        {
            get { return (string)GetValue(MoreTextProperty); }
            set { SetValue(MoreTextProperty, value); }
        }

        /// <summary>
        /// Filled in OnApplyTemplate; each field stays null if its part is absent.
        /// </summary>
        private Grid m_ContentContainer;
        private Grid m_PopupContentContainer;
        private Popup m_Popup;
        private ToggleButton m_ToggleButton;

        static ExpandingContentControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpandingContentControl), new FrameworkPropertyMetadata(typeof(ExpandingContentControl)));
        }

        /// <summary>
        /// Moves the popup grid's first child back to index 0 of the inline grid. Both handlers
        /// move Children[0] only, so the content element must be the first child there, and an
        /// empty collection makes the indexer throw.
        /// </summary>
        private void Popup_Closed(object sender, EventArgs e)
        {
            if (m_ContentContainer != null && m_PopupContentContainer != null)
            {
                UIElement element = m_PopupContentContainer.Children[0];
                m_PopupContentContainer.Children.Remove(element);
                m_ContentContainer.Children.Insert(0, element);
            }
        }

        /// <summary>
        /// An element can have only one visual parent, so it is removed from the inline grid before
        /// being inserted into the popup grid.
        /// </summary>
        private void Popup_Opened(object sender, EventArgs e)
        {
            if (m_ContentContainer != null && m_PopupContentContainer != null)
            {
                UIElement element = m_ContentContainer.Children[0];
                m_ContentContainer.Children.Remove(element);
                m_PopupContentContainer.Children.Insert(0, element);
            }
        }

        /// <summary>
        /// Measuring with infinite height yields the content's full height. For example, with a
        /// constraint height of 100, a desired height of 250 shows the toggle and 80 collapses it.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            UIElement element = Content as UIElement;
            if (element != null)
            {
                element.Measure(new Size(constraint.Width, double.PositiveInfinity));
                if (m_ToggleButton != null)
                {
                    // This tells us if we need to show the toggle button
                    if (element.DesiredSize.Height <= constraint.Height)
                        m_ToggleButton.Visibility = Visibility.Collapsed;
                    else
                        m_ToggleButton.Visibility = Visibility.Visible;
                }
            }

            // The base measure then runs with the real constraint, so the control's own desired
            // size is not the unlimited one.
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// The handlers are attached to the popup found in this template each time a template is
        /// applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_ContentContainer = Template.FindName("PART_ContentContainer", this) as Grid;
            m_PopupContentContainer = Template.FindName("PART_PopupContentContainer", this) as Grid;
            m_ToggleButton = Template.FindName("PART_ToggleButton", this) as ToggleButton;
            m_Popup = Template.FindName("PART_Popup", this) as Popup;
            if (m_Popup != null)
            {
                m_Popup.Opened += Popup_Opened;
                m_Popup.Closed += Popup_Closed;
            }
        }
    }
}
