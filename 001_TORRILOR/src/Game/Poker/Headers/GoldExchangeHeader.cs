/*
 * Holds one decimal, GCAskPrice, read from ORM server values. UpdateValues copies the "GCAskPrice"
 * entry into the field and invalidates the property only when AssignValue returns true.
 */
using TORRILOR.Model.ORM;

namespace TORRILOR.Game.Poker.Headers
{
    public class GoldExchangeHeader : ORMBase
    {
        private decimal m_GCAskPrice;

        public decimal GCAskPrice
        {
            get { return m_GCAskPrice; }
        }

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);
            if (ORMHelper.AssignValue<decimal>(this, "GCAskPrice", values, ref m_GCAskPrice, "GCAskPrice", false, true))
            {
                InvalidateProperty("GCAskPrice");
            }
        }
    }
}
