/*
 * Windows version identifiers, with UnknownOS as the zero default.
 */
namespace TORRILOR.Util
{
  public enum OSVersion
  {
    UnknownOS,
    Win32s,
    Win95,
    Win98,
    WinME,
    WinNT351,
    WinNT4,
    Win2000,
    WinXP,
    Win2003,
    Vista,
    Win7,
    Win8
  }
}
