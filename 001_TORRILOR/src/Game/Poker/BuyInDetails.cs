/*
 * Carries the result of a buy-in calculation: whether a buy-in is allowed, the suggested amount,
 * the allowed range, how the buy-in was triggered and an error message. The calculations fill it
 * in field by field, and callers read it back through plain get/set properties.
 */
using TORRILOR.Localization;

namespace TORRILOR.Game.Poker
{
	public class BuyInDetails
	{
		private bool m_AllowBuyIn;

		private decimal m_BuyInAmount;

		private BuyInType m_BuyInType;

		private TranslatedText m_ErrorMessage;

		private decimal m_MaximumBuyInAmount;

		private decimal m_MinimumBuyInAmount;

		/// <summary>
		/// The defaults describe a refused normal buy-in with zero amounts and no error text. Every
		/// early return from the calculations hands back exactly this state.
		/// </summary>
		public BuyInDetails()
		{
			this.m_AllowBuyIn = false;
			this.m_BuyInAmount = decimal.Zero;
			this.m_BuyInType = BuyInType.Normal;
			this.m_ErrorMessage = new TranslatedText(TranslationId.EmptyString, new object[0]);
			this.m_MaximumBuyInAmount = decimal.Zero;
			this.m_MinimumBuyInAmount = decimal.Zero;
		}

		public bool AllowBuyIn
		{
			get
			{
				return this.m_AllowBuyIn;
			}
			set
			{
				this.m_AllowBuyIn = value;
			}
		}

		public decimal BuyInAmount
		{
			get
			{
				return this.m_BuyInAmount;
			}
			set
			{
				this.m_BuyInAmount = value;
			}
		}

		public BuyInType BuyInType
		{
			get
			{
				return this.m_BuyInType;
			}
			set
			{
				this.m_BuyInType = value;
			}
		}

		public TranslatedText ErrorMessage
		{
			get
			{
				return this.m_ErrorMessage;
			}
			set
			{
				this.m_ErrorMessage = value;
			}
		}

		public decimal MaximumBuyInAmount
		{
			get
			{
				return this.m_MaximumBuyInAmount;
			}
			set
			{
				this.m_MaximumBuyInAmount = value;
			}
		}

		public decimal MinimumBuyInAmount
		{
			get
			{
				return this.m_MinimumBuyInAmount;
			}
			set
			{
				this.m_MinimumBuyInAmount = value;
			}
		}
	}
}
