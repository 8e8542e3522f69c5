/*
 * Works out buy-in suggestions for a poker ring-game seat. The manual path takes the table limits,
 * the player's balance and the chips already in play, and returns a suggested amount inside the
 * allowed range. The automatic path reads the table zone and decides whether a full rebuy or a
 * top-up is due, and for how much. Both paths read the player's game options from the service
 * locator and report their result in a BuyInDetails.
 */
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Localization;
using TORRILOR.Service;
using System;

namespace TORRILOR.Game.Poker
{
	public static class BuyInHelper
	{
		public static BuyInDetails GetBuyInDetails(RingGameHeader gameHeader, Money userBalance, Money balanceInPlay, bool ratHole, Money minimumBuyIn, Money maximumBuyIn)
		{
			BuyInDetails buyInDetails = new BuyInDetails();
			// The top of the range is the table maximum less what the player already has on the
			// table. For example, a 100 maximum with 30 in play gives 70.
			buyInDetails.MaximumBuyInAmount = maximumBuyIn.Amount - balanceInPlay.Amount;
			buyInDetails.MinimumBuyInAmount = minimumBuyIn.Amount;
			// This decimal is 0.05, the smallest chip room that still counts as a possible buy-in.
			// It is only used for the check below and is reassigned per currency further down.
			decimal minimumBuyInAmount = new decimal(5, 0, 0, false, 2);
			decimal num = decimal.Zero;
			decimal num2 = decimal.Zero;
			PokerGameOptions pokerGameOptions = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>().CreateProfile<PokerGameOptions>();
			// There is no room left to add chips when the stack is at or above the maximum, or
			// when fewer than 0.05 remain. The method then returns early with AllowBuyIn still
			// false. For example, a 100 maximum with 99.97 in play leaves 0.03, which triggers
			// this branch.
			if (balanceInPlay.Amount >= maximumBuyIn.Amount || maximumBuyIn.Amount - balanceInPlay.Amount < minimumBuyInAmount)
			{
				// When nothing is left, for example with 100 of 100 already in play, the full
				// table maximum is reported so the range shown is not zero or negative.
				if (buyInDetails.MaximumBuyInAmount <= decimal.Zero)
				{
					buyInDetails.MaximumBuyInAmount = maximumBuyIn.Amount;
					num = maximumBuyIn.Amount;
				}
				buyInDetails.ErrorMessage = new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.DialogBuyIn_ExceedsMaximum, new object[0]);
				return buyInDetails;
			}
			num = Math.Min(num, userBalance.Amount);
			// A custom amount is computed only when the option is on and the currency is not XXX.
			// It is either the table minimum, the remaining maximum, or a multiplier times the
			// ante for Telesina or the low stake otherwise. Fixed limit has no table-maximum
			// choice.
			if (pokerGameOptions.EnableCustomBuyInAmounts && gameHeader.Currency != TORRILOR.Game.Common.CurrencyCode.XXX)
			{
				if (gameHeader.Limit == PokerLimitType.NoLimit || gameHeader.Limit == PokerLimitType.PotLimit)
				{
					if (pokerGameOptions.CustomBuyinNoLimitAndPotLimitUseTableMinimum)
					{
						num2 = minimumBuyIn.Amount;
					}
					else if (pokerGameOptions.CustomBuyinNoLimitAndPotLimitUseTableMax)
					{
						num2 = buyInDetails.MaximumBuyInAmount;
					}
					else if (gameHeader.GameType == PokerGameType.Telesina)
					{
						num2 = (decimal)pokerGameOptions.CustomBuyinNoLimitAndPotLimit * gameHeader.Stakes.Ante;
					}
					else
					{
						num2 = (decimal)pokerGameOptions.CustomBuyinNoLimitAndPotLimit * gameHeader.Stakes.Low;
					}
				}
				else if (gameHeader.Limit == PokerLimitType.FixedLimit)
				{
					if (pokerGameOptions.CustomBuyinFixedLimitUseTableMinimum)
					{
						num2 = minimumBuyIn.Amount;
					}
					else if (gameHeader.GameType == PokerGameType.Telesina)
					{
						num2 = (decimal)pokerGameOptions.CustomBuyinFixedLimit * gameHeader.Stakes.Ante;
					}
					else
					{
						num2 = (decimal)pokerGameOptions.CustomBuyinFixedLimit * gameHeader.Stakes.Low;
					}
				}
			}
			TORRILOR.Game.Common.CurrencyCode currency = gameHeader.Currency;
			// The smallest buy-in step is 1 for Unknown or XXX currency and 0.05 for any other
			// currency.
			if (currency == TORRILOR.Game.Common.CurrencyCode.Unknown || currency == TORRILOR.Game.Common.CurrencyCode.XXX)
			{
				minimumBuyInAmount = decimal.One;
			}
			else
			{
				minimumBuyInAmount = new decimal(5, 0, 0, false, 2);
			}
			// Sitting down with nothing in play: use the table minimum for a rathole, otherwise
			// the custom amount, otherwise 4 times the minimum for fixed limit or 1.5 times it for
			// other limits. The result is clamped to the range and then to the balance. For
			// example, a minimum of 20 and a maximum of 100 give 30 in no limit, which becomes 25
			// if the balance is only 25.
			if (balanceInPlay.Amount == decimal.Zero)
			{
				if (ratHole)
				{
					buyInDetails.BuyInAmount = minimumBuyIn.Amount;
				}
				else if (num2 > decimal.Zero)
				{
					buyInDetails.BuyInAmount = num2;
				}
				else if (gameHeader.Limit == PokerLimitType.FixedLimit)
				{
					buyInDetails.BuyInAmount = new decimal(4) * minimumBuyIn.Amount;
				}
				else
				{
					buyInDetails.BuyInAmount = new decimal(15, 0, 0, false, 1) * minimumBuyIn.Amount;
				}
				buyInDetails.BuyInAmount = Math.Max(buyInDetails.BuyInAmount, minimumBuyIn.Amount);
				buyInDetails.BuyInAmount = Math.Min(buyInDetails.BuyInAmount, buyInDetails.MaximumBuyInAmount);
				buyInDetails.BuyInAmount = Math.Min(buyInDetails.BuyInAmount, userBalance.Amount);
			}
			// Adding chips to a stack already in play. This covers stacks up to the table minimum,
			// and larger stacks up to one step below the maximum. The default is the custom
			// amount, else 3 times the minimum for fixed limit, else 2 times it.
			if (balanceInPlay.Amount > decimal.Zero && balanceInPlay.Amount <= minimumBuyIn.Amount || balanceInPlay.Amount > minimumBuyIn.Amount && balanceInPlay.Amount <= maximumBuyIn.Amount - minimumBuyInAmount)
			{
				if (num2 > decimal.Zero)
				{
					buyInDetails.BuyInAmount = num2;
				}
				else if (gameHeader.Limit == PokerLimitType.FixedLimit)
				{
					buyInDetails.BuyInAmount = new decimal(3) * minimumBuyIn.Amount;
				}
				else
				{
					buyInDetails.BuyInAmount = new decimal(2) * minimumBuyIn.Amount;
				}
				// A short stack must at least reach the table minimum. With a minimum of 20 and 5
				// in play, the lower bound becomes 15, never below one step, and the 40 suggestion
				// stays at 40. Larger stacks may add as little as one step.
				if (balanceInPlay.Amount > decimal.Zero && balanceInPlay.Amount <= minimumBuyIn.Amount)
				{
					buyInDetails.MinimumBuyInAmount = minimumBuyIn.Amount - balanceInPlay.Amount;
					if (buyInDetails.MinimumBuyInAmount < minimumBuyInAmount)
					{
						buyInDetails.MinimumBuyInAmount = minimumBuyInAmount;
					}
					buyInDetails.BuyInAmount = Math.Max(buyInDetails.BuyInAmount, buyInDetails.MinimumBuyInAmount);
				}
				else
				{
					buyInDetails.MinimumBuyInAmount = minimumBuyInAmount;
				}
				buyInDetails.BuyInAmount = Math.Min(buyInDetails.BuyInAmount, buyInDetails.MaximumBuyInAmount);
				buyInDetails.BuyInAmount = Math.Min(buyInDetails.BuyInAmount, userBalance.Amount);
			}
			buyInDetails.AllowBuyIn = true;
			return buyInDetails;
		}

