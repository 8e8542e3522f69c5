/*
 * Round stages; values follow declaration order, so Unknown equals five.
 */
namespace PokerClient.UI.Windows {
	public enum RoundType {
		PreFlop,
		Flop,
		Turn,
		River,
		Showdown,
		Unknown,
		BringIn,
		ThirdStreet,
		FourthStreet,
		FifthStreet,
		Vela
	}
}
