/*
 * Values match the Win32 GW_ constants for picking a related window.
 */
namespace CommonUI.Interop
{
    internal enum GW : uint
    {
        HWNDFIRST = 0,
        HWNDLAST = 1,
        HWNDNEXT = 2,
        HWNDPREV = 3,
        OWNER = 4,
        CHILD = 5,
        ENABLEDPOPUP = 6
    }
}
