/*
 * Holds per-game player choices such as sitting out, posting blinds and mucking, as bindable
 * properties. Each setter raises a change notification through the base class. When a change is
 * reported and the owning game has zones, the new setting is applied at once to every poker table
 * zone. The owner passed to the constructor is the only link to those zones, and a null owner just
 * stores values.
 */
using TORRILOR.Model;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker
{
	public class PokerGameInstanceOptions : BindableObject
	{
		private PokerGame m_Owner;

		private bool m_bSitOutOnNextHand;

		private bool m_bSitOutOnNextBigBlind;

		private bool m_bAutoPostBlinds;

		private bool m_bAutoMuck;

		private bool m_bAlwaysWaitBBFirstTime;

		public bool SitOutOnNextHand
		{
			get
			{
				return this.m_bSitOutOnNextHand;
			}
			set
			{
				if (base.RaisePropertyIFChanged<bool>(ref this.m_bSitOutOnNextHand, value, "SitOutOnNextHand"))
				{
					if (this.m_Owner == null || this.m_Owner.ZoneCount == 0)
					{
						return;
					}
					// Switching sit-out on makes each seated table zone that currently allows
					// SitOut sit out immediately. Switching it off changes nothing at the tables.
					if (value)
					{
						for (int i = 0; i < this.m_Owner.ZoneCount; i++)
						{
							TORRILOR.Game.Poker.Zones.PokerTableZone pokerTableZone = this.m_Owner.GetZoneAt(i) as TORRILOR.Game.Poker.Zones.PokerTableZone;
							if (pokerTableZone != null && pokerTableZone.IsSeatAssigned && pokerTableZone.IsValidAction(PokerPlayerActions.SitOut))
							{
								pokerTableZone.DoAction(PokerPlayerActions.SitOut, decimal.Zero);
							}
						}
					}
				}
			}
		}

		public bool SitOutOnNextBigBlind
		{
			get
			{
				return this.m_bSitOutOnNextBigBlind;
			}
			set
			{
				if (base.RaisePropertyIFChanged<bool>(ref this.m_bSitOutOnNextBigBlind, value, "SitOutOnNextBigBlind"))
				{
					if (this.m_Owner == null || this.m_Owner.ZoneCount == 0)
					{
						return;
					}
					// The loop below matches the one in SitOutOnNextHand: every seated zone that
					// allows SitOut sits out as soon as the option turns on.
					if (value)
					{
						for (int i = 0; i < this.m_Owner.ZoneCount; i++)
						{
							TORRILOR.Game.Poker.Zones.PokerTableZone pokerTableZone = this.m_Owner.GetZoneAt(i) as TORRILOR.Game.Poker.Zones.PokerTableZone;
							if (pokerTableZone != null && pokerTableZone.IsSeatAssigned && pokerTableZone.IsValidAction(PokerPlayerActions.SitOut))
							{
								pokerTableZone.DoAction(PokerPlayerActions.SitOut, decimal.Zero);
							}
						}
					}
				}
			}
		}

		public bool AutoPostBlinds
		{
			get
			{
				return this.m_bAutoPostBlinds;
			}
			set
			{
				// On a reported change, each zone waiting on the player posts the first blind it
				// allows. Small blind is checked first, then big blind, then the dead blind, so at
				// most one blind is posted per zone.
				if (base.RaisePropertyIFChanged<bool>(ref this.m_bAutoPostBlinds, value, "AutoPostBlinds"))
				{
					if (this.m_Owner == null || this.m_Owner.ZoneCount == 0)
					{
						return;
					}
					for (int i = 0; i < this.m_Owner.ZoneCount; i++)
					{
						TORRILOR.Game.Poker.Zones.PokerTableZone pokerTableZone = this.m_Owner.GetZoneAt(i) as TORRILOR.Game.Poker.Zones.PokerTableZone;
						if (pokerTableZone != null && pokerTableZone.IsActionRequired)
						{
							if (pokerTableZone.IsValidAction(PokerPlayerActions.PostSB))
							{
								pokerTableZone.ActionPostSB();
							}
							else if (pokerTableZone.IsValidAction(PokerPlayerActions.PostBB))
							{
								pokerTableZone.ActionPostBB();
							}
							else if (pokerTableZone.IsValidAction(PokerPlayerActions.PostDB))
							{
								pokerTableZone.ActionPostDB();
							}
						}
					}
				}
			}
		}

		public bool AutoMuck
		{
			get
			{
				return this.m_bAutoMuck;
			}
			set
			{
				// On a reported change, each zone waiting on the player that allows a muck mucks
				// the cards right away.
				if (base.RaisePropertyIFChanged<bool>(ref this.m_bAutoMuck, value, "AutoMuck"))
				{
					if (this.m_Owner == null || this.m_Owner.ZoneCount == 0)
					{
						return;
					}
					for (int i = 0; i < this.m_Owner.ZoneCount; i++)
					{
						TORRILOR.Game.Poker.Zones.PokerTableZone pokerTableZone = this.m_Owner.GetZoneAt(i) as TORRILOR.Game.Poker.Zones.PokerTableZone;
						if (pokerTableZone != null && pokerTableZone.IsActionRequired && pokerTableZone.IsValidAction(PokerPlayerActions.Client_Muck))
						{
							pokerTableZone.ActionMuckCards();
						}
					}
				}
			}
		}

		public bool AlwaysWaitBBFirstTime
		{
			get
			{
				return this.m_bAlwaysWaitBBFirstTime;
			}
			set
			{
				// Only notifies listeners. No table is acted on when this value changes.
				base.RaisePropertyIFChanged<bool>(ref this.m_bAlwaysWaitBBFirstTime, value, "AlwaysWaitBBFirstTime");
			}
		}

		/// <summary>
		/// Automatic blind posting starts on, and the other flags start off. PokerGame's
		/// constructor then overwrites several of these from its options profile.
		/// </summary>
		public PokerGameInstanceOptions(PokerGame owner)
		{
			this.m_Owner = owner;
			this.m_bAutoPostBlinds = true;
			this.m_bSitOutOnNextHand = false;
			this.m_bSitOutOnNextBigBlind = false;
			this.m_bAutoMuck = false;
			this.m_bAlwaysWaitBBFirstTime = false;
		}
	}
}
