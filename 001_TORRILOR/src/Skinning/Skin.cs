using System;
using System.IO;
using System.Xaml;

using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Util;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// The skin in use, and the loading of a skin definition from its XAML asset.
    /// </summary>
    public static class Skin
    {
        static SkinDefinition s_Current;

        /// <summary>
        /// Raised after Current was set.
        /// </summary>
        public static event Util.Action OnSkinChanged;

        /// <summary>
        /// The skin in use; null until one is loaded.
        /// </summary>
        public static SkinDefinition Current
        {
            get { return s_Current; }
            set
            {
                s_Current = value;
                Util.Action handler = OnSkinChanged;
                if (handler != null)
                {
                    handler();
                }
            }
        }

        /// <summary>
        /// Reads the skin definition from the asset's XAML, then the skin it is based on (an asset
        /// of the same manager) whose values fill the gaps. With no asset an empty skin is returned.
        /// </summary>
        /// <exception cref="InvalidDataException">the asset holds no SkinDefinition</exception>
        public static SkinDefinition Load(BinaryAsset asset)
        {
            if (asset == null)
            {
                Log.Warning("No skin asset; using an empty skin");
                SkinDefinition empty = new SkinDefinition();
                empty.FixProperties();
                return empty;
            }

            SkinDefinition skin = XamlServices.Load(asset.Source) as SkinDefinition;
            if (skin == null)
            {
                throw new InvalidDataException("Skin asset [" + asset.ID + "] holds no SkinDefinition");
            }
            skin.FixProperties();
            // The records are keyed in the markup; each record takes its key as its id.
            skin.Assets.FixAssetIds();

            if (!string.IsNullOrEmpty(skin.BasedOn))
            {
                BinaryAsset baseAsset = asset.Owner.GetAsset(skin.BasedOn, CacheOptions.Always, CacheTimeToLive.Forever) as BinaryAsset;
                if (baseAsset == null)
                {
                    Log.Warning("Skin [" + skin.Name + "] is based on missing skin [" + skin.BasedOn + "]");
                }
                else
                {
                    skin.BaseSkin = Load(baseAsset);
                    skin.Merge(skin.BaseSkin);
                }
            }

            skin.Validate();
            return skin;
        }
    }
}
