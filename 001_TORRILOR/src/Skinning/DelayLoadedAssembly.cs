using TORRILOR.Game;
using TORRILOR.Util;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// Describes external assembly to be loaded in the skin
    /// </summary>
    public class DelayLoadedAssembly
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public DelayLoadedAssembly()
        {
            AssemblyName = string.Empty;
            Loaded = false;
            LoadOnDemand = true;
        }

        /// <summary>
        /// name of the assembly to be loaded as configured in the skin.config (or assets.config)
        /// </summary>
        public string AssemblyName
        {
            get;
            set;
        }

        /// <summary>
        /// true if the assembly is already loaded into the memory else false
        /// </summary>
        internal bool Loaded
        {
            get;
            set;
        }

        /// <summary>
        /// true if the assembly has to be initially loaded into the memory else false
        /// </summary>
        public bool LoadOnDemand
        {
            get;
            set;
        }

        /// <summary>
        /// The load method of the delayedassembly class. called by the game base.
        /// when called, is the module does load, then loads it into the memory and sets the Loaded to true.
        /// thus thereby preventing the assembly from being loaded again.
        /// </summary>
        public void Load()
        {
            // Loaded stays false if AssemblyLoader.Load fails, so a later call tries again.
            if (!Loaded)
            {
                Loaded = AssemblyLoader.Load(AssemblyName, false, false);
            }
        }
    }
}
