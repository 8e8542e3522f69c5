using System;
using TORRILOR.Model;
using TORRILOR.Net;
using TORRILOR.Util;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// The common part of the game controllers: the zone it serves, its run state
    /// (Initialized, Starting, Running, Paused, Closing, Closed), the session it is bound to and
    /// the events a zone listens to. Derived controllers read the messages and run the commands.
    /// </summary>
    public abstract class BaseGameController : InitializeBase, GameController
    {
        private Zone m_Zone;
        private Session m_Session;
        private GameControllerState m_State = GameControllerState.UnInitialized;

        /// <summary>Raised when <see cref="ControllerState"/> changes.</summary>
        public event EventHandler<EventArgs> OnChangedState;

        /// <summary>Raised when the controller is bound to another session.</summary>
        public event EventHandler<EventArgs> OnSessionChanged;

        /// <summary>Raised for game events meant for the zone.</summary>
        public event GameEventHandler OnGameEvent;

        /// <summary>The zone the controller serves.</summary>
        public Zone Zone
        {
            get { return m_Zone; }
        }

        /// <summary>The zone's game.</summary>
        public GameBase Game
        {
            get { return m_Zone == null ? null : m_Zone.Game; }
        }

        /// <summary>The session the controller is bound to; null when none.</summary>
        protected Session Session
        {
            get { return m_Session; }
        }

        /// <summary>Where the controller is in its life.</summary>
        public GameControllerState ControllerState
        {
            get { return m_State; }
        }

        /// <summary>The state of the connection behind the controller; disconnected by default.</summary>
        public virtual SessionStateInfo SessionState
        {
            get { return m_Session != null ? m_Session.State : SessionStateInfo.Empty; }
        }

        /// <summary>
        /// Binds the controller to its zone.
        /// </summary>
        public virtual void Initialize(Zone zone)
        {
            if (zone == null)
                throw new ArgumentNullException("zone");
            m_Zone = zone;
            base.Initialize();
            SetState(GameControllerState.Initialized);
        }

        /// <summary>
        /// Starts the controller: from Initialized (or again after a close of the session) it runs
        /// <see cref="DoStart"/> and is then Running.
        /// </summary>
        public void Start()
        {
            CheckIsInitialized();
            if (m_State == GameControllerState.Running || m_State == GameControllerState.Starting
                || m_State == GameControllerState.Closing || m_State == GameControllerState.Closed)
                return;
            SetState(GameControllerState.Starting);
            DoStart();
            if (m_State == GameControllerState.Starting)
                SetState(GameControllerState.Running);
        }

        /// <summary>Pauses a running controller.</summary>
        public void Pause()
        {
            if (m_State == GameControllerState.Running)
            {
                DoPause();
                SetState(GameControllerState.Paused);
            }
        }

        /// <summary>Resumes a paused controller.</summary>
        public void Resume()
        {
            if (m_State == GameControllerState.Paused)
            {
                DoResume();
                SetState(GameControllerState.Running);
            }
        }

        /// <summary>Closes the controller; it cannot start again.</summary>
        public void Close()
        {
            if (m_State == GameControllerState.Closing || m_State == GameControllerState.Closed)
                return;
            SetState(GameControllerState.Closing);
            DoClose();
            SetState(GameControllerState.Closed);
        }

        /// <summary>
        /// Runs a command the derived controller did not take: an unknown command is an error.
        /// </summary>
        public virtual void ExecuteGameCommand(GameCommand cmd, params object[] args)
        {
            throw new GameException(String.Format("{0} does not handle {1}", GetType().Name, cmd == null ? "null" : cmd.GetType().Name));
        }

        /// <summary>Handles one message from the server.</summary>
        protected abstract void HandleIMsg(IMsgReadable msg);

        /// <summary>Work done when the controller starts.</summary>
        protected virtual void DoStart()
        {
        }

        /// <summary>Work done when the controller pauses.</summary>
        protected virtual void DoPause()
        {
        }

        /// <summary>Work done when the controller resumes.</summary>
        protected virtual void DoResume()
        {
        }

        /// <summary>Work done when the controller closes.</summary>
        protected virtual void DoClose()
        {
        }

        /// <summary>
        /// Binds the controller to a session and raises <see cref="OnSessionChanged"/> when it is another one.
        /// </summary>
        protected void SetSession(Session session)
        {
            if (ReferenceEquals(m_Session, session))
                return;
            m_Session = session;
            EventHandler<EventArgs> handler = OnSessionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Raises <see cref="OnGameEvent"/>.</summary>
        protected void RaiseGameEvent(GameEvent evt, params object[] args)
        {
            GameEventHandler handler = OnGameEvent;
            if (handler != null)
                handler(this, evt, args);
        }

        /// <summary>
        /// Closes the controller and drops its handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsInitialized)
                    Close();
                OnChangedState = null;
                OnSessionChanged = null;
                OnGameEvent = null;
                m_Session = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>The controller type and its zone.</summary>
        public override string ToString()
        {
            return String.Format("{0} ({1})", GetType().Name, m_Zone == null || m_Zone.Header == null ? string.Empty : m_Zone.Header.Title);
        }

        private void SetState(GameControllerState state)
        {
            if (m_State == state)
                return;
            m_State = state;
            EventHandler<EventArgs> handler = OnChangedState;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
