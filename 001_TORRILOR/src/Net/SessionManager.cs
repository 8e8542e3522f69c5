/*
 * Tracks sessions under a single named lock in three indexes: a flat list of every managed
 * session, a map from valid session IDs, and a map from each owner to its sessions in insertion
 * order. Sessions are created only as the nested ManagedSession, through FindFirst or the orCreate
 * path of Find. ID and owner changes go through UpdateSessionID, ClearSessionID and
 * ChangeOwnership so the indexes move together. An optional two-second timer walks a snapshot and
 * asks connected sessions to update their keep-alive state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Util.Patterns;
using TORRILOR.Threading;
using TORRILOR.Service;

namespace TORRILOR.Net
{
	// Manages the Sessions
	public class SessionManager : BaseTORRILORService<SessionManager>
	{
		private const string SYNC_LOCK_NAME = "SessionManager";

		private SyncLock m_Lock;
		/// <summary>
		/// Every session this manager created and has not yet removed; lookups by owner or ID are
		/// served from the two maps below.
		/// </summary>
		private List<Session> m_Sessions;
		/// <summary>
		/// Holds only sessions whose ID is valid; a session created without a valid ID joins it
		/// later through UpdateSessionID.
		/// </summary>
		private Dictionary<SessionID, Session> m_SessionsByID;
		/// <summary>
		/// Each owner's list keeps creation order, which is why FindFirst returns the oldest
		/// session and FindLast the newest.
		/// </summary>
		private Dictionary<ISessionOwner, List<Session>> m_SessionsByOwner;
		private SafeTimer m_KeepAliveTimer;
		private TORRILOR.Util.LogChannel m_SessionManagerLog;

		public TORRILOR.Util.LogChannel LogChannel
		{
			get
			{
				return m_SessionManagerLog;
			}
		}

		public SessionManager() :
			base(false)
		{
			m_Lock = new SyncLock(SYNC_LOCK_NAME);
			m_SessionsByOwner = new Dictionary<ISessionOwner, List<Session>>();
			m_Sessions = new List<Session>();
			m_SessionsByID = new Dictionary<SessionID, Session>();
			m_SessionManagerLog = TORRILOR.Util.Log.FindOrCreate(SYNC_LOCK_NAME);
		}

		protected override void Dispose(bool disposing)
		{
			// Stops the timer so no walk starts during teardown, and disposes a copy because a
			// session's disposal can call RemoveSession on the live list.
			List<Session> clonedSessions = new List<Session>(m_Sessions);
			DisposableBase.SafeDispose(ref m_KeepAliveTimer);
			foreach (Session session in clonedSessions)
			{
				session.Dispose();
			}
			m_Sessions.Clear();
			base.Dispose(disposing);
		}

		// gets number of sessions
		public int SessionCount { get { return m_Sessions.Count; } }

		// find the first session for the specific owner
		public Session FindFirst(ISessionOwner sessionOwner, string action)
		{
			return FindFirst(sessionOwner, false, action);
		}

		// find the first session for the specific owner
		// will create a new session if none exist for the specific owner and orCreate == true
		public Session FindFirst(ISessionOwner sessionOwner, bool orCreate, string action)
		{
			return FindFirst(sessionOwner, orCreate, false, action);
		}

		/// <summary>
		/// Any exception, including a failed initialization or disposal check, is logged and turned
		/// into null, so null here means either no session or a failure.
		/// </summary>
		public Session FindFirst(ISessionOwner sessionOwner, bool orCreate, bool isGameServerConnection, string action)
		{
			try
			{
				// Always expect SessionManager to be initialized and not disposed
				// when accessed
				CheckIsInitialized();
				CheckNotDisposed();

				using (m_Lock.SafeEnter())
				{
					List<Session> sessions = null;
					// With orCreate an unknown owner first gets an empty list, which the Count ==
					// 0 branch below then fills.
					if (!m_SessionsByOwner.TryGetValue(sessionOwner, out sessions))
					{
						if (orCreate)
						{
							LogChannel.Info("FindFirst: Not found the session owner and creating a new one on action: " + action + " for: " + sessionOwner.ToString());
							sessions = new List<Session>();
							m_SessionsByOwner.Add(sessionOwner, sessions);
						}		
					}
					// An owner can be present with an empty list, for example after
					// ChangeOwnership moved its only session away; without orCreate that counts as
					// not found.
					if (sessions == null || (sessions.Count == 0 && !orCreate))
					{
						LogChannel.Info("FindFirst: List at null returning");
						return null;
					}
						

					Session session = null;
					if (sessions.Count == 0)
					{
						session = new ManagedSession(this, sessionOwner, isGameServerConnection);
						sessions.Add(session);
						m_Sessions.Add(session);
						// A fresh ManagedSession is indexed by ID only if its ID is already valid;
						// otherwise it enters m_SessionsByID when UpdateSessionID later assigns
						// one.
						if (session.ID.IsValid)
						{
							m_SessionsByID.Add(session.ID, session);
						}
						LogChannel.Info("FindFirst: Adding a new session: " + session.ID + " on action: " + action + " for owner: " + sessionOwner.ToString());
					}
					else
					{
						session = sessions[0];
						LogChannel.Info("FindFirst: Getting session: " + session.ID + " on action: " + action + " for owner: " + sessionOwner.ToString());
					}
					return session;
				}
			}
			catch (Exception e)
			{
				LogChannel.Error(e, "FindFirst ERROR: ");
			}
			return null;
		}

		// find the last session of a specific owner
		public Session FindLast(ISessionOwner sessionOwner)
		{
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				List<Session> sessions = null;
				m_SessionsByOwner.TryGetValue(sessionOwner, out sessions);
				if (sessions == null || sessions.Count == 0)
				{
					return null;
				}

				return sessions[sessions.Count - 1];
			}
		}

		// find all the sessions of a specific owner
		public IEnumerable<Session> Find(ISessionOwner sessionOwner)
		{
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				List<Session> sessions = null;
				if (!m_SessionsByOwner.TryGetValue(sessionOwner, out sessions))
				{
					return new List<Session>();
				}
				// Returns a copy so callers can enumerate after the lock is released while other
				// threads change the owner's list.
				return new List<Session>(sessions);
			}
		}

		// find a session specific id, null if not found
		public Session Find(SessionID id)
		{
			CheckIsInitialized();
			CheckNotDisposed();
			// Invalid IDs are never stored in m_SessionsByID, so they are answered without taking
			// the lock.
			if (!id.IsValid)
			{
				return null;
			}
			using (m_Lock.SafeEnter())
			{
				Session session = null;
				m_SessionsByID.TryGetValue(id, out session);
				return session;
			}
		}

		// find a specific session of specific and id
		// 'orCreate' means creates the session of not exist
		public Session Find(ISessionOwner sessionOwner, SessionID newSessionID, bool orCreate)
		{
			return Find(sessionOwner, newSessionID, orCreate, false);
		}

		public Session Find(ISessionOwner sessionOwner, SessionID newSessionID, bool orCreate, bool isGameServerConnection)
		{
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				List<Session> sessions = null;
				// The owner gets a list even when orCreate is false, so after a miss it stays
				// registered with an empty list.
				if (!m_SessionsByOwner.TryGetValue(sessionOwner, out sessions))
				{
					sessions = new List<Session>();
					m_SessionsByOwner.Add(sessionOwner, sessions);
				}
				foreach (Session session in sessions)
				{
					// Only this owner's sessions are searched; a session with the same ID under
					// another owner is not returned here.
					if (session.ID.Equals(newSessionID))
					{
						return session;
					}
				}
				if (orCreate)
				{
					TORRILOR.Util.DebugUtil.Assert(Find(newSessionID) == null, "Duplicate session id!");
					ManagedSession newSession = new ManagedSession(this, sessionOwner, isGameServerConnection);
					// The ID is assigned before indexing, so an invalid newSessionID leaves the
					// session out of m_SessionsByID.
					newSession.AssignID(newSessionID);
					sessions.Add(newSession);
					m_Sessions.Add(newSession);
					if (newSession.ID.IsValid)
					{
						m_SessionsByID.Add(newSession.ID, newSession);
					}
					return newSession;
				}
				return null;
			}
		}

		// finds the owner of this session
		public ISessionOwner FindOwner(Session session)
		{
			TORRILOR.Util.DebugUtil.AssertNotNull(session);
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				// Linear scan of every owner's list, returning the first owner whose list contains
				// the session, or null when none does.
				foreach (ISessionOwner owner in m_SessionsByOwner.Keys)
				{
					if (m_SessionsByOwner[owner].Contains(session))
					{
						return owner;
					}
				}
			}
			return null;
		}

		// called from session to assign a new id
		public void UpdateSessionID(Session session, SessionID newSessionID)
		{
			TORRILOR.Util.DebugUtil.AssertNotNull(session);
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				// Unchanged IDs return early; otherwise the entry under the old ID is removed
				// before AssignID replaces it, because the old key is needed to find that entry.
				if (session.ID.Equals(newSessionID))
				{
					return;
				}
				if (session.ID.IsValid)
				{
					m_SessionsByID.Remove(session.ID);
				}
				((ManagedSession)session).AssignID(newSessionID);
				
				if (session.ID.IsValid)
				{
					TORRILOR.Util.DebugUtil.Assert(!m_SessionsByID.ContainsKey(session.ID), "Duplicate session id!");
					// The indexer replaces an existing entry where Dictionary.Add would throw.
					m_SessionsByID[session.ID] = session;
				}
			}
		}

		public void ClearSessionID(Session session)
		{
			TORRILOR.Util.DebugUtil.AssertNotNull(session);
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				// After removal, ClearID resets both ID and LastID to Empty, so the session drops
				// out of ID lookups entirely.
				if (session.ID.IsValid)
				{
					m_SessionsByID.Remove(session.ID);
				}
				((ManagedSession)session).ClearID();
			}
		}

		// change the ownership of a session
		public void ChangeOwnership(Session session, ISessionOwner newOwner)
		{
			TORRILOR.Util.DebugUtil.AssertNotNull(session);
			TORRILOR.Util.DebugUtil.AssertNotNull(newOwner);

			CheckIsInitialized();
			CheckNotDisposed();

            // Checked again after the asserts so a null session is logged and ignored rather than
            // dereferenced.
            if (session == null)
            {
                LogChannel.Info("ChangeOwnership FAILED. Session is null RETURN.");

                return;
            }

			using (m_Lock.SafeEnter())
			{
				List<Session> oldOwnerList = null;
				List<Session> newOwnerList = null;
				// Lists are moved while session.Owner still names the old owner; SetOwner runs
				// last because both the old-list lookup and the log line read it.
				if (!m_SessionsByOwner.TryGetValue(session.Owner, out oldOwnerList))
				{
					TORRILOR.Util.DebugUtil.Assert(false, "can't find original owner");
                    LogChannel.Info("ChangeOwnership FAILED. Can't find original owner RETURN.");

					return;
				}
				if (!m_SessionsByOwner.TryGetValue(newOwner, out newOwnerList))
				{
					newOwnerList = new List<Session>();
					m_SessionsByOwner.Add(newOwner, newOwnerList);
				}
                
				// The old owner's list stays in the map even when emptied, unlike in
				// RemoveSession.
				if (oldOwnerList != null)
                    oldOwnerList.Remove(session);
                if (newOwnerList != null)
				    newOwnerList.Add(session);

                LogChannel.Info(String.Format("Session.ChangeOwnership -> SessionID: {0} Old: {1} New: {2}", session.ID, session.Owner.ToString(), newOwner.ToString()));
 

				((ManagedSession)session).SetOwner(newOwner);

			}
		}

		// removes a session
		protected void RemoveSession(Session session)
		{
			TORRILOR.Util.DebugUtil.AssertNotNull(session);
			CheckIsInitialized();
			CheckNotDisposed();
			using (m_Lock.SafeEnter())
			{
				List<Session> sessions = null;
				if (m_SessionsByOwner.TryGetValue(session.Owner, out sessions))
				{
					sessions.Remove(session);
					if (sessions.Count == 0)
					{
						m_SessionsByOwner.Remove(session.Owner);
					}
				}
				m_Sessions.Remove(session);
				m_SessionsByID.Remove(session.ID);
			}
		}

		/// <summary>
		/// Unlike the other lookups it skips the initialization and disposal checks and only takes
		/// the lock.
		/// </summary>
		public int GetSessionCount(ISessionOwner owner)
		{
			using (m_Lock.SafeEnter())
			{
				List<Session> sessions = null;
				if (m_SessionsByOwner.TryGetValue(owner, out sessions))
				{
					return sessions.Count;
				}
				return 0;
			}
		}

        public IEnumerable<Session> GetSessions()
        {
            CheckIsInitialized();
            CheckNotDisposed();

            List<Session> clonedSessions = null;

            using (m_Lock.SafeEnter())
            {
                // Only the copy is made under the lock; the caller gets a list it can enumerate
                // freely.
                clonedSessions = new List<Session>(m_Sessions);
            }

            return clonedSessions;
        }

		/// <summary>
		/// The only Session subclass created here, giving the manager a way to set ID, LastID and
		/// Owner.
		/// </summary>
		private sealed class ManagedSession
			: Session
		{
			public ManagedSession(SessionManager mgr, ISessionOwner owner)
				: this(mgr, owner, false)
			{
			}

            public ManagedSession(SessionManager mgr, ISessionOwner owner, bool isGameServerConnection)
                : base(mgr, owner, isGameServerConnection)
            {
            }

			public void AssignID(SessionID id)
			{
				ID = id;
			}

			public void ClearID()
			{
				ID = SessionID.Empty;
				LastID = SessionID.Empty;
			}

			public void SetOwner(ISessionOwner owner)
			{
				Owner = owner;
			}

			protected override void Dispose(bool disposing)
			{
				// Skipped during the manager's own Dispose, which clears its list itself after
				// disposing each session.
				if (!Manager.IsDisposingOrDisposed)
				{
					Manager.RemoveSession(this);
				}
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// false disposes the timer; true reuses a live timer or builds a new one and then enables
		/// it, so repeated true calls keep one timer.
		/// </summary>
		public void SetupKeepAlives(bool enable)
		{
			if (!enable)
			{
				DisposableBase.SafeDispose(ref m_KeepAliveTimer);
			}
			else
			{
				if (m_KeepAliveTimer == null || m_KeepAliveTimer.IsDisposed)
				{
					m_KeepAliveTimer = new GenericSafeTimer("KeepAlive Timer", DoKeepAliveWalk, TimeSpan.FromSeconds(2));
					m_KeepAliveTimer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;//prevent re-entrance on lock changes and possible deadlocks
					m_KeepAliveTimer.EnableLogging = false;
				}
				m_KeepAliveTimer.Enable = true;
			}
		}

		private void DoKeepAliveWalk(object state)
		{
			// Check if the object is disposed or is disposing.
			if (IsDisposingOrDisposed)
			{
				return;
			}

			List<Session> clonedSessions;
			// Snapshot under the lock, then call into sessions without holding it, so session code
			// never runs while this walk holds m_Lock.
			using (m_Lock.SafeEnter())
			{
				clonedSessions = new List<Session>(m_Sessions);
			}
			foreach (Session session in clonedSessions)
			{
				// Rechecked per session so a shutdown in the middle of a walk stops it early.
				if (IsDisposingOrDisposed)
				{
					return;
				}
				if (session.IsConnected)
				{
					session.UpdateKeepAliveState();
				}
			}
		}
	}
}
