using System;

namespace TORRILOR.Net.Impl
{
  // Legacy option flags for the hand-shake 
  [Flags()]
  public enum MsgOptions : byte
  {
    /// <summary>
    /// Hand-shake flags packed into one byte. The same bits are repeated in ProtocolOptions, so the
    /// two must be kept in step.
    /// </summary>
    CODES_NOT_STRINGS = 1,
    ALLOW_COMPOSITE_MESSAGES = 1 << 1,
    ENABLE_LOBBYDATA_LOOKUPTABLE = 1 << 2,
    RESERVED_5 = 1 << 3,
    COMPRESSED_ZLIB = 1 << 4
  };
}
