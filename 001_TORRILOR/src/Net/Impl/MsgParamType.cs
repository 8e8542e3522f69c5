namespace TORRILOR.Net.Impl
{
  public enum MsgParamType : byte
  {
    /// <summary>
    /// Type tag written before each parameter. Null, Zero, One and the two booleans carry no value
    /// bytes.
    /// </summary>
    String = 0,
    Byte,
    UByte,
    Integer16,
    UInteger16,
    Integer32,
    UInteger32,
    Integer64,
    UInteger64,
    BooleanTrue,
    BooleanFalse,
    TimeStamp,
    Single,
    Double,
    Null,
    Zero,
    One,

    /// <summary>
    /// KeyValue (64) and StringKeyValue (128) are placed above the base types (0 to 16), so base
    /// types must stay below 64.
    /// </summary>
    KeyValue = 64, // Format:  ID, value
    StringKeyValue = 128, // Format: Key (string), Size, [BYTE ARRAY];  this is the arbitrary object container.

  }
}
