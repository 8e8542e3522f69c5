/*
 * Describes a reward with a settable active flag and prize, and read-only progress.
 */
using TORRILOR.Game.Common;
using System;

namespace TORRILOR.Model
{
    public interface IRewardSummary
    {
        bool IsActive { get; set; }

        Progress Progress { get; }

        Money Prize { get; set; }
    }
}
