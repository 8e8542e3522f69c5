/*
 * Feeds a PlayerStats collector with a fixed script of sample hands when a table session starts.
 * StartNewSession describes the session from the zone's game header and marks the simulator
 * started. If PlayerStats accepts the session, it runs one of two scripts, chosen by whether the
 * game is Telesina. Each script starts eight hands through StartNewHand, records each hand's
 * street markers and actions in order, and then ends the session. Reset clears the started flag so
 * that another session can be simulated.
 */
namespace TORRILOR.Game.Poker
{
	public class GameActionSimulator
	{
		private PlayerStats m_PlayerStats;
		private TORRILOR.Game.Poker.Zones.PokerTableZone m_PokerTableZone;
		/// <summary>
		/// Guards StartNewSession so the script runs at most once until Reset is called.
		/// </summary>
		private bool m_IsStarted;

		public GameActionSimulator(PlayerStats playerStats)
		{
			this.m_PlayerStats = playerStats;
			this.m_IsStarted = false;
		}

		public void Reset()
		{
			this.m_IsStarted = false;
		}

		public void StartNewSession(TORRILOR.Game.Poker.Zones.PokerTableZone zone)
		{
			// A second call while started does nothing, even for a different zone.
			if (this.m_IsStarted)
			{
				return;
			}
			try
			{
				this.m_PokerTableZone = zone;
				// Ring headers must be RingGameHeader, and tournament or sit-and-go headers must
				// be TournamentHeader. Otherwise the cast yields null, the next member access
				// throws, and the catch below swallows it with the flag still false.
				TORRILOR.Game.Poker.Headers.PokerGameHeader pokerGameHeader = this.m_PokerTableZone.Game.Header as TORRILOR.Game.Poker.Headers.PokerGameHeader;
				PlayerSession playerSession = new PlayerSession();
				playerSession.EventType = this.m_PokerTableZone.GameEventType;
				playerSession.GameType = pokerGameHeader.GameType;
				playerSession.LimitType = pokerGameHeader.Limit;
				playerSession.MaxPlayersPerTable = pokerGameHeader.MaxSeats;
				playerSession.StartTime = System.DateTime.Now;
				// Ring tables describe the table by name and ID and take the buy-in from the zone.
				// Tournaments and sit-and-gos use the tournament description, its entry type as
				// the currency and the header for the buy-in. Any other event type gets only the
				// basic fields.
				if (playerSession.EventType == PokerEventType.Ring)
				{
					TORRILOR.Game.Poker.Headers.RingGameHeader ringGameHeader = pokerGameHeader as TORRILOR.Game.Poker.Headers.RingGameHeader;
					playerSession.SetTableDescription(ringGameHeader.TableName, ringGameHeader.TableID);
					playerSession.SetCurrencyType(pokerGameHeader.Currency);
					playerSession.SetBuyin(this.m_PokerTableZone);
				}
				else if (playerSession.EventType == PokerEventType.Tournament || playerSession.EventType == PokerEventType.SitAndGo)
				{
					TORRILOR.Game.Poker.Headers.TournamentHeader tournamentHeader = pokerGameHeader as TORRILOR.Game.Poker.Headers.TournamentHeader;
					playerSession.SetTableDescription(tournamentHeader.Description, tournamentHeader.TournamentID);
					playerSession.SetCurrencyType(tournamentHeader.Entry.EntryType);
					playerSession.SetBuyin(tournamentHeader);
				}
				// The flag is set before StartSession is called. A rejected session therefore
				// still blocks later calls until Reset.
				this.m_IsStarted = true;
				// The scripts run only when PlayerStats accepts the session. The Telesina and
				// standard scripts record the same hands and actions.
				if (this.m_PlayerStats.StartSession(playerSession))
				{
					if (playerSession.GameType == PokerGameType.Telesina)
					{
						this.StartTelesinaActionScript();
					}
					else
					{
						this.StartActionScript();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens one hand in PlayerStats with two hole ranks, a suited flag and a seat position. It
		/// returns false if anything throws, so the caller skips that hand's actions.
		/// </summary>
		private bool StartNewHand(PlayerPositionType playerPosition, TORRILOR.Game.Common.Rank card1, TORRILOR.Game.Common.Rank card2, bool suited)
		{
			try
			{
				PlayerHand playerHand = new PlayerHand();
				playerHand.HoleCard[0] = card1;
				playerHand.HoleCard[1] = card2;
				// The suited flag is stored as a byte: 1 for suited and 0 for offsuit.
				playerHand.Suited = (suited ? (byte)1 : (byte)0);
				playerHand.PlayerPosition = playerPosition;
				this.m_PlayerStats.StartHand(playerHand);
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Replays eight hands that go progressively deeper. In each hand, every street marker is
		/// followed by the player's action on that street. The last hand reaches a showdown win.
		/// </summary>
		public void StartActionScript()
		{
			// Folds before the flop from the small blind.
			if (this.StartNewHand(PlayerPositionType.SmallBlind, TORRILOR.Game.Common.Rank.Two, TORRILOR.Game.Common.Rank.Ace, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			// Wins preflop with a bet from the dealer seat.
			if (this.StartNewHand(PlayerPositionType.Dealer, TORRILOR.Game.Common.Rank.Three, TORRILOR.Game.Common.Rank.Queen, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			// Calls preflop and folds on the flop.
			if (this.StartNewHand(PlayerPositionType.SmallBlind, TORRILOR.Game.Common.Rank.Four, TORRILOR.Game.Common.Rank.Jack, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			// From the big blind, checks preflop, then bets and wins on the flop.
			if (this.StartNewHand(PlayerPositionType.BigBlind, TORRILOR.Game.Common.Rank.Five, TORRILOR.Game.Common.Rank.Ten, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			// Calls preflop, checks the flop and folds on the turn.
			if (this.StartNewHand(PlayerPositionType.Early, TORRILOR.Game.Common.Rank.Six, TORRILOR.Game.Common.Rank.Nine, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			// Checks through the flop and turn and folds on the river.
			if (this.StartNewHand(PlayerPositionType.Late, TORRILOR.Game.Common.Rank.Seven, TORRILOR.Game.Common.Rank.Eight, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			// A pocket pair of eights, checked through to a winning river bet.
			if (this.StartNewHand(PlayerPositionType.Cutoff, TORRILOR.Game.Common.Rank.Eight, TORRILOR.Game.Common.Rank.Eight, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			// Checks every street and wins at showdown.
			if (this.StartNewHand(PlayerPositionType.Dealer, TORRILOR.Game.Common.Rank.Nine, TORRILOR.Game.Common.Rank.Ace, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.ShowdownWin);
			}
			// The session ends even if some hands failed to start. Their actions were simply not
			// recorded.
			this.m_PlayerStats.EndSession();
		}

		/// <summary>
		/// Records the same eight hands, positions and action sequences as StartActionScript, and
		/// is used when the session's game type is Telesina.
		/// </summary>
		public void StartTelesinaActionScript()
		{
			if (this.StartNewHand(PlayerPositionType.SmallBlind, TORRILOR.Game.Common.Rank.Two, TORRILOR.Game.Common.Rank.Ace, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			if (this.StartNewHand(PlayerPositionType.Dealer, TORRILOR.Game.Common.Rank.Three, TORRILOR.Game.Common.Rank.Queen, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			if (this.StartNewHand(PlayerPositionType.SmallBlind, TORRILOR.Game.Common.Rank.Four, TORRILOR.Game.Common.Rank.Jack, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			if (this.StartNewHand(PlayerPositionType.BigBlind, TORRILOR.Game.Common.Rank.Five, TORRILOR.Game.Common.Rank.Ten, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			if (this.StartNewHand(PlayerPositionType.Early, TORRILOR.Game.Common.Rank.Six, TORRILOR.Game.Common.Rank.Nine, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			if (this.StartNewHand(PlayerPositionType.Late, TORRILOR.Game.Common.Rank.Seven, TORRILOR.Game.Common.Rank.Eight, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Fold);
			}
			if (this.StartNewHand(PlayerPositionType.Cutoff, TORRILOR.Game.Common.Rank.Eight, TORRILOR.Game.Common.Rank.Eight, false))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Bet);
				this.m_PlayerStats.AddNewAction(PokerActionType.Win);
			}
			if (this.StartNewHand(PlayerPositionType.Dealer, TORRILOR.Game.Common.Rank.Nine, TORRILOR.Game.Common.Rank.Ace, true))
			{
				this.m_PlayerStats.AddNewAction(PokerActionType.PreFlop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Call);
				this.m_PlayerStats.AddNewAction(PokerActionType.Flop);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.Turn);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.River);
				this.m_PlayerStats.AddNewAction(PokerActionType.Check);
				this.m_PlayerStats.AddNewAction(PokerActionType.ShowdownWin);
			}
			// Ends the session after the last scripted hand, as the standard script does.
			this.m_PlayerStats.EndSession();
		}
	}
}
