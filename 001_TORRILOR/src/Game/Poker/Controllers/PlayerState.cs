using System;
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// One seat as the table server last described it in a TableSeatState record.
    /// </summary>
    public class PlayerState
    {
        /// <summary>
        /// An empty seat: no player, no cards, no avatar and a hidden DrariRo level.
        /// </summary>
        public PlayerState()
            : this(-1, PokerSeatState.Empty, string.Empty, string.Empty, 0, 0, new CardCollection(5), 0, 0,
                   PokerPlayerActions.None, -1, string.Empty, -1, -1, false, DateTime.MinValue)
        {
        }

        /// <summary>
        /// A seat as read from the server's seat record.
        /// </summary>
        public PlayerState(int seatNo, PokerSeatState state, string playerName, string playerCity, decimal money,
            decimal currentBet, CardCollection cards, int playerID, decimal lastActionAmount, PokerPlayerActions lastAction,
            int avatarID, string avatarName, int dynamicAvatarID, int drariRoLevel, bool isMe, DateTime seatedSince)
        {
            SeatNo = seatNo;
            State = state;
            PlayerName = playerName ?? string.Empty;
            PlayerCity = playerCity ?? string.Empty;
            Money = money;
            CurrentBet = currentBet;
            Cards = cards ?? new CardCollection(5);
            PlayerID = playerID;
            LastActionAmount = lastActionAmount;
            LastAction = lastAction;
            AvatarID = avatarID;
            AvatarName = avatarName ?? string.Empty;
            DynamicAvatarID = dynamicAvatarID;
            DrariRoLevel = drariRoLevel;
            IsMe = isMe;
            SeatedSince = seatedSince;
        }

        /// <summary>Seat number, 0 based.</summary>
        public int SeatNo { get; set; }
        /// <summary>What the seat is doing.</summary>
        public PokerSeatState State { get; private set; }
        /// <summary>The seated player's nickname.</summary>
        public string PlayerName { get; private set; }
        /// <summary>The seated player's city.</summary>
        public string PlayerCity { get; private set; }
        /// <summary>Chips in front of the player.</summary>
        public decimal Money { get; private set; }
        /// <summary>The player's bet in the current round.</summary>
        public decimal CurrentBet { get; private set; }
        /// <summary>The player's cards as the server shows them.</summary>
        public CardCollection Cards { get; private set; }
        /// <summary>The player's account id.</summary>
        public int PlayerID { get; private set; }
        /// <summary>Amount of the player's last action.</summary>
        public decimal LastActionAmount { get; private set; }
        /// <summary>The player's last action; the client clears it between rounds.</summary>
        public PokerPlayerActions LastAction { get; set; }
        /// <summary>Classic avatar id, -1 when the server sent none.</summary>
        public int AvatarID { get; private set; }
        /// <summary>Avatar name the server sent.</summary>
        public string AvatarName { get; private set; }
        /// <summary>Dynamic avatar id, -1 when the server sent none.</summary>
        public int DynamicAvatarID { get; private set; }
        /// <summary>The player's DrariRo level; negative when the player does not share it.</summary>
        public int DrariRoLevel { get; private set; }
        /// <summary>True for the local player's seat.</summary>
        public bool IsMe { get; private set; }
        /// <summary>The player's last activity time at the table.</summary>
        public DateTime SeatedSince { get; private set; }
        /// <summary>Connection quality the client measured for the local player.</summary>
        public int ConnectionQuality { get; set; }
        /// <summary>True when the tournament lets the player rebuy.</summary>
        public bool RebuyAllowed { get; set; }
        /// <summary>True when the tournament lets the player take the add-on.</summary>
        public bool AddonAllowed { get; set; }
    }
}
