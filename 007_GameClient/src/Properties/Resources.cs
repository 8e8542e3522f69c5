using System.Drawing;
using System.Resources;

namespace GameClient.Properties
{
    /// <summary>
    /// The launcher's images (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_ResourceManager;

        /// <summary>
        /// Gets the resource manager of Resources.resx.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_ResourceManager == null)
                {
                    s_ResourceManager = new ResourceManager("GameClient.Properties.Resources", typeof(Resources).Assembly);
                }

                return s_ResourceManager;
            }
        }

        /// <summary>
        /// Gets the splash's loading picture. The art is missing: the picture is a blank placeholder.
        /// </summary>
        internal static Bitmap loadingIndicator => (Bitmap)ResourceManager.GetObject("loadingIndicator");
    }
}
