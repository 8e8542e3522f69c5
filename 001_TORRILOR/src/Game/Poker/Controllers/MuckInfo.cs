/*
 * Plain struct pairing a player name with cards and a hand-strength string.
 */
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Net;

namespace TORRILOR.Game.Poker.Controllers
{
	public struct MuckInfo
	{
		public string Name;
		public CardCollection Cards;
		public string HandStrength;
	}
}
