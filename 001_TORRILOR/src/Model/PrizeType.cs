/*
 * Prize kinds, with None as the zero default for an unset value.
 */
namespace TORRILOR.Model
{
    public enum PrizeType
    {
        None,
        Cash,
        GoldChips,
        PendingBonus
    }
}
