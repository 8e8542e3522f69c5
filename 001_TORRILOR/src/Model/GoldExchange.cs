/*
 * Holds the gold exchange propositions offered per tournament and gold card; callers read a
 * read-only view and write only through AddOrUpdateProposition, which merges on that pair.
 */
using TORRILOR.Game.Common;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model
{
    public class GoldExchange
    {
        private BindableList<GoldExchangeProposition> m_Propositions;

        public GoldExchange()
        {
            m_Propositions = new BindableList<GoldExchangeProposition>(true);
        }

        public ReadOnlyBindableList<GoldExchangeProposition> Propositions
        {
            get
            {
                return m_Propositions.ReadOnly;
            }
        }

        /// <summary>
        /// Adds the specified proposition to the list. If the proposition already exists the properties are updated.
        /// </summary>
        /// <param name="proposition"></param>
        public void AddOrUpdateProposition(GoldExchangeProposition proposition)
        {
            // Matches compares tournament id and full GoldCard equality (quantity, card and deck),
            // so a repeat offer updates the first equal entry's id and price instead of adding a
            // duplicate.
            GoldExchangeProposition currentProposition = m_Propositions.Find(p => { return p.Matches(proposition); });
            if (currentProposition != null)
            {
                currentProposition.PropositionId = proposition.PropositionId;
                currentProposition.Price = proposition.Price;
            }
            else
            {
                m_Propositions.Add(proposition);
            }
        }

        public GoldExchangeProposition GetPropostion(int tournamentId, GoldCard goldCardEntry)
        {
            // Looks up by the same tournament and gold card pair that AddOrUpdateProposition
            // merges on.
            return m_Propositions.Find(p => p.Matches(tournamentId, goldCardEntry));
        }
    }
}
