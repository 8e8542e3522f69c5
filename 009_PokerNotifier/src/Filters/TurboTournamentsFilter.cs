/*
 * Matches tournament popup notifications flagged IsTurbo, and is offered only for them because
 * applicability reuses the capture test. It keeps no state, so Activate is empty and Clone returns
 * a fresh instance with a translated label.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
	// TurboTournamentsFilter
    [Serializable]
    class TurboTournamentsFilter : Filter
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
            // The null and type checks short-circuit ahead of the cast, so any other notification
            // simply returns false.
            return (notification != null && notification is TournamentPopupNotification 
                && ((TournamentPopupNotification)notification).IsTurbo);
        }

        public override Filter Clone()
        {
            return new TurboTournamentsFilter();
        }

        public override bool IsApplicableToNotification(Notification notification)
        {
            return IsNotificationCapturedByFilter(notification);
        }

        public override string ToString()
        {
            return new TranslatedText(TranslationId.FF_FilterTurboTournaments).ToString();
        }
    }
}
