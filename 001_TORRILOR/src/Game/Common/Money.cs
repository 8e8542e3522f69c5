using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// An amount in a currency. It reads as its amount wherever a decimal is expected, so table
	/// code can add and compare chip counts directly. The default value is 0 in
	/// <see cref="CurrencyCode.Unknown"/>. The text forms are in Money.Format.cs.
	/// </summary>
	[Serializable]
	public partial struct Money : IComparable<Money>, IComparable, IEquatable<Money>
	{
		private readonly CurrencyCode m_Currency;
		private readonly decimal m_Amount;

		/// <summary>
		/// Creates an amount.
		/// </summary>
		/// <param name="currency">The currency.</param>
		/// <param name="amount">The amount.</param>
		public Money(CurrencyCode currency, decimal amount)
		{
			m_Currency = currency;
			m_Amount = amount;
		}

		/// <summary>
		/// The currency.
		/// </summary>
		public CurrencyCode Currency
		{
			get { return m_Currency; }
		}

		/// <summary>
		/// The amount.
		/// </summary>
		public decimal Amount
		{
			get { return m_Amount; }
		}

		/// <summary>
		/// True if the amount is 0, whatever the currency.
		/// </summary>
		public bool IsZero
		{
			get { return m_Amount == decimal.Zero; }
		}

		/// <summary>
		/// The amount, for arithmetic and comparisons with decimals.
		/// </summary>
		public static implicit operator decimal(Money money)
		{
			return money.m_Amount;
		}

		/// <summary>
		/// Orders by amount; equal amounts in different currencies are ordered by currency, so
		/// that only equal values compare as 0.
		/// </summary>
		public int CompareTo(Money other)
		{
			int result = m_Amount.CompareTo(other.m_Amount);
			return result != 0 ? result : m_Currency.CompareTo(other.m_Currency);
		}

		/// <summary>
		/// Compares with another Money; any other object, or null, orders first.
		/// </summary>
		public int CompareTo(object obj)
		{
			return obj is Money ? CompareTo((Money)obj) : 1;
		}

		/// <summary>
		/// True for the same amount in the same currency (2.50 equals 2.5).
		/// </summary>
		public bool Equals(Money other)
		{
			return m_Currency == other.m_Currency && m_Amount == other.m_Amount;
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			return obj is Money && Equals((Money)obj);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return m_Amount.GetHashCode() ^ ((int)m_Currency << 24);
		}
	}
}
