/*
 * Lists four bankroll protection states, including a forced-active state and an error state.
 */
namespace TORRILOR.Model
{
    public enum BankrollProtectionStatus
    {
        Inactive,
        Active,
        ForcedActive,
        Status_Error
    }
}
