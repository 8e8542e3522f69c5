/*
 * Delegate type for handlers that receive a single IMsgReadable message.
 */
using TORRILOR.Net;

namespace TORRILOR.Game
{
	public delegate void IMsgHandler( IMsgReadable msg );
}
