/*
 * Lets a skinned radio button's label be renamed in place. A double click sets IsEditing, and its
 * change callback swaps the button's ContentTemplate for one shared text-box template, keeping the
 * old template to put back later. The text box is bound two-way to the button's Content but writes
 * back only when EndEdit calls UpdateSource. Typing therefore changes nothing until Enter or loss
 * of focus, and Escape leaves Content as it was. Ending the edit clears IsEditing, which restores
 * the saved template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CommonUI.Controls
{
    /// <summary>
    /// A skinned radio button whose text label can be edited: a double click shows a text box over
    /// the label; Enter or leaving it keeps the text (written back through Content's binding), Escape drops it.
    /// </summary>
    public class EditableSkinRadioButton : SkinRadioButton
    {
        /// <summary>True while the label is being edited.</summary>
        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register("IsEditing", typeof(bool), typeof(EditableSkinRadioButton),
            new FrameworkPropertyMetadata(false, OnIsEditingChanged));

        /// <summary>
        /// Built once and shared by every button. The template holds no reference to any button, so
        /// each text box made from it reaches its owner only through the FindAncestor binding and
        /// the visual-tree lookup in EndEdit.
        /// </summary>
        private static readonly DataTemplate s_EditTemplate = CreateEditTemplate();
        /// <summary>
        /// The ContentTemplate in use before editing began, restored when IsEditing turns false.
        /// The edit template never overwrites it, because the change callback runs only when
        /// IsEditing actually changes value.
        /// </summary>
        private DataTemplate m_SavedTemplate;

        /// <summary>True while the label is being edited.</summary>
        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        /// <summary>A double click starts editing.</summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            IsEditing = true;
            // Marks the double click handled so it does not route further up the tree.
            e.Handled = true;
        }

        private static DataTemplate CreateEditTemplate()
        {
            FrameworkElementFactory box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new Binding("Content")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(EditableSkinRadioButton), 1),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit
            });
            box.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnEditorLoaded));
            box.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(OnEditorKeyDown));
            box.AddHandler(UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnEditorLostFocus));
            return new DataTemplate { VisualTree = box };
        }

        private static void OnEditorLoaded(object sender, RoutedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            box.Focus();
            box.SelectAll();
        }

        private static void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                EndEdit((TextBox)sender, e.Key == Key.Enter);
                e.Handled = true;
            }
        }

        private static void OnEditorLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            EndEdit((TextBox)sender, true);
        }

        private static void EndEdit(TextBox box, bool keep)
        {
            EditableSkinRadioButton owner = Util.VisualTreeSearch.FindByParentType(box, typeof(EditableSkinRadioButton)) as EditableSkinRadioButton;
            // Ending an edit swaps the text box out, which can raise a lost-focus event after
            // Enter or Escape has already ended it. The IsEditing test makes that second call
            // return without writing the text back.
            if (owner == null || !owner.IsEditing)
            {
                return;
            }
            BindingExpression binding = box.GetBindingExpression(TextBox.TextProperty);
            if (keep && binding != null)
            {
                binding.UpdateSource();
            }
            owner.IsEditing = false;
        }

        private static void OnIsEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditableSkinRadioButton button = (EditableSkinRadioButton)d;
            if ((bool)e.NewValue)
            {
                button.m_SavedTemplate = button.ContentTemplate;
                button.ContentTemplate = s_EditTemplate;
            }
            else
            {
                button.ContentTemplate = button.m_SavedTemplate;
            }
        }
    }
}
