/*
 * Exposes the replay script attached to a replayed game's header.
 */
using TORRILOR.Game;

namespace TORRILOR.Model
{
    public interface ReplayGameHeader
    {
        ReplayScript Script { get; }
    }
}
