/*
 * Supplies the launcher's localized error and update texts from an embedded resource table. A
 * lazily created ResourceManager is shared by every text property, and each property looks up its
 * own key on every read, using Culture. Setting Culture therefore changes the texts returned by
 * later reads; when Culture is null, the current UI culture is used.
 */
using System.Globalization;
using System.Resources;

namespace GameClient.Assets
{
    /// <summary>
    /// The launcher's error and update texts (Error_Resources.resx).
    /// </summary>
    internal static class Error_Resources
    {
        private static ResourceManager s_ResourceManager;

        /// <summary>
        /// Gets the resource manager of Error_Resources.resx.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_ResourceManager == null)
                {
                    // The base name must match the embedded resource's namespace-qualified name,
                    // or every lookup throws MissingManifestResourceException.
                    s_ResourceManager = new ResourceManager("GameClient.Assets.Error_Resources", typeof(Error_Resources).Assembly);
                }

                return s_ResourceManager;
            }
        }

        /// <summary>
        /// Gets or sets the culture the texts are looked up in.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key absent from the resource table gives null rather than an exception.
        /// </summary>
        internal static string Downloading => ResourceManager.GetString("Downloading", Culture);

        internal static string Error_Downloading_Message => ResourceManager.GetString("Error_Downloading_Message", Culture);

        internal static string Error_Downloading_Title => ResourceManager.GetString("Error_Downloading_Title", Culture);

        internal static string Error_Generic => ResourceManager.GetString("Error_Generic", Culture);

        internal static string Error_Title => ResourceManager.GetString("Error_Title", Culture);

        internal static string Error_Updater_Message => ResourceManager.GetString("Error_Updater_Message", Culture);

        internal static string Error_Updater_Title => ResourceManager.GetString("Error_Updater_Title", Culture);

        internal static string Update_Message => ResourceManager.GetString("Update_Message", Culture);

        internal static string Update_Title => ResourceManager.GetString("Update_Title", Culture);
    }
}
