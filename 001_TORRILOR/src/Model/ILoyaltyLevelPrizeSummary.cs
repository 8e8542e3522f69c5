/*
 * Extends the reward summary with details of the current loyalty level.
 */
using TORRILOR.Game.Common;

namespace TORRILOR.Model
{
    public interface ILoyaltyLevelPrizeSummary : IRewardSummary
    {
        LoyaltyLevelDetails CurrentLevelDetails { get; }
    }
}
