/*
 * Bindable count of gold chips plus progress toward the next one; setters notify through
 * RaisePropertyIFChanged, and only this class can replace the Progress object.
 */
using System;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model
{
    public class GoldChip : BindableObject
    {
        private Progress _nextGoldChipProgress;
        private int _numberOfChips;

        public GoldChip()
        {
            // Starts with a fresh Progress so bindings read a non-null value before any update
            // arrives.
            this.NextGoldChipProgress = new Progress();
        }

        public Progress NextGoldChipProgress
        {
            get
            {
                return _nextGoldChipProgress;
            }
            private set
            {
                this.RaisePropertyIFChanged(ref _nextGoldChipProgress, value, "NextGoldChipProgress");
            }
        }

        public int NumberOfChips
        {
            get
            {
                return _numberOfChips;
            }
            set
            {
                this.RaisePropertyIFChanged(ref _numberOfChips, value, "NumberOfChips");
            }
        }
    }
}
