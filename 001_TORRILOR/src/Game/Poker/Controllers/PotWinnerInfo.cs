/*
 * Plain struct for one pot award: seat number, amount and cards.
 */
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Controllers
{
	public struct PotWinnerInfo
	{
		public int SeatNo;
		public decimal Amount;
		public CardCollection Cards;
	}
}
