using System;
using System.Collections.Generic;
using TORRILOR.Game;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.View
{
    /// <summary>
    /// Makes the view of a zone. The program registers a maker for each zone type (and, where a
    /// zone has several looks, for a template name); the game manager opens views through it.
    /// A view made without a container is placed in the given container or, failing that, in
    /// the default one.
    /// </summary>
    public class ViewFactory : BaseTORRILORService<ViewFactory>
    {
        private readonly Dictionary<Type, Func<Zone, GameViewContainer, NamedArgumentList, IGameView>> m_ByZoneType =
            new Dictionary<Type, Func<Zone, GameViewContainer, NamedArgumentList, IGameView>>();
        private readonly Dictionary<string, Func<Zone, GameViewContainer, NamedArgumentList, IGameView>> m_ByTemplate =
            new Dictionary<string, Func<Zone, GameViewContainer, NamedArgumentList, IGameView>>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Sync = new object();
        private GameViewContainer m_DefaultContainer;

        /// <summary>Creates an empty factory.</summary>
        public ViewFactory()
            : base(true)
        {
        }

        /// <summary>
        /// Registers the maker of the views of <paramref name="zoneType"/> and the zone types derived from it.
        /// </summary>
        public void Register(Type zoneType, Func<Zone, GameViewContainer, NamedArgumentList, IGameView> create)
        {
            if (zoneType == null) throw new ArgumentNullException("zoneType");
            if (create == null) throw new ArgumentNullException("create");
            lock (m_Sync)
                m_ByZoneType[zoneType] = create;
        }

        /// <summary>
        /// Registers the maker of the views named <paramref name="templateName"/>.
        /// </summary>
        public void Register(string templateName, Func<Zone, GameViewContainer, NamedArgumentList, IGameView> create)
        {
            if (string.IsNullOrEmpty(templateName)) throw new ArgumentNullException("templateName");
            if (create == null) throw new ArgumentNullException("create");
            lock (m_Sync)
                m_ByTemplate[templateName] = create;
        }

        /// <summary>The container views go to when none is given.</summary>
        public GameViewContainer GetDefaultContainer()
        {
            return m_DefaultContainer;
        }

        /// <summary>Sets the container views go to when none is given; null for none.</summary>
        public void SetDefaultContainer(GameViewContainer container)
        {
            m_DefaultContainer = container;
        }

        /// <summary>
        /// Makes the view of <paramref name="zone"/> with the maker registered for its type or the
        /// nearest base type.
        /// </summary>
        public IGameView Create(Zone zone, GameViewContainer parent, NamedArgumentList args)
        {
            if (zone == null) throw new ArgumentNullException("zone");
            Func<Zone, GameViewContainer, NamedArgumentList, IGameView> create = null;
            lock (m_Sync)
            {
                for (Type t = zone.GetType(); t != null && create == null; t = t.BaseType)
                    m_ByZoneType.TryGetValue(t, out create);
            }
            if (create == null)
                throw new GameException("No view registered for " + zone.GetType().Name);
            return Place(create(zone, parent, args), parent);
        }

        /// <summary>
        /// Makes the view of <paramref name="zone"/> with the maker registered for the template.
        /// </summary>
        public IGameView Create(Zone zone, GameViewContainer parent, string templateName, NamedArgumentList args)
        {
            if (zone == null) throw new ArgumentNullException("zone");
            Func<Zone, GameViewContainer, NamedArgumentList, IGameView> create;
            lock (m_Sync)
                m_ByTemplate.TryGetValue(templateName ?? string.Empty, out create);
            if (create == null)
                throw new GameException("No view registered for template " + templateName);
            return Place(create(zone, parent, args), parent);
        }

        private IGameView Place(IGameView view, GameViewContainer parent)
        {
            if (view != null && view.ViewContainer == null)
            {
                GameViewContainer container = parent ?? m_DefaultContainer;
                if (container != null)
                    container.AddChildView(view);
            }
            return view;
        }
    }
}
