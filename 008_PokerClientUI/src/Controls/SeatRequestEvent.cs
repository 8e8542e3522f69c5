/*
 * Delegate for handlers that receive a sender and a seat number.
 */
namespace PokerClient.UI.Controls {
	public delegate void SeatRequestEvent(object sender, int seatNo);
}
