/*
 * Builds a tree of lobby filter nodes that decides which game headers are shown and which lobby
 * query path is requested. Each GameFilterPart holds ordered children, indexed by Value in a
 * dictionary, and an enabled flag. Include walks the enabled children and requires every one to
 * accept the header, while subclasses add checks for currency, game type, limit and table
 * occupancy. When a child's IsEnabled changes it raises OnChanged; a parent that has called
 * HookupChangeNotificationEvents then applies its single-select or keep-one-enabled rule, clears
 * its first-enabled cache and raises its own OnChanged. After deserialization the value index and
 * last-item flag are rebuilt, but events must be wired again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Linq;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;

namespace TORRILOR.Lobby.Filters
{
    [Serializable]
    public class CurrencyFilter : GameFilterPart
    {
        /// <summary>
        /// Adds a real-money child keyed by the base currency and a play-money child keyed by
        /// CurrencyCode.XXX, each unless the site has the matching NO_ feature. Then only the first
        /// child added is enabled, so with both present real money is the default; with neither,
        /// ChildrenCount is 0 and nothing is enabled.
        /// </summary>
        public CurrencyFilter()
        {
            if (!GameLobby.FromService.IsFeatureSupportedForSite(FeatureCode.NO_REALMONEY))
            {
                AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_Currency_RealMoney), CurrencyConversionService.FromService.BaseCurrency));
            }
            if (!GameLobby.FromService.IsFeatureSupportedForSite(FeatureCode.NO_PLAYMONEY)) 
            {
                AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_Currency_PlayMoney), CurrencyCode.XXX));
            }
            SetChildrenEnabled(false);
            if (ChildrenCount > 0) GetChildAt(0).IsEnabled = true;
        }

        /// <summary>
        /// Validates if the Currency Type of the passed in header matches the selected filter
        /// </summary>
        public virtual bool ValidateCurreny(PokerGameHeader pkHeader)
        {
            // Passes when an enabled child is keyed CurrencyCode.Unknown or keyed by the header's
            // exact currency; IsChildEnabled returns false for a missing key. Example: with only
            // the base-currency child enabled, a header in that currency passes and a header in
            // CurrencyCode.XXX is rejected.
            if (!IsChildEnabled(CurrencyCode.Unknown) && !IsChildEnabled(pkHeader.Currency))
            {
                return false;
            }

            return true;
        }

        public override bool Include(GameHeader header)
        {
            // Non-poker headers are always excluded.
            PokerGameHeader pkHeader = header as PokerGameHeader;
            if (pkHeader == null)
            {
                return false;
            }

            if (!ValidateCurreny(pkHeader))
            {
                return false;
            }

            //Hide real money games whose stakes are below one cent in the display currency
            if (CurrencyUtil.IsRealMoney(pkHeader.Currency))
            {

                CurrencyConversionService currencyConversion = ServiceLocator.Get<CurrencyConversionService>();
                // The stake check runs only for real-money headers whose currency must be
                // converted to the display currency; all others go straight to the child filters.
                if (currencyConversion.ConversionRequired(pkHeader.Currency))
                {
                    // Stays 0 for private tournaments, non-cash entries and other header types,
                    // which skips the stake check below.
                    decimal MoneyRequired = 0;
                    if (pkHeader is RingGameHeader) //Ring Games
                    {
                        //Fixed limit games use the low stake, all others the small blind.
                        //Telesina stakes are based on the Ante
                        if (pkHeader.GameType == PokerGameType.Telesina)
                        {
                            MoneyRequired = ((RingGameHeader)pkHeader).Stakes.Ante;
                        }
                        else
                        {
                            MoneyRequired = pkHeader.Limit == PokerLimitType.FixedLimit ? ((RingGameHeader)pkHeader).Stakes.Low : ((RingGameHeader)pkHeader).Stakes.SmallBlind;

                        }
                    }
                    else if (pkHeader is TournamentHeader && ((TournamentHeader)pkHeader).Entry.EntryType == EntryType.CASH && !((TournamentHeader)pkHeader).IsPrivate)
                    {
                        //Get buyin amount for tournaments.
                        MoneyRequired = ((TournamentHeader)pkHeader).Entry.EntryBuyIn;
                    }

                    // Example: a ring game with a 0.005 small blind, converted 1:1 into the
                    // display currency, gives 0.005, which is below 0.01, so the game is hidden.
                    if (MoneyRequired != 0)
                    {
                        Money m2 = currencyConversion.Convert(pkHeader.Currency, currencyConversion.DisplayCurrency, MoneyRequired);
                        if (m2.Amount < .01M)
                            return false;
                    }
                }
            }

            // Ends with the base check, an AND over the enabled children.
            return base.Include(header);
        }
    }

    [Serializable]    
    public class RealAndPlayCurrencyFilter : CurrencyFilter    
    {
        public RealAndPlayCurrencyFilter()
        {
        }

        /// <summary>
        /// Validates if the Currency Type of the passed in header matches the selected filter
        /// </summary>
        public override bool ValidateCurreny(PokerGameHeader pkHeader)
        {
            // Compares the kind of money rather than the exact currency: the first enabled child
            // decides whether real or play money is wanted, so a header in any real currency
            // passes while the real-money child is the first enabled. With no enabled child, or
            // with an enabled Unknown child, every header passes.
            GameFilterPart part = FindFirstEnabledChild();

            if(part != null && !IsChildEnabled(CurrencyCode.Unknown))
            {
                if(CurrencyUtil.IsRealMoney((CurrencyCode)part.Value))
                {
                    if(! CurrencyUtil.IsRealMoney(pkHeader.Currency))
                        return false;
                }
                else
                {
                    if(! CurrencyUtil.IsPlayMoney(pkHeader.Currency))
                        return false;
                }
            }

            return true;
        }
    }

    [Serializable]
    [DebuggerDisplay("GameFilterPart: {Text}")]
    public class GameFilterPart : BindableObject, IGameFilter, IEnumerable<GameFilterPart>, IEnumerable
    {
        /// <summary>
        /// Shared by every part of every subclass; each part created with a null value takes the
        /// next number, so the first generated value ends in 102.
        /// </summary>
        private static int s_InstanceCount = 101;

        /// <summary>
        /// Not serialized; OnDeserialized sets it again on the last child.
        /// </summary>
        [NonSerialized]
        private bool m_IsLastItem = false;

        /// <summary>
        /// Cached result of FindFirstEnabledChild; OnPartChanged clears it whenever a child
        /// changes.
        /// </summary>
        [NonSerialized]
        private GameFilterPart m_FirstEnabledChild;

        /// <summary>
        /// When false, enabling one child makes OnPartChanged disable all of its siblings.
        /// </summary>
        public bool AllowMultiChildEnable
        {
            get { return m_bAllowMultiChildEnable; }
            set { m_bAllowMultiChildEnable = value; }
        }
        private bool m_bAllowMultiChildEnable;

        /// <summary>
        /// When false, OnPartChanged turns a child back on if it was switched off while no sibling
        /// is enabled.
        /// </summary>
        public bool AllowNoChildrenEnabled
        {
            get { return m_bAllowNoChildrenEnabled; }
            set { m_bAllowNoChildrenEnabled = value; }
        }
        private bool m_bAllowNoChildrenEnabled = true;

        public bool IsLastItem
        {
            get { return m_IsLastItem; }
            set
            {
                m_IsLastItem = value;
            }
        }

        /// <summary>
        /// Children looked up by Value. It is not serialized and is rebuilt in OnDeserialized from
        /// m_Children, which is the serialized list.
        /// </summary>
        [NonSerialized]
        private Dictionary<Object, GameFilterPart> m_ChildrenByValue = new Dictionary<object, GameFilterPart>(9);

        private List<GameFilterPart> m_Children = new List<GameFilterPart>(9);

        /// <summary>
        /// Not serialized, so subscriptions are lost on deserialization and must be restored with
        /// HookupChangeNotificationEvents.
        /// </summary>
        [field: NonSerialized]
        public event GameFilterEvent OnChanged;

        public GameFilterPart()
            : this(TranslatedText.Empty, null)
        {
        }

        public GameFilterPart(TranslatedText text, object val)
        {
            // Every part starts with no related feature and asynchronous binding sync, and the
            // field initializer makes it enabled.
            RelatedFeature = new FeatureState(FeatureCode.None, true);
            BindingSyncMode = BindingSyncMode.Async;
            m_Text = text;
            // A null value is replaced by the type name plus a counter, for example
            // "GameFilterPart102". Each child thus gets a distinct, non-null dictionary key,
            // because Dictionary rejects null and duplicate keys.
            m_Value = val != null ? val : GetType().Name + (++s_InstanceCount);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Rebuilds the NonSerialized value index and last-item flag; event subscriptions are
            // not restored here.
            m_ChildrenByValue = new Dictionary<Object, GameFilterPart>(9);
            foreach (GameFilterPart child in m_Children)
            {
                m_ChildrenByValue.Add(child.Value, child);
            }
           
            // Only the last list entry is flagged; the others keep the default false.
            if (m_Children.Count > 0)
            {
                m_Children[m_Children.Count - 1].IsLastItem = true;
            }
            
        }

        public TranslatedText Text
        {
            get { return m_Text; }
            set 
            { 
                m_Text = value; 
                RaisePropertyChanged("Text"); 
            }
        }
        private TranslatedText m_Text;

        public Object Value
        {
            get { return m_Value; }
            set 
            { 
                m_Value = value; 
                RaisePropertyChanged("Value"); 
            }
        }
        private Object m_Value;

        public bool IsEnabled
        {
            get { return m_bIsEnabled; }
            set
            {
                // Only a real change raises notifications, so setting the same value twice
                // triggers neither the parent's rules nor a filter refresh.
                if(m_bIsEnabled != value)
                {
                    m_bIsEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                    NotifyFilterChanged();
                }
            }
        }
        private bool m_bIsEnabled = true;

        public FeatureState RelatedFeature { get; set; }

        protected bool IsAnyChildEnabled()
        {
            return m_Children.Any(p => p.IsEnabled);
        }

        public virtual void ResetToDefaults()
        {
           
        }

        /// <summary>
        /// The assert only checks for the same instance; a different part with an equal Value makes
        /// Dictionary.Add throw. The new part is neither wired for change events nor marked as last
        /// item here. It is returned so callers can set properties inline.
        /// </summary>
        public GameFilterPart AddChild(GameFilterPart part)
        {
            DebugUtil.Assert(!m_Children.Contains(part), "unexpected duplicate child add");

            m_Children.Add(part); 
            m_ChildrenByValue.Add(part.Value, part);
            
            return part;
        }

        //for when the order is important
        public virtual GameFilterPart InsertChild(int index, GameFilterPart part)
        {
            DebugUtil.Assert(!m_Children.Contains(part), "unexpected duplicate child add");

            m_Children.Insert(index, part);
            m_ChildrenByValue.Add(part.Value, part);
            return part;
        }


        /// <summary>
        /// Recursively subscribes each parent to its children's OnChanged, and the unsubscribe
        /// before the subscribe stops repeated calls from adding the handler twice. The enable
        /// rules only take effect after this is called, following construction or deserialization.
        /// </summary>
        public void HookupChangeNotificationEvents()
        {
            foreach(GameFilterPart part in m_Children)
            {
                part.OnChanged -= OnPartChanged;
                part.OnChanged += OnPartChanged;
                part.HookupChangeNotificationEvents();
            }
        }

        public override void ClearPropertyChangedDelegates()
        {
            base.ClearPropertyChangedDelegates();
            foreach(GameFilterPart part in m_Children)
            {
                part.ClearPropertyChangedDelegates();
            }
        }

        private bool m_bProcessingPartChanged = false;
        /// <summary>
        /// The flag makes the handler return early for calls that arrive while it is running, such
        /// as sibling changes it causes itself.
        /// </summary>
        private void OnPartChanged(IGameFilter filter)
        {
            //ignore this call if we are in OnPartChanged already
            if (m_bProcessingPartChanged == true)
                return;

            m_bProcessingPartChanged = true;

            //go through the cases.
            if(!AllowMultiChildEnable && ((GameFilterPart)filter).IsEnabled)
            {
                foreach (GameFilterPart part in m_Children)
                {
                    if (part != (GameFilterPart)filter)
                    {
                        part.IsEnabled = false;
                    }
                }
            }

            // Keep-one-enabled: if switching a child off leaves no sibling enabled, the child is
            // switched back on, so the last enabled child cannot be cleared.
            if (!AllowNoChildrenEnabled && !((GameFilterPart)filter).IsEnabled)
            {
                bool bAtLeastOneEnabled = false;
                foreach (GameFilterPart part in m_Children)
                {
                    if (part != (GameFilterPart)filter && part.IsEnabled)
                    {
                        bAtLeastOneEnabled = true;
                        break;

                    }
                }
                if(!bAtLeastOneEnabled)
                {
                    ((GameFilterPart)filter).IsEnabled = true;
                }
            }

            //change in a child. Lets reset what we have cached
            m_FirstEnabledChild = null;
            // Propagates the change to this part's own parent.
            NotifyFilterChanged();

            m_bProcessingPartChanged = false;
        }

        public GameFilterPart Find(Predicate<GameFilterPart> match)
        {
            return m_Children.Find(match);
        }

        /// <summary>
        /// Looks up by the child's Value using its Equals and hash code, so boxed enum values match
        /// by value; a null argument makes the dictionary throw.
        /// </summary>
        public GameFilterPart FindChild(Object value)
        {
            GameFilterPart child = null;
            m_ChildrenByValue.TryGetValue(value, out child);
            return child;
        }

        /// <summary>
        /// Returns the first child in list order whose Value is an instance of vType, or null.
        /// </summary>
        public GameFilterPart FindChildByValueType(Type vType)
        {
            foreach(GameFilterPart child in m_Children)
            {
                if(child.Value != null && vType.IsInstanceOfType(child.Value))
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires both the value type and the string form of the child's text ID to match.
        /// </summary>
        public GameFilterPart FindChildByChildTypeAndName(Type vType, String name)
        {
            foreach (GameFilterPart child in m_Children)
            {
                if (child.Value != null && vType.IsInstanceOfType(child.Value))
                {
                    if (child.Text.ID.ToString().Equals(name))
                    {
                        return child;
                    }
                }
            }

            return null;
        } 

        /// <summary>
        /// Each change goes through IsEnabled, so parent rules and notifications fire for every
        /// child whose state actually changes.
        /// </summary>
        public void SetChildrenEnabled(bool enable)
        {
            foreach (GameFilterPart part in m_Children)
            {
                part.IsEnabled = enable;
            }
        }
        /// <summary>
        /// A value with no matching child counts as disabled.
        /// </summary>
        public bool IsChildEnabled(object value)
        {
            GameFilterPart part = FindChild(value);
            if (part == null)
            {
                return false;
            }
            return part.IsEnabled;
        }

        /// <summary>
        /// Plain list indexing, so an index outside 0 to ChildrenCount - 1 throws.
        /// </summary>
        public GameFilterPart GetChildAt(int index)
        {
            return m_Children[index];
        }

        /// <summary>
        /// Removes the part from both the list and the value index so they stay consistent.
        /// </summary>
        public void RemoveChildAt(int index)
        {
            GameFilterPart item = GetChildAt(index);
            m_Children.RemoveAt(index);
            m_ChildrenByValue.Remove(item.Value);
        }

        public int ChildrenCount
        {
            get { return m_Children.Count; }
        }

        /// <summary>
        /// Returns the cache if it is set, otherwise the first enabled child in list order, or null
        /// when no child is enabled.
        /// </summary>
        public GameFilterPart FindFirstEnabledChild()
        {
            if (m_FirstEnabledChild != null)
            {
                return m_FirstEnabledChild;
            }

            foreach(GameFilterPart part in m_Children)
            {
                if(part.IsEnabled)
                {
                    return part;
                }
            }

            return null;
        }

        /// <summary>
        /// Both flags are true here; subclasses override them to return false.
        /// </summary>
        public virtual bool AutoRefresh
        {
            get { return true; }
        }
        public virtual bool Persistent
        {
            get { return true; }
        }

        /// <summary>
        /// Recurses into all children, enabled or not.
        /// </summary>
        public virtual void BeginFilterPass()
        {
            foreach (GameFilterPart child in m_Children)
            {
                child.BeginFilterPass();
            }
        }

        public virtual void EndFilterPass()
        {
            foreach (GameFilterPart child in m_Children)
            {
                child.EndFilterPass();
            }
        }

        /// <summary>
        /// Produces an empty query and clause; subclasses that map to a lobby path override this.
        /// </summary>
        public virtual void GetLobbyQuery(out string query, out string clause)
        {
            query = String.Empty;
            clause = String.Empty;
        }

        /// <summary>
        /// Disabled children are skipped, and a part with no children accepts every header.
        /// </summary>
        public virtual bool Include(GameHeader header)
        {
            //default, require all to match
            foreach(GameFilterPart child in m_Children)
            {
                if(child.IsEnabled && !child.Include(header))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual void NotifyFilterChanged()
        {
            NotifyFilterChanged(true);
        }

        /// <summary>
        /// The parameterless overload passes true; EventHelper decides how OnChanged is invoked in
        /// each mode.
        /// </summary>
        protected virtual void NotifyFilterChanged(bool async)
        {
            if(async)
            {
                EventHelper.RaiseAsync(OnChanged, this);
            }
            else
            {
                EventHelper.Raise(OnChanged, this);
            }
        }

        /// <summary>
        /// Enumerates children in list order, not by value.
        /// </summary>
        public IEnumerator<GameFilterPart> GetEnumerator()
        {
            return m_Children.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Children.GetEnumerator();
        }
    }

    internal class GameFilterPartValueComparer : IComparer<GameFilterPart>
    {
        public static readonly GameFilterPartValueComparer Instance = new GameFilterPartValueComparer();

        /// <summary>
        /// Orders null before any part and treats the same instance as equal. Otherwise it compares
        /// Values with Comparer.Default, so the values need to implement IComparable.
        /// </summary>
        public int Compare(GameFilterPart x, GameFilterPart y)
        {
            if (x == null)
            {
                if (y != null)
                {
                    return -1;
                }

                return 0;
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }

                if (x == y)
                {
                    return 0;
                }
                return Comparer.Default.Compare(x.Value, y.Value);

            }
        }
    }

    [Serializable]
    public class GameTypeFilter : GameFilterPart
    {
        /// <summary>
        /// Step counter for the All rotation: half values pick the most important type, and whole
        /// values pick the child at that index.
        /// </summary>
        private decimal nextPartRequest;
        private const int MostImportantGameTypeIndex = 1; // This should/must be the index in the list of GameTypes that is the most well known/common one
        /// <summary>
        /// Children are All, Texas Hold'em, Omaha, Omaha Hi/Lo and, unless Telesina is turned off
        /// for the site, Telesina. The last child added is flagged IsLastItem, and only All is
        /// enabled.
        /// </summary>
        public GameTypeFilter()
        {
            bool bTelesinaSupported = !GameLobby.FromService.IsFeatureSupportedForSite(FeatureCode.NO_TELESINA);
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_GameType_All), PokerGameType.All));
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_GameType_TexasHoldem), PokerGameType.TexasHoldem));
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_GameType_Omaha), PokerGameType.Omaha));
            GameFilterPart filter = AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_GameType_OmahaHiLo), PokerGameType.OmahaHiLo));

            if (bTelesinaSupported)
            {
                filter = AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_GameType_Telesina), PokerGameType.Telesina));
            }

            // filter holds the last part added, either Telesina or Omaha Hi/Lo.
            filter.IsLastItem = true;

            //Makesure that only All is selected
            SetChildrenEnabled(false);
            GetChildAt(0).IsEnabled = true;
            this.nextPartRequest = 1.5M;
        }

        public override bool Include(GameHeader header)
        {
            PokerGameHeader pokerHeader = header as PokerGameHeader;
            // Non-poker headers and the Unknown game type are always excluded.
            if (pokerHeader == null || pokerHeader.GameType == PokerGameType.Unknown)
            {
                return false;
            }

            // With All enabled the game type is not checked; only the enabled children's own
            // filters apply.
            if (IsChildEnabled(PokerGameType.All))
            {
                return base.Include(header);
            }

            if (!IsChildEnabled(pokerHeader.GameType))
            {
                return false;
            }
            return base.Include(header);
        }

        public void GetLobbyQueryAt(int position, out string query, out string clause)
        {
            clause = "";
            PokerGameType type = PokerGameType.TexasHoldem;
            GameFilterPart part = GetChildAt(position);
            if (part != null)
            {
                type = (PokerGameType)part.Value;
            }

            //Special case handling for ALL. (only one game type per query/level)
            if (type == PokerGameType.All)
            {
                GetNextLobbyQueryForAll(out query, out clause);

            }
            else
            {
                query = "/RG/"; // for now assume ring games
                switch (type)
                {
                    case PokerGameType.Omaha:
                        query += "Omaha";
                        break;

                    case PokerGameType.OmahaHiLo:
                        query += "OmahaHiLo";
                        break;

                    case PokerGameType.SevenCardStud:
                        query += "SevenCardStud";
                        break;

                    case PokerGameType.SevenCardStudHiLo:
                        query += "SevenCardStudHiLo";
                        break;

                    case PokerGameType.Razz:
                        query += "Razz";
                        break;

                    case PokerGameType.HORSE:
                        query += "HORSE";
                        break;

                    case PokerGameType.Telesina:
                        query += "Telesina";
                        break;

                    default:
                        query += "TexasHoldem";
                        break;
                }

                query += "/*";
            }
        }
        public override void GetLobbyQuery(out string query, out string clause)
        {
            clause = "";
            PokerGameType type = PokerGameType.TexasHoldem;
            GameFilterPart part = FindFirstEnabledChild();
            if (part != null)
            {
                type = (PokerGameType)part.Value;
            }

            //Special case handling for ALL. (only one game type per query/level)
            if (type == PokerGameType.All)
            {
                GetNextLobbyQueryForAll(out query, out clause);

            }
            else
            {
                query = "/RG/"; // for now assume ring games
                switch (type)
                {
                    case PokerGameType.Omaha:
                        query += "Omaha";
                        break;

                    case PokerGameType.OmahaHiLo:
                        query += "OmahaHiLo";
                        break;

                    case PokerGameType.SevenCardStud:
                        query += "SevenCardStud";
                        break;

                    case PokerGameType.SevenCardStudHiLo:
                        query += "SevenCardStudHiLo";
                        break;

                    case PokerGameType.Razz:
                        query += "Razz";
                        break;

                    case PokerGameType.HORSE:
                        query += "HORSE";
                        break;

                    case PokerGameType.Telesina:
                        query += "Telesina";
                        break;

                    default:
                        query += "TexasHoldem";
                        break;
                }

                query += "/*";
            }
        }

        /// <summary>
        /// Interleaves the most important type with each of the other types. Trace with five
        /// children: 1.5 gives index 1, 2.0 index 2, 2.5 index 1, 3.0 index 3, 3.5 index 1, 4.0
        /// index 4 and 4.5 index 1. The counter then reaches 5.0, which equals ChildrenCount and
        /// resets it to 1.5, so index 1 is requested twice in a row at the wrap. Index 0 (All) is
        /// never requested, so the call never recurses.
        /// </summary>
        private void GetNextLobbyQueryForAll(out string query, out string clause)
        {
            if (this.nextPartRequest <= 1.0M)
            {
                this.nextPartRequest = 1.5M;
            }
            if (this.nextPartRequest % 1M != 0.0M)
            {
                this.GetLobbyQueryAt(GameTypeFilter.MostImportantGameTypeIndex, out query, out clause);
            }
            else
            {

                this.GetLobbyQueryAt((int)this.nextPartRequest, out query, out clause);
            }

            //increment to the next GameType
            this.nextPartRequest += 0.5M;

            // If we have reached the end of the list of children then reset again
            if (this.nextPartRequest == this.ChildrenCount)
            {
                this.nextPartRequest = 1.5M;
            }
        }
    }

    [Serializable]
    public class LimitTypeFilter : GameFilterPart
    {
        /// <summary>
        /// Any combination is allowed, but once events are hooked up at least one limit must stay
        /// enabled; all three start enabled from the default.
        /// </summary>
        public LimitTypeFilter()
        {
            AllowMultiChildEnable = true;
            AllowNoChildrenEnabled = false;
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_Limits_NoLimit), PokerLimitType.NoLimit));
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_Limits_PotLimit), PokerLimitType.PotLimit));
            AddChild(new GameFilterPart(new TranslatedText(TranslationId.Filter_Limits_FixedLimit), PokerLimitType.FixedLimit));
        }

        public override bool Include(GameHeader header)
        {
            PokerGameHeader pkHeader = header as PokerGameHeader;
            if (pkHeader == null)
            {
                return false;
            }

            // If no limit child is enabled, the limit check is skipped.
            if (IsAnyChildEnabled())
            {
                if (!IsChildEnabled(pkHeader.Limit))
                {
                    return false;
                }
            }
            return base.Include(header);
        }
    }

    [Serializable] 
    public class FullTableFilter : GameFilterPart
    {
        private const string HIDE_FULL = "Full";
        private const string HIDE_EMPTY = "Empty";

        /// <summary>
        /// Both hide options start off, so the filter initially passes ring games on to the base
        /// check.
        /// </summary>
        public FullTableFilter()
        {
            AllowMultiChildEnable = true;
            AllowNoChildrenEnabled = true;

            AddChild(new GameFilterPart(new TranslatedText(TORRILOR.Localization.TranslationId.Filter_HideEmptyTables), HIDE_EMPTY)).IsEnabled = false;
            AddChild(new GameFilterPart(new TranslatedText(TORRILOR.Localization.TranslationId.Filter_HideFullTables), HIDE_FULL)).IsEnabled = false;
        }

        public override bool Include(GameHeader header)
        {
            // Only ring-game headers pass. With a hide option set, the result depends on seat
            // counts alone; for example, 6 of 6 seats taken counts as full and is hidden by Hide
            // Full. The children are consulted only when both options are off.
            RingGameHeader pokerHeader = header as RingGameHeader;

            if (pokerHeader == null)
            {
                return false;
            }

            bool hideEmpty = false;
            bool hideFull = false;

            GameFilterPart childPart = FindChild(HIDE_EMPTY);
            if (childPart != null)
            {
                hideEmpty = childPart.IsEnabled;
            }

            childPart = FindChild(HIDE_FULL);
            if (childPart != null)
            {
                hideFull = childPart.IsEnabled;
            }


            // Hide Full Tables filter only
            if ((hideEmpty == false) && (hideFull == true))
            {
                return IsTableNotFull(pokerHeader);
            }
            // Hide Empty Tables filter only
            else if ((hideEmpty == true) && (hideFull == false))
            {
                return (pokerHeader.PlayersPlaying > 0);
            }
            // Both filters are enabled.
            else if ((hideEmpty == true) && (hideFull == true))
            {
                return (IsTableNotFull(pokerHeader) && (pokerHeader.PlayersPlaying > 0));
            }

            return base.Include(header);
        }

        /// <summary>
        /// Full means PlayersPlaying has reached MaxSeats.
        /// </summary>
        private static bool IsTableNotFull(RingGameHeader pokerHeader)
        {
            return (pokerHeader.PlayersPlaying < pokerHeader.MaxSeats);
        }        
    }

    [Serializable]
    public class BasicRinggameFilter : GameFilterPart
    {
        public PokerGameType GameType { get; set; }

        public BasicRinggameFilter()
        {
            GameType = PokerGameType.TexasHoldem; // Default (assumption will be >= 1 instance of this class per game type
        }

        public override bool Include(GameHeader header)
        {
            if (header as RingGameHeader == null)
            {
                return false;
            }

            return base.Include(header);
        }

        public override void GetLobbyQuery(out string query, out string clause)
        {
            clause = "";
            query = "/RG/"; // for now assume ring games
            switch (GameType)
            {
                case PokerGameType.Omaha:
                    query += "Omaha";
                    break;

                case PokerGameType.OmahaHiLo:
                    query += "OmahaHiLo";
                    break;

                case PokerGameType.SevenCardStud:
                    query += "SevenCardStud";
                    break;

                case PokerGameType.SevenCardStudHiLo:
                    query += "SevenCardStudHiLo";
                    break;

                case PokerGameType.Razz:
                    query += "Razz";
                    break;

                case PokerGameType.HORSE:
                    query += "HORSE";
                    break;

                case PokerGameType.Telesina:
                    query += "Telesina";
                    break;

                default:
                    query += "TexasHoldem";
                    break;
            }

            query += "/*";
        }
    }


    [Serializable]
    public class MajorCategoryFilter : GameFilterPart
    {
        /// <summary>
        /// The Welcome and PartnerGame children get generated keys because their values are null.
        /// Only the first child, Welcome, starts enabled, and single-select applies once events are
        /// hooked up.
        /// </summary>
        public MajorCategoryFilter()
        {
            AddChild(new GameFilterPart(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "Welcome"), null));
            AddChild(new PokerFilter());
            AddChild(new GameFilterPart(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "PartnerGame"), null));

            //Turn them all off
            SetChildrenEnabled(false);

            GetChildAt(0).IsEnabled = true;
        }
    }

    [Serializable]
    public class PokerFilter : GameFilterPart
    {
        /// <summary>
        /// Ring Games, Tournaments and Sit and Go all get generated keys, and only Ring Games
        /// starts enabled.
        /// </summary>
        public PokerFilter()
            : base(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "Poker"), null)
        {
            AddChild(new MinorCategoryFilter(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "Ring Games")));
            AddChild(new MinorCategoryFilter(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "Tournaments")));
            AddChild(new MinorCategoryFilter(new TranslatedText(TORRILOR.Localization.TranslationId.PassThrough, "Sit and Go")));

            //Turn them all off
            SetChildrenEnabled(false);

            GetChildAt(0).IsEnabled = true;
        }
    }

    [Serializable]
    public class MinorCategoryFilter : GameFilterPart
    {
        public MinorCategoryFilter(TranslatedText text)
            : base(text, null)
        {
            // Lets every child of a minor category be switched off.
            this.AllowNoChildrenEnabled = true;
        }
    }


    [Serializable]
    public class BaseAdvancedGameFilter : GameFilterPart
    {
        public bool PopupWindowVisible
        {
            get { return popupWindowVisible; }
            set { popupWindowVisible = value; }
        }
        /// <summary>
        /// Not serialized, so a deserialized filter starts with the popup hidden.
        /// </summary>
        [NonSerialized]
        private bool popupWindowVisible;

        public BaseAdvancedGameFilter()
        {
            popupWindowVisible = false;
        }
    }

    /// <summary>
    /// Include accepts every header, and the query is the stored path unchanged with an empty
    /// clause.
    /// </summary>
    public class DoNottUseThisFilter : BaseGameFilter
    {
        private string m_Path;
        public DoNottUseThisFilter(string path)
        {
            m_Path = path;
        }

        public override bool Include(GameHeader header)
        {
            return true;
        }

        public override void GetLobbyQuery(out string query, out string clause)
        {
                query = m_Path;
                clause = String.Empty;
        }
    }
}
