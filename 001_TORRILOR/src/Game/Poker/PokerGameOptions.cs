using System.Collections.Generic;
using System.Linq;
using TORRILOR.Game.Common;
using TORRILOR.Skinning.Theme;

namespace TORRILOR.Game.Poker
{
    /// <summary>
    /// The poker table options of a profile: chat, buy-in and rebuy amounts, blinds and mucking,
    /// hand history and the preferred seats.
    /// </summary>
    public class PokerGameOptions : GameOptionsProfile
    {
        private const string CAT = "PokerGame";

        /// <summary>
        /// For each table size (2 to 10) a row that covers the ten places of the table layout once:
        /// first the place of each of the table's seats, then the places it has no seat at.
        /// </summary>
        public static readonly Dictionary<int, int[]> SeatMappings = CreateSeatMappings();

        /// <summary>Creates a profile without storage.</summary>
        public PokerGameOptions()
        {
        }

        /// <summary>How much dealer chat the table shows.</summary>
        public DealerChatMode DealerChatMode { get { return Get(CAT, "DealerChatMode", DealerChatMode.Everything); } set { Set(CAT, "DealerChatMode", value); } }
        /// <summary>Shows players' chat.</summary>
        public bool EnablePlayerChat { get { return Get(CAT, "EnablePlayerChat", true); } set { Set(CAT, "EnablePlayerChat", value); } }
        /// <summary>Shows observers' chat.</summary>
        public bool EnableObserverChat { get { return Get(CAT, "EnableObserverChat", true); } set { Set(CAT, "EnableObserverChat", value); } }
        /// <summary>Shows chat at tournament tables.</summary>
        public bool EnableTournamentChat { get { return Get(CAT, "EnableTournamentChat", true); } set { Set(CAT, "EnableTournamentChat", value); } }
        /// <summary>Mucks losing hands without asking.</summary>
        public bool AlwaysAutoMuck { get { return Get(CAT, "AlwaysAutoMuck", true); } set { Set(CAT, "AlwaysAutoMuck", value); } }
        /// <summary>Posts blinds without asking.</summary>
        public bool AlwaysPostBlinds { get { return Get(CAT, "AlwaysPostBlinds", false); } set { Set(CAT, "AlwaysPostBlinds", value); } }
        /// <summary>Waits for the big blind when first seated.</summary>
        public bool AlwaysWaitForBigBlind { get { return Get(CAT, "AlwaysWaitForBigBlind", true); } set { Set(CAT, "AlwaysWaitForBigBlind", value); } }
        /// <summary>Seats the player in the preferred seat.</summary>
        public bool AlwaysSeatMeInSeatEnabled { get { return Get(CAT, "AlwaysSeatMeInSeatEnabled", false); } set { Set(CAT, "AlwaysSeatMeInSeatEnabled", value); } }
        /// <summary>Uses the custom buy-in amounts below.</summary>
        public bool EnableCustomBuyInAmounts { get { return Get(CAT, "EnableCustomBuyInAmounts", false); } set { Set(CAT, "EnableCustomBuyInAmounts", value); } }
        /// <summary>Buy-in at no-limit and pot-limit tables, in big blinds.</summary>
        public int CustomBuyinNoLimitAndPotLimit { get { return Get(CAT, "CustomBuyinNoLimitAndPotLimit", 100); } set { Set(CAT, "CustomBuyinNoLimitAndPotLimit", value); } }
        /// <summary>Buys in with the table minimum at no-limit and pot-limit tables.</summary>
        public bool CustomBuyinNoLimitAndPotLimitUseTableMinimum { get { return Get(CAT, "CustomBuyinNoLimitAndPotLimitUseTableMinimum", false); } set { Set(CAT, "CustomBuyinNoLimitAndPotLimitUseTableMinimum", value); } }
        /// <summary>Buys in with the table maximum at no-limit and pot-limit tables.</summary>
        public bool CustomBuyinNoLimitAndPotLimitUseTableMax { get { return Get(CAT, "CustomBuyinNoLimitAndPotLimitUseTableMax", false); } set { Set(CAT, "CustomBuyinNoLimitAndPotLimitUseTableMax", value); } }
        /// <summary>Buy-in at fixed-limit tables, in big blinds.</summary>
        public int CustomBuyinFixedLimit { get { return Get(CAT, "CustomBuyinFixedLimit", 20); } set { Set(CAT, "CustomBuyinFixedLimit", value); } }
        /// <summary>Buys in with the table minimum at fixed-limit tables.</summary>
        public bool CustomBuyinFixedLimitUseTableMinimum { get { return Get(CAT, "CustomBuyinFixedLimitUseTableMinimum", false); } set { Set(CAT, "CustomBuyinFixedLimitUseTableMinimum", value); } }
        /// <summary>Rebuys automatically when the chips run out.</summary>
        public bool EnableAutoRebuy { get { return Get(CAT, "EnableAutoRebuy", false); } set { Set(CAT, "EnableAutoRebuy", value); } }
        /// <summary>Tops up chips automatically.</summary>
        public bool EnableAutoTopupChips { get { return Get(CAT, "EnableAutoTopupChips", false); } set { Set(CAT, "EnableAutoTopupChips", value); } }
        /// <summary>Rebuy at no-limit and pot-limit tables, in big blinds.</summary>
        public int AutoRebuyNoLimitAndPotLimit { get { return Get(CAT, "AutoRebuyNoLimitAndPotLimit", 100); } set { Set(CAT, "AutoRebuyNoLimitAndPotLimit", value); } }
        /// <summary>Rebuys the table minimum at no-limit and pot-limit tables.</summary>
        public bool AutoRebuyNoLimitAndPotLimitUseTableMinimum { get { return Get(CAT, "AutoRebuyNoLimitAndPotLimitUseTableMinimum", false); } set { Set(CAT, "AutoRebuyNoLimitAndPotLimitUseTableMinimum", value); } }
        /// <summary>Rebuys the table maximum at no-limit and pot-limit tables.</summary>
        public bool AutoRebuyNoLimitAndPotLimitUseTableMax { get { return Get(CAT, "AutoRebuyNoLimitAndPotLimitUseTableMax", false); } set { Set(CAT, "AutoRebuyNoLimitAndPotLimitUseTableMax", value); } }
        /// <summary>Rebuy at fixed-limit tables, in big blinds.</summary>
        public int AutoRebuyFixedLimit { get { return Get(CAT, "AutoRebuyFixedLimit", 20); } set { Set(CAT, "AutoRebuyFixedLimit", value); } }
        /// <summary>Rebuys the table minimum at fixed-limit tables.</summary>
        public bool AutoRebuyFixedLimitUseTableMinimum { get { return Get(CAT, "AutoRebuyFixedLimitUseTableMinimum", false); } set { Set(CAT, "AutoRebuyFixedLimitUseTableMinimum", value); } }
        /// <summary>Saves hand histories to files.</summary>
        public bool HandHistroy_SaveEnabled { get { return Get(CAT, "HandHistroy_SaveEnabled", true); } set { Set(CAT, "HandHistroy_SaveEnabled", value); } }
        /// <summary>Folder the hand history files go to.</summary>
        public string HandHistroy_DestinationFolder { get { return Get(CAT, "HandHistroy_DestinationFolder", string.Empty); } set { Set(CAT, "HandHistroy_DestinationFolder", value); } }

        /// <summary>
        /// The preferred seat for a layout and table size, 0 when none is chosen.
        /// </summary>
        public int GetPreferredSeat(SeatingPlan plan, int maxSeats)
        {
            return Get(CAT, "PreferredSeat_" + plan + "_" + maxSeats, 0);
        }

        /// <summary>
        /// Stores the preferred seat for a layout and table size.
        /// </summary>
        public void SetPreferredSeat(SeatingPlan plan, int maxSeats, int seatNo)
        {
            Set(CAT, "PreferredSeat_" + plan + "_" + maxSeats, seatNo);
        }

        private static Dictionary<int, int[]> CreateSeatMappings()
        {
            // Seats are spread evenly round the ten places, seat 1 on place 0; the places left
            // follow in their order.
            var mappings = new Dictionary<int, int[]>();
            for (int size = 2; size <= 10; ++size)
            {
                int[] places = new int[size];
                for (int i = 0; i < size; ++i)
                    places[i] = i * 10 / size;
                mappings.Add(size, places.Concat(Enumerable.Range(0, 10).Except(places)).ToArray());
            }
            return mappings;
        }
    }
}
