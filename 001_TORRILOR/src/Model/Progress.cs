/*
 * Keeps a target and a current amount and derives the percentage complete from them; setting
 * either Target or Current recomputes PercentageComplete.
 */
using System;
using TORRILOR.Util;

namespace TORRILOR.Model
{
    /// <summary>
    /// Details around a player's progress towards earning a bonus
    /// </summary>
    public class Progress : BindableObject
    {
        private decimal _target;
        private decimal _current;
        private decimal _percentageComplete;

        public decimal Target
        {
            get { return _target; }
            set 
            {
                this.RaisePropertyIFChanged(ref this._target, value, "Target");
                SetPercentage();
            }
        }

        public decimal Current
        {
            get { return _current; }
            set
            {
                this.RaisePropertyIFChanged(ref this._current, value, "Current");
                SetPercentage();
            }
        }

        public decimal PercentageComplete
        {
            get { return _percentageComplete; }
            set { this.RaisePropertyIFChanged(ref this._percentageComplete, value, "PercentageComplete"); }
        }

        /// <summary>
        /// Calculate the percentage achieved when both current and target are positive
        /// </summary>
        private void SetPercentage()
        {
            // Skipping zero or negative values avoids dividing by zero, and leaves the previous
            // percentage in place, so an earlier 50 stays after Current drops to 0.
            if (Current > 0 && Target > 0)
            {
                // Current 30 and Target 120 give 30 / 120 * 100 = 25; the result is not capped, so
                // 150 over 100 gives 150.
                PercentageComplete = Current / Target * 100.0M;
            }
        }
    }
}
