/*
 * Lifecycle contract for a game controller that is initialised with a Zone and then started,
 * paused, resumed and closed. It exposes events for state, session and game changes, and runs game
 * commands with loose arguments. The state enum numbers each stage explicitly, from 0 for
 * UnInitialized to 6 for Closed.
 */
using System;
using TORRILOR.Net;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Game
{
	public enum GameControllerState
	{
		UnInitialized = 0,
		Initialized = 1,
		Starting = 2,
		Running = 3,
		Paused = 4,
		Closing = 5,
		Closed = 6
	}

	public interface GameController : IDisposable
	{
		event EventHandler<EventArgs> OnChangedState;
		event EventHandler<EventArgs> OnSessionChanged;
		event GameEventHandler OnGameEvent;
		bool IsInitialized { get; }
		GameControllerState ControllerState { get; }

		SessionStateInfo SessionState { get; }
		
		void Initialize( Zone zone );
		void Start();
		void Pause();
		void Resume();
		void Close();

		void ExecuteGameCommand( GameCommand cmd, params object[] args );
	}
}
