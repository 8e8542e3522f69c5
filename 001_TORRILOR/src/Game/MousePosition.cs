using System.Globalization;

namespace TORRILOR.Game
{
	/// <summary>
	/// The point, in whole pixels, where the user clicked to issue an action. It travels to the
	/// server with the action in the form <see cref="ToString"/> gives.
	/// </summary>
	public struct MousePosition
	{
		/// <summary>
		/// No click: actions the client takes by itself (posting blinds, pre-actions).
		/// </summary>
		public static readonly MousePosition Empty = new MousePosition(0, 0);

		private readonly int m_X;
		private readonly int m_Y;

		/// <summary>
		/// Creates a position.
		/// </summary>
		/// <param name="x">Pixels from the left.</param>
		/// <param name="y">Pixels from the top.</param>
		public MousePosition(int x, int y)
		{
			m_X = x;
			m_Y = y;
		}

		/// <summary>
		/// The wire form: "x,y" in invariant digits, for example "120,48".
		/// </summary>
		public override string ToString()
		{
			return m_X.ToString(CultureInfo.InvariantCulture) + "," + m_Y.ToString(CultureInfo.InvariantCulture);
		}
	}
}
