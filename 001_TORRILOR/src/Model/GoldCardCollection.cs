using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Game.Common;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model
{
    /// <summary>
    /// A list of gold cards that can also be filled from a lobby string, where each token is read
    /// by GoldCard.Parse.
    /// </summary>
    public class GoldCardCollection : List<GoldCard>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public GoldCardCollection()
        {
        }

        /// <summary>
        /// Constructor to create GoldCardCollection from a GoldCards HashString
        /// </summary>
        /// <param name="goldCardsHashString">GoldCards HashString</param>
        public GoldCardCollection(string goldCardsHashString)
        {
            this.Add(goldCardsHashString);
        }

        /// <summary>
        /// Constructor to create GoldCardCollection from a list of gold cards
        /// </summary>
        /// <param name="goldcards"></param>
        public GoldCardCollection(BindableList<GoldCard> goldcards)
        {
            this.AddRange(goldcards);
        }

        /// <summary>
        /// Sum of all gold card count is returned
        /// </summary>
        public int GoldCardCount
        {
            get
            {
                int result = 0;

                foreach (var item in this)
                {
                    result += item.Quantity;
                }

                return result;
            }
        }

        /// <summary>
        /// Adds gold cards to the collection based on gold cards hash string
        /// </summary>
        /// <param name="goldCardsHashString">GoldCards HashString</param>
        public void Add(string goldCardsHashString)
        {
            // A null or empty string adds nothing. Tokens are split on space, comma or semicolon,
            // and a token that gives a quantity of 0 or less is dropped. This covers empty tokens
            // from doubled separators and anything that fails to parse.
            if (!string.IsNullOrEmpty(goldCardsHashString))
            {
                string[] strings = goldCardsHashString.Trim().Split(new char[] { ' ', ',', ';' });

                foreach (string s in strings)
                {
                    GoldCard goldCard = GoldCard.Parse(s);
                    if (goldCard.Quantity > 0)
                    {
                        base.Add(goldCard);
                    }
                }
            }
        }
        
        /// <summary>
        /// Method that is used to confirm that this collection of gold cards contains the cards from the param collection
        /// </summary>
        /// <param name="goldcards"></param>
        /// <returns>
        /// int value to identify whether this collection contains the given collection
        /// +ve = Number of gold cards that match
        /// -ve = Not this collection
        /// </returns>
        public int Match(IList<GoldCard> goldcards)
        {
            int success = 0;
            int failure = 0;

            foreach (GoldCard other in goldcards)
            {
                if (this.Match(other) > 0)
                {
                    success++;
                }
                else
                {
                    failure--;
                }
            }

            if (failure < 0)
            {
                return failure;
            }

            return success;
        }

        /// <summary>
        /// Method that is used to confirm that this collection of gold cards contains the cards from the param gold card
        /// </summary>
        /// <param name="goldcard"></param>
        /// <returns>
        /// int value to identify whether this collection contains the given gold card
        /// +ve = Number of gold cards that match in this card
        /// -ve = Param gold card is not this
        /// </returns>
        public int Match(GoldCard goldcard)
        {
            int result = 0;

            foreach (var item in this)
            {
                if (goldcard.Deck == 0 || item.Deck == goldcard.Deck)
                {
                    if (item.Card.Equals(goldcard.Card) || (goldcard.Card.Suit == Suit.Any && item.Card.Rank == goldcard.Card.Rank))
                    {
                        if (item.Quantity >= goldcard.Quantity)
                        {
                            result += item.Quantity;
                        }
                    }
                }
            }

            // return 0 if not found
            return result;
        }

        /// <summary>
        /// Method that is used to confirm that this collection of gold cards contains the cards from the param collection and they are the used cards
        /// </summary>
        /// <param name="goldcards"></param>
        /// <returns>
        /// int value to identify whether this collection contains the given collection
        /// +ve = Number of gold cards that match and they are the used cards
        /// -ve = Not this collection
        /// </returns>
        public int MatchUsed(IList<GoldCard> goldcards, bool doubleRebuy)
        {
            int success = 0;
            int failure = 0;

            foreach (GoldCard other in goldcards)
            {
                // A card counts only if its matched Used total equals the requested quantity
                // exactly. With doubleRebuy, a Used of twice the quantity is returned for a
                // specific suit, so that case does not count here.
                if (this.MatchUsed(other, doubleRebuy) == other.Quantity)
                {
                    success++;
                }
                else
                {
                    failure--;
                }
            }

            if (failure < 0)
            {
                return failure;
            }

            return success;
        }

        /// <summary>
        /// Method that is used to confirm that this collection of gold cards contains the cards from the param gold card and they are the used cards
        /// </summary>
        /// <param name="goldcard"></param>
        /// <returns>
        /// int value to identify whether this collection contains the given gold card
        /// +ve = Number of gold cards that match and they are the used cards
        /// -ve = Param gold card is not this
        /// </returns>
        public int MatchUsed(GoldCard goldcard, bool doubleRebuy)
        {
            int result = 0;

            foreach (var item in this)
            {
                // With a specific suit, the first entry whose Used equals the quantity, or twice
                // it under doubleRebuy, returns its Used at once. With the suit Any, Used is added
                // up over every entry of the same rank and deck, with no quantity check.
                if (goldcard.Card.Suit != Suit.Any)
                {
                    if (item.Card.Equals(goldcard.Card) && (goldcard.Deck == 0 || item.Deck == goldcard.Deck) && (item.Used == goldcard.Quantity || (doubleRebuy && item.Used == (goldcard.Quantity * 2))))
                    {
                        return item.Used;
                    }
                }
                else
                {
                    if (item.Card.Rank.Equals(goldcard.Card.Rank))
                    {
                        if (goldcard.Deck == 0 || item.Deck == goldcard.Deck)
                        {
                            result += item.Used;
                        }
                    }
                }
            }

            // return 0 if not found
            return result;
        }

        /// <summary>
        /// A class override to print the obejct in a string format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the compact form of each card, joined by " + ", so an empty collection gives an
            // empty string.
            string cards = string.Empty;

            for (int i = 0; i < this.Count; i++)
            {
                cards += this[i].ToString(true);
                if (i < this.Count - 1)
                {
                    cards += " + ";
                }
            }

            return cards;
        }
    }
}
