// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a BeforeNavigate event.
    /// </summary>
    public class BeforeNavigateEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance for the given address.
        /// </summary>
        /// <param name="newUrl">The address about to be loaded.</param>
        public BeforeNavigateEventArgs(string newUrl)
        {
            NewUrl = newUrl;
        }

        /// <summary>Gets the address about to be loaded.</summary>
        public string NewUrl { get; private set; }

        /// <summary>Gets or sets whether the navigation is cancelled.</summary>
        public bool Cancel { get; set; }
    }
}
