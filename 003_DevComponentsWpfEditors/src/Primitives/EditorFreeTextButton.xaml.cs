using System.Windows.Controls;
#if FRAMEWORK30
using System.Windows;
using System.Windows.Controls;
#else
using System.Windows;
#endif

namespace DevComponents.WpfEditors.Primitives
{
    public partial class EditorFreeTextButton : EditorButton
    {
        public EditorFreeTextButton()
        {
            InitializeComponent();
        }
    }
}
