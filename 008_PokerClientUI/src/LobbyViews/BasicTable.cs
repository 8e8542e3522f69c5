/*
 * Describes one quick-seat lobby preset, either a cash game or a sit and go, and turns it into a
 * filter over lobby game headers. Initialize copies a skin lobby item into the bindable properties
 * and then calls CreatePredicate. CreatePredicate builds a root filter that scopes the lobby query
 * and a predicate lambda that reads the current property values each time it runs.
 * InitializeFromStorage rebuilds only those non-serialized filters. Update refreshes the lobby and
 * stores the matching headers in SearchResults, while PlayNow shows a cancellable progress dialog
 * and starts a task whose Run method ranks the matches and opens the first table or tournament it
 * can join. One of the two initializers must run before PlayNow, which does nothing while the
 * filters are null.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Game;
using TORRILOR.Lobby.Filters;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Game.Poker;
using TORRILOR.Model;
using System.Windows;
using Action = TORRILOR.Util.Action;

#endregion

namespace PokerClient.UI.LobbyViews
{
    /// <summary>
    /// Serializable, so the backing fields and auto properties persist, while the progress, both
    /// filters and the search results are NonSerialized and come back null after loading;
    /// InitializeFromStorage rebuilds the filters.
    /// </summary>
    [Serializable]
    public class BasicTable : BindableObject
    {
        #region Constants and Fields

        /// <summary>
        /// IsSatelliteTournament matches this against a lower-cased description, so any
        /// capitalisation of the word in a tournament description counts.
        /// </summary>
        private const string TITLE_SATELLITE = "satellite";

        /// <summary>
        /// Progress of the running PlayNow search. PlayNow refuses to start another search while
        /// this exists and IsComplete is false, and Run sets IsComplete when it finishes.
        /// </summary>
        [NonSerialized] private SimpleProgress _Progress;
        /// <summary>
        /// Scopes which games the lobby refreshes and returns: a ring game filter for cash presets
        /// and a tournament filter for sit and go presets.
        /// </summary>
        [NonSerialized] private IGameFilter _RootFilter;
        /// <summary>
        /// Non-persistent predicate filter applied to the root filter's games. Its lambda reads
        /// this object's properties each time it runs, so later property changes take effect
        /// without calling CreatePredicate again.
        /// </summary>
        [NonSerialized] private PredicateGameFilter _Filter;

        private PokerGameType _gameType;
        private PokerLimitType _limit;
        private Stake _stakes;
        private Money _minBuyin;
        private Money _maxBuyin;
        private int _minSeats;
        private int _maxSeats;
        #endregion

        #region Public Properties


        public int TrackingId { get; set; }

        public BasicTableType Type { get; set; }

        /// <summary>
        /// Like the other properties with backing fields, the setter raises InvalidateProperty only
        /// when the new value differs, so assigning the same value sends no change notification.
        /// </summary>
        public PokerGameType GameType
        {
            get { return _gameType; }
            set
            {
                if (_gameType != value)
                {
                    _gameType = value;
                    InvalidateProperty("GameType");
                }
            }
        }

        public PokerLimitType Limit
        {
            get { return _limit; }
            set
            {
                if (_limit != value)
                {
                    _limit = value;
                    InvalidateProperty("Limit");
                }
            }
        }

        /// <summary>
        /// Plain auto property that raises no notification on set; InvalidateProperties raises one
        /// for it.
        /// </summary>
        public CurrencyCode Currency { get; set; }

        public Stake Stakes
        {
            get { return _stakes; }
            set
            {
                if (_stakes != value)
                {
                    _stakes = value;
                    InvalidateProperty("Stakes");
                }
            }
        }

        public Money MinBuyIn
        {
            get { return _minBuyin; }
            set
            {
                if (_minBuyin != value)
                {
                    _minBuyin = value;
                    InvalidateProperty("MinBuyIn");
                }
            }
        }

        public Money MaxBuyIn
        {
            get { return _maxBuyin; }
            set
            {
                if (_maxBuyin != value)
                {
                    _maxBuyin = value;
                    InvalidateProperty("MaxBuyIn");
                }
            }
        }

        public int MinSeats
        {
            get { return _minSeats; }
            set
            {
                if (_minSeats != value)
                {
                    _minSeats = value;
                    InvalidateProperty("MinSeats");
                }
            }
        }

        public int MaxSeats
        {
            get { return _maxSeats; }
            set
            {
                if (_maxSeats != value)
                {
                    _maxSeats = value;
                    InvalidateProperty("MaxSeats");
                }
            }
        }

        /// <summary>
        /// Read only by the sit and go predicate, and only while MaxSeats is positive. Initialize
        /// turns non-positive item values into an open int.MinValue to int.MaxValue range.
        /// </summary>
        public int MinPlayers { get; set; }

        public int MaxPlayers { get; set; }


        public int TSID { get; set; }
        /// <summary>
        /// Set by MarkAsModified. It switches RingGameShortDescription from the minimum buy-in text
        /// to the stakes and table size text.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>
        /// Returns empty when there are no stakes, and the formatted ante alone when low and high
        /// are both zero and an ante is set. Otherwise it returns low and high, each formatted in
        /// the stake currency and joined by a slash, e.g. Low 1 and High 2 give the two formatted
        /// amounts as 1/2.
        /// </summary>
        public string StakesDescription
        {
            get
            {
                if (Stakes == null)
                {
                    return string.Empty;
                }

                if (Stakes.Low == 0 && Stakes.High == 0 && Stakes.Ante != 0)
                {
                    return
                        FormatUtil.FormatCurrency(Stakes.Currency, Stakes.Ante);
                }
                return string.Format("{0}/{1}",
                                     FormatUtil.FormatCurrency(Stakes.Currency, Stakes.Low),
                                     FormatUtil.FormatCurrency(Stakes.Currency, Stakes.High));
            }
        }

        /// <summary>
        /// Before MarkAsModified the text is the minimum buy-in followed by the translated minimum
        /// buy-in label. Afterwards it is the stakes description and the table size description
        /// separated by two spaces, or only the table size when Stakes is null.
        /// </summary>
        public string RingGameShortDescription
        {
            get
            {
                var converter = ServiceLocator.Get<CurrencyConversionService>();
                var symbol = converter.GetCurrencySymbol(this.Currency);

                if (this.HasChanged)
                {
                    if (Stakes != null)
                    {
                        if (Stakes.Low == 0 && Stakes.High == 0 && Stakes.Ante != 0)
                        {
                            return string.Format("{0}  {1}", this.StakesDescription, this.TablesizeDescription);

                        }
                        return string.Format("{0}  {1}", this.StakesDescription, this.TablesizeDescription);
                    }
                    else
                    {
                        return string.Format("{0}", this.TablesizeDescription);
                    }
                }
                return string.Format("{0} {1}", this.MinBuyIn, new TranslatedText(TranslationId.Common_MinBuyIn));
            }
        }

        /// <summary>
        /// Only the two, six and nine seat sizes have text: HU for two seats, and the seat count
        /// followed by the translated table size label for six or nine. Ten seats and TableSizeAll
        /// give an empty string.
        /// </summary>
        public string TablesizeDescription
        {
            get
            {
                switch (TableSize)
                {
                    case TableSize.TableSize2:
                        return "HU";

                    case TableSize.TableSize6:
                        return string.Format("{0} {1}", "6",
                                             new TranslatedText(TranslationId.Common_Tablesize));


                    case TableSize.TableSize9:
                        return string.Format("{0} {1}", "9",
                                             new TranslatedText(TranslationId.Common_Tablesize));
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Freeroll and paid entries map to fixed translated labels. Regular entry shows both
        /// buy-in amounts, each prefixed with the converter's currency symbol, joined by a dash and
        /// followed by the translated chips label. For example, bounds 10 and 50 give the symbol
        /// with 10, a dash, the symbol with 50, then the label. Any other entry type yields an
        /// empty string.
        /// </summary>
        public string BuyInEntryDescription
        {
            get
            {
                switch (EntryType)
                {
                    case EntryType.FREEROLL:
                        return new TranslatedText(TranslationId.Tables_Free);

                    case EntryType.Paid:
                        return new TranslatedText(TranslationId.Common_Paid);


                    case EntryType.Regular:
                        var converter = ServiceLocator.Get<CurrencyConversionService>();
                        var symbol = converter.GetCurrencySymbol();
                        var desc = string.Empty;
                        desc = string.Format("{0}{1}",
                                             symbol,
                                             MinBuyIn.Amount);
                        desc = desc + " - " + string.Format("{0}{1}",
                                                             symbol,
                                                             MaxBuyIn.Amount);
                        if (string.IsNullOrEmpty(desc))
                        {
                            desc = new TranslatedText(TranslationId.Tables_Chips);

                        }
                        else
                        {
                            desc += string.Format(" {0}", new TranslatedText(TranslationId.Tables_Chips));

                        }
                        return desc;

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Chooses single-table, multi-table or any sit and go in the sit and go predicate;
        /// Initialize does not set it.
        /// </summary>
        public TournamentTable TournamentTable { get; set; }
        /// <summary>
        /// Derived from the item's seat count in Initialize. The predicates compare its integer
        /// value with a header's MaxSeats only while MaxSeats is zero or less.
        /// </summary>
        public TableSize TableSize { get; set; }
        public EntryType EntryType { get; set; }
        /// <summary>
        /// Selects which format flags the sit and go predicate demands; Initialize does not set it.
        /// </summary>
        public TournamentFormat TournamentFormat { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// Satellite status comes only from the description text through a lower-cased substring
        /// match, so the description must not be null.
        /// </summary>
        public bool IsSatelliteTournament(TournamentHeader tour)
        {
            return tour.Description.ToLower().Contains(TITLE_SATELLITE);
        }
        #endregion

        /// <summary>
        /// Holds the deferred query produced by FindGames. It is not serialized, so it stays null
        /// after loading until Update or PlayNow runs a search.
        /// </summary>
        [NonSerialized]
        IEnumerable<GameHeader> searchResults;

        public IEnumerable<GameHeader> SearchResults
        {
            get { return searchResults; }
            private set { searchResults = value; }
        }

        #region Constructors and Destructors
        /// <summary>
        /// Subscribes to GameOptionsChanged so that option changes re-raise the bindings for the
        /// stored values and the description strings.
        /// </summary>
        public BasicTable()
        {
            var gameOptionsService = ServiceLocator.Get<GameOptionsManager>();
            gameOptionsService.GameOptionsChanged += new EventHandler<EventArgs>(BasicTable_GameOptionsChanged);
        }

        void BasicTable_GameOptionsChanged(object sender, EventArgs e)
        {
            InvalidateProperties();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Raises change notifications for the stored values and the derived description strings
        /// together, because the descriptions are computed on read and have no setters of their own
        /// to announce changes. Seat counts, player counts and TableSize are not included.
        /// </summary>
        void InvalidateProperties()
        {
            this.InvalidateProperty("MinBuyIn");
            this.InvalidateProperty("MaxBuyIn");
            this.InvalidateProperty("Stakes");
            this.InvalidateProperty("Currency");
            this.InvalidateProperty("Limit");
            this.InvalidateProperty("GameType");
            this.InvalidateProperty("Type");
            this.InvalidateProperty("RingGameShortDescription");
            this.InvalidateProperty("TablesizeDescription");
            this.InvalidateProperty("HasChanged");
            this.InvalidateProperty("BuyInEntryDescription");
        }

        #endregion

        #region Functions

        /// <summary>
        /// Zeroing the seat range makes the ring and sit and go predicates fall back to matching on
        /// TableSize alone. For ring games, the zero buy-in bounds only matter while MaxSeats stays
        /// above zero.
        /// </summary>
        public void MarkAsModified()
        {
            if(Type == BasicTableType.CashGame)
            {
                MinSeats = 0;
                MaxSeats = 0;
                MaxBuyIn = new Money(Currency, 0);
                MinBuyIn = new Money(Currency, 0);
            }
            if(Type == BasicTableType.SitAndGo)
            {
                MinSeats = 0;
                MaxSeats = 0;
                // Player bounds of -1 are never read while MaxSeats is zero, because the sit and
                // go predicate compares players only in its branch for MaxSeats above zero.
                MinPlayers = -1;
                MaxPlayers = -1;
            }
            // HasChanged is set before InvalidateProperties so that RingGameShortDescription
            // reports its stakes and table size text in the same notification pass.
            HasChanged = true;
            InvalidateProperties();
        }

        #endregion

        /// <summary>
        /// Rebuilds only the predicate and root filter, relying on Type, GameType, Limit and the
        /// other properties already being restored.
        /// </summary>
        public void InitializeFromStorage()
        {
            CreatePredicate();
        }

        /// <summary>
        /// Copies a skin lobby item into the properties and normalizes the stakes, seat ranges and
        /// player ranges. It finishes by building the filters, so the preset is ready for Update
        /// and PlayNow on return.
        /// </summary>
        public void Initialize(SkinBasicLobbyItem item)
        {

            // Every type other than CashGame is treated as a sit and go preset with regular paid
            // entry.
            if (item.Type == BasicTableType.CashGame)
            {
                Type = BasicTableType.CashGame;
            }
            else
            {
                Type = BasicTableType.SitAndGo;
                EntryType = EntryType.Regular;
            }
            TrackingId = item.TrackingId;
            TSID = item.TSID;

            // TexasHoldem, NoLimit and the conversion service's FallbackCurrency are passed to
            // ToEnum as the defaults for these three conversions.
            GameType = ConvertUtil.ToEnum(item.GameType, PokerGameType.TexasHoldem);
            Limit = ConvertUtil.ToEnum(item.Limit, PokerLimitType.NoLimit);


            // Currency must be set before the two Money values and the Stake below, because all of
            // them are built with it.
            Currency = ConvertUtil.ToEnum(item.Currency, BaseTORRILORService<CurrencyConversionService>.FromService.FallbackCurrency);
            MinBuyIn = new Money(Currency, item.MinBuyIn);
            MaxBuyIn = new Money(Currency, item.MaxBuyIn);

            // Pot limit keeps low and high as given, with half the low stake rounded to two
            // decimals as the fourth argument. Other limits pass HiStake in both of the first two
            // positions and LoStake fourth. The TournamentSNG game type gets a stake whose amounts
            // are zero apart from item.Ante, the ante-only case that StakesDescription shows
            // alone.
            if (GameType != PokerGameType.TournamentSNG)
            {
                if (Limit == PokerLimitType.PotLimit)
                    Stakes = new Stake(item.LoStake, item.HiStake, 0, Math.Round(item.LoStake / 2, 2), Currency);
                else
                    Stakes = new Stake(item.HiStake, item.HiStake, 0, item.LoStake, Currency);
            }
            else
            {
                Stakes = new Stake(0, 0, item.Ante, 0, Currency);
            }

            // Every path above assigns Stakes, so the limit can be copied onto it.
            Stakes.Limit = Limit;
            // A non-positive bound becomes int.MinValue or int.MaxValue, leaving that side open;
            // e.g. item MinSeats 0 and MaxSeats 6 give the range int.MinValue to 6. Because
            // MaxSeats is then always positive, the predicates use these ranges rather than
            // TableSize until MarkAsModified zeroes them.
            MinSeats = (item.MinSeats > 0) ? item.MinSeats : int.MinValue;
            MaxSeats = (item.MaxSeats > 0) ? item.MaxSeats : int.MaxValue;
            MinPlayers = (item.MinPlayers > 0) ? item.MinPlayers : int.MinValue;
            MaxPlayers = (item.MaxPlayers > 0) ? item.MaxPlayers : int.MaxValue;
            // Seat counts other than 2, 6, 9 and 10, and a missing count, map to TableSizeAll.
            if (item.MaxSeats > 0)
            {
                switch (item.MaxSeats)
                {
                    case 2:
                        TableSize = TableSize.TableSize2;
                        break;
                    case 6:
                        TableSize = TableSize.TableSize6;
                        break;
                    case 9:
                        TableSize = TableSize.TableSize9;
                        break;
                    case 10:
                        TableSize = TableSize.TableSize10;
                        break;
                    default:
                        TableSize = TableSize.TableSizeAll;
                        break;
                }
            }
            else
            {
                TableSize = TableSize.TableSizeAll;
            }

            _Filter = new PredicateGameFilter() { Persistent = false };
            CreatePredicate();
        }

        /// <summary>
        /// Replaces the filters according to Type. A Type other than CashGame or SitAndGo leaves
        /// the new predicate unset and only asserts.
        /// </summary>
        void CreatePredicate()
        {
            _Filter = new PredicateGameFilter() { Persistent = false };

            if (Type == BasicTableType.CashGame)
            {
                // The root filter narrows the lobby to ring games of this GameType, and the
                // predicate checks everything else.
                _RootFilter = new BasicRinggameFilter() { GameType = GameType };

                _Filter.Predicate = (GameHeader x) =>
                    {
                        // The direct cast assumes every header passed in is a RingGameHeader; any
                        // other header type throws InvalidCastException.
                        var hdr = (RingGameHeader)x;
                        // A table qualifies only with no waiting list, the user not already
                        // seated, at least one free seat, and the same game type and limit.
                        if (hdr.PlayersWaiting <= 0
                            && !hdr.IsUserSeated
                            && hdr.PlayersPlaying < hdr.MaxSeats
                            && hdr.GameType == GameType
                            && hdr.Limit == Limit)
                        {
                            // Stakes match in one of three ways: any stakes for TournamentSNG,
                            // exact low and high for pot limit, and otherwise header low and high
                            // must both equal this preset's High value.
                            if (GameType == PokerGameType.TournamentSNG
                                || (Limit == PokerLimitType.PotLimit && hdr.Stakes.Low == Stakes.Low && hdr.Stakes.High == Stakes.High)
                                || (hdr.Stakes.Low == Stakes.High && hdr.Stakes.High == Stakes.High))
                            {
                                // With MaxSeats positive, the header must fit the seat range and
                                // the buy-in bounds; e.g. the range int.MinValue to 6 rejects a
                                // nine seat table. With MaxSeats zero or less, only tables whose
                                // seat count equals TableSize's integer value pass, and the buy-in
                                // bounds are ignored.
                                if (MaxSeats > 0
                                    || (int)TableSize != hdr.MaxSeats)
                                {
                                    if (MaxSeats > 0
                                        && hdr.MaxSeats <=
                                        MaxSeats && hdr.MaxSeats >= MinSeats &&
                                        hdr.MinBuyIn >= MinBuyIn.Amount &&
                                        hdr.MaxBuyIn <= MaxBuyIn.Amount)
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    };
            }
            else if (Type == BasicTableType.SitAndGo)
            {
                _RootFilter = new PokerClient.UI.Filters.TournamentFilter("PokerTournament",
                                new TranslatedText(TranslationId.Tourney_Common_TourneyName), null);

                _Filter.Predicate = (GameHeader x) =>
                    {

                        // As with ring games, the direct cast assumes that only TournamentHeader
                        // values arrive here.
                        var hdr = (TournamentHeader)x;
                        // Only sit and go events the user can still register for and has not
                        // joined are kept. Tables1 keeps events that fit one table (MaxPlayers no
                        // greater than MaxSeats), TablesMulti keeps those that need more, and
                        // TablesAll keeps both.
                        if (hdr.IsSitnGo && hdr.CanUserRegister && !hdr.IsUserRegistered &&
                            ((TournamentTable == TournamentTable.Tables1 && hdr.MaxPlayers <= hdr.MaxSeats) ||
                             (TournamentTable == TournamentTable.TablesMulti &&
                              hdr.MaxPlayers > hdr.MaxSeats) || TournamentTable == TournamentTable.TablesAll))
                        {
                            if (hdr.GameType == GameType &&
                                hdr.Limit == Limit)
                            {
                                // FREEROLL takes only freerolls, and Paid takes paid or manager
                                // reward entries. Regular takes regular or manager reward entries
                                // whose buy-in plus fee lies within the bounds, where a zero bound
                                // means no limit on that side. With bounds 5 and 20, a 10 plus 1
                                // entry totals 11 and passes, and a 20 plus 2 entry totals 22 and
                                // fails. Other EntryType values match nothing.
                                if ((EntryType == EntryType.FREEROLL &&
                                     hdr.Entry.EntryType == EntryType.FREEROLL) ||
                                    (EntryType == EntryType.Paid &&
                                     (hdr.Entry.EntryType == EntryType.Paid ||
                                      hdr.Entry.EntryType == EntryType.ManagerReward))
                                    || (EntryType == EntryType.Regular &&
                                        (hdr.Entry.EntryType == EntryType.Regular ||
                                         hdr.Entry.EntryType == EntryType.ManagerReward)
                                        && (MinBuyIn.Amount == 0 ||
                                            (hdr.Entry.EntryBuyIn + hdr.Entry.EntryFee) >=
                                            MinBuyIn.Amount) &&
                                        (MaxBuyIn.Amount == 0 ||
                                         (hdr.Entry.EntryBuyIn + hdr.Entry.EntryFee) <=
                                         MaxBuyIn.Amount)))
                                {
                                    // Each nested format test passes unless TournamentFormat names
                                    // that format and the header lacks it. Standard excludes
                                    // turbo, shootout and kamikaze events; CoinFlip needs a two
                                    // player kamikaze and Kamikazi a kamikaze with more than two
                                    // players. DoubleUp, Shootout and Turbo need their flag, and
                                    // Satellite needs the word in the description. A format not
                                    // named in this chain passes every test.
                                    if (TournamentFormat != TournamentFormat.Standard
                                        || (TournamentFormat == TournamentFormat.Standard
                                            && !hdr.IsTurbo && !hdr.IsShootoutTournament && !hdr.IsKamikazeTournament))
                                    {
                                        if (TournamentFormat != TournamentFormat.CoinFlip
                                            || (TournamentFormat == TournamentFormat.CoinFlip && hdr.IsKamikazeTournament && hdr.MaxPlayers == 2))
                                        {
                                            if (TournamentFormat != TournamentFormat.DoubleUp
                                                || (TournamentFormat == TournamentFormat.DoubleUp && hdr.IsDoubleUp))
                                            {
                                                if (TournamentFormat != TournamentFormat.Kamikazi
                                                    || (TournamentFormat == TournamentFormat.Kamikazi && hdr.IsKamikazeTournament && hdr.MaxPlayers > 2))
                                                {
                                                    if (TournamentFormat != TournamentFormat.Shootout
                                                        || (TournamentFormat == TournamentFormat.Shootout &&
                                                            hdr.IsShootoutTournament))
                                                    {
                                                        if (TournamentFormat != TournamentFormat.Turbo
                                                            || (TournamentFormat == TournamentFormat.Turbo &&
                                                                hdr.IsTurbo))
                                                        {
                                                            if (TournamentFormat != TournamentFormat.Satellite
                                                                ||
                                                                (TournamentFormat == TournamentFormat.Satellite &&
                                                                 IsSatelliteTournament(hdr)))
                                                            {
                                                                // && binds tighter than ||, so this reads as two
                                                                // alternatives. With MaxSeats zero or less,
                                                                // TableSize must be zero or equal the header's seat
                                                                // count. With MaxSeats positive, the seat count must
                                                                // lie in the seat range and the header's MaxPlayers
                                                                // and MinPlayers must stay within MaxPlayers and
                                                                // MinPlayers.
                                                                if (MaxSeats <= 0 &&
                                                                    ((int)TableSize == 0 ||
                                                                    (int)TableSize == hdr.MaxSeats) ||
                                                                    ((MaxSeats > 0 && hdr.MaxSeats <= MaxSeats) &&
                                                                     hdr.MaxSeats >= MinSeats &&
                                                                     hdr.MaxPlayers <= MaxPlayers &&
                                                                     !(hdr.MinPlayers < MinPlayers)))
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
                                }
                            }
                        }
                        return false;
                    };
            }
            else
            {
                DebugUtil.Assert(false, "TODO");
            }
        }

        /// <summary>
        /// Starts the instant play search on the task manager and returns at once; the progress
        /// dialog it shows closes when Run marks the progress complete.
        /// </summary>
        public void PlayNow()
        {
            // Does nothing until one of the initializers has built the filters, or while an
            // earlier search's progress is still incomplete.
            if (_RootFilter == null || _Filter == null)
                return;

            if (_Progress != null && !_Progress.IsComplete)
                return;

            const string taskName = "InstantPlay FindTableTask";

            var tasks = ServiceLocator.Get<TaskManager>();
            DebugUtil.AssertNotNull(tasks);
            // A running search with the same task name, whichever preset started it, is cancelled
            // before the new one is created.
            var currentTask = tasks.DefaultContext.Find(taskName);
            if (currentTask != null)
                currentTask.Cancel();

            // Each search gets a fresh progress object; Run reads its cancel request and sets
            // IsComplete on it.
            _Progress = new SimpleProgress();
            _Progress.CanCancel = true;
            _Progress.CloseUIOnComplete = true;

            var ui = ServiceLocator.Get<IDefaultDialogServices>();
            ui.ShowProgress((IProgress)_Progress, PDialogModalMode.DialogDisplayContent, false);

            tasks.CreateTask(
                owner: this,
                name: taskName,
                callback: new TaskCallback(Run),
                state: this
                );
        }

        /// <summary>
        /// Starts a lobby refresh for the root filter and schedules OnUpdateResults to wait on the
        /// refresh's Completed handle, with a 25 second timeout and the Execute timeout behavior.
        /// Results land in SearchResults without anything being opened.
        /// </summary>
        public void Update()
        {
            var lobby = TORRILOR.Service.ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);
            var taskManager = ServiceLocator.Get<TaskManager>();
            DebugUtil.AssertNotNull(taskManager);

            LobbyRequestHandle bbRequest = lobby.RefreshGames(_RootFilter);
            taskManager.CreateDelaidTask(
                owner: this,
                name: "Update Basic Table",
                callback: this.OnUpdateResults,
                timeout: TimeSpan.FromSeconds(25),
                waitFor: bbRequest.Completed,
                behavior: TaskTimeoutBehavior.Execute,
                state: this,
                context: null);
        }

        /// <summary>
        /// Reads the lobby data the refresh already delivered, so it passes false to avoid a
        /// second, blocking refresh.
        /// </summary>
        void OnUpdateResults(Task task, Object state)
        {
            FindGames(false);
        }

        /// <summary>
        /// Returns a deferred LINQ query: the predicate and the ordering run each time the result
        /// or SearchResults is enumerated, not here. With refresh true it first blocks in
        /// RefreshGamesAndWait until the lobby has refreshed the root filter's games.
        /// </summary>
        IEnumerable<GameHeader> FindGames(bool refresh)
        {

            var lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);




            if (refresh)
                lobby.RefreshGamesAndWait(_RootFilter);

            var sourceGames = lobby.Games(_RootFilter);
            IOrderedEnumerable<GameHeader> result;
            result = sourceGames.Where(x => _Filter.Include(x))
                     .OrderByDescending(x =>
                         {
                             if (x is RingGameHeader)
                             {
                                 return (decimal)((RingGameHeader)x).PlayersPlaying;
                             }
                             else
                             {
                                 return ((TournamentHeader)x).MaxPlayers == 0 ? 0m : (decimal)((TournamentHeader)x).RegisteredPlayers / (decimal)(((TournamentHeader)x).MaxPlayers);
                             }
                         });
            SearchResults = result;
            return result;
        }

        /// <summary>
        /// Runs on the task created by PlayNow. It walks the ranked candidates and opens each one's
        /// zone until it can queue a tournament registration or request a seat at a ring table. At
        /// the end it marks the progress complete, which closes the dialog.
        /// </summary>
        void Run(Task task, object state)
        {
            var lobby = ServiceLocator.Get<GameLobby>();
            var gameManager = ServiceLocator.Get<GameManager>();
            IDialogServices dialogs = ServiceLocator.Get<IDefaultDialogServices>();
            DebugUtil.AssertNotNull(lobby);
            DebugUtil.AssertNotNull(gameManager);
            DebugUtil.AssertNotNull(dialogs);
            DebugUtil.AssertNotNull(_Progress);

            // Set once a tournament registration is queued or a seat is requested. It keeps the
            // finally block from closing the zone and suppresses the no tables message.
            bool opened = false;

            _Progress.ProgressInformation = new TranslatedText(TranslationId.Tables_Finding);

            #region lets create zone and open it only (find table);

            foreach (PokerGameHeader hdr in FindGames(refresh: true))
            {
                // A cancel from the dialog is turned into a task cancel here and at each wait
                // below, and a cancelled task leaves the loop before any further zone work.
                if (_Progress.IsCancelPending)
                    task.Cancel();

                if (task.IsCanceled)
                    break;

                if (!_Filter.Include(hdr))
                {
                    continue;
                }

                // A null zone moves on to the next candidate. A non-null zone ends the loop
                // through the break after the finally block, unless the ring game path continues
                // to another table.
                Zone zone = gameManager.OpenZoneOnly(hdr.DefaultZone, NamedArgumentList.Empty);
                if (zone != null)
                {
                    try
                    {
                        // Polls until the zone is running and its session is connected. The loop
                        // has no attempt limit, so cancellation is the only other way out.
                        while (zone.ZoneState != ZoneState.Running
                                || zone.GameController.SessionState.Check(SessionStateValue.Connected) == false)
                        {
                            ThreadUtil.NormalSleep();

                            if (_Progress.IsCancelPending)
                                task.Cancel();

                            if (task.IsCanceled)
                                break;
                        }

                        if (task.IsCanceled)
                            break;

                        #region lets do the persistent things before we close zone
                        // Tournaments need no seat: the lobby view is opened on the UI thread, and
                        // the Register command is then queued at background priority against its
                        // control. opened is set before that UI work runs, so the zone stays open
                        // and the search stops with this tournament.
                        if (hdr is TournamentHeader)
                        {
                            UISynchronizationContext.RaiseAsync(
                                new Action(() =>
                                {
                                    var view = lobby.Open(hdr);
                                    DebugUtil.AssertNotNull(view);
                                    if (view == null)
                                        return;

                                    var ctrl = view.Control as UIElement;
                                    DebugUtil.AssertNotNull(ctrl);

                                    UISynchronizationContext.RaiseAsync(SynchronizationPriority.Background,
                                        new Action(() =>
                                        {
                                            PokerApplicationCommands.Register.Execute(hdr, ctrl);
                                        }));
                                })
                                );
                            opened = true;

                            break;
                        }

                        // Any non-tournament header is expected to have opened a PokerTableZone. A
                        // table where a seat is already assigned is skipped, and the next
                        // candidate is tried.
                        var table = (PokerTableZone)zone;
                        if (table.IsSeatAssigned)
                            continue;

                        // Waits up to three times 1500 ms, at most 4.5 seconds per table, for an
                        // empty seat to appear. The seat is checked before each wait, so a table
                        // that already has a free seat costs no delay.
                        const int sleepFor = 1500;
                        const int NumAttempts = 3;

                        for (int i = 0; i < NumAttempts && table.FindEmptySeat() == null; i++)
                        {
                            ThreadUtil.NormalSleep(sleepFor);

                            if (_Progress.IsCancelPending)
                                task.Cancel();

                            if (task.IsCanceled)
                                break;
                        }

                        if (task.IsCanceled)
                            break;

                        // If the table is still full after the waits, the next candidate is tried,
                        // and the finally block closes this zone if no view shows it.
                        if (table.FindEmptySeat() == null)
                            continue;
                        #endregion

                        // The table view is opened on the UI thread with the header passed as the
                        // GameHeader argument, while the seat request is sent from this task
                        // thread.
                        UISynchronizationContext.RaiseAsync(
                        new Action(() =>
                        lobby.Open(hdr.DefaultZone,
                        new NamedArgumentList(){
                            {"GameHeader", hdr}
                            }
                            )
                        )
                            );

                        table.RequestSeat();
                        opened = true;
                    }

                    finally
                    {
                        // Runs on every exit from the try, including continue and break. A zone
                        // that produced no seat or registration is closed unless it closes only
                        // explicitly or a view already shows it.
                        if (!opened && zone.CloseMode != ZoneCloseMode.Explicit
                            && gameManager.FindAllViews(zone).Count <= 0)
                        {
                            zone.Close("no views open");
                        }
                    }
                    break;
                }
            }
            #endregion

            // Marking the progress complete lets the dialog close and lets PlayNow start another
            // search.
            _Progress.IsComplete = true;

            // The no tables message appears only when nothing was opened and the search was not
            // cancelled.
            if (!opened && !task.IsCanceled)
            {


                UISynchronizationContext.RaiseAsync(
                    new Action(() => dialogs.ShowMessage(TranslationId.Tables_NoTables)));

            }
        }

    }
}
