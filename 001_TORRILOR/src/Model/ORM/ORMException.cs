/*
 * Exception carrying an ORM error message, optionally wrapping the underlying exception as
 * InnerException.
 */
using System;

namespace TORRILOR.Model.ORM
{
    public class ORMException : Exception
    {
        public ORMException(string message)
            : base(message)
        {
        }

        public ORMException(string message, Exception baseEx)
            : base(message, baseEx)
        {
        }
    }
}
