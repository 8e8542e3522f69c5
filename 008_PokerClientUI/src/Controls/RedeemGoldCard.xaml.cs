/*
 * Builds a gold-card redemption choice from a text entry and the player's owned gold cards, and
 * exposes its total count and a command-style string as bindable properties. A change to either
 * input property runs Refresh. Refresh parses the entry, picks matching owned cards into a new
 * sorted list of copies, then recomputes the quantity and string from that list. Each copy reports
 * its own property changes back, so editing a copy's Used count updates the totals without
 * rebuilding the list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Util;
using TORRILOR.Util.Collections;

using TORRILOR.Model;
using TORRILOR.Game.Common;

namespace PokerClient.UI.Controls
{
    public partial class RedeemGoldCard : UserControl
    {
        #region Public Properties

        public static readonly RoutedEvent RedeemGoldCardsChangedEvent;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// The owned cards that the entry is matched against; any change to this property rebuilds
        /// the chosen series through Refresh.
        /// </summary>
        public static readonly DependencyProperty PlayerGoldCardCollectionProperty = DependencyProperty.Register("PlayerGoldCardCollection", typeof(BindableList<TORRILOR.Model.GoldCard>), typeof(RedeemGoldCard),new FrameworkPropertyMetadata(default(BindableList<TORRILOR.Model.GoldCard>), OnPlayerGoldCardCollectionChanged));
        /// <summary>
        /// Text that GoldCardCollection parses into wanted cards; a change triggers Refresh, and a
        /// null or empty entry gives a null series.
        /// </summary>
        public static readonly DependencyProperty GoldCardEntryProperty = DependencyProperty.Register("GoldCardEntry", typeof(string), typeof(RedeemGoldCard), new FrameworkPropertyMetadata(default(string), OnGoldCardEntryChanged));

        /// <summary>
        /// Output only: the sum of Used over the chosen series, recomputed by Refresh and
        /// OnUsedChanged.
        /// </summary>
        public static readonly DependencyProperty ChosenGoldCardQuantityProperty = DependencyProperty.Register("ChosenGoldCardQuantity", typeof(int), typeof(RedeemGoldCard));
        public static readonly DependencyProperty RedeemGoldCardStringProperty = DependencyProperty.Register("RedeemGoldCardString", typeof(string), typeof(RedeemGoldCard));
        /// <summary>
        /// Registered without a change callback, so assigning this property directly does not
        /// recompute the quantity or string until Refresh or a card's property change runs.
        /// </summary>
        public static readonly DependencyProperty ChosenGoldCardSeriesProperty = DependencyProperty.Register("ChosenGoldCardSeries", typeof(BindableList<TORRILOR.Model.GoldCard>), typeof(RedeemGoldCard));

        #endregion

        #region Constructors

        #endregion

        public RedeemGoldCard()
        {
            InitializeComponent();
        }

        public BindableList<TORRILOR.Model.GoldCard> ChosenGoldCardSeries
        {
            get { return (BindableList<TORRILOR.Model.GoldCard>)GetValue(ChosenGoldCardSeriesProperty); }
            set { SetValue(ChosenGoldCardSeriesProperty, value); }
        }

        public BindableList<TORRILOR.Model.GoldCard> PlayerGoldCardCollection
        {
            get { return (BindableList<TORRILOR.Model.GoldCard>)GetValue(PlayerGoldCardCollectionProperty); }
            set { SetValue(PlayerGoldCardCollectionProperty, value); }
        }

        public string GoldCardEntry
        {
            get { return (string)GetValue(GoldCardEntryProperty); }
            set { SetValue(GoldCardEntryProperty, value); }
        }

        public int ChosenGoldCardQuantity
        {
            get { return (int)GetValue(ChosenGoldCardQuantityProperty); }
            set { SetValue(ChosenGoldCardQuantityProperty, value); }
        }

        public string RedeemGoldCardString
        {
            get { return (string)GetValue(RedeemGoldCardStringProperty); }
            set { SetValue(RedeemGoldCardStringProperty, value); }
        }


        private static void OnGoldCardEntryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RedeemGoldCard).Refresh();
        }

        private static void OnChosenGoldCardSeriesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RedeemGoldCard).Refresh();
        }

        private static void OnPlayerGoldCardCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RedeemGoldCard).Refresh();
        }

        /// <summary>
        /// Handler attached to every copy the series builds; it recomputes both outputs from the
        /// current series without rebuilding it, so Used values chosen on the copies are kept. It
        /// ignores the property name, so any property change on a copy recomputes.
        /// </summary>
        private void OnUsedChanged(object sender, PropertyChangedEventArgs e)
        {
            ChosenGoldCardQuantity = GetGoldCardQuantity();
            RedeemGoldCardString = GetRedeemGoldCard();
        }

        /// <summary>
        /// Returns 0 when the series is null or empty.
        /// </summary>
        private int GetGoldCardQuantity()
        {
            int count = 0;
            if (ChosenGoldCardSeries != null)
            {
                foreach (GoldCard gd in ChosenGoldCardSeries)
                {
                    count += gd.Used;
                }
            }
            return count;
        }
        /// <summary>
        /// Only cards with Used above zero appear, joined by single spaces; for example, Used 2 in
        /// deck 1 and Used 1 in deck 3 give "GOLDCARDS,2x" + card + "D1 1x" + card + "D3".
        /// </summary>
        private string GetRedeemGoldCard()
        {
            string goldCardString = string.Empty;
            if (ChosenGoldCardSeries != null)
            {
                foreach (GoldCard gd in ChosenGoldCardSeries)
                {
                    if (gd.Used > 0)
                    {
                        if (goldCardString.Length > 0)
                        {
                            goldCardString += " ";
                        }
                        goldCardString += string.Format("{0}x{1}D{2}", gd.Used, gd.Card.ToString(), gd.Deck);
                    }
                }
            }
            // With nothing used, the result stays empty and gets no prefix.
            if (goldCardString.Length == 0)
            {
                return goldCardString;
            }
            else
            {
                return "GOLDCARDS," + goldCardString;
            }
        }

        /// <summary>
        /// Returns null when there is no entry or no owned cards; otherwise each parsed entry is
        /// tested against every owned card, and matches are added as new copies.
        /// </summary>
        private BindableList<TORRILOR.Model.GoldCard> ConvertGoldCardCollectionToSeries()
        {
            if (string.IsNullOrEmpty(this.GoldCardEntry) || PlayerGoldCardCollection == null || PlayerGoldCardCollection.Count == 0)
            {
                return null;
            }

            BindableList<TORRILOR.Model.GoldCard> gcs = new BindableList<TORRILOR.Model.GoldCard>(false);

            foreach (TORRILOR.Model.GoldCard gdc in new TORRILOR.Model.GoldCardCollection(this.GoldCardEntry))
            {
                foreach (TORRILOR.Model.GoldCard gd in PlayerGoldCardCollection)
                {
                    // Owned cards already added for an earlier entry, compared by card and deck,
                    // are skipped, so overlapping entries such as a rank-wide one and an exact one
                    // never add the same card twice.
                    if (gcs.Find(delegate(TORRILOR.Model.GoldCard g)
                    {
                        return g.Card.Equals(gd.Card) && g.Deck == gd.Deck;
                    }) == null)
                    {
                        // An entry whose suit is Suit.Any matches by rank alone and collects every
                        // owned card of that rank. An entry with a suit matches the exact card,
                        // and the break stops after the first owned card it matches.
                        if (gdc.Card.Suit != Suit.Any)
                        {
                            if (gd.Card.Equals(gdc.Card))
                            {
                                // An entry deck of 0 matches an owned card from any deck.
                                if (gdc.Deck == 0 || gd.Deck == gdc.Deck)
                                {
                                    // A new object is added rather than the owned card, so the
                                    // Used edits and the handler stay on this copy; it takes its
                                    // quantity from the owned card.
                                    TORRILOR.Model.GoldCard g = new TORRILOR.Model.GoldCard(gd.Quantity, gd.Card, gd.Deck);
                                    g.PropertyChanged += new PropertyChangedEventHandler(OnUsedChanged);
                                    gcs.Add(g);
                                    // Leaves only the inner loop, and matching resumes with the
                                    // next parsed entry.
                                    break;
                                }
                            }
                        }
                        else if (gd.Card.Rank.Equals(gdc.Card.Rank))
                        {
                            // The same deck rule as for exact entries, but with no break, so every
                            // matching owned card of the rank is collected.
                            if (gdc.Deck == 0 || gd.Deck == gdc.Deck)
                            {
                                TORRILOR.Model.GoldCard g = new TORRILOR.Model.GoldCard(gd.Quantity, gd.Card, gd.Deck);
                                g.PropertyChanged += new PropertyChangedEventHandler(OnUsedChanged);
                                gcs.Add(g);
                            }
                        }
                    }
                }
            }
            // Ascending SortingValue sets the display order, whatever order the entries were
            // written in.
            gcs.Sort(delegate(TORRILOR.Model.GoldCard a, TORRILOR.Model.GoldCard b)
            {
                return a.SortingValue.CompareTo(b.SortingValue);
            });
            return gcs;
        }

        #region Intetnal Methods
        /// <summary>
        /// The series must be rebuilt first because both later steps read it. Used values set on
        /// the previous copies are not read when the new copies are built.
        /// </summary>
        internal void Refresh()
        {
            ChosenGoldCardSeries = ConvertGoldCardCollectionToSeries();
            ChosenGoldCardQuantity = GetGoldCardQuantity();
            RedeemGoldCardString = GetRedeemGoldCard();
        }

        #endregion

    }
}
