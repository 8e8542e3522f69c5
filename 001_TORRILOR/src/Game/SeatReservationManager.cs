/*
 * Tracks seats offered to the user on game zones, each of which can be accepted or declined until
 * its buy-in timeout runs out. AddSeatReservation hooks the zone's state-change event, inserts a
 * new record at the front of a bindable list and raises SeatOffered asynchronously. A one-second
 * timer, created or disposed by SetupTimer depending on whether any record is still active, counts
 * down each record's TimeOut and expires it. Accept opens the zone through GameLobby. Decline
 * queues a buy-in cancel and closes a zone that no view shows. When a zone closes, its records are
 * marked expired or declined. All list changes happen under one SyncLock, which the timer callback
 * also takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Util;

using TORRILOR.Util.Collections;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Lobby;
using TORRILOR.Threading;


namespace TORRILOR.Game
{
	public class SeatReservationManager : TORRILOR.Service.BaseTORRILORService<SeatReservationManager>
	{
		/// <summary>
		/// Raised asynchronously with the new record after AddSeatReservation has released the
		/// lock.
		/// </summary>
		public event OfferSeatEvent					SeatOffered;

		public SeatReservationManager() : base(true)
		{
			m_Lock							= new TORRILOR.Threading.SyncLock("Sync SeatReservationManager");
			m_OfferedSeats					= new BindableList<OfferedSeatRecord>(true);
		}		
		
		/// <summary>
		/// Newest offers come first, because AddSeatReservation inserts at index 0.
		/// </summary>
		public TORRILOR.Util.Collections.ReadOnlyBindableList<OfferedSeatRecord>
										OffererSeats					{ get { return m_OfferedSeats.ReadOnly; } }

		public void						Accept(															OfferedSeatRecord offer)
		{
			using (m_Lock.SafeEnter())
			{
				// The timer callback counts down and expires offers under this same lock, so it
				// cannot run between this check and the removal below.
				if ( offer.OfferTimeOut.IsExpired )
					throw new InvalidOperationException("offer already expired");

				// After removal, neither the timer nor the zone-close handler scans this record
				// again, so this is its last state change in this class.
				offer.OfferState			= OfferedSeatState.WaitingUserInput;
				m_OfferedSeats.Remove(offer);
				DebugUtil.AssertNotNull(TORRILORApplication.Current.GetService<GameLobby>().Open(offer.Header));
			}
		}
		public void						Decline(														OfferedSeatRecord offer)
		{
			using (m_Lock.SafeEnter())
			{
				offer.OfferState			= OfferedSeatState.Declined;
				m_OfferedSeats.Remove(offer);
				
				var gm					= TORRILORApplication.Current.GetService<GameManager>();
				var zone				= gm.OpenZoneOnly(offer.Header, NamedArgumentList.Empty);
				DebugUtil.AssertNotNull(zone);

				// The cancel is queued before the zone may be closed below, so it reaches a zone
				// that is still open.
				zone.QueueGameCommand(new Game.Poker.Poker_CancelBuyInCmd());

				// we need to close the zone, since we created just for WaitList
				if ( gm.FindAllViews(zone).Count == 0 )
					zone.Close("no views open, declined offered seat");
			}
		}

		/// <summary>
		/// zone is only asserted; a null zone would still fail at the event hookup below.
		/// </summary>
		public OfferedSeatRecord		AddSeatReservation(												Zone zone, Game.Poker.Controllers.BuyinInfo buyIn)
		{
			DebugUtil.AssertNotNull(zone);

			OfferedSeatRecord		retRecord	= null;

			using (m_Lock.SafeEnter())
			{
				// need to add event handler before adding the wait list record to Records,
				// since the UI has enumerator for Records and the UI will handle the event when the Element is added
				zone.OnZoneStateChanged -= OnZoneStateChanged;
				// Unsubscribing first means a zone offered twice still has a single handler, so
				// one close is handled once.
				zone.OnZoneStateChanged += OnZoneStateChanged;

				retRecord				= new OfferedSeatRecord(zone.Header, buyIn);
				m_OfferedSeats.Insert(0, retRecord);
			}

			// SetupTimer takes the lock itself and starts the timer if none runs, because the new
			// record is InitialOffering.
			SetupTimer();

			EventHelper.RaiseAsync(SeatOffered, retRecord);
			return retRecord;
		}

		/// <summary>
		/// Acts only on Closing or Closed, and unsubscribes on the first of these, so a Closing
		/// followed by a Closed is handled once.
		/// </summary>
		private void					OnZoneStateChanged(												object sender, EventArgs args)
		{
			var zone			= sender as Zone;
			DebugUtil.AssertNotNull(zone);
			var state			= zone.ZoneState;
			if ( state == ZoneState.Closing || state == ZoneState.Closed )
			{
				zone.OnZoneStateChanged -= OnZoneStateChanged;

				using (m_Lock.SafeEnter())
				{
					// create copy of records to avoid concurrent modification of m_OfferedSeats on another thread
					OfferedSeatRecord		record		= null;
					var						copy		= new List<OfferedSeatRecord>(m_OfferedSeats);
					for ( int i = 0; i < copy.Count; i++ )
					{
						record						= copy[i];

						// Every record with this zone header is updated, not just the first one
						// found.
						if ( record.Header.Equals(zone.Header) )
						{
							switch ( record.OfferState )
							{
							// Open offers become Expired. Any other state, Expired included,
							// becomes Declined, which OnUpdateOfferedSeats removes the next time
							// it runs.
							case OfferedSeatState.InitialOffering:
							case OfferedSeatState.WaitingUserInput:
								record.OfferState	= OfferedSeatState.Expired;
								break;
							default:
								record.OfferState	= OfferedSeatState.Declined;
								break;
							}
						}
					}


				}
			}
		}

		/// <summary>
		/// Keeps the timer only while some record is InitialOffering or WaitingUserInput. For
		/// example, a list holding only Expired records stops and disposes the timer, and the next
		/// active offer creates a new one.
		/// </summary>
		private void					SetupTimer()
		{
			using (m_Lock.SafeEnter())
			{
				bool				stopTimer			= false;

				if ( m_OfferedSeats.IsEmpty )
					stopTimer					= true;
				else
				{
					stopTimer					= true;

					// The loop ends at the first active record found.
					for ( int i = 0; stopTimer && i < m_OfferedSeats.Count; i++ )
					{
						var			state			= m_OfferedSeats[i].OfferState;
						switch ( state )
						{
						case OfferedSeatState.InitialOffering:
						case OfferedSeatState.WaitingUserInput:
							stopTimer			= false;
							break;
						}
					}
				}

				if ( stopTimer )
				{
					if ( m_OfferUpdateTimer != null )
					{
						m_OfferUpdateTimer.Enable	= false;
						m_OfferUpdateTimer.Dispose();
						m_OfferUpdateTimer			= null;
					}
				}
				else if ( m_OfferUpdateTimer == null )
				{
					m_OfferUpdateTimer		= new GenericSafeTimer("WaitList update timer", OnUpdateOfferedSeats, TimeSpan.FromSeconds(1));
					m_OfferUpdateTimer.Behaviour			= SafeTimer.ReentrantBehaviour.Ignore;
					m_OfferUpdateTimer.EnableLogging		= false;
					m_OfferUpdateTimer.Enable				= true;
				}
			}
		}

		/// <summary>
		/// Counts down by the real time since the timer's last update rather than a fixed second,
		/// so a tick 1.2 s after the previous one takes 1.2 s off every active offer.
		/// </summary>
		[UISynchronizationRequired]
		private void					OnUpdateOfferedSeats(											object state)
		{
			using (m_Lock.SafeEnter())
			{
				TimeSpan			updateSpan				= TimeSpan.Zero;

				// If the timer is gone or being disposed, the span stays zero and no timeout
				// advances on this pass.
				if ( m_OfferUpdateTimer != null && !m_OfferUpdateTimer.IsDisposingOrDisposed )
					updateSpan						= DateTime.Now - m_OfferUpdateTimer.LastUpdateTime;

				// Walks backwards so RemoveAt does not shift records that have not been visited
				// yet.
				for ( int i = m_OfferedSeats.Count - 1; i >= 0; i-- )
				{
					var		rec			= m_OfferedSeats[i];
					// Expired records are skipped and stay listed; they leave only after the
					// zone-close handler turns them Declined and this loop runs again.
					if ( rec.OfferState != OfferedSeatState.Expired )
					{
						if ( rec.OfferState == OfferedSeatState.Declined )
							m_OfferedSeats.RemoveAt(i);
						else
						{
							rec.OfferTimeOut.Update(updateSpan);
							if ( rec.OfferTimeOut.IsExpired )
							{
								rec.OfferState	= OfferedSeatState.Expired;

								// we need to close the zone, since we created just for WaitList
								var		gm			= TORRILORApplication.Current.GetService<GameManager>();
								var		zone		= gm.Find(rec.Header);
								if ( zone != null && gm.FindAllViews(zone).Count == 0 )
									zone.Close("no views open from OnUpdateOfferedSeats");
							}
						}
					}
				}
			}

			// Re-evaluated after every tick, so the timer stops once no offer is active.
			SetupTimer();
		}

		// members
		private TORRILOR.Threading.SyncLock							m_Lock;
		private BindableList<OfferedSeatRecord>					m_OfferedSeats;
		private SafeTimer										m_OfferUpdateTimer;
	}

	/// <summary>
	/// The countdown length is buyIn.BuyInTimeout in seconds, so a value of 30 gives a 30-second
	/// offer.
	/// </summary>
	public class OfferedSeatRecord : BindableObject
	{
		public OfferedSeatRecord(TORRILOR.Model.ZoneHeader zoneHdr, TORRILOR.Game.Poker.Controllers.BuyinInfo buyIn)
		{
			m_ZoneHeader				= zoneHdr;
			m_BuyIn						= buyIn;
			m_OfferedAt					= DateTime.Now;
			m_TimeOut					= new TimeOut(TimeSpan.FromSeconds(buyIn.BuyInTimeout));
			m_OfferState				= OfferedSeatState.InitialOffering;
		}

		public OfferedSeatState					OfferState										{ get { return m_OfferState; }
																										  set { if ( m_OfferState != value )
																											{
																												m_OfferState	= value;
																												// Expiring sets the remaining timeout to zero.
																												// IsOfferActive is notified as well because it is
																												// derived from OfferState.
																												if ( m_OfferState == OfferedSeatState.Expired )
																													m_TimeOut.Value				= TimeSpan.Zero;
																												RaisePropertyChanged("OfferState");
																												RaisePropertyChanged("IsOfferActive");
																											} } }
		public TORRILOR.Model.ZoneHeader				Header											{ get { return m_ZoneHeader; } }
		public TORRILOR.Game.Poker.Controllers.BuyinInfo
												BuyIn											{ get { return m_BuyIn; } }
		public DateTime							OfferedAt										{ get { return m_OfferedAt; } }
		public bool								IsOfferActive									{ get { return m_OfferState == OfferedSeatState.InitialOffering || m_OfferState == OfferedSeatState.WaitingUserInput; } }
		public TimeOut							OfferTimeOut									{ get { return m_TimeOut; } }

		// members
		private TORRILOR.Model.ZoneHeader			m_ZoneHeader;
		private TORRILOR.Game.Poker.Controllers.BuyinInfo
												m_BuyIn;
		private DateTime						m_OfferedAt;
		private TimeOut							m_TimeOut;

		private OfferedSeatState				m_OfferState;
	}
}
