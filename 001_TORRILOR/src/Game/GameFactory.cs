/*
 * Keeps a registry from game header types to game records and builds games and zones from it by
 * reflection. A header type must be registered before Create can build its game. The zone
 * overloads use the game's header type to pick the record, then ask it for the zone type and the
 * controller type, and initialize the zone with the header, the game and the controller. One named
 * lock guards every registry read and write.
 */
using System;
using System.Collections.Generic;

using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Util;


namespace TORRILOR.Game
{
    /// <summary>
    /// Provides the needed factory methods to create the game and its zones
    /// </summary>
    internal class GameFactory : BaseTORRILORService<GameFactory>
    {
        private const string SYNC_LOCK_NAME     = "GameFactory";

        /// <summary>
        /// Keyed by the exact runtime type of a game header, so a header of a derived type does not
        /// match its base type's entry.
        /// </summary>
        private Dictionary<Type, GameRecord> m_GameTypes;
        private SyncLock m_Lock;

        public GameFactory ()  
            : base (false)
        {
            m_GameTypes = new Dictionary<Type, GameRecord>();
            m_Lock = new SyncLock(SYNC_LOCK_NAME);
        }

        /// <summary>
        /// Returns the new record so the caller can register zone controllers on it. Dictionary.Add
        /// throws ArgumentException if the same header type is registered twice.
        /// </summary>
        public GameRecord Register(Type gameHeaderType, Type gameType)
        {
            DebugUtil.AssertNotNull(gameHeaderType);
            DebugUtil.AssertNotNull(gameType);
            
            using (m_Lock.SafeEnter())
            {
                GameRecord gameRecord = new GameRecord(gameType);

                m_GameTypes.Add(gameHeaderType, gameRecord);

                return gameRecord;
            }
        }

        /// <summary>
        /// Builds the recorded game type through its parameterless constructor. When the header
        /// type has no registration, it only asserts and returns null, so callers must check the
        /// result.
        /// </summary>
        public GameBase Create (GameHeader gameHdr)
        {
            DebugUtil.AssertNotNull(gameHdr);

            GameBase game = null;
            GameRecord gameRecord = null;

            using (m_Lock.SafeEnter())
            {
                // find the matching game type
                if (m_GameTypes.TryGetValue(gameHdr.GetType(), out gameRecord))
                {
                    // create a new instance
                    game = (GameBase)Activator.CreateInstance(gameRecord.GameType);
                    game.Initialize(gameHdr); 

                    DebugUtil.Assert(game.IsInitialized, "initialization expected");
                }
                else
                {
                    DebugUtil.Assert(false, "Warning no game type registered for " + gameHdr.GetType().ToString());
                }

                return game;
            }
        }

        public Zone Create(GameBase game, ZoneHeader zoneHeader)
        {
            return Create(game, zoneHeader, string.Empty);
        }

        /// <summary>
        /// An empty controller name selects the zone's default controller. Unlike game creation, a
        /// missing game registration throws here instead of returning null.
        /// </summary>
        public Zone Create(GameBase game, ZoneHeader zoneHeader, string controllerName)
        {
            if (game == null)
                throw new ArgumentNullException("game");

            if (zoneHeader == null)
                throw new ArgumentNullException("zoneHeader");

            DebugUtil.Assert(game.IsInitialized, "initialization expected");

            using (m_Lock.SafeEnter())
            {
                Zone zone;
                GameRecord gameRecord = null;

                if (m_GameTypes.TryGetValue(game.Header.GetType(), out gameRecord))
                {
                    // Null when this zone header type was never registered for the game, and
                    // CreateInstance then throws ArgumentNullException.
                    Type zoneType = gameRecord.FindZoneType(zoneHeader);

                    // create a new instance
                    zone = (Zone)Activator.CreateInstance(zoneType);

                    // The controller lookup needs the zone's concrete type, so it comes after the
                    // zone type is resolved. A null lookup result also makes CreateInstance throw.
                    GameController controller =
                        (GameController)Activator.CreateInstance(gameRecord.FindControllerForZone(zoneType, controllerName));

                    zone.Initialize(zoneHeader, game, controller);

                    DebugUtil.Assert(zone.IsInitialized, "initialization expected");
                }
                else
                {
                    throw new Exception("No game type registered for " + game.Header.GetType());
                }

                return zone;
            }
        }
    }
}
