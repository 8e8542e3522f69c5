using System;

namespace TORRILOR.Net
{
  /// <summary>
  /// Common base for messages read from and written to a connection.
  /// </summary>
  public interface IMsg : IDisposable
  {
    PokerMsg MsgID { get; }
    IConnection Sender { get; }
    string SessionID { get; }

    // Check that this message can participate in reading or writing
    bool CanRead { get; }
    /// <summary>
    /// Check CanRead or CanWrite before using the matching interface. A message may support only
    /// one direction.
    /// </summary>
    bool CanWrite { get; }
  }
}
