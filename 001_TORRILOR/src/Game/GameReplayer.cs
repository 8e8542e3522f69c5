/*
 * Plays back a ReplayScript over time: the replayer keeps a millisecond position, and each Update
 * or Seek moves that position forward and raises PerformAction for every scripted action in the
 * range it passed. Update scales the elapsed time by Speed and stops at the script's length. When
 * it reaches the end it pauses and raises ReachedEOF. Assigning Script rewinds to zero and pauses,
 * so the expected order is: set Script, call Play, then call Update repeatedly. All position and
 * pause changes happen under one SyncLock, and every event is raised through
 * EventHelper.RaiseAsync.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Util;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Threading;
using TORRILOR.Service;

namespace TORRILOR.Game
{
    #region GameReplayer

    #region Delegates

    /// <summary>
    /// Signature for Playing, Paused and ReachedEOF; the handler receives only the replayer that
    /// raised the event.
    /// </summary>
    public delegate void GameReplayerEvent(
        GameReplayer replayer
        );

    /// <summary>
    /// Signature for PerformAction; the action is one scripted step from the time range just played
    /// or sought over.
    /// </summary>
    public delegate void GameReplayerPerformEvent(
        GameReplayer replayer,
        ReplayAction action
        );

    #endregion

    /// <summary>
    /// Replays a recorded game
    /// </summary>
    public class GameReplayer
    {
        #region Constants & Readonlys

        private const string SYNLOCK_NAME = "GameReplayer";

        /// <summary>
        /// The Speed setter applies this floor, and Update applies it again, so replay time always
        /// moves forward at a positive rate.
        /// </summary>
        private const float MIN_SPEED = 0.1f;
        private const float DEFAULT_SPEED = 1.0f;

        #endregion

        #region Members

        /// <summary>
        /// Current replay position, in milliseconds from the start of the script; Seek and Update
        /// both set it.
        /// </summary>
        private uint m_LastUpdate;
        private ReplayScript m_Script;

        private SyncLock m_Lock;
        private bool m_bPaused;
        private float m_Speed;

        #endregion

        public event GameReplayerEvent Playing;
        public event GameReplayerEvent Paused;
        public event GameReplayerEvent ReachedEOF;
        public event GameReplayerPerformEvent PerformAction;

        //*****************************************************************************
        public GameReplayer()
        //*****************************************************************************
        {
            m_LastUpdate = 0;
            m_bPaused = false;

            m_Lock = new SyncLock(SYNLOCK_NAME);

            m_Speed = DEFAULT_SPEED;
        }

        #region Properties

        //*****************************************************************************
        public uint Position
        {
            get
            {
                return m_LastUpdate;
            }
            set
            {
                Seek(value);
            }
        }

        //*****************************************************************************
        public uint Length
        {
            get
            {
                // Requires an assigned script, so check IsReady before reading this.
                return m_Script.LengthMilliseconds;
            }
        }

        //*****************************************************************************
        public float Speed
        {
            get
            {
                return m_Speed;
            }
            set
            {
                // For example, setting 0.05 stores 0.1, while 3.0 is stored unchanged.
                m_Speed = Math.Max(MIN_SPEED, value);
            }
        }

        //*****************************************************************************
        public bool IsReady
        {
            get
            {
                return m_Script != null;
            }
        }

        //*****************************************************************************
        public bool IsPaused
        {
            get
            {
                return m_bPaused;
            }
        }

        //*****************************************************************************
        public bool IsPlaying
        {
            get
            {
                // Before any Script is assigned this reads true, because the constructor leaves
                // m_bPaused false; Update still does nothing then, since IsReady is false.
                return !m_bPaused;
            }
        }

        //*****************************************************************************
        public bool IsEOF
        {
            get
            {
                // Seek and Update clamp Position to the script length, so EOF means the position
                // has reached exactly that length.
                return IsReady && Position >= Script.LengthMilliseconds;
            }
        }

        //*****************************************************************************
        public ReplayScript Script
        {
            get
            {
                return m_Script;
            }
            set
            {
                // A new script rewinds to 0 and pauses, so its playback begins only after Play.
                using (m_Lock.SafeEnter())
                {
                    m_LastUpdate = 0;
                    m_Script = value;
                    m_bPaused = true;
                }
            }
        }
        #endregion




        #region Players
        //*****************************************************************************
        public void Play()
        //*****************************************************************************
        {
            using (m_Lock.SafeEnter())
            {
                // The event is raised only on a real change of state, so calling Play twice raises
                // Playing once.
                if (m_bPaused)
                {
                    m_bPaused = false;
                    EventHelper.RaiseAsync(Playing, this);
                }
            }
        }

        //*****************************************************************************
        public void Pause()
        //*****************************************************************************
        {
            using (m_Lock.SafeEnter())
            {
                if (!m_bPaused)
                {
                    m_bPaused = true;
                    EventHelper.RaiseAsync(Paused, this);
                }
            }
        }

        //*****************************************************************************
        public bool Seek(string offsetName)
        /// <summary>
        /// search for an action with a marker, and then seek to it's position
        /// </summary>
        //*****************************************************************************
        {
            using (m_Lock.SafeEnter())
            {
                if (!IsReady)
                    return false;

                // Returns false when no script is assigned or no action carries the marker;
                // otherwise it seeks to that action's TimeStamp.
                ReplayAction named = m_Script.FindNamedAction(offsetName);
                if (named != null)
                    return Seek(named.TimeStamp);
            }

            return false;
        }



        //*****************************************************************************
        public bool Seek(uint offsetMilliseconds)
        //*****************************************************************************
        {
            using (m_Lock.SafeEnter())
            {
                if (!IsReady)
                    return false;

                // The target is clamped to the length, e.g. length 5000 and offset 9000 give 5000.
                // Actions between the old position and the target are then raised, so a forward
                // seek performs the skipped actions instead of dropping them.
                offsetMilliseconds = Math.Min(m_Script.LengthMilliseconds, offsetMilliseconds);
                IEnumerable<ReplayAction> actions = m_Script.GetActionTimeRange(m_LastUpdate, offsetMilliseconds);
                foreach (ReplayAction action in actions)
                    EventHelper.RaiseAsync(PerformAction, this, action);

                m_LastUpdate = offsetMilliseconds;

                return true;
            }
        }

        #endregion


        #region Updating
        //*****************************************************************************
        public void Update(uint timeDelta)
        //*****************************************************************************
        {
            using (m_Lock.SafeEnter())
            {
                if (!IsReady || IsPaused)
                    return;

                // This is captured before the position advances, so ReachedEOF fires on the update
                // that first reaches the end and not on later ones.
                bool wasEOF = IsEOF;

                // The cast truncates, e.g. a delta of 16 at speed 2.5 gives 40, and 15 at speed
                // 0.1 gives 1. With position 990 and length 1000, a step of 40 is capped at 1000.
                timeDelta = (uint)(timeDelta * Math.Max(MIN_SPEED, m_Speed));
                uint timeStamp = Math.Min(m_Script.LengthMilliseconds, m_LastUpdate + timeDelta);

                IEnumerable<ReplayAction> actions = m_Script.GetActionTimeRange(m_LastUpdate, timeStamp);
                foreach (ReplayAction action in actions)
                    EventHelper.RaiseAsync(PerformAction, this, action);

                m_LastUpdate = timeStamp;
                if (IsEOF)
                {
                    // After this pause, Update returns early until Play is called. If the position
                    // is still at the end, the next Update pauses again without raising
                    // ReachedEOF.
                    Pause();
                    if (!wasEOF && ReachedEOF != null)
                        EventHelper.RaiseAsync(ReachedEOF, this);
                }
            }
        }
        #endregion
    }
}
#endregion
