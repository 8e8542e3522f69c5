/*
 * Keeps the user's wait-list entries and ties each one to a zone opened for it. Add opens the game
 * and the zone, hooks the zone's state-change event, either links the record to its header or
 * queues a seat request, and appends it. A repeat Add for the same zone header returns the
 * existing record. Removing a record unhooks the event. When cancelling, it either closes a
 * wait-list zone, or queues a seat-request cancel and closes the zone if no view shows it. A zone
 * that starts closing drops its record. Record list access runs under one SyncLock.
 */
using System;
using System.Collections.Generic;



using TORRILOR.Util;

using TORRILOR.Util.Collections;
using TORRILOR.Model;
using TORRILOR.Threading;
using TORRILOR.Game.Poker;



namespace TORRILOR.Game
{
	public class WaitListManager : TORRILOR.Service.BaseTORRILORService<WaitListManager>
	{
		public WaitListManager() : base(true)
		{
			m_Lock					= new TORRILOR.Threading.SyncLock("Sync WaitListManager");
			m_Records				= new TORRILOR.Util.Collections.BindableList<WaitListRecord>(true);
		}

		public TORRILOR.Util.Collections.ReadOnlyBindableList<WaitListRecord>
									Records							{ get { return m_Records.ReadOnly; } }
		
		public WaitListRecord		Add(													GameHeader gameHdr, ZoneHeader	zoneHdr, WaitListParams wlParams)
		{
			DebugUtil.AssertNotNull(gameHdr);
			DebugUtil.AssertNotNull(wlParams);

			var					gm					= TORRILORApplication.Current.GetService<GameManager>();
			var					game					= gm.OpenGameOnly(gameHdr,NamedArgumentList.Empty);
			DebugUtil.AssertNotNull(game);

			// AssertNotNull only reports; this check is what stops a null game from going further.
			if ( game == null )
				throw new System.InvalidOperationException();
			using (m_Lock.SafeEnter())
			{
				// A null zoneHdr is replaced here, before the duplicate check, so both the check
				// and the zone opened below use the header the game creates.
				if ( zoneHdr == null )
					zoneHdr							= game.CreateWaitListZoneHeader();

				var						record		= Find(zoneHdr);
				if ( record != null )
					return record;							// the existing record is returned, so the user can't add duplicates


				var						zone		= gm.OpenZoneOnly(zoneHdr, NamedArgumentList.Empty);
				DebugUtil.AssertNotNull(zone);
				if ( zone == null )
					throw new System.InvalidOperationException("Couldn't open game zone");

				// need to add event handler before adding the wait list record to Records,
				// since the UI has enumerator for Records and the UI will handle the event when the Element is added
				zone.OnZoneStateChanged			-= OnZoneStateChanged;
				zone.OnZoneStateChanged			+= OnZoneStateChanged;

				record							= new WaitListRecord(gameHdr, zoneHdr, wlParams);
				// A WaitListZoneHeader gets a link back to its record; any other header instead
				// gets Poker_RequestSeatCmd with seat -1 queued on its zone.
				if ( zoneHdr is WaitListZoneHeader )
					((WaitListZoneHeader)zoneHdr).WaitListRecord	= record;
				else
					zone.QueueGameCommand(new Poker_RequestSeatCmd(-1));

				// The finally block makes sure EndUpdate runs even if Add throws.
				m_Records.BeginUpdate();
				try
				{
					m_Records.Add(record);
				}
				finally
				{
					m_Records.EndUpdate();
				}
				
				return record;
			}
		}

