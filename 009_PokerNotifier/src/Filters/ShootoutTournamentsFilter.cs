/*
 * Matches tournament popup notifications flagged IsShootout, and is offered only for those because
 * applicability reuses the capture test. Being stateless, it has an empty Activate, and Clone
 * simply builds a new instance.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
    [Serializable]
    class ShootoutTournamentsFilter : Filter
    {
        public override string GetHumanReadableName(Notification notification)
        {
            return ToString();
        }

        public override void Activate(Notification notification)
        {
        }

        public override bool IsNotificationCapturedByFilter(Notification notification)
        {
            // The null and type checks run first, so the cast never sees a non-tournament
            // notification.
            return (notification != null && notification is TournamentPopupNotification && 
                    ((TournamentPopupNotification)notification).IsShootout);
        }

        public override bool IsApplicableToNotification(Notification notification)
        {
            return IsNotificationCapturedByFilter(notification);
        }

        public override Filter Clone()
        {
            return new ShootoutTournamentsFilter();
        }

        public override string ToString()
        {
            return new TranslatedText(TranslationId.FF_FilterShootoutTournaments).ToString();
        }
    }
}
