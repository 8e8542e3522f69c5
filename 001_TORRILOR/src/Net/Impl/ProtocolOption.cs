using System;

namespace TORRILOR.Net.Impl
{
  /// <summary>
  /// Bits of a message's option byte (after its id) that the serializer reads and writes. The
  /// values are those of ProtocolMsgOptions: Compressed, GlobalLookupTable, HasTableSessionId.
  /// </summary>
  [Flags()]
  public enum ProtocolOption : byte
  {
    None = 0,
    /// <summary>
    /// The body is deflated; it starts with the inflated length (2 bytes).
    /// </summary>
    UseDeflateCompression = 1,
    /// <summary>
    /// Keys refer to the lobby data lookup table last sent.
    /// </summary>
    UseLookupTable = 1 << 1,
    /// <summary>
    /// A session id (string) precedes the parameters.
    /// </summary>
    UseSessions = 1 << 2
  }
}
