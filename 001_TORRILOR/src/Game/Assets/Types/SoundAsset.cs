/*
 * Asset kind with nothing added beyond the base; only code in the same assembly can create it.
 */
namespace TORRILOR.Game.Assets.Types {
    public sealed class SoundAsset : Asset {

        internal SoundAsset(AssetManager owner, AssetLoaderContext context) : base(owner, context) { }


    }
}
