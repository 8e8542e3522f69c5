/*
 * Two flag sets: per-message options fit in a byte, and handshake protocol options fit in a 32-bit
 * value.
 */
using System;

namespace TORRILOR.Net.Impl
{
  [Flags()]
  public enum ProtocolMsgOptions : byte
  {
    Compressed = 1,
    GlobalLookupTable = 1 << 1,
    HasTableSessionId = 1 << 2,

    // Options supported within the hand shake:
    reserved4 = 1 << 3,
    reserved5 = 1 << 4,
    reserved6 = 1 << 5,
    reserved7 = 1 << 6,
    reserved8 = 1 << 7,

    /// <summary>
    /// None is zero, so it tests as no option set.
    /// </summary>
    None = 0
  }

  [Flags()]
  public enum ProtocolOptions : UInt32
  {
    /// <summary>
    /// These handshake bits use the same values as MsgOptions, 1, 2, 4, 8 and 16.
    /// </summary>
    CODES_NOT_STRINGS = 1,
    ALLOW_COMPOSITE_MESSAGES = 1 << 1,
    ENABLE_LOBBYDATA_LOOKUPTABLE = 1 << 2,
    RESERVED_5 = 1 << 3,
    COMPRESSED_ZLIB = 1 << 4,

    None = 0
  }
}
