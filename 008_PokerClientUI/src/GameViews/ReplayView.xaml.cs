/*
 * Defines a user control whose two constructors only load its markup content; the argument list
 * given to the second is not read.
 */
using TORRILOR.Util;
using TORRILOR.View;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace PokerClient.UI.GameViews
{
    public partial class ReplayView : UserControl
    {
        public ReplayView()
            : this(NamedArgumentList.Empty)
        {
        }

        public ReplayView(NamedArgumentList args)
        {
            InitializeComponent();
        }
    }
}
