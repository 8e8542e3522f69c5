/*
 * A message under construction. Parameters are appended through typed overloads for each
 * primitive, either bare or as key-value pairs keyed by string or by integer. The session ID is
 * settable here.
 */
using System;

namespace TORRILOR.Net
{
  public interface IMsgWriteable : IMsgWithParameters, IMsg, IDisposable
  {
    /// <summary>
    /// Redeclared with new to add a setter over the read-only SessionID inherited from IMsg.
    /// </summary>
    new string SessionID { get; set; }

    void AddParam( string p );
    void AddParam( bool p );
    void AddParam( int p );
    void AddParam( uint p );
    void AddParam( long p );
    void AddParam( ulong p );
    void AddParam( float p );
    void AddParam( double p );
    void AddParam( decimal p );

    void AddKeyValueParam( string key, string p );
    void AddKeyValueParam( string key, bool p );
    void AddKeyValueParam( string key, int p );
    void AddKeyValueParam( string key, uint p );
    void AddKeyValueParam( string key, long p );
    void AddKeyValueParam( string key, ulong p );
    void AddKeyValueParam( string key, float p );
    void AddKeyValueParam( string key, double p );
    void AddKeyValueParam( string key, decimal p );

    void AddKeyValueParam( int key, string p );
    void AddKeyValueParam( int key, bool p );
    void AddKeyValueParam( int key, int p );
    void AddKeyValueParam( int key, uint p );
    void AddKeyValueParam( int key, long p );
    void AddKeyValueParam( int key, ulong p );
    void AddKeyValueParam( int key, float p );
    void AddKeyValueParam( int key, double p );
    void AddKeyValueParam( int key, decimal p );

    void AddParams( params string[] p );
    /// <summary>
    /// Appends a slice of the array chosen by offset and count rather than the whole array.
    /// </summary>
    void AddParams( string[] p, int offset, int count );
  }
}
