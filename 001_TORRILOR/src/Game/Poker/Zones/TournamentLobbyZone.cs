/*
 * Runs periodic server refreshes for a tournament lobby view. Three TimeOut timers advance by the
 * zone's TimeDelta on each Update. When a timer expires, or on the first pass, its group of
 * Refresh methods asks the GameLobby to refresh sections of this zone's header. Each Refresh
 * method returns NullLobbyRequestHandle.Instance when the lobby is disconnected or its section is
 * missing from the DataSections flags. Callers choose what to fetch with EnableDataSections and
 * how often with SetRefreshMode.
 */
using System;
using System.Linq;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Model;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Service;
using TORRILOR.Lobby;

namespace TORRILOR.Game.Poker.Zones
{
    public class TournamentLobbyZone : Zone
    {
        /// <summary>
        /// Each value is a distinct bit, so sections combine with |. For example, the default
        /// Extended | Rounds | Payouts is 1 + 2 + 4 = 7.
        /// </summary>
        [Flags]
        public enum DataSections
        {
            None = 0,
            Extended = 1 << 0,
            Rounds = 1 << 1,
            Payouts = 1 << 2,
            Players = 1 << 3,
            Tables = 1 << 4,
            TablePlayers = 1 << 5,
            EntrySatellites = 1 << 6,
        }

        private TimeOut m_GeneralTimeOut;
        private TimeOut m_AllPlayersTimeOut;
        private TimeOut m_TablesTimeOut;

        private TournamentTableHeader m_SelectedTable;
        private DataSections m_DataFlags;

        private bool m_bFirstUpdate;

        public enum RefreshMode
        {
            High,
            Medium,
            Low,
        }

        public TournamentLobbyZone()
            : base(false, false, true, TimeSpan.FromSeconds(3))
        {
            CloseMode = ZoneCloseMode.LastViewClose;

            // This stays true until an Update pass finishes without a connection exception. While
            // it is true, every refresh group runs at once instead of waiting for its timer.
            m_bFirstUpdate = true;

            m_GeneralTimeOut = new TimeOut();
            m_AllPlayersTimeOut = new TimeOut();
            m_TablesTimeOut = new TimeOut();

            // The timers must exist before this call. High mode gives 10 s for the general group,
            // 15 s for all players and 5 s for tables.
            SetRefreshMode(RefreshMode.High);

            // define the data we want
            m_DataFlags = DataSections.Extended | DataSections.Rounds | DataSections.Payouts;
        }

        private GameLobby Lobby
        {
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        public TournamentHeader Tournament
        {
            get { return (TournamentHeader)this.Game.Header; }
        }

        /// <summary>
        /// This replaces the whole flag set rather than adding to it. It also re-arms the
        /// first-update pass, so newly enabled sections are fetched on the next Update instead of
        /// after a timer expires.
        /// </summary>
        public void EnableDataSections(DataSections sections)
        {
            m_bFirstUpdate = true;
            m_DataFlags = sections;
        }

        public void SetRefreshMode(RefreshMode mode)
        {
            // Medium sets all three intervals to 20 s and Low sets them to 5 minutes. A value
            // outside the three cases leaves the intervals unchanged.
            switch (mode)
            {
                case RefreshMode.High:
                    m_GeneralTimeOut.Value = TimeSpan.FromSeconds(10);
                    m_AllPlayersTimeOut.Value = TimeSpan.FromSeconds(15);
                    m_TablesTimeOut.Value = TimeSpan.FromSeconds(5);
                    break;
                case RefreshMode.Medium:
                    m_GeneralTimeOut.Value = TimeSpan.FromSeconds(20);
                    m_AllPlayersTimeOut.Value = TimeSpan.FromSeconds(20);
                    m_TablesTimeOut.Value = TimeSpan.FromSeconds(20);
                    break;
                case RefreshMode.Low:
                    m_GeneralTimeOut.Value = TimeSpan.FromMinutes(5);
                    m_AllPlayersTimeOut.Value = TimeSpan.FromMinutes(5);
                    m_TablesTimeOut.Value = TimeSpan.FromMinutes(5);
                    break;
            }

        }

        public LobbyRequestHandle UpdateSelectedTable(TournamentTableHeader tableHdr)
        {
            // The selected table is remembered, so later timed RefreshTablePlayers calls keep
            // refreshing its Players section.
            m_SelectedTable = tableHdr;

            return RefreshTablePlayers(tableHdr);
        }

        public LobbyRequestHandle RefreshGeneral()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            // When connected, the plain zone refresh is always sent. With Extended enabled, a
            // second request follows and only its handle is returned.
            var handle = Lobby.RefreshZone(this.Header);

            if (m_DataFlags.Contains(DataSections.Extended))
            {
                handle = Lobby.RefreshZone(this.Header, "Extended");
            }

            return handle;
        }

