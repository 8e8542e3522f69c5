/*
 * Zone states running from Initialized through Running and Paused to Closing and Closed; Invalid
 * is zero.
 */
namespace TORRILOR.Model
{
    public enum ZoneState
    {
        Invalid,
        Initialized,
        WaitingToStart,
        Starting,
        Running,
        Paused,
        Closing,
        Closed
    };
}
