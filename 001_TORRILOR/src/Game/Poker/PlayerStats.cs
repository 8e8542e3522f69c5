using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TORRILOR.Util;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Zones;

namespace TORRILOR.Game.Poker
{
    /// <summary>
    /// The local player's statistics: sessions of hands, each hand a list of actions. In
    /// simulator mode the sessions come from a <see cref="GameActionSimulator"/> script.
    /// </summary>
    public class PlayerStats
    {
        private readonly List<PlayerSession> m_Sessions = new List<PlayerSession>();
        private readonly GameActionSimulator m_ActionSimulator;
        private readonly bool m_SimulatorMode;
        private PlayerSession m_CurrentSession;
        private PlayerHand m_CurrentHand;

        /// <summary>
        /// Creates empty statistics; <paramref name="simulatorMode"/> makes sessions come from the simulator.
        /// </summary>
        public PlayerStats(bool simulatorMode)
        {
            m_SimulatorMode = simulatorMode;
            m_ActionSimulator = new GameActionSimulator(this);
        }

        /// <summary>True when the statistics are fed by the action simulator.</summary>
        public bool SimulatorMode
        {
            get { return m_SimulatorMode; }
        }

        /// <summary>The simulator that feeds sample hands in simulator mode.</summary>
        public GameActionSimulator ActionSimulator
        {
            get { return m_ActionSimulator; }
        }

        /// <summary>
        /// True when no session is open, so the next hand needs a new session first.
        /// </summary>
        public bool IsNewSession()
        {
            return m_CurrentSession == null;
        }

        /// <summary>
        /// Opens a session; false when one is already open or none is given.
        /// </summary>
        public bool StartSession(PlayerSession session)
        {
            if (session == null || m_CurrentSession != null)
                return false;
            m_CurrentSession = session;
            m_Sessions.Add(session);
            return true;
        }

        /// <summary>
        /// Starts a hand in the open session; ignored when no session is open.
        /// </summary>
        public void StartHand(PlayerHand hand)
        {
            if (m_CurrentSession == null || hand == null)
                return;
            m_CurrentHand = hand;
            m_CurrentSession.PlayerHandList.Add(hand);
        }

        /// <summary>
        /// Adds an action to the current hand; ignored when no hand is open.
        /// </summary>
        public void AddNewAction(PokerActionType action)
        {
            if (m_CurrentHand != null)
                m_CurrentHand.PlayerActionList.Add(action);
        }

        /// <summary>
        /// Closes the open session, if any, and adds it to the stored sessions.
        /// </summary>
        public void EndSession()
        {
            if (m_CurrentSession != null)
            {
                m_CurrentSession.IsFinished = true;
                ImportSession(m_CurrentSession);
            }
            m_CurrentSession = null;
            m_CurrentHand = null;
        }

        /// <summary>
        /// The local player's position relative to the dealer button among the occupied seats:
        /// Dealer, SmallBlind, BigBlind, Cutoff (the seat before the button), then Early for the
        /// first half of the rest and Late for the others. Unknown when not seated or heads-up
        /// order cannot be told.
        /// </summary>
        public PlayerPositionType GetPlayerPositionType(PokerTableZone zone)
        {
            PokerPlayer me = zone == null ? null : zone.GetMe();
            if (me == null)
                return PlayerPositionType.Unknown;

            int dealer = zone.TableState.DealerButton;
            List<int> seats = new List<int>();
            foreach (PokerPlayer p in zone.PlayersList)
            {
                if (p.IsOccupied)
                    seats.Add(p.SeatNo);
            }
            seats.Sort();
            if (seats.Count < 2 || !seats.Contains(me.SeatNo) || !seats.Contains(dealer))
                return PlayerPositionType.Unknown;

            // Distance from the button clockwise, 0 for the button itself.
            int count = seats.Count;
            int distance = (seats.IndexOf(me.SeatNo) - seats.IndexOf(dealer) + count) % count;
            if (distance == 0)
                return PlayerPositionType.Dealer;
            if (distance == 1)
                return count == 2 ? PlayerPositionType.BigBlind : PlayerPositionType.SmallBlind;
            if (distance == 2)
                return PlayerPositionType.BigBlind;
            if (distance == count - 1)
                return PlayerPositionType.Cutoff;

            int others = count - 4;
            return (distance - 3) < (others + 1) / 2 ? PlayerPositionType.Early : PlayerPositionType.Late;
        }

        #region Stored sessions

        /// <summary>The version written into the <see cref="FileHeader"/> of a statistics file.</summary>
        public const int FileVersion = 1;

        private const string SESSIONS_FILE_NAME = "sessions.dat";
        private static readonly object s_FileLock = new object();
        private static string s_SessionsFile;

        /// <summary>Called (when set) after the stored sessions change, so an open view can reload.</summary>
        public delegate void RefreshDelegate();

        /// <summary>The open statistics view's reload callback, or null.</summary>
        public static RefreshDelegate Refresh;

