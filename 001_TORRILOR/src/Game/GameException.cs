using System;

namespace TORRILOR.Game
{
	/// <summary>
	/// Thrown when a game, zone or lobby operation cannot be carried out.
	/// </summary>
	[Serializable]
	public class GameException : Exception
	{
		/// <summary>
		/// Creates the exception with its message.
		/// </summary>
		/// <param name="message">What went wrong.</param>
		public GameException(string message)
			: base(message)
		{
		}
	}
}
