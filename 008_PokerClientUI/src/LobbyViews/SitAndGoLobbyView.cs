/*
 * Sit-and-go lobby tab that sets the tournament lobby type, the tournament comparer and the SitnGo
 * resource and storage keys that GridLobbyView.RefreshGrid reads.
 */
using System;
using System.Runtime.Serialization;

namespace PokerClient.UI.LobbyViews
{
    [Serializable]
    public class SitAndGoLobbyView : GridLobbyView
    {
        public SitAndGoLobbyView(string parentGame)
        {
            base.Type = LobbyViewType.Tournament;
            this.ParentGame = parentGame;
            base.Comparer = new TournamentGameComparer();
            base.ContextMenu = "SitnGoDataGridViewContextMenu";
            base.StorageKey = "MAINLOBBY_SITNGO_LIST";
            base.View = "SitnGoDataGridView";
        }

        /// <summary>
        /// Creates the comparer again, because the base class does not serialize it.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            base.Comparer = new TournamentGameComparer();
        }
    }
}
