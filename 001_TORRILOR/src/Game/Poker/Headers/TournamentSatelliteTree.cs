/*
 * Builds a tree of tournaments linked by satellite qualification. Build first climbs from the
 * given tournament through ticket prizes in its payouts to the topmost tournament the lobby knows,
 * then descends depth first through each tournament's satellite entries, adding a node for each
 * tournament the lobby can find. Each node keeps its tournament, its parent and its children.
 */
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Game.Poker.Headers
{
    public class TournamentEntrySatellite
        : ORMBase
    {
        public string EntryTournamentID			// The ID of the tournament that the player has entered to qualify.
        { 
            // The qualifying tournament ID is the part of ObjectID to the right of '/'.
            get { return StringUtil.RightOf(ObjectID, "/", true); }
        }
    }

	public class TournamentSatelliteNode
		: BindableObject
	{
		private TournamentHeader m_Tournament;
		private TournamentSatelliteNode m_Parent;
		private BindableList<TournamentSatelliteNode> m_Children;

		public TournamentSatelliteNode(TournamentHeader tournament, TournamentSatelliteNode parent)
		{
			m_Tournament = tournament;
			m_Parent = parent;
			m_Children = new BindableList<TournamentSatelliteNode>(true);
		}

		public TournamentHeader Tournament
		{
			get
			{
				return m_Tournament;
			}
		}

		public TournamentSatelliteNode Parent
		{
			get
			{
				return m_Parent;
			}
		}

		public BindableList<TournamentSatelliteNode> Children
		{
			get
			{
				return m_Children;
			}
		}

	}

	public static class TournamentSatelliteTree
	{
		public static TournamentSatelliteNode Build(TournamentHeader tournament)
		{
			DebugUtil.AssertNotNull(tournament);

			TournamentSatelliteNode root = new TournamentSatelliteNode(
				FindRootTournament(tournament),
				null);

			BuildChildTree(root);

			return root;
		}

		private static GameLobby Lobby
		{
			// Resolved from the service locator on every access rather than cached.
			get { return ServiceLocator.Get<GameLobby>(); }
		}

		private static TournamentHeader FindRootTournament(TournamentHeader tournament)
		{
			DebugUtil.AssertNotNull(tournament);

			// This is a pretty big hack.  Payout info contains
			// the tournament ID of the tournament that the prize
			// is for.
			// We're going to use the ID from a payout ticket prize
			// to find parent tournaments.
			SyncUtil.WaitOne(Lobby.RefreshZone(tournament.DefaultZone, "Payouts").Completed, 22000, false);
			// The wait result is not checked, so after up to 22000 ms the loop runs on whatever
			// payouts are loaded.
			foreach (TournamentPayout payout in tournament.Payouts)
			{
				foreach (TournamentPrize prize in payout.Prizes)
				{
					if (prize.WinType == WinType.TICKET)
					{
						TournamentHeader parentTournament = Lobby.Find(prize.TournamentID.ToString(), 
							typeof(TournamentHeader),
							true) as TournamentHeader;

						if (parentTournament != null)
						{
							return FindRootTournament(parentTournament);
						}

						// Only the first ticket prize in a payout is tried; when its tournament is
						// unknown the search moves on to the next payout.
						break;
					}
				}
			}

			// No ticket prize led to a known tournament, so this one is the root.
			return tournament;
		}

		private static void BuildChildTree(TournamentSatelliteNode parent)
		{
			DebugUtil.AssertNotNull(parent);

			foreach (TournamentEntrySatellite entry in parent.Tournament.SatelliteIds)
			{
				TournamentHeader childTournament = Lobby.Find(entry.EntryTournamentID, typeof(TournamentHeader), true) as TournamentHeader;
				// Satellites the lobby cannot find are left out together with everything below
				// them.
				if (childTournament != null)
				{
					TournamentSatelliteNode node = new TournamentSatelliteNode(childTournament, parent);
					parent.Children.Add(node);

					BuildChildTree(node);
				}
			}
		}
	}
}
