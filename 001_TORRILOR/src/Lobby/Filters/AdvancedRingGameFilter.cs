/*
 * Decides whether a lobby ring-game header passes a set of user-chosen conditions: table size,
 * number of seated players, normal or turbo speed, a minimum and maximum stake, shallow or
 * standard buy-in depth, and a table-name search text. The constructor calls ResetToDefaults. That
 * enables every table size, both speeds, both buy-in depths and the search, and seeds MinStake and
 * MaxStake from the shared static stake table. Include applies the checks in order, rejects on the
 * first failure, and hands games that pass to the base filter. Paired setters keep at least one
 * table size, one speed and one buy-in depth switched on, and setters report changes through
 * NotifyFilterChanged.
 */
using System;
using System.Linq;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Lobby.Filters
{
    [Serializable]
    public class AdvancedRingGameFilter : BaseAdvancedGameFilter
    {
        /// <summary>
        /// One stakes table shared by every instance through AvailableStakes; ResetMinStake and
        /// ResetMaxStake take their default stakes from it.
        /// </summary>
        [NonSerialized]
        private static readonly StakesTable m_RingGameStakesTable = new StakesTable();

        /// <summary>
        /// Ratio of MaxBuyIn to the big stake unit (Low, or Ante for ante-only games) at or above
        /// which a table counts as a standard buy-in; below it the table is shallow. For example,
        /// MaxBuyIn 50 at Low 1 gives 50, which is shallow, and MaxBuyIn 200 at Low 2 gives exactly
        /// 100, which is standard.
        /// </summary>
        public const decimal ShallowBuyinThreshold = 100m;

        #region Constructors

        public AdvancedRingGameFilter()
        {
            // Fields start at false and zero, so without this call Include would reject every game
            // at the table-size and speed checks.
            this.ResetToDefaults();
        }

        #endregion Constructors

        #region Implementation Of GameFilter

        public override void ResetToDefaults()
        {
            // The chained assignment sets TableSizeOther first. With that already true, the later
            // table-size setters never hit their forced-true fallback, and the chain copies true
            // down to TableSize2.
            this.TableSize9 = this.TableSizeOther = true;
            this.TableSize6 = this.TableSize9;
            this.TableSize4 = this.TableSize6;
            this.TableSize2 = this.TableSize4;

            // Right to left: SpeedNormal is set before SpeedTurbo, and a true value passes each
            // setter's at-least-one rule unchanged.
            this.SpeedTurbo = this.SpeedNormal = true;
            // Both stake bounds start switched off, so Include skips the stake checks until they
            // are enabled.
            this.EnableMaxStake = this.EnableMinStake = false;
            this.EnableSearchString = true;

            this.SearchString = string.Empty;
            // 0 and int.MaxValue together admit any player count, because Include compares against
            // both bounds inclusively.
            this.MinSeatedPlayers = 0;
            this.MaxSeatedPlayers = int.MaxValue;
            // A true value always passes the buy-in setters' rule, so the order of these two
            // assignments cannot leave either one off.
            EnableShallowBuyin = true;
            EnableStandardBuyin = true;
            // The bounds are filled even though their checks are off, so each holds a stake from
            // the table once enabled; an empty table leaves both as they were.
            this.ResetMinStake();
            this.ResetMaxStake();
        }

        /// <summary>
        /// Static, so every filter instance reads the same table.
        /// </summary>
        public static StakesTable AvailableStakes
        {
            get { return m_RingGameStakesTable; }
        }

        private void ResetMinStake()
        {
            // An empty table leaves MinStake as it was; otherwise the first entry, the lowest
            // stake, becomes the minimum.
            if(AvailableStakes.Items.Count > 0)
            {
                MinStake = AvailableStakes.Items[0];
            }
        }

        private void ResetMaxStake()
        {
            if (AvailableStakes.Items.Count > 0)
            {
                // The first entry's currency decides which currency the maximum must share, so
                // MinStake and MaxStake end up in one currency.
                StakeRecord defaultCurrencySampleStake = AvailableStakes.Items[0];
                // Get the price of the highest Stake Entry, Items ascending in Stake.
                for (int index = AvailableStakes.Items.Count - 1; index >= 0; index--)
                {
                    StakeRecord stakeRecord = AvailableStakes.Items[index];
                    // Example: with entries USD 0.01/0.02, USD 1/2 and INR 5/10, the backward scan
                    // skips INR and stops at USD 1/2.
                    if (stakeRecord.Currency == defaultCurrencySampleStake.Currency)
                    {
                        MaxStake = stakeRecord;
                        break;
                    }
                }
            }
        }

        public override bool Include(GameHeader header)
        {
            // Only ring-game headers can pass; tournaments and other header types are rejected
            // outright.
            RingGameHeader ringGameHeader = header as RingGameHeader;
            if (ringGameHeader == null)
            {
                return false;
            }

            // Seat counts 2, 4, 6 and 9 each have their own switch; any other count, such as 8 or
            // 10, is governed by TableSizeOther.
            switch (ringGameHeader.MaxSeats)
            {
                case 2:
                    if (!this.TableSize2) return false;
                    break;
                case 4:
                    if (!this.TableSize4) return false;
                    break;
                case 6:
                    if (!this.TableSize6) return false;
                    break;
                case 9:
                    if (!this.TableSize9) return false;
                    break;
                default:
                    if (!this.TableSizeOther) return false;
                    break;
            }

            // Both bounds are inclusive: with MinSeatedPlayers 2 and MaxSeatedPlayers 5, tables
            // with 2 to 5 players pass.
            if (this.MinSeatedPlayers > ringGameHeader.PlayersPlaying)
            {
                return false;
            }

            if (this.MaxSeatedPlayers < ringGameHeader.PlayersPlaying)
            {
                return false;
            }

            // Keeps only the speed the header reports: a turbo table needs m_bSpeedTurbo, and any
            // other table needs m_bSpeedNormal.
            if ((ringGameHeader.IsTurbo && !this.m_bSpeedTurbo) || (!ringGameHeader.IsTurbo && !this.m_bSpeedNormal))
            {
                return false;
            }

            // Stakes in different currencies are compared only after ConvertToCompare maps both
            // sides onto comparable values.
            CurrencyConversionService conversion = BaseTORRILORService<CurrencyConversionService>.FromService;

            #region Stake Check

            if (this.m_bMinStake)
            {
                // StakeRecord.Null means no stake is selected, and the bound is then ignored even
                // while enabled.
                if (this.MinStake != StakeRecord.Null)
                {
                    // Low, High and Ante must each reach the minimum's value; falling short on any
                    // one of them rejects the table.
                    StakeRecord actualStake = ringGameHeader.Stakes.ToStakeRecord();

                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.Low) < conversion.ConvertToCompare(this.MinStake.Currency, this.MinStake.Low))
                    {
                        return false;
                    }
                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.High) < conversion.ConvertToCompare(this.MinStake.Currency, this.MinStake.High))
                    {
                        return false;
                    }
                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.Ante) < conversion.ConvertToCompare(this.MinStake.Currency, this.MinStake.Ante))
                    {
                        return false;
                    }
                }
            }

            if (this.m_bMaxStake)
            {
                if (this.MaxStake != StakeRecord.Null)
                {
                    StakeRecord actualStake = ringGameHeader.Stakes.ToStakeRecord();

                    // Mirror of the minimum check: High, Low or Ante above the maximum's value
                    // rejects the table.
                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.High) > conversion.ConvertToCompare(this.MaxStake.Currency, this.MaxStake.High))
                    {
                        return false;
                    }
                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.Low) > conversion.ConvertToCompare(this.MaxStake.Currency, this.MaxStake.Low))
                    {
                        return false;
                    }
                    if (conversion.ConvertToCompare(actualStake.Currency, actualStake.Ante) > conversion.ConvertToCompare(this.MaxStake.Currency, this.MaxStake.Ante))
                    {
                        return false;
                    }
                }
            }

            #endregion Stake Check

            #region Buyin Check
            // With standard buy-ins hidden, tables whose ratio reaches ShallowBuyinThreshold are
            // rejected. The setters stop both depth switches from being off at once, so at most
            // one of these two blocks runs.
            if (!m_bEnableStandardBuyin)
            {
                // A zero small blind rejects the table whenever either buy-in depth is switched
                // off, before any ratio is computed.
                if (ringGameHeader.Stakes.SmallBlind == 0m)
                {
                    return false;
                }

                // Ante-only games (no positive Low or High, positive Ante) measure depth against
                // the Ante. For example, MaxBuyIn 500 over Ante 10 gives 50, below the threshold,
                // so the game stays. Other games divide by Low.
                if ((ringGameHeader.Stakes.Low <= 0m) && (ringGameHeader.Stakes.High <= 0m) && (ringGameHeader.Stakes.Ante > 0m))
                {
                    if (ringGameHeader.MaxBuyIn / ringGameHeader.Stakes.Ante >= AdvancedRingGameFilter.ShallowBuyinThreshold)
                    {
                        return false;
                    }
                }
                else if (ringGameHeader.MaxBuyIn / ringGameHeader.Stakes.Low >= AdvancedRingGameFilter.ShallowBuyinThreshold)
                {
                    return false;
                }
            }

            // Opposite test: with shallow buy-ins hidden, ratios under the threshold are rejected;
            // for example, MaxBuyIn 40 over Low 1 gives 40.
            if (!m_bEnableShallowBuyin)
            {
                if (ringGameHeader.Stakes.SmallBlind == 0m)
                {
                    return false;
                }

                if ((ringGameHeader.Stakes.Low <= 0m) && (ringGameHeader.Stakes.High <= 0m) && (ringGameHeader.Stakes.Ante > 0m))
                {
                    if (ringGameHeader.MaxBuyIn / ringGameHeader.Stakes.Ante < AdvancedRingGameFilter.ShallowBuyinThreshold)
                    {
                        return false;
                    }
                }
                else if (ringGameHeader.MaxBuyIn / ringGameHeader.Stakes.Low < AdvancedRingGameFilter.ShallowBuyinThreshold)
                {
                    return false;
                }
            }
            #endregion 
            if (this.EnableSearchString)
            {
                if (!string.IsNullOrEmpty(this.SearchString))
                {
                    // Case-insensitive substring match through invariant lower-casing; an empty or
                    // null SearchString skips the test.
                    if (!ringGameHeader.TableName.ToLowerInvariant().Contains(this.SearchString.ToLowerInvariant()))
                    {
                        return false;
                    }
                }
            }

            // Every local check passed, so the base filter makes the final decision.
            return base.Include(header);
        }

        #endregion Implementation Of GameFilter

        #region Properties



        public bool TableSize2
        {
            get 
            { 
                return m_bTableSize2; 
            }
            set
            {
                // Only a real change is handled. Even when the forced true below keeps the last
                // enabled size on, the change events still fire.
                if(this.m_bTableSize2 != value)
                {
                    this.m_bTableSize2 = value;
                    // If no size would remain enabled, the new false is overwritten with true, so
                    // at least one size always stays on.
                    this.m_bTableSize2 = this.IsOneTableSizeEnabled ? m_bTableSize2 : true;    
                    this.RaisePropertyChanged("TableSize2");
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool TableSize4
        {
            get
            {
                return m_bTableSize4;
            }
            set
            {
                if (this.m_bTableSize4 != value)
                {
                    this.m_bTableSize4 = value;
                    this.m_bTableSize4 = this.IsOneTableSizeEnabled ? m_bTableSize4 : true;
                    this.RaisePropertyChanged("TableSize4");
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool TableSize6
        {
            get
            {
                return m_bTableSize6;
            }
            set
            {
                if (this.m_bTableSize6 != value)
                {
                    this.m_bTableSize6 = value;
                    this.m_bTableSize6 = this.IsOneTableSizeEnabled ? m_bTableSize6 : true;
                    this.RaisePropertyChanged("TableSize6");
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool TableSize9
        {
            get
            {
                return m_bTableSize9;
            }
            set
            {
                if (this.m_bTableSize9 != value)
                {
                    this.m_bTableSize9 = value;
                    this.m_bTableSize9 = this.IsOneTableSizeEnabled ? m_bTableSize9 : true;
                    this.RaisePropertyChanged("TableSize9");
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool TableSizeOther
        {
            get
            {
                return m_bTableSizeOther;
            }
            set
            {
                if (this.m_bTableSizeOther != value)
                {
                    this.m_bTableSizeOther = value;
                    this.m_bTableSizeOther = this.IsOneTableSizeEnabled ? m_bTableSizeOther : true;
                    this.RaisePropertyChanged("TableSizeOther");
                    this.NotifyFilterChanged();
                }
            }
        }

        /// <summary>
        /// True while any size is on; the table-size setters read it after storing the new value.
        /// </summary>
        private bool IsOneTableSizeEnabled
        {
            get { return m_bTableSize2 || m_bTableSize4 || m_bTableSize6 || m_bTableSize9 || m_bTableSizeOther; }
        }

        public bool SpeedNormal
        {
            get { return this.m_bSpeedNormal; }
            set
            {
                // Normal may go false only while turbo is on; writing false while turbo is off
                // stores true. This setter raises change events even when the value is unchanged.
                this.m_bSpeedNormal = (!this.m_bSpeedTurbo) || value;
                this.RaisePropertyChanged("SpeedNormal");
                this.NotifyFilterChanged();
            }
        }

        public bool SpeedTurbo
        {
            get { return this.m_bSpeedTurbo; }
            set
            {
                // The same rule mirrored: turbo can be switched off only while normal is on.
                this.m_bSpeedTurbo = (!this.m_bSpeedNormal) || value;
                this.RaisePropertyChanged("SpeedTurbo");
                this.NotifyFilterChanged();
            }
        }

        public bool EnableMinStake
        {
            get { return this.m_bMinStake; }
            set
            {
                // The filter is told of the change only when RaisePropertyIFChanged reports one.
                if (this.RaisePropertyIFChanged(ref this.m_bMinStake, value, "EnableMinStake"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public StakeRecord MinStake
        {
            get { return this.m_MinStake; }
            set
            {
                if (this.RaisePropertyIFChanged(ref this.m_MinStake, value, "MinStake"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool EnableMaxStake
        {
            get { return this.m_bMaxStake; }
            set
            {
                if (this.RaisePropertyIFChanged(ref this.m_bMaxStake, value, "EnableMaxStake"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public StakeRecord MaxStake
        {
            get { return this.m_MaxStake; }
            set
            {
                if (this.RaisePropertyIFChanged(ref this.m_MaxStake, value, "MaxStake"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public bool EnableSearchString
        {
            get { return this.m_bEnableSearch; }
            set
            {
                if (this.RaisePropertyIFChanged(ref this.m_bEnableSearch, value, "EnableSearchString"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public String SearchString
        {
            get { return this.m_SearchString; }
            set
            {
                // Stores the value and notifies on every write, even when the string is identical.
                this.m_SearchString = value;
                this.RaisePropertyChanged("SearchString");
                this.NotifyFilterChanged();
            }
        }

        public int MinSeatedPlayers 
        {
            get { return this.m_MinSeatedPlayers; }
            set
            {
                if(this.RaisePropertyIFChanged(ref m_MinSeatedPlayers, value, "MinSeatedPlayers"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }

        public int MaxSeatedPlayers
        {
            get { return this.m_MaxSeatedPlayers; }
            set
            {
                if (this.RaisePropertyIFChanged(ref m_MaxSeatedPlayers, value, "MaxSeatedPlayers"))
                {
                    this.NotifyFilterChanged();
                }
            }
        }
        public bool EnableShallowBuyin
        {
            get { return m_bEnableShallowBuyin; }
            set
            {
                // Shallow can be switched off only while standard is on, so Include never runs
                // both buy-in rejections.
                this.m_bEnableShallowBuyin = (!this.m_bEnableStandardBuyin) || value;
                this.RaisePropertyChanged("EnableShallowBuyin");
                this.NotifyFilterChanged();
            }
        }
        public bool EnableStandardBuyin
        {
            get { return m_bEnableStandardBuyin; }
            set
            {
                // Mirror rule: standard can be switched off only while shallow is on.
                this.m_bEnableStandardBuyin = (!this.m_bEnableShallowBuyin) || value;
                this.RaisePropertyChanged("EnableStandardBuyin");
                this.NotifyFilterChanged();
            }
        }

        #endregion Properties


        #region private Members

        /// <summary>
        /// Backing flags for the table-size switches; the setters keep at least one of these five
        /// true.
        /// </summary>
        private bool m_bTableSize2;
        private bool m_bTableSize4;
        private bool m_bTableSize6;
        private bool m_bTableSize9;
        private bool m_bTableSizeOther;

        private bool m_bSpeedNormal;
        private bool m_bSpeedTurbo;

        /// <summary>
        /// Switches for the minimum and maximum stake checks in Include.
        /// </summary>
        private bool m_bMinStake;
        private bool m_bMaxStake;
        private bool m_bAnteStake;

        private StakeRecord m_MinStake;
        private StakeRecord m_MaxStake;

        private bool m_bEnableSearch;
        private String m_SearchString;

        /// <summary>
        /// Buy-in depth switches; their setters keep at least one of them true.
        /// </summary>
        private bool m_bEnableStandardBuyin;
        private bool m_bEnableShallowBuyin;

        /// <summary>
        /// Inclusive seated-player bounds, which ResetToDefaults sets to 0 and int.MaxValue.
        /// </summary>
        int m_MinSeatedPlayers;
        int m_MaxSeatedPlayers;

        #endregion private Members
    }
}