        public LobbyRequestHandle RefreshRounds()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            if (m_DataFlags.Contains(DataSections.Rounds))
            {
                return Lobby.RefreshZone(this.Header, "Rounds");
            }
            return NullLobbyRequestHandle.Instance;
        }

        public LobbyRequestHandle RefreshPayouts()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            if (m_DataFlags.Contains(DataSections.Payouts))
            {
                return Lobby.RefreshZone(this.Header, "Payouts");
            }
            return NullLobbyRequestHandle.Instance;
        }

        public LobbyRequestHandle RefreshAllPlayers()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            if (m_DataFlags.Contains(DataSections.Players))
            {
                return Lobby.RefreshZone(this.Header, "Players");
            }
            return NullLobbyRequestHandle.Instance;
        }

        public LobbyRequestHandle RefreshTables()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            if (m_DataFlags.Contains(DataSections.Tables))
            {
                return Lobby.RefreshZone(this.Header, "Tables");
            }
            return NullLobbyRequestHandle.Instance;
        }

        public LobbyRequestHandle RefreshTablePlayers()
        {
            return RefreshTablePlayers(null);
        }

        /// <param name="tournamentTableHeader">An additional zoneheader to be updated.</param>
        public LobbyRequestHandle RefreshTablePlayers(TournamentTableHeader tournamentTableHeader)
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            // The passed header gets a plain refresh regardless of the flags, and that handle is
            // discarded. Only the selected table's Players request is returned, and it needs both
            // a selection and the TablePlayers flag.
            if (tournamentTableHeader != null)
            {
                Lobby.RefreshZone(tournamentTableHeader);
            }

            if (m_SelectedTable != null && m_DataFlags.Contains(DataSections.TablePlayers))
            {
                return Lobby.RefreshZone(m_SelectedTable, "Players");
            }
            return NullLobbyRequestHandle.Instance;
        }

        public LobbyRequestHandle RefreshEntrySatellites()
        {
            if (!this.Lobby.IsConnected)
                return NullLobbyRequestHandle.Instance;

            if (m_DataFlags.Contains(DataSections.EntrySatellites))
            {
                return Lobby.RefreshZone(this.Header, "EntrySatellites");
            }
            return NullLobbyRequestHandle.Instance;
        }

        protected override bool Update()
        {
            // Returns false without refreshing when the base update returns false or the lobby is
            // disconnected. The timers do not advance in either case.
            if (!base.Update())
                return false;

            if (!this.Lobby.IsConnected)
                return false;

            m_GeneralTimeOut.Update(this.TimeDelta);
            m_AllPlayersTimeOut.Update(this.TimeDelta);
            m_TablesTimeOut.Update(this.TimeDelta);

            try
            {
                // Each group resets only its own timer before refreshing, so the general, player
                // and table groups run on independent intervals.
                if (m_bFirstUpdate || m_GeneralTimeOut.IsExpired)
                {
                    m_GeneralTimeOut.Reset();

                    RefreshGeneral();
                    RefreshPayouts();
                    RefreshRounds();
                    RefreshEntrySatellites();
                }
                if (m_bFirstUpdate || m_AllPlayersTimeOut.IsExpired)
                {
                    m_AllPlayersTimeOut.Reset();

                    RefreshAllPlayers();
                }
                if (m_bFirstUpdate || m_TablesTimeOut.IsExpired)
                {
                    m_TablesTimeOut.Reset();

                    // Tables and table players share the tables timer, so in High mode both
                    // refresh every 5 s.
                    RefreshTables();
                    RefreshTablePlayers();
                }
            }
            catch (LobbyConnectionException ex)
            {
                // A LobbyConnectionException from any refresh is logged, and the pass returns
                // false. This leaves m_bFirstUpdate set, so the next successful Update runs every
                // group again.
                LogChannel.Error(ex);
                return false;
            }

            m_bFirstUpdate = false;

            return true;
        }
    }
}
