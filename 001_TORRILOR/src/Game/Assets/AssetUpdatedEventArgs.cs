namespace TORRILOR.Game.Assets
{
    public class AssetUpdatedEventArgs : AssetEventArgs
    {
        public AssetUpdatedEventArgs(Asset asset)
            : base(asset)
        {
        }

        /// <summary>
        /// Gets or sets a new asset to use as a replacement for the contained asset.
        /// </summary>
        public Asset ReplacementAsset { get; set; }
    }
}
