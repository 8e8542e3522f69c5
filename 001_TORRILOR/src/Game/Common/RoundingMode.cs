namespace TORRILOR.Game.Common
{
	/// <summary>
	/// RoundUpToNearest is 0, so default(RoundingMode) rounds half up rather than using Banking.
	/// </summary>
	public enum RoundingMode
	{
		/// <summary>
		/// Rounds to the nearest 'currency fraction', if it is 50% exactly, then rounds up
		/// </summary>
		RoundUpToNearest,
		/// <summary>
		/// Rounds up
		/// </summary>
		RoundUp,
		/// <summary>
		/// Rounds to the nearest 'currency fraction', if it is 50% exactly, then rounds down
		/// </summary>
		RoundDown,
		/// <summary>
		/// Rounds to nearest, if it is 50% exactly, then rounds so that the result would be "BETTER"<br />
		/// This method only works for up to two decimal places. <br />
		/// To round to "worse" simply add or subtract one tenth of a cent from
		/// the number being rounded before rounding with this method.  <br />
		/// Example:  -95.465 becomes -95.47  and  95.5351 becomes 95.54
		/// </summary>
		Banking
	}
}
