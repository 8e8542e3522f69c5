/*
 * Currency kinds for poker; PlayMoney, at 0, is the default.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerCurrencyType
	{
		PlayMoney, 
		RealMoney,
		Cash,
		Ticket,
		GoldCards ,
		GoldChips,
		Freeroll
	}
}
