using System;
using TORRILOR.Util;
using TORRILOR.Model;

namespace TORRILOR.Lobby
{
    /// <summary>
    /// Provides a set of common game filters. Also, serves as a game filter handler as well as a preset.
    /// </summary>
    public abstract class BaseGameFilter : IGameFilter 
    {
        /// <summary>
        /// Filters are persistent unless a caller turns this off.
        /// </summary>
        public BaseGameFilter()
        {
            Persistent = true;
        }

        /// <summary>
        /// Includes every game unless a subclass overrides it.
        /// </summary>
        public virtual bool Include( GameHeader header )
        {
            return true;
        }

        /// <summary>
        /// Always false for the filters derived from this base class.
        /// </summary>
        public bool AutoRefresh
        {
            get { return false; }
        }

        public bool Persistent
        {
            get;
            set;
        }

        public void BeginFilterPass()
        {
        }

        public void EndFilterPass()
        {
        }

        public virtual void GetLobbyQuery( out string query, out string clause )
        {
            query = string.Empty;
            clause = string.Empty;
        }

        public event GameFilterEvent   OnChanged;
    }

    /// <summary>
    /// Filters no games, i.e. includes all games.
    /// </summary>
    public class NullGameFilter : BaseGameFilter 
    {
        /// <summary>
        /// Shared instance that includes every game.
        /// </summary>
        public static readonly NullGameFilter Instance = new NullGameFilter();
    }

    /// <summary>
    /// Filters all games, i.e. does not include games.
    /// </summary>
    public class EmptyGameFilter : BaseGameFilter 
    {
        public override bool Include( GameHeader header )
        {
            return false;
        }

        /// <summary>
        /// Shared instance that includes no games.
        /// </summary>
        public static readonly EmptyGameFilter Instance = new EmptyGameFilter();
    }

    /// <summary>
    /// Generic game filter by provided lamda predicate.
    /// </summary>
    public class PredicateGameFilter : BaseGameFilter
    {
        /// <summary>
        /// Must be set before Include is called; if it is still null, Include throws.
        /// </summary>
        public System.Func<GameHeader, bool> Predicate;

        public override bool Include( GameHeader header )
        {
            return Predicate( header );
        }
    }

}
