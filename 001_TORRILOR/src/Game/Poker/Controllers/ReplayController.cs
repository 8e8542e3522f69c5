using System;
using TORRILOR.Model;
using TORRILOR.Net;
using TORRILOR.Net.Impl;


namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// Plays a recorded hand back at a replay table: the zone's ReplayGameHeader gives the
    /// script, a <see cref="GameReplayer"/> plays it, and every action it performs is read as the
    /// server message it was recorded from. Commands from the table are ignored.
    /// </summary>
    public class ReplayController : PokerGameController
    {
        /// <summary>The controller's registered name.</summary>
        public const string CONTROLLER_NAME = "ReplayController";

        private const int TICK_MS = 50;

        private readonly GameReplayer m_Player = new GameReplayer();
        private readonly PokerSessionData m_SessionData = new PokerSessionData();
        private readonly object m_Sync = new object();
        private System.Threading.Timer m_Timer;
        private DateTime m_LastTick;

        /// <summary>The replayer that plays the script.</summary>
        public GameReplayer Player
        {
            get { return m_Player; }
        }

        /// <summary>A replay is always connected.</summary>
        public override SessionStateInfo SessionState
        {
            get { return SessionStateInfo.AlwaysConnected; }
        }

        /// <summary>The replay table's own session data.</summary>
        protected override PokerSessionData SessionData
        {
            get { return m_SessionData; }
        }

        /// <summary>Takes the script from the zone's game header.</summary>
        public override void Initialize(Zone area)
        {
            base.Initialize(area);
            ReplayGameHeader header = area.Game == null ? null : area.Game.Header as ReplayGameHeader;
            m_Player.Script = header != null ? header.Script : ReplayScript.Empty;
            m_Player.PerformAction += OnPerformAction;
        }

        /// <summary>Commands change nothing in a replay.</summary>
        public override void ExecuteGameCommand(GameCommand cmd, params object[] args)
        {
        }

        /// <summary>Starts playing and the clock that moves the replayer on.</summary>
        protected override void DoStart()
        {
            base.DoStart();
            m_LastTick = DateTime.UtcNow;
            m_Player.Play();
            if (m_Timer == null)
                m_Timer = new System.Threading.Timer(OnTick, null, TICK_MS, TICK_MS);
        }

        /// <summary>Pauses the replayer.</summary>
        protected override void DoPause()
        {
            m_Player.Pause();
        }

        /// <summary>Plays on.</summary>
        protected override void DoResume()
        {
            m_LastTick = DateTime.UtcNow;
            m_Player.Play();
        }

        /// <summary>Stops the clock.</summary>
        protected override void DoClose()
        {
            m_Player.Pause();
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
        }

        private void OnTick(object state)
        {
            DateTime now = DateTime.UtcNow;
            uint elapsed = (uint)Math.Max(0, (now - m_LastTick).TotalMilliseconds);
            m_LastTick = now;
            m_Player.Update(elapsed);
        }

        private void OnPerformAction(GameReplayer replayer, ReplayAction action)
        {
            // Actions arrive from the event helper's threads; one at a time through the handlers.
            lock (m_Sync)
            {
                HandleIMsg(new ReadOnlyNetMsg(null, (PokerMsg)action.MsgID, action.Params ?? new IMsgParameter[0], null));
            }
        }
    }
}
