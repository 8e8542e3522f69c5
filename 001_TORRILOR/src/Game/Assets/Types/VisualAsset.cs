/*
 * Abstract binary asset; each subclass must report its width and height and whether it supports
 * animation.
 */
namespace TORRILOR.Game.Assets.Types {
    
    public abstract class VisualAsset : BinaryAsset {

        public abstract int Width { get; }
        public abstract int Height { get; }
        public abstract bool SupportsAnimation { get; }


        public VisualAsset(AssetManager owner, AssetLoaderContext context) : base(owner, context) { }

        

    }
}
