using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a card back design.
	/// </summary>
	[Serializable]
	public class CardBack : System.ICloneable
	{
		/// <summary>
		/// Gets or sets the name of the card back.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the name that is displayed to the user.
		/// </summary>
		/// <remarks>The name is translated.</remarks>
		public string DisplayName { get { return Localization.Translator.Translate(Name); } }

		/// <summary>
		/// Gets or sets the ID of the card back asset.
		/// </summary>
		public string AssetID { get; set; }

		/// <summary>
		/// Shallow copy; all members are strings.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
