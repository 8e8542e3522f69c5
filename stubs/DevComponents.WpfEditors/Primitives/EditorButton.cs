// Stand-in for the third-party editors library's EditorButton (missing from the first commit): the
// button editors place beside their input (EditorFreeTextButton derives from it); a plain Button.
using System.Windows.Controls;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Button used inside editor controls.
    /// </summary>
    public class EditorButton : Button
    {
        /// <summary>
        /// Initializes a new instance of the EditorButton class.
        /// </summary>
        public EditorButton()
        {
            Focusable = false;
        }
    }
}
