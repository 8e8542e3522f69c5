/*
 * A received message read by parameter index or by copied range, with a bit-buffer blob.
 */
using System;
using TORRILOR.IO.Buffers;

namespace TORRILOR.Net
{
  public interface IMsgReadable : IMsgWithParameters, IMsg, IDisposable
  {
    IMsgParameter this[ int index ] { get; }
    IMsgParameter[] CopyParams( int offset, int length );

    BitBuffer BinaryBlob { get; }
  }
}
