namespace TORRILOR.Game
{
	/// <summary>
	/// Something a game controller reports to its zone besides state changes (raised through
	/// OnGameEvent with a <see cref="GameEventHandler"/>). Each kind of event derives from it;
	/// the handler's args carry the values.
	/// </summary>
	public class GameEvent
	{
	}

	/// <summary>
	/// args is an untyped payload that handlers must cast.
	/// </summary>
	public delegate void GameEventHandler( object sender, GameEvent evt, object[] args );
}
