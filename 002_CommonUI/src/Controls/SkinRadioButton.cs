using System.Windows.Controls;

namespace CommonUI.Controls
{
    /// <summary>
    /// The skinned radio button (styled like a RadioButton).
    /// </summary>
    public class SkinRadioButton : RadioButton
    {
    }
}
