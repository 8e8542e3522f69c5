using System;
using System.Collections.Generic;
using TORRILOR.Model;

namespace TORRILOR.Game
{
	/// <summary>
	/// A recorded hand: the table messages of one hand in the order they came, each stamped with
	/// the milliseconds since the hand started. A table zone records it while the hand runs and
	/// ends it when the next hand starts; a <see cref="GameReplayer"/> plays it back.
	/// </summary>
	public class ReplayScript
	{
		/// <summary>
		/// A script with no table and no actions.
		/// </summary>
		public static readonly ReplayScript Empty = new ReplayScript(null, true);

		private readonly ZoneHeader m_BasedOn;
		private readonly List<ReplayAction> m_Actions = new List<ReplayAction>();
		private readonly object m_Lock = new object();
		private bool m_bEnded;

		/// <summary>
		/// Starts an empty script of a table.
		/// </summary>
		/// <param name="basedOn">The header of the table the hand is played at.</param>
		public ReplayScript(ZoneHeader basedOn)
			: this(basedOn, false)
		{
		}

		private ReplayScript(ZoneHeader basedOn, bool ended)
		{
			m_BasedOn = basedOn;
			m_bEnded = ended;
			ID = string.Empty;
			Title = string.Empty;
		}

		/// <summary>
		/// The hand id.
		/// </summary>
		public string ID { get; set; }

		/// <summary>
		/// The title shown for the replay.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// The header of the table the hand was played at.
		/// </summary>
		public ZoneHeader BasedOnZoneHeader
		{
			get { return m_BasedOn; }
		}

		/// <summary>
		/// The length of the hand: one millisecond past the last action, so that every action lies
		/// before it; 0 when there is none.
		/// </summary>
		public uint LengthMilliseconds
		{
			get
			{
				lock (m_Lock)
				{
					return m_Actions.Count > 0 ? m_Actions[m_Actions.Count - 1].TimeStamp + 1 : 0;
				}
			}
		}

		/// <summary>
		/// Appends an action. Actions keep time order: one stamped before the last is moved to
		/// the last one's time.
		/// </summary>
		/// <param name="action">The recorded message.</param>
		/// <exception cref="InvalidOperationException">The script has ended.</exception>
		public void Add(ReplayAction action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			lock (m_Lock)
			{
				if (m_bEnded)
				{
					throw new InvalidOperationException("The replay script has ended");
				}
				if (m_Actions.Count > 0 && action.TimeStamp < m_Actions[m_Actions.Count - 1].TimeStamp)
				{
					action = new ReplayAction(action.Phase, m_Actions[m_Actions.Count - 1].TimeStamp, action.MsgID, action.Params);
				}
				m_Actions.Add(action);
			}
		}

		/// <summary>
		/// Ends the recording: no action can be added after it.
		/// </summary>
		public void End()
		{
			lock (m_Lock)
			{
				m_bEnded = true;
			}
		}

		/// <summary>
		/// The first action that opens the named phase ("Flop", "Turn", ...), compared without
		/// case, or null.
		/// </summary>
		/// <param name="name">The phase name.</param>
		public ReplayAction FindNamedAction(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			lock (m_Lock)
			{
				return m_Actions.Find(a => string.Equals(a.Phase, name, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// The actions stamped from <paramref name="fromMilliseconds"/> (included) up to
		/// <paramref name="toMilliseconds"/> (excluded), in order, so that consecutive ranges
		/// play each action once. A range that runs backwards holds nothing.
		/// </summary>
		/// <param name="fromMilliseconds">The start, included.</param>
		/// <param name="toMilliseconds">The end, excluded.</param>
		public IEnumerable<ReplayAction> GetActionTimeRange(uint fromMilliseconds, uint toMilliseconds)
		{
			lock (m_Lock)
			{
				return m_Actions.FindAll(a => a.TimeStamp >= fromMilliseconds && a.TimeStamp < toMilliseconds);
			}
		}
	}
}
