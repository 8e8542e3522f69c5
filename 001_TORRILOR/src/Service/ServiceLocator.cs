using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace TORRILOR.Service
{
    /// <summary>
    /// Hands out one instance per service type. A registered instance is returned as it is; a
    /// missing class is created once through its parameterless constructor (public or not) and kept;
    /// a missing interface resolves to a registered service that implements it, or else to the
    /// single service class in the interface's own assembly that implements it. Anything else is
    /// null.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<Type, object> s_Services = new Dictionary<Type, object>();
        private static readonly HashSet<Type> s_Creating = new HashSet<Type>();

        /// <summary>
        /// The lobby service.
        /// </summary>
        public static TORRILOR.Lobby.GameLobby GameLobby
        {
            get { return Get<TORRILOR.Lobby.GameLobby>(); }
        }

        /// <summary>
        /// The game mode service.
        /// </summary>
        public static TORRILOR.Game.Common.GameModeManager GameModeManager
        {
            get { return Get<TORRILOR.Game.Common.GameModeManager>(); }
        }

        /// <summary>
        /// Registers a service under T, replacing any service registered under T before. An
        /// <see cref="ICCFService"/> whose InitializeOnRegister is true is initialized here.
        /// </summary>
        /// <typeparam name="T">The type the service is found by.</typeparam>
        /// <param name="service">The service.</param>
        public static void Register<T>(T service) where T : class
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            lock (s_Lock)
            {
                s_Services[typeof(T)] = service;
            }

            InitializeOnRegister(service);
        }

        /// <summary>
        /// Returns the service for T, creating it on first use where T can be created.
        /// </summary>
        /// <typeparam name="T">The service type.</typeparam>
        /// <returns>The service, or null if none is registered and none can be created.</returns>
        public static T Get<T>() where T : class
        {
            Type type = typeof(T);
            object service;
            Type implementation;

            lock (s_Lock)
            {
                if (s_Services.TryGetValue(type, out service))
                {
                    return (T)service;
                }

                // A service registered under another type that is also a T.
                service = s_Services.Values.FirstOrDefault(s => s is T);
                if (service != null)
                {
                    s_Services[type] = service;
                    return (T)service;
                }

                implementation = FindImplementation(type);
                if (implementation == null)
                {
                    return null;
                }

                if (!s_Creating.Add(implementation))
                {
                    throw new InvalidOperationException("Circular service creation: " + implementation.FullName);
                }

                try
                {
                    service = Activator.CreateInstance(implementation, true);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
                finally
                {
                    s_Creating.Remove(implementation);
                }

                s_Services[type] = service;
                s_Services[implementation] = service;

                // Initialized before the lock is left, so no other thread sees it uninitialized.
                InitializeOnRegister(service);
            }
            return (T)service;
        }

        /// <summary>
        /// The class to create for a missing service type: the type itself if it is a creatable
        /// class, for an interface or abstract class the one service class in the same assembly that
        /// derives from it.
        /// </summary>
        private static Type FindImplementation(Type type)
        {
            if (IsCreatable(type))
            {
                return type;
            }

            if (!type.IsInterface && !type.IsAbstract)
            {
                return null;
            }

            Type[] candidates;
            try
            {
                candidates = type.Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                candidates = ex.Types;
            }

            Type[] matches = candidates
                .Where(t => t != null && type.IsAssignableFrom(t) && typeof(ICCFService).IsAssignableFrom(t) && IsCreatable(t))
                .ToArray();
            return matches.Length == 1 ? matches[0] : null;
        }

        private static void InitializeOnRegister(object service)
        {
            ICCFService ccfService = service as ICCFService;
            if (ccfService != null && ccfService.InitializeOnRegister && !ccfService.IsInitialized)
            {
                ccfService.Initialize();
            }
        }

        private static bool IsCreatable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters &&
                type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}
