/*
 * Clock format; none is -1, so 12-hour, at 0, is the default.
 */
namespace TORRILOR.Game.Common
{
	public enum TimeFormat
	{
		none = -1,
		Format_12Hours,
		Format_24Hours
	}
}
