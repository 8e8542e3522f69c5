/*
 * Sorts non-freeroll tournament popup notifications into four buy-in bands (below 15, 15 to under
 * 30, 30 to under 50, and 50 or more) and captures those in the same band as a reference buy-in.
 * Activate takes the reference from the chosen notification; it starts at -1, so Activate must run
 * before capture follows the chosen tournament. GetLabel names a band, both for a notification's
 * display name and for the filter's own ToString.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
    [Serializable]
    class SimilarlyPricedTournamentFilter : Filter
    {
        public override string GetHumanReadableName(Notification notification)
        {
            // Only tournament notifications have a buy-in to label, so anything else, including
            // null, throws.
            if (notification is TournamentPopupNotification == false)
            {
                throw new ArgumentException();
            }
            return GetLabel(((TournamentPopupNotification)notification).BuyIn);
        }

        public override void Activate(Notification notification)
        {
            if (notification is TournamentPopupNotification == false)
            {
                throw new ArgumentException();
            }
            m_BuyIn = ((TournamentPopupNotification)notification).BuyIn;
        }

        public override Filter Clone()
        {
            // The copy starts again at a buy-in of -1 instead of carrying over m_BuyIn.
            return new SimilarlyPricedTournamentFilter();
        }

        public override bool IsApplicableToNotification(Notification notification)
        {
            if (!(notification is TournamentPopupNotification))
            { 
                return false; 
            }

            if (((TournamentPopupNotification)notification).IsFreeroll)
            {
                return false;
            }

            return true;
        }

        public override bool IsNotificationCapturedByFilter(Notification notification)
        {
            if (!(notification is TournamentPopupNotification))
            {
                return false;
            }

            TournamentPopupNotification tpn = (TournamentPopupNotification)notification;

            if (tpn.IsFreeroll)
            {
                return false;
            }

            // Bands are compared by range, not by equality: with m_BuyIn at 20, a buy-in of 29.99
            // shares the second band, but 30 falls into the third and fails.
            if (m_BuyIn < 15m && tpn.BuyIn < 15m)
            {
                return true;
            }
            if (m_BuyIn >= 15m && m_BuyIn < 30m && tpn.BuyIn >= 15m && tpn.BuyIn < 30m)
            {
                return true;
            }
            if (m_BuyIn >= 30m && m_BuyIn < 50m && tpn.BuyIn >= 30m && tpn.BuyIn < 50m)
            {
                return true;
            }
            if (m_BuyIn >= 50m && tpn.BuyIn >= 50m)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            return GetLabel(m_BuyIn);
        }

        private string GetLabel(decimal value)
        {
            // -1 is tested first because it would otherwise fall into the lowest band.
            if (value == -1m)
            {
                return new TranslatedText(TranslationId.FF_FilterTournamentBuyInFreeroll).ToString();
            }
            if (value < 15m)
            {
                return new TranslatedText(TranslationId.FF_FilterTournamentBuyInPer5).ToString();
            }
            if (value < 30m)
            {
                return new TranslatedText(TranslationId.FF_FilterTournamentBuyInPer15).ToString();
            }
            if (value < 50m)
            {
                return new TranslatedText(TranslationId.FF_FilterTournamentBuyInPer30).ToString();
            }
            return new TranslatedText(TranslationId.FF_FilterTournamentBuyInPer50).ToString();
        }

        /// <summary>
        /// Reference buy-in set by Activate. Before activation it is -1, which counts as the lowest
        /// band in capture but is labelled as freeroll.
        /// </summary>
        decimal m_BuyIn = -1m;
    }
}
