using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a table felt design.
	/// </summary>
	[Serializable]
	public class TableFelt : ICloneable
	{
		private string m_SampleId;

		/// <summary>
		/// Gets or sets the name of the table felt.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the name that is displayed to the user.
		/// </summary>
		/// <remarks>The name is translated.</remarks>
		public string DisplayName
		{
			get
			{
				// The "DEFAULT" name is case-insensitive and uses a fixed translation instead of
				// the indexed lookup.
				if (Name?.ToUpperInvariant() == "DEFAULT")
					return Localization.Translations.TableFelt_Default;

				string val = Localization.Translator.TranslateIndexedString("TableFelt_" + Name);
				// If the result still starts with the key prefix, the lookup is treated as having
				// no translation and the raw Name is shown.
				return !val.StartsWith("TableFelt_") ? val : Name;
			}
		}

		/// <summary>
		/// Gets or sets the ID of the felt asset.
		/// </summary>
		public string AssetID { get; set; }

		/// <summary>
		/// Gets a value indicating whether a sample exists for the table felt.
		/// </summary>
		public bool HasSample
		{
			get { return !string.IsNullOrEmpty(m_SampleId); }
		}

		/// <summary>
		/// Gets or sets the ID of the felt sample asset.
		/// </summary>
		/// <remarks>
		/// If not using a custom felt sample, this should just return the same as AssetID
		/// </remarks>
		public string SampleAssetID
		{
			// With no custom sample set, the sample is the felt asset itself, so HasSample can be
			// false while SampleAssetID is not empty.
			get { return string.IsNullOrEmpty(m_SampleId) ? AssetID : m_SampleId; }
			set { m_SampleId = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
