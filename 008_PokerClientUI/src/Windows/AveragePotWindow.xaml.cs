/*
 * Chooses how a ring game header's average pot is shown, using a play-money template when its
 * currency is XXX and a real-money template otherwise, both looked up from the item's
 * ContentPresenter.
 */
using System.Windows;
using System.Windows.Controls;
using EO.WebBrowser;
using TORRILOR.Util;
using PokerClient.UI.Controls;
using PokerClient.UI.Windows;
using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Localization;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using CommonUI.Util;









namespace PokerClient.UI.Windows
{
    public class AveragePotTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate result = null;

            RingGameHeader header = item as RingGameHeader;
            // Items that are not ring game headers get null, so no template is chosen for them.
            if (header == null)
                return null;

            ContentPresenter presenter = container as ContentPresenter;
            if (presenter == null)
                return null;

            CurrencyCode currency = header.Currency;
            // FindResource throws if the key is missing in scope.
            if (currency == CurrencyCode.XXX)
                result = presenter.FindResource("PlayMoneyAveragePotTemplate") as DataTemplate;
            else
                result = presenter.FindResource("RealMoneyAveragePotTemplate") as DataTemplate;

            return result;
        }
    }


}
