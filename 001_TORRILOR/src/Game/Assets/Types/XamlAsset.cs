/*
 * Binary asset that gets its object instances from its loader, which must be a XamlLoader; each
 * overload forwards to that loader with this asset and the reuse flag.
 */
using TORRILOR.Game.Assets.Loaders;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Types {
    public sealed class XamlAsset : BinaryAsset {

        
        public XamlAsset(AssetManager owner, AssetLoaderContext context) : base(owner, context) { }


        /// <summary>
        /// Uses true for the reuse flag.
        /// </summary>
        public T GetInstance<T>() { return GetInstance<T>(true); }

        public T GetInstance<T>(bool reuse) {
            DebugUtil.AssertType<XamlLoader>(LoaderContext.Loader);
            return ((XamlLoader)LoaderContext.Loader).GetInstance<T>(this, reuse);
        }

        public object GetInstance(bool reuse) { return GetInstance<object>(reuse); }

        /// <summary>
        /// Verification does nothing for this asset.
        /// </summary>
        public override void Verify() {}

    }
}
