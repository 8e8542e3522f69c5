using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a standard card deck design.
	/// </summary>
	[Serializable]
	public class GenericDeck : Deck
	{
		/// <summary>
		/// Gets or sets the root from which all the assets ID are build.
		/// </summary>
		/// <example>For instance 'Cards/Standard/Regular' will result in a back ID of 'Cards/Standard/Regular/FaceDown'.</example>
		public string AssetIDRoot { get; set; }

		private string FixAssetIDRoot()
		{
			// A regular-size deck whose root mentions "Small" gets "Regular" face images; small
			// decks and roots containing "FaceDown" are left as they are.
			if (Size == DeckSize.Small || AssetIDRoot == null || !AssetIDRoot.Contains("Small") ||
			    AssetIDRoot.Contains("FaceDown"))
				return AssetIDRoot;
			return AssetIDRoot.Replace("Small", "Regular");
		}

		/// <summary>
		/// Gets the ID of the asset that represents the back of the cards.
		/// </summary>
		/// <returns>The asset ID.</returns>
		public override string GetBackAssetID()
		{
			// An empty card back asset ID counts as none, and the deck's own "<root>/FaceDown" is
			// used instead.
			return CardBack == null || String.IsNullOrEmpty(CardBack.AssetID) ? String.Format("{0}/FaceDown", AssetIDRoot) : CardBack.AssetID;
		}

		/// <summary>
		/// Gets the ID of the asset that represents the specified card.
		/// </summary>
		/// <param name="suit">The suit of the card.</param>
		/// <param name="rank">The rank of the card.</param>
		/// <returns>The asset ID.</returns>
		public override string GetImageAssetID(Suit suit, Rank rank)
		{
			// An Unknown card is shown face down, while an Invalid one has no image at all.
			if (suit == Suit.Unknown || rank == Rank.Unknown)
				return GetBackAssetID();
			if (suit == Suit.Invalid || rank == Rank.Invalid)
				return string.Empty;

			// Both enums are used as indexes into these strings, so their values must stay in this
			// order starting at zero; a value outside the range throws.
			return String.Format("{0}/{1}_{2}", FixAssetIDRoot(), "shdca"[(int)suit].ToString().ToUpper(), "23456789TJQKA"[(int)rank]);
		}

		/// <summary>
		/// Creates a new <c>Deck</c> that is a copy of the current instance.
		/// </summary>
		/// <returns>A copy of the deck.</returns>
		public override object Clone()
		{
			var clone = (GenericDeck)MemberwiseClone();
			if (clone.CardBack != null)
				clone.CardBack = (CardBack)clone.CardBack.Clone();
			return clone;
		}
	}

	public sealed class GoldDeck : GenericDeck
	{
		public GoldDeck() : base()
		{
			this.Name = "Gold";
			this.Size = DeckSize.Regular;
			this.AssetIDRoot = "Cards/Gold/Regular";
		}
	}
}
