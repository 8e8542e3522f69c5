/*
 * Exception thrown by the Verify _OrFail checks, carrying only the caller's message.
 */
using System;

namespace TORRILOR.Util
{
    public class VerifyFailedException : Exception
    {
        public VerifyFailedException(string message) : base(message) { }
    }
}
