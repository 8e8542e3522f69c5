namespace TORRILOR.Game
{
	/// <summary>
	/// args is an untyped payload that handlers must cast.
	/// </summary>
	public delegate void GameEventHandler( object sender, GameEvent evt, object[] args );
}
