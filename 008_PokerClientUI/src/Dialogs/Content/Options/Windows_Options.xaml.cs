/*
 * A WPF user control for an options view: the constructor builds its XAML content, and its Loaded
 * handler only stops early when hosted in the designer.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Util;
using CommonUI;

namespace PokerClient.UI.Dialogs.Content.Options
{
    /// <summary>
    /// Interaction logic for Windows_Options.xaml
    /// </summary>
    public partial class Windows_Options : UserControl
    {
        #region constructors and disposers
        
        public Windows_Options()
        {
            // Builds the elements declared in the XAML; they exist only after this call.
            InitializeComponent();
        }        
       
        #endregion constructors and disposers

        #region event handlers

        void Windows_Options_Loaded(object sender, RoutedEventArgs e)
        {
            // Nothing follows this check, so the handler also does nothing at run time.
            if (DesignMode.IsDesignMode == true)
            {
                return;
            }
        }

        #endregion event handlers
    }
}
