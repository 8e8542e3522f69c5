/*
 * Builds a poker game with its own statistics, hand history and option set. The constructor
 * creates the player-statistics collector before the hand history, which receives it. It gives the
 * game a private clone of the default options profile, so later changes stay within this game.
 * Per-table behaviour flags are then seeded from that profile. Tournament games always auto-post
 * blinds, whatever the profile says.
 */
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Game.Poker
{
	public class PokerGame : GameBase
	{
		private PokerGameInstanceOptions m_GameOptions;

		private PokerGameStats m_GameStats;

		private PokerGameOptions m_Options;

		private HandHistoryLog m_HandHistory;

		private PlayerStats m_PlayerStats;

		public PokerGameStats GameStats
		{
			get
			{
				return this.m_GameStats;
			}
		}

		public HandHistoryLog HandHistory
		{
			get
			{
				return this.m_HandHistory;
			}
		}

		public PokerGameInstanceOptions InstanceOptions
		{
			get
			{
				return this.m_GameOptions;
			}
		}

		public PlayerStats PlayerStats
		{
			get
			{
				return this.m_PlayerStats;
			}
		}

		public PokerGameOptions Options
		{
			get
			{
				return this.m_Options;
			}
		}

		public PokerGame()
		{
			this.m_GameStats = new PokerGameStats();
			this.m_GameOptions = new PokerGameInstanceOptions(this);
			this.m_PlayerStats = new PlayerStats(false);
			this.m_HandHistory = new HandHistoryLog(this.m_PlayerStats);
			// The game closes when its last zone closes.
			base.CloseMode = TORRILOR.Model.GameCloseMode.LastZoneClose;
			GameOptionsManager gameOptionsManager = TORRILOR.Service.ServiceLocator.Get<GameOptionsManager>();
			this.m_Options = gameOptionsManager.CloneProfile<PokerGameOptions>(gameOptionsManager.Default);
			this.InstanceOptions.AutoMuck = this.Options.AlwaysAutoMuck;
			// Tournament games always post blinds automatically. Ring games follow the profile's
			// AlwaysPostBlinds setting.
			this.InstanceOptions.AutoPostBlinds = (this is TournamentPokerGame || this.Options.AlwaysPostBlinds);
			this.InstanceOptions.AlwaysWaitBBFirstTime = this.Options.AlwaysWaitForBigBlind;
		}
	}
}
