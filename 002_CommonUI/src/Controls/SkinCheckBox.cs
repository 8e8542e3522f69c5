using System.Windows.Controls;

namespace CommonUI.Controls
{
    /// <summary>
    /// The skinned check box (styled like a CheckBox).
    /// </summary>
    public class SkinCheckBox : CheckBox
    {
    }
}
