/*
 * Base class for lobby tabs that list games in a DataGridView. Each subclass sets Comparer, View,
 * ContextMenu and StorageKey in its constructor, and RefreshGrid applies these settings to the
 * grid and binds it to a GameList. OpenSelectedGames turns the grid's selection into GameHeader
 * items for the OpenZone command. The grid, games, selection and comparer are NonSerialized, so
 * they are null after deserialization until they are set again.
 */
using TORRILOR;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Util;
using CommonUI;
using CommonUI.Controls;
using CommonUI.Windows;
using PokerClient.UI.Dialogs;
using PokerClient.UI.Dialogs.Content;
using TORRILOR.View;
using CommonUI.Util;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace PokerClient.UI.LobbyViews
{
    [Serializable]
    public abstract class GridLobbyView : BaseLobbyView
    {
        [NonSerialized]
        private GameList _games;

        [NonSerialized]
        private GameHeader _lastSelected;

        [NonSerialized]
        private IDataGridViewCustomComparer _comparer;

        [NonSerialized]
        private DataGridView _dataGridView;

        public GameList Games
        {
            get
            {
                return this._games;
            }
            set
            {
                this._games = value;
            }
        }

        public GameHeader LastSelected
        {
            get
            {
                return this._lastSelected;
            }
            set
            {
                this._lastSelected = value;
            }
        }

        /// <summary>
        /// View and ContextMenu hold resource keys rather than objects. RefreshGrid looks both up
        /// in ParentWindow's resources.
        /// </summary>
        public string View { get; protected set; }

        public string ContextMenu { get; protected set; }

        public IDataGridViewCustomComparer Comparer
        {
            get
            {
                return this._comparer;
            }
            protected set
            {
                this._comparer = value;
            }
        }

        public string StorageKey { get; protected set; }

        public DataGridView DataGridView
        {
            get
            {
                return this._dataGridView;
            }
            set
            {
                this._dataGridView = value;
            }
        }

        /// <summary>
        /// This is found from the grid on every read and is never cached. The grid must already sit
        /// inside a BaseWindow before RefreshGrid or JoinWaitList use it.
        /// </summary>
        public BaseWindow ParentWindow
        {
            get
            {
                return StaticExtensions.FindParent<BaseWindow>(this._dataGridView);
            }
        }

        public void OpenSelectedGames()
        {
            // The selection is copied into an array so the loop works on a fixed snapshot. Null
            // entries and items that are not GameHeader are skipped, and the latter also trip the
            // debug assertion.
            object[] array = new object[this.DataGridView.SelectedItems.Count];
            this.DataGridView.SelectedItems.CopyTo(array, 0);
            NamedArgumentList args = new NamedArgumentList();
            if (array.Length > 15)
            {
                args.Set("StartDelay", TimeSpan.FromSeconds(18.0));
            }
            if (array.Length > 10)
            {
                args.Set("StartDelay", TimeSpan.FromSeconds(10.0));
            }
            if (array.Length > 5)
            {
                args.Set("StartDelay", TimeSpan.FromSeconds(6.0));
            }
            ArrayList ar = new ArrayList();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    GameHeader gameHeader = array[i] as GameHeader;
                    DebugUtil.AssertNotNull(gameHeader);
                    if (gameHeader != null)
                    {
                        ar.Add(gameHeader);
                    }
                }
            }
            // The command runs only when at least one header passed the filter, so an empty
            // selection does nothing.
            if (ar.Count > 0)
            {
                PokerApplicationCommands.OpenZone.Execute(ar, null);
            }
        }

        public void RefreshGrid(GameList games)
        {
            // EndUpdate sits in the finally block, so the grid leaves update mode even when a
            // lookup or cast below throws.
            this.DataGridView.BeginUpdate();
            try
            {
                // The old ItemsSource is cleared before the comparer, view and columns change. The
                // new binding is set last, after RefreshView.
                this.DataGridView.ClearValue(ItemsControl.ItemsSourceProperty);
                this.DataGridView.Comparer = this.Comparer;
                DataGridViewColumnHelper.SetStorageKey(this.DataGridView, this.StorageKey);
                // The direct cast throws if the key names a resource that is not a ViewBase. A
                // missing resource gives null, and the grid then keeps its current view. The
                // context menu uses "as" instead, so a missing or mismatched resource clears the
                // menu.
                ViewBase view = (ViewBase)this.ParentWindow.TryFindResource(this.View);
                if (view != null)
                {
                    this.DataGridView.View = view;
                }
                this.DataGridView.ContextMenu = (this.ParentWindow.TryFindResource(this.ContextMenu) as System.Windows.Controls.ContextMenu);
                this.DataGridView.RefreshView();
                this.Games = games;
                global::System.Windows.Data.Binding b = new global::System.Windows.Data.Binding();
                b.Source = this.Games;
                this.DataGridView.SetBinding(ItemsControl.ItemsSourceProperty, b);
                DataGridViewColumnHelper.RefreshColumnRecords(this.DataGridView);
            }
            finally
            {
                this.DataGridView.EndUpdate();
            }
        }

        protected GridLobbyView()
        {
        }
    }
}
