namespace TORRILOR.Game
{
	/// <summary>
	/// Base of the commands a view sends to a zone (Zone.ExecuteGameCommand),
	/// which hands them on to its game controller. Each command type is one request; its own
	/// members carry the request's values.
	/// </summary>
	public abstract class GameCommand
	{
	}
}
