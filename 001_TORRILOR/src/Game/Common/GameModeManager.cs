/*
 * Holds a lobby game mode and a current one; ResetCurrentGameMode copies the lobby mode into the
 * current one, and SetAllGameMode sets both together.
 */
using TORRILOR.Service;

namespace TORRILOR.Game.Common
{
	public class GameModeManager : BaseTORRILORService<GameModeManager>
	{
		public GameModeManager()
			: base(false) { }

		public GameMode LobbyGameMode { get; set; }
		public GameMode CurrentGameMode { get; set; }

		public void ResetCurrentGameMode()
		{
			this.CurrentGameMode = this.LobbyGameMode;
		}

		public void SetAllGameMode(GameMode gameMode)
		{
			this.LobbyGameMode = this.CurrentGameMode = gameMode;
		}
	}
}
