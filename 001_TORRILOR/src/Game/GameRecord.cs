/*
 * Holds, for one game type, the zone type and the named controller types that belong to each zone
 * header type. RegisterController fills a map keyed by the header's assembly-qualified name.
 * FindZoneType resolves a header instance through that map. FindControllerForZone then searches by
 * zone type and controller name, and falls back to the first-registered default when no name is
 * given. Both lookups return null instead of throwing when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TORRILOR.Model;
using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Game
{
    /// <summary>
    /// Internal game type registration object. Holds references to zone type and
    /// all known controllers.
    /// </summary>
    internal class GameRecord
    {
        private const string SYNC_LOCK_NAME = "GameRecord";

        private Type m_GameType;

        /// <summary>
        /// One entry per zone header type. Each list keeps the zone type given at its first
        /// registration.
        /// </summary>
        private Dictionary<string, ZoneControllerList> m_ZonesToControllers;
        private SyncLock m_Lock;

        public GameRecord (Type gameType)
	    {
            m_GameType = gameType;
            
            // zone type is assembly qualified so we want a case insensitive search
		    m_ZonesToControllers = new Dictionary<string,ZoneControllerList>(StringComparer.OrdinalIgnoreCase);
            
            m_Lock = new SyncLock("GameRecord " + gameType.Name);
	    }															  

        public Type GameType
        {
            get { return m_GameType; }
        }

        /// <summary>
        /// Only the first call for a given header type records zoneType and sets the default. Later
        /// calls for that header add controllers but ignore their zoneType argument. Example:
        /// registering "Fast" and then "Slow" for one header makes "Fast" the default, and a later
        /// lookup of "fast" still finds it because names compare case-insensitively.
        /// </summary>
        public void RegisterController(string name, Type zoneHeaderType, Type zoneType, Type controllerType)
        {
            // find or create the zone/controller list 
            ZoneControllerList zoneControllers; 
            if (!m_ZonesToControllers.TryGetValue(zoneHeaderType.AssemblyQualifiedName, out zoneControllers))
            {
                zoneControllers = new ZoneControllerList(zoneType);
                m_ZonesToControllers.Add(zoneHeaderType.AssemblyQualifiedName, zoneControllers);

                // the first controller registered will be assumed to be the default
                zoneControllers.DefaultControllerName = name;
            }

            // add the associated controller
            DebugUtil.Assert(zoneControllers.Find(name) == null, "A duplicate zone controller name was used");
            // A repeated name, in any casing, trips the assertion and then makes Dictionary.Add
            // throw ArgumentException.
            zoneControllers.Add(name, controllerType);
        }

        /// <summary>
        /// Matches on the header's runtime type name, so a header subclass needs its own
        /// registration.
        /// </summary>
        public Type FindZoneType(ZoneHeader zoneHdr)
        {
            ZoneControllerList zoneControllers;
            if (m_ZonesToControllers.TryGetValue(zoneHdr.GetType().AssemblyQualifiedName, out zoneControllers))
            {
                return zoneControllers.ZoneType;
            }

            return null;
        }

        /// <summary>
        /// Resolves by the zone instance's runtime type, so a zone subclass must equal a registered
        /// zone type exactly.
        /// </summary>
        public Type FindControllerForZone(Zone zone, string controllerName)
        {
            return FindControllerForZone(zone.GetType(), controllerName);
        }

        /// <summary>
        /// Scans every header entry and stops at the first list whose zone type equals zoneType. If
        /// several header types share one zone type, whichever the dictionary enumerates first
        /// supplies the controllers. Returns null when the zone type or the named controller is
        /// unknown.
        /// </summary>
        public Type FindControllerForZone(Type zoneType, string controllerName)
        {
            foreach (ZoneControllerList zoneControllers in m_ZonesToControllers.Values)
            {
                if (zoneControllers.ZoneType == zoneType)
                {
                    if (string.IsNullOrEmpty(controllerName))
                    {
                        return zoneControllers.Find(zoneControllers.DefaultControllerName);
                    }
                    else
                    {
                        return zoneControllers.Find(controllerName);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Per-header bucket holding the zone type plus controller types by name.
        /// </summary>
        private class ZoneControllerList
        {
            private Type                            m_ZoneType;
            private Dictionary<string, Type>        m_ControllerTypes;
            private string                          m_DefaultControllerName;

            public ZoneControllerList (Type zoneType)
	        {
                DebugUtil.AssertNotNull(zoneType);

                m_ZoneType = zoneType;
                
                // controller is case insensitive
                m_ControllerTypes = new Dictionary<string,Type>(StringComparer.OrdinalIgnoreCase);
		        // Stays empty only until RegisterController sets it right after construction.
		        m_DefaultControllerName = string.Empty;
	        }

            public Type ZoneType
            {
                get { return m_ZoneType; }
            }

            public string DefaultControllerName
            {
                get { return m_DefaultControllerName; }
                set { m_DefaultControllerName = value; }
            }

            public void Add(string name, Type controllerType)
            {
                DebugUtil.AssertNotNullOrEmpty(name);
                DebugUtil.AssertNotNull(controllerType);

                m_ControllerTypes.Add(name, controllerType);
            }

            public int Count
            {
                get { return m_ControllerTypes.Count; }
            }

            /// <summary>
            /// Returns null instead of throwing for an unknown name. The assertion rejects null or
            /// empty names, which is why callers substitute the default name first.
            /// </summary>
            public Type Find (string name)
            {
                DebugUtil.AssertNotNullOrEmpty(name);

                Type controllerType = null;
                m_ControllerTypes.TryGetValue(name, out controllerType);
                return controllerType;
            }

            /// <summary>
            /// Gives an enumerator over the live values, not an enumerable. It can be walked only
            /// once and becomes invalid if a controller is added meanwhile.
            /// </summary>
            public IEnumerator<Type> Controllers
            {
                get { return m_ControllerTypes.Values.GetEnumerator(); }
            }
        }
    }
}
