/*
 * Frame preamble holding a length and its check: 2 + 2 makes SIZE_BYTES 4.
 */
using System;

namespace TORRILOR.Net.Impl
{
  public struct ProtocolPreample
  {
    public const int SIZE_BYTES = 4;

    public UInt16 Length;
    public UInt16 LengthCheck;
  }
}
