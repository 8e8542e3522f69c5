/*
 * Buy-in modes; Normal is 0, so it is the default.
 */
namespace TORRILOR.Game.Poker
{
	public enum BuyInType
	{
		Normal,
		AutoRebuy,
		AutoTopup
	}
}
