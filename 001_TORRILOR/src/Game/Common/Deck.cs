using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a card deck design.
	/// </summary>
	[Serializable]
	public abstract class Deck : ICloneable
	{
		private string m_DeckName;
		private DeckSize m_Size;
		private CardBack m_CardBack;

		/// <summary>
		/// Initializes a new instance of the <see cref="Deck"/> class.
		/// </summary>
		public Deck()
			: this("Red", DeckSize.Regular)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Deck"/> class.
		/// </summary>
		/// <param name="primaryDeckName">The primary deck name.</param>
		/// <param name="size">The size of the deck.</param>
		public Deck(string primaryDeckName, DeckSize size)
		{
			// The card back starts null, and subclasses then use their own default back.
			m_DeckName = primaryDeckName;
			m_Size = size;
		}

		/// <summary>
		/// Gets the asset ID of the back of the playing cards.
		/// </summary>
		public abstract string GetBackAssetID();

		/// <summary>
		/// Gets the asset ID for an image of the specified card.
		/// </summary>
		/// <param name="suit">The card suit.</param>
		/// <param name="rank">The card rank.</param>
		/// <returns>A string containing the asset ID of the card image.</returns>
		public abstract string GetImageAssetID(Suit suit, Rank rank);

		/// <summary>
		/// Gets or sets the name of the deck.
		/// </summary>
		public string Name
		{
			get
			{
				return m_DeckName;
			}
			set
			{
				m_DeckName = value;
			}
		}

		/// <summary>
		/// Gets the name that is displayed to the user.
		/// </summary>
		public string DisplayName
		{
			get
			{
				// Only these four names, matched without regard to case, are translated; every
				// other name is shown as it is, including null.
				switch (Name?.ToUpperInvariant())
				{
					case "RED-BLACK": return Localization.Translations.CardDeck_RedBlack;
					case "FOUR COLOR": return Localization.Translations.CardDeck_FourColor;
					case "SIMPLE RED-BLACK": return Localization.Translations.CardDeck_SimpleRedBlack;
					case "SIMPLE FOUR COLOR": return Localization.Translations.CardDeck_SimpleFourColor;
				}
				return Name;
			}
		}

		/// <summary>
		/// Gets or sets the size of the deck.
		/// </summary>
		public DeckSize Size
		{
			get
			{
				return m_Size;
			}
			set
			{
				m_Size = value;
			}
		}

		/// <summary>
		/// Gets or sets the card back of the deck.
		/// </summary>
		/// <remarks>
		/// Setting this to <c>null</c> switches to the default card back designed for the deck.
		/// </remarks>
		public CardBack CardBack
		{
			get
			{
				return m_CardBack;
			}
			set
			{
				m_CardBack = value;
			}
		}

		/// <summary>
		/// Creates a new <c>Deck</c> that is a copy of the current instance.
		/// </summary>
		public abstract object Clone();
	}
}
