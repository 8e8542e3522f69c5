/*
 * A dialog service that passes the given proxy services to its base class and adds no behaviour of
 * its own.
 */
using TORRILOR.View;
using TORRILOR.Service;
using TORRILOR.Localization;
using System.Windows;

namespace PokerClient.Services
{
    public class SplashDialogService : TORRILOR.View.DefaultDialogServices
    {
        public SplashDialogService(IDialogServices proxyServices) : base(proxyServices) { }
    }
}
