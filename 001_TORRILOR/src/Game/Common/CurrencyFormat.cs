namespace TORRILOR.Game.Common
{
	/// <summary>
	/// WithoutConversion is 0, so an unset format gives the raw form. Values are positional, so
	/// reordering changes the meaning of stored numbers.
	/// </summary>
	public enum CurrencyFormat
	{ 
		/// <summary> Raw format, no floor, no culturespecific formatting, shows decimal only if there are fractions
		/// and shows no currency sign. How does it looks in USA: 1234.50
		/// </summary>
		WithoutConversion, 
		/// <summary> Formats according the current user settings, how does it looks in USA: $ and dot are placed
		/// as currency sign and decimal placeholder, values are floored to Integer. 
		/// example: "$ 1234"
		/// </summary>
		UserSettings, 
		/// <summary> Formats according the current culture settings, shows the currency ISO code after the amount, decimals are not 
		/// floored, example: 1234.50 USD for a Benelux client
		/// </summary>
		ForceNativeWithCode,	
		/// <summary> Formats according the current culture settings, doesnt show the currency code, decimals are not 
		/// floored, example: 1234,50 for a Benelux client
		/// </summary>
		ForceNative,
		/// <summary> The default display: the user's chosen currency display (UserSettings).
		/// </summary>
		Default = UserSettings
	};
}
