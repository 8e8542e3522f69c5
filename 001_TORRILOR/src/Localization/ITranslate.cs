namespace TORRILOR.Localization {
	using TORRILOR.Model;
	using System.IO;

	/// <summary>
	/// Represents an interface to a translation container.
	/// </summary>
	public interface ITranslate {
		/// <summary>
		/// Priority of the translate. The higher the priority, the further up the translate
		/// chain we go, until we hit the default. Suggested use is 0 for client-side custom
		/// or whtaever, 1 for system localization, 2 for system defaults.
		/// The non system localization are shipped with the client.
		/// </summary>
		int Priority { get; }
		/// <summary>
		/// Lists the languages this container can translate.
		/// </summary>
		string[] SupportedLanguages { get; }
		/// <summary>
		/// optionals supply values to place into the translated text.
		/// </summary>
		string Translate(string language,ResourceIdentifier identifier, params object[] optionals);
		/// <summary>
		/// Writes the entries for one language to the stream.
		/// </summary>
		void Save(Stream stream, string language);
		void Reload();
	}
}
