using TORRILOR.Util;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// The text forms of <see cref="Money"/>, made by <see cref="FormatUtil"/>. Kept apart so
	/// that Money builds before FormatUtil does.
	/// </summary>
	public partial struct Money
	{
		/// <summary>
		/// The amount as the user sees it (<see cref="CurrencyFormat.WithoutConversion"/>).
		/// </summary>
		public override string ToString()
		{
			return FormatUtil.FormatCurrency(this);
		}

		/// <summary>
		/// The amount in the given format.
		/// </summary>
		/// <param name="format">The format.</param>
		public string ToString(CurrencyFormat format)
		{
			return FormatUtil.FormatCurrency(this, format);
		}
	}
}
