using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using TORRILOR.Model;
using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Game
{
	/// <summary>
	/// Remembers the headers of recently closed game windows for DELETE_SPAN. Stale entries are
	/// pruned lazily on every public call, with no timer involved.
	/// </summary>
	public class WindowManager : TORRILOR.Service.BaseTORRILORService<WindowManager>, IWindowManager
	{
		#region Construction

		public WindowManager() : base(false)
		{
		}

		#endregion


		#region Close/reopen logic

		/// <summary>
		/// How long to keep the recently closed windows until they are deleted from the (cleanup) dictionary.
		/// </summary>
		public static readonly TimeSpan DELETE_SPAN = TimeSpan.FromMinutes(10);

		/// <summary>
		/// Add a GameHeader to m_ClosedHeaders.
		/// </summary>
		/// <param name="header">GameHeader of the window that was just closed.</param>
		public void Close(GameHeader header)
		{
			lock (m_ClosedHeaders)
			{
				ClearOldKeys();
				// Closing the same header again refreshes its time and restarts the ten-minute
				// window.
				m_ClosedHeaders[header] = DateTime.Now;
			}
		}

		/// <summary>
		/// Clear all entries of m_ClosedHeaders.
		/// </summary>
		public void ClearAllClosed()
		{
			lock (m_ClosedHeaders)
			{
				ClearOldKeys();
				m_ClosedHeaders.Clear();
			}
		}

		public void ClearClosed(GameHeader header)
		{
			lock (m_ClosedHeaders)
			{
				ClearOldKeys();
				m_ClosedHeaders.Remove(header);
			}
		}

		public bool IsRecentlyClosed(GameHeader header)
		{
			lock (m_ClosedHeaders)
			{
				ClearOldKeys();
				// Expiry uses a strict greater-than: a window closed at 12:00:00 still counts as
				// recently closed at exactly 12:10:00.
				return m_ClosedHeaders.ContainsKey(header);
			}
		}

		/// <summary>
		/// Removes the closed headers older than DELETE_SPAN.
		/// </summary>
		private void ClearOldKeys()
		{
			List<GameHeader> keys;
			// Expired keys are collected first and removed afterwards, because removing from a
			// Dictionary while enumerating it throws InvalidOperationException.
			if (GetExpiredHeaders(out keys))
			{
				foreach (var key in keys)
					m_ClosedHeaders.Remove(key);
			}
		}

		/// <summary>
		/// Grab the GameHeaders from m_ClosedHeaders whose age is
		/// greater than DELETE_SPAN.
		/// </summary>
		/// <param name="keys">The list of expired headers, or null if there are none.</param>
		/// <returns>true if any header has expired.</returns>
		private bool GetExpiredHeaders(out List<GameHeader> keys)
		{
			// create a list of old, recently closed windows
			keys = null;
			foreach (var pair in m_ClosedHeaders)
				if (DateTime.Now - pair.Value > DELETE_SPAN)
				{
					if (keys == null)
						keys = new List<GameHeader>();
					keys.Add(pair.Key);
				}
			return keys != null;
		}

		/// <summary>
		/// Stores the headers of the games that have been closed and the time at which
		/// they were closed.
		/// </summary>
		private readonly Dictionary<GameHeader, DateTime> m_ClosedHeaders = new Dictionary<GameHeader, DateTime>();
		#endregion
	}
}
