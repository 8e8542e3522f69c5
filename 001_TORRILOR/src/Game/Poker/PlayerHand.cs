/*
 * Serializable record of one player's part in a hand: table position, hole-card ranks, a Suited
 * byte and the ordered list of actions the player took.
 */
using System;
using System.Collections.Generic;

using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker
{
    [Serializable]
    public class PlayerHand
    {
        public PlayerHand()
        {
            PlayerActionList = new List<PokerActionType>();
            // All four hole-card slots start as Rank.Unknown, so an unseen card stays apart from a
            // dealt one until the array is set.
            HoleCard = new Rank[] { Rank.Unknown, Rank.Unknown, Rank.Unknown, Rank.Unknown };
        }
        
        public PlayerPositionType PlayerPosition
        {
            get;
            set;
        }
        
        public Rank[] HoleCard
        {
            get;
            set;
        }
        
        public byte Suited
        {
            get;
            set;
        }

        public List<PokerActionType> PlayerActionList
        {
            get;
            set;
        }
    }
}
