/*
 * Asks the user to confirm joining a ring-game table with a given limit, game type and stake, then
 * searches for one. SearchAvailableTables builds two filters, shows a cancellable progress dialog
 * and creates a task running Run; the filters and the progress object are shared with Run through
 * fields. Run tries matching tables busiest first, waits for each zone to connect and requests a
 * seat at the first one with a free seat. If none is joined and nothing was cancelled, a no-table
 * message is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Controls;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content 
{
    /// <summary>
    /// Interaction logic for TablePlusContent.xaml
    /// </summary>
    public partial class TablePlusContent : DialogContentBase
    {

        #region Properties

        public PokerLimitType Limit { get; set; }
        public PokerGameType Game { get; set; }
        public Stake Stake { get; set; }

        #endregion

        #region Field

        /// <summary>
        /// _RootFilter selects ring games of the chosen game type for the lobby query, and _Filter
        /// applies the detailed per-table predicate. _Progress reports to the user and carries the
        /// cancel request, and it also keeps a second search from starting while one is unfinished.
        /// </summary>
        IGameFilter _RootFilter;
        PredicateGameFilter _Filter;
        SimpleProgress _Progress;

        #endregion


        public TablePlusContent(PokerLimitType limit, PokerGameType game, Stake stake)
        {
            InitializeComponent();

            var lobby = ServiceLocator.Get<GameLobby>();
            Title = Skin.Current.ApplicationTitle;

            Limit = limit;
            Game = game;
            Stake = stake;

            this.txtMessage2.Text = new TranslatedText(TranslationId.TablePlusMessageUserInput, FormatUtil.FormatLimitType(limit), FormatUtil.FormatShortGameType(Game), FormatUtil.FormatStake(Stake, limit));

        }

        private void yesButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SearchAvailableTables();
            // The dialog closes with OK once the search has been set up; progress is reported in
            // the separate progress dialog.
            Close(PDialogResult.OK);
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close(PDialogResult.Cancel);
        }

        void SearchAvailableTables()
        {
            this._Filter = new PredicateGameFilter { Persistent = false };
            this._RootFilter = new BasicRinggameFilter { GameType = Game };

            // A table qualifies only if nobody is waiting, the user is not seated there, it has at
            // least one player and a free seat, and its game type and limit match. Six-plus
            // hold'em ignores stakes; every other game needs equal low and high stakes. Example:
            // with stake 1/2, a 6-seat 1/2 table with 5 playing and 0 waiting passes, and the same
            // table with 6 playing fails.
            this._Filter.Predicate = (header) =>
            {
                var x = (RingGameHeader)header;
                if (x.PlayersWaiting <= 0)
                {
                    if (x.IsUserSeated == false)
                    {
                        if (x.PlayersPlaying < x.MaxSeats)
                        {
                            if (x.PlayersPlaying > 0)
                            {
                                if (x.GameType == Game)
                                {
                                    if (x.Limit == Limit)
                                    {
                                        if (Game == PokerGameType.SixPlusHoldem)
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            if (Limit == PokerLimitType.PotLimit)
                                            {
                                                if (x.Stakes.Low == Stake.Low && x.Stakes.High == Stake.High)
                                                {
                                                    return true;
                                                }
                                            }

                                            if (x.Stakes.Low == Stake.Low && x.Stakes.High == Stake.High)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            };

            if (_RootFilter != null && _Filter != null)
            {
                // A search whose progress is not yet complete is left running, and this call does
                // nothing.
                if (_Progress != null && !_Progress.IsComplete) return;

                var taskName = "InstantPlay FindTableTask";
                var taskmgr = ServiceLocator.Get<TaskManager>();
                DebugUtil.AssertNotNull(taskmgr);

                // Cancels any earlier task of the same name in the default context before the new
                // one is created.
                taskmgr.DefaultContext.Find(taskName)?.Cancel();

                _Progress = new SimpleProgress { CanCancel = true, CloseUIOnComplete = true };
                ServiceLocator.Get<IDefaultDialogServices>().ShowProgress(_Progress, PDialogModalMode.DialogDisplayContent, true);

                taskmgr.CreateTask(this, taskName, Run, this, null);
            }
        }

        IEnumerable<GameHeader> FindGames(bool refresh)
        {
            var lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);

            if (refresh) lobby.RefreshGamesAndWait(_RootFilter);

            var games = lobby.Games(_RootFilter);
            // Tables are tried in descending order of players playing, e.g. tables with 2, 5 and 4
            // players are tried as 5, 4, 2.
            return games.Where(x => _Filter.Include(x)).OrderByDescending(x => ((RingGameHeader)x).PlayersPlaying);
        }

        void Run(Task task, object state)
        {
            var lobby = ServiceLocator.Get<GameLobby>();
            var games = ServiceLocator.Get<GameManager>();
            var dialogs = ServiceLocator.Get<IDefaultDialogServices>();

            DebugUtil.AssertNotNull(lobby);
            DebugUtil.AssertNotNull(games);
            DebugUtil.AssertNotNull(dialogs);
            DebugUtil.AssertNotNull(_Progress);

            var done = false;

            _Progress.ProgressInformation = new TranslatedText(TranslationId.LookingForTable);

            foreach (PokerGameHeader hdr in FindGames(true))
            {
                // A cancel from the progress dialog becomes task cancellation at each check point,
                // here and inside both wait loops.
                if (_Progress.IsCancelPending) { task.Cancel(); }
                if (task.IsCanceled) { break; }
                if (!_Filter.Include(hdr)) { continue; }

                var zone = games.OpenZoneOnly(hdr.DefaultZone, NamedArgumentList.Empty);
                if (zone != null)
                {
                    try
                    {
                        // Waits until the zone is running and its session is connected. A cancel
                        // leaves only this inner loop, so the check after it is what breaks the
                        // table loop.
                        while (zone.ZoneState != ZoneState.Running
                            || !zone.GameController.SessionState.Check(SessionStateValue.Connected))
                        {
                            ThreadUtil.NormalSleep();
                            if (_Progress.IsCancelPending) { task.Cancel(); }
                            if (task.IsCanceled) { break; }
                        }

                        if (task.IsCanceled) { break; }

                        // A zone where a seat is already assigned is skipped; the finally block
                        // may still close it.
                        if (((PokerTableZone)zone).IsSeatAssigned) { continue; }

                        // Retries up to three times, 1500 ms apart, so a full table is waited on
                        // for about 4.5 seconds at most before moving on.
                        for (var i = 0; i < 3 && ((PokerTableZone)zone).FindEmptySeat() == null; i++)
                        {
                            ThreadUtil.NormalSleep(1500);
                            if (_Progress.IsCancelPending) { task.Cancel(); }
                            if (task.IsCanceled) { break; }
                        }

                        if (task.IsCanceled) { break; }

                        if (((PokerTableZone)zone).FindEmptySeat() == null) { continue; }

                        // The table view is opened through the UI synchronization context with the
                        // header passed as the GameHeader argument, and the seat request follows.
                        UISynchronizationContext.RaiseAsync(new TORRILOR.Util.Action(() =>
                        {
                            lobby.Open(hdr.DefaultZone, new NamedArgumentList(new KeyValuePair<string, object>("GameHeader", hdr)));
                        }));

                        ((PokerTableZone)zone).RequestSeat(-1);

                        // Setting done keeps the finally block from closing the zone the user has
                        // just joined.
                        done = true;
                        break;
                    }
                    finally
                    {
                        // A zone opened for the search but not joined is closed only if its close
                        // mode is not Explicit and no view shows it.
                        if (!done && zone.CloseMode != ZoneCloseMode.Explicit)
                        {
                            if (games.FindAllViews(zone).Count <= 0)
                            {
                                zone.Close("no views open from TablePlus");
                            }
                        }
                    }
                }
            }

            // Reached whether a seat was found, the list ran out or the user cancelled, so the
            // progress is marked complete in each of these cases.
            _Progress.IsComplete = true;
            if (!done && !task.IsCanceled)
            {
                UISynchronizationContext.RaiseAsync(new TORRILOR.Util.Action(() => dialogs.ShowMessage(TranslationId.MessageNoTableAvailable)));
            }
        }
    }
}
