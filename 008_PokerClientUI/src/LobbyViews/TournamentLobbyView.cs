/*
 * Tournament lobby tab with the same lobby type and comparer as SitAndGoLobbyView, but with its
 * own context menu, view and storage keys for RefreshGrid.
 */
using System;
using System.Runtime.Serialization;

namespace PokerClient.UI.LobbyViews
{
    [Serializable]
    public class TournamentLobbyView : GridLobbyView
    {
        public TournamentLobbyView(string parentGame)
        {
            base.Type = LobbyViewType.Tournament;
            this.ParentGame = parentGame;
            base.Comparer = new TournamentGameComparer();
            base.ContextMenu = "TournamentDataGridViewContextMenu";
            base.StorageKey = "MAINLOBBY_TOURNAMENT_LIST";
            base.View = "TournamentDataGridView";
        }

        /// <summary>
        /// Restores the NonSerialized base comparer after deserialization.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            base.Comparer = new TournamentGameComparer();
        }
    }
}
