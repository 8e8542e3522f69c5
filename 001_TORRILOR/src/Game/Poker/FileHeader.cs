/*
 * Serializable struct holding a file version with start and end dates.
 */
using System;

namespace TORRILOR.Game.Poker
{
	[Serializable]
	public struct FileHeader
	{
		public int FileVersion;
		public DateTime StartDate;
		public DateTime EndDate;
	}
}
