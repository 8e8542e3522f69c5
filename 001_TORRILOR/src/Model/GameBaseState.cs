/*
 * Lists game base states; Invalid is zero, the default for an unset field.
 */
namespace TORRILOR.Model
{
    public enum GameBaseState
    {
        Invalid,
        Initialized,
        Closing,
        Closed
    };
}
