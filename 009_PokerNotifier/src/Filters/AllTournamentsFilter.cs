/*
 * Matches every tournament popup notification regardless of its flags, and labels itself with one
 * translated caption used both as its display name and as its ToString text.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{   
    [Serializable]
    class AllTournamentsFilter : Filter
    {
        public override string GetHumanReadableName(Notification notification)
        {
            return ToString();
        }

        public override void Activate(Notification notification)
        {
        }

        public override Filter Clone()
        {
            return new AllTournamentsFilter();
        }

        public override bool IsNotificationCapturedByFilter(Notification notification)
        {
            // IsApplicableToNotification keeps the base default of true, so this filter is offered
            // for any notification.
            return (notification != null && notification is TournamentPopupNotification);
        }

        public override string ToString()
        {
            return new TranslatedText(TranslationId.FF_FilterAllTournaments).ToString();
        }
    }
}
