using System;
using System.Text;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Game.Poker.Controllers
{
	/// <summary>
	/// The pots of a table in server order: the main pot first, then the side pots.
	/// </summary>
	public class PotCollection : BindableList<Pot>
	{
		/// <summary>
		/// The character between the pots in the wire form.
		/// </summary>
		public const char SEPARATOR = '|';

		/// <summary>
		/// Creates an empty collection; changes of its pots are passed on as changes of the list.
		/// </summary>
		public PotCollection()
			: base(true)
		{
		}

		/// <summary>
		/// Reads the pots of a table state message: the amounts in invariant digits, main pot
		/// first, separated by '|' (for example "120.50|40|15"). Blanks around an amount are
		/// ignored. A missing or unreadable amount keeps its place as an empty pot, so that pot
		/// numbers still match the server's; trailing empty places are dropped. Null or blank
		/// text gives no pots.
		/// </summary>
		/// <param name="text">The wire form.</param>
		public static PotCollection Parse(string text)
		{
			PotCollection pots = new PotCollection();
			if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
			{
				return pots;
			}

			string[] parts = text.Split(SEPARATOR);
			int count = parts.Length;
			while (count > 0 && parts[count - 1].Trim().Length == 0)
			{
				--count;
			}
			for (int i = 0; i < count; ++i)
			{
				pots.Add(new Pot(ConvertUtil.ToDecimalInvariant(parts[i], decimal.Zero)));
			}
			return pots;
		}

		/// <summary>
		/// Makes this collection hold the amounts of <paramref name="source"/> from
		/// <paramref name="startIndex"/> on. Pots already here are updated in place, so views
		/// bound to them follow; extra ones are removed and missing ones added.
		/// </summary>
		/// <param name="source">The pots to copy; null counts as none.</param>
		/// <param name="startIndex">The first pot of the source to take (1 skips the main pot).</param>
		public void Set(PotCollection source, int startIndex)
		{
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex");
			}
			Pot[] wanted = source != null ? source.ToArray() : new Pot[0];
			int count = Math.Max(0, wanted.Length - startIndex);

			BeginUpdate();
			try
			{
				while (Count > count)
				{
					RemoveAt(Count - 1);
				}
				for (int i = 0; i < count; ++i)
				{
					decimal amount = wanted[startIndex + i].Amount;
					if (i < Count)
					{
						this[i].Amount = amount;
					}
					else
					{
						Add(new Pot(amount));
					}
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// The wire form <see cref="Parse"/> reads.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			foreach (Pot pot in ToArray())
			{
				if (text.Length > 0)
				{
					text.Append(SEPARATOR);
				}
				text.Append(pot.ToString());
			}
			return text.ToString();
		}
	}
}
