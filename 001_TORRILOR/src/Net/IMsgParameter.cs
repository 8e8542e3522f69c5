/*
 * A single message parameter that exposes its raw value and typed conversions, each of which takes
 * a default argument.
 */
namespace TORRILOR.Net
{
  public interface IMsgParameter
  {
    object RawValue { get; }

    int ToInt( int vdefault );
    uint ToUInt( uint vdefault );
    decimal ToDecimal( decimal vdefault );
    new string ToString( string vdefault );
    T ToEnum<T>( T vdefault ) where T : struct;
    bool ToBool( bool def );

    /// <summary>
    /// Key-value parameters split with either a string or a byte key, or with both parts as
    /// strings.
    /// </summary>
    void ToKeyValue( out string key, out IMsgParameter val );
    void ToKeyValue( out byte key, out IMsgParameter val );
    void ToKeyValue_String( out string key, out string val );
  }
}
