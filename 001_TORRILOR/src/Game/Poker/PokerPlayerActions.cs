using System;

namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// Each value is a single bit, so actions combine with | and are tested with &amp;. Bit 0x0001
	/// is never assigned, and Fold starts at 0x0002. The highest bit, 0x8000000, fits in int.
	/// </summary>
	[Flags]
	public enum PokerPlayerActions
	{ 
		None = 0x0000,
		Fold = 0x0002,
		Call = 0x0004,
		Check = 0x0008,
		Bet = 0x0010,
		Raise = 0x0020,
		AllIn = 0x0040,
		PostSB = 0x0080,
		PostBB = 0x0100,
		PostDB = 0x0200,
		PostAnte = 0x0400, //Client Waiting for Ante? (Server cannot potentially detect if an ante was posted, as Non-Dealers might elect not to post and get AntePosted not set correctly)
		SitOut = 0x0800, //Client Sitting Out? Server also has support for SitOut (to confirm, its shown like SB, if confirmed)
		WaitBB = 0x1000,
		Win = 0x2000,
		ExtraTime = 0x4000,
		DET = 0x8000,
		SitIn = 0x10000, //Client Sitting In? Server also has SitIn, (to confirm, its shown like SB, if confirmed)
		BringIn = 0x20000, //Seven Card Stud BringIn
		Client_Muck            = 0x40000, //Client Muck CardCollection? Client believes this player is eligible to show or muck cards, and asked the user for a decision.
		Client_ShowCards       = 0x80000,
		Client_AlwaysMuck      = 0x100000,
		Client_JoinWaitList    = 0x200000,
		Client_UnJoinWaitList  = 0x400000,
		Client_CancelRebuy     = 0x800000,
		Client_Rebuy          = 0x1000000,
		Client_PlayNow        = 0x2000000,
		Client_Winner         = 0x4000000,
		Client_BetOrRaiseAllIn = 0x8000000,
		SitInNextHand          = 0x10000000,
		PostPendingBet         = 0x20000000
	}
}
