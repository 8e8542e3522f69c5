/*
 * Message identifier with a check field and an option byte: 2 + 2 + 1 makes SIZE_BYTES 5.
 */
using System;

namespace TORRILOR.Net.Impl
{
  public struct ProtocolIdentifier
  {
    public const int SIZE_BYTES = 5;

    public UInt16 MsgId;
    public UInt16 MsgIdCheck;
    public byte Options;
  }
}
