// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a CertificateError event: the load stops unless a handler calls Continue.
    /// </summary>
    public class CertificateErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="errorCode">The engine's error code.</param>
        public CertificateErrorEventArgs(int errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>Gets the engine's error code.</summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Loads the page in spite of the error.
        /// </summary>
        public void Continue()
        {
            // The stand-in loads no page, so there is nothing to resume.
        }
    }
}
