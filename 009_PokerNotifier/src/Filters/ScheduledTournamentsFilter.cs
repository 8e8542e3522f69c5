/*
 * Matches tournament popup notifications flagged IsScheduled, and is offered only for those; the
 * capture and applicability checks repeat the same test. It keeps no state, so Activate does
 * nothing and Clone returns a new instance.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
    [Serializable]
    class ScheduledTournamentsFilter : Filter
    {
        public override string GetHumanReadableName(Notification notification)
        {
            // The display name comes from the translation table, while ToString returns a fixed
            // English caption.
            return new TranslatedText(TranslationId.FF_FilterScheduledTournaments).ToString();
        }

        public override void Activate(Notification notification)
        {
        }

        public override Filter Clone()
        {
            return new ScheduledTournamentsFilter();
        }

        public override bool IsNotificationCapturedByFilter(Notification notification)
        {
            return (notification != null && notification is TournamentPopupNotification && ((TournamentPopupNotification)notification).IsScheduled);
        }

        public override bool IsApplicableToNotification(Notification notification)
        {
            return (notification != null && notification is TournamentPopupNotification && ((TournamentPopupNotification)notification).IsScheduled);
        }

        public override string ToString()
        {
            return "Scheduled Tournaments";
        }
    }
}
