/*
 * Byte-sized dealer chat message kinds, and the amount of dealer chat to show.
 */
using TORRILOR.Game.Common;
using TORRILOR.Net;
using System.ServiceModel;

namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// Values are implicit, so each member's value is its position: Flop is 0, Turn 1, River 2,
	/// HoleCards 3. Inserting or reordering a member shifts every later value. The byte base type
	/// caps the values at 255, and the compiler rejects any member beyond that. TDealerChatEvent
	/// takes this type as its first argument.
	/// </summary>
	public enum DealerChatType : byte
	{
		/// <summary>
		/// Flop, not None, is 0, so a zero-initialised field of this type reads as Flop.
		/// </summary>
		Flop
		, Turn
		, River
		, HoleCards
		, Fold
		, Call
		, Raise_
		, Bet
		, ReturnBet
		, ShowCards
		, Check
		, Muck
		, BuyIn
		, SitOut
		, SitIn
		, WinPot
		, Leave
		, Join
		, PostSB
		, PostBB
		, PostDB
		, AllIn
		, Chat
		, AbortHand
		, StartGame
		, Pause
		, Resume
		, BreakStart
		, BreakEnd
		, NewBlindLevel
		, WinRound
		, WinTournament
		, EliminateFromTournament
		, StartDET
		, StartExtraTime
		, MoveBetToPot
		, WinHiPot
		, WinLoPot
		, GetGC
		, PostAnte
		, ChatSuspended
		, WaitButtonPass
		, TablePlayerMoved
		, HandForHandPause
		, BuyInHand
		, PauseTournament
		, ResumeTournament
		, WaitListPosition
		, Addon
		, Rebuy
		, WaitForRebuy
		, Bounty
		, HandSaveProblem
		, CancelTournament
		, Table_ChatEnabled
		, Table_ChatDisabled
		, RebuyCompleted
		, RebuyRefunded
		, CloseTable
		, DisconnectObserver
		, HFHChatDisabled
		, ThirdStreet
		, FourthStreet
		, FifthStreet
		, Vela
		, BringIn
		, ClientGenerated
		, None
		, AutoDoSitOut
		, BringsInChat
		, ClosedTable
		, CollectBets
		, Deal
		, DealBoardCards
		, DealBurnCards
		, DealerAnnounceNewStakeGlobal
		, DealerAutoReload
		, DealerBalanceTable
		, DealerBreakFtTable
		, DealerBreakTable
		, DealerBreakTableTimeOut
		, DealerContinueGame
		, DealerDroppedObserver
		, DealerDroppedPlayer
		, DealerFreezeTable
		, DealerFrequentlyBagMoney
		, DealerFtSwitchTable
		, DealerFtSwitchTableBlindsUp
		, DealerLeaveTableTimeOut
		, DealerNotifyToBalanceTable
		, DealerOutOfTime
		, DealerRefreezeTable
		, DealerRefreezeTableChange
		, DealerRefreezeTableChangeFixlimitCouldNotBeCalculated
		, DealerReload
		, DealerSatelliteTournamentWinner
		, DisplayCards
		, EachPlayerBlind
		, EndingWinner
		, ForfeitTournament
		, FormTournamentTable
		, GoldCardAffecting
		, HandContinue
		, HandPlayerWins
		, HandPlayerWinsNoShow
		, HandPlayerWinsSausage
		, HandReturn
		, MakeForcedBet
		, OpenTable
		, PlayerAllIn
		, PlayerAutoDemote
		, PlayerAway
		, PlayerBack
		, PlayerBets
		, PlayerBought
		, PlayerCalls
		, PlayerChecks
		, PlayerFinishes
		, PlayerFolds
		, PlayerJoined
		, PlayerLeft
		, PlayerObserved
		, PlayerOut
		, PlayerPosts
		, PlayerRebought
		, PlayerReturn
		, PlayerShows
		, PlayerShowsHand
		, PlayerSitOut
		, PlayerSitOutPostBlind
		, PlayerTimedOut
		, PotShareBlock
		, PotShareDistribute
		, PotShareNoop
		, PotWinner
		, PotWinnerShowdown
		, RaisesChat
		, ResumeGame
		, ShowsPublicCard
		, Straddle
		, TableWillFormSoon
		, TournamentTableFormed
		, TournamentTableWillFormSoon
		, TournamentTableWillFormSoonlyBlinds
		, VALDARIA_905
		, _24HourNoticeOfWaitingListClosure
	}

	/// <summary>
	/// Silent, Summary and Everything are 0, 1 and 2; Silent is the zero default.
	/// </summary>
	public enum DealerChatMode : byte
	{
		Silent
		, Summary
		, Everything
	}

	
}
