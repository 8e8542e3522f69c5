using TORRILOR.Model;
using TORRILOR.Game.Common;

namespace TORRILOR.Game
{
	/// <summary>
	/// The sender-only form carries no payload; the perform form adds the ReplayAction.
	/// </summary>
	public delegate void GameReplayerEvent( GameReplayer sender );
	public delegate void GameReplayerPerformEvent( GameReplayer sender, ReplayAction action );
}
