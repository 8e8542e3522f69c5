/*
 * Lobby tab for ring games. The constructor fills in the grid settings that GridLobbyView applies
 * in RefreshGrid, and JoinWaitList opens the wait-list dialog for the selected tables. A separate
 * players grid can be attached through PlayersDataGridView and is not serialized.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using TORRILOR;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI;
using CommonUI.Controls;
using PokerClient.UI.Dialogs.Content;

namespace PokerClient.UI.LobbyViews
{
    [Serializable]
    public class RingGameLobbyView : GridLobbyView
    {
        [NonSerialized]
        private DataGridView _playersDataGridView;

        public RingGameLobbyView(string parentGame)
        {
            base.Type = LobbyViewType.RingGame;
            this.ParentGame = parentGame;
            // Comparer is NonSerialized in the base class, so OnDeserialized creates it again. The
            // string keys are auto-properties and survive serialization.
            base.Comparer = new DefaultRingGameComparer();
            base.ContextMenu = "RingGameDataGridViewContextMenu";
            base.StorageKey = "MAINLOBBY_RINGGAME_LIST";
            base.View = "RingGameDataGridView";
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            base.Comparer = new DefaultRingGameComparer();
        }

        public DataGridView PlayersDataGridView
        {
            get
            {
                return this._playersDataGridView;
            }
            set
            {
                this._playersDataGridView = value;
            }
        }

        /// <summary>
        /// Collects the DefaultZone of each selected RingGameHeader. Other GameHeader types are
        /// dropped without notice.
        /// </summary>
        public void JoinWaitList()
        {
            object[] array = new object[this.DataGridView.SelectedItems.Count];
            this.DataGridView.SelectedItems.CopyTo(array, 0);
            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    GameHeader gameHeader = array[i] as GameHeader;
                    DebugUtil.AssertNotNull(gameHeader);
                    if (gameHeader != null)
                    {
                        RingGameHeader ringGameHeader;
                        if ((ringGameHeader = (gameHeader as RingGameHeader)) != null)
                        {
                            arrayList.Add(ringGameHeader.DefaultZone);
                        }
                    }
                }
            }
            // The message appears only when nothing usable was collected and no WaitListContent
            // dialog is found. If such a dialog exists, the method carries on with an empty list.
            if (base.ParentWindow.FindDialog<WaitListContent>() == null && arrayList.Count == 0)
            {
                base.ParentWindow.ShowMessage(new TranslatedText(TranslationId.ID_RES_3_6007, new object[0]));
                return;
            }
            // Only the first zone is used. When there is none, or it is not a RingGameTableHeader,
            // BasedOnZone is set to null.
            base.ParentWindow.ShowDialog<WaitListContent>(PDialogModalMode.Modal).BasedOnZone = (arrayList.Count > 0 ? arrayList[0] as RingGameTableHeader : null);
        }
    }
}
