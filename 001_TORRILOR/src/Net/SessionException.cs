/*
 * Exception type carrying only a message, passed straight to Exception.
 */
using System;

namespace TORRILOR.Net
{
    public class SessionException : Exception
    {
        public SessionException(string details)
            : base(details)
        {
        }
    }
}
