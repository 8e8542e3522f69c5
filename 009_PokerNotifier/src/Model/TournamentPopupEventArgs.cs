/*
 * Carries which action a click on a tournament popup asks for: opening the tournament lobby or the
 * calendar. TournamentPopupNotification reads Details to choose between them.
 */
using System;
using TORRILOR.Game.Common;

namespace PokerNotifier.Model
{
    class TournamentPopupEventArgs : EventArgs
    {
        public enum ClickDetails
        {
            OpenTournamentLobby,
            OpenCalendar
        }

        public TournamentPopupEventArgs(ClickDetails details)
        {
            this.Details = details;
        }

        public ClickDetails Details
        {
            get;
            set;
        }
    }
}