		/// <summary>
		/// Decides whether the seated player needs an automatic rebuy or top-up. Each precondition
		/// that fails returns the default details, which are Normal type and not allowed.
		/// </summary>
		public static BuyInDetails GetAutoRebuyDetails(PokerTableZone zone)
		{
			BuyInDetails buyInDetails = new BuyInDetails();
			if (!zone.SessionState.Check(TORRILOR.Net.SessionStateValue.Connected))
			{
				return buyInDetails;
			}
			if (zone.IsTournament)
			{
				return buyInDetails;
			}
			if (zone.Currency == TORRILOR.Game.Common.CurrencyCode.XXX || zone.Currency == TORRILOR.Game.Common.CurrencyCode.Unknown)
			{
				return buyInDetails;
			}
			if (!zone.IsSeatAssigned)
			{
				return buyInDetails;
			}
			PokerPlayer me = zone.GetMe();
			if (me == null)
			{
				return buyInDetails;
			}
			if (me.State == PokerSeatState.Reserved)
			{
				return buyInDetails;
			}
			PokerGameOptions pokerGameOptions = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>().CreateProfile<PokerGameOptions>();
			decimal num;
			// The top-up trigger level is the threshold setting times the big blind, so a
			// threshold of 10 with a big blind of 2 gives 20.
			decimal num2 = (decimal)zone.AutoTopupThreshold * zone.BigBlind;
			// For each limit, the code chooses a target stack and a top-up line, which is the
			// target less the trigger level. Non-table targets are clamped to the table range, but
			// the line uses the unclamped multiplied amount. With a 50 multiplier, a big blind of
			// 2 and a trigger of 20, the line is 100 - 20 = 80.
			switch (zone.Limit)
			{
			case PokerLimitType.FixedLimit:
				if (pokerGameOptions.AutoRebuyFixedLimitUseTableMinimum)
				{
					buyInDetails.BuyInAmount = zone.MinBuyIn;
					num = zone.MinBuyIn - num2;
				}
				else
				{
					buyInDetails.BuyInAmount = Math.Max(zone.MinBuyIn, Math.Min(zone.MaxBuyIn, (decimal)pokerGameOptions.AutoRebuyFixedLimit * zone.BigBlind));
					num = (decimal)zone.PokerGame.Options.AutoRebuyFixedLimit * zone.BigBlind - num2;
				}
				break;
			case PokerLimitType.NoLimit:
			case PokerLimitType.PotLimit:
			default:
				if (pokerGameOptions.AutoRebuyNoLimitAndPotLimitUseTableMinimum)
				{
					buyInDetails.BuyInAmount = zone.MinBuyIn;
					num = zone.MinBuyIn - num2;
				}
				else if (pokerGameOptions.AutoRebuyNoLimitAndPotLimitUseTableMax)
				{
					buyInDetails.BuyInAmount = zone.MaxBuyIn;
					num = zone.MaxBuyIn - num2;
				}
				else
				{
					buyInDetails.BuyInAmount = Math.Max(zone.MinBuyIn, Math.Min(zone.MaxBuyIn, (decimal)zone.PokerGame.Options.AutoRebuyNoLimitAndPotLimit * zone.BigBlind));
					num = (decimal)zone.PokerGame.Options.AutoRebuyNoLimitAndPotLimit * zone.BigBlind - num2;
				}
				break;
			}
			// A stack below one big blind forces a rebuy. Otherwise a top-up applies only when it
			// is enabled and the stack is at or below the line.
			if (me.Money.Amount < zone.BigBlind)
			{
				buyInDetails.BuyInType = BuyInType.AutoRebuy;
			}
			else if (pokerGameOptions.EnableAutoTopupChips && me.Money.Amount <= num)
			{
				buyInDetails.BuyInType = BuyInType.AutoTopup;
			}
			// Only the difference to the target is bought. With a target of 100, a stack of 70
			// tops up 30 and a stack of 1.5 rebuys 98.5. A non-positive difference leaves
			// AllowBuyIn false.
			if (buyInDetails.BuyInType != BuyInType.Normal)
			{
				buyInDetails.BuyInAmount = buyInDetails.BuyInAmount - me.Money.Amount;
				buyInDetails.AllowBuyIn = buyInDetails.BuyInAmount > decimal.Zero;
			}
			return buyInDetails;
		}
	}
}
