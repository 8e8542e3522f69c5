/*
 * Holds a session's host, current and previous state, ping and quality as bindable properties
 * whose internal setters notify only on a real change. Entering Connected switches notifications
 * to asynchronous background delivery, and any other state switches them back to synchronous
 * normal priority. UpdateQuality turns the time since the last receive into a 0 to 100 score.
 */
using System;
using System.Linq;

using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Net
{
	/// <summary>
	/// Represents state of network session and provides a way 
	/// to notify for changes.
	/// </summary>
	public class SessionStateInfo : BindableObject
	{
		private HostAndPort m_HostInfo;
		private volatile SessionStateValue m_State;
		/// <summary>
		/// Starts as Unknown and only takes a real value after the first State change.
		/// </summary>
		private volatile SessionStateValue m_OldState;
		private int m_Quality;
		private int m_Ping;

		public SessionStateInfo(SessionStateValue s)
		{
			m_HostInfo = new HostAndPort();
			m_OldState = SessionStateValue.Unknown;
			m_State = s;
			m_Ping = 0;
			m_Quality = 0;
		}

		/// <summary>
		/// Shared instances: anything in the assembly that sets their internal properties changes
		/// them for every user.
		/// </summary>
		public static readonly SessionStateInfo Empty = new SessionStateInfo(SessionStateValue.Disconnected);
		public static readonly SessionStateInfo AlwaysConnected = new SessionStateInfo(SessionStateValue.Connected);

		private static readonly BindableObjectProperty s_HostInformationProperty = BindableObjectProperty.Create("HostInformation");
		private static readonly BindableObjectProperty s_StateProperty = BindableObjectProperty.Create("State");
		private static readonly BindableObjectProperty s_PreviousStateProperty = BindableObjectProperty.Create("PreviousState");
		private static readonly BindableObjectProperty s_PingProperty = BindableObjectProperty.Create("Ping");
		private static readonly BindableObjectProperty s_QualityProperty = BindableObjectProperty.Create("Quality");

		public HostAndPort HostInformation
		{
			get { return m_HostInfo; }
			internal set
			{
				if (m_HostInfo != value)
				{
					m_HostInfo = value;

					RaisePropertyChanged(s_HostInformationProperty);
				}
			}
		}

		public SessionStateValue State
		{
			get { return m_State; }
			internal set
			{
				if (m_State != value)
				{
					// The old value is saved before the new one is stored, so both notifications
					// see a consistent pair.
					m_OldState = m_State;
					m_State = value;
					RaisePropertyChanged(s_StateProperty);
					RaisePropertyChanged(s_PreviousStateProperty);

					// If the session state is connected, we should
					// raise changes on a separate thread to nit interfere with
					// network recv and send threads.
					if (m_State == SessionStateValue.Connected)
					{
						BindingSyncMode = BindingSyncMode.Async;
						BindingSyncPriority = SynchronizationPriority.Background;	// Raise changed on the lowest possible priority for bindings.
					}
					else
					{
						BindingSyncMode = BindingSyncMode.Sync;
						BindingSyncPriority = SynchronizationPriority.Normal;
					}
				}
			}
		}

		public SessionStateValue PreviousState { get { return m_OldState; } }

		public int Ping
		{
			get { return m_Ping; }
			internal set { this.RaisePropertyIFChanged(ref m_Ping, value, s_PingProperty); }
		}
		public int Quality
		{
			get { return m_Quality; }
			internal set { this.RaisePropertyIFChanged(ref m_Quality, value, s_QualityProperty); }
		}

		public bool Check(SessionStateValue state)
		{
			return m_State == state;
		}
		public bool IsConnected
		{
			get { return Check(SessionStateValue.Connected); }
		}

		/// <summary>
		/// Under 18 s the score falls linearly from 100 to 80, then from 80 to 0 over the next 300
		/// s: 0 s gives 100, 9 s gives 90, 168 s gives 40, and 318 s or more gives 0.
		/// </summary>
		public void UpdateQuality(TimeSpan lastSendDelta, TimeSpan lastReceiveDelta)
		{
			if (lastReceiveDelta.TotalSeconds < 18)
			{
				// [0 .. 20] + 80
				Quality = (int)Math.Floor(80 + Math.Max(0, 20 - (lastReceiveDelta.TotalSeconds / 18) * 20));
			}
			else
			{
				// [80 .. 0]
				Quality = (int)Math.Floor(Math.Max(0, 80 - ((lastReceiveDelta.TotalSeconds - 18) / 300) * 80));
			}
		}
		public override string ToString()
		{
			return string.Format("{0} Quality: {1}% Ping: {2}ms", m_State, m_Quality, m_Ping);
		}
	}
}
