using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Byte-backed and explicitly numbered, so reordering or renumbering changes what stored or
	/// serialized values mean. CNY and RMB are distinct values and compare unequal.
	/// </summary>
	[Serializable]
	public enum CurrencyCode : byte
	{
		Unknown = 0,		//For Unknown Currency Code
		XXX     = 1,		//For Play Money, Free Tournaments
		USD     = 2,		//United States, Dollar
		CAD     = 3,		//Canada, Dollar
		CNY     = 4,		//China, Yuan Renminbi 
		RMB     = 5,		//China, Yuan Renminbi 
		HKD     = 6,		//Hong Kong, Dollar 
		JPY     = 7,		//Japan, Yen
		RUB     = 8,		//Russia, Ruble
		EUR     = 9,		//Euro
		GBP     = 10,		//UK, Pound Sterling 
		AUD     = 11,		//Australia, Dollar 
		INR     = 12,		//India, Rupee 
		TWD     = 13,		//Taiwan, New Dollar 
		KRW     = 14,		//South Korea, Won 
		VND     = 15,		//Vietnam, Dong 
		TRY     = 16,		//Turkey, Lira 
		PLN     = 17,		//Poland, Zloty 
		SEK     = 18,		//Sweden, Krona 
		MYR     = 19,		//Malaysia, Ringgit 
		MBC     = 20,		//Mobile Currency (e.g ++ Telephone Unit )
		NGN		= 21,	//Nigeria (Naira)
		VEF		= 22,	//Venezuela (Bolivar Fuerte)
		MXN		= 23,	//Mexico (Mexican Peso)
		PRL		= 24,
		THB		= 25,	//Thailand (Baht)
		PHP		= 26,	//Philippines (Peso)
		BOV		= 27,	//Bolivia (Mvdol)
		NZD		= 28,	//New Zealand (Dollar)
		Crd		= 29,
		Chips	= 30,	//Gold chips
		ChipsVIP	= 31,	//VIP gold chips
		Points	= 32,	//Player points
		Token	= 33,	//Tokens
	}
}
