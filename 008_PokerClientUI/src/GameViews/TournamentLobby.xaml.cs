/*
 * Tournament lobby view that publishes one tournament's data as dependency properties for XAML
 * bindings. When the view is attached to its zone it takes the game header as a TournamentHeader,
 * shares its player and table lists, and builds blinds, satellites, chip-stack figures and rules
 * from it. It then subscribes to the header's update events so each derived value is rebuilt on
 * change, and starts the zone only after that. The tab chosen through the "TabToOpen" argument is
 * selected on Loaded. DisplayBlinds orders blind rows by round level and then blind level.
 * DisplayTournamentRule carries a static comparer that sorts rules by Group and then Order.
 */
using TORRILOR;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.View;
using CommonUI;
using CommonUI.Controls;
using CommonUI.Util;
using CommonUI.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace PokerClient.UI.GameViews
{
    /// <summary>
    /// Interaction logic for TournamentLobby.xaml
    /// </summary>
    public partial class TournamentLobby
		: BaseView
	{
        /// <summary>
        /// Tab read from the constructor arguments and applied in the Loaded handler.
        /// </summary>
        private TournamentLobbyTabType m_TabToOpen;
        /// <summary>
        /// Set in OnAttachedZone; every update method checks it for null first.
        /// </summary>
        public static readonly DependencyProperty TournamentProperty = DependencyProperty.Register("Tournament", typeof(TournamentHeader), typeof(TournamentLobby), new PropertyMetadata());
        /// <summary>
        /// Assigned the header's own player list in OnAttachedZone, so later changes to that list
        /// show through.
        /// </summary>
        public static readonly DependencyProperty AllPlayersListProperty = DependencyProperty.Register("AllPlayersList", typeof(ReadOnlyBindableList<PlayerInformation>), typeof(TournamentLobby));
        public static readonly DependencyProperty TablesListProperty = DependencyProperty.Register("TablesList", typeof(ReadOnlyBindableList<TournamentTableHeader>), typeof(TournamentLobby));
        /// <summary>
        /// Replaced with a new read-only list on each UpdateBlinds call rather than edited in
        /// place.
        /// </summary>
        public static readonly DependencyProperty BlindsProperty = DependencyProperty.Register("Blinds", typeof(ReadOnlyBindableList<DisplayBlinds>), typeof(TournamentLobby));
        public static readonly DependencyProperty CurrentPayoutProperty = DependencyProperty.Register("CurrentPayout", typeof(DynamicPayoutLevel), typeof(TournamentLobby));
        public static readonly DependencyProperty DynamicPayoutProperty = DependencyProperty.Register("DynamicPayout", typeof(TournamentDynamicPayout), typeof(TournamentLobby));
        /// <summary>
        /// ActiveTables and the three chip-stack properties below are written only by
        /// UpdateChipStacks.
        /// </summary>
        public static readonly DependencyProperty ActiveTablesProperty = DependencyProperty.Register("ActiveTables", typeof(int), typeof(TournamentLobby));
        public static readonly DependencyProperty MaxChipStackProperty = DependencyProperty.Register("MaxChipStack", typeof(decimal), typeof(TournamentLobby));
        public static readonly DependencyProperty MinChipStackProperty = DependencyProperty.Register("MinChipStack", typeof(decimal), typeof(TournamentLobby));
        public static readonly DependencyProperty AverageChipStackProperty = DependencyProperty.Register("AverageChipStack", typeof(decimal), typeof(TournamentLobby));
        /// <summary>
        /// Replaced wholesale by CreateTournamentRules.
        /// </summary>
        public static readonly DependencyProperty RulesProperty = DependencyProperty.Register("Rules", typeof(ReadOnlyBindableList<DisplayTournamentRule>), typeof(TournamentLobby));
        /// <summary>
        /// Replaced by the list built in UpdateSatellites' callback.
        /// </summary>
        public static readonly DependencyProperty SatellitesProperty = DependencyProperty.Register("Satellites", typeof(BindableList<TournamentHeader>), typeof(TournamentLobby), new FrameworkPropertyMetadata(new BindableList<TournamentHeader>(true)));
        public TournamentHeader Tournament
        {
            get { return (TournamentHeader)GetValue(TournamentProperty); }
            set { SetValue(TournamentProperty, value); }
        }
        public ReadOnlyBindableList<PlayerInformation> AllPlayersList
        {
            get { return (ReadOnlyBindableList<PlayerInformation>)GetValue(AllPlayersListProperty); }
            set { SetValue(AllPlayersListProperty, value); }
        }
        public ReadOnlyBindableList<TournamentTableHeader> TablesList
        {
            get { return (ReadOnlyBindableList<TournamentTableHeader>)GetValue(TablesListProperty); }
            set { SetValue(TablesListProperty, value); }
        }
        public ReadOnlyBindableList<DisplayBlinds> Blinds
        {
            get { return (ReadOnlyBindableList<DisplayBlinds>)GetValue(BlindsProperty); }
            set { SetValue(BlindsProperty, value); }
        }
        public DynamicPayoutLevel CurrentPayout
        {
            get { return (DynamicPayoutLevel)GetValue(CurrentPayoutProperty); }
            set { SetValue(CurrentPayoutProperty, value); }
        }
        public TournamentDynamicPayout DynamicPayout
        {
            get { return (TournamentDynamicPayout)GetValue(DynamicPayoutProperty); }
            set { SetValue(DynamicPayoutProperty, value); }
        }
        public int ActiveTables
        {
            get { return (int)GetValue(ActiveTablesProperty); }
            set { SetValue(ActiveTablesProperty, value); }
        }
        public decimal MaxChipStack
        {
            get { return (decimal)GetValue(MaxChipStackProperty); }
            set { SetValue(MaxChipStackProperty, value); }
        }
        public decimal MinChipStack
        {
            get { return (decimal)GetValue(MinChipStackProperty); }
            set { SetValue(MinChipStackProperty, value); }
        }
        public decimal AverageChipStack
        {
            get { return (decimal)GetValue(AverageChipStackProperty); }
            set { SetValue(AverageChipStackProperty, value); }
        }
        public ReadOnlyBindableList<DisplayTournamentRule> Rules
        {
            get { return (ReadOnlyBindableList<DisplayTournamentRule>)GetValue(RulesProperty); }
            set { SetValue(RulesProperty, value); }
        }
        public BindableList<TournamentHeader> Satellites
        {
            get { return (BindableList<TournamentHeader>)GetValue(SatellitesProperty); }
            set { SetValue(SatellitesProperty, value); }
        }
		/// <summary>
		/// Passes an empty argument list, so the tab falls back to Summary.
		/// </summary>
		public TournamentLobby()
			: this(NamedArgumentList.Empty)
		{
		}
		public TournamentLobby(NamedArgumentList args)
			: base(args)
		{
            // In the designer only the markup is loaded: no argument read, no Loaded handler, no
            // lists.
            if (!DesignMode.IsDesignMode)
            {
                // Summary is passed as the fallback when "TabToOpen" is not supplied.
                m_TabToOpen = (TournamentLobbyTabType)args.Get("TabToOpen", TournamentLobbyTabType.Summary);
                this.Loaded += new RoutedEventHandler(TournamentLobby_Loaded);
                // Empty read-only lists give the Blinds and Rules bindings a collection until the
                // tournament is attached.
                this.Blinds = new BindableList<DisplayBlinds>(true).ReadOnly;
                this.Rules = new BindableList<DisplayTournamentRule>(true).ReadOnly;
            }

			this.InitializeComponent();
		}

        /// <summary>
        /// Selects the requested tab. A value outside the four cases leaves the selection from the
        /// markup unchanged.
        /// </summary>
        private void TournamentLobby_Loaded(object sender, RoutedEventArgs e)
        {
            switch (m_TabToOpen)
            {
                case TournamentLobbyTabType.Summary:
                    this.tbiSummary.IsSelected = true;
                    break;
                case TournamentLobbyTabType.Players:
                    this.tbiPlayers.IsSelected = true;
                    break;
                case TournamentLobbyTabType.Prizes:
                    this.tbiPrizes.IsSelected = true;
                    break;
                case TournamentLobbyTabType.Info:
                    this.tbiInfo.IsSelected = true;
                    break;
            }
        }

        /// <summary>
        /// Summarises TablesList by taking the lowest MinChips, the highest MaxChips, and total
        /// chips divided by total players. Example: tables (3 players, 3000 chips, min 500, max
        /// 1500) and (2 players, 2500 chips, min 800, max 1700) give average 5500/5 = 1100, min 500
        /// and max 1700.
        /// </summary>
        private void UpdateChipStacks()
        {
            if (this.Tournament == null)
                return;
            // Outside the Running state the properties keep their last values, which are zero if
            // never computed.
            if (this.Tournament.State != TournamentState.Running)
                return;
            int total_count = 0;
            decimal total_chips = 0M;
            decimal minStack = 0M;
            decimal maxStack = 0M;
            foreach (TournamentTableHeader table in this.TablesList)
            {
                // Zero means "not yet set", so the first table seeds both the minimum and the
                // maximum.
                if (minStack == 0 || table.MinChips < minStack)
                    minStack = table.MinChips;
                if (maxStack == 0 || table.MaxChips > maxStack)
                    maxStack = table.MaxChips;
                total_count += table.PlayerCount;
                total_chips += table.TotalChips;
            }
            // Math.Max stops a divide by zero when no players are counted, giving an average of 0.
            // Math.Round on decimal rounds halves to even, so 1100.5 becomes 1100.
            this.AverageChipStack = Math.Round(total_chips / Math.Max(1, total_count));
            // Counts every entry in TablesList, whatever its player count.
            this.ActiveTables = TablesList.Count;
            this.MinChipStack = minStack;
            this.MaxChipStack = maxStack;
        }
        public override GameViewResizeMode ResizeMode
        {
            get
            {
                return GameViewResizeMode.CanResize;
            }
        }
        public override MenuMode MenuMode
        {
            get
            {
                return MenuMode.Secondary;
            }
        }

        /// <summary>
        /// Fills all the derived data before attaching the update handlers, and calls Zone.Start
        /// only after every handler is in place.
        /// </summary>
        protected override void OnAttachedZone()
        {
            base.OnAttachedZone();

            // "as" gives null for a header of another type. The view then stays empty and the zone
            // is not started.
            this.Tournament = this.Game.Header as TournamentHeader;
            DebugUtil.AssertNotNull(this.Tournament);
            if (this.Tournament == null)
                return;

            // Both lists are shared by reference. The same TablesList instance is the one whose
            // UpdateEnded is hooked below.
            this.AllPlayersList = this.Tournament.PlayerInfo;
            this.TablesList = this.Tournament.TableInfo;
            UpdateBlinds();
            UpdateSatellites();
            UpdateChipStacks();

            // Rules are built immediately only if the header has already received data. The ORM
            // completion handlers also rebuild them once each when they fire.
            if (this.Tournament.UpdateCount > 0)
                CreateTournamentRules();

            // These three handlers detach themselves on first use, so each triggers at most one
            // rules rebuild.
            this.Tournament.ORMUpdateComplete += new EventHandler(Tournament_UpdateComplete);
            this.Tournament.ExtendedInfo.ORMUpdateComplete += new EventHandler(ExtendedInfo_UpdateComplete);
            this.Tournament.RulesInfo.ORMUpdateComplete += new EventHandler(RulesInfo_UpdateComplete);

            // Changes to the round list and to any round's own blind list (hooked in UpdateBlinds)
            // both lead to UpdateBlinds.
            this.Tournament.Rounds.UpdateEnded += new EventHandler(Blinds_UpdateEnded);
            this.Tournament.SatelliteIds.UpdateEnded += new EventHandler(SatelliteIds_UpdateEnded);
            this.TablesList.UpdateEnded += new EventHandler(OnTablesList_UpdateEnded);
            this.Zone.Start();
        }

        private void OnTablesList_UpdateEnded(object sender, EventArgs e)
        {
            UpdateChipStacks();
        }

        private void SatelliteIds_UpdateEnded(object sender, EventArgs e)
        {
            UpdateSatellites();
        }

        private void Tournament_UpdateComplete(object sender, EventArgs e)
        {
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            this.Tournament.ORMUpdateComplete -= new EventHandler(Tournament_UpdateComplete);
            CreateTournamentRules();
        }

        private void ExtendedInfo_UpdateComplete(object sender, EventArgs e)
        {
            this.Tournament.ExtendedInfo.ORMUpdateComplete -= new EventHandler(ExtendedInfo_UpdateComplete);
            CreateTournamentRules();
        }

        private void RulesInfo_UpdateComplete(object sender, EventArgs e)
        {
            this.Tournament.RulesInfo.ORMUpdateComplete -= new EventHandler(RulesInfo_UpdateComplete);
            CreateTournamentRules();
        }

        private void Blinds_UpdateEnded(object sender, EventArgs e)
        {
            UpdateBlinds();
        }

        /// <summary>
        /// Builds a new rule list on every call. The running "order" counter records insertion
        /// position. After the Group-then-Order sort, rules are grouped by the TournamentRuleGroup
        /// values and keep their insertion sequence within each group.
        /// </summary>
        private void CreateTournamentRules()
        {
            BindableList<DisplayTournamentRule> rules = new BindableList<DisplayTournamentRule>(true);
            int order = 0;
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentMinPlayers), TournamentRuleGroup.General, this.Tournament.MinPlayers.ToString()));
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentMaxPlayers), TournamentRuleGroup.General, this.Tournament.MaxPlayers.ToString()));
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentInitialChipCount), TournamentRuleGroup.General, this.Tournament.InitialChipCount.ToString()));
            // Sit-and-go tournaments add exactly one of the synchronised-blinds flag or the play
            // time. Other tournaments instead get the unregister cutoff added below.
            if (this.Tournament.IsSitnGo)
            {
                if (this.Tournament.IsSyncroBreak)
                    rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentSyncChangeBlinds), TournamentRuleGroup.General, bool.TrueString));
                else
                    rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentPlayTime), TournamentRuleGroup.General, this.Tournament.PlayTime.TotalMinutes.ToString()));
            }
            // TotalMinutes can be fractional: a 90-second break shows as "1.5".
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentBreakTime), TournamentRuleGroup.General, this.Tournament.BreakTime.TotalMinutes.ToString()));
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRoundTime), TournamentRuleGroup.General, this.Tournament.BlindLevelTime.TotalMinutes.ToString()));
            // ActionTimeoutSecs is shown as stored, with no TimeSpan conversion.
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.RoundActionTimeSeconds), TournamentRuleGroup.General, this.Tournament.ActionTimeoutSecs.ToString()));
            if (!this.Tournament.IsSitnGo)
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentDisableUnregBeforeStartMin), TournamentRuleGroup.General, this.Tournament.DisableUnregBeforeStartMin.ToString()));
            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentLateRegistrationMins), TournamentRuleGroup.General, this.Tournament.LateRegistrationMins.ToString()));

            if (this.Tournament.IsLateRegistration)
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentLateRegistrationMins_Satellite), TournamentRuleGroup.General, string.Empty));

            // The point award is listed only when the site lacks the ExtendedAwards feature.
            // "0.##" shows up to two decimals: 3.456 → "3.46", 7 → "7".
            if (!GameLobby.FromService.IsFeatureSupportedForSite(FeatureCode.ExtendedAwards))
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentPointAwardAmount), TournamentRuleGroup.General, this.Tournament.FPPAwarded.ToString("0.##")));

            rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentExtraTimeSeconds), TournamentRuleGroup.ExtraTime, this.Tournament.ExtraTimeSecs.ToString()));

            if (this.Tournament.IsRebuyAvailable)
            {
                // An unlimited rebuy shows the translated "Unlimited" text instead of a count.
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyMaxCount), TournamentRuleGroup.RnA, this.Tournament.RebuyUnlimited ? (string)new TranslatedText(TranslationId.Unlimited) : this.Tournament.RebuyMaxCount.ToString()));
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuy), TournamentRuleGroup.RnA, this.Tournament.Rebuy.ToString()));
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyMaxAmount), TournamentRuleGroup.RnA, this.Tournament.RebuyMaxAmount.ToString()));
                // The cast to int truncates, so 2.5 minutes shows as "2".
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyFor), TournamentRuleGroup.RnA, ((int)this.Tournament.RebuyTime.TotalMinutes).ToString()));
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyTimeSecs), TournamentRuleGroup.RnA, this.Tournament.RebuyTimeSecs.ToString()));
            }


            if (this.Tournament.IsAddonAvailable)
            {
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentAddonMaxCount), TournamentRuleGroup.RnA, this.Tournament.AddonMaxCount.ToString()));
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentAddon), TournamentRuleGroup.RnA, this.Tournament.Addon.ToString()));
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentAddonMaxAmount), TournamentRuleGroup.RnA, this.Tournament.AddonMaxAmount.ToString()));
            }

            // This rebuy row has a higher order value than the add-on rows, so after sorting it
            // still follows them within the RnA group.
            if (this.Tournament.IsRebuyAvailable)
            {
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyTimeSecs1), TournamentRuleGroup.RnA, this.Tournament.RebuyTimeSecs.ToString()));
            }

            // A single help row with an empty amount, added when rebuy, add-on, or both are
            // available.
            if (this.Tournament.IsRebuyAvailable || this.Tournament.IsAddonAvailable)
                rules.Add(new DisplayTournamentRule(order++, (string)new TranslatedText(TranslationId.TournamentRebuyHelp), TournamentRuleGroup.RnA, string.Empty));

            // The list is assigned and then sorted through its read-only wrapper using the shared
            // Group-then-Order comparer.
            this.Rules = rules.ReadOnly;
            this.Rules.Sort(DisplayTournamentRule.Comparer);
        }

        /// <summary>
        /// Flattens every round's blinds into one display row per (round, blind) pair, then sorts
        /// them. Example: rows (round 2, blind 1), (round 1, blind 2) and (round 1, blind 1) sort
        /// to (1,1), (1,2), (2,1).
        /// </summary>
        private void UpdateBlinds()
        {
            if (this.Tournament == null)
                return;

            var lst = new BindableList<DisplayBlinds>(true);
            foreach (TournamentRound round in this.Tournament.Rounds)
            {
                // This method runs on every blinds update. Removing before adding keeps one
                // subscription per round, and removing a handler that is not attached leaves the
                // event unchanged.
                round.Blinds.UpdateEnded -= new EventHandler(Blinds_UpdateEnded);
                round.Blinds.UpdateEnded += new EventHandler(Blinds_UpdateEnded);

                foreach (TournamentBlind blind in round.Blinds)
                {
                    lst.Add(new DisplayBlinds(round, blind));
                }
            }
            this.Blinds = lst.ReadOnly;
            this.Blinds.Sort(new DisplayBlindsComparer());
        }

        /// <summary>
        /// Asks the lobby to refresh its tournament games with the default filter, then hands the
        /// refresh's Completed event and a UI action to EventHelper.RaiseAsync. The action matches
        /// each satellite entry to a lobby header.
        /// </summary>
        private void UpdateSatellites()
        {
            var lst = new BindableList<TournamentHeader>(true);
            var lobby = ServiceLocator.Get<GameLobby>();
            EventHelper.RaiseAsync(lobby.RefreshGames(lobby.GetDefaultFilterForGameType("Tournaments")).Completed, new UIAction(() =>
            {
                foreach (TournamentEntrySatellite child in this.Tournament.SatelliteIds)
                {
                    // Ids that the lobby cannot resolve to a TournamentHeader are skipped, so
                    // Satellites can hold fewer items than SatelliteIds.
                    var header = lobby.Find(child.EntryTournamentID, typeof(TournamentHeader), false) as TournamentHeader;
                    if (header != null)
                        lst.Add(header);
                }
                // Assigns a fresh list each time rather than editing the current one.
                this.Satellites = lst;
            }));
        }
    }

    /// <summary>
    /// One blinds-table row that pairs a round with one of its blinds.
    /// </summary>
    public class DisplayBlinds : IComparable<DisplayBlinds>
    {
        public TournamentRound Round { get; set; }
        public TournamentBlind Blind { get; set; }

        public DisplayBlinds(TournamentRound round, TournamentBlind blind)
        {
            this.Round = round;
            this.Blind = blind;
        }

        #region IComparable<DisplayBlinds> Members

        /// <summary>
        /// A null other sorts before this instance and the same reference compares equal. Otherwise
        /// rows order by round level, with ties broken by blind level.
        /// </summary>
        public int CompareTo(DisplayBlinds other)
        {
            if (other == null)
                return 1;
            if (this == other)
                return 0;

            int result;
            result = this.Round.Level.CompareTo(other.Round.Level);
            if (result == 0)
                result = this.Blind.Level.CompareTo(other.Blind.Level);
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Passes x.CompareTo(y) through so a DisplayBlinds list can be sorted with an IComparer.
    /// </summary>
    public class DisplayBlindsComparer : IComparer<DisplayBlinds>
    {
        public int Compare(DisplayBlinds x, DisplayBlinds y)
        {
            return x.CompareTo(y);
        }
    }

    [DebuggerDisplay("DisplayTournamentRule: {Group} / {Description} / {Amount}")]
    public class DisplayTournamentRule : BindableObject
    {
        private static DisplayTournamentRuleComparer m_Comparer;
        public static DisplayTournamentRuleComparer Comparer
        {
            get
            {
                return m_Comparer;
            }
        }

        /// <summary>
        /// Builds a two-step comparer: Group ascending first, then the chained Next comparer by
        /// Order ascending for rules in the same group.
        /// </summary>
        static DisplayTournamentRule()
        {
            m_Comparer = new DisplayTournamentRuleComparer();
            m_Comparer.Column = new DataGridViewColumn { SortPropertyName = "Group", SortOrder = 0, SortDirection = ListSortDirection.Ascending };
            m_Comparer.Next = new DisplayTournamentRuleComparer();
            m_Comparer.Next.Column = new DataGridViewColumn { SortPropertyName = "Order", SortOrder = 1, SortDirection = ListSortDirection.Ascending };
        }

        private int m_Order;
        private string m_Description;
        private TournamentRuleGroup m_Group;
        private string m_Amount;

        /// <summary>
        /// Each setter raises PropertyChanged with its own property name so bound cells refresh.
        /// </summary>
        public int Order
        {
            get { return m_Order; }
            set { m_Order = value; RaisePropertyChanged("Order"); }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; RaisePropertyChanged("Description"); }
        }

        public TournamentRuleGroup Group
        {
            get { return m_Group; }
            set { m_Group = value; RaisePropertyChanged("Group"); }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; RaisePropertyChanged("Amount"); }
        }

        /// <summary>
        /// Sets values through the properties, so each assignment also raises PropertyChanged.
        /// </summary>
        public DisplayTournamentRule(int order, string description, TournamentRuleGroup group, string amount)
        {
            this.Order = order;
            this.Description = description;
            this.Group = group;
            this.Amount = amount;
        }
    }
}
