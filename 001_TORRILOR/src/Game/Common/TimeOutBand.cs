/*
 * Timeout urgency bands; Critical is 0 and Normal is last.
 */
namespace TORRILOR.Game.Common
{
	public enum TimeOutBand
	{
		Critical,
		Warning,
		Normal
	}
}