		/// <summary>
		/// Drops the record of a closing zone, unhooking first so later state changes of that zone
		/// are ignored.
		/// </summary>
		private void				OnZoneStateChanged(									object sender, EventArgs args)
		{
			var zone			= sender as Zone;
			DebugUtil.AssertNotNull(zone);
			var state			= zone.ZoneState;
			if ( state == ZoneState.Closing || state == ZoneState.Closed )
			{
				zone.OnZoneStateChanged				-= OnZoneStateChanged;

				using (m_Lock.SafeEnter())
				{
					var				record			= Find(zone.Header);
					if ( record != null )
						m_Records.Remove(record);
				}
			}
		}
		/// <summary>
		/// Removing without a flag also cancels.
		/// </summary>
		public void					Remove(													WaitListRecord rec)
		{
			DebugUtil.AssertNotNull(rec);
			Remove(rec, true);
		}
		public void					Remove(													WaitListRecord rec, bool bCancel)
		{
			DebugUtil.AssertNotNull(rec);
			using (m_Lock.SafeEnter())
			{
				m_Records.BeginUpdate();
				try
				{
					// Only a record that was actually in the list goes further; an unknown record
					// leaves the list unchanged.
					if ( m_Records.Remove(rec) )
					{
						var				gm						= TORRILORApplication.Current.GetService<GameManager>();
						var				zone					= gm.Find(rec.ZoneHeader);
						// With no live zone for the header, the record is still removed but
						// nothing is cancelled; the return passes through finally, so EndUpdate
						// still runs.
						if ( zone == null )
						{
							DebugUtil.AssertNotNull(zone);
							return;
						}

						zone.OnZoneStateChanged				-= OnZoneStateChanged;
						if ( bCancel && rec.ZoneHeader != null )
						{
							rec.IsCancelled			= true;
							if ( rec.ZoneHeader is WaitListZoneHeader )
							{
								// A wait-list zone is closed outright; other zones get the cancel
								// command first.
								zone.Close("wait list cancelled");
							}
							else
							{
								zone.QueueGameCommand(new Poker_CancelRequestSeatCmd());

								// we need to close the zone, since we created just for WaitList
								if ( gm.FindAllViews(zone).Count == 0 )
									zone.Close("no views open");
							}
						}
					}
				}
				finally
				{
					m_Records.EndUpdate();

				}

			}
		}
		/// <summary>
		/// Iterates a copy because Remove changes m_Records; each record is removed with cancel
		/// set.
		/// </summary>
		public void					RemoveAll()
		{
			using (m_Lock.SafeEnter())
			{
				var				listCopy					= new List<WaitListRecord>(m_Records);
				foreach ( WaitListRecord record in listCopy )
				{
					Remove(record);
				}
			}
		}
		/// <summary>
		/// Returns the first record for the game. Add removes duplicates only by zone header, so
		/// several records can share a game, and any after the first are not found here.
		/// </summary>
		public WaitListRecord		Find(													GameHeader gameHdr)
		{
			DebugUtil.AssertNotNull(gameHdr);
			using ( m_Lock.SafeEnter() )
			{
				for ( int i = 0; i < m_Records.Count; i++ )
					if ( m_Records[i].GameHeader.Equals(gameHdr) )
						return m_Records[i];
				return null;
			}
		}
		/// <summary>
		/// Records without a zone header are skipped; returns the first match, or null if none
		/// matches.
		/// </summary>
		public WaitListRecord		Find(													ZoneHeader	 zoneHdr)
		{
			DebugUtil.AssertNotNull(zoneHdr);
			using ( m_Lock.SafeEnter() )
			{
				for ( int i = 0; i < m_Records.Count; i++ )
					if ( m_Records[i].ZoneHeader != null && m_Records[i].ZoneHeader.Equals(zoneHdr) )
						return m_Records[i];
				return null;
			}
		}

		private TORRILOR.Threading.SyncLock															m_Lock;
		private BindableList<WaitListRecord>													m_Records;
	}

	public abstract class WaitListParams : BindableObject
	{
		protected WaitListParams()
		{
		}
	}

	public class WaitListRecord : BindableObject
	{
		/// <summary>
		/// The constructor is internal, so only code in this assembly can create records.
		/// </summary>
		internal WaitListRecord(GameHeader gameHdr, ZoneHeader zoneHdr, WaitListParams wlparams)
		{
			DebugUtil.AssertNotNull(gameHdr);
			DebugUtil.AssertNotNull(wlparams);
			m_GameHdr		= gameHdr;
			m_ZoneHdr		= zoneHdr;
			m_Params		= wlparams;
			m_bCancelled	= false;
		}

		public GameHeader												GameHeader	
																{ get { return m_GameHdr; } }

		public ZoneHeader												ZoneHeader	
																{ get { return m_ZoneHdr; } }
		public WaitListParams											Params		
																{ get { return m_Params; } }
		public bool														IsCancelled	
																							{ get { return m_bCancelled; } 
																							  set { m_bCancelled = value; } }
		/// <summary>
		/// Falls back to "Next available" when the record has no zone header.
		/// </summary>
		public string													Title		
																{ get { return ( ZoneHeader != null ) ? ZoneHeader.Title : "Next available"; } }

		private GameHeader												m_GameHdr;
		private ZoneHeader												m_ZoneHdr;
		private WaitListParams											m_Params;
		private bool													m_bCancelled;
	}

}
