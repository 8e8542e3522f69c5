using TORRILOR.View;
using TORRILOR.Service;
using PokerClient.UI.Views.Dialogs;
using TORRILOR.Localization;
using TORRILOR.Resources;
using System.Windows;
using TORRILOR.UI.Controls;

namespace PokerClient.Services
{
    /// <summary>
    /// Adds no behaviour of its own; all calls go to the proxy given to the base class.
    /// </summary>
    public class SplashDialogService : TORRILOR.View.DefaultDialogServices
    {
        public SplashDialogService(IDialogServices proxyServices) : base(proxyServices) { }
    }
}
