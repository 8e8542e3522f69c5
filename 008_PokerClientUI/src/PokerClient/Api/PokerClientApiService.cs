namespace PokerClient.Api
{
    using TORRILOR;
    using TORRILOR.Api;
    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker.Headers;
    using TORRILOR.Lobby;
    using TORRILOR.Localization;
    using TORRILOR.Metrics;
    using TORRILOR.Model;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Util;

    using CommonUI.Controls.WebBrowsers;

    using PokerClient.UI;
    using PokerClient.WarService;

    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// Served over the named pipe opened by RegisterNotifierService, so its calls come from other
    /// processes.
    /// </summary>
    public class PokerClientApiService : RenvaTecClientApi
    {
        public void OpenTournamentLobby(int tournamentId)
        {
            // The work is routed to DoOpenTournamentLobby, which is marked as needing UI
            // synchronization because it touches the lobby and the main window. It is posted, so
            // the calling process does not wait while its message waits for the user.
            EventHelper.RaiseAsync(new Action<int>(DoOpenTournamentLobby), tournamentId);
        }

        [UISynchronizationRequiredAttribute]
        static void DoOpenTournamentLobby(int tournamentId)
        {
            // The metric is reported even when the tournament is not found.
            ServiceLocator.Get<IMetricsManager>().Report("PokerClientApi_OpenTournamentLobby");

            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // An unknown id is always logged and never opened. The message is shown only when the
            // main window is a BaseWindow.
            GameHeader header = lobby.Find(tournamentId.ToString(), typeof(TournamentHeader), true);
            if (header == null)
            {
                if (System.Windows.Application.Current.MainWindow is CommonUI.Windows.BaseWindow)
                {
                    ((CommonUI.Windows.BaseWindow)System.Windows.Application.Current.MainWindow).ShowMessage(new TranslatedText(TranslationId.TournamentLobby_TournamentNotFound));
                }

                Log.Warning("API OpenTournamentLobby: Could not find tournamentId = " + tournamentId, null);
                return;
            }

            lobby.Open(header);
        }
    }
}
