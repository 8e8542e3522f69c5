/*
 * Holds serializable details of one player's poker session: table description, start time, buy-in
 * text, event, game, limit and currency types, seat count and the hands played. The Set methods
 * derive the stored strings and enums from a table zone, a tournament header or a raw currency
 * value. SetCurrencyType reads EventType, so EventType must be set first. SetBuyin with a table
 * zone reads CurrencyType and LimitType, so those must be set before it.
 */
using System;
using System.Collections.Generic;

using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;

using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker
{
    [Serializable]
    public class PlayerSession
    {
        /// <summary>
        /// The currency symbol goes before both amounts: symbol "$" with 1 and 2 gives "$1/$2", and
        /// an empty symbol gives "1/2".
        /// </summary>
        const string FormatString = "{0}{1}/{0}{2}";
        
        /// <summary>
        /// Excluded from serialization, so a deserialized session starts with this false.
        /// </summary>
        [NonSerialized]
        public bool IsFinished;
        
        public PlayerSession()
        {
            PlayerHandList = new List<PlayerHand>();
        }

        public string TableDesc
        {
            get;
            set;
        }
        
        public DateTime StartTime
        {
            get;
            set;
        }
        
        public string BuyIn
        {
            get;
            set;
        }
        
        public List<PlayerHand> PlayerHandList
        {
            get;
            set;
        }

        public PokerEventType EventType
        {
            get;
            set;
        }
        
        public PokerGameType GameType
        {
            get;
            set;
        }
        
        public PokerLimitType LimitType
        {
            get;
            set;
        }
        
        public PokerCurrencyType CurrencyType
        {
            get;
            set;
        }
        
        public int MaxPlayersPerTable
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new hand list, but the PlayerHand objects inside it are shared with the source,
        /// so changing a hand shows in both copies; IsFinished is not carried over.
        /// </summary>
        public PlayerSession Copy()
        {
            return new PlayerSession()
            {
                TableDesc = this.TableDesc,
                StartTime = this.StartTime,
                BuyIn = this.BuyIn,
                PlayerHandList = new List<PlayerHand>(this.PlayerHandList),
                EventType = this.EventType,
                GameType = this.GameType,
                LimitType = this.LimitType,
                CurrencyType = this.CurrencyType,
                MaxPlayersPerTable = this.MaxPlayersPerTable                
            };
        }

        public void SetBuyin(PokerTableZone tableZone)
        {
            // The symbol stays empty for play money, tickets and other non-cash types, so the
            // buy-in is plain numbers.
            string currencySymbol = string.Empty;
            if (CurrencyType == PokerCurrencyType.Cash || CurrencyType == PokerCurrencyType.RealMoney)
            {
                currencySymbol = Service.BaseTORRILORService<Common.CurrencyConversionService>.FromService.GetCurrencySymbol(tableZone.Currency);
            }
            // Fixed limit shows low stake over high stake; every other limit shows small blind
            // over low stake.
            if (LimitType == PokerLimitType.FixedLimit)
            {
                BuyIn = string.Format(FormatString, currencySymbol, tableZone.PokerController.LowStake, tableZone.PokerController.HiStake);  
            }
            else
            {
                BuyIn = string.Format(FormatString, currencySymbol, tableZone.PokerController.SmallBlind, tableZone.PokerController.LowStake); 
            }
        }

        public void SetBuyin(TournamentHeader header)
        {
            // The tournament buy-in is the entry's text alone, with no currency symbol.
            this.BuyIn = header.Entry.ToString();
        }

        public void SetTableDescription(string tableDesc, int tableId)
        {
            // The id is appended only when positive and not already present as a substring:
            // ("Table", 7) gives "Table/7", while ("Table 7", 7) and ("Table 17", 7) stay
            // unchanged.
            if (tableId > 0 && !tableDesc.Contains(tableId.ToString()))
            {
                TableDesc = string.Format("{0}/{1}", tableDesc, tableId); 
            }
            else
            {
                TableDesc = tableDesc; 
            }
        }

        /// <summary>
        /// cur must hold a CurrencyCode for Ring events and an EntryType for any other event type.
        /// </summary>
        public void SetCurrencyType(object cur)
        {
            if (this.EventType == PokerEventType.Ring)
            {
                if (CurrencyUtil.IsPlayMoney((CurrencyCode)cur))
                {
                    CurrencyType = PokerCurrencyType.PlayMoney;
                }
                else
                {
                    CurrencyType = PokerCurrencyType.RealMoney;
                }
            }
            else
            {
                // TICKETCASH counts as Cash, and an EntryType not listed leaves CurrencyType
                // unchanged.
                switch ((EntryType)cur)
                {
                    case EntryType.TICKETCASH:
                    case EntryType.CASH:
                        CurrencyType = PokerCurrencyType.Cash;
                        break;
                    case EntryType.TICKET:
                        CurrencyType = PokerCurrencyType.Ticket;
                        break;
                    case EntryType.GOLDCARDS:
                        CurrencyType = PokerCurrencyType.GoldCards;
                        break;
                    case EntryType.CAKESLICES:
                        CurrencyType = PokerCurrencyType.GoldChips;
                        break;
                    case EntryType.FREEROLL:
                        CurrencyType = PokerCurrencyType.Freeroll;
                        break;
                }
            }
        }
    }
}
