/*
 * Tournament categories as single bits, plus a [Flags] filter with the same bits and NoCashOrCash
 * in the byte's top bit.
 */
using System;

namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// There is no [Flags] attribute here, so a combined value prints as a number rather than a
	/// list of names.
	/// </summary>
	public enum TournamentCategories : byte
	{
		Unknown = 0,
		Scheduled = 1 << 0,	//1
		Satellite = 1 << 1, //2
		Gold=1 << 2, //4
		Freeroll=1 << 3, //8
		Event=1 << 4, //16
		Private=1 << 5, //32
		SitnGo=1 << 6, //64
	}

	[Flags]
	public enum TournamentFilterFlag : byte
	{
		None = 0,
		Scheduled = 1 << 0,	//1
		Satellite = 1 << 1, //2
		GoldCards = 1 << 2, //4
		Freeroll = 1 << 3, //8
		Event = 1 << 4, //16
		Private = 1 << 5, //32
		SitnGo = 1 << 6, //64
		NoCashOrCash = 1 << 7, //128
	}
}
