using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a table background design.
	/// </summary>
	[Serializable]
	public class TableBackground : ICloneable
	{
		private string m_SampleId;

		/// <summary>
		/// Gets or sets the name of the background.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the name that is displayed to the user.
		/// </summary>
		public string DisplayName
		{
			get
			{
				// These are translated names that are to be treated as constant
				switch (Name?.ToUpperInvariant())
				{
					// The names are upper-cased first, so these matches ignore case.
					case "DEFAULT":
						return Localization.Translations.TableBackground_Default;
					case "CUSTOM...":
						return Localization.Translations.TableBackground_Custom;
				}

				// Any other backgrounds are assumed in the form: "TableBackground_Name"
				string val = Localization.Translator.TranslateIndexedString("TableBackground_" + Name);
				// A result that still carries the "TableBackground_" prefix counts as
				// untranslated, so Name is shown instead.
				return !val.StartsWith("TableBackground_") ? val : Name;
			}
		}


		/// <summary>
		/// Gets or sets the ID of the background asset.
		/// </summary>
		public string AssetID { get; set; }

		/// <summary>
		/// Gets a value indicating whether a sample exists for the background.
		/// </summary>
		public bool HasSample
		{
			get { return !string.IsNullOrEmpty(m_SampleId); }
		}

		/// <summary>
		/// Gets or sets the ID of the background sample asset.
		/// </summary>
		/// <remarks>
		/// If not using a custom background sample, this should just return the same as AssetID
		/// </remarks>
		public string SampleAssetID
		{
			// Falls back to AssetID whenever no custom sample ID is stored.
			get { return string.IsNullOrEmpty(m_SampleId) ? AssetID : m_SampleId; }
			set { m_SampleId = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
