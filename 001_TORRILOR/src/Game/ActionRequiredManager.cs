using System;
using System.Collections.Generic;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Game
{
	/// <summary>
	/// Keeps which zones wait for the player to act, each until its time runs out.
	/// </summary>
	public class ActionRequiredManager : BaseTORRILORService<ActionRequiredManager>
	{
		private readonly Dictionary<Zone, DateTime> m_Deadlines = new Dictionary<Zone, DateTime>();

		internal ActionRequiredManager()
			: base(false)
		{
		}

		/// <summary>
		/// True while the zone waits for an action and its time has not run out.
		/// </summary>
		public bool IsActionRequired(Zone zone)
		{
			lock (m_Deadlines)
			{
				DateTime deadline;
				return m_Deadlines.TryGetValue(zone, out deadline) && deadline > DateTime.UtcNow;
			}
		}

		/// <summary>
		/// The zone waits for an action for at most <paramref name="timeOut"/> (zero or less: until cancelled).
		/// </summary>
		public void ActionRequiredBy(Zone zone, TimeSpan timeOut)
		{
			lock (m_Deadlines)
			{
				m_Deadlines[zone] = timeOut > TimeSpan.Zero ? DateTime.UtcNow + timeOut : DateTime.MaxValue;
			}
		}

		/// <summary>
		/// The zone no longer waits, because the action was taken (<paramref name="completed"/>) or withdrawn.
		/// </summary>
		public void CancelActionRequiredBy(Zone zone, bool completed)
		{
			lock (m_Deadlines)
			{
				m_Deadlines.Remove(zone);
			}
		}
	}
}
