using System.ComponentModel;
using System.Globalization;

namespace TORRILOR.Game.Poker.Controllers
{
	/// <summary>
	/// One pot on the table (the main pot, a side pot, or the rake taken). Its amount is bindable,
	/// so a view showing the chips follows it.
	/// </summary>
	public class Pot : INotifyPropertyChanged
	{
		private static readonly PropertyChangedEventArgs s_AmountProperty = new PropertyChangedEventArgs("Amount");

		private decimal m_Amount;

		/// <summary>
		/// Creates a pot.
		/// </summary>
		/// <param name="amount">The chips in it.</param>
		public Pot(decimal amount)
			: this(amount, null)
		{
		}

		/// <summary>
		/// Creates a pot with a first listener of its changes.
		/// </summary>
		/// <param name="amount">The chips in it.</param>
		/// <param name="changed">Told of each change of <see cref="Amount"/>; may be null.</param>
		public Pot(decimal amount, PropertyChangedEventHandler changed)
		{
			m_Amount = amount;
			if (changed != null)
			{
				PropertyChanged += changed;
			}
		}

		/// <summary>
		/// Raised when <see cref="Amount"/> changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The chips in the pot.
		/// </summary>
		public decimal Amount
		{
			get { return m_Amount; }
			set
			{
				if (m_Amount != value)
				{
					m_Amount = value;
					PropertyChangedEventHandler handler = PropertyChanged;
					if (handler != null)
					{
						handler(this, s_AmountProperty);
					}
				}
			}
		}

		/// <summary>
		/// The amount in invariant digits, as in the wire form of <see cref="PotCollection"/>.
		/// </summary>
		public override string ToString()
		{
			return m_Amount.ToString(CultureInfo.InvariantCulture);
		}
	}
}
