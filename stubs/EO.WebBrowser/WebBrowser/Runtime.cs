// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
namespace EO.WebBrowser
{
    /// <summary>
    /// The browser engine's global settings.
    /// </summary>
    public static class Runtime
    {
        /// <summary>
        /// Gets or sets the folder the engine keeps its cache in.
        /// </summary>
        public static string CachePath { get; set; }

        /// <summary>
        /// Gets whether a licence key has been accepted. The stand-in knows no valid key, so this stays false.
        /// </summary>
        internal static bool IsLicensed { get; private set; }

        /// <summary>
        /// Offers a licence key. The stand-in accepts no key: the browser stays unlicensed and says so.
        /// </summary>
        /// <param name="key">The licence key.</param>
        public static void AddLicense(string key)
        {
            IsLicensed = false;
        }
    }
}
