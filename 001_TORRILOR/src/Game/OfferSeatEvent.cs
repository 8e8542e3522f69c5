/*
 * Delegate signature for handlers given an OfferedSeatRecord.
 */
using TORRILOR.Net;
using TORRILOR.Model;

namespace TORRILOR.Game
{
	public delegate void OfferSeatEvent( OfferedSeatRecord rec );
}
