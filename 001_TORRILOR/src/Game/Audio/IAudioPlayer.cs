/*
 * Contract for a named audio backend that plays a SoundAsset and reports availability.
 */
using TORRILOR.Game.Assets.Types;

namespace TORRILOR.Game.Audio
{
	public interface IAudioPlayer
	{
		void Play( SoundAsset sound );
		bool IsAvailable { get; }
		string Name { get; }
	}
}