        /// <summary>When true the statistics window also lists every recorded action in a test window.</summary>
        public static bool ShowRecordedActionInTestWindow;

        /// <summary>
        /// The file the sessions are stored in: <c>sessions.dat</c> in the player statistics folder
        /// unless set.
        /// </summary>
        public static string SessionsFile
        {
            get { return s_SessionsFile ?? Path.Combine(FileFolderUtil.GetDefaultPlayerStatsDirectory(), SESSIONS_FILE_NAME); }
            set { s_SessionsFile = value; }
        }

        /// <summary>
        /// The sessions read by <see cref="Load"/>; null when the file could not be read.
        /// </summary>
        public ObservableCollection<PlayerSession> SessionList { get; private set; }

        /// <summary>
        /// Reads the stored sessions into <see cref="SessionList"/> (empty when nothing is stored yet,
        /// null when the file is damaged or of a newer version).
        /// </summary>
        public void Load()
        {
            List<PlayerSession> sessions = ReadSessions(SessionsFile);
            if (sessions == null)
            {
                SessionList = null;
                return;
            }
            if (SessionList == null)
                SessionList = new ObservableCollection<PlayerSession>();
            SessionList.Clear();
            foreach (PlayerSession session in sessions)
                SessionList.Add(session);
        }

        /// <summary>
        /// Adds a session (from an exported file) to the stored sessions and tells the open view.
        /// </summary>
        public static void ImportSession(PlayerSession session)
        {
            if (session == null)
                return;
            lock (s_FileLock)
            {
                List<PlayerSession> sessions = ReadSessions(SessionsFile) ?? new List<PlayerSession>();
                sessions.Add(session);
                WriteSessions(SessionsFile, sessions);
            }
            RaiseRefresh();
        }

        /// <summary>
        /// Removes the given sessions (matched by table, start time and buy-in) from the stored
        /// sessions and tells the open view.
        /// </summary>
        public static void DeleteSessions(List<PlayerSession> sessions)
        {
            if (sessions == null || sessions.Count == 0)
                return;
            lock (s_FileLock)
            {
                List<PlayerSession> stored = ReadSessions(SessionsFile);
                if (stored == null)
                    return;
                stored.RemoveAll(s => sessions.Exists(d => d == s || (d.StartTime == s.StartTime && d.TableDesc == s.TableDesc && d.BuyIn == s.BuyIn)));
                WriteSessions(SessionsFile, stored);
            }
            RaiseRefresh();
        }

        /// <summary>
        /// Reads a statistics file: a <see cref="FileHeader"/> followed by sessions. An empty list
        /// when the file does not exist; null when it is damaged or of a newer version.
        /// </summary>
        public static List<PlayerSession> ReadSessions(string filePath)
        {
            List<PlayerSession> sessions = new List<PlayerSession>();
            if (!File.Exists(filePath))
                return sessions;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (fs.Length == 0)
                        return sessions;
                    BinaryFormatter formatter = new BinaryFormatter();
                    FileHeader header = (FileHeader)formatter.Deserialize(fs);
                    if (header.FileVersion < 1 || header.FileVersion > FileVersion)
                        return null;
                    while (fs.Position < fs.Length)
                        sessions.Add((PlayerSession)formatter.Deserialize(fs));
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Player statistics could not be read from " + filePath + ": " + ex.Message, null);
                return null;
            }
            return sessions;
        }

        /// <summary>
        /// Writes a statistics file: a <see cref="FileHeader"/> (the current version, the first and
        /// last session start) followed by the sessions.
        /// </summary>
        public static void WriteSessions(string filePath, IList<PlayerSession> sessions)
        {
            FileFolderUtil.EnsureDirectoryExistsForFilePath(filePath);
            FileHeader header = new FileHeader();
            header.FileVersion = FileVersion;
            header.StartDate = header.EndDate = DateTime.Now;
            foreach (PlayerSession session in sessions)
            {
                if (header.StartDate > session.StartTime)
                    header.StartDate = session.StartTime;
            }
            if (sessions.Count > 0)
                header.EndDate = sessions[sessions.Count - 1].StartTime;
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, header);
                foreach (PlayerSession session in sessions)
                    formatter.Serialize(fs, session);
            }
        }

        private static void RaiseRefresh()
        {
            RefreshDelegate refresh = Refresh;
            if (refresh != null)
                refresh();
        }

        /// <summary>
        /// The short name of a pair of hole card ranks (values of <see cref="TORRILOR.Game.Common.Rank"/>),
        /// the higher first: Ace and King give "AK"; a rank that is not a card gives "?".
        /// </summary>
        public string ConvertRankToString(int rank1, int rank2)
        {
            const string RANKS = "23456789TJQKA";
            int high = Math.Max(rank1, rank2), low = Math.Min(rank1, rank2);
            System.Func<int, char> name = r => r >= 0 && r < RANKS.Length ? RANKS[r] : '?';
            return new string(new char[] { name(high), name(low) });
        }

        #endregion
    }
}
