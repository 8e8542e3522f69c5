using TORRILOR.Game.Poker;
using TORRILOR.Util;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// The converters the headers read their enum columns with (ORMHelper.AssignValue): a value
	/// may come as the member's number or name; anything else keeps the default.
	/// </summary>
	public static class EnumConverters
	{
		/// <summary>Reads a <see cref="CurrencyCode"/> ("USD" or 2).</summary>
		public static readonly ValueConverter<CurrencyCode> CurrencyCodeConverter = EnumValueConverter<CurrencyCode>.Instance;

		/// <summary>Reads a <see cref="PokerLimitType"/>.</summary>
		public static readonly ValueConverter<PokerLimitType> PokerLimitTypeConverter = EnumValueConverter<PokerLimitType>.Instance;

		/// <summary>Reads a <see cref="PokerGameType"/>.</summary>
		public static readonly ValueConverter<PokerGameType> PokerGameTypeConverter = EnumValueConverter<PokerGameType>.Instance;

		/// <summary>Reads a <see cref="WinType"/>.</summary>
		public static readonly ValueConverter<WinType> WinTypeConverter = EnumValueConverter<WinType>.Instance;

		/// <summary>Reads a <see cref="TournamentState"/>.</summary>
		public static readonly ValueConverter<TournamentState> TournamentStateConverter = EnumValueConverter<TournamentState>.Instance;

		/// <summary>Reads an <see cref="EntryType"/>.</summary>
		public static readonly ValueConverter<EntryType> EntryTypeConverter = EnumValueConverter<EntryType>.Instance;
	}
}
