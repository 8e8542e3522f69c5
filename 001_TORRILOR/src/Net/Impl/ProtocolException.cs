using System;

namespace TORRILOR.Net.Impl
{
  /// <summary>
  /// The bytes received break the message format or the hand-shake; the connection cannot go on.
  /// </summary>
  public class ProtocolException : Exception
  {
    public ProtocolException(string message)
      : base(message)
    {
    }

    public ProtocolException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
