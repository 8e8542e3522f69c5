using TORRILOR.Util.Patterns;

namespace TORRILOR.Service
{
    /// <summary>
    /// Base for the services handed out by <see cref="ServiceLocator"/>. T is the service's own
    /// type, so <see cref="FromService"/> returns the one instance of it.
    /// </summary>
    /// <typeparam name="T">The service type.</typeparam>
    public abstract class BaseTORRILORService<T> : InitializeBase, ICCFService where T : class
    {
        private readonly bool m_bInitializeOnRegister;

        /// <summary>
        /// Creates the service.
        /// </summary>
        /// <param name="initializeOnRegister">True if <see cref="ServiceLocator.Register{TService}"/>
        /// initializes the service; otherwise its owner calls Initialize.</param>
        protected BaseTORRILORService(bool initializeOnRegister)
        {
            m_bInitializeOnRegister = initializeOnRegister;
        }

        /// <summary>
        /// The service instance, from <see cref="ServiceLocator.Get{TService}"/>.
        /// </summary>
        public static T FromService
        {
            get { return ServiceLocator.Get<T>(); }
        }

        /// <summary>
        /// True if registering the service initializes it.
        /// </summary>
        public bool InitializeOnRegister
        {
            get { return m_bInitializeOnRegister; }
        }
    }
}
