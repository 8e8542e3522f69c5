/*
 * A toggle button that opens a ContextMenu below itself when clicked and switches between two
 * image paths as the mouse moves over it. Its IsChecked is bound to DropDown.IsOpen, so the
 * checked state follows the menu rather than the clicks. CurrentImage is recomputed from OverImage
 * and IdleImage on load and after every mouse enter, leave, down and up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;

namespace CommonUI.Controls
{
	/// <summary>
	/// DropDownButton displays a resource image for the current state, a drop down button and a drop-down "Context" menu.
	/// </summary>
    public class DropDownButton : ToggleButton
    {
        /* A reference to the dropdown menu that is to be shown when the dropdown button is clicked */
        public static readonly DependencyProperty DropDownProperty = DependencyProperty.Register("DropDown", typeof(ContextMenu), typeof(DropDownButton), new UIPropertyMetadata(null));
        /// <summary>
        /// AffectsRender, so assigning a new CurrentImage triggers a redraw.
        /// </summary>
        public static readonly DependencyProperty CurrentImageProperty =
            DependencyProperty.Register("CurrentImage", typeof(string), typeof(DropDownButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty OverImageProperty =
            DependencyProperty.Register("OverImage", typeof(string), typeof(DropDownButton));
        public static readonly DependencyProperty IdleImageProperty =
            DependencyProperty.Register("IdleImage", typeof(string), typeof(DropDownButton));
        /// <summary>
        /// Defaults to true. A change triggers a new measure of this button and of its parent.
        /// </summary>
        public static readonly DependencyProperty AutoSizeProperty = DependencyProperty.Register("AutoSize", typeof(bool), typeof(DropDownButton),
           new FrameworkPropertyMetadata(true,
               FrameworkPropertyMetadataOptions.AffectsMeasure |
               FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        /// <summary>
        /// Points the default style key at this type, so the button looks up its own theme style
        /// instead of ToggleButton's.
        /// </summary>
        static DropDownButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(DropDownButton)));
        }

        public DropDownButton()
        {
            // The image is first set on Loaded, by which point OverImage and IdleImage set from
            // markup have been applied.
            Loaded += new RoutedEventHandler(DropDownButton_Loaded);
            // With Source set to this, the path follows DropDown as it is replaced, so IsChecked
            // tracks whichever menu is current.
            var binding = new Binding("DropDown.IsOpen");
            binding.Source = this;
            SetBinding(ToggleButton.IsCheckedProperty, binding);
        }

        void DropDownButton_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateImage();
        }

        /// <summary>
        /// Gets or sets a reference to the ContextMenu that will be shown when the dropdown button is clicked
        /// </summary>
		public ContextMenu DropDown
		{
			get { return (ContextMenu)GetValue(DropDownProperty); }
			set { SetValue(DropDownProperty, value); }
		}

        /// <summary>
        /// base.OnClick is not called, so a click neither flips IsChecked directly nor raises
        /// Click; it only opens the menu, and IsChecked follows through the binding. With no
        /// DropDown, a click does nothing.
        /// </summary>
        protected override void OnClick()
        {
            if (DropDown != null)
            {
                // Target and placement are set on every click, so the menu opens under this button
                // even if it is also shown elsewhere.
                DropDown.PlacementTarget = this;
                DropDown.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                DropDown.IsOpen = true;
            }
        }

        public string CurrentImage
        {
            get { return (string)GetValue(CurrentImageProperty); }
            set { SetValue(CurrentImageProperty, value); }
        }

        public string OverImage
        {
            get { return (string)GetValue(OverImageProperty); }
            set { SetValue(OverImageProperty, value); }
        }

        public string IdleImage
        {
            get { return (string)GetValue(IdleImageProperty); }
            set { SetValue(IdleImageProperty, value); }
        }

        public bool AutoSize
        {
            get { return (bool)GetValue(AutoSizeProperty); }
            set { SetValue(AutoSizeProperty, value); }
        }

        /// <summary>
        /// Each mouse override calls the base first, then recomputes the image from the current
        /// IsMouseOver.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateImage();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateImage();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            UpdateImage();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            UpdateImage();
        }

        /// <summary>
        /// Uses the over image only when the button is enabled, hovered and OverImage is set;
        /// otherwise it uses IdleImage, which may be null.
        /// </summary>
        private void UpdateImage()
        {
            if (IsEnabled && IsMouseOver && OverImage != null)
            {
                CurrentImage = OverImage;
            }
            else
            {
                CurrentImage = IdleImage;
            }
        }
    }
}
