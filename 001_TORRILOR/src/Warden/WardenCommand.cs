/*
 * Enumerates the Warden commands; Unknown comes first, so it is the zero default value.
 */
namespace TORRILOR.Warden
{
    public enum WardenCommand
    {
        Unknown,
        ClientVersion,
        ClientHash,
        AutoDetect,
        Detect,
        Kill,
        GetMouse,
        GetActiveWnd,
        GetAllWnd,
        ScreenShot,
        ScreenShotRGB,
    }
}
