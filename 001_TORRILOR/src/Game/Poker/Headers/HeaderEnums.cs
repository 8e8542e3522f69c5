/*
 * Two enums with implicit zero-based values, so reordering members changes their numbers.
 */
namespace TORRILOR.Game.Poker.Headers {
    public enum FakeCommunityCards:int {
        Random,
        Aces,
        Royals,
        Flop,
        Turn,
        River,
        Ten,
    }

    public enum RebuyType {
        Single,
        Double,
        Multiple,
    }
}
